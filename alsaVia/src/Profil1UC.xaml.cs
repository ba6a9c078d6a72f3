/*
 * Reads a meter's load profile (the object set to 01.00.99.02.00.255) through ClassTasks and shows
 * it in the gcProfil grid, with column headers, a list of column OBIS codes and an optional graph.
 * The constructor fixes the profile and scaler OBIS codes in the shared argument object, reads the
 * profile's attributes 04, 07 and 08 before returning, fills the BasisProfilUc labels and
 * maxRecord from them, and wires the buttons. Each of the three read handlers (whole buffer,
 * record range, date range) builds a command list and starts executeFlowCmmandProfilAsync with the
 * current cancellation token. When that finishes, a continuation on the UI thread decodes the
 * column codes, the buffer values and the scaler/unit answer into rows. Stop cancels the current
 * token source, and flagThread blocks a new read while a range or date read runs. A further button
 * sends a command that clears the profile.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using TPLLibrary;
using DefinitionLibrary;
using DecoderLibrary;
using Host = System.Windows.Forms.Integration.WindowsFormsHost;
using Control = System.Windows.Forms.Control;
using System.Threading;

namespace alsaVia
{
    public partial class Profil1UC : UserControl
    {
        #region _Profil

        /// <summary>
        /// Shared with the host: connection handles, addresses, delegates for the log listbox,
        /// progress and connection support, plus the OBIS strings that the constructor overwrites.
        /// </summary>
        private ArgumentListProfil argument;
        /// <summary>
        /// Replaced at the start of each read, and in initialProfil when the old token is already
        /// cancelled; BtnStopRead_Click cancels whichever instance is current.
        /// </summary>
        private CancellationTokenSource cancelTokenSource = new CancellationTokenSource();
        /// <summary>
        /// The continuations read this field, not a local copy, so they check the token of the most
        /// recently started request, not necessarily the one they were started with.
        /// </summary>
        private CancellationToken token;
        /// <summary>
        /// Rows bound to gcProfil and handed to the graph; replaced by a new list after each
        /// decoded read.
        /// </summary>
        List<ResultAnswerProfil> listResultProfil = new List<ResultAnswerProfil>();

        /// <summary>
        /// Set from the decoded attribute 04 answer in the constructor; the period label is
        /// computed from the same string separately.
        /// </summary>
        private int periodIntegration;

        /// <summary>
        /// 1 while a record-range or date-range read is outstanding, 0 otherwise.
        /// </summary>
        private int flagThread;

        /// <summary>
        /// Record count from the attribute 07 answer; stays 0 if that answer is missing or not an
        /// integer.
        /// </summary>
        private int maxRecord;
        #endregion Profil

        /// <summary>
        /// Only builds the XAML; argument stays null, and every handler below uses argument, so a
        /// working control needs the other constructor.
        /// </summary>
        public Profil1UC()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Talks to the meter before returning, so argument must already hold an open connection
        /// and its addresses when the control is created.
        /// </summary>
        public Profil1UC(ArgumentListProfil argument )
        {
            InitializeComponent();

            #region _Profil_

            this.argument = argument;

            // Keeps the last decoded attribute 04 answer; stays empty if no such answer arrives.
            string str = string.Empty;

            // These values overwrite whatever the caller put in argument, so every later request
            // in this control targets the same profile and scaler objects.
            argument.obisCodScaleProfile = "07,01.00.94.07.04.255,02";
            argument.obisKodForValue = "01.00.99.02.00.255";
            BasisProfilUc.LabelOBISProfil.Content = "01.00.99.02.00.255";

            // Each read handler calls this delegate again to get a fresh base command list and
            // then appends its own profile and scaler requests.
            argument.metodListCommandProfil =
                new dgListCommandProfil(ClassDataString.paramProfileLoad1);

            // Command strings have the form "class,OBIS,attribute"; splitting this one on ','
            // gives {"07", "01.00.94.07.04.255", "02"}, so index 1 is the scaler object's code.
            string[]  arObis = argument.obisCodScaleProfile.Split(new[] {','});

            BasisProfilUc.LabelOBISProfilOK.Content = arObis[1];

            string strNumberRec = string.Empty;
            string strNumberRecResult = string.Empty;

            // Each answer carries its request's describCommand, and the third comma-separated
            // field of that string tells which attribute the answer belongs to.
            foreach (var lsreg in listResultReadID7atr4atr7())
            {
                string[] stringCommand = lsreg.WtriteCommand.describCommand.Split(new[] {','});

                // Shorter descriptors are skipped, so such an answer leaves str, strNumberRec and
                // strNumberRecResult unchanged.
                if (stringCommand.Length >= 3)
                {
                    if (stringCommand[2] == "04")
                    {
                        // The same decoder, analysis07_XX_04, is applied to the attribute 04, 07
                        // and 08 answers alike.
                        str = decoderClassid7.analysis07_XX_04(BasicClass.massivByteToString(lsreg.ReadAnswer));
                        // Convert.ToInt32 throws on a non-numeric answer, so a bad non-empty period
                        // answer aborts construction of the control.
                        if (!string.IsNullOrEmpty(str)) periodIntegration = Convert.ToInt32(str);

                        analusisPeriodIntegr(str);
                    }
                    if (stringCommand[2] == "07")
                    {
                        strNumberRec = decoderClassid7.analysis07_XX_04(BasicClass.massivByteToString(lsreg.ReadAnswer));

                        // A count that is empty or not an integer leaves maxRecord at 0, which
                        // later makes the date-range read refuse to start.
                        int uintMax;
                        if (!string.IsNullOrEmpty(strNumberRec))
                        {
                            if (int.TryParse(strNumberRec, out uintMax))
                            {
                                maxRecord = uintMax;
                            }
                        }
                    }

                    // The 08 answer is only displayed, in parentheses after the 07 value.
                    if (stringCommand[2] == "08")
                    {
                        strNumberRecResult =
                            decoderClassid7.analysis07_XX_04(BasicClass.massivByteToString(lsreg.ReadAnswer));
                    }
                }
            }

          // With answers "120" for 07 and "4000" for 08 the label reads "120  (4000)". The
          // whole-profile read parses this label text with BasicClass.maxRecord07class to size its
          // task, and initialProfil overwrites it with "0", so its format is shared by these
          // methods.
          BasisProfilUc.labelNumberRecordProfil.Content = strNumberRec + "  (" + strNumberRecResult + ")";

            // "-1" marks an unknown period; the record-range and date-range handlers return
            // without reading when the label is "-1" or empty.
            if (!string.IsNullOrEmpty(str)) BasisProfilUc.labelPeriodIntegrir.Content =
                                                BasicClass.periodOfIntegration(Convert.ToInt32(str));
            else BasisProfilUc.labelPeriodIntegrir.Content ="-1";

            // The five buttons belong to the embedded BasisProfilUc; their handlers are attached
            // here once per constructed control.
            BasisProfilUc.btnReadAttribut2.Click += btnReadAttribut2A_OnClick1;
            BasisProfilUc.btnSelectiveRecord.Click += btnSelectiveRecord_OnClick;
            BasisProfilUc.btnSelectiveDateTimeRecord.Click += btnSelectiveData_OnClick;
            BasisProfilUc.btnStopREad.Click += BtnStopRead_Click;
            BasisProfilUc.btnInitialazion.Click += initialProfil;
            #endregion
        }

        #region Profil

        /// <summary>
        /// Чтение атрибутов period и maxRow для профиля
        /// </summary>
        /// <returns></returns>
        private  List<AnswerResult> listResultReadID7atr4atr7()
        {
            List<AnswerResult> ls = new List<AnswerResult>();
            // Every request in this control uses a new ClassTasks built from the same argument
            // fields: socket or serial port, client and server addresses, the listbox delegates,
            // the retry count and nextReading.
            var task = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox, argument.clientAdress,
                                      argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);
            task.CircularProgress = argument.metosCircularProgressBar;
            // This attribute read sets the task's maxRecord to 2; the read handlers set it from
            // the record label, the entered range or the stored maxRecord instead.
            task.maxRecord = 2;

            // paramProfileA47tr builds the attribute request strings for the profile code; each is
            // wrapped by createStCommand with 1 and then framed by createCommandForConnection with
            // the frame type byte and both addresses.
            List<string> listDlmsCommand = DecoderLibrary.ClassDataString.paramProfileA47tr(argument.obisKodForValue);

            List<stCommand> lststCommand = new List<stCommand>();

            foreach (var commnd in listDlmsCommand)
            {
                stCommand stCommand = stCommand.createStCommand(commnd, 1);
                lststCommand.Add(stCommand);
            }
            List<Command> lsCommand = CreateCommnadHDLC.createCommandForConnection(lststCommand, BasicClass.lastByteTypeFrame
                                                                                   , argument.clientAdress, argument.serverAdress);
            // The answers come back as a list; the constructor matches them to attributes by
            // describCommand, not by position.
            ls = task.executeFlowCmmand(lsCommand);

            return ls;
        }

        /// <summary>
        /// Анализ чтения атрибутов period и maxRow
        /// </summary>
        /// <param name="x"></param>
        private void analusisPeriodIntegr(string x)
        {
        }

        /// <summary>
        /// Читать все доступные
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReadAttribut2A_OnClick1(object sender, RoutedEventArgs e)
        {
            // Reads the whole profile. This handler refuses to start while a range read is running,
            // but does not set flagThread itself.
            e.Handled = true;

            if (flagThread > 0)
            {
                MessageBox.Show("Поток на измерение уже запущен", "ВНИМАНИЕ!!!");
                return;
            }

            // A new source per read means a Stop pressed during an earlier read does not leave
            // this one cancelled.
            cancelTokenSource = new CancellationTokenSource();
            token = cancelTokenSource.Token;

            // The progress callback gets (0, 1) at the start and on every exit path of the reads.
            argument.metosCircularProgressBar(0, 1);

            // The grid is unbound before the request, so it stays empty if the read fails or is
            // cancelled.
            this.gcProfil.ItemsSource = null;
            argument.metodClearListBox();

            // Only the value 2 aborts the read; any other value lets it proceed.
            if (argument.supportCoonection() == 2)// если установить соединение не удалось
            {
                System.Windows.MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                return;
            }
            var task = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox, argument.clientAdress,
                                      argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);
            try
            {
                // The record count comes from the label built in the constructor, or "0" after
                // initialProfil; a SystemException from maxRecord07class stops the read with a
                // message.
                task.maxRecord =  BasicClass.maxRecord07class(BasisProfilUc.labelNumberRecordProfil.Content.ToString());
            }
            catch (SystemException sex)
            {
                MessageBox.Show(sex.Source + sex.Source + sex.StackTrace.ToString());
                return;
            }
            task.CircularProgress = argument.metosCircularProgressBar;

            List<string> command = new List<string>();

            // The base list is followed by the buffer request (attribute 02 of the profile) and
            // the scaler profile request; answers to both are picked out again by OBIS code after
            // completion.
            command =argument.metodListCommandProfil();
            command.Add("07," + argument.obisKodForValue + ",02");
            command.Add("07,01.00.94.07.04.255,02");
            List<stCommand> lststCommand = new List<stCommand>();

            foreach (var comd in command)
            {
                stCommand stCommand = stCommand.createStCommand(comd, 1);
                lststCommand.Add(stCommand);
            }

            // OnCompleted on a TaskAwaiter resumes on the captured WPF synchronization context,
            // which lets the continuation touch gcProfil and the labels directly.
            var resultAs = task.executeFlowCmmandProfilAsync(command, token);
            var awaiter = resultAs.GetAwaiter();
            awaiter.OnCompleted(() =>
                {
                    try
                    {
                        // GetResult rethrows a fault of the task; an exception deriving from
                        // SystemException lands in the catch below.
                        List<AnswerResult> rsO = awaiter.GetResult();

                        //Если произошло отменить
                        if (token.IsCancellationRequested)
                        {
                            // Answers that did arrive are dropped, and the grid stays unbound.
                            argument.metosCircularProgressBar(0, 1);
                            return;
                        }
                        //Если массив результатов пустой
                        if (rsO.Count == 0)
                        {
                            argument.metosCircularProgressBar(0, 1);
                            return;
                        }

                        List<string> decodString = new List<string>();
                        List<string> inPutStr = new List<string>();
                        #region 1  Декодируем заголовки

                        // classid7 turns the answers into strings, from which obisKodNameColumns
                        // picks the code of the capture-objects answer and obisCaptureValue the
                        // code of the buffer answer for the profile.
                        inPutStr = decoderClassid7.classid7(rsO);

                        string obisKodsCaptureObject     = string.Empty;
                        string obisCodForCaptureValue    = string.Empty;

                        obisKodsCaptureObject            = decoderClassid7.obisKodNameColumns(inPutStr);
                        obisCodForCaptureValue           =
                            decoderClassid7.obisCaptureValue(inPutStr, argument.obisKodForValue);

                            // Only answers whose code matches the capture-objects code are
                            // decoded, with the factory's decoder for (0, 7); its dictionaries
                            // must be filled by createAllDictionary before MetodDecoder is used.
                            List<AnswerResult> listAnswerResult = BasicClass.listAnswerResultObisKod(rsO, obisKodsCaptureObject);

                            AbstraсtDecoderClass abstraсtDecoderClass =
                                fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox).
                                    createSpecificCDecoder(0, 7);
                            abstraсtDecoderClass.createAllDictionary();

                            foreach (var answerResult in listAnswerResult)
                            {
                                // MetodDecoder returns a delegate chosen by code and selector 1,
                                // applied to the answer bytes rendered as a hex string.
                                string strAns = abstraсtDecoderClass.MetodDecoder(obisKodsCaptureObject, 1)(
                                    BasicClass.massivByteToString(answerResult.ReadAnswer));
                                decodString.Add(strAns);
                            }
                        List<string> obisMassive = new List<string>();

                        // Each decoded string holds '$'-separated pieces; obisCodColumnsProfil
                        // extracts a code from a piece, and pieces that yield an empty string are
                        // dropped.
                        foreach (var obs in decodString)
                        {
                            foreach (string obs1 in obs.Split(new char[] {'$'}))
                            {
                                string obsizolate = ClassFunctionDecoder.obisCodColumnsProfil(obs1);
                                if (!string.IsNullOrEmpty(obsizolate)) obisMassive.Add(obsizolate);
                            }
                        }

                        nameColumnsToTextBox(obisMassive);
                        #endregion 1

                        #region 2 Декодируем ответы на запрос классов и значений
                        // Buffer answers are stripped by separationAnswer0702 and split into
                        // column values by separationValueColumnsLoadProfil; the values of all
                        // answers are concatenated in answer order.
                        List<AnswerResult> listAnswerResult0702 = BasicClass.listAnswerResultObisKod(rsO,
                                                                                                     obisCodForCaptureValue);


                        List<string> strForAnalisisValue = new List<string>();

                        foreach (var answER in listAnswerResult0702)
                        {
                            string strAnswerRes = ClassFunctionDecoder.separationAnswer0702(BasicClass.massivByteToString(answER.ReadAnswer));

                            strForAnalisisValue.Add(strAnswerRes);
                        }

                        List<string> rsresultAnalysis = new List<string>();


                        foreach (string s in strForAnalisisValue)
                        {
                            List<string> rrrd = ClassFunctionDecoder.separationValueColumnsLoadProfil(s);

                            rsresultAnalysis.AddRange(rrrd);
                        }

                            // The scaler profile answer is split by seprationListValue into one
                            // hex string per column.
                            List<AnswerResult> listAnswerResultValue =  BasicClass.listAnswerResultObisKod(rsO, argument.obisCodScaleProfile);

                            List<string> analysisMasstab = new List<string>();

                            foreach (var answER in listAnswerResultValue)
                            {
                                List<string> rrrd = ClassFunctionDecoder.seprationListValue(BasicClass.massivByteToString(answER.ReadAnswer));
                                analysisMasstab.AddRange(rrrd);
                            }

                            List<string> dgColoumnsForValue = new List<string>();
                            List<double> scaleForRowA = new List<double>();

                            foreach (string s in analysisMasstab)
                            {
                                // Characters 2–3 of each item are read as a signed exponent and
                                // characters 6–7 as a unit code; for characters 2–3 "FD", HexToInt
                                // gives 253, the sbyte cast gives -3 and the scale is 10^-3 =
                                // 0.001.
                                sbyte expwr = (sbyte)BasicClass.HexToInt(s.Substring(2, 2));
                                double reslt = 1 * Math.Pow(10, expwr);

                                scaleForRowA.Add(reslt);

                                // The unit description is comma-separated; its first field is used
                                // in the column header below.
                                string decodStringForPhysicalUnits =
                                    decoderClassidG3.typeValuesForPhysicalUnits(
                                        (int) BasicClass.HexToInt(
                                            s.Substring(6,
                                                        2)));
                                string labelColoumn =
                                    decodStringForPhysicalUnits.Split(new char[] {','})[0];
                                dgColoumnsForValue.Add(decodStringForPhysicalUnits);
                            }

                            // Indexes 1 to 4 are used, so more than four entries are needed; entry
                            // 0 never changes a header. For a header "P (x )" and a unit string
                            // "W,..." the text before '(' is kept, giving "P (W )", so repeated
                            // reads replace the unit instead of stacking it.
                            if (dgColoumnsForValue.Count > 4)
                            {
                                string headerOne2 = gcProfil.Columns[1].Header.ToString();
                                headerOne2 = headerOne2.Split(new char[] {'('})[0] + "(" +
                                             dgColoumnsForValue[1].Split(new char[] {','})[0] + " )";
                                gcProfil.Columns[1].Header = headerOne2;

                                string headerTwo2 = gcProfil.Columns[2].Header.ToString();
                                headerTwo2 = headerTwo2.Split(new char[] {'('})[0] + "(" +
                                             dgColoumnsForValue[2].Split(new char[] {','})[0] + " )";
                                gcProfil.Columns[2].Header = headerTwo2;

                                string headerThree2 = gcProfil.Columns[3].Header.ToString();
                                headerThree2 = headerThree2.Split(new char[] {'('})[0] + "(" +
                                               dgColoumnsForValue[3].Split(new char[] {','})[0] + " )";
                                gcProfil.Columns[3].Header = headerThree2;

                                string headerFour2 = gcProfil.Columns[4].Header.ToString();
                                headerFour2 = headerFour2.Split(new char[] {'('})[0] + "(" +
                                              dgColoumnsForValue[4].Split(new char[] {','})[0] + " )";
                                gcProfil.Columns[4].Header = headerFour2;
                            }
                            else
                            {
                                // With fewer entries the headers keep their text and only this
                                // warning appears; rows are still built with the shorter scale
                                // list.
                                System.Windows.MessageBox.Show(
                                    "Не считан профиль масштаба для " + argument.obisCodScaleProfile +
                                    "корректное декодирование невозможно ", "Внимание!!!");
                            }

                            // The previous list is emptied and replaced by rows that
                            // listValueProfil builds from the flat value list and the per-column
                            // scales.
                            listResultProfil.Clear();

                            listResultProfil =
                                ClassFunctionDecoder.listValueProfil(rsresultAnalysis, scaleForRowA);
                            this.gcProfil.ItemsSource = listResultProfil;

                        // Reached only when decoding succeeded; the progress is reset here as on
                        // the other exits.
                        argument.metosCircularProgressBar(0, 1);



                        #endregion
                    }
                    catch (SystemException sex)
                    {
                        // The grid stays unbound and the progress is reset; the message carries
                        // the stack trace.
                        MessageBox.Show(sex.Message + sex.Source + sex.StackTrace.ToString(), "LoadProfilePage");
                        argument.metosCircularProgressBar(0, 1);
                    }
                });
        }

        /// <summary>
        /// Text is only appended, never cleared, so each read adds another heading and block of
        /// codes to txbAttribut.
        /// </summary>
        private void nameColumnsToTextBox(List<string> list)
        {
            this.txbAttribut.AppendText("OBIS коды столбцов профиля\n");

            foreach (var s in list)
            {
                this.txbAttribut.AppendText(s + "\n");
            }
        }

        private void gcProfil_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row is labelled "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }


        /// <summary>
        /// Выбор диапазона данных по обрабатываемым записям
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSelectiveRecord_OnClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // The period label is "-1" when the constructor got no period answer; the read then
            // returns silently with only the progress reset.
            if (string.IsNullOrEmpty(BasisProfilUc.labelPeriodIntegrir.Content.ToString()) || BasisProfilUc.labelPeriodIntegrir.Content.ToString() == "-1")
            {
                argument.metosCircularProgressBar(0, 1);
                return;
            }
            // A range or date read still running blocks this one.
            if (flagThread > 0)
            {
                MessageBox.Show("Поток на измерение уже запущен", "ВНИМАНИЕ!!!");
                return;
            }
            cancelTokenSource = new CancellationTokenSource();
            token = cancelTokenSource.Token;
            argument.metosCircularProgressBar(0, 1);
            int begin = 0;
            int end = 0;
            try
            {
                // Non-numeric or empty text makes Convert.ToInt32 throw; the exception is shown
                // and no request is sent.
                begin = Convert.ToInt32(BasisProfilUc.beginNumberRecord.Text);
                end = Convert.ToInt32(BasisProfilUc.endNumberRecord.Text);

            }
            catch (SystemException sex)
            {
                MessageBox.Show(sex.Message + sex.Source + sex.StackTrace.ToString());
                return;
            }    
            // Equal numbers pass this check, and the task's maxRecord then becomes 0.
            if (begin > end)
            {
                MessageBox.Show("Внимание ошибка ввода номеров записей!!!", "Начальная запись должны меньше конечной", MessageBoxButton.OK);
                return;
            }

            this.gcProfil.ItemsSource = null;
            argument.metodClearListBox();
            if (argument.supportCoonection() == 2)// если установить соединение не удалось
            {
                System.Windows.MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                return;
            }
            var task = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox, argument.clientAdress,
                                      argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);
            try
            {
                // For records 5 to 20 the task gets maxRecord 15.
                task.maxRecord = Convert.ToInt32(end)-Convert.ToInt32(begin);
            }
            catch (SystemException sex)
            {
                MessageBox.Show(sex.Source + sex.Source + sex.StackTrace.ToString());
                return;
            }
            task.CircularProgress = argument.metosCircularProgressBar;

            List<string> command = new List<string>();
            command = argument.metodListCommandProfil();

            #region
            // The parameter is a hex string: "020406", the start record from IntToHexLength(begin,
            // 8), "06", the end record rendered the same way, then the fixed "120001120005".
            string strBegin = "020406";

            string strNumberBegin = BasicClass.IntToHexLength(begin,8);
            string strNumberEnd = BasicClass.IntToHexLength(end,8);

            strBegin = strBegin + strNumberBegin + "06" + strNumberEnd + "120001120005";
            #endregion
            // After the attribute field come "$02$" and the parameter above; the date read uses
            // "$01$" with a date parameter instead.
            string commandForProfil = "07," + argument.obisKodForValue + ",02$02$" + strBegin;

            command.Add(commandForProfil);
            // This literal equals argument.obisCodScaleProfile as set in the constructor, which
            // the continuation uses to find the scaler answer.
            command.Add("07,01.00.94.07.04.255,02");

            List<stCommand> lststCommand = new List<stCommand>();

            foreach (var comd in command)
            {
                stCommand stCommand = stCommand.createStCommand(comd, 1);
                lststCommand.Add(stCommand);
            }
            // Set only after all input checks pass, so every earlier return leaves it 0; each exit
            // of the continuation sets it back to 0.
            flagThread = 1;
            var resultAs = task.executeFlowCmmandProfilAsync(command, token);
            var awaiter = resultAs.GetAwaiter();
            // The continuation decodes exactly as the whole-profile read does, adding only the
            // flagThread reset on each exit.
            awaiter.OnCompleted(() =>
            {
                try
                {
                    List<AnswerResult> rsO = awaiter.GetResult();

                    //Если произошло отменить
                    if (token.IsCancellationRequested)
                    {
                        argument.metosCircularProgressBar(0, 1);
                        flagThread = 0;
                        return;
                    }
                    //Если массив результатов пустой
                    if (rsO.Count == 0)
                    {
                        argument.metosCircularProgressBar(0, 1);
                        flagThread = 0;
                        return;
                    }                                     

                    List<string> decodString = new List<string>();
                    List<string> inPutStr = new List<string>();
                    #region 1  Декодируем заголовки

                    inPutStr = decoderClassid7.classid7(rsO);

                    string obisKodsCaptureObject = string.Empty;
                    string obisCodForCaptureValue = string.Empty;

                    obisKodsCaptureObject = decoderClassid7.obisKodNameColumns(inPutStr);
                    obisCodForCaptureValue =
                        decoderClassid7.obisCaptureValue(inPutStr, argument.obisKodForValue);

                    List<AnswerResult> listAnswerResult = BasicClass.listAnswerResultObisKod(rsO, obisKodsCaptureObject);

                    AbstraсtDecoderClass abstraсtDecoderClass =
                        fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox).
                            createSpecificCDecoder(0, 7);
                    abstraсtDecoderClass.createAllDictionary();

                    foreach (var answerResult in listAnswerResult)
                    {
                        string strAns = abstraсtDecoderClass.MetodDecoder(obisKodsCaptureObject, 1)(
                            BasicClass.massivByteToString(answerResult.ReadAnswer));
                        decodString.Add(strAns);
                    }
                    List<string> obisMassive = new List<string>();

                    foreach (var obs in decodString)
                    {
                        foreach (string obs1 in obs.Split(new char[] { '$' }))
                        {
                            string obsizolate = ClassFunctionDecoder.obisCodColumnsProfil(obs1);
                            if (!string.IsNullOrEmpty(obsizolate)) obisMassive.Add(obsizolate);
                        }
                    }

                    nameColumnsToTextBox(obisMassive);
                    #endregion 1

                    #region 2 Декодируем ответы на запрос классов и значений
                    List<AnswerResult> listAnswerResult0702 = BasicClass.listAnswerResultObisKod(rsO,
                                                                                                 obisCodForCaptureValue);


                    List<string> strForAnalisisValue = new List<string>();

                    foreach (var answER in listAnswerResult0702)
                    {
                        string strAnswerRes = ClassFunctionDecoder.separationAnswer0702(BasicClass.massivByteToString(answER.ReadAnswer));

                        strForAnalisisValue.Add(strAnswerRes);
                    }

                    List<string> rsresultAnalysis = new List<string>();

                    foreach (string s in strForAnalisisValue)
                    {
                        List<string> rrrd = ClassFunctionDecoder.separationValueColumnsLoadProfil(s);

                        rsresultAnalysis.AddRange(rrrd);
                    }

                    List<AnswerResult> listAnswerResultValue = BasicClass.listAnswerResultObisKod(rsO, argument.obisCodScaleProfile);

                    List<string> analysisMasstab = new List<string>();

                    foreach (var answER in listAnswerResultValue)
                    {
                        List<string> rrrd = ClassFunctionDecoder.seprationListValue(BasicClass.massivByteToString(answER.ReadAnswer));
                        analysisMasstab.AddRange(rrrd);
                    }

                    List<string> dgColoumnsForValue = new List<string>();
                    List<double> scaleForRowA = new List<double>();

                    foreach (string s in analysisMasstab)
                    {
                        sbyte expwr = (sbyte)BasicClass.HexToInt(s.Substring(2, 2));
                        double reslt = 1 * Math.Pow(10, expwr);

                        scaleForRowA.Add(reslt);

                        string decodStringForPhysicalUnits =
                            decoderClassidG3.typeValuesForPhysicalUnits(
                                (int)BasicClass.HexToInt(
                                    s.Substring(6,
                                                2)));
                        string labelColoumn =
                            decodStringForPhysicalUnits.Split(new char[] { ',' })[0];
                        dgColoumnsForValue.Add(decodStringForPhysicalUnits);
                    }
                    if (dgColoumnsForValue.Count > 4)
                    {
                        string headerOne2 = gcProfil.Columns[1].Header.ToString();
                        headerOne2 = headerOne2.Split(new char[] { '(' })[0] + "(" + dgColoumnsForValue[1].Split(new char[] { ',' })[0] + " )";
                        gcProfil.Columns[1].Header = headerOne2;

                        string headerTwo2 = gcProfil.Columns[2].Header.ToString();
                        headerTwo2 = headerTwo2.Split(new char[] { '(' })[0] + "(" + dgColoumnsForValue[2].Split(new char[] { ',' })[0] + " )";
                        gcProfil.Columns[2].Header = headerTwo2;

                        string headerThree2 = gcProfil.Columns[3].Header.ToString();
                        headerThree2 = headerThree2.Split(new char[] { '(' })[0] + "(" + dgColoumnsForValue[3].Split(new char[] { ',' })[0] + " )";
                        gcProfil.Columns[3].Header = headerThree2;

                        string headerFour2 = gcProfil.Columns[4].Header.ToString();
                        headerFour2 = headerFour2.Split(new char[] { '(' })[0] + "(" + dgColoumnsForValue[4].Split(new char[] { ',' })[0] + " )";
                        gcProfil.Columns[4].Header = headerFour2;
                    }
                    else
                    {
                        System.Windows.MessageBox.Show(
                            "Не считан профиль масштаба для " + argument.obisCodScaleProfile +
                            "корректное декодирование невозможно ", "Внимание!!!");
                    }

                    listResultProfil.Clear();

                    listResultProfil = ClassFunctionDecoder.listValueProfil(rsresultAnalysis, scaleForRowA);
                    this.gcProfil.ItemsSource = listResultProfil;
                    argument.metosCircularProgressBar(0, 1);
                    // Cleared only after the grid is rebound, so no new range or date read starts
                    // while these rows are being built.
                    flagThread = 0;


                    #endregion
                }
                catch (SystemException sex)
                {
                    MessageBox.Show(sex.Message + sex.Source + sex.StackTrace.ToString(), "LoadProfilePage");
                    argument.metosCircularProgressBar(0, 1);
                    // Resetting the flag here lets the user retry after a decoding error.
                    flagThread = 0;
                }
            });

        }




        /// <summary>
        /// Выбор по дате и времени
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSelectiveData_OnClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // Same guard as the record-range read: an unknown period label stops the read
            // silently.
            if (string.IsNullOrEmpty(BasisProfilUc.labelPeriodIntegrir.Content.ToString()) || BasisProfilUc.labelPeriodIntegrir.Content.ToString() == "-1")
            {
                argument.metosCircularProgressBar(0, 1);
                return;
            }
            if (flagThread > 0)
            {
                MessageBox.Show("Поток на измерение уже запущен", "ВНИМАНИЕ!!!");
                return;
            }
            cancelTokenSource = new CancellationTokenSource();
            token = cancelTokenSource.Token;
            argument.metosCircularProgressBar(0, 1);

            DateTime dtBegin = new DateTime();
            DateTime dtEnd = new DateTime();

            try
            {
                // generatedDate may throw on an incomplete selection; the exception is shown and
                // no request is sent.
                dtBegin = BasisProfilUc.BeginDateTime.generatedDate();
                dtEnd = BasisProfilUc.EndDateTime.generatedDate();
            }
            catch (SystemException sex)
            {
                MessageBox.Show(sex.Message + sex.Source + sex.StackTrace.ToString());
                return;
            }
            // A year of 2000 in either date is treated as a date the user did not pick, and the
            // read stops.
            if (dtBegin.Year == 2000 || dtEnd.Year == 2000)
            {
                MessageBox.Show("Неправильно выбрана одна из дат", "ВНИМАНИЕ!!!");
                return;
            }

            // The end must be strictly later; equal dates are refused.
            if (dtBegin >= dtEnd)
            {
                MessageBox.Show("Конечная дата должна быть больше начальной", "Внимание!!!");
                return;
            }

            this.gcProfil.ItemsSource = null;
            argument.metodClearListBox();
            if (argument.supportCoonection() == 2)// если установить соединение не удалось
            {
                System.Windows.MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                return;
            }
            var task = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox, argument.clientAdress,
                                      argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);

            DateTime dateTimeBegin = dtBegin;
            DateTime dateTimeEnd = dtEnd;

            // maxRecord comes from the attribute 07 answer read in the constructor; if it is 0 the
            // read stops after the connection step with the message below, and flagThread stays 0.
            if (this.maxRecord > 0)
            {
                task.maxRecord = maxRecord;
            }

           
            if (maxRecord <= 0)
            {
                MessageBox.Show("Период интегрирования не определен", "ВНИМАНИЕ!!!");
                return;
            }

            task.CircularProgress = argument.metosCircularProgressBar;

            List<string> command = new List<string>();
            command = argument.metodListCommandProfil();

            #region
            // The parameter is a space-separated hex string: a fixed prefix, the begin and end
            // date-times from compactString090CDateTimeBeginPeriod and
            // compactString090CDateTimeEndPeriod, then "01 00"; the range read's parameter has no
            // spaces.
            string cutDate = "01 01 02 04 02 04 12 00 08 09 06 00 00 01 00 00 FF 0F 02 12 00 00";
            cutDate = cutDate + ClassFunctionDecoder.compactString090CDateTimeBeginPeriod(dateTimeBegin);
            cutDate = cutDate + ClassFunctionDecoder.compactString090CDateTimeEndPeriod(dateTimeEnd);
            cutDate = cutDate + "01 00";

            #endregion
            // "$01$" and the date parameter follow the attribute field.
            string commandForProfil = "07," + argument.obisKodForValue + ",02$01$" + cutDate;

            command.Add(commandForProfil);
            // Here the scaler request is taken from argument.obisCodScaleProfile, the same string
            // the other reads add as a literal.
            command.Add(argument.obisCodScaleProfile);

            List<stCommand> lststCommand = new List<stCommand>();

            foreach (var comd in command)
            {
                stCommand stCommand = stCommand.createStCommand(comd, 1);
                lststCommand.Add(stCommand);
            }
            // Set after every input check, so the returns above leave it 0.
            flagThread = 1;
            var resultAs = task.executeFlowCmmandProfilAsync(command, token);
            var awaiter = resultAs.GetAwaiter();
            awaiter.OnCompleted(() =>
            {
                try
                {
                    // From here the continuation follows the whole-profile decoding step for step.
                    List<AnswerResult> rsO = awaiter.GetResult();

                    //Если произошло отменить
                    if (token.IsCancellationRequested)
                    {
                        argument.metosCircularProgressBar(0, 1);
                        flagThread = 0;
                        return;
                    }
                    //Если массив результатов пустой
                    if (rsO.Count == 0)
                    {
                        argument.metosCircularProgressBar(0, 1);
                        flagThread = 0;
                        return;
                    }

                    List<string> decodString = new List<string>();
                    List<string> inPutStr = new List<string>();
                    #region 1  Декодируем заголовки

                    inPutStr = decoderClassid7.classid7(rsO);

                    string obisKodsCaptureObject = string.Empty;
                    string obisCodForCaptureValue = string.Empty;

                    obisKodsCaptureObject = decoderClassid7.obisKodNameColumns(inPutStr);
                    obisCodForCaptureValue =
                        decoderClassid7.obisCaptureValue(inPutStr, argument.obisKodForValue);

                    List<AnswerResult> listAnswerResult = BasicClass.listAnswerResultObisKod(rsO, obisKodsCaptureObject);

                    AbstraсtDecoderClass abstraсtDecoderClass =
                        fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox).
                            createSpecificCDecoder(0, 7);
                    abstraсtDecoderClass.createAllDictionary();

                    foreach (var answerResult in listAnswerResult)
                    {
                        string strAns = abstraсtDecoderClass.MetodDecoder(obisKodsCaptureObject, 1)(
                            BasicClass.massivByteToString(answerResult.ReadAnswer));
                        decodString.Add(strAns);
                    }
                    List<string> obisMassive = new List<string>();

                    foreach (var obs in decodString)
                    {
                        foreach (string obs1 in obs.Split(new char[] { '$' }))
                        {
                            string obsizolate = ClassFunctionDecoder.obisCodColumnsProfil(obs1);
                            if (!string.IsNullOrEmpty(obsizolate)) obisMassive.Add(obsizolate);
                        }
                    }

                    nameColumnsToTextBox(obisMassive);
                    #endregion 1

                    #region 2 Декодируем ответы на запрос классов и значений
                    List<AnswerResult> listAnswerResult0702 = BasicClass.listAnswerResultObisKod(rsO,
                                                                                                 obisCodForCaptureValue);


                    List<string> strForAnalisisValue = new List<string>();

                    foreach (var answER in listAnswerResult0702)
                    {
                        string strAnswerRes = ClassFunctionDecoder.separationAnswer0702(BasicClass.massivByteToString(answER.ReadAnswer));

                        strForAnalisisValue.Add(strAnswerRes);
                    }

                    List<string> rsresultAnalysis = new List<string>();

                    foreach (string s in strForAnalisisValue)
                    {
                        List<string> rrrd = ClassFunctionDecoder.separationValueColumnsLoadProfil(s);

                        rsresultAnalysis.AddRange(rrrd);
                    }

                    List<AnswerResult> listAnswerResultValue = BasicClass.listAnswerResultObisKod(rsO, argument.obisCodScaleProfile);

                    List<string> analysisMasstab = new List<string>();

                    foreach (var answER in listAnswerResultValue)
                    {
                        List<string> rrrd = ClassFunctionDecoder.seprationListValue(BasicClass.massivByteToString(answER.ReadAnswer));
                        analysisMasstab.AddRange(rrrd);
                    }

                    List<string> dgColoumnsForValue = new List<string>();
                    List<double> scaleForRowA = new List<double>();

                    foreach (string s in analysisMasstab)
                    {
                        sbyte expwr = (sbyte)BasicClass.HexToInt(s.Substring(2, 2));
                        double reslt = 1 * Math.Pow(10, expwr);

                        scaleForRowA.Add(reslt);

                        string decodStringForPhysicalUnits =
                            decoderClassidG3.typeValuesForPhysicalUnits(
                                (int)BasicClass.HexToInt(
                                    s.Substring(6,
                                                2)));
                        string labelColoumn =
                            decodStringForPhysicalUnits.Split(new char[] { ',' })[0];
                        dgColoumnsForValue.Add(decodStringForPhysicalUnits);
                    }
                    if (dgColoumnsForValue.Count > 4)
                    {
                        string headerOne2 = gcProfil.Columns[1].Header.ToString();
                        headerOne2 = headerOne2.Split(new char[] { '(' })[0] + "(" + dgColoumnsForValue[1].Split(new char[] { ',' })[0] + " )";
                        gcProfil.Columns[1].Header = headerOne2;

                        string headerTwo2 = gcProfil.Columns[2].Header.ToString();
                        headerTwo2 = headerTwo2.Split(new char[] { '(' })[0] + "(" + dgColoumnsForValue[2].Split(new char[] { ',' })[0] + " )";
                        gcProfil.Columns[2].Header = headerTwo2;

                        string headerThree2 = gcProfil.Columns[3].Header.ToString();
                        headerThree2 = headerThree2.Split(new char[] { '(' })[0] + "(" + dgColoumnsForValue[3].Split(new char[] { ',' })[0] + " )";
                        gcProfil.Columns[3].Header = headerThree2;

                        string headerFour2 = gcProfil.Columns[4].Header.ToString();
                        headerFour2 = headerFour2.Split(new char[] { '(' })[0] + "(" + dgColoumnsForValue[4].Split(new char[] { ',' })[0] + " )";
                        gcProfil.Columns[4].Header = headerFour2;
                    }
                    else
                    {
                        System.Windows.MessageBox.Show(
                            "Не считан профиль масштаба для " + argument.obisCodScaleProfile +
                            "корректное декодирование невозможно ", "Внимание!!!");
                    }

                    listResultProfil.Clear();

                    listResultProfil = ClassFunctionDecoder.listValueProfil(rsresultAnalysis, scaleForRowA);
                    this.gcProfil.ItemsSource = listResultProfil;
                    argument.metosCircularProgressBar(0, 1);
                    flagThread = 0;


                    #endregion
                }
                catch (SystemException sex)
                {
                    MessageBox.Show(sex.Message + sex.Source + sex.StackTrace.ToString(), "LoadProfilePage");
                    argument.metosCircularProgressBar(0, 1);

                    // flagThread is still 1 in this catch, because it is only cleared at the end
                    // of the try, so a second message box follows the error before the flag is
                    // reset.
                    if (flagThread > 0)
                    {
                        MessageBox.Show("Поток на измерение уже запущен", "ВНИМАНИЕ!!!");
                        flagThread = 0;
                    }
                }
            });

        }

        private void BtnStopRead_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            string message = "Внимание остановить чтение профиля?";
            string messageBoxText = "Внимание данные не будут выведены!!!";

            MessageBoxButton button = MessageBoxButton.YesNo;
            MessageBoxImage icon = MessageBoxImage.Exclamation;

            // On Yes the current source is cancelled and the progress reset; flagThread is left
            // for the running continuation to clear when it sees the cancelled token.
            if (System.Windows.MessageBox.Show(message, messageBoxText, button, icon) == MessageBoxResult.Yes)
            {
                cancelTokenSource.Cancel();
                argument.metosCircularProgressBar(0, 1);
            };
        }
        #endregion Profil

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The graph gets whichever list is current, empty before any decoded read;
            // EnableWindowsFormsInterop is called before the WinForms control is placed into host.
            graphProfil1UC graphProfil1Uc = new graphProfil1UC(listResultProfil);
            Host.EnableWindowsFormsInterop();
            this.host.Child = graphProfil1Uc;
        }

        //Метод для инициализации массива нулевого профиля 07 01.00.99.02.00.255
        private void initialProfil(object sender, RoutedEventArgs e)
        {
            string message = "Внимание инициализировать профиль?";
            string messageBoxText = "Все значения профиля будут удалены!!!";

            MessageBoxButton button = MessageBoxButton.YesNo;
            MessageBoxImage icon = MessageBoxImage.Exclamation;

            //После ответа, если да установить переменную
            if (System.Windows.MessageBox.Show(message, messageBoxText, button, icon) == MessageBoxResult.No)
            {
                return;
            }
            // The grid is unbound and the log cleared before the command is sent, so old rows are
            // not shown after a clear.
            this.gcProfil.ItemsSource = null;
            argument.metodClearListBox();
            if (argument.supportCoonection() == 2)// если установить соединение не удалось
            {
                System.Windows.MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                return;
            }
            var task = new ClassTasks(argument.socket, argument.serialPort, argument.metodAddItemListBox, argument.clientAdress,
                                      argument.serverAdress, argument.metodAddAllItemListBox, argument.numberOfAttempts, argument.nextReading);

            List<string> command = new List<string>();
            string OBIS = argument.obisKodForValue;

            // convertToOBIScod(OBIS, 1) rewrites the code for the command string, while the
            // decoder lookup below keys on the unconverted dotted code.
            string strObis =  BasicClass.convertToOBIScod(OBIS,1);

            // One command "07,<converted OBIS>,01$00" is sent; this path neither checks nor sets
            // flagThread and does not drive the progress callback.
            command.Add("07," + strObis + ",01$00");

            // This uses the token of the last read. If that read was stopped, a fresh source is
            // made so this request is not issued with an already-cancelled token.
            if (token.IsCancellationRequested)
            {
                cancelTokenSource = new CancellationTokenSource();
                token = cancelTokenSource.Token;
            }
            var resultAs = task.executeFlowCmmandProfilAsync(command, token);
            var awaiter = resultAs.GetAwaiter();
            awaiter.OnCompleted(() =>
            {
                try
                {

                // An exception from GetResult or from decoding is caught and reported below.
                List<AnswerResult> rsO = awaiter.GetResult();

                // No answer means no message at all.
                if (rsO.Count == 0)
                {
                    return;
                }

                AbstraсtDecoderClass abstraсtDecoderClass =
                    fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox).
                        createSpecificCDecoder(0, 7);
                abstraсtDecoderClass.createAllDictionary();

                dgDecoderMetod dgMetod = null;

                // Selector 0 is passed here, while the reads pass 1 when decoding column codes.
                dgMetod = abstraсtDecoderClass.MetodDecoder("07,"+ OBIS + ",01",0);

                // A null delegate means no decoder is registered for that key, which the else
                // branch reports.
                if (dgMetod != null)
                {
                    string analasisData =
                        (dgMetod(BasicClass.massivByteToString(rsO[0].ReadAnswer)));

                    if (!string.IsNullOrEmpty(analasisData))
                    {
                        // Only the decoded result "00" counts as success; the record label is then
                        // set to "0", which the whole-profile read later parses as its record
                        // count.
                        if (analasisData == "00")
                        {
                            MessageBox.Show("Инициализация массива 07," + OBIS + ",01  выполнена");
                            this.BasisProfilUc.labelNumberRecordProfil.Content = "0";
                        }
                        else
                        {
                            // Any other non-empty result is reported as a failure; an empty result
                            // shows nothing.
                            MessageBox.Show("Инициализация массива 07," + OBIS + ",01 НЕ ВЫПОЛНЕНА");
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Декодер для 07," + OBIS + ",0100не определен", "ВНИМАНИЕ!!!");
                }
                }
                catch (SystemException sex)
                {
                    // Errors from GetResult or decoding are shown with their stack trace; the
                    // labels keep their previous values.
                    MessageBox.Show(sex.Message + sex.Source + sex.StackTrace.ToString(), "LoadProfilePage");
                }
                
               

            });
        }
    }
}
