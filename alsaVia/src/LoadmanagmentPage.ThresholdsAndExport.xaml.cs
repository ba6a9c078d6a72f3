/*
 * Reads limiter settings and threshold values from a meter, writes new thresholds and timer values
 * back, and exports the limiter and breaker grids of this WPF page to text and PDF files. The
 * limiter read, threshold read and threshold save handlers first run argument.SetReconAssociated
 * when it is set and stop if it returns non-zero. Every read or write then builds its own
 * ClassTasks from the connection settings in argument and sends command strings made of class id,
 * dotted code and attribute. Reads run asynchronously and decode their answers in awaiter
 * continuations into rows bound to dgrLimitrs or into text boxes. Writes wrap stCommand values
 * that carry a type prefix and a hex payload into frames through CreateCommnadHDLC and send them
 * synchronously. Export handlers copy grid item lists into DataTables and hand them to
 * DateTimeManagmentPage helpers.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using TPLLibrary;

namespace alsaVia {
    
    
    /// <summary>
    /// LoadmanagmentPage
    /// </summary>
    public partial class LoadmanagmentPage : global::System.Windows.Controls.Page, global::System.Windows.Markup.IComponentConnector {

        /// <summary>
        /// Reads the parameters of the limiter type chosen in cmbTypeLimiters and decodes them into
        /// ResultLimiters rows. A follow-up command derived from those rows may trigger a second
        /// read that supplies a scaler and text used to rescale some rows before the list is bound
        /// to dgrLimitrs. The method returns as soon as the first read starts; all decoding and
        /// grid updates happen in chained awaiter continuations.
        /// </summary>
        private void ReadLimitersParameters_Executed(object sender, global::System.Windows.Input.ExecutedRoutedEventArgs e) {
            List<DefinitionLibrary.resultRead> listResultRead03 = new List<DefinitionLibrary.resultRead>();
            List<DefinitionLibrary.ResultLimiters> ResultDecript = new List<DefinitionLibrary.ResultLimiters>();
            // The grid is emptied first, so a read that stops early or takes no display path
            // leaves it blank instead of showing the previous type's rows.
            dgrLimitrs.ItemsSource = null;

            // ObisEorLimiters is given the combo text, so an empty selection stops here with a
            // warning before any association or read work.
            if (string.IsNullOrEmpty(cmbTypeLimiters.Text))
            {
                MessageBox.Show("Не выбран тип ограничителя для чтения", "Внимание!!!");
                return;
            }
            if (argument.SetReconAssociated != null) {
                Task<int> task = new Task<int>(() => argument.SetReconAssociated(),CancellationToken.None);
                task.Start();
                // Reading Result blocks the calling thread until SetReconAssociated returns; any
                // non-zero code aborts the read with a warning.
                if (task.Result != 0) {
                    MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                    return;
                }
            }
            // A new ClassTasks is built for this read from the connection, addressing, attempt and
            // logging settings held in argument.
            ClassTasks tasks01 = new ClassTasks(argument.socket, argument.serialPort,
                argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);
            tasks01.CircularProgress = argument.metosCircularProgressBar;
            // Each string is expected as comma-separated class id, code and attribute; the decode
            // loop below splits on that shape.
            List<string> flowCommand01 = ObisEorLimiters(cmbTypeLimiters.Text);
            List<DefinitionLibrary.stCommand> flowstCommand01 = new List<DefinitionLibrary.stCommand>();
            foreach (string stringCommand in flowCommand01)
            {
                DefinitionLibrary.stCommand stCommand = DefinitionLibrary.stCommand.createStCommand(stringCommand, 1);
                flowstCommand01.Add(stCommand);
            }

            Task<List<DefinitionLibrary.AnswerResult>> awaitTask01 = tasks01.executeFlowCmmandAsync(flowCommand01);
            var awaiter01 = awaitTask01.GetAwaiter();
            // OnCompleted resumes on the captured synchronization context, which lets the
            // continuation set dgrLimitrs.ItemsSource directly; GetResult inside it rethrows any
            // exception the read task ended with.
            awaiter01.OnCompleted(() =>
            {
                List<DefinitionLibrary.resultRead> resultRead01 = new List<DefinitionLibrary.resultRead>();
                List<DefinitionLibrary.AnswerResult> result01 = awaiter01.GetResult();
                DecoderLibrary.fabricaDecoderClass fDecoder01 = DecoderLibrary.fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox);

                int indexSlot = 0;
                // Answers are decoded in the order returned, so positions in ResultDecript follow
                // the command order, minus any answers that are skipped.
                foreach (DefinitionLibrary.AnswerResult answerFlow in result01) {
                    DefinitionLibrary.ResultLimiters ResultLimiters = DefinitionLibrary.ResultLimiters.CreateResultLimiters();
                    ResultLimiters.dateTimeA = DateTime.Now.ToString();
                    string[] strWtriteCommand = answerFlow.WtriteCommand.describCommand.Split(new[] { ',' });
                    // Only commands with at least three fields are decoded; for
                    // "03,01.00.11.134.00.255,02" the class id is 3 and the attribute is 2.
                    if (strWtriteCommand.Length >= 3) {
                        int class_id = Convert.ToInt32(strWtriteCommand[0]);
                        int attributValue = Convert.ToInt32(strWtriteCommand[2]);
                        // The factory picks a decoder from the class id with slot index 0, since
                        // indexSlot is never changed here, and its dictionaries are filled before
                        // the name and decoder lookups use them.
                        DecoderLibrary.AbstraсtDecoderClass decoderTypeMeter = fDecoder01.createSpecificCDecoder(indexSlot, class_id);
                        decoderTypeMeter.createAllDictionary();
                        ResultLimiters.nameParameter = decoderTypeMeter.metodNameParametersToMetod(answerFlow.WtriteCommand.describCommand, 1);
                        ResultLimiters.obisKod = answerFlow.WtriteCommand.describCommand;
                        ResultLimiters.numberAttribut = attributValue;
                        DefinitionLibrary.dgDecoderMetod metodDecoder = decoderTypeMeter.MetodDecoder(answerFlow.WtriteCommand.describCommand, 1);
                        // A row is added only when a decoder delegate exists, so an unknown
                        // command shifts every later row down one index, which matters for the
                        // fixed indexes used further on.
                        if (metodDecoder != null) {
                            string dataForDecoder = DefinitionLibrary.BasicClass.massivByteToString(answerFlow.ReadAnswer);
                            ResultLimiters.valueParameter = metodDecoder(dataForDecoder);
                            ResultDecript.Add(ResultLimiters);
                        }
                    }
                }
                // After decoding, attribute 7 rows get a fixed display name whenever the page
                // field modeControlRead is above 4: mode 5 renames them, while mode 4 keeps the
                // decoder's name.
                foreach (DefinitionLibrary.ResultLimiters item in ResultDecript)
                {
                    if (item.numberAttribut == 7 & modeControlRead > 4)
                    {
                        item.nameParameter = "Таймаут автовключения";
                    }
                }

                // The progress indicator is reset once the first read has been decoded, before any
                // follow-up read starts.
                if (argument.metosCircularProgressBar != null)
                {
                    argument.metosCircularProgressBar(0, 1);
                }
                // Read0003Atribut03 turns the decoded rows into a follow-up command string. An
                // empty result means no follow-up; otherwise its first comma field picks the class
                // 3 path, which reads a scaler, or the class 1 path.
                string strCommand = Read0003Atribut03(ResultDecript);
                if (!string.IsNullOrEmpty(strCommand))
                {
                    string[] dataprofil = strCommand.Split(new[] { ',' });
                    if (Convert.ToInt32(dataprofil[0]) == 3)
                    {
                        // For class 3 the same code is also read at attribute 02, so
                        // "03,01.00.91.07.132.255,03" yields "03,01.00.91.07.132.255,02". Both
                        // strings are sent, the original first.
                        string strCommandProfil = dataprofil[0] + ',' + dataprofil[1] + ',' + "02";
                        List<DefinitionLibrary.stCommand> resStringProfil = new List<DefinitionLibrary.stCommand>();
                        DefinitionLibrary.stCommand stprofil = DefinitionLibrary.stCommand.createStCommand(strCommand, 1);
                        resStringProfil.Add(stprofil);
                        var stringCommandProfil = new List<string>();
                        stringCommandProfil.Add(strCommand);
                        stringCommandProfil.Add(strCommandProfil);

                        ClassTasks tasksProfil = new ClassTasks(argument.socket, argument.serialPort,
                            argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);
                        tasksProfil.CircularProgress = argument.metosCircularProgressBar;
                        // The follow-up read is started from inside the first continuation, so it
                        // begins only after the first list has been fully decoded.
                        Task<List<DefinitionLibrary.AnswerResult>> awaitTask03 = tasksProfil.executeFlowCmmandAsync(stringCommandProfil);
                        var awaiter03 = awaitTask03.GetAwaiter();
                        awaiter03.OnCompleted(() =>
                        {
                            List<DefinitionLibrary.AnswerResult> result03 = awaiter03.GetResult();

                            foreach (DefinitionLibrary.AnswerResult answerFlow in result03)
                            {
                                DefinitionLibrary.resultRead ResultLimiters03 = new DefinitionLibrary.resultRead();
                                ResultLimiters03.dateParameters = DateTime.Now.ToString();
                                string[] strWtriteCommand = answerFlow.WtriteCommand.describCommand.Split(new[] { ',' });
                                if (strWtriteCommand.Length >= 3)
                                {
                                    int class_id = Convert.ToInt32(strWtriteCommand[0]);
                                    // Follow-up answers always use decoderClassidG3, whatever
                                    // class id the command carries.
                                    DecoderLibrary.decoderClassidG3 decoderTypeMeter03 = new DecoderLibrary.decoderClassidG3();
                                    decoderTypeMeter03.createAllDictionary();
                                    ResultLimiters03.nameParameter = decoderTypeMeter03.metodNameParametersToMetod(answerFlow.WtriteCommand.describCommand, 1);
                                    ResultLimiters03.descriptionParameter = answerFlow.WtriteCommand.describCommand;
                                    DefinitionLibrary.dgDecoderMetod metodDecoder = decoderTypeMeter03.MetodDecoder(answerFlow.WtriteCommand.describCommand, 1);
                                    string dataForDecoder = DefinitionLibrary.BasicClass.massivByteToString(answerFlow.ReadAnswer);
                                    ResultLimiters03.valueParameter = metodDecoder(dataForDecoder);
                                    listResultRead03.Add(ResultLimiters03);
                                }
                            }
                            // Only the first decoded follow-up answer is used. Its value is split
                            // on commas into a power-of-ten exponent in field 0 and text in field
                            // 1, which is appended after each scaled number.
                            if (listResultRead03.Count > 0)
                            {
                                string dlValueParameterG3 = listResultRead03[0].valueParameter;
                                string[] dataValueParameterG3 = listResultRead03[0].valueParameter.Split(new[] { ',' });
                                string dlMaxReadOutPeriod = string.Empty;
                                if (dataValueParameterG3.Length < 2)
                                {
                                    dlMaxReadOutPeriod = listResultRead03[0].descriptionParameter;
                                }
                                double testParseDouble;
                                // If field 0 is not a number, rows 2 and 3 are blanked instead of
                                // scaled.
                                bool testCode = double.TryParse(dataValueParameterG3[0], out testParseDouble);
                                double unitWorth = 0;
                                if (testCode)
                                {
                                    double in03 = Convert.ToDouble(dataValueParameterG3[0]);
                                    // The exponent becomes the multiplier: field 0 "-2" gives
                                    // 10^-2 = 0.01, so a row 2 value of "23000" becomes "230"
                                    // followed by three spaces and field 1.
                                    unitWorth = Math.Pow(10, in03);
                                    try
                                    {
                                        // Row 2 is scaled inside a try. A non-numeric row 2, or a
                                        // value with no field 1, throws; the exception text and
                                        // the row's raw value go to the log callback, and rows 2
                                        // and 3 are cleared.
                                        double value = Convert.ToDouble(ResultDecript[2].valueParameter) * unitWorth;
                                        string stringValue = value.ToString() + "   " + dataValueParameterG3[1];
                                        ResultDecript[2].valueParameter = stringValue;
                                    }
                                    catch (System.SystemException ex)
                                    {
                                        if (argument.metodAddItemListBox != null)
                                        {
                                            argument.metodAddItemListBox(ex.Message + ex.Source + ex.StackTrace.ToString() + ResultDecript[2].valueParameter);
                                        }
                                        ResultDecript[2].valueParameter = "";
                                        ResultDecript[3].valueParameter = "";
                                    }
                                }
                                else
                                {
                                    ResultDecript[2].valueParameter = "";
                                    ResultDecript[3].valueParameter = "";
                                }
                                double testPDcPCSB;
                                // Both rows must parse as numbers for the scaling branch. If row 3
                                // was blanked above, the test fails and only row 4 is cleared
                                // below.
                                testCode = double.TryParse(ResultDecript[3].valueParameter, out testPDcPCSB) && double.TryParse(ResultDecript[4].valueParameter, out testPDcPCSB);
                                if (testCode == true)
                                {
                                    // Rows 3 and 4 use the same multiplier as row 2. They are
                                    // scaled only when rows 3 and 4 parse as numbers. When the scaler
                                    // did not parse, unitWorth stays 0 and the products come out
                                    // as 0.
                                    double value = Convert.ToDouble(ResultDecript[3].valueParameter) * unitWorth;
                                    string stringValueP = value.ToString() + "   " + dataValueParameterG3[1];
                                    ResultDecript[3].valueParameter = stringValueP;
                                    double value2 = Convert.ToDouble(ResultDecript[4].valueParameter) * unitWorth;
                                    string stringValueX2 = value2.ToString() + "   " + dataValueParameterG3[1];
                                    ResultDecript[4].valueParameter = stringValueX2;
                                    // Rows 5 and 6 get the suffix "  с" here and in every other
                                    // branch reached when the follow-up command's class is 1 or 3.
                                    string dsValuetPDc = ResultDecript[5].valueParameter + "  с";
                                    ResultDecript[5].valueParameter = dsValuetPDc;
                                    string dsValuetPDcPC = ResultDecript[6].valueParameter + "  с";
                                    ResultDecript[6].valueParameter = dsValuetPDcPC;
                                }
                                else
                                {
                                    ResultDecript[4].valueParameter = "";
                                    string dsValuetPDc = ResultDecript[5].valueParameter + "  с";
                                    ResultDecript[5].valueParameter = dsValuetPDc;
                                    string dsValuetPDcPC = ResultDecript[6].valueParameter + "  с";
                                    ResultDecript[6].valueParameter = dsValuetPDcPC;
                                }
                                // The list is bound only after all scaling and suffixing, so the
                                // grid never shows the half-processed rows.
                                dgrLimitrs.ItemsSource = ResultDecript;
                                argument.metosCircularProgressBar(0, 1);
                            }
                            else {
                                // With no decodable follow-up answer, rows 2 to 4 keep their
                                // decoded values unscaled.
                                string dsValuetPDc = ResultDecript[5].valueParameter + "  с";
                                ResultDecript[5].valueParameter = dsValuetPDc;
                                string dsValuetPDcPC = ResultDecript[6].valueParameter + "  с";
                                ResultDecript[6].valueParameter = dsValuetPDcPC;
                                dgrLimitrs.ItemsSource = ResultDecript;
                                argument.metosCircularProgressBar(0, 1);
                            }
                        dgrLimitrs.ItemsSource = ResultDecript;
                    });
                    }

                    // The class 1 path sends nothing more: it only appends the suffix to rows 5
                    // and 6 and shows the list. A first field other than 1 or 3 leaves the grid
                    // with the null source set at the start.
                    if (Convert.ToInt32(dataprofil[0]) == 1)
                    {
                        string dsValuetPDc = ResultDecript[5].valueParameter + "  с";
                        ResultDecript[5].valueParameter = dsValuetPDc;
                        string dsValuetPDcPC = ResultDecript[6].valueParameter + "  с";
                        ResultDecript[6].valueParameter = dsValuetPDcPC;
                        dgrLimitrs.ItemsSource = ResultDecript;
                    }
                }
                else
                {
                    // When Read0003Atribut03 returns an empty string, the rows are shown as
                    // decoded, without scaling or suffixes.
                    dgrLimitrs.ItemsSource = ResultDecript;
                }
            });

        }
        /// <summary>
        /// The threshold read command is always enabled.
        /// </summary>
        private void ReadThresholdValueLimiuters_CanExecuted(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e) {
            e.CanExecute = true;
        }

        /// <summary>
        /// Sends nine fixed read commands and fills the limiter text boxes from the decoded
        /// answers. The read starts asynchronously; decoding and text-box updates run in the
        /// awaiter continuation.
        /// </summary>
        private void ReadThresholdValueLimiuters_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
            // Progress and the log list are reset before anything else, so they are cleared even
            // when association recovery then fails.
            argument.metosCircularProgressBar(0, 1);
            argument.metodClearListBox();
            if (argument.SetReconAssociated != null) {
                Task<int> task = new Task<int>(() => argument.SetReconAssociated(), CancellationToken.None);
                task.Start();
                if (task.Result != 0) {
                    MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                    return;
                }
            }
            ClassTasks tasks01 = new ClassTasks(argument.socket, argument.serialPort,
                argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);
            tasks01.CircularProgress = argument.metosCircularProgressBar;
            // Commands come in pairs of attributes 02 and 03 for each code, plus one class 71
            // command at attribute 04. Answers are matched to text boxes by decoded text, not by
            // position.
            List<string> flowCommand01 = new List<string>();
            flowCommand01.Add("03,01.00.11.134.00.255,02");
            flowCommand01.Add("03,01.00.11.134.00.255,03");
            flowCommand01.Add("03,01.00.12.134.00.255,02");
            flowCommand01.Add("03,01.00.12.134.00.255,03");
            flowCommand01.Add("03,00.00.96.51.03.255,03");
            flowCommand01.Add("03,00.00.96.51.03.255,02");
            flowCommand01.Add("03,01.00.91.07.132.255,03");
            flowCommand01.Add("03,01.00.91.07.132.255,02");
            flowCommand01.Add("71,00.00.17.00.05.255,04");

            List<DefinitionLibrary.stCommand> flowstCommand01 = new List<DefinitionLibrary.stCommand>();
            foreach (string stringCommand in flowCommand01)
            {
                DefinitionLibrary.stCommand stCommand = DefinitionLibrary.stCommand.createStCommand(stringCommand, 1);
                flowstCommand01.Add(stCommand);
            }
            tasks01.maxRecord = flowCommand01.Count;
            // MainWindow.endAsyncTask is raised to 1 just before the read starts and lowered to 0
            // at the end of the continuation, both on success and on a caught SystemException.
            MainWindow.endAsyncTask = 1;
            Task<List<DefinitionLibrary.AnswerResult>> awaitTask01 = tasks01.executeFlowCmmandAsync(flowCommand01);
            var awaiter01 = awaitTask01.GetAwaiter();
            awaiter01.OnCompleted(() =>
            {
                try
                {
                    List<DefinitionLibrary.resultRead> resultRead01 = new List<DefinitionLibrary.resultRead>();
                    // GetResult rethrows a failed read inside the try, so the catch below reports
                    // it and still lowers the flag.
                    List<DefinitionLibrary.AnswerResult> result01 = awaiter01.GetResult();

                    foreach (DefinitionLibrary.AnswerResult answerFlow in result01)
                    {
                        DefinitionLibrary.resultRead ResultLimiters = new DefinitionLibrary.resultRead();
                        ResultLimiters.dateParameters = DateTime.Now.ToString();
                        string[] strWtriteCommand = answerFlow.WtriteCommand.describCommand.Split(new[] { ',' });
                        if (strWtriteCommand.Length >= 3)
                        {
                            int class_id = Convert.ToInt32(strWtriteCommand[0]);
                            // A fresh factory is created for every answer, and the decoder is
                            // picked by class id with slot 0.
                            DecoderLibrary.AbstraсtDecoderClass decoderTypeMeter = DecoderLibrary.fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox).createSpecificCDecoder(0, class_id);
                            decoderTypeMeter.createAllDictionary();
                            ResultLimiters.nameParameter = decoderTypeMeter.metodNameParametersToMetod(answerFlow.WtriteCommand.describCommand, 1);
                            ResultLimiters.descriptionParameter = answerFlow.WtriteCommand.describCommand;
                            DefinitionLibrary.dgDecoderMetod metodDecoder = decoderTypeMeter.MetodDecoder(answerFlow.WtriteCommand.describCommand, 1);
                            string dataForDecoder = DefinitionLibrary.BasicClass.massivByteToString(answerFlow.ReadAnswer);
                            // If no decoder delegate exists, this call throws
                            // NullReferenceException, which the catch reports in a message box.
                            ResultLimiters.valueParameter = metodDecoder(dataForDecoder);
                            resultRead01.Add(ResultLimiters);
                        }
                    }

                    // DriverResults post-processes the decoded list. Rows are matched by exact
                    // text, so a box is filled only if a matching row is present, and a later
                    // match overwrites an earlier one.
                    foreach (DefinitionLibrary.resultRead couple in DriverResults.createDriverResults().riverResults(resultRead01))
                    {
                        if (couple.nameParameter == "Значение ограничителя по току")
                        {
                            tbxLimiterCurrentRead.Text = couple.valueParameter;
                        }
                        if (couple.nameParameter == "Значение ограничителя по напряяжению")
                        {
                            tbxLimiterVoltageRead.Text = couple.valueParameter;
                        }
                        if (couple.nameParameter == "По магнитному полю")
                        {
                            tbxLimiterMagneticFieldRead.Text = couple.valueParameter;
                        }
                        // The unbalance and temperature rows are matched on descriptionParameter
                        // rather than on name; the temperature match uses the full command string
                        // that the decode loop stored there.
                        if (couple.descriptionParameter == "Не баланс токов")
                        {
                            tbxLimiterUbbalanceRead.Text = couple.valueParameter;
                        }
                        if (couple.descriptionParameter == "71,00.00.17.00.05.255,04")
                        {
                            tbxLimiterTemperatureRead.Text = couple.valueParameter;
                        }
                    }
                    MainWindow.endAsyncTask = 0;
                }
                catch (System.SystemException ex)
                {
                    MessageBox.Show(ex.Message + ex.Source + ex.StackTrace.ToString());
                    MainWindow.endAsyncTask = 0;
                }
                return;
            });
        }

        /// <summary>
        /// The threshold save command is always enabled.
        /// </summary>
        private void SaveThresholdValueLimiuters_CanExecuted(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e) {
            e.CanExecute = true;
        }

        /// <summary>
        /// Writes the thresholds typed into the save boxes. Each valid non-empty box adds one write
        /// command; invalid entries are reported and skipped, while the valid ones are still sent
        /// together in one synchronous batch at the end.
        /// </summary>
        private void SaveThresholdValueLimiuters_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
            // The & joins all four checks, so the handler stops only when every save box is empty.
            if (string.IsNullOrEmpty(tbxLimiterCurrentSave.Text) &
                string.IsNullOrEmpty(tbxLimiterVoltageSave.Text) &
                string.IsNullOrEmpty(tbxLimiterUbbalanceSave.Text) &
                string.IsNullOrEmpty(tbxLimiterTemperatureSave.Text)) {
                MessageBox.Show("нет значений порогов для записи");
                return;
            }
            if (argument.SetReconAssociated != null) {
                Task<int> task = new Task<int>(() => argument.SetReconAssociated(), CancellationToken.None);
                task.Start();
                if (task.Result != 0) {
                    MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                    return;
                }
            }
            List<DefinitionLibrary.stCommand> listCommand = new List<DefinitionLibrary.stCommand>();
            ClassTasks tasksW = new ClassTasks(argument.socket, argument.serialPort,
                argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);
            tasksW.CircularProgress = argument.metosCircularProgressBar;
            // maxRecord is fixed at 5, whatever number of writes is actually queued.
            tasksW.maxRecord = 5;

            if (!string.IsNullOrEmpty(tbxLimiterCurrentSave.Text)) {
                List<string> listWriteCurrent = new List<string>();
                listWriteCurrent.Add("03,01.00.11.134.00.255,02");
                byte numberWriteSetting;
                // byte.TryParse accepts 0 to 255 only; "300" or "-1" fails, shows a warning and
                // queues no current write.
                if (byte.TryParse(tbxLimiterCurrentSave.Text, out numberWriteSetting)) {
                    string outputString = DefinitionLibrary.BasicClass.intToHex1byte((int)numberWriteSetting);
                    DefinitionLibrary.stCommand stCommand = DefinitionLibrary.stCommand.createStCommand(listWriteCurrent[0], 1);
                    stCommand.signSetParameters = 1;
                    // The write command is created from its read string with signSetParameters =
                    // 1; the payload is "11" followed by intToHex1byte's text for the value, and
                    // the voltage write below uses the same form.
                    stCommand.valueUanParameters = "11" + outputString;
                    listCommand.Add(stCommand);
                } else {
                    MessageBox.Show("Введено неверное значение лимита по току");
                }
            }
            if (!string.IsNullOrEmpty(tbxLimiterVoltageSave.Text)) {
                List<string> listWriteVoltage = new List<string>();
                listWriteVoltage.Add("03,01.00.12.134.00.255,02");
                byte numberWriteSetting;
                if (byte.TryParse(tbxLimiterVoltageSave.Text, out numberWriteSetting)) {
                    string outputString = DefinitionLibrary.BasicClass.intToHex1byte((int)numberWriteSetting);
                    DefinitionLibrary.stCommand stCommand = DefinitionLibrary.stCommand.createStCommand(listWriteVoltage[0], 1);
                    stCommand.signSetParameters = 1;
                    stCommand.valueUanParameters = "11" + outputString;
                    listCommand.Add(stCommand);
                } else {
                    MessageBox.Show("Введено неверное значение лимита по напряжению");
                }
            }

            // The unbalance threshold needs the device's scaler, so attribute 03 of its code is
            // read synchronously first and decoded with decoderClassidG3.
            if (!string.IsNullOrEmpty(tbxLimiterUbbalanceSave.Text)) {
                List<string> listReadUbbalance = new List<string>();
                listReadUbbalance.Add("03,01.00.91.07.132.255,03");
                DefinitionLibrary.resultRead resulGet = new DefinitionLibrary.resultRead();
                List<DefinitionLibrary.AnswerResult> answerResult = tasksW.executeFlowCmmand(listReadUbbalance);
                // Only a single answer is decoded; otherwise resulGet keeps the values it was
                // constructed with.
                if (answerResult.Count == 1) {
                    resulGet.dateParameters = DateTime.Now.ToString();
                    string[] strWtriteCommand = answerResult[0].WtriteCommand.describCommand.Split(new[] { ',' });
                    int in03 = Convert.ToInt32(strWtriteCommand[0]);
                    DecoderLibrary.decoderClassidG3 decoderTypeMeter = new DecoderLibrary.decoderClassidG3();
                    decoderTypeMeter.createAllDictionary();
                    resulGet.nameParameter = decoderTypeMeter.metodNameParametersToMetod(answerResult[0].WtriteCommand.describCommand, 1);
                    resulGet.descriptionParameter = answerResult[0].WtriteCommand.describCommand;
                    DefinitionLibrary.dgDecoderMetod metodDecoder = decoderTypeMeter.MetodDecoder(answerResult[0].WtriteCommand.describCommand, 1);
                    string dataForDecoder = DefinitionLibrary.BasicClass.massivByteToString(answerResult[0].ReadAnswer);
                    resulGet.valueParameter = metodDecoder(dataForDecoder);
                }

                // Field 0 of the decoded value is the exponent, and the write goes ahead only when
                // the value has at least two comma fields.
                string[] dataValueParameterG3 = resulGet.valueParameter.Split(new[] { ',' });
                if (dataValueParameterG3.Length > 1)
                {
                    Int16 parameterG03 = Convert.ToInt16(dataValueParameterG3[0]);
                    // The entered value is divided by 10^exponent and truncated toward zero:
                    // exponent 1 gives 10, so input 57 becomes 5.7 and is sent as 5.
                    double worthG03 = Math.Pow(10, (double)parameterG03);
                    List<string> listWriteUbbalance = new List<string>();
                    listWriteUbbalance.Add("03,01.00.91.07.132.255,02");
                    try
                    {
                        // Convert.ToInt32 throws on text that is not a whole number or lies
                        // outside Int32; the bare catch turns that into a warning, and the
                        // unbalance write is skipped.
                        Int32 parameter = Convert.ToInt32(tbxLimiterUbbalanceSave.Text);
                        parameter = (Int32)(parameter / worthG03);
                        if (parameter < (UInt32)0xffffffff)
                        {

                            string outputString = DefinitionLibrary.BasicClass.intToHex4byte(parameter);
                            DefinitionLibrary.stCommand stCommand = DefinitionLibrary.stCommand.createStCommand(listWriteUbbalance[0], 1);
                            stCommand.signSetParameters = 1;
                            // The payload is "06" followed by the four-byte hex from
                            // intToHex4byte, written to attribute 02 of the same code.
                            stCommand.valueUanParameters = "06" + outputString;
                            listCommand.Add(stCommand);
                        }
                        else
                        {
                            MessageBox.Show("Значение лимита по небалансу токов больше макимально допустимого", "Внимание!!!");
                        }
                    }
                    catch
                    {
                        MessageBox.Show("Введено неверное значение лимита по небалансу токов", "Внимание!!!");
                    }
                }
            }

            if (!string.IsNullOrEmpty(tbxLimiterTemperatureSave.Text)) {
                List<string> listWriteTemperature = new List<string>();
                List<string> listReadTemperature = new List<string>();
                listReadTemperature.Add("71,00.00.17.00.05.255,04");
                sbyte numberWriteSetting;
                // sbyte.TryParse accepts -128 to 127; a value outside that range, or non-numeric
                // text, shows a warning and skips the temperature write.
                if (sbyte.TryParse(tbxLimiterTemperatureSave.Text, out numberWriteSetting)) {
                    string outputString = DefinitionLibrary.BasicClass.intToHex1byte((int)numberWriteSetting);
                    // The temperature write reuses the class 71 command string at attribute 04,
                    // the same one the threshold read sends, with the payload "0F" plus the
                    // one-byte hex.
                    DefinitionLibrary.stCommand stCommand = DefinitionLibrary.stCommand.createStCommand(listReadTemperature[0], 1);
                    stCommand.signSetParameters = 1;
                    stCommand.valueUanParameters = "0F" + outputString;
                    listCommand.Add(stCommand);
                } else {
                    MessageBox.Show("Введено неверное значение по температуре токов (должно бытть- 16 разрядным со знаком)", "Внимание!!!");
                }
            }

            // All queued stCommands are wrapped into frames with lastByteTypeFrame and the client
            // and server addresses, then sent synchronously on the calling thread.
            List<DefinitionLibrary.Command> flowRecord = DefinitionLibrary.CreateCommnadHDLC.createCommandForConnection(listCommand, DefinitionLibrary.BasicClass.lastByteTypeFrame, argument.clientAdress, argument.serverAdress);
            tasksW.executeFlowCmmand(flowRecord);
            argument.metosCircularProgressBar(0, 1);
            // The finish message appears whether or not any command was queued, even after a
            // warning for every box.
            MessageBox.Show("Процесс записи параметров закончен", "Внимание!!!");
        }

        /// <summary>
        /// Writes the auto-reconnect timer (0.0.96.98.0.255) and its initial value (0.0.96.98.2.255), in seconds,
        /// each in the data type its read gives; a box that is not a number is refused.
        /// </summary>
        private void btnSaveAuto_Click(object sender, System.Windows.RoutedEventArgs e) {
            // Unlike the threshold handlers, this one does not call SetReconAssociated before
            // reading and writing.
            ClassTasks tasksW = new ClassTasks(argument.socket, argument.serialPort,
                argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);
            List<DefinitionLibrary.stCommand> listCommand = new List<DefinitionLibrary.stCommand>();
            // The two boxes are handled in turn, each paired with the command string it is read
            // and written through.
            foreach (var (box, obis) in new[] { (tbxAutoParameters, "01,00.00.96.98.00.255,02"), (tbxInitialValue, "01,00.00.96.98.02.255,02") }) {
                // An empty box is skipped without sending any read.
                if (string.IsNullOrEmpty(box.Text)) continue;
                uint value;
                // The current value is read only after the text parses as uint. On a parse failure
                // value is 0, no read is sent, and the empty answer leads to the refusal below.
                List<DefinitionLibrary.AnswerResult> read = uint.TryParse(box.Text, out value) ? tasksW.executeFlowCmmand(new List<string> { obis }) : null;
                string answer = read != null && read.Count == 1 ? DefinitionLibrary.BasicClass.massivByteToString(read[0].ReadAnswer) : string.Empty;
                // The data type code is found by searching the answer hex for "E6E700",
                // titleNormalAnswer and "00"; the two characters 14 positions after the start of
                // the match are taken as that code.
                int at = answer.IndexOf("E6E700" + DefinitionLibrary.BasicClass.titleNormalAnswer + "00");
                // LenValueToStringPresent turns the type code into the number of hex digits the
                // value must fit; with no match the width is 0.
                int width = at < 0 ? 0 : DefinitionLibrary.BasicClass.LenValueToStringPresent((int)DefinitionLibrary.BasicClass.HexToInt(answer.Substring(at + 14, 2)));
                // The value is zero-padded to that width: width 4 turns 300 into "012C", while
                // 70000 gives "11170", five digits, and is refused.
                string hex = value.ToString("X" + width);
                if (width == 0 || hex.Length > width) {
                    MessageBox.Show("Введено неверное значение таймера автовключения: " + box.Text, "Внимание!!!");
                    continue;
                }
                DefinitionLibrary.stCommand stCommand = DefinitionLibrary.stCommand.createStCommand(obis, 1);
                stCommand.signSetParameters = 1;
                stCommand.valueUanParameters = answer.Substring(at + 14, 2) + hex;
                listCommand.Add(stCommand);
            }
            // Commands from both boxes go out in one synchronous batch, which is sent even when
            // both boxes were skipped, and the finish message follows in every case.
            tasksW.executeFlowCmmand(DefinitionLibrary.CreateCommnadHDLC.createCommandForConnection(listCommand, DefinitionLibrary.BasicClass.lastByteTypeFrame, argument.clientAdress, argument.serverAdress));
            MessageBox.Show("Процесс записи параметров закончен", "Внимание!!!");
        }

        private void TXTFileSelRow_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
        }

        private void TXTFiledgLimitrs_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {

        }

        private void PDFFileLimiters_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
            // Passes the full dgrLimitrs table to CopyDataTableToTxtFile without a type name; an
            // unbound grid passes null.
            DateTimeManagmentPage.CopyDataTableToTxtFile(this.CopyToDataTableAllRecord(dgrLimitrs));
        }
        #region File
        private void TXTLimitersFile_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
            DataTable Tb = this.CopyToDataTableAllRecord(dgrLimitrs);
            // The selected limiter type is passed along with the table when present; otherwise the
            // one-argument overload is used.
            if (!string.IsNullOrEmpty(cmbTypeLimiters.Text))
            {
                DateTimeManagmentPage.CopyDataTableToTxtFile(Tb, cmbTypeLimiters.Text);
            }
            else
            {
                DateTimeManagmentPage.CopyDataTableToTxtFile(Tb);
            }
        }
        #endregion
        private void TXTLimitersFile_Executed_1(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {

        }

        private void PDFFile_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
            // The PDF title is the selected limiter type followed by " TypeLimiters", and the grid
            // itself is passed rather than a DataTable copy.
            DateTimeManagmentPage.CreatePdfFile(ArgumentPDF.createArgumentPDF(cmbTypeLimiters.Text + " TypeLimiters", this.dgrLimitrs, null, null));
        }
        /// <summary>
        /// Copies every ResultLimiters row of the grid into a DataTable whose columns come from
        /// CreateDataTable for that grid. Column 0 gets the attribute number, 1 the value, 2 the
        /// name and 3 the read time, so the table needs at least four columns. The cast requires
        /// ItemsSource to be a List of ResultLimiters; any other source type throws
        /// InvalidCastException.
        /// </summary>
        public System.Data.DataTable CopyToDataTableAllRecord(System.Windows.Controls.DataGrid x) {
            //Creates new DataTable instance.
            System.Data.DataTable dt = DateTimeManagmentPage.CreateDataTable(x);
            //Checks whether DataGrids ItemsSource property is null.
            if (x.ItemsSource == null) {
                // An unbound grid yields null rather than an empty table, and the export handlers
                // pass that null on.
                return null;
            }
            List<DefinitionLibrary.ResultLimiters>
            resultHDLCBreacker = (List<DefinitionLibrary.ResultLimiters>)x.ItemsSource;
            for (int j = 0; j < resultHDLCBreacker.Count; j++) {
                //Creates new DataRow instance.
                System.Data.DataRow dataRow = dt.NewRow();
                dataRow[2] = resultHDLCBreacker[j].nameParameter;
                dataRow[1] = resultHDLCBreacker[j].valueParameter;
                dataRow[0] = resultHDLCBreacker[j].numberAttribut;
                dataRow[3] = resultHDLCBreacker[j].dateTimeA;
                //Add created DataRow to the DataTable.
                dt.Rows.Add(dataRow);
            }
            return dt;
        }
        /// <summary>
        /// Performs the same copy as CopyToDataTableAllRecord but leaves out the read-time column,
        /// so three columns are enough.
        /// </summary>
        public System.Data.DataTable CopyToDataTableHDLCResult(System.Windows.Controls.DataGrid x)
        {
            //Creates new DataTable instance.
            System.Data.DataTable dt = DateTimeManagmentPage.CreateDataTable(x);
            //Checks whether DataGrids ItemsSource property is null.
            if (x.ItemsSource == null)
            {
                return null;
            }
            List<DefinitionLibrary.ResultLimiters>
            resultHDLCBreacker = (List<DefinitionLibrary.ResultLimiters>)x.ItemsSource;
            for (int j = 0; j < resultHDLCBreacker.Count; j++)
            {
                //Creates new DataRow instance.
                System.Data.DataRow dataRow = dt.NewRow();
                dataRow[2] = resultHDLCBreacker[j].nameParameter;
                dataRow[1] = resultHDLCBreacker[j].valueParameter;
                dataRow[0] = resultHDLCBreacker[j].numberAttribut;
                //Add created DataRow to the DataTable.
                dt.Rows.Add(dataRow);
            }
            return dt;
        }
        /// <summary>
        /// Copies a grid bound to a List of ResultHDLC. Here column 1 holds the name and column 2
        /// the value, the reverse of the ResultLimiters copies.
        /// </summary>
        public System.Data.DataTable CopyToDataTableBreacker(System.Windows.Controls.DataGrid x)
        {
            //Creates new DataTable instance.
            System.Data.DataTable dt = DateTimeManagmentPage.CreateDataTable(x);
            //Checks whether DataGrids ItemsSource property is null.
            if (x.ItemsSource == null)
            {
                return null;
            }
            List<DefinitionLibrary.ResultHDLC>
            resultHDLCBreacker = (List<DefinitionLibrary.ResultHDLC>)x.ItemsSource;
            for (int j = 0; j < resultHDLCBreacker.Count; j++)
            {
                //Creates new DataRow instance.
                System.Data.DataRow dataRow = dt.NewRow();
                dataRow[0] = resultHDLCBreacker[j].numberAttribut;
                dataRow[1] = resultHDLCBreacker[j].nameParameter;
                dataRow[2] = resultHDLCBreacker[j].valueParameter;
                //Add created DataRow to the DataTable.
                dt.Rows.Add(dataRow);
            }
            return dt;
        }

        private void PDFFilebracker_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
            // The breaker PDF is built from gcHDLCSetting and titled with the limiter type text
            // plus " ModeBreacker".
            DateTimeManagmentPage.CreatePdfFile(ArgumentPDF.createArgumentPDF(cmbTypeLimiters.Text + " ModeBreacker", this.gcHDLCSetting, null, null));
        }

        private void CanPDFFilebracker_Executed(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e) {
            // The breaker PDF command is always enabled.
            e.CanExecute = true;
        }

        private void SyretecTXTFileBreacker_executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) {
            // Exports gcHDLCSetting through CopyToDataTableBreacker, always passing the combo
            // text, even when it is empty.
            DateTimeManagmentPage.CopyDataTableToTxtFile(CopyToDataTableBreacker(this.gcHDLCSetting), this.cmbTypeLimiters.Text);
        }

        private void CanSyretecTXTFileBreacker_executed(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e) {
            // The breaker text export command is always enabled.
            e.CanExecute = true;
        }

    }
}

#pragma warning restore 1591
