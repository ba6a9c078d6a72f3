/*
 * Reads and writes a meter's telemetry mode (the 96.04.02 entry) and its output setting (the
 * 96.04.03 entry) over the connection held in argument, and shows the decoded result in the
 * gcDateTime grid. Reading sends the ClassDataString.modeTelemetry() command strings through
 * ClassTasks, then decodes each answer with a class-specific decoder and turns it into a label
 * with resultReadTelemetry. The output label depends on the mode code read earlier in the same
 * pass. Writing maps combo-box texts to value strings, attaches them to stCommand entries and
 * sends them as HDLC commands. The static BasicClass.typeTelemetry selects which labels and
 * mappings apply, and all four read and save handlers refuse to start while
 * BasicClass.executionThread is 1.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Effects;
using TPLLibrary;

using DefinitionLibrary;
using DecoderLibrary;
using System.Threading.Tasks;

using System.Data;

using System.Threading;

namespace alsaVia
{
	public partial class TelemetryModePage : System.Windows.Controls.Page, IComponentConnector
    {
        /// <summary>
        /// Connection objects (socket, serial port, addresses, retry settings) and UI callbacks
        /// (list box, progress, scroll), shared by every read and write on this page.
        /// </summary>
        private ArgumentListProfil argument;
        /// <summary>
        /// The combo-box contents are fixed here from BasicClass.typeTelemetry as it stands when
        /// the page is built. If the type changes later, the items do not follow it, but the
        /// handlers read the new type.
        /// </summary>
        public TelemetryModePage(ArgumentListProfil argument)
        {
            InitializeComponent();
            // These five labels are the exact strings that valueParameter02 and
            // cmbeModeTelemetry_SelectionChanged compare against, so any edit here must be made
            // there too.
            if (BasicClass.typeTelemetry == 0)
            {
                cmbeModeTelemetry.Items.Add("Основной режим А");
                cmbeModeTelemetry.Items.Add("Поверочный режим В");
                cmbeModeTelemetry.Items.Add("Управление нагрузкой");
                cmbeModeTelemetry.Items.Add("Частота 1 Гц");
                cmbeModeTelemetry.Items.Add("Поверочный режим С");
            }
            // These labels use the "(Пов. режим)" spelling, which is one of the two spellings that
            // valueParameter02X accepts.
            if (BasicClass.typeTelemetry == 1)
            {
                cmbeModeTelemetry.Items.Add("Прямое управление");
                cmbeModeTelemetry.Items.Add("Частота кварцевого генератора");
                cmbeModeTelemetry.Items.Add("Активное потребление");
                cmbeModeTelemetry.Items.Add("Активная генерация");
                cmbeModeTelemetry.Items.Add("Активная всего");
                cmbeModeTelemetry.Items.Add("Реактивная потребление");
                cmbeModeTelemetry.Items.Add("Реактивная генерация");
                cmbeModeTelemetry.Items.Add("Реактивная всего");
                cmbeModeTelemetry.Items.Add("Частота основного кварца");
                cmbeModeTelemetry.Items.Add("Управление через ИИК=68(или через ИИК=70)");
                cmbeModeTelemetry.Items.Add("Активное потребление(Пов. режим)");
                cmbeModeTelemetry.Items.Add("Активная генерация(Пов. режим)");
                cmbeModeTelemetry.Items.Add("Активная всего(Пов. режим)");
                cmbeModeTelemetry.Items.Add("Реактивная потребление(Пов. режим)");
                cmbeModeTelemetry.Items.Add("Реактивная генерация(Пов. режим)");
                cmbeModeTelemetry.Items.Add("Реактивная всего(Пов. режим)");
            }
            // The field is stored after the items are added. No step above uses it.
            this.argument = argument;

            // The buttons run these routed commands. Their CanExecute handlers always return true,
            // so the real guard is the executionThread check at the top of each Executed handler.
            CommandBinding readModeTelemetryBinding = new CommandBinding(CustomCommands.ReadModeTelemetry, ReadTelemetryMode_Executed, ReadTelemetryMode_CanExecuted);
            this.CommandBindings.Add(readModeTelemetryBinding);

            CommandBinding savedModeTelemetryBinding = new CommandBinding(CustomCommands.SavedModeTelemetry, SaveTelemetryMode_Executed, SaveTelemetryMode_CanExecuted);
            this.CommandBindings.Add(savedModeTelemetryBinding);

            // Assigning Command makes each button invoke the bound Executed handler on click.
            btnReadModeTelemetry.Command = CustomCommands.ReadModeTelemetry;
            btnSaveSelectedParameters.Command = CustomCommands.SavedModeTelemetry;
        }
		

        /// <summary>
        /// Reads mode and output asynchronously. The button stays disabled from here until the
        /// continuation finishes successfully, so an early return or an exception inside the
        /// continuation leaves it disabled.
        /// </summary>
        private void btnReadModeTelemetry_Click(object sender, RoutedEventArgs e)
        {
            // A value of 1 means another measurement run is active on the shared link, so nothing
            // is sent.
            if (BasicClass.executionThread == 1)
            { 
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }
            Button SenderButton = sender as Button;
            SenderButton.IsEnabled = false;
            argument.metodClearListBox();
            // Clearing the grid first means a failed read leaves it empty rather than showing
            // stale rows.
            gcDateTime.ItemsSource = null;


            // -1 stands for "not checked". If TestConnectProfil is null, the value stays nonzero
            // and the reconnection branch below is entered.
            int testConnect = -1;
            if (argument.TestConnectProfil != null)
            {
                testConnect = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(testConnect.ToString());
            }
            // The connection test runs once more when the first result was nonzero and
            // ReconnectProfil is set. A second failure only shows a message, and the read still
            // goes ahead.
            if (testConnect != 0 && argument.ReconnectProfil != null)
            {
                int res = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(res.ToString());
                if (res != 0)
                {
                    MessageBox.Show("Ассоциацию восстановить не удалось");
                }
            }

            // ClassTasks gets its own copy of the connection handles and callbacks each time. This
            // handler does not keep or reuse it after the read.
            var cp = new ClassTasks(
                argument.socket,
                argument.serialPort, 
                argument.metodAddItemListBox,
                argument.clientAdress,
                argument.serverAdress,
                argument.metodAddAllItemListBox,
                argument.numberOfAttempts,
                argument.nextReading
                );


            // Only the count of the stCommand list is used below. The raw strings are what
            // executeFlowCmmandAsync actually sends.
            List<string> listOfCommand_Str = ClassDataString.modeTelemetry();
            List<stCommand> listOfCommand = new List<stCommand>();
            foreach (string stringCmd in listOfCommand_Str)
            {

                stCommand cmd = stCommand.createStCommand(stringCmd, 1);

                listOfCommand.Add(cmd);
            }

            // The progress maximum is kept at 2 or more. For example, a single command still gives
            // maxRecord 2.
            int maximum = listOfCommand.Count;
            if (maximum == 0 || maximum == 1)
            {
                maximum = 2;
            }
            cp.maxRecord = maximum;

            cp.CircularProgress = argument.metosCircularProgressBar;
           // The awaiter is taken directly rather than with await. Its OnCompleted continuation
           // resumes on the captured WPF context, which is what lets the lambda below touch the
           // grid and the button.
           TaskAwaiter<List<AnswerResult>> awaiter = cp.executeFlowCmmandAsync(listOfCommand_Str).GetAwaiter();

            // awaiter.GetResult() inside the lambda rethrows any failure of the task. Only
            // SystemException types are caught here.
            awaiter.OnCompleted(() =>
            {
                try
                {
                    List<resultRead> res = new List<resultRead>();
                    List<AnswerResult> lstResult = awaiter.GetResult();

                    // The factory builds a decoder per class id for each answer. abst is built and
                    // filled separately and is not read afterwards.
                    fabricaDecoderClass slave = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox);
                    int initializationDictionaryDataType = 0;
                    AbstraсtDecoderClass abst = new decoderClassid1(argument.metodAddItemListBox);
                    abst.createAllDictionary();


                    // codPred carries the mode code from the 96.04.02 answer to the later 96.04.03
                    // answer. If 03 comes first in the list, it is decoded with the default 0.
                    int codPred = 0;
                    foreach (AnswerResult answer in lstResult)
                    {

                        
                        resultRead res1 = new resultRead();
                        res1.dateParameters = DateTime.Now.ToString();
                        // describCommand has the form "class,obis,attribute". For example,
                        // "01,00.00.96.04.02.255,02" splits into three parts. Shorter descriptions
                        // are skipped and produce no row.
                        string[] objCmdNmbs = answer.WtriteCommand.describCommand.Split(',');
                        if (objCmdNmbs.Length >= 3)
                        {
                            // Convert.ToInt32 parses decimal text, so "01" becomes class id 1.
                            // Non-numeric text throws and is handled by the catch below.
                            int class_id = Convert.ToInt32(objCmdNmbs[0]);
                            AbstraсtDecoderClass slave1 = slave.createSpecificCDecoder(initializationDictionaryDataType, class_id);
                            slave1.createAllDictionary();
                            res1.nameParameter = slave1.metodNameParametersToMetod(answer.WtriteCommand.describCommand, 1);
                            res1.descriptionParameter = answer.WtriteCommand.describCommand;

                            dgDecoderMetod decoderMetod = null;

                            // A null decoder ends the whole continuation. Rows gathered so far are
                            // not shown, and the button is not re-enabled.
                            decoderMetod = slave1.MetodDecoder(answer.WtriteCommand.describCommand, 1);
                            if (decoderMetod == null)
                            {
                                MessageBox.Show("decoderMetod=null для " + answer.WtriteCommand.describCommand);
                                return;
                            }
                            // The raw answer bytes become a string first, and then the decoder
                            // turns that string into the value text whose characters 2–3 hold the
                            // code.
                            string obisCode_Val = decoderMetod(BasicClass.massivByteToString(answer.ReadAnswer));

                            // Values shorter than four characters have no code position, so no row
                            // is added for that answer.
                            if (obisCode_Val.Length >= 4 )
                            {
                                // Characters 2–3 are read as hex. For example, a decoded value of
                                // "1680" gives "80", which becomes 128. That is the value
                                // resultReadTelemetry's typeTelemetry 1 switch expects for its
                                // upper cases.
                                int answer_CodPred = (int)BasicClass.HexToInt(obisCode_Val.Substring(2, 2));
                                // The mode answer's own code is stored in codPred for the output
                                // answer that follows. The row then shows the mode label.
                                if (res1.descriptionParameter == "01,00.00.96.04.02.255,02")
                                {
                                    codPred = answer_CodPred;
                               
                                    // The next line overwrites this raw decoded value, so the grid
                                    // shows the label. If no mapping matches, that label is an
                                    // empty string.
                                    res1.valueParameter = decoderMetod(BasicClass.massivByteToString(answer.ReadAnswer));
                                    res1.valueParameter = resultReadTelemetry(res1.descriptionParameter, obisCode_Val,answer_CodPred);
                                }
                                // The output value is only meaningful together with the mode, so
                                // codPred from the earlier mode answer is passed in.
                                if (res1.descriptionParameter == "01,00.00.96.04.03.255,02")
                                {
                                    res1.valueParameter = decoderMetod(BasicClass.massivByteToString(answer.ReadAnswer));
                                    res1.valueParameter = resultReadTelemetry(res1.descriptionParameter, obisCode_Val, codPred);
                                
                                }
                                // Rows are added for every described answer with a code, including
                                // ones matching neither OBIS string. Those keep an unset
                                // valueParameter.
                                res.Add(res1);

                              

                            }


                        }
                    }

                    // The list becomes the grid source. CopyToDataTableAllRecord later casts
                    // ItemsSource back to List<resultRead>.
                    gcDateTime.ItemsSource = res;
                    SenderButton.IsEnabled = true;
                    if (argument.metodScrolViewerMangment != null)
                    {
                        argument.metodScrolViewerMangment();
                    }
                }
                catch (SystemException er)
                {
                    // SystemException covers the format, index and null-reference errors that the
                    // parsing above can raise. The message includes the stack trace.
                    MessageBox.Show("Неправильный формат ответа " + er.Message + er.Source + er.StackTrace.ToString());


                }
            });
        }
        /// <summary>
        /// Maps a decoded answer to a display label. answer must be at least four characters, with
        /// the code in characters 2–3. The mode label for typeTelemetry 0 uses that code, while the
        /// output label and the typeTelemetry 1 mode label use codPred as passed in. Any unmatched
        /// combination returns an empty string.
        /// </summary>
        public static string resultReadTelemetry(string obisKod, string answer,int codPred)
        {
            string resultRead = string.Empty;
            // Short input gives an empty label rather than an exception from Substring.
            if (answer.Length < 4)
            {
                return resultRead;
            }
            // Unlike the callers' HexToInt, this parse is decimal. "03" gives 3 either way, but
            // any hex digit A–F makes Convert.ToInt32 throw.
            int codeValue = Convert.ToInt32(answer.Substring(2, 2));
            
            // For typeTelemetry 0 the mode codes 0–4 map to the five labels added to the combo box
            // in the constructor.
            if (BasicClass.typeTelemetry == 0 )
            {
                if (obisKod == "01,00.00.96.04.02.255,02")
                {
                    if (codeValue == 0)
                    {
                        return "Основной режим А";
                    }
                    if (codeValue == 1)
                    {
                        return "Поверочный режим В";
                    }
                    if (codeValue == 2)
                    {
                        return "Управление нагрузкой";
                    }
                    if (codeValue == 3)
                    {
                        return "Частота 1 Гц";
                    }
                    if (codeValue == 4)
                    {
                        return "Проверочный режим С";
                    }
                }
                if (obisKod == "01,00.00.96.04.03.255,02")
                {
                    // Modes 0, 1 and 4 share the energy outputs. For example, codPred 4 with
                    // codeValue 2 returns "A -".
                    if (codPred == 0 || codPred == 1||codPred ==4 )
                    {
                        if (codeValue == 0)
                        {
                            return "A +";
                        }
                        if (codeValue == 1)
                        {
                            return "R +";
                        }
                        if (codeValue == 2)
                        {
                            return "A -";
                        }
                        if (codeValue == 3)
                        {
                            return "R -";
                        }
                    }

                }
                // Mode 2 switches an output on or off, so codeValue 0 or 1 maps to the two state
                // labels.
                if (obisKod == "01,00.00.96.04.03.255,02" && codPred == 2)
                {
                    if (codeValue == 0)
                    {
                        return "Включено";
                    }
                    if (codeValue == 1)
                    {
                        return "Выключено";
                    }
                }
                // Mode 3 returns "00" whatever codeValue is.
                if (obisKod == "01,00.00.96.04.03.255,02" && codPred == 3)
                {
                    return "00";
                }

            }
            // typeTelemetry 1 gives a label only for the mode entry. An output entry falls through
            // to the empty result.
            if (BasicClass.typeTelemetry == 1)
            {
               
                if (obisKod == "01,00.00.96.04.02.255,02")
                {
                    // The switch is on codPred, not codeValue. The callers pass the hex-parsed
                    // code here, which is why values up to 133 can appear.
                    switch (codPred)
                    {
                        case 0:
                            {
                                return "Прямое управление";
                            }
                        case 1:
                            {
                                return "Частота кварцевого генератора";
                            }
                        case 2:
                            {
                                return "Активное потребление";
                            }
                        case 3:
                            {
                                return "Активная генерация";
                            }
                        case 4:
                            {
                                return "Активная всего";
                            }
                        case 5:
                            {
                                return "Реактивная потребление";
                            }
                        case 6:
                            {
                                return "Реактивная генерация";
                            }
                        case 7:
                            {
                                return "Реактивная всего";
                            }
                        case 8:
                            {
                                return "Частота основного кварца";
                            }
                        case 9:
                            {
                                return "Управление через ИИК=68(или через ИИК=70)";
                            }
                        // 128–133 are the hex codes 80–85. For example, codPred 130 returns
                        // "Активная всего(Пов. режим)". The label for 128 keeps its trailing
                        // space.
                        case 128:
                            {
                                return "Активное потребление(Пов. режим) ";
                            }
                        case 129:
                            {
                                return "Активная генерация(Пов. режим)";
                            }
                        case 130:
                            {
                                return "Активная всего(Пов. режим)";
                            }
                        case 131:
                            {
                                return "Реактивная потребление(Пов. режим)";
                            }
                        case 132:
                            {
                                return "Реактивная генерация(Пов. режим)";
                            }
                        case 133:
                            {
                                return "Реактивная всего(Пов. режим)";
                            }

                    }
                }
                

            }
            // Reached for any unmatched type, OBIS string or code. The callers store this empty
            // string as the value.
            return resultRead;
        }






        /// <summary>
        /// Writes the chosen mode and output using the typeTelemetry 0 mappings only. Validation
        /// failures re-enable the button and return.
        /// </summary>
        private void btnSaveSelectedParameters_Click(object sender, RoutedEventArgs e)
        {
            if (BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }
            Button SenderButton = sender as Button;
            SenderButton.IsEnabled = false;
            // Text is the visible combo-box text, so an empty selection in either box stops the
            // write.
            if (string.IsNullOrEmpty(cmbeModeTelemetry.Text) || string.IsNullOrEmpty(cmbeModeOutput.Text))
            {
                MessageBox.Show("Одно из значений параметров телеметрии не выбрано", "ВНИМАНИЕ!!!");
                SenderButton.IsEnabled = true;
                return;
            }

            // valueParameter03 needs the mode's value string, because which output labels are
            // valid depends on the mode.
            string valueParametr02 = valueParameter02(cmbeModeTelemetry.Text);
            string valueParametr03 = valueParameter03(cmbeModeOutput.Text, valueParametr02);


            // An empty result means the text matched no mapping, or valueParameter03 was called
            // with TypeCounter not 0. In either case nothing is written.
            if (string.IsNullOrEmpty(valueParametr02) || string.IsNullOrEmpty(valueParametr03))
            {
                MessageBox.Show("Неправильно выбраны параметры телеметрии", "Внимание запись невозможна!!!");
                SenderButton.IsEnabled = true;
                return;
            }

            // Every command string from modeTelemetry becomes a set command. Only the two
            // telemetry entries get a value assigned.
            List<string> listCommand = ClassDataString.modeTelemetry();
            
                List<stCommand> listCmds = new List<stCommand>();
                // The progress reset happens before any sending, and the continuation sets it to
                // (1,1) when the write completes.
                argument.metosCircularProgressBar(0, 1);
                foreach (string line1 in listCommand)
                {

                    stCommand cmd = stCommand.createStCommand(line1, 1);
                    // signSetParameters = 1 marks each stCommand as a write for CreateCommnadHDLC
                    // rather than a read.
                    cmd.signSetParameters = 1;
                    // Index 1 is the OBIS part of "class,obis,attribute", so the comparison leaves
                    // out the class prefix. A line without a comma would throw here.
                    string[] nameParametr = line1.Split(',');

                    if (nameParametr[1] == "00.00.96.04.02.255")
                    {
                        cmd.valueUanParameters = valueParametr02;
                    }

                    if (nameParametr[1] == "00.00.96.04.03.255")
                    {
                        cmd.valueUanParameters = valueParametr03;
                    }
                    listCmds.Add(cmd);
                }

            int ResultConnect = -1;
            if (argument.TestConnectProfil != null)
            {
                ResultConnect = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(ResultConnect.ToString());

            }
            // Unlike the read handler, a failed second connection test aborts the write. The
            // button is not re-enabled on that path.
            if (ResultConnect != 0 && argument.ReconnectProfil != null)
            {
                int res = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(res.ToString());
                if (res != 0)
                {
                    MessageBox.Show("Ассоциацию восстановить не удалось");
                    return;
                }
            }

            // The stCommand entries are turned into framed Command objects using the current
            // BasicClass.lastByteTypeFrame and the client and server addresses.
            List<Command> listOfCommand = CreateCommnadHDLC.createCommandForConnection(listCmds,
                        BasicClass.lastByteTypeFrame, argument.clientAdress, argument.serverAdress);
            var cp = new ClassTasks(
                            argument.socket,
                            argument.serialPort,
                            argument.metodAddItemListBox,
                            argument.clientAdress,
                            argument.serverAdress,
                            argument.metodAddAllItemListBox,
                            argument.numberOfAttempts,
                            argument.nextReading
                            );
            cp.CircularProgress = argument.metosCircularProgressBar;
            // The progress maximum is fixed at 2 whatever the number of commands.
            cp.maxRecord = 2;
            var awaiter = cp.executeFlowCmmandAsync(listOfCommand).GetAwaiter();

            // Only progress and the button are updated. The write's answers are not checked or
            // shown.
            awaiter.OnCompleted(() =>
            {

                
                argument.metosCircularProgressBar(1, 1);
                SenderButton.IsEnabled = true;
                return;


            });
            
        }

        /// <summary>
        /// Turns a typeTelemetry 0 mode label into the value string sent for 96.04.02. For example,
        /// "Управление нагрузкой" becomes "1102". Any other text gives an empty string, which the
        /// callers treat as an invalid choice.
        /// </summary>
        private string valueParameter02(string nmp02)
        {
            string value02 = string.Empty;
            if (nmp02 == "Основной режим А")
            {
                return "1100";
            }
            if (nmp02 == "Поверочный режим В")
            {
                return "1101";
            }
            if (nmp02 == "Управление нагрузкой")
            {
                return "1102";
            }
            if (nmp02 == "Частота 1 Гц")
            {
                return "1103";
            }
            if (nmp02 == "Поверочный режим С")
            {
                return "1104";
            }
            return value02;
        }
        /// <summary>
        /// Turns a typeTelemetry 1 mode label into the value string for 96.04.02. The codes run
        /// 1600–1609 and then 1680–1685, matching the 0–9 and 128–133 cases in resultReadTelemetry.
        /// Unmatched text returns an empty string, and SaveTelemetryMode_Executed does not check
        /// for that.
        /// </summary>
        private string valueParameter02X(string nmp02)
        {
            string value02 = string.Empty;
            if (nmp02 == "Прямое управление")
            {
                return "1600";
            }
            if (nmp02 == "Частота кварцевого генератора")
            {
                return "1601";
            }
            if (nmp02 == "Активное потребление")
            {
                return "1602";
            }
            if (nmp02 == "Активная генерация")
            {
                return "1603";
            }
            if (nmp02 == "Активная всего")
            {
                return "1604";
            }
            if (nmp02 == "Реактивная потребление")
            {
                return "1605";
            }
            if (nmp02 == "Реактивная генерация")
            {
                return "1606";
            }
            if (nmp02 == "Реактивная всего")
            {
                return "1607";
            }
            if (nmp02 == "Частота основного кварца")
            {
                return "1608";
            }
            if (nmp02 == "Управление через ИИК=68(или через ИИК=70)")
            {
                return "1609";
            }
            // The "(Повер. режим)" spellings map to the same values as the "(Пов. режим)" ones
            // further down. For example, both "Активное потребление" variants give "1680".
            if (nmp02 == "Активное потребление(Повер. режим)")
            {
                return "1680";
            }
            if (nmp02 == "Активная генерация(Повер. режим)")
            {
                return "1681";
            }
            if (nmp02 == "Активная всего(Повер. режим)")
            {
                return "1682";
            }
            if (nmp02 == "Реактивная потребление(Повер. режим)")
            {
                return "1683";
            }
            // This label maps to 1684, the same value as "Реактивная генерация(Пов. режим)" below.
            if (nmp02 == "Реактивная экспорт(Повер. режим)")
            {
                return "1684";
            }
            if (nmp02 == "Реактивная всего(Повер. режим)")
            {
                return "1685";
            }
            if (nmp02 == "Активное потребление(Пов. режим)")
            {
                return "1680";
            }
            if (nmp02 == "Активная генерация(Пов. режим)")
            {
                return "1681";
            }
            if (nmp02 == "Активная всего(Пов. режим)")
            {
                return "1682";
            }
            if (nmp02 == "Реактивная потребление(Пов. режим)")
            {
                return "1683";
            }
            if (nmp02 == "Реактивная генерация(Пов. режим)")
            {
                return "1684";
            }
            if (nmp02 == "Реактивная всего(Пов. режим)")
            {
                return "1685";
            }
            return value02;
        }
        /// <summary>
        /// Turns an output label into the value string for 96.04.03. The valid labels depend on the
        /// mode value from valueParameter02. For example, value02 "1102" with "Выключено" gives
        /// "1101".
        /// </summary>
        private string valueParameter03(string nmp03, string value02)
        {
            string value03 = string.Empty;
            // The check is on BasicClass.TypeCounter, a different setting from typeTelemetry. When
            // it is not 0, this always returns empty and the typeTelemetry 0 writes are refused.
            if (BasicClass.TypeCounter == 0)
            {
                // These are the value strings of the three modes whose output combo holds A/R ± in
                // cmbeModeTelemetry_SelectionChanged.
                if (value02 == "1100" || value02 == "1101" || value02 == "1104")
                {

                    if (nmp03 == "A +")
                    {
                        return "1100";
                    }
                    if (nmp03 == "R +")
                    {
                        return "1101";
                    }
                    if (nmp03 == "A -")
                    {
                        return "1102";
                    }
                    if (nmp03 == "R -")
                    {
                        return "1103";
                    }
                }
                if (value02 == "1102")
                {

                    if (nmp03 == "Включено")
                    {
                        return "1100";
                    }
                    if (nmp03 == "Выключено")
                    {
                        return "1101";
                    }
                }
                // For the 1 Гц mode the output is fixed. Any nmp03, including the "0" item, gives
                // "1100".
                if (value02 == "1103")
                {

                    return "1100";

                }
            }
            return value03;

        }

        /// <summary>
        /// Refills the output combo with the labels valueParameter03 accepts for the chosen mode
        /// and preselects the first one, so a save can follow without a second choice. With
        /// typeTelemetry 1 the output combo is left untouched.
        /// </summary>
        private void cmbeModeTelemetry_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (BasicClass.typeTelemetry == 0)
            {
                var selected = ((ComboBox)sender).SelectedItem.ToString();
                if (selected == "Основной режим А" || selected == "Поверочный режим В" || selected == "Поверочный режим С")
                {
                    cmbeModeOutput.Items.Clear();
                    cmbeModeOutput.Items.Add("A +");
                    cmbeModeOutput.Items.Add("R +");
                    cmbeModeOutput.Items.Add("A -");
                    cmbeModeOutput.Items.Add("R -");
                    cmbeModeOutput.Text = "A +";
                }
                else
                {
                    if (selected == "Управление нагрузкой")
                    {
                        cmbeModeOutput.Items.Clear();
                        cmbeModeOutput.Items.Add("Включено");
                        cmbeModeOutput.Items.Add("Выключено");
                        cmbeModeOutput.Text = "Включено";
                    }
                    else
                    {
                        // This mode offers a single "0" item, which valueParameter03 ignores and
                        // replaces with "1100".
                        if (selected == "Частота 1 Гц")
                        {
                            cmbeModeOutput.Items.Clear();
                            cmbeModeOutput.Items.Add("0");
                            cmbeModeOutput.Text = "0";
                        }
                    }

                }
            }
        }


        /// <summary>
        /// Reads mode and output synchronously for an automatic report and returns it as a
        /// ForFinalReport. A null decoder or any SystemException during decoding makes it return
        /// null. It does not check executionThread, and token is not consulted here.
        /// </summary>
        public static ForFinalReport TelemetryMode_ClickAutomatic(ArgumentListProfil argument, ManualSelectedReport tq, CancellationToken token)
        {
            argument.metodClearListBox();
            ClassTasks cp = new ClassTasks(
                argument.socket,
                argument.serialPort,
                argument.metodAddItemListBox,
                argument.clientAdress,
                argument.serverAdress,
                argument.metodAddAllItemListBox,
                argument.numberOfAttempts,
                argument.nextReading
                );



            List<string> lstComndTelemetry_Str = ClassDataString.modeTelemetry();
            List<resultRead> lstResult = new List<resultRead>();
            List<stCommand> listOfCommand = new List<stCommand>();


            foreach (string stringCmd in lstComndTelemetry_Str)
            {

                stCommand cmd = stCommand.createStCommand(stringCmd, 1);

                listOfCommand.Add(cmd);
            }




            int numberMeasurements = listOfCommand.Count;


            // executeFlowCmmand blocks the calling thread until every command is answered.
            List<AnswerResult> lstResult_temp = cp.executeFlowCmmand(lstComndTelemetry_Str);


            try
            {
                fabricaDecoderClass slave = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox);
                int initializationDictionaryDataType = 0;
                AbstraсtDecoderClass abst = new decoderClassid1(argument.metodAddItemListBox);
                abst.createAllDictionary();


                // codPred works as in the interactive read: the 96.04.02 answer must come before
                // 96.04.03 in the answer list.
                int codPred = 0;
                foreach (AnswerResult answer in lstResult_temp)
                {


                    resultRead res1 = new resultRead();
                    res1.dateParameters = DateTime.Now.ToString();
                    string[] objCmdNmbs = answer.WtriteCommand.describCommand.Split(',');
                    if (objCmdNmbs.Length >= 3)
                    {
                        int class_id = Convert.ToInt32(objCmdNmbs[0]);
                        AbstraсtDecoderClass slave1 = slave.createSpecificCDecoder(initializationDictionaryDataType, class_id);
                        slave1.createAllDictionary();
                        res1.nameParameter = slave1.metodNameParametersToMetod(answer.WtriteCommand.describCommand, 1);
                        res1.descriptionParameter = answer.WtriteCommand.describCommand;

                        dgDecoderMetod decoderMetod = null;

                        decoderMetod = slave1.MetodDecoder(answer.WtriteCommand.describCommand, 1);
                        if (decoderMetod == null)
                        {
                            // A missing decoder aborts the whole report with null, and rows
                            // already decoded are dropped.
                            return null;
                        }
                        string obisCode_Val = decoderMetod(BasicClass.massivByteToString(answer.ReadAnswer));

                        if (obisCode_Val.Length >= 4)
                        {
                            int answer_CodPred = (int)BasicClass.HexToInt(obisCode_Val.Substring(2, 2));
                            if (res1.descriptionParameter == "01,00.00.96.04.02.255,02")
                            {
                                codPred = answer_CodPred;

                                res1.valueParameter = decoderMetod(BasicClass.massivByteToString(answer.ReadAnswer));
                                res1.valueParameter = resultReadTelemetry(res1.descriptionParameter, obisCode_Val, answer_CodPred);
                            }
                            if (res1.descriptionParameter == "01,00.00.96.04.03.255,02")
                            {
                                res1.valueParameter = decoderMetod(BasicClass.massivByteToString(answer.ReadAnswer));
                                res1.valueParameter = resultReadTelemetry(res1.descriptionParameter, obisCode_Val, codPred);

                            }
                            lstResult.Add(res1);



                        }


                    }
                }
            }
            catch (SystemException er)
            {
                // Errors go to the list box only when that callback is set. The current method
                // name is added to the text.
                if (argument.metodAddItemListBox != null)
                {
                    argument.metodAddItemListBox("код ошибки " + er.Message + er.Source + er.StackTrace.ToString() + System.Reflection.MethodBase.GetCurrentMethod().Name);
                }

                return null;
            }


            // An empty file name is passed to the report builder, which writes into
            // ReportParametersUC.puthDirectory.
            string nameFile = string.Empty;

            // The resultRead rows are converted to the array form that
            // Grid_To_FileSelReportAutomatic takes along with tq.
            var lstRes = MeasurementUC.ConvertListToArray(lstResult);
            DataTable dtTarif = ReportParametersUC.Grid_To_FileSelReportAutomatic(tq, lstRes, nameFile, ReportParametersUC.puthDirectory);

            ForFinalReport fn = ForFinalReport.CreateForFinalReport(tq, dtTarif, string.Empty);

            // Progress is reset only on this success path, after the report table has been built.
            argument.metosCircularProgressBar(0, 1);

            return fn;


        }
        /// <summary>
        /// A second or later click of a multi-click (ClickCount 2 or more) is marked handled in the
        /// tunnelling phase, so controls inside the panel do not act on it.
        /// </summary>
        private void WrapPanel_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2)
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// The same double-click suppression applies to the save button, so a double click sends
        /// only one write.
        /// </summary>
        private void BtnSaveSelectedParameters_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2)
            {
                e.Handled = true;
            }
        }


        /// <summary>
        /// Always executable. Concurrency is refused inside ReadTelemetryMode_Executed through
        /// executionThread.
        /// </summary>
        private void ReadTelemetryMode_CanExecuted(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        /// <summary>
        /// Command version of the read. It restores the association first if a callback is given,
        /// and it does not disable a button. Results are decoded exactly as in
        /// btnReadModeTelemetry_Click.
        /// </summary>
        private void ReadTelemetryMode_Executed(object sender, ExecutedRoutedEventArgs e)
        {


            if (BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }
            argument.metodClearListBox();
            gcDateTime.ItemsSource = null;

            // When SetReconAssociated is null, the read proceeds on the current association
            // without any check.
            if (argument.SetReconAssociated != null)
            {
                Cursor = System.Windows.Input.Cursors.Wait;
                Task<int> taskCreateConnect = new Task<int>(() => { return argument.SetReconAssociated(); });
                taskCreateConnect.Start();
                // Reading Result blocks the UI thread until the association attempt finishes. The
                // wait cursor is shown meanwhile, and any nonzero result stops the read.
                if (taskCreateConnect.Result != 0)
                {
                    Cursor = System.Windows.Input.Cursors.Arrow;
                    MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                    return;
                }

                Cursor = System.Windows.Input.Cursors.Arrow;
            }

            var cp = new ClassTasks(
                argument.socket,
                argument.serialPort,
                argument.metodAddItemListBox,
                argument.clientAdress,
                argument.serverAdress,
                argument.metodAddAllItemListBox,
                argument.numberOfAttempts,
                argument.nextReading
                );


            
            List<string> listCommand = ClassDataString.modeTelemetry();
            List<stCommand> listOfCommand = new List<stCommand>();
            foreach (string Cmd in listCommand)
            {

                stCommand cmd = stCommand.createStCommand(Cmd, 1);

                listOfCommand.Add(cmd);
            }

            int maximum = listOfCommand.Count;
            if (maximum == 0 || maximum == 1)
            {
                maximum = 2;
            }
            cp.maxRecord = maximum;
            cp.CircularProgress = argument.metosCircularProgressBar;
            // The raw command strings are sent, and the stCommand list only sizes the progress
            // maximum.
            var awaiter = cp.executeFlowCmmandAsync(listCommand).GetAwaiter();

            awaiter.OnCompleted(() =>
            {
                try
                {

                    List<resultRead> res = new List<resultRead>();
                    List<AnswerResult> lstResult = awaiter.GetResult();

                    fabricaDecoderClass slave = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox);
                    int initializationDictionaryDataType = 0;
                    AbstraсtDecoderClass abst = new decoderClassid1(argument.metodAddItemListBox);
                    abst.createAllDictionary();

                    int codPred = 0;
                    foreach (AnswerResult answer in lstResult)
                    {

                        resultRead res1 = new resultRead();
                        res1.dateParameters = DateTime.Now.ToString();
                        string[] objCmdNmbs = answer.WtriteCommand.describCommand.Split(',');
                        if (objCmdNmbs.Length >= 3)
                        {
                            int class_id = Convert.ToInt32(objCmdNmbs[0]);
                            AbstraсtDecoderClass slave1 = slave.createSpecificCDecoder(initializationDictionaryDataType, class_id);
                            slave1.createAllDictionary();
                            res1.nameParameter = slave1.metodNameParametersToMetod(answer.WtriteCommand.describCommand, 1);
                            res1.descriptionParameter = answer.WtriteCommand.describCommand;
                            dgDecoderMetod decoderMetod = null;

                            decoderMetod = slave1.MetodDecoder(answer.WtriteCommand.describCommand, 1);
                            if (decoderMetod == null)
                            {
                                MessageBox.Show("decoderMetod=null для " + answer.WtriteCommand.describCommand);
                                return;
                            }
                            // The hex string of the answer is computed once here, but the lines
                            // below build it again before decoding.
                            string obisCodeValue = BasicClass.massivByteToString(answer.ReadAnswer);
                            string obisCode_Val = decoderMetod(obisCodeValue);

                            if (obisCode_Val.Length >= 4)
                            {
                                int codPred_answer = (int)BasicClass.HexToInt(obisCode_Val.Substring(2, 2));
                                if (res1.descriptionParameter == "01,00.00.96.04.02.255,02")
                                {
                                    codPred = codPred_answer;

                                    res1.valueParameter = decoderMetod(BasicClass.massivByteToString(answer.ReadAnswer));
                                    res1.valueParameter = resultReadTelemetry(res1.descriptionParameter, obisCode_Val, codPred_answer);
                                }
                                if (res1.descriptionParameter == "01,00.00.96.04.03.255,02")
                                {
                                    string answerHex = BasicClass.massivByteToString(answer.ReadAnswer);

                                    res1.valueParameter = decoderMetod(answerHex);
                                    res1.valueParameter = resultReadTelemetry(res1.descriptionParameter, obisCode_Val, codPred);

                                }
                                res.Add(res1);
                            }


                        }
                    }

                    // Unlike the click handler, no button is re-enabled here, because the command
                    // path never disabled one.
                    gcDateTime.ItemsSource = res;
                    if (argument.metodScrolViewerMangment != null)
                    {
                        argument.metodScrolViewerMangment();
                    }
                }
                catch (SystemException er)
                {
                    MessageBox.Show("Неправильный формат ответа " + er.Message + er.Source + er.StackTrace.ToString());


                }
            });

        }
        private void SaveTelemetryMode_CanExecuted(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        /// <summary>
        /// Command version of the write. It handles both telemetry types: typeTelemetry 0 needs
        /// mode and output, while typeTelemetry 1 needs only the mode. Any other type sends an
        /// empty command list.
        /// </summary>
        private void SaveTelemetryMode_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }
            string valueParametr02 = string.Empty;
            string valueParametr03 = string.Empty;
            // This uses the same validation and mappings as btnSaveSelectedParameters_Click,
            // without the button handling.
            if (BasicClass.typeTelemetry == 0)
            {
                if (string.IsNullOrEmpty(cmbeModeTelemetry.Text) || string.IsNullOrEmpty(cmbeModeOutput.Text))
                {
                    MessageBox.Show("Одно из значений параметров телеметрии не выбрано", "ВНИМАНИЕ!!!");
                    return;
                }
                valueParametr02 = valueParameter02(cmbeModeTelemetry.Text);
                valueParametr03 = valueParameter03(cmbeModeOutput.Text, valueParametr02);

                if (string.IsNullOrEmpty(valueParametr02) || string.IsNullOrEmpty(valueParametr03))
                {
                    MessageBox.Show("Неправильно выбраны параметры телеметрии", "Внимание запись невозможна!!!");
                    return;
                }
            }
            // Only the mode is mapped, and valueParametr03 stays empty. An unmatched text leaves
            // valueParametr02 empty without a message.
            if (BasicClass.typeTelemetry == 1)
            {
                if (string.IsNullOrEmpty(cmbeModeTelemetry.Text))
                {
                    MessageBox.Show("Значение параметра телеметрии не выбрано", "ВНИМАНИЕ!!!");
                    return;
                }
                valueParametr02 = valueParameter02X(cmbeModeTelemetry.Text);
         }

            List<string> listCommand = new List<string>();
            List<stCommand> listCmds = new List<stCommand>();
            listCommand = ClassDataString.modeTelemetry();
            // The 02 entry gets the mode value and the 03 entry gets the output value. Every
            // command is flagged as a set.
            if (BasicClass.typeTelemetry == 0)
            {
                
                argument.metosCircularProgressBar(0, 1);
                foreach (string line1 in listCommand)
                {

                    stCommand cmd = stCommand.createStCommand(line1, 1);
                    cmd.signSetParameters = 1;
                    string[] nameParametr = line1.Split(',');

                    if (nameParametr[1] == "00.00.96.04.02.255")
                    {
                        cmd.valueUanParameters = valueParametr02;
                    }

                    if (nameParametr[1] == "00.00.96.04.03.255")
                    {
                        cmd.valueUanParameters = valueParametr03;
                    }
                    listCmds.Add(cmd);
                }
            }


            // For typeTelemetry 1, modeTelemetry gives only the 96.04.02 entry, which gets the
            // chosen value.
            if (BasicClass.typeTelemetry == 1)
            {

                
                // Progress is reset here as in the typeTelemetry 0 branch. The continuation below
                // resets it to (0,1) again.
                argument.metosCircularProgressBar(0, 1);
                foreach (string line1 in listCommand)
                {

                    stCommand cmd = stCommand.createStCommand(line1, 1);
                    cmd.signSetParameters = 1;
                    if (line1.Split(',')[1] == "00.00.96.04.02.255")
                    {
                        cmd.valueUanParameters = valueParametr02;
                    }
                    listCmds.Add(cmd);
                }
            }

            // The association is restored after the commands are built and before framing. A
            // failure returns with nothing sent.
            if (argument.SetReconAssociated != null)
            {
                Task<int> taskCreateConnect = new Task<int>(() => { return argument.SetReconAssociated(); });
                taskCreateConnect.Start();
                if (taskCreateConnect.Result != 0)
                {
                    MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                    return;
                }

            }

            // The framing uses the current BasicClass.lastByteTypeFrame at the moment of the
            // write.
            List<Command> listOfCommand = CreateCommnadHDLC.createCommandForConnection(listCmds,
                BasicClass.lastByteTypeFrame, argument.clientAdress, argument.serverAdress);
            var cp = new ClassTasks(
                            argument.socket,
                            argument.serialPort,
                            argument.metodAddItemListBox,
                            argument.clientAdress,
                            argument.serverAdress,
                            argument.metodAddAllItemListBox,
                            argument.numberOfAttempts,
                            argument.nextReading
                            );
            cp.CircularProgress = argument.metosCircularProgressBar;
            // The progress maximum is fixed at 2 whatever the number of commands.
            cp.maxRecord = 2;
            var awaiter = cp.executeFlowCmmandAsync(listOfCommand).GetAwaiter();

            awaiter.OnCompleted(() =>
            {

                
                // Completion only resets progress to (0,1). The answers to the write are not
                // inspected.
                argument.metosCircularProgressBar(0, 1);
                return;

            });
        }
 
    /// <summary>
    /// Exports the grid as text. CopyToDataTableAllRecord returns null when the grid has no source,
    /// and that null is passed on.
    /// </summary>
    private void TXTFile_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        DateTimeManagmentPage.CopyDataTableToTxtFile(CopyToDataTableAllRecord(gcDateTime));
    }
    /// <summary>
    /// Builds the PDF arguments from the grid with the title "Telemetry" and hands them to the
    /// shared PDF writer on DateTimeManagmentPage.
    /// </summary>
    private void PDFFile_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        ArgumentPDF argPDF = ArgumentPDF.createArgumentPDF("Telemetry", gcDateTime, null, null);
        DateTimeManagmentPage.CreatePdfFile(argPDF);


    }  
        /// <summary>
        /// Copies the grid rows into a DataTable whose columns come from
        /// DateTimeManagmentPage.CreateDataTable. It writes name, value and description into
        /// columns 0, 1 and 2 in that order.
        /// </summary>
        public DataTable CopyToDataTableAllRecord(System.Windows.Controls.DataGrid x)
        {
            DataTable dt = DateTimeManagmentPage.CreateDataTable(x);
            // The table is created before this check, but only a populated grid returns it.
            if (x.ItemsSource == null)
            {
                return null;
            }

            // The cast assumes ItemsSource is the List<resultRead> set by the read handlers. Any
            // other source type would throw InvalidCastException.
            List<resultRead> res = (List<resultRead>)x.ItemsSource;

            for (int i = 0; i < res.Count; i++)
            {
                DataRow dr = dt.NewRow();
                // Column order follows CreateDataTable. An empty result list gives a table with
                // columns and no rows.
                dr[0] = res[i].nameParameter;
                dr[1] = res[i].valueParameter;
                dr[2] = res[i].descriptionParameter;
                dt.Rows.Add(dr);
            }
            return dt;
        }

        private void gcDateTime_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }
    }
}
