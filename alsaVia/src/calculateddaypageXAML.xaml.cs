/*
 * Reads and writes a meter's calculated day, limited to 1–28, from a WPF page, using the
 * description "22,00.00.15.00.00.255,04" for both directions. Each handler first stops if
 * BasicClass.executionThread is 1. It then checks or restores the association through delegates in
 * the ArgumentListProfil and builds a ClassTasks from that argument's transport and settings.
 * Reads send the description string, and a completion callback decodes the answers into tbxDay.
 * Writes validate tbxDayWrite, pack the day into a set-value stCommand, turn it into frames with
 * CreateCommnadHDLC and send them. The two handlers bound in the constructor restore the
 * association with SetReconAssociated; the others use TestConnectProfil and ReconnectProfil.
 */
using DecoderLibrary;
using DefinitionLibrary;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using TPLLibrary;


namespace alsaVia
{
    /// <summary>
    /// Логика взаимодействия для CalculatedDayPage.xaml
    /// </summary>
    public partial class CalculatedDayPage : Page
    {
        /// <summary>
        /// Holds the socket, serial port, addresses, retry settings, list-box loggers, progress
        /// callback and association delegates that every handler reads. Only the parameterized
        /// constructor sets it.
        /// </summary>
        private ArgumentListProfil argument;
        /// <summary>
        /// Leaves argument null and adds no command bindings; the handlers below all read argument,
        /// so they need the other constructor.
        /// </summary>
        public CalculatedDayPage()
        {
            InitializeComponent();
        }

        public CalculatedDayPage(ArgumentListProfil argument)
        {
                        this.argument = argument;
                        InitializeComponent();
                        // Binds the custom routed commands to this page, so the buttons' Command
                        // properties set below route to ReadCalculateDay_Executed and
                        // SaveCalculateDay_Executed. Without a binding found along the route, WPF
                        // would report the commands as unable to execute and disable the buttons.
                        CommandBinding readCommand = new CommandBinding(CustomCommands.ReadCalculateDay, ReadCalculateDay_Executed, ReadCalculateDay_CanExecuted);
                        this.CommandBindings.Add(readCommand);
                        CommandBinding saveCommand = new CommandBinding(CustomCommands.SaveCalculateDay, SaveCalculateDay_Executed, SaveCalculateDay_CanExecuted);
                        this.CommandBindings.Add(saveCommand);
                        btnReadParameterdDH.Command = CustomCommands.ReadCalculateDay;
                        btnWritteParameterDH.Command = CustomCommands.SaveCalculateDay;
        }

