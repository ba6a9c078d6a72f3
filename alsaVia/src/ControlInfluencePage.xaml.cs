/*
 * Reads the meter's tamper and seal parameters, and writes two of them, over the connection held
 * in ArgumentListProfil. A read pass sends nine descriptor strings to ClassTasks as one batch and
 * decodes each reply with decoderClassid1. DriverResultcInfluence then turns the raw values into
 * readable text, and the rows are bound to gridControlInfluence. Each write action sends one set
 * request for one descriptor, framed by CreateCommnadHDLC; analysisAnswer takes a result code from
 * each reply, and a code of "00" shows a confirmation box. Every action has two handlers, a Click
 * handler and a routed-command handler bound in the constructor, and most of them refuse to start
 * while BasicClass.executionThread is 1.
 */
using System;
using System.Collections.Generic;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Net.Sockets;
using System.IO.Ports;
using DefinitionLibrary;
using TPLLibrary;
using DecoderLibrary;

namespace alsaVia
{
    /// <summary>
    /// Логика взаимодействия для ControlInfluencePage.xaml
    /// </summary>
    public partial class ControlInfluencePage : Page
    {
        /// <summary>
        /// Connection context used by every request: the socket and serial port, the client and
        /// server addresses, numberOfAttempts and nextReading for ClassTasks, the log-list
        /// delegates, the progress callback and the connection test/restore delegates. Only the
        /// second constructor sets it.
        /// </summary>
        ArgumentListProfil argument;
        /// <summary>
        /// Builds the XAML tree only. argument stays null and no command bindings are registered,
        /// so every handler below, which reads argument, needs the page to be built through the
        /// other constructor.
        /// </summary>
        public ControlInfluencePage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Command bindings are added after InitializeComponent so the buttons exist when their
        /// Command is assigned.
        /// </summary>
        public ControlInfluencePage(ArgumentListProfil argument)
        {
            this.argument = argument;
            InitializeComponent();
            // Each binding pairs a CustomCommands command with an Executed handler and a
            // CanExecute handler that always reports true, so the command system never disables
            // these buttons. The bindings sit on the page, so a command raised by a button routes
            // up to them.
            CommandBinding readInfCommandBinding = new CommandBinding(CustomCommands.ReadInfluence, ReadInfluence_Executed, ReadInfluence_CanExecuted);
            this.CommandBindings.Add(readInfCommandBinding);
            CommandBinding saveElectronicCommandBinding = new CommandBinding(CustomCommands.PerformCompressionElectronicSeals, PerformCompressionElectronicSeals_Executed, PerformCompressionElectronicSeals_CanExecuted);
            this.CommandBindings.Add(saveElectronicCommandBinding);
            CommandBinding saveMagneticsAndRFFixations = new CommandBinding(CustomCommands.RemoveTheMagneticAndRFFieldFixation, RemoveTheMagneticAndRFFieldFixation_Executed, RemoveTheMagneticAndRFFieldFixations_CanExecuted);
            this.CommandBindings.Add(saveMagneticsAndRFFixations);
            // With Command assigned, a click on each button raises its command, and the bindings
            // above route that command to the matching *_Executed handler.
            btnReadControlInfluence.Command = CustomCommands.ReadInfluence;
            btnSaveElectrplombObjatie.Command = CustomCommands.PerformCompressionElectronicSeals;
            btnSaveFixsingField.Command = CustomCommands.RemoveTheMagneticAndRFFieldFixation;
        }

