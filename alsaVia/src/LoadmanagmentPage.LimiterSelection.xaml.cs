/*
 * Handles the limiter-write form of the page. Changing the limiter type sets which attribute boxes
 * can be edited. When tab 3 of tbcMain is active, the handler also clears the form and runs two
 * chained asynchronous exchanges with the device through ClassTasks. The first batch fills
 * cmbAction and produces the commands for the second batch. The second batch sets the page fields
 * typeValue and multiple and the unit captions. The LostFocus handlers of the three RV boxes then
 * divide a typed value by multiple to get raw integers, so they rely on the selection handler
 * having set multiple first.
 */
namespace alsaVia
{
    using DecoderLibrary;
    using DefinitionLibrary;
    using Microsoft.Win32;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Ink;
    using TPLLibrary;
    using System.Timers;


    public partial class LoadmanagmentPage : System.Windows.Controls.Page
    {
        private void TypeAction1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {



        }

        /// <summary>
        /// Runs on every change of the limiter type chosen for writing. On any tab it resets result
        /// boxes and adjusts which attribute boxes are editable. Only on tab 3 does it also clear
        /// the whole form and read the limiter's definition, scale and unit from the device.
        /// </summary>
        private void CmbTypeLimitersSave_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clears the action texts so values belonging to the previously chosen limiter type do
            // not stay visible.
            typeAction.Text = string.Empty;

            typeAction1.Text = string.Empty;

            // The handler assumes it is attached to a ComboBox; any other sender type makes this
            // cast throw InvalidCastException.
            ComboBox cmb = (ComboBox)sender;


            tbx4ResultRead.Text = string.Empty;
            tbx5ResultRead.Text = string.Empty;
            tbx6ResultRead.Text = string.Empty;
            tbx7ResultRead.Text = string.Empty;
            tbx11ResultRead.Text = string.Empty;
            // SelectedIndex is -1 when nothing is selected. No branch below matches -1, so the
            // editability of boxes 4 to 7 then stays as it was.
            int indexSelectedItems = cmb.SelectedIndex;
            // Index 0 makes all four attribute boxes 4 to 7 editable.
            if (indexSelectedItems == 0)
            {
                tbxAttribut4.IsEnabled = true;
                tbxAttribut5.IsEnabled = true;
                tbxAttribut6.IsEnabled = true;
                tbxAttribut7.IsEnabled = true;

            }

            // Indexes 1, 2 and 3 lock attributes 4 and 5 and leave only 6 and 7 editable.
            if (indexSelectedItems == 1)
            {

                tbxAttribut4.IsEnabled = false;
                tbxAttribut5.IsEnabled = false;
                tbxAttribut6.IsEnabled = true;
                tbxAttribut7.IsEnabled = true;
            }

            if (indexSelectedItems == 2)
            {
                tbxAttribut4.IsEnabled = false;
                tbxAttribut5.IsEnabled = false;
                tbxAttribut6.IsEnabled = true;
                tbxAttribut7.IsEnabled = true;

            }

            //магнитное поле
            if (indexSelectedItems == 3)
            {
                tbxAttribut4.IsEnabled = false;
                tbxAttribut5.IsEnabled = false;
                tbxAttribut6.IsEnabled = true;
                tbxAttribut7.IsEnabled = true;
                // Besides locking attributes 4 and 5, this index shows a fixed note with the field
                // strength value.
                MessageBox.Show("Параметер электромангинтное поле 150 мТл. ");

            }


            // Any index above 3 first enables all four boxes, and the specific blocks below then
            // override that. The order matters: for index 7 all four are enabled here and then
            // boxes 6 and 7 are disabled at 104, giving 4 and 5 editable.
            if (indexSelectedItems > 3)
            {

                tbxAttribut4.IsEnabled = true;
                tbxAttribut5.IsEnabled = true;
                tbxAttribut6.IsEnabled = true;
                tbxAttribut7.IsEnabled = true;

            }
            // Index 6 presets attributes 3 to 5 and their RV boxes to "1" and locks the raw boxes.
            // Boxes 6 and 7 stay enabled from the block above.
            if (indexSelectedItems == 6)
            {
                tbxAttribut3.Text = "1";
                tbxAttribut4.Text = "1";
                tbxAttribut5.Text = "1";
                tbxAttribut3.IsEnabled = false;
                tbxAttribut4.IsEnabled = false;
                tbxAttribut5.IsEnabled = false;
                tbxAttribut5RV.Text = "1";
                tbxAttribut4RV.Text = "1";
                tbxAttribut3RV.Text = "1";
            }

