/*
 * Reads and rewrites the serial number of a remote display over the connection described by the
 * ArgumentListProfil passed in. Each read handler refuses to run while BasicClass.executionThread
 * is 1, clears the log and progress indicator, checks or restores the association, then builds one
 * command from a descriptor string through stCommand and CreateCommnadHDLC, runs it with
 * ClassTasks and decodes the answer into lblReadNumberDisplay. The save handlers accept only eight
 * upper-case hex digits from tbxNewNumber and pass them to ChangeSerialNumberPult, which sends the
 * same descriptor with a value attached. Results arrive in awaiter continuations, so the handlers
 * return before the exchange ends.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using System.Threading.Tasks;
using System.Text.RegularExpressions;
using DefinitionLibrary;
using TPLLibrary;
using DecoderLibrary;

namespace alsaVia
{
    /// <summary>
    /// Логика взаимодействия для DisplayPage.xaml
    /// </summary>
    public partial class DisplayPage : Page
    {
        /// <summary>
        /// Supplies every handler with the socket, serial port, client and server addresses, retry
        /// settings and the logging, progress and connection delegates; the page only reads it and
        /// never replaces it after construction.
        /// </summary>
        private ArgumentListProfil argument;
        public DisplayPage(ArgumentListProfil argument)
        {
            // InitializeComponent must run first so the named controls such as tbxNewNumber and
            // lblReadNumberDisplay exist before any handler can touch them.
            InitializeComponent();
            this.argument = argument;
        }
        /// <summary>
        /// Runs the same checks in the same order as Save_Executed: busy flag, confirmation,
        /// length, hex pattern, then HexToInt range. Each failure shows its own message and returns
        /// before anything is sent.
        /// </summary>
        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            // A value of 1 means a measurement run is already in progress; any other value lets
            // the write go ahead.
            if (BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }
            //Только все восемь цифр могут быть одновременно
            if (MessageBox.Show("Записать новое значение номера выносного дисплея?", "Серийный номер выносного дисплея будет изменен!!!", MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.No)
            {
                return;
            }
            string numPult = tbxNewNumber.Text;
            // Upper-casing is required because IsHex accepts only A-F, so "00ab12cd" becomes
            // "00AB12CD" and passes.
            numPult = numPult.ToUpper();
            // Together with the eight-digit limit in IsHex this means exactly eight characters:
            // seven stop here and nine fail the pattern.
            if (numPult.Length < 8)
            {
                MessageBox.Show("Серийный номер выносного дисплея - 8 шестнадцатеричных цифр", "ВНИМАНИЕ!!!");
                return;
            }
            // The pattern ^[A-F0-9]{1,8}$ rejects spaces, signs and any letter past F, so
            // "0012ABCG" ends here.
            if (!IsHex(numPult, 8))
            {
                MessageBox.Show("Введенное число не является Hex числом (шестнадцатеричным)", "Внимание!!!");
                return;
            }
            //Проверка значения серийного номера на диапазон
            if (BasicClass.HexToInt(numPult) <= 0)
            {
                MessageBox.Show("Введено неверное значение серийного номера выносного дисплея.\nСерийный номер выносного дисплея - 8 шестнадцатеричных цифр", "ВНИМАНИЕ!!!");
                return;
            }
            // Only a number that passed every check reaches the write, because
            // ChangeSerialNumberPult does no validation of its own.
            ChangeSerialNumberPult(numPult);
        }

        //Кнопка Считать
        private void BtnRead_ClickX(object sender, RoutedEventArgs e)
        {

            // Reads the display serial number and shows it in lblReadNumberDisplay, using
            // TestConnectProfil to check the link first. It follows the same steps as
            // Read_Executed_1, but it also disables the clicked button and enables it again after
            // a successful decode.
            if (BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }
            Button btn = sender as Button;
            // With the clicked button disabled, it cannot start a second exchange on the same link
            // while this one runs.
            btn.IsEnabled = false;
            // The indicator is set, the log list is cleared and supportCoonection is called before
            // any traffic, so the log shows only this exchange.
            argument.metosCircularProgressBar(0, 1);
            argument.metodClearListBox();
            argument.supportCoonection();
            //Задача первая - тестовая команда
            int testAssociation = -1;
            // testAssociation starts at -1, so without a TestConnectProfil delegate the link
            // counts as unverified and the restore branch below is entered.
            if (argument.TestConnectProfil != null)
            {
                //Проверяем соединение
                testAssociation = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                // The raw status code goes to the log; 0 means the test passed and any other value
                // counts as failure below.
                argument.metodAddItemListBox(testAssociation.ToString());
            }

            //Восcтанавливаем ассоциацию - если она прервана
            if (testAssociation != 0)
            {
                // The second TestConnectProfil call runs only when a ReconnectProfil delegate is
                // present, and its result alone decides whether to abort. Without that delegate
                // the read goes ahead after a failed test.
                if (argument.ReconnectProfil != null)
                {
                    //Проверяем соединение
                    int testConnection = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                    argument.metodAddItemListBox(testConnection.ToString());
                    //Если ассоциацию не удалось востановить
                    if (testConnection != 0)
                    {
                        MessageBox.Show("Ассоциацию восстановить не удалось");
                        return;
                    }
                }
            }
            //Если ассоциация восстановлена или при проверке связи все впорядке
            ClassTasks classTask = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);
            // ClassTasks reports its progress through the same delegate the page uses to set the
            // indicator.
            classTask.CircularProgress = argument.metosCircularProgressBar;
           
            //Создаем список строк
            List<string> postCommands = new List<string>();
            // A descriptor has three comma-separated fields: device id, code and attribute. The
            // decoding below splits on commas and parses the first field, so "01" gives device id
            // 1.
            postCommands.Add("01,00.00.96.01.05.255,02");

            List<stCommand> managerCommandList = new List<stCommand>();
            foreach (string describeCmm in postCommands)
            {
                // createStCommand with 1 turns each descriptor into a command description. Adding
                // strings to postCommands would read more parameters in the same run.
                stCommand itemCmm = stCommand.createStCommand(describeCmm, 1);
                managerCommandList.Add(itemCmm);
            }

            //Получить список команд
            List<Command> postCommand = CreateCommnadHDLC.createCommandForConnection(managerCommandList, BasicClass.lastByteTypeFrame, argument.clientAdress, argument.serverAdress);
            //Задаем максимум для индикатора
            classTask.maxRecord = postCommand.Count;
            //Выполнить задачу
            var awaiterTask = classTask.executeFlowCmmandAsync(postCommand).GetAwaiter();
            // TaskAwaiter.OnCompleted runs this lambda once the exchange finishes, on the captured
            // WPF context, which is what lets it change the label and button directly.
            awaiterTask.OnCompleted(() =>
            {
                try
                {
                    //Расшифровываем ответ
                    List<resultRead> results = new List<resultRead>();
                    // GetResult rethrows any exception from the exchange, so a failed exchange
                    // lands in the catch below.
                    List<AnswerResult> _readResult = awaiterTask.GetResult();
                    fabricaDecoderClass fabricaDecoder = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox);
                    // i is never changed, so the factory receives 0 as its first argument for
                    // every answer.
                    int i = 0;
                    foreach (AnswerResult item in _readResult)
                    {
                        resultRead itemRead = new resultRead();
                        // The timestamp is local time, formatted with the current culture.
                        itemRead.dateParameters = System.DateTime.Now.ToString();

                        string[] strA2 = item.WtriteCommand.describCommand.Split(new char[] { ',' });
                        // A descriptor with fewer than three comma fields is skipped and produces
                        // no row.
                        if (strA2.Length >= 3)
                        {
                            // Convert.ToInt32 throws FormatException on a non-numeric first field,
                            // and the SystemException handler catches it.
                            int devID = Convert.ToInt32(strA2[0]);
                            AbstraсtDecoderClass specificDecoder = fabricaDecoder.createSpecificCDecoder(i, devID);
                            specificDecoder.createAllDictionary();
                            if (specificDecoder != null)
                            {
                                // The name and the decoder delegate are both looked up by the full
                                // descriptor with 1, the same mode used when the command was
                                // created.
                                itemRead.nameParameter = specificDecoder.metodNameParametersToMetod(item.WtriteCommand.describCommand, 1);
                                itemRead.descriptionParameter = item.WtriteCommand.describCommand;
                                dgDecoderMetod metodDecoder = specificDecoder.MetodDecoder(item.WtriteCommand.describCommand, 1);
                                if (metodDecoder != null)
                                {
                                    // massivByteToString turns the answer bytes into a string, and
                                    // the delegate chosen for this descriptor turns that string
                                    // into display text.
                                    string readRes = BasicClass.massivByteToString(item.ReadAnswer);
                                    itemRead.valueParameter = metodDecoder(readRes);
                                    // An empty decode leaves the previous label text in place, but
                                    // the row is still added to results.
                                    if (!string.IsNullOrEmpty(itemRead.valueParameter))
                                    {
                                        lblReadNumberDisplay.Content = itemRead.valueParameter;
                                    }
                                    results.Add(itemRead);
                                }
                            }
                        }
                    }
                    // The indicator gets the same (0, 1) call as at the start, once every answer
                    // has been handled.
                    argument.metosCircularProgressBar(0, 1);
                    btn.IsEnabled = true;
                }
                catch (System.SystemException ex)
                {
                    // Message, source and stack trace are joined with no separators between them.
                    MessageBox.Show(ex.Message+ex.Source+ex.StackTrace.ToString());
                    argument.metosCircularProgressBar(0, 1);
                }
            });
        }

        //Смена номера выносного дисплея
        private void ChangeSerialNumberPult(string numPult)
        {
            // Writes the given digits as the remote display's serial number. Unlike the read path,
            // it restores the association through SetReconAssociated and does not decode the
            // answer. Its continuation only sets the indicator and clears the input box.
            List<stCommand> dlcommand = new List<stCommand>();
            argument.metosCircularProgressBar(0, 1);
            //01,00.00.96.01.05.255,02 -- Серийный номер выносного дисплея
            stCommand itemCmm = stCommand.createStCommand("01,00.00.96.01.05.255,02", 1);
            // Only this path sets signSetParameters to 1 and gives the command a value; the read
            // path never sets either one.
            itemCmm.signSetParameters = 1;
            // The value is "06" followed by the digits, so "0012ABCD" becomes "060012ABCD".
            itemCmm.valueUanParameters = "06" + numPult;
            dlcommand.Add(itemCmm);
            //Значение же 0 для восстановления ассоциации
            if (argument.SetReconAssociated != null)
            {
                Task<int> taskassociated = new Task<int>(() =>
                {
                    return argument.SetReconAssociated();
                });
                taskassociated.Start();
                // Reading Result blocks the calling thread until SetReconAssociated returns. A
                // non-zero result aborts before any frame is built.
                if (taskassociated.Result != 0)
                {
                    MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                    return;
                }
            }
            // Uses the same frame builder and settings as the read path, so only the command
            // content differs.
            List<Command> cmm = CreateCommnadHDLC.createCommandForConnection(dlcommand, BasicClass.lastByteTypeFrame, argument.clientAdress, argument.serverAdress);
            ClassTasks classTask = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);
            // The progress maximum is fixed at 2 here instead of being taken from the command
            // count.
            classTask.CircularProgress = argument.metosCircularProgressBar;
            //Задаем максимум для индикатора
            classTask.maxRecord = 2;
            //Выполнить задачу
            var awaiterTask = classTask.executeFlowCmmandAsync(cmm).GetAwaiter();
            // tbxNewNumber is cleared only once the exchange completes, whatever its outcome, so
            // the typed number stays visible while it is being sent.
            awaiterTask.OnCompleted(() =>
            {
                argument.metosCircularProgressBar(0, 1);
                tbxNewNumber.Text = "";
            });
        }
       
        //Проверка на шестнадцатиричное
        private bool IsHex(string input, int maxDigits)
        {
            // Проверяем, что строка не пуста, maxDigits больше 0, и строка соответствует регулярному выражению
            return !string.IsNullOrWhiteSpace(input) &&
                   maxDigits > 0 &&
                   Regex.IsMatch(input, $"^[A-F0-9]{{1,{maxDigits}}}$");
        }

        //Само поле
        private void TbxNewNumber_LostFocus(object sender, RoutedEventArgs e)
        {
            // Only warns when focus leaves the box. It neither clears nor refocuses the box, so
            // the save path repeats every check.
            TextBox tbx = (TextBox)sender;
            // Any length other than 8 warns here, including empty text of length 0. The save
            // handlers reject only shorter input at this step and leave longer input to IsHex.
            if (tbx.Text.Length != 8)
            {
                MessageBox.Show("Серийный номер выносного дисплея - 8 шестнадцатеричных цифр", "ВНИМАНИЕ!!!");
                return;
            }
            //Проверка на пустоту
            if (!string.IsNullOrEmpty(tbx.Text))
            {
                //Проверка на шестнадцатиричное
                string serNum = tbx.Text.ToUpper();
                // The upper-cased copy is what gets checked, so lower-case digits pass here while
                // the box keeps the text as typed.
                if (!IsHex(serNum, 8))
                {
                    MessageBox.Show("Введенное число не шестнадцатеричного формата", "Внимание!!!");
                    return;
                }
            }
            else
            {
                return;
            }
           
        }

        private void BtnRead_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // A second press within the double-click interval has ClickCount 2. Marking this
            // tunnelling preview event handled stops it before the button sees it, so a double
            // click acts as one click.
            if (e.ClickCount >= 2)
            {
                e.Handled = true;
            }
        }
        private void BtnSave_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The save button gets the same double-click filter as the read button.
            if (e.ClickCount >= 2)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Leaving this handler empty keeps e.CanExecute at its default false, so a command bound
        /// to it reports that it cannot run.
        /// </summary>
        private void CommandBinding_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {

        }

        private void CommandBinding_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
        }

        private void Save_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            // The save command is always enabled; the busy check happens when it executes.
            e.CanExecute = true;
        }

        private void Save_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // Command version of BtnSave_Click, with identical checks and messages in the same
            // order.
            if (DefinitionLibrary.BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }
            //Только все восемь цифр могут быть одновременно
            if (MessageBox.Show("Записать новое значение номера выносного дисплея?", "Серийный номер выносного дисплея будет изменен!!!", MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.No)
            {
                return;
            }
            string numPult = tbxNewNumber.Text;
            numPult = numPult.ToUpper();
            if (numPult.Length < 8)
            {
                MessageBox.Show("Серийный номер выносного дисплея - 8 шестнадцатеричных цифр", "ВНИМАНИЕ!!!");
                return;
            }
            if (!IsHex(numPult, 8))
            {
                MessageBox.Show("Введенное число не является Hex числом (шестнадцатеричным)", "Внимание!!!");
                return;
            }
            //Проверка значения серийного номера на диапазон
            if (BasicClass.HexToInt(numPult) <= 0)
            {
                MessageBox.Show("Введено неверное значение серийного номера выносного дисплея.\nСерийный номер выносного дисплея - 8 шестнадцатеричных цифр", "ВНИМАНИЕ!!!");
                return;
            }
            ChangeSerialNumberPult(numPult);
        }

        private void Read_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Command version of the read. Instead of the test-then-reconnect sequence used by
        /// BtnRead_ClickX and Read_Executed_1, it restores the association through
        /// SetReconAssociated.
        /// </summary>
        private void Read_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            //Проверяем учасвтвует ли снятие показаний
            if (BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }
            // sender is cast with as, so the element raising the command must be a Button, or the
            // next line throws NullReferenceException.
            Button btn = sender as Button;
            btn.IsEnabled = false;
            argument.metosCircularProgressBar(0, 1);
            argument.metodClearListBox();
            argument.supportCoonection();
            //Восстанавливаем ассоциацию
            if (argument.SetReconAssociated != null)
            {
                Task<int> taskassociated = new Task<int>(() =>
                {
                    return argument.SetReconAssociated();
                });
                taskassociated.Start();
                // Result waits synchronously for SetReconAssociated, and any non-zero value aborts
                // the read before a command is built.
                if (taskassociated.Result != 0)
                {
                    MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                    return;
                }
            }
            ClassTasks classTask = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);
            classTask.CircularProgress = argument.metosCircularProgressBar;

            //Создаем список строк
            List<string> postCommands = new List<string>();
            postCommands.Add("01,00.00.96.01.05.255,02");

            List<stCommand> managerCommandList = new List<stCommand>();
            foreach (string describeCmm in postCommands)
            {
                stCommand itemCmm = stCommand.createStCommand(describeCmm, 1);
                managerCommandList.Add(itemCmm);
            }

            //Получить список команд
            List<Command> postCommand = CreateCommnadHDLC.createCommandForConnection(managerCommandList, BasicClass.lastByteTypeFrame, argument.clientAdress, argument.serverAdress);
            //Задаем максимум для индикатора
            classTask.maxRecord = postCommand.Count;
            //Выполнить задачу
            var awaiterTask = classTask.executeFlowCmmandAsync(postCommand).GetAwaiter();
            // This continuation is the same decode loop as in BtnRead_ClickX, run on the captured
            // context when the exchange completes.
            awaiterTask.OnCompleted(() =>
            {
                try
                {
                    //Расшифровываем ответ
                    List<resultRead> results = new List<resultRead>();
                    List<AnswerResult> _readResult = awaiterTask.GetResult();
                    fabricaDecoderClass fabricaDecoder = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox);
                    int i = 0;
                    foreach (AnswerResult item in _readResult)
                    {
                        resultRead itemRead = new resultRead();
                        itemRead.dateParameters = System.DateTime.Now.ToString();

                        string[] strA2 = item.WtriteCommand.describCommand.Split(new char[] { ',' });
                        if (strA2.Length >= 3)
                        {
                            int devID = Convert.ToInt32(strA2[0]);
                            AbstraсtDecoderClass specificDecoder = fabricaDecoder.createSpecificCDecoder(i, devID);
                            specificDecoder.createAllDictionary();
                            if (specificDecoder != null)
                            {
                                itemRead.nameParameter = specificDecoder.metodNameParametersToMetod(item.WtriteCommand.describCommand, 1);
                                itemRead.descriptionParameter = item.WtriteCommand.describCommand;
                                dgDecoderMetod metodDecoder = specificDecoder.MetodDecoder(item.WtriteCommand.describCommand, 1);
                                if (metodDecoder != null)
                                {
                                    string readRes = BasicClass.massivByteToString(item.ReadAnswer);
                                    itemRead.valueParameter = metodDecoder(readRes);
                                    if (!string.IsNullOrEmpty(itemRead.valueParameter))
                                    {
                                        lblReadNumberDisplay.Content = itemRead.valueParameter;
                                    }
                                    results.Add(itemRead);
                                }
                            }
                        }
                    }
                    argument.metosCircularProgressBar(0, 1);
                    // The button is enabled again only when decoding finishes without an
                    // exception.
                    btn.IsEnabled = true;
                }
                catch (System.SystemException ex)
                {
                    MessageBox.Show(ex.Message + ex.Source + ex.StackTrace.ToString());
                    argument.metosCircularProgressBar(0, 1);
                }
            });
           
        }

        private void Read_CanExecute_1(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Performs the same read as BtnRead_ClickX, with the same association test and the same
        /// decode, but it never disables or re-enables a button.
        /// </summary>
        private void Read_Executed_1(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            //Проверяем учасвтвует ли снятие показаний
            if (DefinitionLibrary.BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }
            argument.metosCircularProgressBar(0, 1);
            argument.metodClearListBox();
            argument.supportCoonection();
            //Задача первая - тестовая команда
            int testAssociation = -1;
            // As in BtnRead_ClickX, a missing TestConnectProfil leaves the status at -1 and sends
            // control into the restore branch.
            if (argument.TestConnectProfil != null)
            {
                //Проверяем соединение
                testAssociation = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(testAssociation.ToString());
            }

            //Восcтанавливаем ассоциацию - если она прервана
            if (testAssociation != 0)
            {
                // A second test runs only when ReconnectProfil is present; otherwise the read
                // continues despite a failed first test.
                if (argument.ReconnectProfil != null)
                {
                    //Проверяем соединение
                    int testConnection = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                    argument.metodAddItemListBox(testConnection.ToString());
                    //Если ассоциацию не удалось востановить
                    if (testConnection != 0)
                    {
                        MessageBox.Show("Ассоциацию восстановить не удалось");
                        return;
                    }
                }
            }
            //Если ассоциация восстановлена или при проверке связи все впорядке
            ClassTasks classTask = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);
            classTask.CircularProgress = argument.metosCircularProgressBar;

            //Создаем список строк
            List<string> postCommands = new List<string>();
            postCommands.Add("01,00.00.96.01.05.255,02");

            List<stCommand> managerCommandList = new List<stCommand>();
            foreach (string describeCmm in postCommands)
            {
                stCommand itemCmm = stCommand.createStCommand(describeCmm, 1);
                managerCommandList.Add(itemCmm);
            }

            //Получить список команд
            List<Command> postCommand = CreateCommnadHDLC.createCommandForConnection(managerCommandList, BasicClass.lastByteTypeFrame, argument.clientAdress, argument.serverAdress);
            //Задаем максимум для индикатора
            classTask.maxRecord = postCommand.Count;
            //Выполнить задачу
            var awaiterTask = classTask.executeFlowCmmandAsync(postCommand).GetAwaiter();
            // The exchange result is decoded on the captured context, and the display label is
            // updated from any non-empty value.
            awaiterTask.OnCompleted(() =>
            {
                try
                {
                    //Расшифровываем ответ
                    List<resultRead> results = new List<resultRead>();
                    List<AnswerResult> _readResult = awaiterTask.GetResult();
                    fabricaDecoderClass fabricaDecoder = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox);
                    int i = 0;
                    foreach (AnswerResult item in _readResult)
                    {
                        resultRead itemRead = new resultRead();
                        itemRead.dateParameters = System.DateTime.Now.ToString();

                        string[] strA2 = item.WtriteCommand.describCommand.Split(new char[] { ',' });
                        if (strA2.Length >= 3)
                        {
                            int devID = Convert.ToInt32(strA2[0]);
                            AbstraсtDecoderClass specificDecoder = fabricaDecoder.createSpecificCDecoder(i, devID);
                            specificDecoder.createAllDictionary();
                            if (specificDecoder != null)
                            {
                                itemRead.nameParameter = specificDecoder.metodNameParametersToMetod(item.WtriteCommand.describCommand, 1);
                                itemRead.descriptionParameter = item.WtriteCommand.describCommand;
                                dgDecoderMetod metodDecoder = specificDecoder.MetodDecoder(item.WtriteCommand.describCommand, 1);
                                if (metodDecoder != null)
                                {
                                    string readRes = BasicClass.massivByteToString(item.ReadAnswer);
                                    itemRead.valueParameter = metodDecoder(readRes);
                                    if (!string.IsNullOrEmpty(itemRead.valueParameter))
                                    {
                                        lblReadNumberDisplay.Content = itemRead.valueParameter;
                                    }
                                    results.Add(itemRead);
                                }
                            }
                        }
                    }
                    // There is no button to restore on this path, so only the indicator is set
                    // after decoding.
                    argument.metosCircularProgressBar(0, 1);
                }
                catch (System.SystemException ex)
                {
                    MessageBox.Show(ex.Message + ex.Source + ex.StackTrace.ToString());
                    argument.metosCircularProgressBar(0, 1);
                }
            });
        }
    }
}
