/*
 * WPF page that reads and writes meter settings over the connection described by an
 * ArgumentListProfil: the current and voltage transformation ratios, the mode words that control
 * how those ratios are applied, and the settlement day. Each action runs either from a Click
 * handler or from a routed command bound in the constructor, and follows the same path. It refuses
 * to start while BasicClass.executionThread is 1, checks or restores the association, and builds a
 * ClassTasks from the connection fields of argument. It turns descriptor strings of the form
 * "decoder id,dotted code,field" into commands, starts executeFlowCmmandAsync, and handles the
 * answers in an OnCompleted callback that fills text boxes or checks acknowledgements with
 * analysisAnswer. The fields param01 and param03 keep the last mode words read, and the mode-write
 * handlers build their values from them, so a mode read should come before a mode write.
 */
using DecoderLibrary;
using DefinitionLibrary;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using TPLLibrary;

namespace alsaVia
{
    /// <summary>
    /// Логика взаимодействия для TransformationRatioPage.xaml
    /// </summary>
    public partial class TransformationRatioPage : Page
    {
        /// <summary>
        /// Структура для хранения параметров запроса
        /// </summary>
        private ArgumentListProfil argument;

        /// <summary>
        /// последнее считанное значение параметра 00.00.129.01.00.255
        /// </summary>
        private int param01 = -1;

        /// <summary>
        /// последнее считанное значение параметра 00.00.129.03.00.255
        /// </summary>
        private int param03 = -2;

        /// <summary>
        /// Конструктор страницы с параметрами запроса
        /// </summary>
        /// <param name="argument"></param>
        public TransformationRatioPage(ArgumentListProfil argument)
        {
     
            // InitializeComponent must run before the button fields are used below, because the
            // XAML-generated element fields are not set until it has loaded the markup.
            InitializeComponent();
            // Every handler takes the socket, serial port, client and server addresses, retry
            // settings, logging delegates and spinner callback from this object, so it must be set
            // before any button is pressed.
            this.argument = argument;

            //команда считать коэффициента трансформации
            CommandBinding commandBindingReadRatioTransform = new CommandBinding(
            CustomCommands.ReadRatioTransform,
            ReadRatioTransform_Executed, ReadRatioTransform_CanExecute);

            // Adding the binding to the page's CommandBindings lets the routed command bubble up
            // from any child element, such as the read button, to ReadRatioTransform_Executed. Its
            // CanExecute handler always answers true.
            this.CommandBindings.Add(commandBindingReadRatioTransform);


            //команда записать коэффициент трансформации
            CommandBinding commandBindingSaveRatioTransform = new CommandBinding(
            CustomCommands.SaveRatioTransform,
            SaveRatioTransform_Executed, SaveRatioTransform_CanExecute);

            // Binds the save-ratio command to SaveRatioTransform_Executed, which validates the two
            // entered ratios and writes them.
            this.CommandBindings.Add(commandBindingSaveRatioTransform);

            //команда считать учет коэффициента трансформации
            CommandBinding commandBindingReadModeTransform = new CommandBinding(
            CustomCommands.ReadModeTransform,
            ReadModeTransform_Executed, ReadModeTransform_CanExecute);

            // Binds the read-mode command to ReadModeTransform_Executed, which reads the two mode
            // parameters and fills the combo boxes used by the mode write.
            this.CommandBindings.Add(commandBindingReadModeTransform);


            //команда записать учет коэффициента трансформации
            CommandBinding commandBindingSaveModeTransform = new CommandBinding(
            CustomCommands.SaveModeTransform,
            SaveModeTransform_Executed, SaveModeTransform_CanExecute);

            // Binds the save-mode command to SaveModeTransform_Executed, which builds the mode
            // values from the combo boxes and the last read param03.
            this.CommandBindings.Add(commandBindingSaveModeTransform);


            //привязка кнопок к командам
            btnReadParameterd.Command = CustomCommands.ReadRatioTransform;
            // The ratio read and write buttons are tied to the two ratio commands, so pressing
            // them goes through the Executed handlers bound above.
            btnWritteParameters.Command= CustomCommands.SaveRatioTransform;

            // The second pair of buttons is tied to the mode commands, whose handlers work on the
            // mode parameters rather than on the ratios.
            btnReadParameterdS.Command = CustomCommands.ReadModeTransform;
            btnWritteParameterI.Command = CustomCommands.SaveModeTransform;

        }

        /// <summary>
        /// Конструктор страницы без параметров
        /// </summary>
        public TransformationRatioPage()
        {
            // This constructor only loads the markup. It leaves argument unset and adds no command
            // bindings, so no button gets a command from code here.
            InitializeComponent();
        }

        /// <summary>
        /// временная процедура для тестирования
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnReadParameterdTest_Click(object sender, RoutedEventArgs e)
        {
        }


        /// <summary>
        /// Чтение коэффциента трансформации Нажатие кнопки "Считать"
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnReadParameterd_Click(object sender, RoutedEventArgs e)
        {
            //если выполняется измерение 
            if (BasicClass.executionThread == 1)
            {
                // BasicClass.executionThread equal to 1 marks a measurement in progress. The
                // handler returns before it touches the spinner, the list box or the button, so
                // nothing needs to be restored.
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }



            argument.metosCircularProgressBar(0, 1);  //выключить крутилку
            Button b = sender as Button;
            // The pressed button stays disabled while the exchange runs. It is enabled again on
            // the association-failure return below and at the end of the completion callback.
            b.IsEnabled = false;      //запретить нажатие кнопки


            // The list is cleared before the connection check, so the check's own log lines appear
            // at the top of a fresh list.
            argument.metodClearListBox();   //очистить список

            //проверка и восстановление ассоциации
            int t = -1;

            // TestConnectProfil is optional. When it is null, t keeps -1, which the next branch
            // treats like any failed check.
            if (argument.TestConnectProfil != null)
            {
                // The check result is written to the list as a number. Only 0 counts as a live
                // association.
                t = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(t.ToString());
            }

            // Any non-zero t leads into recovery, including the -1 left when no tester is set.
            if (t != 0)
            {
                // Recovery runs only when ReconnectProfil is set. Inside, the connection test is
                // run once more with the same delegates, and its result alone decides whether the
                // read goes on. When ReconnectProfil is null, the handler continues even though t
                // is not 0.
                if (argument.ReconnectProfil != null)
                {
                    int ret = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                    argument.metodAddItemListBox(ret.ToString());

                    if (ret != 0)
                    {
                        // No completion callback will run on this path, so the button has to be
                        // re-enabled here before returning.
                        MessageBox.Show("Ассоциацию восстановить не удалось");
                        b.IsEnabled = true;       //разрешить нажатие кнопки
                        return;
                    }
                }
            }

            //создать задачу выполнения команд
            ClassTasks classTask = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                                               argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                                                argument.numberOfAttempts, argument.nextReading);

            // The task reports its progress through the same spinner callback the page uses, so
            // the spinner reflects the exchange.
            classTask.CircularProgress = argument.metosCircularProgressBar;

            // The same descriptor strings are compared verbatim with describCommand in the
            // callback to route each answer, so the text here and in the comparisons must match
            // character for character.
            List<string> strHdlc = new List<string>();
            strHdlc.Add("01,01.00.00.04.02.255,02");   //коэффициент трансформации по току
            strHdlc.Add("01,01.00.00.04.03.255,02");   //коэффициент трансформации по напряжению


            List<stCommand> listCommandHdlc2CS = new List<stCommand>();
            foreach (string str in strHdlc)
            {
                stCommand stCommand = stCommand.createStCommand(str, 1);
                listCommandHdlc2CS.Add(stCommand);
            }

            // Raises the shared static MainWindow.endAsyncTask flag before the exchange starts.
            MainWindow.endAsyncTask = 1;

            //выполнить задачу
            TaskAwaiter<List<AnswerResult>> awaiter = classTask.executeFlowCmmandAsync(strHdlc).GetAwaiter();

