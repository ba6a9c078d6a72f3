/*
 * Reads an event journal from a meter over a serial port or a TCP/IP socket and shows it in
 * dataGrid3. Static "Automatic" variants read the same journal without the page and return a
 * ForFinalReport. Each read handler checks the channel, re-tests the association, builds command
 * strings and runs a ClassTasks exchange. Its continuation hands the answers to
 * PresentationResults, which turns the attribute-3 answer into column codes, fetches units through
 * ReadUanCommand, cuts the attribute-2 answer into rows and binds ResultEvent objects. The read
 * and stop handlers share flagThread, stopThread, cancelTokenSource and token, and all pages share
 * the static listDimension.
 */
using DecoderLibrary;
using DefinitionLibrary;
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Documents;
using Binding = System.Windows.Data.Binding;
using Clipboard = System.Windows.Clipboard;
using ListBox = System.Windows.Controls.ListBox;
using MenuItem = System.Windows.Controls.MenuItem;
using Sheets = Microsoft.Office.Interop.Excel.Sheets;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;
using TPLLibrary;

namespace alsaVia
{
    /// <summary>
    /// Логика взаимодействия для EventParamPage.xaml
    /// </summary>
    public partial class EventParamPage : Page
    {
        /// <summary>
        /// Holds the connection objects (socket, serialPort, client and server addresses), the
        /// delegates for logging, progress and association tests, and the journal OBIS codes. Only
        /// the parameterized constructor sets it, so every handler that reads it depends on the
        /// page having been built through that constructor.
        /// </summary>
        private ArgumentListProfil argument { get; }

        /// <summary>
        /// Static, so one list is shared by every instance of the page and by the static automatic
        /// methods. PresentationResultsNew and PresentationResultsAutomatic empty it and refill it
        /// with the column names of the last journal they decoded. A run on one page therefore
        /// replaces the names that another page left.
        /// </summary>
        private static List<string> _listDimension = new List<string>();

        public static List<string> listDimension
        {
            get { return _listDimension; }
            set { _listDimension = value; }
        }

        /// <summary>
        /// Set to 1 just before a read is started and back to 0 in its completion callback or by
        /// the stop button. While it is above 0, the three read handlers refuse to start another
        /// read. Page_MouseLeave warns while it is 1 and stopThread is still 0.
        /// </summary>
        private int flagThread = 0; // если 1, значит поток запущен
        /// <summary>
        /// Set to 1 as soon as the stop button is pressed, before its confirmation dialog appears.
        /// It is reset to 0 when a read starts and when a read's callback finishes, so it only
        /// shows a stop request made during the current read.
        /// </summary>
        private int stopThread = 0; // Если 1, значит нажали кнопку остановить процесс

        /// <summary>
        /// Replaced by a new instance at the start of every read from the page, because a source
        /// stays cancelled once Cancel has been called. BtnStopREad_Click cancels whichever
        /// instance is current at that moment.
        /// </summary>
        private CancellationTokenSource cancelTokenSource = new CancellationTokenSource();

       /// <summary>
       /// Имя журнала событий заполняется из массива списка журналов readServerPy
       /// </summary>
        public string nameJournal { get; set; } = string.Empty;

        /// <summary>
        /// Имя кнопки для кнопки и записи профилей заполняется из массива readServerPy
        /// </summary>
        public string NameButton { get; set; } = string.Empty;

        private string obisKodScale = string.Empty; // obisKod масштаба для кнопки в списке событий или нет

      /// <summary>
      /// Имя события 
      /// </summary>
        public string nameEventExport { get; set; } = string.Empty;

        public dgresultEventForStringData metodResultEventForStringData;

        /// <summary>
        /// Copy of cancelTokenSource.Token, passed to the ClassTasks calls and checked in the
        /// completion callbacks. Until a handler first assigns it, it holds the default token,
        /// which can never be cancelled. NumberElementProfilNameColumns uses it in that state when
        /// it is called from the constructor.
        /// </summary>
        CancellationToken token;

        /// <summary>
        /// Column-count text produced by NumberColumnsToJournalEvent03 from the attribute-3 answer.
        /// The constructor sets it. BtnSelectiveRecord_Click appends it to the end of its selector
        /// and refuses to read while it is empty.
        /// </summary>
        public string numberColumns = string.Empty;

        /// <summary>
        /// Builds only the XAML tree. No button handlers are wired and argument stays null, so the
        /// journal buttons do nothing for a page built this way.
        /// </summary>
        public EventParamPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Everything below runs synchronously inside the constructor: the association test, the
        /// attribute-3 read and the record-count read. Creating the page therefore waits for
        /// several meter exchanges before the page can be shown.
        /// </summary>
        public EventParamPage(ArgumentListProfil argument)
        {
            InitializeComponent();

            obisKodScale = argument.obisCodScaleProfile;
            this.argument = argument;
            // The labels also serve as data storage: BtnInitialazion_Click and the completion
            // callbacks later read LabelOBISProfil.Content back to build command keys, so the
            // label text has to stay equal to argument.obisKodForValue.
            BasicJournalEventUC.LabelOBISProfil.Content = argument.obisKodForValue;
            BasicJournalEventUC.LabelObisKodScale.Content = argument.obisCodScaleProfile;

            BasicJournalEventUC.btnReadAttribut2.Click += BtnReadAttribut2_Click;
            BasicJournalEventUC.btnSelectiveDateTimeRecord.Click += BtnSelectiveDateTimeRecord_Click;
            BasicJournalEventUC.btnSelectiveRecord.Click += BtnSelectiveRecord_Click;
            BasicJournalEventUC.btnStopREad.Click += BtnStopREad_Click;
            // PreviewMouseLeftButtonDown tunnels before Click fires, so stopThread becomes 1 even
            // when the user then answers No in the stop confirmation.
            BasicJournalEventUC.btnStopREad.PreviewMouseLeftButtonDown += BtnStopREad_PreviewMouseLeftButtonDown;
            BasicJournalEventUC.btnInitialazion.Click += BtnInitialazion_Click;

             // -1 marks the association as not yet tested. Every nonzero value, this default
             // included, leads into the reconnect branch below.
             int flag = -1;
            if (argument.TestConnectProfil != null)
            {
                // The test delegate returns 0 when the association holds. The number is also
                // written to the list box so the outcome is visible in the log.
                flag = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(flag.ToString()); //выводи результат ассоциации
            }

            if (flag != 0)
            {
                // In the constructor, a second failed test only shows a message and construction
                // goes on with the reads. The button handlers stop at this point instead.
                if (argument.ReconnectProfil != null)
                {
                    int flagReconnect;
                    flagReconnect = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                    argument.metodAddItemListBox(flagReconnect.ToString()); //выводи результат ассоциации
                    if (flagReconnect != 0)
                    {
                        MessageBox.Show(string.Format("Ассоциацию восстановить не удалось"));
                    }
                }
            }

            // Example: for obisKodForValue = A, the command is "07,A,03". The method stores the
            // resulting count in numberColumns itself; assigning its return value here keeps the
            // same text.
            numberColumns = NumberElementProfilNameColumns("07," + argument.obisKodForValue + ",03");

            string answerNumRecord = string.Empty;
            string answerMaxRecord = String.Empty;
            // The list holds the answers to the commands that paramProfileA47tr builds for the
            // journal. The method returns an empty list, not null, when the channel object is
            // missing, so in that case the loop simply does nothing.
            List<AnswerResult> listAnswerResult = listResultReadID7atr4atr7();
            if (listAnswerResult == null)
            {
                return;
            }

            int numRecordInt = -1;

            // The third comma field of each answer's command text decides what the answer is: "07"
            // fills the record count and "08" adds the value in parentheses. Answers with fewer
            // than three fields are skipped.
            foreach (AnswerResult data in listAnswerResult)
            {
                string[] str = data.WtriteCommand.describCommand.Split(',');
                if (str.Length < 3)
                {
                    continue;
                }
                if (str[2] == "07")
                {
                    answerNumRecord = decoderClassid7.analysis07_XX_04(BasicClass.massivByteToString(data.ReadAnswer));

                    // When the decoder reports error 04, the meter has no such object. The
                    // constructor shows a message and stops, leaving LabelNumRecord as it was.
                    if (answerNumRecord.IndexOf("Код ошибки 04") >= 0)
                    {
                        MessageBox.Show("Объект " + argument.obisKodForValue + " не реализован");
                        return;
                    }

                    // If the answer is not an integer, the label is cleared and numRecordInt keeps
                    // -1.
                    if (Int32.TryParse(answerNumRecord, out numRecordInt))
                    {
                        BasicJournalEventUC.LabelNumRecord.Content = numRecordInt.ToString();
                    }
                    else
                    {
                        BasicJournalEventUC.LabelNumRecord.Content = string.Empty;
                    }
                }
                
                // The label text depends on the order of the answers. With "07" = 15 and then "08"
                // = 100, the label ends as "15 (100)". If "08" arrives first, the label briefly
                // reads "-1 (100)" and is then overwritten with "15" by the "07" answer.
                if (str[2] == "08")
                {
                    answerMaxRecord = decoderClassid7.analysis07_XX_04(BasicClass.massivByteToString(data.ReadAnswer));

                    if (answerMaxRecord.IndexOf("Код ошибки 04") >= 0)
                    {
                        MessageBox.Show("Объект " + argument.obisKodForValue + " не реализован");
                        return;
                    }

                    int maxRecord = -1;
                    if (Int32.TryParse(answerMaxRecord, out maxRecord))
                    {
                        BasicJournalEventUC.LabelNumRecord.Content = numRecordInt.ToString() + " (" + maxRecord.ToString() + ")";
                    }
                    else
                    {
                        BasicJournalEventUC.LabelNumRecord.Content = numRecordInt.ToString() + " ( )";
                    }
                }
            }
        }


        /// <summary>
        /// События при нажатии кнопки инициализации журналов событий
        /// Обычно это выбор методы 1 и аргумент 0
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnInitialazion_Click(object sender, RoutedEventArgs e)
        {
            // Initialization deletes all profile values, so the action needs an explicit
            // confirmation; only the No answer stops it.
            string messageBoxText = "Внимание инициализировать журнал событий?";
            string captionText = "Все значения профиля будут удалены!!!";
            MessageBoxButton buttonText = MessageBoxButton.YesNo;
            MessageBoxImage icon = MessageBoxImage.Exclamation;

            MessageBoxResult result = MessageBox.Show(messageBoxText, captionText, buttonText, icon);
            if (result == MessageBoxResult.No)
            {
                return;
            }


            // The channel name comes from the configuration file. A missing serial port blocks
            // only "Direct HDLC" and "GSM (CSD)", and a missing socket blocks only "TCP/IP". Any
            // other channel name passes both checks even with neither object set. Every read
            // handler in the page starts with the same pair of checks.
            string chanelCommunicate = DefinitionLibrary.BasicClass.metodParametersConfigFile("ChannelCommunication");

            if (argument.serialPort == null)
            {
                if (chanelCommunicate == "Direct HDLC" || chanelCommunicate == "GSM (CSD)")
                {
                    MessageBox.Show("Не создан коммуникационный порт", "ВНИМАНИЕ!!!");
                    return;
                }
            }


            if (argument.socket == null)
            {
                if (chanelCommunicate == "TCP/IP")
                {
                    MessageBox.Show("Не создан сокет для обмена по TCP/IP", "ВНИМАНИЕ!!!");
                    return;
                }
            }

            // The grid and the log are emptied before the exchange, so the old journal does not
            // stay on screen after the buffer has been reset.
            dataGrid3.ItemsSource = null;
            argument.metodClearListBox();

            int flag = -1;
            if (argument.TestConnectProfil != null)
            {
                flag = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(flag.ToString()); //выводи результат ассоциации
            }

            // Unlike the constructor, a failed second association test ends the handler here, and
            // no command is sent.
            if (flag != 0)
            {
                if (argument.ReconnectProfil != null)
                {
                    int flagReconnect;
                    flagReconnect = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                    argument.metodAddItemListBox(flagReconnect.ToString()); //выводи результат ассоциации
                    if (flagReconnect != 0)
                    {
                        MessageBox.Show(string.Format("Ассоциацию восстановить не удалось"));
                        return;
                    }
                }
            }


            // A fresh token source is created for this call, because the previous one may already
            // be cancelled.
            cancelTokenSource = new CancellationTokenSource();
            // Keeps the field in step with the new source, so the stop button cancels this
            // exchange.
            token = cancelTokenSource.Token;
            // Only the connection settings and retry values are passed; maxRecord and the progress
            // delegate are not set for this single method call.
            TPLLibrary.ClassTasks task = new TPLLibrary.ClassTasks(argument.socket, argument.serialPort,
                argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);
            List<string> listComand = new List<string>();

            //Создаем объект OBIS код для его отображения в окне вызова параметров
            string OBIS = BasicJournalEventUC.LabelOBISProfil.Content.ToString();

            // The label text is converted with convertToOBIScod before it goes into the command.
            // The resulting command is "07,<code>,01$00": the comma fields name the class, object
            // and method, and the part after "$" is the argument.
            string obisKod = BasicClass.convertToOBIScod(OBIS, 1);
            listComand.Add("07," + obisKod + ",01$00");

            // TaskAwaiter.OnCompleted runs the lambda on the captured synchronization context,
            // which here is the UI thread. That is why the lambda may touch dataGrid3 and show
            // message boxes.
            System.Runtime.CompilerServices.TaskAwaiter<List<AnswerResult>> awaiter = task.executeFlowCmmandProfilAsync(listComand, token).GetAwaiter();
            awaiter.OnCompleted(() =>
                {
                    List<resultRead> listResult = new List<resultRead>();
                    // GetResult rethrows any exception of the exchange task. This lambda has no
                    // try block around it.
                    List<AnswerResult> listAnswerResult = awaiter.GetResult();

                    AbstraсtDecoderClass decoder;
                    fabricaDecoderClass fabrica = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox);
                    // The factory gives the decoder for class 7. createAllDictionary must run
                    // before MetodDecoder, which looks the decoder up in those dictionaries.
                    decoder = fabrica.createSpecificCDecoder(0, 7);
                    decoder.createAllDictionary(); // подгружаем словарь

                    dgDecoderMetod decoderMetod = null;
                    // The decoder key uses the label text as it is, not the converted obisKod that
                    // went into the command.
                    decoderMetod = decoder.MetodDecoder("07," + OBIS + ",01", 0);
                    if (decoderMetod != null)
                    {
                        if (listAnswerResult != null)
                        {
                            string answer = string.Empty;
                            // The answer is decoded when at least one result came back, and then
                            // the first result is used. With no result the answer stays empty and
                            // no message is shown.
                            if (listAnswerResult.Count > 0)
                            {
                                answer = decoderMetod(BasicClass.massivByteToString(listAnswerResult[0].ReadAnswer));
                            }

                            if (!string.IsNullOrEmpty(answer))
                            {
                                // "00" is taken as success: the record count label is set to 0 and
                                // the grid is emptied, because the meter no longer holds the old
                                // entries. Any other non-empty answer only shows the failure
                                // message.
                                if (answer == "00")
                                {
                                    BasicJournalEventUC.setNumRecord(0);
                                    dataGrid3.ItemsSource = null;
                                    dataGrid3.Columns.Clear();
                                    MessageBox.Show("Инициализация массива 07," + OBIS + ",01  выполнена");
                                }
                                else
                                {
                                    MessageBox.Show("Инициализация массива 07," + OBIS + ",01 НЕ ВЫПОЛНЕНА");
                                }
                            }
                        }
                    }
                    else
                    {
                        if (argument.metodAddItemListBox != null)
                        {
                            // Without a decoder the result is written only to the log, and no
                            // message box appears.
                            argument.metodAddItemListBox("Декодер для 07," + OBIS + ",0100не определен ");
                        }
                    }
                });
        }

