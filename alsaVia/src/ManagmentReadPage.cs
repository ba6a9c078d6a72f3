/*
 * Abstract page that builds its whole layout in code: a toolbar with a read button and, when the
 * page can write, a value box and a write button, with a grid filling the rest. Read gets commands
 * from the subclass, sends them, merges segmented answers and shows the decoded rows. Save and
 * SaveTable get write commands from the subclass, send them on a background thread through Written
 * and check the replies. On success they call Saved (Save only) and read again. The static
 * BasicClass.executionThread flag disables the page's commands while an exchange runs.
 */
using DecoderLibrary;
using DefinitionLibrary;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TPLLibrary;

namespace alsaVia
{
    /// <summary>
    /// Страница управления, которая читает список объектов счетчика в таблицу и, где есть запись,
    /// записывает в выбранную строку введенное значение. Разметка строится в коде.
    /// </summary>
    public abstract class ManagmentReadPage : Page
    {
        /// <summary>
        /// Supplies the socket, serial port, addresses, attempt settings and callbacks used by
        /// Tasks, Associated and the progress bar.
        /// </summary>
        protected readonly ArgumentListProfil argument;
        protected readonly DataGrid grid = new DataGrid { AutoGenerateColumns = true, IsReadOnly = true, Margin = new Thickness(5) };
        protected readonly TextBox tbxValue = new TextBox { Width = 150, Margin = new Thickness(5), VerticalContentAlignment = VerticalAlignment.Center };
        protected readonly StackPanel tools = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(5) };

        /// <summary>Имя для автоматической выгрузки таблицы страницы.</summary>
        public string nameAutomaticExport { get; set; } = string.Empty;

        protected ManagmentReadPage(ArgumentListProfil argument, ICommand read, string readText, ICommand save, string saveText)
        {
            this.argument = argument;
            // The read command runs Read, and CanExecute enables it only while no exchange is
            // running.
            CommandBindings.Add(new CommandBinding(read, async (s, e) => await Read(), CanExecute));
            tools.Children.Add(new Button { Content = readText, Command = read, Margin = new Thickness(5), Padding = new Thickness(5, 2, 5, 2) });
            // A page built without a save command is read-only, with no value box and no write
            // button.
            if (save != null)
            {
                CommandBindings.Add(new CommandBinding(save, async (s, e) => await Save(), CanExecute));
                tools.Children.Add(tbxValue);
                tools.Children.Add(new Button { Content = saveText, Command = save, Margin = new Thickness(5), Padding = new Thickness(5, 2, 5, 2) });
            }
            DockPanel panel = new DockPanel();
            // The toolbar is docked on top, and the grid, added last, fills the remaining space by
            // DockPanel's default.
            DockPanel.SetDock(tools, Dock.Top);
            panel.Children.Add(tools);
            panel.Children.Add(grid);
            Content = panel;
        }