        /// <summary>
        /// Запись расчетного дня в счетчик
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnWritteParameterDH_Click(object sender, RoutedEventArgs e)
        {
            // BasicClass.executionThread is a static flag shared with other code. A value of 1
            // makes this handler show a warning and return before any connection work or input
            // check.
            if (BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }
            // Checks run in the order empty text, integer parse, range. For example, "" stops
            // here, "abc" fails TryParse, and "0" or "29" fail the range check. " 7 " passes as 7,
            // because Int32.TryParse's default style allows surrounding white space.
            if (string.IsNullOrEmpty(tbxDayWrite.Text))
            {
                MessageBox.Show("Не задан день для записи ", "Внимание!!!");
                return;
            }
            int day;
            if (Int32.TryParse(tbxDayWrite.Text, out day))
            {
                if (day < 1 || day > 28)
                {
                    MessageBox.Show("Расчетный день должен быть в дипазоне (1- 28) ", "Внимание!!!");
                    return;
                }
            }
            else
            {
                MessageBox.Show("Расчетный день не является целым числом " + tbxDayWrite.Text,
                    "Внимание!!!");
                return;
            }
            // codeVoz starts at -1, so when TestConnectProfil is null the link counts as unchecked
            // and the reconnect attempt still runs. Only a test result of 0 skips reconnecting;
            // every result code is written to the list box.
            int codeVoz = -1;
            if (argument.TestConnectProfil != null)
            {
                codeVoz = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(codeVoz.ToString());
            }
            if (codeVoz != 0)
            {
                // If ReconnectProfil is null, the handler goes on to send even after a nonzero
                // test result. Only a nonzero reconnect result stops it.
                if (argument.ReconnectProfil != null)
                {
                    int codeReconn = argument.ReconnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                    argument.metodAddItemListBox(codeReconn.ToString());
                    if (codeReconn != 0)
                    {
                        MessageBox.Show("Ассоциацию восстановить не удалось");
                        return;
                    }
                }
            }
            // A new ClassTasks is built for each operation from the shared transport objects, the
            // addresses, the attempt count and nextReading. The progress callback is attached
            // before any command is started.
            ClassTasks classTask = new ClassTasks(argument.socket, argument.serialPort,
                argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                argument.numberOfAttempts, argument.nextReading);
            classTask.CircularProgress = argument.metosCircularProgressBar;

            List<stCommand> listCommand = new List<stCommand>();

            // The write reuses the read description with the second argument 1 and marks it as a
            // set operation through signSetParameters = 1. valueUanParameters carries the payload
            // as hex text: a fixed prefix, the day converted by BasicClass.intToHex1byte, then a
            // closing "FF". For day 15, the text from intToHex1byte(15) sits between the prefix
            // and the "FF".
            stCommand objectReg = stCommand.createStCommand("22,00.00.15.00.00.255,04", 1);
            objectReg.signSetParameters = 1;
            objectReg.valueUanParameters = "010102020904000000000905FFFFFF" +
                BasicClass.intToHex1byte(day) + "FF";
            listCommand.Add(objectReg);
            argument.metosCircularProgressBar.Invoke(0, 1);
            // Turns the stCommand list into transport frames using the frame-type byte
            // BasicClass.lastByteTypeFrame and the client and server addresses. For writes, this
            // Command list, not the description string, is what gets sent.
            List<Command> arrayBytesCommand = CreateCommnadHDLC.createCommandForConnection(listCommand,
            BasicClass.lastByteTypeFrame, argument.clientAdress, argument.serverAdress);
            // The handler does not wait for the send. The completion callback only calls the
            // progress callback, and the answer is never read, so whether the meter accepted the
            // day is not checked here.
            var awaiter = classTask.executeFlowCmmandAsync(arrayBytesCommand).GetAwaiter();
            awaiter.OnCompleted(() =>
            {
                argument.metosCircularProgressBar.Invoke(0, 1);
            });
            // Runs as soon as the send has been scheduled, independent of the completion callback
            // registered above.
            argument.metosCircularProgressBar.Invoke(0, 1);
        }