        /// <summary>
        /// Runs before Click and before the confirmation dialog, so the stop request is recorded
        /// even if the user later cancels the dialog.
        /// </summary>
        private void BtnStopREad_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            stopThread = 1;
        }

        /// <summary>
        /// Возращает число элементов профиля записанного в profile_generic (capture_object)
        /// Т.е. количество столбцов минус 1 (дата и время)
        /// </summary>
        /// <param name="profilScale">obis код масштаба профиля для профиля ОБИС колонок</param>
        public string NumberElementProfilNameColumns(string profilScale)
        {
            // Returned unchanged when the exchange gives no answers, so callers get an empty
            // string in that case, and numberColumns is then not changed.
            string content = String.Empty;

            TPLLibrary.ClassTasks task = new TPLLibrary.ClassTasks(argument.socket, argument.serialPort,
                argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);

            // maxRecord = 2 is the lowest value the read handlers ever pass, and a single
            // attribute-3 read needs no more. The reconnect and test delegates let ClassTasks
            // restore the association during the exchange.
            task.ReconnectProfil = argument.ReconnectProfil;
            task.TestConnectionProfil = argument.TestConnectProfil;
            task.maxRecord = 2;
            task.CircularProgress = argument.metosCircularProgressBar;

            List<string> stringListParameters = new List<string>();
            List<string> stringListParameters3 = new List<string>();
            List<string> stringListParameters4 = new List<string>();
            stringListParameters3.Add("");
            stringListParameters4.Add("");

            stringListParameters.Add(profilScale);

            List<stCommand> listCommand = new List<stCommand>();
            foreach (var item in stringListParameters)
            {
                stCommand command2 = DefinitionLibrary.stCommand.createStCommand(item, 1);
                listCommand.Add(command2);
            }


            // A synchronous exchange, so the caller (the constructor) waits for it. Only the first
            // answer is used, even when the attribute-3 value arrives as several answers.
            List<AnswerResult> listAnswerResult = task.executeFlowCmmandProfil(stringListParameters, token);
            if (listAnswerResult.Count > 0)
            {
                string answer03 = DefinitionLibrary.BasicClass.massivByteToString(listAnswerResult[0].ReadAnswer);
                // The count is written to numberColumns and returned in one statement, so the
                // field changes even when the caller ignores the return value.
                return numberColumns = DefinitionLibrary.BasicClass.NumberColumnsToJournalEvent03(answer03);
            }

            return content;
        }

        /// <summary>
        /// Кнопка остановить поток чтения
        /// Проблема. Остановка не происходит в момент передачи пакета,
        /// если до конца декодированной профиль не передан  блокируется кнопка 
        /// очистить потоки
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnStopREad_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true; //указание, что события с кнопки обработаны и обрабатывать родителя не нужно
            string messageBoxText = "Внимание остановить чтение журнала событий?";
            string captionText = "Внимание данные не будут выведены!!!";
            MessageBoxButton buttonText = MessageBoxButton.YesNo;
            MessageBoxImage icon = MessageBoxImage.Exclamation;

            // On Yes the token is cancelled and the page returns to idle at once: the progress
            // indicator is reset, the grid is emptied and flagThread is cleared. On No nothing
            // changes.
            MessageBoxResult result = MessageBox.Show(messageBoxText, captionText, buttonText, icon);
            if (result == MessageBoxResult.Yes)
            {
                // The running read's completion callback sees IsCancellationRequested. It then
                // restores the buttons and drops the answers instead of showing them.
                cancelTokenSource.Cancel();
                argument.metosCircularProgressBar(0, 1);
                dataGrid3.ItemsSource = null;
                dataGrid3.Columns.Clear();
                // stopThread is not cleared here. It stays 1 until the callback of the cancelled
                // read runs or the next read starts.
                flagThread = 0;
            }
        }

        /// <summary>
        ///Чтение заданных записей профиля событий по метод 2 (чтение по вхождению по номеру записи)
        /// Не могу выбрать колонки для чтения с конца Или просто номер с начала. Стандарт слабый.
        /// Поэтому приходиться считывать количестов колонок
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnSelectiveRecord_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true; //указание, что события с кнопки обработаны и обрабатывать родителя не нужно

            // executionThread is a global flag in BasicClass set by another measurement process.
            // While it is 1, no journal read may use the channel.
            if (DefinitionLibrary.BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }

            // Blocks a second read from this page while the first one's callback has not yet run.
            if (flagThread > 0)
            {
                MessageBox.Show("Поток на измерение уже запущен", "ВНИМАНИЕ!!!");
                return;
            }

            string chanelCommunicate = DefinitionLibrary.BasicClass.metodParametersConfigFile("ChannelCommunication");

            if (argument.serialPort == null)
            {
                if (chanelCommunicate == "Direct HDLC" || chanelCommunicate == "GSM (CSD)")
                {
                    MessageBox.Show("Не создан коммуникационный порт", "ВНИМАНИЕ!!!");
                    return;
                }
            }


            if (argument.socket == null)
            {
                if (chanelCommunicate == "TCP/IP")
                {
                    MessageBox.Show("Не создан сокет для обмена по TCP/IP", "ВНИМАНИЕ!!!");
                    return;
                }
            }

            // From here on, every early return calls ManagmentButton(true) again. The checks above
            // return before the buttons are disabled, so they need no restore.
            BasicJournalEventUC.ManagmentButton(false);

            // A new source is needed here because the previous one may have been cancelled by the
            // stop button.
            cancelTokenSource = new CancellationTokenSource();
            token = cancelTokenSource.Token;

            // The same (0, 1) call is made again in the completion callback and on stop.
            argument.metosCircularProgressBar(0, 1); //запуск кругового процесса
            dataGrid3.ItemsSource = null;
            dataGrid3.Columns.Clear();
            argument.metodClearListBox();



            int flag = -1;
            if (argument.TestConnectProfil != null)
            {
                flag = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(flag.ToString()); //выводи результат ассоциации
            }

            if (flag != 0)
            {
                if (argument.ReconnectProfil != null)
                {
                    int flagReconnect;
                    flagReconnect = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                    argument.metodAddItemListBox(flagReconnect.ToString()); //выводи результат ассоциации
                    if (flagReconnect != 0)
                    {
                        MessageBox.Show(string.Format("Ассоциацию восстановить не удалось"));
                        BasicJournalEventUC.ManagmentButton(true);
                        return;
                    }
                }
            }

            //подготовка входных параметров

            int beginNumberRecord = 0;
            int endNumberRecord = 0;

            try
            {
                // Convert.ToInt32 throws FormatException for empty or non-numeric text and
                // OverflowException for values outside Int32. Both are SystemException, so the
                // catch shows the error and restores the buttons.
                beginNumberRecord = Convert.ToInt32(BasicJournalEventUC.beginNumberRecord.Text);
                endNumberRecord = Convert.ToInt32(BasicJournalEventUC.endNumberRecord.Text);
            }
            catch (SystemException er)
            {
                MessageBox.Show(er.Message + er.Source + er.StackTrace.ToString());
                BasicJournalEventUC.ManagmentButton(true);
                return;
            }

            // Equal numbers are accepted, and that case then reads a single record.
            if (beginNumberRecord > endNumberRecord)
            {
                MessageBox.Show("Внимание ошибка ввода номеров записей!!!", "Начальная запись должны меньше конечной", MessageBoxButton.OK);
                BasicJournalEventUC.ManagmentButton(true);
                return;
            }

            TPLLibrary.ClassTasks task = new TPLLibrary.ClassTasks(argument.socket, argument.serialPort,
                argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);

            task.ReconnectProfil = argument.ReconnectProfil;
            task.TestConnectionProfil = argument.TestConnectProfil;


            int maxRecordLocal = 0;
            try
            {
                // Example: records 1 to 50 give 49, and records 10 to 11 give 1, which is raised
                // to 2 below.
                maxRecordLocal = endNumberRecord - beginNumberRecord;
            }
            catch (SystemException er)
            {
                MessageBox.Show(er.Message + er.Source + er.StackTrace.ToString());
                BasicJournalEventUC.ManagmentButton(true);
                return;
            }

            // The difference is passed as maxRecord, and maxRecord is never set below 2.
            if (maxRecordLocal < 2)
            {
                maxRecordLocal = 2; //если 2 до чтение из счетчика больше чем имеется записей
            }

            task.maxRecord = maxRecordLocal;
            task.CircularProgress = argument.metosCircularProgressBar;
            List<string> stringListParameters = new List<string>();
            List<string> stringListParameters3 = new List<string>();
            List<string> stringListParameters4 = new List<string>();

            string selector2LogicName = "020406";
            // Both record numbers are passed through IntToHexLength with length 8 before they go
            // into the selector.
            string beginNumberRecordString = BasicClass.IntToHexLength(beginNumberRecord, 8);
            string endNumberRecordString = BasicClass.IntToHexLength(endNumberRecord, 8);
            // The selector is plain concatenated text: a fixed prefix, the begin number, "06", the
            // end number, a fixed tail and numberColumns. With begin text B, end text E and
            // numberColumns N, the result is "020406" + B + "06" + E + "1200011200" + N.
            selector2LogicName = selector2LogicName + beginNumberRecordString + "06" + endNumberRecordString + "1200011200" + numberColumns;
            // The first "$02" after the attribute number selects the read-by-record-number
            // variant; the selector text follows the second "$".
            string commandJournalEvents = "07," + argument.obisKodForValue + ",02$02$" + selector2LogicName;
            stringListParameters.Add(commandJournalEvents);

            // The attribute-3 read goes in the second list. PresentationResults builds the column
            // names and the row separator from its answer.
            stringListParameters3.Add("07," + argument.obisKodForValue + ",03");

            // This check runs after the selector has already been built with numberColumns. An
            // empty count aborts the read with a log message, and no command is sent.
            if (string.IsNullOrEmpty(numberColumns))
            {
                argument.metodAddItemListBox(string.Format("Не определено количество столбцов для чтения"));
                BasicJournalEventUC.ManagmentButton(true);
                return;
            }

            List<stCommand> listCommand = new List<stCommand>();
            foreach (var item in stringListParameters)
            {
                stCommand command2 = DefinitionLibrary.stCommand.createStCommand(item, 1);
                listCommand.Add(command2);
            }

            // The scale profile's buffer is read as a third list. It is passed to the task, but
            // PresentationResults does not use it; units there come from ReadUanCommand.
            // Sent only for a journal that has a scale profile.
            if (!string.IsNullOrEmpty(argument.obisCodScaleProfile))
                stringListParameters4.Add(("07," + argument.obisCodScaleProfile + ",02"));
            foreach (var item in stringListParameters3)
            {
                stCommand command2 = DefinitionLibrary.stCommand.createStCommand(item, 1);
                listCommand.Add(command2);
            }

            foreach (var item in stringListParameters4)
            {
                stCommand command2 = DefinitionLibrary.stCommand.createStCommand(item, 1);
                listCommand.Add(command2);
            }

            // Set just before the exchange starts, so the stop handler and Page_MouseLeave see a
            // running read.
            flagThread = 1;
            stopThread = 0;

            // The three lists are handed over separately: the records, attribute 3, and the scale
            // profile (which may be empty). The awaiter's callback runs on the UI thread.
            System.Runtime.CompilerServices.TaskAwaiter<List<AnswerResult>> awaiter =
                task.executeFlowCmmandProfil3ArgumentaAsync(stringListParameters, stringListParameters3, stringListParameters4, token).GetAwaiter();
            awaiter.OnCompleted(() =>
                {
                    // After a cancel, the answers are thrown away, and only the flags, the
                    // progress indicator and the buttons are restored.
                    if (token.IsCancellationRequested)
                    {
                        argument.metosCircularProgressBar(0, 1);
                        flagThread = 0;
                        stopThread = 0;
                        BasicJournalEventUC.ManagmentButton(true);
                        return;
                    }

                    // ConvertStm32ToParticular receives an empty scale key and the value and
                    // column keys built from the label text. The result must contain answers under
                    // those keys, because PresentationResults looks them up by the same
                    // "07,<obis>,02" and "07,<obis>,03" strings.
                    List<AnswerResult> listFinalAnswerResult = BasicClass.ConvertStm32ToParticular(awaiter.GetResult(), "",
                        "07," + BasicJournalEventUC.LabelOBISProfil.Content.ToString() + ",02", 
                        "07," + BasicJournalEventUC.LabelOBISProfil.Content.ToString() + ",03");
                    // PresentationResults catches SystemException itself, so the flags and buttons
                    // below are reset even when decoding fails.
                    PresentationResults(listFinalAnswerResult);
                    flagThread = 0;
                    stopThread = 0;
                    BasicJournalEventUC.ManagmentButton(true);
                });
        }

        /// <summary>
        /// Record-range read for report generation, with no page instance. It runs synchronously
        /// and returns null on a missing channel, bad record numbers, a cancelled token or a
        /// presentation failure. Unlike the page handler it does not test the association and does
        /// not check the column count.
        /// </summary>
        public static ForFinalReport BtnSelectiveRecord_ClickAutomatic(ArgumentListProfil argument, ManualSelectedReport tq)
        {
            string chanelCommunicate = DefinitionLibrary.BasicClass.metodParametersConfigFile("ChannelCommunication");

            if (argument.serialPort == null)
            {
                if (chanelCommunicate == "Direct HDLC" || chanelCommunicate == "GSM (CSD)")
                {
                    MessageBox.Show("Не создан коммуникационный порт", "ВНИМАНИЕ!!!");
                    return null;
                }
            }


            if (argument.socket == null)
            {
                if (chanelCommunicate == "TCP/IP")
                {
                    MessageBox.Show("Не создан сокет для обмена по TCP/IP", "ВНИМАНИЕ!!!");
                    return null;
                }
            }

            // A local source, so nothing outside this method can cancel the token. The overload
            // below takes the caller's token instead.
            CancellationTokenSource cancelTokenSource = new CancellationTokenSource();
            CancellationToken token = cancelTokenSource.Token;

            argument.metosCircularProgressBar(0, 1); //запуск кругового процесса
            argument.metodClearListBox();


            int beginNumberRecord = 0;
            int endNumberRecord = 0;

            try
            {
                beginNumberRecord = Convert.ToInt32(tq.startNumberRecord);
                endNumberRecord = Convert.ToInt32(tq.endNumberRecord);
            }
            catch (SystemException er)
            {
                MessageBox.Show(er.Message + er.Source + er.StackTrace.ToString());
                return null;
            }

            if (beginNumberRecord > endNumberRecord)
            {
                MessageBox.Show("Внимание ошибка ввода номеров записей!!!", "Начальная запись должны меньше конечной", MessageBoxButton.OK);
                return null;
            }

            TPLLibrary.ClassTasks task = new TPLLibrary.ClassTasks(argument.socket, argument.serialPort,
                argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);

            // Only a difference of exactly 0 is raised to 2 here. Records 5 to 6 give maxRecord 1,
            // where the page handler would give 2.
            int maxRecordLocal = endNumberRecord - beginNumberRecord;
            if (maxRecordLocal == 0)
            {
                maxRecordLocal = 2; //если 2 до чтение из счетчика больше чем имеется записей
            }
            task.maxRecord = maxRecordLocal;
            task.CircularProgress = argument.metosCircularProgressBar;
            List<string> stringListParameters = new List<string>();

            string selector2LogicName = "020406";
            string beginNumberRecordString = BasicClass.IntToHexLength(beginNumberRecord, 8);
            string endNumberRecordString = BasicClass.IntToHexLength(endNumberRecord, 8);
            // The selector ends in a fixed tail here instead of the numberColumns read from the
            // meter.
            selector2LogicName = selector2LogicName + beginNumberRecordString + "06" + endNumberRecordString + "120001120006";
            // No "07," is added: in the automatic path, obisKodForValue already holds the full
            // "class,obis,attribute" text. PresentationResultsAutomatic likewise takes its field 1
            // as the OBIS code.
            string commandJournalEvents = argument.obisKodForValue + "$02$" + selector2LogicName;
            stringListParameters.Add(commandJournalEvents);
            // The scale profile code is sent in the same list, right after the journal read, and
            // is added even when it is empty.
            stringListParameters.Add(argument.obisCodScaleProfile);

            List<stCommand> listCommand = new List<stCommand>();
            foreach (var item in stringListParameters)
            {
                stCommand command2 = DefinitionLibrary.stCommand.createStCommand(item, 1);
                listCommand.Add(command2);
            }

            List<resultRead> listResult = new List<resultRead>();

            // A synchronous call. The method returns only after the whole journal and scale
            // exchange has finished.
            List<AnswerResult> listAnswerResult = task.executeFlowCmmandProfil(stringListParameters, token);

            if (token.IsCancellationRequested)
            {
                argument.metosCircularProgressBar(0, 1);
                return null;
            }

            // Builds the report table and file from the answers. A null from it is passed straight
            // back to the caller.
            ForFinalReport forFinal = PresentationResultsAutomatic(listAnswerResult, argument, tq);

           
            argument.metosCircularProgressBar(0, 1);
            return forFinal;
        }

        /// <summary>
        /// Same read as the overload above, but with the caller's token. That token is checked
        /// before anything starts, after the exchange and after presentation, so an outside cancel
        /// returns null at each of these points.
        /// </summary>
        public static ForFinalReport BtnSelectiveRecord_ClickAutomatic(ArgumentListProfil argument, ManualSelectedReport tq, 
            CancellationToken token)
        {

            // An already-cancelled token returns before any message box, log clearing or exchange.
            if (token.IsCancellationRequested)
            {
                argument.metosCircularProgressBar(0, 1);
                return null;
            }

            string chanelCommunicate = DefinitionLibrary.BasicClass.metodParametersConfigFile("ChannelCommunication");

            if (argument.serialPort == null)
            {
                if (chanelCommunicate == "Direct HDLC" || chanelCommunicate == "GSM (CSD)")
                {
                    MessageBox.Show("Не создан коммуникационный порт", "ВНИМАНИЕ!!!");
                    return null;
                }
            }


            if (argument.socket == null)
            {
                if (chanelCommunicate == "TCP/IP")
                {
                    MessageBox.Show("Не создан сокет для обмена по TCP/IP", "ВНИМАНИЕ!!!");
                    return null;
                }
            }

            argument.metosCircularProgressBar(0, 1); //запуск кругового процесса
            argument.metodClearListBox();


            int beginNumberRecord = 0;
            int endNumberRecord = 0;

            try
            {
                beginNumberRecord = Convert.ToInt32(tq.startNumberRecord);
                endNumberRecord = Convert.ToInt32(tq.endNumberRecord);
            }
            catch (SystemException er)
            {
                MessageBox.Show(er.Message + er.Source + er.StackTrace.ToString());
                return null;
            }

            if (beginNumberRecord > endNumberRecord)
            {
                MessageBox.Show("Внимание ошибка ввода номеров записей!!!", "Начальная запись должны меньше конечной", MessageBoxButton.OK);
                return null;
            }

            TPLLibrary.ClassTasks task = new TPLLibrary.ClassTasks(argument.socket, argument.serialPort,
                argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);

            int maxRecordLocal = endNumberRecord - beginNumberRecord;
            if (maxRecordLocal == 0)
            {
                maxRecordLocal = 2; //если 2 до чтение из счетчика больше чем имеется записей
            }
            task.maxRecord = maxRecordLocal;
            task.CircularProgress = argument.metosCircularProgressBar;
            List<string> stringListParameters = new List<string>();

            string selector2LogicName = "020406";
            string beginNumberRecordString = BasicClass.IntToHexLength(beginNumberRecord, 8);
            string endNumberRecordString = BasicClass.IntToHexLength(endNumberRecord, 8);
            selector2LogicName = selector2LogicName + beginNumberRecordString + "06" + endNumberRecordString + "120001120006";
            string commandJournalEvents = argument.obisKodForValue + "$02$" + selector2LogicName;
            stringListParameters.Add(commandJournalEvents);
            stringListParameters.Add(argument.obisCodScaleProfile);

            List<stCommand> listCommand = new List<stCommand>();
            foreach (var item in stringListParameters)
            {
                stCommand command2 = DefinitionLibrary.stCommand.createStCommand(item, 1);
                listCommand.Add(command2);
            }

            List<resultRead> listResult = new List<resultRead>();

            // The caller's token also goes to the exchange, so a cancel can end the exchange
            // early.
            List<AnswerResult> listAnswerResult = task.executeFlowCmmandProfil(stringListParameters, token);
            if (token.IsCancellationRequested)
            {
                argument.metosCircularProgressBar(0, 1);
                return null;
            }

            ForFinalReport forFinal = PresentationResultsAutomatic(listAnswerResult, argument, tq);
            // A cancel that arrives during presentation still returns null, even though the report
            // file may already have been written by PresentationResultsAutomatic.
            if (token.IsCancellationRequested)
            {
                argument.metosCircularProgressBar(0, 1);
                return null;
            }

            argument.metosCircularProgressBar(0, 1);
            return forFinal;
        }


        /// <summary>
        /// протоколы профиля нагрузки
        /// Поставка со счетчиком с версией 04.11.xx
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnSelectiveDateTimeRecord_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true; //указание, что события с кнопки обработаны и обрабатывать родителя не нужно

            // Reads the journal entries between two dates. Unlike the record-range handler, the
            // association is tested before the buttons are disabled, so a failed test returns
            // without any button restore.
            if (DefinitionLibrary.BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }

            if (flagThread > 0)
            {
                MessageBox.Show("Поток на измерение уже запущен", "ВНИМАНИЕ!!!");
                return;
            }


            string chanelCommunicate = DefinitionLibrary.BasicClass.metodParametersConfigFile("ChannelCommunication");

            if (argument.serialPort == null)
            {
                if (chanelCommunicate == "Direct HDLC" || chanelCommunicate == "GSM (CSD)")
                {
                    MessageBox.Show("Не создан коммуникационный порт", "ВНИМАНИЕ!!!");
                    return;
                }
            }


            if (argument.socket == null)
            {
                if (chanelCommunicate == "TCP/IP")
                {
                    MessageBox.Show("Не создан сокет для обмена по TCP/IP", "ВНИМАНИЕ!!!");
                    return;
                }
            }

            cancelTokenSource = new CancellationTokenSource();
            token = cancelTokenSource.Token;

            argument.metosCircularProgressBar(0, 1); //запуск кругового процесса
            dataGrid3.ItemsSource = null;
            dataGrid3.Columns.Clear();
            argument.metodClearListBox();


            int flag = -1;
            if (argument.TestConnectProfil != null)
            {
                flag = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(flag.ToString()); //выводи результат ассоциации
            }

            if (flag != 0)
            {
                if (argument.ReconnectProfil != null)
                {
                    int flagReconnect;
                    flagReconnect = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                    argument.metodAddItemListBox(flagReconnect.ToString()); //выводи результат ассоциации
                    if (flagReconnect != 0)
                    {
                        MessageBox.Show(string.Format("Ассоциацию восстановить не удалось"));
                        return;
                    }
                }
            }

            // Buttons are disabled only after the association test. Every early return below
            // restores them.
            BasicJournalEventUC.ManagmentButton(false);

            //подготовка входных параметров
            DateTime startDateTime = new DateTime();
            DateTime endDateTime = new DateTime();
            try
            {
                // generatedDate may throw for an incomplete date entry; the catch reports it and
                // restores the buttons.
                startDateTime = BasicJournalEventUC.BeginDateTime.generatedDate();
                endDateTime = BasicJournalEventUC.EndDateTime.generatedDate();
            }
            catch (SystemException er)
            {
                MessageBox.Show(er.Message + er.Source + er.StackTrace.ToString());
                BasicJournalEventUC.ManagmentButton(true);
                return;
            }

            // The start must be strictly earlier than the end; equal dates are refused.
            if (startDateTime >= endDateTime)
            {
                MessageBox.Show("Конечная дата должна быть больше начальной", "Внимание!!!");
                BasicJournalEventUC.ManagmentButton(true);
                return;
            }

            TPLLibrary.ClassTasks task = new TPLLibrary.ClassTasks(argument.socket, argument.serialPort,
                argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);

            task.ReconnectProfil = argument.ReconnectProfil;
            task.TestConnectionProfil = argument.TestConnectProfil;

            int maxRecordLocal = 0;
            try
            {
                // maxRecord07class reads the number from the record count label that the
                // constructor filled, for example "15 (100)". If it throws on that text, the read
                // is aborted.
                maxRecordLocal = BasicClass.maxRecord07class(BasicJournalEventUC.LabelNumRecord.Content.ToString());
            }
            catch (SystemException er)
            {
                MessageBox.Show(er.Message + er.Source + er.StackTrace.ToString());
                BasicJournalEventUC.ManagmentButton(true);
                return;
            }

            if (maxRecordLocal < 2)
            {
                maxRecordLocal = 2; //если 2 до чтение из счетчика больше чем имеется записей
            }

            task.maxRecord = maxRecordLocal;
            task.CircularProgress = argument.metosCircularProgressBar;
            List<string> strings = new List<string>();
            List<string> strings3 = new List<string>();
            List<string> stringsScale = new List<string>();
            // The date selector starts with this fixed hex text. The two compact date strings and
            // the fixed "01 00" are appended to it in that order.
            string selector = "01 01 02 04 02 04 12 00 08 09 06 00 00 01 00 00 FF 0F 02 12 00 00";
            // The begin and end use separate helpers, one for the start of a period and one for
            // its end, so each bound is converted by its own rule.
            string startsCompactDateTime = DecoderLibrary.ClassFunctionDecoder.compactString090CDateTimeBeginPeriod(startDateTime);
            string endCompactDateTime = DecoderLibrary.ClassFunctionDecoder.compactString090CDateTimeEndPeriod(endDateTime);
            selector += startsCompactDateTime;
            selector += endCompactDateTime + "01 00";
            // "$01$" selects the date-range variant here, where the record-range read uses "$02$".
            string commandJournalEvents = "07," + argument.obisKodForValue + ",02$01$" + selector;
            strings.Add(commandJournalEvents);
            strings3.Add("07," + argument.obisKodForValue + ",03");

            List<stCommand> listCommand = new List<stCommand>();
            foreach (var item in strings)
            {
                stCommand command2 = DefinitionLibrary.stCommand.createStCommand(item, 1);
                listCommand.Add(command2);
            }

            // The scale profile is read only when the journal has one; otherwise the third list
            // stays empty.
            if (!string.IsNullOrEmpty(argument.obisCodScaleProfile))
                stringsScale.Add(("07," + argument.obisCodScaleProfile + ",02"));
            foreach (var item in strings3)
            {
                stCommand command2 = DefinitionLibrary.stCommand.createStCommand(item, 1);
                listCommand.Add(command2);
            }

            foreach (var item in stringsScale)
            {
                stCommand command2 = DefinitionLibrary.stCommand.createStCommand(item, 1);
                listCommand.Add(command2);
            }


            flagThread = 1;
            stopThread = 0;


            // The three lists have the same roles and order as in the record-range handler:
            // records, attribute 3, scale.
            System.Runtime.CompilerServices.TaskAwaiter<List<AnswerResult>> awaiter =
                task.executeFlowCmmandProfil3ArgumentaAsync(strings, strings3, stringsScale, token).GetAwaiter();
            awaiter.OnCompleted(() =>
                {

                        if (token.IsCancellationRequested)
                    {
                        argument.metosCircularProgressBar(0, 1);
                        flagThread = 0;
                        stopThread = 0;
                        BasicJournalEventUC.ManagmentButton(true);
                        return;
                    }

                    // The keys come from the label text, as in the record-range callback, so the
                    // label must still hold the journal OBIS code when the exchange finishes.
                    List<AnswerResult> listFinalAnswerResult = BasicClass.ConvertStm32ToParticular(awaiter.GetResult(), "",
                        "07," + BasicJournalEventUC.LabelOBISProfil.Content.ToString() + ",02",
                        "07," + BasicJournalEventUC.LabelOBISProfil.Content.ToString() + ",03");

                    PresentationResults(listFinalAnswerResult);
                    flagThread = 0;
                    stopThread = 0;
                    BasicJournalEventUC.ManagmentButton(true);
                });
        }

        /// <summary>
        /// Date-range read for reports, with no page instance. Dates come from the report settings,
        /// maxRecord is fixed at 256, and the exchange is synchronous. It returns null on a missing
        /// channel, bad dates or an empty presentation.
        /// </summary>
        public static ForFinalReport BtnSelectiveDateTimeRecord_ClickAutomatic(ArgumentListProfil argument, ManualSelectedReport tq)
        {
            string chanelCommunicate = DefinitionLibrary.BasicClass.metodParametersConfigFile("ChannelCommunication");

            if (argument.serialPort == null)
            {
                if (chanelCommunicate == "Direct HDLC" || chanelCommunicate == "GSM (CSD)")
                {
                    MessageBox.Show("Не создан коммуникационный порт", "ВНИМАНИЕ!!!");
                    return null;
                }
            }


            if (argument.socket == null)
            {
                if (chanelCommunicate == "TCP/IP")
                {
                    MessageBox.Show("Не создан сокет для обмена по TCP/IP", "ВНИМАНИЕ!!!");
                    return null;
                }
            }

            CancellationTokenSource cancelTokenSource = new CancellationTokenSource();
            CancellationToken token = cancelTokenSource.Token;

            argument.metosCircularProgressBar(0, 1); //запуск кругового процесса
            argument.metodClearListBox();


            //подготовка входных параметров
            DateTime startDateTime = new DateTime();
            DateTime endDateTime = new DateTime();
            try
            {
                // Convert.ToDateTime parses with the current culture, so the date text in tq must
                // follow the culture's format, or the catch returns null.
                startDateTime = Convert.ToDateTime(tq.startDtpj);   
                endDateTime = Convert.ToDateTime(tq.endtDtpj);
            }
            catch (SystemException er)
            {
                MessageBox.Show(er.Message + er.Source + er.StackTrace.ToString());
                return null;
            }

            if (startDateTime >= endDateTime)
            {
                MessageBox.Show("Конечная дата должна быть больше начальной", "Внимание!!!");
                return null;
            }

            // Here the association test only writes its results to the log; a failed test does not
            // stop the read.
            int flag = -1;
            if (argument.TestConnectProfil != null)
            {
                flag = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(flag.ToString()); //выводи результат ассоциации
            }

            if (flag != 0)
            {
                if (argument.ReconnectProfil != null)
                {
                    int flagReconnect;
                    flagReconnect = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                    argument.metodAddItemListBox(flagReconnect.ToString()); //выводи результат ассоциации
                }
            }



            TPLLibrary.ClassTasks task = new TPLLibrary.ClassTasks(argument.socket, argument.serialPort,
                argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);

            // A fixed 256 is used because no record count label exists without the page.
            int maxRecordLocal = 256;
            if (maxRecordLocal < 2)
            {
                maxRecordLocal = 2; //если 2 до чтение из счетчика больше чем имеется записей
            }

            task.maxRecord = maxRecordLocal;
            task.CircularProgress = argument.metosCircularProgressBar;
            List<string> strings = new List<string>();
            List<string> strings3 = new List<string>();
            List<string> stringsScale = new List<string>();
            string selector = "01 01 02 04 02 04 12 00 08 09 06 00 00 01 00 00 FF 0F 02 12 00 00";
            string startsCompactDateTime = DecoderLibrary.ClassFunctionDecoder.compactString090CDateTimeBeginPeriod(startDateTime);
            string endCompactDateTime = DecoderLibrary.ClassFunctionDecoder.compactString090CDateTimeEndPeriod(endDateTime);
            selector += startsCompactDateTime;
            selector += endCompactDateTime + "01 00";
            // Like the automatic record read, the command starts directly with obisKodForValue,
            // which carries its own class and attribute fields.
            string commandJournalEvents = argument.obisKodForValue + "$01$" + selector;
            strings.Add(commandJournalEvents);
            stringsScale.Add(argument.obisCodScaleProfile);

            List<stCommand> listCommand = new List<stCommand>();
            foreach (var item in strings)
            {
                stCommand command2 = DefinitionLibrary.stCommand.createStCommand(item, 1);
                listCommand.Add(command2);
            }

            List<resultRead> listResult = new List<resultRead>();

            // The lists are passed in the order records, scale, attribute 3 (empty). The token
            // overload below passes scale first.
            List<AnswerResult> listAnswerResult = task.executeFlowCmmandProfil3Argumenta(strings, stringsScale, strings3, token);
            if (token.IsCancellationRequested)
            {
                argument.metosCircularProgressBar(0, 1);
                return null;
            }

            // Returned without a cancel check afterwards, because the local token cannot be
            // cancelled from outside.
            return PresentationResultsAutomatic(listAnswerResult, argument, tq);
        }

        /// <summary>
        /// Date-range read for reports with the caller's token. It has no association test, and it
        /// checks the token at the start, after the exchange and after presentation.
        /// </summary>
        public static ForFinalReport BtnSelectiveDateTimeRecord_ClickAutomatic(ArgumentListProfil argument, ManualSelectedReport tq, 
            CancellationToken token)
        {
            if (token.IsCancellationRequested)
            {
                argument.metosCircularProgressBar(0, 1);
                return null;
            }

            string chanelCommunicate = DefinitionLibrary.BasicClass.metodParametersConfigFile("ChannelCommunication");

            if (argument.serialPort == null)
            {
                if (chanelCommunicate == "Direct HDLC" || chanelCommunicate == "GSM (CSD)")
                {
                    MessageBox.Show("Не создан коммуникационный порт", "ВНИМАНИЕ!!!");
                    return null;
                }
            }


            if (argument.socket == null)
            {
                if (chanelCommunicate == "TCP/IP")
                {
                    MessageBox.Show("Не создан сокет для обмена по TCP/IP", "ВНИМАНИЕ!!!");
                    return null;
                }
            }


            argument.metosCircularProgressBar(0, 1); //запуск кругового процесса
            argument.metodClearListBox();


            //подготовка входных параметров
            DateTime startDateTime = new DateTime();
            DateTime endDateTime = new DateTime();
            try
            {
                startDateTime = Convert.ToDateTime(tq.startDtpj);
                endDateTime = Convert.ToDateTime(tq.endtDtpj);
            }
            catch (SystemException er)
            {
                MessageBox.Show(er.Message + er.Source + er.StackTrace.ToString());
                return null;
            }

            if (startDateTime >= endDateTime)
            {
                MessageBox.Show("Конечная дата должна быть больше начальной", "Внимание!!!");
                return null;
            }

            TPLLibrary.ClassTasks task = new TPLLibrary.ClassTasks(argument.socket, argument.serialPort,
                argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);

            int maxRecordLocal = 256;
            if (maxRecordLocal < 2)
            {
                maxRecordLocal = 2; //если 2 до чтение из счетчика больше чем имеется записей
            }

            task.maxRecord = maxRecordLocal;
            task.CircularProgress = argument.metosCircularProgressBar;
            List<string> strings = new List<string>();
            List<string> strings3 = new List<string>();
            List<string> stringsScale = new List<string>();
            string selector = "01 01 02 04 02 04 12 00 08 09 06 00 00 01 00 00 FF 0F 02 12 00 00";
            string startsCompactDateTime = DecoderLibrary.ClassFunctionDecoder.compactString090CDateTimeBeginPeriod(startDateTime);
            string endCompactDateTime = DecoderLibrary.ClassFunctionDecoder.compactString090CDateTimeEndPeriod(endDateTime);
            selector += startsCompactDateTime;
            selector += endCompactDateTime + "01 00";
            string commandJournalEvents = argument.obisKodForValue + "$01$" + selector;
            strings.Add(commandJournalEvents);
            stringsScale.Add(argument.obisCodScaleProfile);

            List<stCommand> listCommand = new List<stCommand>();
            foreach (var item in stringsScale)
            {
                stCommand command2 = DefinitionLibrary.stCommand.createStCommand(item, 1);
                listCommand.Add(command2);
            }

            List<resultRead> listResult = new List<resultRead>();

            // Here the scale read comes first and the records second; attribute 3 is still an
            // empty list.
            List<AnswerResult> listAnswerResult = task.executeFlowCmmandProfil3Argumenta(stringsScale, strings, strings3, token);
      

            if (token.IsCancellationRequested)
            {
                argument.metosCircularProgressBar(0, 1);
                return null;
            }

            ForFinalReport final = PresentationResultsAutomatic(listAnswerResult, argument, tq);


            // A cancel during presentation still gives null, even though
            // PresentationResultsAutomatic may already have written the report file.
            if (token.IsCancellationRequested)
            {
                argument.metosCircularProgressBar(0, 1);
                return null;
            }
            return final;
        }

        /// <summary>
        /// Считывает все записи и их количество
        /// 
        /// Подготовка. Сначала счиываем зашитый профиль
        /// Читаем номера записей и МаксРекорд, для создания таблицы
        /// Инициализуируем колонки для него те же что в журнале событий.
        /// 
        /// Заголовки таблицы задаются по данным подключеному к  тому же журналу обисобъекту.
        /// Первый столбец всегда время остальные по Scaler_unit
        /// 
        /// 
        /// А там читаем профиль по всем записям с помощью этой профиль
        /// Если данные не поставлены, профиль не заполняется
        /// 
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnReadAttribut2_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true; //указание, что события с кнопки обработаны и обрабатывать родителя не нужно

            // Reads the whole journal buffer with no selector, then its column list. The same
            // guards as in the other read handlers run first.
            if (DefinitionLibrary.BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }

            if (flagThread > 0)
            {
                MessageBox.Show("Поток на измерение уже запущен", "ВНИМАНИЕ!!!");
                return;
            }

            string chanelCommunicate = DefinitionLibrary.BasicClass.metodParametersConfigFile("ChannelCommunication");

            if (argument.serialPort == null)
            {
                if (chanelCommunicate == "Direct HDLC" || chanelCommunicate == "GSM (CSD)")
                {
                    MessageBox.Show("Не создан коммуникационный порт", "ВНИМАНИЕ!!!");
                    return;
                }
            }


            if (argument.socket == null)
            {
                if (chanelCommunicate == "TCP/IP")
                {
                    MessageBox.Show("Не создан сокет для обмена по TCP/IP", "ВНИМАНИЕ!!!");
                    return;
                }
            }


            cancelTokenSource = new CancellationTokenSource();
            token = cancelTokenSource.Token;

            argument.metosCircularProgressBar(0, 1); //запуск кругового процесса
            dataGrid3.ItemsSource = null;
            argument.metodClearListBox();

            // supportCoonection is called before the association test, so it runs even when the
            // test then fails.
            argument.supportCoonection();

            int flag = -1;
            if (argument.TestConnectProfil != null)
            {
                flag = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(flag.ToString()); //выводи результат ассоциации
            }

            if (flag != 0)
            {
                if (argument.ReconnectProfil != null)
                {
                    int flagReconnect;
                    flagReconnect = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                    argument.metodAddItemListBox(flagReconnect.ToString()); //выводи результат ассоциации
                    if (flagReconnect != 0)
                    {
                        MessageBox.Show(string.Format("Ассоциацию восстановить не удалось"));
                        return;
                    }
                }
            }

            BasicJournalEventUC.ManagmentButton(false);

            TPLLibrary.ClassTasks task = new TPLLibrary.ClassTasks(argument.socket, argument.serialPort,
                argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);

            task.ReconnectProfil = argument.ReconnectProfil;
            task.TestConnectionProfil = argument.TestConnectProfil;

            int maxRecordLocal = 0;
            try
            {
                // The size of the whole buffer read is taken from the record count label that the
                // constructor filled.
                maxRecordLocal = BasicClass.maxRecord07class(BasicJournalEventUC.LabelNumRecord.Content.ToString());
            }
            catch (SystemException er)
            {
                MessageBox.Show(er.Message + er.Source + er.StackTrace.ToString());
                BasicJournalEventUC.ManagmentButton(true);
                return;
            }

            if (maxRecordLocal < 2)
            {
                maxRecordLocal = 2; //если 2 до чтение из счетчика больше чем имеется записей
            }

            task.maxRecord = maxRecordLocal;
            task.CircularProgress = argument.metosCircularProgressBar;

            List<string> stringsCollumn = new List<string>();
            List<string> strings2Value = new List<string>();
            List<string> strings3 = new List<string>();
            List<stCommand> listCommand = new List<stCommand>();
            foreach (var item in stringsCollumn)
            {
                stCommand command2 = DefinitionLibrary.stCommand.createStCommand(item, 1);
                listCommand.Add(command2);

            }

            // Attribute 2 (all records) goes in stringsCollumn and attribute 3 in strings3; the
            // third list stays empty.
            stringsCollumn.Add(("07," + argument.obisKodForValue+ ",02"));
            strings3.Add(("07," + argument.obisKodForValue + ",03"));
            foreach (var item in strings3)
            {
                stCommand command2 = DefinitionLibrary.stCommand.createStCommand(item, 1);
                listCommand.Add(command2);

            }

            foreach (var item in strings2Value)
            {
                stCommand command2 = DefinitionLibrary.stCommand.createStCommand(item, 1);
                listCommand.Add(command2);
            }

            // Attribute 3 is passed as the first list and the records as the second, the reverse
            // of the selective handlers.
            Task<List<AnswerResult>> getProfileTask =
                task.executeFlowCmmandProfil3ArgumentaAsync(strings3, stringsCollumn, strings2Value, token);

             // The flags are set after the exchange has started but before the callback is
             // attached. The callback runs on the UI thread and so cannot clear them before this
             // method returns.
             flagThread = 1;
            stopThread = 0; 
            getProfileTask.GetAwaiter()
                .OnCompleted(() =>
                {
                    if (token.IsCancellationRequested)
                    {
                        argument.metosCircularProgressBar(0, 1);
                        flagThread = 0;
                        stopThread = 0;
                        BasicJournalEventUC.ManagmentButton(true);
                        return;
                    }

                    // Here the keys are built from argument.obisKodForValue rather than from the
                    // label.
                    List<AnswerResult> listAnswerResult =
                        BasicClass.ConvertStm32ToParticular(getProfileTask.GetAwaiter().GetResult(), "",
                            "07," + argument.obisKodForValue + ",02",
                            "07," + argument.obisKodForValue + ",03");
                    PresentationResults(listAnswerResult);
                    flagThread = 0;
                    stopThread = 0;
                    BasicJournalEventUC.ManagmentButton(true);
                });
        }


        /// <summary>
        /// Whole-buffer read for reports. maxRecord is fixed at 512, there is no association test,
        /// and the answers go to PresentationResultsAutomatic without ConvertStm32ToParticular.
        /// </summary>
        public static ForFinalReport BtnReadAttribut2_ClickAutomatic(ArgumentListProfil argument, ManualSelectedReport tq)
        {
            string chanelCommunicate = DefinitionLibrary.BasicClass.metodParametersConfigFile("ChannelCommunication");

            if (argument.serialPort == null)
            {
                if (chanelCommunicate == "Direct HDLC" || chanelCommunicate == "GSM (CSD)")
                {
                    MessageBox.Show("Не создан коммуникационный порт", "ВНИМАНИЕ!!!");
                    return null;
                }
            }


            if (argument.socket == null)
            {
                if (chanelCommunicate == "TCP/IP")
                {
                    MessageBox.Show("Не создан сокет для обмена по TCP/IP", "ВНИМАНИЕ!!!");
                    return null;
                }
            }

            CancellationTokenSource cancelTokenSource = new CancellationTokenSource();
            CancellationToken token = cancelTokenSource.Token;

            argument.metosCircularProgressBar(0, 1); //запуск кругового процесса

            TPLLibrary.ClassTasks task = new TPLLibrary.ClassTasks(argument.socket, argument.serialPort,
                argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);

            // 512 is the record limit passed to the exchange, because no record count is read
            // first on this path.
            int maxRecordLocal = 512;
            task.CircularProgress = argument.metosCircularProgressBar;
            task.maxRecord = maxRecordLocal;

            List<string> stringCollummn = new List<string>();
            List<string> stringsValueP = new List<string>();
            List<string> stringsScale = new List<string>();
            stringsScale.Add(argument.obisCodScaleProfile);
            // obisKodForValue must contain at least two comma fields. The column command is "07,"
            // + field 1 + ",03"; with fewer fields the indexing throws before any exchange.
            string[] strs = argument.obisKodForValue.Split(',');
            stringsValueP.Add(argument.obisKodForValue);
            string str2 = "07," + strs[1] + ",03";
            stringCollummn.Add((str2));
            List<resultRead> listResult = new List<resultRead>();

            // The lists are passed as values, scale, columns. The token overload below passes
            // scale first.
            List<AnswerResult> listAnswerResult = task.executeFlowCmmandProfil3Argumenta(stringsValueP, stringsScale, stringCollummn, token);

            if (token.IsCancellationRequested)
            {
                argument.metosCircularProgressBar(0, 1);
                return null;
            }

            ForFinalReport forFinal = PresentationResultsAutomatic(listAnswerResult, argument, tq);

            argument.metosCircularProgressBar(0, 1);
            return forFinal;
        }


        /// <summary>
        /// Whole-buffer read for reports with the caller's token. Unlike the overload above, it
        /// runs the answers through ConvertStm32ToParticular before presentation.
        /// </summary>
        public static ForFinalReport BtnReadAttribut2_ClickAutomatic(ArgumentListProfil argument, ManualSelectedReport tq, 
            CancellationToken token)
        {

            if (token.IsCancellationRequested)
            {
                argument.metosCircularProgressBar(0, 1);
                return null;
            }

            string chanelCommunicate = DefinitionLibrary.BasicClass.metodParametersConfigFile("ChannelCommunication");

            if (argument.serialPort == null)
            {
                if (chanelCommunicate == "Direct HDLC" || chanelCommunicate == "GSM (CSD)")
                {
                    MessageBox.Show("Не создан коммуникационный порт", "ВНИМАНИЕ!!!");
                    return null;
                }
            }


            if (argument.socket == null)
            {
                if (chanelCommunicate == "TCP/IP")
                {
                    MessageBox.Show("Не создан сокет для обмена по TCP/IP", "ВНИМАНИЕ!!!");
                    return null;
                }
            }


            argument.metosCircularProgressBar(0, 1); //запуск кругового процесса

            TPLLibrary.ClassTasks task = new TPLLibrary.ClassTasks(argument.socket, argument.serialPort,
                argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);

            int maxRecordLocal = 512;
            task.CircularProgress = argument.metosCircularProgressBar;
            task.maxRecord = maxRecordLocal;

            List<string> stringsScale = new List<string>();
            List<string> stringsValueP = new List<string>();
            List<string> stringCollummn = new List<string>();

            stringsScale.Add(argument.obisCodScaleProfile);
            stringsValueP.Add(argument.obisKodForValue);

            string[] strs = argument.obisKodForValue.Split(',');
            string str2 = "07," + strs[1] + ",03";
            stringCollummn.Add((str2));
            List<resultRead> listResult = new List<resultRead>();

            // The scale read comes first here, then the values, then the column list.
            List<AnswerResult> listAnswerResult = task.executeFlowCmmandProfil3Argumenta(stringsScale, stringsValueP, stringCollummn, token);
           
            // The keys passed are the first entries of the three lists, so the converted answers
            // carry the same keys that PresentationResultsAutomatic searches for.
            listAnswerResult = BasicClass.ConvertStm32ToParticular(listAnswerResult, stringsScale[0],
                stringsValueP[0], stringCollummn[0]);

            if (token.IsCancellationRequested)
            {
                argument.metosCircularProgressBar(0, 1);
                return null;
            }

         
            ForFinalReport forFinal = PresentationResultsAutomatic(listAnswerResult, argument, tq);
            if (token.IsCancellationRequested)
            {
                argument.metosCircularProgressBar(0, 1);
                return null;
            }

            argument.metosCircularProgressBar(0, 1);
            return forFinal;
        }


        /// <summary>
        /// Shows a 1-based row number in each row header: the row at index 0 shows "1".
        /// </summary>
        private void dataGrid3_LoadingRow(object sender, System.Windows.Controls.DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// считывает столбцов clissid07,07,08,04 и возвращает массив полученных данных
        /// </summary>
        private List<AnswerResult> listResultReadID7atr4atr7()
        {
            // An empty list is returned, not null, when the channel object is missing, so the
            // constructor's null check does not stop in that case.
            List<AnswerResult> list = new List<AnswerResult>();
            string chanelCommunicate = DefinitionLibrary.BasicClass.metodParametersConfigFile("ChannelCommunication");

            if (argument.serialPort == null)
            {
                if (chanelCommunicate == "Direct HDLC" || chanelCommunicate == "GSM (CSD)")
                {
                    MessageBox.Show("Не создан коммуникационный порт", "ВНИМАНИЕ!!!");
                    return list;
                }
            }


            if (argument.socket == null)
            {
                if (chanelCommunicate == "TCP/IP")
                {
                    MessageBox.Show("Не создан сокет для обмена по TCP/IP", "ВНИМАНИЕ!!!");
                    return list;
                }
            }

            TPLLibrary.ClassTasks task = new TPLLibrary.ClassTasks(argument.socket, argument.serialPort,
            argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, 
                argument.numberOfAttempts, argument.nextReading);
            List<string> listCommand = new List<string>();

            // paramProfileA47tr builds the command texts from obisKodForValue. The constructor
            // later tells the answers apart by the third comma field of each command.
            listCommand = DecoderLibrary.ClassDataString.paramProfileA47tr(argument.obisKodForValue);
            List<stCommand> newListCommand = new List<stCommand>();

            foreach (var item in listCommand)
            {
                stCommand command2 = DefinitionLibrary.stCommand.createStCommand(item, 1);
                newListCommand.Add(command2);
            }


            // The commands are turned into HDLC frames using the frame type byte from BasicClass
            // and the client and server addresses.
            List<Command> listHDLCCommand = DefinitionLibrary.CreateCommnadHDLC.createCommandForConnection(
                newListCommand, DefinitionLibrary.BasicClass.lastByteTypeFrame, argument.clientAdress,
                        argument.serverAdress);

            // A synchronous exchange without a token, so it cannot be stopped by the stop button.
            list = task.executeFlowCmmand(listHDLCCommand);
            return list;
        }


        /// <summary>
        /// A presentation variant that fills the grid with ResultAnswerProfil rows and header
        /// templates instead of ResultEvent rows and plain headers. Its column and row steps are
        /// the same as in PresentationResults.
        /// </summary>
        private void PresentationResultsOLD(List<AnswerResult> listAnswerResult)
        {
            try
            {
                if (listAnswerResult.Count == 0)
                {
                    argument.metosCircularProgressBar(0, 1);
                    return;
                }

                List<string> resultReadFirst = new List<string>();
                List<string> decoderIndexs = new List<string>();

                List<string> lisAnalysisColumns = decoderClassid7.classid7(listAnswerResult);
                string nameValueIndex = String.Empty;
                string nameValueIndex2 = String.Empty;
                nameValueIndex = "07," + BasicJournalEventUC.LabelOBISProfil.Content.ToString() + ",03";
                // The value key here comes from obisCaptureValue on the analysed columns, not from
                // the fixed "07,<obis>,02" text.
                nameValueIndex2 = decoderClassid7.obisCaptureValue(lisAnalysisColumns, BasicJournalEventUC.LabelOBISProfil.Content.ToString());

                List<AnswerResult> obisColoums = DefinitionLibrary.BasicClass.listAnswerResultObisKod(listAnswerResult, nameValueIndex);

                string answer03 = string.Empty; //здесь массив как будто 0204 представлен

                List<ColumnAnalusis> listColumnAnalysis = new List<ColumnAnalusis>();
                foreach (var item in obisColoums)
                {
                    ColumnAnalusis colAnalysis = BasicClass.ColumnAnalusis03(BasicClass.massivByteToString(item.ReadAnswer));
                    if (colAnalysis != null)
                    {
                        listColumnAnalysis.Add(colAnalysis);
                        answer03 += (colAnalysis.answer);
                    }
                }

                string[] answer03Segmentation = Regex.Split(answer03, "0204");


                List<string> answerListObisColumns = new List<string>();
                foreach (var item in answer03Segmentation)
                {
                    if (!string.IsNullOrEmpty(item))
                    {
                        string str = ClassFunctionDecoder.obisCodColumnsProfil("0204" + item);
                        answerListObisColumns.Add(str);
                    }
                }

                List<string> answerReadComand = new List<string>();
                foreach (var item in answerListObisColumns)
                {

                    string[] obisColuimn = item.Split(',');
                    if (obisColuimn.Length >= 3)
                    {
                        if (obisColuimn[0] == "03")
                        {
                            string newStr = obisColuimn[0] + "," + obisColuimn[1] + ",03";
                            answerReadComand.Add(newStr);
                        }
                        else
                        {
                            answerReadComand.Add(item);
                        }
                    }
                }

                fabricaDecoderClass fabrica = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox);
                List<string> resultNames = new List<string>();

                foreach (var item in answerReadComand)
                {
                    int classIDInt = 0;
                    string[] strFull = item.Split(',');
                    if (strFull.Length >= 3)
                    {
                        classIDInt = Convert.ToInt32(strFull[0]);
                        AbstraсtDecoderClass decoder = fabrica.createSpecificCDecoder(0, classIDInt);
                        decoder.createAllDictionary(); // подгружаем словарь
                        if (decoder != null)
                        {
                            string buffer = decoder.metodNameParametersToMetod(item, 1);
                            if (string.IsNullOrEmpty(buffer))
                            {
                                resultNames.Add(item);
                            }
                            else
                            {
                                resultNames.Add(buffer);
                            }
                        }
                    }
                }


                AbstraсtDecoderClass decoder2;
                decoder2 = fabrica.createSpecificCDecoder(0, 7);
                decoder2.createAllDictionary(); // подгружаем словарь

                foreach (var item in obisColoums)
                {
                    dgDecoderMetod decoderMetod = decoder2.MetodDecoder(nameValueIndex, 1);
                    string massive = BasicClass.massivByteToString(item.ReadAnswer);
                    string resultDecoder = decoderMetod(massive);
                    resultReadFirst.Add(resultDecoder);
                }


                List<string> newDecoderIndex = new List<string>();

                string columnNumberIndx = BasicClass.intToHex1byte(answerListObisColumns.Count);

                List<AnswerResult> obisColoums2 = DefinitionLibrary.BasicClass.listAnswerResultObisKod(listAnswerResult, nameValueIndex2);

                List<ColumnAnalusis> listColumnAnalysis2 = new List<ColumnAnalusis>();
                string answer02 = String.Empty; //здесь массив как будто 0204 представлен
                foreach (var item in obisColoums2)
                {
                    ColumnAnalusis colAnalysis2 = BasicClass.ColumnAnalusis02ValueP(BasicClass.massivByteToString(item.ReadAnswer));
                    if (colAnalysis2 != null)
                    {
                        listColumnAnalysis2.Add(colAnalysis2);
                        answer02 += (colAnalysis2.answer);
                    }
                }

                if (string.IsNullOrEmpty(answer02)) //при ошибки декодирования будет NULL
                {
                    return;
                }

                string[] dataTimeSegmentationAnswer = Regex.Split(answer02, "02" + columnNumberIndx + "090C");
                List<string> finalAnswerList = new List<string>();
                foreach (var item in dataTimeSegmentationAnswer)
                {
                    if (!string.IsNullOrEmpty(item))
                    {
                        finalAnswerList.Add("090C" + item);
                    }
                }

                List<List<ValueFixed>> listValueFixed = new List<List<ValueFixed>>();
                foreach (var item in finalAnswerList)
                {
                    List<ValueFixed> listValues = BasicClass.SeparationAnswerProfil(item);
                    listValueFixed.Add(listValues);
                }

                List<ResultAnswerProfil> listValuesAnswerProfil = new List<ResultAnswerProfil>();
                List<UnitScaleProfil> listscale = new List<UnitScaleProfil>();
                foreach (var item in answerReadComand)
                {
                    // One ReadUanCommand exchange is made per column command, each on the UI
                    // thread.
                    UnitScaleProfil unit = ReadUanCommand(item);
                    listscale.Add(unit);
                }

                foreach (var item2 in listValueFixed)
                {
                    // Each row becomes a ResultAnswerProfil, with values scaled by the unit list
                    // in column order.
                    ResultAnswerProfil concreteListValue = decoderClassid7.ConvertFixedValueProfilValue(item2, listscale);
                    listValuesAnswerProfil.Add(concreteListValue);
                }

                int i = 0;

                
                foreach (string str in resultNames)
                {
                    string nameResilt = String.Empty;
                    if (!String.IsNullOrEmpty(listscale[i].unit) && i < listscale.Count)
                    {
                        nameResilt = str + "(" + listscale[i].unit + ")";
                    }
                    else
                    {
                        nameResilt = str;
                    }

                    System.Windows.Controls.DataGridTextColumn column = new System.Windows.Controls.DataGridTextColumn();
                    // DataTemplateCH is called twice for each column, once for the null test and
                    // once to take the template.
                    if (CommercialProfilPage.DataTemplateCH(nameResilt) != null)
                    {
                        column.HeaderTemplate = CommercialProfilPage.DataTemplateCH(nameResilt);
                    }

                    if (i == 0)
                    {
                        column.Binding = new Binding("commitTime");
                        column.Binding.StringFormat = "{0:dd.MM.yyyy HH:mm:ss}";
                    }

                    if (i > 0)
                    {
                        column.Binding = new Binding(BasicClass.NameColumnsIndexator(i));
                    }

                    dataGrid3.Columns.Add(column);
                    i++;
                }

                // The source is a List<ResultAnswerProfil>, so the copy methods at the end of the
                // page, which cast to List<ResultEvent>, do not fit this grid content.
                dataGrid3.ItemsSource = listValuesAnswerProfil;

                ReportParametersUC.Grid_To_File(dataGrid3, nameEventExport, new dgDataGridToDataTable(MeasurementUC.CopyToDataTableJurnal),
                    string.Empty);
                argument.metosCircularProgressBar(0, 1);
            }
            catch (SystemException er)
            {
                MessageBox.Show(er.Message + er.Source + er.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Вывод журнала событий в таблицу: колонки по обискодам профиля,
        /// единицы измерения из масштабов, коды событий заменяются их названиями
        /// </summary>
        /// <param name="listAnswerResult"></param>
        private void PresentationResults(List<AnswerResult> listAnswerResult)
        {
            // Clearing before the try means the grid is already empty when the method returns
            // early or fails.
            dataGrid3.ItemsSource = null;
            dataGrid3.Columns.Clear();
            try
            {
                // A null list throws NullReferenceException, which the catch below turns into a
                // message box. An empty list only resets the progress indicator.
                if (listAnswerResult.Count == 0)
                {
                    argument.metosCircularProgressBar(0, 1);
                    return;
                }

                List<string> resultReadFirst = new List<string>();

                decoderClassid7.classid7(listAnswerResult);
                string nameValueIndex = String.Empty;
                string nameValueIndex2 = String.Empty;
                // Both keys are built from argument.obisKodForValue, and ConvertStm32ToParticular
                // in the callers stores the answers under the same texts.
                nameValueIndex = "07," + argument.obisKodForValue + ",03";
                nameValueIndex2 = "07," + argument.obisKodForValue + ",02";

                List<AnswerResult> obisColoums = BasicClass.listAnswerResultObisKod(listAnswerResult, nameValueIndex);

                string answer03 = string.Empty; //здесь массив как будто 0204 представлен

                List<ColumnAnalusis> listColumnAnalysis = new List<ColumnAnalusis>();
                // The column list can arrive in several answers. The pieces from ColumnAnalusis03
                // are joined in answer order, and answers that it rejects with null are skipped.
                foreach (var item in obisColoums)
                {
                    ColumnAnalusis colAnalysis = BasicClass.ColumnAnalusis03(BasicClass.massivByteToString(item.ReadAnswer));
                    if (colAnalysis != null)
                    {
                        listColumnAnalysis.Add(colAnalysis);
                        answer03 += (colAnalysis.answer);
                    }
                }

                // Example: "0204AAAA0204BBBB" splits into "", "AAAA" and "BBBB". The empty first
                // piece is skipped, and "0204" is put back in front of the others, giving one
                // descriptor per column.
                string[] answer03Segmentation = Regex.Split(answer03, "0204");

                List<string> answerListObisColumns = new List<string>();
                foreach (var item in answer03Segmentation)
                {
                    if (!string.IsNullOrEmpty(item))
                    {
                        string str = ClassFunctionDecoder.obisCodColumnsProfil("0204" + item);
                        answerListObisColumns.Add(str);
                    }
                }

                // номер колонки с кодом события
                int indexEvent = 0;
                // obisParts[1] is the OBIS part of the value key "07,<obis>,02". It selects which
                // column holds the event code in this journal.
                string[] obisParts = nameValueIndex2.Split(',');
                // The event column is the first column whose code text equals the one
                // CodEvensObisEvents gives for this journal. If nothing matches, indexEvent stays
                // 0.
                string codEvents = BasicClass.CodEvensObisEvents(obisParts[1]);
                if (!string.IsNullOrEmpty(codEvents))
                {
                    int k = 0;
                    // Example: with columns [time, X, E] and codEvents equal to E, indexEvent
                    // becomes 2. The value 0 doubles as "not found", which works because column 0
                    // is always the time.
                    foreach (string column in answerListObisColumns)
                    {
                        if (codEvents == column)
                        {
                            indexEvent = k;
                            break;
                        }
                        k++;
                    }
                }

                // номер колонки со счетчиком времени работы
                int indexWorkTime = 0;
                // Finds the work-time column the same way; 0 again means there is none.
                string workTimeColumn = BasicClass.WorkTimeCounter(obisParts[1]);
                if (!string.IsNullOrEmpty(workTimeColumn))
                {
                    int k = 0;
                    foreach (string column in answerListObisColumns)
                    {
                        if (workTimeColumn == column)
                        {
                            indexWorkTime = k;
                            break;
                        }
                        k++;
                    }
                }

                // Columns of class 3 are changed to attribute 3 so that ReadUanCommand reads their
                // scale and unit. Example: "03,A,02" becomes "03,A,03". Other classes keep their
                // text, and entries with fewer than three fields are dropped.
                List<string> answerReadComand = new List<string>();
                foreach (var item in answerListObisColumns)
                {
                    string[] obisColuimn = item.Split(',');
                    if (obisColuimn.Length >= 3)
                    {
                        if (obisColuimn[0] == "03")
                        {
                            string newStr = obisColuimn[0] + "," + obisColuimn[1] + ",03";
                            answerReadComand.Add(newStr);
                        }
                        else
                        {
                            answerReadComand.Add(item);
                        }
                    }
                }

                fabricaDecoderClass fabrica = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox);
                List<string> resultNames = new List<string>();

                // Column names come from the decoder of each column's class. When the decoder has
                // no name, the raw command text is used as the header.
                foreach (var item in answerReadComand)
                {
                    int classIDInt = 0;
                    string[] strFull = item.Split(',');
                    if (strFull.Length >= 3)
                    {
                        // A non-numeric class field throws FormatException here, and the outer
                        // catch then ends the whole presentation.
                        classIDInt = Convert.ToInt32(strFull[0]);
                        AbstraсtDecoderClass decoder = fabrica.createSpecificCDecoder(0, classIDInt);
                        decoder.createAllDictionary(); // подгружаем словарь
                        if (decoder != null)
                        {
                            string buffer = decoder.metodNameParametersToMetod(item, 1);
                            if (string.IsNullOrEmpty(buffer))
                            {
                                resultNames.Add(item);
                            }
                            else
                            {
                                resultNames.Add(buffer);
                            }
                        }
                    }
                }

                AbstraсtDecoderClass decoder2 = fabrica.createSpecificCDecoder(0, 7);
                decoder2.createAllDictionary(); // подгружаем словарь

                foreach (var item in obisColoums)
                {
                    dgDecoderMetod decoderMetod = decoder2.MetodDecoder(nameValueIndex, 1);
                    string massive = BasicClass.massivByteToString(item.ReadAnswer);
                    string resultDecoder = decoderMetod(massive);
                    resultReadFirst.Add(resultDecoder);
                }

                // The column count, turned into one hex byte by intToHex1byte, forms part of the
                // row separator used below.
                string columnNumberIndx = BasicClass.intToHex1byte(answerListObisColumns.Count);

                List<AnswerResult> obisColoumsValue = BasicClass.listAnswerResultObisKod(listAnswerResult, nameValueIndex2);

                List<ColumnAnalusis> listColumnAnalysis2 = new List<ColumnAnalusis>();
                string answer02 = String.Empty; //здесь массив как будто 0204 представлен
                // As with attribute 3, the records can arrive in several answers. Their decoded
                // pieces are joined in order.
                foreach (var item in obisColoumsValue)
                {
                    ColumnAnalusis colAnalysis2 = BasicClass.ColumnAnalusis02ValueP(BasicClass.massivByteToString(item.ReadAnswer));
                    if (colAnalysis2 != null)
                    {
                        listColumnAnalysis2.Add(colAnalysis2);
                        answer02 += (colAnalysis2.answer);
                    }
                }

                // An empty record text returns at once. The grid stays empty and the progress
                // indicator is not reset on this path.
                if (string.IsNullOrEmpty(answer02)) //при ошибки декодирования будет NULL
                {
                    return;
                }

                // Each row starts with "02", the column count byte and "090C". Example: if
                // intToHex1byte gives "04", the separator is "0204090C". "090C" is put back in
                // front of each piece, and empty pieces are dropped.
                string[] dataTimeSegmentationAnswer = Regex.Split(answer02, "02" + columnNumberIndx + "090C");
                List<string> finalAnswerList = new List<string>();
                foreach (var item in dataTimeSegmentationAnswer)
                {
                    if (!string.IsNullOrEmpty(item))
                    {
                        finalAnswerList.Add("090C" + item);
                    }
                }

                List<List<ValueFixed>> listValueFixed = new List<List<ValueFixed>>();
                foreach (var item in finalAnswerList)
                {
                    // SeparationAnswerProfil cuts one row text into its cells in column order.
                    List<ValueFixed> listValues = BasicClass.SeparationAnswerProfil(item);
                    listValueFixed.Add(listValues);
                }

                List<UnitScaleProfil> listscale = new List<UnitScaleProfil>();
                // Each call runs its own association test and exchange on the UI thread. The
                // private ReadUanCommand also replaces cancelTokenSource and token, so afterwards
                // the stop button cancels the last of these sources.
                foreach (var item in answerReadComand)
                {
                    UnitScaleProfil unit = ReadUanCommand(item);
                    listscale.Add(unit);
                }

                List<ResultEvent> listResultEvents = new List<ResultEvent>();
                foreach (var item in listValueFixed)
                {
                    // Cells are converted with the scale list by position, so listscale must stay
                    // in the same order as the columns.
                    ResultEvent resultEvent = decoderClassid7.ConvertFixedValueResultEventalue(item, listscale);
                    // Names and work-time text are only put in when an event column was found. A
                    // journal without an event column keeps raw codes and raw seconds, even if it
                    // has a work-time column.
                    if (indexEvent > 0)
                    {
                        int codeEvent;
                        // Codes that do not parse as int are left unchanged. Parsed codes are
                        // replaced by the event name for this journal, where it has one.
                        if (int.TryParse(ResultEvent.EventIndexator(resultEvent, indexEvent), out codeEvent))
                        {
                            string nameEvent = ClassDefinitionToDecoder.NameEventObisKod(argument.obisKodForValue, codeEvent);
                            if (!string.IsNullOrEmpty(nameEvent))
                                resultEvent = ResultEvent.NewEventValue(resultEvent, indexEvent, nameEvent);
                        }

                        uint workSeconds;
                        // Example: a work-time cell "3700" becomes "3700 ( " +
                        // TimeWorkCounter(3700) + " )". A value that is not an unsigned integer
                        // stays as it was.
                        if (indexWorkTime > 0 && uint.TryParse(ResultEvent.EventIndexator(resultEvent, indexWorkTime), out workSeconds))
                        {
                            string workTime = BasicClass.TimeWorkCounter(workSeconds);
                            string workValue = workSeconds.ToString() + " ( " + workTime + " )";
                            resultEvent = ResultEvent.NewEventValue(resultEvent, indexWorkTime, workValue);
                        }
                    }

                    listResultEvents.Add(resultEvent);
                }

                int i = 0;
                // resultNames and listscale are both built from answerReadComand, so index i
                // refers to the same column in both lists as long as every column got a name.
                foreach (string str in resultNames)
                {
                    string nameResilt = String.Empty;
                    // A null scale, returned when reconnection failed in ReadUanCommand, throws
                    // here, and the outer catch ends the presentation with a message.
                    if (!String.IsNullOrEmpty(listscale[i].unit) && i < listscale.Count)
                    {
                        nameResilt = str + "(" + listscale[i].unit + ")";
                    }
                    else
                    {
                        nameResilt = str;
                    }

                    System.Windows.Controls.DataGridTextColumn column = new System.Windows.Controls.DataGridTextColumn();
                    column.Header = nameResilt;

                    // Column 0 always binds to commitTime, shown as date and time. Column i > 0
                    // binds to the property named by NameColumnsIndexator(i), matching the
                    // ResultEvent fields.
                    if (i == 0)
                    {
                        column.Binding = new Binding("commitTime");
                        column.Binding.StringFormat = "{0:dd.MM.yyyy HH:mm:ss}";
                    }

                    if (i > 0)
                    {
                        column.Binding = new Binding(BasicClass.NameColumnsIndexator(i));
                    }

                    dataGrid3.Columns.Add(column);
                    i++;
                }

                // After binding, the grid is exported with nameEventExport as the name and
                // CopyToDataTableJurnal as the table builder.
                dataGrid3.ItemsSource = listResultEvents;
                ReportParametersUC.Grid_To_File(dataGrid3, nameEventExport, new dgDataGridToDataTable(MeasurementUC.CopyToDataTableJurnal),
                    string.Empty);
                argument.metosCircularProgressBar(0, 1);
            }
            catch (SystemException er)
            {
                MessageBox.Show(er.Message + er.Source + er.StackTrace.ToString());
            }
        }

        public static ManualSelectedReport с;

        /// <summary>
        /// Общий метод считывающий значение базового класса по извесстному обискоду и классу
        /// Не использовать обычно для профилей событий может вызвать творческий беспорядкок
        /// </summary>
        /// <param name="command"></param>
        /// <param name="argument"></param>
        /// <returns></returns>
        public static UnitScaleProfil ReadUanCommand(string command, ArgumentListProfil argument)
        {
            // Reads one object and returns its scale and unit. It returns null only when the
            // association cannot be restored. An answer without "scaler,unit" text leaves the
            // result as freshly constructed.
            UnitScaleProfil resultUnitScale = new UnitScaleProfil();
            CancellationTokenSource cancelTokenSource = new CancellationTokenSource();
            CancellationToken token = cancelTokenSource.Token;

            // Each call runs its own association test, so reading units for n columns makes n
            // tests and n exchanges.
            int flag = -1;
            if (argument.TestConnectProfil != null)
            {
                flag = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(flag.ToString()); //выводи результат ассоциации
            }

            if (flag != 0)
            {
                if (argument.ReconnectProfil != null)
                {
                    int flagReconnect;
                    flagReconnect = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                    argument.metodAddItemListBox(flagReconnect.ToString()); //выводи результат ассоциации
                    if (flagReconnect != 0)
                    {
                        MessageBox.Show(string.Format("Ассоциацию восстановить не удалось"));
                        return null;
                    }
                }
            }

            TPLLibrary.ClassTasks task = new TPLLibrary.ClassTasks(argument.socket, argument.serialPort,
                argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);

            task.ReconnectProfil = argument.ReconnectProfil;
            task.TestConnectionProfil = argument.TestConnectProfil;
            task.CircularProgress = argument.metosCircularProgressBar;
            task.addItemListBoxCommand = new dgaddItemListBox(argument.metodAddItemListBox);
            List<string> stringListParameters = new List<string>();
            stringListParameters.Add(command);

            List<stCommand> listCommand = new List<stCommand>();
            foreach (var item in stringListParameters)
            {
                stCommand command2 = DefinitionLibrary.stCommand.createStCommand(item, 1);
                listCommand.Add(command2);
            }


            // One command, so the record limit is 1.
            task.maxRecord = stringListParameters.Count;
            foreach (var item in task.executeFlowCmmand(stringListParameters, token))
            {
                resultRead buffer = new resultRead();
                buffer.dateParameters = DateTime.Now.ToString();
                string[] strBase = item.WtriteCommand.describCommand.Split(',');
                if (strBase.Length >= 3)
                {
                    int classIDInt = Convert.ToInt32(strBase[0]);

                    // decoderClassidG3 is used for every class named in the command, and only its
                    // name and value decoders are applied.
                    decoderClassidG3 decoderBase = new decoderClassidG3();
                    decoderBase.createAllDictionary();
                    buffer.nameParameter = decoderBase.metodNameParametersToMetod(item.WtriteCommand.describCommand, 1);
                    buffer.descriptionParameter = item.WtriteCommand.describCommand;
                    dgDecoderMetod decoder = decoderBase.MetodDecoder(item.WtriteCommand.describCommand, 1);
                    buffer.valueParameter = decoder(BasicClass.massivByteToString(item.ReadAnswer));
                    string log = buffer.valueParameter;
                    // The decoded text is expected as "scaler,unit". Example: "2,X" gives pow =
                    // 10^2 = 100 and unit "X"; "-3,X" gives pow 0.001. When several answers
                    // arrive, the last one with a comma wins.
                    if (log.Split(',').Length >= 2)
                    {
                        string unitScarse = log.Split(',')[0];
                        UnitScaleProfil unitvalue = new UnitScaleProfil();
                        double dParameter = Convert.ToDouble(unitScarse);

                        double chislo = 1 * Math.Pow(10, dParameter);
                        resultUnitScale.pow = chislo;
                        resultUnitScale.unit = log.Split(',')[1];
                    }
                }
            }

            return resultUnitScale;
        }

        /// <summary>
        /// Same read as the static overload, but it uses the page's argument and fields.
        /// </summary>
        private UnitScaleProfil ReadUanCommand(string command)
        {
            UnitScaleProfil resultUnitScale = new UnitScaleProfil();
            // This overwrites the page's cancelTokenSource and token, which the stop button and
            // the running read also use.
            cancelTokenSource = new CancellationTokenSource();
            token = cancelTokenSource.Token;

            int flag = -1;
            if (argument.TestConnectProfil != null)
            {
                flag = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(flag.ToString()); //выводи результат ассоциации
            }

            if (flag != 0)
            {
                if (argument.ReconnectProfil != null)
                {
                    int flagReconnect;
                    flagReconnect = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                    argument.metodAddItemListBox(flagReconnect.ToString()); //выводи результат ассоциации
                    if (flagReconnect != 0)
                    {
                        MessageBox.Show(string.Format("Ассоциацию восстановить не удалось"));
                        return null;
                    }
                }
            }

            TPLLibrary.ClassTasks task = new TPLLibrary.ClassTasks(argument.socket, argument.serialPort,
                argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);

            task.ReconnectProfil = argument.ReconnectProfil;
            task.TestConnectionProfil = argument.TestConnectProfil;
            task.CircularProgress = argument.metosCircularProgressBar;
            task.addItemListBoxCommand = new dgaddItemListBox(argument.metodAddItemListBox);
            List<string> stringListParameters = new List<string>();
            stringListParameters.Add(command);

            List<stCommand> listCommand = new List<stCommand>();
            foreach (var item in stringListParameters)
            {
                stCommand command2 = DefinitionLibrary.stCommand.createStCommand(item, 1);
                listCommand.Add(command2);
            }


            // A single command, so maxRecord is 1, as in the static overload.
            task.maxRecord = stringListParameters.Count;
            List<AnswerResult> listAnswerResult = task.executeFlowCmmand(stringListParameters, token);

            foreach (var item in listAnswerResult)
            {
                resultRead buffer = new resultRead();
                buffer.dateParameters = DateTime.Now.ToString();
                string[] strBase = item.WtriteCommand.describCommand.Split(',');
                if (strBase.Length >= 3)
                {
                    int classIDInt = Convert.ToInt32(strBase[0]);

                    decoderClassidG3 decoderBase = new decoderClassidG3();
                    decoderBase.createAllDictionary();
                    buffer.nameParameter = decoderBase.metodNameParametersToMetod(item.WtriteCommand.describCommand, 1);
                    buffer.descriptionParameter = item.WtriteCommand.describCommand;
                    dgDecoderMetod decoder = decoderBase.MetodDecoder(item.WtriteCommand.describCommand, 1);
                    buffer.valueParameter = decoder(BasicClass.massivByteToString(item.ReadAnswer));
                    string log = buffer.valueParameter;
                    if (log.Split(',').Length >= 2)
                    {
                        string unitScarse = log.Split(',')[0];
                        UnitScaleProfil unitvalue = new UnitScaleProfil();
                        double dParameter = Convert.ToDouble(unitScarse);

                        double chislo = 1 * Math.Pow(10, dParameter);
                        resultUnitScale.pow = chislo;
                        resultUnitScale.unit = log.Split(',')[1];
                    }
                }

                
            }

            return resultUnitScale;
        }

        /// <summary>
        /// A presentation variant that takes column names from the decoded attribute 3, scale
        /// factors from the scale profile read, and rows from the record answer. It multiplies
        /// three values of each row by their factors and rewrites four column headers.
        /// </summary>
        private void PresentationResultsSeg(List<AnswerResult> listAnswerResult)
        {
            try
            {
                if (listAnswerResult.Count == 0)
                {
                    argument.metosCircularProgressBar(0, 1);
                    return;
                }

                List<string> resultReadFirst = new List<string>();
                List<string> decoderIndexs = new List<string>();

                List<string> lisAnalysisColumns = decoderClassid7.classid7(listAnswerResult);
                string nameValueIndex = String.Empty;
                string nameValueIndex2 = String.Empty;
                nameValueIndex = "07," + BasicJournalEventUC.LabelOBISProfil.Content.ToString() + ",03";
                nameValueIndex2 = decoderClassid7.obisCaptureValue(lisAnalysisColumns, BasicJournalEventUC.LabelOBISProfil.Content.ToString());

                 List<AnswerResult> obisColoums = BasicClass.listAnswerResultObisKod(listAnswerResult, nameValueIndex);

                AbstraсtDecoderClass decoder2;
                fabricaDecoderClass fabrica2 = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox);
                decoder2 = fabrica2.createSpecificCDecoder(0, 7);
                decoder2.createAllDictionary(); // подгружаем словарь
                string allAnswerR = string.Empty;
                foreach (var item in obisColoums)
                {
                    dgDecoderMetod decoderMetod = decoder2.MetodDecoder(nameValueIndex, 1);
                    string massive = BasicClass.massivByteToString(item.ReadAnswer);
                    string resultDecoder = decoderMetod(massive);
                    allAnswerR += resultDecoder;
                }

             

                // listNameColumns cuts the decoded column text into parts using the number 36.
                // Each part is split on '$', and every non-empty result of obisCodColumnsProfil
                // becomes a name.
                List<string> columnsNames = DefinitionLibrary.BasicClass.listNameColumns(allAnswerR, 36);

                List<string> resultNames = new List<string>();
                foreach (var item in columnsNames)
                {
                    string[] valueRow = item.Split('$');
                    foreach (var str in valueRow)
                    {
                        string nameResilt = ClassFunctionDecoder.obisCodColumnsProfil(str);
                        if (!string.IsNullOrEmpty(nameResilt))
                        {
                            resultNames.Add(nameResilt);
                        }
                    }
                }

                List<string> answer02Collums = new List<string>();

                List<AnswerResult> obisColoumsValue = BasicClass.listAnswerResultObisKod(listAnswerResult, "07," + BasicJournalEventUC.LabelOBISProfil.Content.ToString() + ",02");

                // The scale answers are looked up with the scale OBIS code shown in
                // LabelObisKodScale.
                List<AnswerResult> obisColoumsScale = BasicClass.listAnswerResultObisKod(listAnswerResult, "07," + 
                BasicJournalEventUC.LabelObisKodScale.Content.ToString() + ",02");

               

                List<string> scaleAnswerList = new List<string>();
                foreach (var item in obisColoumsScale)
                {
                    List<string> scaleAnswerList2 = ClassFunctionDecoder.seprationListValue(BasicClass.massivByteToString(item.ReadAnswer));
                    scaleAnswerList.AddRange(scaleAnswerList2);
                }

              

                List<string> scaleStringAll = new List<string>();

               
                List<double> koefBufferList = new List<double>(); // сюда попадают коэффциенты отображения
                
                //здесь заполняется массив коэффициентов умножения различных данные
                foreach (var item in scaleAnswerList)
                {
                    // Characters 2–3 of each scale entry are read as a signed byte, and 10 raised
                    // to it is the factor. Example: "FD" gives 253, cast to sbyte -3, so the
                    // factor is 0.001.
                    sbyte sParameter = (sbyte)BasicClass.HexToInt(item.Substring(2, 2));
                    double chislo = (1 * Math.Pow(10, sParameter));
                    koefBufferList.Add(chislo);
                    // Characters 6–7 pick the unit text from typeValuesForPhysicalUnits. The whole
                    // text, comma part included, is stored, and the header step below keeps only
                    // the part before the comma.
                    string scaleStringlocal = decoderClassidG3.typeValuesForPhysicalUnits((int)BasicClass.HexToInt(item.Substring(6, 2)));
                    string scaleString = scaleStringlocal.Split(',')[0];
                    scaleStringAll.Add(scaleStringlocal);
                }

                List<string> indexAnswerString = new List<string>();
                foreach (var item in obisColoumsValue)
                {
                    // separationAnswer0702 returns the rows joined with '$', and empty pieces are
                    // dropped.
                    string[] indexAnswerString0 = ClassFunctionDecoder.separationAnswer0702(BasicClass.massivByteToString(item.ReadAnswer)).Split('$');
                    foreach (var str in indexAnswerString0)
                    {
                        if (!string.IsNullOrEmpty(str))
                        {
                            indexAnswerString.Add(str);
                        }
                    }
                }

                List<ResultEvent> finalResult = new List<ResultEvent>();

                // The row decoder is chosen by the label's OBIS code. Without one, a message is
                // shown and the grid gets an empty list.
                dgresultEventForStringData метод = ClassFunctionDecoder
                    .metodResultEventForString(BasicJournalEventUC.LabelOBISProfil.Content.ToString());


                if (метод == null)
                {
                    MessageBox.Show("Не определен для данного OBIS кода метод декодирования", "ВНИМАНИЕ!!!");
                }
                else
                {
                    foreach (var item in indexAnswerString)
                    {
                        ResultEvent result = метод(item);
                        if (result == null)
                        {
                            continue;
                        }

                        // param2, param3 and param4 are multiplied by the factors at indexes 2, 3
                        // and 4. A row whose value is not numeric, or a scale list with fewer than
                        // five factors, throws inside this block, and that row is dropped without
                        // a message.
                        try
                        {
                            string mnogitel2 = (Convert.ToDouble(result.param2) * koefBufferList[2]).ToString();
                            result.param2 = mnogitel2; //Умножаем на коэффициент текущую мощность. нагрузки

                            string mnogitel3 = (Convert.ToDouble(result.param3) * koefBufferList[3]).ToString();
                            result.param3 = mnogitel3; //Умножаем на коэффициент кВАр потери. реактивной

                            string mnogitel4 = (Convert.ToDouble(result.param4) * koefBufferList[4]).ToString();
                            result.param4 = mnogitel4; //умножаем на коэффициент КВт потери с АЕ      
                            finalResult.Add(result);
                        }
                        catch
                        {
                        }

                    }
                }


                // Headers of columns 2 to 5 keep their text before "(" and get the unit of the
                // matching scale entry. Example: "P (a)" becomes "P (" + unit + " )". The grid
                // must already have at least six columns.
                if (scaleStringAll.Count > 5) //стр 218
                {
                    string strOld = dataGrid3.Columns[2].Header.ToString(); //кВт  изменили
                    strOld = strOld.Split('(')[0] + "(" + scaleStringAll[2].Split(',')[0] + " )";
                    dataGrid3.Columns[2].Header = strOld;

                    string str2Old = dataGrid3.Columns[3].Header.ToString(); //kVAr ИЗМЕНИЛИ
                    str2Old = str2Old.Split('(')[0] + "(" + scaleStringAll[3].Split(',')[0] + " )";
                    dataGrid3.Columns[3].Header = str2Old;

                    string str2Old2 = dataGrid3.Columns[4].Header.ToString(); //kVAr
                    str2Old2 = str2Old2.Split('(')[0] + "(" + scaleStringAll[4].Split(',')[0] + " )";
                    dataGrid3.Columns[4].Header = str2Old2;

                    string str2Old3 = dataGrid3.Columns[5].Header.ToString(); //kVAr
                    str2Old3 = str2Old3.Split('(')[0] + "(" + scaleStringAll[5].Split(',')[0] + " )";
                    dataGrid3.Columns[5].Header = str2Old3;
                }
                else
                {
                    // Fewer than six scale entries leave the headers unchanged, and the rows are
                    // still shown.
                    MessageBox.Show("Не считан профиль масштаба для " + argument.obisCodScaleProfile +
                                    "корректное декодирование невозможно ", "Внимание!!!");
                }

                dataGrid3.ItemsSource = finalResult;
                ReportParametersUC.Grid_To_File(dataGrid3, nameEventExport, new dgDataGridToDataTable(MeasurementUC.CopyToDataTableJurnal),
                    string.Empty);

                argument.metosCircularProgressBar(0, 1);
            }
            catch (SystemException er)
            {
                MessageBox.Show(er.Message + er.Source + er.StackTrace.ToString());
            }
        }

        /// <summary>
        /// A presentation variant that also stores the column names in listDimension, binds every
        /// column by index, adds a seconds column, and decodes rows with the OBIS-specific row
        /// decoder.
        /// </summary>
        private void PresentationResultsNew(List<AnswerResult> listAnswerResult)
        {
            // The static list is emptied first, so it only ever holds the names of the journal
            // decoded last.
            if (listDimension != null)
            {
                listDimension.Clear();
            }

            try
            {
                List<resultRead> listResult = new List<resultRead>();
                if (listAnswerResult.Count == 0)
                {
                    argument.metosCircularProgressBar(0, 1);
                    return;
                }

                List<string> resultReadFirst = new List<string>();
                List<string> decoderIndexs = new List<string>();

                List<string> lisAnalysisColumns = decoderClassid7.classid7(listAnswerResult);
                string nameValueIndex = String.Empty;
                string nameValueIndex2 = String.Empty;
                nameValueIndex = "07," + argument.obisKodForValue + ",03";
                nameValueIndex2 = "07," + argument.obisKodForValue + ",02";

                List<AnswerResult> obisColoums = BasicClass.listAnswerResultObisKod(listAnswerResult, nameValueIndex);

                string answer03 = string.Empty; //здесь массив как будто 0204 представлен

                List<ColumnAnalusis> listColumnAnalysis = new List<ColumnAnalusis>();
                // Without an attribute-3 answer, nothing can be shown, so the method resets the
                // progress indicator and stops with a message.
                if (obisColoums.Count == 0)
                {
                    argument.metosCircularProgressBar(0, 1);
                    MessageBox.Show("Не определен массив обискодов столбцов ", "Внимание!!!");
                    return;
                }
                foreach (var item in obisColoums)
                {
                    ColumnAnalusis colAnalysis = BasicClass.ColumnAnalusis03(BasicClass.massivByteToString(item.ReadAnswer));
                    if (colAnalysis != null)
                    {
                        listColumnAnalysis.Add(colAnalysis);
                        answer03 += (colAnalysis.answer);
                    }
                }

                // This local hides the field of the same name, and the count is taken from the
                // first analysed answer. If every answer was rejected, the list is empty, the
                // index throws, and the catch reports it.
                string numberColumns = listColumnAnalysis[0].numberColumns;


                string[] answer03Segmentation = Regex.Split(answer03, "0204");


                List<string> answerListObisColumns = new List<string>();
                foreach (var item in answer03Segmentation)
                {
                    if (!string.IsNullOrEmpty(item))
                    {
                        string str = ClassFunctionDecoder.obisCodColumnsProfil("0204" + item);
                        answerListObisColumns.Add(str);
                    }
                }

                List<string> answerReadComand = new List<string>();
                foreach (var item in answerListObisColumns)
                {

                    string[] obisColuimn = item.Split(',');
                    if (obisColuimn.Length >= 3)
                    {
                        if (obisColuimn[0] == "03")
                        {
                            string newStr = obisColuimn[0] + "," + obisColuimn[1] + ",03";
                            answerReadComand.Add(newStr);
                        }
                        else
                        {
                            answerReadComand.Add(item);
                        }
                    }
                }

                fabricaDecoderClass fabrica = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox);
                List<string> resultNames = new List<string>();

                foreach (var item in answerReadComand)
                {
                    int classIDInt = 0;
                    string[] strFull = item.Split(',');
                    if (strFull.Length >= 3)
                    {
                        classIDInt = Convert.ToInt32(strFull[0]);
                        AbstraсtDecoderClass decoder = fabrica.createSpecificCDecoder(0, classIDInt);
                        decoder.createAllDictionary(); // подгружаем словарь
                        if (decoder != null)
                        {
                            string buffer = decoder.metodNameParametersToMetod(item, 1);
                            // The name is added even when it is empty, so listDimension keeps one
                            // entry per column.
                            resultNames.Add(buffer);
                            listDimension.Add(buffer);
                        }
                    }
                }

             
                List<AnswerResult> obisColoumsValue = BasicClass.listAnswerResultObisKod(listAnswerResult, nameValueIndex2);
                List<ColumnAnalusis> listColumnAnalysis2 = new List<ColumnAnalusis>();
                string answer02 = String.Empty; //здесь массив как будто 0204 представлен
                foreach (var item in obisColoumsValue)
                {
                    ColumnAnalusis colAnalysis2 = BasicClass.ColumnAnalusis02ValueP(BasicClass.massivByteToString(item.ReadAnswer));
                    if (colAnalysis2 != null)
                    {
                        listColumnAnalysis2.Add(colAnalysis2);
                        answer02 += (colAnalysis2.answer);
                    }
                }

                if (string.IsNullOrEmpty(answer02)) //при ошибки декодирования будет NULL
                {
                    return;
                }


                // The separator uses the count text from the first answer here, not a count
                // computed from the columns.
                string[] dataTimeSegmentationAnswer = Regex.Split(answer02, "02" + numberColumns + "090C");

                List<string> finalAnswerList = new List<string>();
                // When the separator is not found, the whole record text is kept as a single row
                // without the "090C" prefix added.
                if (dataTimeSegmentationAnswer.Length > 1)
                {
                    foreach (var item in dataTimeSegmentationAnswer)
                    {
                        if (!string.IsNullOrEmpty(item))
                        {
                            finalAnswerList.Add("090C" + item);
                        }
                    }
                }
                else
                {
                    finalAnswerList.Add(dataTimeSegmentationAnswer[0]);
                }

                List<List<ValueFixed>> listValueFixed = new List<List<ValueFixed>>();
                foreach (var item in finalAnswerList)
                {
                    List<ValueFixed> listValues = BasicClass.SeparationAnswerProfil(item);
                    listValueFixed.Add(listValues);
                }

                dataGrid3.Columns.Clear();

                int i = 0;                
                foreach (string str in resultNames)
                {
                    string nameResilt = string.Empty;
                    System.Windows.Controls.DataGridTextColumn column = new System.Windows.Controls.DataGridTextColumn();
                    column.Header = nameResilt;

                    // Both branches bind by NameColumnsIndexator, so column 0 is bound by index
                    // here, not to commitTime. The date format only takes effect when the bound
                    // value is a date.
                    if (i == 0)
                    {
                        column.Header = str;
                        column.Binding = new Binding(BasicClass.NameColumnsIndexator(i));
                        column.Binding.StringFormat = "{0:dd.MM.yyyy HH:mm:ss}";
                    }

                    if (i > 0)
                    {
                        column.Header = str;
                        column.Binding = new Binding(BasicClass.NameColumnsIndexator(i));
                    }
                    dataGrid3.Columns.Add(column);
                    i++;
                }

                // The extra column repeats the last column's name with a seconds suffix and binds
                // to timeSec. With no names, Count − 1 is −1 and the index throws, which the catch
                // handles.
                System.Windows.Controls.DataGridTextColumn column2 = new System.Windows.Controls.DataGridTextColumn();
                column2.Header = resultNames[resultNames.Count - 1] + "   (в сукундах) ";
                column2.Binding = new Binding("timeSec");
                dataGrid3.Columns.Add(column2);

                List<ResultEvent> listResultEvents = new List<ResultEvent>();
                List<ResultEvent> finalResult = new List<ResultEvent>();
                // The row decoder is chosen by the label's OBIS code, as in
                // PresentationResultsSeg.
                dgresultEventForStringData метод = ClassFunctionDecoder.metodResultEventForString(BasicJournalEventUC.LabelOBISProfil.Content.ToString());
                if (метод == null)
                {
                    MessageBox.Show("Не определен для данного OBIS кода метод декодирования", "ВНИМАНИЕ!!!");
                }
                else
                {
                    foreach (var item in finalAnswerList)
                    {
                        ResultEvent result = метод(item);
                        if (result != null)
                        {
                            listResultEvents.Add(result);
                        }
                    }
                }

                dataGrid3.ItemsSource = listResultEvents;
                // The export uses CopyToDataTableJurnal4, matching the extra seconds column.
                ReportParametersUC.Grid_To_File(dataGrid3, nameEventExport, new dgDataGridToDataTable(MeasurementUC.CopyToDataTableJurnal4),
                    string.Empty);

                argument.metosCircularProgressBar(0, 1);
            }
            catch (SystemException er)
            {
                MessageBox.Show(er.Message + er.Source + er.StackTrace.ToString());
            }
        }


        /// <summary>
        /// Ответы профиля в автоматическом режиме
        /// Здесь много сокращается объем кода не востребованный при автоматическом чтении профиля
        /// Кроме того, указывается время для автоматического сохранения в XML
        /// Также заполнения списка колонок в дефолтном обращении задающее количество
        /// и последовательность обработки данных
        /// </summary>
        /// <param name="listAnswerResult"></param>
        public static ForFinalReport PresentationResultsAutomatic(List<AnswerResult> listAnswerResult, ArgumentListProfil argument, ManualSelectedReport tq)
        {
            // Static presentation for report generation. It decodes columns and rows like
            // PresentationResults, builds header texts instead of grid columns, writes the report
            // table through ReportParametersUC and returns it wrapped in a ForFinalReport. It
            // returns null on empty or undecodable answers and on any SystemException.
            List<string> headerCollumns = new List<string>();
            // This call is outside the try, so listDimension must not be null when this method
            // runs.
            listDimension.Clear();
            try
            {
                if (listAnswerResult.Count == 0)
                {
                    argument.metosCircularProgressBar(0, 1);
                    return null;
                }

                List<string> resultReadFirst = new List<string>();
                List<string> decoderIndexs = new List<string>();

                List<string> lisAnalysisColumns = decoderClassid7.classid7(listAnswerResult);
                string nameValueIndex = String.Empty;
                // In the automatic path obisKodForValue is the full "class,obis,attribute" text.
                // It serves directly as the value key, and its field 1 is the OBIS code.
                string collumns = argument.obisKodForValue;
                string[] strs = argument.obisKodForValue.Split(',');
                // Example: for obisKodForValue "07,A,02", the column key is "07,A,03".
                nameValueIndex = "07," + strs[1] + ",03";

                List<AnswerResult> obisColoums =  BasicClass.listAnswerResultObisKod(listAnswerResult, nameValueIndex);

                string answer03 = string.Empty; //здесь массив как будто 0204 представлен

                List<ColumnAnalusis> listColumnAnalysis = new List<ColumnAnalusis>();
                foreach (var item in obisColoums)
                {
                    ColumnAnalusis colAnalysis = BasicClass.ColumnAnalusis03(BasicClass.massivByteToString(item.ReadAnswer));
                    if (colAnalysis != null)
                    {
                        listColumnAnalysis.Add(colAnalysis);
                        answer03 += (colAnalysis.answer);
                    }
                }

                string[] answer03Segmentation = Regex.Split(answer03, "0204");

                List<string> answerListObisColumns = new List<string>();
                foreach (var item in answer03Segmentation)
                {
                    if (!string.IsNullOrEmpty(item))
                    {
                        string str = ClassFunctionDecoder.obisCodColumnsProfil("0204" + item);
                        answerListObisColumns.Add(str);
                    }
                }

                List<string> answerReadComand = new List<string>();
                foreach (var item in answerListObisColumns)
                {

                    string[] obisColuimn = item.Split(',');
                    if (obisColuimn.Length >= 3)
                    {
                        if (obisColuimn[0] == "03")
                        {
                            string newStr = obisColuimn[0] + "," + obisColuimn[1] + ",03";
                            answerReadComand.Add(newStr);
                        }
                        else
                        {
                            answerReadComand.Add(item);
                        }
                    }
                }

                fabricaDecoderClass fabrica = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox);

                List<string> resultNames = new List<string>();

                int classIDInt = 0;
                foreach (var item in answerReadComand)
                {
                    string[] strFull = item.Split(',');
                    if (strFull.Length >= 3)
                    {
                        classIDInt = Convert.ToInt32(strFull[0]);
                        AbstraсtDecoderClass decoder = fabrica.createSpecificCDecoder(0, classIDInt);
                        decoder.createAllDictionary(); // подгружаем словарь
                        if (decoder != null)
                        {
                            string buffer = decoder.metodNameParametersToMetod(item, 1);
                            if (string.IsNullOrEmpty(buffer))
                            {
                                resultNames.Add(item);
                                listDimension.Add(item);
                            }
                            else
                            {
                                 resultNames.Add(buffer);
                                listDimension.Add(buffer);
                            }
                        }
                    }
                }

                // номер колонки с кодом события
                int indexEvent = 0;
                string codEvents = BasicClass.CodEvensObisEvents(collumns.Split(',')[1]);
                if (!string.IsNullOrEmpty(codEvents))
                {
                    int k = 0;
                    foreach (string column in answerListObisColumns)
                    {
                        if (codEvents == column)
                        {
                            indexEvent = k;
                            break;
                        }
                        k++;
                    }
                }

                AbstraсtDecoderClass decoder2;
                decoder2 = fabrica.createSpecificCDecoder(0, 7);
                decoder2.createAllDictionary(); // подгружаем словарь

                foreach (var item in obisColoums)
                {
                    dgDecoderMetod decoderMetod = decoder2.MetodDecoder(nameValueIndex, 1);
                    string massive = BasicClass.massivByteToString(item.ReadAnswer);
                    string resultDecoder = decoderMetod(massive);
                    resultReadFirst.Add(resultDecoder);
                }

                string columnNumberIndx = String.Empty;
                // The count here comes from answerReadComand, which keeps only entries with at
                // least three fields. PresentationResults counts all column descriptors instead.
                columnNumberIndx = BasicClass.intToHex1byte(answerReadComand.Count);

                // The records are looked up under obisKodForValue itself, the same text the
                // automatic read placed in its value list.
                List<AnswerResult> obisColoumsValue = BasicClass.listAnswerResultObisKod(listAnswerResult, collumns);

                string answer02 = String.Empty; //здесь массив как будто 0204 представлен
                List<ColumnAnalusis> listColumnAnalysis2 = new List<ColumnAnalusis>();
                foreach (var item in obisColoumsValue)
                {
                    ColumnAnalusis colAnalysis2 =
                        BasicClass.ColumnAnalusis02ValueP(BasicClass.massivByteToString(item.ReadAnswer));
                    if (colAnalysis2 != null)
                    {
                        listColumnAnalysis2.Add(colAnalysis2);
                        answer02 += (colAnalysis2.answer);
                    }
                }

                if (string.IsNullOrEmpty(answer02)) //при ошибки декодирования будет NULL
                {
                    return null;
                }

                string[] dataTimeSegmentationAnswer = Regex.Split(answer02, "02" + columnNumberIndx + "090C");

                List<string> finalAnswerList = new List<string>();
                foreach (var item in dataTimeSegmentationAnswer)
                {
                    if (!string.IsNullOrEmpty(item))
                    {
                        finalAnswerList.Add("090C" + item);
                    }
                }

                List<List<ValueFixed>> listValueFixed = new List<List<ValueFixed>>();
                foreach (var item in finalAnswerList)
                {
                    //здесь ячейки в соответствии с 01 уже должны быть
                    List<ValueFixed> listValues = BasicClass.SeparationAnswerProfil(item);
                    listValueFixed.Add(listValues);
                }

                List<ResultEvent> finalResult = new List<ResultEvent>();

                List<UnitScaleProfil> listscale = new List<UnitScaleProfil>();
                // Each column makes its own association test and exchange through the static
                // ReadUanCommand, using the argument passed in.
                foreach (var item in answerReadComand)
                {
                    UnitScaleProfil unit = ReadUanCommand(item, argument);
                    listscale.Add(unit);
                }

                foreach (var item2 in listValueFixed)
                {
                    ResultEvent resultEvent = decoderClassid7.ConvertFixedValueResultEventalue(item2, listscale);
                    int codeEvent;
                    // Only event codes are replaced here. The OBIS part of obisKodForValue, field
                    // 1, selects the event name table, and no work-time formatting is done on this
                    // path.
                    if (indexEvent > 0 && int.TryParse(ResultEvent.EventIndexator(resultEvent, indexEvent), out codeEvent))
                    {
                        string obisEvent = argument.obisKodForValue.Split(',')[1];
                        string nameEvent = ClassDefinitionToDecoder.NameEventObisKod(obisEvent, codeEvent);
                        resultEvent = ResultEvent.NewEventValue(resultEvent, indexEvent, nameEvent);
                    }
                    finalResult.Add(resultEvent);
                }

                // One header per name, with "(unit)" added when the column's scale has a unit.
                // These headers go to the report table instead of a grid.
                for (int i2 = 0; i2 < resultNames.Count; i2++)
                {
                    string nameStr = String.Empty;
                    if (!String.IsNullOrEmpty(listscale[i2].unit))
                    {
                        nameStr = resultNames[i2] + "(" + listscale[i2].unit + ")";
                        headerCollumns.Add(nameStr);
                    }
                    else
                    {
                        headerCollumns.Add(resultNames[i2]);
                    }
                }

                argument.metosCircularProgressBar(0, 1);

                string inFileSelPr = string.Empty;
                // SignReadProfil gives 2 for a record-range report and 3 for a date-range one; the
                // words become part of the file name. Any other value leaves the text empty.
                if (ReportParametersUC.SignReadProfil(tq) == 2)
                {
                    inFileSelPr = ("ПоЗаписям");
                }

                if (ReportParametersUC.SignReadProfil(tq) == 3)
                {
                    inFileSelPr = ("ПоДатам");
                }


                ArrayList arrayList = MeasurementUC.ConvertListToArray(finalResult);
                // The results are turned into an ArrayList and written with the report settings,
                // the directory from ReportParametersUC and the headers built above.
                DataTable table = ReportParametersUC.Grid_To_FileSelReportAutomatic(tq, arrayList, inFileSelPr,
                    ReportParametersUC.puthDirectory, headerCollumns);



                // The same table and file label are wrapped for the final report.
                ForFinalReport forFinalReport = ForFinalReport.CreateForFinalReport(tq, table, inFileSelPr);

                argument.metosCircularProgressBar(0, 1);
                return forFinalReport;
            }
            catch (SystemException er)
            {
                MessageBox.Show(er.Message + er.Source + er.StackTrace.ToString());
                return null;
            }
        }

        /// <summary>
        /// A report variant built like PresentationResultsSeg: names from the decoded column list,
        /// factors and units from the scale answer, and rows from the record answer, with three
        /// values multiplied.
        /// </summary>
        public static ForFinalReport PresentationResultsAutomaticOLD(List<AnswerResult> listAnswerResult, ArgumentListProfil argument, ManualSelectedReport tq)
        {
            try
            {
              
                if (listAnswerResult.Count == 0)
                {
                    argument.metosCircularProgressBar(0, 1);
                    return null;
                }

           
                List<string> decoderIndexs = new List<string>();

                List<string> lisAnalysisColumns = decoderClassid7.classid7(listAnswerResult);
                string nameValueIndex = String.Empty;
                string nameValueIndex2 = String.Empty;
                nameValueIndex = string.Empty;
            
                string strs = argument.obisKodForValue;
                List<AnswerResult> obisColoums = BasicClass.listAnswerResultObisKod(listAnswerResult, nameValueIndex);
                 
             

                AbstraсtDecoderClass decoder2;
                fabricaDecoderClass fabrica2 = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox);
                decoder2 = fabrica2.createSpecificCDecoder(0, 7);
                decoder2.createAllDictionary(); // подгружаем словарь
                string allAnswerR = string.Empty;
                foreach (var item in obisColoums)
                {
                    dgDecoderMetod decoderMetod = decoder2.MetodDecoder(nameValueIndex, 1);
                    string massive = BasicClass.massivByteToString(item.ReadAnswer);
                    string resultDecoder = decoderMetod(massive);
                    allAnswerR += resultDecoder;
                }


                List<string> columnsNames = DefinitionLibrary.BasicClass.listNameColumns(allAnswerR, 36);

                List<string> resultNames = new List<string>();
                foreach (var item in columnsNames)
                {
                    string[] valueRow = item.Split('$');
                    foreach (var str in valueRow)
                    {
                        string nameResilt = ClassFunctionDecoder.obisCodColumnsProfil(str);
                        if (!string.IsNullOrEmpty(nameResilt))
                        {
                            resultNames.Add(nameResilt);
                        }
                    }
                }

                // The value and scale answers are looked up under the two codes in argument
                // exactly as given.
                List<AnswerResult> obisColoumsValue = BasicClass.listAnswerResultObisKod(listAnswerResult, argument.obisKodForValue);
             

                List<AnswerResult> obisColoumsScale = BasicClass.listAnswerResultObisKod(listAnswerResult, argument.obisCodScaleProfile);
            

                List<string> scaleAnswerList = new List<string>();
                foreach (var item in obisColoumsScale)
                {
                    List<string> scaleAnswerList2 = ClassFunctionDecoder.seprationListValue(BasicClass.massivByteToString(item.ReadAnswer));
                    scaleAnswerList.AddRange(scaleAnswerList2);
                }

                List<string> scaleStringAll = new List<string>();

                List<double> koefBufferList = new List<double>(); // сюда попадают коэффциенты отображения

                //здесь заполняется массив коэффициентов умножения различных данные
                foreach (var item in scaleAnswerList)
                {
                    sbyte sParameter = (sbyte) BasicClass.HexToInt(item.Substring(2, 2));
                    double chislo = (1*Math.Pow(10, sParameter));
                    koefBufferList.Add(chislo);
                    string scaleStringlocal = decoderClassidG3.typeValuesForPhysicalUnits((int)BasicClass.HexToInt(item.Substring(6, 2)));
                    string scaleString = scaleStringlocal.Split(',')[0];
                    scaleStringAll.Add(scaleStringlocal);
                }

                List<string> indexAnswerString = new List<string>();
                foreach (var item in obisColoumsValue)
                {
                    string[] indexAnswerString0 = ClassFunctionDecoder.separationAnswer0702(BasicClass.massivByteToString(item.ReadAnswer)).Split('$');
                    foreach (var str in indexAnswerString0)
                    {
                        if (!string.IsNullOrEmpty(str))
                        {
                            indexAnswerString.Add(str);
                        }
                    }
                }

                List<ResultEvent> finalResult = new List<ResultEvent>();

                // The row decoder is chosen by field 1 of obisKodForValue, the OBIS code.
                dgresultEventForStringData метод = ClassFunctionDecoder
                    .metodResultEventForString(argument.obisKodForValue.Split(',')[1]);
                if (метод == null)
                {
                    MessageBox.Show("Не определен для данного OBIS кода метод декодирования", "ВНИМАНИЕ!!!");
                }
                else
                {
                    foreach (var item in indexAnswerString)
                    {
                        // Unlike PresentationResultsSeg, there is no per-row try here. A null row
                        // or a missing factor throws, and the outer catch then returns null for
                        // the whole report.
                        ResultEvent result = метод(item);
                        string mnogitel2 = (Convert.ToDouble(result.param2)*koefBufferList[2]).ToString();
                        result.param2 = mnogitel2; //Умножаем на коэффициент текущую мощность. нагрузки

                        string mnogitel3 = (Convert.ToDouble(result.param3)*koefBufferList[3]).ToString();
                        result.param3 = mnogitel3; //Умножаем на коэффициент кВАр потери. реактивной

                        string mnogitel4 = (Convert.ToDouble(result.param4)*koefBufferList[4]).ToString();
                        result.param4 = mnogitel4; //умножаем на коэффициент КВт потери с АЕ      
                        finalResult.Add(result);
                    }
                }

                
                string inFileSelPr = string.Empty;
                if (ReportParametersUC.SignReadProfil(tq) == 2)
                {
                    inFileSelPr = ("ПоЗаписям");
                }

                if (ReportParametersUC.SignReadProfil(tq) == 3)
                {
                    inFileSelPr = ("ПоДатам");
                }



                ArrayList arrayList = MeasurementUC.ConvertListToArray(finalResult);
                // This overload of Grid_To_FileSelReportAutomatic takes no header list.
                DataTable table = ReportParametersUC.Grid_To_FileSelReportAutomatic(tq, arrayList, inFileSelPr, ReportParametersUC.puthDirectory);
                ForFinalReport forFinalReport = ForFinalReport.CreateForFinalReport(tq, table, inFileSelPr);
                
                argument.metosCircularProgressBar(0, 1);
                return forFinalReport;
            }
            catch (SystemException er)
            {
                MessageBox.Show(er.Message + er.Source + er.StackTrace.ToString());
                argument.metosCircularProgressBar(0, 1);
                return null;
            }
        }

        /// <summary>
        /// Leaving the page while a read runs and no stop has been pressed shows a reminder. The
        /// read itself is not affected.
        /// </summary>
        private void Page_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            e.Handled = true;
            if (flagThread == 1)
            {
                if (stopThread == 0)
                {
                    MessageBox.Show("Необходимо предварительно остановить работающие потоки", "ВНИМАНИЕ!!!");
                }
            }
        }

        /// <summary>
        /// Passes the page's button name to the delegate that colours the button, when the delegate
        /// is set.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            if (argument.metodManagmentColorButton != null)
            {
                argument.metodManagmentColorButton(NameButton);
            }
        }

        /// <summary>
        /// The popup opens only when the grid has rows, so there is nothing to export from an empty
        /// grid.
        /// </summary>
        private void UIElement_OnMouseEnter(object sender, MouseEventArgs e)
        {
            if (dataGrid3.Items.Count > 0)
            {
                popup1.IsOpen = true;
            }
        }
        /// <summary>
        /// If no sheet collection can be created, the export is skipped.
        /// </summary>
        private void BtnExcel_OnClick(object sender, RoutedEventArgs e)
        {
            Sheets xlSheets = Event3ParamPage.CrerateExcelSheet(this.Title);
            if (xlSheets == null)
            {
                return;
            }

            Worksheet xlWorksheet = xlSheets.get_Item(1) as Worksheet;
            // The cast assumes the grid holds a List<ResultEvent>, as PresentationResults,
            // PresentationResultsSeg and PresentationResultsNew leave it.
            List<ResultEvent> listResult = (List<ResultEvent>)dataGrid3.Items.SourceCollection;
            Event3ParamPage.ExportToXLS(dataGrid3, xlWorksheet, listResult);
        }

        /// <summary>
        /// The grid as a whole is handed to the helper of SeasonCalendarPage, which writes it to a
        /// file.
        /// </summary>
        private void BtnTxtFile_OnClick(object sender, RoutedEventArgs e)
        {
            SeasonCalendarPage.copyDataGridToFile(dataGrid3);
        }

        private void BtnXmlFile_OnClick(object sender, RoutedEventArgs e)
        {
            Event3ParamPage.DataGridToXmlJournalEvent(dataGrid3);
        }

        #region Работа с dataGrid

        /// <summary
        /// Копирование в файл данных из dataGrid3 всех строк методом  CopyToDataTableAllRecord 
        /// /// </summary>
        private void TXTFile_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The table comes from ItemsSource, not from the rendered rows, so virtualized rows
            // also get their values. A null table means the grid has no source.
            DataTable table = this.CopyToDataTableAllRecord(dataGrid3);
            if (table == null)
            {
                return;
            }
            DateTimeManagmentPage.CopyDataTableToTxtFile(table);
        }

        /// <summary  
        /// Копирование в файл данных из dataGrid3 всех строк методом  CopyToDataTableAllRecord 
        /// /// </summary>
        private void XMLFile_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            DataTable table = this.CopyToDataTableAllRecord(dataGrid3);
            if (table == null)
            {
                return;
            }
            DateTimeManagmentPage.CopyDataTableToXMLFile(table);
        }

        /// <summary
        /// Копирование в файл данных из dataGrid3 всех строк методом  CopyToDataTableAllRecord 
        /// /// </summary>
        private void XLSFile_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            DataTable table = this.CopyToDataTableAllRecord(dataGrid3);
            if (table == null)
            {
                return;
            }

            // The Excel sheet gets the fixed title "Event3" here, while BtnExcel_OnClick uses the
            // page title.
            Sheets xlSheets = Event3ParamPage.CrerateExcelSheet("Event3");
            if (xlSheets == null)
            {
                return;
            }

            Worksheet xlWorksheet = xlSheets.get_Item(1) as Worksheet;

            DateTimeManagmentPage.ExportDateTableToXLS(table, xlWorksheet);
        }

        /// <summary>
        /// Копирование в файл данных из dataGrid3 только выделенных строки методом  CopyToDataTable 
        /// </summary>
        private void TXTFileSelRow_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Only the selected rows go to the table, in the order of SelectedItems.
            DataTable table = this.CopyToDataTable(dataGrid3);
            if (table == null)
            {
                return;
            }
            DateTimeManagmentPage.CopyDataTableToTxtFile(table);
        }

        /// <summary
        /// Копирование в файл данных из dataGrid3 только выделенных строки методом  CopyToDataTable 
        /// /// </summary>
        private void XMLFileSelRow_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            DataTable table = this.CopyToDataTable(dataGrid3);
            if (table == null)
            {
                return;
            }
            DateTimeManagmentPage.CopyDataTableToXMLFile(table);
        }

        /// <summary
        /// Копирование в файл данных из dataGrid3 только выделенных строки методом  CopyToDataTable 
        /// /// </summary>
        private void XLSFileSelRow_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            DataTable table = this.CopyToDataTable(dataGrid3);
            if (table == null)
            {
                return;
            }

            Sheets xlSheets = Event3ParamPage.CrerateExcelSheet("Event3");
            if (xlSheets == null)
            {
                return;
            }

            Worksheet xlWorksheet = xlSheets.get_Item(1) as Worksheet;

            DateTimeManagmentPage.ExportDateTableToXLS(table, xlWorksheet);
        }
        #endregion

        #region данные преобразованные к таблице в поток

        /// <summary>
        /// Копирование выделенных строк для всех выделенных строк 
        /// </summary>
        /// <returns></returns>
        public DataTable CopyToDataTable(DataGrid x)
        {
            // The table's columns come from the grid's columns, and cells are filled by index to
            // match them.
            DataTable table = DateTimeManagmentPage.CreateDataTable(x);

            // A SelectedIndex of −1 means nothing is selected, and the empty table is returned as
            // it is.
            if (x.SelectedIndex >= 0)
            {
                for (int i = 0; i <= x.SelectedItems.Count - 1; i++)
                {
                    // The columns the table has, in the ResultEvent field order (0 = commitTime),
                    // as CopyToDataTableAllRecord fills them.
                    ResultEvent resultData = (ResultEvent) x.SelectedItems[i];
                    DataRow row = table.NewRow();
                    for (int j = 0; j < table.Columns.Count; j++)
                        row[j] = BasicClass.CheckingUnicodeStringEvent(ResultEvent.EventIndexator(resultData, j));
                    table.Rows.Add(row);
                }
            }

            return table;
        }

        /// <summary>
        /// Копирования всех строк в файл. Ячейки пустые из davaGrid на момент копирования виртуализирвоаны
        /// </summary>
        /// <returns></returns>
        public DataTable CopyToDataTableAllRecord(DataGrid x)
        {
            // Copies every item of the grid source, whether or not it is currently shown on
            // screen.
            DataTable table = DateTimeManagmentPage.CreateDataTable(x);
            if (x == null)
            {
                return null;
            }

            // A grid that has never been filled, or was cleared, has no source. The method then
            // returns null, and the callers skip the export.
            if (x.ItemsSource == null)
            {
                return null;
            }

            // The source must be a List<ResultEvent>. Each cell j takes the field at index j of
            // ResultEvent, 0 being commitTime, passed through CheckingUnicodeStringEvent.
            List<ResultEvent> listResultData = (List<ResultEvent>)x.ItemsSource;

            for (int i = 0; i < listResultData.Count; i++)
            {
                DataRow row = table.NewRow();
                for (int j = 0; j < table.Columns.Count; j++)
                {
                    row[j] = BasicClass.CheckingUnicodeStringEvent(ResultEvent.EventIndexator(listResultData[i],j));
                }

                table.Rows.Add(row);
            }

            return table;
        }
        #endregion

        /// <summary>
        /// Marking the preview event handled keeps right-button presses from reaching the grid and
        /// its rows, so a right click does not change the selection.
        /// </summary>
        private void dataGrid3_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
