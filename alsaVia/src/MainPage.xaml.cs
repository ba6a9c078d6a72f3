using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Office.Interop.Excel;
using Aspose.Pdf;
using Aspose.Pdf.Text;
using DefinitionLibrary;
using DecoderLibrary;
using TPLLibrary;
using Button = System.Windows.Controls.Button;
using Color = Aspose.Pdf.Color;
using MessageBox = System.Windows.MessageBox;

namespace alsaVia
{
    /// <summary>
    /// Interaction logic for CurrentEnergyUC.xaml
    /// </summary>
    public partial class CurrentEnergyUC : UserControl
    {
        ArgumentListProfil argument;
        // Source CancellationTokenSource.
        private CancellationTokenSource cancelTokenSource = new CancellationTokenSource();
        public CurrentEnergyUC(ArgumentListProfil argument)
        {
            InitializeComponent();
            this.argument = argument;
        }//

        public ManualSelectedReport q = null;
        private void BtnCurrentEnergy_OnClick(object sender, RoutedEventArgs e)
        {
            // Guard against starting a second reading while executionThread reports one running.
            // Nothing in this file sets executionThread, so the flag must be kept by the code that
            // runs readings.
            if (BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }
         
            argument.metosCircularProgressBar(0, 1);
            Button button = sender as Button;
            // The button stays disabled until the continuation ends, either on success or in the
            // catch, so it cannot be clicked twice during one reading. The early return on a
            // failed reconnect enables it again.
            button.IsEnabled = false;
            GridCurrentEnergy.ItemsSource = null;
            argument.metodClearListBox();

            GridCurrentEnergy.ItemsSource = null;
           
            #region Восстановление-ассоциации
            // supportCoonection() returns a status code. Only 2 aborts here, and any other value
            // goes on to reading.
            int ret = argument.supportCoonection();
            if (ret == 2)
            {
                button.IsEnabled = true;
                MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                return;
            }
            #endregion

        
            //ЗАДАЧИ--------------------------------------------------------------------- 
            ClassTasks classtask = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                argument.clientAdress, 
                argument.serverAdress,
                argument.metodAddAllItemListBox,
                argument.numberOfAttempts,
                argument.nextReading);
            classtask.CircularProgress = argument.metosCircularProgressBar;

            //  формирование команд
            List<string> flowCommand = new List<string>();

            // Each register is requested twice: once with the trailing field 03, then with 02. The
            // string has the form "03,<logical name>,<field>". Items 01.00.01 to 01.00.04 and
            // 01.00.15, each with tariffs 00 to 04, make 5 × 5 × 2 = 50 commands.
            flowCommand.Add("03,01.00.01.08.00.255,03");
            flowCommand.Add("03,01.00.01.08.00.255,02");

            flowCommand.Add("03,01.00.01.08.01.255,03");
            flowCommand.Add("03,01.00.01.08.01.255,02");

            flowCommand.Add("03,01.00.01.08.02.255,03");
            flowCommand.Add("03,01.00.01.08.02.255,02");

            flowCommand.Add("03,01.00.01.08.03.255,03");
            flowCommand.Add("03,01.00.01.08.03.255,02");

            flowCommand.Add("03,01.00.01.08.04.255,03");
            flowCommand.Add("03,01.00.01.08.04.255,02");


            flowCommand.Add("03,01.00.02.08.00.255,03");
            flowCommand.Add("03,01.00.02.08.00.255,02");

            flowCommand.Add("03,01.00.02.08.01.255,03");
            flowCommand.Add("03,01.00.02.08.01.255,02");

            flowCommand.Add("03,01.00.02.08.02.255,03");
            flowCommand.Add("03,01.00.02.08.02.255,02");

            flowCommand.Add("03,01.00.02.08.03.255,03");
            flowCommand.Add("03,01.00.02.08.03.255,02");

            flowCommand.Add("03,01.00.02.08.04.255,03");
            flowCommand.Add("03,01.00.02.08.04.255,02");

           


            flowCommand.Add("03,01.00.03.08.00.255,03");
            flowCommand.Add("03,01.00.03.08.00.255,02");

            flowCommand.Add("03,01.00.03.08.01.255,03");
            flowCommand.Add("03,01.00.03.08.01.255,02");

            flowCommand.Add("03,01.00.03.08.02.255,03");
            flowCommand.Add("03,01.00.03.08.02.255,02");

            flowCommand.Add("03,01.00.03.08.03.255,03");
            flowCommand.Add("03,01.00.03.08.03.255,02");

            flowCommand.Add("03,01.00.03.08.04.255,03");
            flowCommand.Add("03,01.00.03.08.04.255,02");

            

            flowCommand.Add("03,01.00.04.08.00.255,03");
            flowCommand.Add("03,01.00.04.08.00.255,02");

            flowCommand.Add("03,01.00.04.08.01.255,03");
            flowCommand.Add("03,01.00.04.08.01.255,02");

            flowCommand.Add("03,01.00.04.08.02.255,03");
            flowCommand.Add("03,01.00.04.08.02.255,02");

            flowCommand.Add("03,01.00.04.08.03.255,03");
            flowCommand.Add("03,01.00.04.08.03.255,02");

            flowCommand.Add("03,01.00.04.08.04.255,03");
            flowCommand.Add("03,01.00.04.08.04.255,02");



            flowCommand.Add("03,01.00.15.08.00.255,03");
            flowCommand.Add("03,01.00.15.08.00.255,02");

            flowCommand.Add("03,01.00.15.08.01.255,03");
            flowCommand.Add("03,01.00.15.08.01.255,02");

            flowCommand.Add("03,01.00.15.08.02.255,03");
            flowCommand.Add("03,01.00.15.08.02.255,02");

            flowCommand.Add("03,01.00.15.08.03.255,03");
            flowCommand.Add("03,01.00.15.08.03.255,02");

            flowCommand.Add("03,01.00.15.08.04.255,03");
            flowCommand.Add("03,01.00.15.08.04.255,02");