        /// <summary>
        /// Click path of the read pass. It differs from ReadInfluence_Executed in that it disables
        /// the clicked button, then enables it again on association failure, on completion and on
        /// exception.
        /// </summary>
        private void BtnReadControlInfluence_Click(object sender, RoutedEventArgs e)
        {
            // A value of 1 means another measurement is already running, so nothing is sent and
            // the page is left untouched.
            if (BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }
            argument.metosCircularProgressBar(0,1);
            // The handler expects sender to be a Button. This local hides the XAML-generated field
            // of the same name, and the completion callback below captures it.
            Button btnReadControlInfluence = sender as Button;
            btnReadControlInfluence.IsEnabled = false;
            // The grid and the log list are cleared before the association check, so a failed
            // attempt leaves no rows from an earlier pass.
            gridControlInfluence.ItemsSource = null;
            argument.metodClearListBox();
            // A result of 2 from supportCoonection is treated as a failure to restore the
            // association. The button must be enabled again here because no callback will run to
            // do it.
            if(argument.supportCoonection()==2) ///восстановление ассоциации 
            {
                btnReadControlInfluence.IsEnabled = true;
                MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                return;
            }

            // A new ClassTasks is built for each pass from the shared context, and it gets the
            // progress callback so it can report while the batch runs.
            ClassTasks modelTasks = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
               argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);
            modelTasks.CircularProgress = argument.metosCircularProgressBar;
            List<string> lsCommand = new List<string>();
            // All nine descriptors have three comma-separated fields and differ only in the fifth
            // group of the middle field: 00, 01 and 03 to 09, with 02 not requested.
            // DriverResultcInfluence matches these exact strings, so a string changed here must be
            // changed there too.
            lsCommand.Add("01,00.00.96.51.00.255,02");// байт 2 вскрытие корпуса 0 не вскрыт /1 вскрыт
            lsCommand.Add("01,00.00.96.51.01.255,02");// байт 3  вскрытие крышки клемников 0 не вскрыт /1 вскрыт
            lsCommand.Add("01,00.00.96.51.03.255,02");// байт 5 событие магнитного поля (три бита)
            lsCommand.Add("01,00.00.96.51.04.255,02"); // byte 6 событие ВЧ поля  (три бита) 
            lsCommand.Add("01,00.00.96.51.05.255,02");// байт 7 состояние электронной  пломбы байт 0 и 1 состояние электронной пломбы корпуса байт 3 и 4 состояние электронной пломбы крышки зажимов (4 байт используется для обнаружения отложенного взлома и для запись кода в память счетчика )
            lsCommand.Add("01,00.00.96.51.06.255,02");// байт 8 уапрадение обжатием бит 0 корпуса и крышки зажимов бит 1 крышка зажимов 
            lsCommand.Add("01,00.00.96.51.07.255,02");//байт 9 снять фиксацию магнитного и ВЧ поля
            lsCommand.Add("01,00.00.96.51.08.255,02");///байт 10 дата и время первого взлома
            lsCommand.Add("01,00.00.96.51.09.255,02");///байт 11 дата и время первого взлома крышки клемников      
            //10 - 31/11/2015 0000007F0001 0D17 (дата случая обнаружения ВЧ первый раз)
            List<stCommand> lsWtriteCommand = new List<stCommand>();

