/*
 * Loads connection settings from Spodes.ini into a CollParmetersConnection and the window's
 * controls, and writes them back before each connect. It also places the window's log, progress,
 * scroll and reconnect callbacks on one ArgumentListProfil that all five section controls receive.
 * Connecting opens a TCP socket or a serial port, sends SNRM and AARQ, and then reads the meter
 * number, software version, transformation factors and phase type into BasicClass statics. The
 * socket and serialPort fields on argument are the link state: the command CanExecute handlers
 * test them, and CloseLink clears them. The log and progress callbacks queue their work through
 * Dispatcher.BeginInvoke, so the background read tasks can call them.
 */
using DecoderLibrary;
using DefinitionLibrary;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TPLLibrary;

namespace alsaVia
{
    /// <summary>
    /// Главное окно: настройки связи (Spodes.ini), соединение и ассоциация со счетчиком, журнал обмена,
    /// индикатор хода и пять разделов программы на общем ArgumentListProfil.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>1, пока раздел ведет асинхронное чтение.</summary>
        public static int endAsyncTask;

        /// <summary>
        /// Shared with every section. Its socket and serialPort fields show whether a link is open,
        /// and its address fields are read each time a ClassTasks is built.
        /// </summary>
        private readonly ArgumentListProfil argument = ArgumentListProfil.createArgumentListProfil();
        private readonly CollParmetersConnection connection = CollParmetersConnection.CreateCollParmetersConnection();
        /// <summary>
        /// Stays empty if PrepareSettings gets no folder. ParameterConfigFile and every
        /// SetParametersIniFile call then get an empty path.
        /// </summary>
        private string pathSpodesIni = string.Empty;

        public MainWindow()
        {
            InitializeComponent();
            BasicClass.pathExecFile = AppDomain.CurrentDomain.BaseDirectory;
            // The delegate reads pathSpodesIni when it is called, so it uses the path that
            // PrepareSettings sets next.
            BasicClass.metodParametersConfigFile = ParameterConfigFile;
            // Must run before ShowConnectionSettings, which reads every value through
            // pathSpodesIni.
            PrepareSettings();
            ShowConnectionSettings();

            // These callbacks are set on the same argument object before the section controls
            // below are created. A section constructor that uses them finds them already set.
            argument.metodAddItemListBox = AddItemListBox;
            argument.metodAddAllItemListBox = AddAllItemListBox;
            argument.metodClearListBox = ClearListBox;
            argument.metosCircularProgressBar = SetProgress;
            argument.metodManagmentScrollViewer = ScrollToEnd;
            // Both scroll delegates point to the same method, which scrolls the full exchange log.
            argument.metodScrolViewerMangment = ScrollToEnd;
            argument.scrollViewer = scrollViewerAll;
            argument.ReconnectProfil = ReconnectProfil;
            argument.TestConnectProfil = TestConnectProfil;
            // Runs the same reconnect on a thread-pool task, so a caller can await it without
            // blocking its own thread.
            argument.ReconnectProfilAsync = (a, b) => Task.Run(() => ReconnectProfil(a, b));
            argument.SetReconAssociated = () => TestConnectProfil(AddItemListBox, AddAllItemListBox);
            argument.ReConnect = () => ReconnectProfil(AddItemListBox, AddAllItemListBox);
            argument.supportCoonection = SupportConnection;

            tabMeasurement.Content = new MainMeasurementUC(argument);
            MainManagmentUC managment = new MainManagmentUC(argument, this);
            // The management section reports a new physical address through this callback. The
            // callback also recomputes argument.serverAdress.
            managment.SetPhysicalAdress = SetPhysicalAdress;
            tabManagment.Content = managment;
            tabProfil.Content = new MainProfilUC(argument);
            tabJournalEvent.Content = new MainJournalEvent(argument);
            tabTarificator.Content = new MainTarificatorUC(argument);
        }

