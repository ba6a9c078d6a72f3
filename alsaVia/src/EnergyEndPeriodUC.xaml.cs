/*
 * Reads a fixed list of 40 command strings from a meter, decodes each answer into a resultRead
 * row, and either shows the rows in GridEnergyEndOfPeriod and writes a report, or, in the static
 * variants, returns a ForFinalReport or DataTable without touching the control. Each read builds
 * the same list and sets ClassTasks.maxRecord to its length. The two interactive reads refuse to
 * start while BasicClass.executionThread is 1, hold MainWindow.endAsyncTask at 1 until their
 * callback ends, and take a fresh token from the static source that BtnStopRead_Click cancels. The
 * other handlers export the grid's rows, all of them or only the selected ones, to text, XML,
 * Excel or PDF.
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
using Microsoft.Office.Interop.Excel;
using TPLLibrary;
using Application = Microsoft.Office.Interop.Excel.Application;
using Button = System.Windows.Controls.Button;
using DataGrid = System.Windows.Controls.DataGrid;
using DataTable = System.Data.DataTable;
using Task = System.Threading.Tasks.Task;

namespace alsaVia
{
    /// <summary>
    /// Логика взаимодействия для EnergyEndPeriodUC.xaml
    /// </summary>
    public partial class EnergyEndPeriodUC : UserControl
    {
        /// <summary>
        /// The source is static, so every instance of this control shares it; each read replaces it,
        /// so the stop button ends the running read only.
        /// </summary>
        private static CancellationTokenSource cancelTokenSourceEnergyEndPeriodUC = new CancellationTokenSource();
        /// <summary>
        /// The token of the running read's source.
        /// </summary>
        private CancellationToken token = cancelTokenSourceEnergyEndPeriodUC.Token;
        /// <summary>
        /// Chooses how the interactive reads save their report. While it is null, the grid is saved
        /// under the title "Значения энергии". Once it is set, it is passed to
        /// ReportParametersUC.Grid_To_File together with ReportParametersUC.puthDirectory. No
        /// method of this control assigns it.
        /// </summary>
        public ManualSelectedReport q;
        /// <summary>
        /// Holds what the instance handlers need for a read: the socket or serial port, the client
        /// and server addresses, numberOfAttempts and nextReading for ClassTasks, and the list-box,
        /// progress-bar and association callbacks that the handlers call before and after reading.
        /// </summary>
        private ArgumentListProfil argument;

        /// <summary>
        /// Keeps the bundle for the instance handlers. The static read methods below take their own
        /// ArgumentListProfil and never read this field.
        /// </summary>
        public EnergyEndPeriodUC(ArgumentListProfil argument)
        {
            InitializeComponent();
            this.argument = argument;
        }

        /// <summary>
        /// Button-driven read. It checks that no measurement is running, clears the grid and the
        /// log, and restores the association. It then starts the 40-command read asynchronously and
        /// returns at once. The rows are decoded, shown and saved later, in the completion
        /// callback.
        /// </summary>
        private void BtnCurrentEnergy_OnClick(object sender, RoutedEventArgs e)
        {
            // A value of 1 means a measurement is already running. The read is refused before any
            // state changes, so the grid keeps the rows of the previous run.
            if (BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }

            // Called with (0, 1) here and again when the read finishes, so the bar starts from the
            // same state on every run.
            argument.metosCircularProgressBar(0, 1);
            var button = sender as Button;
            // Disabled so further clicks cannot start a parallel read. It is re-enabled when the
            // association fails and on both the success path and the error path of the completion
            // callback.
            button.IsEnabled = false;
            // The grid is emptied before reading, so rows from an earlier run are not shown while
            // the new run is in progress.
            GridEnergyEndOfPeriod.ItemsSource = null;
            argument.metodClearListBox();
            GridEnergyEndOfPeriod.ItemsSource = null;
            // A result of 2 from supportCoonection is treated as a failure to restore the
            // association: the button comes back and no command is sent. Any other value lets the
            // read continue.
            if (argument.supportCoonection() == 2)
            {
                button.IsEnabled = true;
                MessageBox.Show("Восстановить ассоциацию не удалось!!!",
                    "ВНИМАНИЕ!!!");
                return;
            }

            // A fresh ClassTasks is built for each read, from the transport, the two addresses,
            // the retry settings and the two list-box callbacks held in argument.
            var taskClass = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                argument.numberOfAttempts, argument.nextReading);
            // Gives ClassTasks the progress-bar callback so it can report progress while the list
            // is being read.
            taskClass.CircularProgress = argument.metosCircularProgressBar;
            /*
             * Для снятия значений колонок групп будем по специальному кругу общаться с
             *  декомпозитором   - для каждой группы сначало будем просить 3 тег - 
             *
             */
            var cmdListEnergyEndOfMonth = new List<string>();
            // Each entry has three comma-separated fields: "03", a dotted code, and "03" or "02".
            // The codes differ only in their third part (01 to 04, one block per value) and their
            // fifth part (00 to 04). That gives 20 codes, each requested twice, first with 03 and
            // then with 02, for 40 entries. Every read method in this file builds this same list.
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.00.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.00.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.01.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.01.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.02.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.02.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.03.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.03.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.04.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.04.101,02");

            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.00.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.00.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.01.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.01.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.02.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.02.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.03.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.03.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.04.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.04.101,02");

            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.00.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.00.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.01.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.01.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.02.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.02.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.03.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.03.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.04.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.04.101,02");

            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.00.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.00.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.01.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.01.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.02.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.02.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.03.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.03.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.04.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.04.101,02");
            // Each string is also parsed with stCommand.createStCommand. The read itself is driven
            // by the string list.
            var listCommand = new List<stCommand>();

            foreach (var ss in cmdListEnergyEndOfMonth)
            {
                var stComend = stCommand.createStCommand(ss);
                listCommand.Add(stComend);
            }

            // maxRecord takes the list length, 40 here, so adding or removing a command string
            // keeps it in step without a separate constant.
            taskClass.maxRecord = cmdListEnergyEndOfMonth.Count;
            // Marks an asynchronous read as running. Both the success branch and the error branch
            // of the callback set it back to 0.
            MainWindow.endAsyncTask = 1;


            // The new source is stored before the read starts. A stop click at any point during
            // this read therefore cancels this run's token and not one from an earlier run.
            token = (cancelTokenSourceEnergyEndPeriodUC = new CancellationTokenSource()).Token;
            // GetAwaiter plus OnCompleted registers the callback without blocking the UI. Because
            // the handler runs on the UI thread, the awaiter resumes through that thread's
            // synchronization context, which lets the callback set the grid and the button
            // directly.
            var answerTask = taskClass.executeFlowCmmandAsync(cmdListEnergyEndOfMonth, token).GetAwaiter();
            answerTask.OnCompleted(() =>
            {
                try
                {
                    var TestDriverResults = new List<resultRead>();
                    // GetResult returns the answers or rethrows the task's failure. If the task
                    // ended cancelled, it throws OperationCanceledException, which is a
                    // SystemException, so the failure ends in the catch below.
                    foreach (var result in answerTask.GetResult())
                    {
                        var resultt = new resultRead();
                        // The row date is the local time of decoding, not a value read from the
                        // meter.
                        resultt.dateParameters = DateTime.Now.ToString();
                        // Descriptions with fewer than three comma-separated fields are skipped,
                        // so a malformed answer drops only its own row.
                        var vs = result.WtriteCommand.describCommand.Split(',');
                        if (vs.Length < 3) continue;
                        var aClass = Convert.ToInt32(vs[0]);
                        // A new decoderClassidG3 is built and its dictionaries are filled for
                        // every answer, before metodNameParametersToMetod and MetodDecoder look up
                        // the description.
                        var adecodeClass = new decoderClassidG3();

                        adecodeClass.createAllDictionary();


                        // The display name is looked up from the whole description string, such as
                        // "03,01.00.01.08.00.101,02". The same string is kept as the row
                        // description.
                        resultt.nameParameter =
                            adecodeClass.metodNameParametersToMetod(result.WtriteCommand.describCommand);
                        resultt.descriptionParameter = result.WtriteCommand.describCommand;
                        var adecodeTegMetod = adecodeClass.MetodDecoder(result.WtriteCommand.describCommand);
                        // MetodDecoder returns a function chosen by the description. The answer
                        // bytes are turned into a string by BasicClass.massivByteToString, and the
                        // function decodes that string into the row value.
                        resultt.valueParameter = adecodeTegMetod(BasicClass.massivByteToString(result.ReadAnswer));
                        TestDriverResults.Add(resultt);
                    }

                    // riverResults turns the per-answer rows into the list bound to the grid. The
                    // export handlers later read that bound list back as List<resultRead>.
                    var driverResults = DriverResults.createDriverResults();
                    var drResults = driverResults.riverResults(TestDriverResults);
                    GridEnergyEndOfPeriod.ItemsSource = drResults;
                    // Exactly one of the two saves runs, chosen by whether q is set. Both pass
                    // MeasurementUC.CopyToDataTableAllRecordCarValue to turn the grid into a
                    // table.
                    if (q == null)
                        ReportParametersUC.Grid_To_File(GridEnergyEndOfPeriod, "Значения энергии",
                            MeasurementUC.CopyToDataTableAllRecordCarValue, string.Empty);

                    if (q != null)
                        ReportParametersUC.Grid_To_File(GridEnergyEndOfPeriod, q,
                            MeasurementUC.CopyToDataTableAllRecordCarValue, string.Empty,
                            ReportParametersUC.puthDirectory);
                    // These run only after the save, so the button stays disabled until the report
                    // has been written.
                    argument.metosCircularProgressBar(0, 1);
                    button.IsEnabled = true;
                    MainWindow.endAsyncTask = 0;
                }
                catch (SystemException ss)
                {
                    // Any SystemException from GetResult, decoding or saving lands here. Rows
                    // decoded before the failure are not shown, because the grid source is set
                    // only after the whole loop.
                    button.IsEnabled = true;
                    MainWindow.endAsyncTask = 0;
                    MessageBox.Show(ss.Message + ss.Source + ss.StackTrace.ToString());
                }
            });
        }


        /// <summary>
        /// Synchronous report read with no cancellation token. It blocks until the answers to all
        /// 40 commands are back. It does not check BasicClass.executionThread or restore the
        /// association. It returns a ForFinalReport built from tq, or null after showing an error.
        /// </summary>
        public static ForFinalReport BtnCurrentEnergy_OnClickAutomatic(ArgumentListProfil argument,
            ManualSelectedReport tq)
        {
            // Reset at the start and again before each return, so the bar is left in its starting
            // state whatever the outcome.
            argument.metosCircularProgressBar(0, 1);

            var taskClass = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                argument.clientAdress,
                argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts,
                argument.nextReading);
            taskClass.CircularProgress = argument.metosCircularProgressBar;
            /*
             * Для снятия значений колонок групп будем по специальному кругу общаться с
             *  декомпозитором   - для каждой группы сначало будем просить 3 тег - 
             *
             */
            var cmdListEnergyEndOfMonth = new List<string>();
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.00.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.00.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.01.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.01.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.02.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.02.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.03.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.03.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.04.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.04.101,02");

            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.00.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.00.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.01.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.01.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.02.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.02.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.03.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.03.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.04.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.04.101,02");

            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.00.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.00.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.01.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.01.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.02.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.02.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.03.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.03.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.04.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.04.101,02");

            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.00.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.00.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.01.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.01.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.02.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.02.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.03.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.03.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.04.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.04.101,02");
            var listCommand = new List<stCommand>();

            foreach (var ss in cmdListEnergyEndOfMonth)
            {
                var stComend = stCommand.createStCommand(ss);
                listCommand.Add(stComend);
            }

            taskClass.maxRecord = cmdListEnergyEndOfMonth.Count;
            try
            {
                var TestDriverResultsList = new List<resultRead>();
                // executeFlowCmmand returns a complete List<AnswerResult>, so every answer is in
                // before decoding starts. Decoding follows the same steps as the click handler's
                // callback.
                foreach (var result in taskClass.executeFlowCmmand(cmdListEnergyEndOfMonth))
                {
                    var TestDriverResults = new resultRead();
                    TestDriverResults.dateParameters = DateTime.Now.ToString();
                    var vs = result.WtriteCommand.describCommand.Split(',');
                    if (vs.Length < 3) continue;
                    var aClass = Convert.ToInt32(vs[0]);
                    var adecodeClass = new decoderClassidG3();

                    adecodeClass.createAllDictionary();


                    TestDriverResults.nameParameter =
                        adecodeClass.metodNameParametersToMetod(result.WtriteCommand.describCommand);
                    TestDriverResults.descriptionParameter = result.WtriteCommand.describCommand;
                    var adecodeTegMetod = adecodeClass.MetodDecoder(result.WtriteCommand.describCommand);
                    TestDriverResults.valueParameter = adecodeTegMetod(BasicClass.massivByteToString(result.ReadAnswer));
                    TestDriverResultsList.Add(TestDriverResults);
                }

                var driverResults = DriverResults.createDriverResults();
                var drResults = driverResults.riverResults(TestDriverResultsList);
                // Grid_To_FileSelReportAutomatic receives tq, the rows converted to an array by
                // MeasurementUC.ConvertListToArray, and ReportParametersUC.puthDirectory.
                // CreateForFinalReport wraps the returned table together with tq for the caller.
                var table = ReportParametersUC.Grid_To_FileSelReportAutomatic(tq, 
                    MeasurementUC.ConvertListToArray(drResults), string.Empty, ReportParametersUC.puthDirectory);
                var forFinalReport = ForFinalReport.CreateForFinalReport(tq, table, string.Empty);
                argument.metosCircularProgressBar(0, 1);
                return forFinalReport;
            }
            catch (SystemException ss)
            {
                // Errors are shown in a message box even on this path, and null is returned.
                // Callers must treat null as "no report".
                MessageBox.Show(ss.Message + ss.Source + ss.StackTrace.ToString());
                argument.metosCircularProgressBar(0, 1);
                return null;
            }
        }

        /// <summary>
        /// Same read as the overload above, but a token is passed to executeFlowCmmand and checked
        /// again while decoding and after the report is built. A cancelled read returns null rather
        /// than a partial report.
        /// </summary>
        public static ForFinalReport BtnCurrentEnergy_OnClickAutomatic(ArgumentListProfil argument,
            ManualSelectedReport tq, CancellationToken token)
        {
            argument.metosCircularProgressBar(0, 1);


            var taskClass = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                argument.clientAdress,
                argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts,
                argument.nextReading);
            taskClass.CircularProgress = argument.metosCircularProgressBar;

            /*
             * Для снятия значений колонок групп будем по специальному кругу общаться с
             *  декомпозитором   - для каждой группы сначало будем просить 3 тег - 
             *
             */
            var cmdListEnergyEndOfMonth = new List<string>();
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.00.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.00.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.01.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.01.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.02.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.02.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.03.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.03.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.04.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.04.101,02");

            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.00.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.00.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.01.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.01.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.02.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.02.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.03.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.03.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.04.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.04.101,02");

            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.00.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.00.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.01.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.01.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.02.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.02.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.03.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.03.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.04.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.04.101,02");

            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.00.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.00.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.01.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.01.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.02.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.02.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.03.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.03.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.04.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.04.101,02");
            var listCommand = new List<stCommand>();

            foreach (var ss in cmdListEnergyEndOfMonth)
            {
                var stComend = stCommand.createStCommand(ss);
                listCommand.Add(stComend);
            }

            taskClass.maxRecord = cmdListEnergyEndOfMonth.Count;
            try
            {
                var TestDriverResultsList = new List<resultRead>();
                foreach (var result in taskClass.executeFlowCmmand(cmdListEnergyEndOfMonth, token))
                {
                    // On cancellation, the rows decoded so far are discarded before leaving the
                    // loop, so no partial list can reach the report.
                    if (token.IsCancellationRequested)
                    {
                        TestDriverResultsList = new List<resultRead>();
                        break;
                    }

                    var TestDriverResults = new resultRead();
                    TestDriverResults.dateParameters = DateTime.Now.ToString();
                    var vs = result.WtriteCommand.describCommand.Split(',');
                    if (vs.Length < 3) continue;
                    var aClass = Convert.ToInt32(vs[0]);
                    var adecodeClass = new decoderClassidG3();

                    adecodeClass.createAllDictionary();


                    TestDriverResults.nameParameter =
                        adecodeClass.metodNameParametersToMetod(result.WtriteCommand.describCommand);
                    TestDriverResults.descriptionParameter = result.WtriteCommand.describCommand;
                    var adecodeTegMetod = adecodeClass.MetodDecoder(result.WtriteCommand.describCommand);
                    TestDriverResults.valueParameter = adecodeTegMetod(BasicClass.massivByteToString(result.ReadAnswer));
                    TestDriverResultsList.Add(TestDriverResults);
                }

                // A cancellation seen during or right after the loop returns null before any
                // report table is built.
                if (token.IsCancellationRequested)
                {
                    argument.metosCircularProgressBar(0, 1);
                    return null;
                }
                var driverResults = DriverResults.createDriverResults();
                var drResults = driverResults.riverResults(TestDriverResultsList);
                var table = ReportParametersUC.Grid_To_FileSelReportAutomatic(tq, 
                    MeasurementUC.ConvertListToArray(drResults), string.Empty,
                    ReportParametersUC.puthDirectory);
                var forFinalReport = ForFinalReport.CreateForFinalReport(tq, table, string.Empty);
                argument.metosCircularProgressBar(0, 1);
                // A second check after the table exists: a stop that arrives while the report is
                // being built still yields null, even though Grid_To_FileSelReportAutomatic has
                // already run.
                if (token.IsCancellationRequested)
                {
                    argument.metosCircularProgressBar(0, 1);
                    return null;
                }
                return forFinalReport;
            }
            catch (SystemException ss)
            {
                MessageBox.Show(ss.Message + ss.Source + ss.StackTrace.ToString());
                argument.metosCircularProgressBar(0, 1);
                return null;
            }
        }

        /// <summary>
        /// This handler and the other grid mouse handlers below leave Handled false, so each event
        /// keeps routing to further handlers.
        /// </summary>
        private void GridCurrentValue_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = false;
        }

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

        private void GridCurrentEnergy_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = false;
        }

        /// <summary>
        /// Exports the bound rows to a new Excel sheet titled "Значения энергии"; nothing happens
        /// if CrerateExcelSheet returns null. Index 1 is the first sheet, because Excel interop
        /// collections start at 1. The cast expects the grid source to be the
        /// List&lt;resultRead&gt; bound by a completed read.
        /// </summary>
        private void BtnExportExcel_OnClick(object sender, RoutedEventArgs e)
        {
            var sheets = Event3ParamPage.CrerateExcelSheet("Значения энергии");
            if (sheets == null) return;
            var excelSheet = sheets[1] as Worksheet;
            var ListResultRead = (List<resultRead>)GridEnergyEndOfPeriod.Items.SourceCollection;
            MeasurementUC.ExportToXLS(GridEnergyEndOfPeriod, excelSheet, ListResultRead, "energyValue");
        }

        private void UIElement_OnPreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The context popup opens only when the grid holds rows, so its export buttons are
            // offered only after a read has filled the grid.
            if (GridEnergyEndOfPeriod.Items.Count > 0) popup1.IsOpen = true;
        }

        /// <summary>
        /// Same export as BtnExportExcel_OnClick, wired to a separate button.
        /// </summary>
        private void BtnExcel_OnClick(object sender, RoutedEventArgs e)
        {
            var sheets = Event3ParamPage.CrerateExcelSheet("Значения энергии");
            if (sheets == null) return;
            var excelSheet = sheets[1] as Worksheet;
            var ListResultRead = (List<resultRead>)GridEnergyEndOfPeriod.Items.SourceCollection;
            MeasurementUC.ExportToXLS(GridEnergyEndOfPeriod, excelSheet, ListResultRead, "energyValue");
        }

        private void BtnTxtFile_OnClick(object sender, RoutedEventArgs e)
        {
            // Writes the grid as shown to a text file through
            // SeasonCalendarPage.copyDataGridToFile, without building a DataTable first.
            SeasonCalendarPage.copyDataGridToFile(GridEnergyEndOfPeriod);
        }

        private void BtnXmlFile_OnClick(object sender, RoutedEventArgs e)
        {
            // Writes the grid through MeasurementUC.DataGridToXmlJournalEvent, passing the same
            // "energyValue" key that the Excel exports use.
            MeasurementUC.DataGridToXmlJournalEvent(GridEnergyEndOfPeriod, "energyValue");
        }


        /// <summary>
        /// The three commands without SelRow export every bound row through
        /// CopyToDataTableAllRecord. That method returns null before any read has filled the grid,
        /// and the null is passed on to the DateTimeManagmentPage writer.
        /// </summary>
        private void TXTFile_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            DateTimeManagmentPage.CopyDataTableToTxtFile(CopyToDataTableAllRecord(GridEnergyEndOfPeriod));
        }

        private void XMLFile_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            DateTimeManagmentPage.CopyDataTableToXMLFile(CopyToDataTableAllRecord(GridEnergyEndOfPeriod));
        }

        private void XLSFile_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The sheet is named after the grid, while the selected-rows Excel export below uses
            // "CurrentEnergyValue".
            var sheets = Event3ParamPage.CrerateExcelSheet("GridEnergyEndOfPeriod");
            if (sheets == null) return;
            var excelSheet = sheets[1] as Worksheet;
            DateTimeManagmentPage.ExportDateTableToXLS(CopyToDataTableAllRecord(GridEnergyEndOfPeriod), excelSheet);
        }

        /// <summary>
        /// The SelRow commands export only the rows selected in the grid, through CopyToDataTable.
        /// With no selection, they pass on a table that has columns but no rows.
        /// </summary>
        private void TXTFileSelRow_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            DateTimeManagmentPage.CopyDataTableToTxtFile(CopyToDataTable(GridEnergyEndOfPeriod));
        }

        private void XMLFileSelRow_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            DateTimeManagmentPage.CopyDataTableToXMLFile(CopyToDataTable(GridEnergyEndOfPeriod));
        }

        private void XLSFileSelRow_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var sheets = Event3ParamPage.CrerateExcelSheet("CurrentEnergyValue");
            if (sheets == null) return;
            var excelSheet = sheets[1] as Worksheet;
            DateTimeManagmentPage.ExportDateTableToXLS(CopyToDataTable(GridEnergyEndOfPeriod), excelSheet);
        }

        /// <summary>
        /// Builds a table with the grid's columns and fills it from SelectedItems, in selection
        /// order. A SelectedIndex below 0 means nothing is selected and leaves the table empty.
        /// Columns 0 to 4 receive name, value, type, date and description, so CreateDataTable must
        /// give this grid at least five columns.
        /// </summary>
        public DataTable CopyToDataTable(DataGrid x)
        {
            var dataTable = DateTimeManagmentPage.CreateDataTable(x);
            if (x.SelectedIndex >= 0)
                for (var i = 0; i <= x.SelectedItems.Count - 1; i++)
                {
                    var dr = (resultRead)x.SelectedItems[i];
                    var dataRow = dataTable.NewRow();
                    dataRow[0] = dr.nameParameter;
                    // Value and type go through "as string", so a value that is not a string is
                    // written as null rather than as its text.
                    dataRow[1] = dr.valueParameter as string;
                    dataRow[2] = dr.typeParameter as string;
                    dataRow[3] = dr.dateParameters;
                    dataRow[4] = dr.descriptionParameter;
                    dataTable.Rows.Add(dataRow);
                }

            return dataTable;
        }

        /// <summary>
        /// Uses the same column mapping as CopyToDataTable, but over every row in ItemsSource. It
        /// returns null when no read has bound anything yet. The cast requires the source to be a
        /// List&lt;resultRead&gt;.
        /// </summary>
        public DataTable CopyToDataTableAllRecord(DataGrid x)
        {
            var dataTable = DateTimeManagmentPage.CreateDataTable(x);
            if (x.ItemsSource == null) return null;
            var ff = (List<resultRead>)x.ItemsSource;


            for (var i = 0; i < ff.Count; i++)
            {
                var dataRow = dataTable.NewRow();
                dataRow[0] = ff[i].nameParameter;
                dataRow[1] = ff[i].valueParameter as string;
                dataRow[2] = ff[i].typeParameter as string;
                dataRow[3] = ff[i].dateParameters;
                dataRow[4] = ff[i].descriptionParameter;
                dataTable.Rows.Add(dataRow);
            }

            return dataTable;
        }

        private void BtnCurrentEnergy_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Marking the second press of a double click as handled keeps it from reaching the
            // button, so a double click starts one read, not two.
            if (e.ClickCount >= 2) e.Handled = true;
        }

        /// <summary>
        /// Variant that folds each code's answers into one row with analysAnswer, instead of
        /// decoding answers one by one. It also clears the log, runs the 40 commands synchronously
        /// with the token, and groups the answers by their dotted code. It then builds a
        /// ForFinalReport from the rows analysAnswer returns. Errors go to the list box, not to a
        /// dialog.
        /// </summary>
        public static ForFinalReport BtnEndOfPeriod_OClickAutomaticXX(ArgumentListProfil argument,
            ManualSelectedReport tq, CancellationToken token)
        {
            argument.metosCircularProgressBar(0, 1);
            argument.metodClearListBox();
            var taskClass = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts,
                argument.nextReading);
            taskClass.CircularProgress = argument.metosCircularProgressBar;
            var cmdListEnergyEndOfMonth = new List<string>();
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.00.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.00.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.01.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.01.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.02.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.02.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.03.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.03.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.04.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.04.101,02");

            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.00.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.00.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.01.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.01.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.02.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.02.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.03.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.03.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.04.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.04.101,02");

            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.00.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.00.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.01.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.01.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.02.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.02.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.03.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.03.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.04.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.04.101,02");

            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.00.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.00.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.01.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.01.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.02.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.02.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.03.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.03.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.04.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.04.101,02");
            var listCommand = new List<stCommand>();

            foreach (var ss in cmdListEnergyEndOfMonth)
            {
                var stComend = stCommand.createStCommand(ss);
                listCommand.Add(stComend);
            }

            taskClass.maxRecord = cmdListEnergyEndOfMonth.Count;
            var resultePar = new List<resultRead>();
            // The answers come back as a List<AnswerResult>. The list is scanned once to collect
            // the codes, then once more per code by listResultObisCod.
            var answerTask = taskClass.executeFlowCmmand(cmdListEnergyEndOfMonth, token);

            // Holds the distinct dotted codes in first-seen order. With the list above, the 40
            // answers give 20 codes, because each code is sent once with 03 and once with 02.
            var listP = new List<string>();
            try
            {
                foreach (var result in answerTask)
                {
                    // Answers without a description are skipped when collecting codes.
                    if (result.WtriteCommand.describCommand == null) continue;
                    var vs = result.WtriteCommand.describCommand.Split(',');
                    if (vs.Length < 3) continue;
                    var str = vs[1];
                    if (!listP.Contains(str)) listP.Add(str);
                }

                foreach (var pojos in listP)
                {
                    // For a code such as "01.00.02.08.03.101", rezRe holds the two answers whose
                    // descriptions end in ",03" and ",02". analysAnswer folds them into one row or
                    // returns null, and null rows are left out.
                    var rezRe = listResultObisCod(answerTask, pojos);
                    var resulte = analysAnswer(rezRe, argument);
                    if (resulte != null)
                        resultePar.Add(resulte);
                }
            }
            catch (SystemException ss)
            {
                // A SystemException stops the grouping. It is logged only when metodAddItemListBox
                // is set. Rows folded before the failure still go into the report below.
                if (argument.metodAddItemListBox != null)
                    argument.metodAddItemListBox(ss.Message + ss.Source + ss.StackTrace.ToString() + "  BtnPassportValue_OnClickAutomatic");
            }

            // The report is built even after an error or a cancellation. The token is checked only
            // afterwards, so a cancelled run still builds the table but returns null.
            var table = ReportParametersUC.Grid_To_FileSelReportAutomatic(tq, 
                MeasurementUC.ConvertListToArray(resultePar), string.Empty, ReportParametersUC.puthDirectory);
            var forFinalReport = ForFinalReport.CreateForFinalReport(tq, table, string.Empty);
            argument.metosCircularProgressBar(0, 1);

            if (token.IsCancellationRequested)
            {
                return null;
            }
            return forFinalReport;
        }

        /// <summary>
        ///     Метод возвращает таблицу описвющую энергию конца месяца
        /// </summary>
        /// <param name="argument"></param>
        /// <param name="tq"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public static DataTable EndOfPeriod_Automatic(ArgumentListProfil argument,
            ManualSelectedReport tq, CancellationToken token)
        {
            // Same read and folding as BtnEndOfPeriod_OClickAutomaticXX, but it returns the table
            // from Grid_To_FileSelReportAutomatic itself instead of wrapping it in a
            // ForFinalReport. It returns null when the token is cancelled by the end of the run.
            argument.metosCircularProgressBar(0, 1);
            argument.metodClearListBox();
            var taskClass = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts,
                argument.nextReading);
            taskClass.CircularProgress = argument.metosCircularProgressBar;
            var cmdListEnergyEndOfMonth = new List<string>();
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.00.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.00.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.01.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.01.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.02.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.02.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.03.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.03.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.04.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.04.101,02");

            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.00.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.00.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.01.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.01.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.02.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.02.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.03.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.03.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.04.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.04.101,02");

            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.00.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.00.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.01.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.01.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.02.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.02.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.03.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.03.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.04.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.04.101,02");

            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.00.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.00.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.01.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.01.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.02.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.02.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.03.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.03.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.04.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.04.101,02");
            var listCommand = new List<stCommand>();

            foreach (var ss in cmdListEnergyEndOfMonth)
            {
                var stComend = stCommand.createStCommand(ss);
                listCommand.Add(stComend);
            }

            taskClass.maxRecord = cmdListEnergyEndOfMonth.Count;
            var resultePar = new List<resultRead>();
            var answerTask = taskClass.executeFlowCmmand(cmdListEnergyEndOfMonth, token);

            var listP = new List<string>();
            try
            {
                foreach (var result in answerTask)
                {
                    if (result.WtriteCommand.describCommand == null) continue;
                    var vs = result.WtriteCommand.describCommand.Split(',');
                    if (vs.Length < 3) continue;
                    var str = vs[1];
                    if (!listP.Contains(str)) listP.Add(str);
                }

                foreach (var pojos in listP)
                {
                    var rezRe = listResultObisCod(answerTask, pojos);
                    var resulte = analysAnswer(rezRe, argument);
                    if (resulte != null)
                        resultePar.Add(resulte);
                }
            }
            catch (SystemException ss)
            {
                if (argument.metodAddItemListBox != null)
                    argument.metodAddItemListBox(ss.Message + ss.Source + ss.StackTrace.ToString() + "  BtnPassportValue_OnClickAutomatic");
            }

            // As in the XX variant, the table is built before the token is checked, so a
            // cancellation discards an already-built table.
            var table = ReportParametersUC.Grid_To_FileSelReportAutomatic(tq,
                MeasurementUC.ConvertListToArray(resultePar), string.Empty, ReportParametersUC.puthDirectory);
            argument.metosCircularProgressBar(0, 1);

            if (token.IsCancellationRequested)
            {
                return null;
            }
            return table;
        }

        public static ForFinalReport BtnEndOfPeriod_OClickAutomatic(ArgumentListProfil argument,
            ManualSelectedReport tq, CancellationToken token)
        {
            // Follows the same steps as the token overload of BtnCurrentEnergy_OnClickAutomatic:
            // per-answer decoding with decoderClassidG3, the token checked inside the loop and
            // twice afterwards, and null returned on cancellation or error. It does not clear the
            // log list box.
            argument.metosCircularProgressBar(0, 1);
            var taskClass = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts,
                argument.nextReading);
            taskClass.CircularProgress = argument.metosCircularProgressBar;
            var cmdListEnergyEndOfMonth = new List<string>();
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.00.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.00.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.01.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.01.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.02.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.02.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.03.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.03.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.04.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.04.101,02");

            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.00.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.00.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.01.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.01.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.02.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.02.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.03.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.03.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.04.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.04.101,02");

            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.00.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.00.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.01.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.01.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.02.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.02.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.03.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.03.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.04.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.04.101,02");

            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.00.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.00.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.01.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.01.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.02.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.02.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.03.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.03.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.04.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.04.101,02");
            var listCommand = new List<stCommand>();

            foreach (var ss in cmdListEnergyEndOfMonth)
            {
                var stComend = stCommand.createStCommand(ss);
                listCommand.Add(stComend);
            }

            taskClass.maxRecord = cmdListEnergyEndOfMonth.Count;
            try
            {
                var TestDriverResultsList = new List<resultRead>();
                foreach (var result in taskClass.executeFlowCmmand(cmdListEnergyEndOfMonth, token))
                {
                    // Discarding the rows here means a cancelled read never produces a partial
                    // report.
                    if (token.IsCancellationRequested)
                    {
                        TestDriverResultsList = new List<resultRead>();
                        break;
                    }

                    var TestDriverResults = new resultRead();
                    TestDriverResults.dateParameters = DateTime.Now.ToString();
                    var vs = result.WtriteCommand.describCommand.Split(',');
                    if (vs.Length < 3) continue;
                    var aClass = Convert.ToInt32(vs[0]);
                    var adecodeClass = new decoderClassidG3();

                    adecodeClass.createAllDictionary();


                    TestDriverResults.nameParameter =
                        adecodeClass.metodNameParametersToMetod(result.WtriteCommand.describCommand);
                    TestDriverResults.descriptionParameter = result.WtriteCommand.describCommand;
                    var adecodeTegMetod = adecodeClass.MetodDecoder(result.WtriteCommand.describCommand);
                    TestDriverResults.valueParameter = adecodeTegMetod(BasicClass.massivByteToString(result.ReadAnswer));
                    TestDriverResultsList.Add(TestDriverResults);
                }

                if (token.IsCancellationRequested)
                {
                    argument.metosCircularProgressBar(0, 1);
                    return null;
                }
                var driverResults = DriverResults.createDriverResults();
                var drResults = driverResults.riverResults(TestDriverResultsList);
                var table = ReportParametersUC.Grid_To_FileSelReportAutomatic(tq, 
                    MeasurementUC.ConvertListToArray(drResults), string.Empty,
                    ReportParametersUC.puthDirectory);
                var forFinalReport = ForFinalReport.CreateForFinalReport(tq, table, string.Empty);
                argument.metosCircularProgressBar(0, 1);
                if (token.IsCancellationRequested)
                {
                    argument.metosCircularProgressBar(0, 1);
                    return null;
                }
                return forFinalReport;
            }
            catch (SystemException ss)
            {
                MessageBox.Show(ss.Message + ss.Source + ss.StackTrace.ToString());
                argument.metosCircularProgressBar(0, 1);
                return null;
            }
        }

        /// <summary>
        ///     Метод возвращает список ответов с требуемым обокодом
        /// </summary>
        /// <param name="list"></param>
        /// <param name="obisCod"></param>
        /// <returns></returns>
        public static List<AnswerResult> listResultObisCod(List<AnswerResult> list, string obisCod)
        {
            // Keeps, in input order, the answers whose description contains obisCod anywhere. The
            // match is a substring search over the whole description, not a comparison against its
            // second field alone. An empty input list gives an empty result.
            var list2 = new List<AnswerResult>();

            foreach (var answer in list)
            {
                if (answer.WtriteCommand.describCommand.IndexOf(obisCod) >= 0)
                    list2.Add(answer);
            }

            return list2;
        }

        /// <summary>
        ///     Разбор списка сообщений
        /// </summary>
        /// <param name="listUOC"></param>
        /// <param name="argument"></param>
        /// <returns></returns>
        public static resultRead analysAnswer(List<AnswerResult> listUOC, ArgumentListProfil argument)
        {
            // Folds all answers for one code into one row. The last field of each description
            // picks which property the decoded value goes to. The date is the read time, as in the
            // other reads, unless attribute 5 gives one.
            var resultePar = new resultRead { dateParameters = DateTime.Now.ToString() };
            // This path uses DecoderClassId4, which is given the list-box callback, rather than
            // the decoderClassidG3 used for per-answer rows. Its dictionaries are filled once for
            // the whole group.
            var adecodeClass = new DecoderClassId4(argument.metodAddItemListBox);
            adecodeClass.createAllDictionary();
            foreach (var vs in listUOC)

            {
                // The row description ends up as the description of the last answer in the group;
                // for the pairs sent above, that is the ",02" entry.
                resultePar.descriptionParameter = vs.WtriteCommand.describCommand;
                var vsss = vs.WtriteCommand.describCommand.Split(',');
                // One description with fewer than three fields discards the whole row, not just
                // that answer. The third field, for example "03" giving 3, is parsed with
                // Convert.ToInt32 outside any try, so a non-numeric field throws to the caller.
                if (vsss.Length < 3) return null;
                // Field 2 carries the value. When no decoder matches, the value stays empty
                // without a log entry, and the check after the loop then drops the row.
                if (Convert.ToInt32(vsss[2]) == 2)
                {
                    var adecodeTegMetod = adecodeClass.MetodDecoder(vs.WtriteCommand.describCommand);
                    if (adecodeTegMetod != null)
                        resultePar.valueParameter = adecodeTegMetod(BasicClass.massivByteToString(vs.ReadAnswer));
                }

                // Field 3 fills dimensionParameters, which later supplies the power of ten and the
                // dimension and name texts. A missing decoder is logged with the description.
                if (Convert.ToInt32(vsss[2]) == 3)
                {
                    var adecodeTegMetod = adecodeClass.MetodDecoder(vs.WtriteCommand.describCommand);
                    if (adecodeTegMetod != null)
                        resultePar.dimensionParameters = adecodeTegMetod(BasicClass.massivByteToString(vs.ReadAnswer));
                    else
                        argument.metodAddItemListBox("decoderMetod 3 " + vs.WtriteCommand.describCommand);
                }

                // Field 4 fills the type. The lists sent in this file contain only 02 and 03, so
                // for them the type stays unset and the date stays the read time.
                if (Convert.ToInt32(vsss[2]) == 4)
                {
                    var adecodeTegMetod = adecodeClass.MetodDecoder(vs.WtriteCommand.describCommand);
                    if (adecodeTegMetod != null)
                        resultePar.typeParameter = adecodeTegMetod(BasicClass.massivByteToString(vs.ReadAnswer));
                    else
                        argument.metodAddItemListBox("decoderMetod 4 " + vs.WtriteCommand.describCommand);
                }

                // Attribute 5 gives the date.
                if (Convert.ToInt32(vsss[2]) == 5)
                {
                    var adecodeTegMetod = adecodeClass.MetodDecoder(vs.WtriteCommand.describCommand);
                    if (adecodeTegMetod != null)
                        resultePar.dateParameters = adecodeTegMetod(BasicClass.massivByteToString(vs.ReadAnswer));
                    else
                        argument.metodAddItemListBox("decoderMetod 5 " + vs.WtriteCommand.describCommand);
                }
            }

            // Date, dimension and value must all be non-empty, or the row is dropped. Because the
            // date starts as the read time, the date test fails only when field 5 decodes to an
            // empty string.
            if (string.IsNullOrEmpty(resultePar.dateParameters) || string.IsNullOrEmpty(resultePar.dimensionParameters)
                                                                || string.IsNullOrEmpty(resultePar.valueParameter))
                return null;

            // A dimension of exactly "04" yields a placeholder row: the description becomes the
            // name, the value becomes "Не реализован", and type, date and dimension are emptied.
            // No scaling is attempted.
            if (resultePar.dimensionParameters == "04")
            {
                resultePar.nameParameter = resultePar.descriptionParameter;
                resultePar.valueParameter = "Не реализован";
                resultePar.typeParameter = string.Empty;
                resultePar.dateParameters = string.Empty;
                resultePar.dimensionParameters = "";

                return resultePar;
            }

            try
            {
                // The value is parsed with the current culture. Negative values drop the row. A
                // value that does not parse throws into the catch below, which logs it and returns
                // null.
                double valueVulgar = Convert.ToDouble(resultePar.valueParameter);
                if (valueVulgar < 0) return null;

                // The dimension is read as "exponent$first,second". Example: value "1234" with
                // dimension "-3$A,B" splits into "-3" and "A,B". Then 1234 × 10^-3 gives 1.234,
                // which is written back with the current culture's ToString; dimension becomes "A"
                // and name becomes "B". Without "$" the row is dropped; without a comma after it,
                // vs2[1] throws and the row becomes null.
                var vs = resultePar.dimensionParameters.Split('$');
                if (vs.Length < 2) return null;
                var firstValue = Convert.ToDouble(vs[0]);
                valueVulgar = valueVulgar * Math.Pow(10, firstValue);
                var vs2 = vs[1].Split(',');
                resultePar.valueParameter = valueVulgar.ToString();
                resultePar.dimensionParameters = vs2[0];
                resultePar.nameParameter = vs2[1];

                return resultePar;
            }
            catch (SystemException ss)
            {
                // The error is logged with message, source and stack trace, and the row is
                // dropped. The callers in this file skip null rows.
                argument.metodAddItemListBox(ss.Message + ss.Source + ss.StackTrace.ToString());
                return null;
            }
        }

        private void ReadEnergyEndPeriod_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The command is always enabled. The busy check happens inside the Executed handler
            // instead.
            e.CanExecute = true;
        }

        /// <summary>
        /// Command version of the button read. It restores the association through
        /// SetReconAssociated instead of supportCoonection and disables no button. Its completion
        /// callback resets both the progress bar and MainWindow.endAsyncTask in the success branch
        /// and in the error branch.
        /// </summary>
        private void ReadEnergyEndPeriod_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }

            argument.metosCircularProgressBar(0, 1);
            GridEnergyEndOfPeriod.ItemsSource = null;
            argument.metodClearListBox();
            GridEnergyEndOfPeriod.ItemsSource = null;
            // When SetReconAssociated is null, the association step is skipped and the read goes
            // ahead.
            if (argument.SetReconAssociated != null)
            {
                // The task runs SetReconAssociated on the thread pool, but reading Result right
                // away blocks the UI thread until it finishes. Any result other than 0 counts as
                // failure and stops the read before a command is sent.
                var taskSupportAssossuation = new Task<int>(() => argument.SetReconAssociated());
                taskSupportAssossuation.Start();
                if (taskSupportAssossuation.Result != 0)
                {
                    MessageBox.Show("Восстановить ассоциацию не удалось!!!",
                        "ВНИМАНИЕ!!!");
                    return;
                }
            }


            var taskClass = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                argument.numberOfAttempts, argument.nextReading);
            taskClass.CircularProgress = argument.metosCircularProgressBar;
            /*
             * Для снятия значений колонок групп будем по специальному кругу общаться с
             *  декомпозитором   - для каждой группы сначало будем просить 3 тег - 
             *
             */
            var cmdListEnergyEndOfMonth = new List<string>();
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.00.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.00.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.01.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.01.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.02.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.02.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.03.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.03.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.04.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.04.101,02");

            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.00.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.00.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.01.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.01.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.02.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.02.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.03.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.03.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.04.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.04.101,02");

            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.00.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.00.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.01.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.01.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.02.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.02.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.03.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.03.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.04.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.04.101,02");

            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.00.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.00.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.01.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.01.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.02.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.02.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.03.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.03.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.04.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.04.101,02");
            var listCommand = new List<stCommand>();

            foreach (var ss in cmdListEnergyEndOfMonth)
            {
                var stComend = stCommand.createStCommand(ss);
                listCommand.Add(stComend);
            }

            taskClass.maxRecord = cmdListEnergyEndOfMonth.Count;
            MainWindow.endAsyncTask = 1;


            // The token lets "Остановить чтение" stop the stream; each run takes a fresh source.
            token = (cancelTokenSourceEnergyEndPeriodUC = new CancellationTokenSource()).Token;
            var answerTask = taskClass.executeFlowCmmandAsync(cmdListEnergyEndOfMonth, token).GetAwaiter();
            answerTask.OnCompleted(() =>
            {
                try
                {
                    var TestDriverResults = new List<resultRead>();
                    // Decoding, binding and saving repeat the button callback step for step. No
                    // button needs re-enabling here, because this path never disables one.
                    foreach (var result in answerTask.GetResult())
                    {
                        var resultt = new resultRead();
                        resultt.dateParameters = DateTime.Now.ToString();
                        var vs = result.WtriteCommand.describCommand.Split(',');
                        if (vs.Length < 3) continue;
                        var aClass = Convert.ToInt32(vs[0]);
                        var adecodeClass = new decoderClassidG3();

                        adecodeClass.createAllDictionary();


                        resultt.nameParameter =
                            adecodeClass.metodNameParametersToMetod(result.WtriteCommand.describCommand);
                        resultt.descriptionParameter = result.WtriteCommand.describCommand;
                        var adecodeTegMetod = adecodeClass.MetodDecoder(result.WtriteCommand.describCommand);
                        resultt.valueParameter = adecodeTegMetod(BasicClass.massivByteToString(result.ReadAnswer));
                        TestDriverResults.Add(resultt);
                    }

                    var driverResults = DriverResults.createDriverResults();
                    var drResults = driverResults.riverResults(TestDriverResults);
                    GridEnergyEndOfPeriod.ItemsSource = drResults;

                    if (q == null)
                        ReportParametersUC.Grid_To_File(GridEnergyEndOfPeriod, "Значения энергии",
                            MeasurementUC.CopyToDataTableAllRecordCarValue, string.Empty);

                    if (q != null)
                        ReportParametersUC.Grid_To_File(GridEnergyEndOfPeriod, q,
                            MeasurementUC.CopyToDataTableAllRecordCarValue, string.Empty,
                            ReportParametersUC.puthDirectory);
                    argument.metosCircularProgressBar(0, 1);
                    MainWindow.endAsyncTask = 0;
                }
                catch (SystemException ss)
                {
                    argument.metosCircularProgressBar(0, 1);
                    MainWindow.endAsyncTask = 0;
                    MessageBox.Show(ss.Message + ss.Source + ss.StackTrace.ToString());
                }
            });
        }

        /// <summary>
        ///     Метод возвращает таблицу описывающую энергию конца периода
        /// </summary>
        /// <param name="argument"></param>
        /// <param name="tq"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public static DataTable EnergyEndPeriod_Automatic(ArgumentListProfil argument,
            ManualSelectedReport tq, CancellationToken token)
        {
            // Blocking variant for unattended use. It returns null at once while
            // BasicClass.executionThread is 1 or when SetReconAssociated reports failure.
            // Otherwise it waits for executeFlowCmmandAsync through GetResult on the calling
            // thread and returns a DataTable made by FabricaDataGrid.
            if (BasicClass.executionThread == 1)
            {
                return null;
            }

            argument.metosCircularProgressBar(0, 1);
            argument.metodClearListBox();
            // As in the command handler, a missing SetReconAssociated callback skips the
            // association step, and any non-zero result ends the call with null.
            if (argument.SetReconAssociated != null)
            {
                var taskSupportAssossuation = new Task<int>(() => argument.SetReconAssociated());
                taskSupportAssossuation.Start();
                if (taskSupportAssossuation.Result != 0)
                {
                    return null;
                }
            }


            var taskClass = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                argument.numberOfAttempts, argument.nextReading);
            taskClass.CircularProgress = argument.metosCircularProgressBar;
            /*
             * Для снятия значений колонок групп будем по специальному кругу общаться с
             *  декомпозитором   - для каждой группы сначало будем просить 3 тег - 
             *
             */
            var cmdListEnergyEndOfMonth = new List<string>();
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.00.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.00.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.01.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.01.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.02.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.02.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.03.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.03.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.04.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.01.08.04.101,02");

            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.00.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.00.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.01.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.01.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.02.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.02.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.03.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.03.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.04.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.02.08.04.101,02");

            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.00.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.00.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.01.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.01.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.02.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.02.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.03.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.03.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.04.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.03.08.04.101,02");

            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.00.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.00.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.01.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.01.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.02.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.02.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.03.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.03.101,02");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.04.101,03");
            cmdListEnergyEndOfMonth.Add("03,01.00.04.08.04.101,02");
            var listCommand = new List<stCommand>();

            foreach (var ss in cmdListEnergyEndOfMonth)
            {
                var stComend = stCommand.createStCommand(ss);
                listCommand.Add(stComend);
            }

            taskClass.maxRecord = cmdListEnergyEndOfMonth.Count;
            MainWindow.endAsyncTask = 1;


            // There is no continuation here: GetResult on the awaiter waits for the task to
            // finish, so the caller is blocked for the whole read. A cancelled or failed task
            // rethrows there and ends in the catch.
            var answerTask = taskClass.executeFlowCmmandAsync(cmdListEnergyEndOfMonth, token).GetAwaiter();
            try
            {
                var TestDriverResults = new List<resultRead>();
                foreach (var result in answerTask.GetResult())
                {
                    var resultt = new resultRead();
                    resultt.dateParameters = DateTime.Now.ToString();
                    var vs = result.WtriteCommand.describCommand.Split(',');
                    if (vs.Length < 3) continue;
                    var aClass = Convert.ToInt32(vs[0]);
                    var adecodeClass = new decoderClassidG3();

                    adecodeClass.createAllDictionary();


                    resultt.nameParameter =
                        adecodeClass.metodNameParametersToMetod(result.WtriteCommand.describCommand);
                    resultt.descriptionParameter = result.WtriteCommand.describCommand;
                    var adecodeTegMetod = adecodeClass.MetodDecoder(result.WtriteCommand.describCommand);
                    resultt.valueParameter = adecodeTegMetod(BasicClass.massivByteToString(result.ReadAnswer));
                    TestDriverResults.Add(resultt);
                }

                var driverResults = DriverResults.createDriverResults();
                var drResults = driverResults.riverResults(TestDriverResults);
                argument.metosCircularProgressBar(0, 1);
                MainWindow.endAsyncTask = 0;
                // The table is built from TestDriverResults, the per-answer rows, via
                // MeasurementUC.ConvertListToArray and the grid factory under the key
                // "EnergyEndPeriod".
                var listArray = MeasurementUC.ConvertListToArray(TestDriverResults);
                var dataGridFabrica = FabricaDataGrid.CreateFabricaDataGrid();
                var dataGridClass = dataGridFabrica.createDataGrid("EnergyEndPeriod", listArray);
                var dataGrid = dataGridClass.CreateDataGrid();
                return dataGrid;
            }
            catch (SystemException ss)
            {

                // On failure the error is shown and the progress bar reset, and the caller gets
                // null instead of a table.
                MessageBox.Show(ss.Message + ss.Source + ss.StackTrace.ToString());
                argument.metosCircularProgressBar(0, 1);
                return null;
            }
        }

        private void BtnStopRead_Click(object sender, RoutedEventArgs e)
        {
            // Handled is set so the click does not bubble further. Only a Yes answer to the
            // warning acts; No leaves the read running and the progress bar untouched.
            e.Handled = true;
            var mensage = "Внимание остановить чтение?";
            var caption = "Внимание данные не будут выведены!!!";
            var button = MessageBoxButton.YesNo;
            var image = MessageBoxImage.Warning;

            if (MessageBox.Show(mensage,
                    caption,
                    button,
                    image) == MessageBoxResult.Yes)
            {
                // Cancels the running read; the next read takes a fresh source.
                cancelTokenSourceEnergyEndPeriodUC.Cancel();
                // The bar is reset straight away, without waiting for the cancelled read to wind
                // down.
                argument.metosCircularProgressBar(0, 1);
            }
        }

        private void PDFFile_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Wraps the grid in an ArgumentPDF under the name "EnergyEndOfPeriod", with the last
            // two arguments null, and hands it to DateTimeManagmentPage.CreatePdfFile.
            var ddd = ArgumentPDF.createArgumentPDF("EnergyEndOfPeriod", GridEnergyEndOfPeriod, null, null);
            DateTimeManagmentPage.CreatePdfFile(ddd);
        }
    }
}
