using DecoderLibrary;
using DefinitionLibrary;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using TPLLibrary;
using System.Windows;
using System.Windows.Input;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.Windows.Documents;

namespace alsaVia
{
    public partial class SertUtilPage : Page
    {
        /// <summary>
        /// Power scaler, set to 10 raised to the first comma-separated part of the scaler answer,
        /// so "2,..." gives 100. The sequence divides maxPower by it, so it must be nonzero. It
        /// starts at 0 and is not reset at the start of a run, so a nonzero value from an earlier
        /// run on this page still passes the zero check when a later scaler read yields nothing.
        /// </summary>
        double multiple;
        /// <summary>
        /// Integer form of the fourth decoded disconnector answer, stored only when that entry
        /// carries attribute number 4; the later write of attribute 4 uses a fixed value and does
        /// not consult it.
        /// </summary>
        int modeControlRead;
        /// <summary>
        /// Supplies the socket, serial port, client and server addresses, retry settings and the
        /// list-box and progress-bar callbacks; every ClassTasks and every frame list in this page
        /// is built from it.
        /// </summary>
        ArgumentListProfil argument;

        /// <summary>
        /// Binds CustomCommands.SetSerttifUtil to this page and points btnSaveParameters at it, so
        /// pressing the button routes through SetSerttifUtil_CanExecuted and
        /// SetSerttifUtil_Executed.
        /// </summary>
        public SertUtilPage(ArgumentListProfil argument)
        {
            InitializeComponent();
            this.argument = argument;

            // Явно объявляем, что CommandBinding принадлежит WPF
            System.Windows.Input.CommandBinding commandSert = new System.Windows.Input.CommandBinding(
                CustomCommands.SetSerttifUtil,
                new System.Windows.Input.ExecutedRoutedEventHandler(this.SetSerttifUtil_Executed),
                new System.Windows.Input.CanExecuteRoutedEventHandler(this.SetSerttifUtil_CanExecuted));

            // Adding the binding to the page's own CommandBindings lets the routed command raised
            // by the button inside the page reach these two handlers.
            this.CommandBindings.Add(commandSert);
            this.btnSaveParameters.Command = CustomCommands.SetSerttifUtil;
        }

        /// <summary>
        /// Runs the same sequence as SetSerttifUtil_Executed but checks the link with
        /// supportCoonection and passes the progress callback to the first flow. It also keeps
        /// every answer of the breaker read, disables and re-enables the button, and shows no
        /// completion message. Each flow call returns its answers directly, so the calling thread
        /// waits for each exchange.
        /// </summary>
        private void BtnSaveParameters_Click(object sender, RoutedEventArgs e)
        {
            // A value of 1 in the shared BasicClass.executionThread means a measurement is already
            // running; this return comes before the button is disabled, so the button stays
            // usable.
            if (BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }

            var btn = sender as Button;
            // The button is disabled for the whole sequence. It is turned back on when the
            // sequence ends or stops early.
            btn.IsEnabled = false;
            // Resets the progress bar and clears the message list box, so what is shown afterwards
            // belongs to this run only.
            argument.metosCircularProgressBar(0, 1);
            argument.metodClearListBox();

            // A return value of 2 from supportCoonection is treated as a failed association.
            // Progress is reset and the button re-enabled before the message, since the sequence
            // ends here.
            if(argument.supportCoonection() == 2)
            {
                argument.metosCircularProgressBar(0, 1);
                btn.IsEnabled = true;
                System.Windows.MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                return;
            }

            // First flow: attribute 6, then attribute 2, of the same class 20 object are written.
            // Setting signSetParameters to 1 with a valueUanParameters string marks a command as a
            // write, while the read commands below leave both unset.
            List<stCommand> listResetParameters = new List<stCommand>();
            string stringAddParameters = "20,00.00.13.00.00.255,06";
            // Descriptions have the form class,logical name,attribute; each list here holds one
            // description, so each loop adds a single command.
            var LOW = new List<string>();   
            LOW.Add(stringAddParameters);

            foreach (string add1 in LOW)
            {
                stCommand command = stCommand.createStCommand(add1, 1);
                command.signSetParameters = 1;
                // The value is the prefix "09", the one-byte hex of 8 and the text produced by
                // BasicClass.convertPswdString, concatenated in that order.
                command.valueUanParameters = "09" + BasicClass.intToHex1byte(8) + BasicClass.convertPswdString("SEASON02");
                listResetParameters.Add(command);
            }

            string stringHighParameters = "20,00.00.13.00.00.255,02";
            var HighParameters = new List<string>();
            HighParameters.Add(stringHighParameters);

            foreach (string add1 in HighParameters)
            {
                stCommand command = stCommand.createStCommand(add1, 1);
                command.signSetParameters = 1;
                command.valueUanParameters = "09" + BasicClass.intToHex1byte(8) + BasicClass.convertPswdString("SEASON01");
                listResetParameters.Add(command);
            }

            // class1 receives every connection and callback member of argument; maxRecord and
            // CircularProgress are assigned before the flow runs.
            ClassTasks class1 = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                                               argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                                               argument.numberOfAttempts, argument.nextReading);