        #region Настройки
        /// <summary>
        /// Папка SyretecSpodes с Spodes.ini (создается со значениями по умолчанию), папки измерений
        /// и отчетов PDF, перенос настроек из Spodes.ini в конфигурацию программы.
        /// </summary>
        private void PrepareSettings()
        {
            string folder = SaveParameter.OpenMayDocument();
            // With no documents folder, nothing is created and pathSpodesIni stays empty.
            if (string.IsNullOrEmpty(folder))
                return;
            // The folder and file name are joined by plain concatenation.
            pathSpodesIni = folder + SaveParameter.nameFile;
            // Default values are written only when the file is missing, so an existing Spodes.ini
            // keeps its values.
            if (!File.Exists(pathSpodesIni))
            {
                SaveParameter.CreateInitFile(folder);
                SaveParameter.DefaultParameters(pathSpodesIni);
            }
            SaveParameter.ExistDirectoey("Measurement");
            SaveParameter.ExistDirectoey("VersionPdf");
            // pathFileIni is assigned just before the ini values are compared with the application
            // configuration.
            SaveParameter.pathFileIni = pathSpodesIni;
            SaveParameter.CompareIniAppConfigFile();
        }

        private string ParameterConfigFile(string nameParameter)
        {
            return SaveParameter.GetPrivateString(nameParameter, pathSpodesIni);
        }

        private void ShowConnectionSettings()
        {
            // Parity, stop bits and the number of attempts have no control here. They stay only in
            // connection and are used when the port opens.
            connection.typeCommunication = ParameterConfigFile("ChannelCommunication");
            connection.SerialPortName = ParameterConfigFile("Serialport");
            connection.SerialBaudRate = ParameterConfigFile("Baudrate");
            connection.SerialParity = ParameterConfigFile("Parity");
            connection.SerialStopByte = ParameterConfigFile("Stopbyte");
            connection.ClientAdress = ParameterConfigFile("ClientAdress");
            connection.LogicalServerAdress = ParameterConfigFile("Logicalserver");
            connection.PhysicalServerAdress = ParameterConfigFile("Physicalserver");
            connection.IpAdressServer = ParameterConfigFile("IpAdressServer");
            connection.IpPortServer = ParameterConfigFile("IpPortServer");
            connection.Security = ParameterConfigFile("AccessLevel");
            connection.Pswd = ParameterConfigFile("Password");
            connection.PswdRead = ParameterConfigFile("PasswordRead");
            connection.NumberAttemp = ParameterConfigFile("NumberAttemp");

            cmbChannel.Text = connection.typeCommunication;
            // If the stored channel text matches no item, the first channel is selected.
            if (cmbChannel.SelectedIndex < 0) cmbChannel.SelectedIndex = 0;
            // Port names are listed once, when the window opens.
            foreach (string name in SerialPort.GetPortNames()) cmbSerialPort.Items.Add(name);
            cmbSerialPort.Text = connection.SerialPortName;
            cmbBaudRate.Text = connection.SerialBaudRate;
            tbxIpAdress.Text = connection.IpAdressServer;
            tbxIpPort.Text = connection.IpPortServer;
            tbxClientAdress.Text = connection.ClientAdress;
            tbxLogicalServer.Text = connection.LogicalServerAdress;
            tbxPhysicalServer.Text = connection.PhysicalServerAdress;
            cmbAccessLevel.Text = connection.Security;
            // Each access level has its own password, and the box shows the password for the
            // stored level.
            pbxPassword.Password = connection.Security == "Чтение" ? connection.PswdRead : connection.Pswd;
        }

