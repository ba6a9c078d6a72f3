/*
 * Reads load, daily and monthly profile tables from a meter over the connection held in an
 * ArgumentListProfil, and shows them in five tabs, each with its own DataGrid and text box.
 * Selecting a tab writes that tab's data OBIS code, scale request and command-list delegate into
 * the shared argument. It then reads the period and record count for that object at once and wires
 * the tab's buttons to its handlers. Each tab offers a full read, a read by record numbers and a
 * read by date range: each builds a command list, runs it through
 * ClassTasks.executeFlowCmmandProfilAsync, and decodes the answers in a continuation on the UI
 * thread. One flagThread gate and one cancellation source serve all tabs, so only one read runs at
 * a time and every stop button cancels whichever read is current. Answers pass through
 * decoderClassid7 and ClassFunctionDecoder into column codes, flat values and scale coefficients,
 * which become grid rows and unit-bearing column headers.
 */
using DecoderLibrary;
using DefinitionLibrary;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Management;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using TPLLibrary;


namespace alsaVia
{
    /// <summary>
    /// Логика взаимодействия для ProfilMeasurementUC.xaml
    /// </summary>
    public partial class ProfilMeasurementUC : UserControl
    {
        /// <summary>
        /// Shared connection and command settings given by the creator. The tab selection handler
        /// overwrites its obisCodScaleProfile, obisKodForValue and metodListCommandProfil, so every
        /// later read uses the values of the tab chosen last, whatever button started it.
        /// </summary>
        ArgumentListProfil argument;

        /// <summary>
        /// Index of the tab chosen last, or -1 before the first selection. Only the selection
        /// handler writes it, and only that handler's branches read it.
        /// </summary>
        private int tSelectIndex = -1;

        /// <summary>
        /// Replaced with a fresh source at the start of each read. The stop buttons call Cancel on
        /// whatever instance is stored here, so a stop only reaches the read started most recently.
        /// </summary>
        CancellationTokenSource cancelTokenSource = new CancellationTokenSource();
        /// <summary>
        /// Token of the current source. It is passed to executeFlowCmmandProfilAsync and checked
        /// again in the continuation, which reads this field rather than a copy taken at start;
        /// flagThread keeps a second read from replacing it while one is in flight.
        /// </summary>
        CancellationToken token;

        /// <summary>
        /// Integer from the answer whose command description has "04" as its third field, stored
        /// when a tab is selected, or -1 when that answer decoded to an empty string. Every
        /// date-range handler divides the chosen span by it, whichever tab set it last.
        /// </summary>
        private int periodIntegration;

        /// <summary>
        /// Gate for the whole control: 1 while a read is in flight, 0 otherwise. Each read handler
        /// refuses to start while it is above 0 and sets it to 1 just before awaiting. Each exit of
        /// the continuation sets it back to 0: success, cancellation, empty answer or exception.
        /// </summary>
        int flagThread;
        /// <summary>
        /// Set to 1 when the mouse button goes down on a stop button. Tab setup, read start and
        /// read end set it back to 0. Only the tab MouseLeave handlers read it, together with
        /// flagThread, to decide whether to warn.
        /// </summary>
        int stopThread;

        /// <summary>
        /// Parameterless constructor. argument stays null here, and the selection handler and every
        /// read handler dereference argument.
        /// </summary>
        public ProfilMeasurementUC()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Main constructor. It receives the connection and command settings that every read on
        /// this control uses.
        /// </summary>
        public ProfilMeasurementUC(ArgumentListProfil  argument)
        {
            InitializeComponent();
            this.argument = argument;
            // Set after argument is assigned. When this changes the selection,
            // tbcProfil_SelectionChanged runs and reads argument to set up tab 0, so the settings
            // must already be in place.
            this.tbcProfil1.SelectedIndex = 0;

        }

        /// <summary>
        /// Sets up the tab just chosen. It writes the tab's OBIS codes and command-list delegate
        /// into argument, reads the profile's period and record count synchronously, shows them in
        /// that tab's labels and wires its buttons. The read handlers refuse to run unless the
        /// period label holds something other than empty or "-1", so this handler is the only route
        /// that enables a tab's reads.
        /// </summary>
        private void tbcProfil_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Decoded period text. It stays empty when no answer's command description has "04" as
            // its third field. In that case periodIntegration keeps its old value and the label
            // gets "-1", or "" on the daily and monthly tabs.
            string periodInegr = string.Empty;

            // While a read is running, the tab setup is skipped so that its gate, token and
            // per-tab fields stay as that read set them.
            if (flagThread > 0)
            {
                return;
            }

            // Only one branch below can match, because each compares against a different index.
            // Any other index leaves argument and the buttons as they were.
            tSelectIndex = this.tbcProfil1.SelectedIndex;

            // Tab 0: the first load profile. Its data object is 01.00.99.01.00.255 and its command
            // list comes from ClassDataString.paramProfileLoad.
            if (tSelectIndex == 0)
            {
                //Сбрасываем поток на измерение и информирование о его продолжительности
               flagThread = 0;
               stopThread = 0;
               

               // Scale request in class,OBIS,field form. The read handlers later select the scale
               // answers with this same string, so the request text and this value must stay
               // identical.
               argument.obisCodScaleProfile = "07,01.00.94.07.04.255,02";

               
               // Data object of this tab. listResultReadID7atr4atr7 below builds its requests from
               // this value, so it has to be set before that call.
               argument.obisKodForValue= ("01.00.99.01.00.255");
        
               BasisProfilUc.LabelOBISProfil.Content = ("01.00.99.01.00.255");

               // Stored as a delegate, not a list. Each read calls it to get the opening commands
               // of its request list and then appends its own requests.
               argument.metodListCommandProfil = ClassDataString.paramProfileLoad;

               // Splitting on commas gives class, OBIS code and field. For
               // "07,01.00.94.07.04.255,02", element 1 is "01.00.94.07.04.255", the code shown as
               // the scale object.
               string[] destr1 = argument.obisCodScaleProfile.Split(',');
               BasisProfilUc.LabelOBISProfilOK.Content = (destr1[1]);

               string strregP=string.Empty;

               // Runs the attribute requests for obisKodForValue and uses the answers right here,
               // on the thread that raised the selection change. Each answer is sorted by the
               // description of the command that produced it, not by its position in the list.
               foreach(AnswerResult r in this.listResultReadID7atr4atr7())
               {
                    // describCommand uses the same class,OBIS,field form as the request strings,
                    // so element 2 names the field the answer belongs to.
                    string[] destr = r.WtriteCommand.describCommand.Split(',');

                    // Descriptions with fewer than three fields are skipped instead of indexed,
                    // which would otherwise throw.
                    if (destr.Length >= 3)
                    {
                        // Field "04": the decoded text is taken as the integration period. If
                        // several answers carry "04", the last one processed wins.
                        if (destr[2] == "04")
                        {
                            // The same analysis07_XX_04 decoder handles both the "04" and the "07"
                            // answers. It receives the answer bytes as a string from
                            // massivByteToString.
                            periodInegr = decoderClassid7.analysis07_XX_04(BasicClass.massivByteToString(r.ReadAnswer));
                            if (!string.IsNullOrEmpty(periodInegr))
                            {
                               // Convert.ToInt32 throws FormatException for non-numeric text.
                               // Nothing in this handler catches it, so the exception leaves the
                               // selection handler.
                               periodIntegration = Convert.ToInt32(periodInegr);
                               analusisPeriodIntegr(periodInegr);
 
                            }
                            else { periodIntegration = -1; }
                        }
                        // Field "07": the decoded text is kept as the record count. The full-read
                        // handler later parses it into Tasks.maxRecord.
                        if (destr[2] == "07")
                        {
                            strregP = decoderClassid7.analysis07_XX_04(BasicClass.massivByteToString(r.ReadAnswer));

                        }
                    }
               }
               //Вывод количество записей профиля
               BasisProfilUc.labelNumberRecordProfil.Content = strregP;
               //Вывод периода интегрирования 
               
               Label l = new Label();
               l.Margin=new  Thickness(2, 2, 2, 2);

               if (!string.IsNullOrEmpty(periodInegr))
               {
                   l.Content=  BasicClass.periodOfIntegration(Convert.ToInt32(periodInegr));

               } else {l.Content="-1";}

               if (!string.IsNullOrEmpty(periodInegr))
               {
                   // Shows the period as formatted by BasicClass.periodOfIntegration, or "-1" when
                   // none was decoded. The read handlers treat "-1" and empty as "period not
                   // known" and return at once.
                   BasisProfilUc.labelPeriodIntegrir.Content = BasicClass.periodOfIntegration(Convert.ToInt32(periodInegr));
               }
               else BasisProfilUc.labelPeriodIntegrir.Content = "-1";

              
                //Обработка кнопки полного считывания профиля мгновенных значений
               this.BasisProfilUc.btnReadAttribut2.Click -= Btn_Read_Attribut2_OnClick;
               // Removing before adding keeps exactly one subscription however often the tab is
               // reselected. Removing a handler that was never added does nothing.
               this.BasisProfilUc.btnReadAttribut2.Click += Btn_Read_Attribut2_OnClick;
                //Обработка кнопки селективного считывания с указанием начального и конечного номера записи
               this.BasisProfilUc.btnSelectiveRecord.Click -= btnSelectiveRecord_OnClick;
               this.BasisProfilUc.btnSelectiveRecord.Click += btnSelectiveRecord_OnClick;
                //Обработка кнопки селективного считывания диапазон даты
               this.BasisProfilUc.btnSelectiveDateTimeRecord.Click -= btnSelectiveData_OnClick;
               this.BasisProfilUc.btnSelectiveDateTimeRecord.Click += btnSelectiveData_OnClick;

               this.BasisProfilUc.btnStopREad.Click -= BtnStopRead_Click;
               // Click on stop asks for confirmation and then cancels the current read through
               // cancelTokenSource.
               this.BasisProfilUc.btnStopREad.Click += BtnStopRead_Click;

               this.BasisProfilUc.btnStopREad.PreviewMouseLeftButtonDown-= BtnStopREad_PreviewMouseLeftButtonDown;
               // PreviewMouseLeftButtonDown fires on the press, before Click. It only marks
               // stopThread, so the MouseLeave warnings stop even if the user then answers No.
               this.BasisProfilUc.btnStopREad.PreviewMouseLeftButtonDown+= BtnStopREad_PreviewMouseLeftButtonDown;
            
            }

            // Tab 1: the second load profile, object 01.00.99.02.00.255, with its list from
            // paramProfileLoad1. Otherwise it runs the same steps as tab 0, using BasisProfilUc1
            // and the X handlers.
            if (tSelectIndex == 1)
            {

                //Сбрасываем поток на измерение и информирование о его продолжительности
                flagThread = 0;
                stopThread = 0;



                // Same scale request as tabs 0 and 2, so all three load profiles take their
                // scalers from one object.
                argument.obisCodScaleProfile = "07,01.00.94.07.04.255,02";


                argument.obisKodForValue = ("01.00.99.02.00.255");

                BasisProfilUc1.LabelOBISProfil.Content = ("01.00.99.02.00.255");
                // Each tab stores its own list delegate, so a read started on this tab begins with
                // paramProfileLoad1's commands.
                argument.metodListCommandProfil = ClassDataString.paramProfileLoad1;

                string[] destr1 = argument.obisCodScaleProfile.Split(',');
                BasisProfilUc1.LabelOBISProfilOK.Content = (destr1[1]);

                string strregP = string.Empty; 

                // Attribute read for 01.00.99.02.00.255. Answers are sorted by the third field of
                // their command description, exactly as for tab 0.
                foreach (AnswerResult r in this.listResultReadID7atr4atr7())
                {
                    string[] destr = r.WtriteCommand.describCommand.Split(',');

                    if (destr.Length >= 3)
                    {
                        if (destr[2] == "04")
                        {
                            periodInegr = decoderClassid7.analysis07_XX_04(BasicClass.massivByteToString(r.ReadAnswer));
                            if (!string.IsNullOrEmpty(periodInegr))
                            {
                                // Overwrites the shared periodIntegration. After this tab is
                                // selected, every date-range read uses this profile's period.
                                periodIntegration = Convert.ToInt32(periodInegr);
                                analusisPeriodIntegr(periodInegr);
                                
                            }
                            else { periodIntegration = -1; }
                        }
                        if (destr[2] == "07")
                        {
                            strregP = decoderClassid7.analysis07_XX_04(BasicClass.massivByteToString(r.ReadAnswer));

                        }
                    }
                }
                //Вывод количество записей профиля
                BasisProfilUc1.labelNumberRecordProfil.Content = strregP;
                //Вывод периода интегрирования 
               
                Label l = new Label();
                l.Margin = new Thickness(2, 2, 2, 2);

                if (!string.IsNullOrEmpty(periodInegr))
                {
                    l.Content = BasicClass.periodOfIntegration(Convert.ToInt32(periodInegr));

                }
                else { l.Content = "-1"; }

                if (!string.IsNullOrEmpty(periodInegr))
                {
                    // Fills the label that the X handlers check before reading. With no decoded
                    // period it becomes "-1", and all three reads on this tab stay disabled.
                    BasisProfilUc1.labelPeriodIntegrir.Content = BasicClass.periodOfIntegration(Convert.ToInt32(periodInegr));
                }
                else BasisProfilUc1.labelPeriodIntegrir.Content = "-1";


                //Обработка кнопки полного считывания профиля мгновенных значений
                this.BasisProfilUc1.btnReadAttribut2.Click -= Btn_Read_Attribut2X_OnClick;
                // Tab 1's full read goes to Btn_Read_Attribut2X_OnClick, which decodes into
                // gcProfil1 and txbAttribut1.
                this.BasisProfilUc1.btnReadAttribut2.Click += Btn_Read_Attribut2X_OnClick;
                //Обработка кнопки селективного считывания с указанием начального и конечного номера записи
                this.BasisProfilUc1.btnSelectiveRecord.Click -= this.btnSelectiveRecordX_OnClick;
                this.BasisProfilUc1.btnSelectiveRecord.Click += this.btnSelectiveRecordX_OnClick;
                //Обработка кнопки селективного считывания диапазон даты
                this.BasisProfilUc1.btnSelectiveDateTimeRecord.Click -= this.btnSelectiveDataX_OnClick;
                this.BasisProfilUc1.btnSelectiveDateTimeRecord.Click += this.btnSelectiveDataX_OnClick;

                this.BasisProfilUc1.btnStopREad.Click -= this.BtnStopReadX_Click;
                // BtnStopReadX_Click cancels through the same cancelTokenSource field that the
                // other tabs use.
                this.BasisProfilUc1.btnStopREad.Click += this.BtnStopReadX_Click;

                this.BasisProfilUc1.btnStopREad.PreviewMouseLeftButtonDown -= BtnStopREad_PreviewMouseLeftButtonDown;
                // Tab 1 reuses the tab 0 press handler. Both only set stopThread.
                this.BasisProfilUc1.btnStopREad.PreviewMouseLeftButtonDown += BtnStopREad_PreviewMouseLeftButtonDown;

            }

            // Tab 2: the third load profile, object 01.00.99.03.00.255, with its list from
            // paramProfileLoad2. It is wired to the Y handlers, gcProfil2 and txbAttribut2.
            if (tSelectIndex == 2)
            {
                //Сбрасываем поток на измерение и информирование о его продолжительности
                flagThread = 0;
                stopThread = 0;

                argument.obisCodScaleProfile = "07,01.00.94.07.04.255,02";


                argument.obisKodForValue = ("01.00.99.03.00.255");

                BasisProfilUc2.LabelOBISProfil.Content = ("01.00.99.03.00.255");
                // Delegate for this profile's full-read commands. Every read on this tab calls it
                // at start.
                argument.metodListCommandProfil = ClassDataString.paramProfileLoad2;

                string[] destr1 = argument.obisCodScaleProfile.Split(',');
                BasisProfilUc2.LabelOBISProfilOK.Content = (destr1[1]);
                string strregP = string.Empty; 
                // Attribute read for 01.00.99.03.00.255, parsed into period and record count as on
                // the other tabs.
                foreach (AnswerResult r in this.listResultReadID7atr4atr7())
                {
                    string[] destr = r.WtriteCommand.describCommand.Split(',');

                    if (destr.Length >= 3)
                    {
                        if (destr[2] == "04")
                        {
                            periodInegr = decoderClassid7.analysis07_XX_04(BasicClass.massivByteToString(r.ReadAnswer));
                            if (!string.IsNullOrEmpty(periodInegr))
                            {
                                // Stores the period for the Y date-range read. A period that
                                // decodes to empty sets periodIntegration to -1, which that read
                                // rejects.
                                periodIntegration = Convert.ToInt32(periodInegr);
                                analusisPeriodIntegr(periodInegr);
                                
                            }
                            else { periodIntegration = -1; }
                        }
                        if (destr[2] == "07")
                        {
                            strregP = decoderClassid7.analysis07_XX_04(BasicClass.massivByteToString(r.ReadAnswer));

                        }
                    }
                }
                //Вывод количество записей профиля
                BasisProfilUc2.labelNumberRecordProfil.Content = strregP;
                //Вывод периода интегрирования 

                Label l = new Label();
                l.Margin = new Thickness(2, 2, 2, 2);

                if (!string.IsNullOrEmpty(periodInegr))
                {
                    l.Content = BasicClass.periodOfIntegration(Convert.ToInt32(periodInegr));

                }
                else { l.Content = "-1"; }

                if (!string.IsNullOrEmpty(periodInegr))
                {
                    // The Y handlers check this label before every read.
                    BasisProfilUc2.labelPeriodIntegrir.Content = BasicClass.periodOfIntegration(Convert.ToInt32(periodInegr));
                }
                else BasisProfilUc2.labelPeriodIntegrir.Content = "-1";


                //Обработка кнопки полного считывания профиля мгновенных значений
                this.BasisProfilUc2.btnReadAttribut2.Click -= Btn_Read_Attribut2Y_OnClick;
                // Tab 2's full read goes to Btn_Read_Attribut2Y_OnClick.
                this.BasisProfilUc2.btnReadAttribut2.Click += Btn_Read_Attribut2Y_OnClick;
                //Обработка кнопки селективного считывания с указанием начального и конечного номера записи
                this.BasisProfilUc2.btnSelectiveRecord.Click -= this.btnSelectiveRecordY_OnClick;
                this.BasisProfilUc2.btnSelectiveRecord.Click += this.btnSelectiveRecordY_OnClick;
                //Обработка кнопки селективного считывания диапазон даты
                this.BasisProfilUc2.btnSelectiveDateTimeRecord.Click -= this.btnSelectiveDataY_OnClick;
                this.BasisProfilUc2.btnSelectiveDateTimeRecord.Click += this.btnSelectiveDataY_OnClick;

                this.BasisProfilUc2.btnStopREad.Click -= this.BtnStopReadY_Click;
                this.BasisProfilUc2.btnStopREad.Click += this.BtnStopReadY_Click;

                this.BasisProfilUc2.btnStopREad.PreviewMouseLeftButtonDown -= BtnStopREad_PreviewMouseLeftButtonDown2;
                // Tab 2 has its own press handler, which sets stopThread to 1 like the others.
                this.BasisProfilUc2.btnStopREad.PreviewMouseLeftButtonDown += BtnStopREad_PreviewMouseLeftButtonDown2;

            }

            // Tab 3: the daily profile, object 01.00.98.02.00.255, with scale object
            // 01.00.94.07.02.255 and list paramDailyProfile. Unlike tabs 0 to 2, a missing period
            // leaves the label empty instead of "-1"; the read handlers reject both the same way.
            if (tSelectIndex == 3)
            {
                //Сбрасываем поток на измерение и информирование о его продолжительности
                flagThread = 0;
                stopThread = 0;

                // The daily profile has its own scale object. The D read handlers request this
                // code as a literal and then search with argument.obisCodScaleProfile, so both
                // texts must stay the same for the scale answers to be found.
                argument.obisCodScaleProfile = "07,01.00.94.07.02.255,02";

               
                argument.obisKodForValue = ("01.00.98.02.00.255");

                BasisProfilUcD.LabelOBISProfil.Content = ("01.00.98.02.00.255");
                // Daily reads start from paramDailyProfile's command list.
                argument.metodListCommandProfil = ClassDataString.paramDailyProfile;

                string[] destr1 = argument.obisCodScaleProfile.Split(',');
                BasisProfilUcD.LabelOBISProfilOK.Content = (destr1[1]);

                periodInegr = string.Empty;
                string strregP=string.Empty; 
                // Attribute read for the daily object. Its "07" answer becomes the record count
                // that the D full and record-number reads use as maxRecord.
                foreach (AnswerResult r in this.listResultReadID7atr4atr7())
                {
                    string[] destr = r.WtriteCommand.describCommand.Split(',');

                    if (destr.Length >= 3)
                    {
                        if (destr[2] == "04")
                        {
                            periodInegr = decoderClassid7.analysis07_XX_04(BasicClass.massivByteToString(r.ReadAnswer));
                            if (!string.IsNullOrEmpty(periodInegr))
                            {
                                // The daily period also lands in the shared periodIntegration used
                                // by the D date-range read.
                                periodIntegration = Convert.ToInt32(periodInegr);
                                analusisPeriodIntegr(periodInegr);
                                
                            }
                            else { periodIntegration = -1; }
                        }
                        if (destr[2] == "07")
                        {
                           strregP = decoderClassid7.analysis07_XX_04(BasicClass.massivByteToString(r.ReadAnswer));

                        }
                    }
                }

                // Shows the decoded record count. An empty string here later makes Convert.ToInt32
                // throw in the D read handlers, which report the error and stop.
                BasisProfilUcD.labelNumberRecordProfil.Content = strregP;
                //Вывод периода интегрирования 
                if (!string.IsNullOrEmpty(periodInegr))
                {
                    BasisProfilUcD.labelPeriodIntegrir.Content = BasicClass.periodOfIntegration(Convert.ToInt32(periodInegr));

                }
                else BasisProfilUcD.labelPeriodIntegrir.Content = "";

                //Обработка кнопки полного считывания профиля мгновенных значений
                this.BasisProfilUcD.btnReadAttribut2.Click -= Btn_Read_Attribut2D_OnClick;
                // The daily full read goes to Btn_Read_Attribut2D_OnClick, which uses the Month
                // decoders and nine-column headers.
                this.BasisProfilUcD.btnReadAttribut2.Click += Btn_Read_Attribut2D_OnClick;
                //Обработка кнопки селективного считывания с указанием начального и конечного номера записи
                this.BasisProfilUcD.btnSelectiveRecord.Click -= this.btnSelectiveRecordD_OnClick;
                this.BasisProfilUcD.btnSelectiveRecord.Click += this.btnSelectiveRecordD_OnClick;
                //Обработка кнопки селективного считывания диапазон даты
                this.BasisProfilUcD.btnSelectiveDateTimeRecord.Click -= this.btnSelectiveDataD_OnClick;
                this.BasisProfilUcD.btnSelectiveDateTimeRecord.Click += this.btnSelectiveDataD_OnClick;

                this.BasisProfilUcD.btnStopREad.Click -= this.BtnStopReadD_Click;
                this.BasisProfilUcD.btnStopREad.Click += this.BtnStopReadD_Click;

                this.BasisProfilUcD.btnStopREad.PreviewMouseLeftButtonDown -= BtnStopREad_PreviewMouseLeftButtonDown1;
                // Daily tab's press handler; it sets stopThread like the rest.
                this.BasisProfilUcD.btnStopREad.PreviewMouseLeftButtonDown += BtnStopREad_PreviewMouseLeftButtonDown1;
            }

            // Tab 4: the monthly profile, object 01.00.98.01.00.255, with scale object
            // 01.00.94.07.01.255 and list paramMonthProfile. It is wired to the M handlers,
            // gcProfilM and txbAttributM.
            if (tSelectIndex == 4)
            {
                //Сбрасываем поток на измерение и информирование о его продолжительности
                flagThread = 0;
                stopThread = 0;

                // The M read handlers request this monthly scale code as a literal, and that text
                // must match this value.
                argument.obisCodScaleProfile = "07,01.00.94.07.01.255,02";


                argument.obisKodForValue = ("01.00.98.01.00.255");

                BasisProfilUcM.LabelOBISProfil.Content = ("01.00.98.01.00.255");
                // Monthly reads start from paramMonthProfile's command list.
                argument.metodListCommandProfil = ClassDataString.paramMonthProfile;

                string[] destr1 = argument.obisCodScaleProfile.Split(',');
                BasisProfilUcM.LabelOBISProfilOK.Content = (destr1[1]);

                periodInegr = string.Empty;
                string strregP = string.Empty; 
                // Attribute read for the monthly object. Its period feeds the M date-range read,
                // and its record count feeds the M full and record-number reads.
                foreach (AnswerResult r in this.listResultReadID7atr4atr7())
                {
                    string[] destr = r.WtriteCommand.describCommand.Split(',');

                    if (destr.Length >= 3)
                    {
                        if (destr[2] == "04")
                        {
                            periodInegr = decoderClassid7.analysis07_XX_04(BasicClass.massivByteToString(r.ReadAnswer));
                            if (!string.IsNullOrEmpty(periodInegr))
                            {
                                periodIntegration = Convert.ToInt32(periodInegr);
                                analusisPeriodIntegr(periodInegr);
                                
                            }
                            else { periodIntegration = -1; }
                        }
                        if (destr[2] == "07")
                        {
                            strregP = decoderClassid7.analysis07_XX_04(BasicClass.massivByteToString(r.ReadAnswer));

                        }
                    }
                }
                //Вывод количество записей профиля
                BasisProfilUcM.labelNumberRecordProfil.Content = strregP;
                //Вывод периода интегрирования 
                if (!string.IsNullOrEmpty(periodInegr))
                {
                    // Formatted monthly period; the M handlers require this label to be non-empty.
                    BasisProfilUcM.labelPeriodIntegrir.Content = BasicClass.periodOfIntegration(Convert.ToInt32(periodInegr));

                }
                else BasisProfilUcM.labelPeriodIntegrir.Content = "";

                //Обработка кнопки полного считывания профиля мгновенных значений
                this.BasisProfilUcM.btnReadAttribut2.Click -= Btn_Read_Attribut2M_OnClick;
                // The monthly full read goes to Btn_Read_Attribut2M_OnClick.
                this.BasisProfilUcM.btnReadAttribut2.Click += Btn_Read_Attribut2M_OnClick;
                //Обработка кнопки селективного считывания с указанием начального и конечного номера записи
                this.BasisProfilUcM.btnSelectiveRecord.Click -= this.btnSelectiveRecordM_OnClick;
                this.BasisProfilUcM.btnSelectiveRecord.Click += this.btnSelectiveRecordM_OnClick;
                //Обработка кнопки селективного считывания диапазон даты
                this.BasisProfilUcM.btnSelectiveDateTimeRecord.Click -= this.btnSelectiveDataM_OnClick;
                this.BasisProfilUcM.btnSelectiveDateTimeRecord.Click += this.btnSelectiveDataM_OnClick;

                this.BasisProfilUcM.btnStopREad.Click -= this.BtnStopReadM_Click;
                this.BasisProfilUcM.btnStopREad.Click += this.BtnStopReadM_Click;

                this.BasisProfilUcM.btnStopREad.PreviewMouseLeftButtonDown -= BtnStopREad_PreviewMouseLeftButtonDown3;
                // Monthly tab's press handler; it sets stopThread like the rest.
                this.BasisProfilUcM.btnStopREad.PreviewMouseLeftButtonDown += BtnStopREad_PreviewMouseLeftButtonDown3;
            }

        }