        /// <summary>
        /// Чтение расчетного дня из счетчика
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnReadParameterdDH_Click(object sender, RoutedEventArgs e)
        {
            if (BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }
            argument.metosCircularProgressBar.Invoke(0, 1);
            // sender must be a Button, because the as cast yields null otherwise and the next line
            // would throw. The button stays disabled until the completion callback turns it back
            // on.
            var element = sender as Button;
            element.IsEnabled = false;
            // The list box is cleared before the connection check, so the result codes logged
            // below start this run's output.
            argument.metodClearListBox();
            int codeVoz = -1;
            if (argument.TestConnectProfil != null)
            {
                codeVoz = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(codeVoz.ToString());
            }
            if (codeVoz != 0)
            {
                if (argument.ReconnectProfil != null)
                {
                    int codeReconn = argument.ReconnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                    argument.metodAddItemListBox(codeReconn.ToString());
                    if (codeReconn != 0)
                    {
                        MessageBox.Show("Ассоциацию восстановить не удалось");
                        return;
                    }
                }
            }
            ClassTasks classTask = new ClassTasks(argument.socket, argument.serialPort,
                argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                argument.numberOfAttempts, argument.nextReading);
            classTask.CircularProgress = argument.metosCircularProgressBar;

            // Reads pass the description string itself to the executeFlowCmmandAsync overload that
            // takes strings, unlike writes, which send prebuilt frames.
            List<string> listCommand = new List<string>();
            listCommand.Add("22,00.00.15.00.00.255,04");
            List<stCommand> listStCommands = new List<stCommand>();
            foreach (var itemString in listCommand)
            {
                stCommand stCommand = stCommand.createStCommand(itemString, 1);
                listStCommands.Add(stCommand);
            }
            // The continuation changes tbxDay and the button, so it depends on the awaiter
            // resuming on the UI thread. Inside it, GetResult returns the list of answers once the
            // send has finished.
            var awaiter = classTask.executeFlowCmmandAsync(listCommand).GetAwaiter();
            awaiter.OnCompleted(() =>
            {
                List<resultRead> arrayData = new List<resultRead>();
                // Each AnswerResult pairs the sent command (WtriteCommand, whose describCommand is
                // the description string) with the raw reply bytes in ReadAnswer.
                List<AnswerResult> dataListBytes = awaiter.GetResult();
                // One decoder factory, given the list-box logger, serves every answer in the loop.
                fabricaDecoderClass fabDec = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox);
                int number = 0;
                foreach (AnswerResult item in dataListBytes)
                {
                    resultRead result = new resultRead();
                    result.dateParameters = DateTime.Now.ToString();
                    // The description is split on commas and needs at least three fields; answers
                    // with fewer are skipped without a log entry. The first field must be integer
                    // text, since Convert.ToInt32 throws on anything else and that call is outside
                    // the try below. For the fixed description the fields are "22",
                    // "00.00.15.00.00.255" and "04", so idclass is 22.
                    string[] arrayWords = item.WtriteCommand.describCommand.Split(',');
                    if (arrayWords.Length >= 3)
                    {
                        int idclass = Convert.ToInt32(arrayWords[0]);
                        // number stays 0 for every answer, so the decoder is chosen by idclass
                        // alone. createAllDictionary runs before the name and decoder lookups that
                        // follow.
                        AbstraсtDecoderClass dec = fabDec.createSpecificCDecoder(number, idclass);
                        dec.createAllDictionary();
                        result.nameParameter = dec.metodNameParametersToMetod(item.WtriteCommand.describCommand,
                        1);
                        result.descriptionParameter = item.WtriteCommand.describCommand;
                        // MetodDecoder returns a decoding delegate for this description, or null.
                        // The raw reply bytes are first turned into text with massivByteToString,
                        // and the delegate's string result becomes valueParameter. A null delegate
                        // logs the description and continues with the next answer, which also
                        // skips the progress call at the end of the loop body.
                        dgDecoderMetod metDec = dec.MetodDecoder(item.WtriteCommand.describCommand, 1);
                        if (metDec != null)
                        {
                            result.valueParameter = metDec(BasicClass.massivByteToString(item.ReadAnswer));
                        }
                        else
                        {
                            if (argument.metodAddItemListBox != null)
                                argument.metodAddItemListBox(this.GetType().ToString() + MethodBase.GetCurrentMethod().Name +
                                    "Не удалось определить метод декодирования " + item.WtriteCommand.describCommand);
                            continue;
                        }
                        // Only this exact description updates tbxDay. The day is taken from the
                        // two characters just before the last two of valueParameter. For a value
                        // ending in "0AFF", the pair is "0A", which goes through
                        // BasicClass.HexToInt and is cast to int for display.
                        if ("22,00.00.15.00.00.255,04" == item.WtriteCommand.describCommand)
                        {
                            // If valueParameter is shorter than four characters, Substring throws
                            // ArgumentOutOfRangeException; if it is null, a NullReferenceException
                            // follows. Both derive from SystemException, so they are logged
                            // together with the raw value instead of leaving the callback.
                            try
                            {
                                tbxDay.Text =
                                 ((int)BasicClass.HexToInt(result.valueParameter.Substring(result.valueParameter.Length
                                 - 4,
                                 2))).ToString();
                                argument.metosCircularProgressBar.Invoke(0, 1);
                            }
                            catch (SystemException exp)
                            {
                                if (argument.metodAddItemListBox != null)
                                    argument.metodAddItemListBox(exp.Message + exp.Source + exp.StackTrace.ToString() +
                                        this.GetType().ToString() + MethodBase.GetCurrentMethod().Name +
                                        "Не удалось декодировать параметр  01, 00.00.129.01.00.255, 02" +
                                        result.valueParameter);
                            }

                        }
                        // One progress call per answer that reached a decoder, whether or not the
                        // day was parsed.
                        argument.metosCircularProgressBar.Invoke(0, 1);
                    }
                }
                // The button is turned back on only here, after every answer has been processed.
                element.IsEnabled = true;
            });
            argument.metosCircularProgressBar.Invoke(0, 1);
        }

