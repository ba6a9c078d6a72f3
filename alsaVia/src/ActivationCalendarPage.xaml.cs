/*
 * Drives a WPF page that reads, writes and triggers the activation time of a passive calendar over
 * the connection held in an ArgumentListProfil. Each action has both a Click-style handler and a
 * routed-command handler bound in the constructor. After any date check, every handler follows the
 * same order: clear the log list, probe the link with TestConnectProfil, run SetReconAssociated
 * when the probe did not return 0, turn a ClassDataString list into stCommand entries, frame them
 * as HDLC, and send them through a new ClassTasks. Where results are used, a continuation on the
 * task awaiter decodes the answer and updates the text box or shows a message box.
 */
using DecoderLibrary;
using DefinitionLibrary;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using TPLLibrary;

namespace alsaVia
{
    public partial class ActivationCalendarPage : Page
    {
        /// <summary>
        /// Shared by every handler: it supplies the socket, serial port, client and server
        /// addresses, retry settings, and the logging and progress-bar callbacks. It is assigned
        /// once in the constructor.
        /// </summary>
        ArgumentListProfil argument;

        /// <summary>
        /// InitializeComponent must run first so the named buttons exist before their Command
        /// properties are set. Each of the three commands is bound on this page's CommandBindings
        /// to an Executed handler and a CanExecute handler, so invoking one from a button routes up
        /// to this page.
        /// </summary>
        public ActivationCalendarPage(ArgumentListProfil argument)
        {
            InitializeComponent();
            this.argument = argument;
            CommandBinding commandBinding1 = new CommandBinding(CustomCommands.ReadDateTimeActivationCalendar, ReadDateTimeActivationCalendar_Executed, ReadDateTimeActivationCalendar_CanExecuted);
            this.CommandBindings.Add(commandBinding1);
            CommandBinding commandBinding2 = new CommandBinding(CustomCommands.SetDateTimeActivationCalendar, SetDateTimeActivationCalendar_Executed, SetDateTimeActivationCalendar_CanExecuted);
            this.CommandBindings.Add(commandBinding2);
            CommandBinding commandBinding3 = new CommandBinding(CustomCommands.ActivateImmediately, ActivateImmediately_Executed, ActivateImmediately_CanExecuted);
            this.CommandBindings.Add(commandBinding3);
            // Assigning Command ties each button's enabled state to the matching CanExecute
            // handler. Those handlers always return true, so the buttons stay enabled.
            btnReadDateTimeActivation.Command = CustomCommands.ReadDateTimeActivationCalendar;
            btnSetDateTimeActivation.Command = CustomCommands.SetDateTimeActivationCalendar;
            btnSetDateTimeActivationImmediately.Command = CustomCommands.ActivateImmediately;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {

        }

        private void btnTest_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Reads the current activation time. readDateTime is cleared first so that a failed or
        /// empty read leaves the box blank instead of showing the previous value.
        /// </summary>
        private void btnReadDateTimeActivation_Click(object sender, RoutedEventArgs e)
        {
            argument.metodClearListBox();
            argument.metosCircularProgressBar(0, 1);
            readDateTime.Text = string.Empty;
            // The OBIS key used to pick answers is the profile's base code with "10" appended as
            // text, so a base of "X" gives "X10". The same string selects the answers and the
            // decoder method below.
            string first_obisKod = argument.obisKodForValue + "10";
            int first_LoadProfil = -1;
            // first_LoadProfil stays -1 when no probe delegate is set, so the next check treats a
            // missing probe like a failed one and goes on to recovery.
            if (argument.TestConnectProfil != null)
            {
                first_LoadProfil = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(first_LoadProfil.ToString());
            }
            // Only a probe result of exactly 0 skips recovery. If SetReconAssociated is null, the
            // handler goes on without recovery. If it returns nonzero, the user is warned and
            // nothing is sent.
            if (first_LoadProfil != 0)
            {
                if (argument.SetReconAssociated != null)
                {
                    if (argument.SetReconAssociated() != 0)
                    {
                        MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                        return;
                    }
                }
            }
            // A fresh ClassTasks is built on every call from the current argument values, so
            // changed addresses or retry settings take effect on the next action.
            var task = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);
            // Each parameter string becomes one stCommand with filter value 1, kept in the list's
            // order.
            List<string> read_parameter = ClassDataString.ReadActivationTimeCalendar();
            List<stCommand> commandwithfilter = new List<stCommand>();
            foreach (var command in read_parameter)
            {
                var Command_with_filter = stCommand.createStCommand(command, 1);
                commandwithfilter.Add(Command_with_filter);
            }
            // All commands are framed together for the stored client and server addresses, using
            // the shared last frame-type byte from BasicClass.
            var valueFlowCmmand = CreateCommnadHDLC.createCommandForConnection(commandwithfilter, BasicClass.lastByteTypeFrame, argument.clientAdress, argument.serverAdress);
            // The task is not awaited. The handler returns at once, and the UI thread stays free
            // while the exchange runs.
            var selectResult = task.executeFlowCmmandAsync(valueFlowCmmand).GetAwaiter();
            // TaskAwaiter.OnCompleted resumes on the captured synchronization context, so when
            // started from the UI thread this lambda can write to readDateTime directly. GetResult
            // rethrows any exception the task ended with.
            selectResult.OnCompleted(() =>
            {
                argument.metosCircularProgressBar(1, 1);
                var selectResultListAnswer = selectResult.GetResult();
                fabricaDecoderClass fabricClassDecoder = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox);
                List<string> resul_stringRead = new List<string>();
                // Keeps only the answers that match first_obisKod; answers for other codes are
                // ignored.
                List<AnswerResult> selectResultAnswerObisKod = BasicClass.listAnswerResultObisKod(selectResultListAnswer, first_obisKod);
                // The decoder comes from the factory for the arguments 0 and 20. It needs
                // createAllDictionary to run before MetodDecoder can be looked up.
                AbstraсtDecoderClass abstraсtDecoderClassId20 = fabricClassDecoder.createSpecificCDecoder(0, 20);
                abstraсtDecoderClassId20.createAllDictionary();
                foreach (var perem_resultRead in selectResultAnswerObisKod)
                {
                    // MetodDecoder returns a function chosen by the OBIS key and index 1. That
                    // function is applied to the answer bytes after they are turned into a string.
                    string perem_str = abstraсtDecoderClassId20.MetodDecoder(first_obisKod, 1)(BasicClass.massivByteToString(perem_resultRead.ReadAnswer));
                    resul_stringRead.Add(perem_str);
                }
                // Only the first decoded value is shown, converted by timeActivationCalendar. With
                // no matching answer, the text box stays empty.
                if (resul_stringRead.Count > 0) readDateTime.Text = BasicClass.timeActivationCalendar(resul_stringRead[0]);
                // The progress value goes to 0 at the start, to 1 when the answer arrives, and
                // back to 0 here once the display is updated.
                argument.metosCircularProgressBar(0, 1);
            });
        }