        /// <summary>
        /// Press handler on the monthly tab's stop button. It records that a stop was asked for,
        /// which silences the MouseLeave warnings until the next read or tab setup resets
        /// stopThread.
        /// </summary>
        private void BtnStopREad_PreviewMouseLeftButtonDown3(object sender, MouseButtonEventArgs e)
        {
           
            this.stopThread = 1;
        }

        /// <summary>
        /// Press handler on the daily tab's stop button, with the same effect as the others.
        /// </summary>
        private void BtnStopREad_PreviewMouseLeftButtonDown1(object sender, MouseButtonEventArgs e)
        {
            this.stopThread = 1;
        }

        /// <summary>
        /// Press handler on tab 2's stop button.
        /// </summary>
        private void BtnStopREad_PreviewMouseLeftButtonDown2(object sender, MouseButtonEventArgs e)
        {
            this.stopThread = 1;
        }

        /// <summary>
        /// Press handler shared by the stop buttons of tabs 0 and 1.
        /// </summary>
        private void BtnStopREad_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.stopThread = 1;
        }

        /// <summary>
        /// Queues metod on this control's dispatcher. It runs later on the UI thread, and the
        /// caller does not wait for it.
        /// </summary>
        void InvokeMethod()
        {
            Dispatcher.BeginInvoke(new dgConnectDisconnect(this.metod));
        }

        /// <summary>
        /// Sets argument for object 01.00.99.02.00.255 with the paramProfileLoad list, and shows a
        /// new Profil1UC built from argument in GridProfil1. It writes the shared argument fields,
        /// so reads started afterward see these values until the next tab selection rewrites them.
        /// </summary>
        void metod()
        {
            
            argument.obisCodScaleProfile = "07,01.00.94.07.04.255,02";

            argument.obisKodForValue = ("01.00.99.02.00.255");

            argument.metodListCommandProfil = ClassDataString.paramProfileLoad;

            Profil1UC newProfile = new Profil1UC(argument);

            newProfile.BasisProfilUc.LabelOBISProfil.Content = ("01.00.99.02.00.255");

            // Guarded removal: only the first child is taken out, and only when there is one,
            // before the new control is added.
            if (this.GridProfil1.Children.Count > 0)
            {
               this.GridProfil1.Children.RemoveAt(0);

            }
            this.GridProfil1.Children.Add(newProfile);
            
        }

        /// <summary>
        /// Builds and runs the attribute requests for argument.obisKodForValue and returns the raw
        /// answers once the flow has produced them. The selection handler then sorts those answers
        /// by the third field of each command description.
        /// </summary>
        private List<AnswerResult> listResultReadID7atr4atr7()
        {
            List<AnswerResult> ansR = new List<AnswerResult>();

            // A fresh ClassTasks per call, built from the socket, serial port, list-box callbacks,
            // addresses, attempt count and nextReading held in argument.
            ClassTasks Tasks = new ClassTasks(argument.socket, argument.serialPort,
            argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
            argument.numberOfAttempts, argument.nextReading);

            List<string> listCommand = new List<string>();
            // Request lines come from paramProfileA47tr for the current object, so
            // argument.obisKodForValue must already hold the selected tab's code.
            List<string> paramList = ClassDataString.paramProfileA47tr(argument.obisKodForValue);

            List<stCommand> listCommandst = new List<stCommand>();

            foreach (string line in paramList)
            {
                // Формируем СОМ
                stCommand commandst = stCommand.createStCommand(line, 1);
                // createStCommand is called with 1 for every line, as in all the read handlers.
                listCommandst.Add(commandst);
            }

            // Builds Command objects for the connection from the parsed lines,
            // BasicClass.lastByteTypeFrame and the client and server addresses.
            List<Command> allCommands = CreateCommnadHDLC.createCommandForConnection(listCommandst, BasicClass.lastByteTypeFrame,
                        argument.clientAdress, argument.serverAdress);

            // Returns whatever the flow produced. An empty list leaves the caller's loop with
            // nothing to parse, so its period label ends up "-1" or empty.
            return Tasks.executeFlowCmmand(allCommands);
        }

        private void analusisPeriodIntegr(string x)
        {
        }


        private void tbcProfil_lectionChanged(object sender, SelectionChangedEventArgs e)
        {
           
        }

        private async void Btn_Read_Attribut2_OnClick(object sender, RoutedEventArgs e)
        {
            // Marks the click handled so it does not bubble to enclosing elements. This is the
            // full read of tab 0: it checks the label and the gate, prepares ClassTasks sized by
            // the record count, sends the tab's list plus a buffer read and a scale read, and
            // decodes into gcProfil.
            e.Handled = true;

            //Проверка инициализации периода интегрирования
            if (string.IsNullOrEmpty(this.BasisProfilUc.labelPeriodIntegrir.Content.ToString()) || this.BasisProfilUc.labelPeriodIntegrir.Content.ToString() == "-1")
            {
                //Обнуляем индикатор выполнения
                argument.metosCircularProgressBar.Invoke(0, 1);
                // Returns without a message; the user only sees the progress indicator reset.
                return;
            }

            // One gate for all tabs: a read running on any tab blocks this one.
            if (flagThread > 0)
            {
                MessageBox.Show("Поток на измерение уже запущен", "ВНИМАНИЕ!!!");
                return;
            }

            // New source for this read. Any earlier source is dropped, so from here on the stop
            // button reaches only this read.
            cancelTokenSource = new CancellationTokenSource();
            token = cancelTokenSource.Token;  

           

            // The progress callback gets (0, 1) before starting and again on every exit of the
            // continuation.
            argument.metosCircularProgressBar.Invoke(0, 1);
            
            // Clears the grid before reading, so a failed or cancelled read leaves it empty
            // instead of showing older rows.
            gcProfil.ItemsSource = null;
            argument.metodClearListBox.Invoke();

            // supportCoonection returning 2 ends the click with a message. flagThread is still 0
            // here, so nothing needs resetting.
            if (argument.supportCoonection.Invoke() == 2)
            {
                MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                return;
            }

           

            // One ClassTasks per read, built from the connection settings in argument.
            ClassTasks Tasks = new ClassTasks(argument.socket, argument.serialPort,
        argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
             argument.numberOfAttempts, argument.nextReading);

            try
            {
                // maxRecord comes from the record count label filled on tab selection, so "12"
                // gives 12. An empty or non-numeric label makes Convert.ToInt32 throw; that is
                // reported and ends the click before flagThread is raised.
                Tasks.maxRecord = Convert.ToInt32(this.BasisProfilUc.labelNumberRecordProfil.Content.ToString());
            }
            catch (System.SystemException ex)
            {
                MessageBox.Show(ex.Source + ex.Source + ex.StackTrace.ToString());
                return;
            }

            // ClassTasks reports progress through the same callback that this handler resets.
            Tasks.CircularProgress = argument.metosCircularProgressBar;

            List<string> listCommand = new List<string>();
            // Starts from the tab's delegate list, paramProfileLoad for this tab, and appends two
            // requests to it.
            listCommand = argument.metodListCommandProfil();

            // Buffer request in class,OBIS,field form, "07,01.00.99.01.00.255,02" on this tab. Its
            // answers are found later through the capture key derived for this object.
            listCommand.Add("07," + argument.obisKodForValue + ",02");

            // Scale request. Its answers are found later through argument.obisCodScaleProfile,
            // which the selection handler set to this same text.
            listCommand.Add("07,01.00.94.07.04.255,02");

            List<stCommand> listCommandst = new List<stCommand>();

            foreach (string cmd in listCommand)
            {
                // Формируем СОМ
                stCommand commandst = stCommand.createStCommand(cmd, 1);
                listCommandst.Add(commandst);
            }

            // The gate goes up only now, after every check that can return, so an early return
            // never leaves it stuck at 1.
            flagThread = 1;
            stopThread = 0;

            // ContinueWith with the UI scheduler runs the lambda on the UI thread, where it may
            // touch the grid and text box. Awaiting the continuation keeps this handler pending
            // until decoding ends.
            await Tasks.executeFlowCmmandProfilAsync(listCommand,token).ContinueWith(antecedent =>
            {
                try
                {
                    List<resultRead> rezultRead = new List<resultRead>();

                    // GetResult returns the answers, or rethrows the read task's own exception if
                    // it faulted or was cancelled; the catch below then handles it.
                    List<AnswerResult> listRead = antecedent.GetAwaiter().GetResult();

                    // Cancellation wins even when the read finished with data: nothing is decoded
                    // or shown.
                    if (token.IsCancellationRequested)
                    {
                        argument.metosCircularProgressBar.Invoke(0, 1);
                        flagThread = 0;
                        return; 
                    }


                    // Нет ответа
                    if (listRead.Count == 0)
                    {
                        // An empty answer list resets the indicator and both flags and shows
                        // nothing.
                        argument.metosCircularProgressBar.Invoke(0, 1);
                        flagThread = 0;
                        stopThread = 0;

                        return;
                    }

                   
                    List<string> listVa = new List<string>();
                    List<string> masOcod = new List<string>();

                    // classid7 turns the raw answers into description strings, from which the two
                    // OBIS keys below are derived.
                    List<string> decoder = decoderClassid7.classid7(listRead);

                    string keyBaseObks = string.Empty;
                    string keyCaptureObks = string.Empty;

                    // Key of the answers that list the profile's columns.
                    keyBaseObks = decoderClassid7.obisKodNameColumns(decoder);
                    // Key of the answers that carry the profile's rows, derived for the object
                    // this tab reads.
                    keyCaptureObks = decoderClassid7.obisCaptureValue(decoder, argument.obisKodForValue);

                    // Picks from all answers those that belong to keyBaseObks.
                    List<AnswerResult> answerResNames = BasicClass.listAnswerResultObisKod(listRead, keyBaseObks);

                    // Decoder from the factory for arguments (0, 7), handed the list-box callback
                    // for its output.
                    AbstraсtDecoderClass instDecoder = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox).createSpecificCDecoder(0, 7);
                    // The dictionaries are built before MetodDecoder is asked for a decoding
                    // function.
                    instDecoder.createAllDictionary();

                    //Декодируем данные
                    foreach (AnswerResult res in answerResNames)
                    {
                        // MetodDecoder(keyBaseObks, 1) returns a function that is applied to each
                        // answer's bytes as a string, giving one decoded string per answer.
                        string readStr = instDecoder.MetodDecoder(keyBaseObks, 1).Invoke(BasicClass.massivByteToString(res.ReadAnswer));
                        listVa.Add(readStr);

                    }

                    List<string> packListVa = new List<string>();

                    foreach (string line in listVa)
                    {
                        // Each decoded string holds several entries separated by '$'. Each entry
                        // is reduced to a column code by obisCodColumnsProfil, and empty results
                        // are dropped.
                        string[] destr = line.Split(new char[] { '$' });

                        foreach (string lin in destr)
                        {
                            string packLin = ClassFunctionDecoder.obisCodColumnsProfil(lin);

                            if (!string.IsNullOrEmpty(packLin))
                            {
                                packListVa.Add(packLin);
                            }
                        }
                    }

                    // Column codes go to txbAttribut under a heading. The text box is only
                    // appended to, never cleared, so repeated reads pile up.
                    nameColumnsToTextBox(packListVa);

                    List<string> listPackDa = new List<string>();
                    // Row-carrying answers, selected by the capture key.
                    List<AnswerResult> answerResPack = BasicClass.listAnswerResultObisKod(listRead, keyCaptureObks);

                    List<string> packValue = new List<string>();

                    foreach (AnswerResult res in answerResPack)
                    {


                        // separationAnswer0702 extracts the packed row data from each answer.
                        string pack = ClassFunctionDecoder.separationAnswer0702(BasicClass.massivByteToString(res.ReadAnswer));

                        packValue.Add(pack);
                    }

                    List<string> listValue = new List<string>();

                    foreach (string line in packValue)
                    {

                        // Splits each packed block into values and flattens them into one list in
                        // answer order; listValueProfil regroups them into rows later.
                        List<string> listLin = ClassFunctionDecoder.separationValueColumnsLoadProfil(line);

                        listValue.AddRange(listLin);
                    }

                    //Читаем массив коэффициентов

                    List<AnswerResult> answerResPack1 = BasicClass.listAnswerResultObisKod(listRead, argument.obisCodScaleProfile);

                    // Scale answers, selected by obisCodScaleProfile, are split into one hex
                    // string per scaler entry.
                    List<string> packValue1 = new List<string>();

                    foreach (AnswerResult res in answerResPack1)
                    {
                        List<string> pack = ClassFunctionDecoder.seprationListValue(BasicClass.massivByteToString(res.ReadAnswer));

                        packValue1.AddRange(pack);
                    }

                    //Обработка коэффициентов
                    List<string> listMasStr = new List<string>();

                    List<string> listMasStrDec = new List<string>();

                    List<double> listMasStrCoef = new List<double>();

                    foreach (string res in packValue1)
                    {

                        // Characters 2-3 of each scaler entry are read as a signed byte exponent;
                        // if HexToInt gives 253 for them, the cast yields -3. An entry shorter
                        // than 8 characters makes Substring throw, and the catch reports it.
                        sbyte b = (sbyte)BasicClass.HexToInt(res.Substring(2, 2));

                        // The coefficient is 10 to that exponent: -3 gives 0.001 and 2 gives 100.
                        // listValueProfil applies them in entry order.
                        double coeff = (1 * Math.Pow(10, b));

                        listMasStrCoef.Add(coeff);

                        // Characters 6-7 are a unit code, which typeValuesForPhysicalUnits turns
                        // into comma-separated text. Its first field is the unit shown in the
                        // headers.
                        string lin = (decoderClassidG3.typeValuesForPhysicalUnits((int)BasicClass.HexToInt(res.Substring(6, 2))));
                        string[] destr = lin.Split(new char[] { ',' });

                        listMasStrDec.Add(lin);
                    }

                    // Headers of columns 1 to 4 use scaler entries 1 to 4, so at least five
                    // entries are needed. Column 0 and entry 0 are left as they are.
                    if (listMasStrDec.Count > 4)
                    { // сроим названия с учетом scale
                        string str0 = this.gcProfil.Columns[1].Header.ToString();
                        // Keeps the header text before the first '(' and appends the unit. A
                        // header "Energy (Wh)" with entry "kWh,x" becomes "Energy (kWh )".
                        // Rerunning replaces the unit part instead of stacking it.
                        str0 = str0.Split(new char[] { '(' })[0] + "(" + listMasStrDec[1].Split(new char[] { ',' })[0] + " )";
                        this.gcProfil.Columns[1].Header = str0;

                        string str1 = this.gcProfil.Columns[2].Header.ToString();
                        str1 = str1.Split(new char[] { '(' })[0] + "(" + listMasStrDec[2].Split(new char[] { ',' })[0] + " )";
                        this.gcProfil.Columns[2].Header = str1;

                        string str2 = this.gcProfil.Columns[3].Header.ToString();
                        str2 = str2.Split(new char[] { '(' })[0] + "(" + listMasStrDec[3].Split(new char[] { ',' })[0] + " )";
                        this.gcProfil.Columns[3].Header = str2;

                        string str3 = this.gcProfil.Columns[4].Header.ToString();
                        str3 = str3.Split(new char[] { '(' })[0] + "(" + listMasStrDec[4].Split(new char[] { ',' })[0] + " )";
                        this.gcProfil.Columns[4].Header = str3;
                    }
                    else
                    {
                        // Warns and carries on; the rows are still built with whatever
                        // coefficients were read.
                        MessageBox.Show("Не считан профиль масштаба для " + argument.obisCodScaleProfile + "корректное декодирование невозможно ", "Внимание!!!");

                    }


                    List<ResultAnswerProfil> resA = new List<ResultAnswerProfil>();
                    // listValueProfil pairs the flat value list with the coefficients to build the
                    // grid rows.
                    resA = ClassFunctionDecoder.listValueProfil(listValue, listMasStrCoef);
                    // Binding the new list replaces the rows that were cleared at the start.
                    gcProfil.ItemsSource = resA;

                    argument.metosCircularProgressBar.Invoke(0, 1);

                    // Gate back to 0 so another read can start. stopThread keeps its value on this
                    // path.
                    flagThread = 0;

                }
                catch (System.SystemException ex)
                {
                    // Any SystemException in decoding lands here, index and format errors
                    // included. The indicator and the gate are reset so the control stays usable.
                    MessageBox.Show(ex.Message + ex.Source + ex.StackTrace.ToString(), "LoadProfilePage");
                    argument.metosCircularProgressBar.Invoke(0, 1);
                    flagThread = 0;

                    return;
                }

               
            }, TaskScheduler.FromCurrentSynchronizationContext());               
        }

        /// <summary>
        /// Reads tab 0's profile between two record numbers typed by the user. Checks and gating
        /// match the full read. The buffer request carries both numbers in a selective form, and
        /// maxRecord is the width of the range.
        /// </summary>
        private async void btnSelectiveRecord_OnClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            //Проверка инициализации периода интегрирования
            if (string.IsNullOrEmpty(this.BasisProfilUc.labelPeriodIntegrir.Content.ToString()) || this.BasisProfilUc.labelPeriodIntegrir.Content.ToString() == "-1")
            {
                //Обнуляем индикатор выполнения
                argument.metosCircularProgressBar.Invoke(0, 1);
                return;
            }

            // Same control-wide gate as every other read.
            if (flagThread > 0)
            {
                MessageBox.Show("Поток на измерение уже запущен", "ВНИМАНИЕ!!!");
                return;
            }

            cancelTokenSource = new CancellationTokenSource();
            token = cancelTokenSource.Token; 

          
            argument.metosCircularProgressBar.Invoke(0, 1);

            int numberRecordBegin = 0;
            int numberRecordEnd = 0;

            try
            {
                // Both numbers come from text boxes. Empty or non-numeric text throws
                // FormatException, and a number beyond int range throws OverflowException; both
                // are reported before anything is sent.
                numberRecordBegin = System.Convert.ToInt32(this.BasisProfilUc.beginNumberRecord.Text);
                numberRecordEnd = System.Convert.ToInt32(this.BasisProfilUc.endNumberRecord.Text);
            }
            catch (System.SystemException ex)
            {
                MessageBox.Show(ex.Message + ex.Source + ex.StackTrace.ToString());
                return;

            }
           
            // Equal numbers pass; only a start above the end is refused.
            if (numberRecordBegin > numberRecordEnd)
            {
                MessageBox.Show("Внимание ошибка ввода номеров записей!!!", "Начальная запись должны меньше конечной", System.Windows.MessageBoxButton.OK);
                return;

            }

            gcProfil.ItemsSource = null;
            argument.metodClearListBox.Invoke();

            // The connection check runs after the input checks, so bad input returns before
            // supportCoonection is called.
            if (argument.supportCoonection.Invoke() == 2)
            {
                MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                return;
            }

            

            ClassTasks Tasks;

            Tasks = new ClassTasks( argument.socket,  argument.serialPort,
            argument.metodAddItemListBox, argument.clientAdress,  argument.serverAdress, argument.metodAddAllItemListBox,
            argument.numberOfAttempts,  argument.nextReading);

            try
            {
                // maxRecord is the difference of the two numbers: records 10 to 25 give 15.
                Tasks.maxRecord = System.Convert.ToInt32(numberRecordEnd) - System.Convert.ToInt32(numberRecordBegin);
            }
            catch (System.SystemException ex)
            {
                MessageBox.Show(ex.Source + ex.Source + ex.StackTrace.ToString());

                return;

            }

            Tasks.CircularProgress = argument.metosCircularProgressBar;

            List<string> listCommand = new List<string>();
            // The tab's list from the delegate; the selective request and the scale read are
            // appended to it.
            listCommand = argument.metodListCommandProfil();

            string spack;
            spack = "020406";
            // The start and end numbers each go through IntToHexLength with length 8 and are
            // placed between fixed hex fragments.
            string str1 = BasicClass.IntToHexLength(numberRecordBegin, 8);
            string str2 = BasicClass.IntToHexLength(numberRecordEnd, 8);
            spack += str1 + "06" + str2 + "120001120005";

            // The "$02$" marker and the packed parameters follow the buffer request; the
            // date-range read uses "$01$" instead.
            string strcm = "07," + argument.obisKodForValue + ",02$02$" + spack;

            listCommand.Add(strcm);
            // Scale request written as a literal. It equals argument.obisCodScaleProfile as set
            // for tab 0, which the decoding step uses to find the answers.
            listCommand.Add("07,01.00.94.07.04.255,02");


            List<stCommand> listCommandst = new List<stCommand>();

            foreach (string cmd in listCommand)
            {
                // Формируем СОМ
                stCommand commandst = stCommand.createStCommand(cmd, 1);
                listCommandst.Add(commandst);
            }

            // Gate raised just before sending; this handler does not reset stopThread at start.
            flagThread = 1;
           
            // Continuation on the UI thread, as in the full read.
            await Tasks.executeFlowCmmandProfilAsync(listCommand, token).ContinueWith(antecedent =>
            {
                try
                {
                    List<resultRead> rezultRead = new List<resultRead>();

                    // Rethrows the read task's failure into the catch below.
                    List<AnswerResult> listRead = antecedent.GetAwaiter().GetResult();

                    // A requested stop discards all answers.
                    if (token.IsCancellationRequested == true)
                    {
                        argument.metosCircularProgressBar.Invoke(0, 1);
                        flagThread = 0;
                        return;
                    }

                    // Нет ответа
                    if (listRead.Count == 0)
                    {
                        // No answers: reset and return without touching the grid.
                        argument.metosCircularProgressBar.Invoke(0, 1);
                        flagThread = 0;
                        stopThread = 0;
                        return;
                    }

                    List<string> listVa = new List<string>();
                    List<string> masOcod = new List<string>();

                    // Decoding from here on matches the full read of this tab.
                    List<string> decoder = decoderClassid7.classid7(listRead);

                    string keyBaseObks = string.Empty;
                    string keyCaptureObks = string.Empty;

                    keyBaseObks = decoderClassid7.obisKodNameColumns(decoder);
                    keyCaptureObks = decoderClassid7.obisCaptureValue(decoder, argument.obisKodForValue);

                    // Column-list answers for keyBaseObks.
                    List<AnswerResult> answerResNames = BasicClass.listAnswerResultObisKod(listRead, keyBaseObks);

                    AbstraсtDecoderClass instDecoder = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox).createSpecificCDecoder(0, 7);
                    instDecoder.createAllDictionary();

                    //Декодируем данные
                    foreach (AnswerResult res in answerResNames)
                    {
                        // One decoded column string per answer.
                        string readStr = instDecoder.MetodDecoder(keyBaseObks, 1).Invoke(BasicClass.massivByteToString(res.ReadAnswer));
                     
                        listVa.Add(readStr);

                    }

                    List<string> packListVa = new List<string>();

                    foreach (string line in listVa)
                    {
                        string[] destr = line.Split(new char[] { '$' });

                        foreach (string lin in destr)
                        {
                            // Column codes that come back empty are skipped.
                            string packLin = ClassFunctionDecoder.obisCodColumnsProfil(lin);

                            if (!string.IsNullOrEmpty(packLin))
                            {
                                packListVa.Add(packLin);
                            }
                        }
                    }

                    // Appends the column codes to txbAttribut.
                    nameColumnsToTextBox(packListVa);

                    List<string> listPackDa = new List<string>();
                    // Row answers selected by the capture key for 01.00.99.01.00.255.
                    List<AnswerResult> answerResPack = BasicClass.listAnswerResultObisKod(listRead, keyCaptureObks);

                    List<string> packValue = new List<string>();

                    foreach (AnswerResult res in answerResPack)
                    {

                        string pack = ClassFunctionDecoder.separationAnswer0702(BasicClass.massivByteToString(res.ReadAnswer));

                        packValue.Add(pack);
                    }

                    List<string> listValue = new List<string>();

                    foreach (string line in packValue)
                    {

                        // Values of all row answers are flattened into one list.
                        List<string> listLin = ClassFunctionDecoder.separationValueColumnsLoadProfil(line);

                        listValue.AddRange(listLin);
                    }

                    //Читаем массив коэффициентов

                    List<AnswerResult> answerResPack1 = BasicClass.listAnswerResultObisKod(listRead, argument.obisCodScaleProfile);

                    List<string> packValue1 = new List<string>();

                    foreach (AnswerResult res in answerResPack1)
                    {
                        // Scaler entries from the scale answers.
                        List<string> pack = ClassFunctionDecoder.seprationListValue(BasicClass.massivByteToString(res.ReadAnswer));

                        packValue1.AddRange(pack);
                    }

                    //Обработка коэффициентов
                    List<string> listMasStr = new List<string>();

                    List<string> listMasStrDec = new List<string>();

                    List<double> listMasStrCoef = new List<double>();

                    foreach (string res in packValue1)
                    {

                        // Signed exponent from characters 2-3 of the entry.
                        sbyte b = (sbyte)BasicClass.HexToInt(res.Substring(2, 2));

                        // An exponent of 1 gives 10, and -2 gives 0.01.
                        double coeff = (1 * Math.Pow(10, b));

                        listMasStrCoef.Add(coeff);

                        // Unit text from characters 6-7 of the entry.
                        string lin = (decoderClassidG3.typeValuesForPhysicalUnits((int)BasicClass.HexToInt(res.Substring(6, 2))));
                        string[] destr = lin.Split(new char[] { ',' });

                        listMasStrDec.Add(lin);
                    }

                    // Five scaler entries are needed to relabel columns 1 to 4.
                    if (listMasStrDec.Count > 4)
                    { // сроим названия с учетом scale
                        string str0 = this.gcProfil.Columns[1].Header.ToString();
                        str0 = str0.Split(new char[] { '(' })[0] + "(" + listMasStrDec[1].Split(new char[] { ',' })[0] + " )";
                        this.gcProfil.Columns[1].Header = str0;

                        string str1 = this.gcProfil.Columns[2].Header.ToString();
                        str1 = str1.Split(new char[] { '(' })[0] + "(" + listMasStrDec[2].Split(new char[] { ',' })[0] + " )";
                        this.gcProfil.Columns[2].Header = str1;

                        string str2 = this.gcProfil.Columns[3].Header.ToString();
                        str2 = str2.Split(new char[] { '(' })[0] + "(" + listMasStrDec[3].Split(new char[] { ',' })[0] + " )";
                        this.gcProfil.Columns[3].Header = str2;

                        string str3 = this.gcProfil.Columns[4].Header.ToString();
                        str3 = str3.Split(new char[] { '(' })[0] + "(" + listMasStrDec[4].Split(new char[] { ',' })[0] + " )";
                        this.gcProfil.Columns[4].Header = str3;
                    }
                    else
                    {
                        // A missing scale profile only warns; values are still shown.
                        MessageBox.Show("Не считан профиль масштаба для " + argument.obisCodScaleProfile + "корректное декодирование невозможно ", "Внимание!!!");

                    }

                    List<ResultAnswerProfil> resA = new List<ResultAnswerProfil>();
                    // Rows built from the flat values and coefficients.
                    resA = ClassFunctionDecoder.listValueProfil(listValue, listMasStrCoef);
                    gcProfil.ItemsSource = resA;

                    argument.metosCircularProgressBar.Invoke(0, 1);

                    // Releases the gate for the next read.
                    flagThread = 0;

                }
                catch (System.SystemException ex)
                {
                    // The indicator and gate are reset after any decoding exception.
                    MessageBox.Show(ex.Message + ex.Source + ex.StackTrace.ToString(), "LoadProfilePage");
                    argument.metosCircularProgressBar.Invoke(0, 1);

                    flagThread = 0;
                    return;

                }

               
            }, TaskScheduler.FromCurrentSynchronizationContext());           

        }

        /// <summary>
        /// Reads tab 0's profile between two dates. maxRecord is estimated from the span and
        /// periodIntegration, and the buffer request carries the encoded dates in the "$01$" form.
        /// Decoding matches the full read.
        /// </summary>
        private async void btnSelectiveData_OnClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            //Проверка инициализации периода интегрирования
            if (string.IsNullOrEmpty(this.BasisProfilUc.labelPeriodIntegrir.Content.ToString()) || this.BasisProfilUc.labelPeriodIntegrir.Content.ToString() == "-1")
            {
                //Обнуляем индикатор выполнения
                argument.metosCircularProgressBar.Invoke(0, 1);
                return;
            }

            // Gate shared with all tabs.
            if (flagThread > 0)
            {
                MessageBox.Show("Поток на измерение уже запущен", "ВНИМАНИЕ!!!");
                return;
            }

            cancelTokenSource = new CancellationTokenSource();
            token = cancelTokenSource.Token;
          
            argument.metosCircularProgressBar.Invoke(0, 1);

            DateTime beginDateTime = new DateTime();
            DateTime endDateTime = new DateTime();

            try
            {
                // generatedDate of each picker supplies the bounds; an exception from either is
                // reported and ends the click.
                beginDateTime = this.BasisProfilUc.BeginDateTime.generatedDate();
                endDateTime = this.BasisProfilUc.EndDateTime.generatedDate();
            }
            catch (System.SystemException ex)
            {
                MessageBox.Show(ex.Message + ex.Source + ex.StackTrace.ToString());
                return;

            }

            // A year of 2000 in either date is refused with the wrong-date message.
            if (beginDateTime.Year == 2000 || endDateTime.Year == 2000)
            {
                MessageBox.Show("Неправильно выбрана одна из дат", "ВНИМАНИЕ!!!");

                return;
            }

            // Equal dates are refused too; the range must have a positive length.
            if (beginDateTime >= endDateTime)
            {
                MessageBox.Show("Конечная дата должна быть больше начальной", "Внимание!!!");
                return;
            }


            gcProfil.ItemsSource = null;
            argument.metodClearListBox.Invoke();

            // The connection is checked only after the dates pass.
            if (argument.supportCoonection.Invoke() == 2)
            {
                MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                return;
            }

           
            ClassTasks Tasks;

            Tasks = new ClassTasks(argument.socket,  argument.serialPort,
            argument.metodAddItemListBox,  argument.clientAdress,  argument.serverAdress,  argument.metodAddAllItemListBox,
            argument.numberOfAttempts,  argument.nextReading);

            
            // Span of the range, positive after the check above.
            TimeSpan itemTime = endDateTime - beginDateTime;

            if (periodIntegration > 0)
            {
                // Ticks are 100 ns, 10,000,000 per second, so k ends as seconds divided by
                // periodIntegration. One day, 864,000,000,000 ticks, over 1800 gives 480,000,000,
                // then 48.
                long k = itemTime.Ticks / periodIntegration;
                k = k / 10000000;

                // Expected number of records in the span, used as maxRecord.
                Tasks.maxRecord = (int)k;
            }

            // An unknown period, 0 or -1, is refused here, after ClassTasks was built but before
            // anything is sent.
            if (periodIntegration <= 0)
            {
                MessageBox.Show("Период интегрирования не определен", "ВНИМАНИЕ!!!");
                return;

            }

            // Прогресс бар операции чтения
            Tasks.CircularProgress = argument.metosCircularProgressBar;

            List<string> listCommand = new List<string>();
            listCommand = argument.metodListCommandProfil();

            string spack1;

            // Fixed hex prefix of the date-range parameters, written with spaces, unlike the
            // record-number form.
            spack1 = "01 01 02 04 02 04 12 00 08 09 06 00 00 01 00 00 FF 0F 02 12 00 00";

            // Begin and end dates are encoded by ClassFunctionDecoder and appended after the
            // prefix, begin first.
            spack1 += ClassFunctionDecoder.compactString090CDateTimeBeginPeriod(beginDateTime);
            spack1 += ClassFunctionDecoder.compactString090CDateTimeEndPeriod(endDateTime);
            // Fixed tail that closes the parameters.
            spack1 += "01 00";

            // Buffer request with the "$01$" marker followed by the spaced parameter string.
            string strcm = "07," + argument.obisKodForValue + ",02$01$" + spack1;

            listCommand.Add(strcm);
            // The scale request is argument.obisCodScaleProfile itself, so the request and the
            // later answer lookup use one string.
            listCommand.Add(argument.obisCodScaleProfile);

            List<stCommand> listCommandst = new List<stCommand>();

            foreach (string cmd in listCommand)
            {
                // Формируем СОМ
                stCommand commandst = stCommand.createStCommand(cmd, 1);
                listCommandst.Add(commandst);
            }

            // Gate raised just before the await.
            flagThread = 1;

            // Decoding runs on the UI thread after the read ends.
            await Tasks.executeFlowCmmandProfilAsync(listCommand, token).ContinueWith(antecedent =>
            {
                try
                {
                    List<resultRead> rezultRead = new List<resultRead>();

                    // Rethrows a failed or cancelled read into the catch.
                    List<AnswerResult> listRead = antecedent.GetAwaiter().GetResult();

                    // A stop request discards whatever arrived.
                    if (token.IsCancellationRequested == true)
                    {
                        argument.metosCircularProgressBar.Invoke(0, 1);
                        this.flagThread = 0;
                        return;
                    }

                    // Нет ответа
                    if (listRead.Count == 0)
                    {
                        argument.metosCircularProgressBar.Invoke(0, 1);
                        // No answers: release the gate and clear stopThread.
                        this.flagThread = 0;
                        this.stopThread = 0;

                        return;
                    }

                    List<string> listVa = new List<string>();
                    List<string> masOcod = new List<string>();

                    // Same decoding chain as the full read from here.
                    List<string> decoder = decoderClassid7.classid7(listRead);

                    string keyBaseObks = string.Empty;
                    string keyCaptureObks = string.Empty;

                    // Key of the column-list answers.
                    keyBaseObks = decoderClassid7.obisKodNameColumns(decoder);
                    // Key of the row answers for this tab's object.
                    keyCaptureObks = decoderClassid7.obisCaptureValue(decoder, argument.obisKodForValue);

                    List<AnswerResult> answerResNames = BasicClass.listAnswerResultObisKod(listRead, keyBaseObks);

                    // Decoder for (0, 7), with dictionaries built next.
                    AbstraсtDecoderClass instDecoder = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox).createSpecificCDecoder(0, 7);
                    instDecoder.createAllDictionary();

                    //Декодируем данные
                    foreach (AnswerResult res in answerResNames)
                    {
                        // Decodes each column-list answer to one string.
                        string readStr = instDecoder.MetodDecoder(keyBaseObks, 1).Invoke(BasicClass.massivByteToString(res.ReadAnswer));
                        
                        listVa.Add(readStr);

                    }

                    List<string> packListVa = new List<string>();

                    foreach (string line in listVa)
                    {
                        string[] destr = line.Split(new char[] { '$' });

                        foreach (string lin in destr)
                        {
                            // Each '$'-separated entry becomes a column code or is dropped.
                            string packLin = ClassFunctionDecoder.obisCodColumnsProfil(lin);

                            if (!string.IsNullOrEmpty(packLin))
                            {
                                packListVa.Add(packLin);
                            }
                        }
                    }

                    // Column codes are appended to txbAttribut.
                    nameColumnsToTextBox(packListVa);

                    List<string> listPackDa = new List<string>();
                    List<AnswerResult> answerResPack = BasicClass.listAnswerResultObisKod(listRead, keyCaptureObks);

                    List<string> packValue = new List<string>();

                    foreach (AnswerResult res in answerResPack)
                    {

                        // Packed row data per answer.
                        string pack = ClassFunctionDecoder.separationAnswer0702(BasicClass.massivByteToString(res.ReadAnswer));

                        packValue.Add(pack);
                    }

                    List<string> listValue = new List<string>();

                    foreach (string line in packValue)
                    {

                        // Flattened values for listValueProfil.
                        List<string> listLin = ClassFunctionDecoder.separationValueColumnsLoadProfil(line);

                        listValue.AddRange(listLin);
                    }


                    //Читаем массив коэффициентов

                    List<AnswerResult> answerResPack1 = BasicClass.listAnswerResultObisKod(listRead, argument.obisCodScaleProfile);

                    List<string> packValue1 = new List<string>();

                    foreach (AnswerResult res in answerResPack1)
                    {
                        // Scaler entries, one hex string each.
                        List<string> pack = ClassFunctionDecoder.seprationListValue(BasicClass.massivByteToString(res.ReadAnswer));

                        packValue1.AddRange(pack);
                    }

                    //Обработка коэффициентов
                    List<string> listMasStr = new List<string>();

                    List<string> listMasStrDec = new List<string>();

                    List<double> listMasStrCoef = new List<double>();

                    foreach (string res in packValue1)
                    {

                        // Signed exponent from characters 2-3.
                        sbyte b = (sbyte)BasicClass.HexToInt(res.Substring(2, 2));

                        // Coefficient 10^exponent: 3 gives 1000.
                        double coeff = (1 * Math.Pow(10, b));

                        listMasStrCoef.Add(coeff);

                        // Unit text from characters 6-7.
                        string lin = (decoderClassidG3.typeValuesForPhysicalUnits((int)BasicClass.HexToInt(res.Substring(6, 2))));
                        string[] destr = lin.Split(new char[] { ',' });

                        listMasStrDec.Add(lin);
                    }

                    // Entries 1 to 4 relabel columns 1 to 4.
                    if (listMasStrDec.Count > 4)
                    { // сроим названия с учетом scale
                        string str0 = this.gcProfil.Columns[1].Header.ToString();
                        str0 = str0.Split(new char[] { '(' })[0] + "(" + listMasStrDec[1].Split(new char[] { ',' })[0] + " )";
                        this.gcProfil.Columns[1].Header = str0;

                        string str1 = this.gcProfil.Columns[2].Header.ToString();
                        str1 = str1.Split(new char[] { '(' })[0] + "(" + listMasStrDec[2].Split(new char[] { ',' })[0] + " )";
                        this.gcProfil.Columns[2].Header = str1;

                        string str2 = this.gcProfil.Columns[3].Header.ToString();
                        str2 = str2.Split(new char[] { '(' })[0] + "(" + listMasStrDec[3].Split(new char[] { ',' })[0] + " )";
                        this.gcProfil.Columns[3].Header = str2;

                        string str3 = this.gcProfil.Columns[4].Header.ToString();
                        str3 = str3.Split(new char[] { '(' })[0] + "(" + listMasStrDec[4].Split(new char[] { ',' })[0] + " )";
                        this.gcProfil.Columns[4].Header = str3;
                    }
                    else
                    {
                        // The warning does not stop row building.
                        MessageBox.Show("Не считан профиль масштаба для " + argument.obisCodScaleProfile + "корректное декодирование невозможно ", "Внимание!!!");

                    }

                    List<ResultAnswerProfil> resA = new List<ResultAnswerProfil>();
                    // Rows from values and coefficients.
                    resA = ClassFunctionDecoder.listValueProfil(listValue, listMasStrCoef);
                    gcProfil.ItemsSource = resA;

                    argument.metosCircularProgressBar.Invoke(0, 1);

                    // Gate released on success.
                    flagThread = 0;

                }
                catch (System.SystemException ex)
                {
                    // The exception is reported and the indicator reset before the gate is
                    // released below.
                    MessageBox.Show(ex.Message + ex.Source + ex.StackTrace.ToString(), "LoadProfilePage");
                    argument.metosCircularProgressBar.Invoke(0, 1);

                    if (flagThread > 0)
                    {
                        MessageBox.Show("Поток на измерение уже запущен", "ВНИМАНИЕ!!!");

                        flagThread = 0;
                    }

                    return;

                }

               
            }, TaskScheduler.FromCurrentSynchronizationContext());
             
        }
        /// <summary>
        /// Asks whether to stop. On Yes it cancels the current cancelTokenSource and resets the
        /// progress indicator. The read is handed the same token through
        /// executeFlowCmmandProfilAsync, and the continuation checks it and discards the answers.
        /// </summary>
        private void BtnStopRead_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            //Модальное диалоговое окно вопроса остановки чтения потока
            string strWindowHeader = "Внимание остановить чтение профиля?";
            string strMessage = "Внимание данные не будут выведены!!!";
            System.Windows.MessageBoxButton button = System.Windows.MessageBoxButton.YesNo;
            System.Windows.MessageBoxImage icon = System.Windows.MessageBoxImage.Warning;
            System.Windows.MessageBoxResult resul;
            // A Yes/No box with a warning icon; only Yes leads to cancellation.
            resul = System.Windows.MessageBox.Show(strWindowHeader, strMessage, button, MessageBoxImage.Warning);

            if (resul == System.Windows.MessageBoxResult.Yes)
            {
                // Cancels whichever source the most recent read created. With no read running, it
                // cancels a source that nothing is waiting on, and the next read replaces it.
                this.cancelTokenSource.Cancel();
                argument.metosCircularProgressBar.Invoke(0, 1);
            }

        }

        //нумерация строк
        private void gcProfil_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // The header shows the 1-based position, so the first row gets "1". LoadingRow runs
            // again when rows are reused, so the numbers follow each row's current position.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }


        //Профиль 1
        private async void Btn_Read_Attribut2X_OnClick(object sender, RoutedEventArgs e)
        {
            // Full read of tab 1, 01.00.99.02.00.255, into gcProfil1. It follows tab 0's full read
            // but writes column codes to txbAttribut1, and it also clears stopThread on the cancel
            // and success paths.
            e.Handled = true;

            //Проверка инициализации периода интегрирования
            if (string.IsNullOrEmpty(this.BasisProfilUc1.labelPeriodIntegrir.Content.ToString()) || this.BasisProfilUc1.labelPeriodIntegrir.Content.ToString() == "-1")
            {
                //Обнуляем индикатор выполнения
                argument.metosCircularProgressBar.Invoke(0, 1);
                // Returns silently when tab 1's period label is empty or "-1".
                return;
            }

            // A read on any tab blocks this one.
            if (flagThread > 0)
            {
                MessageBox.Show("Поток на измерение уже запущен", "ВНИМАНИЕ!!!");
                return;
            }

            // Fresh source and token for this read.
            cancelTokenSource = new CancellationTokenSource();
            token = cancelTokenSource.Token; 

           

            argument.metosCircularProgressBar.Invoke(0, 1);

            // The old rows go before the read starts.
            gcProfil1.ItemsSource = null;
            argument.metodClearListBox.Invoke();

            // The read stops when supportCoonection reports 2.
            if (argument.supportCoonection.Invoke() == 2)
            {
                MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                return;
            }

            

            ClassTasks Tasks = new ClassTasks(argument.socket, argument.serialPort,
        argument.metodAddItemListBox,  argument.clientAdress,  argument.serverAdress,  argument.metodAddAllItemListBox,
             argument.numberOfAttempts,  argument.nextReading);


            try
            {
                // maxRecord from tab 1's record count label; an empty label throws and is
                // reported.
                Tasks.maxRecord = Convert.ToInt32(this.BasisProfilUc1.labelNumberRecordProfil.Content.ToString());
            }
            catch (System.SystemException ex)
            {
                MessageBox.Show(ex.Source + ex.Source + ex.StackTrace.ToString());
                return;
            }

            Tasks.CircularProgress = argument.metosCircularProgressBar;

            List<string> listCommand = new List<string>();
            // Starts from paramProfileLoad1's commands, stored by the selection handler.
            listCommand = argument.metodListCommandProfil();

            // Buffer request "07,01.00.99.02.00.255,02" for this tab.
            listCommand.Add("07," + argument.obisKodForValue + ",02");
            // Scale request, matching argument.obisCodScaleProfile as set for tab 1.
            listCommand.Add("07,01.00.94.07.04.255,02");
           

            List<stCommand> listCommandst = new List<stCommand>();

            foreach (string cmd in listCommand)
            {
                // Формируем СОМ
                stCommand commandst = stCommand.createStCommand(cmd, 1);
                listCommandst.Add(commandst);
            }

            // The gate goes up only after every early return.
            flagThread = 1;
            stopThread = 0;
            
            // Continuation on the UI thread; the handler stays pending until it ends.
            await Tasks.executeFlowCmmandProfilAsync(listCommand, token).ContinueWith(antecedent =>
            {
                try
                {
                    List<resultRead> rezultRead = new List<resultRead>();

                    // GetResult rethrows a faulted or cancelled read.
                    List<AnswerResult> listRead = antecedent.GetAwaiter().GetResult();

                    // A stop request discards the answers and clears both flags.
                    if (token.IsCancellationRequested)
                    {
                        argument.metosCircularProgressBar.Invoke(0, 1);
                        this.flagThread = 0;
                        this.stopThread = 0;
                        return; 
                    }


                    // Нет ответа
                    if (listRead.Count == 0)
                    {
                        // No answers: reset and return.
                        argument.metosCircularProgressBar.Invoke(0, 1);
                        this.flagThread = 0;
                        this.stopThread = 0;

                        return;
                    }

                   
                    List<string> listVa = new List<string>();
                    List<string> masOcod = new List<string>();

                    // Description strings from which the column and capture keys are derived.
                    List<string> decoder = decoderClassid7.classid7(listRead);

                    string keyBaseObks = string.Empty;
                    string keyCaptureObks = string.Empty;

                    keyBaseObks = decoderClassid7.obisKodNameColumns(decoder);
                    // Capture key for tab 1's object.
                    keyCaptureObks = decoderClassid7.obisCaptureValue(decoder, argument.obisKodForValue);

                    List<AnswerResult> answerResNames = BasicClass.listAnswerResultObisKod(listRead, keyBaseObks);

                    // Decoder for (0, 7); its dictionaries must exist before MetodDecoder is used.
                    AbstraсtDecoderClass instDecoder = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox).createSpecificCDecoder (0,7);
                    instDecoder.createAllDictionary();

                    //Декодируем данные
                    foreach (AnswerResult res in answerResNames)
                    {
                        {
                            // One decoded string per column-list answer.
                            string readStr = instDecoder.MetodDecoder(keyBaseObks, 1).Invoke(BasicClass.massivByteToString(res.ReadAnswer));

                            listVa.Add(readStr);

                        }
                    }

                    List<string> packListVa = new List<string>();

                    foreach (string line in listVa)
                    {
                        string[] destr = line.Split(new char[] { '$' });

                        foreach (string lin in destr)
                        {
                            // Each '$' entry becomes a column code; empty ones are skipped.
                            string packLin = ClassFunctionDecoder.obisCodColumnsProfil(lin);

                            if (!string.IsNullOrEmpty(packLin))
                            {
                                packListVa.Add(packLin);
                            }
                        }
                    }

                    // Column codes go to txbAttribut1, which keeps earlier output.
                    nameColumnsToTextBoxProfil1(packListVa);

                    List<string> listPackDa = new List<string>();
                    List<AnswerResult> answerResPack = BasicClass.listAnswerResultObisKod(listRead, keyCaptureObks);

                    List<string> packValue = new List<string>();

                    foreach (AnswerResult res in answerResPack)
                    {


                        // Packed row data per row answer.
                        string pack = ClassFunctionDecoder.separationAnswer0702(BasicClass.massivByteToString(res.ReadAnswer));

                        packValue.Add(pack);
                    }

                    List<string> listValue = new List<string>();

                    foreach (string line in packValue)
                    {

                        // Values are flattened in answer order.
                        List<string> listLin = ClassFunctionDecoder.separationValueColumnsLoadProfil(line);

                        listValue.AddRange(listLin);
                    }

                    //Читаем массив коэффициентов

                    List<AnswerResult> answerResPack1 = BasicClass.listAnswerResultObisKod(listRead, argument.obisCodScaleProfile);

                    List<string> packValue1 = new List<string>();

                    foreach (AnswerResult res in answerResPack1)
                    {
                        // Scaler entries from the answers to the scale request.
                        List<string> pack = ClassFunctionDecoder.seprationListValue(BasicClass.massivByteToString(res.ReadAnswer));

                        packValue1.AddRange(pack);
                    }

                    //Обработка коэффициентов
                    List<string> listMasStr = new List<string>();

                    List<string> listMasStrDec = new List<string>();

                    List<double> listMasStrCoef = new List<double>();

                    foreach (string res in packValue1)
                    {

                        // Signed exponent from characters 2-3; 253 would cast to -3.
                        sbyte b = (sbyte)BasicClass.HexToInt(res.Substring(2, 2));

                        // Coefficient 10^exponent.
                        double coeff = (1 * Math.Pow(10, b));

                        listMasStrCoef.Add(coeff);

                        // Unit text from characters 6-7.
                        string lin = (decoderClassidG3.typeValuesForPhysicalUnits((int)BasicClass.HexToInt(res.Substring(6, 2))));
                        string[] destr = lin.Split(new char[] { ',' });

                        listMasStrDec.Add(lin);
                    }

                    // Five entries are needed to relabel gcProfil1's columns 1 to 4.
                    if (listMasStrDec.Count > 4)
                    { // сроим названия с учетом scale
                        string str0 = this.gcProfil1.Columns[1].Header.ToString();
                        // Text before '(' plus the new unit, so earlier units are replaced.
                        str0 = str0.Split(new char[] { '(' })[0] + "(" + listMasStrDec[1].Split(new char[] { ',' })[0] + " )";
                        this.gcProfil1.Columns[1].Header = str0;

                        string str1 = this.gcProfil1.Columns[2].Header.ToString();
                        str1 = str1.Split(new char[] { '(' })[0] + "(" + listMasStrDec[2].Split(new char[] { ',' })[0] + " )";
                        this.gcProfil1.Columns[2].Header = str1;

                        string str2 = this.gcProfil1.Columns[3].Header.ToString();
                        str2 = str2.Split(new char[] { '(' })[0] + "(" + listMasStrDec[3].Split(new char[] { ',' })[0] + " )";
                        this.gcProfil1.Columns[3].Header = str2;

                        string str3 = this.gcProfil1.Columns[4].Header.ToString();
                        str3 = str3.Split(new char[] { '(' })[0] + "(" + listMasStrDec[4].Split(new char[] { ',' })[0] + " )";
                        this.gcProfil1.Columns[4].Header = str3;
                    }
                    else
                    {
                        // Warns that scaling is missing but still shows rows.
                        MessageBox.Show("Не считан профиль масштаба для " + argument.obisCodScaleProfile + "корректное декодирование невозможно ", "Внимание!!!");

                    }


                    List<ResultAnswerProfil> resA = new List<ResultAnswerProfil>();
                    // Rows built from values and coefficients.
                    resA = ClassFunctionDecoder.listValueProfil(listValue, listMasStrCoef);
                    gcProfil1.ItemsSource = resA;

                    argument.metosCircularProgressBar.Invoke(0, 1);

                    // Both flags are cleared on success.
                    flagThread = 0;
                    stopThread = 0;

                }
                catch (System.SystemException ex)
                {
                    // Any decoding exception is reported, then the indicator and both flags are
                    // reset.
                    MessageBox.Show(ex.Message + ex.Source + ex.StackTrace.ToString(), "LoadProfilePage");
                    argument.metosCircularProgressBar.Invoke(0, 1);

                    flagThread = 0;
                    stopThread = 0;

                    return;

                }

            }, TaskScheduler.FromCurrentSynchronizationContext());             
        }
        /// <summary>
        /// Reads tab 1's profile between two typed record numbers. It works like tab 0's
        /// record-number read, with BasisProfilUc1's inputs and gcProfil1 as the target.
        /// </summary>
        private async void btnSelectiveRecordX_OnClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            //Проверка инициализации периода интегрирования
            if (string.IsNullOrEmpty(this.BasisProfilUc1.labelPeriodIntegrir.Content.ToString()) || this.BasisProfilUc1.labelPeriodIntegrir.Content.ToString() == "-1")
            {
                //Обнуляем индикатор выполнения
                argument.metosCircularProgressBar.Invoke(0, 1);
                return;
            }

            // Control-wide gate.
            if (flagThread > 0)
            {
                MessageBox.Show("Поток на измерение уже запущен", "ВНИМАНИЕ!!!");
                return;
            }

            cancelTokenSource = new CancellationTokenSource();
            token = cancelTokenSource.Token; 

           

            argument.metosCircularProgressBar.Invoke(0, 1);

            int numberRecordBegin = 0;
            int numberRecordEnd = 0;

            try
            {
                // Empty or non-numeric text throws and is reported before any request.
                numberRecordBegin = System.Convert.ToInt32(this.BasisProfilUc1.beginNumberRecord.Text);
                numberRecordEnd = System.Convert.ToInt32(this.BasisProfilUc1.endNumberRecord.Text);
            }
            catch (System.SystemException ex)
            {
                MessageBox.Show(ex.Message + ex.Source + ex.StackTrace.ToString());
                return;

            }

            // Only a start above the end is refused; equal numbers pass.
            if (numberRecordBegin > numberRecordEnd)
            {
                MessageBox.Show("Внимание ошибка ввода номеров записей!!!", "Начальная запись должны меньше конечной", System.Windows.MessageBoxButton.OK);
                return;

            }

            gcProfil1.ItemsSource = null;
            argument.metodClearListBox.Invoke();

            // Connection check after input checks.
            if (argument.supportCoonection.Invoke() == 2)
            {
                MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                return;
            }

           
            ClassTasks Tasks;

            Tasks = new ClassTasks(argument.socket, argument.serialPort,
            argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
            argument.numberOfAttempts, argument.nextReading);

            try
            {
                // maxRecord is the range width: 100 to 160 gives 60.
                Tasks.maxRecord = System.Convert.ToInt32(numberRecordEnd) - System.Convert.ToInt32(numberRecordBegin);
            }
            catch (System.SystemException ex)
            {
                MessageBox.Show(ex.Source + ex.Source + ex.StackTrace.ToString());

                return;

            }

            Tasks.CircularProgress = argument.metosCircularProgressBar;

            List<string> listCommand = new List<string>();
            // Begins with paramProfileLoad1's commands.
            listCommand = argument.metodListCommandProfil();

            string spack;
            spack = "020406";
            // Start and end numbers pass through IntToHexLength with length 8 and are placed
            // between fixed fragments.
            string str1 = BasicClass.IntToHexLength(numberRecordBegin, 8);
            string str2 = BasicClass.IntToHexLength(numberRecordEnd, 8);
            spack += str1 + "06" + str2 + "120001120005";

            // Selective buffer request with the "$02$" marker.
            string strcm = "07," + argument.obisKodForValue + ",02$02$" + spack;

            listCommand.Add(strcm);
            // Literal scale request, equal to tab 1's obisCodScaleProfile.
            listCommand.Add("07,01.00.94.07.04.255,02");


            List<stCommand> listCommandst = new List<stCommand>();

            foreach (string cmd in listCommand)
            {
                // Формируем СОМ
                stCommand commandst = stCommand.createStCommand(cmd, 1);
                listCommandst.Add(commandst);
            }

            // Gate raised right before the await.
            flagThread = 1;
            stopThread = 0;
           
            // Continuation on the UI thread.
            await Tasks.executeFlowCmmandProfilAsync(listCommand, token).ContinueWith(antecedent =>
            {
                try
                {
                    List<resultRead> rezultRead = new List<resultRead>();

                    List<AnswerResult> listRead = antecedent.GetAwaiter().GetResult();

                    // Cancellation discards the data and clears the flags.
                    if (token.IsCancellationRequested == true)
                    {
                        argument.metosCircularProgressBar.Invoke(0, 1);
                        this.flagThread = 0;
                        this.stopThread = 0;
                        return;
                    }

                    // Нет ответа
                    if (listRead.Count == 0)
                    {
                        // No answers: clean up.
                        argument.metosCircularProgressBar.Invoke(0, 1);
                        this.flagThread = 0;
                        this.stopThread = 0;
                        return;
                    }

                    List<string> listVa = new List<string>();
                    List<string> masOcod = new List<string>();

                    // Decoding as in tab 1's full read.
                    List<string> decoder = decoderClassid7.classid7(listRead);

                    string keyBaseObks = string.Empty;
                    string keyCaptureObks = string.Empty;

                    keyBaseObks = decoderClassid7.obisKodNameColumns(decoder);
                    keyCaptureObks = decoderClassid7.obisCaptureValue(decoder, argument.obisKodForValue);

                    List<AnswerResult> answerResNames = BasicClass.listAnswerResultObisKod(listRead, keyBaseObks);

                    AbstraсtDecoderClass instDecoder = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox).createSpecificCDecoder(0, 7);
                    instDecoder.createAllDictionary();

                    //Декодируем данные
                    foreach (AnswerResult res in answerResNames)
                    {
                        // Decoded column strings.
                        string readStr = instDecoder.MetodDecoder(keyBaseObks, 1).Invoke(BasicClass.massivByteToString(res.ReadAnswer));
                       
                        listVa.Add(readStr);

                    }

                    List<string> packListVa = new List<string>();

                    foreach (string line in listVa)
                    {
                        string[] destr = line.Split(new char[] { '$' });

                        foreach (string lin in destr)
                        {
                            string packLin = ClassFunctionDecoder.obisCodColumnsProfil(lin);

                            if (!string.IsNullOrEmpty(packLin))
                            {
                                packListVa.Add(packLin);
                            }
                        }
                    }

                    // Column codes to txbAttribut1.
                    nameColumnsToTextBoxProfil1(packListVa);

                    List<string> listPackDa = new List<string>();
                    // Row answers for tab 1's capture key.
                    List<AnswerResult> answerResPack = BasicClass.listAnswerResultObisKod(listRead, keyCaptureObks);

                    List<string> packValue = new List<string>();

                    foreach (AnswerResult res in answerResPack)
                    {

                        string pack = ClassFunctionDecoder.separationAnswer0702(BasicClass.massivByteToString(res.ReadAnswer));

                        packValue.Add(pack);
                    }

                    List<string> listValue = new List<string>();

                    foreach (string line in packValue)
                    {

                        // Flattened values.
                        List<string> listLin = ClassFunctionDecoder.separationValueColumnsLoadProfil(line);

                        listValue.AddRange(listLin);
                    }

                    //Читаем массив коэффициентов

                    List<AnswerResult> answerResPack1 = BasicClass.listAnswerResultObisKod(listRead, argument.obisCodScaleProfile);

                    List<string> packValue1 = new List<string>();

                    foreach (AnswerResult res in answerResPack1)
                    {
                        // Scaler entries.
                        List<string> pack = ClassFunctionDecoder.seprationListValue(BasicClass.massivByteToString(res.ReadAnswer));

                        packValue1.AddRange(pack);
                    }

                    //Обработка коэффициентов
                    List<string> listMasStr = new List<string>();

                    List<string> listMasStrDec = new List<string>();

                    List<double> listMasStrCoef = new List<double>();

                    foreach (string res in packValue1)
                    {

                        // Signed exponent from the entry.
                        sbyte b = (sbyte)BasicClass.HexToInt(res.Substring(2, 2));

                        // 10^exponent: 0 gives 1.
                        double coeff = (1 * Math.Pow(10, b));

                        listMasStrCoef.Add(coeff);

                        // Unit text for the headers.
                        string lin = (decoderClassidG3.typeValuesForPhysicalUnits((int)BasicClass.HexToInt(res.Substring(6, 2))));
                        string[] destr = lin.Split(new char[] { ',' });

                        listMasStrDec.Add(lin);
                    }

                    // Headers for columns 1 to 4 need five entries.
                    if (listMasStrDec.Count > 4)
                    { // сроим названия с учетом scale
                        string str0 = this.gcProfil1.Columns[1].Header.ToString();
                        str0 = str0.Split(new char[] { '(' })[0] + "(" + listMasStrDec[1].Split(new char[] { ',' })[0] + " )";
                        this.gcProfil1.Columns[1].Header = str0;

                        string str1 = this.gcProfil1.Columns[2].Header.ToString();
                        str1 = str1.Split(new char[] { '(' })[0] + "(" + listMasStrDec[2].Split(new char[] { ',' })[0] + " )";
                        this.gcProfil1.Columns[2].Header = str1;

                        string str2 = this.gcProfil1.Columns[3].Header.ToString();
                        str2 = str2.Split(new char[] { '(' })[0] + "(" + listMasStrDec[3].Split(new char[] { ',' })[0] + " )";
                        this.gcProfil1.Columns[3].Header = str2;

                        string str3 = this.gcProfil1.Columns[4].Header.ToString();
                        str3 = str3.Split(new char[] { '(' })[0] + "(" + listMasStrDec[4].Split(new char[] { ',' })[0] + " )";
                        this.gcProfil1.Columns[4].Header = str3;
                    }
                    else
                    {
                        // The warning does not block the rows.
                        MessageBox.Show("Не считан профиль масштаба для " + argument.obisCodScaleProfile + "корректное декодирование невозможно ", "Внимание!!!");

                    }

                    List<ResultAnswerProfil> resA = new List<ResultAnswerProfil>();
                    // Rows from values and coefficients.
                    resA = ClassFunctionDecoder.listValueProfil(listValue, listMasStrCoef);
                    gcProfil1.ItemsSource = resA;

                    argument.metosCircularProgressBar.Invoke(0, 1);

                    // Flags cleared on success.
                    flagThread = 0;
                    stopThread = 0;

                }
                catch (System.SystemException ex)
                {
                    // Errors are reported, then the indicator and flags are reset.
                    MessageBox.Show(ex.Message + ex.Source + ex.StackTrace.ToString(), "LoadProfilePage");
                    argument.metosCircularProgressBar.Invoke(0, 1);

                    this.flagThread = 0;
                    stopThread = 0;

                    return;

                }

            }, TaskScheduler.FromCurrentSynchronizationContext());  
             
        }

        /// <summary>
        /// Reads tab 1's profile between two dates. The span over periodIntegration gives
        /// maxRecord, and the encoded dates go in a "$01$" buffer request.
        /// </summary>
        private async void btnSelectiveDataX_OnClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            //Проверка инициализации периода интегрирования
            if (string.IsNullOrEmpty(this.BasisProfilUc1.labelPeriodIntegrir.Content.ToString()) || this.BasisProfilUc1.labelPeriodIntegrir.Content.ToString() == "-1")
            {
                //Обнуляем индикатор выполнения
                argument.metosCircularProgressBar.Invoke(0, 1);
                return;
            }

            // One read at a time across all tabs.
            if (flagThread > 0)
            {
                MessageBox.Show("Поток на измерение уже запущен", "ВНИМАНИЕ!!!");
                return;
            }

            cancelTokenSource = new CancellationTokenSource();
            token = cancelTokenSource.Token;

          
            argument.metosCircularProgressBar.Invoke(0, 1);

            DateTime beginDateTime = new DateTime();
            DateTime endDateTime = new DateTime();

            try
            {
                // Bounds from BasisProfilUc1's pickers.
                beginDateTime = this.BasisProfilUc1.BeginDateTime.generatedDate();
                endDateTime = this.BasisProfilUc1.EndDateTime.generatedDate();
            }
            catch (System.SystemException ex)
            {
                MessageBox.Show(ex.Message + ex.Source + ex.StackTrace.ToString());
                return;

            }


            // A year of 2000 in either bound is refused.
            if (beginDateTime.Year == 2000 || endDateTime.Year == 2000)
            {
                MessageBox.Show("Неправильно выбрана одна из дат", "ВНИМАНИЕ!!!");

                return;
            }

            // The end must lie strictly after the start.
            if (beginDateTime >= endDateTime)
            {
                MessageBox.Show("Конечная дата должна быть больше начальной", "Внимание!!!");
                return;
            }

            gcProfil1.ItemsSource = null;
            argument.metodClearListBox.Invoke();

            // Connection check after the date checks.
            if (argument.supportCoonection.Invoke() == 2)
            {
                MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                return;
            }

           
            ClassTasks Tasks;

            Tasks = new ClassTasks(argument.socket, argument.serialPort,
            argument.metodAddItemListBox,  argument.clientAdress,  argument.serverAdress,  argument.metodAddAllItemListBox,
            argument.numberOfAttempts, argument.nextReading);

          
            // Positive span at this point.
            TimeSpan itemTime = endDateTime - beginDateTime;

            if (periodIntegration > 0)
            {
                // Span in seconds over the period. A 12-hour span, 432,000,000,000 ticks, with a
                // 3600 period gives 120,000,000, then 12.
                long k = itemTime.Ticks / periodIntegration;
                k = k / 10000000;

                // Estimated record count for ClassTasks.
                Tasks.maxRecord = (int)k;
            }

            // An unknown period stops the click before sending.
            if (periodIntegration <= 0)
            {
                MessageBox.Show("Период интегрирования не определен", "ВНИМАНИЕ!!!");
                return;

            }

            // Прогресс бар операции чтения
            Tasks.CircularProgress = argument.metosCircularProgressBar;

            List<string> listCommand = new List<string>();
            listCommand = argument.metodListCommandProfil();

            string spack1;

            // Fixed spaced prefix of the date parameters.
            spack1 = "01 01 02 04 02 04 12 00 08 09 06 00 00 01 00 00 FF 0F 02 12 00 00";

            // Encoded begin date, then the end date.
            spack1 += ClassFunctionDecoder.compactString090CDateTimeBeginPeriod(beginDateTime);
            spack1 += ClassFunctionDecoder.compactString090CDateTimeEndPeriod(endDateTime);
            // Fixed tail.
            spack1 += "01 00";

            // Buffer request with the "$01$" marker for tab 1's object.
            string strcm = "07," + argument.obisKodForValue + ",02$01$" + spack1;

            listCommand.Add(strcm);
            // The scale request uses argument.obisCodScaleProfile directly.
            listCommand.Add(argument.obisCodScaleProfile);

            List<stCommand> listCommandst = new List<stCommand>();

            foreach (string cmd in listCommand)
            {
                // Формируем СОМ
                stCommand commandst = stCommand.createStCommand(cmd, 1);
                listCommandst.Add(commandst);
            }

            // Gate raised before the await.
            flagThread = 1;
            stopThread = 0;
           
            // Decoding continues on the UI thread.
            await Tasks.executeFlowCmmandProfilAsync(listCommand,token).ContinueWith(antecedent =>
            {
                try
                {
                    List<resultRead> rezultRead = new List<resultRead>();

                    // Rethrows read failures.
                    List<AnswerResult> listRead = antecedent.GetAwaiter().GetResult();

                    // A stop request drops the answers.
                    if (token.IsCancellationRequested == true)
                    {
                        argument.metosCircularProgressBar.Invoke(0, 1);
                        this.flagThread = 0;
                        this.stopThread = 0;

                        return;
                    }

                    // Нет ответа
                    if (listRead.Count == 0)
                    {
                        // No answers: reset flags and return.
                        argument.metosCircularProgressBar.Invoke(0, 1);
                        this.flagThread = 0;
                        this.stopThread = 0;

                        return;
                    }

                    List<string> listVa = new List<string>();
                    List<string> masOcod = new List<string>();

                    // Same decoding chain as tab 1's full read.
                    List<string> decoder = decoderClassid7.classid7(listRead);

                    string keyBaseObks = string.Empty;
                    string keyCaptureObks = string.Empty;

                    keyBaseObks = decoderClassid7.obisKodNameColumns(decoder);
                    keyCaptureObks = decoderClassid7.obisCaptureValue(decoder, argument.obisKodForValue);

                    List<AnswerResult> answerResNames = BasicClass.listAnswerResultObisKod(listRead, keyBaseObks);

                    AbstraсtDecoderClass instDecoder = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox).createSpecificCDecoder(0, 7);
                    instDecoder.createAllDictionary();

                    //Декодируем данные
                    foreach (AnswerResult res in answerResNames)
                    {
                        // Column-list answers decoded.
                        string readStr = instDecoder.MetodDecoder(keyBaseObks, 1).Invoke(BasicClass.massivByteToString(res.ReadAnswer));

                        listVa.Add(readStr);

                    }

                    List<string> packListVa = new List<string>();

                    foreach (string line in listVa)
                    {
                        string[] destr = line.Split(new char[] { '$' });

                        foreach (string lin in destr)
                        {
                            string packLin = ClassFunctionDecoder.obisCodColumnsProfil(lin);

                            if (!string.IsNullOrEmpty(packLin))
                            {
                                packListVa.Add(packLin);
                            }
                        }
                    }

                    // Column codes appended to txbAttribut1.
                    nameColumnsToTextBoxProfil1(packListVa);

                    List<string> listPackDa = new List<string>();
                    List<AnswerResult> answerResPack = BasicClass.listAnswerResultObisKod(listRead, keyCaptureObks);

                    List<string> packValue = new List<string>();

                    foreach (AnswerResult res in answerResPack)
                    {

                        // Packed rows per answer.
                        string pack = ClassFunctionDecoder.separationAnswer0702(BasicClass.massivByteToString(res.ReadAnswer));

                        packValue.Add(pack);
                    }

                    List<string> listValue = new List<string>();

                    foreach (string line in packValue)
                    {

                        // Flattened values.
                        List<string> listLin = ClassFunctionDecoder.separationValueColumnsLoadProfil(line);

                        listValue.AddRange(listLin);
                    }


                    //Читаем массив коэффициентов

                    List<AnswerResult> answerResPack1 = BasicClass.listAnswerResultObisKod(listRead, argument.obisCodScaleProfile);

                    List<string> packValue1 = new List<string>();

                    foreach (AnswerResult res in answerResPack1)
                    {
                        // Scaler entries.
                        List<string> pack = ClassFunctionDecoder.seprationListValue(BasicClass.massivByteToString(res.ReadAnswer));

                        packValue1.AddRange(pack);
                    }

                    //Обработка коэффициентов
                    List<string> listMasStr = new List<string>();

                    List<string> listMasStrDec = new List<string>();

                    List<double> listMasStrCoef = new List<double>();

                    foreach (string res in packValue1)
                    {

                        // Exponent from characters 2-3.
                        sbyte b = (sbyte)BasicClass.HexToInt(res.Substring(2, 2));

                        // 10^exponent.
                        double coeff = (1 * Math.Pow(10, b));

                        listMasStrCoef.Add(coeff);

                        // Unit code from characters 6-7.
                        string lin = (decoderClassidG3.typeValuesForPhysicalUnits((int)BasicClass.HexToInt(res.Substring(6, 2))));
                        string[] destr = lin.Split(new char[] { ',' });

                        listMasStrDec.Add(lin);
                    }

                    // Relabels gcProfil1 columns 1 to 4 when five entries exist.
                    if (listMasStrDec.Count > 4)
                    { // сроим названия с учетом scale
                        string str0 = this.gcProfil1.Columns[1].Header.ToString();
                        str0 = str0.Split(new char[] { '(' })[0] + "(" + listMasStrDec[1].Split(new char[] { ',' })[0] + " )";
                        this.gcProfil1.Columns[1].Header = str0;

                        string str1 = this.gcProfil1.Columns[2].Header.ToString();
                        str1 = str1.Split(new char[] { '(' })[0] + "(" + listMasStrDec[2].Split(new char[] { ',' })[0] + " )";
                        this.gcProfil1.Columns[2].Header = str1;

                        string str2 = this.gcProfil1.Columns[3].Header.ToString();
                        str2 = str2.Split(new char[] { '(' })[0] + "(" + listMasStrDec[3].Split(new char[] { ',' })[0] + " )";
                        this.gcProfil1.Columns[3].Header = str2;

                        string str3 = this.gcProfil1.Columns[4].Header.ToString();
                        str3 = str3.Split(new char[] { '(' })[0] + "(" + listMasStrDec[4].Split(new char[] { ',' })[0] + " )";
                        this.gcProfil1.Columns[4].Header = str3;
                    }
                    else
                    {
                        // Warning only; rows still follow.
                        MessageBox.Show("Не считан профиль масштаба для " + argument.obisCodScaleProfile + "корректное декодирование невозможно ", "Внимание!!!");

                    }

                    List<ResultAnswerProfil> resA = new List<ResultAnswerProfil>();
                    // Rows built.
                    resA = ClassFunctionDecoder.listValueProfil(listValue, listMasStrCoef);
                    gcProfil1.ItemsSource = resA;

                    argument.metosCircularProgressBar.Invoke(0, 1);

                    // Flags cleared.
                    flagThread = 0;
                    stopThread = 0;

                }
                catch (System.SystemException ex)
                {
                    // Reported, then reset.
                    MessageBox.Show(ex.Message + ex.Source + ex.StackTrace.ToString(), "LoadProfilePage");
                    argument.metosCircularProgressBar.Invoke(0, 1);


                    this.flagThread = 0;
                    stopThread = 0;

                    return;

                }

            }, TaskScheduler.FromCurrentSynchronizationContext()); 
             
        }

        /// <summary>
        /// Confirms and cancels the current read for tab 1. It cancels the same control-wide source
        /// as every other stop button.
        /// </summary>
        private void BtnStopReadX_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            //Модальное диалоговое окно вопроса остановки чтения потока
            string strWindowHeader = "Внимание остановить чтение профиля?";
            string strMessage = "Внимание данные не будут выведены!!!";
            System.Windows.MessageBoxButton button = System.Windows.MessageBoxButton.YesNo;
            System.Windows.MessageBoxImage icon = System.Windows.MessageBoxImage.Warning;
            System.Windows.MessageBoxResult resul;
            // Only Yes cancels.
            resul = System.Windows.MessageBox.Show(strWindowHeader, strMessage, button, MessageBoxImage.Warning);

            if (resul == System.Windows.MessageBoxResult.Yes)
            {
                // Cancels the source created by the latest read.
                this.cancelTokenSource.Cancel();
                argument.metosCircularProgressBar.Invoke(0, 1);
            }
        }


        //нумерация строк
        private void gcProfil1_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // 1-based row number in the header of gcProfil1.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        //Профиль 2
        private async void Btn_Read_Attribut2Y_OnClick(object sender, RoutedEventArgs e)
        {
            // Full read of tab 2, 01.00.99.03.00.255, into gcProfil2, with column codes in
            // txbAttribut2. Its steps match tab 1's full read.
            e.Handled = true;

            //Проверка инициализации периода интегрирования
            if (string.IsNullOrEmpty(this.BasisProfilUc2.labelPeriodIntegrir.Content.ToString()) || this.BasisProfilUc2.labelPeriodIntegrir.Content.ToString() == "-1")
            {
                //Обнуляем индикатор выполнения
                argument.metosCircularProgressBar.Invoke(0, 1);
                // Returns silently without a known period.
                return;
            }

            // Any running read blocks this one.
            if (flagThread > 0)
            {
                MessageBox.Show("Поток на измерение уже запущен", "ВНИМАНИЕ!!!");
                return;
            }

            // Fresh source for this read.
            cancelTokenSource = new CancellationTokenSource();
            token = cancelTokenSource.Token;

            argument.metosCircularProgressBar.Invoke(0, 1);

            // Old rows cleared first.
            gcProfil2.ItemsSource = null;
            argument.metodClearListBox.Invoke();

            // The read stops if the connection check returns 2.
            if (argument.supportCoonection.Invoke() == 2)
            {
                MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                return;
            }

           

            ClassTasks Tasks = new ClassTasks(argument.socket, argument.serialPort,
        argument.metodAddItemListBox,  argument.clientAdress,  argument.serverAdress,  argument.metodAddAllItemListBox,
             argument.numberOfAttempts, argument.nextReading);


            try
            {
                // maxRecord from tab 2's record count label.
                Tasks.maxRecord = Convert.ToInt32(this.BasisProfilUc2.labelNumberRecordProfil.Content.ToString());
            }
            catch (System.SystemException ex)
            {
                MessageBox.Show(ex.Source + ex.Source + ex.StackTrace.ToString());
                return;
            }

            Tasks.CircularProgress = argument.metosCircularProgressBar;

            List<string> listCommand = new List<string>();
            // paramProfileLoad2's commands come first.
            listCommand = argument.metodListCommandProfil();

            // Buffer request "07,01.00.99.03.00.255,02".
            listCommand.Add("07," + argument.obisKodForValue + ",02");
            // Scale request equal to tab 2's obisCodScaleProfile.
            listCommand.Add("07,01.00.94.07.04.255,02");
          

            List<stCommand> listCommandst = new List<stCommand>();

            foreach (string cmd in listCommand)
            {
                // Формируем СОМ
                stCommand commandst = stCommand.createStCommand(cmd, 1);
                listCommandst.Add(commandst);
            }

            // Gate raised after all checks.
            flagThread = 1;
            stopThread = 0;
           
            // Continuation on the UI thread.
            await Tasks.executeFlowCmmandProfilAsync(listCommand, token).ContinueWith(antecedent =>
            {
                try
                {
                    List<resultRead> rezultRead = new List<resultRead>();

                    // Rethrows a failed read.
                    List<AnswerResult> listRead = antecedent.GetAwaiter().GetResult();

                    // Cancelled reads show nothing.
                    if (token.IsCancellationRequested == true)
                    {
                        argument.metosCircularProgressBar.Invoke(0, 1);
                        this.flagThread = 0;
                        this.stopThread = 0;
                        return;
                    }


                    // Нет ответа
                    if (listRead.Count == 0)
                    {
                        // No answers: reset flags.
                        argument.metosCircularProgressBar.Invoke(0, 1);
                        this.flagThread = 0;
                        this.stopThread = 0;

                        return;
                    }

                 
                    List<string> listVa = new List<string>();
                    List<string> masOcod = new List<string>();

                    // Descriptions for key derivation.
                    List<string> decoder = decoderClassid7.classid7(listRead);

                    string keyBaseObks = string.Empty;
                    string keyCaptureObks = string.Empty;

                    keyBaseObks = decoderClassid7.obisKodNameColumns(decoder);
                    // Capture key for tab 2's object.
                    keyCaptureObks = decoderClassid7.obisCaptureValue(decoder, argument.obisKodForValue);

                    List<AnswerResult> answerResNames = BasicClass.listAnswerResultObisKod(listRead, keyBaseObks);

                    // Decoder for (0, 7).
                    AbstraсtDecoderClass instDecoder = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox).createSpecificCDecoder(0, 7);
                    instDecoder.createAllDictionary();

                    //Декодируем данные
                    foreach (AnswerResult res in answerResNames)
                    {
                       
                        {
                            // One decoded string per column-list answer.
                            string readStr = instDecoder.MetodDecoder(keyBaseObks, 1).Invoke(BasicClass.massivByteToString(res.ReadAnswer));

                            listVa.Add(readStr);

                            
                        }
                    }

                    List<string> packListVa = new List<string>();

                    foreach (string line in listVa)
                    {
                        string[] destr = line.Split(new char[] { '$' });

                        foreach (string lin in destr)
                        {
                            // Column codes; empty ones dropped.
                            string packLin = ClassFunctionDecoder.obisCodColumnsProfil(lin);

                            if (!string.IsNullOrEmpty(packLin))
                            {
                                packListVa.Add(packLin);
                            }
                        }
                    }

                    // Column codes to txbAttribut2.
                    nameColumnsToTextBoxProfil2(packListVa);

                    List<string> listPackDa = new List<string>();
                    List<AnswerResult> answerResPack = BasicClass.listAnswerResultObisKod(listRead, keyCaptureObks);

                    List<string> packValue = new List<string>();

                    foreach (AnswerResult res in answerResPack)
                    {


                        // Packed rows.
                        string pack = ClassFunctionDecoder.separationAnswer0702(BasicClass.massivByteToString(res.ReadAnswer));

                        packValue.Add(pack);
                    }

                    List<string> listValue = new List<string>();

                    foreach (string line in packValue)
                    {

                        // Flattened values.
                        List<string> listLin = ClassFunctionDecoder.separationValueColumnsLoadProfil(line);

                        listValue.AddRange(listLin);
                    }

                    //Читаем массив коэффициентов

                    List<AnswerResult> answerResPack1 = BasicClass.listAnswerResultObisKod(listRead, argument.obisCodScaleProfile);

                    List<string> packValue1 = new List<string>();

                    foreach (AnswerResult res in answerResPack1)
                    {
                        // Scaler entries.
                        List<string> pack = ClassFunctionDecoder.seprationListValue(BasicClass.massivByteToString(res.ReadAnswer));

                        packValue1.AddRange(pack);
                    }

                    //Обработка коэффициентов
                    List<string> listMasStr = new List<string>();

                    List<string> listMasStrDec = new List<string>();

                    List<double> listMasStrCoef = new List<double>();

                    foreach (string res in packValue1)
                    {

                        // Signed exponent from characters 2-3.
                        sbyte b = (sbyte)BasicClass.HexToInt(res.Substring(2, 2));

                        // 10^exponent.
                        double coeff = (1 * Math.Pow(10, b));

                        listMasStrCoef.Add(coeff);

                        // Unit text from characters 6-7.
                        string lin = (decoderClassidG3.typeValuesForPhysicalUnits((int)BasicClass.HexToInt(res.Substring(6, 2))));
                        string[] destr = lin.Split(new char[] { ',' });

                        listMasStrDec.Add(lin);
                    }

                    // Five entries are needed for gcProfil2's columns 1 to 4.
                    if (listMasStrDec.Count > 4)
                    { // сроим названия с учетом scale
                        string str0 = this.gcProfil2.Columns[1].Header.ToString();
                        str0 = str0.Split(new char[] { '(' })[0] + "(" + listMasStrDec[1].Split(new char[] { ',' })[0] + " )";
                        this.gcProfil2.Columns[1].Header = str0;

                        string str1 = this.gcProfil2.Columns[2].Header.ToString();
                        str1 = str1.Split(new char[] { '(' })[0] + "(" + listMasStrDec[2].Split(new char[] { ',' })[0] + " )";
                        this.gcProfil2.Columns[2].Header = str1;

                        string str2 = this.gcProfil2.Columns[3].Header.ToString();
                        str2 = str2.Split(new char[] { '(' })[0] + "(" + listMasStrDec[3].Split(new char[] { ',' })[0] + " )";
                        this.gcProfil2.Columns[3].Header = str2;

                        string str3 = this.gcProfil2.Columns[4].Header.ToString();
                        str3 = str3.Split(new char[] { '(' })[0] + "(" + listMasStrDec[4].Split(new char[] { ',' })[0] + " )";
                        this.gcProfil2.Columns[4].Header = str3;
                    }
                    else
                    {
                        // Warning only.
                        MessageBox.Show("Не считан профиль масштаба для " + argument.obisCodScaleProfile + "корректное декодирование невозможно ", "Внимание!!!");

                    }


                    List<ResultAnswerProfil> resA = new List<ResultAnswerProfil>();
                    // Rows built.
                    resA = ClassFunctionDecoder.listValueProfil(listValue, listMasStrCoef);
                    gcProfil2.ItemsSource = resA;

                    argument.metosCircularProgressBar.Invoke(0, 1);

                    // Flags cleared.
                    flagThread = 0;
                    stopThread = 0;

                }
                catch (System.SystemException ex)
                {
                    // Reported and reset.
                    MessageBox.Show(ex.Message + ex.Source + ex.StackTrace.ToString(), "LoadProfilePage");
                    argument.metosCircularProgressBar.Invoke(0, 1);
                    this.flagThread = 0;
                    stopThread = 0;

                    return;

                }

                
            }, TaskScheduler.FromCurrentSynchronizationContext());  
            
        }
        /// <summary>
        /// Reads tab 2's profile between two typed record numbers, using BasisProfilUc2's inputs
        /// and gcProfil2 as the target, in the same way as tabs 0 and 1.
        /// </summary>
        private async void btnSelectiveRecordY_OnClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            //Проверка инициализации периода интегрирования
            if (string.IsNullOrEmpty(this.BasisProfilUc2.labelPeriodIntegrir.Content.ToString()) || this.BasisProfilUc2.labelPeriodIntegrir.Content.ToString() == "-1")
            {
                //Обнуляем индикатор выполнения
                argument.metosCircularProgressBar.Invoke(0, 1);
                return;
            }

            // Control-wide gate.
            if (flagThread > 0)
            {
                MessageBox.Show("Поток на измерение уже запущен", "ВНИМАНИЕ!!!");
                return;
            }

            cancelTokenSource = new CancellationTokenSource();
            token = cancelTokenSource.Token; 

           

            argument.metosCircularProgressBar.Invoke(0, 1);

            int numberRecordBegin = 0;
            int numberRecordEnd = 0;

            try
            {
                // Parse errors are reported before sending.
                numberRecordBegin = System.Convert.ToInt32(this.BasisProfilUc2.beginNumberRecord.Text);
                numberRecordEnd = System.Convert.ToInt32(this.BasisProfilUc2.endNumberRecord.Text);
            }
            catch (System.SystemException ex)
            {
                MessageBox.Show(ex.Message + ex.Source + ex.StackTrace.ToString());
                return;

            }

            // A start above the end is refused.
            if (numberRecordBegin > numberRecordEnd)
            {
                MessageBox.Show("Внимание ошибка ввода номеров записей!!!", "Начальная запись должны меньше конечной", System.Windows.MessageBoxButton.OK);
                return;

            }

            gcProfil2.ItemsSource = null;
            argument.metodClearListBox.Invoke();

            // Connection check after input validation.
            if (argument.supportCoonection.Invoke() == 2)
            {
                MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                return;
            }

           

            ClassTasks Tasks;

            Tasks = new ClassTasks(argument.socket, argument.serialPort,
            argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
            argument.numberOfAttempts, argument.nextReading);

            try
            {
                // maxRecord = end − start: 1 to 48 gives 47.
                Tasks.maxRecord = System.Convert.ToInt32(numberRecordEnd) - System.Convert.ToInt32(numberRecordBegin);
            }
            catch (System.SystemException ex)
            {
                MessageBox.Show(ex.Source + ex.Source + ex.StackTrace.ToString());

                return;

            }

            Tasks.CircularProgress = argument.metosCircularProgressBar;

            List<string> listCommand = new List<string>();
            // paramProfileLoad2's commands first.
            listCommand = argument.metodListCommandProfil();

            string spack;
            spack = "020406";
            // Start and end numbers are passed through IntToHexLength with length 8.
            string str1 = BasicClass.IntToHexLength(numberRecordBegin, 8);
            string str2 = BasicClass.IntToHexLength(numberRecordEnd, 8);
            spack += str1 + "06" + str2 + "120001120005";

            // "$02$" selective request for tab 2's object.
            string strcm = "07," + argument.obisKodForValue + ",02$02$" + spack;

            listCommand.Add(strcm);
            // Literal scale request equal to tab 2's obisCodScaleProfile.
            listCommand.Add("07,01.00.94.07.04.255,02");


            List<stCommand> listCommandst = new List<stCommand>();

            foreach (string cmd in listCommand)
            {
                // Формируем СОМ
                stCommand commandst = stCommand.createStCommand(cmd, 1);
                listCommandst.Add(commandst);
            }

            // Gate raised before the await.
            flagThread = 1;
            stopThread = 0;
            
            // UI-thread continuation.
            await Tasks.executeFlowCmmandProfilAsync(listCommand, token).ContinueWith(antecedent =>
            {
                try
                {
                    List<resultRead> rezultRead = new List<resultRead>();

                    List<AnswerResult> listRead = antecedent.GetAwaiter().GetResult();

                    // A stop request discards the answers.
                    if (token.IsCancellationRequested == true)
                    {
                        argument.metosCircularProgressBar.Invoke(0, 1);
                        this.flagThread = 0;
                        this.stopThread = 0;
                        return;
                    }

                    // Нет ответа
                    if (listRead.Count == 0)
                    {
                        // No answers: reset.
                        argument.metosCircularProgressBar.Invoke(0, 1);
                        this.flagThread = 0;
                        this.stopThread = 0;
                        return;
                    }

                    List<string> listVa = new List<string>();
                    List<string> masOcod = new List<string>();

                    // Decoding as in tab 2's full read.
                    List<string> decoder = decoderClassid7.classid7(listRead);

                    string keyBaseObks = string.Empty;
                    string keyCaptureObks = string.Empty;

                    keyBaseObks = decoderClassid7.obisKodNameColumns(decoder);
                    keyCaptureObks = decoderClassid7.obisCaptureValue(decoder, argument.obisKodForValue);

                    List<AnswerResult> answerResNames = BasicClass.listAnswerResultObisKod(listRead, keyBaseObks);

                    AbstraсtDecoderClass instDecoder = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox).createSpecificCDecoder(0, 7);
                    instDecoder.createAllDictionary();

                    //Декодируем данные
                    foreach (AnswerResult res in answerResNames)
                    {
                        // Column strings.
                        string readStr = instDecoder.MetodDecoder(keyBaseObks, 1).Invoke(BasicClass.massivByteToString(res.ReadAnswer));

                        listVa.Add(readStr);

                    }

                    List<string> packListVa = new List<string>();

                    foreach (string line in listVa)
                    {
                        string[] destr = line.Split(new char[] { '$' });

                        foreach (string lin in destr)
                        {
                            string packLin = ClassFunctionDecoder.obisCodColumnsProfil(lin);

                            if (!string.IsNullOrEmpty(packLin))
                            {
                                packListVa.Add(packLin);
                            }
                        }
                    }

                    // Column codes to txbAttribut2.
                    nameColumnsToTextBoxProfil2(packListVa);

                    List<string> listPackDa = new List<string>();
                    List<AnswerResult> answerResPack = BasicClass.listAnswerResultObisKod(listRead, keyCaptureObks);

                    List<string> packValue = new List<string>();

                    foreach (AnswerResult res in answerResPack)
                    {

                        // Packed rows.
                        string pack = ClassFunctionDecoder.separationAnswer0702(BasicClass.massivByteToString(res.ReadAnswer));

                        packValue.Add(pack);
                    }

                    List<string> listValue = new List<string>();

                    foreach (string line in packValue)
                    {

                        // Flattened values.
                        List<string> listLin = ClassFunctionDecoder.separationValueColumnsLoadProfil(line);

                        listValue.AddRange(listLin);
                    }

                    //Читаем массив коэффициентов

                    List<AnswerResult> answerResPack1 = BasicClass.listAnswerResultObisKod(listRead, argument.obisCodScaleProfile);

                    List<string> packValue1 = new List<string>();

                    foreach (AnswerResult res in answerResPack1)
                    {
                        // Scaler entries.
                        List<string> pack = ClassFunctionDecoder.seprationListValue(BasicClass.massivByteToString(res.ReadAnswer));

                        packValue1.AddRange(pack);
                    }

                    //Обработка коэффициентов
                    List<string> listMasStr = new List<string>();

                    List<string> listMasStrDec = new List<string>();

                    List<double> listMasStrCoef = new List<double>();

                    foreach (string res in packValue1)
                    {

                        // Signed exponent.
                        sbyte b = (sbyte)BasicClass.HexToInt(res.Substring(2, 2));

                        // 10^exponent.
                        double coeff = (1 * Math.Pow(10, b));

                        listMasStrCoef.Add(coeff);

                        // Unit text.
                        string lin = (decoderClassidG3.typeValuesForPhysicalUnits((int)BasicClass.HexToInt(res.Substring(6, 2))));
                        string[] destr = lin.Split(new char[] { ',' });

                        listMasStrDec.Add(lin);
                    }

                    // Needs five entries.
                    if (listMasStrDec.Count > 4)
                    { // сроим названия с учетом scale
                        string str0 = this.gcProfil2.Columns[1].Header.ToString();
                        str0 = str0.Split(new char[] { '(' })[0] + "(" + listMasStrDec[1].Split(new char[] { ',' })[0] + " )";
                        this.gcProfil2.Columns[1].Header = str0;

                        string str1 = this.gcProfil2.Columns[2].Header.ToString();
                        str1 = str1.Split(new char[] { '(' })[0] + "(" + listMasStrDec[2].Split(new char[] { ',' })[0] + " )";
                        this.gcProfil2.Columns[2].Header = str1;

                        string str2 = this.gcProfil2.Columns[3].Header.ToString();
                        str2 = str2.Split(new char[] { '(' })[0] + "(" + listMasStrDec[3].Split(new char[] { ',' })[0] + " )";
                        this.gcProfil2.Columns[3].Header = str2;

                        string str3 = this.gcProfil2.Columns[4].Header.ToString();
                        str3 = str3.Split(new char[] { '(' })[0] + "(" + listMasStrDec[4].Split(new char[] { ',' })[0] + " )";
                        this.gcProfil2.Columns[4].Header = str3;
                    }
                    else
                    {
                        // Warning only.
                        MessageBox.Show("Не считан профиль масштаба для " + argument.obisCodScaleProfile + "корректное декодирование невозможно ", "Внимание!!!");

                    }

                    List<ResultAnswerProfil> resA = new List<ResultAnswerProfil>();
                    // Rows built.
                    resA = ClassFunctionDecoder.listValueProfil(listValue, listMasStrCoef);
                    gcProfil2.ItemsSource = resA;

                    argument.metosCircularProgressBar.Invoke(0, 1);

                    // Flags cleared.
                    flagThread = 0;
                    stopThread = 0;

                }
                catch (System.SystemException ex)
                {
                    // Reported and reset.
                    MessageBox.Show(ex.Message + ex.Source + ex.StackTrace.ToString(), "LoadProfilePage");
                    argument.metosCircularProgressBar.Invoke(0, 1);
                    this.flagThread = 0;
                    this.stopThread = 0;

                    return;

                }

            }, TaskScheduler.FromCurrentSynchronizationContext());  
            
        }

        /// <summary>
        /// Reads tab 2's profile between two dates. maxRecord comes from the span and
        /// periodIntegration, as set when tab 2 was selected.
        /// </summary>
        private async void btnSelectiveDataY_OnClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            //Проверка инициализации периода интегрирования
            if (string.IsNullOrEmpty(this.BasisProfilUc2.labelPeriodIntegrir.Content.ToString()) || this.BasisProfilUc2.labelPeriodIntegrir.Content.ToString() == "-1")
            {
                //Обнуляем индикатор выполнения
                argument.metosCircularProgressBar.Invoke(0, 1);
                return;
            }

            // One read at a time.
            if (flagThread > 0)
            {
                MessageBox.Show("Поток на измерение уже запущен", "ВНИМАНИЕ!!!");
                return;
            }

            cancelTokenSource = new CancellationTokenSource();
            token = cancelTokenSource.Token; 

          
            argument.metosCircularProgressBar.Invoke(0, 1);

            DateTime beginDateTime = new DateTime();
            DateTime endDateTime = new DateTime();

            try
            {
                // Bounds from BasisProfilUc2's pickers.
                beginDateTime = this.BasisProfilUc2.BeginDateTime.generatedDate();
                endDateTime = this.BasisProfilUc2.EndDateTime.generatedDate();
            }
            catch (System.SystemException ex)
            {
                MessageBox.Show(ex.Message + ex.Source + ex.StackTrace.ToString());
                return;

            }

            // A year of 2000 in either bound is refused.
            if (beginDateTime.Year == 2000 || endDateTime.Year == 2000)
            {
                MessageBox.Show("Неправильно выбрана одна из дат", "ВНИМАНИЕ!!!");

                return;
            }

            // The end must be later than the start.
            if (beginDateTime >= endDateTime)
            {
                MessageBox.Show("Конечная дата должна быть больше начальной", "Внимание!!!");
                return;
            }


            gcProfil2.ItemsSource = null;
            argument.metodClearListBox.Invoke();

            // Connection check after the date checks.
            if (argument.supportCoonection.Invoke() == 2)
            {
                MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                return;
            }

            

            ClassTasks Tasks;

            Tasks = new ClassTasks(argument.socket, argument.serialPort,
            argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
            argument.numberOfAttempts, argument.nextReading);

           
            // Positive span.
            TimeSpan itemTime = endDateTime - beginDateTime;

            if (periodIntegration > 0)
            {
                // Seconds over the period. Two days with a 900 period give 172,800 / 900 = 192
                // records.
                long k = itemTime.Ticks / periodIntegration;
                k = k / 10000000;

                // Estimated record count.
                Tasks.maxRecord = (int)k;
            }

            // An unknown period stops the click.
            if (periodIntegration <= 0)
            {
                MessageBox.Show("Период интегрирования не определен", "ВНИМАНИЕ!!!");
                return;

            }

            // Прогресс бар операции чтения
            Tasks.CircularProgress = argument.metosCircularProgressBar;

            List<string> listCommand = new List<string>();
            listCommand = argument.metodListCommandProfil();

            string spack1;

            // Fixed spaced prefix.
            spack1 = "01 01 02 04 02 04 12 00 08 09 06 00 00 01 00 00 FF 0F 02 12 00 00";

            // Encoded begin date, then the end date.
            spack1 += ClassFunctionDecoder.compactString090CDateTimeBeginPeriod(beginDateTime);
            spack1 += ClassFunctionDecoder.compactString090CDateTimeEndPeriod(endDateTime);
            // Fixed tail.
            spack1 += "01 00";

            // "$01$" request for tab 2's object.
            string strcm = "07," + argument.obisKodForValue + ",02$01$" + spack1;

            listCommand.Add(strcm);
            // Scale request taken from argument.obisCodScaleProfile.
            listCommand.Add(argument.obisCodScaleProfile);

            List<stCommand> listCommandst = new List<stCommand>();

            foreach (string cmd in listCommand)
            {
                // Формируем СОМ
                stCommand commandst = stCommand.createStCommand(cmd, 1);
                listCommandst.Add(commandst);
            }

            // Gate raised before the await.
            flagThread = 1;
            stopThread = 0;
            
            // UI-thread continuation.
            await Tasks.executeFlowCmmandProfilAsync(listCommand, token).ContinueWith(antecedent =>
            {
                try
                {
                    List<resultRead> rezultRead = new List<resultRead>();

                    // Rethrows read failures.
                    List<AnswerResult> listRead = antecedent.GetAwaiter().GetResult();

                    // A stop request drops the answers.
                    if (token.IsCancellationRequested == true)
                    {
                        argument.metosCircularProgressBar.Invoke(0, 1);
                        this.flagThread = 0;
                        this.stopThread = 0;
                        return;
                    }

                    // Нет ответа
                    if (listRead.Count == 0)
                    {
                        // No answers: reset.
                        argument.metosCircularProgressBar.Invoke(0, 1);
                        flagThread = 0;
                        stopThread = 0;
                        return;
                    }

                    List<string> listVa = new List<string>();
                    List<string> masOcod = new List<string>();

                    // Same decoding chain.
                    List<string> decoder = decoderClassid7.classid7(listRead);

                    string keyBaseObks = string.Empty;
                    string keyCaptureObks = string.Empty;

                    keyBaseObks = decoderClassid7.obisKodNameColumns(decoder);
                    keyCaptureObks = decoderClassid7.obisCaptureValue(decoder, argument.obisKodForValue);

                    List<AnswerResult> answerResNames = BasicClass.listAnswerResultObisKod(listRead, keyBaseObks);

                    AbstraсtDecoderClass instDecoder = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox).createSpecificCDecoder(0, 7);
                    instDecoder.createAllDictionary();

                    //Декодируем данные
                    foreach (AnswerResult res in answerResNames)
                    {
                        // Column strings.
                        string readStr = instDecoder.MetodDecoder(keyBaseObks, 1).Invoke(BasicClass.massivByteToString(res.ReadAnswer));

                        listVa.Add(readStr);

                    }

                    List<string> packListVa = new List<string>();

                    foreach (string line in listVa)
                    {
                        string[] destr = line.Split(new char[] { '$' });

                        foreach (string lin in destr)
                        {
                            string packLin = ClassFunctionDecoder.obisCodColumnsProfil(lin);

                            if (!string.IsNullOrEmpty(packLin))
                            {
                                packListVa.Add(packLin);
                            }
                        }
                    }

                    // Column codes to txbAttribut2.
                    nameColumnsToTextBoxProfil2(packListVa);

                    List<string> listPackDa = new List<string>();
                    List<AnswerResult> answerResPack = BasicClass.listAnswerResultObisKod(listRead, keyCaptureObks);

                    List<string> packValue = new List<string>();

                    foreach (AnswerResult res in answerResPack)
                    {

                        // Packed rows.
                        string pack = ClassFunctionDecoder.separationAnswer0702(BasicClass.massivByteToString(res.ReadAnswer));

                        packValue.Add(pack);
                    }

                    List<string> listValue = new List<string>();

                    foreach (string line in packValue)
                    {

                        // Flattened values.
                        List<string> listLin = ClassFunctionDecoder.separationValueColumnsLoadProfil(line);

                        listValue.AddRange(listLin);
                    }


                    //Читаем массив коэффициентов

                    List<AnswerResult> answerResPack1 = BasicClass.listAnswerResultObisKod(listRead, argument.obisCodScaleProfile);

                    List<string> packValue1 = new List<string>();

                    foreach (AnswerResult res in answerResPack1)
                    {
                        // Scaler entries.
                        List<string> pack = ClassFunctionDecoder.seprationListValue(BasicClass.massivByteToString(res.ReadAnswer));

                        packValue1.AddRange(pack);
                    }

                    //Обработка коэффициентов
                    List<string> listMasStr = new List<string>();

                    List<string> listMasStrDec = new List<string>();

                    List<double> listMasStrCoef = new List<double>();

                    foreach (string res in packValue1)
                    {

                        // Signed exponent.
                        sbyte b = (sbyte)BasicClass.HexToInt(res.Substring(2, 2));

                        // 10^exponent.
                        double coeff = (1 * Math.Pow(10, b));

                        listMasStrCoef.Add(coeff);

                        // Unit text.
                        string lin = (decoderClassidG3.typeValuesForPhysicalUnits((int)BasicClass.HexToInt(res.Substring(6, 2))));
                        string[] destr = lin.Split(new char[] { ',' });

                        listMasStrDec.Add(lin);
                    }

                    // Relabels gcProfil2 columns 1 to 4.
                    if (listMasStrDec.Count > 4)
                    { // сроим названия с учетом scale
                        string str0 = this.gcProfil2.Columns[1].Header.ToString();
                        str0 = str0.Split(new char[] { '(' })[0] + "(" + listMasStrDec[1].Split(new char[] { ',' })[0] + " )";
                        this.gcProfil2.Columns[1].Header = str0;

                        string str1 = this.gcProfil2.Columns[2].Header.ToString();
                        str1 = str1.Split(new char[] { '(' })[0] + "(" + listMasStrDec[2].Split(new char[] { ',' })[0] + " )";
                        this.gcProfil2.Columns[2].Header = str1;

                        string str2 = this.gcProfil2.Columns[3].Header.ToString();
                        str2 = str2.Split(new char[] { '(' })[0] + "(" + listMasStrDec[3].Split(new char[] { ',' })[0] + " )";
                        this.gcProfil2.Columns[3].Header = str2;

                        string str3 = this.gcProfil2.Columns[4].Header.ToString();
                        str3 = str3.Split(new char[] { '(' })[0] + "(" + listMasStrDec[4].Split(new char[] { ',' })[0] + " )";
                        this.gcProfil2.Columns[4].Header = str3;
                    }
                    else
                    {
                        // Warning only.
                        MessageBox.Show("Не считан профиль масштаба для " + argument.obisCodScaleProfile + "корректное декодирование невозможно ", "Внимание!!!");

                    }

                    List<ResultAnswerProfil> resA = new List<ResultAnswerProfil>();
                    // Rows built.
                    resA = ClassFunctionDecoder.listValueProfil(listValue, listMasStrCoef);
                    gcProfil2.ItemsSource = resA;

                    argument.metosCircularProgressBar.Invoke(0, 1);

                    // Flags cleared.
                    flagThread = 0;
                    stopThread = 0;

                }
                catch (System.SystemException ex)
                {
                    // Reported and reset.
                    MessageBox.Show(ex.Message + ex.Source + ex.StackTrace.ToString(), "LoadProfilePage");
                    argument.metosCircularProgressBar.Invoke(0, 1);
                    this.flagThread = 0;
                    stopThread = 0;

                    return;

                }

            }, TaskScheduler.FromCurrentSynchronizationContext());  
            
        }

        /// <summary>
        /// Confirms and cancels the current read for tab 2, through the shared source.
        /// </summary>
        private void BtnStopReadY_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            //Модальное диалоговое окно вопроса остановки чтения потока
            string strWindowHeader = "Внимание остановить чтение профиля?";
            string strMessage = "Внимание данные не будут выведены!!!";
            System.Windows.MessageBoxButton button = System.Windows.MessageBoxButton.YesNo;
            System.Windows.MessageBoxImage icon = System.Windows.MessageBoxImage.Warning;
            System.Windows.MessageBoxResult resul;
            // Only Yes cancels.
            resul = System.Windows.MessageBox.Show(strWindowHeader, strMessage, button, MessageBoxImage.Warning);

            if (resul == System.Windows.MessageBoxResult.Yes)
            {
                // Cancels the latest read's source.
                this.cancelTokenSource.Cancel();
                argument.metosCircularProgressBar.Invoke(0, 1);
            }
        }


        //нумерация строк
        private void gcProfil2_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // 1-based row numbers for gcProfil2.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        //Дневной профиль
        private async void Btn_Read_Attribut2D_OnClick(object sender, RoutedEventArgs e)
        {
            // Full read of the daily profile into gcProfilD. It uses the Month splitters for the
            // rows, relabels columns 1 to 8, and also writes each row's commitTime to txbAttribut.
            e.Handled = true;

            //Проверка инициализации периода интегрирования
            if (string.IsNullOrEmpty(this.BasisProfilUcD.labelPeriodIntegrir.Content.ToString()) || this.BasisProfilUcD.labelPeriodIntegrir.Content.ToString() == "-1")
            {
                //Обнуляем индикатор выполнения
                argument.metosCircularProgressBar.Invoke(0, 1);
                // Returns silently when the daily period label is empty or "-1".
                return;
            }


            // A read on any tab blocks this one.
            if (flagThread > 0)
            {
                MessageBox.Show("Поток на измерение уже запущен", "ВНИМАНИЕ!!!");
                return;
            }

            // Fresh source for this read.
            cancelTokenSource = new CancellationTokenSource();
            token = cancelTokenSource.Token; 

            argument.metosCircularProgressBar.Invoke(0, 1);

            // Old daily rows cleared first.
            gcProfilD.ItemsSource = null;
            argument.metodClearListBox.Invoke();

            // The read stops if the connection check returns 2.
            if (argument.supportCoonection.Invoke() == 2)
            {
                MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                return;
            }

            

            ClassTasks Tasks = new ClassTasks(argument.socket, argument.serialPort,
        argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
        argument.numberOfAttempts, argument.nextReading);


            try
            {
                // maxRecord from the daily record count label.
                Tasks.maxRecord = Convert.ToInt32(this.BasisProfilUcD.labelNumberRecordProfil.Content.ToString());
            }
            catch (System.SystemException ex)
            {
                MessageBox.Show(ex.Source + ex.Source + ex.StackTrace.ToString());
                return;
            }

            Tasks.CircularProgress = argument.metosCircularProgressBar;

            List<string> listCommand = new List<string>();
            // paramDailyProfile's commands first.
            listCommand = argument.metodListCommandProfil();
           
            // Buffer request "07,01.00.98.02.00.255,02".
            listCommand.Add("07," + argument.obisKodForValue + ",02");
            // Daily scale request; it must equal the obisCodScaleProfile set on tab 3 so the
            // answers can be found.
            listCommand.Add("07,01.00.94.07.02.255,02");

            List<stCommand> listCommandst = new List<stCommand>();

            foreach (string cmd in listCommand)
            {
                // Формируем СОМ
                stCommand commandst = stCommand.createStCommand(cmd, 1);
                listCommandst.Add(commandst);
            }

            // Gate raised after all checks.
            flagThread = 1;
            stopThread = 0;
           
            // UI-thread continuation.
            await Tasks.executeFlowCmmandProfilAsync(listCommand, token).ContinueWith(antecedent =>
            {
                try
                {
                    List<resultRead> rezultRead = new List<resultRead>();

                    // Rethrows a failed read.
                    List<AnswerResult> listRead = antecedent.GetAwaiter().GetResult();

                    // Cancellation discards the answers.
                    if (token.IsCancellationRequested == true)
                    {
                        argument.metosCircularProgressBar.Invoke(0, 1);
                        flagThread = 0;
                        stopThread = 0;
                        return; 
                    }


                    // Нет ответа
                    if (listRead.Count == 0)
                    {
                        // No answers: reset.
                        argument.metosCircularProgressBar.Invoke(0, 1);
                        flagThread = 0;
                        stopThread = 0;

                        return;
                    }

                    List<string> listVa = new List<string>();
                    List<string> masOcod = new List<string>();

                    // Descriptions for the two keys.
                    List<string> decoder = decoderClassid7.classid7(listRead);

                    string keyBaseObks = string.Empty;
                    string keyCaptureObks = string.Empty;

                    keyBaseObks = decoderClassid7.obisKodNameColumns(decoder);
                    // Capture key for the daily object.
                    keyCaptureObks = decoderClassid7.obisCaptureValue(decoder, argument.obisKodForValue);

                    List<AnswerResult> answerResNames = BasicClass.listAnswerResultObisKod(listRead, keyBaseObks);

                    // Decoder for (0, 7).
                    AbstraсtDecoderClass instDecoder = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox).createSpecificCDecoder(0, 7);
                    instDecoder.createAllDictionary();

                    //Декодируем данные
                    foreach (AnswerResult res in answerResNames)
                    {
                        {
                            // Decoded column strings.
                            string readStr = instDecoder.MetodDecoder(keyBaseObks, 1).Invoke(BasicClass.massivByteToString(res.ReadAnswer));

                            listVa.Add(readStr);

                        }
                    }

                    List<string> packListVa = new List<string>();

                    foreach (string line in listVa)
                    {
                        string[] destr = line.Split(new char[] { '$' });

                        foreach (string lin in destr)
                        {
                            // Column codes; empty ones dropped.
                            string packLin = ClassFunctionDecoder.obisCodColumnsProfil(lin);

                            if (!string.IsNullOrEmpty(packLin))
                            {
                                packListVa.Add(packLin);
                            }
                        }
                    }

                    // Column codes to txbAttributD.
                    nameColumnsToTextBoxProfilD(packListVa);

                    List<string> listPackDa = new List<string>();
                    List<AnswerResult> answerResPack = BasicClass.listAnswerResultObisKod(listRead, keyCaptureObks);

                    List<string> packValue = new List<string>();

                    foreach (AnswerResult res in answerResPack)
                    {


                        // The Month variant extracts the packed daily rows.
                        string pack = ClassFunctionDecoder.separationAnswer0702Month(BasicClass.massivByteToString(res.ReadAnswer));

                        packValue.Add(pack);
                    }

                    List<string> listValue = new List<string>();

                    foreach (string line in packValue)
                    {

                        // The Month variant splits the rows into values.
                        List<string> listLin = ClassFunctionDecoder.separationValueColumnsLoadProfilMonth(line);

                        listValue.AddRange(listLin);
                    }

                    //Читаем массив коэффициентов

                    List<AnswerResult> answerResPack1 = BasicClass.listAnswerResultObisKod(listRead, argument.obisCodScaleProfile);

                    List<string> packValue1 = new List<string>();

                    foreach (AnswerResult res in answerResPack1)
                    {
                        // Scaler entries for the daily object.
                        List<string> pack = ClassFunctionDecoder.seprationListValue(BasicClass.massivByteToString(res.ReadAnswer));

                        packValue1.AddRange(pack);
                    }

                    //Обработка коэффициентов
                    List<string> listMasStr = new List<string>();

                    List<string> listMasStrDec = new List<string>();

                    List<double> listMasStrCoef = new List<double>();

                    foreach (string res in packValue1)
                    {

                        // Signed exponent from characters 2-3.
                        sbyte b = (sbyte)BasicClass.HexToInt(res.Substring(2, 2));

                        // 10^exponent.
                        double coeff = (1 * Math.Pow(10, b));

                        listMasStrCoef.Add(coeff);

                        // Unit text from characters 6-7.
                        string lin = (decoderClassidG3.typeValuesForPhysicalUnits((int)BasicClass.HexToInt(res.Substring(6, 2))));
                        string[] destr = lin.Split(new char[] { ',' });

                        listMasStrDec.Add(lin);
                    }

                    // This branch relabels columns 1 to 8 from entries 1 to 8; column 0 is left
                    // alone.
                    if (listMasStrDec.Count > 7)
                    { // сроим названия с учетом scale
                        string str0 = this.gcProfilD.Columns[1].Header.ToString();
                        // Same header rule: text before '(' plus the unit's first field.
                        str0 = str0.Split(new char[] { '(' })[0] + "(" + listMasStrDec[1].Split(new char[] { ',' })[0] + " )";
                        this.gcProfilD.Columns[1].Header = str0;

                        string str1 = this.gcProfilD.Columns[2].Header.ToString();
                        str1 = str1.Split(new char[] { '(' })[0] + "(" + listMasStrDec[2].Split(new char[] { ',' })[0] + " )";
                        this.gcProfilD.Columns[2].Header = str1;

                        string str2 = this.gcProfilD.Columns[3].Header.ToString();
                        str2 = str2.Split(new char[] { '(' })[0] + "(" + listMasStrDec[3].Split(new char[] { ',' })[0] + " )";
                        this.gcProfilD.Columns[3].Header = str2;

                        string str3 = this.gcProfilD.Columns[4].Header.ToString();
                        str3 = str3.Split(new char[] { '(' })[0] + "(" + listMasStrDec[4].Split(new char[] { ',' })[0] + " )";
                        this.gcProfilD.Columns[4].Header = str3;

                        string str4 = this.gcProfilD.Columns[5].Header.ToString();
                        str4 = str4.Split(new char[] { '(' })[0] + "(" + listMasStrDec[5].Split(new char[] { ',' })[0] + " )";
                        this.gcProfilD.Columns[5].Header = str4;

                        string str5 = this.gcProfilD.Columns[6].Header.ToString();
                        str5 = str5.Split(new char[] { '(' })[0] + "(" + listMasStrDec[6].Split(new char[] { ',' })[0] + " )";
                        this.gcProfilD.Columns[6].Header = str5;

                        string str6 = this.gcProfilD.Columns[7].Header.ToString();
                        str6 = str6.Split(new char[] { '(' })[0] + "(" + listMasStrDec[7].Split(new char[] { ',' })[0] + " )";
                        this.gcProfilD.Columns[7].Header = str6;

                        string str7 = this.gcProfilD.Columns[8].Header.ToString();
                        str7 = str7.Split(new char[] { '(' })[0] + "(" + listMasStrDec[8].Split(new char[] { ',' })[0] + " )";
                        this.gcProfilD.Columns[8].Header = str7;

                    }
                    else
                    {
                        // Warns and carries on with whatever coefficients were read.
                        MessageBox.Show("Не считан профиль масштаба для " + argument.obisCodScaleProfile + "корректное декодирование невозможно ", "Внимание!!!");

                    }


                    List<ResultAnswerProfil> resA = new List<ResultAnswerProfil>();
                    // Rows built from values and coefficients.
                    resA = ClassFunctionDecoder.listValueProfil(listValue, listMasStrCoef);

                    foreach (ResultAnswerProfil profil in resA)
                    {
                        // Each row's commitTime goes, one per line, into txbAttribut, the text box
                        // that nameColumnsToTextBox fills.
                        txbAttribut.AppendText(profil.commitTime.ToString() + "\n");
                    }
                    
                    // Binds the daily rows.
                    gcProfilD.ItemsSource = resA;

                    argument.metosCircularProgressBar.Invoke(0, 1);

                    // Flags cleared on success.
                    flagThread = 0;
                    stopThread = 0;

                }
                catch (System.SystemException ex)
                {
                    // Reports the exception and clears both flags.
                    MessageBox.Show(ex.Message + ex.Source + ex.StackTrace.ToString());
                    flagThread = 0;
                    stopThread = 0;

                    return;

                }

            }, TaskScheduler.FromCurrentSynchronizationContext());  
             
        }
        /// <summary>
        /// Reads the daily profile between two typed record numbers. Unlike tabs 0 to 2, it takes
        /// maxRecord from the daily record count label rather than from the typed range, and it
        /// only parses the two numbers.
        /// </summary>
        private async void btnSelectiveRecordD_OnClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            //Проверка инициализации периода интегрирования
            if (string.IsNullOrEmpty(this.BasisProfilUcD.labelPeriodIntegrir.Content.ToString()) || this.BasisProfilUcD.labelPeriodIntegrir.Content.ToString() == "-1")
            {
                //Обнуляем индикатор выполнения
                argument.metosCircularProgressBar.Invoke(0, 1);
                return;
            }

            // Control-wide gate.
            if (flagThread > 0)
            {
                MessageBox.Show("Поток на измерение уже запущен", "ВНИМАНИЕ!!!");
                return;
            }

            cancelTokenSource = new CancellationTokenSource();
            token = cancelTokenSource.Token; 

          
            argument.metosCircularProgressBar.Invoke(0, 1);

            int numberRecordBegin = 0;
            int numberRecordEnd = 0;

            try
            {
                // Parse errors are reported before sending.
                numberRecordBegin = System.Convert.ToInt32(this.BasisProfilUcD.beginNumberRecord.Text);
                numberRecordEnd = System.Convert.ToInt32(this.BasisProfilUcD.endNumberRecord.Text);
            }
            catch (System.SystemException ex)
            {
                MessageBox.Show(ex.Message + ex.Source + ex.StackTrace.ToString());
                return;

            }

            gcProfilD.ItemsSource = null;
            argument.metodClearListBox.Invoke();

            // Connection check after parsing.
            if (argument.supportCoonection.Invoke() == 2)
            {
                MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                return;
            }

            

            ClassTasks Tasks;

            Tasks = new ClassTasks(argument.socket, argument.serialPort,
            argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
            argument.numberOfAttempts, argument.nextReading);

            try
            {
                // maxRecord from the daily record count label; an empty label throws and is
                // reported.
                Tasks.maxRecord = System.Convert.ToInt32(BasisProfilUcD.labelNumberRecordProfil.Content.ToString());
            }
            catch (System.SystemException ex)
            {
                MessageBox.Show(ex.Source + ex.Source + ex.StackTrace.ToString());

                return;

            }

            Tasks.CircularProgress = argument.metosCircularProgressBar;

            List<string> listCommand = new List<string>();
            // paramDailyProfile's commands first.
            listCommand = argument.metodListCommandProfil();

            string spack;
            spack = "020406";
            // Both numbers pass through IntToHexLength with length 8.
            string str1 = BasicClass.IntToHexLength(numberRecordBegin, 8);
            string str2 = BasicClass.IntToHexLength(numberRecordEnd, 8);
            spack += str1 + "06" + str2 + "120001120005";

            // "$02$" selective request for the daily object.
            string strcm = "07," + argument.obisKodForValue + ",02$02$" + spack;

            listCommand.Add(strcm);
            // Daily scale request literal.
            listCommand.Add("07,01.00.94.07.02.255,02");


            List<stCommand> listCommandst = new List<stCommand>();

            foreach (string cmd in listCommand)
            {
                // Формируем СОМ
                stCommand commandst = stCommand.createStCommand(cmd, 1);
                listCommandst.Add(commandst);
            }

            // Gate raised before the await.
            flagThread = 1;
            stopThread = 0;
           
            // UI-thread continuation.
            await Tasks.executeFlowCmmandProfilAsync(listCommand, token).ContinueWith(antecedent =>
            {
                try
                {
                    List<resultRead> rezultRead = new List<resultRead>();

                    List<AnswerResult> listRead = antecedent.GetAwaiter().GetResult();

                    // A stop request discards the answers.
                    if (token.IsCancellationRequested == true)
                    {
                        argument.metosCircularProgressBar.Invoke(0, 1);
                        this.flagThread = 0;
                        this.stopThread = 0;
                        return;
                    }

                    // Нет ответа
                    if (listRead.Count == 0)
                    {
                        // No answers: reset.
                        argument.metosCircularProgressBar.Invoke(0, 1);
                        this.flagThread = 0;
                        this.stopThread = 0;
                        return;
                    }

                    List<string> listVa = new List<string>();
                    List<string> masOcod = new List<string>();

                    // Decoding as in the daily full read.
                    List<string> decoder = decoderClassid7.classid7(listRead);

                    string keyBaseObks = string.Empty;
                    string keyCaptureObks = string.Empty;

                    keyBaseObks = decoderClassid7.obisKodNameColumns(decoder);
                    keyCaptureObks = decoderClassid7.obisCaptureValue(decoder, argument.obisKodForValue);

                    List<AnswerResult> answerResNames = BasicClass.listAnswerResultObisKod(listRead, keyBaseObks);

                    AbstraсtDecoderClass instDecoder = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox).createSpecificCDecoder(0, 7);
                    instDecoder.createAllDictionary();

                    //Декодируем данные
                    foreach (AnswerResult res in answerResNames)
                    {
                        // Column strings.
                        string readStr = instDecoder.MetodDecoder(keyBaseObks, 1).Invoke(BasicClass.massivByteToString(res.ReadAnswer));
                     
                        listVa.Add(readStr);

                    }

                    List<string> packListVa = new List<string>();

                    foreach (string line in listVa)
                    {
                        string[] destr = line.Split(new char[] { '$' });

                        foreach (string lin in destr)
                        {
                            string packLin = ClassFunctionDecoder.obisCodColumnsProfil(lin);

                            if (!string.IsNullOrEmpty(packLin))
                            {
                                packListVa.Add(packLin);
                            }
                        }
                    }

                    // Column codes to txbAttributD.
                    nameColumnsToTextBoxProfilD(packListVa);

                    List<string> listPackDa = new List<string>();
                    List<AnswerResult> answerResPack = BasicClass.listAnswerResultObisKod(listRead, keyCaptureObks);

                    List<string> packValue = new List<string>();

                    foreach (AnswerResult res in answerResPack)
                    {

                        // Month-variant row extraction.
                        string pack = ClassFunctionDecoder.separationAnswer0702Month(BasicClass.massivByteToString(res.ReadAnswer));

                        packValue.Add(pack);
                    }

                    List<string> listValue = new List<string>();

                    foreach (string line in packValue)
                    {

                        // Month-variant value split.
                        List<string> listLin = ClassFunctionDecoder.separationValueColumnsLoadProfilMonth(line);

                        listValue.AddRange(listLin);
                    }

                    //Читаем массив коэффициентов

                    List<AnswerResult> answerResPack1 = BasicClass.listAnswerResultObisKod(listRead, argument.obisCodScaleProfile);

                    List<string> packValue1 = new List<string>();

                    foreach (AnswerResult res in answerResPack1)
                    {
                        // Scaler entries.
                        List<string> pack = ClassFunctionDecoder.seprationListValue(BasicClass.massivByteToString(res.ReadAnswer));

                        packValue1.AddRange(pack);
                    }

                    //Обработка коэффициентов
                    List<string> listMasStr = new List<string>();

                    List<string> listMasStrDec = new List<string>();

                    List<double> listMasStrCoef = new List<double>();

                    foreach (string res in packValue1)
                    {

                        // Signed exponent.
                        sbyte b = (sbyte)BasicClass.HexToInt(res.Substring(2, 2));

                        // 10^exponent.
                        double coeff = (1 * Math.Pow(10, b));

                        listMasStrCoef.Add(coeff);

                        // Unit text.
                        string lin = (decoderClassidG3.typeValuesForPhysicalUnits((int)BasicClass.HexToInt(res.Substring(6, 2))));
                        string[] destr = lin.Split(new char[] { ',' });

                        listMasStrDec.Add(lin);
                    }

                    // Eight headers from entries 1 to 8.
                    if (listMasStrDec.Count > 7)
                    { // сроим названия с учетом scale
                        string str0 = this.gcProfilD.Columns[1].Header.ToString();
                        str0 = str0.Split(new char[] { '(' })[0] + "(" + listMasStrDec[1].Split(new char[] { ',' })[0] + " )";
                        this.gcProfilD.Columns[1].Header = str0;

                        string str1 = this.gcProfilD.Columns[2].Header.ToString();
                        str1 = str1.Split(new char[] { '(' })[0] + "(" + listMasStrDec[2].Split(new char[] { ',' })[0] + " )";
                        this.gcProfilD.Columns[2].Header = str1;

                        string str2 = this.gcProfilD.Columns[3].Header.ToString();
                        str2 = str2.Split(new char[] { '(' })[0] + "(" + listMasStrDec[3].Split(new char[] { ',' })[0] + " )";
                        this.gcProfilD.Columns[3].Header = str2;

                        string str3 = this.gcProfilD.Columns[4].Header.ToString();
                        str3 = str3.Split(new char[] { '(' })[0] + "(" + listMasStrDec[4].Split(new char[] { ',' })[0] + " )";
                        this.gcProfilD.Columns[4].Header = str3;

                        string str4 = this.gcProfilD.Columns[5].Header.ToString();
                        str4 = str4.Split(new char[] { '(' })[0] + "(" + listMasStrDec[5].Split(new char[] { ',' })[0] + " )";
                        this.gcProfilD.Columns[5].Header = str4;

                        string str5 = this.gcProfilD.Columns[6].Header.ToString();
                        str5 = str5.Split(new char[] { '(' })[0] + "(" + listMasStrDec[6].Split(new char[] { ',' })[0] + " )";
                        this.gcProfilD.Columns[6].Header = str5;

                        string str6 = this.gcProfilD.Columns[7].Header.ToString();
                        str6 = str6.Split(new char[] { '(' })[0] + "(" + listMasStrDec[7].Split(new char[] { ',' })[0] + " )";
                        this.gcProfilD.Columns[7].Header = str6;

                        string str7 = this.gcProfilD.Columns[8].Header.ToString();
                        str7 = str7.Split(new char[] { '(' })[0] + "(" + listMasStrDec[8].Split(new char[] { ',' })[0] + " )";
                        this.gcProfilD.Columns[8].Header = str7;
                    }
                    else
                    {
                        // Warning only.
                        MessageBox.Show("Не считан профиль масштаба для " + argument.obisCodScaleProfile + "корректное декодирование невозможно ", "Внимание!!!");

                    }

                    List<ResultAnswerProfil> resA = new List<ResultAnswerProfil>();
                    // Rows built.
                    resA = ClassFunctionDecoder.listValueProfil(listValue, listMasStrCoef);

                    foreach (ResultAnswerProfil profil in resA)
                    {
                        // commitTime lines go to txbAttribut.
                        txbAttribut.AppendText(profil.commitTime.ToString() + "\n");
                    }
                    
                    // Binds the daily rows.
                    gcProfilD.ItemsSource = resA;

                    argument.metosCircularProgressBar.Invoke(0, 1);

                    // Flags cleared.
                    flagThread = 0;
                    stopThread = 0;

                }
                catch (System.SystemException ex)
                {
                    // Reported; flags cleared.
                    MessageBox.Show(ex.Message + ex.Source + ex.StackTrace.ToString());
                    flagThread = 0;
                    stopThread = 0;

                    return;

                }

            }, TaskScheduler.FromCurrentSynchronizationContext());  
             
        }

        /// <summary>
        /// Reads the daily profile between two dates. maxRecord comes from the span over
        /// periodIntegration, which tab 3's selection set from the daily period answer.
        /// </summary>
        private async void btnSelectiveDataD_OnClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            //Проверка инициализации периода интегрирования
            if (string.IsNullOrEmpty(this.BasisProfilUcD.labelPeriodIntegrir.Content.ToString()) || this.BasisProfilUcD.labelPeriodIntegrir.Content.ToString() == "-1")
            {
                //Обнуляем индикатор выполнения
                argument.metosCircularProgressBar.Invoke(0, 1);
                return;
            }

            // One read at a time.
            if (flagThread > 0)
            {
                MessageBox.Show("Поток на измерение уже запущен", "ВНИМАНИЕ!!!");
                return;
            }

            cancelTokenSource = new CancellationTokenSource();
            token = cancelTokenSource.Token; 

            argument.metosCircularProgressBar.Invoke(0, 1);

            DateTime beginDateTime = new DateTime();
            DateTime endDateTime = new DateTime();

            try
            {
                // Bounds from BasisProfilUcD's pickers.
                beginDateTime = this.BasisProfilUcD.BeginDateTime.generatedDate();
                endDateTime = this.BasisProfilUcD.EndDateTime.generatedDate();
            }
            catch (System.SystemException ex)
            {
                MessageBox.Show(ex.Message + ex.Source + ex.StackTrace.ToString());
                return;

            }

            // A year of 2000 in either bound is refused.
            if (beginDateTime.Year == 2000 || endDateTime.Year == 2000)
            {
                MessageBox.Show("Неправильно выбрана одна из дат", "ВНИМАНИЕ!!!");

                return;
            }

            // The end must be after the start.
            if (beginDateTime >= endDateTime)
            {
                MessageBox.Show("Конечная дата должна быть больше начальной", "Внимание!!!");
                return;
            }


            gcProfilD.ItemsSource = null;
            argument.metodClearListBox.Invoke();

            // Connection check after the date checks.
            if (argument.supportCoonection.Invoke() == 2)
            {
                MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                return;
            }

           
            ClassTasks Tasks;

            Tasks = new ClassTasks(argument.socket, argument.serialPort,
            argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
            argument.numberOfAttempts, argument.nextReading);

           
            // Positive span.
            TimeSpan itemTime = endDateTime - beginDateTime;

            if (periodIntegration > 0)
            {
                // Seconds over the period. A 30-day span with an 86,400 period gives 2,592,000 /
                // 86,400 = 30.
                long k = itemTime.Ticks / periodIntegration;
                k = k / 10000000;

                // Estimated record count.
                Tasks.maxRecord = (int)k;
            }

            // An unknown period stops the click.
            if (periodIntegration <= 0)
            {
                MessageBox.Show("Период интегрирования не определен", "ВНИМАНИЕ!!!");
                return;

            }

            // Прогресс бар операции чтения
            Tasks.CircularProgress = argument.metosCircularProgressBar;

            List<string> listCommand = new List<string>();
            listCommand = argument.metodListCommandProfil();

            string spack1;

            // Fixed spaced prefix.
            spack1 = "01 01 02 04 02 04 12 00 08 09 06 00 00 01 00 00 FF 0F 02 12 00 00";

            // Encoded begin date, then the end date.
            spack1 += ClassFunctionDecoder.compactString090CDateTimeBeginPeriod(beginDateTime);
            spack1 += ClassFunctionDecoder.compactString090CDateTimeEndPeriod(endDateTime);
            // Fixed tail.
            spack1 += "01 00";

            // "$01$" request for the daily object.
            string strcm = "07," + argument.obisKodForValue + ",02$01$" + spack1;

            listCommand.Add(strcm);
            // Daily scale request literal.
            listCommand.Add("07,01.00.94.07.02.255,02");

            List<stCommand> listCommandst = new List<stCommand>();

            foreach (string cmd in listCommand)
            {
                // Формируем СОМ
                stCommand commandst = stCommand.createStCommand(cmd, 1);
                listCommandst.Add(commandst);
            }

            // Gate raised before the await.
            flagThread = 1;
            stopThread = 0;
            
            // UI-thread continuation.
            await Tasks.executeFlowCmmandProfilAsync(listCommand, token).ContinueWith(antecedent =>
            {
                try
                {
                    List<resultRead> rezultRead = new List<resultRead>();

                    List<AnswerResult> listRead = antecedent.GetAwaiter().GetResult();

                    // A stop request drops the answers.
                    if (token.IsCancellationRequested == true)
                    {
                        argument.metosCircularProgressBar.Invoke(0, 1);
                        this.flagThread = 0;
                        this.stopThread = 0;
                        return;
                    }

                    // Нет ответа
                    if (listRead.Count == 0)
                    {
                        // No answers: reset.
                        argument.metosCircularProgressBar.Invoke(0, 1);
                        this.flagThread = 0;
                        this.stopThread = 0;
                        return;
                    }

                    List<string> listVa = new List<string>();
                    List<string> masOcod = new List<string>();

                    // Same daily decoding chain.
                    List<string> decoder = decoderClassid7.classid7(listRead);

                    string keyBaseObks = string.Empty;
                    string keyCaptureObks = string.Empty;

                    keyBaseObks = decoderClassid7.obisKodNameColumns(decoder);
                    keyCaptureObks = decoderClassid7.obisCaptureValue(decoder, argument.obisKodForValue);

                    List<AnswerResult> answerResNames = BasicClass.listAnswerResultObisKod(listRead, keyBaseObks);

                    AbstraсtDecoderClass instDecoder = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox).createSpecificCDecoder(0, 7);
                    instDecoder.createAllDictionary();

                    //Декодируем данные
                    foreach (AnswerResult res in answerResNames)
                    {
                        // Column strings.
                        string readStr = instDecoder.MetodDecoder(keyBaseObks, 1).Invoke(BasicClass.massivByteToString(res.ReadAnswer));

                        listVa.Add(readStr);

                    }

                    List<string> packListVa = new List<string>();

                    foreach (string line in listVa)
                    {
                        string[] destr = line.Split(new char[] { '$' });

                        foreach (string lin in destr)
                        {
                            string packLin = ClassFunctionDecoder.obisCodColumnsProfil(lin);

                            if (!string.IsNullOrEmpty(packLin))
                            {
                                packListVa.Add(packLin);
                            }
                        }
                    }

                    // Column codes to txbAttributD.
                    nameColumnsToTextBoxProfilD(packListVa);

                    List<string> listPackDa = new List<string>();
                    List<AnswerResult> answerResPack = BasicClass.listAnswerResultObisKod(listRead, keyCaptureObks);

                    List<string> packValue = new List<string>();

                    foreach (AnswerResult res in answerResPack)
                    {

                        // Month-variant row extraction.
                        string pack = ClassFunctionDecoder.separationAnswer0702Month(BasicClass.massivByteToString(res.ReadAnswer));

                        packValue.Add(pack);
                    }

                    List<string> listValue = new List<string>();

                    foreach (string line in packValue)
                    {

                        // Month-variant value split.
                        List<string> listLin = ClassFunctionDecoder.separationValueColumnsLoadProfilMonth(line);

                        listValue.AddRange(listLin);
                    }

                    //Читаем массив коэффициентов

                    List<AnswerResult> answerResPack1 = BasicClass.listAnswerResultObisKod(listRead, argument.obisCodScaleProfile);

                    List<string> packValue1 = new List<string>();

                    foreach (AnswerResult res in answerResPack1)
                    {
                        // Scaler entries.
                        List<string> pack = ClassFunctionDecoder.seprationListValue(BasicClass.massivByteToString(res.ReadAnswer));

                        packValue1.AddRange(pack);
                    }

                    //Обработка коэффициентов
                    List<string> listMasStr = new List<string>();

                    List<string> listMasStrDec = new List<string>();

                    List<double> listMasStrCoef = new List<double>();

                    foreach (string res in packValue1)
                    {

                        // Signed exponent.
                        sbyte b = (sbyte)BasicClass.HexToInt(res.Substring(2, 2));

                        // 10^exponent.
                        double coeff = (1 * Math.Pow(10, b));

                        listMasStrCoef.Add(coeff);

                        // Unit text.
                        string lin = (decoderClassidG3.typeValuesForPhysicalUnits((int)BasicClass.HexToInt(res.Substring(6, 2))));
                        string[] destr = lin.Split(new char[] { ',' });

                        listMasStrDec.Add(lin);
                    }

                    // Relabels columns 1 to 8.
                    if (listMasStrDec.Count > 7)
                    { // сроим названия с учетом scale
                        string str0 = this.gcProfilD.Columns[1].Header.ToString();
                        str0 = str0.Split(new char[] { '(' })[0] + "(" + listMasStrDec[1].Split(new char[] { ',' })[0] + " )";
                        this.gcProfilD.Columns[1].Header = str0;

                        string str1 = this.gcProfilD.Columns[2].Header.ToString();
                        str1 = str1.Split(new char[] { '(' })[0] + "(" + listMasStrDec[2].Split(new char[] { ',' })[0] + " )";
                        this.gcProfilD.Columns[2].Header = str1;

                        string str2 = this.gcProfilD.Columns[3].Header.ToString();
                        str2 = str2.Split(new char[] { '(' })[0] + "(" + listMasStrDec[3].Split(new char[] { ',' })[0] + " )";
                        this.gcProfilD.Columns[3].Header = str2;

                        string str3 = this.gcProfilD.Columns[4].Header.ToString();
                        str3 = str3.Split(new char[] { '(' })[0] + "(" + listMasStrDec[4].Split(new char[] { ',' })[0] + " )";
                        this.gcProfilD.Columns[4].Header = str3;

                        string str4 = this.gcProfilD.Columns[5].Header.ToString();
                        str4 = str4.Split(new char[] { '(' })[0] + "(" + listMasStrDec[5].Split(new char[] { ',' })[0] + " )";
                        this.gcProfilD.Columns[5].Header = str4;

                        string str5 = this.gcProfilD.Columns[6].Header.ToString();
                        str5 = str5.Split(new char[] { '(' })[0] + "(" + listMasStrDec[6].Split(new char[] { ',' })[0] + " )";
                        this.gcProfilD.Columns[6].Header = str5;

                        string str6 = this.gcProfilD.Columns[7].Header.ToString();
                        str6 = str6.Split(new char[] { '(' })[0] + "(" + listMasStrDec[7].Split(new char[] { ',' })[0] + " )";
                        this.gcProfilD.Columns[7].Header = str6;

                        string str7 = this.gcProfilD.Columns[8].Header.ToString();
                        str7 = str7.Split(new char[] { '(' })[0] + "(" + listMasStrDec[8].Split(new char[] { ',' })[0] + " )";
                        this.gcProfilD.Columns[8].Header = str7;
                    }
                    else
                    {
                        // Warning only.
                        MessageBox.Show("Не считан профиль масштаба для " + argument.obisCodScaleProfile + "корректное декодирование невозможно ", "Внимание!!!");

                    }

                    List<ResultAnswerProfil> resA = new List<ResultAnswerProfil>();
                    // Rows built.
                    resA = ClassFunctionDecoder.listValueProfil(listValue, listMasStrCoef);

                    foreach (ResultAnswerProfil profil in resA)
                    {
                        // commitTime lines to txbAttribut.
                        txbAttribut.AppendText(profil.commitTime.ToString() + "\n");
                    }
                    
                    // Binds the rows.
                    gcProfilD.ItemsSource = resA;

                    argument.metosCircularProgressBar.Invoke(0, 1);

                    // Flags cleared.
                    flagThread = 0;
                    stopThread = 0;

                }
                catch (System.SystemException ex)
                {
                    // Reported; flags cleared.
                    MessageBox.Show(ex.Message + ex.Source + ex.StackTrace.ToString());
                    flagThread = 0;
                    stopThread = 0;

                    return;

                }

            }, TaskScheduler.FromCurrentSynchronizationContext());  
             
        }

        //нумерация строк
        private void gcProfilD_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // 1-based row numbers for gcProfilD.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Confirms and cancels the current read for the daily tab, through the shared source.
        /// </summary>
        private void BtnStopReadD_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            //Модальное диалоговое окно вопроса остановки чтения потока
            string strWindowHeader = "Внимание остановить чтение профиля?";
            string strMessage = "Внимание данные не будут выведены!!!";
            System.Windows.MessageBoxButton button = System.Windows.MessageBoxButton.YesNo;
            System.Windows.MessageBoxImage icon = System.Windows.MessageBoxImage.Warning;
            System.Windows.MessageBoxResult resul;
            // Only Yes cancels.
            resul = System.Windows.MessageBox.Show(strWindowHeader, strMessage, button, MessageBoxImage.Warning);

            if (resul == System.Windows.MessageBoxResult.Yes)
            {
                // Cancels the latest read's source.
                this.cancelTokenSource.Cancel();
                argument.metosCircularProgressBar.Invoke(0, 1);
            }
        }

        //Месячный профиль
        private async void Btn_Read_Attribut2M_OnClick(object sender, RoutedEventArgs e)
        {
            // Full read of the monthly profile into gcProfilM. It uses the Month splitters,
            // relabels columns 1 to 8, and writes commitTime lines to txbAttribut.
            e.Handled = true;

            //Проверка инициализации периода интегрирования
            if (string.IsNullOrEmpty(this.BasisProfilUcM.labelPeriodIntegrir.Content.ToString()) || this.BasisProfilUcM.labelPeriodIntegrir.Content.ToString() == "-1")
            {
                //Обнуляем индикатор выполнения
                argument.metosCircularProgressBar.Invoke(0, 1);
                // Returns silently without a monthly period.
                return;
            }

            // Any running read blocks this one.
            if (flagThread > 0)
            {
                MessageBox.Show("Поток на измерение уже запущен", "ВНИМАНИЕ!!!");
                return;
            }

            // Fresh source for this read.
            cancelTokenSource = new CancellationTokenSource();
            token = cancelTokenSource.Token;

            argument.metosCircularProgressBar.Invoke(0, 1);

            // Old monthly rows cleared first.
            gcProfilM.ItemsSource = null;

            // The read stops if the connection check returns 2.
            if (argument.supportCoonection.Invoke() == 2)
            {
                MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                return;
            }

            
            ClassTasks Tasks = new ClassTasks(argument.socket, argument.serialPort,
        argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
        argument.numberOfAttempts, argument.nextReading);


            try
            {
                // maxRecord from the monthly record count label.
                Tasks.maxRecord = Convert.ToInt32(this.BasisProfilUcM.labelNumberRecordProfil.Content.ToString());
            }
            catch (System.SystemException ex)
            {
                MessageBox.Show(ex.Source + ex.Source + ex.StackTrace.ToString());
                return;
            }

            Tasks.CircularProgress = argument.metosCircularProgressBar;

            List<string> listCommand = new List<string>();
            // paramMonthProfile's commands first.
            listCommand = argument.metodListCommandProfil();

            // Buffer request "07,01.00.98.01.00.255,02".
            listCommand.Add("07," + argument.obisKodForValue + ",02");
            // Monthly scale request literal, equal to tab 4's obisCodScaleProfile.
            listCommand.Add("07,01.00.94.07.01.255,02");
           


            List<stCommand> listCommandst = new List<stCommand>();

            foreach (string cmd in listCommand)
            {
                // Формируем СОМ
                stCommand commandst = stCommand.createStCommand(cmd, 1);
                listCommandst.Add(commandst);
            }

            // Gate raised after all checks.
            flagThread = 1;
            stopThread = 0;
            
            // UI-thread continuation.
            await Tasks.executeFlowCmmandProfilAsync(listCommand, token).ContinueWith(antecedent =>
            {
                try
                {
                    List<resultRead> rezultRead = new List<resultRead>();

                    // Rethrows a failed read.
                    List<AnswerResult> listRead = antecedent.GetAwaiter().GetResult();

                    // Cancellation discards the answers.
                    if (token.IsCancellationRequested == true)
                    {
                        argument.metosCircularProgressBar.Invoke(0, 1);
                        flagThread = 0;
                        stopThread = 0;
                        return;
                    }


                    // Нет ответа
                    if (listRead.Count == 0)
                    {
                        // No answers: reset.
                        argument.metosCircularProgressBar.Invoke(0, 1);
                        flagThread = 0;
                        stopThread = 0;
                        return;
                    }

                    List<string> listVa = new List<string>();
                    List<string> masOcod = new List<string>();

                    // Descriptions for the two keys.
                    List<string> decoder = decoderClassid7.classid7(listRead);

                    string keyBaseObks = string.Empty;
                    string keyCaptureObks = string.Empty;

                    keyBaseObks = decoderClassid7.obisKodNameColumns(decoder);
                    // Capture key for the monthly object.
                    keyCaptureObks = decoderClassid7.obisCaptureValue(decoder, argument.obisKodForValue);

                    List<AnswerResult> answerResNames = BasicClass.listAnswerResultObisKod(listRead, keyBaseObks);

                    // Decoder for (0, 7).
                    AbstraсtDecoderClass instDecoder = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox).createSpecificCDecoder(0, 7);
                    instDecoder.createAllDictionary();

                    //Декодируем данные
                    foreach (AnswerResult res in answerResNames)
                    {
                        // Decoded column strings.
                        string readStr = instDecoder.MetodDecoder(keyBaseObks, 1).Invoke(BasicClass.massivByteToString(res.ReadAnswer));

                        listVa.Add(readStr);

                    }

                    List<string> packListVa = new List<string>();

                    foreach (string line in listVa)
                    {
                        string[] destr = line.Split(new char[] { '$' });

                        foreach (string lin in destr)
                        {
                            // Column codes; empty ones dropped.
                            string packLin = ClassFunctionDecoder.obisCodColumnsProfil(lin);

                            if (!string.IsNullOrEmpty(packLin))
                            {
                                packListVa.Add(packLin);
                            }
                        }
                    }

                    // Column codes to txbAttributM.
                    nameColumnsToTextBoxProfilM(packListVa);

                    List<string> listPackDa = new List<string>();
                    List<AnswerResult> answerResPack = BasicClass.listAnswerResultObisKod(listRead, keyCaptureObks);

                    List<string> packValue = new List<string>();

                    foreach (AnswerResult res in answerResPack)
                    {


                        // Month-variant row extraction.
                        string pack = ClassFunctionDecoder.separationAnswer0702Month(BasicClass.massivByteToString(res.ReadAnswer));

                        packValue.Add(pack);
                    }

                    List<string> listValue = new List<string>();

                    foreach (string line in packValue)
                    {

                        // Month-variant value split.
                        List<string> listLin = ClassFunctionDecoder.separationValueColumnsLoadProfilMonth(line);

                        listValue.AddRange(listLin);
                    }

                    //Читаем массив коэффициентов

                    List<AnswerResult> answerResPack1 = BasicClass.listAnswerResultObisKod(listRead, argument.obisCodScaleProfile);

                    List<string> packValue1 = new List<string>();

                    foreach (AnswerResult res in answerResPack1)
                    {
                        // Scaler entries.
                        List<string> pack = ClassFunctionDecoder.seprationListValue(BasicClass.massivByteToString(res.ReadAnswer));

                        packValue1.AddRange(pack);
                    }

                    //Обработка коэффициентов
                    List<string> listMasStr = new List<string>();

                    List<string> listMasStrDec = new List<string>();

                    List<double> listMasStrCoef = new List<double>();

                    foreach (string res in packValue1)
                    {

                        // Signed exponent from characters 2-3.
                        sbyte b = (sbyte)BasicClass.HexToInt(res.Substring(2, 2));

                        // 10^exponent.
                        double coeff = (1 * Math.Pow(10, b));

                        listMasStrCoef.Add(coeff);

                        // Unit text from characters 6-7.
                        string lin = (decoderClassidG3.typeValuesForPhysicalUnits((int)BasicClass.HexToInt(res.Substring(6, 2))));
                        string[] destr = lin.Split(new char[] { ',' });

                        listMasStrDec.Add(lin);
                    }

                    // Eight headers from entries 1 to 8.
                    if (listMasStrDec.Count > 7)
                    { // сроим названия с учетом scale
                        string str0 = this.gcProfilM.Columns[1].Header.ToString();
                        str0 = str0.Split(new char[] { '(' })[0] + "(" + listMasStrDec[1].Split(new char[] { ',' })[0] + " )";
                        this.gcProfilM.Columns[1].Header = str0;

                        string str1 = this.gcProfilM.Columns[2].Header.ToString();
                        str1 = str1.Split(new char[] { '(' })[0] + "(" + listMasStrDec[2].Split(new char[] { ',' })[0] + " )";
                        this.gcProfilM.Columns[2].Header = str1;

                        string str2 = this.gcProfilM.Columns[3].Header.ToString();
                        str2 = str2.Split(new char[] { '(' })[0] + "(" + listMasStrDec[3].Split(new char[] { ',' })[0] + " )";
                        this.gcProfilM.Columns[3].Header = str2;

                        string str3 = this.gcProfilM.Columns[4].Header.ToString();
                        str3 = str3.Split(new char[] { '(' })[0] + "(" + listMasStrDec[4].Split(new char[] { ',' })[0] + " )";
                        this.gcProfilM.Columns[4].Header = str3;

                        string str4 = this.gcProfilM.Columns[5].Header.ToString();
                        str4 = str4.Split(new char[] { '(' })[0] + "(" + listMasStrDec[5].Split(new char[] { ',' })[0] + " )";
                        this.gcProfilM.Columns[5].Header = str4;

                        string str5 = this.gcProfilM.Columns[6].Header.ToString();
                        str5 = str5.Split(new char[] { '(' })[0] + "(" + listMasStrDec[6].Split(new char[] { ',' })[0] + " )";
                        this.gcProfilM.Columns[6].Header = str5;

                        string str6 = this.gcProfilM.Columns[7].Header.ToString();
                        str6 = str6.Split(new char[] { '(' })[0] + "(" + listMasStrDec[7].Split(new char[] { ',' })[0] + " )";
                        this.gcProfilM.Columns[7].Header = str6;

                        string str7 = this.gcProfilM.Columns[8].Header.ToString();
                        str7 = str7.Split(new char[] { '(' })[0] + "(" + listMasStrDec[8].Split(new char[] { ',' })[0] + " )";
                        this.gcProfilM.Columns[8].Header = str7;
                    }
                    else
                    {
                        // Warning only.
                        MessageBox.Show("Не считан профиль масштаба для " + argument.obisCodScaleProfile + "корректное декодирование невозможно ", "Внимание!!!");

                    }

                    List<ResultAnswerProfil> resA = new List<ResultAnswerProfil>();
                    // Rows built.
                    resA = ClassFunctionDecoder.listValueProfil(listValue, listMasStrCoef);

                    foreach (ResultAnswerProfil profil in resA)
                    {
                        // commitTime lines to txbAttribut.
                        txbAttribut.AppendText(profil.commitTime.ToString() + "\n");
                    }
                    
                    // Binds the monthly rows.
                    gcProfilM.ItemsSource = resA;

                    argument.metosCircularProgressBar.Invoke(0, 1);

                    // Flags cleared.
                    flagThread = 0;
                    stopThread = 0;

                }
                catch (System.SystemException ex)
                {
                    // Reported; flags cleared.
                    MessageBox.Show(ex.Message + ex.Source + ex.StackTrace.ToString());
                    flagThread = 0;
                    stopThread = 0;

                    return;

                }

            }, TaskScheduler.FromCurrentSynchronizationContext());  
             
        }
        /// <summary>
        /// Reads the monthly profile between two typed record numbers. maxRecord comes from the
        /// monthly record count label, and the trailing fixed fragment of the request ends in 09
        /// where the other tabs end in 05.
        /// </summary>
        private async void btnSelectiveRecordM_OnClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            //Проверка инициализации периода интегрирования
            if (string.IsNullOrEmpty(this.BasisProfilUcM.labelPeriodIntegrir.Content.ToString()) || this.BasisProfilUcM.labelPeriodIntegrir.Content.ToString() == "-1")
            {
                //Обнуляем индикатор выполнения
                argument.metosCircularProgressBar.Invoke(0, 1);
                return;
            }

            // Control-wide gate.
            if (flagThread > 0)
            {
                MessageBox.Show("Поток на измерение уже запущен", "ВНИМАНИЕ!!!");
                return;
            }

            cancelTokenSource = new CancellationTokenSource();
            token = cancelTokenSource.Token;

            argument.metosCircularProgressBar.Invoke(0, 1);

            int numberRecordBegin = 0;
            int numberRecordEnd = 0;

            try
            {
                // Parse errors are reported before sending.
                numberRecordBegin = System.Convert.ToInt32(this.BasisProfilUcM.beginNumberRecord.Text);
                numberRecordEnd = System.Convert.ToInt32(this.BasisProfilUcM.endNumberRecord.Text);
            }
            catch (System.SystemException ex)
            {
                MessageBox.Show(ex.Message + ex.Source + ex.StackTrace.ToString());
                return;

            }

            gcProfilM.ItemsSource = null;
            argument.metodClearListBox.Invoke();

            // Connection check after parsing.
            if (argument.supportCoonection.Invoke() == 2)
            {
                MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                return;
            }

            

            ClassTasks Tasks;
            Tasks = new ClassTasks(argument.socket, argument.serialPort,
            argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
            argument.numberOfAttempts, argument.nextReading);

            try
            {
                // maxRecord from the monthly record count label.
                Tasks.maxRecord = System.Convert.ToInt32(BasisProfilUcM.labelNumberRecordProfil.Content.ToString());
            }
            catch (System.SystemException ex)
            {
                MessageBox.Show(ex.Source + ex.Source + ex.StackTrace.ToString());

                return;

            }

            Tasks.CircularProgress = argument.metosCircularProgressBar;

            List<string> listCommand = new List<string>();
            // paramMonthProfile's commands first.
            listCommand = argument.metodListCommandProfil();

            string spack;
            spack = "020406";
            // Both numbers pass through IntToHexLength with length 8.
            string str1 = BasicClass.IntToHexLength(numberRecordBegin, 8);
            string str2 = BasicClass.IntToHexLength(numberRecordEnd, 8);
            spack += str1 + "06" + str2 + "120001120009";

            // "$02$" selective request for the monthly object.
            string strcm = "07," + argument.obisKodForValue + ",02$02$" + spack;

            listCommand.Add(strcm);
            // Monthly scale request literal.
            listCommand.Add("07,01.00.94.07.01.255,02");


            List<stCommand> listCommandst = new List<stCommand>();

            foreach (string cmd in listCommand)
            {
                // Формируем СОМ
                stCommand commandst = stCommand.createStCommand(cmd, 1);
                listCommandst.Add(commandst);
            }

            // Gate raised before the await.
            flagThread = 1;
            stopThread = 0;
            
            // UI-thread continuation.
            await Tasks.executeFlowCmmandProfilAsync(listCommand, token).ContinueWith(antecedent =>
            {
                try
                {
                    List<resultRead> rezultRead = new List<resultRead>();

                    List<AnswerResult> listRead = antecedent.GetAwaiter().GetResult();

                    // A stop request discards the answers.
                    if (token.IsCancellationRequested == true)
                    {
                        argument.metosCircularProgressBar.Invoke(0, 1);
                        this.flagThread = 0;
                        this.stopThread = 0;
                        return;
                    }

                    // Нет ответа
                    if (listRead.Count == 0)
                    {
                        // No answers: reset.
                        argument.metosCircularProgressBar.Invoke(0, 1);
                        this.flagThread = 0;
                        this.stopThread = 0;
                        return;
                    }

                    List<string> listVa = new List<string>();
                    List<string> masOcod = new List<string>();

                    // Decoding as in the monthly full read.
                    List<string> decoder = decoderClassid7.classid7(listRead);

                    string keyBaseObks = string.Empty;
                    string keyCaptureObks = string.Empty;

                    keyBaseObks = decoderClassid7.obisKodNameColumns(decoder);
                    keyCaptureObks = decoderClassid7.obisCaptureValue(decoder, argument.obisKodForValue);

                    List<AnswerResult> answerResNames = BasicClass.listAnswerResultObisKod(listRead, keyBaseObks);

                    AbstraсtDecoderClass instDecoder = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox).createSpecificCDecoder(0, 7);
                    instDecoder.createAllDictionary();

                    //Декодируем данные
                    foreach (AnswerResult res in answerResNames)
                    {
                        // Column strings.
                        string readStr = instDecoder.MetodDecoder(keyBaseObks, 1).Invoke(BasicClass.massivByteToString(res.ReadAnswer));
                        listVa.Add(readStr);

                    }

                    List<string> packListVa = new List<string>();

                    foreach (string line in listVa)
                    {
                        string[] destr = line.Split(new char[] { '$' });

                        foreach (string lin in destr)
                        {
                            string packLin = ClassFunctionDecoder.obisCodColumnsProfil(lin);

                            if (!string.IsNullOrEmpty(packLin))
                            {
                                packListVa.Add(packLin);
                            }
                        }
                    }

                    // Column codes to txbAttributM.
                    nameColumnsToTextBoxProfilM(packListVa);

                    List<string> listPackDa = new List<string>();
                    List<AnswerResult> answerResPack = BasicClass.listAnswerResultObisKod(listRead, keyCaptureObks);

                    List<string> packValue = new List<string>();

                    foreach (AnswerResult res in answerResPack)
                    {

                        // Month-variant row extraction.
                        string pack = ClassFunctionDecoder.separationAnswer0702Month(BasicClass.massivByteToString(res.ReadAnswer));

                        packValue.Add(pack);
                    }

                    List<string> listValue = new List<string>();

                    foreach (string line in packValue)
                    {

                        // Month-variant value split.
                        List<string> listLin = ClassFunctionDecoder.separationValueColumnsLoadProfilMonth(line);

                        listValue.AddRange(listLin);
                    }

                    //Читаем массив коэффициентов

                    List<AnswerResult> answerResPack1 = BasicClass.listAnswerResultObisKod(listRead, argument.obisCodScaleProfile);

                    List<string> packValue1 = new List<string>();

                    foreach (AnswerResult res in answerResPack1)
                    {
                        // Scaler entries.
                        List<string> pack = ClassFunctionDecoder.seprationListValue(BasicClass.massivByteToString(res.ReadAnswer));

                        packValue1.AddRange(pack);
                    }

                    //Обработка коэффициентов
                    List<string> listMasStr = new List<string>();

                    List<string> listMasStrDec = new List<string>();

                    List<double> listMasStrCoef = new List<double>();

                    foreach (string res in packValue1)
                    {

                        // Signed exponent.
                        sbyte b = (sbyte)BasicClass.HexToInt(res.Substring(2, 2));

                        // 10^exponent.
                        double coeff = (1 * Math.Pow(10, b));

                        listMasStrCoef.Add(coeff);

                        // Unit text.
                        string lin = (decoderClassidG3.typeValuesForPhysicalUnits((int)BasicClass.HexToInt(res.Substring(6, 2))));
                        string[] destr = lin.Split(new char[] { ',' });

                        listMasStrDec.Add(lin);
                    }

                    // Relabels columns 1 to 8.
                    if (listMasStrDec.Count > 7)
                    { // сроим названия с учетом scale
                        string str0 = this.gcProfilM.Columns[1].Header.ToString();
                        str0 = str0.Split(new char[] { '(' })[0] + "(" + listMasStrDec[1].Split(new char[] { ',' })[0] + " )";
                        this.gcProfilM.Columns[1].Header = str0;

                        string str1 = this.gcProfilM.Columns[2].Header.ToString();
                        str1 = str1.Split(new char[] { '(' })[0] + "(" + listMasStrDec[2].Split(new char[] { ',' })[0] + " )";
                        this.gcProfilM.Columns[2].Header = str1;

                        string str2 = this.gcProfilM.Columns[3].Header.ToString();
                        str2 = str2.Split(new char[] { '(' })[0] + "(" + listMasStrDec[3].Split(new char[] { ',' })[0] + " )";
                        this.gcProfilM.Columns[3].Header = str2;

                        string str3 = this.gcProfilM.Columns[4].Header.ToString();
                        str3 = str3.Split(new char[] { '(' })[0] + "(" + listMasStrDec[4].Split(new char[] { ',' })[0] + " )";
                        this.gcProfilM.Columns[4].Header = str3;

                        string str4 = this.gcProfilM.Columns[5].Header.ToString();
                        str4 = str4.Split(new char[] { '(' })[0] + "(" + listMasStrDec[5].Split(new char[] { ',' })[0] + " )";
                        this.gcProfilM.Columns[5].Header = str4;

                        string str5 = this.gcProfilM.Columns[6].Header.ToString();
                        str5 = str5.Split(new char[] { '(' })[0] + "(" + listMasStrDec[6].Split(new char[] { ',' })[0] + " )";
                        this.gcProfilM.Columns[6].Header = str5;

                        string str6 = this.gcProfilM.Columns[7].Header.ToString();
                        str6 = str6.Split(new char[] { '(' })[0] + "(" + listMasStrDec[7].Split(new char[] { ',' })[0] + " )";
                        this.gcProfilM.Columns[7].Header = str6;

                        string str7 = this.gcProfilM.Columns[8].Header.ToString();
                        str7 = str7.Split(new char[] { '(' })[0] + "(" + listMasStrDec[8].Split(new char[] { ',' })[0] + " )";
                        this.gcProfilM.Columns[8].Header = str7;
                    }
                    else
                    {
                        // Warning only.
                        MessageBox.Show("Не считан профиль масштаба для " + argument.obisCodScaleProfile + "корректное декодирование невозможно ", "Внимание!!!");

                    }

                    List<ResultAnswerProfil> resA = new List<ResultAnswerProfil>();
                    // Rows built.
                    resA = ClassFunctionDecoder.listValueProfil(listValue, listMasStrCoef);

                    foreach (ResultAnswerProfil profil in resA)
                    {
                        // commitTime lines to txbAttribut.
                        txbAttribut.AppendText(profil.commitTime.ToString() + "\n");
                    }

                    // Binds the rows.
                    gcProfilM.ItemsSource = resA;

                    argument.metosCircularProgressBar.Invoke(0, 1);

                    // Flags cleared.
                    flagThread = 0;
                    stopThread = 0;

                }
                catch (System.SystemException ex)
                {
                    // Reported; flags cleared.
                    MessageBox.Show(ex.Message + ex.Source + ex.StackTrace.ToString());
                    flagThread = 0;
                    stopThread = 0;

                    return;

                }

            }, TaskScheduler.FromCurrentSynchronizationContext());  
            
        }

        /// <summary>
        /// Reads the monthly profile between two dates. maxRecord comes from the span over
        /// periodIntegration, which tab 4's selection set from the monthly period answer.
        /// </summary>
        private async void btnSelectiveDataM_OnClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            //Проверка инициализации периода интегрирования
            if (string.IsNullOrEmpty(this.BasisProfilUcM.labelPeriodIntegrir.Content.ToString()) || this.BasisProfilUcM.labelPeriodIntegrir.Content.ToString() == "-1")
            {
                //Обнуляем индикатор выполнения
                argument.metosCircularProgressBar.Invoke(0, 1);
                return;
            }

            // One read at a time.
            if (flagThread > 0)
            {
                MessageBox.Show("Поток на измерение уже запущен", "ВНИМАНИЕ!!!");
                return;
            }

            cancelTokenSource = new CancellationTokenSource();
            token = cancelTokenSource.Token; 

           
            argument.metosCircularProgressBar.Invoke(0, 1);

            DateTime beginDateTime = new DateTime();
            DateTime endDateTime = new DateTime();

            try
            {
                // Bounds from BasisProfilUcM's pickers.
                beginDateTime = this.BasisProfilUcM.BeginDateTime.generatedDate();
                endDateTime = this.BasisProfilUcM.EndDateTime.generatedDate();
            }
            catch (System.SystemException ex)
            {
                MessageBox.Show(ex.Message + ex.Source + ex.StackTrace.ToString());
                return;

            }

            // A year of 2000 in either bound is refused.
            if (beginDateTime.Year == 2000 || endDateTime.Year == 2000)
            {
                MessageBox.Show("Неправильно выбрана одна из дат", "ВНИМАНИЕ!!!");

                return;
            }

            // The end must be after the start.
            if (beginDateTime >= endDateTime)
            {
                MessageBox.Show("Конечная дата должна быть больше начальной", "Внимание!!!");
                return;
            }


            gcProfilM.ItemsSource = null;
            argument.metodClearListBox.Invoke();

            // Connection check after the date checks.
            if (argument.supportCoonection.Invoke() == 2)
            {
                MessageBox.Show("Восстановить ассоциацию не удалось!!!", "ВНИМАНИЕ!!!");
                return;
            }

             

            ClassTasks Tasks;

            Tasks = new ClassTasks(argument.socket, argument.serialPort,
            argument.metodAddItemListBox, argument.clientAdress, argument.serverAdress, argument.metodAddAllItemListBox,
            argument.numberOfAttempts, argument.nextReading);

            // Positive span.
            TimeSpan itemTime = endDateTime - beginDateTime;

            if (periodIntegration > 0)
            {
                // Seconds over the period. A 365-day span with a 2,592,000 period gives 31,536,000
                // / 2,592,000 = 12 after integer division.
                long k = itemTime.Ticks / periodIntegration;
                k = k / 10000000;

                // Estimated record count.
                Tasks.maxRecord = (int)k;
            }

            // An unknown period stops the click.
            if (periodIntegration <= 0)
            {
                MessageBox.Show("Период интегрирования не определен", "ВНИМАНИЕ!!!");
                return;

            }

            // Прогресс бар операции чтения
            Tasks.CircularProgress = argument.metosCircularProgressBar;

            List<string> listCommand = new List<string>();
            listCommand = argument.metodListCommandProfil();

            string spack1;

            // Fixed spaced prefix.
            spack1 = "01 01 02 04 02 04 12 00 08 09 06 00 00 01 00 00 FF 0F 02 12 00 00";

            // Encoded begin date, then the end date.
            spack1 += ClassFunctionDecoder.compactString090CDateTimeBeginPeriod(beginDateTime);
            spack1 += ClassFunctionDecoder.compactString090CDateTimeEndPeriod(endDateTime);
            // Fixed tail.
            spack1 += "01 00";

            // "$01$" request for the monthly object.
            string strcm = "07," + argument.obisKodForValue + ",02$01$" + spack1;

            listCommand.Add(strcm);
            // Monthly scale request literal.
            listCommand.Add("07,01.00.94.07.01.255,02");

            List<stCommand> listCommandst = new List<stCommand>();

            foreach (string cmd in listCommand)
            {
                // Формируем СОМ
                stCommand commandst = stCommand.createStCommand(cmd, 1);
                listCommandst.Add(commandst);
            }

            // Gate raised before the await.
            flagThread = 1;
            stopThread = 0;
            
            // UI-thread continuation.
            await Tasks.executeFlowCmmandProfilAsync(listCommand, token).ContinueWith(antecedent =>
            {
                try
                {
                    List<resultRead> rezultRead = new List<resultRead>();

                    List<AnswerResult> listRead = antecedent.GetAwaiter().GetResult();

                    // A stop request drops the answers.
                    if (token.IsCancellationRequested == true)
                    {
                        argument.metosCircularProgressBar.Invoke(0, 1);
                        flagThread = 0;
                        stopThread = 0;
                        return;
                    }

                    // Нет ответа
                    if (listRead.Count == 0)
                    {
                        // No answers: reset.
                        argument.metosCircularProgressBar.Invoke(0, 1);
                        flagThread = 0;
                        stopThread = 0;
                        return;
                    }

                    List<string> listVa = new List<string>();
                    List<string> masOcod = new List<string>();

                    // Same monthly decoding chain.
                    List<string> decoder = decoderClassid7.classid7(listRead);

                    string keyBaseObks = string.Empty;
                    string keyCaptureObks = string.Empty;

                    keyBaseObks = decoderClassid7.obisKodNameColumns(decoder);
                    keyCaptureObks = decoderClassid7.obisCaptureValue(decoder, argument.obisKodForValue);

                    List<AnswerResult> answerResNames = BasicClass.listAnswerResultObisKod(listRead, keyBaseObks);

                    AbstraсtDecoderClass instDecoder = fabricaDecoderClass.createFabricaDecoderClass(argument.metodAddItemListBox).createSpecificCDecoder(0, 7);
                    instDecoder.createAllDictionary();

                    //Декодируем данные
                    foreach (AnswerResult res in answerResNames)
                    {
                        // Column strings.
                        string readStr = instDecoder.MetodDecoder(keyBaseObks, 1).Invoke(BasicClass.massivByteToString(res.ReadAnswer));
                        
                        listVa.Add(readStr);

                    }

                    List<string> packListVa = new List<string>();

                    foreach (string line in listVa)
                    {
                        string[] destr = line.Split(new char[] { '$' });

                        foreach (string lin in destr)
                        {
                            string packLin = ClassFunctionDecoder.obisCodColumnsProfil(lin);

                            if (!string.IsNullOrEmpty(packLin))
                            {
                                packListVa.Add(packLin);
                            }
                        }
                    }

                    // Column codes to txbAttributM.
                    nameColumnsToTextBoxProfilM(packListVa);

                    List<string> listPackDa = new List<string>();
                    List<AnswerResult> answerResPack = BasicClass.listAnswerResultObisKod(listRead, keyCaptureObks);

                    List<string> packValue = new List<string>();

                    foreach (AnswerResult res in answerResPack)
                    {

                        // Month-variant row extraction.
                        string pack = ClassFunctionDecoder.separationAnswer0702Month(BasicClass.massivByteToString(res.ReadAnswer));

                        packValue.Add(pack);
                    }

                    List<string> listValue = new List<string>();

                    foreach (string line in packValue)
                    {

                        // Month-variant value split.
                        List<string> listLin = ClassFunctionDecoder.separationValueColumnsLoadProfilMonth(line);

                        listValue.AddRange(listLin);
                    }


                    //Читаем массив коэффициентов

                    List<AnswerResult> answerResPack1 = BasicClass.listAnswerResultObisKod(listRead, argument.obisCodScaleProfile);

                    List<string> packValue1 = new List<string>();

                    foreach (AnswerResult res in answerResPack1)
                    {
                        // Scaler entries.
                        List<string> pack = ClassFunctionDecoder.seprationListValue(BasicClass.massivByteToString(res.ReadAnswer));

                        packValue1.AddRange(pack);
                    }

                    //Обработка коэффициентов
                    List<string> listMasStr = new List<string>();

                    List<string> listMasStrDec = new List<string>();

                    List<double> listMasStrCoef = new List<double>();

                    foreach (string res in packValue1)
                    {

                        // Signed exponent.
                        sbyte b = (sbyte)BasicClass.HexToInt(res.Substring(2, 2));

                        // 10^exponent.
                        double coeff = (1 * Math.Pow(10, b));

                        listMasStrCoef.Add(coeff);

                        // Unit text.
                        string lin = (decoderClassidG3.typeValuesForPhysicalUnits((int)BasicClass.HexToInt(res.Substring(6, 2))));
                        string[] destr = lin.Split(new char[] { ',' });

                        listMasStrDec.Add(lin);
                    }

                    // Relabels columns 1 to 8.
                    if (listMasStrDec.Count > 7)
                    { // сроим названия с учетом scale
                        string str0 = this.gcProfilM.Columns[1].Header.ToString();
                        str0 = str0.Split(new char[] { '(' })[0] + "(" + listMasStrDec[1].Split(new char[] { ',' })[0] + " )";
                        this.gcProfilM.Columns[1].Header = str0;

                        string str1 = this.gcProfilM.Columns[2].Header.ToString();
                        str1 = str1.Split(new char[] { '(' })[0] + "(" + listMasStrDec[2].Split(new char[] { ',' })[0] + " )";
                        this.gcProfilM.Columns[2].Header = str1;

                        string str2 = this.gcProfilM.Columns[3].Header.ToString();
                        str2 = str2.Split(new char[] { '(' })[0] + "(" + listMasStrDec[3].Split(new char[] { ',' })[0] + " )";
                        this.gcProfilM.Columns[3].Header = str2;

                        string str3 = this.gcProfilM.Columns[4].Header.ToString();
                        str3 = str3.Split(new char[] { '(' })[0] + "(" + listMasStrDec[4].Split(new char[] { ',' })[0] + " )";
                        this.gcProfilM.Columns[4].Header = str3;

                        string str4 = this.gcProfilM.Columns[5].Header.ToString();
                        str4 = str4.Split(new char[] { '(' })[0] + "(" + listMasStrDec[5].Split(new char[] { ',' })[0] + " )";
                        this.gcProfilM.Columns[5].Header = str4;

                        string str5 = this.gcProfilM.Columns[6].Header.ToString();
                        str5 = str5.Split(new char[] { '(' })[0] + "(" + listMasStrDec[6].Split(new char[] { ',' })[0] + " )";
                        this.gcProfilM.Columns[6].Header = str5;

                        string str6 = this.gcProfilM.Columns[7].Header.ToString();
                        str6 = str6.Split(new char[] { '(' })[0] + "(" + listMasStrDec[7].Split(new char[] { ',' })[0] + " )";
                        this.gcProfilM.Columns[7].Header = str6;

                        string str7 = this.gcProfilM.Columns[8].Header.ToString();
                        str7 = str7.Split(new char[] { '(' })[0] + "(" + listMasStrDec[8].Split(new char[] { ',' })[0] + " )";
                        this.gcProfilM.Columns[8].Header = str7;
                    }
                    else
                    {
                        // Warning only.
                        MessageBox.Show("Не считан профиль масштаба для " + argument.obisCodScaleProfile + "корректное декодирование невозможно ", "Внимание!!!");

                    }

                    List<ResultAnswerProfil> resA = new List<ResultAnswerProfil>();
                    // Rows built.
                    resA = ClassFunctionDecoder.listValueProfil(listValue, listMasStrCoef);

                    foreach (ResultAnswerProfil profil in resA)
                    {
                        // commitTime lines to txbAttribut.
                        txbAttribut.AppendText(profil.commitTime.ToString() + "\n");
                    }

                    // Binds the rows.
                    gcProfilM.ItemsSource = resA;

                    argument.metosCircularProgressBar.Invoke(0, 1);

                    // Flags cleared.
                    flagThread = 0;
                    stopThread = 0;

                }
                catch (System.SystemException ex)
                {
                    // Reported; flags cleared.
                    MessageBox.Show(ex.Message + ex.Source + ex.StackTrace.ToString());
                    flagThread = 0;
                    stopThread = 0;

                    return;

                }

            }, TaskScheduler.FromCurrentSynchronizationContext()); 
            
        }

        //нумерация строк
        private void gcProfilM_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // 1-based row numbers for gcProfilM.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Confirms and cancels the current read for the monthly tab, through the shared source.
        /// </summary>
        private void BtnStopReadM_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            //Модальное диалоговое окно вопроса остановки чтения потока
            string strWindowHeader = "Внимание остановить чтение профиля?";
            string strMessage = "Внимание данные не будут выведены!!!";
            System.Windows.MessageBoxButton button = System.Windows.MessageBoxButton.YesNo;
            System.Windows.MessageBoxImage icon = System.Windows.MessageBoxImage.Warning;
            System.Windows.MessageBoxResult resul;
            // Only Yes cancels.
            resul = System.Windows.MessageBox.Show(strWindowHeader, strMessage, button, MessageBoxImage.Warning);

            if (resul == System.Windows.MessageBoxResult.Yes)
            {
                // Cancels the latest read's source.
                this.cancelTokenSource.Cancel();
                argument.metosCircularProgressBar.Invoke(0, 1);
            }
        }

        //добавление названий колонок профиля в textbox
        private void nameColumnsToTextBox(List<string> list)
        {
            // Writes a heading, then each column code of tab 0's profile on its own line. It only
            // appends, so every read adds another block after the earlier ones.
            this.txbAttribut.AppendText("OBIS коды столбцов профиля\n");

            foreach (string line in list)
            {
                this.txbAttribut.AppendText(line + "\n");

            }
        }

        //добавление названий колонок профиля в textbox
        private void nameColumnsToTextBoxProfil1(List<string> list)
        {
            // Same listing for tab 1, into txbAttribut1.
            this.txbAttribut1.AppendText("OBIS коды столбцов профиля\n");

            foreach (string line in list)
            {
                this.txbAttribut1.AppendText(line + "\n");

            }
        }

        //добавление названий колонок профиля в textbox
        private void nameColumnsToTextBoxProfil2(List<string> list)
        {
            // Same listing for tab 2, into txbAttribut2.
            this.txbAttribut2.AppendText("OBIS коды столбцов профиля\n");

            foreach (string line in list)
            {
                this.txbAttribut2.AppendText(line + "\n");

            }
        }

        //добавление названий колонок профиля в textbox
        private void nameColumnsToTextBoxProfilD(List<string> list)
        {
            // Same listing for the daily tab, into txbAttributD.
            this.txbAttributD.AppendText("OBIS коды столбцов профиля\n");

            foreach (string line in list)
            {
                this.txbAttributD.AppendText(line + "\n");

            }
        }

        //добавление названий колонок профиля в textbox
        private void nameColumnsToTextBoxProfilM(List<string> list)
        {
            // Same listing for the monthly tab, into txbAttributM.
            this.txbAttributM.AppendText("OBIS коды столбцов профиля\n");

            foreach (string line in list)
            {
                this.txbAttributM.AppendText(line + "\n");

            }
        }

        /// <summary>
        /// Warns each time the pointer leaves tab 0 while a read is in flight and no stop button
        /// has been pressed. It only shows a message and changes no state.
        /// </summary>
        private void TabItem0_MouseLeave(object sender, MouseEventArgs e)
        {
            e.Handled = true;

            if (flagThread == 1 && stopThread == 0)
            {
                MessageBox.Show("Необходимо предварительно остановить работающие потоки", "ВНИМАНИЕ!!!");
            }
        }

        /// <summary>
        /// Same warning on leaving tab 1; it reads the same control-wide flags.
        /// </summary>
        private void TabItemProfil1_MouseLeave(object sender, MouseEventArgs e)
        {
            e.Handled = true;

            if (flagThread == 1 && stopThread == 0)
            {
                MessageBox.Show("Необходимо предварительно остановить работающие потоки", "ВНИМАНИЕ!!!");
            }
        }

        /// <summary>
        /// Same warning on leaving tab 2.
        /// </summary>
        private void TabItemProfil2_MouseLeave(object sender, MouseEventArgs e)
        {
            e.Handled = true;

            if (flagThread == 1 && stopThread == 0)
            {
                MessageBox.Show("Необходимо предварительно остановить работающие потоки", "ВНИМАНИЕ!!!");
            }
        }

        /// <summary>
        /// Same warning on leaving the daily tab.
        /// </summary>
        private void dayprofile_MouseLeave(object sender, MouseEventArgs e)
        {
            e.Handled = true;

            if (flagThread == 1 && stopThread == 0)
            {
                MessageBox.Show("Необходимо предварительно остановить работающие потоки", "ВНИМАНИЕ!!!");
            }
        }

        /// <summary>
        /// Same warning on leaving the monthly tab. It fires on every exit while flagThread is 1
        /// and stopThread is 0.
        /// </summary>
        private void monthprofil_MouseLeave(object sender, MouseEventArgs e)
        {
            e.Handled = true;

            if (flagThread == 1 && stopThread == 0)
            {
                MessageBox.Show("Необходимо предварительно остановить работающие потоки", "ВНИМАНИЕ!!!");
            }
        }
        
    }
}
