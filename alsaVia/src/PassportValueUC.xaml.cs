/*
 * Reads a meter's passport parameters over the connection held in an ArgumentListProfil, decodes
 * them and shows them in GridPassportValue or returns them as report data. Every reader follows
 * the same chain: pick a list of comma-separated attribute descriptors, sometimes after a
 * one-attribute query whose answer AnalysisAnswerMetrologPO sorts into "03" or "08". The list is
 * then run through a ClassTasks instance, and each answer is decoded with a decoder from
 * fabricaDecoderClass chosen by the integer in the descriptor's first field. The decoded rows pass
 * through DriverResults before display or export. The interactive reads share the
 * cancelTokenSource/token pair, which BtnStopRead_Click cancels. The export handlers read back
 * whatever list is currently bound to the grid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DecoderLibrary;
using DefinitionLibrary;
using TPLLibrary;
using AbstraсtDecoderClass = DecoderLibrary.AbstraсtDecoderClass;
using ClassDataString = DecoderLibrary.ClassDataString;
using decoderClassid1 = DecoderLibrary.decoderClassid1;
using decoderClassidG3 = DecoderLibrary.decoderClassidG3;
using fabricaDecoderClass = DecoderLibrary.fabricaDecoderClass;

namespace alsaVia

{
    public partial class PassportValueUC : UserControl
    {
        /// <summary>
        /// Connection profile used by every instance handler: socket, serial port, client and
        /// server addresses, retry settings, and the delegates for the progress ring and the
        /// message list box. It is set once in the constructor and never replaced.
        /// </summary>
        private ArgumentListProfil argument;
        /// <summary>
        /// Created at construction, so the stop button can call Cancel before any read has started.
        /// Each interactive passport read replaces it with a fresh source, so a Cancel reaches only
        /// the read started last.
        /// </summary>
        private CancellationTokenSource cancelTokenSource = new CancellationTokenSource();
        /// <summary>
        /// Token of the current source, handed to executeFlowCmmandAsync by the two interactive
        /// passport reads. The current-values read and the serial-number write take no token, so
        /// stopping does not affect them.
        /// </summary>
        private CancellationToken token;

        /// <summary>
        /// The profile is stored after InitializeComponent, so the named XAML elements such as
        /// GridPassportValue and tbxNPulta exist before any handler that uses both can run.
        /// </summary>
        public PassportValueUC(ArgumentListProfil argument)
        {
            InitializeComponent();
            this.argument = argument;
        }


        /// <summary>
        /// Click path for the passport read: busy check, link check with one retry, choice of
        /// attribute list, asynchronous read, then decoding, grid binding and file save inside the
        /// completion callback. The clicked button stays disabled from the start of the read until
        /// the callback or an early exit enables it again.
        /// </summary>
        private void BtnPassportValue_OnClick(object sender, RoutedEventArgs e)
        //чтения паспортных данных
        {
            // A value of 1 in the shared executionThread flag means another measurement process is
            // running. The read is then refused before the button is disabled, so nothing has to
            // be restored.
            if (BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }

            var button = sender as Button;
            // Every handled exit below enables it again: the second link failure, the end of the
            // callback and its catch block.
            button.IsEnabled = false;


            // The progress ring goes back to 0 of 1 and the message list is cleared, so output
            // from an earlier read does not mix with this one.
            argument.metosCircularProgressBar(0, 1);
            argument.metodClearListBox();

            // The grid is emptied before any traffic, so rows from a previous read are not left on
            // screen if this one fails.
            GridPassportValue.ItemsSource = null;
            // A non-zero result from TestConnectProfil counts as a failed link check. After a
            // reconnect message is logged the same check runs once more, and only a second
            // non-zero result aborts the read.
            if (argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox) !=
                0) //проверка сцепки
            {
                argument.metodAddItemListBox("Восстановление соединения");
                if (argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox) != 0)
                {
                    MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                    button.IsEnabled = true;
                    return;
                }
            }


            //получить задание для счетчика
            var taskConnect = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                argument.numberOfAttempts, argument.nextReading);

            taskConnect.CircularProgress = argument.metosCircularProgressBar;
            // One record for the single version query. It is raised to the size of the real
            // attribute list before the main read.
            taskConnect.maxRecord = 1;
            var listAtribute = new List<string>();
            var stVesion = BasicClass.vesionMetrPO;
            // Meters whose stored software version is below 53 first get a one-attribute query.
            // Its answer, classified by AnalysisAnswerMetrologPO, selects passportDataCounter for
            // "03" or passportDataCounter08 for "08". From 53 upward the 08 list is used directly.
            // Example: vesionMetrPO 52 takes the query path, 53 does not.
            if (BasicClass.vesionMetrPO < 53)
            {
                listAtribute.Add("01,00.00.96.01.03.255,02"); //идентификатор метрологического ПО
                //Находим версию МПО
                var _AllCommand = new List<stCommand>();
                var resCommand = new List<AnswerResult>();
                foreach (var valueAtribute in listAtribute)
                {
                    var _commnd = stCommand.createStCommand(valueAtribute, 1);
                    _AllCommand.Add(_commnd);
                }

                // This query is synchronous and runs inside the click handler, so the handler
                // waits for the meter's answer before continuing.
                resCommand = taskConnect.executeFlowCmmand(listAtribute);
                var stVesionMPO = string.Empty;
                // Only a result with exactly one answer is analysed. With zero answers stVesionMPO
                // stays empty.
                if (resCommand.Count == 1)
                    stVesionMPO = AnalysisAnswerMetrologPO(BasicClass.massivByteToString(resCommand[0].ReadAnswer));
                // The list is cleared before either branch. If the classification returned neither
                // "03" nor "08", it stays empty, the asynchronous read below starts with no
                // attributes, and the grid ends up empty.
                listAtribute.Clear();
                if (stVesionMPO == "03")
                    listAtribute = ClassDataString.passportDataCounter();
                if (stVesionMPO == "08")
                    listAtribute = ClassDataString.passportDataCounter08();
            }
            else
            {
                listAtribute = ClassDataString.passportDataCounter08();
            }

            var Allcommand = new List<stCommand>();

            // Each descriptor is also turned into a command object with flag 1, while the
            // asynchronous read itself receives the descriptor strings.
            foreach (var valueAtribute in listAtribute)
            {
                var _commnd = stCommand.createStCommand(valueAtribute, 1);
                Allcommand.Add(_commnd);
            }

            //---------------------------------------------------------
            taskConnect.maxRecord = listAtribute.Count;

            //событие конец выполнения 
            token = (cancelTokenSource = new CancellationTokenSource()).Token;
            // The read gets the token of the fresh source created just before, which is also
            // stored in the fields. That link is what lets BtnStopRead_Click cancel this read.
            var awaiter = taskConnect.executeFlowCmmandAsync(listAtribute, token).GetAwaiter();
            // All decoding, binding and file writing happen in this callback after the read
            // finishes. The handler itself returns as soon as the read has been started.
            awaiter.OnCompleted(() =>
            {
                try
                {
                    var listOfResult = new List<resultRead>();

                    // Each answer pairs the command that was sent (WtriteCommand, whose
                    // describCommand is the descriptor) with the raw bytes read back (ReadAnswer).
                    var query = awaiter.GetResult();

                    var fabricCreateDecodeClass =
                        fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox);
                    // Always 0 here, so every decoder is requested with the same index and only
                    // the class number varies.
                    var indexAtrib = 0;


                    //анализ ответа

                    foreach (var itemAtrib in query)
                    {
                        var divisionOnBlock = new resultRead();
                        // The timestamp is taken when the answer is decoded, in the current
                        // culture's format, not when the meter answered.
                        divisionOnBlock.dateParameters = DateTime.Now.ToString();

                        // A descriptor with fewer than three comma-separated fields is skipped
                        // without a row. The first field must parse as an integer: otherwise
                        // Convert.ToInt32 throws FormatException, a SystemException, and the whole
                        // batch ends in the catch with no grid update.
                        var massAttrib = itemAtrib.WtriteCommand.describCommand.Split(',');
                        if (massAttrib.Length >= 3)
                        {
                            var enumKlass = Convert.ToInt32(massAttrib[0]);
                            // The factory picks a decoder by the class number from the first
                            // field. Example: "03,01.00.00.03.03.255,03" asks for class 3.
                            var genericDecoder =
                                fabricCreateDecodeClass.createSpecificCDecoder(indexAtrib,
                                    enumKlass);
                            genericDecoder.createAllDictionary();
                            if (genericDecoder != null)
                            {
                                divisionOnBlock.nameParameter =
                                    genericDecoder.metodNameParametersToMetod(itemAtrib.WtriteCommand.describCommand,
                                        1);
                                // When the decoder has no name for a descriptor, two specific
                                // descriptors get fixed names: meter constant for active and for
                                // reactive energy. Any other unnamed descriptor keeps an empty
                                // name but is still decoded and shown.
                                if (divisionOnBlock.nameParameter == "")
                                {
                                    var stAttrib = itemAtrib.WtriteCommand.describCommand;

                                    if (itemAtrib.WtriteCommand.describCommand ==
                                        "03,01.00.00.03.03.255,03") divisionOnBlock.nameParameter = "Постоянная счетчика для активной энергии";
                                    if (itemAtrib.WtriteCommand.describCommand ==
                                        "03,01.00.00.03.04.255,03") divisionOnBlock.nameParameter = "Постоянная счетчика для реактивной энергии";
                                }

                                // The raw descriptor is kept as the description column, so exports
                                // show exactly what was requested.
                                divisionOnBlock.descriptionParameter = itemAtrib.WtriteCommand.describCommand;

                                //получить делегат
                                dgDecoderMetod BuildDecodeMetod =
                                    genericDecoder.MetodDecoder(itemAtrib.WtriteCommand.describCommand, 1);
                                // An answer for which MetodDecoder returns no delegate is dropped
                                // entirely rather than shown with an empty value.
                                if (BuildDecodeMetod != null)
                                {
                                    // The delegate receives the answer bytes as the string
                                    // produced by massivByteToString and returns the display text
                                    // for the value column.
                                    divisionOnBlock.valueParameter =
                                        BuildDecodeMetod(
                                            BasicClass.massivByteToString(itemAtrib
                                                .ReadAnswer)); //здесь мы получаем расшифрованные данные
                                    listOfResult.Add(divisionOnBlock);
                                }
                            }
                        }
                    }

                    // The grid shows the list returned by riverResults, not listOfResult directly.
                    var listOfResult1 = DriverResults.createDriverResults().riverResults(listOfResult);
                    GridPassportValue.ItemsSource = listOfResult1;


                    // The file is written from the grid after binding, using
                    // CopyToDataTableAllRecordCarValue to turn it into a table, so it holds the
                    // same rows the user sees.
                    ReportParametersUC.Grid_To_File(GridPassportValue, "Паспортные данные",
                        new dgDataGridToDataTable(MeasurementUC.CopyToDataTableAllRecordCarValue));

                    // On success the progress ring is reset and the button enabled again; the
                    // catch below enables the button too.
                    argument.metosCircularProgressBar(0, 1);
                    button.IsEnabled = true;
                }
                catch (SystemException ex)
                {
                    // Only SystemException-derived errors are caught. The message, source and
                    // stack trace go to the list box only when its delegate is attached, otherwise
                    // the error is not shown anywhere. The progress ring is not reset on this
                    // path.
                    button.IsEnabled = true;
                    if (argument.metodAddItemListBox != null)
                        //если пользователь подключил функцию вывода результатов в свое окно

                        argument.metodAddItemListBox(ex.Message +
                                                     ex.Source +
                                                     ex.StackTrace.ToString() +
                                                     "  BtnPassportValue_OnClickAutomatic");
                }
            });

            ;
        }

        /// <summary>
        /// Classifies the answer to the metrological software identifier query as "03", "08" or an
        /// empty string. The result depends only on a marker position and two hex pairs that follow
        /// it. Callers turn "03" and "08" into the two passport attribute lists, and treat an empty
        /// string as an empty list.
        /// </summary>
        public static string AnalysisAnswerMetrologPO(string answer)
        {
            // Spaces are removed first, so the index arithmetic below counts only hex digits.
            var answeruseTPLRead = answer.Replace(" ", ""); //обязательная операция!!! 
            //при чтении в фоновом потоке константный идентификатор мметрологического ПО считывается по константным адресам

            var findME00N_6 = answeruseTPLRead.IndexOf("E6E700");
            // If the marker "E6E700" is absent, the method falls through to the empty result.
            if (findME00N_6 >= 0)
            {
                //обрезать ответ
                var answerReserv = answeruseTPLRead;
                // The cut starts 12 hex digits after the start of the marker: 6 for the marker
                // itself and 6 more. Example: marker at index 4 of a 30-digit string gives
                // Substring(16, 14). At least 12 digits from the marker start must exist and at
                // least 4 must remain after the cut, or Substring throws
                // ArgumentOutOfRangeException to the caller.
                answeruseTPLRead = answeruseTPLRead.Substring(findME00N_6 + 6 + 6,
                    answeruseTPLRead.Length - findME00N_6 - 6 - 6);
                // A remainder starting "000A" gives "03". One starting "00" followed by any other
                // pair, such as "0009", gives "08". A remainder starting with anything other than
                // "00", such as "01...", returns an empty string.
                if (answeruseTPLRead.Substring(0, 2) == "00" && answeruseTPLRead.Substring(2, 2) == "0A")
                {
                    var staVesionMetrPO = BasicClass.strByteToAsciiString(
                        answeruseTPLRead.Substring(4, answeruseTPLRead.Length - 4));
                    return "03";
                }

                if (answeruseTPLRead.Substring(0, 2) == "00" && answeruseTPLRead.Substring(2, 2) != "0A")
                {
                    var staVesionMetrPO = BasicClass.strByteToAsciiString(
                        answeruseTPLRead.Substring(4, answeruseTPLRead.Length - 4));
                    return "08";
                }
            }

            return string.Empty;
        }


        /// <summary>
        /// Synchronous static reader for automatic reports. It has no busy check, no link check and
        /// no version query, and always uses the passportDataCounter list. It touches no control,
        /// only the profile's delegates. It returns a ForFinalReport built from the generated
        /// table, or null when a SystemException is caught.
        /// </summary>
        public static ForFinalReport BtnPassportValue_OnClickAutomatic(ArgumentListProfil argument,
            ManualSelectedReport tq)
        //чтения паспортных данных
        {
            argument.metosCircularProgressBar(0, 1);
            argument.metodClearListBox();

            //получить задание для счетчика
            var taskConnect = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                argument.numberOfAttempts, argument.nextReading);

            taskConnect.CircularProgress = argument.metosCircularProgressBar;
            var listAtribute = new List<string>();
            // A fixed list regardless of meter version, unlike the other passport readers, which
            // can switch to passportDataCounter08.
            listAtribute = ClassDataString.passportDataCounter();

            var Allcommand = new List<stCommand>();

            foreach (var valueAtribute in listAtribute)
            {
                var _commnd = stCommand.createStCommand(valueAtribute, 1);
                Allcommand.Add(_commnd);
            }

            //---------------------------------------------------------
            taskConnect.maxRecord = listAtribute.Count;


            try
            {
                var listOfResult = new List<resultRead>();

                // Blocks until every attribute has been read. Decoding then follows the same rules
                // as in the click handler, except that empty names are not replaced with the fixed
                // meter-constant names.
                var query = taskConnect.executeFlowCmmand(listAtribute);

                var fabricCreateDecodeClass =
                    fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox);
                var indexAtrib = 0;


                //анализ ответа

                foreach (var itemAtrib in query)
                {
                    var divisionOnBlock = new resultRead();
                    divisionOnBlock.dateParameters = DateTime.Now.ToString();

                    var massAttrib = itemAtrib.WtriteCommand.describCommand.Split(',');
                    if (massAttrib.Length >= 3)
                    {
                        var enumKlass = Convert.ToInt32(massAttrib[0]);
                        var genericDecoder =
                            fabricCreateDecodeClass.createSpecificCDecoder(indexAtrib,
                                enumKlass);
                        genericDecoder.createAllDictionary();
                        if (genericDecoder != null)
                        {
                            divisionOnBlock.nameParameter =
                                genericDecoder.metodNameParametersToMetod(itemAtrib.WtriteCommand.describCommand, 1);
                            if (divisionOnBlock.nameParameter == "")
                            {
                                var stAttrib = itemAtrib.WtriteCommand.describCommand;
                            }

                            divisionOnBlock.descriptionParameter = itemAtrib.WtriteCommand.describCommand;

                            //получить делегат
                            var BuildDecodeMetod = genericDecoder.MetodDecoder(itemAtrib.WtriteCommand.describCommand,
                                1);
                            if (BuildDecodeMetod != null)
                            {
                                divisionOnBlock.valueParameter =
                                    BuildDecodeMetod(
                                        BasicClass.massivByteToString(itemAtrib
                                            .ReadAnswer)); //здесь мы получаем расшифрованные данные
                                listOfResult.Add(divisionOnBlock);
                            }
                        }
                    }
                }

                // The post-processed rows are flattened to an array and handed with tq and the
                // report directory to Grid_To_FileSelReportAutomatic, whose table is then wrapped
                // for the final report.
                var listOfResult1 = DriverResults.createDriverResults().riverResults(listOfResult);
                var arrayList = MeasurementUC.ConvertListToArray(listOfResult1);
                var dataTableD = ReportParametersUC.Grid_To_FileSelReportAutomatic(tq, arrayList, string.Empty,
                    ReportParametersUC.puthDirectory);
                var d = ForFinalReport.CreateForFinalReport(tq, dataTableD, string.Empty);
                argument.metosCircularProgressBar(0, 1);
                return d;
            }
            catch (SystemException ex)
            {
                // Errors are reported through the list box delegate when it is attached. The
                // progress ring is reset and null tells the caller no report was produced.
                if (argument.metodAddItemListBox != null)
                    //если пользователь подключил функцию вывода результатов в свое окно

                    argument.metodAddItemListBox(ex.Message +
                                                 ex.Source +
                                                 ex.StackTrace.ToString() +
                                                 "  BtnPassportValue_OnClickAutomatic");
                argument.metosCircularProgressBar(0, 1);
                return null;
            }
        }


        /// <summary>
        /// Cancellable static reader. It first queries the software identifier to choose between
        /// the two passport lists, then reads the list with the token. It returns null when
        /// cancellation has been requested or a SystemException is caught, and a ForFinalReport
        /// otherwise.
        /// </summary>
        public static ForFinalReport BtnPassportValue_OnClickAutomatic(ArgumentListProfil argument,
            ManualSelectedReport tq, CancellationToken token)
        //чтения паспортных данных
        {
            argument.metosCircularProgressBar(0, 1);
            argument.metodClearListBox();

            //получить задание для счетчика
            var taskConnect = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                argument.numberOfAttempts, argument.nextReading);

            taskConnect.CircularProgress = argument.metosCircularProgressBar;

            var listAtribute = new List<string>();

            // This version query runs before the try block and without the token. Exceptions
            // raised by it, or by AnalysisAnswerMetrologPO on a short answer, propagate to the
            // caller instead of producing null.
            listAtribute.Add("01,00.00.96.01.03.255,02"); //идентификатор метрологического ПО
            //Находим версию МПО
            var _AllCommand = new List<stCommand>();
            var resCommand = new List<AnswerResult>();
            foreach (var valueAtribute in listAtribute)
            {
                var _commnd = stCommand.createStCommand(valueAtribute, 1);
                _AllCommand.Add(_commnd);
            }

            resCommand = taskConnect.executeFlowCmmand(listAtribute);
            var stVesionMPO = string.Empty;
            if (resCommand.Count == 1)
                stVesionMPO = AnalysisAnswerMetrologPO(BasicClass.massivByteToString(resCommand[0].ReadAnswer));

            // When the answer is classified as neither "03" nor "08", the list stays empty and the
            // report below is built from no rows.
            listAtribute.Clear();

            if (stVesionMPO == "03")
                listAtribute = ClassDataString.passportDataCounter();
            if (stVesionMPO == "08")
                listAtribute = ClassDataString.passportDataCounter08();

            var Allcommand = new List<stCommand>();

            foreach (var valueAtribute in listAtribute)
            {
                var _commnd = stCommand.createStCommand(valueAtribute, 1);
                Allcommand.Add(_commnd);
            }

            //---------------------------------------------------------
            taskConnect.maxRecord = listAtribute.Count;


            try
            {
                var listOfResult = new List<resultRead>();

                // The token is passed into the read as well, so a cancellation can also cut the
                // meter traffic short inside ClassTasks.
                var query = taskConnect.executeFlowCmmand(listAtribute, token);

                var fabricCreateDecodeClass =
                    fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox);
                var indexAtrib = 0;


                //анализ ответа

                foreach (var itemAtrib in query)
                {
                    // On cancellation the rows decoded so far are discarded and the loop stops, so
                    // a cancelled run never reports a partial set of rows.
                    if (token.IsCancellationRequested)
                    {
                        listOfResult = new List<resultRead>();
                        break;
                    }

                    var divisionOnBlock = new resultRead();
                    divisionOnBlock.dateParameters = DateTime.Now.ToString();

                    var massAttrib = itemAtrib.WtriteCommand.describCommand.Split(',');
                    if (massAttrib.Length >= 3)
                    {
                        var enumKlass = Convert.ToInt32(massAttrib[0]);
                        var genericDecoder =
                            fabricCreateDecodeClass.createSpecificCDecoder(indexAtrib,
                                enumKlass);
                        genericDecoder.createAllDictionary();
                        if (genericDecoder != null)
                        {
                            divisionOnBlock.nameParameter =
                                genericDecoder.metodNameParametersToMetod(itemAtrib.WtriteCommand.describCommand, 1);
                            if (divisionOnBlock.nameParameter == "")
                            {
                                var stAttrib = itemAtrib.WtriteCommand.describCommand;
                            }

                            divisionOnBlock.descriptionParameter = itemAtrib.WtriteCommand.describCommand;

                            //получить делегат
                            var BuildDecodeMetod = genericDecoder.MetodDecoder(itemAtrib.WtriteCommand.describCommand,
                                1);
                            if (BuildDecodeMetod != null)
                            {
                                divisionOnBlock.valueParameter =
                                    BuildDecodeMetod(
                                        BasicClass.massivByteToString(itemAtrib
                                            .ReadAnswer)); //здесь мы получаем расшифрованные данные
                                listOfResult.Add(divisionOnBlock);
                            }
                        }
                    }
                }

                var listOfResult1 = DriverResults.createDriverResults().riverResults(listOfResult);
                var arrayList = MeasurementUC.ConvertListToArray(listOfResult1);
                // The report step still runs after a cancellation, with the emptied list; only the
                // check further down turns the outcome into null.
                var dataTableD = ReportParametersUC.Grid_To_FileSelReportAutomatic(tq, arrayList, string.Empty,
                    ReportParametersUC.puthDirectory);

                var d = ForFinalReport.CreateForFinalReport(tq, dataTableD, string.Empty);
                argument.metosCircularProgressBar(0, 1);

                // This check comes after the report has been built, so a cancellation requested
                // during report generation also returns null.
                if (token.IsCancellationRequested) //если есть запрос на остановку потока
                    return null;

                return d;
            }
            catch (SystemException ex)
            {
                if (argument.metodAddItemListBox != null)
                    //если пользователь подключил функцию вывода результатов в свое окно

                    argument.metodAddItemListBox(ex.Message +
                                                 ex.Source +
                                                 ex.StackTrace.ToString() +
                                                 "  BtnPassportValue_OnClickAutomatic");
                argument.metosCircularProgressBar(0, 1);
                return null;
            }
        }


        /// <summary>
        /// Same sequence as the cancellable overload above, including the version query outside the
        /// try block. It returns the DataTable from Grid_To_FileSelReportAutomatic itself instead
        /// of wrapping it in a ForFinalReport, and null on cancellation or a caught
        /// SystemException.
        /// </summary>
        public static DataTable PassportValue_Automatic(ArgumentListProfil argument, ManualSelectedReport tq,
            CancellationToken token)
        //чтения паспортных данных
        {
            argument.metosCircularProgressBar(0, 1);
            argument.metodClearListBox();

            //получить задание для счетчика
            var taskConnect = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                argument.numberOfAttempts, argument.nextReading);

            taskConnect.CircularProgress = argument.metosCircularProgressBar;

            var listAtribute = new List<string>();
            listAtribute.Add("01,00.00.96.01.03.255,02"); //идентификатор метрологического ПО
            //Находим версию МПО
            var _AllCommand = new List<stCommand>();
            var resCommand = new List<AnswerResult>();
            foreach (var valueAtribute in listAtribute)
            {
                var _commnd = stCommand.createStCommand(valueAtribute, 1);
                _AllCommand.Add(_commnd);
            }

            resCommand = taskConnect.executeFlowCmmand(listAtribute);
            var stVesionMPO = string.Empty;
            if (resCommand.Count == 1)
                stVesionMPO = AnalysisAnswerMetrologPO(BasicClass.massivByteToString(resCommand[0].ReadAnswer));
            listAtribute.Clear();

            // Any other classification leaves the list empty, so the returned table has no data
            // rows.
            if (stVesionMPO == "03")
                listAtribute = ClassDataString.passportDataCounter();
            if (stVesionMPO == "08")
                listAtribute = ClassDataString.passportDataCounter08();

            var Allcommand = new List<stCommand>();

            foreach (var valueAtribute in listAtribute)
            {
                var _commnd = stCommand.createStCommand(valueAtribute, 1);
                Allcommand.Add(_commnd);
            }

            //---------------------------------------------------------
            taskConnect.maxRecord = listAtribute.Count;


            try
            {
                var listOfResult = new List<resultRead>();

                var query = taskConnect.executeFlowCmmand(listAtribute, token);

                var fabricCreateDecodeClass =
                    fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox);
                var indexAtrib = 0;


                //анализ ответа

                foreach (var itemAtrib in query)
                {
                    // A cancellation seen between answers replaces the collected rows with an
                    // empty list, so no partial data reaches the table.
                    if (token.IsCancellationRequested)
                    {
                        listOfResult = new List<resultRead>();
                        break;
                    }

                    var divisionOnBlock = new resultRead();
                    divisionOnBlock.dateParameters = DateTime.Now.ToString();

                    var massAttrib = itemAtrib.WtriteCommand.describCommand.Split(',');
                    if (massAttrib.Length >= 3)
                    {
                        var enumKlass = Convert.ToInt32(massAttrib[0]);
                        var genericDecoder =
                            fabricCreateDecodeClass.createSpecificCDecoder(indexAtrib,
                                enumKlass);
                        genericDecoder.createAllDictionary();
                        if (genericDecoder != null)
                        {
                            divisionOnBlock.nameParameter =
                                genericDecoder.metodNameParametersToMetod(itemAtrib.WtriteCommand.describCommand, 1);
                            if (divisionOnBlock.nameParameter == "")
                            {
                                var stAttrib = itemAtrib.WtriteCommand.describCommand;
                            }

                            divisionOnBlock.descriptionParameter = itemAtrib.WtriteCommand.describCommand;

                            //получить делегат
                            var BuildDecodeMetod = genericDecoder.MetodDecoder(itemAtrib.WtriteCommand.describCommand,
                                1);
                            if (BuildDecodeMetod != null)
                            {
                                divisionOnBlock.valueParameter =
                                    BuildDecodeMetod(
                                        BasicClass.massivByteToString(itemAtrib
                                            .ReadAnswer)); //здесь мы получаем расшифрованные данные
                                listOfResult.Add(divisionOnBlock);
                            }
                        }
                    }
                }

                var listOfResult1 = DriverResults.createDriverResults().riverResults(listOfResult);
                var arrayList = MeasurementUC.ConvertListToArray(listOfResult1);
                var dataTableD = ReportParametersUC.Grid_To_FileSelReportAutomatic(tq, arrayList, string.Empty,
                    ReportParametersUC.puthDirectory);
                argument.metosCircularProgressBar(0, 1);

                // Checked after the table was generated, so a cancellation requested during that
                // step still yields null.
                if (token.IsCancellationRequested) //если есть запрос на остановку потока
                    return null;

                return dataTableD;
            }
            catch (SystemException ex)
            {
                if (argument.metodAddItemListBox != null)
                    //если пользователь подключил функцию вывода результатов в свое окно
                    argument.metodAddItemListBox(ex.Message +
                                                 ex.Source +
                                                 ex.StackTrace.ToString() +
                                                 "  BtnPassportValue_OnClickAutomatic");
                argument.metosCircularProgressBar(0, 1);
                return null;
            }
        }


        /// <summary>
        /// Reads current energy values into the same grid that shows passport data, replacing its
        /// rows. It uses a fixed list of 40 descriptors, wraps them into HDLC frames and decodes
        /// every answer with a single G3 decoder. There is no busy check and no cancellation token,
        /// and no file is written afterwards.
        /// </summary>
        public void BtnCurrentEnergy_OnClick(object sender, RoutedEventArgs e)
        //измерить текущие значения счетчика
        {
            var button = sender as Button;
            // Disabled until the completion callback or its catch enables it again. The
            // association failure exit below enables it too.
            button.IsEnabled = false;
            GridPassportValue.ItemsSource = null;

            argument.metosCircularProgressBar(0, 1);
            argument.metodClearListBox();

            GridPassportValue.ItemsSource = null;
            // A result of 2 from supportCoonection means the association could not be restored.
            // Any other value lets the read go ahead.
            if (argument.supportCoonection() == 2)
            {
                button.IsEnabled = true;
                MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                return;
            }

            //получить задание для счетчика
            var taskConnect = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                argument.numberOfAttempts, argument.nextReading);

            taskConnect.CircularProgress = argument.metosCircularProgressBar;
            var listAtribute = new List<string>();

            // Four groups of five tariffs each, every object requested twice, attribute 3 first
            // and then attribute 2: 4 × 5 × 2 = 40 descriptors.
            listAtribute.Add("03,01.00.01.08.00.255,03"); //Отсечка T1 Active E+ Wh 
            listAtribute.Add("03,01.00.01.08.00.255,02");
            listAtribute.Add("03,01.00.01.08.01.255,03"); //Отсечка T2_E+ Wh 
            listAtribute.Add("03,01.00.01.08.01.255,02");
            listAtribute.Add("03,01.00.01.08.02.255,03"); //Отсечка T3_E+ Wh 
            listAtribute.Add("03,01.00.01.08.02.255,02");
            listAtribute.Add("03,01.00.01.08.03.255,03"); //Отсечка T4_E+ Wh 
            listAtribute.Add("03,01.00.01.08.03.255,02");
            listAtribute.Add("03,01.00.01.08.04.255,03"); //Отсечка T5_E+ Wh 
            listAtribute.Add("03,01.00.01.08.04.255,02");

            listAtribute.Add("03,01.00.02.08.00.255,03"); //Отсечка T1 Active E- Wh 
            listAtribute.Add("03,01.00.02.08.00.255,02");
            listAtribute.Add("03,01.00.02.08.01.255,03"); //Отсечка T2 Active E- Wh 
            listAtribute.Add("03,01.00.02.08.01.255,02");
            listAtribute.Add("03,01.00.02.08.02.255,03"); //Отсечка T3 Active E- Wh 
            listAtribute.Add("03,01.00.02.08.02.255,02");
            listAtribute.Add("03,01.00.02.08.03.255,03"); //Отсечка T4 Active E- Wh 
            listAtribute.Add("03,01.00.02.08.03.255,02");
            listAtribute.Add("03,01.00.02.08.04.255,03"); //Отсечка T5 Active E- Wh 
            listAtribute.Add("03,01.00.02.08.04.255,02");

            listAtribute.Add("03,01.00.03.08.00.255,03"); //Отсечка T1_Reactive E+ varh 
            listAtribute.Add("03,01.00.03.08.00.255,02");
            listAtribute.Add("03,01.00.03.08.01.255,03"); //Отсечка T2_Reactive E+ varh
            listAtribute.Add("03,01.00.03.08.01.255,02");
            listAtribute.Add("03,01.00.03.08.02.255,03"); //Отсечка T3_Reactive E+ varh 
            listAtribute.Add("03,01.00.03.08.02.255,02");
            listAtribute.Add("03,01.00.03.08.03.255,03"); //Отсечка T4_Reactive E+ varh
            listAtribute.Add("03,01.00.03.08.03.255,02");
            listAtribute.Add("03,01.00.03.08.04.255,03"); //Отсечка T5_Reactive E+ varh
            listAtribute.Add("03,01.00.03.08.04.255,02");

            listAtribute.Add("03,01.00.04.08.00.255,03"); //Отсечка T1_Reactie E- varh 
            listAtribute.Add("03,01.00.04.08.00.255,02");
            listAtribute.Add("03,01.00.04.08.01.255,03"); //Отсечка T2_Reactie E- varh 
            listAtribute.Add("03,01.00.04.08.01.255,02");
            listAtribute.Add("03,01.00.04.08.02.255,03"); //Отсечка T3_Reactie E- varh
            listAtribute.Add("03,01.00.04.08.02.255,02");
            listAtribute.Add("03,01.00.04.08.03.255,03"); //Отсечка T4_Reactie E- varh 
            listAtribute.Add("03,01.00.04.08.03.255,02");
            listAtribute.Add("03,01.00.04.08.04.255,03"); //Отсечка T5_Reactie E- varh
            listAtribute.Add("03,01.00.04.08.04.255,02");

            var Allcommand = new List<stCommand>();

            foreach (var valueAtribute in listAtribute)
            {
                var _commnd = stCommand.createStCommand(valueAtribute, 1);
                Allcommand.Add(_commnd);
            }

            // Unlike the passport reads, which hand descriptor strings to ClassTasks, this read
            // wraps the command objects into HDLC frames using the frame-type byte and both
            // addresses. maxRecord then counts those frames.
            var clientListCommand =
                CreateCommnadHDLC.createCommandForConnection(Allcommand, BasicClass.lastByteTypeFrame,
                    argument.clientAdress, argument.serverAdress);

            //---------------------------------------------------------
            taskConnect.maxRecord = clientListCommand.Count;

            //событие конец выполнения 
            var awaiter = taskConnect.executeFlowCmmandAsync(clientListCommand).GetAwaiter();
            // The read runs without a token, so BtnStopRead_Click does not stop it.
            awaiter.OnCompleted(() =>
            {
                try
                {
                    var listOfResult = new List<resultRead>();

                    var query = awaiter.GetResult();

                    //анализ ответа

                    foreach (var itemAtrib in query)
                    {
                        var divisionOnBlock = new resultRead();
                        divisionOnBlock.dateParameters = DateTime.Now.ToString();

                        var massAttrib = itemAtrib.WtriteCommand.describCommand.Split(',');
                        if (massAttrib.Length >= 3)
                        {
                            // The parsed class number is discarded, but the conversion still
                            // throws FormatException on a non-numeric first field, which abandons
                            // the whole batch.
                            Convert.ToInt32(massAttrib[0]);
                            // Every answer uses decoderClassidG3, whatever class number its
                            // descriptor carries.
                            AbstraсtDecoderClass genericDecoder = new decoderClassidG3();
                            genericDecoder.createAllDictionary();
                            divisionOnBlock.nameParameter =
                                genericDecoder.metodNameParametersToMetod(itemAtrib.WtriteCommand.describCommand, 1);

                            divisionOnBlock.descriptionParameter = itemAtrib.WtriteCommand.describCommand;

                            //получить делегат
                            var BuildDecodeMetod = genericDecoder.MetodDecoder(itemAtrib.WtriteCommand.describCommand,
                                1);
                            // The delegate is not checked for null here. If MetodDecoder returns
                            // null for a descriptor, the call throws, the catch shows a message
                            // box, and no rows are bound.
                            divisionOnBlock.valueParameter =
                                BuildDecodeMetod(
                                    BasicClass.massivByteToString(itemAtrib
                                        .ReadAnswer)); //здесь мы получаем расшифрованные данные
                            listOfResult.Add(divisionOnBlock);
                        }
                    }

                    var listOfResult1 = DriverResults.createDriverResults().riverResults(listOfResult);
                    // Unlike the passport reads, no file is written for these values.
                    GridPassportValue.ItemsSource = listOfResult1;
                    argument.metosCircularProgressBar(0, 1);
                    button.IsEnabled = true;
                }
                catch (SystemException ex)
                {
                    // Errors in this path are shown in a message box rather than the list box.
                    button.IsEnabled = true;
                    MessageBox.Show(ex.Message + ex.Source +
                                    ex.StackTrace.ToString());
                }
            });

            ;
        }

        /// <summary>
        /// Marking the tunnelling event handled stops the bubbling right-button-down from reaching
        /// ordinary handlers inside the grid, including GridCurrentValue_MouseRightButtonDown
        /// below.
        /// </summary>
        private void GridCurrentValue_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Handled is cleared, so handlers later on the route still see the release. The other grid
        /// mouse handlers below that set false do the same.
        /// </summary>
        private void GridCurrentValue_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            e.Handled = false;
        }

        private void GridCurrentValue_LoadingRow(object sender, DataGridRowEventArgs e)
        {
        }

        private void GridCurrentValue_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = false;
        }

        private void GridCurrentValue_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            e.Handled = false;
        }

        public void GridCurrentEnergy_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = false;
        }

        /// <summary>
        /// Exports the bound rows to a new Excel sheet titled for passport data. Nothing happens if
        /// no sheet could be created.
        /// </summary>
        public void BtnExportExcel_OnClick(object sender, RoutedEventArgs e)
        {
            var pExcelSheet = Event3ParamPage.CrerateExcelSheet("Паспортные данные");
            if (pExcelSheet == null)
                return;
            // Excel worksheet collections are 1-based, so Item[1] is the first sheet of the new
            // workbook.
            var objWorkSheet = pExcelSheet.Item[1];
            // The `as` cast yields null when nothing is bound or when the bound collection is not
            // a List<resultRead>, and ExportToXLS then receives null.
            var listOfRecords =
                GridPassportValue.Items.SourceCollection as
                    List<resultRead>;
            MeasurementUC.ExportToXLS(GridPassportValue, objWorkSheet, listOfRecords, "energyValue");
        }

        public void UIElement_OnPreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
        }


        /// <summary>
        /// Performs the same steps as BtnExportExcel_OnClick, with the same sheet title and export
        /// key.
        /// </summary>
        private void BtnExcel_OnClick(object sender, RoutedEventArgs e)
        {
            var pExcelSheet = Event3ParamPage.CrerateExcelSheet("Паспортные данные");
            if (pExcelSheet == null)
                return;
            var objWorkSheet = pExcelSheet.Item[1];
            var listOfRecords =
                GridPassportValue.Items.SourceCollection as
                    List<resultRead>;
            MeasurementUC.ExportToXLS(GridPassportValue, objWorkSheet, listOfRecords, "energyValue");
        }

        /// <summary>
        /// Copies the grid as shown into a text file through SeasonCalendarPage's helper.
        /// </summary>
        private void BtnTxtFile_OnClick(object sender, RoutedEventArgs e)
        {
            SeasonCalendarPage.copyDataGridToFile(GridPassportValue);
        }

        /// <summary>
        /// Writes the grid to XML, with "passportValue" as the name passed to the helper.
        /// </summary>
        private void BtnXmlFile_OnClick(object sender, RoutedEventArgs e)
        {
            MeasurementUC.DataGridToXmlJournalEvent(GridPassportValue, "passportValue");
        }

        /// <summary>
        /// Asks for confirmation, validates the text in tbxNPulta, and only then writes it as the
        /// pult serial number.
        /// </summary>
        private void btnNumberPult_Click(object sender, RoutedEventArgs e)
        {
            var question = "Записать новое значение серийного номера пульта?";
            var caption = "Серийный номер пульта будет изменен!!!";
            var button = MessageBoxButton.YesNo;
            var icon = MessageBoxImage.Warning;
            if (MessageBox.Show(question, caption, button, icon) != MessageBoxResult.Yes)
                return;

            var stHardVer = tbxNPulta.Text;
            // Fewer than 8 characters is rejected, while longer strings pass this check. Example:
            // "1234567" is refused and "0000000A" moves on to the numeric check.
            if (stHardVer.Length < 8)
            {
                MessageBox.Show("Серийный номер пульта - 8 шестнадцатеричных цифр", "ВНИМАНИЕ!!!");
                return;
            }

            // The parsed value must be positive. Example: "00000000" parses to 0 and gets the
            // error message. What happens with non-hex text depends on HexToInt.
            if (BasicClass.HexToInt(stHardVer) > 0)
            {
                ChangeSerialNumberPult(stHardVer);
                return;
            }

            MessageBox.Show(
                "Введено неверное значение серийного номера пульта.\nСерийный номер пульта - 8 шестнадцатеричных цифр",
                "ВНИМАНИЕ!!!");
        }

        /// <summary>
        /// Builds one write command for the pult serial number, checks the association, frames the
        /// command as HDLC, and sends it asynchronously.
        /// </summary>
        private void ChangeSerialNumberPult(string numPult)
        {
            //Обновление серийного номера пульта
            var AllcommandSetSerialNumberPult = new List<stCommand>();

            // The progress ring is reset before the association check, so a failed check leaves it
            // at zero.
            argument.metosCircularProgressBar(0, 1);
            var _commndSetSerialNumberPult = stCommand.createStCommand("01,00.00.96.01.05.255,02", 1);
            _commndSetSerialNumberPult.signSetParameters = 1;
            //к значению префикс - 06 - это тип данных - октетная строка и ее длинна
            _commndSetSerialNumberPult.valueUanParameters = "06" + numPult;

            AllcommandSetSerialNumberPult.Add(_commndSetSerialNumberPult);

            //проверка ассоциации
            if (argument.supportCoonection() == 2)
            {
                // The method returns here without sending anything, and the text box keeps the
                // entered value so the user can retry.
                MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");

                return;
            }

            // The single command is framed with the same frame-type byte and addresses used by the
            // current-values read.
            var clientListCommandSerialNumberPult =
                CreateCommnadHDLC.createCommandForConnection(AllcommandSetSerialNumberPult,
                    BasicClass.lastByteTypeFrame,
                    argument.clientAdress, argument.serverAdress);

            //---------
            var readSetSerialNumberPult = new ClassTasks(argument.socket, argument.serialPort,
                argument.metodAddItemListBox,
                argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox
                , argument.numberOfAttempts, argument.nextReading)
            {
                CircularProgress = argument.metosCircularProgressBar,
                maxRecord = 2
            };
            // The answer is never inspected. When the send finishes, successful or not, the
            // callback only resets progress and clears the text box, so this control gives no
            // confirmation that the write took effect.
            var fl = readSetSerialNumberPult.executeFlowCmmandAsync(clientListCommandSerialNumberPult);
            //событие конец выполнени
            fl.GetAwaiter().OnCompleted(() =>
            {
                argument.metosCircularProgressBar(0, 1);

                //очистка поля ввода серийного номера пульта
                tbxNPulta.Text = "";
            });
        }

        /// <summary>
        /// CopyToDataTableAllRecord returns null when nothing is bound, and that null is passed on
        /// to the text-file helper.
        /// </summary>
        private void TXTFile_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            //копировать весь грид в TX-файл
            DateTimeManagmentPage.CopyDataTableToTxtFile(CopyToDataTableAllRecord(GridPassportValue));
        }

        /// <summary>
        /// Same source table as the text export, written as XML. The null case for an unbound grid
        /// applies here too.
        /// </summary>
        private void XMLFile_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            //копировать весь грид в XML-файл 
            DateTimeManagmentPage.CopyDataTableToXMLFile(CopyToDataTableAllRecord(GridPassportValue));
        }

        /// <summary>
        /// nameof gives the literal "GridPassportValue" as the sheet title, unlike the button
        /// exports, which use the Russian title.
        /// </summary>
        private void XLSFile_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            //копировать весь грид в  Excel файл  
            var pExcelSheet = Event3ParamPage.CrerateExcelSheet(nameof(GridPassportValue));
            if (pExcelSheet == null)
                return;
            var objWorkSheet = pExcelSheet.Item[1];
            // The first sheet of the new workbook receives every bound row, converted by
            // CopyToDataTableAllRecord.
            DateTimeManagmentPage.ExportDateTableToXLS(CopyToDataTableAllRecord(GridPassportValue), objWorkSheet);
        }

        /// <summary>
        /// Only the rows the user selected are copied, through CopyToDataTable.
        /// </summary>
        private void TXTFileSelRow_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            //копировать выделенные строки в TX-фаил
            DateTimeManagmentPage.CopyDataTableToTxtFile(CopyToDataTable(GridPassportValue));
        }

        private void XMLFileSelRow_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            //копировать выделенные строки в XML-файл 
            DateTimeManagmentPage.CopyDataTableToXMLFile(CopyToDataTable(GridPassportValue));
        }

        /// <summary>
        /// Exports only the selected rows to the first sheet of a new workbook, or does nothing
        /// when no sheet could be created.
        /// </summary>
        private void XLSFileSelRow_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            //копировать выделенные сроки в  Excel файл 
            var pExcelSheet = Event3ParamPage.CrerateExcelSheet(nameof(GridPassportValue));
            if (pExcelSheet == null)
                return;
            var objWorkSheet = pExcelSheet.Item[1];
            DateTimeManagmentPage.ExportDateTableToXLS(CopyToDataTable(GridPassportValue), objWorkSheet);
        }

        /// <summary>
        /// Builds a table from the selected rows only, using the column layout that CreateDataTable
        /// derives from the grid.
        /// </summary>
        public DataTable CopyToDataTable(DataGrid x)
        {
            //Create new Datatable
            var dataTable = DateTimeManagmentPage.CreateDataTable(x);
            // SelectedIndex is -1 when nothing is selected, and the table is then returned with
            // columns but no rows.
            if (x.SelectedIndex >= 0)
                for (var i = 0; i <= x.SelectedItems.Count - 1; i++)
                {
                    // Every selected item must be a resultRead, otherwise the cast throws
                    // InvalidCastException.
                    var selectedrowindex = (resultRead) x.SelectedItems[i];
                    var newRow = dataTable.NewRow();
                    // Cells are written by index 0 to 4, so the table from CreateDataTable needs
                    // at least five columns. Name, value and type pass through
                    // CheckingUnicodeString, while date and description are copied unchanged.
                    newRow[0] = BasicClass.CheckingUnicodeString(selectedrowindex.nameParameter.ToString());
                    newRow[1] = BasicClass.CheckingUnicodeString(selectedrowindex.valueParameter.ToString());
                    newRow[2] = BasicClass.CheckingUnicodeString(selectedrowindex.typeParameter.ToString());
                    newRow[3] = selectedrowindex.dateParameters;
                    newRow[4] = selectedrowindex.descriptionParameter;

                    dataTable.Rows.Add(newRow);
                }

            return dataTable;
        }

        /// <summary>
        /// Builds a table from every bound row. It returns null when the grid has no ItemsSource.
        /// </summary>
        public DataTable CopyToDataTableAllRecord(DataGrid x)
        {
            //Create new Datatable
            var dataTable = DateTimeManagmentPage.CreateDataTable(x);
            // The table created just before is discarded in this case, and callers receive null.
            if (x.ItemsSource == null) return null;
            // The bound collection must be a List<resultRead>, otherwise the cast throws
            // InvalidCastException.
            var receivedMeasurements = (List<resultRead>) x.ItemsSource;
            for (var i = 0; i < receivedMeasurements.Count; i++)
            {
                var newRow = dataTable.NewRow();
                newRow[0] = receivedMeasurements[i].nameParameter;
                // Null or empty value and type cells become string.Empty, so those two columns
                // never hold null. Unlike the selected-rows copy, no text here passes through
                // CheckingUnicodeString.
                if (string.IsNullOrEmpty(receivedMeasurements[i].valueParameter))
                    newRow[1] = string.Empty;
                else
                    newRow[1] = receivedMeasurements[i].valueParameter;

                if (string.IsNullOrEmpty(receivedMeasurements[i].typeParameter))
                    newRow[2] = string.Empty;
                else
                    newRow[2] = receivedMeasurements[i].typeParameter;

                newRow[3] = receivedMeasurements[i].dateParameters;

                newRow[4] = receivedMeasurements[i].descriptionParameter;

                dataTable.Rows.Add(newRow);
            }

            return dataTable;
        }

        /// <summary>
        /// The second press of a double click is marked handled before the button sees it, so a
        /// double click acts as a single press.
        /// </summary>
        private void BtnPassportValue_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2) e.Handled = true;
        }


        /// <summary>
        /// The read command is always enabled. The busy flag is checked only once the command
        /// executes.
        /// </summary>
        private void ReadPassportValue_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Command path for the passport read. Compared with the click handler, the link check runs
        /// through SetReconAssociated, the version query depends on typeTelemetry, the model
        /// identifier gets a dedicated decoder, and rows carrying read errors are filtered out.
        /// There is no button to disable.
        /// </summary>
        private void ReadPassportValue_Execute(object sender, ExecutedRoutedEventArgs e)
        //чтения паспортных данных
        {
            if (BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }

            argument.metosCircularProgressBar(0, 1);
            argument.metodClearListBox();

            GridPassportValue.ItemsSource = null;
            // With no SetReconAssociated delegate attached, the read goes ahead without any link
            // check.
            if (argument.SetReconAssociated != null) //проверка сцепки
            {
                // The task is started and Result blocks the handler until SetReconAssociated
                // returns. An exception thrown by the delegate reaches this handler wrapped in an
                // AggregateException.
                var taskConnectTestReconAsoc = new Task<int>(() =>
                {
                    var resultConnect = argument.SetReconAssociated();
                    return resultConnect;
                });
                taskConnectTestReconAsoc.Start();
                // Any non-zero result aborts the read after the message, with no second attempt.
                if (taskConnectTestReconAsoc.Result != 0)
                {
                    MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                    return;
                }
            }


            //получить задание для счетчика
            var taskConnect = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                argument.numberOfAttempts, argument.nextReading);

            taskConnect.CircularProgress = argument.metosCircularProgressBar;
            taskConnect.maxRecord = 1;
            var listAtribute = new List<string>();
            // A typeTelemetry of 0 triggers the software identifier query, and any other value
            // goes straight to the 08 list. The click handler decides this from vesionMetrPO
            // instead.
            if (BasicClass.typeTelemetry == 0)
            {
                listAtribute.Add("01,00.00.96.01.03.255,02"); //идентификатор метрологического ПО
                //Находим версию МПО
                var _AllCommand = new List<stCommand>();
                var resCommand = new List<AnswerResult>();
                foreach (var valueAtribute in listAtribute)
                {
                    var _commnd = stCommand.createStCommand(valueAtribute, 1);
                    _AllCommand.Add(_commnd);
                }

                resCommand = taskConnect.executeFlowCmmand(listAtribute);
                var stVesionMPO = string.Empty;
                if (resCommand.Count == 1)
                    stVesionMPO = AnalysisAnswerMetrologPO(BasicClass.massivByteToString(resCommand[0].ReadAnswer));
                listAtribute.Clear();
                // As in the click handler, an answer classified as neither "03" nor "08" leaves
                // the list empty, and the read returns no rows.
                if (stVesionMPO == "03")
                    listAtribute = ClassDataString.passportDataCounter();
                if (stVesionMPO == "08")
                    listAtribute = ClassDataString.passportDataCounter08();
            }
            else
            {
                listAtribute = ClassDataString.passportDataCounter08();
            }

            var Allcommand = new List<stCommand>();

            foreach (var valueAtribute in listAtribute)
            {
                var _commnd = stCommand.createStCommand(valueAtribute, 1);
                Allcommand.Add(_commnd);
            }

            //---------------------------------------------------------
            taskConnect.maxRecord = listAtribute.Count;

            //событие конец выполнения 
            token = (cancelTokenSource = new CancellationTokenSource()).Token;
            // Started with the token of a fresh source stored in the fields, so BtnStopRead_Click
            // can cancel this read.
            var awaiter = taskConnect.executeFlowCmmandAsync(listAtribute, token).GetAwaiter();
            awaiter.OnCompleted(() =>
            {
                try
                {
                    var listOfResult = new List<resultRead>();

                    var query = awaiter.GetResult();

                    var fabricCreateDecodeClass =
                        fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox);
                    var indexAtrib = 0;


                    //анализ ответа

                    foreach (var itemAtrib in query)
                    {
                        var divisionOnBlock = new resultRead();
                        divisionOnBlock.dateParameters = DateTime.Now.ToString();

                        var massAttrib = itemAtrib.WtriteCommand.describCommand.Split(',');
                        // Same rules as the click handler: descriptors with fewer than three
                        // fields are skipped, and a non-numeric first field throws and ends the
                        // batch in the catch.
                        if (massAttrib.Length >= 3)
                        {
                            var enumKlass = Convert.ToInt32(massAttrib[0]);
                            var genericDecoder =
                                fabricCreateDecodeClass.createSpecificCDecoder(indexAtrib,
                                    enumKlass);
                            genericDecoder.createAllDictionary();
                            if (genericDecoder != null)
                            {
                                divisionOnBlock.nameParameter =
                                    genericDecoder.metodNameParametersToMetod(itemAtrib.WtriteCommand.describCommand,
                                        1);
                                if (divisionOnBlock.nameParameter == "")
                                {
                                    var stAttrib = itemAtrib.WtriteCommand.describCommand;

                                    if (itemAtrib.WtriteCommand.describCommand == "03,01.00.00.03.03.255,03")
                                        divisionOnBlock.nameParameter = "Постоянная счетчика для активной энергии";
                                    if (itemAtrib.WtriteCommand.describCommand == "03,01.00.00.03.04.255,03")
                                        divisionOnBlock.nameParameter = "Постоянная счетчика для реактивной энергии";
                                }

                                divisionOnBlock.descriptionParameter = itemAtrib.WtriteCommand.describCommand;

                                //получить делегат
                                var BuildDecodeMetod =
                                    genericDecoder.MetodDecoder(itemAtrib.WtriteCommand.describCommand, 1);
                                // The model identifier is recognised by its decoded name text, not
                                // by its descriptor. The special decoder is therefore used only if
                                // metodNameParametersToMetod returns exactly this string.
                                if (divisionOnBlock.nameParameter == "Идентификатор исполнения счетчика(модель)")
                                    BuildDecodeMetod =
                                        new dgDecoderMetod(decoderClassid1.analysis01_00_00_96_01_09_255_02);
                                if (BuildDecodeMetod != null)
                                {
                                    divisionOnBlock.valueParameter =
                                        BuildDecodeMetod(
                                            BasicClass.massivByteToString(itemAtrib
                                                .ReadAnswer)); //здесь мы получаем расшифрованные данные
                                    // For the two meter-constant descriptors a unit is set in
                                    // typeParameter. The value is decoded again with the same
                                    // delegate and input, which yields the same text as before.
                                    if (itemAtrib.WtriteCommand.describCommand == "01,01.00.00.03.03.255,02")
                                    {
                                        divisionOnBlock.typeParameter = "имп на (вт*час)";
                                        divisionOnBlock.valueParameter =
                                            BuildDecodeMetod(BasicClass.massivByteToString(itemAtrib.ReadAnswer));
                                    }

                                    if (itemAtrib.WtriteCommand.describCommand == "01,01.00.00.03.04.255,02")
                                    {
                                        divisionOnBlock.typeParameter = "имп на (вар*час)";
                                        divisionOnBlock.valueParameter =
                                            BuildDecodeMetod(BasicClass.massivByteToString(itemAtrib.ReadAnswer));
                                    }

                                    listOfResult.Add(divisionOnBlock);
                                }
                            }
                        }
                    }

                    // Rows are filtered only after riverResults has processed them.
                    var listOfResult1 = DriverResults.createDriverResults().riverResults(listOfResult);
                    //отбрасываем параметры с ошибкой чтения и неопределенные
                    var listOfResult2 = new List<resultRead>();
                    foreach (var itemResult in listOfResult1)
                    {
                        // A value containing "Код ошибки" (error code) or "определен" (defined) is
                        // dropped. The second test also matches "не определен", so both read
                        // errors and undefined values disappear from the grid and the saved file.
                        var indexError = itemResult.valueParameter.IndexOf("Код ошибки");
                        var indexUndefined = itemResult.valueParameter.IndexOf("определен");
                        if (indexError < 0 && indexUndefined < 0)
                            listOfResult2.Add(itemResult);
                    }

                    // The grid, and therefore the file written from it, shows only the filtered
                    // rows.
                    GridPassportValue.ItemsSource = listOfResult2;

                    ReportParametersUC.Grid_To_File(GridPassportValue, "Паспортные данные",
                        new dgDataGridToDataTable(MeasurementUC.CopyToDataTableAllRecordCarValue));

                    argument.metosCircularProgressBar(0, 1);
                }
                catch (SystemException ex)
                {
                    // Failures are reported only through the list box delegate. The progress ring
                    // is not reset in this catch.
                    if (argument.metodAddItemListBox != null)
                        //если пользователь подключил функцию вывода результатов в свое окно

                        argument.metodAddItemListBox(ex.Message +
                                                     ex.Source +
                                                     ex.StackTrace.ToString() +
                                                     "  BtnPassportValue_OnClickAutomatic");
                }
            });
        }

        /// <summary>
        /// Cancels the current interactive passport read after a confirmation. It has no effect on
        /// the current-values read or the serial number write, which run without the token.
        /// </summary>
        private void BtnStopRead_Click(object sender, RoutedEventArgs e)
        {
            // Marking the click handled stops it from bubbling on to containing elements.
            e.Handled = true;
            var question = "Внимание остановить чтение?";
            var caption = "Внимание данные не будут выведены!!!";
            var button = MessageBoxButton.YesNo;
            var icon = MessageBoxImage.Warning;

            // Only the current source is cancelled, and no new one is created here; the next read
            // creates its own. Cancelling a source that is already cancelled has no further
            // effect.
            if (MessageBox.Show(question, caption, button, icon) == MessageBoxResult.Yes)
            {
                //отменить доп поток чтения графика
                cancelTokenSource.Cancel();

                // The progress ring is reset right away, without waiting for the read to notice
                // the cancellation.
                argument.metosCircularProgressBar(0, 1);
            }
        }

        /// <summary>
        /// Creates a PDF named "PassportValue" from the grid as shown, passing null for the two
        /// remaining arguments of createArgumentPDF.
        /// </summary>
        private void PDFFile_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            DateTimeManagmentPage.CreatePdfFile(ArgumentPDF.createArgumentPDF("PassportValue",
                GridPassportValue, null, null));
        }
    }
}
