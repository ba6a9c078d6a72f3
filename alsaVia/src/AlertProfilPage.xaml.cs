/*
 * Reads and writes one meter setting, the emergency tariff number, from a WPF page. Two routed
 * commands are bound to its buttons in the constructor. The read command resets the list box,
 * tests the link and re-associates if needed, then sends one request asynchronously, decodes the
 * answers and shows the value in tbxNumberAlertTarif. The write command sends the box's number
 * back to the same object attribute and reports whether the meter accepted it. Both use the
 * connection objects, addresses and callbacks held in the shared ArgumentListProfil.
 */
using DecoderLibrary;
using DefinitionLibrary;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace alsaVia
{
    /// <summary>
    /// Логика взаимодействия для AlertProfilPage.xaml
    /// </summary>
    public partial class AlertProfilPage : Page
    {
        /// <summary>
        /// Connection objects, addresses and UI callbacks for both commands; set only by the second
        /// constructor.
        /// </summary>
        ArgumentListProfil argument;

        /// <summary>
        /// Leaves argument unset and binds no commands, so the buttons get no handlers from this
        /// constructor.
        /// </summary>
        public AlertProfilPage()
        {
            InitializeComponent();
        }

        public AlertProfilPage(ArgumentListProfil argument)
        {
            // Stored before the bindings are made, because every handler reads its socket, serial
            // port, addresses and callbacks.
            this.argument = argument;
            InitializeComponent();

            // привязка команд
            CommandBinding readComBinding = new CommandBinding(CustomCommands.ReadAlertProfil, ReadAlertProfil_Executed, ReadAlertProfil_CanExecuted);
            // Adding the binding to this page's CommandBindings lets the routed command reach
            // ReadAlertProfil_Executed when a button inside the page raises it.
            CommandBindings.Add(readComBinding);

            CommandBinding setComBinding = new CommandBinding(CustomCommands.SetAlertProfil, SetAlertProfil_Executed, SetAlertProfil_CanExecuted);
            CommandBindings.Add(setComBinding);
            

            // Assigning the commands after the bindings exist ties each button to its handler and
            // its CanExecute state.
            btnReadAlertProfil.Command = CustomCommands.ReadAlertProfil;
            btnAlertProfiSave.Command = CustomCommands.SetAlertProfil;
        }

        #region индикация кнопки
        private void BtnAlertProfil_Click(object sender, RoutedEventArgs e)
        {

        }

        private void BtnAlertProfil_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {

        }

        private void BtnAlertProfil_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {

        }

        private void BtnAlertProfil_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {

        }

        private void BtnAlertProfiSave_Click(object sender, RoutedEventArgs e)
        {

        }

        private void BtnAlertProfiSave_MouseEnter(object sender, MouseEventArgs e)
        {

        }

        private void BtnAlertProfiSave_MouseLeave(object sender, MouseEventArgs e)
        {

        }

        private void BtnAlertProfiSave_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {

        }

        #endregion
        #region Методы

        /// <summary>
        /// Always enabled; the busy check is made inside the Executed handler instead.
        /// </summary>
        private void ReadAlertProfil_CanExecuted(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Runs the read in stages: busy check, UI reset, link test, optional re-association, then
        /// one asynchronous request whose answer fills tbxNumberAlertTarif.
        /// </summary>
        private void ReadAlertProfil_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // если уже один поток выполняется запретить запуск
            if (BasicClass.executionThread == 1)
            {
                // A shared flag equal to 1 marks a measurement already running elsewhere, so a
                // second request is not started.
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }


            // Resets the circular progress bar to 0 out of 1 before the new request.
            argument.metosCircularProgressBar(0, 1);

            argument.metodClearListBox();
            // включаю режим возможности связи
            argument.supportCoonection();

            // Starts at -1 so that, when no test delegate is supplied, the value counts as a
            // failed test and re-association is tried.
            int resultTestConnect = -1;
            // тестовое соединение с обновлением статуса ассоциации
            if (argument.TestConnectProfil != null)
            {
                // Both list-box callbacks are passed so the test can write its own log lines; a
                // result of 0 means the link is usable.
                resultTestConnect = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(resultTestConnect.ToString());
            }


            //если результат не прошел тестовое соединение пробуем переассоциироваться
            if (resultTestConnect != 0 && (argument.ReconnectProfil != null))
            {
                // Tried only when the test did not return 0 and a reconnect delegate exists; any
                // non-zero result stops the read before a request is built.
                int resultAssotiated = argument.ReconnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(resultAssotiated.ToString());

                if (resultAssotiated != 0)
                {
                    MessageBox.Show("Ассоциацию восстановить не удалось");
                    return;
                }

            }

            // A new task runner per read, built from the same socket, serial port, addresses,
            // attempt count and nextReading as the link test.
            TPLLibrary.ClassTasks classTasks = new TPLLibrary.ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                argument.numberOfAttempts, argument.nextReading);

            classTasks.CircularProgress = argument.metosCircularProgressBar;


            // выбраные группы
            List<string> inputTypeProfil = new List<string>();
            // The single request: the first comma field is later read back as the decoder class,
            // the second is the object code, the third the attribute.
            inputTypeProfil.Add("01,00.00.96.05.131.255,02");

            List<stCommand> listStCommands;
            List<Command> listFlowCommand;
            // заполяем доступные параметры
            listStCommands = new List<stCommand>();
            foreach (string strCemmand in inputTypeProfil)
            {
                // The second argument 1 is passed unchanged; the same call with the same text
                // builds the write request in SetAlertProfil_Executed.
                stCommand stCommand = stCommand.createStCommand(strCemmand, 1);
                listStCommands.Add(stCommand);
            }

            // Wraps the request list into frames for the current client and server addresses,
            // using BasicClass.lastByteTypeFrame for the frame type.
            listFlowCommand = CreateCommnadHDLC.createCommandForConnection(listStCommands, BasicClass.lastByteTypeFrame, argument.clientAdress, argument.serverAdress);
            // Tells the runner how many frames to expect, one here.
            classTasks.maxRecord = listFlowCommand.Count;

            // The request runs without blocking the handler; the work below runs only after the
            // task finishes.
            TaskAwaiter<List<AnswerResult>> taskAwaiter = classTasks.executeFlowCmmandAsync(listFlowCommand).GetAwaiter();

            // TaskAwaiter.OnCompleted resumes on the captured synchronization context, so this
            // callback can set the text box on the UI thread.
            taskAwaiter.OnCompleted(() =>
            {
                try
                {
                    // список с распарсенными параметрами в виде объекта
                    List<resultRead> listResultRead = new List<resultRead>();

                    // ответы тут
                    List<AnswerResult> taskResult = taskAwaiter.GetResult();
                    // A decoder factory that logs through the page's list-box callback.
                    DecoderLibrary.fabricaDecoderClass fabricaDecoderClass = DecoderLibrary.fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox);

                    int numberRecord = 0;
                    foreach (AnswerResult answer in taskResult)
                    {
                        // распарсить пакет
                        resultRead resultRead = new DefinitionLibrary.resultRead();
                        resultRead.dateParameters = DateTime.Now.ToString();
                        // Each answer carries the text of the request that produced it; splitting
                        // it on commas gives class, object code and attribute.
                        string[] massReceivedCommnds = answer.WtriteCommand.describCommand.Split(new char[] { ',' });

                        // Answers whose request text has fewer than three fields are skipped
                        // without decoding.
                        if (massReceivedCommnds.Length >= 3)
                        {
                            int classCommand = Convert.ToInt32(massReceivedCommnds[0]);

                            // numberRecord stays 0, so every answer is passed to the factory as
                            // record 0 with its class number.
                            DecoderLibrary.AbstraсtDecoderClass abstraсtDecoderClass = fabricaDecoderClass.createSpecificCDecoder(numberRecord, classCommand);
                            abstraсtDecoderClass.createAllDictionary();

                            if (abstraсtDecoderClass != null)
                            {
                                resultRead.nameParameter = abstraсtDecoderClass.metodNameParametersToMetod(answer.WtriteCommand.describCommand, 1);

                                resultRead.descriptionParameter = answer.WtriteCommand.describCommand;
                                // Returns the decoding method for this object and attribute, or
                                // null, in which case the answer is not shown or collected.
                                DefinitionLibrary.dgDecoderMetod metodDecoder = abstraсtDecoderClass.MetodDecoder(answer.WtriteCommand.describCommand, 1);

                                if (metodDecoder != null)
                                {
                                    // The raw answer bytes are turned into a string before the
                                    // decoder reads them.
                                    string masResult = BasicClass.massivByteToString(answer.ReadAnswer);
                                    resultRead.valueParameter = metodDecoder(masResult);

                                    if (!string.IsNullOrEmpty(resultRead.valueParameter))
                                    {
                                        // A numeric value is shown plus one, so a meter value of 0
                                        // appears as 1 and 3 appears as 4; any other text is shown
                                        // as it is.
                                        if(int.TryParse(resultRead.valueParameter, out int result))
                                        {
                                            tbxNumberAlertTarif.Text = (result + 1).ToString();
                                        }
                                        else
                                        {
                                            tbxNumberAlertTarif.Text = resultRead.valueParameter;
                                        }
                                    }

                                    // Collected results stay local to this callback and are not
                                    // passed anywhere else.
                                    listResultRead.Add(resultRead);
                                }
                            }
                        }
                    }

                    // The bar is reset both on success and in the catch block, so it returns to 0
                    // out of 1 whichever way decoding ends.
                    argument.metosCircularProgressBar(0, 1);
                }
                catch (SystemException se)
                {
                    // Decoding errors are shown with their message, source and stack trace instead
                    // of escaping the callback.
                    MessageBox.Show(se.Message + se.Source + se.StackTrace.ToString());
                    argument.metosCircularProgressBar(0, 1);
                }
            });
        }

        private void SetAlertProfil_CanExecuted(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Writes the emergency tariff: the read shows the meter's number plus one, so the number in
        /// the box less one goes to 0.0.96.5.131.255 attribute 2; a box that is not a number is refused.
        /// </summary>
        private void SetAlertProfil_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            byte number;
            // byte.TryParse refuses text outside 0–255 and 0 is refused next, so only 1–255 reach
            // the write; subtracting one later keeps the value inside a byte.
            if (!byte.TryParse(tbxNumberAlertTarif.Text, out number) || number == 0)
            {
                MessageBox.Show("Номер аварийного тарифа должен быть числом от 1", "Внимание!!!");
                return;
            }
            // Same object code and attribute as the read, so the value written is the one the read
            // displays.
            stCommand write = stCommand.createStCommand("01,00.00.96.05.131.255,02", 1);
            write.signSetParameters = 1;
            // Box value 1 sends byte 0 and 5 sends byte 4, undoing the plus one applied by the
            // read; the byte is placed after the fixed prefix "11".
            write.valueUanParameters = "11" + BasicClass.intToHex1byte(number - 1);
            TPLLibrary.ClassTasks classTasks = new TPLLibrary.ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                argument.numberOfAttempts, argument.nextReading);
            // Unlike the read, the request is sent through the runner's synchronous call, so the
            // handler waits here for the answer list.
            List<AnswerResult> answers = classTasks.executeFlowCmmand(CreateCommnadHDLC.createCommandForConnection(new List<stCommand> { write },
                BasicClass.lastByteTypeFrame, argument.clientAdress, argument.serverAdress));
            // Success needs exactly one answer and BasicClass.setAccepted to return true for its
            // bytes; anything else is reported as not written.
            bool written = answers.Count == 1 && BasicClass.setAccepted(BasicClass.massivByteToString(answers[0].ReadAnswer));
            MessageBox.Show(written ? "Номер аварийного тарифа записан" : "Номер аварийного тарифа не записан", "Внимание!!!");
        }

        #endregion
    }
}