        private void CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Read, Written and SaveTable set the flag to 1 during an exchange, which disables
            // every command bound here until it returns to 0.
            e.CanExecute = BasicClass.executionThread == 0;
        }

        /// <summary>Команды чтения "класс,OBIS,атрибут".</summary>
        protected abstract List<string> ReadCommands();

        /// <summary>Строки таблицы из прочитанных значений.</summary>
        protected virtual IEnumerable Present(List<resultRead> rows, List<AnswerResult> answers)
        {
            // By default the decoded rows are shown as they are. Subclasses can use the raw
            // answers to build other rows.
            return rows;
        }

        /// <summary>Команды записи значения value в выбранную строку; null — записывать нечего.</summary>
        protected virtual List<stCommand> SaveCommands(object selected, string value)
        {
            // The default null makes Save return without sending anything.
            return null;
        }

        /// <summary>Вызывается после записи, принятой счетчиком.</summary>
        protected virtual void Saved(string value) { }

        /// <summary>Кнопка записи таблицы страницы целиком; таблица в сетке становится редактируемой.</summary>
        protected void AddTableSave(ICommand save, string saveText, Dictionary<string, string> headers)
        {
            CommandBindings.Add(new CommandBinding(save, async (s, e) => await SaveTable(), CanExecute));
            tools.Children.Add(new Button { Content = saveText, Command = save, Margin = new Thickness(5), Padding = new Thickness(5, 2, 5, 2) });
            // A header is taken from the map when the property name is found there; otherwise the
            // property name is kept.
            grid.AutoGeneratingColumn += (s, e) => e.Column.Header = headers.TryGetValue(e.PropertyName, out string header) ? header : e.PropertyName;
        }

        /// <summary>Строки таблицы в сетке (и добавленные в ней).</summary>
        protected List<T> GridRows<T>() => (grid.ItemsSource as IEnumerable)?.OfType<T>().ToList() ?? new List<T>();

        /// <summary>Атрибут "класс,OBIS,атрибут" и элементы массива таблицы для записи; null — записывать нечего.</summary>
        protected virtual KeyValuePair<string, List<string>>? TableToWrite() => null;

        /// <summary>Таблица записывается через executeFlowWritteBlock (блоками, если длиннее одного блока), затем читается снова.</summary>
        private async Task SaveTable()
        {
            // The row being edited is committed first, so TableToWrite sees the values just typed.
            grid.CommitEdit(DataGridEditingUnit.Row, true);
            KeyValuePair<string, List<string>>? table;
            try
            {
                // SystemException covers errors such as a FormatException raised while converting
                // a cell. Other exceptions are not caught here.
                table = TableToWrite();
            }
            catch (System.SystemException)
            {
                MessageBox.Show("Неверное значение в таблице", "ВНИМАНИЕ!!!");
                return;
            }
            // A null table means there is nothing to write. If association fails, Associated has
            // already shown its message.
            if (table == null || !await Associated()) return;
            // Only the last answer of the block sequence decides acceptance. An empty answer list
            // counts as refused.
            if (await Written(tasks => tasks.executeFlowWritteBlock(table.Value.Value, table.Value.Key),
                answers => answers.Count > 0 && Accepted(answers.Last())))
                await Read();
        }

        /// <summary>
        /// The reply bytes are turned into a string, and BasicClass.setAccepted judges it.
        /// </summary>
        private static bool Accepted(AnswerResult answer) => BasicClass.setAccepted(BasicClass.massivByteToString(answer.ReadAnswer));

        /// <summary>Запись через ClassTasks; true — счетчик ее принял, иначе сообщение об отказе.</summary>
        private async Task<bool> Written(System.Func<ClassTasks, List<AnswerResult>> send, System.Func<List<AnswerResult>, bool> accepted)
        {
            // The send runs on the thread pool while the busy flag keeps the page's commands
            // disabled.
            BasicClass.executionThread = 1;
            List<AnswerResult> answers = await Task.Run(() => send(Tasks()));
            BasicClass.executionThread = 0;
            // The progress bar is reset to 0 of 1 after each write.
            argument.metosCircularProgressBar(0, 1);
            if (accepted(answers))
                return true;
            MessageBox.Show("Счетчик не принял запись", "ВНИМАНИЕ!!!");
            return false;
        }

        private ClassTasks Tasks()
        {
            // A fresh ClassTasks is built for every operation from the current argument values,
            // with the page's progress callback attached.
            ClassTasks tasks = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox, argument.clientAdress,
                argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);
            tasks.CircularProgress = argument.metosCircularProgressBar;
            return tasks;
        }

        /// <summary>Связь восстанавливается при необходимости; false — ассоциации нет.</summary>
        private async Task<bool> Associated()
        {
            // Without a reconnect delegate, the link is taken as associated. Otherwise only a
            // result of 0 counts as success.
            if (argument.SetReconAssociated == null)
                return true;
            if (await Task.Run(() => argument.SetReconAssociated()) == 0)
                return true;
            MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
            return false;
        }

        /// <summary>Каждый ответ декодируется декодером своего класса; значения обрабатывает DriverResults.</summary>
        public static List<resultRead> Decode(List<AnswerResult> answers, dgaddItemListBox addItem)
        {
            return DriverResults.createDriverResults().riverResults(DriverResults.decodeAnswers(answers, addItem));
        }

        protected async Task Read()
        {
            // A second read is refused while an exchange is in progress.
            if (BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }
            // The grid is cleared first, so old rows are not shown while reading or after a
            // refused association.
            grid.ItemsSource = null;
            if (!await Associated()) return;
            List<string> commands = ReadCommands();
            ClassTasks tasks = Tasks();
            // maxRecord is set to the number of read commands.
            tasks.maxRecord = commands.Count;
            BasicClass.executionThread = 1;
            // Ответ из нескольких кадров и блоков собирается в один, как на других экранах.
            List<AnswerResult> answers = BasicClass.ConvertListSegment(await tasks.executeFlowCmmandAsync(commands));
            BasicClass.executionThread = 0;
            // Present receives both the decoded rows and the merged raw answers.
            grid.ItemsSource = Present(Decode(answers, argument.metodAddItemListBox), answers);
            argument.metosCircularProgressBar(0, 1);
        }

        protected async Task Save()
        {
            // The selected row may be null when nothing is selected, and subclasses decide how to
            // handle that.
            List<stCommand> commands = SaveCommands(grid.SelectedItem, tbxValue.Text.Trim());
            // Null or an empty list ends the save quietly, with no association attempt.
            if (commands == null || commands.Count == 0) return;
            if (!await Associated()) return;
            // Each stCommand becomes a connection frame built with the current frame type byte and
            // the client and server addresses.
            List<Command> frames = CreateCommnadHDLC.createCommandForConnection(commands, BasicClass.lastByteTypeFrame, argument.clientAdress, argument.serverAdress);
            // Success needs exactly one answer per frame and every answer accepted. For example,
            // with 1 frame, 0 answers counts as refused.
            if (await Written(tasks => tasks.executeFlowCmmand(frames), answers => answers.Count == frames.Count && answers.All(Accepted)))
            {
                // The trimmed text is read again from the box for Saved. Reading afterwards shows
                // the values the meter now holds.
                Saved(tbxValue.Text.Trim());
                await Read();
            }
        }

        /// <summary>Запись значения в атрибут describ с тегом типа DLMS, который счетчик прислал при чтении.</summary>
        protected static List<stCommand> WriteValue(string describ, string typeTag, string hexValue)
        {
            stCommand command = stCommand.createStCommand(describ, 1);
            command.signSetParameters = 1;
            // The value text is the type tag followed directly by the hex value, so with tag "12"
            // the value begins with 12.
            command.valueUanParameters = typeTag + hexValue;
            return new List<stCommand> { command };
        }
    }
}
