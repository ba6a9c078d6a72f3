/*
 * Reads a fixed set of eighteen meter parameters over the connection held in an
 * ArgumentListProfil, decodes each answer into a resultRead row, and shows the rows in the
 * GridCurrentEnergy grid or hands them to a report. The interactive path (button click or the
 * ReadExternalInfluence command) checks the link, retrying once, then runs the batch
 * asynchronously and fills the grid in a continuation. The static automatic path runs the same
 * batch synchronously under a CancellationToken and turns the rows into a ForFinalReport,
 * returning null on cancellation or error. The export handlers turn whatever list the grid
 * currently holds into a DataTable and write it to text, Excel or XML.
 */
using DecoderLibrary;
using DefinitionLibrary;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TPLLibrary;
using System.Threading;

namespace alsaVia
{
    public partial class CounterExternalInfluencePage : Page
    {
        /// <summary>
        /// Connection settings and UI callbacks (list box, progress bar, connection test) used by
        /// every handler; only the second constructor sets it, so the parameterless constructor
        /// leaves it null.
        /// </summary>
        private ArgumentListProfil argument;

        public dgresultEventForStringData metodResultEventForStringData;
        private CancellationTokenSource cancelTokenSource = new CancellationTokenSource();
        public string NameButton { get; set; } = string.Empty;
        public string nameJournal { get; set; } = string.Empty;

        /// <summary>
        /// Only loads the XAML; unlike the other constructor it sets no argument and binds no
        /// command.
        /// </summary>
        public CounterExternalInfluencePage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stores the profile before building the UI, then binds
        /// CustomCommands.ReadExternalInfluence to this page so that the button, whose Command is
        /// set to it, runs ReadExternalInfluence_Executed.
        /// </summary>
        public CounterExternalInfluencePage(ArgumentListProfil argument)
        {
            this.argument = argument;
            InitializeComponent();
            CommandBinding readReadExternalInfluenceCommand = new CommandBinding(CustomCommands.ReadExternalInfluence, ReadExternalInfluence_Executed,
               ReadExternalInfluence_CanExecuted);
            this.CommandBindings.Add(readReadExternalInfluenceCommand);
            btnCurrentExrInfluence.Command = CustomCommands.ReadExternalInfluence;
        }

