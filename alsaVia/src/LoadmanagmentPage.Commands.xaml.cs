/*
 * Validates and applies the load-management page's limiter settings and exchanges them with the
 * meter. As the user leaves an input box, the page checks the threshold typed for the parameter
 * chosen in cmbTypeLimitersSave. Two helpers supply the allowed ranges and message text for
 * attributes 6 and 7. The page reads limiter values asynchronously and shows the decoded results
 * in read-only boxes, and it writes new limits synchronously. WPF commands are routed to the
 * page's button handlers. Both the read and the write first call argument.supportCoonection, and
 * they share the connection objects held in argument and the flags BasicClass.executionThread and
 * MainWindow.endAsyncTask with the rest of the program.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using DefinitionLibrary;
using DecoderLibrary;
using TPLLibrary;
using System.IO.Ports;

namespace alsaVia
{
    /// <summary>
    /// Логика взаимодействия для Loadmanagmentpage.xaml
    /// </summary>
    public partial class LoadmanagmentPage : Page
    {
        /// <summary>
        /// Runs when an input box loses focus and branches on the exact text of
        /// cmbTypeLimitersSave. Editable parameters enable the attribute boxes, parse the entry and
        /// mirror an accepted value into tbxAttribut4. Read-only parameters instead clear and
        /// disable the inputs and clear the result boxes. Any combobox text that matches no branch
        /// leaves every box unchanged.
        /// </summary>
        private void TbxAttribut5_LostFocus(object sender, RoutedEventArgs e)
        {
            
            // With no parameter chosen there is nothing to validate against, so the handler warns
            // and leaves every box untouched.
            if(string.IsNullOrEmpty(cmbTypeLimitersSave.Text))
            {
                MessageBox.Show("Не выбран параметр для записи лимитов", "Внимание!!!");
                return;
            }
            // tb is the box that raised the event. Every branch below reads or changes it through
            // this reference rather than by name.
            TextBox tb = sender as TextBox;
            // For forward active power, a value is accepted if it parses as a double in
            // 0..167772.15, and it is then copied to tbxAttribut4. For example, "1500" passes and
            // "200000" is rejected.
            if (cmbTypeLimitersSave.Text == "активная мощность прямого направления")
            {
                tbxAttribut4.IsEnabled = true;
                tbxAttribut5.IsEnabled = true;
                if (!string.IsNullOrEmpty(tb.Text))
                {
                    double value;
                    if (double.TryParse(tb.Text, out value) == false)
                    {
                        MessageBox.Show("активная мощность должна быть числом ", "Внимание!!!");
                        tb.Text = string.Empty;
                        tbxAttribut4.Text = string.Empty;
                        return;
                    }
                    // An out-of-range value is cleared without returning. The copy below then
                    // writes the now empty text into tbxAttribut4, so both boxes end up blank.
                    if (value > 167772.15 || value < 0)
                    {
                        MessageBox.Show("активная мощность в в пределах 0..167772,15", "Внимание!!!");
                        tb.Text = string.Empty;
                        tbxAttribut4.Text = string.Empty;

                    }
                    tbxAttribut4.Text = tb.Text;
                }
            }
            // Maximum current cannot be edited. All three attribute boxes are cleared and
            // disabled, and the five result boxes are emptied so that no stale reading stays next
            // to the choice.
            if (cmbTypeLimitersSave.Text == "максимальный ток")
            {
                MessageBox.Show("максимальный ток неизменяемый (только для чтения) 1,05 Imax", "Внимание!!!");
                tbxAttribut3.Text = string.Empty;
                tbxAttribut3.IsEnabled = false;
                tbxAttribut4.Text = string.Empty;
                tbxAttribut4.IsEnabled = false;
                tbxAttribut5.Text = string.Empty;
                tbxAttribut5.IsEnabled = false;
                tbx3ResultRead.Text = string.Empty;
                tbx4ResultRead.Text = string.Empty;
                tbx5ResultRead.Text = string.Empty;
                tbx6ResultRead.Text = string.Empty;
                tbx7ResultRead.Text = string.Empty;

            }
            // The magnetic-field limit is also read-only and gets the same clearing and disabling
            // as maximum current.
            if (cmbTypeLimitersSave.Text == "магнитное поле")
            {
                MessageBox.Show("магнитное поле неизменяемый параметр (только для чтения) 150 мТл.", "Внимание!!!");
                tbxAttribut3.Text = string.Empty;
                tbxAttribut3.IsEnabled = false;
                tbxAttribut4.Text = string.Empty;
                tbxAttribut4.IsEnabled = false;
                tbxAttribut5.Text = string.Empty;
                tbxAttribut5.IsEnabled = false;
                tbxAttribut3.Text = string.Empty;
                tbx3ResultRead.Text = string.Empty;
                tbx4ResultRead.Text = string.Empty;
                tbx5ResultRead.Text = string.Empty;
                tbx6ResultRead.Text = string.Empty;
                tbx7ResultRead.Text = string.Empty;

            }
            // For current unbalance, the accepted range is 0..42949672.95. A value in range is
            // copied to tbxAttribut4, and a value out of range clears both boxes.
            if (cmbTypeLimitersSave.Text == "небаланс токов")
            {
                tbxAttribut3.IsEnabled = true;
                tbxAttribut4.IsEnabled = true;
                tbxAttribut5.IsEnabled = true;
                // Only the empty case reaches the else branch with its "must be a number" message.
                // Text that fails to parse skips both branches and shows no message.
                if (!string.IsNullOrEmpty(tb.Text))
                    {
                    double value;
                    if (double.TryParse(tb.Text, out value))
                    {
                        if (value >= 0 && value <= 42949672.95)
                        {
                            tbxAttribut4.Text = tb.Text;
                        }
                        else
                        {
                            MessageBox.Show("Небаланс токов должен лежать в  пределах 0..42949672,95", "Внимание!!!");
                            tb.Text = string.Empty;
                            tbxAttribut4.Text = tb.Text;
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Небаланс токов должен  быть числом ", "Внимание!!!");
                }
                // The result boxes are cleared here whatever the outcome of the check above.
                tbx3ResultRead.Text = string.Empty;
                tbx4ResultRead.Text = string.Empty;
                tbx5ResultRead.Text = string.Empty;
                tbx6ResultRead.Text = string.Empty;
                tbx7ResultRead.Text = string.Empty;
            }
            // For maximum temperature, the threshold must parse and lie in 0..150. A failure shows
            // the same message in both cases, clears both boxes and returns early.
            if (cmbTypeLimitersSave.Text == "максимальная температура")
            {
                tbxAttribut3.IsEnabled = true;
                tbxAttribut4.IsEnabled = true;
                tbxAttribut5.IsEnabled = true;
                if (!string.IsNullOrEmpty(tb.Text))
                {
                    double value;
                    if (double.TryParse(tb.Text, out value) == false)
                    {
                        MessageBox.Show("Значение порога должно быть числом в пределах от 0 до 150", "Внимание!!!");
                        tb.Text = string.Empty;
                        tbxAttribut4.Text = string.Empty;
                        return;
                    }
                    if (value > 150 || value < 0)
                    {
                        MessageBox.Show("Значение порога должно быть числом в пределах от 0 до 150", "Внимание!!!");
                        tb.Text = string.Empty;
                        tbxAttribut4.Text = string.Empty;
                        return;

                    }
                    tbxAttribut4.Text = tb.Text;
                }
            }
            // Cover opening has no editable threshold. The sender box and the attribute 3 and 4
            // boxes are fixed at "1" and disabled, and tbxAttribut5 is left as it is.
            if (cmbTypeLimitersSave.Text == "вскрытие клеммной и приборной крышек")
            {
                tbxAttribut3.IsEnabled = false;
                tb.IsEnabled = false;
                tbxAttribut4.IsEnabled = false; 
                tbxAttribut3.Text = "1";
                tb.Text = "1";
                tbxAttribut4.Text = "1"; 
            }
            // For tariff 1, any number is accepted with no range check. Text that does not parse
            // clears both boxes before returning.
            if (cmbTypeLimitersSave.Text == "лимит энергии A+ по тарифу 1")
            {
                tbxAttribut3.IsEnabled = true;
                tbxAttribut4.IsEnabled = true;
                tbxAttribut5.IsEnabled = true;

                if (!string.IsNullOrEmpty(tb.Text))
                {
                    double value;
                    if (double.TryParse(tb.Text, out value) == false)
                    {
                        MessageBox.Show("лимит энергии A + по тарифу 1 должен числом ", "Внимание!!!");
                        tbxAttribut4.Text = string.Empty;
                        tb.Text = string.Empty;
                        return;
                    }

                    tbxAttribut4.Text = tb.Text;
                }
               
            }

            // For tariff 2, unparsable text returns and is left in place. An empty box falls
            // through to the copy below, which blanks tbxAttribut4.
            if (cmbTypeLimitersSave.Text == "лимит энергии A+ по тарифу 2")
            {
                tbxAttribut3.IsEnabled = true;
                tbxAttribut4.IsEnabled = true;
                tbxAttribut5.IsEnabled = true;
                double value;
                if (!string.IsNullOrEmpty(tb.Text))
                {
                    if (double.TryParse(tb.Text, out value) == false)
                    {
                        MessageBox.Show("лимит энергии A + по тарифу 2 должен числом ", "Внимание!!!");
                        return;
                    }
                }
                tbxAttribut4.Text = tb.Text;
            }
            // Tariffs 3 and 4 copy only non-empty numeric text. Unparsable text stays in the box
            // after the warning.
            if (cmbTypeLimitersSave.Text == "лимит энергии A+ по тарифу 3")
            {
                tbxAttribut3.IsEnabled = true;
                tbxAttribut4.IsEnabled = true;
                tbxAttribut5.IsEnabled = true;

                if (!string.IsNullOrEmpty(tb.Text))
                {
                    double value;
                    if (double.TryParse(tb.Text, out value) == false)
                    {
                        MessageBox.Show("лимит энергии A + по тарифу 3 должен числом ", "Внимание!!!");
                        return;
                    }
                    tbxAttribut4.Text = tb.Text;
                }
            }
            if (cmbTypeLimitersSave.Text == "лимит энергии A+ по тарифу 4")
            {
                tbxAttribut3.IsEnabled = true;
                tbxAttribut4.IsEnabled = true;
                tbxAttribut5.IsEnabled = true;
                if (!string.IsNullOrEmpty(tb.Text))
                {
                    double value;
                    if (double.TryParse(tb.Text, out value) == false)
                    {
                        MessageBox.Show("лимит энергии A + по тарифу 4 должен числом ", "Внимание!!!");
                        return;
                    }
                    tbxAttribut4.Text = tb.Text;
                }
            }

        }
        /// <summary>
        /// Returns {min, max} for attribute 6 or 7 of the named limiter. modeControl selects the
        /// table half, with values below 5 in one half and 5 or above in the other. For example,
        /// "максимальный ток" with modeControl 5 and attribute 7 gives {60, 10800}, and attribute 6
        /// gives {5, 60}. An unknown name or an attribute other than 6 or 7 leaves the array at its
        /// default {0, 0}.
        /// </summary>
        private int[] GetDiapason(string nameChar, int modeControl,int numberAttribut)
        {
            // Each element starts at 0. Callers therefore get {0, 0} whenever no branch below
            // assigns the pair.
            int[] diapason = new int[2];
            if (nameChar == "активная мощность прямого направления")
            {
                if (modeControl < 5)
                {
                    if (numberAttribut == 6)
                    {
                        diapason[0] = 1;
                        diapason[1] = 65535;
                    }
                    if (numberAttribut == 7)
                    {
                        diapason[0] = 1;
                        diapason[1] = 65535;
                    }
                }
                // Across every named limiter, modeControl 5 or above moves attribute 7 to
                // 60..10800. The only exceptions are the four tariff limits, which stay at {1, 1}.
                if (modeControl >= 5)
                {
                    if (numberAttribut == 6)
                    {
                        diapason[0] = 1;
                        diapason[1] = 65535;
                    }
                    if (numberAttribut == 7)
                    {
                        diapason[0] = 60;
                        diapason[1] = 10800;
                    }
                }
            }
            if (nameChar == "максимальный ток")
            {
                if (modeControl < 5)
                {
                    if (numberAttribut == 6)
                    {
                        diapason[0] = 5;
                        diapason[1] = 60;
                    }
                    if (numberAttribut == 7)
                    {
                        diapason[0] = 5;
                        diapason[1] = 60;
                    }
                }
                if (modeControl >= 5)
                {
                    if (numberAttribut == 6)
                    {
                        diapason[0] = 5;
                        diapason[1] = 60;
                    }
                    if (numberAttribut == 7)
                    {
                        diapason[0] = 60;
                        diapason[1] = 10800;
                    }
                }

            }
            if (nameChar == "максимальное напряжение")
            {
                if (modeControl < 5)
                {
                    if (numberAttribut == 6)
                    {
                        diapason[0] = 5;
                        diapason[1] = 10800;
                    }
                    if (numberAttribut == 7)
                    {
                        diapason[0] = 5;
                        diapason[1] = 10800;
                    }
                }
                if (modeControl >= 5)
                {
                    if (numberAttribut == 6)
                    {
                        diapason[0] = 5;
                        diapason[1] = 10800;
                    }
                    if (numberAttribut == 7)
                    {
                        diapason[0] = 60;
                        diapason[1] = 10800;
                    }
                }

            }
            if (nameChar == "магнитное поле")
            {
                if (modeControl < 5)
                {
                    if (numberAttribut == 6)
                    {
                        diapason[0] = 5;
                        diapason[1] = 10800;
                    }
                    if (numberAttribut == 7)
                    {
                        diapason[0] = 5;
                        diapason[1] = 10800;
                    }
                }
                if (modeControl >= 5)
                {
                    if (numberAttribut == 6)
                    {
                        diapason[0] = 5;
                        diapason[1] = 10800;
                    }
                    if (numberAttribut == 7)
                    {
                        diapason[0] = 60;
                        diapason[1] = 10800;
                    }
                }

            }
            if (nameChar == "небаланс токов")
            {
                if (modeControl < 5)
                {
                    if (numberAttribut == 6)
                    {
                        diapason[0] = 1;
                        diapason[1] = 65535;
                    }
                    if (numberAttribut == 7)
                    {
                        diapason[0] = 1;
                        diapason[1] = 65535;
                    }
                }
                if (modeControl >= 5)
                {
                    if (numberAttribut == 6)
                    {
                        diapason[0] = 1;
                        diapason[1] = 65535;
                    }
                    if (numberAttribut == 7)
                    {
                        diapason[0] = 60;
                        diapason[1] = 10800;
                    }
                }
            }
            if (nameChar == "максимальная температура")
            {
                if (modeControl < 5)
                {
                    if (numberAttribut == 6)
                    {
                        diapason[0] = 1;
                        diapason[1] = 65535;
                    }
                    if (numberAttribut == 7)
                    {
                        diapason[0] = 1;
                        diapason[1] = 65535;
                    }
                }
                if (modeControl >= 5)
                {
                    if (numberAttribut == 6)
                    {
                        diapason[0] = 1;
                        diapason[1] = 65535;
                    }
                    if (numberAttribut == 7)
                    {
                        diapason[0] = 60;
                        diapason[1] = 10800;
                    }
                }
            }
            if (nameChar == "вскрытие клеммной и приборной крышек")
            {
                if (modeControl < 5)
                {
                    if (numberAttribut == 6)
                    {
                        diapason[0] = 5;
                        diapason[1] = 60;
                    }
                    if (numberAttribut == 7)
                    {
                        diapason[0] = 5;
                        diapason[1] = 60;
                    }
                }
                if (modeControl >= 5)
                {
                    if (numberAttribut == 6)
                    {
                        diapason[0] = 5;
                        diapason[1] = 60;
                    }
                    if (numberAttribut == 7)
                    {
                        diapason[0] = 60;
                        diapason[1] = 10800;
                    }
                }
            }
            // All four tariff energy limits share one table, and each of its cases is pinned to
            // exactly 1..1.
            if (nameChar == "лимит энергии A+ по тарифу 1" || nameChar == "лимит энергии A+ по тарифу 2" || nameChar == "лимит энергии A+ по тарифу 3" || nameChar == "лимит энергии A+ по тарифу 4")
            {
                if (modeControl < 5)
                {
                    if (numberAttribut == 6)
                    {
                        diapason[0] = 1;
                        diapason[1] = 1;
                    }
                    if (numberAttribut == 7)
                    {
                        diapason[0] = 1;
                        diapason[1] = 1;
                    }
                }
                if (modeControl >= 5)
                {
                    if (numberAttribut == 6)
                    {
                        diapason[0] = 1;
                        diapason[1] = 1;
                    }
                    if (numberAttribut == 7)
                    {
                        diapason[0] = 1;
                        diapason[1] = 1;
                    }
                }
            }
            return diapason;
        }
        /// <summary>
        /// The text depends only on the field modeControlRead, and the parameter x is not read.
        /// Below 5 it describes a minimum threshold-reduction duration, and at 5 or above it
        /// describes an auto-reconnect timeout. The final empty return is reached only if neither
        /// comparison holds.
        /// </summary>
        private string GetName7Attribut(int x)
        {
            if (modeControlRead < 5)
            {
                return "Минимальная длительность снижения порога должна лежать в пределх  ";
            }
            if (modeControlRead >= 5)
            {
                return "Таймаут автовключения  должен лежать в пределх  ";
            }
            return string.Empty;
        }
        /// <summary>
        /// Marking a press with ClickCount of 2 or more as handled in the preview phase keeps the
        /// button from seeing the second press of a double click. A double click therefore starts
        /// at most one exchange. The four handlers below apply the same rule to their own buttons.
        /// </summary>
        private void BtnReadStateManualBreaker_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2)
            {
                e.Handled = true;
            }
        }



        private void BtnDisconnect_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2)
            {
                e.Handled = true;
            }
        }

        private void BtnConnect_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2)
            {
                e.Handled = true;
            }
        }

        private void BtnReadLimiters_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2)
            {
                e.Handled = true;
            }
        }

        private void BtnSaveLimiters_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Reads the limiter objects from the meter without blocking the UI thread. Each entry is
        /// "class,logical name,attribute", and each value attribute is read alongside its companion
        /// attribute 3. The results are decoded in a continuation and placed into the read-only
        /// limiter boxes.
        /// </summary>
        private void BtnReadLimirers_Click(object sender, RoutedEventArgs e)
        {
            // A value of 1 in BasicClass.executionThread means a measurement run is active.
            // Starting a second exchange on the same link is refused.
            if (BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }
            // The progress bar is reset and the log list cleared before the association check, so
            // a failed check leaves an empty log.
            argument.metosCircularProgressBar(0, 1);
            argument.metodClearListBox();
            // A return value of 2 means the association could not be re-established, and no
            // commands are sent in that case.
            if (argument.supportCoonection() == 2)
            {
                MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                return;
            }
            // The task object shares the page's socket or serial port, HDLC addresses, retry count
            // and logging callbacks. Progress is reported through the page's circular progress
            // bar.
            ClassTasks tmeTask = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);
            tmeTask.CircularProgress = argument.metosCircularProgressBar;


            List<string> ListString = new List<string>();
            ListString.Add("03,01.00.11.134.00.255,02");
            ListString.Add("03,01.00.11.134.00.255,03");
            ListString.Add("03,01.00.12.134.00.255,02");
            ListString.Add("03,01.00.12.134.00.255,03");
            ListString.Add("03,00.00.96.51.03.255,03");
            ListString.Add("03,00.00.96.51.03.255,02");
            ListString.Add("03,01.00.91.07.132.255,03");
            ListString.Add("03,01.00.91.07.132.255,02");
          
            // The last entry reads attribute 4 of a class 71 object. In the continuation it is
            // matched by this exact descriptor string and shown as the temperature limit.
            ListString.Add("71,00.00.17.00.05.255,04");
            List<stCommand> ListTest = new List<stCommand>();
            foreach (string l in ListString)
            {
                stCommand sw = stCommand.createStCommand(l, 1);
                ListTest.Add(sw);
            }
            // maxRecord is set to the number of descriptors, 9 here, which is presumably the full
            // scale of the progress reporting.
            tmeTask.maxRecord = ListString.Count;
            // MainWindow.endAsyncTask is 1 while this read runs. Both the success path and the
            // exception path in the continuation reset it to 0.
            MainWindow.endAsyncTask = 1;
                var task =  tmeTask.executeFlowCmmandAsync(ListString);
                var awaiter = task.GetAwaiter();

                // A continuation registered with TaskAwaiter.OnCompleted resumes on the caller's
                // synchronization context, so the text boxes below are updated from the UI thread.
                awaiter.OnCompleted(() =>
                {
                    
                    try
                    {
                        List<resultRead> Result = new List<resultRead>();
                        // GetResult rethrows any fault from the exchange. That fault lands in the
                        // catch below, which shows the exception and resets the flag.
                        List<AnswerResult> lis = awaiter.GetResult();
                        foreach (AnswerResult au in lis)
                        {
                            resultRead res = new resultRead();
                            res.dateParameters = DateTime.Now.ToString();
                            // The descriptor's first field is the class id, which chooses the
                            // decoder from the factory. Descriptors with fewer than three fields
                            // are skipped and produce no result.
                            string[] ArrayDescribabing = au.WtriteCommand.describCommand.Split(',');
                            if (ArrayDescribabing.Length >= 3)
                            {
                                int Class = Convert.ToInt32(ArrayDescribabing[0]);
                                AbstraсtDecoderClass decoder = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox).createSpecificCDecoder(0, Class);
                                decoder.createAllDictionary();
                                res.nameParameter = decoder.metodNameParametersToMetod(au.WtriteCommand.describCommand, 1);
                                res.descriptionParameter = au.WtriteCommand.describCommand;
                                dgDecoderMetod dg = decoder.MetodDecoder(au.WtriteCommand.describCommand, 1);
                                // The raw answer bytes are turned into a string and passed to the
                                // decoding delegate chosen for this descriptor and attribute. The
                                // delegate returns the display value.
                                res.valueParameter = dg(BasicClass.massivByteToString(au.ReadAnswer));
                                Result.Add(res);
                            }
                        }
                        // The collected results go through DriverResults before they are
                        // displayed. Only the post-processed list is matched against the boxes.
                        List<resultRead> res1 = DriverResults.createDriverResults().riverResults(Result);
                        foreach (resultRead rd in res1)
                        {
                            // Current, voltage and magnetic-field values are matched by decoded
                            // name. The unbalance and temperature values are matched by
                            // descriptor, so a name change in the decoder affects only the first
                            // three.
                            if (rd.nameParameter == "Значение ограничителя по току")
                            {
                                tbxLimiterCurrentRead.Text = rd.valueParameter;
                            }
                            if (rd.nameParameter == "Значение ограничителя по напряяжению")
                            {
                                tbxLimiterVoltageRead.Text = rd.valueParameter;
                            }
                            if (rd.nameParameter == "По магнитному полю")
                            {
                                tbxLimiterMagneticFieldRead.Text = rd.valueParameter;
                            }
                            if (rd.descriptionParameter == "03,01.00.91.07.132.255,02")
                            {
                                tbxLimiterUbbalanceRead.Text = rd.valueParameter;   
                            }
                            if (rd.descriptionParameter == "71,00.00.17.00.05.255,04")
                            {
                                tbxLimiterTemperatureRead.Text = rd.valueParameter; 
                            }
                        }

                        MainWindow.endAsyncTask = 0;
                    }
                    catch (System.SystemException err)
                    {
                        MessageBox.Show(err.Message + err.Source + err.StackTrace.ToString());
                        MainWindow.endAsyncTask = 0;
                    }
                });
               

               
              

           
            return;
        }

        /// <summary>
        /// Builds one write command for each filled limiter box, wraps them in HDLC frames and
        /// sends them in a single synchronous call on the UI thread. An entry that fails its check
        /// shows a message and is left out, while the other entries are still written.
        /// </summary>
        private void BtnSaveLimirers_Click(object sender, RoutedEventArgs e)
        {
            // The check covers only the current, voltage, unbalance and temperature boxes. If all
            // four are empty, nothing is sent.
            if (string.IsNullOrEmpty(tbxLimiterCurrentSave.Text) && string.IsNullOrEmpty(tbxLimiterVoltageSave.Text) && string.IsNullOrEmpty(tbxLimiterUbbalanceSave.Text) && string.IsNullOrEmpty(tbxLimiterTemperatureSave.Text))
            {
                MessageBox.Show("нет значений порогов для записи");
                return;
            }
            if (argument.supportCoonection() == 2)
            {
                argument.metosCircularProgressBar(0,1);
                MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                return;
            }
            ClassTasks tmeTask = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);
            tmeTask.CircularProgress = argument.metosCircularProgressBar;
            // maxRecord is fixed at 5, whatever the number of commands actually built.
            tmeTask.maxRecord = 5;
            List<stCommand> ListTest = new List<stCommand>();


            // The current limit must parse as a byte, 0..255. It is written as a one-byte hex
            // value behind the "11" prefix. For example, 60 becomes "11" followed by the one-byte
            // hex form of 60.
            if (!string.IsNullOrEmpty(tbxLimiterCurrentSave.Text))
            {
                List<string> ListString = new List<string>();
                ListString.Add("03,01.00.11.134.00.255,02");
                byte ou;
                if (byte.TryParse(tbxLimiterCurrentSave.Text, out ou) == true)
                {
                    string u1 = BasicClass.intToHex1byte(ou);
                    stCommand sw = stCommand.createStCommand(ListString[0], 1);
                    sw.signSetParameters = 1;
                    sw.valueUanParameters = "11" + u1;
                    ListTest.Add(sw);

                }
                else
                {
                    MessageBox.Show("Введено неверное значение лимита по току");
                }
            }
            // The voltage limit uses the same one-byte rule and prefix as the current limit, but
            // targets the 12.134 object.
            if (!string.IsNullOrEmpty(tbxLimiterVoltageSave.Text))
            {
                List<string> ListString = new List<string>();
                ListString.Add("03,01.00.12.134.00.255,02");
                byte ou;
                if (byte.TryParse(tbxLimiterVoltageSave.Text, out ou) == true)
                {
                    string u1 = BasicClass.intToHex1byte(ou);
                    stCommand sw = stCommand.createStCommand(ListString[0], 1);
                    sw.signSetParameters = 1;
                    sw.valueUanParameters = "11" + u1;
                    ListTest.Add(sw);

                }
                else
                {
                    MessageBox.Show("Введено неверное значение лимита по напряжению");
                }

            }
            // The unbalance limit must be divided by the object's scaler before it is written.
            // Attribute 3 is therefore read first, in its own synchronous exchange, before the
            // write frames are built.
            if (!string.IsNullOrEmpty(tbxLimiterUbbalanceSave.Text))
            {

                List<string> ListString = new List<string>();
                ListString.Add("03,01.00.91.07.132.255,03");
                resultRead res = new resultRead();//читаем для того что бы узнать множитель записываемого значения
                List<AnswerResult> lis = tmeTask.executeFlowCmmand(ListString);
                // Only a single answer is decoded. Any other count leaves valueParameter null, and
                // the empty-string fallback below then produces one field, so the unbalance write
                // is skipped without a message.
                if (lis.Count == 1)
                {
                    res.dateParameters = DateTime.Now.ToString();
                    int Class = Convert.ToInt32(lis[0].WtriteCommand.describCommand.Split(',')[0]);
                    decoderClassidG3 decoder = new decoderClassidG3();
                    decoder.createAllDictionary();
                    res.nameParameter = decoder.metodNameParametersToMetod(lis[0].WtriteCommand.describCommand, 1);
                    res.descriptionParameter = lis[0].WtriteCommand.describCommand;
                    dgDecoderMetod dg = decoder.MetodDecoder(lis[0].WtriteCommand.describCommand, 1);
                    res.valueParameter = dg(BasicClass.massivByteToString(lis[0].ReadAnswer));
                }
                string[] temp = (res.valueParameter ?? string.Empty).Split(',');

                // The decoded scaler-unit text is expected as "scaler,unit". The scaler is a power
                // of ten, so a scaler of -2 gives mu 0.01, and an entry of 5 becomes a raw 500.
                if (temp.Length > 1)
                {

                    short Scal = Convert.ToInt16(temp[0]);
                    double mu = Math.Pow(10, Scal);
                    List<string> ListString1 = new List<string>();
                    ListString1.Add("03,01.00.91.07.132.255,02");
                    try
                    {
                        // Convert.ToInt32 rejects fractional or non-numeric text with an
                        // exception. The catch reports that exception as an invalid unbalance
                        // value.
                        int h11 = Convert.ToInt32(tbxLimiterUbbalanceSave.Text);
                        double raw = h11 / mu;
                        h11 = (int)raw;
                        // The range test uses the double quotient. Negative results and results
                        // above int.MaxValue are refused instead of being encoded as four hex
                        // bytes behind the "06" prefix.
                        if (raw >= 0 && raw <= int.MaxValue)
                        {
                            string u1 = BasicClass.intToHex4byte(h11);
                            stCommand sw = stCommand.createStCommand(ListString1[0], 1);
                            sw.signSetParameters = 1;
                            sw.valueUanParameters = "06" + u1;
                            ListTest.Add(sw);
                        }
                        else
                        {
                            MessageBox.Show("Значение лимита по небалансу токов больше макимально допустимого", "Внимание!!!");
                        }
                    }
                    catch
                    {
                        MessageBox.Show("Введено неверное значение лимита по небалансу токов", "Внимание!!!");
                    }
                }
            }
            // The temperature limit must parse as a signed 16-bit value, -32768..32767. It is
            // written as two hex bytes behind the "10" prefix, to attribute 4 of the class 71
            // object.
            if (!string.IsNullOrEmpty(tbxLimiterTemperatureSave.Text))
            {
                List<string> ListString1 = new List<string>();
                    ListString1.Add("71,00.00.17.00.05.255,04");
                short Scal1;
                if(short.TryParse(tbxLimiterTemperatureSave.Text,out Scal1)==true)
                {
                    
                    string u = BasicClass.intToHex2byte(Scal1);
                        stCommand sw = stCommand.createStCommand(ListString1[0], 1);
                    sw.signSetParameters = 1;
                    sw.valueUanParameters = "10" + u;
                        ListTest.Add(sw);
                    }
                    else
                    {
                        MessageBox.Show("Введено неверное значение по температуре токов (должно бытть- 16 разрядным со знаком)", "Внимание!!!");
                    }
            }

            // The collected commands are framed using the last frame-type byte and the page's
            // client and server addresses. The framed commands go out in one batch.
            List<Command> lCommadd = CreateCommnadHDLC.createCommandForConnection(ListTest, BasicClass.lastByteTypeFrame, argument.clientAdress, argument.serverAdress);
            
            // The write runs synchronously, so the window does not respond until every framed
            // command has been sent. The progress bar is reset and the completion message shown
            // only after the batch returns.
            tmeTask.executeFlowCmmand(lCommadd);
            argument.metosCircularProgressBar(0,1);
            MessageBox.Show("Процесс записи параметров закончен", "Внимание!!!");
        }




        /// <summary>
        /// Each CanExecute handler in this group returns true unconditionally, so the commands stay
        /// enabled whatever the connection state. Availability is checked inside the called button
        /// handlers.
        /// </summary>
        private void ReadPowerParameters_CanExecuted(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// The page's commands do the work of the matching buttons: read the relay state, write the
        /// control mode, write the auto-reconnect settings, disconnect and connect the load.
        /// </summary>
        private void ReadPowerParameters_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // The read command reuses the relay-state button handler, so both paths run the same
            // code.
            btnReadStateManualBreaker_Click(sender, e);
        }

        private void SavePowerParameters_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // The save command for power parameters runs the control-mode write handler.
            BtnWriteControlMode_Click(sender, e);
        }

        private void SavePowerParameters_CanExecuted(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// btnSaveAuto's own Click already saves, so the command saves only when it comes from
        /// elsewhere.
        /// </summary>
        private void SaveAutoParameters_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // A plain reference comparison with the btnSaveAuto instance decides whether the
            // command came from that button.
            if (e.OriginalSource != btnSaveAuto)
                btnSaveAuto_Click(sender, e);
        }

        private void SaveAutoParameters_CanExecuted(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// CloseContacts is bound to the disconnect handler, so the load is disconnected by this
        /// command.
        /// </summary>
        private void CloseContacts_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            btnDisconnect_Click(sender, e);
        }

        private void CloseContacts_CanExecuted(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// OpenContacts is bound to the connect handler, so the load is connected by this command.
        /// </summary>
        private void OpenContacts_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            btnConnect_Click(sender, e);
        }

        private void OpenContacts_CanExecuted(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// The limiter-read command is always enabled. Running it depends on the Executed handler
        /// registered for it.
        /// </summary>
        private void ReadLimitersParameters_CanExecuted(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
    }
}
