/*
 * Reads the meter's current values over the open connection, decodes them, and shows them on this
 * control or packs them into a report table. The interactive method picks a list of request
 * strings based on the telemetry type, the counter type from BasicClass.typeCounter and the
 * Sign0019 flag. It turns these into connection commands, runs them through ClassTasks, and splits
 * the answers by class id with ListResultForIdClass. The class-1 answer goes to tbxInform and the
 * chart bitmap, the class-3 answers become grid rows, and power and vector diagrams are then drawn
 * on the supplied canvases. The static automatic variant sends a class-3-only list chosen by
 * counter type, decodes the answers the same way, and returns them as a DataTable wrapped in a
 * ForFinalReport without touching the control.
 */
using DecoderLibrary;
using DefinitionLibrary;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using TPLLibrary;

namespace alsaVia
{
    public partial class CurrentValueUC : UserControl
    {
        /// <summary>
        /// Uses instance state throughout: argument supplies the socket, serial port, addresses and
        /// list-box callbacks, and drawingDiagramm decides whether diagrams are drawn. A
        /// SystemException raised while reading, decoding or drawing is shown in a message box
        /// instead of being propagated, and MainWindow.endAsyncTask is then set to 0.
        /// </summary>
        public void readCurrentValueCreatechart(Canvas powerCanvas, Canvas vectorCanvas, Canvas cnVoltage, Canvas cnCurrent)
        {
            // Both canvases are emptied before the association check, so if reconnection fails
            // they stay blank instead of showing the previous reading.
            powerCanvas.Children.Clear();
            vectorCanvas.Children.Clear();
            // This is the same progress callback that is handed to ClassTasks below, and it is
            // called again with these arguments at the end of a successful run.
            argument.metosCircularProgressBar(0, 1);

            // Unbinding the grid and clearing the log list box first means a failed or aborted
            // read leaves no stale rows or messages on screen.
            GridCurrentValue.ItemsSource = null;
            argument.metodClearListBox();
            // Stays empty unless a class-1 answer arrives; it is passed to createBmpChart at the
            // end either way.
            string valueAngle = string.Empty;

            /*Восстановление связи*/
            if (argument.supportCoonection() == 2)
            {
                // A result of 2 from supportCoonection means the association could not be
                // restored; the method leaves before any command is built or sent.
                MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                return;
            }
            //создаем экземпляр класса для отправки и чтения данных
            ClassTasks classTasks = new ClassTasks(argument.socket, argument.serialPort,
                                                   argument.metodAddItemListBox, argument.clientAdress,argument.serverAdress,
                                                   argument.metodAddAllItemListBox, argument.numberOfAttempts,
                                                   argument.nextReading);

            // ClassTasks reports progress through this callback while it executes; maxRecord is
            // set further down, once the number of commands is known.
            classTasks.CircularProgress = argument.metosCircularProgressBar;
            List<string> comandList = new List<string>();
            int typeC = 0;
            // typeC selects between the two counter-specific lists below and is derived from
            // BasicClass.vesionMetrPO.
            typeC = BasicClass.typeCounter(BasicClass.vesionMetrPO);
            // Each request string has three comma-separated fields. The first field is parsed
            // later as the class id, and the last field is what differs between the two entries of
            // each pair. With typeTelemetry 0 the list depends only on typeC, and a typeC other
            // than 0 or 1 leaves it empty.
            if ((BasicClass.typeTelemetry == 0))
            {
                // Replaces the empty list with the one supplied by CurrentValueCommand instead of
                // appending to it.
                if (typeC == 0) comandList = CurrentValueCommand.ListCommandTelemetry0();
                if (typeC == 1)
                {
                    // The first entry is the only class-1 request; the other 24 come in pairs for
                    // the same object, ending 03 then 02, for 25 requests in all.
                    comandList.Add("01,00.00.96.01.00.255,02");
                    comandList.Add("03,01.00.11.07.00.255,03");
                    comandList.Add("03,01.00.11.07.00.255,02");
                    comandList.Add("03,01.00.91.07.00.255,03");
                    comandList.Add("03,01.00.91.07.00.255,02");
                    comandList.Add("03,01.00.12.07.00.255,03");
                    comandList.Add("03,01.00.12.07.00.255,02");
                    comandList.Add("03,01.00.13.07.00.255,03");
                    comandList.Add("03,01.00.13.07.00.255,02");
                    comandList.Add("03,01.00.14.07.00.255,03");
                    comandList.Add("03,01.00.14.07.00.255,02");
                    comandList.Add("03,01.00.09.07.00.255,03");
                    comandList.Add("03,01.00.09.07.00.255,02");
                    comandList.Add("03,01.00.01.07.00.255,03");
                    comandList.Add("03,01.00.01.07.00.255,02");
                    comandList.Add("03,01.00.03.07.00.255,03");
                    comandList.Add("03,01.00.03.07.00.255,02");
                    comandList.Add("03,01.00.01.08.00.255,03");
                    comandList.Add("03,01.00.01.08.00.255,02");
                    comandList.Add("03,01.00.02.08.00.255,03");
                    comandList.Add("03,01.00.02.08.00.255,02");
                    comandList.Add("03,01.00.03.08.00.255,03");
                    comandList.Add("03,01.00.03.08.00.255,02");
                    comandList.Add("03,01.00.04.08.00.255,03");
                    comandList.Add("03,01.00.04.08.00.255,02");
                }
            }
            // For typeTelemetry 1, Sign0019 chooses between the inline list and the list from
            // CurrentValueCommand.ListCommandTelemetryK1. Any typeTelemetry other than 0 or 1
            // leaves comandList empty.
            if (BasicClass.typeTelemetry == 1)
            {

                if (BasicClass.Sign0019 == 1)
                {

                    // 63 requests: the single class-1 entry followed by 31 pairs of class-3
                    // entries, and these class-3 entries are the same as the typeC 0 list of
                    // readCurrentValueAutomatic.
                    comandList.Add("01,00.00.96.01.00.255,02");
                    comandList.Add("03,01.00.31.07.00.255,03");
                    comandList.Add("03,01.00.31.07.00.255,02");
                    comandList.Add("03,01.00.51.07.00.255,03");
                    comandList.Add("03,01.00.51.07.00.255,02");
                    comandList.Add("03,01.00.71.07.00.255,03");
                    comandList.Add("03,01.00.71.07.00.255,02");
                    comandList.Add("03,01.00.32.07.00.255,03");
                    comandList.Add("03,01.00.32.07.00.255,02");
                    comandList.Add("03,01.00.52.07.00.255,03");
                    comandList.Add("03,01.00.52.07.00.255,02");
                    comandList.Add("03,01.00.72.07.00.255,03");
                    comandList.Add("03,01.00.72.07.00.255,02");
                    comandList.Add("03,01.00.33.07.00.255,03");
                    comandList.Add("03,01.00.33.07.00.255,02");
                    comandList.Add("03,01.00.53.07.00.255,03");
                    comandList.Add("03,01.00.53.07.00.255,02");
                    comandList.Add("03,01.00.73.07.00.255,03");
                    comandList.Add("03,01.00.73.07.00.255,02");
                    comandList.Add("03,01.00.13.07.00.255,03");
                    comandList.Add("03,01.00.13.07.00.255,02");
                    comandList.Add("03,01.00.14.07.00.255,03");
                    comandList.Add("03,01.00.14.07.00.255,02");
                    comandList.Add("03,01.00.09.07.00.255,03");
                    comandList.Add("03,01.00.09.07.00.255,02");
                    comandList.Add("03,01.00.29.07.00.255,03");
                    comandList.Add("03,01.00.29.07.00.255,02");
                    comandList.Add("03,01.00.49.07.00.255,03");
                    comandList.Add("03,01.00.49.07.00.255,02");
                    comandList.Add("03,01.00.69.07.00.255,03");
                    comandList.Add("03,01.00.69.07.00.255,02");
                    comandList.Add("03,01.00.01.07.00.255,03");
                    comandList.Add("03,01.00.01.07.00.255,02");
                    comandList.Add("03,01.00.21.07.00.255,03");
                    comandList.Add("03,01.00.21.07.00.255,02");
                    comandList.Add("03,01.00.41.07.00.255,03");
                    comandList.Add("03,01.00.41.07.00.255,02");
                    comandList.Add("03,01.00.61.07.00.255,03");
                    comandList.Add("03,01.00.61.07.00.255,02");
                    comandList.Add("03,01.00.03.07.00.255,03");
                    comandList.Add("03,01.00.03.07.00.255,02");
                    comandList.Add("03,01.00.23.07.00.255,03");
                    comandList.Add("03,01.00.23.07.00.255,02");
                    comandList.Add("03,01.00.43.07.00.255,03");
                    comandList.Add("03,01.00.43.07.00.255,02");
                    comandList.Add("03,01.00.63.07.00.255,03");
                    comandList.Add("03,01.00.63.07.00.255,02");
                    comandList.Add("03,01.00.12.07.01.255,03");
                    comandList.Add("03,01.00.12.07.01.255,02");
                    comandList.Add("03,01.00.12.07.02.255,03");
                    comandList.Add("03,01.00.12.07.02.255,02");
                    comandList.Add("03,01.00.12.07.03.255,03");
                    comandList.Add("03,01.00.12.07.03.255,02");
                    comandList.Add("03,01.00.81.07.01.255,03");
                    comandList.Add("03,01.00.81.07.01.255,02");
                    comandList.Add("03,01.00.81.07.02.255,03");
                    comandList.Add("03,01.00.81.07.02.255,02");
                    comandList.Add("03,01.00.81.07.12.255,03");
                    comandList.Add("03,01.00.81.07.12.255,02");
                    comandList.Add("03,01.00.91.07.131.255,03");
                    comandList.Add("03,01.00.91.07.131.255,02");
                    comandList.Add("03,01.00.91.07.132.255,03");
                    comandList.Add("03,01.00.91.07.132.255,02");
                }
                else
                {
                    // Replaces the list wholesale, as the typeTelemetry 0 branch does, so nothing
                    // added earlier survives.
                    comandList = CurrentValueCommand.ListCommandTelemetryK1();
                }

            }
            // Each string becomes an stCommand with the second argument fixed at 1, and the order
            // of comandList is kept.
            List<stCommand> list = new List<stCommand>();
            foreach (var s in comandList)
            {
                stCommand j = stCommand.createStCommand(s, 1);
                list.Add(j);
            }
            // Wraps the stCommand list into connection commands, using the frame-type byte from
            // BasicClass and the client and server addresses held by argument.
            List<Command> listCmd = CreateCommnadHDLC.createCommandForConnection(list, BasicClass.lastByteTypeFrame,
                                                                                 argument.clientAdress,
                                                                                 argument.serverAdress);
            // maxRecord takes the count of the wrapped command list, not of comandList.
            classTasks.maxRecord = listCmd.Count;
            try
            {

                var listResult = new List<resultRead>();
                // All commands are sent in one flow. Each AnswerResult pairs the sent command
                // (WtriteCommand) with the raw bytes read back (ReadAnswer), and its
                // describCommand string is the key used for every lookup that follows.
                List<AnswerResult> listAnswerResult = classTasks.executeFlowCmmand(listCmd);

                // Only the first class-1 answer is decoded, and any further ones are ignored. With
                // no class-1 answer, tbxInform keeps its previous text and valueAngle stays empty.
                List<AnswerResult> res1 = ListResultForIdClass(listAnswerResult, 1);
                if (res1.Count > 0)
                {
                    // The decoder gets the list-box callback, and its dictionaries must be built
                    // by createAllDictionary before the name and decoder-delegate lookups below.
                    decoderClassid1 decoderEnergyValues = new decoderClassid1(argument.metodAddItemListBox);
                    decoderEnergyValues.createAllDictionary();
                    resultRead result = new resultRead();
                    result.nameParameter = decoderEnergyValues.metodNameParametersToMetod(res1[0].WtriteCommand.describCommand, 1);
                    dgDecoderMetod methodNow = decoderEnergyValues.MetodDecoder(res1[0].WtriteCommand.describCommand, 1);
                    // BasicClass.massivByteToString turns the raw answer bytes into a string,
                    // which is passed to the delegate chosen by describCommand.
                    result.valueParameter = methodNow(BasicClass.massivByteToString(res1[0].ReadAnswer));
                    result.descriptionParameter = res1[0].WtriteCommand.describCommand;
                    List<resultRead> resultReadList = new List<resultRead>();
                    resultReadList.Add(result);
                    // The single result goes through DriverResults so the text box shows the same
                    // post-processed form the grid rows get. If that returns an empty list,
                    // reading element 0 throws ArgumentOutOfRangeException, which the catch
                    // reports.
                    List<resultRead> DisplayResult = DriverResults.createDriverResults().riverResults(resultReadList);
                    tbxInform.Text = DisplayResult[0].valueParameter;
                    // The same text is kept for the chart bitmap built after the diagrams.
                    valueAngle = DisplayResult[0].valueParameter;
                }

                // The class-3 answers become the grid rows, one resultRead per answer, in the
                // order ListResultForIdClass returns them.
                List<AnswerResult> res3 = ListResultForIdClass(listAnswerResult, 3);

                foreach (AnswerResult ar3 in res3)
                {
                    resultRead result = new resultRead();
                    // The stamp is the local time of decoding, so all rows of one run carry nearly
                    // the same time.
                    result.dateParameters = DateTime.Now.ToString();
                    string[] vs = ar3.WtriteCommand.describCommand.Split(',');
                    // res3 holds only descriptions that split into exactly three fields, so this
                    // check always passes here.
                    if (vs.Length >= 3)
                    {
                        int idClass = Convert.ToInt32(vs[0]);
                        // A new decoder and its dictionaries are built for every answer, so the
                        // dictionary setup runs once per row.
                        decoderClassidG3 decoder = new decoderClassidG3();
                        decoder.createAllDictionary();
                        result.nameParameter = decoder.metodNameParametersToMetod(ar3.WtriteCommand.describCommand, 1);
                        // checking is called only for this one description, after the name has
                        // already been taken, and nothing is read back from the call.
                        if (ar3.WtriteCommand.describCommand == "03,01.00.91.07.00.255,03")
                        {
                            decoder.checking("03,01.00.91.07.00.255,03");
                        }
                        result.descriptionParameter = ar3.WtriteCommand.describCommand;
                        dgDecoderMetod methodNow = decoder.MetodDecoder(ar3.WtriteCommand.describCommand, 1);
                        // If the delegate call throws a SystemException, the whole read ends in
                        // the catch, with no grid binding and no diagrams.
                        result.valueParameter = methodNow(BasicClass.massivByteToString(ar3.ReadAnswer));
                        listResult.Add(result);

                    }
                }

                // DriverResults post-processes the whole list at once before it is filtered.
                List<resultRead> DisplayResult1 = DriverResults.createDriverResults().riverResults(listResult);
                // The driver results are passed through FiltrSmirnov before binding, and
                // readCurrentValueAutomatic does the same.
                List<resultRead> displayResult = FiltrSmirnov(DisplayResult1);

                // Binding happens before drawing, so the grid keeps its values even if a diagram
                // method throws.
                GridCurrentValue.ItemsSource = displayResult;

                // The three-phase diagrams are drawn only for typeTelemetry 0 with drawing on and
                // typePhazBramefen 0. When drawingDiagramm is off, the canvases stay empty from
                // the start of the method, but createBmpChart is still called with them.
                if ((BasicClass.typeTelemetry == 0) && (drawingDiagramm == 1) && (BasicClass.typePhazBramefen == 0))
                {
                    DrawingPowerDiagramm(powerCanvas);
                    DrawingVectorDiagramm(vectorCanvas, cnCurrent, cnVoltage);
                }
                // When typeTelemetry is 1, drawing is on and typePhazBramefen is 1, both this block
                // and the next one run, so the single-phase diagrams are drawn twice.
                if ((BasicClass.typeTelemetry == 1) && (drawingDiagramm == 1) && (BasicClass.typePhazBramefen == 1))
                {
                    DrawingPowerDiagramm1Phaze(powerCanvas);
                    DrawingVectorDiagramm1Phaze(vectorCanvas, cnCurrent, cnVoltage);
                }
                if ((BasicClass.typeTelemetry == 1) && (drawingDiagramm == 1))
                {
                    DrawingPowerDiagramm1Phaze(powerCanvas);
                    DrawingVectorDiagramm1Phaze(vectorCanvas, cnCurrent, cnVoltage);
                }
                /*Формируем перечень диаграмм для добавления в отчет*/
                createBmpChart(powerCanvas, vectorCanvas, string.Empty, valueAngle);/*Формируем BMPChart*/

                // Reached only after createBmpChart returns, so resetting progress and clearing
                // endAsyncTask mark the whole run, chart included, as finished. The catch clears
                // endAsyncTask too but does not reset the progress bar.
                argument.metosCircularProgressBar(0, 1);
                MainWindow.endAsyncTask = 0;
            }
            catch (SystemException err) { MessageBox.Show(err.Message + err.Source + err.StackTrace.ToString()); MainWindow.endAsyncTask = 0; }
        }