            // createCommandForConnection turns each stCommand into a Command using the shared
            // frame-type byte and the client and server addresses. The returned write answers are
            // stored but not inspected, so the sequence continues whatever the device replied.
            List<Command> listResetParametersRequest = CreateCommnadHDLC.createCommandForConnection(listResetParameters,
                                                                                                    BasicClass.lastByteTypeFrame,
                                                                                                    argument.clientAdress,
                                                                                                    argument.serverAdress);
            class1.maxRecord = listResetParametersRequest.Count;
            class1.CircularProgress = argument.metosCircularProgressBar;
            var listResetParametersResult = class1.executeFlowCmmand(listResetParametersRequest);

            // Second flow reads five attributes: one class 1 object, plus attributes 2 and 3 of
            // two class 3 objects. Their decoded values pass through DriverResults below.
            string p0 = "01,00.00.96.01.03.255,02";
            string p1 = "03,01.00.00.06.00.255,02";
            string p2 = "03,01.00.00.06.00.255,03";
            string p3 = "03,01.00.00.06.01.255,02";
            string p4 = "03,01.00.00.06.01.255,03";

            var ListPowerParameters = new List<string>();
            ListPowerParameters.Add(p0);
            ListPowerParameters.Add(p1);
            ListPowerParameters.Add(p2);
            ListPowerParameters.Add(p3);
            ListPowerParameters.Add(p4);

            var listReadPoweraParameters = new List<stCommand>();
            foreach (string power in ListPowerParameters)
            {
                stCommand powerCommand = stCommand.createStCommand(power, 1);
                listReadPoweraParameters.Add(powerCommand);
            }

            List<Command> listReadPoweraParametersRequest1 = CreateCommnadHDLC.createCommandForConnection(listReadPoweraParameters,
                                                                                                           BasicClass.lastByteTypeFrame,
                                                                                                           argument.clientAdress,
                                                                                                           argument.serverAdress);

            ClassTasks class2 = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                                               argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                                               argument.numberOfAttempts, argument.nextReading);
            class2.CircularProgress = argument.metosCircularProgressBar;
            class2.maxRecord = listReadPoweraParametersRequest1.Count;
            List<AnswerResult> listReadPoweraParametersResult = class2.executeFlowCmmand(listReadPoweraParametersRequest1);

