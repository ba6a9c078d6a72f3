/*
 * A WPF page that reads a chosen group of parameters from a connected device and shows the decoded
 * values in a grid. The read button's handler checks the link through delegates held in the
 * argument object, then asks ObisEorLimiters for the list of description strings that match the
 * combo box text. It turns those strings into stCommand items and then Command frames, and runs
 * them through ClassTasks without waiting. When that task finishes, a continuation decodes each
 * answer with the decoder factory and shows a ResultLimiters row for it in the grid. All
 * connection objects, addresses and callbacks come from the ArgumentListProfil passed to the
 * constructor. The button stays disabled from the start of a read until the read either fails the
 * link check or completes.
 */
namespace alsaVia
{
    using DecoderLibrary;
    using DefinitionLibrary;
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using TPLLibrary;
    /// <summary>
    /// Логика взаимодействия для LimiterssPage.xaml
    /// </summary>
    public partial class LimitersPage : Page
    {
        /// <summary>
        /// Supplied once by the caller and never replaced. Every read takes its socket, serial
        /// port, client and server addresses, retry settings and its logging, progress and
        /// scrolling delegates from this object.
        /// </summary>
        private ArgumentListProfil argument;

        public LimitersPage(ArgumentListProfil argument)
        {
            // This builds the controls declared in XAML, such as cmbTypeLimiters and dgrLimitrs,
            // so it must run before any handler touches them.
            InitializeComponent();
            this.argument = argument;
        }

