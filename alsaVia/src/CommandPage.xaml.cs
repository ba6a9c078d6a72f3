/*
 * Lets the user read one attribute of a meter object. Picking a class in the class combo box turns
 * its position into a class number. That number fills the attribute grid from a decoder dictionary
 * and fills a list of extra parameters whose names map to fixed OBIS codes; a grid click or a
 * parameter choice then fills the OBIS and attribute boxes. Starting a read validates the class, a
 * six-part byte OBIS code and a byte attribute, and checks or restores the association through
 * delegates in the ArgumentListProfil. It then hands one string "class,OBIS,attribute" to
 * ClassTasks and logs each answer with a timestamp when the task completes. BtnReadAttribut_Click
 * and the routed-command handler follow the same steps except for the connection check, and both
 * share the CancellationTokenSource that the stop button cancels.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TPLLibrary;
using DecoderLibrary;
using DefinitionLibrary;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;

namespace alsaVia
{
    /// <summary>
    /// Logika interakcji dla klasy CommandPage.xaml
    /// </summary>
    public partial class CommandPage : Page
    {
        //токен отмены чтения профиля 
        private CancellationToken token;
        //токен отмены для чтения атрибута
        private CancellationTokenSource cancelTokenSource = new CancellationTokenSource();
        //аргумент для формирования профиля
        private ArgumentListProfil argument;
        /// <summary>
        /// Leaves argument null, but the class selection and both read paths dereference it, so
        /// reads need the constructor that takes an ArgumentListProfil.
        /// </summary>
        public CommandPage()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Stores the connection context that every read uses, then binds
        /// CustomCommands.ExecuteCommand so that pressing btnReadAttribut runs
        /// ExectedCommand_Executed; ExectedCommand_CanExecuted keeps the button enabled.
        /// </summary>
        public CommandPage(ArgumentListProfil argument)
        {
            this.argument = argument;
            InitializeComponent();
            //связывание пользовательских событий
            CommandBinding binding = new CommandBinding(CustomCommands.ExecuteCommand, ExectedCommand_Executed, ExectedCommand_CanExecuted);
            //добавление хуков событий
            CommandBindings.Add(binding);
            //Добавление обработчика событий
            btnReadAttribut.Command = CustomCommands.ExecuteCommand;
        }
      
        /// <summary>
        /// Событие выбора эежжд классами последовательная подстановка обис кодов установка параметра по умолчанию
        /// </summary>
        private void CmbItemsClass_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
             
            // The sender is the class combo box, whose SelectedIndex (0 to 11) is turned into a
            // class number below.
            ComboBox cmbBox = (ComboBox)sender;

            // Any exception from the decoder lookup or the casts is caught and discarded, leaving
            // the grid and boxes as far as the handler got.
            try
            {
                // A cleared selection empties the attribute grid and both text boxes and stops
                // before any decoder is asked for a class.
                if ((ComboBoxItem)cmbBox.SelectedItem == null)
                {
                    gridObisCod.ItemsSource = null;
                    tbxAtribut.Text = string.Empty;
                    tbxObis.Text = string.Empty;
                    return;
                }
                // The OBIS box is emptied on every class change, so a code typed or chosen for the
                // previous class is not carried over.
                tbxObis.Text = "";
                
                // For example, index 3 gives class 7 and index 9 gives class 23; an index outside
                // 0 to 11 gives -1.
                int idClasses = ClassNumberToSelectedIndex(cmbBox.SelectedIndex);
                // Gets the decoder for this class from the decoder factory and takes its
                // dictionary of parameter names; the keys are comma-separated, and only some of
                // them become grid rows.
                Dictionary<string, string> dicParameters= fabricaDecoderClass.createFabricaDecoderClass(this.argument.metodAddItemListBox).createSpecificCDecoder(0, idClasses).createdictayNameParameters();
                gridObisCod.ItemsSource = null;
                List<AttributForClass> attributForClasses = new List<AttributForClass>();
                foreach (KeyValuePair<string, string> pair in dicParameters)
				{
                    string key = pair.Key;
                    string value = pair.Value;
                    // Only keys with exactly three parts become rows: parts 1 and 2 and the
                    // dictionary value go to CreateAttributForClass, and part 0 is not used.
                    string[] arrayKey = pair.Key.Split(',');
                    if (arrayKey.Length == 3)
                    {
                        AttributForClass attributForClass = AttributForClass.CreateAttributForClass(arrayKey[1], arrayKey[2], value);
                        attributForClasses.Add(attributForClass);
                    }
                }
                List<AttributForClass> attributForClasses1 = new List<AttributForClass>();
                // Trims the rows for classes 23, 7 and 71 before they are shown; every other class
                // keeps all rows.
                attributForClasses1 = FormListAttributForClass(attributForClasses,idClasses);
                gridObisCod.ItemsSource = attributForClasses1;
                
                //установка по умолчанию доп параметров
                AdditionalParameters(idClasses);
            }catch{}
        }

        /// <summary>
        /// Фикстройка перечня атрибутов для класса Профиля профиля данных
        /// </summary>
        /// <returns></returns>
        private List<AttributForClass> FormListAttributForClass(List<AttributForClass> attributForClasses,int idClass)
		{
            //для класса 23
            List<AttributForClass> list = new List<AttributForClass>();
            // The count is checked before each add, so the loop keeps rows 0 to 8, which are the
            // first nine rows in dictionary order for class 23.
            if (idClass == 23)
			{
                int count = 0;
                foreach (AttributForClass attributForClass in attributForClasses)
				{
                    if (count > 8)
					{
                        break;
					}
                    list.Add(attributForClass);
                    count++;
				}
                return list;
			}

            // Same pattern with a limit of 7, so class 7 keeps its first eight rows.
            if (idClass == 7)
			{
                int count = 0;
                foreach (AttributForClass attributForClass in attributForClasses)
                {
                    if (count > 7)
                    {
                        break;
                    }
                    list.Add(attributForClass);
                    count++;
                }
                return list;
            }

           
            // A limit of 10 keeps the first eleven rows for class 71.
            if (idClass == 71)
            {
                int count = 0;
                foreach (AttributForClass attributForClass in attributForClasses)
                {
                    if (count > 10)
                    {
                        break;
                    }
                    list.Add(attributForClass);
                    count++;
                }
                return list;
            }
            // Any other class gets back the same list object that was passed in, not a copy.
            return attributForClasses;
		}
       
        /// <summary>
        /// Преобразование порядкового номера элемента в номер класса
        /// </summary>
        public int ClassNumberToSelectedIndex(int q)
		{
            // -1 is the result for any index without a case below, including -1 when nothing is
            // selected.
            int numberClasses = -1;
            // Indexes 0 to 11 map in order to classes 1, 3, 4, 7, 8, 9, 11, 15, 20, 23, 70 and 71.
            // Reordering the items of the class combo box therefore changes which class each item
            // sends.
            if (q == 0)
			{
                numberClasses = 1;
			}
            if (q == 1)
            {
                numberClasses = 3;
            }
            if (q == 2)
            {
                numberClasses = 4;
            }
            if (q == 3)
            {
                numberClasses = 7;
            }
            if (q == 4)
            {
                numberClasses = 8;
            }
            if (q == 5)
            {
                numberClasses = 9;
            }
            if (q == 6)
            {
                numberClasses = 11;
            }
            if (q == 7)
            {
                numberClasses = 15;
            }
            if (q == 8)
            {
                numberClasses = 20;
            }
            if (q == 9)
            {
                numberClasses = 23;
            }
            if (q == 10)
            {
                numberClasses = 70;
            }
            if (q == 11)
            {
                numberClasses = 71;
            }
            return numberClasses;
		}
        /// <summary>
        /// Установка по умолчанию для дополнительных параметров
        /// </summary>
        /// <param name="idClass"></param>
        private void AdditionalParameters(int idClass)
		{
            // Clearing the items also drops the selection to -1, which
            // CmbParameters_SelectionChanged ignores; classes other than 23, 7 and 71 are left
            // with an empty list.
            cmbParameters.Items.Clear();
            cmbParameters.Text = "";
            if (idClass == 23)
			{
                // These five names are exactly the strings nameChannelObisKod compares against, so
                // a change of spelling here needs the same change there.
                cmbParameters.Items.Add("Текущий");
                cmbParameters.Items.Add("Встроенный интерфейс");
                cmbParameters.Items.Add("Сменный модуль канал 1");
                cmbParameters.Items.Add("Сменный модуль канал 2");
                cmbParameters.Items.Add("Оптопорт");
			}

            if (idClass == 7)
            {
                // Each name must match a case in nameProfilObisKod; the communication-events
                // journal is added twice, and both entries resolve to the same OBIS code.
                cmbParameters.Items.Add("Коммерческий профиль");
                cmbParameters.Items.Add("Профиль 1");
                cmbParameters.Items.Add("Профиль 2");
                cmbParameters.Items.Add("Ежесуточный профиль");
                cmbParameters.Items.Add("Месячный профиль");
                cmbParameters.Items.Add("Журнал событий напряжениий");
                cmbParameters.Items.Add("Журнал событий токов");
                cmbParameters.Items.Add("Журнал событий корркций данных");
                cmbParameters.Items.Add("Журнал событий внешних воздействий");
                cmbParameters.Items.Add("Журнал коммуникационных событий");
                cmbParameters.Items.Add("Журнал событий контроля доступа");
                cmbParameters.Items.Add("Журнал событий самодиагностики");
                cmbParameters.Items.Add("Журнал событий превышения тангенса");
                cmbParameters.Items.Add("Журнал событий качества сети");
                cmbParameters.Items.Add("Журнал коммуникационных событий");
                cmbParameters.Items.Add("Профили зафиксированных значений");
            }
            if (idClass == 71)
            {
                // In this order, these names map in nameLimiterObisKod to 00.00.17.00.00.255
                // through 00.00.17.10.00.255.
                cmbParameters.Items.Add("Активная мощность прямого направления");
                cmbParameters.Items.Add("Максимальный ток");
                cmbParameters.Items.Add("Максимальное напряжение");
                cmbParameters.Items.Add("Э/м воздействие");
                cmbParameters.Items.Add("Небаланс токов");
                cmbParameters.Items.Add("Максимальная температурай");
                cmbParameters.Items.Add("Вскрытие клеммной и приборной крышек");
                cmbParameters.Items.Add("Лимит энергии A+ по тарифу 1");
                cmbParameters.Items.Add("Лимит энергии A+ по тарифу 2");
                cmbParameters.Items.Add("Лимит энергии A+ по тарифу 3");
                cmbParameters.Items.Add("Лимит энергии A+ по тарифу 4");
            }
        }
        /// <summary>
        /// Событие обработки нажатия для выбора параметра из списка
        /// </summary>
        private void GridObisCod_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
             // Leaving Handled false lets the click reach the grid, so the row selection still
             // changes. As a tunnelling preview handler it runs before the grid processes the
             // click, so SelectedItems still holds the earlier selection.
             e.Handled = false;
            //проверка есть ли выделенная частс
            if (gridObisCod.SelectedItems.Count > 0)
            {
                // Only the first selected row is used.
                AttributForClass attributForClass = (AttributForClass)gridObisCod.SelectedItems[0];
                //для настроек HDLC нужно подставить номер канала соответсвующий пользовательскому выбору
                if (cmbItemsClass.Text == "Настройки HDLC")
                {
                    // For the HDLC class, a chosen channel name overrides the row's OBIS code; for
                    // example, the fifth channel name gives 00.04.22.00.00.255. With no channel
                    // chosen, the row's own code is used.
                    ComboBox cmbBox = cmbParameters;
                    if (!string.IsNullOrEmpty(cmbBox.Text))
                    {
                        int numberChannel = cmbBox.SelectedIndex;
                        string value = (string)cmbBox.Items[numberChannel];
                        tbxObis.Text = nameChannelObisKod(value);
                    }
                    else
                    {
                        tbxObis.Text = attributForClass.obisKod;
                    }
                    // The attribute number always comes from the row, whichever OBIS code was
                    // filled in.
                    tbxAtribut.Text = attributForClass.atribut;
                    return;
                }
                tbxObis.Text = attributForClass.obisKod;
                tbxAtribut.Text = attributForClass.atribut;
            }
        }
       
        /// <summary>
        /// Старт чтения атрибута
        /// </summary>
        private void BtnReadAttribut_Click(object sender, RoutedEventArgs e)
        {
            //обнуление формы отображения
            tbxLogCommand.Clear();
            //пересоздание токена отмены
            cancelTokenSource = new CancellationTokenSource();
            // A fresh source per run means a cancel from an earlier run cannot affect this one,
            // and the stop button reaches only the latest run.
            token = cancelTokenSource.Token;


            ComboBoxItem itemClasses = (ComboBoxItem)cmbItemsClass.SelectedItem;
            
            // From here on, indexClasses holds a class number, not a combo box position.
            int indexClasses = ClassNumberToSelectedIndex(cmbItemsClass.SelectedIndex);
            byte showClass = 0;
            // The class number is looked up again as if it were an index. Class 23 gives -1, and
            // "23" parses as a byte, so it stays 23; class 7 gives 15, so the block is skipped.
            // With no selection the value is -1, "-1" fails to parse, and the warning is shown.
            if (ClassNumberToSelectedIndex(indexClasses) < 0)
            {
                if (!byte.TryParse(indexClasses.ToString(), out showClass))
                {
                    MessageBox.Show("Введено неправильное значение класса", "Внимание!!!");
                    return;
                }
                indexClasses = showClass;
            }

            // An OBIS code needs exactly six dot-separated groups, each parsing as a byte (0 to
            // 255). An empty box splits into a single group and fails here, which is also what a
            // string.Empty result from a name lookup leads to.
            string[] splitItemObis = tbxObis.Text.Split(new char[] { '.' });
            if (splitItemObis.Length != 6)
            {
                MessageBox.Show("Введена неправильная структура OBIS кода", "Внимание!!!");
                return;
            }
            //проверка верна ли введена структура входных данных на содержание числа в OBIS кода и точек между ними
            foreach (string item in splitItemObis)
            {
                byte showObis1 = 0;
                if (!byte.TryParse(item, out showObis1))
                {
                    MessageBox.Show("Введены неправильные значения  OBIS кода " + item.ToString(), "Внимание!!!");
                    return;
                }
            }
            byte showAtribut = 0;
            // The attribute must fit a byte too: "2" passes, while "256" or an empty box fails.
            if (!byte.TryParse(tbxAtribut.Text, out showAtribut))
            {
                MessageBox.Show("Введено неправильное значения  номера атрибута ", "Внимание!!!");
                return;
            }
           

            //тестирвалие ассоциации переподключение уменьшение скорости в случае разрыва канала связи

            int resulteTest = -1;
            // resulteTest starts at -1, so without a test delegate the code always goes on to the
            // reconnect attempt.
            if (argument.TestConnectProfil != null)
            {
                resulteTest = this.argument.TestConnectProfil(this.argument.metodAddItemListBox, this.argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(resulteTest.ToString());
            }
            // Any non-zero test result counts as a lost association; if ReconnectProfil is null,
            // the read goes ahead without reconnecting.
            if (resulteTest != 0)
            {
                //попытка восст ассоциации
                if (argument.ReconnectProfil != null)
                {
                    // Each result is written through metodAddItemListBox before it is checked.
                    int resulteTest2 = this.argument.ReconnectProfil(this.argument.metodAddItemListBox, this.argument.metodAddAllItemListBox);
                    argument.metodAddItemListBox(resulteTest2.ToString());
                    //попытка восстановить ассоциацию
                    if (resulteTest2 != 0)
                    {
                        MessageBox.Show("Ассоциацию восстановить не удалось");
                        return;
                    }
                }
            }
            // ClassTasks gets the socket, serial port, addresses, attempt count and reading delay
            // from argument, plus the same reconnect and test delegates used above.
            ClassTasks classTasks = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts,argument.nextReading);
            classTasks.ReconnectProfil = argument.ReconnectProfil;
            classTasks.TestConnectionProfil = argument.TestConnectProfil;
            //передача события для ProgressBar
            classTasks.CircularProgress = argument.metosCircularProgressBar;
            //добавление события оповещения пользователя что программа ждкт перерыв
            classTasks.addItemListBoxCommand = new dgaddItemListBox(this.MetodAddItemListBox);



            //добавление списка в специальный класс комманд для последоваательного выполнения

            List<string> listCommandString = new List<string>();
            // The class is padded to two digits (7 becomes "07", 23 stays "23"), so a command
            // reads, for example, "07,01.00.99.01.00.255,2".
            string shortClass = "";
            if (indexClasses < 10)
            {
                shortClass = "0" + indexClasses.ToString();
            }
            else
            {
                shortClass = indexClasses.ToString();
            }
            string sendCommand = shortClass + "," + tbxObis.Text + "," + tbxAtribut.Text;
            listCommandString.Add(sendCommand);
            List<stCommand> listCommand = new List<stCommand>();
            foreach (var item in listCommandString)
            {
                stCommand stCommand = DefinitionLibrary.stCommand.createStCommand(item, 1);
                listCommand.Add(stCommand);
            }
            // maxRecord equals the number of command strings, which is always 1 here.
            classTasks.maxRecord = listCommandString.Count;
            // This run's token is passed in so that the stop button can cancel the run.
            var resulteCommand = classTasks.executeFlowCmmandAsync(listCommandString, token);
            //запуск  на выполнение
            resulteCommand.GetAwaiter().OnCompleted(() =>
            {
                //выдело полученное значения в список
                List<AnswerResult> answerResults = resulteCommand.GetAwaiter().GetResult();
                // TaskAwaiter.OnCompleted resumes on the captured synchronization context, which
                // here is the UI thread, so the loop can write to tbxLogCommand. GetResult
                // rethrows if the task faulted or was cancelled.
                foreach (var item in answerResults)
                {
                    
                    // Each log line pairs the command's description with its answer bytes as
                    // rendered by BasicClass.massivByteToString.
                    string s = "Обис код комманды " + item.WtriteCommand.describCommand + " ответ " + BasicClass.massivByteToString(item.ReadAnswer); 
                    // The timestamp shows seconds to six fractional digits, for example
                    // 14:03:27.123456.
                    tbxLogCommand.AppendText("\n" + DateTime.Now.ToString("HH:mm:ss.ffffff") + "   " + s);
                }
            });
        }
        /// <summary>
        /// Остановка чтения атрибута
        /// </summary>
        private void BtnStopReadAttribut_Click(object sender, RoutedEventArgs e)
        {
            // Marking the click handled stops the routed event from bubbling further up the tree.
            e.Handled = true;
            //опрокс
            string messageText = "Внимание остановить чтение атрибута?";
            //заголовок
            string caption = "Внимание!!!";
            //конопки
            MessageBoxButton button = MessageBoxButton.YesNo;
            //значок
            MessageBoxImage image = MessageBoxImage.Warning;
            //обработка ответа 
            if (MessageBox.Show(messageText, caption, button, image) == MessageBoxResult.Yes)
            {
                // Cancels the source created by the latest start; before any start, it cancels the
                // initial field source, which no run has been given.
                cancelTokenSource.Cancel();
            }

        }
        public void AddTextListBoxCommand(string x)
		{
            // Uses the same timestamped line format as the read results.
            this.tbxLogCommand.AppendText("\n" + DateTime.Now.ToString("HH:mm:ss.ffffff") + "   " + x);
        }
        public void MetodAddItemListBox(string x)
		{
		}
        /// <summary>
        /// Заполнение поля обис кода для доп параметров класса
        /// </summary>
		private void CmbParameters_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
            ComboBox comboBox = (ComboBox) sender;
            int idIndex = comboBox.SelectedIndex;
            // A value of -1 arrives after AdditionalParameters clears the list, and then there is
            // no name to map.
            if (idIndex < 0)
            {
                return;
            }
            //для класса Hdls
            if (cmbItemsClass.Text == "Настройки HDLC")
			{
                // The class is recognised by the exact displayed text of the class combo box; a
                // caption with no matching case leaves the OBIS box unchanged.
                string value = (string)comboBox.Items[idIndex];
                tbxObis.Text = nameChannelObisKod(value);
            }
            if (cmbItemsClass.Text == "Профиль данных")
            {
                string value = (string)comboBox.Items[idIndex];
                tbxObis.Text = nameProfilObisKod(value);
            }
            if (cmbItemsClass.Text == "Ограничитель")
            {
                string value = (string)comboBox.Items[idIndex];
                tbxObis.Text = nameLimiterObisKod(value);
            }
        }

        //по содержанию имени настройки канала(порта) определяется его обис код
		private string nameChannelObisKod(string x)
		{
            // A name with no case falls through to string.Empty, which the OBIS check in a read
            // then rejects.
            string obucKode = string.Empty;
            if(x== "Текущий")
			{
                // The channel codes differ only in the second group, 00 to 04, in the order in
                // which AdditionalParameters lists the names.
                return "00.00.22.00.00.255";
			}

            // "is" with a string constant is an ordinal equality test, the same comparison as ==
            // above.
            if (x is "Встроенный интерфейс")
            {
                return "00.01.22.00.00.255";
            }
            if (x is "Сменный модуль канал 1")
            {
                return "00.02.22.00.00.255";
            }
            if (x is "Сменный модуль канал 2")
            {
                return "00.03.22.00.00.255";
            }
            if (x is "Оптопорт")
            {
                return "00.04.22.00.00.255";
            }
            return obucKode;
        }

        
        //по содержанию имени настройки профиля определяется его обис код
        private string nameProfilObisKod(string x)
        {
            // Returns the code of the first matching name, or string.Empty for a name that is not
            // listed.
            string obucKode = string.Empty;
            if (x is "Коммерческий профиль")
            {
                obucKode = "01.00.99.01.00.255";
                return obucKode;
            }

            if (x is "Профиль 1")
            {
                obucKode = "01.00.99.02.00.255";
                return obucKode;
            }
            if (x is "Профиль 2")
            {
                obucKode = "01.00.99.03.00.255";
                return obucKode;
            }
            if (x is "Ежесуточный профиль")
            {
                obucKode = "01.00.98.02.00.255";
                return obucKode;
            }
            if (x is "Месячный профиль")
            {
                obucKode = "01.00.98.01.00.255";
                return obucKode;
            }
            if (x is "Журнал событий напряжениий")
            {
                obucKode = "00.00.99.98.00.255";
                return obucKode;
            }
            if (x is "Журнал событий токов")
            {
                obucKode = "00.00.99.98.01.255";
                return obucKode;
            }
            if (x is "Журнал событий корркций данных")
            {
                obucKode = "00.00.99.98.03.255";
                return obucKode;
            }
            if (x is "Журнал событий внешних воздействий")
            {
                obucKode = "00.00.99.98.04.255";
                return obucKode;
            }
            // The journal name that appears twice in the parameter list reaches this case from
            // either entry.
            if (x is "Журнал коммуникационных событий")
            {
                obucKode = "00.00.99.98.05.255";
                return obucKode;
            }
            if (x is "Журнал событий контроля доступа")
            {
                obucKode = "00.00.99.98.06.255";
                return obucKode;
            }
            if (x is "Журнал событий самодиагностики")
            {
                obucKode = "00.00.99.98.07.255";
                return obucKode;
            }
            if (x is "Журнал событий превышения тангенса")
            {
                obucKode = "00.00.99.98.08.255";
                return obucKode;
            }
            if (x is "Журнал событий качества сети")
            {
                obucKode = "00.00.99.98.09.255";
                return obucKode;
            }
            if (x is "Профили зафиксированных значений")
            {
                obucKode = "01.00.94.07.00.255";
                return obucKode;
            }
            return obucKode;
        }

        //по содержанию имени лимитера определяется его обис код
        private string nameLimiterObisKod(string x)
        {
            // The limiter codes step the fourth group from 00 to 10 in list order; an unknown name
            // gives string.Empty.
            string obucKode = string.Empty;
            if (x is"Активная мощность прямого направления")
			{
                obucKode = "00.00.17.00.00.255";
                return obucKode;
			}

            if (x is "Максимальный ток")
            {
                obucKode = "00.00.17.01.00.255";
                return obucKode;
            }
            if (x is "Максимальное напряжение")
            {
                obucKode = "00.00.17.02.00.255";
                return obucKode;
            }
            if (x is "Э/м воздействие")
            {
                obucKode = "00.00.17.03.00.255";
                return obucKode;
            }
            if (x is "Небаланс токов")
            {
                obucKode = "00.00.17.04.00.255";
                return obucKode;
            }
            if (x is "Максимальная температурай")
            {
                obucKode = "00.00.17.05.00.255";
                return obucKode;
            }
            if (x is "Вскрытие клеммной и приборной крышек")
            {
                obucKode = "00.00.17.06.00.255";
                return obucKode;
            }
            if (x is "Лимит энергии A+ по тарифу 1")
            {
                obucKode = "00.00.17.07.00.255";
                return obucKode;
            }
            if (x is "Лимит энергии A+ по тарифу 2")
            {
                obucKode = "00.00.17.08.00.255";
                return obucKode;
            }
            if (x is "Лимит энергии A+ по тарифу 3")
            {
                obucKode = "00.00.17.09.00.255";
                return obucKode;
            }
            if (x is "Лимит энергии A+ по тарифу 4")
            {
                obucKode = "00.00.17.10.00.255";
                return obucKode;
            }
            return obucKode;
		}
		private void CmbParameters_SourceUpdated(object sender, DataTransferEventArgs e)
		{
		}
		private void BtnReadAttribut_PreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			// A press with ClickCount of 2 or more is marked handled in the preview phase, so the
			// second press of a double click never reaches the button and cannot start a second
			// read.
			if(e.ClickCount >= 2)
			{
                e.Handled = true;
            }

		}

		private void BtnStopReadAttribut_PreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
            // The same double-click guard keeps a double click on the stop button from reaching it
            // a second time.
            if (e.ClickCount >= 2)
            {
                e.Handled = true;
            }
        }
		private void ExectedCommand_CanExecuted(object sender, CanExecuteRoutedEventArgs e)
		{
            // Always true, so the command never disables the read button bound to it.
            e.CanExecute = true;
		}

		/// <summary>
		/// Runs the same validation, command building and logging as BtnReadAttribut_Click; only
		/// the association check differs.
		/// </summary>
		private void ExectedCommand_Executed(object sender, ExecutedRoutedEventArgs e)
		{
            //обнуление формы отображения
            tbxLogCommand.Clear();
            //пересоздание токена отмены
            cancelTokenSource = new CancellationTokenSource();
            // As in the click handler, a new source per run isolates this run's cancellation.
            token = cancelTokenSource.Token;


            ComboBoxItem itemClasses = (ComboBoxItem)cmbItemsClass.SelectedItem;

            int indexClasses = ClassNumberToSelectedIndex(cmbItemsClass.SelectedIndex);
            byte showClass = 0;
            // This is the same double lookup as in BtnReadAttribut_Click: a selected class keeps
            // its number, and no selection fails on "-1".
            if (ClassNumberToSelectedIndex(indexClasses) < 0)
            {
                if (!byte.TryParse(indexClasses.ToString(), out showClass))
                {
                    MessageBox.Show("Введено неправильное значение класса", "Внимание!!!");
                    return;
                }
                indexClasses = showClass;
            }

            // Six byte groups are required here as well.
            string[] splitItemObis = tbxObis.Text.Split(new char[] { '.' });
            if (splitItemObis.Length != 6)
            {
                MessageBox.Show("Введена неправильная структура OBIS кода", "Внимание!!!");
                return;
            }
            //проверка верна ли введена структура входных данных на содержание числа в OBIS кода и точек между ними
            foreach (string item in splitItemObis)
            {
                byte showObis1 = 0;
                if (!byte.TryParse(item, out showObis1))
                {
                    MessageBox.Show("Введены неправильные значения  OBIS кода " + item.ToString(), "Внимание!!!");
                    return;
                }
            }
            byte showAtribut = 0;
            if (!byte.TryParse(tbxAtribut.Text, out showAtribut))
            {
                MessageBox.Show("Введено неправильное значения  номера атрибута ", "Внимание!!!");
                return;
            }
           
            //проверка на это восстановить связь
            if (this.argument.SetReconAssociated != null)
            {
                // If SetReconAssociated is null, no association check is made at all; otherwise it
                // runs on a new task.
                Task<int> taskSetR = new Task<int>(() =>
                {
                    return this.argument.SetReconAssociated();
                });
                taskSetR.Start();
                // Result waits for that task to finish, so no command is built before the check
                // returns; any non-zero value ends the read.
                if (taskSetR.Result != 0)
                {
                    MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                    return;
                }
            }
            ClassTasks classTasks = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);
            classTasks.ReconnectProfil = argument.ReconnectProfil;
            classTasks.TestConnectionProfil = argument.TestConnectProfil;
            //передача события для ProgressBar
            classTasks.CircularProgress = argument.metosCircularProgressBar;
            //добавление события оповещения пользователя что программа ждкт перерыв
            classTasks.addItemListBoxCommand = new dgaddItemListBox(this.MetodAddItemListBox);



            //добавление списка в специальный класс комманд для последоваательного выполнения

            List<string> listCommandString = new List<string>();
            string shortClass = "";
            if (indexClasses < 10)
            {
                shortClass = "0" + indexClasses.ToString();
            }
            else
            {
                shortClass = indexClasses.ToString();
            }
            // This builds the same "class,OBIS,attribute" string as the click handler, with the
            // class padded to two digits.
            string sendCommand = shortClass + "," + tbxObis.Text + "," + tbxAtribut.Text;
            listCommandString.Add(sendCommand);
            List<stCommand> listCommand = new List<stCommand>();
            foreach (var item in listCommandString)
            {
                stCommand stCommand = DefinitionLibrary.stCommand.createStCommand(item, 1);
                listCommand.Add(stCommand);
            }
            classTasks.maxRecord = listCommandString.Count;
            // The token from this run lets the stop button cancel it.
            var resulteCommand = classTasks.executeFlowCmmandAsync(listCommandString, token);
            //запуск  на выполнение
            resulteCommand.GetAwaiter().OnCompleted(() =>
            {
                //выдело полученное значения в список
                List<AnswerResult> answerResults = resulteCommand.GetAwaiter().GetResult();
                // This uses the same UI-thread continuation and log format as in
                // BtnReadAttribut_Click.
                foreach (var item in answerResults)
                {

                    string s = "Обис код комманды " + item.WtriteCommand.describCommand + " ответ " + BasicClass.massivByteToString(item.ReadAnswer);
                    tbxLogCommand.AppendText("\n" + DateTime.Now.ToString("HH:mm:ss.ffffff") + "   " + s);
                }
            });
        }
    }
}