            // commandStruct is built from the strings but is never passed on:
            // executeFlowCmmandAsync gets flowCommand itself. Each createStCommand call still runs
            // once per string.
            List<stCommand> commandStruct = new List<stCommand>();
            foreach (string comand in flowCommand)
            {
                stCommand writeCommandStruct = stCommand.createStCommand(comand, (int) TypeMeter.КЕТИ);

                commandStruct.Add(writeCommandStruct);
            }

            // maxRecord matches the number of commands, 50 here, and the progress callback
            // assigned above receives updates from classtask during the reading.
            classtask.maxRecord = flowCommand.Count;
            //Задача выполняющая обработку потока команд
            MainWindow.endAsyncTask = 1;
            var task1 = classtask.executeFlowCmmandAsync(flowCommand, (cancelTokenSource = new CancellationTokenSource()).Token);
            var awaiter = task1.GetAwaiter();
            // The callback runs after executeFlowCmmandAsync completes. GridCurrentEnergy and the
            // button are touched inside it, so it must run on the UI thread; that holds only if
            // the awaiter resumes on the captured WPF context, because OnCompleted does not
            // marshal by itself.
            awaiter.OnCompleted(() =>
            {

                try
                {
                    List<resultRead> results = new List<resultRead>();

                    //Формулирование вывода результатов измерений
                    foreach (var answerResult in awaiter.GetResult())
                    {

                        #region
                        resultRead item = new resultRead();
                        // Each row gets the local time at which it was decoded, not the time the
                        // meter sent its answer, so rows from one reading can show different
                        // times.
                        item.dateParameters = DateTime.Now.ToString();
                        // describCommand is split on commas. Only answers with at least three
                        // fields, like "03,01.00.01.08.00.255,03", become rows; other answers are
                        // dropped without any message.
                        var parametersCommad = answerResult.WtriteCommand.describCommand.Split(',');
                        if (parametersCommad.Length >= 3)
                        {
                            int classId = Convert.ToInt32(parametersCommad[0]);

                            // A new decoder and all its dictionaries are built again for every
                            // answer, that is 50 times per reading.
                            decoderClassidG3 decoder = new decoderClassidG3();
                            decoder.createAllDictionary();

                            item.nameParameter =
                                decoder.metodNameParametersToMetod(answerResult.WtriteCommand.describCommand,
                                    (int) TypeMeter.КЕТИ);
                            item.descriptionParameter = answerResult.WtriteCommand.describCommand;
                            dgDecoderMetod metodDecoder =
                                decoder.MetodDecoder(answerResult.WtriteCommand.describCommand, (int) TypeMeter.КЕТИ);
                            // The raw answer bytes become a string first; the decoder picked by
                            // the command string and meter type then turns that string into the
                            // shown value.
                            item.valueParameter = metodDecoder(BasicClass.massivByteToString(answerResult.ReadAnswer));
                            results.Add(item);
                        }
                        #endregion

                    }

                    
                    // The decoded rows pass through riverResults before they are shown and saved.
                    // Export code later casts ItemsSource and SourceCollection back to
                    // List<resultRead>, so this call must return that type.
                    var res_ = DriverResults.createDriverResults().riverResults(results);
                    GridCurrentEnergy.ItemsSource = res_;

                    //ЗАПИСЬ РЕЗУЛЬТАТОВ ИЗМЕРЕНИЙ В ФАЙЛ--------------------
                    if (q == null)
                    {
                        ReportParametersUC.Grid_To_File(GridCurrentEnergy, "Значения энергии", MeasurementUC.CopyToDataTableAllRecordCarValue,
                       string.Empty);
                    }
                    if (q != null)
                    {
                        ReportParametersUC.Grid_To_File(GridCurrentEnergy, q, MeasurementUC.CopyToDataTableAllRecordCarValue,
                        string.Empty, ReportParametersUC.puthDirectory);
                    }


                    argument.metosCircularProgressBar(0, 1);
                    button.IsEnabled = true;

                    MainWindow.endAsyncTask = 0;
                }
                catch (SystemException ex)
                {
                    button.IsEnabled = true;
                    MainWindow.endAsyncTask = 0;
                    MessageBox.Show(ex.Message + ex.Source + ex.StackTrace.ToString());
                }

            });
        }//

        /// <summary>
        /// Automatic reading without cancellation. It runs synchronously on the calling thread and
        /// returns null after any SystemException, once the message has been shown.
        /// </summary>
        public static ForFinalReport BtnCurrentEnergy_OnClickAutomatic(ArgumentListProfil argument, ManualSelectedReport tq)
        {

           
            argument.metosCircularProgressBar(0, 1);
          
          
            //ЗАДАЧИ--------------------------------------------------------------------- 
            ClassTasks classtask = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                argument.clientAdress,
                argument.serverAdress,
                argument.metodAddAllItemListBox,
                argument.numberOfAttempts,
                argument.nextReading);
            classtask.CircularProgress = argument.metosCircularProgressBar;

            //  формирование команд
            List<string> flowCommand = new List<string>();

            // The automatic versions list only items 01 to 04 and leave out 01.00.15, so 4 × 5 × 2
            // = 40 commands. Their reports hold fewer rows than the manual reading.
            flowCommand.Add("03,01.00.01.08.00.255,03");
            flowCommand.Add("03,01.00.01.08.00.255,02");

            flowCommand.Add("03,01.00.01.08.01.255,03");
            flowCommand.Add("03,01.00.01.08.01.255,02");

            flowCommand.Add("03,01.00.01.08.02.255,03");
            flowCommand.Add("03,01.00.01.08.02.255,02");

            flowCommand.Add("03,01.00.01.08.03.255,03");
            flowCommand.Add("03,01.00.01.08.03.255,02");

            flowCommand.Add("03,01.00.01.08.04.255,03");
            flowCommand.Add("03,01.00.01.08.04.255,02");


            flowCommand.Add("03,01.00.02.08.00.255,03");
            flowCommand.Add("03,01.00.02.08.00.255,02");

            flowCommand.Add("03,01.00.02.08.01.255,03");
            flowCommand.Add("03,01.00.02.08.01.255,02");

            flowCommand.Add("03,01.00.02.08.02.255,03");
            flowCommand.Add("03,01.00.02.08.02.255,02");

