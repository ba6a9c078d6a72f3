/*
 * Reads and writes a load-management disconnector's settings on this page through two button
 * handlers that share one pattern. Each handler resets the progress bar and log, builds a command
 * batch, runs it through a `TPLLibrary.ClassTasks` instance and decodes the answers in a
 * continuation attached with `GetAwaiter().OnCompleted`. The read handler fills `gcHDLCSetting`
 * with `ResultHDLC` rows and sets the `Imax` and `Unom` fields from a second pass over class-03
 * entries. Both handlers store the control mode in `modeControlRead` and relabel `labelMode` by
 * the same threshold of 5.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents.DocumentStructures;
using DecoderLibrary;
using System.Windows.Threading;

namespace alsaVia
{
    /// <summary>
    /// Логика взаимодействия для Loadmanagment.xaml
    /// </summary>
    public partial class LoadmanagmentPage : Page
    {
        /// <summary>
        /// Reads the manual-breaker parameter list and shows the decoded values in the settings
        /// grid, with the time field labelled by the current control mode.
        /// </summary>
        private void btnReadStateManualBreaker_Click(object sender, RoutedEventArgs e)
        {
            // A value of 1 means another measurement run is active, so the handler leaves before
            // it clears the log or the grid.
            if (DefinitionLibrary.BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }
            argument.metosCircularProgressBar(0, 1);
            argument.metodClearListBox();
            // Starts at -1 so that, when no `TestConnectProfil` delegate is set, the check below
            // treats the association as not established.
            int permission = -1;
            //Если есть алгоритм установки ассоциации то, выполнить его
            if (argument.TestConnectProfil != null)
            {
                // The association check takes the single-line and multi-line log callbacks, and
                // its return code is echoed into the log.
                permission = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);

                argument.metodAddItemListBox(permission.ToString());
            }

            // Any nonzero code counts as a failure, and the handler then tries once more before it
            // gives up.
            if (permission != 0)
            {
                //Попытка востановить ассоциацию
                if (argument.ReconnectProfil != null)
                {
                    // The second attempt runs only when `ReconnectProfil` is set and its code is
                    // logged as well. A nonzero code stops the handler, while a null
                    // `ReconnectProfil` lets the read go ahead anyway.
                    int permission1 = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                    argument.metodAddItemListBox(permission1.ToString());
                    if (permission1 != 0)
                    {
                        MessageBox.Show("Ассоциацию восстановить не удалось");
                        return;
                    }
                }
            }
            // Unbinding the grid first keeps old rows from showing while the new batch runs.
            gcHDLCSetting.ItemsSource = null;
            // The task runner gets the open transport (socket or serial port), the HDLC client and
            // server addresses, the retry count and the log callbacks.
            TPLLibrary.ClassTasks classTasks = new TPLLibrary.ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox
             , argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts
             , argument.nextReading);

            List<string> inCommands = new List<string>();

            // Each command string has three comma-separated fields, as in
            // "70,00.00.96.03.10.255,02". The first field selects the decoder and the third is the
            // attribute number.
            inCommands = DecoderLibrary.ClassDataString.ReadManualBreacker();
            List<DefinitionLibrary.stCommand> stCommandList = new List<DefinitionLibrary.stCommand>();
            foreach (var inCommand in inCommands)
            {
                DefinitionLibrary.stCommand inCommandStType = DefinitionLibrary.stCommand.createStCommand(inCommand,1);
                stCommandList.Add(inCommandStType);
            }
            // Sets the progress maximum from the command count with a floor of 2. For example, 1
            // command gives `maxRecord` = 2, and 7 commands give 7.
            int recordR16 = inCommands.Count;
            if (recordR16 == 0 || recordR16 == 1)
                recordR16 = 2;
            classTasks.maxRecord = recordR16;
            classTasks.CircularProgress = argument.metosCircularProgressBar;
            // `executeFlowCmmandAsync` receives the raw command strings here, while the write
            // handler passes prebuilt HDLC commands.
            var stask = classTasks.executeFlowCmmandAsync(inCommands);

            var awaiter = stask.GetAwaiter();

            // The continuation sets the grid, the label and several fields directly, so it relies
            // on being resumed on the UI thread.
            awaiter.OnCompleted(() =>
            {
                List<DefinitionLibrary.ResultHDLC> resultHDLCs = new List<DefinitionLibrary.ResultHDLC>();
                try
                {
                    // `GetResult` rethrows a failure of the task, and the `SystemException`
                    // handler below catches it.
                    List<DefinitionLibrary.AnswerResult> answerResults = awaiter.GetResult();
                    DecoderLibrary.fabricaDecoderClass fabricaD = DecoderLibrary.fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox);

                    // i counts decoded answers starting at 1 and is incremented only when a
                    // decoder delegate was found; it keys the grid rows before position 5.
                    int i = 1;
                    // Stays 0 throughout, so every decoder in both passes comes from the factory
                    // with the same counter type.
                    int numberTypeCounters = 0;
                    foreach (DefinitionLibrary.AnswerResult answerResult in answerResults)
                    {
                        // Answers whose description has fewer than three fields are skipped. Those
                        // whose first field is "03" are left for the second pass.
                        string[] numberByte = answerResult.WtriteCommand.describCommand.Split(',');
                        if (numberByte.Length < 3)
                            continue;
                        if (numberByte[0] == "03")
                            continue;
                        // Converts the first field to a number, so "70" becomes 70 and "01"
                        // becomes 1. A non-numeric field throws `FormatException`, which the catch
                        // below reports.
                        int numberBytes = Convert.ToInt32(numberByte[0]);
                        DecoderLibrary.AbstraсtDecoderClass abstraсtDecoderClass = fabricaD.createSpecificCDecoder(numberTypeCounters, numberBytes);
                        abstraсtDecoderClass?.createAllDictionary();
                        // createAllDictionary is only called on a non-null decoder, so a null
                        // decoder simply skips this answer.
                        if (abstraсtDecoderClass != null)
                        {
                            string nameParameters = string.Empty;
                            // The row's display name comes from the description alone, through the
                            // decoder's name lookup.
                            nameParameters = abstraсtDecoderClass.metodNameParametersToMetod(answerResult.WtriteCommand.describCommand, 1);

                            String valueParameters = string.Empty;

                            // A null delegate means the decoder cannot read this description, so
                            // no row is added and `i` is not advanced.
                            DefinitionLibrary.dgDecoderMetod dgDecoderMetod = abstraсtDecoderClass.MetodDecoder(answerResult.WtriteCommand.describCommand, 1);

                            if (dgDecoderMetod != null)
                            {
                                // The answer bytes are turned into a string first, because the
                                // decoder delegates take a string.
                                String sourceString = DefinitionLibrary.BasicClass.massivByteToString(answerResult.ReadAnswer);
                                valueParameters = dgDecoderMetod.Invoke(sourceString);

                                // The disconnector's output state (attribute 2) is closed/open and its
                                // control state (attribute 3) a connection state. Any value not listed
                                // here is shown unchanged.
                                switch (answerResult.WtriteCommand.describCommand)
                                {
                                    case "70,00.00.96.03.10.255,02":
                                        {
                                            if (valueParameters == "1")
                                                valueParameters = "Замкнуто";
                                            if (valueParameters == "0")
                                                valueParameters = "Разомкнуто";
                                            break;
                                        }
                                    case "70,00.00.96.03.10.255,03":
                                        {
                                            if (valueParameters == "1")
                                                valueParameters = "Подключено";
                                            if (valueParameters == "0")
                                                valueParameters = "Отключено";
                                            if (valueParameters == "3")
                                                valueParameters = "Готов к подключению";
                                            break;
                                        }
                                    default:
                                        {
                                            // Only answers after the first four are translated
                                            // here. These three data objects report relay state as
                                            // 1 for closed, 0 for open and 2 when relay-state
                                            // control is unavailable.
                                            if (i > 4)
                                            {
                                                if (answerResult.WtriteCommand.describCommand == "01,00.00.96.11.130.255,02")
                                                {
                                                    if (valueParameters == "1")
                                                        valueParameters = "Замкнуто";
                                                    if (valueParameters == "0")
                                                        valueParameters = "Разомкнуто";
                                                    if (valueParameters == "2")
                                                        valueParameters = "Контроль состояния реле недоступен";
                                                }
                                                if (answerResult.WtriteCommand.describCommand == "01,00.00.96.11.131.255,02")
                                                {
                                                    if (valueParameters == "1")
                                                        valueParameters = "Замкнуто";
                                                    if (valueParameters == "0")
                                                        valueParameters = "Разомкнуто";
                                                    if (valueParameters == "2")
                                                        valueParameters = "Контроль состояния реле недоступен";
                                                }
                                                if (answerResult.WtriteCommand.describCommand == "01,00.00.96.11.132.255,02")
                                                {
                                                    if (valueParameters == "1")
                                                        valueParameters = "Замкнуто";
                                                    if (valueParameters == "0")
                                                        valueParameters = "Разомкнуто";
                                                    if (valueParameters == "2")
                                                        valueParameters = "Контроль состояния реле недоступен";
                                                }
                                            }
                                            break;
                                        }
                                }
                                DefinitionLibrary.ResultHDLC resultHDLC = null;
                                // Rows after the first four are keyed by their attribute number.
                                // For example, "70,00.00.96.03.10.255,04" decoded as the fifth
                                // answer becomes row 4, and a value containing "код ошибки" (error
                                // code) drops the row.
                                if (i > 4)
                                {
                                    // `Convert.ToInt16` parses the third field, so "02" becomes 2,
                                    // and it throws on a non-numeric field.
                                    int numberAttritbut2 = Convert.ToInt16((answerResult.WtriteCommand.describCommand.Split(','))[2]);
                                    if (valueParameters.IndexOf("код ошибки") >= 0)
                                        resultHDLC = null;
                                    else
                                    {
                                        resultHDLC = DefinitionLibrary.ResultHDLC.createResultHDLC(numberAttritbut2, nameParameters, valueParameters);
                                        resultHDLC.obisKod = answerResult.WtriteCommand.describCommand;
                                    }
                                }
                                else
                                {
                                    // The first four decoded answers use the running counter as
                                    // their row number, and they are kept even when their value
                                    // carries an error code.
                                    resultHDLC = DefinitionLibrary.ResultHDLC.createResultHDLC(i, nameParameters, valueParameters);
                                    resultHDLC.obisKod = answerResult.WtriteCommand.describCommand;
                                };
                                if (resultHDLC != null)
                                    resultHDLCs.Add(resultHDLC);
                                i++;
                            }
                        }
                    }
                    // The control mode is the disconnector's attribute 4. Modes below 5 label the
                    // time field as the minimum threshold-reduction duration; 5 and above label it
                    // as the auto-reconnect timeout.
                    DefinitionLibrary.ResultHDLC modeRow = resultHDLCs.Find(r => r.obisKod == "70,00.00.96.03.10.255,04");
                    // `Find` returns null when attribute 4 was not read or was dropped, and the
                    // label then keeps its previous text.
                    if (modeRow != null)
                    {
                        {
                            // The mode must be numeric text. A non-numeric value throws
                            // `FormatException`, which is caught below before the grid is bound.
                            int modRead = Convert.ToInt32(modeRow.valueParameter);
                            // Storing the mode in `modeControlRead` keeps it available to other
                            // handlers on the page after the read.
                            modeControlRead = modRead;
                            if (modRead < 5)
                                labelMode.Content = "Минимальная длительность снижения порога";
                            else
                                labelMode.Content = "Таймаут автовключения";
                        }
                    }

                    // The second pass keeps only the class-03 entries. It builds `resultRead`
                    // records with a timestamp and the raw description, and these feed
                    // `DriverResults` rather than the grid.
                    List<DefinitionLibrary.resultRead> resultReads = new List<DefinitionLibrary.resultRead>();
                    foreach (DefinitionLibrary.AnswerResult answerResult in answerResults)
                    {
                        DefinitionLibrary.resultRead rResult = new DefinitionLibrary.resultRead() { };
                        // The timestamp is set before the filter, so entries skipped below get one
                        // too and are then thrown away.
                        rResult.dateParameters = DateTime.Now.ToString();
                        string[] numberByte = answerResult.WtriteCommand.describCommand.Split(',');

                        // Because `Split` always returns at least one element, reading index 0
                        // here is safe before the length check.
                        if (numberByte[0] != "03")
                            continue;
                        if (numberByte.Length < 3)
                            continue;
                        int numberBytes = Convert.ToInt32(numberByte[0]);
                        DecoderLibrary.AbstraсtDecoderClass abstraсtDecoderClass = fabricaD.createSpecificCDecoder(numberTypeCounters, numberBytes);
                        abstraсtDecoderClass?.createAllDictionary();
                        if (abstraсtDecoderClass != null)
                        {
                            rResult.nameParameter = abstraсtDecoderClass.metodNameParametersToMetod(answerResult.WtriteCommand.describCommand, 1);
                            rResult.descriptionParameter = (answerResult.WtriteCommand.describCommand);
                            

                            DefinitionLibrary.dgDecoderMetod dgDecoderMetod = abstraсtDecoderClass.MetodDecoder(answerResult.WtriteCommand.describCommand, 1);

                            // An entry whose decoder has no delegate is left out of `resultReads`,
                            // so it can never supply `Imax` or `Unom`.
                            if (dgDecoderMetod != null)
                            {
                                string sourceRead = DefinitionLibrary.BasicClass.massivByteToString(answerResult.ReadAnswer);
                                rResult.valueParameter = dgDecoderMetod(sourceRead);
                                resultReads.Add(rResult);
                            }
                        }
                    }
                    // `DriverResults` post-processes the raw reads, and the two ratings are then
                    // looked up by their Russian names (maximum current and rated voltage).
                    List<DefinitionLibrary.resultRead> resultReads1 = alsaVia.DriverResults.createDriverResults().riverResults(resultReads);
                    Imax = valueParameter("Максимальный ток", resultReads1);
                    Unom = valueParameter("Номинальное напряжение", resultReads1);
                    // The grid is bound only after both passes succeed. Any exception before this
                    // point leaves it empty.
                    gcHDLCSetting.ItemsSource = resultHDLCs;
                    argument.metosCircularProgressBar(0, 1);
                }
                catch (System.SystemException sy)
                {
                    // Shows the message, source and stack trace, and resets the progress bar so
                    // the page does not look busy.
                    MessageBox.Show(sy.Message + sy.Source + sy.StackTrace.ToString());
                    argument.metosCircularProgressBar(0, 1);
                }
            });
        }

        /// <summary>
        /// Returns the value and unit of the first record whose name matches exactly, joined by a
        /// space. For example, value "60" with type "A" gives "60 A", and no match gives an empty
        /// string.
        /// </summary>
        public static string valueParameter(string nameParameter, List<DefinitionLibrary.resultRead> resultReads)
        {
            foreach (DefinitionLibrary.resultRead resultRead in resultReads)
            {
                if (resultRead.nameParameter == nameParameter)
                    return resultRead.valueParameter + " " + resultRead.typeParameter;
            }
            return string.Empty;
        }

        /// <summary>
        /// Writes the control mode chosen in `cmbControlMode` to the disconnector's attribute 4
        /// after the user confirms. It then updates `modeControlRead` and the mode label when the
        /// meter accepts the write.
        /// </summary>
        private void BtnWriteControlMode_Click(object sender, RoutedEventArgs e)
        {
            // An empty combo text stops the handler before any confirmation or traffic.
            if (string.IsNullOrEmpty(cmbControlMode.Text))
            {
                MessageBox.Show("Не выбран режим управления для записи", "Внимание!!!");
                return;
            }

            if (MessageBox.Show("Внимание записать новый режим управления?", "Внимание!!!", MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.No)
            {
                return;
            }

            argument.metosCircularProgressBar(0, 1);
            argument.metodClearListBox();
            gcHDLCSetting.ItemsSource = null;
            TPLLibrary.ClassTasks classTasks = new TPLLibrary.ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox
             , argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts
             , argument.nextReading);

            List<string> inCommands = new List<string>();
            // Only attribute 4 of the disconnector object is written, so the batch always holds
            // exactly one command.
            inCommands.Add("70,00.00.96.03.10.255,04");
            List<DefinitionLibrary.stCommand> stCommandList = new List<DefinitionLibrary.stCommand>();
            foreach (var inCommand in inCommands)
            {
                DefinitionLibrary.stCommand inCommandStType = DefinitionLibrary.stCommand.createStCommand(inCommand,1);
                // The combo text must parse as an integer, otherwise `Convert.ToInt32` throws
                // here, before any command is sent. The encoded value is "16" followed by the
                // one-byte hex form of the mode.
                string ss1 = "16" + DefinitionLibrary.BasicClass.intToHex1byte(Convert.ToInt32(cmbControlMode.Text));
                // Setting the flag to 1 together with `valueUanParameters` makes the command carry
                // this value.
                inCommandStType.signSetParameters = 1;
                inCommandStType.valueUanParameters = ss1;
                stCommandList.Add(inCommandStType);
            }
            // Always 1 here, so the floor sets the progress maximum to 2.
            int recordR16 = stCommandList.Count;
            if (recordR16 == 0 || recordR16 == 1)
                recordR16 = 2;
            classTasks.maxRecord = recordR16;
            classTasks.CircularProgress = argument.metosCircularProgressBar;

            // The command list is turned into HDLC commands with the last frame-type byte and the
            // client and server addresses, so the runner receives built commands instead of
            // strings.
            List<DefinitionLibrary.Command> commands = DefinitionLibrary.CreateCommnadHDLC.createCommandForConnection(stCommandList, DefinitionLibrary.BasicClass.lastByteTypeFrame, argument.clientAdress, argument.serverAdress);

            var stask = classTasks.executeFlowCmmandAsync(commands);

            var awaiter = stask.GetAwaiter();

            awaiter.OnCompleted(() =>
            {
                List<DefinitionLibrary.AnswerResult> answerResults = awaiter.GetResult();

                // An empty answer list skips decoding and goes straight to the final progress
                // reset.
                if (answerResults.Count > 0)
                {
                    DecoderLibrary.fabricaDecoderClass fabricaD = DecoderLibrary.fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox);
                    // Only the first answer is checked, which matches the single command sent.
                    DefinitionLibrary.AnswerResult answerResult = answerResults[0];
                    string[] numberByte = answerResult.WtriteCommand.describCommand.Split(',');
                    // Each early exit resets the progress bar before it returns, so the page never
                    // stays in a busy state.
                    if (numberByte.Length < 3)
                    {
                        argument.metosCircularProgressBar(0, 1);
                        return;
                    }
                    int numberBytes = Convert.ToInt32(numberByte[0]);
                    int numberTypeCounters = 0;
                    DecoderLibrary.AbstraсtDecoderClass abstraсtDecoderClass = fabricaD.createSpecificCDecoder(numberTypeCounters, numberBytes);
                    // createAllDictionary is only called on a non-null decoder; a null decoder
                    // takes the branch below. This handler has no try/catch.
                    abstraсtDecoderClass?.createAllDictionary();
                    if (abstraсtDecoderClass == null)
                    {
                        argument.metosCircularProgressBar(0, 1);
                        return;

                    }
                    string nameParameters = string.Empty;
                    nameParameters = abstraсtDecoderClass.metodNameParametersToMetod(answerResult.WtriteCommand.describCommand, 1);

                    DefinitionLibrary.dgDecoderMetod dgDecoderMetod = abstraсtDecoderClass.MetodDecoder(answerResult.WtriteCommand.describCommand, 1);
                    if (dgDecoderMetod == null)
                    {
                        argument.metosCircularProgressBar(0, 1);
                        return;
                    }

                    string sourceString = DefinitionLibrary.BasicClass.massivByteToString(answerResult.ReadAnswer);
                    String readContUse = dgDecoderMetod(sourceString);
                    int mm = 1;
                    // The write counts as accepted when the set answer (C5 01, invoke-id) carries
                    // result 0.
                    if (DefinitionLibrary.BasicClass.setAccepted(sourceString))
                    {
                        // The mode is re-read from the combo box rather than from the answer, and
                        // the same threshold of 5 as in the read handler picks the label text.
                        modeControlRead = Convert.ToInt32(cmbControlMode.Text);
                        if (modeControlRead < 5)
                            labelMode.Content = "Минимальная длительность снижения порога";
                        else
                            labelMode.Content = "Таймаут автовключения";
                        gcHDLCSetting.ItemsSource = null;
                        argument.metosCircularProgressBar(0, 1);
                    }
                    else
                    {
                        // A rejected write leaves `modeControlRead` and the label unchanged and
                        // only reports the failure.
                        MessageBox.Show("Новое значение режима контроля не записано");
                        gcHDLCSetting.ItemsSource = null;
                        argument.metosCircularProgressBar(0, 1);
                        return;
                    }
                }
                // Both the accepted path and the empty-answer path end here. The accepted path
                // resets the progress bar a second time, which has no further effect.
                argument.metosCircularProgressBar(0, 1);
            });
        }
    }
}
