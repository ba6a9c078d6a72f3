/*
 * Page code-behind that drives a meter's load switch. It wires routed commands to the page's
 * buttons and sends disconnect or reconnect method calls to the device. Both click handlers follow
 * the same path. They refuse to start while BasicClass.executionThread is 1, clear the log and
 * reset the progress bar, and check the association through argument.TestConnectProfil. They then
 * build one DLMS method call, wrap it in HDLC frames with CreateCommnadHDLC and run it through
 * ClassTasks. When that run finishes, the grid is cleared and, after a three-second pause, the
 * relay state is read again. All connection data, logging and progress callbacks come from the
 * ArgumentListProfil passed to the constructor.
 */
using DecoderLibrary;
using DefinitionLibrary;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Input;
using System.Windows.Markup;
using TPLLibrary;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.TaskbarClock;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.Window;
using Application = System.Windows.Forms.Application;
using Binding = System.Windows.Data.Binding;
using Button = System.Windows.Controls.Button;
using CheckBox = System.Windows.Controls.CheckBox;
using Clipboard = System.Windows.Clipboard;
using ComboBox = System.Windows.Controls.ComboBox;
using DataGrid = System.Windows.Controls.DataGrid;
using DataGridCellInfo = System.Windows.Controls.DataGridCellInfo;
using DataObject = System.Windows.DataObject;
using DragDropEffects = System.Windows.DragDropEffects;
using Grid = System.Windows.Controls.Grid;
using ListBox = System.Windows.Controls.ListBox;

namespace alsaVia
{
    /// <summary>
    /// Логика взаимодействия для LoadmanagmentPage.xaml
    /// </summary>
    public partial class LoadmanagmentPage : Page
    {
        /// <summary>
        /// Connection settings and callbacks that the handlers read: socket or serial port, client
        /// and server addresses, retry settings, and the list-box logging and progress-bar
        /// delegates.
        /// </summary>
        ArgumentListProfil argument;
        string nameParameters = string.Empty;
        string typeValue = string.Empty;
        string typeValueDuration = "06";
        
        string obisCodAction = string.Empty;
        string Imax = string.Empty;
        string Unom = string.Empty;

        double multiple = 1;

        /// <summary>
        /// Five logical names, written in the same dotted six-part form as the OBIS part of the
        /// method strings below.
        /// </summary>
        string[] GetVs = new string[] { "00.00.17.00.00.255", "00.00.17.00.01.255", "00.00.17.00.02.255", "00.00.17.00.04.255", "00.00.17.00.05.255" };