        /// <summary>
        /// Writes a new activation time taken from the dateTimeSet picker. It uses the same
        /// parameter list as the read, but marks each entry as a set that carries the encoded time.
        /// </summary>
        private void btnSetDateTimeActivation_Click(object sender, RoutedEventArgs e)
        {
            DateTime timeNewActivationList = dateTimeSet.generatedDate();
            // Any date before 2001 is taken as nothing chosen. For example, a default DateTime
            // with year 1 stops the handler before the list box is cleared or any connection work
            // starts.
            if (timeNewActivationList.Year < 2001)
            {
                MessageBox.Show("Не выбрано время активации", "Внимание!!!");
                return;
            }
            // The date passes through its culture-formatted ToString text into
            // dateTime12OctetString, which yields the value string attached to each command.
            string time12OktetNew = BasicClass.dateTime12OctetString(timeNewActivationList.ToString());
            argument.metodClearListBox();
            int first_LoadProfil = -1;
            if (argument.TestConnectProfil != null)
            {
                first_LoadProfil = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(first_LoadProfil.ToString());
            }
            if (first_LoadProfil != 0)
            {
                if (argument.SetReconAssociated != null)
                {
                    if (argument.SetReconAssociated() != 0)
                    {
                        MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                        return;
                    }
                }
            }
            var task = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);
            List<string> read_parameter = ClassDataString.ReadActivationTimeCalendar();
            List<stCommand> commandwithfilter = new List<stCommand>();
            foreach (var command in read_parameter)
            {
                var Command_with_filter = stCommand.createStCommand(command, 1);
                // signSetParameters 1 together with valueUanParameters turns the read entry into a
                // write of time12OktetNew.
                Command_with_filter.signSetParameters = 1;
                Command_with_filter.valueUanParameters = time12OktetNew;
                commandwithfilter.Add(Command_with_filter);
            }
            var valueFlowCmmand = CreateCommnadHDLC.createCommandForConnection(commandwithfilter, BasicClass.lastByteTypeFrame, argument.clientAdress, argument.serverAdress);
            var selectResult = task.executeFlowCmmandAsync(valueFlowCmmand).GetAwaiter();
            selectResult.OnCompleted(() =>
            {

            });
        }

        private void setDateTime_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            string perem = dateTime.generatedDate().ToString();
        }

        /// <summary>
        /// Triggers activation of the passive calendar at once, using the SetActivationCalendar
        /// parameter list instead of the read list.
        /// </summary>
        private void btnSetDateTimeActivationImmediately_Click(object sender, RoutedEventArgs e)
        {
            string time12OktetNew = BasicClass.dateTime12OctetString(DateTime.Now.ToString());
            argument.metodClearListBox();
            int first_LoadProfil = -1;
            if (argument.TestConnectProfil != null)
            {
                first_LoadProfil = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(first_LoadProfil.ToString());
            }
            if (first_LoadProfil != 0)
            {
                if (argument.SetReconAssociated != null)
                {
                    if (argument.SetReconAssociated() != 0)
                    {
                        MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                        return;
                    }
                }
            }
            var task = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);
            List<string> read_parameter = ClassDataString.SetActivationCalendar();
            List<stCommand> commandwithfilter = new List<stCommand>();
            foreach (var command in read_parameter)
            {
                var Command_with_filter = stCommand.createStCommand(command, 1);
                // Each entry is switched to command type 0, sign 3 and an empty method-parameter
                // string before framing.
                Command_with_filter.typeCommand = 0;
                Command_with_filter.signSetParameters = 3;
                Command_with_filter.matodParameters = string.Empty;
                commandwithfilter.Add(Command_with_filter);
            }
            var valueFlowCmmand = CreateCommnadHDLC.createCommandForConnection(commandwithfilter, BasicClass.lastByteTypeFrame, argument.clientAdress, argument.serverAdress);
            var selectResult = task.executeFlowCmmandAsync(valueFlowCmmand).GetAwaiter();
            selectResult.OnCompleted(() =>
            {
                var selectResultListAnswer = selectResult.GetResult();
                // Success needs at least one answer, and the first answer's decoded result must
                // equal "00". The Count check runs first, so an empty answer list does not index
                // out of range and falls through to the failure message.
                if(selectResultListAnswer.Count > 0 && DecoderClassId20.analysisMetod20_00_00_13_00_00_255_01(BasicClass.massivByteToString(selectResultListAnswer[0].ReadAnswer)) == "00")
                {
                    MessageBox.Show("Пассивный календарь активирован");
                }
                else
                {
                    MessageBox.Show("Пассивный календарь  НЕ активирован");
                }
            });
        }

        /// <summary>
        /// Always allows the command, so its availability never depends on connection state.
        /// </summary>
        private void ReadDateTimeActivationCalendar_CanExecuted(object aSender, CanExecuteRoutedEventArgs aE)
        {
            aE.CanExecute = true;
        }

        /// <summary>
        /// Follows the same sequence as btnReadDateTimeActivation_Click, except that the task also
        /// receives the progress callback.
        /// </summary>
        private void ReadDateTimeActivationCalendar_Executed(object aSender, ExecutedRoutedEventArgs aE)
        {
            argument.metodClearListBox();
            argument.metosCircularProgressBar(0, 1);
            readDateTime.Text = string.Empty;
            string first_obisKod = argument.obisKodForValue + "10";
            int first_LoadProfil = -1;
            if (argument.TestConnectProfil != null)
            {
                first_LoadProfil = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(first_LoadProfil.ToString());
            }
            if (first_LoadProfil != 0)
            {
                if (argument.SetReconAssociated != null)
                {
                    if (argument.SetReconAssociated() != 0)
                    {
                        MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                        return;
                    }
                }
            }
            var task = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);
            // CircularProgress lets ClassTasks drive the progress bar during the exchange. The
            // continuation still sets it to 1 and then 0 at the end.
            task.CircularProgress = argument.metosCircularProgressBar;
            List<string> read_parameter = ClassDataString.ReadActivationTimeCalendar();
            List<stCommand> commandwithfilter = new List<stCommand>();
            foreach (var command in read_parameter)
            {
                var Command_with_filter = stCommand.createStCommand(command, 1);
                commandwithfilter.Add(Command_with_filter);
            }
            var valueFlowCmmand = CreateCommnadHDLC.createCommandForConnection(commandwithfilter, BasicClass.lastByteTypeFrame, argument.clientAdress, argument.serverAdress);
            var selectResult = task.executeFlowCmmandAsync(valueFlowCmmand).GetAwaiter();
            selectResult.OnCompleted(() =>
            {
                argument.metosCircularProgressBar(1, 1);
                var selectResultListAnswer = selectResult.GetResult();
                fabricaDecoderClass fabricClassDecoder = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox);
                List<string> resul_stringRead = new List<string>();
                List<AnswerResult> selectResultAnswerObisKod = BasicClass.listAnswerResultObisKod(selectResultListAnswer, first_obisKod);
                AbstraсtDecoderClass abstraсtDecoderClassId20 = fabricClassDecoder.createSpecificCDecoder(0, 20);
                abstraсtDecoderClassId20.createAllDictionary();
                foreach (var perem_resultRead in selectResultAnswerObisKod)
                {
                    string perem_str = abstraсtDecoderClassId20.MetodDecoder(first_obisKod, 1)(BasicClass.massivByteToString(perem_resultRead.ReadAnswer));
                    resul_stringRead.Add(perem_str);
                }
                if (resul_stringRead.Count > 0) readDateTime.Text = BasicClass.timeActivationCalendar(resul_stringRead[0]);
                argument.metosCircularProgressBar(0, 1);
            });
        }

        /// <summary>
        /// Always enabled; the Executed handler does its own date check.
        /// </summary>
        private void SetDateTimeActivationCalendar_CanExecuted(object aSender, CanExecuteRoutedEventArgs aE)
        {
            aE.CanExecute = true;
        }

        /// <summary>
        /// Follows the same steps as btnSetDateTimeActivation_Click, adding progress reporting and
        /// a confirmation message taken from the answer.
        /// </summary>
        private void SetDateTimeActivationCalendar_Executed(object aSender, ExecutedRoutedEventArgs aE)
        {
            DateTime timeNewActivationList = dateTimeSet.generatedDate();
            if (timeNewActivationList.Year < 2001)
            {
                MessageBox.Show("Не выбрано время активации", "Внимание!!!");
                return;
            }
            string time12OktetNew = BasicClass.dateTime12OctetString(timeNewActivationList.ToString());
            argument.metodClearListBox();
            int first_LoadProfil = -1;
            if (argument.TestConnectProfil != null)
            {
                first_LoadProfil = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(first_LoadProfil.ToString());
            }
            if (first_LoadProfil != 0)
            {
                if (argument.SetReconAssociated != null)
                {
                    if (argument.SetReconAssociated() != 0)
                    {
                        MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                        return;
                    }
                }
            }
            var task = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);
            task.CircularProgress = argument.metosCircularProgressBar;
            // The write reuses the read parameter list; the set flag and the value below make the
            // difference.
            List<string> read_parameter = ClassDataString.ReadActivationTimeCalendar();
            List<stCommand> commandwithfilter = new List<stCommand>();
            foreach (var command in read_parameter)
            {
                var Command_with_filter = stCommand.createStCommand(command, 1);
                Command_with_filter.signSetParameters = 1;
                Command_with_filter.valueUanParameters = time12OktetNew;
                commandwithfilter.Add(Command_with_filter);
            }
            var valueFlowCmmand = CreateCommnadHDLC.createCommandForConnection(commandwithfilter, BasicClass.lastByteTypeFrame, argument.clientAdress, argument.serverAdress);
            var selectResult = task.executeFlowCmmandAsync(valueFlowCmmand).GetAwaiter();
            selectResult.OnCompleted(() =>
            {
                var selectResultListAnswer = selectResult.GetResult();
                // Exactly one answer is expected for the single write. With zero answers or
                // several, no message is shown.
                if (selectResultListAnswer.Count == 1)
                {
                    {
                        // The set result right after the set answer's header (C5 01, invoke-id); only
                        // 0 counts as success. A nonzero code shows no message at all.
                        if (BasicClass.setAccepted(BasicClass.massivByteToString(selectResultListAnswer[0].ReadAnswer)))
                        {
                            MessageBox.Show("Новое время активации календаря установлено", "Внимание!!!");
                        }
                    }

                }
            });
        }

        /// <summary>
        /// Always enabled, like the other two commands.
        /// </summary>
        private void ActivateImmediately_CanExecuted(object aSender, CanExecuteRoutedEventArgs aE)
        {
            aE.CanExecute = true;
        }

        /// <summary>
        /// Command counterpart of btnSetDateTimeActivationImmediately_Click. Unlike the Click
        /// handler, it does not write the probe result to the list box, and it gives the task the
        /// progress callback.
        /// </summary>
        private void ActivateImmediately_Executed(object aSender, ExecutedRoutedEventArgs aE)
        {
            string time12OktetNew = BasicClass.dateTime12OctetString(DateTime.Now.ToString());
            argument.metodClearListBox();
            // TestConnectProfil is called here only when it is set, as in the other handlers. The
            // returned status decides whether association recovery runs.
            int first_LoadProfil = argument.TestConnectProfil != null ? argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox) : -1;
            // A zero probe result skips recovery. A missing probe yields -1, so recovery is tried.
            if (first_LoadProfil != 0)
            {
                if (argument.SetReconAssociated != null)
                {
                    if (argument.SetReconAssociated() != 0)
                    {
                        MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                        return;
                    }
                }
            }
            var task = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);
            task.CircularProgress = argument.metosCircularProgressBar;
            // Entries are adjusted the same way as in the Click handler before they are framed.
            List<string> read_parameter = ClassDataString.SetActivationCalendar();
            List<stCommand> commandwithfilter = new List<stCommand>();
            foreach (var command in read_parameter)
            {
                var Command_with_filter = stCommand.createStCommand(command, 1);
                Command_with_filter.typeCommand = 0;
                Command_with_filter.signSetParameters = 3;
                Command_with_filter.matodParameters = string.Empty;
                commandwithfilter.Add(Command_with_filter);
            }
            var valueFlowCmmand = CreateCommnadHDLC.createCommandForConnection(commandwithfilter, BasicClass.lastByteTypeFrame, argument.clientAdress, argument.serverAdress);
            var selectResult = task.executeFlowCmmandAsync(valueFlowCmmand).GetAwaiter();
            selectResult.OnCompleted(() =>
            {
                var selectResultListAnswer = selectResult.GetResult();
                // Uses the same success rule as the Click handler: the first answer must decode to
                // "00". Otherwise the failure message is shown, including when no answer came
                // back.
                if (selectResultListAnswer.Count > 0 && DecoderClassId20.analysisMetod20_00_00_13_00_00_255_01(BasicClass.massivByteToString(selectResultListAnswer[0].ReadAnswer)) == "00")
                {
                    MessageBox.Show("Пассивный календарь активирован");
                }
                else
                {
                    MessageBox.Show("Пассивный календарь  НЕ активирован");
                }
            });
        }
    }
}