            // Indexes 7 to 10 leave only attributes 4 and 5 editable and lock 6 and 7.
            if (indexSelectedItems == 7)
            {
                tbxAttribut4.IsEnabled = true;
                tbxAttribut5.IsEnabled = true;
                tbxAttribut6.IsEnabled = false;
                tbxAttribut7.IsEnabled = false;

            }
            if (indexSelectedItems == 8)
            {
                tbxAttribut4.IsEnabled = true;
                tbxAttribut5.IsEnabled = true;
                tbxAttribut6.IsEnabled = false;
                tbxAttribut7.IsEnabled = false;

            }
            if (indexSelectedItems == 8)
            {
                tbxAttribut4.IsEnabled = true;
                tbxAttribut5.IsEnabled = true;
                tbxAttribut6.IsEnabled = false;
                tbxAttribut7.IsEnabled = false;

            }
            if (indexSelectedItems == 9)
            {
                tbxAttribut4.IsEnabled = true;
                tbxAttribut5.IsEnabled = true;
                tbxAttribut6.IsEnabled = false;
                tbxAttribut7.IsEnabled = false;

            }
            if (indexSelectedItems == 10)
            {
                tbxAttribut4.IsEnabled = true;
                tbxAttribut5.IsEnabled = true;
                tbxAttribut6.IsEnabled = false;
                tbxAttribut7.IsEnabled = false;

            }


            // The device read happens only on tab 3. On other tabs the handler ends after the
            // editability changes above.
            if (tbcMain.SelectedIndex == 3) //Запись  лимитов
            {


                // Wipes every value, unit, result and raw box so nothing from the previous limiter
                // type shows while the new read is running.
                tbxAttribut3RV.Text = string.Empty;
                tbxAttribut4RV.Text = string.Empty;
                tbxAttribut5RV.Text = string.Empty;
                tbxAttribut6RV.Text = string.Empty;
                tbxAttribut7RV.Text = string.Empty;

                tbxAttribut3Dimension.Text = string.Empty;
                tbxAttribut4Dimension.Text = string.Empty;
                tbxAttribut5Dimension.Text = string.Empty;
                tbxAttribut6Dimension.Text = string.Empty;
                tbxAttribut7Dimension.Text = string.Empty;
                tbx3ResultRead.Text = string.Empty;
                tbx4ResultRead.Text = string.Empty;
                tbx5ResultRead.Text = string.Empty;
                tbx6ResultRead.Text = string.Empty;
                tbx7ResultRead.Text = string.Empty;
                tbx11ResultRead.Text = string.Empty;

                tbxAttribut3.Text = string.Empty;
                tbxAttribut4.Text = string.Empty;
                tbxAttribut5.Text = string.Empty;
                tbxAttribut6.Text = string.Empty;
                tbxAttribut7.Text = string.Empty;

                tbxAttribut6RV.IsEnabled = true;
                tbxAttribut7RV.IsEnabled = true;

                // cmbAction is emptied here and refilled from the second answer of the first
                // batch.
                cmbAction.Items.Clear();

                // Resets the progress indicator through the delegate held by argument. The same
                // delegate is handed to ClassTasks at 233.
                argument.metosCircularProgressBar(0, 1);

                argument.metodClearListBox();

                // The index 6 preset is repeated here because the clearing at 168 to 172 has just
                // wiped the preset made at 91.
                if (indexSelectedItems == 6)
                {
                    tbxAttribut3.Text = "1";
                    tbxAttribut4.Text = "1";
                    tbxAttribut5.Text = "1";
                    tbxAttribut3.IsEnabled = false;
                    tbxAttribut4.IsEnabled = false;
                    tbxAttribut5.IsEnabled = false;
                    tbxAttribut5RV.Text = "1";
                    tbxAttribut4RV.Text = "1";
                    tbxAttribut3RV.Text = "1";
                }

                // The executor gets the connection objects, the addresses, the logging delegates
                // and the retry settings from argument. A separate instance is built later for the
                // second batch.
                ClassTasks cmCTs = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress
                    , argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);
                List<string> prepareCommand = new List<string>();

                // These two fixed requests must stay in positions 0 and 1. The continuation reads
                // the answers by index, and the answer at position 1 is the one that fills
                // cmbAction.
                prepareCommand.Add("09,00.00.10.00.106.255,01");
                prepareCommand.Add("09,00.00.10.00.106.255,02");

                int m = cmb.SelectedIndex;
                // Takes the text after the first colon of the selected item and drops its first
                // character. For example, an item whose text is "K: Name" yields " Name", then
                // "Name". The item text must contain a colon with at least one character after it,
                // or the indexing or Substring throws.
                string v = cmbTypeLimitersSave.Items[m].ToString().Split(':')[1];
                v = v.Substring(1, v.Length - 1);