            // TaskAwaiter.OnCompleted resumes on the captured WPF synchronization context when it
            // is called from the UI thread, so the text box updates inside run on the UI thread.
            // The handler itself returns right after registering the callback.
            awaiter.OnCompleted(() =>
            {
                List<resultRead> listResultRead = new List<resultRead>();

                // GetResult returns the list of answers, or rethrows the exception of a faulted
                // task, in which case the rest of the callback does not run.
                List<AnswerResult> listAnswerResult = awaiter.GetResult();
                // A decoder factory is made per completion and given the logging delegate. The
                // concrete decoders are requested from it per answer below.
                fabricaDecoderClass fabricaDecoderClass = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox);

                //1-каждый ответ преобразовать в текст
                //2-сформировать из ответа словарь
                //3-создат строку для вывода на экран
                int numRead = 0;
                // Answers are routed by their describCommand text and not by position, so the
                // order in which the meter's replies arrive does not matter.
                foreach (AnswerResult answerConvert in listAnswerResult)
                {

                    resultRead resultRead = new resultRead();

                    // The timestamp is taken from the PC clock at decoding time, not from the
                    // meter.
                    resultRead.dateParameters = System.DateTime.Now.ToString();

                    //определеить метод декодирования по описанию обозначения
                    string[] strRead = answerConvert.WtriteCommand.describCommand.Split(',');
                    // Only descriptors with at least three comma-separated fields are decoded.
                    // Other answers are passed over without any message.
                    if (strRead.Length >= 3)
                    {
                        // The first field selects the decoder. For "01,01.00.00.04.02.255,02" the
                        // split gives "01", and Convert.ToInt32 yields 1. A non-numeric field
                        // would throw FormatException here, outside any try block.
                        int idMetod = Convert.ToInt32(strRead[0]);
                        // numRead is passed as 0 for every answer.
                        AbstraсtDecoderClass abstraсtDecoderClass = fabricaDecoderClass.createSpecificCDecoder(numRead, idMetod);
                        // Called before the name and decoder lookups that follow, which take the
                        // descriptor text as their key.
                        abstraсtDecoderClass.createAllDictionary();

                        resultRead.nameParameter = abstraсtDecoderClass.metodNameParametersToMetod(answerConvert.WtriteCommand.describCommand, 1);  //имя прочитанного параметра
                        resultRead.descriptionParameter = answerConvert.WtriteCommand.describCommand;
                        // The decoder delegate is chosen from the full descriptor. It receives the
                        // raw answer bytes as text from massivByteToString and returns the decoded
                        // text stored in valueParameter.
                        dgDecoderMetod metodDecoder = abstraсtDecoderClass.MetodDecoder(answerConvert.WtriteCommand.describCommand, 1);
                        resultRead.valueParameter = metodDecoder(BasicClass.massivByteToString(answerConvert.ReadAnswer));                 //декодирование значения

                        //коэффициент трансформации по току
                        if ("01,01.00.00.04.02.255,02" == answerConvert.WtriteCommand.describCommand)
                        {
                            try
                            {
                                // The decoded text goes through BasicClass.HexToInt, and the
                                // number is shown as the current ratio. Any SystemException from
                                // the conversion is logged below instead of reaching the
                                // dispatcher.
                                tbxRatioCurrent.Text = BasicClass.HexToInt(resultRead.valueParameter).ToString();
                            }
                            catch (SystemException exc)
                            {
                                // Logging happens only when the delegate is set. The message joins
                                // the exception text, source, stack trace, page type and method
                                // name with a context phrase and the raw value that failed to
                                // decode.
                                if (argument.metodAddItemListBox != null)
                                    argument.metodAddItemListBox(exc.Message + exc.Source + exc.StackTrace.ToString() + GetType().ToString() + MethodBase.GetCurrentMethod().Name
                                                                        + "Не удалось декодировать коэффициент трансформации по току " + resultRead.valueParameter);
                            }

                        }

                        //коэффициент трансформации по напряжению
                        if ("01,01.00.00.04.03.255,02" == answerConvert.WtriteCommand.describCommand)
                        {
                            try
                            {
                                // The voltage ratio is shown the same way as the current ratio,
                                // and has its own catch so that a bad current value does not stop
                                // it.
                                tbxRatioVoltage.Text = BasicClass.HexToInt(resultRead.valueParameter).ToString();

                            }
                            catch (SystemException exc)
                            {
                                // Logs the voltage decoding failure together with the decoded text
                                // that could not be converted.
                                if (argument.metodAddItemListBox != null)
                                    argument.metodAddItemListBox(exc.Message + exc.Source + exc.StackTrace.ToString() + GetType().ToString() + MethodBase.GetCurrentMethod().Name
                                                                        + "Не удалось декодировать коэффициент трансформации по напряжению " + resultRead.valueParameter);
                            }
                        }
                    }
                }
                // Reached after all answers are processed, so the button is re-enabled only once
                // decoding is finished.
                b.IsEnabled = true;       //разрешить нажатие кнопки
            });

