/*
 * Fills the page's mode reference table and reads limiter parameters from the meter, then decodes
 * and formats them for the dgrLimitrs grid. TextBoxEnumerator writes fixed X and - marks into a
 * grid of text boxes and styles rows 129–134 by DefinitionLibrary.BasicClass.typeTelemetry.
 * BtnReadLimiters_Click checks the link, sends the commands chosen by cmbTypeLimiters through
 * ClassTasks, and decodes each answer with a decoder from fabricaDecoderClass into the
 * ResultDecript list. When Read0003Atribut03 returns a command whose first field is 3, a second
 * ClassTasks read fetches an exponent and a suffix text, and these rescale and label fixed
 * positions of that list. Both reads finish in awaiter continuations that share ResultDecript, and
 * whichever one runs last binds it to the grid.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using TPLLibrary;
using DefinitionLibrary;
using DecoderLibrary;

namespace alsaVia
{
    /// <summary>
    /// Логика взаимодействия для LoadmanagmentPage.xaml
    /// Логика, которая отвечает за взаимодействие с объектами, которые находятся на мнемо-схеме.
    /// Страница загрузки лимит-параметров счетчика.
    /// Страница управления реле счетчика.
    /// </summary>
    public partial class LoadmanagmentPage : Page
    {
       
        
        /// <summary>
        /// Rows 0–6 of the table are written the same way on every call. Rows 7–12 depend on
        /// typeTelemetry: value 0 adds asterisks and red text, and value 1 writes plain text. For
        /// any other value, rows 7–12 keep whatever they held before.
        /// </summary>
        private void TextBoxEnumerator()
        {
            // Each row sets the mode number cell first, then one cell per column in the order B,
            // C, F, G, M, S, A, D, E, H, K, P. Each of those cells holds an X or a dash, and the
            // leading spaces are part of the displayed text.
            tbxEnum0.Text = $"       0  ";     tbxB0.Text = $"      -  ";     tbxC0.Text = $"      -  ";     tbxF0.Text = $"      -  ";     tbxG0.Text = $"      -  ";     tbxM0.Text = $"      -  ";     tbxS0.Text = $"      -  ";     tbxA0.Text = $"      -  ";     tbxD0.Text = $"      -  ";     tbxE0.Text = $"      -  ";     tbxH0.Text = $"      -  ";     tbxK0.Text = $"      -  ";     tbxP0.Text = $"      -  ";
            tbxEnum1.Text = $"       1  ";     tbxB1.Text = $"      X  ";     tbxC1.Text = $"      X  ";     tbxF1.Text = $"      X  ";     tbxG1.Text = $"      X  ";     tbxM1.Text = $"      -  ";     tbxS1.Text = $"      -  ";     tbxA1.Text = $"      -  ";     tbxD1.Text = $"      X  ";     tbxE1.Text = $"      X  ";     tbxH1.Text = $"      -  ";     tbxK1.Text = $"      -  ";     tbxP1.Text = $"      -  ";
            tbxEnum2.Text = $"       2  "; tbxB2.Text = $"      X  ";     tbxC2.Text = $"      X  ";     tbxF2.Text = $"      X  ";     tbxG2.Text = $"      X  ";     tbxM2.Text = $"      -  ";     tbxS2.Text = $"      -  ";     tbxA2.Text = $"      X  ";     tbxD2.Text = $"      -  ";     tbxE2.Text = $"      X  ";     tbxH2.Text = $"      -  ";     tbxK2.Text = $"      -  ";     tbxP2.Text = $"      -  ";
            tbxEnum3.Text = $"       3  "; tbxB3.Text = $"      X  ";     tbxC3.Text = $"      X  ";     tbxF3.Text = $"      -  ";     tbxG3.Text = $"      X  ";     tbxM3.Text = $"      -  ";     tbxS3.Text = $"      -  ";     tbxA3.Text = $"      -  ";     tbxD3.Text = $"      X  ";     tbxE3.Text = $"      X  ";     tbxH3.Text = $"      -  ";     tbxK3.Text = $"      -  ";     tbxP3.Text = $"      -  ";
            tbxEnum4.Text = $"       4  "; tbxB4.Text = $"      X  ";     tbxC4.Text = $"      X  ";     tbxF4.Text = $"      -  ";     tbxG4.Text = $"      X  ";     tbxM4.Text = $"      -  ";     tbxS4.Text = $"      -  ";     tbxA4.Text = $"      X  ";     tbxD4.Text = $"      -  ";     tbxE4.Text = $"      X  ";     tbxH4.Text = $"      -  ";     tbxK4.Text = $"      -  ";     tbxP4.Text = $"      -  ";
            tbxEnum5.Text = $"       5  "; tbxB5.Text = $"      X  ";     tbxC5.Text = $"      X  ";     tbxF5.Text = $"      X  ";     tbxG5.Text = $"      X  ";     tbxM5.Text = $"      -  ";     tbxS5.Text = $"      -  ";     tbxA5.Text = $"      -  ";     tbxD5.Text = $"      X  ";     tbxE5.Text = $"      X  ";     tbxH5.Text = $"      X  ";     tbxK5.Text = $"      -  ";     tbxP5.Text = $"      -  ";
            tbxEnum6.Text = $"       6  "; tbxB6.Text = $"      X  ";     tbxC6.Text = $"      X  ";     tbxF6.Text = $"      -  ";     tbxG6.Text = $"      X  ";     tbxM6.Text = $"      -  ";     tbxS6.Text = $"      -  ";     tbxA6.Text = $"      -  ";     tbxD6.Text = $"      X  ";     tbxE6.Text = $"      X  ";     tbxH6.Text = $"      X  ";     tbxK6.Text = $"      -  ";     tbxP6.Text = $"      -  ";
            //TypeTelemetry == 0-ПОВЫШЕННАЯ ТОЧНОСТЬ /=1-ТРАДИЦИОННАЯ ТОЧНОСТЬ
            if(DefinitionLibrary.BasicClass.typeTelemetry == 0)
            {
                // In this branch every cell of rows 129–134 is also painted red, and each number
                // gets an asterisk. The marks are in the same columns as in the typeTelemetry 1
                // branch below, so only the styling differs.
                tbxEnum7.Text = $"       129* ";     tbxEnum7.Foreground = Brushes.Red; tbxB7.Text = $"      X  ";    tbxB7.Foreground = Brushes.Red; tbxC7.Text = $"      X  ";    tbxC7.Foreground = Brushes.Red; tbxF7.Text = $"      X  ";    tbxF7.Foreground = Brushes.Red; tbxG7.Text = $"      -  ";    tbxG7.Foreground = Brushes.Red; tbxM7.Text = $"      X  ";    tbxM7.Foreground = Brushes.Red; tbxS7.Text = $"      -  ";    tbxS7.Foreground = Brushes.Red; tbxA7.Text = $"      -  ";    tbxA7.Foreground = Brushes.Red; tbxD7.Text = $"      X  ";    tbxD7.Foreground = Brushes.Red; tbxE7.Text = $"      X  ";    tbxE7.Foreground = Brushes.Red; tbxH7.Text = $"      -  ";   tbxH7.Foreground = Brushes.Red; tbxK7.Text = $"      -  ";   tbxK7.Foreground = Brushes.Red; tbxP7.Text = $"      -  ";   tbxP7.Foreground = Brushes.Red;
                tbxEnum8.Text = $"       130*  ";    tbxEnum8.Foreground = Brushes.Red; tbxB8.Text = $"      X  ";    tbxB8.Foreground = Brushes.Red; tbxC8.Text = $"      X  ";    tbxC8.Foreground = Brushes.Red; tbxF8.Text = $"      X  ";    tbxF8.Foreground = Brushes.Red; tbxG8.Text = $"      -  ";    tbxG8.Foreground = Brushes.Red; tbxM8.Text = $"      X  ";    tbxM8.Foreground = Brushes.Red; tbxS8.Text = $"      -  ";    tbxS8.Foreground = Brushes.Red; tbxA8.Text = $"      Х  ";  tbxA8.Foreground = Brushes.Red; tbxD8.Text = $"      -  ";    tbxD8.Foreground = Brushes.Red; tbxE8.Text = $"      Х  ";  tbxE8.Foreground = Brushes.Red; tbxH8.Text = $"      -  ";   tbxH8.Foreground = Brushes.Red; tbxK8.Text = $"      -  ";   tbxK8.Foreground = Brushes.Red; tbxP8.Text = $"      -  ";   tbxP8.Foreground = Brushes.Red;
                tbxEnum9.Text = $"       131* ";     tbxEnum9.Foreground = Brushes.Red; tbxB9.Text = $"      X  ";    tbxB9.Foreground = Brushes.Red; tbxC9.Text = $"      X  ";    tbxC9.Foreground = Brushes.Red; tbxF9.Text = $"      -  ";    tbxF9.Foreground = Brushes.Red; tbxG9.Text = $"      -  ";    tbxG9.Foreground = Brushes.Red; tbxM9.Text = $"      X  ";    tbxM9.Foreground = Brushes.Red; tbxS9.Text = $"      -  ";    tbxS9.Foreground = Brushes.Red; tbxA9.Text = $"      -  ";    tbxA9.Foreground = Brushes.Red; tbxD9.Text = $"      Х  ";  tbxD9.Foreground = Brushes.Red; tbxE9.Text = $"      Х  ";  tbxE9.Foreground = Brushes.Red; tbxH9.Text = $"      -  ";   tbxH9.Foreground = Brushes.Red; tbxK9.Text = $"      -  ";   tbxK9.Foreground = Brushes.Red; tbxP9.Text = $"      -  ";   tbxP9.Foreground = Brushes.Red;
                tbxEnum10.Text = $"       132* ";    tbxEnum10.Foreground = Brushes.Red; tbxB10.Text = $"      X  ";   tbxB10.Foreground = Brushes.Red; tbxC10.Text = $"      X  ";   tbxC10.Foreground = Brushes.Red; tbxF10.Text = $"      -  ";   tbxF10.Foreground = Brushes.Red; tbxG10.Text = $"      -  ";   tbxG10.Foreground = Brushes.Red; tbxM10.Text = $"      X  ";   tbxM10.Foreground = Brushes.Red; tbxS10.Text = $"      -  ";   tbxS10.Foreground = Brushes.Red; tbxA10.Text = $"      Х  ";  tbxA10.Foreground = Brushes.Red; tbxD10.Text = $"      -  ";   tbxD10.Foreground = Brushes.Red; tbxE10.Text = $"      -  ";   tbxE10.Foreground = Brushes.Red; tbxH10.Text = $"      -  ";   tbxH10.Foreground = Brushes.Red; tbxK10.Text = $"      -  ";   tbxK10.Foreground = Brushes.Red; tbxP10.Text = $"      -  ";   tbxP10.Foreground = Brushes.Red;
                tbxEnum11.Text = $"       133* ";    tbxEnum11.Foreground = Brushes.Red; tbxB11.Text = $"      X  ";   tbxB11.Foreground = Brushes.Red; tbxC11.Text = $"      X  ";   tbxC11.Foreground = Brushes.Red; tbxF11.Text = $"      -  ";   tbxF11.Foreground = Brushes.Red; tbxG11.Text = $"      -  ";   tbxG11.Foreground = Brushes.Red; tbxM11.Text = $"      X  ";   tbxM11.Foreground = Brushes.Red; tbxS11.Text = $"      -  ";   tbxS11.Foreground = Brushes.Red; tbxA11.Text = $"      Х  ";  tbxA11.Foreground = Brushes.Red; tbxD11.Text = $"      -  ";   tbxD11.Foreground = Brushes.Red; tbxE11.Text = $"      -  ";   tbxE11.Foreground = Brushes.Red; tbxH11.Text = $"      -  ";   tbxH11.Foreground = Brushes.Red; tbxK11.Text = $"      Х  ";  tbxK11.Foreground = Brushes.Red; tbxP11.Text = $"      -  ";   tbxP11.Foreground = Brushes.Red;
                tbxEnum12.Text = $"       134* ";    tbxEnum12.Foreground = Brushes.Red; tbxB12.Text = $"      X  ";   tbxB12.Foreground = Brushes.Red; tbxC12.Text = $"      X  ";   tbxC12.Foreground = Brushes.Red; tbxF12.Text = $"      -  ";   tbxF12.Foreground = Brushes.Red; tbxG12.Text = $"      -  ";   tbxG12.Foreground = Brushes.Red; tbxM12.Text = $"      X  ";   tbxM12.Foreground = Brushes.Red; tbxS12.Text = $"      Х  ";  tbxS12.Foreground = Brushes.Red; tbxA12.Text = $"      -  ";   tbxA12.Foreground = Brushes.Red; tbxD12.Text = $"      Х  ";  tbxD12.Foreground = Brushes.Red; tbxE12.Text = $"      Х  ";  tbxE12.Foreground = Brushes.Red; tbxH12.Text = $"      -  ";   tbxH12.Foreground = Brushes.Red; tbxK12.Text = $"      -  ";   tbxK12.Foreground = Brushes.Red; tbxP12.Text = $"      Х  ";  tbxP12.Foreground = Brushes.Red;

                // The note explains the asterisks added to rows 129–134, and it takes the same red
                // brush as those rows.
                tbkCntrolMode.Text = $"ПРИМЕЧАНИЕ! Режимы обозначенные *-для данного типа счетчика недоступны!";
                tbkCntrolMode.Foreground = Brushes.Red;
                
            }
            // This branch only sets Text on rows 129–134 and does not assign Foreground, so it
            // leaves those cells with whatever brush they already have.
            if(DefinitionLibrary.BasicClass.typeTelemetry == 1)
            {
                tbxEnum7.Text = $"       129  ";     tbxB7.Text = $"      X  ";     tbxC7.Text = $"      X  ";     tbxF7.Text = $"      X  ";     tbxG7.Text = $"      -  ";     tbxM7.Text = $"      X  ";     tbxS7.Text = $"      -  ";     tbxA7.Text = $"      -  ";     tbxD7.Text = $"      X  ";     tbxE7.Text = $"      X  ";     tbxH7.Text = $"      -  ";     tbxK7.Text = $"      -  ";     tbxP7.Text = $"      -  ";
                tbxEnum8.Text = $"       130  ";     tbxB8.Text = $"      X  ";     tbxC8.Text = $"      X  ";     tbxF8.Text = $"      X  ";     tbxG8.Text = $"      -  ";     tbxM8.Text = $"      X  ";     tbxS8.Text = $"      -  ";     tbxA8.Text = $"      Х  ";   tbxD8.Text = $"      -  ";     tbxE8.Text = $"      Х  ";   tbxH8.Text = $"      -  ";     tbxK8.Text = $"      -  ";     tbxP8.Text = $"      -  ";
                tbxEnum9.Text = $"       131  ";     tbxB9.Text = $"      X  ";     tbxC9.Text = $"      X  ";     tbxF9.Text = $"      -  ";     tbxG9.Text = $"      -  ";     tbxM9.Text = $"      X  ";     tbxS9.Text = $"      -  ";     tbxA9.Text = $"      -  ";     tbxD9.Text = $"      Х  ";   tbxE9.Text = $"      Х  ";   tbxH9.Text = $"      -  ";     tbxK9.Text = $"      -  ";     tbxP9.Text = $"      -  ";
                tbxEnum10.Text = $"       132  ";    tbxB10.Text = $"      X  ";    tbxC10.Text = $"      X  ";    tbxF10.Text = $"      -  ";    tbxG10.Text = $"      -  ";    tbxM10.Text = $"      X  ";    tbxS10.Text = $"      -  ";    tbxA10.Text = $"      Х  ";  tbxD10.Text = $"      -  ";    tbxE10.Text = $"      -  ";    tbxH10.Text = $"      -  ";    tbxK10.Text = $"      -  ";    tbxP10.Text = $"      -  ";
                tbxEnum11.Text = $"       133  ";    tbxB11.Text = $"      X  ";    tbxC11.Text = $"      X  ";    tbxF11.Text = $"      -  ";    tbxG11.Text = $"      -  ";    tbxM11.Text = $"      X  ";    tbxS11.Text = $"      -  ";    tbxA11.Text = $"      Х  ";   tbxD11.Text = $"      -  ";    tbxE11.Text = $"      -  ";    tbxH11.Text = $"      -  ";    tbxK11.Text = $"      Х  ";   tbxP11.Text = $"      -  ";
                tbxEnum12.Text = $"       134  ";    tbxB12.Text = $"      X  ";    tbxC12.Text = $"      X  ";    tbxF12.Text = $"      -  ";    tbxG12.Text = $"      -  ";    tbxM12.Text = $"      X  ";    tbxS12.Text = $"      Х  ";  tbxA12.Text = $"      -  ";    tbxD12.Text = $"      Х  ";   tbxE12.Text = $"      Х  ";   tbxH12.Text = $"      -  ";    tbxK12.Text = $"      -  ";    tbxP12.Text = $"      Х  ";
            }
           
        }
        
        
        

        /// <summary>
        /// Reads the selected position of cmbControlMode into a local variable. Nothing else on the
        /// page is changed by this handler.
        /// </summary>
        private void CmbControlMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int index = cmbControlMode.SelectedIndex;
        }

       
        /// <summary>
        /// Обработчик события нажатия кнопки считывания параметров ограничителя.
        /// </summary>
       
        private void BtnReadLimiters_Click(object sender, RoutedEventArgs e)
        {
            // If executionThread is 1, the click only shows a message and returns. This happens
            // before the button is disabled, so this path has nothing to restore.
            if (DefinitionLibrary.BasicClass.executionThread == 1)
            {
                MessageBox.Show($"Процесс измерений уже запущен", "Внимание!!!");
                return;
            }
            // Declared outside both continuations so that the nested continuation of the follow-up
            // read can fill it after this method has returned.
            List<resultRead> listResultRead03 = new List<resultRead>();

            // Holds the decoded limiter rows. Both continuations read and rewrite entries 2–6 by
            // position, and the list itself is what the grid finally shows.
            List<ResultLimiters> ResultDecript = new List<ResultLimiters>();

            // Clears the grid so old rows disappear while the read runs. Only the paths below that
            // assign ItemsSource show data again.
            dgrLimitrs.ItemsSource = null;

            // The limiter type text must be non-empty because ObisEorLimiters builds the command
            // list from it. This check also runs before the button is disabled.
            if (String.IsNullOrEmpty(cmbTypeLimiters.Text))
            {
                MessageBox.Show($"Не выбран тип ограничителя для чтения", "Внимание!!!");
                return;
            }
            // The button stays disabled while the link is checked and the commands run. It is
            // re-enabled when a second link check fails, and otherwise at the start of the first
            // continuation.
            Button button = sender as Button;
            button.IsEnabled = false;
                        
            // The value -1 counts as a failed check. So when the TestConnectProfil delegate is
            // absent, control reaches the second block whenever ReconnectProfil is set.
            int test = -1;
            if (argument.TestConnectProfil != null)
            {
                test = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(test.ToString());
            }
            // A nonzero first result leads to one more TestConnectProfil call, and its result is
            // logged. If that call also returns nonzero, the handler shows a message, re-enables
            // the button and stops. A result of 0 lets the read go ahead.
            if ((test != 0) && (argument.ReconnectProfil != null))
            {
                int ret = argument.TestConnectProfil(argument.metodAddItemListBox, argument.metodAddAllItemListBox);
                argument.metodAddItemListBox(ret.ToString());
                if (ret != 0)
                {
                    MessageBox.Show($"Ассоциацию восстановить не удалось");
                    button.IsEnabled = true;
                    return;
                }
            }
  
            // The task runner takes the socket or serial port, client and server addresses,
            // attempt count, nextReading and both log delegates from argument. The progress
            // delegate is attached after construction.
            ClassTasks tasks = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);
            tasks.CircularProgress = argument.metosCircularProgressBar;
            // ObisEorLimiters turns the selected limiter type into command description strings.
            // These strings are passed to executeFlowCmmandAsync below.
            List<string> strCommand = ObisEorLimiters(cmbTypeLimiters.Text);

            List<stCommand> listEorCommand = new List<stCommand>();


            // Each description is wrapped into an stCommand with a second argument of 1 and
            // collected in listEorCommand.
            foreach (string str in strCommand)
            {
                stCommand command = stCommand.createStCommand(str, 1);
                listEorCommand.Add(command);
            }



            // The continuation is registered with TaskAwaiter.OnCompleted, which resumes on the
            // captured synchronization context. So when the click comes from the UI thread, the
            // button and grid can be touched inside it, and the handler itself returns at once.
            Task<List<AnswerResult>> task = tasks.executeFlowCmmandAsync(strCommand);
            var awaiter = task.GetAwaiter();
            awaiter.OnCompleted(() =>
            {
                // The button is re-enabled before any decoding, so it is usable again even if
                // decoding below throws.
                button.IsEnabled = true;

                List<resultRead> listResultRead = new List<resultRead>();
                
                // GetResult returns the answers, or rethrows the exception if the command task
                // faulted.
                List<AnswerResult> res = awaiter.GetResult();

                    string strParameter = string.Empty;

                    fabricaDecoderClass fabrica = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox);
                    // count is never changed in the loop, so createSpecificCDecoder receives 0
                    // together with each answer's numEnum.
                    int count = 0;
                    foreach (AnswerResult item in res)
                    {
                        ResultLimiters ResultD = ResultLimiters.CreateResultLimiters();
                        ResultD.dateTimeA = DateTime.Now.ToString();

                        // The description of the sent command is split on commas, and the first
                        // and third fields are read as integers. For example, "71,X,7" gives
                        // numEnum 71 and numAtribute 7. Descriptions with fewer than three fields
                        // are skipped, and a non-numeric first or third field makes
                        // Convert.ToInt32 throw.
                        string[] parseComm = item.WtriteCommand.describCommand.Split(',');

                        if (parseComm.Length >= 3)
                        {
                            int numEnum = Convert.ToInt32(parseComm[0]);
                            int numAtribute = Convert.ToInt32(parseComm[2]);
                            // The factory picks a decoder from count and numEnum.
                            // createAllDictionary runs before the name and decoder lookups, and
                            // both lookups use the full description with the argument 1.
                            AbstraсtDecoderClass specificDecoder = fabrica.createSpecificCDecoder(count, numEnum);
                            specificDecoder.createAllDictionary();
                            ResultD.nameParameter = specificDecoder.metodNameParametersToMetod(item.WtriteCommand.describCommand, 1);
                            ResultD.obisKod = item.WtriteCommand.describCommand;
                            ResultD.numberAttribut = numAtribute;
                        
                            dgDecoderMetod decoder = specificDecoder.MetodDecoder(item.WtriteCommand.describCommand, 1);
                            // An answer is added only when a decoder delegate is found. Its bytes
                            // are first turned into a string with massivByteToString. The later
                            // steps read fixed positions 2–6, so they rely on every expected
                            // answer being decoded in command order.
                            if (decoder != null)
                            {
                                strParameter = BasicClass.massivByteToString(item.ReadAnswer);
                                ResultD.valueParameter = decoder(strParameter);
                                ResultDecript.Add(ResultD);
                            }

                        }
                    }
                        // When the page's modeControlRead is above 4, every row for attribute 7
                        // gets the display name set here in place of the decoder's name.
                        foreach (ResultLimiters rl in ResultDecript)
                        {
                            if ((rl.numberAttribut == 7)&&(modeControlRead > 4))
                            {
                              rl.nameParameter = "Таймаут автовключения";
                            }
                        }


                        // Resets the progress indicator with the arguments 0 and 1, when the
                        // delegate is present.
                        if (argument.metosCircularProgressBar != null)
                        {
                            argument.metosCircularProgressBar(0, 1);
                        }

                        // Read0003Atribut03 derives a command string from the decoded rows. When
                        // it returns empty, the rows are shown as decoded, without the seconds
                        // suffix added on the other paths.
                        string strLim = Read0003Atribut03(ResultDecript);
                        if (String.IsNullOrEmpty(strLim))
                        {
                            dgrLimitrs.ItemsSource = ResultDecript;
                            return;
                        }
                            

                        //Распознавание возможного чтения лог-файла 
                        string[] parseLim = strLim.Split(',');
                        // The first field of that command picks the path: 3 starts a follow-up
                        // read, and 1 only formats entries 5 and 6. For any other value, nothing
                        // rebinds the grid cleared at the start. A non-numeric first field makes
                        // Convert.ToInt32 throw.
                        if (Convert.ToInt32(parseLim[0]) == 3)
                        {
                            // The second command keeps the first two fields and replaces the rest
                            // with "02". For example, "3,X,3" becomes "3,X,02". Both commands are
                            // sent, strLim first.
                            string strlog = $"{parseLim[0]}" + "," + $"{parseLim[1]}" + ",02";
                            List<stCommand> listLog = new List<stCommand>();
                            stCommand commandLog = stCommand.createStCommand(strLim, 1);
                            listLog.Add(commandLog);
                            List<string> listEorLogRecords = new List<string>();
                            listEorLogRecords.Add(strLim);
                            listEorLogRecords.Add(strlog);
                            // A second runner is built with the same connection settings and
                            // progress delegate as the first. It executes the two commands in
                            // listEorLogRecords.
                            ClassTasks tasks03 = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);
                            tasks03.CircularProgress = argument.metosCircularProgressBar;
                            Task<List<AnswerResult>> task03 = tasks03.executeFlowCmmandAsync(listEorLogRecords);
                            var awaiter03 = task03.GetAwaiter();
                            awaiter03.OnCompleted(() =>
                            {

                                // Every follow-up answer is decoded with decoderClassidG3,
                                // whatever its numEnum. The name and decoder are looked up by the
                                // full description, and each decoded value goes into
                                // listResultRead03.
                                foreach (AnswerResult itemLog in awaiter03.GetResult())
                                {
                                    resultRead resLog = new resultRead();
                                    resLog.dateParameters = DateTime.Now.ToString();
                                string[] parseComm = itemLog.WtriteCommand.describCommand.Split(',');

                                    if (parseComm.Length >= 3)
                                    {
                                        int numEnum = Convert.ToInt32(parseComm[0]);

                                        decoderClassidG3 specificDecoder = new decoderClassidG3();
                                        specificDecoder.createAllDictionary();
                                        resLog.nameParameter = specificDecoder.metodNameParametersToMetod(itemLog.WtriteCommand.describCommand, 1);
                                        resLog.descriptionParameter = itemLog.WtriteCommand.describCommand;
                                        dgDecoderMetod decoder = specificDecoder.MetodDecoder(itemLog.WtriteCommand.describCommand, 1);
                                        string strLogParameter = BasicClass.massivByteToString(itemLog.ReadAnswer);
                                        resLog.valueParameter = decoder(strLogParameter);

                                        listResultRead03.Add(resLog);
                                    }
                                }
                                // The first decoded follow-up value is expected to be a
                                // comma-separated exponent and suffix text. With no follow-up
                                // rows, the else branch below only adds the seconds suffix.
                                if (listResultRead03.Count > 0)
                                {
                                
                                    // Split always returns at least one element, so index 0
                                    // exists. When there is no comma, the array is padded with an
                                    // empty suffix, and strRes keeps the command description.
                                    string strTriple = listResultRead03[0].valueParameter;
                                    string[] parseParameterTriple = listResultRead03[0].valueParameter.Split(',');
                                    string strRes = String.Empty;
                                    if (parseParameterTriple.Length < 2)
                                    {
                                         strRes = listResultRead03[0].descriptionParameter;
                                         parseParameterTriple = new string[] { parseParameterTriple[0], String.Empty };
                                    }
                                // The exponent is parsed with the current culture. saleRes stays 0
                                // when the parse fails.
                                bool intParseSale = double.TryParse(parseParameterTriple[0], out double resSale);
                                double saleRes = 0;
                                if (intParseSale)
                                    {
                                        double sale = Convert.ToDouble(parseParameterTriple[0]);
                                        // The multiplier is 10 raised to the exponent. For
                                        // example, "-2,A" gives saleRes 0.01, so an entry 2 value
                                        // of "1234" becomes "12.34   A", with three spaces before
                                        // the suffix.
                                        saleRes = Math.Pow(10, sale);
                                        try
                                        {
                                            double Ith = Convert.ToDouble(ResultDecript[2].valueParameter) * saleRes;
                                            string strIth = $"{Ith.ToString()}" + "   " + $"{parseParameterTriple[1]}";
                                            ResultDecript[2].valueParameter = strIth;
                                        }
                                        catch(SystemException ex)
                                        {
                                            if(argument.metodAddItemListBox != null)
                                            {
                                                argument.metodAddItemListBox(ex.Message + ex.Source + ex.StackTrace.ToString() + ResultDecript[2].valueParameter);
                                            }
                                            // Entry 3 is blanked together with entry 2, so the
                                            // later TryParse on entry 3 fails and it is not
                                            // scaled.
                                            ResultDecript[2].valueParameter = "";
                                            ResultDecript[3].valueParameter = "";
                                        }
                                    }
                                    else
                                    {
                                        // A non-numeric exponent blanks entries 2 and 3 instead of
                                        // scaling them.
                                        ResultDecript[2].valueParameter = "";
                                        ResultDecript[3].valueParameter = "";
                            }

                                // Entry 4 must parse as a number before entries 3 and 4 are
                                // scaled. Entry 3 is scaled only if it still holds a number, which
                                // means it was not blanked above.
                                bool boolParseParameter = double.TryParse(ResultDecript[4].valueParameter, out double resParseParameter);
                                if (boolParseParameter)
                                    {
                                        if (double.TryParse(ResultDecript[3].valueParameter, out double resImax))
                                        {
                                            double Imax = resImax * saleRes;
                                            string strImax = $"{Imax.ToString()}" + "   " + $"{parseParameterTriple[1]}";
                                            ResultDecript[3].valueParameter = strImax;
                                        }

                                        double Uoff = Convert.ToDouble(ResultDecript[4].valueParameter) * saleRes;
                                        string strUoff = $"{Uoff.ToString()}" + "   " + $"{parseParameterTriple[1]}";
                                        ResultDecript[4].valueParameter = strUoff;

                                        // Entries 5 and 6 get two spaces and "с" appended. Each
                                        // path adds this suffix once per read.
                                        string strUminTime = $"{ResultDecript[5].valueParameter}" + "  " + $"с";
                                        ResultDecript[5].valueParameter = strUminTime;

                                        string strUres = $"{ResultDecript[6].valueParameter}" + "  " + $"с";
                                        ResultDecript[6].valueParameter = strUres;
                                    }
                                    else
                                    {
                                        // A non-numeric entry 4 is blanked, but entries 5 and 6
                                        // still receive the seconds suffix.
                                        ResultDecript[4].valueParameter = "";

                                    string strUminTime = $"{ResultDecript[5].valueParameter}" + "  " + $"с";
                                    ResultDecript[5].valueParameter = strUminTime;

                                    string strUres = $"{ResultDecript[6].valueParameter}" + "  " + $"с";
                                    ResultDecript[6].valueParameter = strUres;
                                }
                                    // Binds the formatted rows and resets progress with the
                                    // arguments 0 and 1.
                                    dgrLimitrs.ItemsSource = ResultDecript;
                                    argument.metosCircularProgressBar?.Invoke(0, 1);
                                }
                                else
                                {


                                    // When no follow-up answer was decoded, entries 2–4 stay as
                                    // first decoded, and only entries 5 and 6 get the seconds
                                    // suffix.
                                    string strUminTime = $"{ResultDecript[5].valueParameter}" + "  " + $"с";
                                    ResultDecript[5].valueParameter = strUminTime;

                                    string strUres = $"{ResultDecript[6].valueParameter}" + "  " + $"с";
                                    ResultDecript[6].valueParameter = strUres;

                                    dgrLimitrs.ItemsSource = ResultDecript;
                                    argument.metosCircularProgressBar?.Invoke(0, 1);
                                }

                                // Both branches above have already bound the list, so this assigns
                                // the same list object again.
                                dgrLimitrs.ItemsSource = ResultDecript;
                                return;
                            });
                        }
                        else 
                        if (Convert.ToInt32(parseLim[0]) == 1)
                        {
                            // On the path where the first field is 1, no follow-up read is made.
                            // Entries 5 and 6 get the seconds suffix and the rows are bound to the
                            // grid.
                            string strUresInd = $"{ResultDecript[5].valueParameter}" + "  " + $"с";
                            ResultDecript[5].valueParameter = strUresInd;

                            string strUresTime = $"{ResultDecript[6].valueParameter}" + "  " + $"с";
                            ResultDecript[6].valueParameter = strUresTime;

                            dgrLimitrs.ItemsSource = ResultDecript;
                    }
                       // Ends the first continuation. When the follow-up read started, the nested
                       // continuation binds the grid later.
                       return;
            });
        }
    }
}