        int modeControlRead = -1;
        public LoadmanagmentPage(ArgumentListProfil argument)
        {
            InitializeComponent();
            InitializeLayout();
            // The argument is stored before any command binding is added, so no bound handler can
            // run while it is unset.
            this.argument = argument;
            TextBoxEnumerator();

            // Each binding pairs a CustomCommands routed command with its Executed and CanExecute
            // handlers; WPF queries CanExecute to enable or disable every control whose Command is
            // set to that command.
            CommandBinding bindingReaadPowerParameters = new CommandBinding(
            CustomCommands.ReaadPowerParameters, ReadPowerParameters_Executed, ReadPowerParameters_CanExecuted);
            CommandBindings.Add(bindingReaadPowerParameters);

            CommandBinding bindingSavePowerParameters = new CommandBinding(
            CustomCommands.SavePowerParameters, SavePowerParameters_Executed, SavePowerParameters_CanExecuted);
            CommandBindings.Add(bindingSavePowerParameters);

            CommandBinding bindingSaveAutoParameters = new CommandBinding(
            CustomCommands.SaveAutoParameter, SaveAutoParameters_Executed, SaveAutoParameters_CanExecuted);
            CommandBindings.Add(bindingSaveAutoParameters);

            CommandBinding bindingCloseContacts = new CommandBinding(
            CustomCommands.CloseContacts, CloseContacts_Executed, CloseContacts_CanExecuted);
            CommandBindings.Add(bindingCloseContacts);

            CommandBinding bindingOpenContacts = new CommandBinding(
            CustomCommands.OpenContacts, OpenContacts_Executed, OpenContacts_CanExecuted);
            CommandBindings.Add(bindingOpenContacts);

            CommandBinding bindingReadLimitersParameters = new CommandBinding(
            CustomCommands.ReadLimitersParameters, ReadLimitersParameters_Executed, ReadLimitersParameters_CanExecuted);
            CommandBindings.Add(bindingReadLimitersParameters);


            CommandBinding bindingReadThresholdValueLimiuters = new CommandBinding(
            CustomCommands.ReadThresholdValueLimiuters, ReadThresholdValueLimiuters_Executed, ReadThresholdValueLimiuters_CanExecuted);
            CommandBindings.Add(bindingReadThresholdValueLimiuters);

            CommandBinding bindingSaveThresholdValueLimiuters = new CommandBinding(
            CustomCommands.SaveThresholdValueLimiuters, SaveThresholdValueLimiuters_Executed, SaveThresholdValueLimiuters_CanExecuted);
            CommandBindings.Add(bindingSaveThresholdValueLimiuters);

            CommandBinding bindingPDFFileLimiters = new CommandBinding(
            CustomCommands.PDFFileBreacker, PDFFilebracker_Executed, CanPDFFilebracker_Executed);
            CommandBindings.Add(bindingPDFFileLimiters);

           

            // Seven buttons get commands here; btnDisconnect is tied to CloseContacts and
            // btnConnect to OpenContacts, so their enabled state follows those commands'
            // CanExecute handlers.
            btnReadStateManualBreaker.Command = CustomCommands.ReaadPowerParameters;
            btnDisconnect.Command = CustomCommands.CloseContacts;
            btnConnect.Command = CustomCommands.OpenContacts;
            btnWriteControlMode.Command = CustomCommands.SavePowerParameters;
            BtnReadLimitersParameters.Command = CustomCommands.ReadLimitersParameters;
            btnReadLimirers.Command = CustomCommands.ReadThresholdValueLimiuters;
            btnSaveAuto.Command = CustomCommands.SaveAutoParameter;

            // With telemetry type 0, RemoveAt(7) is repeated six times. Each removal shifts the
            // later items up, so original items 7 through 12 go and items 0 to 6 stay. The combo
            // box must hold at least 13 items at this point, or RemoveAt throws
            // ArgumentOutOfRangeException.
            if (BasicClass.typeTelemetry == 0)
            {
                for (int i = 0; i < 6; i++)
                {
                    cmbControlMode.Items.RemoveAt(7);
                }
            }
        }

        /// <summary>
        /// Расключить цепь
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDisconnect_Click(object sender, RoutedEventArgs e)
        {
            // Returns before touching the log or the link while another measurement run is flagged
            // in BasicClass.executionThread.
            if (BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }

            // Method string: interface class 70, logical name 0.0.96.3.10.255, method 1. In
            // DLMS/COSEM this is the disconnect control object's remote_disconnect method, while
            // btnConnect_Click calls method 2 on the same object.
            string methodLogicalName = "70,00.00.96.03.10.255,01";

            argument.metodClearListBox.Invoke();
            argument.metosCircularProgressBar(0, 1);
            
            // -1 marks the association as untested, and it stays -1 when no TestConnectProfil
            // delegate is set.
            int resultHdlcCommunication = -1;

            if (argument.TestConnectProfil != null)
            {
                resultHdlcCommunication = argument.TestConnectProfil(
                    argument.metodAddItemListBox, argument.metodAddAllItemListBox);

                argument.metodAddItemListBox(resultHdlcCommunication.ToString());
            }


            // On a nonzero result, and only if a ReconnectProfil delegate is present, the
            // association test runs once more through TestConnectProfil. A second nonzero result
            // shows a message box and returns, so nothing is sent.
            if (resultHdlcCommunication != 0 && argument.ReconnectProfil != null)
            {
                int repeat = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(repeat.ToString());
                if (repeat != 0)
                {
                    MessageBox.Show("Ассоциацию восстановить не удалось");
                    return;
                }
            }

            ClassTasks ct = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox, argument.clientAdress,
                argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);

           

            var listMathodLogicalName = new System.Collections.Generic.List<string>();
            listMathodLogicalName.Add(methodLogicalName);


            List<stCommand> listSt = new List<stCommand>();
            foreach (string s in listMathodLogicalName)
            {
                stCommand st = stCommand.createStCommand(s, 1);
                st.typeCommand = 0;
                // The parameter is sent as a typed DLMS value, and matodParameters carries the tag
                // and data bytes.
                st.signSetParameters = 3;//Тэг вложенной структуры в котором целое чило
                // 0F is the DLMS integer type tag and 00 is the value zero, which together form
                // the data argument of the method call.
                st.matodParameters = "0F00";
                listSt.Add(st);
            }

