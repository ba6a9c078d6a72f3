using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Xml.Serialization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using TPLLibrary;
using DefinitionLibrary;
using DecoderLibrary;
using Excel = Microsoft.Office.Interop.Excel;
using Action = System.Action;
using System.Collections;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Forms.Integration;

namespace alsaVia
{
    /// <summary>
    /// Логика взаимодействия для DayProfilPage.xaml
    /// </summary>
    public partial class DayProfilPage : Page
    {
        /// <summary>
        /// Connection settings, delegates and OBIS strings shared by every read path on this page;
        /// the constructor requires it to be non-null.
        /// </summary>
        private ArgumentListProfil argument;
        /// <summary>
        /// Replaced with a fresh source before each manual read, so a Cancel from an earlier read
        /// does not carry over to the next one.
        /// </summary>
        CancellationTokenSource cancelTokenSource = new CancellationTokenSource();
        CancellationToken token;
        public string nameProfil { get; set; } = string.Empty;
        public string numberColumn = string.Empty;
        public string NumberElement = string.Empty;
        public string NameButton { get; set; } = string.Empty;
        /// <summary>
        /// Static and shared by every automatic report call. Those calls clear it before a read,
        /// and ResultProfilToTableAutomatic refills it with one "name(unit)" header per column.
        /// </summary>
        public static List<string> listDimension { get; set; } = new List<string>();
        List<ResultAnswerProfil> listResultProfil = new List<ResultAnswerProfil>();
        List<ResultAnswerProfil> listResultProfilToBuildGraph = new List<ResultAnswerProfil>();
        /// <summary>
        /// Capture period in seconds as read from attribute 4. It is -1 when the meter returned
        /// nothing, which blocks the date-range read.
        /// </summary>
        private int periodIntegration;
        /// <summary>
        /// Set to 1 while an asynchronous profile read is running. The record-range and date-range
        /// handlers refuse to start while it is above zero.
        /// </summary>
        private int flagThread;
        private int stopThread;
        /// <summary>
        /// Entries in use (attribute 7). The date-range read uses it only to decide whether a
        /// record estimate is possible.
        /// </summary>
        private int maxRecord;
        private List<string> nameColumnsToBuildGraph = new List<string>();


        /// <summary>
        /// Builds the page for one profile. It checks the association, reads the column count of
        /// the scaler profile, then reads attributes 4, 7 and 8 to fill the period and record
        /// labels.
        /// </summary>
        public DayProfilPage(ArgumentListProfil argument)
        {
            InitializeComponent();
            this.argument = argument;
            // obisCodScaleProfile is expected as "class,obis,attribute", so headerOBIS[1] is the
            // bare OBIS of the scaler profile. A string without a comma throws here.
            string[] headerOBIS = argument.obisCodScaleProfile.Split(',');

            BasisProfilUcD.LabelOBISProfilOK.Content = headerOBIS[1];
            BasisProfilUcD.LabelOBISProfil.Content = argument.obisKodForValue;

            string maxR = string.Empty;
            string allMaxRecord = string.Empty;
            BasisProfilUcD.LabelOBISProfilOK.Content = headerOBIS[1];
            int i = -1;
            if (argument.TestConnectProfil != null)
            {
                // A non-zero result means the association is not usable. The second call below
                // gives it one more try before the user is warned.
                i = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(i.ToString());
            }
            if (i != 0)
            {
                if (argument.ReconnectProfil != null)
                {
                    int result = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                    argument.metodAddItemListBox(result.ToString());
                    if (result != 0)
                    {
                        MessageBox.Show("Ассоциацию восстановить не удалось");
                    }
                }

            }


            // Column count of the scaler profile, as a one-byte hex string. It stays empty when
            // that read fails, and the record-range read is then refused.
            NumberElement = NumberElementProfilScale("07," + BasisProfilUcD.LabelOBISProfilOK.Content.ToString() + ",02");

            // Handlers are attached before the attribute read, so the buttons stay wired even if
            // the constructor returns early below.
            BasisProfilUcD.btnReadAttribut2.Click += btnReadAttribut2AD_OnClick;
            BasisProfilUcD.btnSelectiveRecord.Click += btnSelectiveRecordD_OnClick;
            BasisProfilUcD.btnSelectiveDateTimeRecord.Click += btnSelectiveDataD_OnClick;

            BasisProfilUcD.btnStopREad.Click += BtnStopReadD_Click;
            BasisProfilUcD.btnStopREad.PreviewMouseLeftButtonDown += BtnStopREad_PreviewMouseLeftButtonDown1;
            BasisProfilUcD.BtnSaveProodIntegrirov.Click += BtnSaveProodIntegrirov_Click;
            BasisProfilUcD.btnInitialazion.Click += initialProfil;

            string maskPeriodIntegr = string.Empty;
            // Returns null on an exchange exception, in which case the labels are left at their
            // defaults.
            List<AnswerResult> listAnswerResult = listResultReadID7atr4atr7();
            if (listAnswerResult != null)
            {
                foreach (var l in listAnswerResult)
                {
                    string[] param = l.WtriteCommand.describCommand.Split(',');
                    if (param.Length >= 3)
                    {
                        // The third field of describCommand is the class 7 attribute: 04 is the
                        // capture period, 07 is entries in use, 08 is profile entries.
                        if (param[2] == "04")
                        {
                            maskPeriodIntegr = decoderClassid7.analysis07_XX_04
                             (BasicClass.massivByteToString(l.ReadAnswer));
                            // The decoder reports a data-access error 04 as text. The object is
                            // treated as not implemented and the rest of the setup is skipped.
                            if (maskPeriodIntegr.IndexOf("Код ошибки 04") >= 0)
                            {
                                MessageBox.Show("Объект " + argument.obisKodForValue + " не реализован");
                                return;
                            }
                            if (!string.IsNullOrEmpty(maskPeriodIntegr))
                            {
                                if (!int.TryParse(maskPeriodIntegr, out periodIntegration))
                                {
                                    periodIntegration = -1;
                                }
                                analusisPeriodIntegr(maskPeriodIntegr);
                            }
                            else
                            {
                                periodIntegration = -1;
                            }


                        }

                        if (param[2] == "07")
                        {
                            maxR = decoderClassid7.analysis07_XX_04
                           (BasicClass.massivByteToString(l.ReadAnswer));

                            if (!string.IsNullOrEmpty(maxR))
                            {
                                // A non-numeric entries-in-use value leaves maxRecord at 0.
                                if (Int32.TryParse(maxR, out i))
                                {
                                    maxRecord = i;
                                }

                            }

                        }

                        if (param[2] == "08")
                        {
                            allMaxRecord = decoderClassid7.analysis07_XX_04
                                     (BasicClass.massivByteToString(l.ReadAnswer));
                        }

                    }
                }
            }
            else { return; }
            if (!string.IsNullOrEmpty(maxR))
            {
                // The label reads "inUse  (total)", for example "48  (480)". maxRecordAttribut
                // parses the part before the parenthesis.
                BasisProfilUcD.labelNumberRecordProfil.Content = maxR + "  (" + allMaxRecord + ")";
            }

            System.Windows.Controls.Label answerPI = new Label();
            answerPI.Margin = new Thickness(2, 2, 2, 2);

            if (!string.IsNullOrEmpty(maskPeriodIntegr))
            {
                if (int.TryParse(maskPeriodIntegr, out i))
                {
                    answerPI.Content = BasicClass.periodOfIntegration(Convert.ToInt32(maskPeriodIntegr));
                }
                else
                {
                    // A period that is not an integer is shown raw with a "$" prefix, so it cannot
                    // be mistaken for a number of seconds.
                    answerPI.Content = "$" + maskPeriodIntegr;
                }

            }
            else
            {
                // The text "-1" marks an unread period. The read handlers check for exactly this
                // text.
                answerPI.Content = "-1";
            }

            if (!string.IsNullOrEmpty(maskPeriodIntegr))
            {
                if (int.TryParse(maskPeriodIntegr, out i))
                {
                    BasisProfilUcD.labelPeriodIntegrir.Content =
                        BasicClass.periodOfIntegration(Convert.ToInt32(maskPeriodIntegr));
                }
                else
                {
                    BasisProfilUcD.labelPeriodIntegrir.Content = "$" + maskPeriodIntegr;
                }

            }
            else
            {
                BasisProfilUcD.labelPeriodIntegrir.Content = "-1";
            }

            BasisProfilUcD.BtnSaveProodIntegrirov.Visibility = Visibility.Hidden;
        }

        private void BtnSaveProodIntegrirov_Click(object sender, RoutedEventArgs e)
        {



        }
        /// <summary>
        /// Reads the profile attribute given in profilScale (type 07, attribute 02 of the scaler
        /// profile) and returns the column count reported in the first answer. It returns an empty
        /// string on failure.
        /// </summary>
        private string NumberElementProfilScale(string profilScale)
        {
            string NumberColumn = string.Empty;

            ClassTasks cs = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                    argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                    argument.numberOfAttempts, argument.nextReading);
            cs.ReconnectProfil = argument.ReconnectProfil;
            cs.TestConnectionProfil = argument.TestConnectProfil;
            try
            {
                // Parses the record label; the label still holds its initial content when this
                // runs from the constructor.
                cs.maxRecord = BasicClass.maxRecord07class(BasisProfilUcD.labelNumberRecordProfil.Content.ToString());
            }
            catch (SystemException exception)
            {
                MessageBox.Show(exception.Source + exception.Source + exception.StackTrace);
                BasisProfilUcD.ManagmentButton(true);
                return string.Empty;
            }

            cs.CircularProgress = argument.metosCircularProgressBar;
            List<string> obisCodProfil = new List<string>();
            List<string> answerReadColumns = new List<string>();
            List<string> answerReadEtalonProfil = new List<string>();
            answerReadColumns.Add("");
            answerReadEtalonProfil.Add("");
            obisCodProfil.Add(profilScale);
            List<stCommand> listCommand = new List<stCommand>();
            foreach (string command in obisCodProfil)
            {
                stCommand specificCommand = stCommand.createStCommand(command);
                listCommand.Add(specificCommand);
            }
            List<AnswerResult> listAnswerColumnScale = cs.executeFlowCmmandProfil(obisCodProfil, token);
            if (listAnswerColumnScale.Count > 0)
            {
                List<ColumnAnalusis> listColumn = new List<ColumnAnalusis>();
                string answer01 = string.Empty;
                foreach (AnswerResult answer in listAnswerColumnScale)
                {

                    ColumnAnalusis cl =
                        BasicClass.ColumnAnalusis02ScP(BasicClass.massivByteToString(answer.ReadAnswer));

                    if (cl == null) continue;

                    listColumn.Add(cl);
                    answer01 += cl.answer;
                }

                // Each column entry in the scaler answer starts with "0202" (a structure of two
                // elements), so the split count minus one gives the number of columns.
                int numberColumn1 = System.Text.RegularExpressions.Regex.Split(answer01, "0202").Length - 1;
                string a = BasicClass.intToHex1byte(numberColumn1);
                // The count comes from the first answer only. The count derived above is not used
                // for the return value.
                if (listColumn.Count > 0)
                {
                    NumberColumn = listColumn[0].numberColumns;
                }
            }
            return NumberColumn;
        }

        /// <summary>
        /// Writes a new capture period to the profile attribute in obisProfil, then rereads
        /// attributes 4, 7 and 8 to refresh the labels.
        /// </summary>
        private void SaveNewPeriod(string maskTxt, string obisProfil)
        {
            uint newPeriodIntegration = 0;
            try
            {
                newPeriodIntegration = Convert.ToUInt32(maskTxt);
            }
            catch (SystemException exception)
            {
                MessageBox.Show(exception.Message + exception.Source + exception.StackTrace);
                return;
            }
            // Only whole minutes are accepted. For example, 1800 passes and 90 is rejected.
            if (newPeriodIntegration % 60 != 0)
            {
                MessageBox.Show("Период интегрирования должен быть кратен 60", "внимание");
                return;
            }
            string message01 = "Внимание установить новый период интегрирования?";
            string message = "Профиль будет проинициализирован!!!";
            MessageBoxButton button1 = MessageBoxButton.YesNo;
            MessageBoxImage image = MessageBoxImage.Warning;
            // The meter reinitialises the profile when the period changes, so the user has to
            // confirm first.
            if (MessageBox.Show(message01, message, button1, image) == MessageBoxResult.No)
            {
                return;
            }

            string periodIntegr = string.Empty;
            string numberRecord = string.Empty;
            string numberAllRecord = string.Empty;
            int i = -1;
            if (argument.TestConnectProfil != null)
            {
                i = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(i.ToString());
            }
            if (i != 0)
            {
                if (argument.ReconnectProfil != null)
                {
                    int result = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                    argument.metodAddItemListBox(result.ToString());
                    if (result != 0)
                    {
                        MessageBox.Show("Ассоциацию восстановить не удалось");
                        return;
                    }

                }

            }

            List<string> attributToProfil07Class
                = new List<string>();
            List<stCommand> listCommand = new List<stCommand>();
            attributToProfil07Class.Add(obisProfil);

            foreach (string command in attributToProfil07Class)
            {
                stCommand specificCommand = stCommand.createStCommand(command);
                // Marks the command as a SET, with valueUanParameters as the encoded value.
                specificCommand.signSetParameters = 1;
                specificCommand.valueUanParameters
                    = "06" + BasicClass.intToHex4byte(newPeriodIntegration);
                listCommand.Add(specificCommand);
            }

            // A return of 2 means the association could not be restored, so nothing is sent.
            if (argument.supportCoonection() == 2)
            {
                MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                return;

            }

            List<Command> listCommand01 =
                CreateCommnadHDLC.createCommandForConnection(listCommand,
                    BasicClass.lastByteTypeFrame, argument.clientAdress, argument.serverAdress);
            var awaiter1 =
           new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox, argument.clientAdress,
           argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading)
            { CircularProgress = argument.metosCircularProgressBar, maxRecord = 5 }.
            executeFlowCmmandAsync(listCommand01).GetAwaiter();