            // Runs right after the exchange is started and does not wait for it. The callback
            // above may still be pending at this point.
            argument.metosCircularProgressBar(0, 1);  //выключить крутилку

        }


        /// <summary>
        /// Нажатие кнопки "Записать" записать значение констант умножения 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnWritteParameters_Click(object sender, RoutedEventArgs e)
        {
            //если выполняется измерение 
            if (BasicClass.executionThread == 1)
            {
                // The same measurement-in-progress guard as the read handler, checked before any
                // input is validated.
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }


            // Each of the branches below either assigns these variables or returns, so both are
            // definitely assigned before they are used.
            uint ratioCurrent;
            uint ratioVoltage;

            //проверка коэффициента трансформации  по току
            if (!string.IsNullOrEmpty(tbxSetRatioCurrent.Text))
            {
                // UInt32.TryParse rejects negative, fractional and out-of-range text such as "-5",
                // "2.5" or "5000000000", which leads to the not-a-positive-integer message.
                if (UInt32.TryParse(tbxSetRatioCurrent.Text, out ratioCurrent))
                {
                    // The accepted current ratio is 1 to 1000. Since the value is unsigned, the
                    // first test only catches 0. For example, "0" and "1500" are refused, and
                    // "600" is accepted.
                    if ((ratioCurrent <= 0) || (ratioCurrent > 1000))
                    {
                        // The handler returns on the first invalid field, so no write is sent even
                        // if the other field is valid.
                        MessageBox.Show("Коэффициент трансформации по току должен быть в дипазоне (1- 1000) ", "Внимание!!!");
                        return;
                    }

                }
                else
                {
                    // Shows the text that failed to parse, so the user sees exactly what was
                    // rejected.
                    MessageBox.Show("Коэффициент трансформации по току не является целым положительным числом " + tbxSetRatioCurrent.Text, "Внимание!!!");
                    return;
                }
            }
            else
                ratioCurrent = 0;


            //проверка коэффициента трансформации  по напряжению
            if (!string.IsNullOrEmpty(tbxSetRatioVoltage.Text))
            {
                // Voltage has the same checks as current, with an upper limit of 2200.
                if (UInt32.TryParse(tbxSetRatioVoltage.Text, out ratioVoltage))
                {
                    if ((ratioVoltage <= 0) || (ratioVoltage > 2200))
                    {
                        // An out-of-range voltage stops the whole write, including a valid current
                        // value.
                        MessageBox.Show("Коэффициент трансформации по напряжению должен быть в дипазоне (1- 2200) ", "Внимание!!!");
                        return;
                    }

                }
                else
                {
                    // Shows the rejected voltage text after a fixed message.
                    MessageBox.Show("Коэффициент трансформации по току не является целым положительным числом " + tbxSetRatioVoltage.Text, "Внимание!!!");
                    return;
                }
            }
            else
                ratioVoltage = 0;

            //проверка и восстановление ассоциации
            int t = -1;

            // The association check and recovery work as in the read handler. Here the button was
            // never disabled, so a failed recovery needs only a message.
            if (argument.TestConnectProfil != null)
            {
                t = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(t.ToString());
            }

            if (t != 0)
            {
                if (argument.ReconnectProfil != null)
                {
                    int ret = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                    argument.metodAddItemListBox(ret.ToString());

                    if (ret != 0)
                    {
                        MessageBox.Show("Ассоциацию восстановить не удалось");
                        // Returns before any ClassTasks is created, so nothing is sent to the
                        // meter.
                        return;
                    }
                }
            }

            //создать задачу выполнения команд
            ClassTasks classTask = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                                               argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                                                argument.numberOfAttempts, argument.nextReading);

            // The write exchange reports its progress through the page's spinner callback.
            classTask.CircularProgress = argument.metosCircularProgressBar;


            //список команд для записи коэффциентов трансформации по току и по напряжению
            List<stCommand> stCommands = new List<stCommand>();

            //список параметров для чтения коэффф.трансформации по току  и по напряжению
            List<string> strCommands = new List<string>();


            //проверить заданы ли коэффициенты для записи
            if (ratioCurrent > 0)
            {
                // A write uses the same descriptor as the matching read. signSetParameters = 1
                // marks it as a set request, and valueUanParameters holds the value text: the
                // fixed prefix "12" followed by the two-byte hex form of the ratio made by
                // BasicClass.intToHex2byte.
                stCommand stCommandCurrentSet = stCommand.createStCommand("01,01.00.00.04.02.255,02", 1);
                stCommandCurrentSet.signSetParameters = 1;
                // For a ratio of 600 this is "12" followed by whatever intToHex2byte gives for
                // 600.
                stCommandCurrentSet.valueUanParameters = "12" + BasicClass.intToHex2byte(ratioCurrent);
                stCommands.Add(stCommandCurrentSet);
            }

            // A field left empty was set to 0 above and gets no command here, so the meter keeps
            // its stored value for that ratio.
            if (ratioVoltage > 0)
            {
                stCommand stCommandVoltageSet = stCommand.createStCommand("01,01.00.00.04.03.255,02", 1);
                stCommandVoltageSet.signSetParameters = 1;
                stCommandVoltageSet.valueUanParameters = "12" + BasicClass.intToHex2byte(ratioVoltage);
                // If both fields were empty, stCommands stays empty and is still passed on to
                // createCommandForConnection.
                stCommands.Add(stCommandVoltageSet);
            }

            argument.metosCircularProgressBar(0, 1);

            //создать адреса ASDU
            List<Command> CommandHDLC = CreateCommnadHDLC.createCommandForConnection(stCommands, BasicClass.lastByteTypeFrame, argument.clientAdress, argument.serverAdress);

            // createCommandForConnection wraps the stCommands, the frame-type byte from
            // BasicClass.lastByteTypeFrame and both addresses into Command objects.
            // executeFlowCmmandAsync then sends them in turn.
            TaskAwaiter<List<AnswerResult>> awaiter = classTask.executeFlowCmmandAsync(CommandHDLC).GetAwaiter();
            //выполнить задачу
            awaiter.OnCompleted(() =>
            {

                // Answers are matched to the two writes by descriptor text. An answer with any
                // other descriptor is ignored.
                foreach (AnswerResult answerConvert in awaiter.GetResult())
                {
                    //проверить ответ от счетчика
                    if (answerConvert.WtriteCommand.describCommand == "01,01.00.00.04.02.255,02")
                    {
                        // The reply bytes are turned into hex text so that analysisAnswer can
                        // search them for its marker.
                        string answer = BasicClass.massivByteToString(answerConvert.ReadAnswer);
                        // Only the exact text "00" from analysisAnswer counts as success. Its
                        // not-found and exception messages never equal "00", so on those paths the
                        // stored factor stays as it was.
                        if (analysisAnswer(answer) == "00")
                        {
                            // The lambda captured ratioCurrent, so the shared static
                            // BasicClass.currentFactor takes the value just written, and only
                            // after the meter acknowledged it.
                            BasicClass.currentFactor = ratioCurrent;
                        }

                    }
                    if (answerConvert.WtriteCommand.describCommand == "01,01.00.00.04.03.255,02")
                    {

                        string answer = BasicClass.massivByteToString(answerConvert.ReadAnswer);
                        if (analysisAnswer(answer) == "00")
                        {
                            // BasicClass.voltageFactor is updated under the same rule: only on an
                            // acknowledged write of the voltage ratio.
                            BasicClass.voltageFactor = ratioVoltage;
                        }

                    }

                }

                // Reached after all answers have been checked.
                argument.metosCircularProgressBar(0, 1);  //выключить крутилку
            });

            // Runs at once after the exchange is started, without waiting for the callback.
            argument.metosCircularProgressBar(0, 1);  //выключить крутилку


        }


        /// <summary>
        /// Анализ полученного сообщения
        /// </summary>
        /// <param name="answer"></param>
        /// <returns></returns>
        public  string analysisAnswer(string answer)
        {
            // The method returns the two hex characters that follow a fixed marker plus six more
            // characters, or a text message when that cannot be done.
            string k = String.Empty;
            int j = 0;
            // Spaces are removed first, so a hex dump written with separators such as "E6 E7 00"
            // still matches the marker.
            answer = answer.Replace(" ", "");

            try
            {

                // j is -1 when the marker is absent. The test below also sends a marker at index 0
                // to the else branch, because it requires j > 0.
                j = answer.IndexOf("E6E700");

                //налдена последовательность  Е6Е700
                if (j > 0)
                {
                    // Example: for "AAE6E700112233445566", j is 2, so f becomes "112233445566"
                    // here and "445566" after the next step, and the method returns "44".
                    string f = answer.Substring(j + 6, answer.Length - j - 6);

                    // If fewer than eight characters follow the marker, this line or the return
                    // below throws ArgumentOutOfRangeException, which is handled by the catch.
                    f = f.Substring(6, f.Length - 6);

                    //сформировать код ошибки
                    //представление результата true(нет ключа) false(какие то ошибки настройки)
                    return f.Substring(0, 2);
                }
                else
                {
                    // This result is a descriptive string, not a code, so a caller that compares
                    // against "00" treats it as a failure.
                    return "Код ошибки нет " + "E6E700";
                }
            }
            catch (SystemException exc)
            {
                // The failure is logged only if the logging delegate is set. The returned text
                // starts with "Код ошибки : " and so can never equal "00".
                if (argument.metodAddItemListBox != null)
                    argument.metodAddItemListBox(exc.Message + exc.Source + exc.StackTrace.ToString() + GetType().ToString() + MethodBase.GetCurrentMethod().Name);

                //сформировать код ошибки
                return "Код ошибки : " + exc.Message + " " + exc.Source + " " + exc.StackTrace.ToString();
            }

        }



        /// <summary>
        /// Чтение режима учета коэффциентов трансформации Нажатие кнопки "Считать"
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnReadParameterdS_Click(object sender, RoutedEventArgs e)
        {
            //если выполняется измерение 
            if (BasicClass.executionThread == 1)
            {
                // The same measurement-in-progress guard, checked before the button is disabled.
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }



            argument.metosCircularProgressBar(0, 1);  //выключить крутилку
            Button b = sender as Button;
            // The button stays disabled until the association-failure return or the callback
            // re-enables it.
            b.IsEnabled = false;      //запретить нажатие кнопки


            // The list is cleared so that this read's log starts empty.
            argument.metodClearListBox();   //очистить список

            //проверка и восстановление ассоциации
            int t = -1;

            if (argument.TestConnectProfil != null)
            {
                // Logs the connection check result, where 0 means the association is alive.
                t = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(t.ToString());
            }

            if (t != 0)
            {
                if (argument.ReconnectProfil != null)
                {
                    // The recovery attempt repeats the connection test, and its result decides
                    // whether the read goes on.
                    int ret = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                    argument.metodAddItemListBox(ret.ToString());

                    if (ret != 0)
                    {
                        MessageBox.Show("Ассоциацию восстановить не удалось");
                        // The button is re-enabled here because no callback will run after this
                        // return.
                        b.IsEnabled = true;       //разрешить нажатие кнопки
                        return;
                    }
                }
            }

            //создать задачу выполнения команд
            ClassTasks classTask = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                                               argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                                                argument.numberOfAttempts, argument.nextReading);

            // The spinner follows the progress of the mode read.
            classTask.CircularProgress = argument.metosCircularProgressBar;

            // Reads the two mode words. Each answer is decoded into one of param03 and param01,
            // which the mode-write handlers reuse later.
            List<string> strHdlc = new List<string>(); //параметры для  учета коэффициента трансформации по току
            strHdlc.Add("01,00.00.129.03.00.255,02");   
            strHdlc.Add("01,00.00.129.01.00.255,02");   
         

            List<stCommand> listCommandHdlc2CS = new List<stCommand>();
            foreach (string str in strHdlc)
            {
                stCommand stCommand = stCommand.createStCommand(str, 1);
                listCommandHdlc2CS.Add(stCommand);
            }

            // Unlike the ratio read, these descriptors are first wrapped into Command objects
            // together with the frame-type byte and both addresses.
            List<Command> CommandHdlcGetConnect = CreateCommnadHDLC.createCommandForConnection(listCommandHdlc2CS, BasicClass.lastByteTypeFrame, argument.clientAdress, argument.serverAdress);

            // Sets the shared MainWindow.endAsyncTask flag before the exchange starts, as the
            // other reads do.
            MainWindow.endAsyncTask = 1;

            // The callback subtracts this PC time from its own run time to get the duration of the
            // exchange in timeSpan.
            DateTime pcTime = System.DateTime.Now; //время компьютера

            //выполнить задачу
            TaskAwaiter<List<AnswerResult>> awaiter = classTask.executeFlowCmmandAsync(CommandHdlcGetConnect).GetAwaiter();

            // Runs on the UI context once all answers are in, so it can set the text boxes
            // directly.
            awaiter.OnCompleted(() =>
            {
                TimeSpan timeSpan = System.DateTime.Now - pcTime;

                List<resultRead> listResultRead = new List<resultRead>();

                List<AnswerResult> listAnswerResult = awaiter.GetResult();
                // A new decoder factory is created for this batch of answers.
                fabricaDecoderClass fabricaDecoderClass = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox);

                //1-каждый ответ преобразовать в текст
                //2-сформировать из ответа словарь
                //3-создат строку для вывода на экран
                int numRead = 0;
                // Each answer is decoded and then routed by its descriptor text.
                foreach (AnswerResult answerConvert in listAnswerResult)
                {

                    resultRead resultRead = new resultRead();

                    resultRead.dateParameters = System.DateTime.Now.ToString();

                    //определеить метод декодирования по описанию обозначения
                    string[] strRead = answerConvert.WtriteCommand.describCommand.Split(',');
                    // Answers whose descriptor has fewer than three fields take the else branch
                    // and are skipped.
                    if (strRead.Length >= 3)
                    {
                        // The leading "01" becomes decoder id 1.
                        int idMetod = Convert.ToInt32(strRead[0]);
                        AbstraсtDecoderClass abstraсtDecoderClass = fabricaDecoderClass.createSpecificCDecoder(numRead, idMetod);
                        abstraсtDecoderClass.createAllDictionary();

                        resultRead.nameParameter = abstraсtDecoderClass.metodNameParametersToMetod(answerConvert.WtriteCommand.describCommand, 1);  //имя прочитанного параметра
                        resultRead.descriptionParameter = answerConvert.WtriteCommand.describCommand;
                        dgDecoderMetod metodDecoder = abstraсtDecoderClass.MetodDecoder(answerConvert.WtriteCommand.describCommand, 1);
                        // valueParameter is the decoded text that HexToInt turns into the mode
                        // word below.
                        resultRead.valueParameter = metodDecoder(BasicClass.massivByteToString(answerConvert.ReadAnswer));                 //декодирование значения

                        //учет коэффициента трансформации по току
                        if ("01,00.00.129.01.00.255,02" == answerConvert.WtriteCommand.describCommand)
                        {
                            try
                            {
                                // param01 is stored before the bit tests, so the write handler
                                // later starts from this word. If HexToInt throws, the assignment
                                // does not happen and param01 keeps its old value, which is -1
                                // before any successful read.
                                param01 = (int)BasicClass.HexToInt(resultRead.valueParameter);

                                // Bit 1 gives the current-accounting state and bit 0 the voltage
                                // state. Example: param01 = 6 gives bitDirection 1 and bitVoltage
                                // 0, which show "Учитывать" and "Разрешена". param01 = 1 shows "Не
                                // yчитывать" and "Запрешена".
                                int bitDirection = (param01 & 0x02) >> 1;
                                int bitVoltage = param01 & 0x01;

                                // Both values of bitDirection are handled, so the text box is
                                // always overwritten once the conversion succeeds.
                                if (bitDirection == 1)
                                    tbxRatioCurrentS.Text = "Учитывать";

                                if (bitDirection == 0)
                                    tbxRatioCurrentS.Text = "Не yчитывать";


                                // Bit 0 is read the opposite way to bit 1: 0 shows the permitted
                                // text and 1 the forbidden text.
                                if (bitVoltage == 0)
                                    tbxRatioVoltageS.Text = "Разрешена";

                                if (bitVoltage == 1)
                                    tbxRatioVoltageS.Text = "Запрешена";

                            }
                            catch (SystemException exc)
                            {
                                // Logs the exception and the raw decoded value when the mode word
                                // could not be converted.
                                if (argument.metodAddItemListBox != null)
                                    argument.metodAddItemListBox(exc.Message + exc.Source + exc.StackTrace.ToString() + GetType().ToString() + MethodBase.GetCurrentMethod().Name
                                                                        + "Не удалось декодировать параметр  01, 00.00.129.01.00.255, 02" + resultRead.valueParameter);
                            }

                        }

                        //коэффициент трансформации по напряжению
                        if ("01,00.00.129.03.00.255,02" == answerConvert.WtriteCommand.describCommand)
                        {
                            try
                            {

                                // param03 is updated only when the conversion succeeds. It is the
                                // word that convertIntUan2lastByte0 later starts from.
                                param03 = (int)BasicClass.HexToInt(resultRead.valueParameter);

                                // Only bit 1 of param03 is shown. Its other bits are kept in
                                // param03 for the write but are not displayed.
                                int bitDirection = (param03 & 0x02) >> 1;

                                if (bitDirection == 1)
                                    tbxRatioVoltageI.Text = "Учитывать";

                                if (bitDirection == 0)
                                    tbxRatioVoltageI.Text = "Не yчитывать";


                            }
                            catch (SystemException exc)
                            {
                                // Logs a failed conversion of the 129.03 value together with the
                                // decoded text.
                                if (argument.metodAddItemListBox != null)
                                    argument.metodAddItemListBox(exc.Message + exc.Source + exc.StackTrace.ToString() + GetType().ToString() + MethodBase.GetCurrentMethod().Name
                                                                        + "Не удалось декодировать коэффициент трансформации по напряжению " + resultRead.valueParameter);
                            }
                        }

                        // These run after each decoded answer, so the spinner call and the
                        // re-enable can happen more than once per read.
                        argument.metosCircularProgressBar(0, 1);  //выключить крутилку
                        b.IsEnabled = true;       //разрешить нажатие кнопки

                    }
                    else
                        continue;
                }
                // Re-enables the button once more after the loop, which also covers a run in which
                // no answer had three fields.
                b.IsEnabled = true;       //разрешить нажатие кнопки
            });

            // Runs as soon as the exchange is started, before any answer is back.
            argument.metosCircularProgressBar(0, 1);  //выключить крутилку
        }

        /// <summary>
        /// преобразование числа учитывая информацию о двух последних битов
        /// два бита двунаправленный учет     1 учитывать 2 не учитывать
        /// один бит коэффициенты            1 разрешены     0 запрешены
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public static int convertInt2lastByte0(int p)
        {
            // Zero and negative input, including the -1 that param01 starts with, return 0. So
            // before any mode read, only the bits the user picks are written.
            if (p > 0)
            {
                //бит двух направлений учета
                int bitDirection = (p & 0x02) >> 1;

                //сброс последних двух битов конфигурационного слова четчика
                if ((p & 0x01) == 1)
                    p--;

                // Clears bit 1 after bit 0, so both low bits end up cleared. Example: p = 7
                // becomes 6 and then 4, p = 5 gives 4, and p = 2 gives 0.
                if (bitDirection == 1)
                    p = p - 2;

                // Higher bits of p pass through unchanged.
                return p;

            }
            else
                return 0;
        }


        /// <summary>
        /// когда последним битом выступает код ошибки
        /// преобразование числа учитывая информацию о двух последних битов
        /// ZERO.ALARM|DIFFIRENT.UA– АО при события тип переменной double-long-unsigned, 
        /// 2 бита двунаправленный учет     1 учитывать 2 не учитывать
        /// 1 бит коэффициенты            1 разрешены     0 запрешены
        /// АО имеет единственное освобожденное значение: «1» – признак наличия события «Ноль А» или «Диф. напряжения»
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public static int convertIntUan2lastByte0(int p)
        {
            // Non-positive input, including param03's starting value of -2, returns 0.
            if (p > 0)
            {
                //бит двух направлений учета
                int bitDirection = (p & 0x02) >> 1;

                // Only bit 1 is cleared and bit 0 is kept. Example: p = 3 gives 1, and p = 6 gives
                // 4.
                if (bitDirection == 1)
                    p = p - 2;

                // The result keeps every bit except bit 1 of a positive p.
                return p;

            }
            else
                return 0;
        }


        /// <summary>
        /// когда последним битом выступает код ошибки
        /// преобразование числа учитывая информацию об одном последних битов
        /// коэффициенты            1 запрешены     0 разрешены
        /// АО имеет единственное освобожденное значение: «1» – признак наличия события «Ноль А» или «Диф. напряжения»
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public static int convertInt1lastByte0(int p)
        {
            // Returns 0 for zero or negative p. Otherwise bit 0 is cleared: p = 5 gives 4, and p =
            // 4 stays 4.
            if (p > 0)
            {

                //сброс последних битов конфигурационного слова счетчика
                if ((p & 0x01) == 1)
                    p--;

                // All bits above bit 0 are returned unchanged.
                return p;

            }
            else
                return 0;
        }


        /// <summary>
        /// Запись учета коэффциентов трансформации нажатие кнопки "Записать" записать значение констант умножения 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnWritteParameterI_Click(object sender, RoutedEventArgs e)
        {
            //если выполняется измерение 
            if (BasicClass.executionThread == 1)
            {
                // Refuses to write while a measurement is running.
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }


            // At least one combo box must have a selection. Either one alone is enough, and only
            // the filled ones produce commands.
            if ((string.IsNullOrEmpty(cmxSetRatioCurrentS.Text)) && (string.IsNullOrEmpty(cmxSetRatioVoltageI.Text)))
            {
                MessageBox.Show("Не указаны парметры для определения учета коэффициентов трансформации", "Внимание!!!");
                return;
            }

            // These start at 0 and are only built for a combo box that has text.
            int ratioCurrentP = 0;
            int ratioVoltageP = 0;

            //подготовка параметра
            if (!string.IsNullOrEmpty(cmxSetRatioCurrentS.Text))
            {
               // Starts from the last read param01 with its two low bits cleared, so the higher
               // bits go back to the meter unchanged.
               ratioCurrentP = convertInt2lastByte0(param01);

                // Bit 0 is set from the text of cmxSetRatioVoltageS, and bit 1 from
                // cmxSetRatioCurrentS on the next test.
                if (cmxSetRatioVoltageS.Text == "Не учитывать")
                    ratioCurrentP = ratioCurrentP + 1;

                // Example: param01 = 13 is reduced to 12. With "Учитывать" selected and the other
                // box not showing "Не учитывать", the result is 14.
                if (cmxSetRatioCurrentS.Text == "Учитывать")
                    ratioCurrentP = ratioCurrentP + 2;
            }


            if (!string.IsNullOrEmpty(cmxSetRatioVoltageI.Text))
            {

                // Starts from param03 with only bit 1 cleared. Example: param03 = 2 gives 0, and
                // then "Не учитывать" produces 1 while "Учитывать" produces 2.
                ratioVoltageP = convertIntUan2lastByte0(param03);

                // The two texts are compared exactly, so a selection with any other text adds
                // nothing.
                if (cmxSetRatioVoltageI.Text == "Не учитывать")
                    ratioVoltageP = ratioVoltageP + 1;

                if (cmxSetRatioVoltageI.Text == "Учитывать")
                    ratioVoltageP = ratioVoltageP + 2;
            }


            //проверка и восстановление ассоциации
            int t = -1;

            if (argument.TestConnectProfil != null)
            {
                // The association is checked only after the values are prepared, so an input error
                // is reported without touching the connection.
                t = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(t.ToString());
            }

            if (t != 0)
            {
                if (argument.ReconnectProfil != null)
                {
                    // If the repeated test is still not 0, the handler returns before any command
                    // is built.
                    int ret = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                    argument.metodAddItemListBox(ret.ToString());

                    if (ret != 0)
                    {
                        MessageBox.Show("Ассоциацию восстановить не удалось");
                        return;
                    }
                }
            }

            //создать задачу выполнения команд
            ClassTasks classTask = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                                               argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                                                argument.numberOfAttempts, argument.nextReading);

            // The write task uses the page's spinner callback for progress.
            classTask.CircularProgress = argument.metosCircularProgressBar;


            //список команд для записи коэффциентов трансформации по току и по напряжению
            List<stCommand> stCommands = new List<stCommand>();




            //проверить заданы ли коэффициенты для записи
            if (!string.IsNullOrEmpty(cmxSetRatioCurrentS.Text))
            {
                // The 129.01 word is written with prefix "12" and the two-byte hex form from
                // intToHex2byte.
                stCommand stCommandCurrentSet = stCommand.createStCommand("01,00.00.129.01.00.255,02", 1);
                stCommandCurrentSet.signSetParameters = 1;
                stCommandCurrentSet.valueUanParameters = "12" + BasicClass.intToHex2byte(ratioCurrentP);
                stCommands.Add(stCommandCurrentSet);
            }

            if (!string.IsNullOrEmpty(cmxSetRatioVoltageI.Text))
            {
                // The 129.03 word uses prefix "11" and the one-byte form from intToHex1byte,
                // unlike the two-byte form above.
                stCommand stCommandVoltageSet = stCommand.createStCommand("01,00.00.129.03.00.255,02", 1);
                stCommandVoltageSet.signSetParameters = 1;
                stCommandVoltageSet.valueUanParameters = "11" + BasicClass.intToHex1byte(ratioVoltageP);
                stCommands.Add(stCommandVoltageSet);
            }

            // Runs before the commands are built, like the other write handlers.
            argument.metosCircularProgressBar(0, 1);

            //создать адреса ASDU
            List<Command> CommandHDLC = CreateCommnadHDLC.createCommandForConnection(stCommands, BasicClass.lastByteTypeFrame, argument.clientAdress, argument.serverAdress);
            // The callback below only switches the spinner. The replies are not checked, and
            // param01 and param03 are not refreshed after the write.
            TaskAwaiter<List<AnswerResult>> awaiter = classTask.executeFlowCmmandAsync(CommandHDLC).GetAwaiter();
            //выполнить задачу
            awaiter.OnCompleted(() =>
            {
                // Runs on the UI context once the exchange has finished.
                argument.metosCircularProgressBar(0, 1);  //выключить крутилку
            });

            // Runs immediately after the exchange is started.
            argument.metosCircularProgressBar(0, 1);  //выключить крутилку
        }


        /// <summary>
        /// Чтение расчетного дня Нажатие кнопки "Считать"
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnReadParameterdDH_Click(object sender, RoutedEventArgs e)
        {
            //если выполняется измерение 
            if (BasicClass.executionThread == 1)
            {
                // Refuses the settlement-day read while a measurement is running.
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }



            argument.metosCircularProgressBar(0, 1);  //выключить крутилку
            Button b = sender as Button;
            // The button stays disabled until the failure return or the end of the callback.
            b.IsEnabled = false;      //запретить нажатие кнопки


            // Clears the list before the connection check logs anything.
            argument.metodClearListBox();   //очистить список

            

            // supportCoonection returns a status code. Only 2 stops the read here, and every other
            // value lets it continue.
            int t = argument.supportCoonection();
            //проверка сохранения ассоциации
            if (t==2) 
            {
                // On that failure the spinner and the button are both restored, because no
                // callback will run.
                argument.metosCircularProgressBar(0, 1);  //выключить крутилку
                b.IsEnabled = true;       //разрешить
                MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                return;
            }

            //создать задачу выполнения команд
            ClassTasks classTask = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                                               argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                                                argument.numberOfAttempts, argument.nextReading);

            // The spinner follows the progress of the day read.
            classTask.CircularProgress = argument.metosCircularProgressBar;

            List<string> strHdlc = new List<string>(); //параметры для чтения расчетного дня
            // The only descriptor here. Its leading "22" selects a different decoder from the
            // ratio reads.
            strHdlc.Add("22,00.00.15.00.00.255,04");      // Расчетный день для суммирования


            List<stCommand> listCommandHdlc2CS = new List<stCommand>();
            foreach (string str in strHdlc)
            {
                stCommand stCommand = stCommand.createStCommand(str, 1);
                listCommandHdlc2CS.Add(stCommand);
            }

            // Wrapped with the frame-type byte and both addresses, like the mode read.
            List<Command> CommandHdlcGetConnect = CreateCommnadHDLC.createCommandForConnection(listCommandHdlc2CS, BasicClass.lastByteTypeFrame, argument.clientAdress, argument.serverAdress);

            // Sets the shared flag before starting, as the other reads do.
            MainWindow.endAsyncTask = 1;

            // The callback uses this PC time to compute the duration of the exchange in timeSpan.
            DateTime pcTime = System.DateTime.Now; //время компьютера

            //выполнить задачу
            TaskAwaiter<List<AnswerResult>> awaiter = classTask.executeFlowCmmandAsync(CommandHdlcGetConnect).GetAwaiter();

            // Runs on the UI context and fills tbxDay from the decoded answer.
            awaiter.OnCompleted(() =>
            {
                TimeSpan timeSpan = System.DateTime.Now - pcTime;

                List<resultRead> listResultRead = new List<resultRead>();

                // GetResult gives the answers or rethrows the task's exception.
                List<AnswerResult> listAnswerResult = awaiter.GetResult();
                fabricaDecoderClass fabricaDecoderClass = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox);

                //1-каждый ответ преобразовать в текст
                //2-сформировать из ответа словарь
                //3-создат строку для вывода на экран
                int numRead = 0;
                // Only the answer whose descriptor matches the day descriptor updates tbxDay.
                foreach (AnswerResult answerConvert in listAnswerResult)
                {

                    resultRead resultRead = new resultRead();

                    resultRead.dateParameters = System.DateTime.Now.ToString();

                    //определеить метод декодирования по описанию обозначения
                    string[] strRead = answerConvert.WtriteCommand.describCommand.Split(',');
                    // Answers with fewer than three fields are skipped.
                    if (strRead.Length >= 3)
                    {
                        // "22" becomes decoder id 22.
                        int idMetod = Convert.ToInt32(strRead[0]);
                        AbstraсtDecoderClass abstraсtDecoderClass = fabricaDecoderClass.createSpecificCDecoder(numRead, idMetod);
                        abstraсtDecoderClass.createAllDictionary();

                        resultRead.nameParameter = abstraсtDecoderClass.metodNameParametersToMetod(answerConvert.WtriteCommand.describCommand, 1);  //имя прочитанного параметра
                        resultRead.descriptionParameter = answerConvert.WtriteCommand.describCommand;
                        dgDecoderMetod metodDecoder = abstraсtDecoderClass.MetodDecoder(answerConvert.WtriteCommand.describCommand, 1);
                        // The decoded text holds more than the day. The day is cut out of it
                        // below.
                        resultRead.valueParameter = metodDecoder(BasicClass.massivByteToString(answerConvert.ReadAnswer));                 //декодирование значения

                        //расчетный день
                        if ("22,00.00.15.00.00.255,04" == answerConvert.WtriteCommand.describCommand)
                        {
                            try
                            {
                                //взять из строки ровно два символа
                                int dayNum = (int)BasicClass.HexToInt(resultRead.valueParameter.Substring(resultRead.valueParameter.Length - 4 , 2));

                                // The day comes from the two characters that end two before the
                                // end of valueParameter (Substring(Length - 4, 2)). For a value
                                // ending in "0AFF", that is "0A", shown as 10 if HexToInt reads it
                                // as hex. A value shorter than four characters makes Substring
                                // throw, and the catch logs it.
                                tbxDay.Text = dayNum.ToString();

                                // The spinner call here runs only on a successful decode. The one
                                // after the if block runs on every path.
                                argument.metosCircularProgressBar(0, 1);  //выключить крутилку
                            }
                            catch (SystemException exc)
                            {
                                // Logs the exception and the decoded text when the day could not
                                // be cut out or converted.
                                if (argument.metodAddItemListBox != null)
                                    argument.metodAddItemListBox(exc.Message + exc.Source + exc.StackTrace.ToString() + GetType().ToString() + MethodBase.GetCurrentMethod().Name
                                                                        + "Не удалось декодировать параметр  01, 00.00.129.01.00.255, 02" + resultRead.valueParameter);
                            }

                        }

                        // Runs once per answer that has three fields, whether or not it was the
                        // day.
                        argument.metosCircularProgressBar(0, 1);  //выключить крутилку

                    }
                    else
                        continue;
                }
                // Re-enables the button after all answers are handled.
                b.IsEnabled = true;       //разрешить нажатие кнопки
            });

            // Runs right after the exchange is started, without waiting for it.
            argument.metosCircularProgressBar(0, 1);  //выключить крутилку
        }


        /// <summary>
        /// Запись расчетного дня 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnWritteParameterDH_Click(object sender, RoutedEventArgs e)
        {

        }


        /// <summary>
        /// Запись расчетного дня 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnWritteParameterDH_Click_1(object sender, RoutedEventArgs e)
        {
            //если выполняется измерение 
            if (BasicClass.executionThread == 1)
            {
                // Refuses the settlement-day write while a measurement is running.
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }

            // An empty field is rejected before parsing, so "Не задан день" is shown rather than
            // the parse message.
            if (string.IsNullOrEmpty(tbxDayWrite.Text))
            {
                MessageBox.Show("Не задан день для записи ", "Внимание!!!");
                return;
            }

            // Despite its name, this variable holds the settlement day being written.
            int ratioCurrent;

            //проверка расчетного дня
                if (int.TryParse(tbxDayWrite.Text, out ratioCurrent))
                {
                    // The accepted range is 1 to 28. Example: "29" and "0" are refused, and "15"
                    // is accepted.
                    if ((ratioCurrent < 1) || (ratioCurrent > 28))
                    {
                        MessageBox.Show("Расчетный день должен быть в дипазоне (1- 28) ", "Внимание!!!");
                        return;
                    }

                }
                else
                {
                    // int.TryParse fails on text such as "1.5" or "abc", which is echoed back in
                    // the message.
                    MessageBox.Show("Расчетный день не является целым числом " + tbxDayWrite.Text, "Внимание!!!");
                    return;
                }
 
         

            //создать задачу выполнения команд
            ClassTasks classTask = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                                               argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                                                argument.numberOfAttempts, argument.nextReading);

            // The write task uses the page's spinner callback.
            classTask.CircularProgress = argument.metosCircularProgressBar;


            //список команд для записи расчетного дня
            List<stCommand> stCommands = new List<stCommand>();
      
            // The write uses the same descriptor as the day read, so the meter's reply can be
            // matched to it.
            stCommand stCommandVoltageSet = stCommand.createStCommand("22,00.00.15.00.00.255,04", 1);
            stCommandVoltageSet.signSetParameters = 1;
            // The value is a fixed prefix, the day as one byte from intToHex1byte, and a trailing
            // "FF". The read handler takes the day from the matching place, the two characters
            // before the final two. For day 5, the text is the prefix, the one-byte form of 5,
            // then "FF".
            stCommandVoltageSet.valueUanParameters = "010102020904000000000905FFFFFF" + BasicClass.intToHex1byte(ratioCurrent) + "FF";
            stCommands.Add(stCommandVoltageSet);
           

            // Runs before the commands are wrapped and sent.
            argument.metosCircularProgressBar(0, 1);

            //создать адреса ASDU
            List<Command> CommandHdlcSetConnect = CreateCommnadHDLC.createCommandForConnection(stCommands, BasicClass.lastByteTypeFrame, argument.clientAdress, argument.serverAdress);
            
            //выполнить задачу
            classTask.executeFlowCmmandAsync(CommandHdlcSetConnect).GetAwaiter().OnCompleted(() =>
            {
                // The callback only switches the spinner. The reply is not inspected.
                argument.metosCircularProgressBar(0, 1);  //выключить крутилку
            });
            // Runs immediately after the exchange is started.
            argument.metosCircularProgressBar(0, 1);  //выключить крутилку

        }


        #region  Команды



        /// <summary>
        /// Подавляет повторное нажатие кнопки при двойном щелчке
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnReadParameterd_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // ClickCount counts the clicks in the current rapid sequence. The first click (count
            // 1) passes through, and later clicks in the same sequence are stopped in the
            // tunneling preview stage before the button receives them.
            if (e.ClickCount >= 2)
            {
                e.Handled = true;     //событие обработано, двойной щелчок не передается дальше
            }

  
        }

        #endregion





        //****************************************
        //команда читать коэффициенты трансформации
        private void ReadRatioTransform_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Always true, so the command system never disables the button. The busy state is
            // checked inside Executed instead.
            e.CanExecute = true;
        }

        /// <summary>
        /// The routed-command version of the ratio read. It uses SetReconAssociated for the
        /// association and does not disable any button.
        /// </summary>
        private void ReadRatioTransform_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            //если выполняется измерение 
            if (BasicClass.executionThread == 1)
            {
                // The same busy guard as the Click handler.
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }

            argument.metosCircularProgressBar(0, 1);  //выключить крутилку
            // The list is cleared before the association check writes to it.
            argument.metodClearListBox();   //очистить список


            //проверка сохранения ассоциации
            if (argument.SetReconAssociated != null)
            {
                // The delegate runs on a thread-pool thread after Start. Reading t.Result then
                // blocks the calling thread until SetReconAssociated returns. Any non-zero result
                // stops the read.
                Task<int> t = new Task<int>(() => argument.SetReconAssociated());

                t.Start();

                if (t.Result != 0)
                {
                    // Returns before any exchange is created.
                    MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                    return;
                }
            }


            //создать задачу выполнения команд
            ClassTasks classTask = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                                               argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                                                argument.numberOfAttempts, argument.nextReading);

            // The task reports progress through the page's spinner callback.
            classTask.CircularProgress = argument.metosCircularProgressBar;

            // This string list is passed to executeFlowCmmandAsync directly, through its overload
            // that takes descriptor strings rather than Command objects.
            List<string> strHdlc = new List<string>();
            strHdlc.Add("01,01.00.00.04.02.255,02");   //коэффициент трансформации по току
            strHdlc.Add("01,01.00.00.04.03.255,02");   //коэффициент трансформации по напряжению


            List<stCommand> listCommandHdlc2CS = new List<stCommand>();
            foreach (string str in strHdlc)
            {
                stCommand stCommand = stCommand.createStCommand(str, 1);
                listCommandHdlc2CS.Add(stCommand);
            }

            // Sets the shared flag before the exchange starts.
            MainWindow.endAsyncTask = 1;

            //выполнить задачу
            TaskAwaiter<List<AnswerResult>> awaiter = classTask.executeFlowCmmandAsync(strHdlc).GetAwaiter();

            // Runs on the UI context once the answers are in.
            awaiter.OnCompleted(() =>
            {
                List<resultRead> listResultRead = new List<resultRead>();

                // GetResult returns the answers, or rethrows if the task faulted.
                List<AnswerResult> listAnswerResult = awaiter.GetResult();
                fabricaDecoderClass fabricaDecoderClass = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox);

                //1-каждый ответ преобразовать в текст
                //2-сформировать из ответа словарь
                //3-создат строку для вывода на экран
                int numRead = 0;
                // Each answer is matched by its describCommand text.
                foreach (AnswerResult answerConvert in listAnswerResult)
                {

                    resultRead resultRead = new resultRead();

                    resultRead.dateParameters = System.DateTime.Now.ToString();

                    //определеить метод декодирования по описанию обозначения
                    string[] strRead = answerConvert.WtriteCommand.describCommand.Split(',');
                    // Answers with fewer than three descriptor fields are skipped.
                    if (strRead.Length >= 3)
                    {
                        // The leading "01" becomes decoder id 1.
                        int idMetod = Convert.ToInt32(strRead[0]);
                        AbstraсtDecoderClass abstraсtDecoderClass = fabricaDecoderClass.createSpecificCDecoder(numRead, idMetod);
                        abstraсtDecoderClass.createAllDictionary();

                        resultRead.nameParameter = abstraсtDecoderClass.metodNameParametersToMetod(answerConvert.WtriteCommand.describCommand, 1);  //имя прочитанного параметра
                        resultRead.descriptionParameter = answerConvert.WtriteCommand.describCommand;
                        dgDecoderMetod metodDecoder = abstraсtDecoderClass.MetodDecoder(answerConvert.WtriteCommand.describCommand, 1);
                        // The decoded text is converted by HexToInt below.
                        resultRead.valueParameter = metodDecoder(BasicClass.massivByteToString(answerConvert.ReadAnswer));                 //декодирование значения

                        //коэффициент трансформации по току
                        if ("01,01.00.00.04.02.255,02" == answerConvert.WtriteCommand.describCommand)
                        {
                            try
                            {
                                // Shows the current ratio. A conversion failure is logged by the
                                // catch below.
                                tbxRatioCurrent.Text = BasicClass.HexToInt(resultRead.valueParameter).ToString();

                            }
                            catch (SystemException exc)
                            {
                                if (argument.metodAddItemListBox != null)
                                    argument.metodAddItemListBox(exc.Message + exc.Source + exc.StackTrace.ToString() + GetType().ToString() + MethodBase.GetCurrentMethod().Name
                                                                        + "Не удалось декодировать коэффициент трансформации по току " + resultRead.valueParameter);
                            }

                        }

                        //коэффициент трансформации по напряжению
                        if ("01,01.00.00.04.03.255,02" == answerConvert.WtriteCommand.describCommand)
                        {
                            try
                            {
                                // Shows the voltage ratio. It has its own catch, so a failure here
                                // leaves the current ratio on screen.
                                tbxRatioVoltage.Text = BasicClass.HexToInt(resultRead.valueParameter).ToString();

                            }
                            catch (SystemException exc)
                            {
                                if (argument.metodAddItemListBox != null)
                                    argument.metodAddItemListBox(exc.Message + exc.Source + exc.StackTrace.ToString() + GetType().ToString() + MethodBase.GetCurrentMethod().Name
                                                                        + "Не удалось декодировать коэффициент трансформации по напряжению " + resultRead.valueParameter);
                            }
                        }
                    }
                }
            });

            // Runs right after the exchange is started. This command path re-enables no button
            // because it disabled none.
            argument.metosCircularProgressBar(0, 1);  //выключить крутилку
        }

        //команда записат коэффициенты трансформации
        private void SaveRatioTransform_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Always true, so the save command is always available.
            e.CanExecute = true;
        }

        /// <summary>
        /// The routed-command version of the ratio write, with the same validation as
        /// BtnWritteParameters_Click and SetReconAssociated for the association.
        /// </summary>
        private void SaveRatioTransform_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            //если выполняется измерение 
            if (BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }

            // Each of the validation branches below assigns these variables or returns.
            uint ratioCurrent;
            uint ratioVoltage;

            //проверка коэффициента трансформации  по току
            if (!string.IsNullOrEmpty(tbxSetRatioCurrent.Text))
            {
                // TryParse rejects negative and non-integer text.
                if (UInt32.TryParse(tbxSetRatioCurrent.Text, out ratioCurrent))
                {
                    // The current ratio must be between 1 and 1000. The unsigned type means only 0
                    // fails the lower bound.
                    if ((ratioCurrent <= 0) || (ratioCurrent > 1000))
                    {
                        MessageBox.Show("Коэффициент трансформации по току должен быть в дипазоне (1- 1000) ", "Внимание!!!");
                        return;
                    }

                }
                else
                {
                    MessageBox.Show("Коэффициент трансформации по току не является целым положительным числом " + tbxSetRatioCurrent.Text, "Внимание!!!");
                    return;
                }
            }
            else
                ratioCurrent = 0;


            //проверка коэффициента трансформации  по напряжению
            if (!string.IsNullOrEmpty(tbxSetRatioVoltage.Text))
            {
                // The voltage field goes through the same parse as the current field.
                if (UInt32.TryParse(tbxSetRatioVoltage.Text, out ratioVoltage))
                {
                    // The voltage ratio must be between 1 and 2200.
                    if ((ratioVoltage <= 0) || (ratioVoltage > 2200))
                    {
                        MessageBox.Show("Коэффициент трансформации по напряжению должен быть в дипазоне (1- 2200) ", "Внимание!!!");
                        return;
                    }

                }
                else
                {
                    MessageBox.Show("Коэффициент трансформации по току не является целым положительным числом " + tbxSetRatioVoltage.Text, "Внимание!!!");
                    return;
                }
            }
            else
                ratioVoltage = 0;

            //проверка сохранения ассоциации
            if (argument.SetReconAssociated != null)
            {
                // Runs the association restore on the thread pool and then waits for it
                // synchronously through Result.
                Task<int> t = new Task<int>(() => argument.SetReconAssociated());

                t.Start();

                if (t.Result != 0)
                {
                    MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                    return;
                }
            }

            //создать задачу выполнения команд
            ClassTasks classTask = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                                               argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                                                argument.numberOfAttempts, argument.nextReading);

            // The write task uses the page's spinner callback.
            classTask.CircularProgress = argument.metosCircularProgressBar;


            //список команд для записи коэффциентов трансформации по току и по напряжению
            List<stCommand> stCommands = new List<stCommand>();

            //список параметров для чтения коэффф.трансформации по току  и по напряжению
            List<string> strCommands = new List<string>();


            //проверить заданы ли коэффициенты для записи
            if (ratioCurrent > 0)
            {
                // A write request built on the read descriptor. The value text is "12" followed by
                // the two-byte hex form of the ratio.
                stCommand stCommandCurrentSet = stCommand.createStCommand("01,01.00.00.04.02.255,02", 1);
                stCommandCurrentSet.signSetParameters = 1;
                stCommandCurrentSet.valueUanParameters = "12" + BasicClass.intToHex2byte(ratioCurrent);
                stCommands.Add(stCommandCurrentSet);
            }

            // An empty voltage field left ratioVoltage at 0, so no voltage command is added.
            if (ratioVoltage > 0)
            {
                stCommand stCommandVoltageSet = stCommand.createStCommand("01,01.00.00.04.03.255,02", 1);
                stCommandVoltageSet.signSetParameters = 1;
                stCommandVoltageSet.valueUanParameters = "12" + BasicClass.intToHex2byte(ratioVoltage);
                stCommands.Add(stCommandVoltageSet);
            }

            argument.metosCircularProgressBar(0, 1);

            //создать адреса ASDU
            List<Command> CommandHDLC = CreateCommnadHDLC.createCommandForConnection(stCommands, BasicClass.lastByteTypeFrame, argument.clientAdress, argument.serverAdress);

            // The commands go out as Command objects built by createCommandForConnection.
            TaskAwaiter<List<AnswerResult>> awaiter = classTask.executeFlowCmmandAsync(CommandHDLC).GetAwaiter();
            //выполнить задачу
            awaiter.OnCompleted(() =>
            {
                // Each reply is checked by descriptor text, and the shared factors change only on
                // "00".
                foreach (AnswerResult answerConvert in awaiter.GetResult())
                {
                    //проверить ответ от счетчика
                    if (answerConvert.WtriteCommand.describCommand == "01,01.00.00.04.02.255,02")
                    {
                        string answer = BasicClass.massivByteToString(answerConvert.ReadAnswer);
                        if (analysisAnswer(answer) == "00")
                        {
                            // BasicClass.currentFactor gets the captured value only after
                            // analysisAnswer returns "00".
                            BasicClass.currentFactor = ratioCurrent;
                        }

                    }
                    if (answerConvert.WtriteCommand.describCommand == "01,01.00.00.04.03.255,02")
                    {

                        string answer = BasicClass.massivByteToString(answerConvert.ReadAnswer);
                        if (analysisAnswer(answer) == "00")
                        {
                            // The same acknowledgement rule applies to BasicClass.voltageFactor.
                            BasicClass.voltageFactor = ratioVoltage;
                        }

                    }

                }


                // Reached after all replies are checked.
                argument.metosCircularProgressBar(0, 1);  //выключить крутилку
            });

            // Runs immediately after the exchange is started.
            argument.metosCircularProgressBar(0, 1);  //выключить крутилку

        }

        // команда Чтение режима учета коэффциентов трансформации
        private void ReadModeTransform_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Always true, so the read-mode command is always available.
            e.CanExecute = true;
        }

        /// <summary>
        /// Reads the 129.03 word and the 135.220 parameter, and fills the combo boxes that
        /// SaveModeTransform_Executed reads back.
        /// </summary>
        private void ReadModeTransform_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            //если выполняется измерение 
            if (BasicClass.executionThread == 1)
            {
                // The busy guard runs before anything else.
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }


            argument.metosCircularProgressBar(0, 1);  //выключить крутилку
            // Clears the list before the association check logs anything.
            argument.metodClearListBox();   //очистить список

            //проверка сохранения ассоциации
            if (argument.SetReconAssociated != null)
            {
                // Runs SetReconAssociated on the thread pool. Reading Result waits for it on the
                // calling thread.
                Task<int> t = new Task<int>(() => argument.SetReconAssociated());

                t.Start();

                if (t.Result != 0)
                {
                    MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                    return;
                }
            }

            //создать задачу выполнения команд
            ClassTasks classTask = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                                               argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                                                argument.numberOfAttempts, argument.nextReading);

            // The spinner follows this exchange.
            classTask.CircularProgress = argument.metosCircularProgressBar;

            List<string> strHdlc = new List<string>(); //параметры для  учета коэффициента трансформации по току
            strHdlc.Add("01,00.00.129.03.00.255,02");   //учет контакта TV 2 напрвления напряжения разрешены             
            strHdlc.Add("01,00.00.135.220.00.255,02");   //учет коэффициентов трансформации


            List<stCommand> listCommandHdlc2CS = new List<stCommand>();
            foreach (string str in strHdlc)
            {
                stCommand stCommand = stCommand.createStCommand(str, 1);
                listCommandHdlc2CS.Add(stCommand);
            }

            // The descriptors are wrapped into Command objects with the frame-type byte and both
            // addresses.
            List<Command> CommandHdlcGetConnect = CreateCommnadHDLC.createCommandForConnection(listCommandHdlc2CS, BasicClass.lastByteTypeFrame, argument.clientAdress, argument.serverAdress);

            // Sets the shared flag before the exchange starts.
            MainWindow.endAsyncTask = 1;
            // Gives the callback a start time from which to compute the duration in timeSpan.
            DateTime pcTime = System.DateTime.Now; //время компьютера

            //выполнить задачу
            TaskAwaiter<List<AnswerResult>> awaiter = classTask.executeFlowCmmandAsync(CommandHdlcGetConnect).GetAwaiter();

            // Runs on the UI context and fills the combo boxes.
            awaiter.OnCompleted(() =>
            {
                TimeSpan timeSpan = System.DateTime.Now - pcTime;

                List<resultRead> listResultRead = new List<resultRead>();

                List<AnswerResult> listAnswerResult = awaiter.GetResult();
                fabricaDecoderClass fabricaDecoderClass = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox);

                //1-каждый ответ преобразовать в текст
                //2-сформировать из ответа словарь
                //3-создат строку для вывода на экран
                int numRead = 0;
                // Answers are routed by descriptor text.
                foreach (AnswerResult answerConvert in listAnswerResult)
                {

                    resultRead resultRead = new resultRead();

                    resultRead.dateParameters = System.DateTime.Now.ToString();

                    //определеить метод декодирования по описанию обозначения
                    string[] strRead = answerConvert.WtriteCommand.describCommand.Split(',');
                    // Answers without three descriptor fields are skipped.
                    if (strRead.Length >= 3)
                    {
                        // The leading "01" becomes decoder id 1.
                        int idMetod = Convert.ToInt32(strRead[0]);
                        AbstraсtDecoderClass abstraсtDecoderClass = fabricaDecoderClass.createSpecificCDecoder(numRead, idMetod);
                        abstraсtDecoderClass.createAllDictionary();

                        resultRead.nameParameter = abstraсtDecoderClass.metodNameParametersToMetod(answerConvert.WtriteCommand.describCommand, 1);  //имя прочитанного параметра
                        resultRead.descriptionParameter = answerConvert.WtriteCommand.describCommand;
                        dgDecoderMetod metodDecoder = abstraсtDecoderClass.MetodDecoder(answerConvert.WtriteCommand.describCommand, 1);
                        resultRead.valueParameter = metodDecoder(BasicClass.massivByteToString(answerConvert.ReadAnswer));                 //декодирование значения


                        //учет коэффициента трансформации
                        if ("01,00.00.135.220.00.255,02" == answerConvert.WtriteCommand.describCommand)
                        {
                            try
                            {
                                // The decoded text for 135.220 is split on '#'. Exactly two parts
                                // put the first into cmxSetRatioCurrentS and the second into
                                // cmxDirection. Any other count leaves both boxes unchanged. The
                                // save handler compares these texts with "Применяется" and "2
                                // направления".
                                string[] sd = resultRead.valueParameter.Split(new char[] { '#' });

                                if (sd.Length == 2)
                                {

                                    cmxSetRatioCurrentS.Text = sd[0];

                                    cmxDirection.Text = sd[1];
                                }

                            }
                            catch (SystemException exc)
                            {
                                // Logs a failure to split or assign the 135.220 text, together
                                // with the decoded value.
                                if (argument.metodAddItemListBox != null)
                                    argument.metodAddItemListBox(exc.Message + exc.Source + exc.StackTrace.ToString() + GetType().ToString() + MethodBase.GetCurrentMethod().Name
                                                                        + "Не удалось декодировать параметр  01, 00.00.129.01.00.255, 02" + resultRead.valueParameter);
                            }

                        }

                        //региме учета коэффициента трансформации по напряжению
                        if ("01,00.00.129.03.00.255,02" == answerConvert.WtriteCommand.describCommand)
                        {
                            try
                            {

                                // param03 is refreshed here as well, so a save after this read
                                // starts from the word the meter just returned.
                                param03 = (int)BasicClass.HexToInt(resultRead.valueParameter);

                                // Bit 1 of param03 selects the text set in cmxSetRatioVoltageI,
                                // which the save handler compares exactly.
                                int bitDirection = (param03 & 0x02) >> 1;

                                if (bitDirection == 1)
                                    cmxSetRatioVoltageI.Text = "Учитывать";

                                if (bitDirection == 0)
                                    cmxSetRatioVoltageI.Text = "Не учитывать";


                            }
                            catch (SystemException exc)
                            {
                                // Logs a failed conversion of the 129.03 value.
                                if (argument.metodAddItemListBox != null)
                                    argument.metodAddItemListBox(exc.Message + exc.Source + exc.StackTrace.ToString() + GetType().ToString() + MethodBase.GetCurrentMethod().Name
                                                                        + "Не удалось декодировать коэффициент трансформации по напряжению " + resultRead.valueParameter);
                            }
                        }

       
                        // Runs once for each decoded answer.
                        argument.metosCircularProgressBar(0, 1);  //выключить крутилку


                    }
                    else
                        continue;
                }
            });
            // Runs right after the exchange is started.
            argument.metosCircularProgressBar(0, 1);  //выключить крутилку

        }


        /// <summary>
        /// команда ззаписать режим учета коэффициента трансформации
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SaveModeTransform_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Always true, so the save-mode command is always available.
            e.CanExecute = true;
        }

        /// <summary>
        /// Writes the 135.220 parameter and the 129.03 word from the combo boxes filled by
        /// ReadModeTransform_Executed or chosen by the user.
        /// </summary>
        private void SaveModeTransform_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            //если выполняется измерение 
            if (BasicClass.executionThread == 1)
            {
                // Refuses to write while a measurement is running.
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }


            // At least one of the two combo boxes must have text. Each filled box produces one
            // command.
            if ((string.IsNullOrEmpty(cmxSetRatioCurrentS.Text)) && (string.IsNullOrEmpty(cmxSetRatioVoltageI.Text)))
            {
                MessageBox.Show("Не указаны парметры для определения учета коэффициентов трансформации", "Внимание!!!");
                return;
            }

            // Both start at 0, so a value that is not built below is never sent.
            int ratioCurrentP = 0;
            int ratioVoltageP= 0;

            //подготовка параметра 0x007F;
            if (!string.IsNullOrEmpty(cmxSetRatioCurrentS.Text))
            {
                // The value for 135.220 is built from scratch: "Применяется" sets bit 0, and "2
                // направления" in cmxDirection sets bit 1. So it ranges from 0 to 3, and both
                // choices together give 3.
                if (cmxSetRatioCurrentS.Text == "Применяется")
                    ratioCurrentP = ratioCurrentP + 1;

                //2 направления учета
                if ((!string.IsNullOrEmpty(cmxDirection.Text)) && (cmxDirection.Text == "2 направления"))
                    ratioCurrentP = ratioCurrentP + 2;
            }


            if (!string.IsNullOrEmpty(cmxSetRatioVoltageI.Text))
            {

                // Starts from param03 with bit 1 cleared, as in BtnWritteParameterI_Click, then
                // adds 1 or 2 according to the selected text.
                ratioVoltageP = convertIntUan2lastByte0(param03);

                if (cmxSetRatioVoltageI.Text == "Не учитывать")
                    ratioVoltageP = ratioVoltageP + 1;

                if (cmxSetRatioVoltageI.Text == "Учитывать")
                    ratioVoltageP = ratioVoltageP + 2;
            }

            //проверка сохранения ассоциации
            if (argument.SetReconAssociated != null)
            {
                // The association restore runs on the thread pool, and Result blocks until it
                // answers. Non-zero stops the save.
                Task<int> t = new Task<int>(() => argument.SetReconAssociated());

                t.Start();

                if (t.Result != 0)
                {
                    MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                    return;
                }
            }

            //создать задачу выполнения команд
            ClassTasks classTask = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox,
                                               argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
                                                argument.numberOfAttempts, argument.nextReading);

            // The write task uses the page's spinner callback.
            classTask.CircularProgress = argument.metosCircularProgressBar;


            //список команд для записи коэффциентов трансформации по току и по напряжению
            List<stCommand> stCommands = new List<stCommand>();

            // A command for 135.220 is built only when its combo box has text.
            if (!string.IsNullOrEmpty(cmxSetRatioCurrentS.Text))
            {
                stCommand stCommandCurrentSet = stCommand.createStCommand("01,00.00.135.220.00.255,02", 1);
                stCommandCurrentSet.signSetParameters = 1;

                // The 135.220 value is sent in the one-byte form with prefix "11". For
                // ratioCurrentP = 3, this is "11" followed by intToHex1byte(3).
                stCommandCurrentSet.valueUanParameters = "11" + BasicClass.intToHex1byte(ratioCurrentP);
                stCommands.Add(stCommandCurrentSet);
            }
 

            if (!string.IsNullOrEmpty(cmxSetRatioVoltageI.Text))
            {
                // The 129.03 word is written with the same one-byte form as in
                // BtnWritteParameterI_Click.
                stCommand stCommandVoltageSet = stCommand.createStCommand("01,00.00.129.03.00.255,02", 1);
                stCommandVoltageSet.signSetParameters = 1;
                stCommandVoltageSet.valueUanParameters = "11" + BasicClass.intToHex1byte(ratioVoltageP);
                stCommands.Add(stCommandVoltageSet);
            }

            // Runs before the commands are wrapped and sent.
            argument.metosCircularProgressBar(0, 1);

            //создать адреса ASDU
            List<Command> CommandHDLC = CreateCommnadHDLC.createCommandForConnection(stCommands, BasicClass.lastByteTypeFrame, argument.clientAdress, argument.serverAdress);

            // The replies are not examined. The callback below only switches the spinner, and
            // param03 is not updated from the write.
            TaskAwaiter<List<AnswerResult>> awaiter = classTask.executeFlowCmmandAsync(CommandHDLC).GetAwaiter();
            //выполнить задачу

            awaiter.OnCompleted(() =>
            {
                // Runs on the UI context once the exchange finishes.
                argument.metosCircularProgressBar(0, 1);  //выключить крутилку
            });

            // Runs immediately after the exchange is started.
            argument.metosCircularProgressBar(0, 1);  //выключить крутилку

        }
    }
}