        /// <summary>
        /// Метод чтения параметров ограничителя
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnReadLimiters_Click(object sender, RoutedEventArgs e)
        {
            // обработать отсутствие выбранного значения
            if (String.IsNullOrEmpty(cmbTypeLimiters.Text))
            {
                // An empty combo text means no type was chosen or typed. The handler returns
                // before the button is disabled, so the button stays usable.
                MessageBox.Show("Не выбран тип ограничителя для чтения", "Внимание!!!");
                return;
            }
            // отключаем кнопку чтения
            Button button_ = sender as Button;
            // From here on, the button is enabled again only on the failed link-check path below
            // or at the end of the completion callback.
            button_.IsEnabled = false;

            // проверка активен связи
            // если включена ассоциация, то ассоциация НЕвосстановима
            // поэтому связь в любом случае нужно проверять, если связи нет, то сообщать об этом
            int activ_ = -1;
            // если метод определен, тогда выполниим его
            if (argument.TestConnectProfil != null)
            {
                // The check returns an int, and only 0 is treated as a live link by the test that
                // follows. If TestConnectProfil is unset, activ_ stays -1. Each result is also
                // written as text through metodAddItemListBox.
                activ_ = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(activ_.ToString());
            }
            // если действующего соединения нет, и есть метод восстановления
            // выполним его
            if ((activ_ != 0) && (argument.ReconnectProfil != null))
            {
                // This runs only when the first result was not 0 and ReconnectProfil is set; the
                // link is then tested once more through TestConnectProfil, and only a 0 lets the
                // read go on. When ReconnectProfil is null, a nonzero first result does not stop
                // the read.
                int activ_1 = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(activ_1.ToString());
                // если нет соединения, то завершаем работу метода, ничего читать не будем
                if (activ_1 != 0)
                {
                    // On this path no completion callback will run, so the button has to be
                    // re-enabled here before returning.
                    MessageBox.Show("Ассоциацию восстановить не удалось");
                    button_.IsEnabled = true;
                    return;
                }
                // в противном случае, продолжаем программу
            }

            // создадим класс задач, у которого вызовем выполнение команд, и по выполнению
            // отработаем все сообщение
            // инициируем выполнение задачи => выполнение команд
            ClassTasks classTasks_ = new ClassTasks(argument.socket, argument.serialPort,
                argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress,
                argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);
            // Hands the page's progress callback to the task runner before the commands are
            // started.
            classTasks_.CircularProgress = argument.metosCircularProgressBar;
            // узнаем список даных на основе OBIS кода в зависимости от типа ограничителей
            List<string> list_ = ObisEorLimiters(cmbTypeLimiters.Text);
            List<stCommand> listCommand_ = new List<stCommand>();
            foreach (var item in list_)
            {
                // Each description string becomes one stCommand, with 1 as the second argument.
                // The list keeps the order of the strings, so for a known type the attributes 01
                // to 11 are sent in that order.
                stCommand command_ = stCommand.createStCommand(item, 1);
                listCommand_.Add(command_);
            }
            // Wraps the stCommands into Command objects for the link, using the frame-type byte
            // from BasicClass and the same client and server addresses that ClassTasks was given.
            List<Command> commands_ = CreateCommnadHDLC.createCommandForConnection(listCommand_,
                BasicClass.lastByteTypeFrame,
                argument.clientAdress, argument.serverAdress);
            // The task is started but not awaited. The click handler returns straight away, and
            // all result handling happens in the continuation below.
            var task = classTasks_.executeFlowCmmandAsync(commands_);
            // TaskAwaiter.OnCompleted runs the lambda when the task ends, on the synchronization
            // context captured at this point. For a click that is the UI dispatcher, so the grid
            // and the button can be touched inside it. GetResult inside returns the answers, or
            // rethrows the task's exception.
            task.GetAwaiter().OnCompleted(() =>
            {
                List<resultRead> list_1 = new List<resultRead>();
                // проверим ответ и расшифруем его
                List<AnswerResult> itemsResult = task.GetAwaiter().GetResult();
                // создадим расшифоквщщик ответа фабрику декодеров
                fabricaDecoderClass fabricaDecoder_ = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox);
                // Passed unchanged as the first argument to the decoder factory for every answer.
                int index_ = 0;
                List<ResultLimiters> resultLimitersLisr = new List<ResultLimiters>();
                // Each answer is handled on its own. Answers whose description has fewer than
                // three comma-separated fields, or for which no decoder delegate is found, are
                // left out. The grid can therefore show fewer rows than the number of commands
                // sent.
                foreach (var item in itemsResult)
                {
                    ResultLimiters resultLimite_ = ResultLimiters.CreateResultLimiters();
                    // Stamped with the local time at which this answer is decoded, formatted with
                    // the current culture, not the time it was received.
                    resultLimite_.dateTimeA = DateTime.Now.ToString();
                    // передадим obis код и атрибут
                    string[] arrayString_ = item.WtriteCommand.describCommand.Split(',');
                    // если массив не пустой
                    if (arrayString_.Length >= 3)
                    {
                        // Example: "71,00.00.17.00.00.255,01" splits into "71",
                        // "00.00.17.00.00.255" and "01", so obisCode_ is 71 and numberAttribut_ is
                        // 1. A field that is not numeric makes Convert.ToInt32 throw inside the
                        // callback.
                        int obisCode_ = Convert.ToInt32(arrayString_[0]);
                        int numberAttribut_ = Convert.ToInt32(arrayString_[2]);
                        // The decoder is chosen from index_ and the numeric first field of the
                        // description, not from the dotted code in the middle.
                        AbstraсtDecoderClass decoderClass_ = fabricaDecoder_.createSpecificCDecoder(index_,
                            obisCode_);
                        // Called on the new decoder before the name and decode-method lookups that
                        // follow.
                        decoderClass_.createAllDictionary();
                        // The parameter name is looked up by the full description string, with 1
                        // as the second argument, the same value used when the commands were
                        // built.
                        resultLimite_.nameParameter = decoderClass_.metodNameParametersToMetod(item.WtriteCommand.describCommand,
                            1);
                        // The whole description string, including the first field and the
                        // attribute, is stored here, not just the dotted code.
                        resultLimite_.obisKod = item.WtriteCommand.describCommand;
                        resultLimite_.numberAttribut = numberAttribut_;
                        // выполним метод обработки полученных данных
                        dgDecoderMetod dgDecodeMetod_ = decoderClass_.MetodDecoder(item.WtriteCommand.describCommand, 1);
                        if (dgDecodeMetod_ != null)
                        {
                            // The raw answer bytes are first turned into a string by
                            // BasicClass.massivByteToString, and the decoder delegate works on
                            // that string.
                            resultLimite_.valueParameter = dgDecodeMetod_(BasicClass.massivByteToString(item.ReadAnswer));
                            resultLimitersLisr.Add(resultLimite_);
                        }
                    }
                }
                // очищаем круговой прогресс
                argument.metosCircularProgressBar(0, 1);
                // The button is re-enabled only after every answer has been decoded. The result
                // list is then set as the grid's source, replacing the rows of any earlier read.
                button_.IsEnabled = true;
                // вывод полученного результата
                dgrLimitrs.ItemsSource = resultLimitersLisr;
               
                // Optional callback; the grid is still filled when it is unset.
                if (argument.metodManagmentScrollViewer != null)
                {
                    argument.metodManagmentScrollViewer();
                }

            });
            // очищаем круговой прогресс
            argument.metosCircularProgressBar(0, 1);
        }