        /// <summary>
        /// Блокировка двойного щелчка
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnReadParameterdDH_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // The second press of a double click arrives with ClickCount 2. Marking it handled in
            // the tunnelling preview phase keeps the button from seeing it, so a double click
            // starts only one read.
            if (e.ClickCount >= 2)
            {
                e.Handled = true;
            }
        }

       

        /// <summary>
        /// Блокировка двойного щелчка
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnWritteParameterDH_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // The same double-click filter for the write button, so one double click sends the day
            // only once.
            if (e.ClickCount >= 2)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Always allows the command; the executionThread check happens inside the executed handler
        /// instead.
        /// </summary>
        private void CanReadCalculatedDay(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Same read flow as BtnReadParameterdDH_Click, but there is no sender button, so no
        /// control is disabled while the read runs.
        /// </summary>
        private void ExecutedReadCalculatedDay(object sender, ExecutedRoutedEventArgs e)
        {
            if (BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }
            argument.metosCircularProgressBar.Invoke(0, 1);
            argument.metodClearListBox();
            int codeVoz = -1;
            if (argument.TestConnectProfil != null)
            {
                codeVoz = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(codeVoz.ToString());
            }
            if (codeVoz != 0)
            {
                if (argument.ReconnectProfil != null)
                {
                    int codeReconn = argument.ReconnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                    argument.metodAddItemListBox(codeReconn.ToString());
                    if (codeReconn != 0)
                    {
                        MessageBox.Show("Ассоциацию восстановить не удалось");
                        return;
                    }
                }
            }

            ClassTasks classTask = new ClassTasks(argument.socket, argument.serialPort,
                argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                argument.numberOfAttempts, argument.nextReading);
            classTask.CircularProgress = argument.metosCircularProgressBar;

            List<string> listCommand = new List<string>();
            listCommand.Add("22,00.00.15.00.00.255,04");
            List<stCommand> listStCommands = new List<stCommand>();
            foreach (var itemString in listCommand)
            {
                stCommand stCommand = stCommand.createStCommand(itemString, 1);
                listStCommands.Add(stCommand);
            }

            // Same continuation as the click read: it decodes each answer and puts the day into
            // tbxDay, with nothing to re-enable at the end.
            var awaiter = classTask.executeFlowCmmandAsync(listCommand).GetAwaiter();
            awaiter.OnCompleted(() =>
            {
                List<resultRead> arrayData = new List<resultRead>();
                List<AnswerResult> dataListBytes = awaiter.GetResult();
                fabricaDecoderClass fabDec = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox);
                int number = 0;
                foreach (AnswerResult item in dataListBytes)
                {
                    resultRead result = new resultRead();
                    result.dateParameters = DateTime.Now.ToString();
                    string[] arrayWords = item.WtriteCommand.describCommand.Split(',');
                    if (arrayWords.Length >= 3)
                    {
                        int idclass = Convert.ToInt32(arrayWords[0]);
                        AbstraсtDecoderClass dec = fabDec.createSpecificCDecoder(number, idclass);
                        dec.createAllDictionary();
                        result.nameParameter = dec.metodNameParametersToMetod(item.WtriteCommand.describCommand,
                        1);
                        result.descriptionParameter = item.WtriteCommand.describCommand;
                        dgDecoderMetod metDec = dec.MetodDecoder(item.WtriteCommand.describCommand,
                            1);
                        if (metDec != null)
                        {
                            result.valueParameter = metDec(BasicClass.massivByteToString(item.ReadAnswer));
                        }
                        else
                        {
                            if (argument.metodAddItemListBox != null)
                                argument.metodAddItemListBox(this.GetType().ToString() + MethodBase.GetCurrentMethod().Name +
                                    "Не удалось определить метод декодирования " + item.WtriteCommand.describCommand);
                            continue;
                        }
                        if ("22,00.00.15.00.00.255,04" == item.WtriteCommand.describCommand)
                        {
                            try
                            {
                                tbxDay.Text = ((int)BasicClass.HexToInt(result.valueParameter.Substring(result.valueParameter.Length 
                                - 4,
                                2))).ToString();
                                argument.metosCircularProgressBar.Invoke(0, 1);
                            }
                            catch (SystemException exp)
                            {
                                if (argument.metodAddItemListBox != null)
                                    argument.metodAddItemListBox(exp.Message + exp.Source + exp.StackTrace.ToString() +
                                        this.GetType().ToString() + MethodBase.GetCurrentMethod().Name +
                                        "Не удалось декодировать параметр  01, 00.00.129.01.00.255, 02"
                                        + result.valueParameter);
                            }
                        }

                        argument.metosCircularProgressBar.Invoke(0, 1);
                    }
                }
            });
            argument.metosCircularProgressBar.Invoke(0, 1);

        }

        /// <summary>
        /// Always allows the command; input and executionThread checks are left to the executed
        /// handler.
        /// </summary>
        private void CommandBinding_CanExecute_1(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Same write flow as BtnWritteParameterDH_Click: guard, validate tbxDayWrite, test or
        /// reconnect the association, then send the packed day as HDLC frames.
        /// </summary>
        private void CommandBinding_Executed_1(object sender, ExecutedRoutedEventArgs e)
        {
            if (BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }
            if (string.IsNullOrEmpty(tbxDayWrite.Text))
            {
                MessageBox.Show("Не задан день для записи ", "Внимание!!!");
                return;
            }
            int day;
            if (Int32.TryParse(tbxDayWrite.Text, out day))
            {
                if (day < 1 || day > 28)
                {
                    MessageBox.Show("Расчетный день должен быть в дипазоне (1- 28) ", "Внимание!!!");
                    return;
                }
            }
            else
            {
                MessageBox.Show("Расчетный день не является целым числом " + tbxDayWrite.Text, "Внимание!!!");
                return;
            }
            int codeVoz = -1;
            if (argument.TestConnectProfil != null)
            {
                codeVoz = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(codeVoz.ToString());
            }
            if (codeVoz != 0)
            {
                if (argument.ReconnectProfil != null)
                {
                    int codeReconn = argument.ReconnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                    argument.metodAddItemListBox(codeReconn.ToString());
                    if (codeReconn != 0)
                    {
                        MessageBox.Show("Ассоциацию восстановить не удалось");
                        return;
                    }
                }
            }
            ClassTasks classTask = new ClassTasks(argument.socket, argument.serialPort,
                argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                argument.numberOfAttempts, argument.nextReading);
            classTask.CircularProgress = argument.metosCircularProgressBar;

            List<stCommand> listCommand = new List<stCommand>();
            stCommand objectReg = stCommand.createStCommand("22,00.00.15.00.00.255,04", 1);
            objectReg.signSetParameters = 1;
            objectReg.valueUanParameters = "010102020904000000000905FFFFFF" + BasicClass.intToHex1byte(day) 
                + "FF";
            listCommand.Add(objectReg);
            // Progress is reported after the payload is built and before the frames are created
            // and sent.
            argument.metosCircularProgressBar.Invoke(0, 1);
            List<Command> arrayBytesCommand = CreateCommnadHDLC.createCommandForConnection(listCommand,
            BasicClass.lastByteTypeFrame, argument.clientAdress, argument.serverAdress);
            var awaiter = classTask.executeFlowCmmandAsync(arrayBytesCommand).GetAwaiter();
            awaiter.OnCompleted(() =>
            {
                argument.metosCircularProgressBar.Invoke(0, 1);
            });
            argument.metosCircularProgressBar.Invoke(0, 1);
        }

        /// <summary>
        /// Always true, so the read button bound in the constructor stays enabled even while
        /// executionThread is 1; that case is refused when the command executes.
        /// </summary>
        private void ReadCalculateDay_CanExecuted(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void ReadCalculateDay_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }
            argument.metosCircularProgressBar.Invoke(0, 1);
            argument.metodClearListBox();
            // Restores the association through SetReconAssociated instead of the
            // test-and-reconnect pair. The delegate runs in a separately started task, but reading
            // task.Result blocks the calling thread until it returns. A nonzero result stops the
            // read; a null delegate skips the check entirely.
            if (argument.SetReconAssociated != null)
            {
                Task<int> task = new Task<int>(() => argument.SetReconAssociated());
                task.Start();
                if (task.Result != 0)
                {
                    MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                    return;
                }
            }
            ClassTasks classTask = new ClassTasks(argument.socket, argument.serialPort,
                argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                argument.numberOfAttempts, argument.nextReading);
            classTask.CircularProgress = argument.metosCircularProgressBar;

            List<string> listCommand = new List<string>();
            listCommand.Add("22,00.00.15.00.00.255,04");
            List<stCommand> listStCommands = new List<stCommand>();
            foreach (var itemString in listCommand)
            {
                stCommand stCommand = stCommand.createStCommand(itemString, 1);
                listStCommands.Add(stCommand);
            }
            // Reads use the string overload of executeFlowCmmandAsync, as the other read handlers
            // do.
            var awaiter = classTask.executeFlowCmmandAsync(listCommand).GetAwaiter();
            awaiter.OnCompleted(() =>
            {
                List<resultRead> arrayData = new List<resultRead>();
                List<AnswerResult> dataListBytes = awaiter.GetResult();
                fabricaDecoderClass fabDec = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox);
                int number = 0;
                foreach (AnswerResult item in dataListBytes)
                {
                    resultRead result = new resultRead();
                    result.dateParameters = DateTime.Now.ToString();
                    string[] arrayWords = item.WtriteCommand.describCommand.Split(',');
                    if (arrayWords.Length >= 3)
                    {
                        int idclass = Convert.ToInt32(arrayWords[0]);
                        AbstraсtDecoderClass dec = fabDec.createSpecificCDecoder(number, idclass);
                        dec.createAllDictionary();
                        result.nameParameter = dec.metodNameParametersToMetod(item.WtriteCommand.describCommand,
                        1);
                        result.descriptionParameter = item.WtriteCommand.describCommand;
                        dgDecoderMetod metDec = dec.MetodDecoder(item.WtriteCommand.describCommand,
                            1);
                        if (metDec != null)
                        {
                            result.valueParameter = metDec(BasicClass.massivByteToString(item.ReadAnswer));
                        }
                        else
                        {
                            if (argument.metodAddItemListBox != null)
                                argument.metodAddItemListBox(this.GetType().ToString() + MethodBase.GetCurrentMethod().Name +
                                    "Не удалось определить метод декодирования " + item.WtriteCommand.describCommand);
                            continue;
                        }
                        if ("22,00.00.15.00.00.255,04" == item.WtriteCommand.describCommand)
                        {
                            try
                            {
                                // Takes the same two-character slice before the final two
                                // characters as the other read handlers, so the payload layout
                                // must keep the day in that position.
                                tbxDay.Text =
                                 ((int)BasicClass.HexToInt(result.valueParameter.Substring(result.valueParameter.Length 
                                 - 4,
                                 2))).ToString();
                                argument.metosCircularProgressBar.Invoke(0, 1);
                            }
                            catch (SystemException exp)
                            {
                                if (argument.metodAddItemListBox != null)
                                    argument.metodAddItemListBox(exp.Message + exp.Source + exp.StackTrace.ToString() +
                                        this.GetType().ToString() + MethodBase.GetCurrentMethod().Name +
                                        "Не удалось декодировать параметр  01, 00.00.129.01.00.255, 02" +
                                        result.valueParameter);
                            }
                        }
                        // One progress call per decoded answer; unlike the click read, no control
                        // needs to be re-enabled afterwards.
                        argument.metosCircularProgressBar.Invoke(0, 1);
                    }
                }
            });
            argument.metosCircularProgressBar.Invoke(0, 1);

        }

        /// <summary>
        /// Always true; validation and the executionThread check happen in
        /// SaveCalculateDay_Executed.
        /// </summary>
        private void SaveCalculateDay_CanExecuted(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void SaveCalculateDay_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }
            // The empty, parse and range checks run before any association work, so invalid input
            // never triggers SetReconAssociated.
            if (string.IsNullOrEmpty(tbxDayWrite.Text))
            {
                MessageBox.Show("Не задан день для записи ", "Внимание!!!");
                return;
            }
            int day;
            if (Int32.TryParse(tbxDayWrite.Text, out day))
            {
                if (day < 1 || day > 28)
                {
                    MessageBox.Show("Расчетный день должен быть в дипазоне (1- 28) ", "Внимание!!!");
                    return;
                }
            }
            else
            {
                MessageBox.Show("Расчетный день не является целым числом " + tbxDayWrite.Text,
                    "Внимание!!!");
                return;
            }

            // Uses the same blocking SetReconAssociated call as ReadCalculateDay_Executed, and
            // runs only after the day has passed validation.
            if (argument.SetReconAssociated != null)
            {
                Task<int> task = new Task<int>(() => argument.SetReconAssociated());
                task.Start();
                if (task.Result != 0)
                {
                    MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                    return;
                }
            }

            ClassTasks classTask = new ClassTasks(argument.socket, argument.serialPort,
                argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                argument.numberOfAttempts, argument.nextReading);
            classTask.CircularProgress = argument.metosCircularProgressBar;

            List<stCommand> listCommand = new List<stCommand>();
            stCommand objectReg = stCommand.createStCommand("22,00.00.15.00.00.255,04", 1);
            objectReg.signSetParameters = 1;
            // The day has already been limited to 1–28, so it fits into the single byte produced
            // by intToHex1byte between the fixed prefix and "FF".
            objectReg.valueUanParameters = "010102020904000000000905FFFFFF" + BasicClass.intToHex1byte(day)
                + "FF";
            listCommand.Add(objectReg);
            argument.metosCircularProgressBar.Invoke(0, 1);
            List<Command> arrayBytesCommand = CreateCommnadHDLC.createCommandForConnection(listCommand,
            BasicClass.lastByteTypeFrame, argument.clientAdress, argument.serverAdress);
            // The completion callback only reports progress, so confirming the stored day takes a
            // separate read.
            var awaiter = classTask.executeFlowCmmandAsync(arrayBytesCommand).GetAwaiter();
            awaiter.OnCompleted(() =>
            {
                argument.metosCircularProgressBar.Invoke(0, 1);
            });
            argument.metosCircularProgressBar.Invoke(0, 1);
        }
    }
}
