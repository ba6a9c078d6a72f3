/*
 * Reads and writes a device's transparent-mode settings: a port, a second port (S), an inactivity
 * timeout and a duration. Both buttons share the same guards and then hand the work to ClassTasks.
 * ClassTasks uses the connection, addresses and callbacks held in the ArgumentListProfil given to
 * the constructor, and each button continues through the task awaiter when the work finishes. The
 * read path decodes each answer into a string of hex digits, which ExtractParameters cuts into
 * tagged fields and copies into the controls; the write path builds the same layout from the
 * controls. The LastWrite fields carry written port values over to later reads, and the selection
 * handlers keep the two port boxes from holding the same port.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;

using DefinitionLibrary;
using DecoderLibrary;
using TPLLibrary;

namespace alsaVia
{
    /// <summary>
    /// Логика взаимодействия для TransparentSetupPage.xaml
    /// </summary>
    public partial class TransparentSetupPage : Page
    {
        /// <summary>
        /// Supplies the socket, serial port, addresses, retry settings and the list-box and
        /// progress callbacks that every button handler uses; it is set once in the constructor.
        /// </summary>
        ArgumentListProfil argument = null;
        /// <summary>
        /// Port S value from the last write of the type whose value starts with 0203 (labelled
        /// Old); "0" means none is remembered. A write of the other type resets it to "0", and a
        /// 0203 read with a nonzero port S updates it.
        /// </summary>
        string LastWrite00IndexPortS = "0";
        /// <summary>
        /// Port S value from the last write of the 0204 type (labelled New); a read that reports
        /// port S as 0 shows it instead. A 0203 write resets it to "0".
        /// </summary>
        string LastWrite01IndexPortS = "0";
        /// <summary>
        /// Port value of cmbeNumberPort from the last 0204 write, also refreshed by a 0204 read
        /// that reports a nonzero port; a 0203 write resets it to "0".
        /// </summary>
        string LastWrite01IndexPortE = "0";
        /// <summary>
        /// InitializeComponent must run before the handlers touch named controls; the argument is
        /// stored without a null check, so every handler relies on it being set.
        /// </summary>
        public TransparentSetupPage(ArgumentListProfil argument)
        {
            InitializeComponent();
            this.argument = argument;
           
        }
        /// <summary>
        /// Чтение параметров
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReadParameterd_Click(object sender, RoutedEventArgs e)
        {
            // An executionThread value of 1 marks a measurement run in progress, and the read is
            // refused then; it is also refused when no type is chosen, because the type text is
            // the command that gets sent.
            if (BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }
            if (String.IsNullOrEmpty(cmbeTypeTransparent.Text))
            {
                MessageBox.Show("Не выбран тип прозрачного режима", "ВНИМАНИЕ!!!");
                return;
            }
            // Clearing the list box first leaves only this read's messages in it.
            argument.metodClearListBox();
            // When a reassociation callback is set, it runs on a task and reading Result waits for
            // it to return; any nonzero value stops the read before a command is sent.
            if (argument.SetReconAssociated != null)
            {
                Task<int> reconTask = new Task<int>(() => { return argument.SetReconAssociated(); });
                reconTask.Start();
                if (reconTask.Result != 0)
                {
                    MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                    return;
                }
            }

            ClassTasks classTasks = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox, argument.clientAdress,
                                                       argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);
            List<string> stLst = new List<string>();
            stLst.Add(cmbeTypeTransparent.Text);
            List<stCommand> SelectedstCommandList = new List<stCommand>();
            foreach (string st in stLst)
            {
                stCommand item = stCommand.createStCommand(st, 1);
                SelectedstCommandList.Add(item);
            }
            // stLst always holds exactly one entry here, so the condition holds and maxRecord
            // becomes 0 + 2 = 2; the progress bar is reset to 0 of 1 before the command starts.
            classTasks.maxRecord = ((stLst.Count == 0) || (stLst.Count == 1)) ? 0 + 2 : stLst.Count;
            classTasks.CircularProgress = argument.metosCircularProgressBar;
            argument.metosCircularProgressBar(0, 1);
            var task = classTasks.executeFlowCmmandAsync(stLst);

            var awaiter = task.GetAwaiter();
            // TaskAwaiter.OnCompleted resumes on the captured synchronization context, so when the
            // click runs on the UI thread the continuation may update controls through
            // ExtractParameters.
            awaiter.OnCompleted(() =>
            {
                argument.metosCircularProgressBar(0, 1);
                List<AnswerResult> result;
                // GetResult returns the list of answers or rethrows the exception the task ended
                // with.
                result = awaiter.GetResult();
                try
                {
                    if (result.Count > 0)
                    {
                        // The decoder factory reports through the same list-box callback as the
                        // rest of the page.
                        fabricaDecoderClass fabricaDecoderClass = global::DecoderLibrary.fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox);
                        int idx = 0;
                        foreach (AnswerResult answ in result)
                        {
                            // describCommand is split on commas and needs at least three parts.
                            // For "01,00.00.129.02.01.255,02" the parts are "01",
                            // "00.00.129.02.01.255" and "02", and the first part, 1, selects the
                            // decoder version. A non-numeric first part makes Convert.ToInt32
                            // throw FormatException, which the catch below logs.
                            string[] vesion = answ.WtriteCommand.describCommand.Split(',');
                            if (vesion.Length >= 3)
                            {
                                int vesion1 = Convert.ToInt32(vesion[0]);
                                AbstraсtDecoderClass decoderClassid;
                                // The factory builds a decoder for this index and version and
                                // fills its dictionaries; MetodDecoder then looks up a delegate by
                                // the same command text, and a null delegate skips the answer.
                                decoderClassid = fabricaDecoderClass.createSpecificCDecoder(idx, vesion1);
                                decoderClassid.createAllDictionary();
                                if (decoderClassid != null)
                                {
                                    string value;
                                    decoderClassid.metodNameParametersToMetod(answ.WtriteCommand.describCommand, 1);
                                    dgDecoderMetod dgDecoderMetod = decoderClassid.MetodDecoder(answ.WtriteCommand.describCommand, 1);
                                    if (dgDecoderMetod != null)
                                    {
                                        // The raw answer bytes become a string before decoding,
                                        // and the decoded value is parsed into the controls.
                                        string ReadAnswer = BasicClass.massivByteToString(answ.ReadAnswer);
                                        value = dgDecoderMetod(ReadAnswer);
                                        ExtractParameters(value);
                                    }
                                }
                            }
                        }
                    }

                }
                catch (SystemException error)
                {
                    // Message, source, stack trace, class name and method name are joined without
                    // separators into one list-box line.
                    argument.metodAddItemListBox($"{error.Message}{error.Source}{error.StackTrace.ToString()}{this.GetType().ToString()}{MethodBase.GetCurrentMethod().Name}");
                }

            });
        }
        /// <summary>
        /// Parses the decoded value as hex digits: a four-character prefix, then fields made of a
        /// two-character tag and a value. Tag 11 takes two digits and tag 12 takes all remaining
        /// digits. Prefix 0204 is read as port, port S, timeout and duration; prefix 0203 as port
        /// S, timeout and duration. A string too short for a Substring call throws
        /// ArgumentOutOfRangeException, a SystemException, which is logged and leaves the controls
        /// partly updated.
        /// </summary>
        private void ExtractParameters(string valueP)
        {

            List<string> stLst = new List<string>();
            stLst.Add(valueP);
            try
            {
                // Prefix 0204 selects item 1 of the type box. After each field the first four
                // characters are cut off, so the next tag always sits at position 0.
                if (valueP.Substring(0, 4) == "0204") // new
                {
                    cmbeTypeTransparent.SelectedIndex = 1;
                    valueP = valueP.Substring(4, valueP.Length - 4);
                    if (valueP.Substring(0, 2) == "11")
                    {
                        string portE = valueP.Substring(2, 2);
                        stLst.Add(portE);
                        // Ports 1 to 4 select the item with the same index. Port 0 shows the value
                        // from the last write if one is remembered, otherwise item 0 with an empty
                        // name.
                        int port = (int)BasicClass.HexToInt(portE);
                        if (port == 1) { cmbeNumberPort.SelectedIndex = 1; }
                        if (port == 2) { cmbeNumberPort.SelectedIndex = 2; }
                        if (port == 3) { cmbeNumberPort.SelectedIndex = 3; }
                        if (port == 4) { cmbeNumberPort.SelectedIndex = 4; }
                        if (port == 0)
                        {
                            if (LastWrite01IndexPortE != "0")
                            {
                                cmbeNumberPort.Text = this.LastWrite01IndexPortE;
                            }
                            else
                            {
                                cmbeNumberPort.SelectedIndex = 0;
                                tbxPort.Text = "";
                            }
                        }
                        // A nonzero port read back becomes the remembered value, so a later read
                        // that returns 0 still shows it.
                        if (port != 0)
                        {
                            LastWrite01IndexPortE = cmbeNumberPort.Text;
                           
                        }
                        // The port field is four characters, "11" plus two digits, so cutting four
                        // leaves the port S field in front.
                        valueP = valueP.Substring(4, valueP.Length - 4);
                       
                        if (valueP.Substring(0, 2) == "11")
                        {
                            int port_S = (int)BasicClass.HexToInt(valueP.Substring(2, 2));
                            // Each port S from 1 to 4 also fills tbxPort_S with the name
                            // NamePortSTransparent returns for BasicClass.vesionMetrPO and that
                            // port number.
                            if (port_S == 1) { cmbNumbPort_S.SelectedIndex = 1; tbxPort_S.Text = BasicClass.NamePortSTransparent(BasicClass.vesionMetrPO, port_S); }
                            if (port_S == 2) { cmbNumbPort_S.SelectedIndex = 2; tbxPort_S.Text = BasicClass.NamePortSTransparent(BasicClass.vesionMetrPO, port_S); }
                            if (port_S == 3) { cmbNumbPort_S.SelectedIndex = 3; tbxPort_S.Text = BasicClass.NamePortSTransparent(BasicClass.vesionMetrPO, port_S); }
                            if (port_S == 4) { cmbNumbPort_S.SelectedIndex = 4; tbxPort_S.Text = BasicClass.NamePortSTransparent(BasicClass.vesionMetrPO, port_S); }

                            if (port_S == 0)
                            {
                                if (LastWrite01IndexPortS != "0")
                                {
                                    cmbNumbPort_S.Text = this.LastWrite01IndexPortS;
                                }
                                else
                                {
                                   
                                    cmbNumbPort_S.SelectedIndex = 0;
                                    tbxPort_S.Text = "";
                                   
                                }
                            }
                        }
                        else
                        {
                            // A missing tag ends parsing and leaves the later controls as they
                            // were.
                            return;
                        }

                        valueP = valueP.Substring(4, valueP.Length - 4);
                        stLst.Add(valueP);
                        if (valueP.Substring(0, 2) == "11")
                        {
                            string inactiveT = valueP.Substring(2, 2);
                            stLst.Add(inactiveT);
                            int i = (int)BasicClass.HexToInt(inactiveT);
                            // The timeout is shown in decimal; the duration after tag 12 takes
                            // every remaining digit rather than a fixed width.
                            mteInactivityTime.Text = i.ToString();
                            valueP = valueP.Substring(4, valueP.Length - 4);
                            stLst.Add(valueP);
                            if (valueP.Substring(0, 2) == "12")
                            {
                                string inactiveD = valueP.Substring(2, valueP.Length - 2);
                                stLst.Add(inactiveD);
                                int D = (int)BasicClass.HexToInt(inactiveD);
                                mteDurationTime.Text = D.ToString();
                            }
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        return;
                    }
                }
                // Prefix 0203 selects item 0 and fixes the port text at "3", because this layout
                // has no port field. Trace with "020311001100120000" from the test button: after
                // the prefix, "1100" is port S; cutting four leaves "1100120000", whose "1100" is
                // the timeout; cutting four again leaves "120000", and the duration is read from
                // "0000".
                if (valueP.Substring(0, 4) == "0203") // old
                {
                    cmbeTypeTransparent.SelectedIndex = 0;
                    valueP = valueP.Substring(4, valueP.Length - 4);
                    cmbeNumberPort.Text = "3";
                    if (valueP.Substring(0, 2) == "11")
                    {
                        int port_S = (int)BasicClass.HexToInt(valueP.Substring(2, 2));
                        if (port_S == 1) { cmbNumbPort_S.SelectedIndex = 1; tbxPort_S.Text = BasicClass.NamePortSTransparent(BasicClass.vesionMetrPO, port_S); }
                        if (port_S == 2) { cmbNumbPort_S.SelectedIndex = 2; tbxPort_S.Text = BasicClass.NamePortSTransparent(BasicClass.vesionMetrPO, port_S); }
                        if (port_S == 3) { cmbNumbPort_S.SelectedIndex = 3; tbxPort_S.Text = BasicClass.NamePortSTransparent(BasicClass.vesionMetrPO, port_S);}
                        if (port_S == 4) { cmbNumbPort_S.SelectedIndex = 4; tbxPort_S.Text = BasicClass.NamePortSTransparent(BasicClass.vesionMetrPO, port_S); }
                        if (port_S == 0)
                        {
                            if (LastWrite00IndexPortS != "0")
                            {
                                cmbNumbPort_S.Text = this.LastWrite00IndexPortS;
                            }
                            else
                            {

                                cmbNumbPort_S.SelectedIndex = 0;
                                tbxPort_S.Text = "";

                            }
                        }
                        if (port_S != 0)
                        {
                            // A nonzero port S read back becomes the remembered 0203 value.
                            LastWrite00IndexPortS = cmbNumbPort_S.Text;
                           
                        }
                    }
                    else
                    {
                        // Without tag 11 here, nothing after the prefix is shown.
                        return;
                    }
                    valueP = valueP.Substring(4, valueP.Length - 4);
                    stLst.Add(valueP);
                    if (valueP.Substring(0, 2) == "11")
                    {
                        string inactiveT = valueP.Substring(2, 2);
                        stLst.Add(inactiveT);
                        int i = (int)BasicClass.HexToInt(inactiveT);
                        mteInactivityTime.Text = i.ToString();
                        valueP = valueP.Substring(4, valueP.Length - 4);
                        stLst.Add(valueP);
                        if (valueP.Substring(0, 2) == "12")
                        {
                            string inactiveD = valueP.Substring(2, valueP.Length - 2);
                            stLst.Add(inactiveD);

                            int D = (int)BasicClass.HexToInt(inactiveD);
                            mteDurationTime.Text = D.ToString();
                        }
                    }
                }




            }
            catch (SystemException error)
            {
                argument.metodAddItemListBox($"{error.Message}{error.Source}{error.StackTrace.ToString()}{this.GetType().ToString()}{MethodBase.GetCurrentMethod().Name}");
            }
        }
        /// <summary>
        /// Selects the item whose text equals value2 when value2 is not "0". The loop does not stop
        /// at a match, so with duplicate texts the last matching index wins. When value2 is "0"
        /// neither block runs and the selection is left unchanged.
        /// </summary>
        private void setupValueComboBox(ComboBox combo, string value1, string value2)
        { 
        if (value2 != "0")
            {
                int number = 0;
                foreach (object temp in combo.Items)
                {
                    if (temp.ToString() == value2)
                    {
                        combo.SelectedIndex = number;
                    }
                    number++;
                }
                return;
            }
            if (value2 != "0")
            {
                int number = 0;
                foreach (object temp in combo.Items)
                {
                    if (temp.ToString() == value1)
                    {
                        combo.SelectedIndex = number;
                    }
                    number++;
                }
                return;
            }
        }
        /// <summary>
        /// Parses a string with no prefix: a tag-11 port, a tag-11 timeout and a tag-12 duration.
        /// Only ports 1, 2 and 4 are shown; any other value, 3 included, clears the port text.
        /// Errors go to a message box rather than the list box.
        /// </summary>
        private void ExtractParametersTest(string valueP)
        {
            try
            {
                if (valueP.Substring(0, 2) == "11")
                {
                    int port = (int)BasicClass.HexToInt(valueP.Substring(2, 2));
                    if (port == 1) { cmbeNumberPort.Text = port.ToString(); }
                    if (port == 2) { cmbeNumberPort.Text = port.ToString(); }
                    if (port == 4) { cmbeNumberPort.Text = port.ToString(); }
                    
                    if ((port != 1) && (port != 2) && (port != 4))
                    {
                        cmbeNumberPort.Text = "";
                    }
                    valueP = valueP.Substring(4, valueP.Length - 4);
                    if (valueP.Substring(0, 2) == "11")
                    {
                        int inactiveT = (int)BasicClass.HexToInt(valueP.Substring(2, 2));
                        mteInactivityTime.Text = inactiveT.ToString();
                        valueP = valueP.Substring(4, valueP.Length - 4);
                        if (valueP.Substring(0, 2) == "12")
                        {
                            int inactiveD = (int)BasicClass.HexToInt(valueP.Substring(2, valueP.Length - 2));
                            mteDurationTime.Text = inactiveD.ToString();
                        }
                    }
                }
            }
            catch (SystemException error)
            {
                MessageBox.Show($"{error.Message}{error.Source}{error.StackTrace.ToString()}", "Внимание!!!");
            }
        }
        /// <summary>
        /// Запись парамнтров
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnWritteParameters_Click(object sender, RoutedEventArgs e)
        {
            // The same guards as the read button apply: no run in progress, a type chosen, and a
            // successful reassociation when that callback is set.
            if (BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }
            if (String.IsNullOrEmpty(cmbeTypeTransparent.Text))
            {
                MessageBox.Show("Не выбран тип прозрачного режима", "ВНИМАНИЕ!!!");
                return;
            }
            if (argument.SetReconAssociated != null)
            {
                Task<int> reconTask = new Task<int>(() => { return argument.SetReconAssociated(); });
                reconTask.Start();
                if (reconTask.Result != 0)
                {
                    MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                    return;
                }
            }
            List<String> commandList = new List<String>();
            argument.metodClearListBox();
            // The type text goes into the command list and also decides the layout of the value
            // string metodWrite; for any other text, metodWrite stays empty.
            string transp = cmbeTypeTransparent.Text;
            commandList.Add(transp);
            string metodWrite = string.Empty;
            if (transp == "01,00.00.129.02.01.255,02")
            {
                // For the type labelled New the value is "0204", then port, port S and timeout,
                // each as "11" plus intToHex1byte, and the duration as "12" plus intToHex2byte.
                // This is the order ExtractParameters reads back.
                metodWrite = "0204";
                // An empty or non-numeric port text fails TryParse and stops the write with a
                // message; the clash handlers rely on this when they clear a port.
                if (Int32.TryParse(cmbeNumberPort.Text, out int indexPortE))
                {
                    string value = BasicClass.intToHex1byte(indexPortE);
                    // The written ports for this type are remembered, so a later read that reports
                    // 0 can still show them.
                    this.LastWrite01IndexPortE = indexPortE.ToString();
                    metodWrite = metodWrite + "11" + value;
                }
                else
                {
                    MessageBox.Show("Не выбран номер порта", "Внимание!!!");
                    return;
                }
                if (Int32.TryParse(cmbNumbPort_S.Text, out int indexPortS))
                {
                    string value = BasicClass.intToHex1byte(indexPortS);
                    this.LastWrite01IndexPortS = indexPortS.ToString();
                    // The 0203 memory is cleared so that only the layout written last supplies
                    // remembered values.
                    this.LastWrite00IndexPortS = "0";
                    metodWrite = metodWrite + "11" + value;
                }
                else
                {
                    MessageBox.Show("Не выбран номер порта", "Внимание!!!");
                    return;
                }

                if (Int32.TryParse(mteInactivityTime.Text, out int inact))
                {
                    // The timeout must fit one byte, 0 to 255, to match the two-digit field that
                    // ExtractParameters reads back.
                    if ((inact < 0) || (inact > 255))
                    {
                        MessageBox.Show("Тайм-аут дезактивации прозрачного режима лежит вне дипазона", "Внимание!!!");
                    }
                    string value = BasicClass.intToHex1byte(inact);
                    metodWrite = metodWrite + "11" + value;
                }
                else
                {
                    MessageBox.Show("Тайм-аут дезактивации прозрачного режима не является числом", "Внимание!!!");
                    return;
                }
                if (Int32.TryParse(mteDurationTime.Text, out int duration))
                {
                    // The duration must fit two bytes, 0 to 65535, encoded by intToHex2byte after
                    // tag 12.
                    if ((duration < 0) || (duration > 65535))
                    {
                        MessageBox.Show("Продолжительность прозрачного режима лежит вне дипазона", "Внимание!!!");
                    }
                    string value = BasicClass.intToHex2byte(duration);
                    metodWrite = metodWrite + "12" + value;
                }
                else
                {
                    MessageBox.Show("Продолжительность прозрачного режима не является числом", "Внимание!!!");
                    return;
                }

            }
            if (transp == "01,00.00.129.02.00.255,02")
            {
                // The type labelled Old has no port field: "0203", then port S, timeout and
                // duration. A write of this type clears both remembered 0204 ports.
                metodWrite = "0203";
                if (Int32.TryParse(cmbNumbPort_S.Text, out int indexPortS))
                {
                    string value = BasicClass.intToHex1byte(indexPortS);

                    metodWrite = metodWrite + "11" + value;
                    this.LastWrite00IndexPortS = indexPortS.ToString();
                    this.LastWrite01IndexPortS = "0";
                    this.LastWrite01IndexPortE = "0";
                }
                else
                {
                    MessageBox.Show("Не выбран номер порта", "Внимание!!!");
                    return;
                }

                if (Int32.TryParse(mteInactivityTime.Text, out int inact))
                {
                    if ((inact < 0) || (inact > 255))
                    {
                        MessageBox.Show("Тайм-аут дезактивации прозрачно горежима лежит вне дипазона", "Внимание!!!");
                    }
                    string value = BasicClass.intToHex1byte(inact);
                    metodWrite = metodWrite + "11" + value;
                }
                else
                {
                    MessageBox.Show("Тайм-аут дезактивации прозрачного режима не является числом", "Внимание!!!");
                    return;
                }
                if (Int32.TryParse(mteDurationTime.Text, out int duration))
                {
                    if ((duration < 0) || (duration > 65535))
                    {
                        MessageBox.Show("Продолжительность прозрачного режима лежит вне дипазона", "Внимание!!!");
                    }
                    string value = BasicClass.intToHex2byte(duration);
                    metodWrite = metodWrite + "12" + value;
                }
                else
                {
                    MessageBox.Show("Продолжительность прозрачного режима не является числом", "Внимание!!!");
                    return;
                }

            }
            List<stCommand> testCommandList = new List<stCommand>();

            foreach (var item in commandList)
            {
                stCommand command = stCommand.createStCommand(item, 1);
                // Each command carries signSetParameters set to 1 and the encoded value in
                // valueUanParameters before frames are built from it.
                command.signSetParameters = 1;
                command.valueUanParameters = metodWrite;
                testCommandList.Add(command);
            }

            // createCommandForConnection builds frames from the commands using the frame-type byte
            // and both addresses. The result is cast to List<Command>, so this flow runs on
            // prebuilt frames, while the read path passes the type text.
            List<Command> list = (List<Command>)CreateCommnadHDLC.createCommandForConnection(testCommandList, BasicClass.lastByteTypeFrame, argument.clientAdress, argument.serverAdress);
            ClassTasks classTasks = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox, argument.clientAdress,
                                                    argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);
            classTasks.CircularProgress = argument.metosCircularProgressBar;
            // maxRecord is fixed at 5 as the progress scale for this write.
            classTasks.maxRecord = 5;

            var task = classTasks.executeFlowCmmandAsync(list);

            var awaiter = task.GetAwaiter();
            // The continuation calls GetResult, which rethrows if the write task failed, and then
            // resets the progress bar to 0 of 1.
            awaiter.OnCompleted(() =>
            {
              awaiter.GetResult();
                argument.metosCircularProgressBar(0, 1);
            });
        }

        /// <summary>
        /// Keeps the port box in step with the type. For the type labelled Old it forces item 3
        /// with empty text and stops, since that layout writes no port. Otherwise it shows the
        /// chosen port with its name, unless that port equals port S.
        /// </summary>
        private void cmbeNumberPort_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox combo = (ComboBox)sender;
            ComboBoxItem combo_item = (ComboBoxItem)combo.SelectedItem;
 
            if(cmbeTypeTransparent.Text == "01,00.00.129.02.00.255,02")
            {
                cmbeNumberPort.SelectedIndex = 3;
                cmbeNumberPort.Text = "";
                return;
            }
            // SelectedItem is null while a selection is cleared, so the handler stops there.
            if (combo_item == null) { return; }
            string firstValue = combo_item.Content.ToString();
            string nameTransp = string.Empty;
            // Item "0" clears the text and the name; items "1" to "4" set the text and look up the
            // name NamePortSTransparent gives for BasicClass.vesionMetrPO.
            if (firstValue == "0") { nameTransp = ""; cmbeNumberPort.Text = "";}
            if (firstValue == "1") { nameTransp = BasicClass.NamePortSTransparent(BasicClass.vesionMetrPO, Convert.ToInt32(firstValue)); cmbeNumberPort.Text = firstValue;}
            if (firstValue == "2") { nameTransp = BasicClass.NamePortSTransparent(BasicClass.vesionMetrPO, Convert.ToInt32(firstValue)); cmbeNumberPort.Text = firstValue;}
            if (firstValue == "3") { nameTransp = BasicClass.NamePortSTransparent(BasicClass.vesionMetrPO, Convert.ToInt32(firstValue)); cmbeNumberPort.Text = firstValue;}
            if (firstValue == "4") { nameTransp = BasicClass.NamePortSTransparent(BasicClass.vesionMetrPO, Convert.ToInt32(firstValue)); cmbeNumberPort.Text = firstValue;}

            // Two equal nonempty port numbers are refused. The name box and combo text are
            // cleared, and the empty text then fails the port number check in the write handler.
            if ((cmbNumbPort_S.Text != "") && (cmbeNumberPort.Text != "") && (cmbeNumberPort.Text == cmbNumbPort_S.Text))
            {
                MessageBox.Show($"Порты не должны совпадать");
                tbxPort.Text = String.Empty;
                combo.Text = "";
                return;
            }
            tbxPort.Text = nameTransp;
            combo_item.Content = firstValue;

        }

        /// <summary>
        /// Test path: runs a fixed answer through analysis01_00_00_129_02_00_255_02 on
        /// decoderClassid1. It then feeds the fixed value "020311001100120000" to
        /// ExtractParameters, which takes the 0203 branch, sets the port text to "3" and reads zero
        /// fields for port S, timeout and duration.
        /// </summary>
        private void btnReadParameterdTest_Click(object sender, RoutedEventArgs e)
        {
      
            decoderClassid1.analysis01_00_00_129_02_00_255_02("7E A0 1A 61 02 67 96 A0 66 E6 E7 00 C4 01 C1 00 02 04 11 01 11 00 11 00 12 00 00 3 7E 7E");
            this.ExtractParameters("020311001100120000");
        }

        /// <summary>
        /// Mirrors the port handler for port S with two differences: item "0" sets the text to "0"
        /// instead of clearing it, and there is no type check, because both layouts carry port S.
        /// </summary>
        private void cmbNumbPort_S_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox combo = (ComboBox)sender;
            ComboBoxItem combo_item = (ComboBoxItem)combo.SelectedItem;
            if (combo_item == null) { return; }
            string firstValue = combo_item.Content.ToString();
            string nameTransp = string.Empty;
            if (firstValue == "0") { nameTransp = ""; cmbNumbPort_S.Text = firstValue;}
            if (firstValue == "1") { nameTransp = BasicClass.NamePortSTransparent(BasicClass.vesionMetrPO, Convert.ToInt32(firstValue)); cmbNumbPort_S.Text = firstValue;}
            if (firstValue == "2") { nameTransp = BasicClass.NamePortSTransparent(BasicClass.vesionMetrPO, Convert.ToInt32(firstValue)); cmbNumbPort_S.Text = firstValue;}
            if (firstValue == "3") { nameTransp = BasicClass.NamePortSTransparent(BasicClass.vesionMetrPO, Convert.ToInt32(firstValue)); cmbNumbPort_S.Text = firstValue;}
            if (firstValue == "4") { nameTransp = BasicClass.NamePortSTransparent(BasicClass.vesionMetrPO, Convert.ToInt32(firstValue)); cmbNumbPort_S.Text = firstValue;}

            // On a match with the other port, the port S name and text are cleared, which makes
            // the write handler stop at its port S number check.
            if ((cmbeNumberPort.Text != "") && (cmbNumbPort_S.Text != "") && (cmbNumbPort_S.Text == cmbeNumberPort.Text))
            {
                MessageBox.Show($"Порты не должны совпадать");
                tbxPort_S.Text = String.Empty;
                combo.Text = "";
                return;
            }
            tbxPort_S.Text = nameTransp;
        }

        /// <summary>
        /// The type ending in 00.255 moves the port box to item 3 and is labelled Old; the one
        /// ending in 01.255 moves it to item 0 and is labelled New. These are the only two texts
        /// the write handler encodes.
        /// </summary>
        private void cmbeTypeTransparent_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox combo = (ComboBox)sender;
            ComboBoxItem combo_item = (ComboBoxItem)combo.SelectedItem;
            string cmb_value = combo_item.Content.ToString();
            if(cmb_value == "01,00.00.129.02.00.255,02")
            {
                cmbeNumberPort.SelectedIndex = 3;
                tbxTypeTransparent.Text = "Old";
            }
            if (cmb_value == "01,00.00.129.02.01.255,02")
            {
                cmbeNumberPort.SelectedIndex = 0;
                tbxTypeTransparent.Text = "New";
            }

        }

        private void CmbNumbPort_S_SourceUpdated(object sender, DataTransferEventArgs e)
        {
           
        }

        /// <summary>
        /// Compares port names rather than numbers when the port S box loses focus; a shared
        /// nonempty name clears only the port S name.
        /// </summary>
        private void CmbNumbPort_S_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!String.IsNullOrEmpty(tbxPort_S.Text) && tbxPort_S.Text == tbxPort.Text)
            {
                MessageBox.Show($"Порты не должны совпадать");
                tbxPort_S.Text = String.Empty;
            }
        }
    }
}