            flowCommand.Add("03,01.00.02.08.03.255,03");
            flowCommand.Add("03,01.00.02.08.03.255,02");

            flowCommand.Add("03,01.00.02.08.04.255,03");
            flowCommand.Add("03,01.00.02.08.04.255,02");




            flowCommand.Add("03,01.00.03.08.00.255,03");
            flowCommand.Add("03,01.00.03.08.00.255,02");

            flowCommand.Add("03,01.00.03.08.01.255,03");
            flowCommand.Add("03,01.00.03.08.01.255,02");

            flowCommand.Add("03,01.00.03.08.02.255,03");
            flowCommand.Add("03,01.00.03.08.02.255,02");

            flowCommand.Add("03,01.00.03.08.03.255,03");
            flowCommand.Add("03,01.00.03.08.03.255,02");

            flowCommand.Add("03,01.00.03.08.04.255,03");
            flowCommand.Add("03,01.00.03.08.04.255,02");



            flowCommand.Add("03,01.00.04.08.00.255,03");
            flowCommand.Add("03,01.00.04.08.00.255,02");

            flowCommand.Add("03,01.00.04.08.01.255,03");
            flowCommand.Add("03,01.00.04.08.01.255,02");

            flowCommand.Add("03,01.00.04.08.02.255,03");
            flowCommand.Add("03,01.00.04.08.02.255,02");

            flowCommand.Add("03,01.00.04.08.03.255,03");
            flowCommand.Add("03,01.00.04.08.03.255,02");

            flowCommand.Add("03,01.00.04.08.04.255,03");
            flowCommand.Add("03,01.00.04.08.04.255,02");
            
           

            List<stCommand> commandStruct = new List<stCommand>();
            foreach (string comand in flowCommand)
            {
                stCommand writeCommandStruct = stCommand.createStCommand(comand, (int)TypeMeter.КЕТИ);

                commandStruct.Add(writeCommandStruct);
            }

            classtask.maxRecord = flowCommand.Count;
            //Задача выполняющая обработку потока команд
          