            // Builds an stCommand for each string, but the batch below is started with lsCommand,
            // the plain strings.
            foreach (string metod in lsCommand)
            {
                stCommand wTite = stCommand.createStCommand(metod, 1);
                lsWtriteCommand.Add(wTite);
            }
            // maxRecord is set to the descriptor count, which is 9 here.
            modelTasks.maxRecord = lsCommand.Count;
            // endAsyncTask stays 1 while the batch runs. The continuation sets it back to 0 on
            // both the success path and the exception path.
            MainWindow.endAsyncTask = 1;
            // OnCompleted only registers the continuation, so the handler returns at once. A
            // TaskAwaiter resumes on the captured synchronization context, so when the handler
            // runs on the UI thread, the grid and button updates below also run there.
            var awaiter = modelTasks.executeFlowCmmandAsync(lsCommand).GetAwaiter();
            awaiter.OnCompleted(() =>
            {
                try
                {

                    List<resultRead> lsResultRead = new List<resultRead>();
                    // GetResult rethrows a failure of the task. Only exceptions that derive from
                    // SystemException reach the catch below.
                    foreach (AnswerResult answerResult in awaiter.GetResult())
                    {
                        resultRead resultRead = new resultRead();
                        // The timestamp is taken when the continuation decodes the answer, not
                        // when the request was sent.
                        resultRead.dateParameters = DateTime.Now.ToString();
                        string[] checkStr = answerResult.WtriteCommand.describCommand.Split(',');
                        // An answer whose descriptor has fewer than three comma fields is dropped
                        // and gets no row in the grid.
                        if (checkStr.Length >= 3)
                        {
                            // If the first field is not numeric, Convert.ToInt32 throws
                            // FormatException, and the whole pass ends in the catch with an empty
                            // grid.
                            int logicNumber = Convert.ToInt32(checkStr[0]);
                            // A new decoder is created, and its dictionaries are filled, for every
                            // single answer.
                            decoderClassid1 dC1 = new decoderClassid1(); ///////////класс содержащий список всех параметров и методов вычитки параметров
                            dC1.createAllDictionary();
                            // The display name and the decoder delegate are both looked up by the
                            // full descriptor string together with the value 1.
                            resultRead.nameParameter = dC1.metodNameParametersToMetod(answerResult.WtriteCommand.describCommand, 1);
                            resultRead.descriptionParameter = answerResult.WtriteCommand.describCommand;
                            dgDecoderMetod metodrow = dC1.MetodDecoder(answerResult.WtriteCommand.describCommand, 1);
                            // massivByteToString turns the raw reply bytes into text before they
                            // reach the decoder delegate. Its output is the raw value that
                            // DriverResultcInfluence later reads, as hex in most branches.
                            resultRead.valueParameter = metodrow(BasicClass.massivByteToString(answerResult.ReadAnswer));
                            lsResultRead.Add(resultRead);
                        }
                    } //foreach
                    // The rows are rewritten in place, and the same list is bound to the grid.
                    List<resultRead> result = DriverResultcInfluence(lsResultRead);
                    gridControlInfluence.ItemsSource = result;
                    argument.metosCircularProgressBar(0, 1);
                    btnReadControlInfluence.IsEnabled = true;
                    MainWindow.endAsyncTask = 0;
                }
                catch (SystemException se) {
                    // On an exception the grid stays empty, the button is enabled again and the
                    // flag is cleared, then the message, source and stack trace are shown.
                    btnReadControlInfluence.IsEnabled = true;
                    MainWindow.endAsyncTask = 0;
                    MessageBox.Show(se.Message + se.Source + se.StackTrace.ToString());
                   }
            });

        }
        /// <summary>
        /// Handles only descriptor 00. Bit 0 of the hex value selects "0" when clear or the
        /// opened-case text when set; any other descriptor yields String.Empty.
        /// </summary>
        String MetodAnswer(string valueParameter, string describCommand)
        {
             switch (describCommand)
            {
                case "01,00.00.96.51.00.255,02": //байт 2 вскрытие корпуса 0 не вскрыт /1 вскрыт
                    {
                        byte valueByte = (byte)BasicClass.HexToInt(valueParameter);
                        if (( valueByte & 1)== 0) return "0";
                        if ((valueByte & 1) == 1) return "Вскрыт корпус";
                        break;
                    }
            }
            return String.Empty;
        }
        private void BtnReadControlInfluence_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {

        }
        /// <summary>
        /// Changes each row's valueParameter according to its descriptionParameter and returns the
        /// same list object. A row whose descriptor matches no branch keeps its decoded value.
        /// Seven branches parse the value with HexToInt and cast the result to byte, which keeps
        /// only the low 8 bits. The two date branches use the decimal Byte.TryParse instead.
        /// </summary>
        public static List<resultRead> DriverResultcInfluence(List<resultRead> resultReads) 
        {
            foreach (resultRead resultRead in resultReads)
            {
                // Checks bit 0 only. A value of 1 becomes "Корпус вскрыт (1)", and any value with
                // bit 0 clear becomes "(00)" with the raw value dropped.
                if (resultRead.descriptionParameter == "01,00.00.96.51.00.255,02") //байт 2 вскрытие корпуса 0 не вскрыт /1 вскрыт
                {
                    byte valueByte = (byte)BasicClass.HexToInt(resultRead.valueParameter);
                    if ((valueByte & 1) == 1) resultRead.valueParameter = "Корпус вскрыт (" + resultRead.valueParameter + ")";
                    if ((valueByte & 1) == 0) resultRead.valueParameter = "(00)";
                }
                // Same bit-0 test for the terminal cover. The clear case writes "00" without
                // parentheses, unlike "(00)" in the case branch.
                if (resultRead.descriptionParameter == "01,00.00.96.51.01.255,02")// байт 3  вскрытие крышки клемников 0 не вскрыт /1 вскрыт
                {
                    byte valueByte = (byte)BasicClass.HexToInt(resultRead.valueParameter);
                    if ((valueByte & 1) == 1) resultRead.valueParameter = "Вскрыта крышка клемников (" + resultRead.valueParameter + ")";
                    if ((valueByte & 1) == 0) resultRead.valueParameter = "00";
                }
                // Bit 0 marks a recorded over-limit magnetic event and bit 2 marks a field present
                // now; bit 1 is not examined. For example, 5 (binary 101) sets both texts, which
                // are joined by a newline and followed by "(5)". A value of 4 gives only the
                // present-now text, and a value with neither bit set keeps the raw value
                // unchanged.
                if (resultRead.descriptionParameter == "01,00.00.96.51.03.255,02") // байт 5 событие магнитного поля (три бита)
                {
                    string fixMagneticField = string.Empty;
                    string fixMagneticFieldNow = string.Empty;
                    byte valueByte = (byte)BasicClass.HexToInt(resultRead.valueParameter);
                    if ((valueByte&1)==1) fixMagneticField = "Зафиксировано магнитное поле со значением более допустимого";
                    if ((valueByte & 1) == 0) fixMagneticField = String.Empty;
                    if (((valueByte >> 2) & 1)== 1) fixMagneticFieldNow = "Присутствует магнитное поле со значением более допустимого";
                    if ((!String.IsNullOrEmpty(fixMagneticField)) && (!String.IsNullOrEmpty(fixMagneticFieldNow)))
                        resultRead.valueParameter = fixMagneticField + "\n" + fixMagneticFieldNow + "(" + resultRead.valueParameter + ")";
                    if ((String.IsNullOrEmpty(fixMagneticField)) && (!String.IsNullOrEmpty(fixMagneticFieldNow)))
                        resultRead.valueParameter =  fixMagneticFieldNow + "(" + resultRead.valueParameter + ")";
                    if ((!String.IsNullOrEmpty(fixMagneticField)) && (String.IsNullOrEmpty(fixMagneticFieldNow)))
                        resultRead.valueParameter = fixMagneticField + "(" + resultRead.valueParameter + ")";
                }

                // Same bit layout and text-combining rules as the magnetic branch, applied to the
                // RF field byte.
                if (resultRead.descriptionParameter == "01,00.00.96.51.04.255,02") // byte 6 событие ВЧ поля  (три бита) 
                {
                    string VchstingField = string.Empty;
                    string VchstingFieldNow = string.Empty;
                    byte valueByte = (byte)BasicClass.HexToInt(resultRead.valueParameter);
                    if ((valueByte & 1) == 1) VchstingField = "Зафиксировано ВЧ поле со значением более допустимого";
                    if ((valueByte & 1) == 0) VchstingField = String.Empty;
                    if (((valueByte >> 2) & 1) == 1) VchstingFieldNow = "Присутствует ВЧ поле со значением более допустимого";
                    if ((!String.IsNullOrEmpty(VchstingField)) && (!String.IsNullOrEmpty(VchstingFieldNow)))
                        resultRead.valueParameter = VchstingField + "\n" + VchstingFieldNow + "(" + resultRead.valueParameter + ")";
                    if ((String.IsNullOrEmpty(VchstingField)) && (!String.IsNullOrEmpty(VchstingFieldNow)))
                        resultRead.valueParameter = VchstingFieldNow + "(" + resultRead.valueParameter + ")";
                    if ((!String.IsNullOrEmpty(VchstingField)) && (String.IsNullOrEmpty(VchstingFieldNow)))
                        resultRead.valueParameter = VchstingField + "(" + resultRead.valueParameter + ")";
                }

                // Bits 0–1 hold the case seal state and bits 2–3 hold the terminal-cover seal
                // state, each 0 to 3. For example, 6 (binary 0110) gives 2 ("Взломана") for the
                // case and 1 ("Обжата") for the cover. Every index from 0 to 3 sets a text, so
                // both strings are always non-empty and only the first combining branch ever
                // applies.
                if (resultRead.descriptionParameter == "01,00.00.96.51.05.255,02")// байт 7 состояние электронной  пломбы байт 0 и 1 состояние электронной пломбы корпуса байт 3 и 4 состояние электронной пломбы крышки зажимов (4 байт используется для обнаружения отложенного взлома и для запись кода в память счетчика )
                {
                    byte valueByte = (byte)BasicClass.HexToInt(resultRead.valueParameter);
                    string stateElPlomCorpus = string.Empty; //электронной пломбы корпуса байт 0 и 1
                    byte index = (byte)(valueByte & 3);
                    if (index==0) stateElPlomCorpus = "Электронная пломба корпуса  не определено";
                    if (index == 1)  stateElPlomCorpus = "Электронная пломба Обжата ";
                    if (index == 2)  stateElPlomCorpus = " Электронная пломба Взломана ";
                    if (index == 3)  stateElPlomCorpus = " Электронная пломба Последующие вскрытия";
                    string stateElPlomKlem = string.Empty; //пломбы крышки клеммников
                     index = (byte)((valueByte >> 2) & 3);
                    if (index == 1) stateElPlomKlem = " Электронная пломба крышки клеммников Обжата";
                    if (index == 0) stateElPlomKlem = " Электронная пломба крышки клеммников не определено";
                    if (index == 2) stateElPlomKlem = " Электронная пломба крышки клеммников Взломана";
                    if (index == 3) stateElPlomKlem = " Электронная пломба крышки клеммников последующие вскрытия";
                    if ((!String.IsNullOrEmpty(stateElPlomCorpus)) && (!String.IsNullOrEmpty(stateElPlomKlem)))
                        resultRead.valueParameter = stateElPlomCorpus + "\n" + stateElPlomKlem + "(" + resultRead.valueParameter + ")";
                    if ((String.IsNullOrEmpty(stateElPlomCorpus)) && (!String.IsNullOrEmpty(stateElPlomKlem)))
                        resultRead.valueParameter = stateElPlomKlem + "(" + resultRead.valueParameter + ")";
                    if ((!String.IsNullOrEmpty(stateElPlomCorpus)) && (String.IsNullOrEmpty(stateElPlomKlem)))
                        resultRead.valueParameter = stateElPlomCorpus + "(" + resultRead.valueParameter + ")";
                }


                // Only bit 0 is read. Whichever text it selects is followed by a space and the raw
                // value in parentheses.
                if (resultRead.descriptionParameter == "01,00.00.96.51.06.255,02")// байт 8 уапрадение обжатием бит 0 корпуса и крышки зажимов бит 1 крышка зажимов 
                {
                    byte valueByte = (byte)BasicClass.HexToInt(resultRead.valueParameter);
                    string OblateElectroSeals = string.Empty;
                    if ((valueByte & 1) == 0) OblateElectroSeals = "Обжать электронные пломбы (корпус и крышку зажимов)";
                    if ((valueByte & 1) == 1) OblateElectroSeals = "Отложенное обжатие электронные пломбы крышки зажимов";
                    resultRead.valueParameter = OblateElectroSeals + " (" + resultRead.valueParameter + ")";
                }

                // The value is masked to bit 0 at once. When the bit is set the text is empty and
                // the result is just " ( raw)"; when it is clear the result is the prompt to
                // remove the fixation.
                if (resultRead.descriptionParameter == "01,00.00.96.51.07.255,02")//байт 9 снять фиксацию магнитного и ВЧ поля
                {
                    byte valueByte = (byte)((byte)BasicClass.HexToInt(resultRead.valueParameter) & 1);
                    string SnitFixsMagnAndVch = string.Empty;
                    if ((valueByte & 1) == 1) SnitFixsMagnAndVch = string.Empty;
                    if ((valueByte & 1) == 0) SnitFixsMagnAndVch = "Снять фиксацию Магнитного и ВЧ поля";
                    resultRead.valueParameter = SnitFixsMagnAndVch + " ( " + resultRead.valueParameter + ")";
                }

                // Byte.TryParse reads decimal text, so only a whole number from 0 to 255 counts as
                // a byte. "0" or "00" gives the sealed-and-not-broken text with "(0)". Any other
                // number in that range leaves the result empty. Non-numeric, non-empty text is
                // treated as a date-time and prefixed, and empty text stays empty.
                if (resultRead.descriptionParameter == "01,00.00.96.51.08.255,02")///байт 10 дата и время первого взлома
                {
                    byte valueByte;
                    bool isByte = Byte.TryParse(resultRead.valueParameter, out valueByte);
                    string DateTimeEndSeals = string.Empty;
                    if (isByte) ///первый взлом 24 00 00 00 00 00 00
                    {
                        if (valueByte == 0) DateTimeEndSeals = "Пломба обжата и не взломана(" + valueByte.ToString() + ")";
                    }
                    else
                        if (!String.IsNullOrEmpty(resultRead.valueParameter))
                            DateTimeEndSeals = "Дата - время первого взлома " + resultRead.valueParameter;
                    resultRead.valueParameter = DateTimeEndSeals;
                }

                // Same parsing and the same message texts as the previous branch, applied to the
                // terminal-cover descriptor.
                if (resultRead.descriptionParameter == "01,00.00.96.51.09.255,02")///байт 11 дата и время первого взлома крышки клемников      
                {
                    //10 - 31/11/2015 0000007F0001 0D17 (дата случая обнаружения ВЧ первый раз)
                        byte valueByte;
                    bool isByte = Byte.TryParse(resultRead.valueParameter, out valueByte);
                    string DateTimeEndSeals = string.Empty;
                    if (isByte ) ///первый взлом 24 00 00 00 00 00 00
                    {
                        if (valueByte == 0) DateTimeEndSeals = "Пломба обжата и не взломана(" + valueByte.ToString() + ")";
                    }
                    else 
                    if (!String.IsNullOrEmpty(resultRead.valueParameter))
                        DateTimeEndSeals = "Дата - время первого взлома " + resultRead.valueParameter;
                    resultRead.valueParameter = DateTimeEndSeals;
                }

            }
            return resultReads;
        }