        private void SaveConnectionSettings()
        {
            // Parity, stop bits and the number of attempts are not written back. They keep the
            // values read at startup.
            connection.typeCommunication = cmbChannel.Text;
            connection.SerialPortName = cmbSerialPort.Text;
            connection.SerialBaudRate = cmbBaudRate.Text;
            connection.IpAdressServer = tbxIpAdress.Text.Trim();
            connection.IpPortServer = tbxIpPort.Text.Trim();
            connection.ClientAdress = tbxClientAdress.Text.Trim();
            connection.LogicalServerAdress = tbxLogicalServer.Text.Trim();
            connection.PhysicalServerAdress = tbxPhysicalServer.Text.Trim();
            connection.Security = cmbAccessLevel.Text;
            // The box updates only the password of the chosen level. Both passwords are then
            // written to the file.
            if (connection.Security == "Чтение") connection.PswdRead = pbxPassword.Password;
            else connection.Pswd = pbxPassword.Password;

            SaveParameter.SetParametersIniFile("ChannelCommunication", connection.typeCommunication, pathSpodesIni);
            SaveParameter.SetParametersIniFile("Serialport", connection.SerialPortName, pathSpodesIni);
            SaveParameter.SetParametersIniFile("Baudrate", connection.SerialBaudRate, pathSpodesIni);
            SaveParameter.SetParametersIniFile("IpAdressServer", connection.IpAdressServer, pathSpodesIni);
            SaveParameter.SetParametersIniFile("IpPortServer", connection.IpPortServer, pathSpodesIni);
            SaveParameter.SetParametersIniFile("ClientAdress", connection.ClientAdress, pathSpodesIni);
            SaveParameter.SetParametersIniFile("Logicalserver", connection.LogicalServerAdress, pathSpodesIni);
            SaveParameter.SetParametersIniFile("Physicalserver", connection.PhysicalServerAdress, pathSpodesIni);
            SaveParameter.SetParametersIniFile("AccessLevel", connection.Security, pathSpodesIni);
            SaveParameter.SetParametersIniFile("Password", connection.Pswd, pathSpodesIni);
            SaveParameter.SetParametersIniFile("PasswordRead", connection.PswdRead, pathSpodesIni);
        }

        /// <summary>
        /// Адрес сервера HDLC из логического и физического адреса: один байт без физического адреса,
        /// иначе два (физический до 127) или четыре байта; младший бит последнего байта — 1.
        /// </summary>
        private static int ServerAdress(int logical, string physical)
        {
            // Worked examples with logical 1: an unparsable physical address gives (1<<1)|1 = 3.
            // Physical 17 gives (1<<9)|(17<<1)|1 = 547.
            int phys;
            if (!int.TryParse(physical, out phys))
                return (logical << 1) | 1;
            if (phys < 0x80)
                return (logical << 9) | (phys << 1) | 1;
            // Physical 300 splits into 300>>7 = 2 and 300&0x7F = 44. With logical 1 this gives
            // (1<<17)|(2<<9)|(44<<1)|1 = 132185.
            return (logical << 17) | ((phys >> 7) << 9) | ((phys & 0x7F) << 1) | 1;
        }

        /// <summary>Физический адрес, заданный страницей настроек HDLC.</summary>
        public void SetPhysicalAdress(string physicalAdress)
        {
            tbxPhysicalServer.Text = physicalAdress;
            connection.PhysicalServerAdress = physicalAdress;
            SaveParameter.SetParametersIniFile("Physicalserver", physicalAdress, pathSpodesIni);
            // An unparsable logical address counts as 1. The new address is used by the next
            // ClassTasks that is built.
            argument.serverAdress = ServerAdress(ToInt(connection.LogicalServerAdress, 1), physicalAdress);
        }

        private static int ToInt(string text, int byDefault)
        {
            int value;
            return int.TryParse(text, out value) ? value : byDefault;
        }
        #endregion