        // метод определения команд по имени ограничителя

        private List<string> ObisEorLimiters(string nameLimiters)
        {
            // A new list is built on every call, so callers may keep or change the returned list
            // freely.
            List<string> ObisCodAttribut = new List<string>();
            // The cases are ordinal string comparisons against the Russian display texts, so any
            // difference in case, spacing or wording falls through to default.
            switch (nameLimiters)
            {
                // Every case follows one pattern: eleven strings that share a first field and a
                // dotted code, with attributes 01 to 11. Only the fifth dotted group differs
                // between cases, counting from 00 to 10 in case order.
                case "активная мощность прямого направления":
                    ObisCodAttribut.Add("71,00.00.17.00.00.255,01");
                    ObisCodAttribut.Add("71,00.00.17.00.00.255,02");
                    ObisCodAttribut.Add("71,00.00.17.00.00.255,03");
                    ObisCodAttribut.Add("71,00.00.17.00.00.255,04");
                    ObisCodAttribut.Add("71,00.00.17.00.00.255,05");
                    ObisCodAttribut.Add("71,00.00.17.00.00.255,06");
                    ObisCodAttribut.Add("71,00.00.17.00.00.255,07");
                    ObisCodAttribut.Add("71,00.00.17.00.00.255,08");
                    ObisCodAttribut.Add("71,00.00.17.00.00.255,09");
                    ObisCodAttribut.Add("71,00.00.17.00.00.255,10");
                    ObisCodAttribut.Add("71,00.00.17.00.00.255,11");
                    return ObisCodAttribut;
                case "максимальный ток":
                    ObisCodAttribut.Add("71,00.00.17.00.01.255,01");
                    ObisCodAttribut.Add("71,00.00.17.00.01.255,02");
                    ObisCodAttribut.Add("71,00.00.17.00.01.255,03");
                    ObisCodAttribut.Add("71,00.00.17.00.01.255,04");
                    ObisCodAttribut.Add("71,00.00.17.00.01.255,05");
                    ObisCodAttribut.Add("71,00.00.17.00.01.255,06");
                    ObisCodAttribut.Add("71,00.00.17.00.01.255,07");
                    ObisCodAttribut.Add("71,00.00.17.00.01.255,08");
                    ObisCodAttribut.Add("71,00.00.17.00.01.255,09");
                    ObisCodAttribut.Add("71,00.00.17.00.01.255,10");
                    ObisCodAttribut.Add("71,00.00.17.00.01.255,11");
                    return ObisCodAttribut;
                case "максимальное напряжение":
                    ObisCodAttribut.Add("71,00.00.17.00.02.255,01");
                    ObisCodAttribut.Add("71,00.00.17.00.02.255,02");
                    ObisCodAttribut.Add("71,00.00.17.00.02.255,03");
                    ObisCodAttribut.Add("71,00.00.17.00.02.255,04");
                    ObisCodAttribut.Add("71,00.00.17.00.02.255,05");
                    ObisCodAttribut.Add("71,00.00.17.00.02.255,06");
                    ObisCodAttribut.Add("71,00.00.17.00.02.255,07");
                    ObisCodAttribut.Add("71,00.00.17.00.02.255,08");
                    ObisCodAttribut.Add("71,00.00.17.00.02.255,09");
                    ObisCodAttribut.Add("71,00.00.17.00.02.255,10");
                    ObisCodAttribut.Add("71,00.00.17.00.02.255,11");
                    return ObisCodAttribut;
                case "магнитное поле":
                    ObisCodAttribut.Add("71,00.00.17.00.03.255,01");
                    ObisCodAttribut.Add("71,00.00.17.00.03.255,02");
                    ObisCodAttribut.Add("71,00.00.17.00.03.255,03");
                    ObisCodAttribut.Add("71,00.00.17.00.03.255,04");
                    ObisCodAttribut.Add("71,00.00.17.00.03.255,05");
                    ObisCodAttribut.Add("71,00.00.17.00.03.255,06");
                    ObisCodAttribut.Add("71,00.00.17.00.03.255,07");
                    ObisCodAttribut.Add("71,00.00.17.00.03.255,08");
                    ObisCodAttribut.Add("71,00.00.17.00.03.255,09");
                    ObisCodAttribut.Add("71,00.00.17.00.03.255,10");
                    ObisCodAttribut.Add("71,00.00.17.00.03.255,11");
                    return ObisCodAttribut;
                case "небаланс токов":
                    ObisCodAttribut.Add("71,00.00.17.00.04.255,01");
                    ObisCodAttribut.Add("71,00.00.17.00.04.255,02");
                    ObisCodAttribut.Add("71,00.00.17.00.04.255,03");
                    ObisCodAttribut.Add("71,00.00.17.00.04.255,04");
                    ObisCodAttribut.Add("71,00.00.17.00.04.255,05");
                    ObisCodAttribut.Add("71,00.00.17.00.04.255,06");
                    ObisCodAttribut.Add("71,00.00.17.00.04.255,07");
                    ObisCodAttribut.Add("71,00.00.17.00.04.255,08");
                    ObisCodAttribut.Add("71,00.00.17.00.04.255,09");
                    ObisCodAttribut.Add("71,00.00.17.00.04.255,10");
                    ObisCodAttribut.Add("71,00.00.17.00.04.255,11");
                    return ObisCodAttribut;
                case "максимальная температура":
                    ObisCodAttribut.Add("71,00.00.17.00.05.255,01");
                    ObisCodAttribut.Add("71,00.00.17.00.05.255,02");
                    ObisCodAttribut.Add("71,00.00.17.00.05.255,03");
                    ObisCodAttribut.Add("71,00.00.17.00.05.255,04");
                    ObisCodAttribut.Add("71,00.00.17.00.05.255,05");
                    ObisCodAttribut.Add("71,00.00.17.00.05.255,06");
                    ObisCodAttribut.Add("71,00.00.17.00.05.255,07");
                    ObisCodAttribut.Add("71,00.00.17.00.05.255,08");
                    ObisCodAttribut.Add("71,00.00.17.00.05.255,09");
                    ObisCodAttribut.Add("71,00.00.17.00.05.255,10");
                    ObisCodAttribut.Add("71,00.00.17.00.05.255,11");
                    return ObisCodAttribut;
                case "вскрытие клеммной и приборной крышек":
                    ObisCodAttribut.Add("71,00.00.17.00.06.255,01");
                    ObisCodAttribut.Add("71,00.00.17.00.06.255,02");
                    ObisCodAttribut.Add("71,00.00.17.00.06.255,03");
                    ObisCodAttribut.Add("71,00.00.17.00.06.255,04");
                    ObisCodAttribut.Add("71,00.00.17.00.06.255,05");
                    ObisCodAttribut.Add("71,00.00.17.00.06.255,06");
                    ObisCodAttribut.Add("71,00.00.17.00.06.255,07");
                    ObisCodAttribut.Add("71,00.00.17.00.06.255,08");
                    ObisCodAttribut.Add("71,00.00.17.00.06.255,09");
                    ObisCodAttribut.Add("71,00.00.17.00.06.255,10");
                    ObisCodAttribut.Add("71,00.00.17.00.06.255,11");
                    return ObisCodAttribut;
                case "лимит энергии A+ по тарифу 1":
                    ObisCodAttribut.Add("71,00.00.17.00.07.255,01");
                    ObisCodAttribut.Add("71,00.00.17.00.07.255,02");
                    ObisCodAttribut.Add("71,00.00.17.00.07.255,03");
                    ObisCodAttribut.Add("71,00.00.17.00.07.255,04");
                    ObisCodAttribut.Add("71,00.00.17.00.07.255,05");
                    ObisCodAttribut.Add("71,00.00.17.00.07.255,06");
                    ObisCodAttribut.Add("71,00.00.17.00.07.255,07");
                    ObisCodAttribut.Add("71,00.00.17.00.07.255,08");
                    ObisCodAttribut.Add("71,00.00.17.00.07.255,09");
                    ObisCodAttribut.Add("71,00.00.17.00.07.255,10");
                    ObisCodAttribut.Add("71,00.00.17.00.07.255,11");
                    return ObisCodAttribut;
                case "лимит энергии A+ по тарифу 2":
                    ObisCodAttribut.Add("71,00.00.17.00.08.255,01");
                    ObisCodAttribut.Add("71,00.00.17.00.08.255,02");
                    ObisCodAttribut.Add("71,00.00.17.00.08.255,03");
                    ObisCodAttribut.Add("71,00.00.17.00.08.255,04");
                    ObisCodAttribut.Add("71,00.00.17.00.08.255,05");
                    ObisCodAttribut.Add("71,00.00.17.00.08.255,06");
                    ObisCodAttribut.Add("71,00.00.17.00.08.255,07");
                    ObisCodAttribut.Add("71,00.00.17.00.08.255,08");
                    ObisCodAttribut.Add("71,00.00.17.00.08.255,09");
                    ObisCodAttribut.Add("71,00.00.17.00.08.255,10");
                    ObisCodAttribut.Add("71,00.00.17.00.08.255,11");
                    return ObisCodAttribut;
                case "лимит энергии A+ по тарифу 3":
                    ObisCodAttribut.Add("71,00.00.17.00.09.255,01");
                    ObisCodAttribut.Add("71,00.00.17.00.09.255,02");
                    ObisCodAttribut.Add("71,00.00.17.00.09.255,03");
                    ObisCodAttribut.Add("71,00.00.17.00.09.255,04");
                    ObisCodAttribut.Add("71,00.00.17.00.09.255,05");
                    ObisCodAttribut.Add("71,00.00.17.00.09.255,06");
                    ObisCodAttribut.Add("71,00.00.17.00.09.255,07");
                    ObisCodAttribut.Add("71,00.00.17.00.09.255,08");
                    ObisCodAttribut.Add("71,00.00.17.00.09.255,09");
                    ObisCodAttribut.Add("71,00.00.17.00.09.255,10");
                    ObisCodAttribut.Add("71,00.00.17.00.09.255,11");
                    return ObisCodAttribut;
                case "лимит энергии A+ по тарифу 4":
                    ObisCodAttribut.Add("71,00.00.17.00.10.255,01");
                    ObisCodAttribut.Add("71,00.00.17.00.10.255,02");
                    ObisCodAttribut.Add("71,00.00.17.00.10.255,03");
                    ObisCodAttribut.Add("71,00.00.17.00.10.255,04");
                    ObisCodAttribut.Add("71,00.00.17.00.10.255,05");
                    ObisCodAttribut.Add("71,00.00.17.00.10.255,06");
                    ObisCodAttribut.Add("71,00.00.17.00.10.255,07");
                    ObisCodAttribut.Add("71,00.00.17.00.10.255,08");
                    ObisCodAttribut.Add("71,00.00.17.00.10.255,09");
                    ObisCodAttribut.Add("71,00.00.17.00.10.255,10");
                    ObisCodAttribut.Add("71,00.00.17.00.10.255,11");
                    return ObisCodAttribut;
                // An unknown name yields an empty list, which leads to an empty command list being
                // passed to the task runner.
                default:
                    return ObisCodAttribut;
            }
        }

       /// <summary>
       /// метод расшифровки полученных DLSM командв для проверки работы алгоритма
       /// </summary>
       /// <param name="sender"></param>
       /// <param name="e"></param>
        private void BtnTest_Click(object sender, RoutedEventArgs e)
        {
            // тест активная мощность прямого направления 01
            DecoderClass71.analysis71_00_00_17_00_00_255_02("7EA020610231" +
                "DA96F1E6E700 " +
                "C401C1 00 " +
                "02 " +
                "03 " +
                "12" +
                "0003 " +
                "0906 " +
                "01001F0700FF " +
                "0F02 " +
                "F4747E");
        }

        // алгоритм кнопки записи режимов прибора
        private void BtnSaveParameters_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Handles the tunnelling preview event, which arrives before the button's own mouse
        /// handling.
        /// </summary>
        private void BtnReadLimiters_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // ClickCount is 1 for a single press and 2 or more for the later presses of a quick
            // double or triple click. Only those later presses are marked handled, so the button
            // does not treat them as further clicks, while a single click goes through.
            if (e.ClickCount >= 2)
            {
                e.Handled = true; // Блокируем двойной клик
            }
        }
    }
}