        /// <summary>
        /// Click path of the compression write: the busy check, a connection test, an optional
        /// second test, then one set request for descriptor 06.
        /// </summary>
        private void BtnSaveElectrplombObjatie_Click(object sender, RoutedEventArgs e)
        {
            if(BasicClass.executionThread==1) {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;}
            // A result of 0 from TestConnectProfil means the association works. The starting value
            // -1 counts as not connected when TestConnectProfil is absent.
            int numberTestConnect = -1;    
            if (argument.TestConnectProfil != null)
            {
                numberTestConnect =argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(numberTestConnect.ToString());
            }
            // The second test runs only when ReconnectProfil is set, and it calls
            // TestConnectProfil again, stopping on any non-zero result. When ReconnectProfil is
            // null, the write goes ahead whatever the first result was.
            if ((numberTestConnect != 0) && (argument.ReconnectProfil != null))///нет ассоциации вычился базовый по соединению 
            {

                int numberResoursConnect = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(numberResoursConnect.ToString());
                if (numberResoursConnect != 0)
                {
                    MessageBox.Show("Ассоциацию восстановить не удалось");
                    return;
                }
            }
            ///создать обекты
            ClassTasks modelTasks = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);
            modelTasks.CircularProgress = argument.metosCircularProgressBar;
            List<stCommand> lsWtrite = new List<stCommand>();
            List<string> answers = new List<string>();
            // signSetParameters is set to 1, and valueUanParameters holds the text "11" followed
            // by BasicClass.intToHex1byte(1), the value sent for this descriptor.
            stCommand commandWriteTask = stCommand.createStCommand("01,00.00.96.51.06.255,02", 1);
            commandWriteTask.signSetParameters = 1;
            commandWriteTask.valueUanParameters = "11" + BasicClass.intToHex1byte(1);
            lsWtrite.Add(commandWriteTask);
            ///////////////
            argument.metosCircularProgressBar(0,1);
            // Unlike the read pass, ClassTasks here receives framed Command objects built by
            // CreateCommnadHDLC with BasicClass.lastByteTypeFrame and the two addresses, and
            // maxRecord is left unset.
            List<DefinitionLibrary.Command> lsCommandAbStr =
                  CreateCommnadHDLC.createCommandForConnection(lsWtrite, BasicClass.lastByteTypeFrame, argument.clientAdress,argument.serverAdress);
            var awaiter = modelTasks.executeFlowCmmandAsync(lsCommandAbStr).GetAwaiter();
            awaiter.OnCompleted(() =>
            {
                // One message box appears for each answer whose code from analysisAnswer is "00".
                // Any other code, including the error texts, shows nothing.
                foreach (AnswerResult answerResult in awaiter.GetResult())
                {
                    string sendStr = BasicClass.massivByteToString(answerResult.ReadAnswer);
                    if (analysisAnswer(sendStr) == "00") MessageBox.Show("Электронная пломба обжата", "Внимание!!!");
                }
            });
            ///////////////
            argument.metosCircularProgressBar(0,1);
        }



        /// <summary>
        /// Same flow as the compression write, but for descriptor 07, with a confirmation that
        /// recorded magnetic and RF events were cleared.
        /// </summary>
        private void BtnSaveFixsingField_Click(object sender, RoutedEventArgs e)
        {
                   if(BasicClass.executionThread==1) {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;}
            int numberTestConnect = -1;    
            if (argument.TestConnectProfil != null)
            {
                numberTestConnect =argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(numberTestConnect.ToString());
            }
            if ((numberTestConnect != 0) && (argument.ReconnectProfil != null))///нет ассоциации вычился базовый по соединению 
            {

                int numberResoursConnect = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(numberResoursConnect.ToString());
                if (numberResoursConnect != 0)
                {
                    MessageBox.Show("Ассоциацию восстановить не удалось");
                    return;
                }
            }
            ///создать обекты
            ClassTasks modelTasks = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);
            modelTasks.CircularProgress = argument.metosCircularProgressBar;
            List<stCommand> lsWtrite = new List<stCommand>();
            List<string> answers = new List<string>();
            stCommand commandWriteTask = stCommand.createStCommand("01,00.00.96.51.07.255,02", 1);
            commandWriteTask.signSetParameters = 1;
            commandWriteTask.valueUanParameters = "11" + BasicClass.intToHex1byte(1);
            lsWtrite.Add(commandWriteTask);
          ///////////////
            argument.metosCircularProgressBar(0,1);
            List<DefinitionLibrary.Command> lsCommandAbStr =
                 CreateCommnadHDLC.createCommandForConnection(lsWtrite, BasicClass.lastByteTypeFrame, argument.clientAdress,argument.serverAdress);
            var awaiter = modelTasks.executeFlowCmmandAsync(lsCommandAbStr).GetAwaiter();
            awaiter.OnCompleted(() =>
            {
                foreach (AnswerResult answerResult in awaiter.GetResult())
                {
                    string sendStr = BasicClass.massivByteToString(answerResult.ReadAnswer);
                    if (analysisAnswer(sendStr) == "00") MessageBox.Show("Очистка зафиксированных событий (магнитного и ВЧ поля)", "Внимание!!!");
                }
            });
            ///////////////
            argument.metosCircularProgressBar(0,1);
        }
    /// <summary>
    /// Returns the two hex characters that follow the "E6E700" marker plus three more bytes. For
    /// example, "AA E6E700 C50101 00 7E" becomes "AAE6E700C50101007E" once spaces are removed. The
    /// marker sits at 2, the text after it is "C50101007E", skipping 6 more characters leaves
    /// "007E", and the result is "00".
    /// </summary>
    public string analysisAnswer(string answer)
        {
            //           <<<<<< 7-Write.Response.Normal( success )
            string result = string.Empty;
            int pos = 0;//in Byte
            answer = answer.Replace(" ", "");
            try
            {
                pos = answer.IndexOf("E6E700");
                // IndexOf returns -1 when the marker is missing and 0 when it begins the string,
                // and both are rejected with a text that never equals "00".
                if (pos <= 0) { return "Код ошибки нет E6E700"; }
                string str = answer.Substring(pos + 6, answer.Length - pos - 6);//определяем начало инф информации
                // Skips three bytes after the marker. A reply too short for this, or for the next
                // Substring, throws ArgumentOutOfRangeException, which the catch handles.
                str = str.Substring(6, str.Length - 6);
                result = str.Substring(0, 2).ToString();
                return result;
            }
            catch (SystemException e)
            {
                // Logs the failure only when the log delegate is set. The returned text never
                // equals "00", so the callers show no confirmation.
                if(argument.metodAddItemListBox!=null)argument.metodAddItemListBox(e.Message + e.Source + e.StackTrace.ToString() + this.GetType().ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name);
                return "Код ошибки : " + e.Message + " " + e.Source + " " + e.StackTrace.ToString();
            }
        }

        /// <summary>
        /// Always allows the command, so the read button is never disabled through the command
        /// system.
        /// </summary>
        private void ReadInfluence_CanExecuted(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Command path of the read pass, with the same descriptors, decoding and grid binding as
        /// the click path but no change to the button's enabled state.
        /// </summary>
        private void ReadInfluence_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }
            // Progress callback is reset before the busy grid and log are cleared, matching the
            // click path's order.
            argument.metosCircularProgressBar(0, 1);
            gridControlInfluence.ItemsSource = null;
            argument.metodClearListBox();
            // A result of 2 stops the pass before any request is sent, leaving the grid empty.
            if (argument.supportCoonection() == 2) ///восстановление ассоциации 
            {
                MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                return;
            }

            // A new ClassTasks is built from the shared context for this pass, as in the click
            // path.
            ClassTasks modelTasks = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
               argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);
            modelTasks.CircularProgress = argument.metosCircularProgressBar;
            List<string> lsCommand = new List<string>();
            // Keep this list identical to the one in the click path and to the strings matched in
            // DriverResultcInfluence.
            lsCommand.Add("01,00.00.96.51.00.255,02");// байт 2 вскрытие корпуса 0 не вскрыт /1 вскрыт
            lsCommand.Add("01,00.00.96.51.01.255,02");// байт 3  вскрытие крышки клемников 0 не вскрыт /1 вскрыт
            lsCommand.Add("01,00.00.96.51.03.255,02");// байт 5 событие магнитного поля (три бита)
            lsCommand.Add("01,00.00.96.51.04.255,02"); // byte 6 событие ВЧ поля  (три бита) 
            lsCommand.Add("01,00.00.96.51.05.255,02");// байт 7 состояние электронной  пломбы байт 0 и 1 состояние электронной пломбы корпуса байт 3 и 4 состояние электронной пломбы крышки зажимов (4 байт используется для обнаружения отложенного взлома и для запись кода в память счетчика )
            lsCommand.Add("01,00.00.96.51.06.255,02");// байт 8 уапрадение обжатием бит 0 корпуса и крышки зажимов бит 1 крышка зажимов 
            lsCommand.Add("01,00.00.96.51.07.255,02");//байт 9 снять фиксацию магнитного и ВЧ поля
            lsCommand.Add("01,00.00.96.51.08.255,02");///байт 10 дата и время первого взлома
            lsCommand.Add("01,00.00.96.51.09.255,02");///байт 11 дата и время первого взлома крышки клемников      
            //10 - 31/11/2015 0000007F0001 0D17 (дата случая обнаружения ВЧ первый раз)
            List<stCommand> lsWtriteCommand = new List<stCommand>();

            foreach (string metod in lsCommand)
            {
                stCommand wTite = stCommand.createStCommand(metod, 1);
                lsWtriteCommand.Add(wTite);
            }
            // maxRecord is again the descriptor count, 9.
            modelTasks.maxRecord = lsCommand.Count;
            // endAsyncTask is 1 while this batch runs.
            MainWindow.endAsyncTask = 1;
            // Registers the continuation and returns at once; the continuation decodes the answers
            // and binds the grid.
            var awaiter = modelTasks.executeFlowCmmandAsync(lsCommand).GetAwaiter();
            awaiter.OnCompleted(() =>
            {
                try
                {

                    List<resultRead> lsResultRead = new List<resultRead>();
                    // Each answer becomes one grid row, decoded the same way as in the click path.
                    foreach (AnswerResult answerResult in awaiter.GetResult())
                    {
                        resultRead resultRead = new resultRead();
                        resultRead.dateParameters = DateTime.Now.ToString();
                        string[] checkStr = answerResult.WtriteCommand.describCommand.Split(',');
                        // Answers with fewer than three comma fields in their descriptor get no
                        // row.
                        if (checkStr.Length >= 3)
                        {
                            int logicNumber = Convert.ToInt32(checkStr[0]);
                            decoderClassid1 dC1 = new decoderClassid1(); ///////////класс содержащий список всех параметров и методов вычитки параметров
                            dC1.createAllDictionary();
                            resultRead.nameParameter = dC1.metodNameParametersToMetod(answerResult.WtriteCommand.describCommand, 1);
                            resultRead.descriptionParameter = answerResult.WtriteCommand.describCommand;
                            dgDecoderMetod metodrow = dC1.MetodDecoder(answerResult.WtriteCommand.describCommand, 1);
                            resultRead.valueParameter = metodrow(BasicClass.massivByteToString(answerResult.ReadAnswer));
                            lsResultRead.Add(resultRead);
                        }
                    } //foreach
                    // The raw decoded values are replaced with text before the grid is bound.
                    List<resultRead> result = DriverResultcInfluence(lsResultRead);
                    gridControlInfluence.ItemsSource = result;
                    argument.metosCircularProgressBar(0, 1);

                    // Cleared only on the success path of this handler.
                    MainWindow.endAsyncTask = 0;
                }
                catch (SystemException se) { MessageBox.Show(se.Message + se.Source + se.StackTrace.ToString()); }
            });
            ////конец

        }

        /// <summary>
        /// Always allows the compression command.
        /// </summary>
        private void PerformCompressionElectronicSeals_CanExecuted(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Command path of the compression write. It sends the same request for descriptor 06 as
        /// BtnSaveElectrplombObjatie_Click and shows the same confirmation.
        /// </summary>
        private void PerformCompressionElectronicSeals_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            int numberTestConnect = -1;
            if (argument.TestConnectProfil != null)
            {
                numberTestConnect = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(numberTestConnect.ToString());
            }
            // The repeat test runs only when ReconnectProfil is set; otherwise the write goes
            // ahead whatever the first result was.
            if ((numberTestConnect != 0) && (argument.ReconnectProfil != null))///нет ассоциации вычился базовый по соединению 
            {

                int numberResoursConnect = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(numberResoursConnect.ToString());
                if (numberResoursConnect != 0)
                {
                    MessageBox.Show("Ассоциацию восстановить не удалось");
                    return;
                }
            }
            ///создать обекты
            ClassTasks modelTasks = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);
            modelTasks.CircularProgress = argument.metosCircularProgressBar;
            List<stCommand> lsWtrite = new List<stCommand>();
            List<string> answers = new List<string>();
            // Same write value as the click path: "11" followed by BasicClass.intToHex1byte(1).
            stCommand commandWriteTask = stCommand.createStCommand("01,00.00.96.51.06.255,02", 1);
            commandWriteTask.signSetParameters = 1;
            commandWriteTask.valueUanParameters = "11" + BasicClass.intToHex1byte(1);
            lsWtrite.Add(commandWriteTask);
            ///////////////
            argument.metosCircularProgressBar(0, 1);
            // Framed with the same frame-type byte and addresses as the other write paths.
            List<DefinitionLibrary.Command> lsCommandAbStr =
                  CreateCommnadHDLC.createCommandForConnection(lsWtrite, BasicClass.lastByteTypeFrame, argument.clientAdress, argument.serverAdress);
            var awaiter = modelTasks.executeFlowCmmandAsync(lsCommandAbStr).GetAwaiter();
            awaiter.OnCompleted(() =>
            {
                foreach (AnswerResult answerResult in awaiter.GetResult())
                {
                    string sendStr = BasicClass.massivByteToString(answerResult.ReadAnswer);
                    // Confirms only when analysisAnswer returns "00".
                    if (analysisAnswer(sendStr) == "00") MessageBox.Show("Электронная пломба обжата", "Внимание!!!");

                }
            });
            ///////////////
            argument.metosCircularProgressBar(0, 1);

        }

        /// <summary>
        /// Always allows the fixation-removal command.
        /// </summary>
        private void RemoveTheMagneticAndRFFieldFixations_CanExecuted(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Command path of the fixation removal. It sends the same request for descriptor 07 as
        /// BtnSaveFixsingField_Click, after the same busy check.
        /// </summary>
        private void RemoveTheMagneticAndRFFieldFixation_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }
            int numberTestConnect = -1;
            if (argument.TestConnectProfil != null)
            {
                numberTestConnect = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(numberTestConnect.ToString());
            }
            // A non-zero first result leads to a second TestConnectProfil call only when
            // ReconnectProfil is set; a non-zero second result stops the write.
            if ((numberTestConnect != 0) && (argument.ReconnectProfil != null))///нет ассоциации вычился базовый по соединению 
            {

                int numberResoursConnect = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(numberResoursConnect.ToString());
                if (numberResoursConnect != 0)
                {
                    MessageBox.Show("Ассоциацию восстановить не удалось");
                    return;
                }
            }
            ///создать обекты
            ClassTasks modelTasks = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);
            modelTasks.CircularProgress = argument.metosCircularProgressBar;
            List<stCommand> lsWtrite = new List<stCommand>();
            List<string> answers = new List<string>();
            // Descriptor 07 gets the same value text as the compression write: "11" followed by
            // BasicClass.intToHex1byte(1).
            stCommand commandWriteTask = stCommand.createStCommand("01,00.00.96.51.07.255,02", 1);
            commandWriteTask.signSetParameters = 1;
            commandWriteTask.valueUanParameters = "11" + BasicClass.intToHex1byte(1);
            lsWtrite.Add(commandWriteTask);
            ///////////////
            argument.metosCircularProgressBar(0, 1);
            List<DefinitionLibrary.Command> lsCommandAbStr =
                 CreateCommnadHDLC.createCommandForConnection(lsWtrite, BasicClass.lastByteTypeFrame, argument.clientAdress, argument.serverAdress);
            var awaiter = modelTasks.executeFlowCmmandAsync(lsCommandAbStr).GetAwaiter();
            awaiter.OnCompleted(() =>
            {
                foreach (AnswerResult answerResult in awaiter.GetResult())
                {
                    string sendStr = BasicClass.massivByteToString(answerResult.ReadAnswer);
                    // The clearing message appears once for each answer whose extracted code is
                    // "00".
                    if (analysisAnswer(sendStr) == "00") MessageBox.Show("Очистка зафиксированных событий (магнитного и ВЧ поля)", "Внимание!!!");
                }
            });
            ///////////////
            argument.metosCircularProgressBar(0, 1);

        }
    }
}