            // Wraps each stCommand in HDLC frames addressed with the client and server addresses,
            // passing BasicClass.lastByteTypeFrame through.
            var listCommand = CreateCommnadHDLC.createCommandForConnection(listSt, BasicClass.lastByteTypeFrame,
                argument.clientAdress, argument.serverAdress);

            // maxRecord is never below 2: with the single command built here, Count is 1 and
            // ct.maxRecord becomes 2.
            int maxRecord = listSt.Count;
            if (maxRecord == 0 || maxRecord == 1)
            {
                maxRecord = 2;
            }

            ct.maxRecord = maxRecord;
            ct.CircularProgress = argument.metosCircularProgressBar;
            // The flow is started without awaiting it. OnCompleted registers the continuation, and
            // the task awaiter resumes on the captured WPF context, so the lambda runs on the UI
            // thread.
            var awaiter = ct
                .executeFlowCmmandAsync(listCommand)
                .GetAwaiter();

            awaiter.OnCompleted(() =>
            {
                gcHDLCSetting.ItemsSource = null;
                // Thread.Sleep blocks that thread, and with it the page, for three seconds before
                // the state is read again.
                Thread.Sleep(3000);
                // Reads the relay state again, as the read-state button does, to refresh it.
                btnReadStateManualBreaker_Click(btnReadStateManualBreaker, new RoutedEventArgs());
            });
        }

        /// <summary>
        /// Замкнуть цепь
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnConnect_Click(object sender, RoutedEventArgs e)
        {
            if (BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }

            // Same object as in btnDisconnect_Click but method 2, which is remote_reconnect in
            // DLMS/COSEM.
            string methodLogicalName = "70,00.00.96.03.10.255,02";
            // Here the progress bar is reset before the log is cleared, the reverse of
            // btnDisconnect_Click; both steps run before the association check.
            argument.metosCircularProgressBar(0, 1);
            argument.metodClearListBox.Invoke();
            int resultHdlcCommunication = -1;

            if (argument.TestConnectProfil != null)
            {
                resultHdlcCommunication = argument.TestConnectProfil(
                    argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(resultHdlcCommunication.ToString());
            }


            if (resultHdlcCommunication != 0 && argument.ReconnectProfil != null)
            {
                int repeat = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(repeat.ToString());
                if (repeat != 0)
                {
                    MessageBox.Show("Ассоциацию восстановить не удалось");
                    return;
                }
            }

            // The empty catch drops any exception raised while building the frames or starting the
            // flow; the continuation below runs later, outside this try.
            try
            {
                ClassTasks ct = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox, argument.clientAdress,
                    argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);



                var listMathodLogicalName = new System.Collections.Generic.List<string>();
                listMathodLogicalName.Add(methodLogicalName);


                List<stCommand> listSt = new List<stCommand>();
                foreach (string s in listMathodLogicalName)
                {
                    stCommand st = stCommand.createStCommand(s, 1);
                    st.typeCommand = 0;
                    st.signSetParameters = 3;//Тэг вложенной структуры в котором целое чило
                    st.matodParameters = "0F00";
                    listSt.Add(st);
                }

                var listCommand = CreateCommnadHDLC.createCommandForConnection(listSt, BasicClass.lastByteTypeFrame,
                    argument.clientAdress, argument.serverAdress);

                int maxRecord = listSt.Count;
                if (maxRecord == 0 || maxRecord == 1)
                {
                    maxRecord = 2;
                }

                ct.maxRecord = maxRecord;
                ct.CircularProgress = argument.metosCircularProgressBar;
                var awaiter = ct
                    .executeFlowCmmandAsync(listCommand)
                    .GetAwaiter();

                awaiter.OnCompleted(() =>
                {
                    // Unlike the disconnect path, the progress bar is reset again once the flow
                    // has completed.
                    argument.metosCircularProgressBar(0, 1);
                    gcHDLCSetting.ItemsSource = null;
                    Thread.Sleep(3000);
                    btnReadStateManualBreaker_Click(btnReadStateManualBreaker, new RoutedEventArgs());
                    
                });
            }
            catch { }
        }

    }
}