        /*
        *ф-ция выдает список отвправленных команд для конкретного Id класса
        */
        public static List<AnswerResult> ListResultForIdClass(List<AnswerResult> listAnswerResult, int identClass)
        {
            // Keeps, in input order, the answers whose describCommand splits on commas into
            // exactly three fields and whose first field parses to identClass. For example,
            // "03,01.00.13.07.00.255,02" gives the fields "03", "01.00.13.07.00.255" and "02";
            // "03" parses to 3, so it matches identClass 3. An empty input gives an empty list.
            List<AnswerResult> lr = new List<AnswerResult>();
            foreach (AnswerResult ar in listAnswerResult)
            {
                string[] vs = ar.WtriteCommand.describCommand.Split(',');
                if (vs.Length == 3)
                {
                    // Convert.ToInt32 throws FormatException for a non-numeric first field;
                    // nothing catches it here, so the caller's handler sees it.
                    int id = Convert.ToInt32(vs[0]);
                    if (id == identClass) lr.Add(ar);
                }
            }
            return lr;
        }

        /// <summary>
        /// Takes its connection data and its progress and log callbacks only from the argument
        /// parameter. It reads no class-1 value, draws nothing and makes no reconnection attempt.
        /// On success it returns the report entry built from tq and the decoded rows; on a
        /// SystemException it shows a message box and returns null, so callers must handle null.
        /// </summary>
        public static ForFinalReport readCurrentValueAutomatic(ArgumentListProfil argument, ManualSelectedReport tq)
        {


            // Only the log list box is cleared here, and no progress reset happens before sending.
            argument.metodClearListBox();

            ClassTasks classTasks = new ClassTasks(argument.socket, argument.serialPort,
                                                   argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress,
                                                   argument.metodAddAllItemListBox, argument.numberOfAttempts,
                                                   argument.nextReading);

            classTasks.CircularProgress = argument.metosCircularProgressBar;
            List<string> comandList = new List<string>();

            // Unlike the interactive read, the list here depends only on typeC, not on
            // typeTelemetry or Sign0019, and a typeC other than 0 or 1 leaves it empty.
            int typeC = BasicClass.typeCounter(BasicClass.vesionMetrPO);
            if (typeC == 0)
            {
                // 62 class-3 requests in 31 pairs ending 03 then 02, the same entries as the
                // class-3 part of the interactive read's Sign0019 list.
                comandList.Add("03,01.00.31.07.00.255,03");
                comandList.Add("03,01.00.31.07.00.255,02");
                comandList.Add("03,01.00.51.07.00.255,03");
                comandList.Add("03,01.00.51.07.00.255,02");
                comandList.Add("03,01.00.71.07.00.255,03");
                comandList.Add("03,01.00.71.07.00.255,02");
                comandList.Add("03,01.00.32.07.00.255,03");
                comandList.Add("03,01.00.32.07.00.255,02");
                comandList.Add("03,01.00.52.07.00.255,03");
                comandList.Add("03,01.00.52.07.00.255,02");
                comandList.Add("03,01.00.72.07.00.255,03");
                comandList.Add("03,01.00.72.07.00.255,02");
                comandList.Add("03,01.00.33.07.00.255,03");
                comandList.Add("03,01.00.33.07.00.255,02");
                comandList.Add("03,01.00.53.07.00.255,03");
                comandList.Add("03,01.00.53.07.00.255,02");
                comandList.Add("03,01.00.73.07.00.255,03");
                comandList.Add("03,01.00.73.07.00.255,02");
                comandList.Add("03,01.00.13.07.00.255,03");
                comandList.Add("03,01.00.13.07.00.255,02");
                comandList.Add("03,01.00.14.07.00.255,03");
                comandList.Add("03,01.00.14.07.00.255,02");
                comandList.Add("03,01.00.09.07.00.255,03");
                comandList.Add("03,01.00.09.07.00.255,02");
                comandList.Add("03,01.00.29.07.00.255,03");
                comandList.Add("03,01.00.29.07.00.255,02");
                comandList.Add("03,01.00.49.07.00.255,03");
                comandList.Add("03,01.00.49.07.00.255,02");
                comandList.Add("03,01.00.69.07.00.255,03");
                comandList.Add("03,01.00.69.07.00.255,02");
                comandList.Add("03,01.00.01.07.00.255,03");
                comandList.Add("03,01.00.01.07.00.255,02");
                comandList.Add("03,01.00.21.07.00.255,03");
                comandList.Add("03,01.00.21.07.00.255,02");
                comandList.Add("03,01.00.41.07.00.255,03");
                comandList.Add("03,01.00.41.07.00.255,02");
                comandList.Add("03,01.00.61.07.00.255,03");
                comandList.Add("03,01.00.61.07.00.255,02");
                comandList.Add("03,01.00.03.07.00.255,03");
                comandList.Add("03,01.00.03.07.00.255,02");
                comandList.Add("03,01.00.23.07.00.255,03");
                comandList.Add("03,01.00.23.07.00.255,02");
                comandList.Add("03,01.00.43.07.00.255,03");
                comandList.Add("03,01.00.43.07.00.255,02");
                comandList.Add("03,01.00.63.07.00.255,03");
                comandList.Add("03,01.00.63.07.00.255,02");
                comandList.Add("03,01.00.12.07.01.255,03");
                comandList.Add("03,01.00.12.07.01.255,02");
                comandList.Add("03,01.00.12.07.02.255,03");
                comandList.Add("03,01.00.12.07.02.255,02");
                comandList.Add("03,01.00.12.07.03.255,03");
                comandList.Add("03,01.00.12.07.03.255,02");
                comandList.Add("03,01.00.81.07.01.255,03");
                comandList.Add("03,01.00.81.07.01.255,02");
                comandList.Add("03,01.00.81.07.02.255,03");
                comandList.Add("03,01.00.81.07.02.255,02");
                comandList.Add("03,01.00.81.07.12.255,03");
                comandList.Add("03,01.00.81.07.12.255,02");
                comandList.Add("03,01.00.91.07.131.255,03");
                comandList.Add("03,01.00.91.07.131.255,02");
                comandList.Add("03,01.00.91.07.132.255,03");
                comandList.Add("03,01.00.91.07.132.255,02");
            }
            if (typeC == 1)
            {
                // 24 class-3 requests: the interactive read's typeC 1 list without its leading
                // class-1 entry.
                comandList.Add("03,01.00.11.07.00.255,03");
                comandList.Add("03,01.00.11.07.00.255,02");
                comandList.Add("03,01.00.91.07.00.255,03");
                comandList.Add("03,01.00.91.07.00.255,02");
                comandList.Add("03,01.00.12.07.00.255,03");
                comandList.Add("03,01.00.12.07.00.255,02");
                comandList.Add("03,01.00.13.07.00.255,03");
                comandList.Add("03,01.00.13.07.00.255,02");
                comandList.Add("03,01.00.14.07.00.255,03");
                comandList.Add("03,01.00.14.07.00.255,02");
                comandList.Add("03,01.00.09.07.00.255,03");
                comandList.Add("03,01.00.09.07.00.255,02");
                comandList.Add("03,01.00.01.07.00.255,03");
                comandList.Add("03,01.00.01.07.00.255,02");
                comandList.Add("03,01.00.03.07.00.255,03");
                comandList.Add("03,01.00.03.07.00.255,02");
                comandList.Add("03,01.00.01.08.00.255,03");
                comandList.Add("03,01.00.01.08.00.255,02");
                comandList.Add("03,01.00.02.08.00.255,03");
                comandList.Add("03,01.00.02.08.00.255,02");
                comandList.Add("03,01.00.03.08.00.255,03");
                comandList.Add("03,01.00.03.08.00.255,02");
                comandList.Add("03,01.00.04.08.00.255,03");
                comandList.Add("03,01.00.04.08.00.255,02");
            }


            List<stCommand> list = new List<stCommand>();
            foreach (var s in comandList)
            {
                stCommand j = stCommand.createStCommand(s, 1);
                list.Add(j);
            }
            // maxRecord counts the request strings here, because the strings themselves are what
            // is passed to executeFlowCmmand.
            classTasks.maxRecord = comandList.Count;
            try
            {

                var listResult = new List<resultRead>();
                // The request strings are passed as they are, not through
                // createCommandForConnection as in the interactive read.
                List<AnswerResult> listAnswerResult = classTasks.executeFlowCmmand(comandList);
                // Every answer is decoded with the class-3 decoder without filtering by class id,
                // which fits because both lists above hold only class-3 requests.
                foreach (AnswerResult ar in listAnswerResult)
                {
                    resultRead result = new resultRead();
                    result.dateParameters = DateTime.Now.ToString();
                    string[] vs = ar.WtriteCommand.describCommand.Split(',');
                    // With no class filter, a description that splits into fewer than three fields
                    // is skipped silently instead of producing a row.
                    if (vs.Length >= 3)
                    {
                        int idClass = Convert.ToInt32(vs[0]);
                        decoderClassidG3 decoder = new decoderClassidG3();
                        decoder.createAllDictionary();
                        result.nameParameter = decoder.metodNameParametersToMetod(ar.WtriteCommand.describCommand, 1);
                        if (ar.WtriteCommand.describCommand == "03,01.00.91.07.00.255,03")
                        {
                            decoder.checking("03,01.00.91.07.00.255,03");
                        }
                        result.descriptionParameter = ar.WtriteCommand.describCommand;
                        dgDecoderMetod methodNow = decoder.MetodDecoder(ar.WtriteCommand.describCommand, 1);
                        result.valueParameter = methodNow(BasicClass.massivByteToString(ar.ReadAnswer));
                        listResult.Add(result);

                    }
                }


                // The rows become an ArrayList only after both DriverResults and FiltrSmirnov have
                // run, since that is the form passed to the report writer below.
                ArrayList array = MeasurementUC.ConvertListToArray(FiltrSmirnov(DriverResults.createDriverResults().riverResults(listResult)));
                // Builds the DataTable for the report selection tq from the rows, with
                // ReportParametersUC.puthDirectory as the directory argument and an empty string
                // as the third argument.
                DataTable dt = ReportParametersUC.Grid_To_FileSelReportAutomatic(tq, array, string.Empty, ReportParametersUC.puthDirectory);
                // The DataTable and tq are packed together into the ForFinalReport that the method
                // returns.
                ForFinalReport ffr = ForFinalReport.CreateForFinalReport(tq, dt, string.Empty);

                // Progress is reset only on success; the catch path returns null without calling
                // the progress callback.
                argument.metosCircularProgressBar(0, 1);

                return ffr;
            }
            catch (SystemException err) { MessageBox.Show(err.Message + err.Source + err.StackTrace.ToString()); return null; }
        }
    }
}