        private void BtnCurrentExrInfluence_Click(object sender, RoutedEventArgs e)
        {
            // BasicClass.executionThread is static state shared with other pages; a value of 1
            // means a measurement is already running, so the method warns and leaves before
            // touching the grid or the button.
            if(BasicClass.executionThread == 1)
            {
                System.Windows.MessageBox.Show("Процесс измерений уже запущен","Внимание!!!");
                return;
            }
            // Calls the shared progress callback with (0, 1) before any reading starts.
            argument.metosCircularProgressBar(0, 1);
            
            Button button = sender as Button;
            // The button stays disabled until the continuation below finishes, or until the
            // connection check fails, so a second batch cannot be started from it meanwhile.
            button.IsEnabled = false;
            GridCurrentEnergy.ItemsSource = null;
            argument.metodClearListBox();
            GridCurrentEnergy.ItemsSource = null;
            // TestConnectProfil returns 0 on success; any other value triggers one reconnection
            // attempt, and a second nonzero result shows a message, re-enables the button and
            // stops.
            if (argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox) != 0)
            {
                argument.metodAddItemListBox("Восстановление соединения");
                if (argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox) != 0)
                {
                    System.Windows.MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                    button.IsEnabled = true;
                    return;
                }
            }
            // The task runner gets the socket, serial port, client and server addresses, retry
            // count and nextReading from the profile, plus the list box callbacks for logging.
            ClassTasks tk = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
            argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);
            tk.CircularProgress = argument.metosCircularProgressBar;
            List<string> stringCommand = new List<string>();
            // Each command has three comma-separated fields with a dotted six-part code in the
            // middle; later code splits on the commas and ConvertToPeriod compares whole strings,
            // so the exact text matters.
            stringCommand.Add("01,00.00.96.02.00.255,02"); //Текущий режим курсор 8.2 глв 7
            stringCommand.Add("01,00.00.96.02.01.255,02"); //Предыдущий режим курсор 8.2 глв 7
            stringCommand.Add("01,00.00.96.02.05.255,02"); //Смещение курсора 8.2 глв 7
            stringCommand.Add("01,00.00.96.02.07.255,02"); //Текущий режим профиля нагрузки курсор  8.2 глв 7
            stringCommand.Add("01,00.00.96.02.12.255,02"); //Источник команды для событий счетчика. 8.2 глв 7
            stringCommand.Add("01,00.00.96.02.13.255,02"); //Источник команды для профиля нагрузки 1. 8.2 глв 7

            stringCommand.Add("01,00.00.96.20.00.255,02"); //Текущее значение периода интегрирования воздействий 8.2 глв 12
            stringCommand.Add("01,00.00.96.20.01.255,02"); //Предыдущее значение периода интегрирования воздействий 8.2 глв 12
            stringCommand.Add("01,00.00.96.20.02.255,02"); //Наименьший период интегрирования воздействий 8.2 глв 12
            stringCommand.Add("01,00.00.96.20.03.255,02"); //Наибольший период интегрирования воздействий 8.2 глв 12
            stringCommand.Add("01,00.00.96.20.05.255,02"); //Смещение периода интегрирования воздействий 8.2 глв 12
            stringCommand.Add("01,00.00.96.20.06.255,02"); //Режим периода интегрирования воздействий 8.2 глв 12
            stringCommand.Add("01,00.00.96.20.07.255,02"); //Текущий период интегрирования воздействий для графа прямых воздействий 8.2 глв 12
            stringCommand.Add("01,00.00.96.20.08.255,02"); //Текущий период интегрирования воздействий для графа обратных воздействий 8.2 глв 12
            stringCommand.Add("01,00.00.96.20.15.255,02"); //Коэффициент дифференциации работы электросчетчика 8.2 глв 12
            stringCommand.Add("01,00.00.96.20.16.255,02"); //Режим накопления количества воздействий 8.2 глв 12
            stringCommand.Add("01,00.00.96.20.17.255,02"); //Текущий период накопления графа прямых значений активной мощности (воздействий) 8.2 глв 12
            stringCommand.Add("01,00.00.96.20.18.255,02"); //Текущий период накопления графа обратных значений активной мощности (воздействий) 8.2 глв 12

            List<stCommand> M = new List<stCommand>();
            foreach (var v in stringCommand)
            {
                stCommand ST = stCommand.createStCommand(v, 1);
                M.Add(ST);
            }
            // maxRecord receives the command count, 18 here: six codes from group 96.02 and twelve
            // from group 96.20.
            tk.maxRecord = stringCommand.Count;
            // executeFlowCmmandAsync yields a List<AnswerResult>, one per answered command, each
            // carrying the command it answers and the raw reply bytes.
            var awaiter = tk.executeFlowCmmandAsync(stringCommand).GetAwaiter();
            // The continuation runs on the captured WPF context, so it may set ItemsSource and
            // re-enable the button directly. GetResult rethrows any fault from the read inside the
            // try, so the catch reports it and re-enables the button.
            awaiter.OnCompleted(() =>
            {
                List<resultRead> resultRead = new List<resultRead>();
                try
                {
                    // A failed read surfaces here as an exception, so the whole batch is reported
                    // in the catch and the grid is not refilled.
                    List< AnswerResult> rA = awaiter.GetResult();
                    foreach (AnswerResult r in rA)
                    {
                        resultRead r1 = new resultRead();
                        r1.dateParameters = DateTime.Now.ToString();
                        // For example "01,00.00.96.20.02.255,02" splits into three parts and
                        // passes; a command with fewer fields is skipped and gets no row.
                        string[] y = r.WtriteCommand.describCommand.Split(',');
                        if (y.Length >= 3)
                        {
                            // The converted value is not kept; a first field that is not an
                            // integer throws FormatException, which the catch below reports.
                            Convert.ToInt32(y[0]);
                            // A new decoder is created for every answer, and its dictionaries are
                            // built before the name and decoder lookups for this command.
                            decoderClassid1 dcd = new decoderClassid1(argument.metodAddItemListBox);
                            dcd.createAllDictionary();
                            r1.nameParameter = dcd.metodNameParametersToMetod(r.WtriteCommand.describCommand, 1);
                            r1.descriptionParameter = r.WtriteCommand.describCommand;
                            // The decoder is a delegate from the reply's string form to a display
                            // string; when none exists for the command the row is still added with
                            // no value.
                            dgDecoderMetod X = dcd.MetodDecoder(r.WtriteCommand.describCommand, 1);
                            if (X != null)

                            {
                                // For the six period codes the decoded text must be an integer;
                                // Convert.ToInt32 throws on anything else, which aborts the whole
                                // batch through the catch.
                                if (ConvertToPeriod(r.WtriteCommand.describCommand))
                                {
                                    string S = X(BasicClass.massivByteToString(r.ReadAnswer));
                                    r1.valueParameter = BasicClass.periodOfIntegrationCounterExternalInfluence(Convert.ToInt32(S));
                                }
                                else
                                {
                                    r1.valueParameter = X(BasicClass.massivByteToString(r.ReadAnswer));
                                }
                            }
                            resultRead.Add(r1);
                        }
                    }
                   // The grid is bound to a fresh list every time; the export handlers later cast
                   // ItemsSource back to List<resultRead>.
                   GridCurrentEnergy.ItemsSource = resultRead;
                    button.IsEnabled = true;
                }
                catch (SystemException ex)
                {
                    System.Windows.MessageBox.Show(ex.Message + ex.StackTrace + ex.StackTrace.ToString(), "BtnCurrentExrInfluence_Click");
                    button.IsEnabled = true;
                }
            });
        }

        /// <summary>
        /// Returns true only for six exact command strings whose decoded value is an integer period
        /// to be formatted by periodOfIntegrationCounterExternalInfluence; any other text, null
        /// included, gives false.
        /// </summary>
        public static bool ConvertToPeriod(string t)
        {
            bool b = false;

            if (t == "01,00.00.96.20.02.255,02") //Наименьший период интегрирования воздействий
                return true;
            if (t == "01,00.00.96.20.03.255,02") //Наибольший период интегрирования воздействий
                return true;
            if (t == "01,00.00.96.20.07.255,02") //Текущий период интегрирования воздействий для графа прямых воздействий
                return true;
            if (t == "01,00.00.96.20.08.255,02") //Текущий период интегрирования воздействий для графа обратных воздействий
                return true;
            if (t == "01,00.00.96.20.17.255,02") //Текущий период накопления графа прямых значений активной мощности (воздействий) 
                return true;
            if (t == "01,00.00.96.20.18.255,02") //Текущий период накопления графа обратных значений активной мощности (воздействий) 
                return true;

            return b;
        }

        /// <summary>
        /// Synchronous, cancellable version of the read used for automatic reports: it performs no
        /// connection test, does not check executionThread and touches no grid. It returns a
        /// ForFinalReport, or null when the token is cancelled or a SystemException occurs.
        /// </summary>
        public static ForFinalReport BtnCurrentExrInfluence_ClickAutomatic(ArgumentListProfil argument, ManualSelectedReport tq, CancellationToken token)
        {
            argument.metosCircularProgressBar(0, 1);
            ClassTasks tk = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
         argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);
            tk.CircularProgress = argument.metosCircularProgressBar;
            List<string> stringCommand = new List<string>();
            stringCommand.Add("01,00.00.96.02.00.255,02"); //Текущий режим курсор 8.2 глв 7
            stringCommand.Add("01,00.00.96.02.01.255,02"); //Предыдущий режим курсор 8.2 глв 7
            stringCommand.Add("01,00.00.96.02.05.255,02"); //Смещение курсора 8.2 глв 7
            stringCommand.Add("01,00.00.96.02.07.255,02"); //Текущий режим профиля нагрузки курсор  8.2 глв 7
            stringCommand.Add("01,00.00.96.02.12.255,02"); //Источник команды для событий счетчика. 8.2 глв 7
            stringCommand.Add("01,00.00.96.02.13.255,02"); //Источник команды для профиля нагрузки 1. 8.2 глв 7

            stringCommand.Add("01,00.00.96.20.00.255,02"); //Текущее значение периода интегрирования воздействий 8.2 глв 12
            stringCommand.Add("01,00.00.96.20.01.255,02"); //Предыдущее значение периода интегрирования воздействий 8.2 глв 12
            stringCommand.Add("01,00.00.96.20.02.255,02"); //Наименьший период интегрирования воздействий 8.2 глв 12
            stringCommand.Add("01,00.00.96.20.03.255,02"); //Наибольший период интегрирования воздействий 8.2 глв 12
            stringCommand.Add("01,00.00.96.20.05.255,02"); //Смещение периода интегрирования воздействий 8.2 глв 12
            stringCommand.Add("01,00.00.96.20.06.255,02"); //Режим периода интегрирования воздействий 8.2 глв 12
            stringCommand.Add("01,00.00.96.20.07.255,02"); //Текущий период интегрирования воздействий для графа прямых воздействий 8.2 глв 12
            stringCommand.Add("01,00.00.96.20.08.255,02"); //Текущий период интегрирования воздействий для графа обратных воздействий 8.2 глв 12
            stringCommand.Add("01,00.00.96.20.15.255,02"); //Коэффициент дифференциации работы электросчетчика 8.2 глв 12
            stringCommand.Add("01,00.00.96.20.16.255,02"); //Режим накопления количества воздействий 8.2 глв 12
            stringCommand.Add("01,00.00.96.20.17.255,02"); //Текущий период накопления графа прямых значений активной мощности (воздействий) 8.2 глв 12
            stringCommand.Add("01,00.00.96.20.18.255,02"); //Текущий период накопления графа обратных значений активной мощности (воздействий) 8.2 глв 12

            List<stCommand> M = new List<stCommand>();
            foreach (var v in stringCommand)
            {
                stCommand ST = stCommand.createStCommand(v, 1);
                M.Add(ST);
            }
            tk.maxRecord = stringCommand.Count;
            try
            {
                List<resultRead> resultRead = new List<resultRead>();
                // executeFlowCmmand receives the token as well; the loop also checks it before
                // each answer, and a cancellation discards every row collected so far.
                foreach (AnswerResult r in tk.executeFlowCmmand(stringCommand,token))
                {
                    if (token.IsCancellationRequested == true)
                    {
                        resultRead = new List<resultRead>();
                        break;
                    }
                    resultRead r1 = new resultRead();
                    r1.dateParameters = DateTime.Now.ToString();
                    string[] y = r.WtriteCommand.describCommand.Split(',');
                    if (y.Length >= 3)
                    {
                        Convert.ToInt32(y[0]);
                        decoderClassid1 dcd = new decoderClassid1(argument.metodAddItemListBox);
                        dcd.createAllDictionary();
                        r1.nameParameter = dcd.metodNameParametersToMetod(r.WtriteCommand.describCommand, 1);
                        r1.descriptionParameter = r.WtriteCommand.describCommand;
                        dgDecoderMetod X = dcd.MetodDecoder(r.WtriteCommand.describCommand, 1);
                        // The value is first set from the decoder or to null when there is none;
                        // the branch below overwrites it whenever a decoder exists.
                        r1.valueParameter = X?.Invoke(BasicClass.massivByteToString(r.ReadAnswer));
                        if (X != null)

                        {
                            if (ConvertToPeriod(r.WtriteCommand.describCommand))
                            {
                                // Unlike the interactive paths, a period that does not parse as an
                                // integer yields an empty string instead of an exception, so one
                                // bad answer does not lose the report.
                                if (Int32.TryParse(X(BasicClass.massivByteToString(r.ReadAnswer)),out int s))
                                {
                                    r1.valueParameter = BasicClass.periodOfIntegrationCounterExternalInfluence(s);
                                }
                                else
                                {
                                    r1.valueParameter = string.Empty;
                                }
                                
                            }
                            else
                            {
                                r1.valueParameter = X(BasicClass.massivByteToString(r.ReadAnswer));
                            }
                        }
                        resultRead.Add(r1);
                    }
                }

                // Cancellation that arrived after the last answer is caught here, before any
                // report work is done.
                if (token.IsCancellationRequested == true)
                {
                    argument.metosCircularProgressBar(0, 1);
                    return null;
                }
                    
                // The rows go through an ArrayList into a DataTable built for the report selection
                // tq, using the shared puthDirectory and an empty string argument.
                ArrayList Ob2 = MeasurementUC.ConvertListToArray(resultRead);
                DataTable tableReportEventCounter = ReportParametersUC.Grid_To_FileSelReportAutomatic(tq, Ob2, string.Empty, ReportParametersUC.puthDirectory);
                ForFinalReport FfinalEventCounter = ForFinalReport.CreateForFinalReport(tq, tableReportEventCounter, string.Empty);

                argument.metosCircularProgressBar(0, 1);
                // Checked again because cancellation may arrive while the report table is being
                // built; a report is returned only if the token is still not cancelled.
                if (token.IsCancellationRequested == true)
                {
                    argument.metosCircularProgressBar(0, 1);
                    return null;
                }
                   else
                    return FfinalEventCounter;
            }
            catch (SystemException ex)
            {
                // Errors are shown in a message box rather than rethrown, so a caller sees only a
                // null result.
                System.Windows.MessageBox.Show(ex.Message + ex.Source + ex.StackTrace.ToString());
                argument.metosCircularProgressBar(0, 1);
                return null;
            }
        }

        /// <summary>
        /// Writes the grid rows to a text file; when the grid has no data the helper receives null.
        /// </summary>
        private void TXTFile_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            DateTimeManagmentPage.CopyDataTableToTxtFile(CopyToDataTableAllRecord(GridCurrentEnergy));
        }

        /// <summary>
        /// Builds a table whose columns come from the grid via CreateDataTable, then fills one row
        /// per resultRead, taking cell j from IndexatorResultRead and passing it through
        /// CheckingUnicodeStringResult. Returns null when the grid has no ItemsSource; any
        /// ItemsSource that is not a List&lt;resultRead&gt; makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public DataTable CopyToDataTableAllRecord(DataGrid x)
        {
            DataTable dataTable = DateTimeManagmentPage.CreateDataTable(x);
            if (x.ItemsSource == null)
            {
                return null;
            }
            List<resultRead> y = (List<resultRead>)x.ItemsSource;
            for (int i = 0; i < y.Count; i++)
            {
                DataRow dataRow = dataTable.NewRow();
                for (int j = 0; j < dataTable.Columns.Count; j++)
                {
                    dataRow[j] = BasicClass.CheckingUnicodeStringResult(resultRead.IndexatorResultRead(y[i], j));
                    string s1 = resultRead.IndexatorResultRead(y[i], j);
                }
                dataTable.Rows.Add(dataRow);
            }
            return dataTable;
        }

        private void XLSFile_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Creates an Excel workbook through Office interop; a null result means no sheets were
            // obtained and nothing is exported.
            Microsoft.Office.Interop.Excel.Sheets worksheet = Event3ParamPage.CrerateExcelSheet("eventCounter");
            if (worksheet == null)
            {
                return;
            }
            // Excel sheet indexes start at 1, so this is the first worksheet.
            Microsoft.Office.Interop.Excel.Worksheet worksheetRep = worksheet.get__Default(1) as Microsoft.Office.Interop.Excel.Worksheet;
            DateTimeManagmentPage.ExportDateTableToXLS(CopyToDataTableAllRecord(GridCurrentEnergy), worksheetRep);
        }

        private void XMLFile_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Writes the same table as the text export to an XML file, null when the grid is
            // empty.
            DateTimeManagmentPage.CopyDataTableToXMLFile(CopyToDataTableAllRecord(GridCurrentEnergy));
        }

        private void BtnCurrentExrInfluence_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            
        }

        /// <summary>
        /// This tunnelling handler runs before the button's own mouse handling; marking the second
        /// and later clicks of a double-click as handled keeps a double-click from pressing the
        /// button again.
        /// </summary>
        private void BtnCurrentExrInfluence_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// The command is always enabled; repeated runs are held back only by the button's own
        /// enabled state and the double-click filter.
        /// </summary>
        private void ReadExternalInfluence_CanExecuted(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Command version of the click handler with the same connection retry, command list and
        /// decoding. It does not check executionThread or change the button's enabled state, and on
        /// an error it shows a message and leaves the grid empty.
        /// </summary>
        private void ReadExternalInfluence_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            argument.metosCircularProgressBar(0, 1);
            GridCurrentEnergy.ItemsSource = null;
            argument.metodClearListBox();
            GridCurrentEnergy.ItemsSource = null;
            if (argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox) != 0)
            {
                argument.metodAddItemListBox("Восстановление соединения");
                if (argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox) != 0)
                {
                    System.Windows.MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                    return;
                }
            }
            ClassTasks tk = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
            argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);
            tk.CircularProgress = argument.metosCircularProgressBar;
            List<string> stringCommand = new List<string>();
            stringCommand.Add("01,00.00.96.02.00.255,02"); //Текущий режим курсор 8.2 глв 7
            stringCommand.Add("01,00.00.96.02.01.255,02"); //Предыдущий режим курсор 8.2 глв 7
            stringCommand.Add("01,00.00.96.02.05.255,02"); //Смещение курсора 8.2 глв 7
            stringCommand.Add("01,00.00.96.02.07.255,02"); //Текущий режим профиля нагрузки курсор  8.2 глв 7
            stringCommand.Add("01,00.00.96.02.12.255,02"); //Источник команды для событий счетчика. 8.2 глв 7
            stringCommand.Add("01,00.00.96.02.13.255,02"); //Источник команды для профиля нагрузки 1. 8.2 глв 7

            stringCommand.Add("01,00.00.96.20.00.255,02"); //Текущее значение периода интегрирования воздействий 8.2 глв 12
            stringCommand.Add("01,00.00.96.20.01.255,02"); //Предыдущее значение периода интегрирования воздействий 8.2 глв 12
            stringCommand.Add("01,00.00.96.20.02.255,02"); //Наименьший период интегрирования воздействий 8.2 глв 12
            stringCommand.Add("01,00.00.96.20.03.255,02"); //Наибольший период интегрирования воздействий 8.2 глв 12
            stringCommand.Add("01,00.00.96.20.05.255,02"); //Смещение периода интегрирования воздействий 8.2 глв 12
            stringCommand.Add("01,00.00.96.20.06.255,02"); //Режим периода интегрирования воздействий 8.2 глв 12
            stringCommand.Add("01,00.00.96.20.07.255,02"); //Текущий период интегрирования воздействий для графа прямых воздействий 8.2 глв 12
            stringCommand.Add("01,00.00.96.20.08.255,02"); //Текущий период интегрирования воздействий для графа обратных воздействий 8.2 глв 12
            stringCommand.Add("01,00.00.96.20.15.255,02"); //Коэффициент дифференциации работы электросчетчика 8.2 глв 12
            stringCommand.Add("01,00.00.96.20.16.255,02"); //Режим накопления количества воздействий 8.2 глв 12
            stringCommand.Add("01,00.00.96.20.17.255,02"); //Текущий период накопления графа прямых значений активной мощности (воздействий) 8.2 глв 12
            stringCommand.Add("01,00.00.96.20.18.255,02"); //Текущий период накопления графа обратных значений активной мощности (воздействий) 8.2 глв 12

            List<stCommand> M = new List<stCommand>();
            foreach (var v in stringCommand)
            {
                stCommand ST = stCommand.createStCommand(v, 1);
                M.Add(ST);
            }
            tk.maxRecord = stringCommand.Count;
            var awaiter = tk.executeFlowCmmandAsync(stringCommand).GetAwaiter();
            awaiter.OnCompleted(() =>
            {
                List<resultRead> resultRead = new List<resultRead>();
                try
                {
                    List<AnswerResult> rA = awaiter.GetResult();
                    foreach (AnswerResult r in rA)
                    {
                        resultRead r1 = new resultRead();
                        r1.dateParameters = DateTime.Now.ToString();
                        string[] y = r.WtriteCommand.describCommand.Split(',');
                        if (y.Length >= 3)
                        {
                            Convert.ToInt32(y[0]);
                            decoderClassid1 dcd = new decoderClassid1(argument.metodAddItemListBox);
                            dcd.createAllDictionary();
                            r1.nameParameter = dcd.metodNameParametersToMetod(r.WtriteCommand.describCommand, 1);
                            r1.descriptionParameter = r.WtriteCommand.describCommand;
                            dgDecoderMetod X = dcd.MetodDecoder(r.WtriteCommand.describCommand, 1);
                            if (X != null)

                            {
                                // As in the click handler, a decoded period that is not an integer
                                // makes Convert.ToInt32 throw, and the catch then drops the whole
                                // batch.
                                if (ConvertToPeriod(r.WtriteCommand.describCommand))
                                {
                                    string s = BasicClass.massivByteToString(r.ReadAnswer);
                                    string T =X(s);
                                    r1.valueParameter = BasicClass.periodOfIntegrationCounterExternalInfluence(Convert.ToInt32(T));
                                }
                                else
                                {
                                    string S = BasicClass.massivByteToString(r.ReadAnswer);
                                    r1.valueParameter = X(S);
                                }
                            }
                            resultRead.Add(r1);
                        }
                    }
                    // Assigned only after every answer is decoded; an exception in any row leaves
                    // ItemsSource null from the reset at the start.
                    GridCurrentEnergy.ItemsSource = resultRead;
                }
                catch (SystemException ex)
                {
                    System.Windows.MessageBox.Show(ex.Message + ex.StackTrace + ex.StackTrace.ToString(), "BtnCurrentExrInfluence_Click");
                }
            });
        }
    }
}