            // The factory picks each answer's decoder from the class number at the start of its
            // description. Answers with fewer than three description parts, or whose decoder
            // yields no method, are left out, so listResult can hold fewer than five entries. A
            // non-numeric class part makes Convert.ToInt32 throw, and nothing in this handler
            // catches it.
            List<resultRead> listResult = new List<resultRead>();
            fabricaDecoderClass fab = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox);

            int i2 = 0;
            foreach (AnswerResult result in listReadPoweraParametersResult)
            {
                resultRead parameters = new resultRead();
                // The timestamp is the local time at decoding, formatted with the current culture.
                parameters.dateParameters = System.DateTime.Now.ToString();
                string[] mas0 = result.WtriteCommand.describCommand.Split(new char[] { ',' });
                if (mas0.Length >= 3)
                {
                    int decoderCDOSIN = Convert.ToInt32(mas0[0]);
                    AbstraсtDecoderClass newDecoder1 = fab.createSpecificCDecoder(i2, decoderCDOSIN);
                    newDecoder1.createAllDictionary();
                    if (newDecoder1 != null)
                    {
                        parameters.nameParameter = newDecoder1.metodNameParametersToMetod(result.WtriteCommand.describCommand, 1);
                        parameters.descriptionParameter = result.WtriteCommand.describCommand;
                        dgDecoderMetod Metod = newDecoder1.MetodDecoder(result.WtriteCommand.describCommand, 1);
                        if (Metod != null)
                        {
                            // The raw answer bytes are turned into a string by
                            // BasicClass.massivByteToString before the decoder method formats them
                            // into valueParameter.
                            parameters.valueParameter = Metod(BasicClass.massivByteToString(result.ReadAnswer));
                            listResult.Add(parameters);
                        }
                    }
                }
            }

            // riverResults reshapes the decoded list. The code below relies on it returning
            // exactly three entries and reads index 1 into maxVoltge and index 2 into maxCurrent.
            List<resultRead> listResult1 = DriverResults.createDriverResults().riverResults(listResult);

            double maxCurrent = 0.0;
            double maxVoltge = 0.0;

            // With any other count both stay 0.0, so maxPower is 0 and the threshold written later
            // is 0 as well.
            if (listResult1.Count == 3)
            {
                if (!string.IsNullOrEmpty(listResult1[1].valueParameter))
                {
                    maxVoltge = Convert.ToDouble(listResult1[1].valueParameter);
                }

                if (!string.IsNullOrEmpty(listResult1[2].valueParameter))
                {
                    maxCurrent = Convert.ToDouble(listResult1[2].valueParameter);
                }
            }

            // Threshold is 110% of current times voltage: with maxCurrent 60 and maxVoltge 230,
            // 1.10 × 60 × 230 = 15180, which is later divided by multiple.
            double maxPower = 1.10 * maxCurrent * maxVoltge;

            // class3 runs every remaining flow except the scaler read, so the maxRecord of 8 and
            // the progress callback set here stay in effect for each of them.
            ClassTasks class3 = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                                               argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                                               argument.numberOfAttempts, argument.nextReading);
            // executeFlowWritteBlock gets a list holding one empty string, together with the
            // description of attribute 2 of a class 11 object.
            int number = 8;
            string senderObis = "11,00.00.11.00.00.255,02";
            var outputListResult = new List<string>();
            outputListResult.Add("");
            class3.maxRecord = number;
            class3.CircularProgress = argument.metosCircularProgressBar;
            class3.executeFlowWritteBlock(outputListResult, senderObis);

            // Writes attribute 8, then attribute 7, of the same class 23 object in one flow. Their
            // values are the prefix "12" followed by the two-byte hex of 120 and of 300
            // respectively.
            List<stCommand> listParametersRequest = new List<stCommand>();
            string p5 = "23,00.00.22.00.00.255,08";
            var listReadTwo = new List<string>();
            listReadTwo.Add(p5);

            foreach (string read in listReadTwo)
            {
                stCommand command = stCommand.createStCommand(read, 1);
                command.signSetParameters = 1;
                command.valueUanParameters = "12" + BasicClass.intToHex2byte(120);
                listParametersRequest.Add(command);
            }

            List<string> listRead1 = new List<string>();
            string p7 = "23,00.00.22.00.00.255,07";
            listRead1.Add(p7);

            foreach (string read in listRead1)
            {
                stCommand command = stCommand.createStCommand(read, 1);
                command.signSetParameters = 1;
                command.valueUanParameters = "12" + BasicClass.intToHex2byte(300);
                listParametersRequest.Add(command);
            }

            List<Command> listReadTwo1 = CreateCommnadHDLC.createCommandForConnection(listParametersRequest,
                                                                                       BasicClass.lastByteTypeFrame,
                                                                                       argument.clientAdress,
                                                                                       argument.serverAdress);
            class3.executeFlowCmmand(listReadTwo1);

            // Progress is reset and the list box cleared before the breaker read, so only the
            // answers from here on are shown.
            argument.metosCircularProgressBar(0, 1);
            argument.metodClearListBox();

            // ClassDataString.ReadManualBreacker supplies the descriptions to read. This handler
            // keeps all answers, so the check below passes only when the whole flow yields exactly
            // four.
            List<string> BreackerControlOperativ = ClassDataString.ReadManualBreacker();

            List<stCommand> listReadRequest = new List<stCommand>();
            foreach (string actControl in BreackerControlOperativ)
            {
                stCommand command = stCommand.createStCommand(actControl, 1);
                listReadRequest.Add(command);
            }

            List<Command> readCommand = CreateCommnadHDLC.createCommandForConnection(listReadRequest,
                                                                                      BasicClass.lastByteTypeFrame,
                                                                                      argument.clientAdress,
                                                                                      argument.serverAdress);

            List<AnswerResult> listResultOnePress = class3.executeFlowCmmand(readCommand);

            // Every step that derives and writes the limits sits inside this check; with any other
            // answer count the handler goes straight to re-enabling the button.
            if (listResultOnePress.Count == 4)
            {
                var listResultRequest = new List<ResultHDLC>();
                // Attribute 3 of a class 3 object, read in its own flow after the breaker answers;
                // the first part of its decoded value becomes the exponent for multiple.
                string senderObisTwo = "03,01.00.01.07.00.255,03";

                try
                {
                    fabricaDecoderClass fab1 = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox);
                    // timeAttrib numbers the decoded answers from 1 and advances only when an
                    // answer decodes, so a skipped answer shifts the numbering. Entry 2 gets its
                    // 1/0 text replaced, and entry 4 feeds modeControlRead.
                    int timeAttrib = 1;
                    int i = 0;
                    foreach (AnswerResult result in listResultOnePress)
                    {
                        var descrip = result.WtriteCommand.describCommand.Split(new char[] { ',' });
                        if (descrip.Length >= 3)
                        {
                            int decoderCDOSIN = Convert.ToInt32(descrip[0]);
                            AbstraсtDecoderClass newDecoder1 = fab1.createSpecificCDecoder(i, decoderCDOSIN);
                            newDecoder1.createAllDictionary();
                            if (newDecoder1 != null)
                            {
                                string nameParameters = string.Empty;
                                nameParameters = newDecoder1.metodNameParametersToMetod(result.WtriteCommand.describCommand, 1);
                                string valueObject = string.Empty;
                                var metodResult = newDecoder1.MetodDecoder(result.WtriteCommand.describCommand, 1);
                                if (metodResult != null)
                                {
                                    valueObject = metodResult(BasicClass.massivByteToString(result.ReadAnswer));
                                    // A second decoded value of "1" becomes "Замкнуто" and "0"
                                    // becomes "Разомкнуто"; any other value stays as decoded.
                                    if (timeAttrib == 2)
                                    {
                                        if (valueObject == "1") valueObject = "Замкнуто";
                                        if (valueObject == "0") valueObject = "Разомкнуто";
                                    }

                                    ResultHDLC resultHDLC = ResultHDLC.createResultHDLC(timeAttrib, nameParameters, valueObject);
                                    listResultRequest.Add(resultHDLC);
                                    timeAttrib++;
                                }
                            }
                        }
                    }

                    // When fewer than four answers decoded, listResultRequest[3] throws
                    // ArgumentOutOfRangeException, and a non-numeric value makes Convert.ToInt32
                    // throw FormatException. Both derive from SystemException and land in the
                    // catch below.
                    if (listResultOnePress.Count == 4)
                    {
                        if (listResultRequest[3].numberAttribut == 4)
                        {
                            int value = Convert.ToInt32(listResultRequest[3].valueParameter);
                            modeControlRead = value;
                        }
                    }
                }
                catch (SystemException ex)
                {
                    // The message joins the exception text, source and stack trace. Progress is
                    // reset, but execution continues to the scaler read.
                    MessageBox.Show(ex.Message + ex.Source + ex.StackTrace.ToString());
                    argument.metosCircularProgressBar(0, 1);
                }

                // senderObisTwo is a non-empty literal, so this block runs every time the
                // four-answer check has passed.
                if (!string.IsNullOrEmpty(senderObisTwo))
                {
                    List<stCommand> listRequest = new List<stCommand>();
                    stCommand attrib2 = stCommand.createStCommand(senderObisTwo, 1);
                    listRequest.Add(attrib2);

                    List<Command> readCommand1 = CreateCommnadHDLC.createCommandForConnection(listRequest,
                                                                                               BasicClass.lastByteTypeFrame,
                                                                                               argument.clientAdress,
                                                                                               argument.serverAdress);

                    // class4 gets neither maxRecord nor CircularProgress, unlike the other
                    // ClassTasks instances in this handler.
                    ClassTasks class4 = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                                                       argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                                                       argument.numberOfAttempts, argument.nextReading);

                    var listResult3 = class4.executeFlowCmmand(readCommand1);

                    // Every answer is decoded with a new decoderClassidG3, whatever class number
                    // was parsed from its description.
                    List<resultRead> mongo = new List<resultRead>();
                    foreach (var answer in listResult3)
                    {
                        var newResult = new resultRead();
                        newResult.dateParameters = DateTime.Now.ToString();
                        string[] words = answer.WtriteCommand.describCommand.Split(new char[] { ',' });
                        if (words.Length >= 3)
                        {
                            int decoderCDOSIN = Convert.ToInt32(words[0]);
                            AbstraсtDecoderClass newDecoder = new decoderClassidG3();
                            newDecoder.createAllDictionary();
                            newResult.nameParameter = newDecoder.metodNameParametersToMetod(answer.WtriteCommand.describCommand, 1);
                            newResult.descriptionParameter = answer.WtriteCommand.describCommand;
                            var valueMetod = newDecoder.MetodDecoder(answer.WtriteCommand.describCommand, 1);
                            newResult.valueParameter = valueMetod(BasicClass.massivByteToString(answer.ReadAnswer));
                            mongo.Add(newResult);
                        }
                    }

                    // multiple changes only when the first decoded value splits into at least two
                    // comma-separated parts; "2,..." gives 10^2 = 100 and "0,..." gives 1. A first
                    // part that does not parse as a number throws, and this code is outside the
                    // try.
                    if (mongo.Count > 0)
                    {
                        string[] newMas = mongo[0].valueParameter.Split(new char[] { ',' });
                        if (newMas.Length > 1)
                        {
                            multiple = Math.Pow(10, Convert.ToDouble(newMas[0]));
                        }
                    }
                }

                // multiple is still 0 when no scaler has been read in this run or an earlier one.
                // The handler then resets progress, re-enables the button and returns before any
                // limit is written.
                if (multiple == 0)
                {
                    MessageBox.Show("Не удалось прочитать масштаб мощности", "Внимание!!!");
                    argument.metosCircularProgressBar(0, 1);
                    btn.IsEnabled = true;
                    return;
                }

                // For example, a maxPower of 15180 with multiple 100 gives 151.8, which the int
                // cast truncates to 151. A negative result makes Convert.ToUInt32 below throw
                // OverflowException.
                int activepower = (int)(maxPower / multiple);
                // Resolves attribute 3 of the limiter named for forward active power; activepower
                // is written there as the prefix "06" followed by its four-byte hex.
                string stringLimitPower = LoadmanagmentPage.ObisEorLimitersAttribut("активная мощность прямого направления", 3);
                var listLimitPowerResetParameters = new List<stCommand>();
                var stCommand1 = DefinitionLibrary.stCommand.createStCommand(stringLimitPower, 1);
                stCommand1.signSetParameters = 1;
                stCommand1.valueUanParameters = "06" + BasicClass.intToHex4byte(Convert.ToUInt32(activepower));
                listLimitPowerResetParameters.Add(stCommand1);

                List<Command> listResetAccessParameters = CreateCommnadHDLC.createCommandForConnection(listLimitPowerResetParameters,
                                                                                                        BasicClass.lastByteTypeFrame,
                                                                                                        argument.clientAdress,
                                                                                                        argument.serverAdress);

                // The threshold is written first, then attribute 4 of the class 70 object, then
                // the eleven attribute 11 writes.
                class3.executeFlowCmmand(listResetAccessParameters);

                // Writes attribute 4 of the class 70 object with the prefix "16" and the one-byte
                // hex of 4; the answer is stored but not inspected.
                string[] o2 = { "70,00.00.96.03.10.255,04" };
                var listStringRequestOperativOneState = new List<stCommand>();
                var commandOperativOneState = DefinitionLibrary.stCommand.createStCommand(o2[0], 1);
                string descrip1 = "16" + BasicClass.intToHex1byte(4);
                commandOperativOneState.signSetParameters = 1;
                commandOperativOneState.valueUanParameters = descrip1;
                listStringRequestOperativOneState.Add(commandOperativOneState);

                List<Command> listRequestRuncomandOperatation1 = CreateCommnadHDLC.createCommandForConnection(
                                                                 listStringRequestOperativOneState,
                                                                 BasicClass.lastByteTypeFrame,
                                                                 argument.clientAdress, argument.serverAdress);

                var runcomandOperatation1 = class3.executeFlowCmmand(listRequestRuncomandOperatation1);

                // Eleven limiter names, each resolved to its attribute 11 through
                // LoadmanagmentPage.ObisEorLimitersAttribut; all eleven receive the same value.
                string[] stringLimitAttribp = {
                    "активная мощность прямого направления", "максимальный ток", "максимальное напряжение",
                    "магнитное поле", "небаланс токов", "максимальная температура", "вскрытие клеммной и приборной крышек",
                    "лимит энергии A+ по тарифу 1", "лимит энергии A+ по тарифу 2", "лимит энергии A+ по тарифу 3",
                    "лимит энергии A+ по тарифу 4"
                };
                var listLimitPowerParameters = new List<stCommand>();
                foreach (string str in stringLimitAttribp)
                {
                    var obisPower = LoadmanagmentPage.ObisEorLimitersAttribut(str, 11);
                    var stCommand2 = DefinitionLibrary.stCommand.createStCommand(obisPower, 1);
                    stCommand2.signSetParameters = 1;
                    string obista1 = "000060030AFF";
                    // Fixed template: obista1 appears twice, each time followed by "12" and the
                    // two-byte hex of 2 (Convert.ToInt32("02") is 2).
                    stCommand2.valueUanParameters = "020202020906" + obista1 +
                                                    "12" + BasicClass.intToHex2byte(Convert.ToInt32("02")) +
                                                    "02020906" + obista1 +
                                                    "12" + BasicClass.intToHex2byte(Convert.ToInt32("02"));
                    listLimitPowerParameters.Add(stCommand2);
                }

                List<Command> listResetAccessParameters1 = CreateCommnadHDLC.createCommandForConnection(
                                                             listLimitPowerParameters,
                                                             BasicClass.lastByteTypeFrame,
                                                             argument.clientAdress,
                                                             argument.serverAdress);

                // Runs to completion before the progress bar is reset and the method returns.
                class3.executeFlowCmmand(listResetAccessParameters1);
                argument.metosCircularProgressBar(0, 1);
            }

            // Reached after the limit writes or when the four-answer check fails. Earlier returns
            // re-enable the button themselves, except the executionThread check, which returns
            // before the button is disabled.
            btn.IsEnabled = true;
        }

        /// <summary>
        /// Marks the second and later presses of a multi-click as handled in the preview phase, so
        /// handlers that skip handled events do not react to them.
        /// </summary>
        private void BtnSaveParameters_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// The command never reports itself unavailable; the check for a running measurement
        /// happens inside the executed handler instead.
        /// </summary>
        private void SetSerttifUtil_CanExecuted(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Entry point reached through the command. It asks for confirmation, renews the
        /// association on a task, runs the same write sequence as BtnSaveParameters_Click and ends
        /// with a completion message. It never changes the button's IsEnabled.
        /// </summary>
        private void SetSerttifUtil_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            if (BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }

            string text = "Внимание записать новые значения параметров для сертификационной утилиты?";
            string text1 = "Внимание будут записаны новые значения параметров!!!";
            MessageBoxButton button = MessageBoxButton.YesNo;
            MessageBoxImage image = MessageBoxImage.Warning;

            // Answering No only resets the progress bar, so nothing is sent to the device.
            if (MessageBox.Show(text, text1, button, image) == MessageBoxResult.No)
            {
                argument.metosCircularProgressBar(0, 1);
                return;
            }

            argument.metosCircularProgressBar(0, 1);
            argument.metodClearListBox();

            // SetReconAssociated is optional; when it is null, the sequence runs on the current
            // association without any check.
            if(argument.SetReconAssociated != null)
            {
                // The delegate runs on a pool thread, but reading task11.Result blocks this UI
                // thread until it returns. Any nonzero code counts as failure and ends the
                // handler. An exception inside the delegate surfaces from Result wrapped in
                // AggregateException.
                Task<int> task11 = new Task<int>(() =>
                {
                    int error = argument.SetReconAssociated();
                    return error;
                });
                task11.Start();
                if(task11.Result != 0)
                {
                    MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                    return;
                }
            }

            List<stCommand> listResetParameters = new List<stCommand>();
            string stringAddParameters = "20,00.00.13.00.00.255,06";
            var LOW = new List<string>();
            LOW.Add(stringAddParameters);

            foreach (string add1 in LOW)
            {
                stCommand command = stCommand.createStCommand(add1, 1);
                command.signSetParameters = 1;
                command.valueUanParameters = "09" + BasicClass.intToHex1byte(8) + BasicClass.convertPswdString("SEASON02");
                listResetParameters.Add(command);
            }

            string stringHighParameters = "20,00.00.13.00.00.255,02";
            var HighParameters = new List<string>();
            HighParameters.Add(stringHighParameters);

            foreach (string add1 in HighParameters)
            {
                stCommand command = stCommand.createStCommand(add1, 1);
                command.signSetParameters = 1;
                command.valueUanParameters = "09" + BasicClass.intToHex1byte(8) + BasicClass.convertPswdString("SEASON01");
                listResetParameters.Add(command);
            }

            ClassTasks class1 = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                                               argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                                               argument.numberOfAttempts, argument.nextReading);

            List<Command> listResetParametersRequest = CreateCommnadHDLC.createCommandForConnection(listResetParameters,
                                                                                                    BasicClass.lastByteTypeFrame,
                                                                                                    argument.clientAdress,
                                                                                                    argument.serverAdress);
            // This flow runs with no progress callback and maxRecord fixed at 2, matching its two
            // writes; afterwards the handler calls the progress callback directly with (2, 30).
            class1.CircularProgress = null;
            class1.maxRecord = 2;
            var listResetParametersResult = class1.executeFlowCmmand(listResetParametersRequest);

            argument.metosCircularProgressBar(2, 30);

            string p0 = "01,00.00.96.01.03.255,02";
            string p1 = "03,01.00.00.06.00.255,02";
            string p2 = "03,01.00.00.06.00.255,03";
            string p3 = "03,01.00.00.06.01.255,02";
            string p4 = "03,01.00.00.06.01.255,03";

            var ListPowerParameters = new List<string>();
            ListPowerParameters.Add(p0);
            ListPowerParameters.Add(p1);
            ListPowerParameters.Add(p2);
            ListPowerParameters.Add(p3);
            ListPowerParameters.Add(p4);

            var listReadPoweraParameters = new List<stCommand>();
            foreach (string power in ListPowerParameters)
            {
                stCommand powerCommand = stCommand.createStCommand(power, 1);
                listReadPoweraParameters.Add(powerCommand);
            }

            List<Command> listReadPoweraParametersRequest1 = CreateCommnadHDLC.createCommandForConnection(listReadPoweraParameters,
                                                                                                           BasicClass.lastByteTypeFrame,
                                                                                                           argument.clientAdress,
                                                                                                           argument.serverAdress);

            ClassTasks class2 = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                                               argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                                               argument.numberOfAttempts, argument.nextReading);
            // Progress reporting is again switched off for the five reads.
            class2.CircularProgress = null;
            class2.maxRecord = listReadPoweraParametersRequest1.Count;
            List<AnswerResult> listReadPoweraParametersResult = class2.executeFlowCmmand(listReadPoweraParametersRequest1);

            List<resultRead> listResult = new List<resultRead>();
            fabricaDecoderClass fab = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox);

            int i2 = 0;
            foreach (AnswerResult result in listReadPoweraParametersResult)
            {
                resultRead parameters = new resultRead();
                parameters.dateParameters = System.DateTime.Now.ToString();
                string[] mas0 = result.WtriteCommand.describCommand.Split(new char[] { ',' });
                if (mas0.Length >= 3)
                {
                    int decoderCDOSIN = Convert.ToInt32(mas0[0]);
                    AbstraсtDecoderClass newDecoder1 = fab.createSpecificCDecoder(i2, decoderCDOSIN);
                    newDecoder1.createAllDictionary();
                    if (newDecoder1 != null)
                    {
                        parameters.nameParameter = newDecoder1.metodNameParametersToMetod(result.WtriteCommand.describCommand, 1);
                        parameters.descriptionParameter = result.WtriteCommand.describCommand;
                        dgDecoderMetod Metod = newDecoder1.MetodDecoder(result.WtriteCommand.describCommand, 1);
                        if (Metod != null)
                        {
                            parameters.valueParameter = Metod(BasicClass.massivByteToString(result.ReadAnswer));
                            listResult.Add(parameters);
                        }
                    }
                }
            }

            // Same rule as in the click handler: only an exact count of three from riverResults
            // sets maxVoltge and maxCurrent, otherwise maxPower stays 0.
            List<resultRead> listResult1 = DriverResults.createDriverResults().riverResults(listResult);

            double maxCurrent = 0.0;
            double maxVoltge = 0.0;

            if (listResult1.Count == 3)
            {
                if (!string.IsNullOrEmpty(listResult1[1].valueParameter))
                {
                    maxVoltge = Convert.ToDouble(listResult1[1].valueParameter);
                }

                if (!string.IsNullOrEmpty(listResult1[2].valueParameter))
                {
                    maxCurrent = Convert.ToDouble(listResult1[2].valueParameter);
                }
            }

            // Same 110% rule: with 10 for current and 230 for voltage, maxPower is 1.10 × 10 × 230
            // = 2530.
            double maxPower = 1.10 * maxCurrent * maxVoltge;

            ClassTasks class3 = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                                               argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                                               argument.numberOfAttempts, argument.nextReading);
            // class3's callback is assigned twice and class1's is cleared again; from here on only
            // class3 runs flows, with maxRecord 8.
            class3.CircularProgress = argument.metosCircularProgressBar;
            class1.CircularProgress = null;
            int number = 8;
            string senderObis = "11,00.00.11.00.00.255,02";
            var outputListResult = new List<string>();
            outputListResult.Add("");
            class3.maxRecord = number;
            class3.CircularProgress = argument.metosCircularProgressBar;
            class3.executeFlowWritteBlock(outputListResult, senderObis);

            List<stCommand> listParametersRequest = new List<stCommand>();
            string p5 = "23,00.00.22.00.00.255,08";
            var listReadTwo = new List<string>();
            listReadTwo.Add(p5);

            foreach (string read in listReadTwo)
            {
                stCommand command = stCommand.createStCommand(read, 1);
                command.signSetParameters = 1;
                command.valueUanParameters = "12" + BasicClass.intToHex2byte(120);
                listParametersRequest.Add(command);
            }

            List<string> listRead1 = new List<string>();
            string p7 = "23,00.00.22.00.00.255,07";
            listRead1.Add(p7);

            foreach (string read in listRead1)
            {
                stCommand command = stCommand.createStCommand(read, 1);
                command.signSetParameters = 1;
                command.valueUanParameters = "12" + BasicClass.intToHex2byte(300);
                listParametersRequest.Add(command);
            }

            List<Command> listReadTwo1 = CreateCommnadHDLC.createCommandForConnection(listParametersRequest,
                                                                                       BasicClass.lastByteTypeFrame,
                                                                                       argument.clientAdress,
                                                                                       argument.serverAdress);
            // The answers to the two class 23 writes are discarded, so a refused write does not
            // stop the breaker read that follows.
            class3.executeFlowCmmand(listReadTwo1);

            argument.metosCircularProgressBar(0, 1);
            argument.metodClearListBox();

            List<string> BreackerControlOperativ = ClassDataString.ReadManualBreacker();

            List<stCommand> listReadRequest = new List<stCommand>();
            foreach (string actControl in BreackerControlOperativ)
            {
                stCommand command = stCommand.createStCommand(actControl, 1);
                listReadRequest.Add(command);
            }

            List<Command> readCommand = CreateCommnadHDLC.createCommandForConnection(listReadRequest,
                                                                                      BasicClass.lastByteTypeFrame,
                                                                                      argument.clientAdress,
                                                                                      argument.serverAdress);

            // The disconnector's four attributes (class 70) of the list; the 96.98 objects before them are not used here.
            List<AnswerResult> listResultOnePress = class3.executeFlowCmmand(readCommand)
                .Where(a => a.WtriteCommand.describCommand.StartsWith("70,")).ToList();

            // Only answers kept by the filter count here, so the ReadManualBreacker list may hold
            // any number of other objects alongside the four class 70 attributes.
            if (listResultOnePress.Count == 4)
            {
                var listResultRequest = new List<ResultHDLC>();
                string senderObisTwo = "03,01.00.01.07.00.255,03";

                try
                {
                    fabricaDecoderClass fab1 = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox);
                    // Same numbering as in the click handler: it advances only on decoded answers,
                    // entry 2 gets the closed/open text and entry 4 feeds modeControlRead.
                    int timeAttrib = 1;
                    int i = 0;
                    foreach (AnswerResult result in listResultOnePress)
                    {
                        var descrip = result.WtriteCommand.describCommand.Split(new char[] { ',' });
                        if (descrip.Length >= 3)
                        {
                            int decoderCDOSIN = Convert.ToInt32(descrip[0]);
                            AbstraсtDecoderClass newDecoder1 = fab1.createSpecificCDecoder(i, decoderCDOSIN);
                            newDecoder1.createAllDictionary();
                            if (newDecoder1 != null)
                            {
                                string nameParameters = string.Empty;
                                nameParameters = newDecoder1.metodNameParametersToMetod(result.WtriteCommand.describCommand, 1);
                                string valueObject = string.Empty;
                                var metodResult = newDecoder1.MetodDecoder(result.WtriteCommand.describCommand, 1);
                                if (metodResult != null)
                                {
                                    valueObject = metodResult(BasicClass.massivByteToString(result.ReadAnswer));
                                    if (timeAttrib == 2)
                                    {
                                        if (valueObject == "1") valueObject = "Замкнуто";
                                        if (valueObject == "0") valueObject = "Разомкнуто";
                                    }

                                    ResultHDLC resultHDLC = ResultHDLC.createResultHDLC(timeAttrib, nameParameters, valueObject);
                                    listResultRequest.Add(resultHDLC);
                                    timeAttrib++;
                                }
                            }
                        }
                    }

                    // A missing fourth entry or non-numeric text throws a SystemException subclass
                    // here, which the catch below reports before execution continues.
                    if (listResultOnePress.Count == 4)
                    {
                        if (listResultRequest[3].numberAttribut == 4)
                        {
                            int value = Convert.ToInt32(listResultRequest[3].valueParameter);
                            modeControlRead = value;
                        }
                    }
                }
                catch (SystemException ex)
                {
                    MessageBox.Show(ex.Message + ex.Source + ex.StackTrace.ToString());
                    argument.metosCircularProgressBar(0, 1);
                }

                if (!string.IsNullOrEmpty(senderObisTwo))
                {
                    List<stCommand> listRequest = new List<stCommand>();
                    stCommand attrib2 = stCommand.createStCommand(senderObisTwo, 1);
                    listRequest.Add(attrib2);

                    List<Command> readCommand1 = CreateCommnadHDLC.createCommandForConnection(listRequest,
                                                                                               BasicClass.lastByteTypeFrame,
                                                                                               argument.clientAdress,
                                                                                               argument.serverAdress);

                    ClassTasks class4 = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                                                       argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                                                       argument.numberOfAttempts, argument.nextReading);

                    // class4 reads the scaler attribute with no progress reporting, since neither
                    // maxRecord nor CircularProgress is assigned.
                    var listResult3 = class4.executeFlowCmmand(readCommand1);

                    List<resultRead> mongo = new List<resultRead>();
                    foreach (var answer in listResult3)
                    {
                        var newResult = new resultRead();
                        newResult.dateParameters = DateTime.Now.ToString();
                        string[] words = answer.WtriteCommand.describCommand.Split(new char[] { ',' });
                        if (words.Length >= 3)
                        {
                            int decoderCDOSIN = Convert.ToInt32(words[0]);
                            AbstraсtDecoderClass newDecoder = new decoderClassidG3();
                            newDecoder.createAllDictionary();
                            newResult.nameParameter = newDecoder.metodNameParametersToMetod(answer.WtriteCommand.describCommand, 1);
                            newResult.descriptionParameter = answer.WtriteCommand.describCommand;
                            var valueMetod = newDecoder.MetodDecoder(answer.WtriteCommand.describCommand, 1);
                            newResult.valueParameter = valueMetod(BasicClass.massivByteToString(answer.ReadAnswer));
                            mongo.Add(newResult);
                        }
                    }

                    // A first decoded value of "-1,..." sets multiple to 10^-1 = 0.1; a value with
                    // no comma leaves multiple unchanged.
                    if (mongo.Count > 0)
                    {
                        string[] newMas = mongo[0].valueParameter.Split(new char[] { ',' });
                        if (newMas.Length > 1)
                        {
                            multiple = Math.Pow(10, Convert.ToDouble(newMas[0]));
                        }
                    }
                }

                // Unlike the click handler, this exit leaves the button state alone and skips the
                // completion message below.
                if (multiple == 0)
                {
                    MessageBox.Show("Не удалось прочитать масштаб мощности", "Внимание!!!");
                    argument.metosCircularProgressBar(0, 1);
                    return;
                }

                // With a scaler answer starting "1", multiple is 10, so a maxPower of 15180
                // becomes 1518; a negative result would make Convert.ToUInt32 below throw
                // OverflowException.
                int activepower = (int)(maxPower / multiple);
                string stringLimitPower = LoadmanagmentPage.ObisEorLimitersAttribut("активная мощность прямого направления", 3);
                var listLimitPowerResetParameters = new List<stCommand>();
                var stCommand1 = DefinitionLibrary.stCommand.createStCommand(stringLimitPower, 1);
                stCommand1.signSetParameters = 1;
                stCommand1.valueUanParameters = "06" + BasicClass.intToHex4byte(Convert.ToUInt32(activepower));
                listLimitPowerResetParameters.Add(stCommand1);

                List<Command> listResetAccessParameters = CreateCommnadHDLC.createCommandForConnection(listLimitPowerResetParameters,
                                                                                                        BasicClass.lastByteTypeFrame,
                                                                                                        argument.clientAdress,
                                                                                                        argument.serverAdress);

                class3.executeFlowCmmand(listResetAccessParameters);

                string[] o2 = { "70,00.00.96.03.10.255,04" };
                var listStringRequestOperativOneState = new List<stCommand>();
                var commandOperativOneState = DefinitionLibrary.stCommand.createStCommand(o2[0], 1);
                // Attribute 4 of the class 70 object is written with the prefix "16" and the
                // one-byte hex of 4, whatever value modeControlRead holds.
                string descrip1 = "16" + BasicClass.intToHex1byte(4);
                commandOperativOneState.signSetParameters = 1;
                commandOperativOneState.valueUanParameters = descrip1;
                listStringRequestOperativOneState.Add(commandOperativOneState);

                List<Command> listRequestRuncomandOperatation1 = CreateCommnadHDLC.createCommandForConnection(
                                                                 listStringRequestOperativOneState,
                                                                 BasicClass.lastByteTypeFrame,
                                                                 argument.clientAdress, argument.serverAdress);

                var runcomandOperatation1 = class3.executeFlowCmmand(listRequestRuncomandOperatation1);

                string[] stringLimitAttribp = {
                    "активная мощность прямого направления", "максимальный ток", "максимальное напряжение",
                    "магнитное поле", "небаланс токов", "максимальная температура", "вскрытие клеммной и приборной крышек",
                    "лимит энергии A+ по тарифу 1", "лимит энергии A+ по тарифу 2", "лимит энергии A+ по тарифу 3",
                    "лимит энергии A+ по тарифу 4"
                };
                var listLimitPowerParameters = new List<stCommand>();
                foreach (string str in stringLimitAttribp)
                {
                    // Each limiter name is resolved to its attribute 11, and all eleven writes go
                    // out in a single flow on class3.
                    var obisPower = LoadmanagmentPage.ObisEorLimitersAttribut(str, 11);
                    var stCommand2 = DefinitionLibrary.stCommand.createStCommand(obisPower, 1);
                    stCommand2.signSetParameters = 1;
                    string obista1 = "000060030AFF";
                    // Same fixed template as in the click handler: obista1 twice, each occurrence
                    // followed by "12" and the two-byte hex of 2.
                    stCommand2.valueUanParameters = "020202020906" + obista1 +
                                                    "12" + BasicClass.intToHex2byte(Convert.ToInt32("02")) +
                                                    "02020906" + obista1 +
                                                    "12" + BasicClass.intToHex2byte(Convert.ToInt32("02"));
                    listLimitPowerParameters.Add(stCommand2);
                }

                List<Command> listResetAccessParameters1 = CreateCommnadHDLC.createCommandForConnection(
                                                             listLimitPowerParameters,
                                                             BasicClass.lastByteTypeFrame,
                                                             argument.clientAdress,
                                                             argument.serverAdress);

                // Runs to completion, so the completion message below appears only after these
                // limiter writes finish.
                class3.executeFlowCmmand(listResetAccessParameters1);
                argument.metosCircularProgressBar(0, 1);
            }

            // Shown on every path that gets past association and the scaler check, including when
            // the four-answer check skipped all the limit writes.
            MessageBox.Show("Запись параметров для сертификационной утилиты закончена", "Внимание!!!");
        }
    }
}