        #region Соединение
        private void ConnectAssociated_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Connecting is allowed only while neither a socket nor a serial port is held.
            e.CanExecute = argument.socket == null && argument.serialPort == null;
        }

        private void Disconnect_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Disconnecting also waits until BasicClass.executionThread is 0.
            e.CanExecute = (argument.socket != null || argument.serialPort != null) && BasicClass.executionThread == 0;
        }

        /// <summary>
        /// Открывает порт или сокет по настройкам, устанавливает соединение HDLC и ассоциацию, затем
        /// читает номер счетчика, версию метрологического ПО и коэффициенты трансформации.
        /// </summary>
        private async void ConnectAssociated_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Settings are saved first, so the ini file keeps the values tried even if the
            // connection fails.
            SaveConnectionSettings();
            // The client address is shifted left with the low bit set. The default 16 becomes
            // (16<<1)|1 = 33.
            argument.clientAdress = (ToInt(connection.ClientAdress, 16) << 1) | 1;
            argument.serverAdress = ServerAdress(ToInt(connection.LogicalServerAdress, 1), connection.PhysicalServerAdress);
            // Defaults: 0 attempts, and 2000 for nextReading when the value does not parse.
            argument.numberOfAttempts = ToInt(connection.NumberAttemp, 0);
            argument.nextReading = (ushort)ToInt(connection.nextReading, 2000);
            try
            {
                if (connection.typeCommunication == "TCP/IP")
                {
                    Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    // The blocking connect runs on a pool thread. The socket is stored in argument
                    // only after it connects.
                    await Task.Run(() => socket.Connect(connection.IpAdressServer, ToInt(connection.IpPortServer, 0)));
                    argument.socket = socket;
                }
                else
                {
                    parametersCommPort port = new parametersCommPort
                    {
                        nameCommPort = connection.SerialPortName,
                        baudRate = ToInt(connection.SerialBaudRate, 9600),
                        typePatriny = connection.SerialParity == "Чет" ? 1 : connection.SerialParity == "Нечет" ? 2 : 0,
                        stopBit = ToInt(connection.SerialStopByte, 1)
                    };
                    SerialPort serialPort = commPort.createCommPort(port).serialPort;
                    serialPort.Open();
                    argument.serialPort = serialPort;
                }
            }
            catch (Exception error) when (error is SocketException || error is IOException || error is UnauthorizedAccessException
                                          || error is ArgumentException || error is InvalidOperationException)
            {
                // Only the listed exception types are reported here. CloseLink then clears any
                // link field that was set.
                AddItemListBox("Не удалось открыть канал связи: " + error.Message);
                CloseLink();
                return;
            }
            // The association runs off the UI thread. Any result other than 0 shows a warning and
            // closes the link.
            int result = await Task.Run(() => ReconnectProfil(AddItemListBox, AddAllItemListBox));
            if (result != 0)
            {
                MessageBox.Show("Ассоциация не установлена", "ВНИМАНИЕ!!!");
                CloseLink();
                return;
            }
            // Identification is read only after the association is accepted. The label is set
            // after the await, on the UI thread.
            await Task.Run(ReadMeterIdentification);
            lblMeter.Content = "№ " + BasicClass.workNumberMeter;
            // The link fields change outside the command system, so the Connect and Disconnect
            // states are queried again.
            CommandManager.InvalidateRequerySuggested();
        }

        private async void Disconnect_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // A DISC frame is sent, and its answer is ignored. The link is closed whether or not
            // the meter replies.
            await Task.Run(() => Tasks().executeFlowCmmand(new List<Command>
            {
                Command.createCommand(CreateCommnadHDLC.commandDISCONECT(argument.clientAdress, argument.serverAdress), "DISC", 0)
            }));
            CloseLink();
            lblMeter.Content = string.Empty;
            CommandManager.InvalidateRequerySuggested();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            CloseLink();
        }

        private void CloseLink()
        {
            // Both fields are nulled so that ConnectAssociated_CanExecute allows a new connection.
            argument.socket?.Close();
            argument.socket = null;
            if (argument.serialPort != null && argument.serialPort.IsOpen)
                argument.serialPort.Close();
            argument.serialPort = null;
        }

        private ClassTasks Tasks()
        {
            // A new ClassTasks is built on each call from argument's current link, addresses,
            // attempts and delay.
            return new ClassTasks(argument.socket, argument.serialPort, AddItemListBox, argument.clientAdress, argument.serverAdress,
                AddAllItemListBox, argument.numberOfAttempts, argument.nextReading);
        }

        /// <summary>SNRM и AARQ с паролем уровня доступа; 0 — ассоциация установлена.</summary>
        private int ReconnectProfil(dgaddItemListBox addItem, dgaddItemListBox addAllItem)
        {
            // Returns 1 without a link, so callers see a failure and no frames are sent.
            if (argument.socket == null && argument.serialPort == null)
                return 1;
            string aarq;
            // "Конфигурирование" sends the main password after convertPswdString and uses the 48
            // variant. "Чтение" sends the read password as text. Any other level sends an AARQ
            // without a password.
            if (connection.Security == "Конфигурирование")
                aarq = CreateCommnadHDLC.requestAARQpublicClient48(argument.clientAdress, argument.serverAdress, 0x10,
                    BasicClass.convertPswdString(connection.Pswd ?? string.Empty));
            else if (connection.Security == "Чтение")
                aarq = CreateCommnadHDLC.requestAARQpublicClient(argument.clientAdress, argument.serverAdress, 0x10, connection.PswdRead ?? string.Empty);
            else
                aarq = CreateCommnadHDLC.requestAARQpublicClient(argument.clientAdress, argument.serverAdress, 0x10);
            ClassTasks tasks = new ClassTasks(argument.socket, argument.serialPort, addItem, argument.clientAdress, argument.serverAdress,
                addAllItem, argument.numberOfAttempts, argument.nextReading);
            // SNRM and AARQ are sent as one flow in this order. The AARE is taken from the second
            // answer.
            List<AnswerResult> answers = tasks.executeFlowCmmand(new List<Command>
            {
                Command.createCommand(CreateCommnadHDLC.CommandSNRM(argument.clientAdress, argument.serverAdress), "SNRM", 0),
                Command.createCommand(aarq, "AARQ", 0)
            });
            // AARE: association-result (A2 03 02 01) равен 0 — принята.
            bool accepted = answers.Count == 2 && BasicClass.massivByteToString(answers[1].ReadAnswer).Contains("A203020100");
            // The association counts as accepted only when there are exactly two answers and the
            // second holds the accepted-result bytes.
            addItem?.Invoke(accepted ? "Ассоциация установлена" : "Ассоциация не установлена");
            return accepted ? 0 : 1;
        }

        /// <summary>Проверка связи чтением часов; без ответа — восстановление ассоциации. 0 — связь есть.</summary>
        private int TestConnectProfil(dgaddItemListBox addItem, dgaddItemListBox addAllItem)
        {
            if (argument.socket == null && argument.serialPort == null)
                return 1;
            // Reads attribute 2 of the class 8 object 0.0.1.0.0.255. A normal answer means the
            // link is up. Any other outcome returns the result of a fresh SNRM and AARQ.
            List<AnswerResult> answers = Tasks().executeFlowCmmand(new List<string> { "08,00.00.01.00.00.255,02" });
            if (answers.Count == 1 && BasicClass.massivByteToString(answers[0].ReadAnswer).Contains("E6E700" + BasicClass.titleNormalAnswer + "00"))
                return 0;
            return ReconnectProfil(addItem, addAllItem);
        }

        /// <summary>Кадр поддержания соединения; 2 — счетчик не ответил.</summary>
        private int SupportConnection()
        {
            if (argument.socket == null && argument.serialPort == null)
                return 2;
            // The frame is built with BasicClass.lastByteTypeFrame.
            string frame = CreateCommnadHDLC.commandSupportConnection(argument.clientAdress, argument.serverAdress, BasicClass.lastByteTypeFrame);
            List<AnswerResult> answers = Tasks().executeFlowCmmand(new List<Command> { Command.createCommand(frame, "RR", 0) });
            // Any single answer counts as success; its content is not checked.
            return answers.Count == 1 ? 0 : 2;
        }

        /// <summary>
        /// Номер счетчика, номер версии метрологического ПО (последняя группа цифр), коэффициенты
        /// трансформации по току и напряжению; фазность — по тому, есть ли у счетчика напряжение фазы B.
        /// </summary>
        private void ReadMeterIdentification()
        {
            // Meter number, software version, current factor and voltage factor, in that order.
            // The last command is the phase B voltage probe.
            List<string> commands = new List<string>
            {
                "01,00.00.96.01.00.255,02", "01,00.00.96.01.02.255,02", "01,01.00.00.04.02.255,02", "01,01.00.00.04.03.255,02",
                "03,01.00.52.07.00.255,02"
            };
            decoderClassid1 decoder = new decoderClassid1(AddItemListBox);
            decoder.createAllDictionary();
            List<resultRead> results = new List<resultRead>();
            foreach (AnswerResult answer in Tasks().executeFlowCmmand(commands))
            {
                // Значения берутся только из обычного ответа, не из отказа счетчика.
                bool normal = BasicClass.massivByteToString(answer.ReadAnswer).Contains("E6E700" + BasicClass.titleNormalAnswer + "00");
                // The class 3 probe is never decoded. A normal answer sets typePhazSmirnov to 0,
                // and a refusal or other answer sets it to 1.
                if (answer.WtriteCommand.describCommand.StartsWith("03,"))
                {
                    BasicClass.typePhazSmirnov = normal ? 0 : 1;
                    continue;
                }
                dgDecoderMetod metod = decoder.MetodDecoder(answer.WtriteCommand.describCommand, 1);
                // Answers with no decoder or with a refusal are skipped, so the matching
                // BasicClass values keep their old values.
                if (metod == null || !normal)
                    continue;
                resultRead read = resultRead.createresultRead();
                read.descriptionParameter = answer.WtriteCommand.describCommand;
                read.valueParameter = metod(BasicClass.massivByteToString(answer.ReadAnswer));
                // Коэффициенты трансформации — целые в шестнадцатеричном виде, как их показывает TransformationRatioPage.
                long factor;
                // A factor that TryHex rejects (zero, negative or unparsable) is not stored. The
                // read falls into results instead, where the switch below ignores it.
                if (read.descriptionParameter == "01,01.00.00.04.02.255,02" && TryHex(read.valueParameter, out factor))
                    BasicClass.currentFactor = factor;
                else if (read.descriptionParameter == "01,01.00.00.04.03.255,02" && TryHex(read.valueParameter, out factor))
                    BasicClass.voltageFactor = factor;
                else
                    results.Add(read);
            }
            // Only the meter number and version descriptions are matched here. Any other read in
            // the results is ignored.
            foreach (resultRead read in DriverResults.createDriverResults().riverResults(results))
            {
                string value = read.valueParameter ?? string.Empty;
                switch (read.descriptionParameter)
                {
                    case "01,00.00.96.01.00.255,02":
                        BasicClass.workNumberMeter = value.Trim();
                        break;
                    case "01,00.00.96.01.02.255,02":
                        // The last group of digits is taken. For "v1.02.15" the reversed text is
                        // "51.20.1v", TakeWhile gives "51", and reversing back gives 15. With no
                        // digits the text is empty and the version is -1.
                        BasicClass.vesionMetrPO = ToInt(new string(value.Reverse().SkipWhile(c => !char.IsDigit(c)).TakeWhile(char.IsDigit).Reverse().ToArray()), -1);
                        break;
                }
            }
        }
        private static bool TryHex(string value, out long number)
        {
            // number is set to 0 first, so the out value is defined when an exception is caught.
            number = 0;
            // A zero or negative value still ends up in number, but the method returns false.
            try { number = BasicClass.HexToInt(value); return number > 0; }
            catch (FormatException) { return false; }
            catch (ArgumentException) { return false; }
        }
        #endregion

        #region Журнал и индикатор
        private void AddItemListBox(string x)
        {
            // The item is added later on the UI thread, so reads running on pool threads can call
            // this method. The message also goes to the full log through AddAllItemListBox.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                listBoxMessage.Items.Add(x);
                listBoxMessage.ScrollIntoView(x);
            }));
            AddAllItemListBox(x);
        }

        private void AddAllItemListBox(string x)
        {
            // The logger is called at once, on the calling thread.
            BasicClass.logger.Info(x);
            // DateTime.Now is taken inside the queued action, so the timestamp is when the UI
            // thread adds the item, not when the call was made.
            Dispatcher.BeginInvoke(new Action(() => listBoxAllMessage.Items.Add(DateTime.Now.ToString("HH:mm:ss ") + x)));
        }

        private void ClearListBox()
        {
            // Clears only the short message list; the full log and the logger file keep their
            // entries.
            Dispatcher.BeginInvoke(new Action(() => listBoxMessage.Items.Clear()));
        }

        private void ScrollToEnd()
        {
            // Queued like the log calls, so it runs after the items queued before it.
            Dispatcher.BeginInvoke(new Action(() => scrollViewerAll.ScrollToEnd()));
        }

        private void SetProgress(int i, int max)
        {
            // The progress indicator is updated on the UI thread with the current step i out of
            // max.
            Dispatcher.BeginInvoke(new Action(() => circularProgressBar.setprogress(i, max)));
        }
        #endregion
    }
}