            // Runs after the write completes and refreshes the period and record labels from a
            // fresh attribute read.
            awaiter1.OnCompleted(() =>
            {
                argument.metosCircularProgressBar(0, 1);
                List<AnswerResult> listAnswerC = listResultReadID7atr4atr7();
                if (listAnswerC == null) { return; }
                foreach (var l in listAnswerC)
                {
                    string[] param = l.WtriteCommand.describCommand.Split(',');
                    if (param.Length >= 3)
                    {
                        if (param[2] == "04")
                        {
                            periodIntegr = decoderClassid7.analysis07_XX_04
                                (BasicClass.massivByteToString(l.ReadAnswer));

                            if (!string.IsNullOrEmpty(periodIntegr))
                            {
                                periodIntegration = Convert.ToInt32(periodIntegr);
                            }
                            else
                            {
                                periodIntegration = -1;
                            }


                        }

                        if (param[2] == "07")
                        {
                            numberRecord = decoderClassid7.analysis07_XX_04
                            (BasicClass.massivByteToString(l.ReadAnswer));

                            if (!string.IsNullOrEmpty(numberRecord))
                            {
                                if (Int32.TryParse(numberRecord, out i))
                                {
                                    maxRecord = i;
                                }

                            }

                        }

                        if (param[2] == "08")
                        {
                            numberAllRecord = decoderClassid7.analysis07_XX_04
                                     (BasicClass.massivByteToString(l.ReadAnswer));
                        }
                    }
                }
                BasisProfilUcD.labelNumberRecordProfil.Content = numberRecord + "  (" + numberAllRecord + ")";

                System.Windows.Controls.Label answerPI = new Label();
                answerPI.Margin = new Thickness(2, 2, 2, 2);

                if (!string.IsNullOrEmpty(periodIntegr))
                {
                    answerPI.Content = BasicClass.periodOfIntegration(Convert.ToInt32(periodIntegr));
                }
                else
                {
                    answerPI.Content = "-1";
                }

                if (!string.IsNullOrEmpty(periodIntegr))
                {
                    BasisProfilUcD.labelPeriodIntegrir.Content =
                        BasicClass.periodOfIntegration(Convert.ToInt32(periodIntegr));
                }
                else
                {
                    BasisProfilUcD.labelPeriodIntegrir.Content =
                        "-1";
                }

            }
            );

        }

        private void BtnStopREad_PreviewMouseLeftButtonDown1(object sender, MouseButtonEventArgs e)
        {

        }

        /// <summary>
        /// Builds and sends the class 7 attribute reads for the current profile OBIS. The result is
        /// matched to attributes by the third field of describCommand. It returns null on an
        /// exception.
        /// </summary>
        private List<AnswerResult> listResultReadID7atr4atr7()
        {
            List<AnswerResult> listAnswerResult = new List<AnswerResult>();
            try
            {
                ClassTasks cs = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                          argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                          argument.numberOfAttempts, argument.nextReading);

                List<string> listAttributObis = new List<string>();
                List<string> listAttributObis1 = ClassDataString.paramProfileA47tr(
                        BasisProfilUcD.LabelOBISProfil.Content.ToString());

                List<stCommand> listCommand = new List<stCommand>();
                foreach (string command in listAttributObis1)
                {
                    stCommand specificCommand = stCommand.createStCommand(command);
                    listCommand.Add(specificCommand);
                }
                List<Command> listCommand1 =
                    CreateCommnadHDLC.createCommandForConnection(listCommand,
                    BasicClass.lastByteTypeFrame, argument.clientAdress, argument.serverAdress);
                return cs.executeFlowCmmand(listCommand1);

            }
            catch (SystemException e)
            {
                if (argument.metodAddItemListBox != null)
                {
                    argument.metodAddItemListBox(e.Message + e.Source + e.StackTrace + this.GetType() + System.Reflection.MethodBase.GetCurrentMethod().Name);
                }
                return null;
            }
        }

        private void analusisPeriodIntegr(string periodIntegr)
        {
        }

        /// <summary>
        /// Reads the whole profile: the capture-object list, the scaler profile values and buffer
        /// attribute 2, then fills the grid.
        /// </summary>
        private void btnReadAttribut2AD_OnClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // An empty or "-1" period means the profile attributes were never read, so the full
            // read is not attempted.
            if ((string.IsNullOrEmpty(BasisProfilUcD.labelPeriodIntegrir.Content.ToString())) ||
                  BasisProfilUcD.labelPeriodIntegrir.Content.ToString() == "-1")
            {
                argument.metosCircularProgressBar(0, 1);
                return;
            }

            BasisProfilUcD.ManagmentButton(false);
            cancelTokenSource = new CancellationTokenSource();
            token = cancelTokenSource.Token;
            argument.metosCircularProgressBar(0, 1);
            gcProfilD.ItemsSource = null;
            argument.metodClearListBox();

            int i = -1;
            if (argument.TestConnectProfil != null)
            {
                i = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(i.ToString());
            }
            if (i != 0)
            {
                if (argument.ReconnectProfil != null)
                {
                    int result = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                    argument.metodAddItemListBox(result.ToString());
                    if (result != 0)
                    {
                        MessageBox.Show("Ассоциацию восстановить не удалось");
                        BasisProfilUcD.ManagmentButton(true);
                        return;
                    }
                }

            }

            ClassTasks cs = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                        argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                        argument.numberOfAttempts, argument.nextReading);
            cs.ReconnectProfil = argument.ReconnectProfil;
            cs.TestConnectionProfil = argument.TestConnectProfil;
            // The factor of four on the record count is the same one used by every read path on
            // this page.
            cs.maxRecord = 4 * maxRecord;
            cs.CircularProgress = argument.metosCircularProgressBar;

            List<string> obisCodProfil = new List<string>();
            List<string> obisCodScaleProfil = new List<string>();
            List<string> obisProfil = new List<string>();
            obisCodProfil = ClassDataString.paramProfileLoad
                (BasisProfilUcD.LabelOBISProfil.Content.ToString());
            // Attribute 2 of the scaler profile gives the scaler and unit of each column.
            obisCodProfil.Add("07," + BasisProfilUcD.LabelOBISProfilOK.Content.ToString() + ",02");
            // Attribute 3 of the profile is the capture-object list that names the columns.
            obisCodScaleProfil.Add("07," + BasisProfilUcD.LabelOBISProfil.Content.ToString() + ",03");
            obisProfil.Add("07," + BasisProfilUcD.LabelOBISProfil.Content.ToString() + ",02");

            List<stCommand> listCommand = new List<stCommand>();
            foreach (string command in obisCodProfil)
            {
                stCommand specificCommand = stCommand.createStCommand(command);
                listCommand.Add(specificCommand);
            }

            flagThread = 1;
            stopThread = 0;
            argument.metodAddItemListBox(DateTime.Now.ToString() + " Начало измрений");
            CancellationToken readToken = token;
            var awaiter =
                cs.executeFlowCmmandProfil3ArgumentaAsync(obisCodProfil, obisCodScaleProfil, obisProfil, token).
                GetAwaiter();

            // Continues on the captured context once the asynchronous exchange ends. The busy
            // flags are cleared before the result is examined.
            awaiter.OnCompleted(() =>
            {
                // After a Stop the received data is dropped, which matches the Stop prompt
                // that says nothing will be shown; Stop has already reset the flags and buttons.
                if (readToken.IsCancellationRequested) { return; }
                flagThread = 0;
                stopThread = 0;
                try
                {
                    List<AnswerResult> listAnswerResultprofil = awaiter.GetResult();
                    argument.metodAddItemListBox(DateTime.Now.ToString() + " Начало обработки данных");
                    if (listAnswerResultprofil.Count == 0)
                    {
                        argument.metosCircularProgressBar(0, 1);
                        flagThread = 0;
                        stopThread = 0;
                        BasisProfilUcD.ManagmentButton(true);
                        return;
                    }
                    // Meters with firmware below 53 answer in the format ResultProfilToTable
                    // parses directly. Newer firmware is first reshaped by
                    // ConvertStm32ToParticular.
                    if (BasicClass.vesionMetrPO < 53)
                    {
                        ResultProfilToTable(listAnswerResultprofil);
                        // The graph is redrawn only if its tab is open. Otherwise it is built when
                        // the tab is selected.
                        if (TabControlVAGD.SelectedIndex == 2)
                        {
                            BuildGraph();
                        }

                    }
                    else
                    {
                        List<AnswerResult> par = BasicClass.ConvertStm32ToParticular(listAnswerResultprofil,
                            "07,01.00.94.07.02.255,02", "07," + BasisProfilUcD.LabelOBISProfil.Content.ToString() + ",02",
                            "07," + BasisProfilUcD.LabelOBISProfil.Content.ToString() + ",03");
                        ResultProfilToTable(par);
                    }

                    BasisProfilUcD.ManagmentButton(true);
                }
                catch (SystemException exception)
                {
                    MessageBox.Show(exception.Message + exception.Source + exception.StackTrace);
                    flagThread = 0;
                    stopThread = 0;
                    BasisProfilUcD.ManagmentButton(true);
                }
            }
            );
        }

        /// <summary>
        /// Synchronous full read for automatic reports. The token's source is local, so this read
        /// cannot be cancelled from outside.
        /// </summary>
        public static ForFinalReport btnReadAttribut2AD_OnClickAutomatic(ArgumentListProfil argument, ManualSelectedReport tq)
        {
            CancellationTokenSource cancelTokenSource = new CancellationTokenSource();
            CancellationToken token = cancelTokenSource.Token;
            argument.metosCircularProgressBar(0, 1);
            argument.metodClearListBox();


            ClassTasks cs = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                        argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                        argument.numberOfAttempts, argument.nextReading);


            // A fixed record bound is used here because the automatic path reads no attributes
            // first.
            cs.maxRecord = 492;

            cs.CircularProgress = argument.metosCircularProgressBar;
            List<string> obisCodProfil = new List<string>();
            obisCodProfil.Add(argument.obisKodForValue);
            obisCodProfil.Add(argument.obisCodScaleProfile);

            List<stCommand> listCommand = new List<stCommand>();
            foreach (string command in obisCodProfil)
            {
                stCommand specificCommand = stCommand.createStCommand(command);
                listCommand.Add(specificCommand);
            }

            try
            {
                List<resultRead> resultReadCommandProfil = new List<resultRead>();
                var awaiter =
                        cs.executeFlowCmmandProfil(obisCodProfil, token);

                if (token.IsCancellationRequested)
                {
                    argument.metosCircularProgressBar(0, 1);
                    return null;
                }
                else
                {
                    if (awaiter.Count == 0)
                    {
                        argument.metosCircularProgressBar(0, 1);
                        return null;
                    }
                    ForFinalReport ft = ResultProfilToTableAutomatic(awaiter, argument, tq);
                    argument.metosCircularProgressBar(0, 1);
                    return ft;
                }
            }
            catch (SystemException exception)
            {
                if (argument.metodAddItemListBox != null)
                {
                    argument.metodAddItemListBox(exception.Message + exception.Source + exception.StackTrace);
                }
                return null;
            }


        }
        /// <summary>
        /// Cancellable variant of the automatic full read. It checks the token before the exchange,
        /// after it and again after decoding.
        /// </summary>
        public static ForFinalReport btnReadAttribut2AD_OnClickAutomatic(ArgumentListProfil argument, ManualSelectedReport tq,
            CancellationToken token)
        {
            if (token.IsCancellationRequested)
            {
                argument.metosCircularProgressBar(0, 1);
                return null;
            }
            else
            {
                argument.metosCircularProgressBar(0, 1);
                // listDimension is static, so it is cleared before decoding to keep earlier
                // reports' headers out of this one.
                listDimension.Clear();
                argument.metodClearListBox();

                ClassTasks cs = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                            argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                            argument.numberOfAttempts, argument.nextReading);

                cs.maxRecord = 492;
                cs.CircularProgress = argument.metosCircularProgressBar;
                List<string> obisCodProfil = new List<string>();
                List<string> obisScaleProfil = new List<string>();
                List<string> obisProfil = new List<string>();
                string obisCommand2 = string.Empty;
                string[] param = argument.obisKodForValue.Split(',');
                // Attribute 3 of the value profile supplies the column names.
                obisCommand2 = "07," + param[1] + ",03";
                obisCodProfil.Add(argument.obisKodForValue);
                obisScaleProfil.Add(argument.obisCodScaleProfile);
                obisProfil.Add(obisCommand2);


                List<stCommand> listCommand = new List<stCommand>();
                foreach (string command in obisCodProfil)
                {
                    stCommand specificCommand = stCommand.createStCommand(command);
                    listCommand.Add(specificCommand);
                }

                try
                {
                    List<AnswerResult> listAnser = cs.executeFlowCmmandProfil3Argumenta(obisCodProfil, obisScaleProfil, obisProfil, token);
                    // The conversion is applied here regardless of the firmware version.
                    listAnser = BasicClass.ConvertStm32ToParticular(listAnser, obisCodProfil[0], obisScaleProfil[0], obisProfil[0]);
                    if (token.IsCancellationRequested)
                    {
                        argument.metosCircularProgressBar(0, 1);
                        return null;
                    }
                    else
                    {
                        if (listAnser.Count == 0)
                        {
                            argument.metosCircularProgressBar(0, 1);
                            return null;
                        }
                        ForFinalReport forFinalReport = ResultProfilToTableAutomatic(listAnser, argument, tq);
                        if (token.IsCancellationRequested)
                        {
                            argument.metosCircularProgressBar(0, 1);
                            return null;
                        }
                        argument.metosCircularProgressBar(0, 1);
                        return forFinalReport;
                    }
                }
                catch (SystemException exception)
                {
                    if (argument.metodAddItemListBox != null) { argument.metodAddItemListBox(exception.Message + exception.Source + exception.StackTrace); }
                    return null;

                }
            }


        }
        /// <summary>
        /// Reads records firstRecord..lastRecord by selective access by entry.
        /// </summary>
        private void btnSelectiveRecordD_OnClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // NumberElement is the last column index sent in the selector. Without it the request
            // cannot be built.
            if (string.IsNullOrEmpty(NumberElement))
            {
                MessageBox.Show("Не определено количество столбцов в профиле.Селективное чтение невозможно", "Внимание!!!");
                return;
            }

            if ((string.IsNullOrEmpty(BasisProfilUcD.labelPeriodIntegrir.Content.ToString())) ||
               BasisProfilUcD.labelPeriodIntegrir.Content.ToString() == "-1")
            {
                argument.metosCircularProgressBar(0, 1);
                return;
            }

            if (flagThread > 0)
            {
                MessageBox.Show("Поток на измерение уже запущен", "ВНИМАНИЕ!!!");
                return;
            }
            BasisProfilUcD.ManagmentButton(false);
            cancelTokenSource = new CancellationTokenSource();
            token = cancelTokenSource.Token;
            argument.metosCircularProgressBar(0, 1);
            int firstRecord = 0, lastRecord = 0;
            try
            {
                firstRecord = Convert.ToInt32(BasisProfilUcD.beginNumberRecord.Text);
                lastRecord = Convert.ToInt32(BasisProfilUcD.endNumberRecord.Text);
            }
            catch (SystemException exception)
            {
                MessageBox.Show(exception.Message + exception.Source + exception.StackTrace);
                BasisProfilUcD.ManagmentButton(true);
                return;
            }

            gcProfilD.ItemsSource = null;
            argument.metodClearListBox();
            int i = -1;
            if (argument.TestConnectProfil != null)
            {
                i = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(i.ToString());
            }
            if (i != 0)
            {
                if (argument.ReconnectProfil != null)
                {
                    int result = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                    argument.metodAddItemListBox(result.ToString());
                    if (result != 0)
                    {
                        MessageBox.Show("Ассоциацию восстановить не удалось");
                        BasisProfilUcD.ManagmentButton(true);
                        return;
                    }

                }

            }

            ClassTasks cs = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                        argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                        argument.numberOfAttempts, argument.nextReading);
            try
            {
                // For example, records 10..58 give a span of 48, so cs.maxRecord is 192.
                int differencceRecord = lastRecord - firstRecord;
                cs.maxRecord = 4 * differencceRecord;
            }
            catch (SystemException exception)
            {
                MessageBox.Show(exception.Source + exception.Source + exception.StackTrace);
                BasisProfilUcD.ManagmentButton(true);
                return;
            }
            cs.CircularProgress = argument.metosCircularProgressBar;
            List<string> obisCodProfil = new List<string>();
            List<string> obisCodScaleProfil = new List<string>();
            List<string> obisProfil = new List<string>();
            obisCodProfil = ClassDataString.paramProfileLoad
                (BasisProfilUcD.LabelOBISProfil.Content.ToString());
            obisCodProfil.Add("07," + BasisProfilUcD.LabelOBISProfilOK.Content.ToString() + ",02");
            obisCodScaleProfil.Add("07," + BasisProfilUcD.LabelOBISProfil.Content.ToString() + ",03");
            // Entry descriptor as a structure of four elements: from and to entry as 32-bit
            // unsigned, then from and to column as 16-bit unsigned.
            string command090c = "020406";
            // Eight hex digits, that is 4 bytes. For example, record 1 becomes "00000001".
            string fRecord = BasicClass.IntToHexLength(firstRecord, 8);
            string lRecord = BasicClass.IntToHexLength(lastRecord, 8);
            // The columns run from 1 to NumberElement, so every column is requested.
            command090c += fRecord + "06" + lRecord + "120001 1200" + NumberElement;
            // The "$02$" part carries the access selector (2, by entry) followed by its parameters
            // for the GET.
            string obisCommand2 = "07," + BasisProfilUcD.LabelOBISProfil.Content.ToString() + ",02$02$" + command090c;
            obisProfil.Add(obisCommand2);


            List<stCommand> listCommand = new List<stCommand>();
            foreach (string command in obisCodProfil)
            {
                stCommand specificCommand = stCommand.createStCommand(command);
                listCommand.Add(specificCommand);
            }

            flagThread = 1;
            stopThread = 0;
            CancellationToken readToken = token;
            var awaiter =
                cs.executeFlowCmmandProfil3ArgumentaAsync(obisCodProfil, obisCodScaleProfil, obisProfil, token).
                GetAwaiter();

            awaiter.OnCompleted(() =>
            {
                // After a Stop the received data is dropped, which matches the Stop prompt
                // that says nothing will be shown; Stop has already reset the flags and buttons.
                if (readToken.IsCancellationRequested) { return; }
                try
                {
                    List<resultRead> resultReadCommandProfil = new List<resultRead>();
                    List<AnswerResult> listAnswerResult = awaiter.GetResult();
                    if (listAnswerResult.Count == 0)
                    {
                        argument.metosCircularProgressBar(0, 1);
                        flagThread = 0;
                        stopThread = 0;
                        BasisProfilUcD.ManagmentButton(true);
                        return;
                    }
                    argument.metosCircularProgressBar(0, 1);
                    if (BasicClass.vesionMetrPO < 53)
                    {
                        ResultProfilToTable(listAnswerResult);
                        if (TabControlVAGD.SelectedIndex == 2)
                        {
                            BuildGraph();
                        }

                    }
                    else
                    {
                        List<AnswerResult> par = BasicClass.ConvertStm32ToParticular(listAnswerResult,
                            "07,01.00.94.07.02.255,02", "07," + BasisProfilUcD.LabelOBISProfil.Content.ToString() + ",02",
                            "07," + BasisProfilUcD.LabelOBISProfil.Content.ToString() + ",03");
                        ResultProfilToTable(par);
                    }

                    BasisProfilUcD.ManagmentButton(true);
                }
                catch (SystemException exception)
                {
                    MessageBox.Show(exception.Message + exception.Source + exception.StackTrace);
                    flagThread = 0;
                    stopThread = 0;
                    argument.metosCircularProgressBar(0, 1);
                    BasisProfilUcD.ManagmentButton(true);
                    return;
                }
            }
            );
        }
        /// <summary>
        /// Automatic record-range read with a fixed to-column of 9 in the selector.
        /// </summary>
        public static ForFinalReport btnSelectiveRecordD_OnClickAutomatic(ArgumentListProfil argument, ManualSelectedReport tq)
        {
            CancellationTokenSource cancelTokenSource = new CancellationTokenSource();
            CancellationToken token = cancelTokenSource.Token;

            argument.metosCircularProgressBar(0, 1);


            int firstRecord = 0, lastRecord = 0;
            firstRecord = Convert.ToInt32(tq.startNumberRecord);
            lastRecord = Convert.ToInt32(tq.endNumberRecord);

            argument.metodClearListBox();


            ClassTasks cs = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                        argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                        argument.numberOfAttempts, argument.nextReading);

            int differencceRecord = lastRecord - firstRecord;
            cs.maxRecord = 4 * differencceRecord;

            cs.CircularProgress = argument.metosCircularProgressBar;
            List<string> obisCodProfil = new List<string>();
            List<string> obisCodScaleProfil = new List<string>();
            List<string> obisProfil = new List<string>();

            string command090c = "020406";
            string fRecord = BasicClass.IntToHexLength(firstRecord, 8);
            string lRecord = BasicClass.IntToHexLength(lastRecord, 8);
            // The to-column is fixed at 9 here, unlike the cancellable variant, which reads the
            // count from the meter.
            command090c += fRecord + "06" + lRecord + "120001120009";
            string obisCommand2F = argument.obisKodForValue
                + "$02$" + command090c;

            obisCodProfil.Add(obisCommand2F);

            obisCodScaleProfil.Add(argument.obisCodScaleProfile);

            List<stCommand> listCommand = new List<stCommand>();
            foreach (string command in obisCodProfil)
            {
                stCommand specificCommand = stCommand.createStCommand(command);
                listCommand.Add(specificCommand);
            }


            try
            {
                List<resultRead> resultReadCommandProfil = new List<resultRead>();
                List<AnswerResult> listAnswerResult = cs.executeFlowCmmandProfil3Argumenta(obisCodProfil, obisCodScaleProfil, obisProfil, token);

                if (token.IsCancellationRequested)
                {
                    argument.metosCircularProgressBar(0, 1);
                    return null;
                }
                else
                {
                    if (listAnswerResult.Count == 0)
                    {
                        argument.metosCircularProgressBar(0, 1);
                        return null;
                    }
                    ForFinalReport forFinalReport = ResultProfilToTableAutomatic(listAnswerResult, argument, tq);
                    argument.metosCircularProgressBar(0, 1);
                    return forFinalReport;

                }
            }
            catch (SystemException exception)
            {
                if (argument.metodAddItemListBox != null) { argument.metodAddItemListBox(exception.Message + exception.Source + exception.StackTrace); }
                return null;
            }

        }

        /// <summary>
        /// Cancellable automatic record-range read. It first asks the meter for the column count of
        /// the scaler profile so the selector covers every column.
        /// </summary>
        public static ForFinalReport btnSelectiveRecordD_OnClickAutomatic(ArgumentListProfil argument,
            ManualSelectedReport tq, CancellationToken token)
        {
            if (token.IsCancellationRequested)
            {
                argument.metosCircularProgressBar(0, 1);
                return null;
            }

            string NumberElement = CommercialProfilPage.NumberElementProfilScale(argument, argument.obisCodScaleProfile);

            argument.metosCircularProgressBar(0, 1);

            int firstRecord = 0, lastRecord = 0;
            firstRecord = Convert.ToInt32(tq.startNumberRecord);
            lastRecord = Convert.ToInt32(tq.endNumberRecord);
            argument.metodClearListBox();


            ClassTasks cs = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                        argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                        argument.numberOfAttempts, argument.nextReading);

            int differencceRecord = lastRecord - firstRecord;
            cs.maxRecord = 4 * differencceRecord;

            List<string> obisCodProfil = new List<string>();
            List<string> obisCodScaleProfil = new List<string>();
            List<string> obisProfil = new List<string>();

            cs.CircularProgress = argument.metosCircularProgressBar;

            string obisCommand2 = string.Empty;
            string[] param = argument.obisKodForValue.Split(',');
            obisCommand2 = "07," + param[1] + ",03";

            obisCodScaleProfil.Add(argument.obisCodScaleProfile);

            string command090c = "020406";
            string fRecord = BasicClass.IntToHexLength(firstRecord, 8);
            string lRecord = BasicClass.IntToHexLength(lastRecord, 8);
            // Same entry descriptor as the manual read: from-column 1 to the column count just
            // read.
            command090c += fRecord + "06" + lRecord + "1200011200" + NumberElement;
            string obisCommand2F = argument.obisKodForValue
                + "$02$" + command090c;

            obisCodProfil.Add(obisCommand2F);

            obisProfil.Add(obisCommand2);

            List<stCommand> listCommand = new List<stCommand>();
            foreach (string command in obisCodProfil)
            {
                stCommand specificCommand = stCommand.createStCommand(command);
                listCommand.Add(specificCommand);
            }

            try
            {
                List<resultRead> resultReadCommandProfil = new List<resultRead>();
                List<AnswerResult> listAnswerResult = cs.executeFlowCmmandProfil3Argumenta(obisCodProfil, obisCodScaleProfil, obisProfil, token);

                if (token.IsCancellationRequested)
                {
                    argument.metosCircularProgressBar(0, 1);
                    return null;
                }
                else
                {
                    if (listAnswerResult.Count == 0)
                    {
                        argument.metosCircularProgressBar(0, 1);
                        return null;
                    }
                    ForFinalReport forFinalReport = ResultProfilToTableAutomatic(listAnswerResult, argument, tq);
                    argument.metosCircularProgressBar(0, 1);
                    if (token.IsCancellationRequested)
                    {
                        argument.metosCircularProgressBar(0, 1);
                        return null;
                    }
                    return forFinalReport;

                }

            }
            catch (SystemException exception)
            {
                MessageBox.Show(exception.Message + exception.Source + exception.StackTrace, "LoadProfilePage");
                argument.metosCircularProgressBar(0, 1);
                return null;
            }


        }

        /// <summary>
        /// Decodes a profile into fixed param1..param8 columns. The current reads go through
        /// ResultProfilToTable instead.
        /// </summary>
        private void ResultProfilToTableOLd(List<AnswerResult> listAnswerResult)
        {
            List<string> answerReadProfil = new List<string>();
            List<string> result0x = new List<string>();
            List<string> result07 = decoderClassid7.classid7(listAnswerResult);
            string obisKodNameColumns = string.Empty;
            string obisKodCaptureValue = string.Empty;
            obisKodNameColumns = decoderClassid7.obisKodNameColumns(result07);
            obisKodCaptureValue = decoderClassid7.obisCaptureValue(result07,
                BasisProfilUcD.LabelOBISProfil.Content.ToString());
            List<AnswerResult> listAnswerResultNameColumns = BasicClass.listAnswerResultObisKod(listAnswerResult,
                    "07," + "01.00.98.02.00.255" + ",03");
            var fdc = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox);
            AbstraсtDecoderClass adc = fdc.createSpecificCDecoder(0, 7);
            adc.createAllDictionary();
            foreach (var columns in listAnswerResultNameColumns)
            {
                dgDecoderMetod dg = adc.MetodDecoder(obisKodNameColumns, 1);
                string READ = BasicClass.massivByteToString(columns.ReadAnswer);
                string res07 = dg(READ);
                answerReadProfil.Add(res07);
            }
            List<string> obisCodScaleP = new List<string>();
            foreach (var s in answerReadProfil)
            {
                foreach (var s1 in s.Split('$'))
                {
                    string obiskod20 = ClassFunctionDecoder.obisCodColumnsProfil(s1);
                    if (!string.IsNullOrEmpty(obiskod20))
                    {
                        obisCodScaleP.Add(obiskod20);
                    }


                }

            }

            List<string> obisCodScaleP2 = new List<string>();
            foreach (string st in obisCodScaleP)
            {
                string[] param = st.Split(',');
                if (param.Length >= 3)
                {
                    if (param[0] == "03")
                    {
                        string s = param[0] + "," + param[1] + ",03";
                        obisCodScaleP2.Add(s);
                    }
                    else
                    {
                        obisCodScaleP2.Add(st);
                    }
                }
            }
            List<string> readAnswataMask = new List<string>();
            foreach (string s in obisCodScaleP2)
            {
                int classid = 0;
                string[] param = s.Split(',');
                if (param.Length >= 3)
                {
                    classid = Convert.ToInt32(param[0]);
                    AbstraсtDecoderClass buffer1 = fdc.createSpecificCDecoder(0, classid);
                    buffer1.createAllDictionary();
                    if (buffer1 != null)
                    {
                        string answerScale =
                            buffer1.metodNameParametersToMetod(s, 1);
                        readAnswataMask.Add(answerScale);
                    }
                }
            }

            nameColumnsToTextBoxProfilD(obisCodScaleP);

            List<string> result20Seven = new List<string>();
            List<AnswerResult> listAnswerResultValue = BasicClass.listAnswerResultObisKod(listAnswerResult,
                    obisKodCaptureValue);
            List<string> res2x = new List<string>();

            foreach (AnswerResult answerResult in listAnswerResultValue)
            {
                res2x.Add(BasicClass.massivByteToString(answerResult.ReadAnswer));
            }
            List<string> sepr160302 = new List<string>();
            foreach (var answerResult in listAnswerResultValue)
            {
                string ss = ClassFunctionDecoder.separationAnswer0702Month(BasicClass.massivByteToString(answerResult.ReadAnswer));
                sepr160302.Add(ss);
            }
            List<string> sepr20172 = new List<string>();
            foreach (string s in sepr160302)
            {
                List<string> param = ClassFunctionDecoder.separationValueColumnsLoadProfilMonth(s);
                sepr20172.AddRange(param);
            }
            List<AnswerResult> listAnswerResult5270404 = BasicClass.listAnswerResultObisKod(listAnswerResult,
                    "07," + BasisProfilUcD.LabelOBISProfilOK.Content.ToString() + ",02");
            List<string> separatationMask = new List<string>();
            foreach (var answerResult in listAnswerResult5270404)
            {
                List<string> value = ClassFunctionDecoder.seprationListValue(
                    BasicClass.massivByteToString(answerResult.ReadAnswer));
                separatationMask.AddRange(value);
            }
            List<string> mask = new List<string>();
            List<double> dMask = new List<double>();
            foreach (var s in separatationMask)
            {
                // The second byte of a scaler_unit entry is a signed power of ten. For example,
                // "FD" is -3, which gives a factor of 0.001.
                sbyte ssb = (sbyte)BasicClass.HexToInt(s.Substring(2, 2));
                double k1 = 1 * Math.Pow(10, ssb);
                dMask.Add(k1);
                string unit1 = decoderClassidG3.typeValuesForPhysicalUnits(
                    (int)BasicClass.HexToInt(s.Substring(6, 2)));
                string unit = unit1.Split(',')[0];
                mask.Add(unit1);
            }
            int i = 0;
            foreach (var s in readAnswataMask)
            {
                if (i >= mask.Count) break;
                DataGridTextColumn dataGridTextColumn = new DataGridTextColumn();
                if (i == 0)
                {
                    dataGridTextColumn.Header = s + "(" + mask[i].Split(',')[0] + " )";
                    dataGridTextColumn.Binding = new Binding("commitTime");
                    dataGridTextColumn.Binding.StringFormat = "0:dd.MM.yyyy HH:mm:ss";
                }
                if (i == 1)
                {
                    dataGridTextColumn.Header = s + "(" + mask[i].Split(',')[0] + " )";
                    dataGridTextColumn.Binding = new Binding("param1");
                }
                if (i == 2)
                {
                    dataGridTextColumn.Header = s + "(" + mask[i].Split(',')[0] + " )";
                    dataGridTextColumn.Binding = new Binding("param2");
                }

                if (i == 3)
                {
                    dataGridTextColumn.Header = s + "(" + mask[i].Split(',')[0] + " )";
                    dataGridTextColumn.Binding = new Binding("param3");
                }

                if (i == 4)
                {
                    dataGridTextColumn.Header = s + "(" + mask[i].Split(',')[0] + " )";
                    dataGridTextColumn.Binding = new Binding("param3");
                }

                if (i == 5)
                {
                    dataGridTextColumn.Header = s + "(" + mask[i].Split(',')[0] + " )";
                    dataGridTextColumn.Binding = new Binding("param4");
                }

                if (i == 6)
                {
                    dataGridTextColumn.Header = s + "(" + mask[i].Split(',')[0] + " )";
                    dataGridTextColumn.Binding = new Binding("param5");
                }

                if (i == 7)
                {
                    dataGridTextColumn.Header = s + "(" + mask[i].Split(',')[0] + " )";
                    dataGridTextColumn.Binding = new Binding("param6");
                }

                if (i == 8)
                {
                    dataGridTextColumn.Header = s + "(" + mask[i].Split(',')[0] + " )";
                    dataGridTextColumn.Binding = new Binding("param7");
                }

                if (i == 9)
                {
                    dataGridTextColumn.Header = s + "(" + mask[i].Split(',')[0] + " )";
                    dataGridTextColumn.Binding = new Binding("param8");
                }
                gcProfilD.Columns.Add(dataGridTextColumn);
                i++;
            }
            listResultProfil.Clear();
            listResultProfil = ClassFunctionDecoder.listValueProfil(sepr20172, dMask);
            gcProfilD.ItemsSource = listResultProfil;

            ReportParametersUC.Grid_To_File(gcProfilD, nameProfil, new dgDataGridToDataTable(MeasurementUC.CopyToDataTableDayProfil),
                string.Empty);

            argument.metosCircularProgressBar(0, 1);
            flagThread = 0;
            stopThread = 0;
        }

        /// <summary>
        /// Decodes one profile read into grid columns and rows. The steps are: scaler/unit per
        /// column, then column names from the capture-object list, then values split into rows.
        /// </summary>
        private void ResultProfilToTable(List<AnswerResult> listAnswerResult)
        {
            List<string> answerReadProfil = new List<string>();
            List<string> result0x = new List<string>();
            List<string> result07 = decoderClassid7.classid7(listAnswerResult);
            // The source, columns and graph series names are cleared first so that a re-read does
            // not append a second set of columns.
            gcProfilD.ItemsSource = null;
            gcProfilD.Columns.Clear();
            nameColumnsToBuildGraph.Clear();
            string obisKodNameColumns = string.Empty;
            string obisKodCaptureValue = string.Empty;
            List<ColumnAnalusis> result02 = new List<ColumnAnalusis>();
            string answer02 = string.Empty;
            obisKodNameColumns = decoderClassid7.obisKodNameColumns(result07);
            obisKodCaptureValue = decoderClassid7.obisCaptureValue(result07,
                BasisProfilUcD.LabelOBISProfil.Content.ToString());
            List<AnswerResult> listAnswerResult02 = BasicClass.listAnswerResultObisKod(listAnswerResult,
                  "07," + BasisProfilUcD.LabelOBISProfilOK.Content.ToString() + ",02");

            foreach (AnswerResult answer in listAnswerResult02)
            {

                ColumnAnalusis cl02 =
                    BasicClass.ColumnAnalusis02ScP(BasicClass.massivByteToString(answer.ReadAnswer));

                if (cl02 == null) continue;

                result02.Add(cl02);
                answer02 += cl02.answer;
            }
            // Each column's scaler_unit structure begins with "0202". After the split, each
            // non-empty chunk holds one column: the scaler at chars 2–3 and the unit code at chars
            // 6–7.
            string[] result02Sc = System.Text.RegularExpressions.Regex.Split(answer02, "0202");
            List<UnitScaleProfil> listScale02 = new List<UnitScaleProfil>();
            foreach (string str in result02Sc)
            {

                if (!string.IsNullOrEmpty(str))
                {
                    UnitScaleProfil uS = new UnitScaleProfil();
                    sbyte ssb1 = (sbyte)BasicClass.HexToInt(str.Substring(2, 2));
                    // For example, a scaler of -2 gives pow = 0.01, so a raw 12345 is shown as
                    // 123.45.
                    double k1 = 1 * Math.Pow(10, ssb1);
                    string unit = decoderClassidG3.typeValuesForPhysicalUnits(
                        (int)BasicClass.HexToInt(str.Substring(6, 2))).Split(',')[0];
                    uS.pow = k1;
                    uS.unit = unit;
                    listScale02.Add(uS);

                }

            }
            // The column count becomes one hex byte, used both in the row delimiter below and in
            // later selectors. For example, 9 columns give "09".
            NumberElement = BasicClass.intToHex1byte(listScale02.Count);
            //открываем profileScaler
            List<AnswerResult> listAnswerResult03 = BasicClass.listAnswerResultObisKod(listAnswerResult,
                      "07," + BasisProfilUcD.LabelOBISProfil.Content.ToString() + ",03");
            string answer03 = string.Empty;
            List<ColumnAnalusis> result03 = new List<ColumnAnalusis>();
            foreach (AnswerResult answer in listAnswerResult03)
            {

                ColumnAnalusis cl03 =
                    BasicClass.ColumnAnalusis03(BasicClass.massivByteToString(answer.ReadAnswer));

                if (cl03 == null) continue;

                result03.Add(cl03);
                answer03 += cl03.answer;
            }
            string numberColumn03 = result03[0].numberColumns;
            // Each capture-object definition is a structure of four elements ("0204"). The prefix
            // is put back before the definition is decoded to an OBIS string.
            string[] getColumns03 = System.Text.RegularExpressions.Regex.Split(answer03, "0204");
            List<string> obisCodScale = new List<string>();
            foreach (string s in getColumns03)
            {
                if (!string.IsNullOrEmpty(s))
                {
                    string oc = ClassFunctionDecoder.obisCodColumnsProfil("0204" + s);
                    obisCodScale.Add(oc);
                }

            }
            List<string> obisCodScale2 = new List<string>();
            foreach (string st in obisCodScale)
            {
                string[] param = st.Split(',');
                if (param.Length >= 3)
                {
                    // For class 3 registers the name is looked up on attribute 3, not on the
                    // captured attribute.
                    if (param[0] == "03")
                    {
                        string s = param[0] + "," + param[1] + ",03";
                        obisCodScale2.Add(s);
                    }
                    else
                    {
                        obisCodScale2.Add(st);
                    }
                }
            }
            nameColumnsToTextBoxProfilD(obisCodScale);
            fabricaDecoderClass fdc = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox);
            List<string> readAnswataMask = new List<string>();
            foreach (string s in obisCodScale2)
            {
                int classid = 0;
                string[] param = s.Split(',');
                if (param.Length >= 3)
                {
                    classid = Convert.ToInt32(param[0]);
                    AbstraсtDecoderClass buffer1 = fdc.createSpecificCDecoder(0, classid);
                    buffer1.createAllDictionary();
                    if (buffer1 != null)
                    {
                        string answerScale =
                            buffer1.metodNameParametersToMetod(s, 1);
                        // If no descriptive name is known, the raw "class,obis,attr" string is
                        // used as the header.
                        if (string.IsNullOrEmpty(answerScale))
                        {
                            readAnswataMask.Add(s);

                        }
                        else
                        {
                            readAnswataMask.Add(answerScale);
                        }

                    }


                }


            }

            AbstraсtDecoderClass adc07 = fdc.createSpecificCDecoder(0, 7);
            adc07.createAllDictionary();

            foreach (AnswerResult columns in listAnswerResult03)
            {
                dgDecoderMetod dg = adc07.MetodDecoder(obisKodNameColumns, 1);
                string READ = BasicClass.massivByteToString(columns.ReadAnswer);

                string res07 = dg(READ);
                answerReadProfil.Add(res07);
            }
            List<string> sum = new List<string>();
            int indexColumn = 0;
            foreach (string s1 in readAnswataMask)
            {
                string unit = string.Empty;
                string obisCodNameSc = s1;
                // A unit is appended only where a scaler exists at the same index. Columns beyond
                // the scaler list get the bare name.
                if (indexColumn < listScale02.Count
                    && !string.IsNullOrEmpty(listScale02[indexColumn].unit))
                {
                    unit = obisCodNameSc + "(" + listScale02[indexColumn].unit + ")";
                }
                else
                {
                    unit = obisCodNameSc;
                }
                DataGridTextColumn columns = new DataGridTextColumn();
                columns.Header = unit;
                if (CommercialProfilPage.DataTemplateCH(unit) != null)
                {
                    columns.HeaderTemplate = CommercialProfilPage.DataTemplateCH(unit);
                }
                // Column 0 is always the capture time. The other columns bind to property names
                // from NameColumnsIndexator.
                if (indexColumn == 0)
                {
                    columns.Binding = new Binding("commitTime");
                    columns.Binding.StringFormat = "{0:dd.MM.yyyy HH:mm:ss}";
                }
                if (indexColumn > 0)
                {
                    columns.Binding = new Binding(BasicClass.NameColumnsIndexator(indexColumn));
                }

                gcProfilD.Columns.Add(columns);
                nameColumnsToBuildGraph.Add(unit);
                indexColumn++;
            }
            List<AnswerResult> listAnswerResultValue
                = BasicClass.listAnswerResultObisKod(listAnswerResult, obisKodCaptureValue);
            List<ColumnAnalusis> result02Value = new List<ColumnAnalusis>();
            string answerValue = string.Empty;
            foreach (AnswerResult answer in listAnswerResultValue)
            {

                ColumnAnalusis clP =
                    BasicClass.ColumnAnalusis02ValueP(BasicClass.massivByteToString(answer.ReadAnswer));

                if (clP == null) continue;

                result02Value.Add(clP);
                answerValue += clP.answer;
            }
            // With no value data the grid keeps its headers and has no rows. The busy flags are
            // left as they are in this case.
            if (string.IsNullOrEmpty(answerValue)) { return; }




            string[] getValuesColumns
                = System.Text.RegularExpressions.Regex.Split(answerValue, "02" + NumberElement + "090C");
            List<string> answer02P = new List<string>();
            foreach (string s in getValuesColumns)
            {
                if (!string.IsNullOrEmpty(s))
                {
                    // The split removes the delimiter, so the octet-string tag and length are put
                    // back for SeparationAnswerProfil.
                    answer02P.Add("090C" + s);
                }
            }


            List<List<ValueFixed>> valuesParam =
                new List<List<ValueFixed>>();
            foreach (string s1 in answer02P)
            {
                List<ValueFixed> param = BasicClass.SeparationAnswerProfil(s1);
                valuesParam.Add(param);
            }

            List<ResultAnswerProfil> listResult =
                new List<ResultAnswerProfil>();
            foreach (List<ValueFixed> listValue in valuesParam)
            {
                ResultAnswerProfil rp
                    = decoderClassid7.ConvertFixedValueProfilValue(listValue, listScale02);

                listResult.Add(rp);
            }
            gcProfilD.ItemsSource = listResult;
            // The graph and the grid share this list, so BuildGraph shows exactly the rows in the
            // table.
            listResultProfilToBuildGraph = listResult;
            argument.metosCircularProgressBar(0, 1);
            flagThread = 0;
            stopThread = 0;

        }

        /// <summary>
        /// Variant that takes column names from segmented scaler-profile frames and relabels
        /// existing grid columns with units.
        /// </summary>
        private void ResultProfilToTableSeg(List<AnswerResult> listAnswerResult)
        {
            List<string> answerReadProfil = new List<string>();
            List<string> result0x = new List<string>();
            List<string> result07 = decoderClassid7.classid7(listAnswerResult);
            string obisKodNameColumns = string.Empty;
            string obisKodCaptureValue = string.Empty;
            obisKodNameColumns = decoderClassid7.obisKodNameColumns(result07);
            obisKodCaptureValue = decoderClassid7.obisCaptureValue(result07,
                BasisProfilUcD.LabelOBISProfil.Content.ToString());

            List<string> result02Sc
                = ColumnsSeg(BasicClass.listAnswerResultObisKod(listAnswerResult, "07,01.00.98.02.00.255,03"));


            List<string> obisCodScaleP = new List<string>();
            foreach (string s in result02Sc)
            {

                string obiskodColumns = ClassFunctionDecoder.obisCodColumnsProfilFixedValue(s);
                if (!string.IsNullOrEmpty(obiskodColumns))
                {
                    obisCodScaleP.Add(obiskodColumns);
                    if (obiskodColumns == "03,01.00.00.81.07.01.255,02")
                    {
                        MessageBox.Show("03,01.00.00.81.07.01.255,02");
                    }
                }

            }


            nameColumnsToTextBoxProfilD(obisCodScaleP);
            List<AnswerResult> listAnswerResultValue = BasicClass.listAnswerResultObisKod(listAnswerResult,
                        obisKodCaptureValue);

            List<AnswerResult> listAnswerResult1 = BasicClass.listAnswerResultObisKod(listAnswerResult,
                    "07," + BasisProfilUcD.LabelOBISProfilOK.Content.ToString() + ",02");
            List<string> sepr160302 = new List<string>();
            foreach (var answerResult in listAnswerResultValue)
            {
                string ss =
                    ClassFunctionDecoder.separationAnswer0702Month(BasicClass.massivByteToString(
                        answerResult.ReadAnswer));
                sepr160302.Add(ss);
            }
            List<string> sepr20172 = new List<string>();
            foreach (string s in sepr160302)
            {
                List<string> value = ClassFunctionDecoder.separationValueColumnsLoadProfilMonth(s);
                sepr20172.AddRange(value);
            }
            List<string> separatationMask = new List<string>();
            foreach (var answerResult in listAnswerResult1)
            {
                List<string> value = ClassFunctionDecoder.seprationListValue(
                    BasicClass.massivByteToString(answerResult.ReadAnswer));
                separatationMask.AddRange(value);
            }
            List<string> mask = new List<string>();
            List<double> dMask = new List<double>();
            foreach (var s in separatationMask)
            {
                sbyte ssb = (sbyte)BasicClass.HexToInt(s.Substring(2, 2));
                double k1 = 1 * Math.Pow(10, ssb);
                dMask.Add(k1);
                string unit1 = decoderClassidG3.typeValuesForPhysicalUnits(
                    (int)BasicClass.HexToInt(s.Substring(6, 2)));
                string unit = unit1.Split(',')[0];
                mask.Add(unit1);
            }
            // Relabelling touches columns 1..8, so the grid must already hold at least nine
            // columns.
            if (mask.Count > 7)
            {
                string headerColumns = gcProfilD.Columns[1].Header.ToString();
                headerColumns = headerColumns.Split('(')[0] + "(" + mask[1].Split(',')[0] + " )";
                gcProfilD.Columns[1].Header = headerColumns;

                string headerColumns2 = gcProfilD.Columns[2].Header.ToString();
                headerColumns2 = headerColumns2.Split('(')[0] + "(" + mask[2].Split(',')[0] + " )";
                gcProfilD.Columns[2].Header = headerColumns2;

                string headerColumns3 = gcProfilD.Columns[3].Header.ToString();
                headerColumns3 = headerColumns3.Split('(')[0] + "(" + mask[3].Split(',')[0] + " )";
                gcProfilD.Columns[3].Header = headerColumns3;

                string headerColumns4 = gcProfilD.Columns[4].Header.ToString();
                headerColumns4 = headerColumns4.Split('(')[0] + "(" + mask[4].Split(',')[0] + " )";
                gcProfilD.Columns[4].Header = headerColumns4;

                string headerColumns5 = gcProfilD.Columns[5].Header.ToString();
                headerColumns5 = headerColumns5.Split('(')[0] + "(" + mask[5].Split(',')[0] + " )";
                gcProfilD.Columns[5].Header = headerColumns5;

                string headerColumns6 = gcProfilD.Columns[6].Header.ToString();
                headerColumns6 = headerColumns6.Split('(')[0] + "(" + mask[6].Split(',')[0] + " )";
                gcProfilD.Columns[6].Header = headerColumns6;

                string headerColumns7 = gcProfilD.Columns[7].Header.ToString();
                headerColumns7 = headerColumns7.Split('(')[0] + "(" + mask[7].Split(',')[0] + " )";
                gcProfilD.Columns[7].Header = headerColumns7;

                string headerColumns8 = gcProfilD.Columns[8].Header.ToString();
                headerColumns8 = headerColumns8.Split('(')[0] + "(" + mask[8].Split(',')[0] + " )";
                gcProfilD.Columns[8].Header = headerColumns8;
            }
            else
            {
                flagThread = 0;
                stopThread = 0;
                MessageBox.Show("Не считан профиль масштаба для " + argument.obisCodScaleProfile
                    + "корректное декодирование невозможно ", "Внимание!!!");
            }


            listResultProfil.Clear();
            listResultProfil = ClassFunctionDecoder.listValueProfil(sepr20172, dMask);
            gcProfilD.ItemsSource = listResultProfil;

            ReportParametersUC.Grid_To_File(gcProfilD, nameProfil, new dgDataGridToDataTable(MeasurementUC.CopyToDataTableDayProfil),
                string.Empty);

            argument.metosCircularProgressBar(0, 1);
            flagThread = 0;
            stopThread = 0;
        }

        /// <summary>
        /// Joins the payload of several HDLC frames into one hex string and splits it into
        /// capture-object definitions. It removes every element from listAnswerResult, so the
        /// caller's list is empty afterwards.
        /// </summary>
        public static List<string> ColumnsSeg(List<AnswerResult> listAnswerResult)
        {
            List<string> resultColumns = new List<string>();
            int Index1 = 0;
            string answerRead3 = BasicClass.massivByteToString(listAnswerResult[0].ReadAnswer);
            answerRead3 = answerRead3.Replace(" ", "");
            // "E6E700" is the LLC header that opens the first frame of an APDU. Its position is
            // reused to skip headers in continuation frames.
            Index1 = answerRead3.IndexOf("E6E700");
            int vvv = answerRead3.IndexOf("02041200");
            int Index2 = vvv - 4;
            string result = string.Empty;
            int flagTWO = 0;

            // A second byte of A8 is the HDLC format field with the segmentation bit set, meaning
            // more frames of the same APDU follow.
            if ((Index1 > 0) && (answerRead3.Substring(2, 2) == "A8"))
            {
                flagTWO = 1;
            }

            // The last 6 hex characters of each frame are the 2-byte FCS and the closing flag.
            result += answerRead3.Substring(vvv, answerRead3.Length - vvv - 6);
            listAnswerResult.RemoveAt(0);
            while (listAnswerResult.Count > 0)
            {
                answerRead3 = BasicClass.massivByteToString(listAnswerResult[0].ReadAnswer);
                answerRead3 = answerRead3.Replace(" ", "");
                if ((answerRead3.IndexOf("E6E700") < 0) && (flagTWO > 0))
                {
                    if (flagTWO > 0)
                    {
                        answerRead3 = answerRead3.Substring(Index1, answerRead3.Length - Index1 - 6);
                    }


                    result += answerRead3;
                    listAnswerResult.RemoveAt(0);
                }

                if (answerRead3.IndexOf("E6E700") >= 0)
                {


                    answerRead3 = BasicClass.massivByteToString(listAnswerResult[0].ReadAnswer);
                    answerRead3 = answerRead3.Replace(" ", "");
                    if (answerRead3.Substring(2, 2) == "A8")
                    {
                        flagTWO = 1;
                    }
                    else
                    {
                        flagTWO = 0;
                    }
                    listAnswerResult.RemoveAt(0);

                    if (flagTWO == 0 && answerRead3.IndexOf("C402C101") >= 0)
                    {

                        // This skips past the data-block response tag and the block header that
                        // follows it (8 + 8 + 4 hex characters) to reach the raw data of a new
                        // block.
                        Index2 = answerRead3.IndexOf("C402C101") + 8 + 8 + 4;
                    }




                    answerRead3 = answerRead3.Substring(Index2, answerRead3.Length - Index2 - 6);

                    result += answerRead3;
                }


            }
            // The split is on the start of each capture-object definition (a structure of four,
            // with the class id as 16-bit unsigned).
            string[] sMaskSeg = System.Text.RegularExpressions.Regex.Split(result, "02041200");

            foreach (string s in sMaskSeg)
            {
                if (!string.IsNullOrEmpty(s))
                {
                    resultColumns.Add(s);
                }
            }
            return resultColumns;
        }

        /// <summary>
        /// сохранение массива профиля в каталоге отчёта
        /// </summary>
        /// <param name="listAnswerResult"></param>
        /// <param name="argument"></param>
        /// <param name="tq"></param>
        /// <returns></returns>
        public static ForFinalReport ResultProfilToTableAutomatic(List<AnswerResult> listAnswerResult, ArgumentListProfil argument, ManualSelectedReport tq)
        {

            string numberColumn = string.Empty;
            List<string> answerReadProfil = new List<string>();
            List<string> result07 = decoderClassid7.classid7(listAnswerResult);
            string obisKodNameColumns = string.Empty;
            string obisKodScale = string.Empty;
            obisKodNameColumns = decoderClassid7.obisKodNameColumns(result07);
            obisKodScale = argument.obisKodForValue;

            string[] param01 = obisKodScale.Split(',');
            // The capture-object list is attribute 3 of the value profile.
            string obisKodProfil = "07," + param01[1] + ",03";
            try
            {
                List<AnswerResult> listAnswerResult02 = BasicClass.listAnswerResultObisKod(listAnswerResult,
                      argument.obisCodScaleProfile);
                List<ColumnAnalusis> result02 = new List<ColumnAnalusis>();
                string answer02 = string.Empty;
                foreach (AnswerResult answer in listAnswerResult02)
                {

                    ColumnAnalusis cl02 =
                        BasicClass.ColumnAnalusis02ScP(BasicClass.massivByteToString(answer.ReadAnswer));

                    if (cl02 == null) continue;

                    result02.Add(cl02);
                    answer02 += cl02.answer;
                }
                string[] result02Sc = System.Text.RegularExpressions.Regex.Split(answer02, "0202");
                List<UnitScaleProfil> listScale02 = new List<UnitScaleProfil>();
                foreach (string str in result02Sc)
                {

                    if (!string.IsNullOrEmpty(str))
                    {
                        UnitScaleProfil uS = new UnitScaleProfil();
                        sbyte ssb1 = (sbyte)BasicClass.HexToInt(str.Substring(2, 2));
                        double k1 = 1 * Math.Pow(10, ssb1);
                        string unit = decoderClassidG3.typeValuesForPhysicalUnits(
                            (int)BasicClass.HexToInt(str.Substring(6, 2))).Split(',')[0];
                        uS.pow = k1;
                        uS.unit = unit;
                        listScale02.Add(uS);

                    }

                }
                //открываем profileScaler
                numberColumn = result02[0].numberColumns;
                List<AnswerResult> listAnswerResult03 = BasicClass.listAnswerResultObisKod(listAnswerResult,
                          obisKodProfil);
                string answer03 = string.Empty;
                List<ColumnAnalusis> result03 = new List<ColumnAnalusis>();
                foreach (AnswerResult answer in listAnswerResult03)
                {

                    ColumnAnalusis cl03 =
                        BasicClass.ColumnAnalusis03(BasicClass.massivByteToString(answer.ReadAnswer));

                    if (cl03 == null) continue;

                    result03.Add(cl03);
                    answer03 += cl03.answer;
                }

                string[] getColumns03 = System.Text.RegularExpressions.Regex.Split(answer03, "0204");
                List<string> obisCodScale = new List<string>();
                foreach (string s in getColumns03)
                {
                    if (!string.IsNullOrEmpty(s))
                    {
                        string oc = ClassFunctionDecoder.obisCodColumnsProfil("0204" + s);
                        obisCodScale.Add(oc);
                    }

                }
                List<string> obisCodScale2 = new List<string>();
                foreach (string st in obisCodScale)
                {
                    string[] param = st.Split(',');
                    if (param.Length >= 3)
                    {
                        if (param[0] == "03")
                        {
                            string s = param[0] + "," + param[1] + ",03";
                            obisCodScale2.Add(s);
                        }
                        else
                        {
                            obisCodScale2.Add(st);
                        }
                    }
                }
                fabricaDecoderClass fdc = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox);
                List<string> readAnswataMask = new List<string>();
                foreach (string s in obisCodScale2)
                {
                    int classid = 0;
                    string[] param = s.Split(',');
                    if (param.Length >= 3)
                    {
                        classid = Convert.ToInt32(param[0]);
                        AbstraсtDecoderClass buffer1 = fdc.createSpecificCDecoder(0, classid);
                        buffer1.createAllDictionary();
                        if (buffer1 != null)
                        {
                            string answerScale =
                                buffer1.metodNameParametersToMetod(s, 1);
                            readAnswataMask.Add(answerScale);
                        }
                    }


                }

                AbstraсtDecoderClass adc07 = fdc.createSpecificCDecoder(0, 7);
                adc07.createAllDictionary();

                foreach (AnswerResult columns in listAnswerResult03)
                {
                    dgDecoderMetod dg = adc07.MetodDecoder(obisKodNameColumns, 1);
                    string READ = BasicClass.massivByteToString(columns.ReadAnswer);

                    string res07 = dg(READ);
                    answerReadProfil.Add(res07);
                }
                int i = 0;
                foreach (string s1 in readAnswataMask)
                {
                    string obisCodNameSc = s1;
                    string s2 = string.Empty;
                    // Header generation stops at the last scaler, so listDimension never has more
                    // names than there are scaled columns.
                    if (i == listScale02.Count) { break; }
                    if (string.IsNullOrEmpty(listScale02[i].unit))
                    {

                        s2 = obisCodNameSc;

                    }

                    if (!string.IsNullOrEmpty(listScale02[i].unit))
                    {
                        s2 = obisCodNameSc + "(" + listScale02[i].unit + ")";
                    }

                    listDimension.Add(s2);
                    i++;
                }
                List<AnswerResult> listAnswerResultValue = BasicClass.listAnswerResultObisKod(listAnswerResult,
                        argument.obisKodForValue);
                List<ColumnAnalusis> result02Value =
                    new List<ColumnAnalusis>();
                string answerValue = string.Empty;
                foreach (AnswerResult answer in listAnswerResultValue)
                {

                    ColumnAnalusis clP =
                        BasicClass.ColumnAnalusis02ValueP(BasicClass.massivByteToString(answer.ReadAnswer));

                    if (clP == null) continue;

                    result02Value.Add(clP);
                    answerValue += clP.answer;
                }
                if (string.IsNullOrEmpty(answerValue)) { return null; }

                string[] getValuesColumns
                    = System.Text.RegularExpressions.Regex.Split(answerValue, "02" + numberColumn + "090C");
                List<string> answer02P = new List<string>();
                // If the delimiter is not found, the whole string is passed on as one row without
                // adding a prefix.
                if (getValuesColumns.Length > 1)
                {
                    foreach (string s in getValuesColumns)
                    {
                        if (!string.IsNullOrEmpty(s))
                        {
                            answer02P.Add("090C" + s);
                        }
                    }
                }
                else
                {
                    answer02P.Add(getValuesColumns[0]);
                }


                List<List<ValueFixed>> valuesParam =
                    new List<List<ValueFixed>>();
                foreach (string s1 in answer02P)
                {
                    List<ValueFixed> param = BasicClass.SeparationAnswerProfil(s1);
                    valuesParam.Add(param);
                }

                List<ResultAnswerProfil> listResult =
                    new List<ResultAnswerProfil>();
                foreach (List<ValueFixed> listValue in valuesParam)
                {
                    ResultAnswerProfil rp
                        = decoderClassid7.ConvertFixedValueProfilValue(listValue, listScale02);

                    listResult.Add(rp);
                }
                string methodSave = string.Empty;
                // Read mode 2 (by records) and mode 3 (by dates) select the label used for the
                // saved file.
                if (ReportParametersUC.SignReadProfil(tq) == 2)
                {
                    methodSave = "ПоЗаписям";
                }
                if (ReportParametersUC.SignReadProfil(tq) == 3)
                {
                    methodSave = "ПоДатам";
                }
                ArrayList arrayValue = MeasurementUC.ConvertListToArray(listResult);
                DataTable dataTable = ReportParametersUC.Grid_To_FileSelReportAutomatic(tq, arrayValue, methodSave, ReportParametersUC.puthDirectory);

                ForFinalReport forFinalReport = ForFinalReport.CreateForFinalReport(tq, dataTable, methodSave);
                argument.metosCircularProgressBar(0, 1);
                return forFinalReport;


            }
            catch (SystemException exception)
            {
                MessageBox.Show(exception.Message + exception.Source + exception.StackTrace);
                argument.metosCircularProgressBar(0, 1);
                return null;

            }

        }


        /// <summary>
        /// Reads the records between two date-times by selective access by range, restricted on the
        /// clock object.
        /// </summary>
        private void btnSelectiveDataD_OnClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            if ((string.IsNullOrEmpty(BasisProfilUcD.labelPeriodIntegrir.Content.ToString())) ||
               BasisProfilUcD.labelPeriodIntegrir.Content.ToString() == "-1")
            {
                argument.metosCircularProgressBar(0, 1);
                return;
            }

            if (flagThread > 0)
            {
                MessageBox.Show("Поток на измерение уже запущен", "ВНИМАНИЕ!!!");
                return;
            }
            BasisProfilUcD.ManagmentButton(false);
            cancelTokenSource = new CancellationTokenSource();
            token = cancelTokenSource.Token;
            argument.metosCircularProgressBar(0, 1);
            DateTime timeToDataTime1 = new DateTime();
            DateTime timeToDataTime = new DateTime();
            try
            {
                timeToDataTime1 = BasisProfilUcD.BeginDateTime.generatedDate();
                timeToDataTime = BasisProfilUcD.EndDateTime.generatedDate();
            }
            catch (SystemException exception)
            {
                MessageBox.Show(exception.Message + exception.Source + exception.StackTrace);
                BasisProfilUcD.ManagmentButton(true);
                return;
            }

            // A year of 2000 is taken to mean the date picker was never set.
            if (timeToDataTime1.Year == 2000 || timeToDataTime.Year == 2000)
            {
                MessageBox.Show("Неправильно выбрана одна из дат", "ВНИМАНИЕ!!!");
                BasisProfilUcD.ManagmentButton(true);
                return;
            }
            if (timeToDataTime1 >= timeToDataTime)
            {
                MessageBox.Show("Конечная дата должна быть больше начальной", "Внимание!!!");
                BasisProfilUcD.ManagmentButton(true);
                return;
            }
            gcProfilD.ItemsSource = null;
            argument.metodClearListBox();
            int i = -1;
            if (argument.TestConnectProfil != null)
            {
                i = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(i.ToString());
            }
            if (i != 0)
            {
                if (argument.ReconnectProfil != null)
                {
                    int result = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                    argument.metodAddItemListBox(result.ToString());
                    if (result != 0)
                    {
                        MessageBox.Show("Ассоциацию восстановить не удалось");
                        BasisProfilUcD.ManagmentButton(true);
                        return;
                    }

                }

            }

            List<string> obisCodProfil = new List<string>();
            List<string> obisCodScaleProfil = new List<string>();
            List<string> obisProfil = new List<string>();
            ClassTasks cs = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                        argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                        argument.numberOfAttempts, argument.nextReading);
            cs.ReconnectProfil = argument.ReconnectProfil;
            cs.TestConnectionProfil = argument.TestConnectProfil;
            TimeSpan diffDate = timeToDataTime - timeToDataTime1;
            if (maxRecord > 0 && periodIntegration > 0)
            {
                // The span in ticks is divided by the period and then by 10^7 ticks per second.
                // For example, one day at a period of 1800 s gives 864·10^9 / 1800 / 10^7 = 48
                // records, so cs.maxRecord is 192.
                long numberRecords = diffDate.Ticks / periodIntegration;
                numberRecords /= 10000000L;
                cs.maxRecord = (int)numberRecords * 4;
            }
            if (maxRecord > 0 && periodIntegration == 0)
            {
                cs.maxRecord = 4 * maxRecord;
            }
            if (maxRecord == 0 && periodIntegration == 0)
            {
                MessageBox.Show("Не определно количество записей профиля мощности", "ВНИМАНИЕ!!!");
                BasisProfilUcD.ManagmentButton(true);
                return;
            }
            // Checked after the estimate, so a zero or negative period still stops the read even
            // when maxRecord is set.
            if (periodIntegration <= 0)
            {
                MessageBox.Show("Период интегрирования не определен", "ВНИМАНИЕ!!!");
                BasisProfilUcD.ManagmentButton(true);
                return;
            }
            cs.CircularProgress = argument.metosCircularProgressBar;

            obisCodProfil = ClassDataString.paramProfileLoad
                (BasisProfilUcD.LabelOBISProfil.Content.ToString());
            obisCodProfil.Add("07," + BasisProfilUcD.LabelOBISProfil.Content.ToString() + ",03");

            List<stCommand> listCommand = new List<stCommand>();
            foreach (string command in obisCodProfil)
            {
                stCommand specificCommand = stCommand.createStCommand(command);
                listCommand.Add(specificCommand);
            }

            obisCodScaleProfil.Add("07," + BasisProfilUcD.LabelOBISProfilOK.Content.ToString() + ",02");
            DeviationArgument deviationArgument = ClassFunctionDecoder.createSpecificArgument();
            // Range descriptor: the restricting object is class 8, logical name 0.0.1.0.0.255,
            // attribute 2, data index 0. It is followed by the from and to date-times and an empty
            // column list ("01 00"), so all columns are returned.
            string command090c = "01 01 02 04 02 04 12 00 08 09 06 00 00 01 00 00 FF 0F 02 12 00 00";
            deviationArgument.dateTime = timeToDataTime1;
            // A flag of "00" encodes the start of the period and "01" the end.
            deviationArgument.signEndBeginPeriod = "00";
            command090c += ClassFunctionDecoder.compactString090CDateTimeBeginEndPeriod(deviationArgument);
            deviationArgument.dateTime = timeToDataTime;
            deviationArgument.signEndBeginPeriod = "01";
            command090c += ClassFunctionDecoder.compactString090CDateTimeBeginEndPeriod(deviationArgument) + "01 00";
            string obisCommand2F = "07," + BasisProfilUcD.LabelOBISProfil.Content.ToString()
                + ",02$01$" + command090c;

            obisProfil.Add(obisCommand2F);

            flagThread = 1;
            stopThread = 0;
            CancellationToken readToken = token;
            var awaiter =
                cs.executeFlowCmmandProfil3ArgumentaAsync(obisCodProfil, obisCodScaleProfil, obisProfil, token).GetAwaiter();

            awaiter.OnCompleted(() =>
            {
                // After a Stop the received data is dropped, which matches the Stop prompt
                // that says nothing will be shown; Stop has already reset the flags and buttons.
                if (readToken.IsCancellationRequested) { return; }

                try
                {
                    List<resultRead> resultReadCommandProfil = new List<resultRead>();
                    List<AnswerResult> listAnswerResult = awaiter.GetResult();
                    if (listAnswerResult.Count == 0)
                    {
                        argument.metosCircularProgressBar(0, 1);
                        flagThread = 0;
                        stopThread = 0;
                        BasisProfilUcD.ManagmentButton(true);
                        return;
                    }
                    argument.metosCircularProgressBar(0, 1);
                    if (BasicClass.vesionMetrPO < 53)
                    {
                        ResultProfilToTable(listAnswerResult);
                        if (TabControlVAGD.SelectedIndex == 2)
                        {
                            BuildGraph();
                        }

                    }
                    else
                    {
                        List<AnswerResult> par = BasicClass.ConvertStm32ToParticular(listAnswerResult,
                            "07,01.00.94.07.02.255,02", "07," + BasisProfilUcD.LabelOBISProfil.Content.ToString() + ",02",
                            "07," + BasisProfilUcD.LabelOBISProfil.Content.ToString() + ",03");
                        ResultProfilToTable(par);
                    }

                    BasisProfilUcD.ManagmentButton(true);
                }
                catch (SystemException exception)
                {
                    if (argument.metodAddItemListBox != null)
                    {
                        argument.metodAddItemListBox(exception.Message + exception.Source + exception.StackTrace + this.GetType() + System.Reflection.MethodBase.GetCurrentMethod().Name);
                    }

                    flagThread = 0;
                    stopThread = 0;
                    argument.metosCircularProgressBar(0, 1);
                    BasisProfilUcD.ManagmentButton(true);
                    return;
                }
            }
            );

        }
        /// <summary>
        /// Automatic date-range read. The token's source is local, so this read cannot be cancelled
        /// from outside.
        /// </summary>
        public static ForFinalReport btnSelectiveDataD_OnClickAutomatic(ArgumentListProfil argument,
            ManualSelectedReport tq)
        {
            CancellationTokenSource cancelTokenSource = new CancellationTokenSource();
            CancellationToken token = cancelTokenSource.Token;
            argument.metosCircularProgressBar(0, 1);

            DateTime timeToDataTime1 = new DateTime();
            DateTime timeToDataTime = new DateTime();
            listDimension.Clear();
            try
            {
                timeToDataTime1 = Convert.ToDateTime(tq.startDtpj);
                timeToDataTime = Convert.ToDateTime(tq.endtDtpj);
            }
            catch (SystemException exception)
            {
                MessageBox.Show(exception.Message + exception.Source + exception.StackTrace);
                return null;
            }
            if (timeToDataTime1.Year == 2000 || timeToDataTime.Year == 2000)
            {
                MessageBox.Show("Неправильно выбрана одна из дат", "ВНИМАНИЕ!!!");
                return null;
            }
            if (timeToDataTime1 >= timeToDataTime)
            {
                MessageBox.Show("Конечная дата должна быть больше начальной", "Внимание!!!");
                return null;
            }

            ClassTasks cs = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                        argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                        argument.numberOfAttempts, argument.nextReading);

            TimeSpan diffDate = timeToDataTime - timeToDataTime1;
            // Ticks divided by 86400 and then by 10^7 give whole days. For example, a 30-day span
            // gives 30, so cs.maxRecord is 120.
            int getMaxRecord = (int)(diffDate.Ticks / 86400L / 10000000L);
            cs.maxRecord = 4 * getMaxRecord;
            cs.CircularProgress = argument.metosCircularProgressBar;
            List<string> obisCodProfil = new List<string>();
            List<string> obisCodScaleProfil = new List<string>();
            List<string> obisProfil = new List<string>();

            DeviationArgument deviationArgument = ClassFunctionDecoder.createSpecificArgument();
            string command090c = "01 01 02 04 02 04 12 00 08 09 06 00 00 01 00 00 FF 0F 02 12 00 00";
            deviationArgument.dateTime = timeToDataTime1;
            deviationArgument.signEndBeginPeriod = "00";
            command090c += ClassFunctionDecoder.compactString090CDateTimeBeginEndPeriod(deviationArgument);
            deviationArgument.dateTime = timeToDataTime;
            deviationArgument.signEndBeginPeriod = "01";
            command090c += ClassFunctionDecoder.compactString090CDateTimeBeginEndPeriod(deviationArgument) + "01 00";
            string obisCommand2F = argument.obisKodForValue
                + "$01$" + command090c;

            obisCodProfil.Add(obisCommand2F);

            obisCodScaleProfil.Add(argument.obisCodScaleProfile);

            List<stCommand> listCommand = new List<stCommand>();
            foreach (string command in obisCodProfil)
            {
                stCommand specificCommand = stCommand.createStCommand(command);
                listCommand.Add(specificCommand);
            }



            try
            {

                List<AnswerResult> listAnswerResult = cs.executeFlowCmmandProfil3Argumenta(obisCodProfil, obisCodScaleProfil, obisProfil, token);
                if (token.IsCancellationRequested)
                {
                    argument.metosCircularProgressBar(0, 1);
                    return null;
                }
                else
                {
                    if (listAnswerResult.Count == 0)
                    {
                        argument.metosCircularProgressBar(0, 1);
                        return null;
                    }
                    return ResultProfilToTableAutomatic(listAnswerResult, argument, tq);

                }
            }
            catch (SystemException exception)
            {
                if (argument.metodAddItemListBox != null)
                {
                    argument.metodAddItemListBox(exception.Message + exception.Source + exception.StackTrace + System.Reflection.MethodBase.GetCurrentMethod().Name);
                }
                argument.metosCircularProgressBar(0, 1);

                return null;
            }


        }

        /// <summary>
        /// Cancellable automatic date-range read. listDimension is cleared before anything else.
        /// </summary>
        public static ForFinalReport btnSelectiveDataD_OnClickAutomatic(ArgumentListProfil argument,
            ManualSelectedReport tq, CancellationToken token)
        {
            listDimension.Clear();
            argument.metosCircularProgressBar(0, 1);
            DateTime timeToDataTime1 = new DateTime();
            DateTime timeToDataTime = new DateTime();
            if (token.IsCancellationRequested)
            {
                argument.metosCircularProgressBar(0, 1);
                return null;
            }

            try
            {
                timeToDataTime1 = Convert.ToDateTime(tq.startDtpj);
                timeToDataTime = Convert.ToDateTime(tq.endtDtpj);
            }
            catch (SystemException exception)
            {
                MessageBox.Show(exception.Message + exception.Source + exception.StackTrace);
                return null;
            }
            if(timeToDataTime1.Year==2000 || timeToDataTime.Year == 2000)
            {
                MessageBox.Show("Неправильно выбрана одна из дат", "ВНИМАНИЕ!!!");
                return null;
            }
            if (timeToDataTime1 >= timeToDataTime)
            {
                MessageBox.Show("Конечная дата должна быть больше начальной", "Внимание!!!");
                return null;
            }
            ClassTasks cs = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                        argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                        argument.numberOfAttempts, argument.nextReading);
            TimeSpan diffDate = timeToDataTime - timeToDataTime1;
            int getMaxRecord = (int)(diffDate.Ticks / 86400L);
            getMaxRecord /= 10000000;
            cs.maxRecord = 4 * getMaxRecord;
            cs.CircularProgress = argument.metosCircularProgressBar;
            List<string> obisCodProfil = new List<string>();
            List<string> obisCodScaleProfil = new List<string>();
            List<string> obisProfil = new List<string>();
            DeviationArgument deviationArgument = ClassFunctionDecoder.createSpecificArgument();
            string command090c = "01 01 02 04 02 04 12 00 08 09 06 00 00 01 00 00 FF 0F 02 12 00 00";
            deviationArgument.dateTime = timeToDataTime1;
            deviationArgument.signEndBeginPeriod = "00";
            command090c += ClassFunctionDecoder.compactString090CDateTimeBeginEndPeriod(deviationArgument);
            deviationArgument.dateTime = timeToDataTime;
            deviationArgument.signEndBeginPeriod = "01";
            command090c += ClassFunctionDecoder.compactString090CDateTimeBeginEndPeriod(deviationArgument) + "01 00";
            string obisCommand2F = argument.obisKodForValue
                + "$01$" + command090c;

            obisCodProfil.Add(obisCommand2F);
            obisCodScaleProfil.Add(argument.obisCodScaleProfile);
            List<stCommand> listCommand = new List<stCommand>();
            foreach (string command in obisCodProfil)
            {
                stCommand specificCommand = stCommand.createStCommand(command);
                listCommand.Add(specificCommand);
            }


            try
            {
                List<AnswerResult> listAnswerResult =
                    cs.executeFlowCmmandProfil3Argumenta(obisCodProfil, obisCodScaleProfil, obisProfil, token);

                if (token.IsCancellationRequested)
                {
                    argument.metosCircularProgressBar(0, 1);
                    return null;
                }
                else
                {
                    if (listAnswerResult.Count == 0)
                    {
                        argument.metosCircularProgressBar(0, 1);
                        return null;
                    }
                    ForFinalReport forFinalReport = ResultProfilToTableAutomatic(listAnswerResult, argument, tq);
                    if (token.IsCancellationRequested)
                    {
                        argument.metosCircularProgressBar(0, 1);
                        return null;
                    }
                    argument.metosCircularProgressBar(0, 1);
                    return forFinalReport;

                }
            }
            catch (SystemException exception)
            {
                MessageBox.Show(exception.Message + exception.Source + exception.StackTrace);
                argument.metosCircularProgressBar(0, 1);

                return null;
            }
        }

        private void gcProfilD_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based record numbers for display.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void BtnStopReadD_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            string message01 = "Внимание остановить чтение профиля?";
            string message = "Внимание данные не будут выведены!!!";
            MessageBoxButton button1 = MessageBoxButton.YesNo;
            MessageBoxImage image = MessageBoxImage.Warning;
            if (MessageBox.Show(message01, message, button1, image) == MessageBoxResult.Yes)
            {
                // Cancel only sets the token. The pending continuation sees it and drops the data
                // instead of filling the grid.
                cancelTokenSource.Cancel();
                argument.metosCircularProgressBar(0, 1);
                flagThread = 0;
                stopThread = 0;
                BasisProfilUcD.ManagmentButton(true);

            }
        }

        private void nameColumnsToTextBoxProfilD(List<string> list)
        {
            txbAttributD.Clear();
            txbAttributD.AppendText("OBIS коды профиля по столбцам" + "\n");

            foreach (string s in list)
            {
                txbAttributD.AppendText(s + "\n");
            }
        }

        private void gcProfil_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void commercialProfil_MouseLeave(object sender, MouseEventArgs e)
        {
            e.Handled = true;
            if (flagThread == 1 && stopThread == 0)
            {
                MessageBox.Show("Необходимо предварительно остановить работающие потоки", "ВНИМАНИЕ!!!");
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            graphDayProfilUC1 graph = new graphDayProfilUC1(listResultProfilToBuildGraph, nameColumnsToBuildGraph, "Суточный профиль");
            WindowsFormsHost.EnableWindowsFormsInterop();
            host.Child = graph;
        }


        private void BuildGraph()
        {
            graphDayProfilUC1 graph = new graphDayProfilUC1(listResultProfilToBuildGraph, nameColumnsToBuildGraph, "Суточный профиль");
            WindowsFormsHost.EnableWindowsFormsInterop();
            host.Child = graph;
        }
        /// <summary>
        /// Resets the profile buffer with class 7 method 1 after confirmation. A result of "00"
        /// means success, and the record label is then set to 0.
        /// </summary>
        private void initialProfil(object sender, RoutedEventArgs e)
        {


            string message01 = "Внимание инициализировать профиль?";
            string message = "Все значения профиля будут удалены!!!";
            MessageBoxButton button1 = MessageBoxButton.YesNo;
            MessageBoxImage image = MessageBoxImage.Warning;
            if (MessageBox.Show(message01, message, button1, image) == MessageBoxResult.No)
            {
                return;
            }

            gcProfilD.ItemsSource = null;
            argument.metodClearListBox();
            int i = -1;
            if (argument.TestConnectProfil != null)
            {
                i = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(i.ToString());
            }
            if (i != 0)
            {
                if (argument.ReconnectProfil != null)
                {
                    int result = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                    argument.metodAddItemListBox(result.ToString());
                    if (result != 0)
                    {
                        MessageBox.Show("Ассоциацию восстановить не удалось");
                        return;
                    }

                }

            }

            ClassTasks cs = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                       argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                       argument.numberOfAttempts, argument.nextReading);
            List<string> obisCodProfil = new List<string>();
            string OBIS = BasisProfilUcD.LabelOBISProfil.Content.ToString();
            string command090c = BasicClass.convertToOBIScod(OBIS, 1);
            // "$00" is the method parameter sent with the reset call.
            obisCodProfil.Add("07," + command090c + ",01$00");
            // A fresh source: a stop ends the running read only.
            token = (cancelTokenSource = new CancellationTokenSource()).Token;
            var awaiter =
                cs.executeFlowCmmandProfilAsync(obisCodProfil, token).
                GetAwaiter();

            awaiter.OnCompleted(() =>
            {
                List<resultRead> resultReadCommandProfil = new List<resultRead>();
                List<AnswerResult> listAnsewr = awaiter.GetResult();
                AbstraсtDecoderClass buffer07 = fabricaDecoderClass.createFabricaDecoderClass
                                   (argument.metodAddItemListBox).createSpecificCDecoder(0, 7);
                buffer07.createAllDictionary();
                dgDecoderMetod dg = null;
                dg = buffer07.MetodDecoder("07," + OBIS + ",01", 0);
                if (dg != null && listAnsewr != null)
                {
                    string answer = string.Empty;
                    if (listAnsewr.Count > 0)
                    {
                        answer = dg(BasicClass.massivByteToString(listAnsewr[0].ReadAnswer));
                    }
                    if (!string.IsNullOrEmpty(answer))
                    {
                        if (answer == "00")
                        {
                            MessageBox.Show("Инициализация массива 07," + OBIS
                                + ",01  выполнена");
                            BasisProfilUcD.labelNumberRecordProfil.Content = "0";
                        }
                        else
                        {
                            MessageBox.Show("Инициализация массива 07," + OBIS
                              + ",01 НЕ ВЫПОЛНЕНА");
                        }
                    }

                }
                else
                {
                    if (argument.metodAddItemListBox != null && dg == null)
                    {
                        argument.metodAddItemListBox("Декодер для 07," + OBIS + ",0100не определен ");
                    }
                }
            }
            );


        }
        /// <summary>
        /// Parses the "inUse  (total)" label text and returns inUse. It returns 0 when there is no
        /// parenthesised part or the number does not parse.
        /// </summary>
        private int maxRecordAttribut(string record)
        {
            string[] recordBuf = record.Split('(');
            if (recordBuf.Length == 2)
            {
                int i;
                if (Int32.TryParse(recordBuf[0].TrimEnd().TrimStart(), out i))
                {
                    return i;
                }
            }

            return 0;
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            if (argument.metodManagmentColorButton != null)
            {
                argument.metodManagmentColorButton(NameButton);
            }

        }

        private void BtnExportToExcel_OnClick(object sender, RoutedEventArgs e)
        {
            Excel.Sheets s = CommercialProfilPage.CrerateExcelSheet();
            if (s == null) { return; }
            Excel.Worksheet worksheet = s.get__Default(1) as Excel.Worksheet;
            ExportToXLS(gcProfilD, worksheet, listResultProfil);
        }

        /// <summary>
        /// Writes the header row, then all values in one Range assignment from a 2-D buffer. The
        /// first column is formatted as a date-time.
        /// </summary>
        public static void ExportToXLS(DataGrid dataGrid, Excel.Worksheet wsWorksheet,
            List<ResultAnswerProfil> listResultProfil)
        {

            // Exports nothing when the grid has no columns or no rows.
            if (dataGrid.Columns.Count == 0 || listResultProfil.Count == 0)
            {
                System.Windows.MessageBox.Show("Нет данных для построения графика", "ВНИМАНИЕ!!!");
                return;
            }

            try
            {


                wsWorksheet.Cells.Clear();
                Excel.Range range = wsWorksheet.Cells[1, 1] as Excel.Range;
                range.EntireColumn.ColumnWidth = 25;
                range.Value2 = "Время";
                range.EntireRow.Interior.ColorIndex = 34;
                List<string> result01 = new List<string>();
                // Column 0 is skipped because its header is written as "Время" above.
                for (int i = 1; i < dataGrid.Columns.Count; i++)
                {
                    result01.Add(dataGrid.Columns[i].Header.ToString());
                }

                for (int j = 0; j < dataGrid.Columns.Count - 1; j++)
                {
                    Excel.Range r0 = wsWorksheet.Cells[1, j + 2] as Excel.Range;
                    r0.EntireColumn.ColumnWidth = 25;
                    r0.Value2 = result01[j];
                }

                int n = listResultProfil.Count;
                if (n == 0) return;
                object[,] buffer = new Object[n,
                    dataGrid.Columns.Count];

                for (int i = 0; i < listResultProfil.Count; i++)
                {
                    ResultAnswerProfil result = listResultProfil[i];
                    buffer[i, 0] = result.commitTime;
                    for (int j = 1; j < dataGrid.Columns.Count; j++)
                    {
                        buffer[i, j] = result.IndexatorAnswerResult(j);
                    }
                }

                Excel.Range c1 = wsWorksheet.Cells[2, 1] as Excel.Range;
                Excel.Range c2 = wsWorksheet.Cells[listResultProfil.Count + 1,
                    dataGrid.Columns.Count] as Excel.Range;
                // A single Value2 assignment writes the whole block in one call instead of once
                // per cell.
                wsWorksheet.Range[c1, c2].Value2 = buffer;
                wsWorksheet.Columns.AutoFit();
                Excel.Range c3 = wsWorksheet.Cells[2, 1] as Excel.Range;
                Excel.Range c4 = wsWorksheet.Cells[listResultProfil.Count + 1, 1] as Excel.Range;
                wsWorksheet.Range[c3, c4].Cells.NumberFormat = "yyyy.dd.MM hh:mm:ss";
            }
            catch (SystemException exception)
            {
                System.Windows.MessageBox.Show(exception.Message);
            }
        }

        private void BtnExcel_OnClick(object sender, RoutedEventArgs e)
        {
            Excel.Sheets s = CommercialProfilPage.CrerateExcelSheet();
            if (s == null) { return; }
            Excel.Worksheet worksheet = s.get__Default(1) as Excel.Worksheet;
            ExportToXLS(gcProfilD, worksheet, listResultProfil);
        }

        private void BtnTxtFile_OnClick(object sender, RoutedEventArgs e)
        {
            SeasonCalendarPage.copyDataGridToFile(gcProfilD);
        }

        private void BtnXmlFile_OnClick(object sender, RoutedEventArgs e)
        {
            CommercialProfilPage.DataGridToXml(gcProfilD);
        }

        private void TXTFile_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            DataTable dataTableSource = CopyToDataTableAllRecord(gcProfilD);
            if (dataTableSource == null) return;
            DateTimeManagmentPage.CopyDataTableToTxtFile(dataTableSource);
        }

        private void XMLFile_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            DataTable dataTableSource = CopyToDataTableAllRecord(gcProfilD);
            if (dataTableSource == null) return;
            DateTimeManagmentPage.CopyDataTableToXMLFile(dataTableSource);
        }

        private void XLSFile_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            DataTable dataTableSource = CopyToDataTableAllRecord(gcProfilD);
            if (dataTableSource == null) return;
            Excel.Sheets s = Event3ParamPage.CrerateExcelSheet
                ("CommercialProfilDay");
            if (s == null) { return; }
            Excel.Worksheet worksheet = s.get__Default(1) as Excel.Worksheet;
            DateTimeManagmentPage.ExportDateTableToXLS(dataTableSource, worksheet);
        }

        private void TXTFileSelRow_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            DataTable dataTableSource = CopyToDataTable(gcProfilD);
            if (dataTableSource == null) return;
            DateTimeManagmentPage.CopyDataTableToTxtFile(dataTableSource);
        }

        private void XMLFileSelRow_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            DataTable dataTableSource = CopyToDataTable(gcProfilD);
            if (dataTableSource == null) return;
            DateTimeManagmentPage.CopyDataTableToXMLFile(dataTableSource);
        }

        private void XLSFileSelRow_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            DataTable dataTableSource = CopyToDataTable(gcProfilD);
            if (dataTableSource == null) return;
            Excel.Sheets s = Event3ParamPage.CrerateExcelSheet
                ("CommercialProfilDay");
            if (s == null) { return; }
            Excel.Worksheet worksheet = s.get__Default(1) as Excel.Worksheet;
            DateTimeManagmentPage.ExportDateTableToXLS(dataTableSource, worksheet);
        }

        /// <summary>
        /// Exports only the selected rows. With no selection it returns a table with headers and no
        /// rows.
        /// </summary>
        public DataTable CopyToDataTable(DataGrid x)
        {
            DataTable dt = DateTimeManagmentPage.CreateDataTable(x);
            if (dt == null)
            {
                return null;
            }
            if (x.SelectedIndex >= 0)
            {
                for (int index = 0; index <= x.SelectedItems.Count - 1; index++)
                {
                    var rw = x.SelectedItems[index];
                    ResultAnswerProfil vl = (ResultAnswerProfil)rw;
                    DataRow dr = dt.NewRow();

                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        dr[i] = BasicClass.CheckingUnicodeStringProfil(vl.IndexatorAnswerResult(i));

                    }
                    dt.Rows.Add(dr);

                }

            }
            return dt;
        }

        public DataTable CopyToDataTableAllRecord(DataGrid x)
        {
            if (x == null) { return null; }
            DataTable dt = DateTimeManagmentPage.CreateDataTable(x);
            if (x.ItemsSource == null) return null;
            // ItemsSource is always set to a List<ResultAnswerProfil> by ResultProfilToTable,
            // which this cast depends on.
            List<ResultAnswerProfil> result = (List<ResultAnswerProfil>)x.ItemsSource;
            for (int index = 0; index < result.Count; index++)
            {
                ResultAnswerProfil vl = result[index];
                DataRow dr = dt.NewRow();

                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    dr[i] = BasicClass.CheckingUnicodeStringProfil(vl.IndexatorAnswerResult(i));

                }
                dt.Rows.Add(dr);

            }
            return dt;
        }

        private void UIElement_OnPreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {

        }

        private void TabControlVAGD_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Index 2 is the graph tab. The graph is rebuilt from the last decoded rows every time
            // that tab is opened.
            if (TabControlVAGD.SelectedIndex == 2)
            {
                BuildGraph();
            }
        }
    }
}