                AutoActivationIsOnly(v);
                AutoActivationIsOnly(v);
                // Builds the third request from the extracted name. A null or empty result ends
                // the handler before any exchange, leaving the form cleared.
                string obis09 = ObisEorLimitersAttribut(v, 2);
                if (!string.IsNullOrEmpty(obis09))
                {
                    prepareCommand.Add(obis09);
                }
                else
                {
                    return;
                }

                List<stCommand> stCommands = new List<stCommand>();

                foreach (string ss in prepareCommand)
                {
                    stCommand text = stCommand.createStCommand(ss, 1);
                    stCommands.Add(text);
                }
                // With the three commands that reach this point, record is 3. The floor of 2 only
                // matters for shorter lists.
                int record = stCommands.Count;
                if (record == 0 || record == 1)
                {
                    record = 2;
                }
                cmCTs.maxRecord = record;
                cmCTs.CircularProgress = argument.metosCircularProgressBar;
                // Turns the parsed commands into frames for the client and server addresses.
                // BasicClass.lastByteTypeFrame is passed in as the frame type byte.
                List<Command> listCommand = CreateCommnadHDLC.createCommandForConnection(stCommands, BasicClass.lastByteTypeFrame, argument.clientAdress,
                   argument.serverAdress);

                // The exchange runs asynchronously. TaskAwaiter.OnCompleted captures the current
                // synchronization context, so the continuation runs back on the WPF dispatcher and
                // can touch controls directly.
                var res1 = cmCTs.executeFlowCmmandAsync(listCommand);
                res1.GetAwaiter().OnCompleted(() =>
                {
                    argument.metosCircularProgressBar(0, 1);




                    try
                    {
                        List<resultRead> listResultRead = new List<resultRead>();

                        // GetResult rethrows a fault of the task. Exceptions derived from
                        // SystemException are caught at the end of this lambda and shown in a
                        // message box.
                        List<DefinitionLibrary.AnswerResult> listAnswerResult = res1.GetAwaiter().GetResult();

                        // If fewer than three answers came back, the continuation returns without
                        // decoding, and cmbAction and the unit captions stay empty.
                        if (listAnswerResult.Count < 3)
                        {
                            return;
                        }
                        // Only the first two answers are decoded with DecoderClass9. The third
                        // needs a class-specific decoder and is handled separately below.
                        List<DefinitionLibrary.AnswerResult> listA = new List<AnswerResult>();
                        listA.Add(listAnswerResult[0]);
                        listA.Add(listAnswerResult[1]);

                        foreach (AnswerResult item in listA)
                        {
                            resultRead iRR = new resultRead();
                            iRR.dateParameters = DateTime.Now.ToString();
                            // describCommand has the form "class,code,attribute", as in the fixed
                            // strings above. Entries with fewer than three parts are skipped,
                            // which shifts the positions in listResultRead.
                            string[] three = item.WtriteCommand.describCommand.Split(',');
                            if (three.Length >= 3)
                            {

                                int nClass = Convert.ToInt32(three[0]);
                                // A new decoder is built and its dictionaries are filled for every
                                // answer before name and decoder delegate are looked up.
                                DecoderClass9 fabricaObis = new DecoderClass9(argument.metodAddItemListBox);
                                fabricaObis.createAllDictionary();
                                iRR.nameParameter = fabricaObis.metodNameParametersToMetod(item.WtriteCommand.describCommand, 1);
                                iRR.descriptionParameter = item.WtriteCommand.describCommand;
                                dgDecoderMetod newMetodDecoder = fabricaObis.MetodDecoder(item.WtriteCommand.describCommand, 1);
                                // The decoder delegate receives the answer bytes converted to a
                                // string by BasicClass.massivByteToString.
                                iRR.valueParameter = newMetodDecoder(BasicClass.massivByteToString(item.ReadAnswer));
                                listResultRead.Add(iRR);

                            }

                        }

                        // The second decoded value holds entries separated by '#'. Each entry is
                        // converted by SeparationStructure and added to cmbAction in the same
                        // order. This line needs both earlier answers to have been decoded, or
                        // index 1 is out of range.
                        string[] nextStr = listResultRead[1].valueParameter.Split('#');
                        string[] listStr2 = new string[nextStr.Length];
                        int q = 0;
                        foreach (string s in nextStr)
                        {
                            listStr2[q] = SeparationStructure(s);
                            cmbAction.Items.Add(listStr2[q]);
                            q++;
                        }
                        /////////////////////////////третья команда
                        List<resultRead> listResultRead03 = new List<resultRead>();

                        List<ResultLimiters> listResultLimiters03 = new List<ResultLimiters>();

                        List<DefinitionLibrary.AnswerResult> listA03 = new List<AnswerResult>();
                        listA03.Add(listAnswerResult[2]);

                        // The factory supplies a decoder matching the class number of the third
                        // answer, instead of the fixed DecoderClass9 used above.
                        fabricaDecoderClass fabD = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox);

                        int index = 0;
                        // The list holds only the third answer, so index stays 0 for the factory
                        // call.
                        foreach (AnswerResult item in listA03)
                        {
                            ResultLimiters iRR03 = ResultLimiters.CreateResultLimiters();
                            iRR03.dateTimeA = DateTime.Now.ToString();
                            string[] fff = item.WtriteCommand.describCommand.Split(',');
                            if (fff.Length >= 3)
                            {

                                int nClass = Convert.ToInt32(fff[0]);
                                // The attribute number is the third comma field of the command
                                // description and is stored with the result.
                                int f = Convert.ToInt32(fff[2]);
                                AbstraсtDecoderClass fabricaObis03 = fabD.createSpecificCDecoder(index, nClass);
                                fabricaObis03.createAllDictionary();
                                iRR03.nameParameter = fabricaObis03.metodNameParametersToMetod(item.WtriteCommand.describCommand, 1);
                                iRR03.obisKod = item.WtriteCommand.describCommand;
                                iRR03.numberAttribut = f;
                                dgDecoderMetod newMetodDecoder = fabricaObis03.MetodDecoder(item.WtriteCommand.describCommand, 1);
                                // When no decoder exists for this command, nothing is added. The
                                // [0] access at 328 then throws, and the outer catch shows the
                                // exception.
                                if (newMetodDecoder!=null)
                                {
                                    iRR03.valueParameter = newMetodDecoder(BasicClass.massivByteToString(item.ReadAnswer));
                                    listResultLimiters03.Add(iRR03);
                                }
                              
                            }

                        }

                        // The list is keyed by the combo box text. Its first entry becomes the
                        // third command of the second batch.
                        List<string> listObisCodeAtributt = ObisEorLimitersAttribut03(cmbTypeLimitersSave.Text);

                        // Both command strings for the second batch are derived from the decoded
                        // limiter value. Only s00 is checked before use.
                        string s00 = Read0003Atribut03(listResultLimiters03[0].valueParameter);
                        string s01 = Read0003Atribut02(listResultLimiters03[0].valueParameter);

                        // If s00 is empty, no second exchange runs: cmbAction stays filled, but
                        // multiple, typeValue and the units keep their earlier values.
                        if (!string.IsNullOrEmpty(s00))
                        {
                            List<stCommand> stCommands03 = new List<stCommand>();
                            stCommand stCommands031 = stCommand.createStCommand(s00, 1);
                            stCommand stCommands032 = stCommand.createStCommand(s01, 1);
                            stCommand stCommands033 = stCommand.createStCommand(listObisCodeAtributt[0], 1);


                            // The order is fixed. The answer to s00 supplies the scale and unit at
                            // 390, and the answer at position 2 supplies typeValue at 382.
                            stCommands03.Add(stCommands031);
                            stCommands03.Add(stCommands032);
                            stCommands03.Add(stCommands033);

                            List<Command> listCommand03 = CreateCommnadHDLC.createCommandForConnection(stCommands03, BasicClass.lastByteTypeFrame, argument.clientAdress,
                                argument.serverAdress);

                            // This second executor gets no maxRecord, unlike the first one.
                            ClassTasks cmCTs03 = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress
                   , argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);
                            cmCTs03.CircularProgress = argument.metosCircularProgressBar;



                            var res1_03 = cmCTs03.executeFlowCmmandAsync(listCommand03);

                            // This nested continuation also resumes on the dispatcher, since it is
                            // registered from code already running there.
                            res1_03.GetAwaiter().OnCompleted(() =>
                            {
                                try
                                {

                                List<DefinitionLibrary.AnswerResult> listAnswerResult03 = res1_03.GetAwaiter().GetResult();

                                foreach (AnswerResult item in listAnswerResult03)
                                {
                                    resultRead iRR = new resultRead();
                                    iRR.dateParameters = DateTime.Now.ToString();
                                    string[] three = item.WtriteCommand.describCommand.Split(',');
                                    if (three.Length >= 3)
                                    {

                                        int nClass = Convert.ToInt32(three[0]);
                                        // All three answers of the second batch are decoded with
                                        // the same decoderClassidG3 instance type, whatever their
                                        // class field.
                                        decoderClassidG3 fabricaObis = new decoderClassidG3();
                                        fabricaObis.createAllDictionary();
                                        iRR.nameParameter = fabricaObis.metodNameParametersToMetod(item.WtriteCommand.describCommand, 1);
                                        iRR.descriptionParameter = item.WtriteCommand.describCommand;
                                        dgDecoderMetod newMetodDecoder = fabricaObis.MetodDecoder(item.WtriteCommand.describCommand, 1);
                                        iRR.valueParameter = newMetodDecoder(BasicClass.massivByteToString(item.ReadAnswer));
                                        listResultRead03.Add(iRR);

                                    }

                                }

                                // Takes the raw bytes of the third answer, so the batch must have
                                // returned at least three answers.
                                string ss = ExtractTypeParamrters(listAnswerResult03[2].ReadAnswer);
                                if (!string.IsNullOrEmpty(ss))
                                {
                                    // typeValue is only overwritten with a non-empty result, so a
                                    // previous value survives a failed extraction.
                                    typeValue = ss;
                                }

                                if (listResultRead03.Count > 0)
                                {
                                    // The first decoded value is expected to be "exponent,unit".
                                    // ss2 splits the third command of the first batch (obis09) to
                                    // get its code part for the checks below.
                                    string[] ss1 =listResultRead03[0].valueParameter.Split(',');
                                    string[] ss2 = stCommands[2].sCommand.Split(',');
                                   

                                if (ss1.Length>1)
                                {
                                    try
                                    { 
                                    double c;
                                         // For an exponent of 1, multiple becomes 10^1 = 10. A
                                         // non-numeric exponent sets multiple to 0, which makes
                                         // the RV LostFocus handlers discard any typed value.
                                         if (double.TryParse(ss1[0], out c))
                                        {
                                            multiple = Math.Pow(10, Convert.ToDouble( ss1[0]));
                                        }
                                         else { multiple = 0; }

                                        // Attributes 3 to 5 show the decoded unit, and attributes
                                        // 6 and 7 always get the fixed "с" caption.
                                        tbxAttribut3Dimension.Text = ss1[1];
                                        tbxAttribut4Dimension.Text = ss1[1];
                                        tbxAttribut5Dimension.Text = ss1[1];
                                        tbxAttribut6Dimension.Text = "с";
                                        tbxAttribut7Dimension.Text = "с";

                                        tbxAttribut3RV.IsEnabled = true;
                                        tbxAttribut4RV.IsEnabled = true;
                                        tbxAttribut5RV.IsEnabled = true;
                                        tbxAttribut6RV.IsEnabled = true;
                                        tbxAttribut7RV.IsEnabled = true;

                                    }
                                    catch
                                    {

                                            // When the block above throws, the three listed codes
                                            // get empty unit captions with all RV boxes enabled
                                            // and no warning. Any other code shows a warning that
                                            // the exponent and unit are not defined.
                                            if (ss2[1] == "00.00.17.00.03.255" || ss2[1] == "00.00.17.00.04.255" || ss2[1] == "00.00.17.00.06.255")
                                            {
                                                tbxAttribut3Dimension.Text = string.Empty;
                                                tbxAttribut4Dimension.Text = string.Empty;
                                                tbxAttribut5Dimension.Text = string.Empty;
                                                tbxAttribut6Dimension.Text = "с";
                                                tbxAttribut7Dimension.Text = "с";

                                                tbxAttribut3RV.IsEnabled = true;
                                                tbxAttribut4RV.IsEnabled = true;
                                                tbxAttribut5RV.IsEnabled = true;
                                                tbxAttribut6RV.IsEnabled = true;
                                                tbxAttribut7RV.IsEnabled = true;
                                                argument.metosCircularProgressBar(0, 1);
                                            return;
                                            }

                                            MessageBox.Show("Для " + cmbTypeLimitersSave.Text + "  НЕ определены показатель степени и размерность величины", "Внимание!!!");
                                        argument.metosCircularProgressBar(0, 1);
                                        return;
                                    }

                                        // Normal end of the scale branch: the progress indicator
                                        // is reset before returning.
                                        argument.metosCircularProgressBar(0, 1);
                                        return;
                                       
                                    }
                                    else
                                    {
                                        // A first decoded value without a comma is handled like
                                        // the failure case at 421: the same three codes are
                                        // accepted without units, and every other code shows the
                                        // warning.
                                        if (ss2[1] == "00.00.17.00.03.255" || ss2[1] == "00.00.17.00.04.255" || ss2[1] == "00.00.17.00.06.255")
                                        {
                                            tbxAttribut3Dimension.Text = string.Empty;
                                            tbxAttribut4Dimension.Text = string.Empty;
                                            tbxAttribut5Dimension.Text = string.Empty;
                                            tbxAttribut6Dimension.Text = "с";
                                            tbxAttribut7Dimension.Text = "с";

                                            tbxAttribut3RV.IsEnabled = true;
                                            tbxAttribut4RV.IsEnabled = true;
                                            tbxAttribut5RV.IsEnabled = true;
                                            tbxAttribut6RV.IsEnabled = true;
                                            tbxAttribut7RV.IsEnabled = true;
                                            argument.metosCircularProgressBar(0, 1);
                                        return;
                                        }
                                   
                                     MessageBox.Show("Для " + cmbTypeLimitersSave.Text + "  НЕ определены показатель степени и  размерность величины", "Внимание!!!");
                                        argument.metosCircularProgressBar(0, 1);
                                        return;
                                    }
                                }
                                }
                                catch (System.SystemException ex03)
                                {
                                    // Shows message, source and stack trace of any SystemException
                                    // from the second exchange. The outer catch does not see
                                    // these, because this lambda runs later.
                                    MessageBox.Show(ex03.Message + ex03.Source + ex03.StackTrace.ToString());
                                }

                            });

                        }






                    }
                    catch (System.SystemException ex)
                    {
                        MessageBox.Show(ex.Message + ex.Source + ex.StackTrace.ToString());
                    }




                }
            );

            }
        }

        /// <summary>
        /// Clears dgrLimitrs whenever the combo box text differs from its selected index written as
        /// a number. For example, a text of "Voltage" with index 2 compares "Voltage" with "2" and
        /// clears the grid.
        /// </summary>
        private void CmbTypeLimiters_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            ComboBox cmb = (ComboBox)sender;
            if (!string.IsNullOrEmpty(cmb.Text))
            {
                if (cmb.Text != cmbTypeLimiters.SelectedIndex.ToString())
                {
                    dgrLimitrs.ItemsSource = null;
                }

            }
        }
        /// <summary>
        /// Converts the reply bytes to a hex string, removes spaces, and returns the two characters
        /// that follow the marker "C401C100". Both "E6E700" and that marker must be found at a
        /// position above 0; a match at position 0 counts as absent. For example,
        /// "...E6E700...C401C10012..." returns "12". In every failing case the result is an empty
        /// string.
        /// </summary>
        private string ExtractTypeParamrters(byte[] x)
        {
            string item = BasicClass.massivByteToString(x);
            string outString = string.Empty;

            item = item.Replace(" ", "");
            try
            {
                if (item.IndexOf("E6E700") > 0)
                {

                    int finIndex = 0;

                    finIndex = item.IndexOf("C401C100");
                    if (finIndex <= 0)
                    {
                        return outString;
                    }

                    // The 8 added to finIndex skips the marker's eight characters. If fewer than
                    // two characters follow the marker, Substring throws, and the catch below logs
                    // the error and returns the empty string.
                    outString = item.Substring(finIndex + 8, 2);

                    if (!string.IsNullOrEmpty(outString))
                    {
                        return outString;

                    }

                    return outString;



                }



            }
            catch (System.SystemException ex)
            {


                if (BasicClass.logger != null)
                {
                    // Logging runs only when a logger has been configured. The message combines a
                    // fixed error code, the exception details and the current method name.
                    BasicClass.logger.Error("Код ошибки 03_00_00_00_00_00_255_03: " + ex.Message + " " + ex.Source + " " + ex.StackTrace.ToString() + MethodInfo.GetCurrentMethod().Name);
                }
                return outString;
            }


            return outString;
        }

        /// <summary>
        /// Checks and converts the value typed into the attribute 3 RV box, then copies it to
        /// attributes 4 and 5. A limiter type must already be selected, or only a warning is shown.
        /// </summary>
        private void TbxAttribut3RV_LostFocus(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(cmbTypeLimitersSave.Text))
            {
                MessageBox.Show("Не выбран параметр для записи лимитов", "Внимание!!!");
                return;
            }

            TextBox tb = (TextBox)sender;

            // The magnetic field and cover opening types take only "0" or "1". That value is
            // copied to all six boxes; any other input clears all six. No scaling happens for
            // these types.
            if (cmbTypeLimitersSave.Text == "магнитное поле" || cmbTypeLimitersSave.Text == "вскрытие клеммной и приборной крышек")
            {
                if (tbxAttribut3RV.Text == "0" || tbxAttribut3RV.Text == "1")
                {
                    if (tbxAttribut3RV.Text == "0")
                    {
                        tbxAttribut3.Text = "0";
                        tbxAttribut4.Text = "0";
                        tbxAttribut5.Text = "0";
                        tbxAttribut3RV.Text = "0";
                        tbxAttribut4RV.Text = "0";
                        tbxAttribut5RV.Text = "0";
                    }

                    if (tbxAttribut3RV.Text == "1")
                    {
                        tbxAttribut3.Text = "1";
                        tbxAttribut4.Text = "1";
                        tbxAttribut5.Text = "1";
                        tbxAttribut3RV.Text = "1";
                        tbxAttribut4RV.Text = "1";
                        tbxAttribut5RV.Text = "1";
                    }

                    return;
                }


                tbxAttribut3.Text = string.Empty;
                tbxAttribut4.Text = string.Empty;
                tbxAttribut5.Text = string.Empty;
                tbxAttribut3RV.Text = string.Empty;
                tbxAttribut4RV.Text = string.Empty;
                tbxAttribut5RV.Text = string.Empty;


                return;
            }

            //проверка показателя степени
            if (multiple == 0)
            {
                tb.Text = string.Empty;
            }
            if (string.IsNullOrEmpty(tb.Text))
            {
                return;
            }
            double s;
            // Text that does not parse as a double is rejected with a message, and the box is
            // emptied.
            if (!double.TryParse(tb.Text, out s))
            {
                MessageBox.Show("Введенное значение не является числом", "Внимание!!!");
                tb.Text = "";
                return;
            }

            // Divides by the scale and truncates toward zero. With multiple 10 and a typed value
            // of 257, this gives 25.7, so the raw boxes 3 to 5 all get "25".
            int sInt = (int)(s / multiple);
            // The typed value is mirrored into the RV boxes of attributes 4 and 5. The box being
            // edited keeps the text exactly as typed.
            tbxAttribut4RV.Text = s.ToString();
            tbxAttribut5RV.Text = s.ToString();
            tbxAttribut3.Text = sInt.ToString();
            tbxAttribut4.Text = sInt.ToString();
            tbxAttribut5.Text = sInt.ToString();

            // The truncated raw value is passed to NewCheckinInt after all boxes are updated.
            NewCheckinInt(sInt);

        }

        /// <summary>
        /// Same conversion as for attribute 3, started from the attribute 4 RV box. Here the cover
        /// opening and magnetic field types are handled in separate branches, and the value boxes
        /// are filled with "true" or "false" text instead of digits.
        /// </summary>
        private void TbxAttribut4RV_LostFocus(object sender, RoutedEventArgs e)
        {

            if (string.IsNullOrEmpty(cmbTypeLimitersSave.Text))
            {
                MessageBox.Show("Не выбран параметр для записи лимитов", "Внимание!!!");
                return;
            }
            TextBox tb = (TextBox)sender;

            // For the cover opening type, a "0" or "1" in the attribute 5 RV box sets all raw
            // boxes to "1" and all value boxes to "true". Any other content leaves the boxes
            // unchanged before returning.
            if (cmbTypeLimitersSave.Text == "вскрытие клеммной и приборной крышек")
            {
                if (tbxAttribut5RV.Text == "0")
                {
                    tbxAttribut3.Text = "1";
                    tbxAttribut4.Text = "1";
                    tbxAttribut5.Text = "1";
                    tbxAttribut3RV.Text = "true";
                    tbxAttribut4RV.Text = "true";
                    tbxAttribut5RV.Text = "true";
                }

                if (tbxAttribut5RV.Text == "1")
                {
                    tbxAttribut3.Text = "1";
                    tbxAttribut4.Text = "1";
                    tbxAttribut5.Text = "1";
                    tbxAttribut3RV.Text = "true";
                    tbxAttribut4RV.Text = "true";
                    tbxAttribut5RV.Text = "true";
                }
                return;
            }

            if (cmbTypeLimitersSave.Text == "магнитное поле")
            {
                // For the magnetic field type, the own box must hold "0" or "1". The result is
                // then taken from the attribute 3 RV box: "0" gives raw "0" and "false", "1" gives
                // raw "1" and "true". Any other input clears all six boxes.
                if (tbxAttribut4RV.Text == "0" || tbxAttribut4RV.Text == "1")
                {
                    if (tbxAttribut3RV.Text == "0")
                    {
                        tbxAttribut3.Text = "0";
                        tbxAttribut4.Text = "0";
                        tbxAttribut5.Text = "0";
                        tbxAttribut3RV.Text = "false";
                        tbxAttribut4RV.Text = "false";
                        tbxAttribut5RV.Text = "false";
                    }

                    if (tbxAttribut3RV.Text == "1")
                    {
                        tbxAttribut3.Text = "1";
                        tbxAttribut4.Text = "1";
                        tbxAttribut5.Text = "1";
                        tbxAttribut3RV.Text = "true";
                        tbxAttribut4RV.Text = "true";
                        tbxAttribut5RV.Text = "true";
                    }

                    return;
                }


                tbxAttribut3.Text = string.Empty;
                tbxAttribut4.Text = string.Empty;
                tbxAttribut5.Text = string.Empty;
                tbxAttribut3RV.Text = string.Empty;
                tbxAttribut4RV.Text = string.Empty;
                tbxAttribut5RV.Text = string.Empty;


                return;
            }
            if (multiple == 0)
            {
                tb.Text = string.Empty;
            }
            if (string.IsNullOrEmpty(tb.Text))
            {
                return;
            }
            double s;
            if (!double.TryParse(tb.Text, out s))
            {
                MessageBox.Show("Введенное значение не является числом", "Внимание!!!");
                tb.Text = "";
                return;
            }


            // Same truncating division as at 631. The typed value is mirrored into the RV boxes of
            // attributes 3 and 5.
            int sInt = (int)(s / multiple);
            tbxAttribut3RV.Text = s.ToString();
            tbxAttribut5RV.Text = s.ToString();
            tbxAttribut3.Text = sInt.ToString();
            tbxAttribut4.Text = sInt.ToString();
            tbxAttribut5.Text = sInt.ToString();
            NewCheckinInt(sInt);
        }

        /// <summary>
        /// Same conversion again, started from the attribute 5 RV box. For both boolean types, "0"
        /// or "1" sets all raw boxes to "1", and the value boxes read "false" or "true"
        /// accordingly. Any other input clears all six boxes.
        /// </summary>
        private void TbxAttribut5RV_LostFocus(object sender, RoutedEventArgs e)
        {

            if (string.IsNullOrEmpty(cmbTypeLimitersSave.Text))
            {
                MessageBox.Show("Не выбран параметр для записи лимитов", "Внимание!!!");
                return;
            }

            TextBox tb = (TextBox)sender;


            if (cmbTypeLimitersSave.Text == "магнитное поле" || cmbTypeLimitersSave.Text == "вскрытие клеммной и приборной крышек")
            {
                if (tbxAttribut5RV.Text == "0" || tbxAttribut5RV.Text == "1")
                {
                    if (tbxAttribut5RV.Text == "0")
                    {
                        tbxAttribut3.Text = "1";
                        tbxAttribut4.Text = "1";
                        tbxAttribut5.Text = "1";
                        tbxAttribut3RV.Text = "false";
                        tbxAttribut4RV.Text = "false";
                        tbxAttribut5RV.Text = "false";
                    }

                    if (tbxAttribut5RV.Text == "1")
                    {
                        tbxAttribut3.Text = "1";
                        tbxAttribut4.Text = "1";
                        tbxAttribut5.Text = "1";
                        tbxAttribut3RV.Text = "true";
                        tbxAttribut4RV.Text = "true";
                        tbxAttribut5RV.Text = "true";
                    }

                    return;
                }


                tbxAttribut3.Text = string.Empty;
                tbxAttribut4.Text = string.Empty;
                tbxAttribut5.Text = string.Empty;
                tbxAttribut3RV.Text = string.Empty;
                tbxAttribut4RV.Text = string.Empty;
                tbxAttribut5RV.Text = string.Empty;


                return;
            }

            if (multiple == 0)
            {
                tb.Text = string.Empty;
            }
            if (string.IsNullOrEmpty(tb.Text))
            {
                return;
            }
            double s;
            if (!double.TryParse(tb.Text, out s))
            {
                MessageBox.Show("Введенное значение не является числом", "Внимание!!!");
                tb.Text = "";
                return;
            }


            // Same truncating division as at 631. The typed value is mirrored into the RV boxes of
            // attributes 3 and 4 before NewCheckinInt receives the raw value.
            int sInt = (int)(s / multiple);
            tbxAttribut3RV.Text = s.ToString();
            tbxAttribut4RV.Text = s.ToString();
            tbxAttribut3.Text = sInt.ToString();
            tbxAttribut4.Text = sInt.ToString();
            tbxAttribut5.Text = sInt.ToString();

            NewCheckinInt(sInt);
        }
    }
}