            try
            {
                List<resultRead> results = new List<resultRead>();

                //Формулирование вывода результатов измерений
                foreach (var answerResult in classtask.executeFlowCmmand(flowCommand))
                {
                    #region
                    resultRead item = new resultRead();
                    item.dateParameters = DateTime.Now.ToString();
                    var parametersCommad = answerResult.WtriteCommand.describCommand.Split(',');
                    if (parametersCommad.Length >= 3)
                    {
                        int classId = Convert.ToInt32(parametersCommad[0]);

                        decoderClassidG3 decoder = new decoderClassidG3();
                        decoder.createAllDictionary();

                        item.nameParameter = decoder.metodNameParametersToMetod(answerResult.WtriteCommand.describCommand,
                            (int) TypeMeter.КЕТИ);
                        item.descriptionParameter = answerResult.WtriteCommand.describCommand;
                        dgDecoderMetod metodDecoder = decoder.MetodDecoder(answerResult.WtriteCommand.describCommand,
                            (int) TypeMeter.КЕТИ);
                        item.valueParameter = metodDecoder(BasicClass.massivByteToString(answerResult.ReadAnswer));
                        results.Add(item);
                    }
                    #endregion
                }


                var res_ = DriverResults.createDriverResults().riverResults(results);
                ArrayList _arrayList = MeasurementUC.ConvertListToArray(res_);

                // Запись результатов измерения для записи в Отчет
                System.Data.DataTable dataTable = ReportParametersUC.Grid_To_FileSelReportAutomatic(tq,  _arrayList,
                       string.Empty, ReportParametersUC.puthDirectory);
                // The returned object ties the data table written for report tq to that report.
                ForFinalReport forFinalReport = ForFinalReport.CreateForFinalReport(tq, dataTable, string.Empty);

                argument.metosCircularProgressBar(0, 1);

                return forFinalReport;
             }
            catch (SystemException ex)
            {
                MessageBox.Show(ex.Message + ex.Source + ex.StackTrace.ToString());
                argument.metosCircularProgressBar(0, 1);
                return null;
            }
          
        }//
        //----------------------------------------------
        public static ForFinalReport BtnCurrentEnergy_OnClickAutomatic(ArgumentListProfil argument, ManualSelectedReport tq, CancellationToken token)
        {
            argument.metosCircularProgressBar(0, 1);


            //ЗАДАЧИ--------------------------------------------------------------------- 
            ClassTasks classtask = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                argument.clientAdress,
                argument.serverAdress,
                argument.metodAddAllItemListBox,
                argument.numberOfAttempts,
                argument.nextReading);
            classtask.CircularProgress = argument.metosCircularProgressBar;

            //  формирование команд
            List<string> flowCommand = new List<string>();

            flowCommand.Add("03,01.00.01.08.00.255,03");
            flowCommand.Add("03,01.00.01.08.00.255,02");

            flowCommand.Add("03,01.00.01.08.01.255,03");
            flowCommand.Add("03,01.00.01.08.01.255,02");

            flowCommand.Add("03,01.00.01.08.02.255,03");
            flowCommand.Add("03,01.00.01.08.02.255,02");

            flowCommand.Add("03,01.00.01.08.03.255,03");
            flowCommand.Add("03,01.00.01.08.03.255,02");

            flowCommand.Add("03,01.00.01.08.04.255,03");
            flowCommand.Add("03,01.00.01.08.04.255,02");


            flowCommand.Add("03,01.00.02.08.00.255,03");
            flowCommand.Add("03,01.00.02.08.00.255,02");

            flowCommand.Add("03,01.00.02.08.01.255,03");
            flowCommand.Add("03,01.00.02.08.01.255,02");

            flowCommand.Add("03,01.00.02.08.02.255,03");
            flowCommand.Add("03,01.00.02.08.02.255,02");

            flowCommand.Add("03,01.00.02.08.03.255,03");
            flowCommand.Add("03,01.00.02.08.03.255,02");

            flowCommand.Add("03,01.00.02.08.04.255,03");
            flowCommand.Add("03,01.00.02.08.04.255,02");




            flowCommand.Add("03,01.00.03.08.00.255,03");
            flowCommand.Add("03,01.00.03.08.00.255,02");

            flowCommand.Add("03,01.00.03.08.01.255,03");
            flowCommand.Add("03,01.00.03.08.01.255,02");

            flowCommand.Add("03,01.00.03.08.02.255,03");
            flowCommand.Add("03,01.00.03.08.02.255,02");

            flowCommand.Add("03,01.00.03.08.03.255,03");
            flowCommand.Add("03,01.00.03.08.03.255,02");

            flowCommand.Add("03,01.00.03.08.04.255,03");
            flowCommand.Add("03,01.00.03.08.04.255,02");



            flowCommand.Add("03,01.00.04.08.00.255,03");
            flowCommand.Add("03,01.00.04.08.00.255,02");

            flowCommand.Add("03,01.00.04.08.01.255,03");
            flowCommand.Add("03,01.00.04.08.01.255,02");

            flowCommand.Add("03,01.00.04.08.02.255,03");
            flowCommand.Add("03,01.00.04.08.02.255,02");

            flowCommand.Add("03,01.00.04.08.03.255,03");
            flowCommand.Add("03,01.00.04.08.03.255,02");

            flowCommand.Add("03,01.00.04.08.04.255,03");
            flowCommand.Add("03,01.00.04.08.04.255,02");



            List<stCommand> commandStruct = new List<stCommand>();
            foreach (string comand in flowCommand)
            {
                stCommand writeCommandStruct = stCommand.createStCommand(comand, (int)TypeMeter.КЕТИ);

                commandStruct.Add(writeCommandStruct);
            }

            classtask.maxRecord = flowCommand.Count;
            //Задача выполняющая обработку потока команд

            try
            {
                List<resultRead> results = new List<resultRead>();

                //Формулирование вывода результатов измерений
                foreach (var answerResult in classtask.executeFlowCmmand(flowCommand, token))
                {
                    // A cancelled reading throws away the rows gathered so far, so partial data is
                    // never put in the report.
                    if (token.IsCancellationRequested)
                    {
                        results = new List<resultRead>();
                        break;
                    }
                    #region
                    resultRead item = new resultRead();
                    item.dateParameters = DateTime.Now.ToString();
                    var parametersCommad = answerResult.WtriteCommand.describCommand.Split(',');
                    if (parametersCommad.Length >= 3)
                    {
                        int classId = Convert.ToInt32(parametersCommad[0]);

                        decoderClassidG3 decoder = new decoderClassidG3();
                        decoder.createAllDictionary();

                        item.nameParameter = decoder.metodNameParametersToMetod(answerResult.WtriteCommand.describCommand,
                            (int)TypeMeter.КЕТИ);
                        item.descriptionParameter = answerResult.WtriteCommand.describCommand;
                        dgDecoderMetod metodDecoder = decoder.MetodDecoder(answerResult.WtriteCommand.describCommand,
                            (int)TypeMeter.КЕТИ);
                        item.valueParameter = metodDecoder(BasicClass.massivByteToString(answerResult.ReadAnswer));
                        results.Add(item);
                    }
                    #endregion
                }

                // Cancellation is checked again after the loop, since executeFlowCmmand may end
                // early on the token without handing back another item.
                if (token.IsCancellationRequested)
                {
                    argument.metosCircularProgressBar(0, 1);
                    return null;
                }
                var res_ = DriverResults.createDriverResults().riverResults(results);
                ArrayList _arrayList = MeasurementUC.ConvertListToArray(res_);

                // Запись результатов измерения для записи в Отчет
                System.Data.DataTable dataTable = ReportParametersUC.Grid_To_FileSelReportAutomatic(tq,  _arrayList,
                                              string.Empty, ReportParametersUC.puthDirectory);
                ForFinalReport forFinalReport = ForFinalReport.CreateForFinalReport(tq, dataTable,  string.Empty);

                argument.metosCircularProgressBar(0, 1);

                // The report file has already been written by this point; returning null only
                // keeps the result from the caller.
                if (token.IsCancellationRequested)
                {
                    argument.metosCircularProgressBar(0, 1);
                    return null;
                }
                return forFinalReport;
            }
            catch (SystemException ex)
            {
                MessageBox.Show(ex.Message + ex.Source + ex.StackTrace.ToString());
                argument.metosCircularProgressBar(0, 1);
                return null;
            }
        }//
        /// <summary>
        /// Same reading as the cancellable automatic version, but it builds a "CurrentEnergy" table
        /// through FabricaDataGrid and writes no report file.
        /// </summary>
        public static System.Data.DataTable CurrentEnergy_Automatic(ArgumentListProfil argument, ManualSelectedReport tq, CancellationToken token)
        {
            argument.metosCircularProgressBar(0, 1);


            //ЗАДАЧИ--------------------------------------------------------------------- 
            ClassTasks classtask = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                argument.clientAdress,
                argument.serverAdress,
                argument.metodAddAllItemListBox,
                argument.numberOfAttempts,
                argument.nextReading);
            classtask.CircularProgress = argument.metosCircularProgressBar;

            //  формирование команд
            List<string> flowCommand = new List<string>();

            flowCommand.Add("03,01.00.01.08.00.255,03");
            flowCommand.Add("03,01.00.01.08.00.255,02");

            flowCommand.Add("03,01.00.01.08.01.255,03");
            flowCommand.Add("03,01.00.01.08.01.255,02");

            flowCommand.Add("03,01.00.01.08.02.255,03");
            flowCommand.Add("03,01.00.01.08.02.255,02");

            flowCommand.Add("03,01.00.01.08.03.255,03");
            flowCommand.Add("03,01.00.01.08.03.255,02");

            flowCommand.Add("03,01.00.01.08.04.255,03");
            flowCommand.Add("03,01.00.01.08.04.255,02");


            flowCommand.Add("03,01.00.02.08.00.255,03");
            flowCommand.Add("03,01.00.02.08.00.255,02");

            flowCommand.Add("03,01.00.02.08.01.255,03");
            flowCommand.Add("03,01.00.02.08.01.255,02");

            flowCommand.Add("03,01.00.02.08.02.255,03");
            flowCommand.Add("03,01.00.02.08.02.255,02");

            flowCommand.Add("03,01.00.02.08.03.255,03");
            flowCommand.Add("03,01.00.02.08.03.255,02");

            flowCommand.Add("03,01.00.02.08.04.255,03");
            flowCommand.Add("03,01.00.02.08.04.255,02");




            flowCommand.Add("03,01.00.03.08.00.255,03");
            flowCommand.Add("03,01.00.03.08.00.255,02");

            flowCommand.Add("03,01.00.03.08.01.255,03");
            flowCommand.Add("03,01.00.03.08.01.255,02");

            flowCommand.Add("03,01.00.03.08.02.255,03");
            flowCommand.Add("03,01.00.03.08.02.255,02");

            flowCommand.Add("03,01.00.03.08.03.255,03");
            flowCommand.Add("03,01.00.03.08.03.255,02");

            flowCommand.Add("03,01.00.03.08.04.255,03");
            flowCommand.Add("03,01.00.03.08.04.255,02");



            flowCommand.Add("03,01.00.04.08.00.255,03");
            flowCommand.Add("03,01.00.04.08.00.255,02");

            flowCommand.Add("03,01.00.04.08.01.255,03");
            flowCommand.Add("03,01.00.04.08.01.255,02");

            flowCommand.Add("03,01.00.04.08.02.255,03");
            flowCommand.Add("03,01.00.04.08.02.255,02");

            flowCommand.Add("03,01.00.04.08.03.255,03");
            flowCommand.Add("03,01.00.04.08.03.255,02");

            flowCommand.Add("03,01.00.04.08.04.255,03");
            flowCommand.Add("03,01.00.04.08.04.255,02");



            List<stCommand> commandStruct = new List<stCommand>();
            foreach (string comand in flowCommand)
            {
                stCommand writeCommandStruct = stCommand.createStCommand(comand, (int)TypeMeter.КЕТИ);

                commandStruct.Add(writeCommandStruct);
            }

            classtask.maxRecord = flowCommand.Count;
            //Задача выполняющая обработку потока команд

            try
            {
                List<resultRead> results = new List<resultRead>();

                //Формулирование вывода результатов измерений
                foreach (var answerResult in classtask.executeFlowCmmand(flowCommand, token))
                {
                    if (token.IsCancellationRequested)
                    {
                        results = new List<resultRead>();
                        break;
                    }
                    #region
                    resultRead item = new resultRead();
                    item.dateParameters = DateTime.Now.ToString();
                    var parametersCommad = answerResult.WtriteCommand.describCommand.Split(',');
                    if (parametersCommad.Length >= 3)
                    {
                        int classId = Convert.ToInt32(parametersCommad[0]);

                        decoderClassidG3 decoder = new decoderClassidG3();
                        decoder.createAllDictionary();

                        item.nameParameter = decoder.metodNameParametersToMetod(answerResult.WtriteCommand.describCommand,
                            (int)TypeMeter.КЕТИ);
                        item.descriptionParameter = answerResult.WtriteCommand.describCommand;
                        dgDecoderMetod metodDecoder = decoder.MetodDecoder(answerResult.WtriteCommand.describCommand,
                            (int)TypeMeter.КЕТИ);
                        item.valueParameter = metodDecoder(BasicClass.massivByteToString(answerResult.ReadAnswer));
                        results.Add(item);
                    }
                    #endregion
                }

                if (token.IsCancellationRequested)
                {
                    argument.metosCircularProgressBar(0, 1);
                    return null;
                }
                var res_ = DriverResults.createDriverResults().riverResults(results);
                ArrayList _arrayList = MeasurementUC.ConvertListToArray(res_);

                System.Data.DataTable d_tabl = FabricaDataGrid.CreateFabricaDataGrid().createDataGrid("CurrentEnergy", _arrayList).CreateDataGrid();
                argument.metosCircularProgressBar(0, 1);

                if (token.IsCancellationRequested)
                {
                    argument.metosCircularProgressBar(0, 1);
                    return null;
                }
                return d_tabl;
            }
            catch (SystemException ex)
            {
                MessageBox.Show(ex.Message + ex.Source + ex.StackTrace.ToString());
                argument.metosCircularProgressBar(0, 1);
                return null;
            }
        }//

        //----------------------------------------------

            private void GridCurrentValue_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = false;
        }//

        private void GridCurrentValue_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            e.Handled = false;
        }//

        private void GridCurrentValue_LoadingRow(object sender, DataGridRowEventArgs e)
        {
        }//

        private void GridCurrentValue_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = false;
        }//



        private void GridCurrentValue_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            e.Handled = false;
        }//



       

        #region Экспорт данных в Excel list
        private void GridCurrentEnergy_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = false;

        }//

        private void BtnExportExcel_OnClick(object sender, RoutedEventArgs e)
        {
     
            Sheets sheets = Event3ParamPage.CrerateExcelSheet("Значения энергии");
            if (sheets == null) return;
            Microsoft.Office.Interop.Excel.Worksheet sheet =
                (Microsoft.Office.Interop.Excel.Worksheet)sheets.get_Item(1);
            // SourceCollection is cast to List<resultRead>. Before the first reading it is not
            // such a list, so the cast throws.
            List<resultRead> dataItemEvent1Param_ = (List<resultRead>)GridCurrentEnergy.Items.SourceCollection;
            MeasurementUC.ExportToXLS(GridCurrentEnergy, sheet, dataItemEvent1Param_, "energyValue");
        }//

        private void UIElement_OnPreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The export popup opens only once the grid holds rows.
            if (GridCurrentEnergy.Items.Count > 0)
            {
                popup1.IsOpen = true;
            }
        }//

        private void BtnExcel_OnClick(object sender, RoutedEventArgs e)
        {
            Sheets sheets = Event3ParamPage.CrerateExcelSheet("Значения энергии");
            if (sheets == null)
            {
                return;
            }
            Microsoft.Office.Interop.Excel.Worksheet sheet =
                (Microsoft.Office.Interop.Excel.Worksheet)sheets.get_Item(1);
            List<resultRead> dataItemEvent1Param_ = (List<resultRead>)GridCurrentEnergy.Items.SourceCollection;
            MeasurementUC.ExportToXLS(GridCurrentEnergy, sheet, dataItemEvent1Param_, "energyValue");
        }//

        #endregion

        #region export data to file

        private void BtnTxtFile_OnClick(object sender, RoutedEventArgs e)
        {
            SeasonCalendarPage.copyDataGridToFile(GridCurrentEnergy);
        }//

        private void BtnXmlFile_OnClick(object sender, RoutedEventArgs e)
        {
            MeasurementUC.DataGridToXmlJournalEvent(GridCurrentEnergy, "energyValue");
        }//

        private void TXTFile_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            DateTimeManagmentPage.CopyDataTableToTxtFile((CopyToDataTableAllRecord(GridCurrentEnergy)));
        }//

        private void XMLFile_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            DateTimeManagmentPage.CopyDataTableToXMLFile(CopyToDataTableAllRecord(GridCurrentEnergy));
        }//

        private void XLSFile_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            Sheets sheets = Event3ParamPage.CrerateExcelSheet("CurrentEnergyValue");
            if (sheets == null)
            {
                return;
            }
            Microsoft.Office.Interop.Excel.Worksheet sheet =
                (Microsoft.Office.Interop.Excel.Worksheet)sheets.get_Item(1);
            DateTimeManagmentPage.ExportDateTableToXLS(CopyToDataTableAllRecord(GridCurrentEnergy), sheet);

        }//

        private void TXTFileSelRow_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            DateTimeManagmentPage.CopyDataTableToTxtFile(CopyToDataTable(GridCurrentEnergy));
        }//

        private void XMLFileSelRow_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            DateTimeManagmentPage.CopyDataTableToXMLFile(CopyToDataTable(GridCurrentEnergy));
        }//

        private void XLSFileSelRow_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            Sheets sheets = Event3ParamPage.CrerateExcelSheet("CurrentEnergyValue");
            if (sheets == null)
            {
                return;
            }
            Microsoft.Office.Interop.Excel.Worksheet sheet =
                (Microsoft.Office.Interop.Excel.Worksheet)sheets.get_Item(1);
            DateTimeManagmentPage.ExportDateTableToXLS(CopyToDataTable(GridCurrentEnergy), sheet);
        }//

        #endregion //export data to file

        /// <summary>
        /// Builds a table from the selected rows only, with the columns in grid order: name, value,
        /// type, time, object. With nothing selected, SelectedIndex is -1 and an empty table with
        /// headers is returned.
        /// </summary>
        public System.Data.DataTable CopyToDataTable(DataGrid x)
        {
            System.Data.DataTable dataTable = DateTimeManagmentPage.CreateDataTable(x);

            if (x.SelectedIndex >= 0)
            {
                for (int i = 0; i <= x.SelectedItems.Count - 1; i++)
                {
                    // The cast needs every selected item to be a resultRead, which holds while
                    // ItemsSource is the list made by riverResults.
                    resultRead task = (resultRead)x.SelectedItems[i];
                    DataRow dataRow = dataTable.NewRow();
                    dataRow[0] = task.nameParameter;
                    dataRow[1] = task.valueParameter;
                    dataRow[2] = task.typeParameter;
                    dataRow[3] = task.dateParameters;
                    dataRow[4] = task.descriptionParameter;
                    dataTable.Rows.Add(dataRow);
                }
            }
            return dataTable;
        }//

        /// <summary>
        /// Returns null when there has been no reading yet, so the export methods that take this
        /// table receive null instead of an empty table.
        /// </summary>
        public System.Data.DataTable CopyToDataTableAllRecord(DataGrid x)
        {
            System.Data.DataTable dataTable = DateTimeManagmentPage.CreateDataTable(x);

            if (x.ItemsSource == null)
            {
                return null;
            }
            // This cast throws InvalidCastException when ItemsSource is anything but a
            // List<resultRead>.
            List<resultRead> sourceTasks = (List<resultRead>)x.ItemsSource;
            for (int j = 0; j < sourceTasks.Count; j++)
            {
                resultRead task = sourceTasks[j];
                DataRow dataRow = dataTable.NewRow();
                dataRow[0] = task.nameParameter;
                dataRow[1] = task.valueParameter;
                dataRow[2] = task.typeParameter;
                dataRow[3] = task.dateParameters;
                dataRow[4] = task.descriptionParameter;
                dataTable.Rows.Add(dataRow);
            }
            return dataTable;
        }//

        private void BtnCurrentEnergy_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Double-clicks on the read button are swallowed, so one double-click starts only one
            // reading.
            if (e.ClickCount >= 2)
            {
                e.Handled = true;
            }
        }//

        private void GridCurrentEnergy_SelectionChanged()
        {
          


        }//
        #region Ctr key

        private void ReadCurrentEnergy_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }//

        private void ReadCurrentEnergy_Executed(object sender, ExecutedRoutedEventArgs e)
        {

            if (BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }
         
            argument.metosCircularProgressBar(0, 1);
            
            GridCurrentEnergy.ItemsSource = null;
            argument.metodClearListBox();

            GridCurrentEnergy.ItemsSource = null;

            #region Восстановление-ассоциации
            // When no reconnect delegate is set, the reading starts on the existing connection
            // with no check.
            if (argument.SetReconAssociated != null)
            {
                 // The reconnect runs on a pool thread, but .Result blocks the UI thread until it
                 // returns, so the window freezes for the whole reconnect. Any nonzero result
                 // stops the reading.
                 Task<int> reconnectTask = new Task<int>(() => argument.SetReconAssociated());
                 reconnectTask.Start();

                 // Only 0 means the association was restored. This differs from
                 // BtnCurrentEnergy_OnClick, which checks supportCoonection() and treats only 2 as
                 // failure.
                 if (reconnectTask.Result != 0)
                 {

                     MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                     return;
                 }
            }
            #endregion


            //ЗАДАЧИ--------------------------------------------------------------------- 
            ClassTasks classtask = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                argument.clientAdress,
                argument.serverAdress,
                argument.metodAddAllItemListBox,
                argument.numberOfAttempts,
                argument.nextReading);
            classtask.CircularProgress = argument.metosCircularProgressBar;

            //  формирование команд
            List<string> flowCommand = new List<string>();

            flowCommand.Add("03,01.00.01.08.00.255,03");
            flowCommand.Add("03,01.00.01.08.00.255,02");

            flowCommand.Add("03,01.00.01.08.01.255,03");
            flowCommand.Add("03,01.00.01.08.01.255,02");

            flowCommand.Add("03,01.00.01.08.02.255,03");
            flowCommand.Add("03,01.00.01.08.02.255,02");

            flowCommand.Add("03,01.00.01.08.03.255,03");
            flowCommand.Add("03,01.00.01.08.03.255,02");

            flowCommand.Add("03,01.00.01.08.04.255,03");
            flowCommand.Add("03,01.00.01.08.04.255,02");


            flowCommand.Add("03,01.00.02.08.00.255,03");
            flowCommand.Add("03,01.00.02.08.00.255,02");

            flowCommand.Add("03,01.00.02.08.01.255,03");
            flowCommand.Add("03,01.00.02.08.01.255,02");

            flowCommand.Add("03,01.00.02.08.02.255,03");
            flowCommand.Add("03,01.00.02.08.02.255,02");

            flowCommand.Add("03,01.00.02.08.03.255,03");
            flowCommand.Add("03,01.00.02.08.03.255,02");

            flowCommand.Add("03,01.00.02.08.04.255,03");
            flowCommand.Add("03,01.00.02.08.04.255,02");




            flowCommand.Add("03,01.00.03.08.00.255,03");
            flowCommand.Add("03,01.00.03.08.00.255,02");

            flowCommand.Add("03,01.00.03.08.01.255,03");
            flowCommand.Add("03,01.00.03.08.01.255,02");

            flowCommand.Add("03,01.00.03.08.02.255,03");
            flowCommand.Add("03,01.00.03.08.02.255,02");

            flowCommand.Add("03,01.00.03.08.03.255,03");
            flowCommand.Add("03,01.00.03.08.03.255,02");

            flowCommand.Add("03,01.00.03.08.04.255,03");
            flowCommand.Add("03,01.00.03.08.04.255,02");



            flowCommand.Add("03,01.00.04.08.00.255,03");
            flowCommand.Add("03,01.00.04.08.00.255,02");

            flowCommand.Add("03,01.00.04.08.01.255,03");
            flowCommand.Add("03,01.00.04.08.01.255,02");

            flowCommand.Add("03,01.00.04.08.02.255,03");
            flowCommand.Add("03,01.00.04.08.02.255,02");

            flowCommand.Add("03,01.00.04.08.03.255,03");
            flowCommand.Add("03,01.00.04.08.03.255,02");

            flowCommand.Add("03,01.00.04.08.04.255,03");
            flowCommand.Add("03,01.00.04.08.04.255,02");



            flowCommand.Add("03,01.00.15.08.00.255,03");
            flowCommand.Add("03,01.00.15.08.00.255,02");

            flowCommand.Add("03,01.00.15.08.01.255,03");
            flowCommand.Add("03,01.00.15.08.01.255,02");

            flowCommand.Add("03,01.00.15.08.02.255,03");
            flowCommand.Add("03,01.00.15.08.02.255,02");

            flowCommand.Add("03,01.00.15.08.03.255,03");
            flowCommand.Add("03,01.00.15.08.03.255,02");

            flowCommand.Add("03,01.00.15.08.04.255,03");
            flowCommand.Add("03,01.00.15.08.04.255,02");

            List<stCommand> commandStruct = new List<stCommand>();
            foreach (string comand in flowCommand)
            {
                stCommand writeCommandStruct = stCommand.createStCommand(comand, (int)TypeMeter.КЕТИ);

                commandStruct.Add(writeCommandStruct);
            }

            classtask.maxRecord = flowCommand.Count;
            //Задача выполняющая обработку потока команд
            MainWindow.endAsyncTask = 1;
            var task1 = classtask.executeFlowCmmandAsync(flowCommand, (cancelTokenSource = new CancellationTokenSource()).Token);
            var awaiter = task1.GetAwaiter();
            // Same continuation as in BtnCurrentEnergy_OnClick, but there is no button to
            // re-enable here.
            awaiter.OnCompleted(() =>
            {

                try
                {
                    List<resultRead> results = new List<resultRead>();

                    //Формулирование вывода результатов измерений
                    foreach (var answerResult in awaiter.GetResult())
                    {

                        #region
                        resultRead item = new resultRead();
                        item.dateParameters = DateTime.Now.ToString();
                        var parametersCommad = answerResult.WtriteCommand.describCommand.Split(',');
                        if (parametersCommad.Length >= 3)
                        {
                            int classId = Convert.ToInt32(parametersCommad[0]);

                            decoderClassidG3 decoder = new decoderClassidG3();
                            decoder.createAllDictionary();

                            item.nameParameter =
                                decoder.metodNameParametersToMetod(answerResult.WtriteCommand.describCommand,
                                    (int)TypeMeter.КЕТИ);
                            item.descriptionParameter = answerResult.WtriteCommand.describCommand;
                            dgDecoderMetod metodDecoder =
                                decoder.MetodDecoder(answerResult.WtriteCommand.describCommand, (int)TypeMeter.КЕТИ);
                            item.valueParameter = metodDecoder(BasicClass.massivByteToString(answerResult.ReadAnswer));
                            results.Add(item);
                        }
                        #endregion

                    }
                    

                    var res_ = DriverResults.createDriverResults().riverResults(results);
                    GridCurrentEnergy.ItemsSource = res_;

                    //ЗАПИСЬ РЕЗУЛЬТАТОВ ИЗМЕРЕНИЙ В ФАЙЛ--------------------
                    if (q == null)
                    {
                        ReportParametersUC.Grid_To_File(GridCurrentEnergy, "Значения энергии", MeasurementUC.CopyToDataTableAllRecordCarValue,
                       string.Empty);
                    }
                    if (q != null)
                    {
                        ReportParametersUC.Grid_To_File(GridCurrentEnergy, q, MeasurementUC.CopyToDataTableAllRecordCarValue,
                            string.Empty, ReportParametersUC.puthDirectory); 
                    }


                    argument.metosCircularProgressBar(0, 1);

                    MainWindow.endAsyncTask = 0;
                }
                catch (SystemException ex)
                {
                    MainWindow.endAsyncTask = 0;
                    MessageBox.Show(ex.Message + ex.Source + ex.StackTrace.ToString());
                }

            });
        }//

        #endregion

        /// <summary>
        /// Stop handler: after a Yes it cancels the control's shared token source and resets the
        /// progress bar. Each read takes a fresh source, so a stop ends the running read only.
        /// </summary>
        private void BtnStopRead_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            string msg = "Внимание остановить чтение профиля?";
            string caption = "Внимание данные не будут выведены!!!";
            MessageBoxButton msgButton = MessageBoxButton.YesNo;
            MessageBoxImage msgImage = MessageBoxImage.Warning;
            if (System.Windows.MessageBox.Show(msg, caption, msgButton, msgImage) == MessageBoxResult.Yes)
            {
                // Request cancellation.
                cancelTokenSource.Cancel();

                argument.metosCircularProgressBar(0, 1);
            }
        }//

        private void XLSFile_Executed_1(object sender, ExecutedRoutedEventArgs e)
        {
            
        }//

        private void PDFFile_Executed(object sender, ExecutedRoutedEventArgs e)
        {
           
        DateTimeManagmentPage.CreatePdfFile(ArgumentPDF.createArgumentPDF("CurentEnergy", GridCurrentEnergy, null, null));
        }//
        /// <summary>
        /// Writes the table to a PDF file in folderMeasurement. The name is built from name, the
        /// meter number and the current time, with spaces, colons and dots changed to underscores.
        /// For example, "CurentEnergy" with meter 123 gives a name like
        /// CurentEnergy_123___01_02_2024_10_15_30.pdf, with the date order depending on the
        /// culture.
        /// </summary>
        public static void CopyDataGridPdfFile(string name, List<string> nameColumns, System.Data.DataTable dataTable)
        {
            string puth =
                BasicClass.folderMeasurement;
            string reportName = BasicClass.NameRusNamEngl(name);
            Aspose.Pdf.Document pdf = new Aspose.Pdf.Document();

            // The Document is created before this check, but the method returns without saving
            // when no folder is set.
            if (string.IsNullOrEmpty(puth))
            {
                MessageBox.Show("Папка для копирования не создана ", "Внимание!!!");
                return;
            }

            DateTime date = DateTime.Now;
            string data_ = date.ToString();
            data_ = data_.Replace(" ", "_");
            data_ = data_.Replace(":", "_");
            data_ = data_.Replace(".", "_");
            data_ = data_.Replace("/", "_");
            string fileName = name + "_" + BasicClass.workNumberMeter + "___" + data_;

            fileName = puth + @"\" + fileName + ".pdf";

            string nameCol = string.Empty;





            Aspose.Pdf.Table table = new Aspose.Pdf.Table();
            // Every column is 100 points wide. With 5 columns the string is "100 100 100 100 100".
            string widths = "100 ";
            for (int i = 1; i < dataTable.Columns.Count; i++)
            {
                widths = widths + "100 ";
            }
            widths = widths.Trim();
            table.ColumnWidths = widths;





            TextState ts = new TextState();
            ts.FontSize = 8F;
            ts.Font = FontRepository.FindFont("Arial");
            ts.Font.IsEmbedded = true;
           string title = "СЧЕТЧИК " + BasicClass.workNumberMeter+ "  "+reportName + "            Коэффициеты трансформации: Кт= " +
                           BasicClass.currentFactor .ToString() + " Кн= " + BasicClass.voltageFactor.ToString();
            Aspose.Pdf.Page page = pdf.Pages.Add();

            page.SetPageSize(700, 1842.4);

            page.Paragraphs.Add(new Aspose.Pdf.Text.TextFragment(title));

            table.ColumnWidths = widths;
            table.Border = new BorderInfo(BorderSide.All, 0.5f, Color.FromRgb(System.Drawing.Color.LightGray));
            // This second border assignment replaces the light-gray one set just above, so the
            // outer border is drawn with the default colour at width 1.
            table.Border = new BorderInfo(BorderSide.All, 1f);
            table.DefaultCellBorder = new BorderInfo(BorderSide.All, 0.5f, Color.FromRgb(System.Drawing.Color.LightGray));
                        table.DefaultCellTextState = ts;
            
            
            
            
            
            
            Aspose.Pdf.Row row = table.Rows.Add();
            int columnCount = 0;
            // The header row has one cell per entry in nameColumns. That count is not checked
            // against dataTable.Columns.Count, so the two can differ.
            foreach (string str in nameColumns)
            {
                row.Cells.Add(str); // заполняем каждую ячейку

                row.Cells[columnCount].BackgroundColor = Aspose.Pdf.Color.LightGray;
                columnCount++;
            }

            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                Aspose.Pdf.Row row1 = table.Rows.Add(); // создаем новую строку
                int count = table.Rows.Count;

                for (int j = 0; j < dataTable.Columns.Count; j++)
                {
                   
                   string str = dataTable.Rows[i][j].ToString();
                    row1.Cells.Add(str); 
                }
            }

            // The page size depends on the column count: 4 columns give 500×500, 5 give 700×1200,
            // and any other count keeps the 700×1842.4 set earlier.
            if (dataTable.Columns.Count == 4)
            {
                page.SetPageSize(500, 500);
            }
            if (dataTable.Columns.Count == 5)
            {
                page.SetPageSize(700, 1200);
            }

            MarginInfo margin = page.PageInfo.Margin;
            MarginInfo margin1 = page.PageInfo.Margin;
            // Both variables refer to the same page margin, so this sets all four sides to 35,
            // provided PageInfo.Margin returns the same object each time.
            margin1.Top = margin1.Bottom = margin.Left = margin.Right = 35;
            page.Paragraphs.Add(table);
            pdf.Save(fileName);
        }


        

    }
}
