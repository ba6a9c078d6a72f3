/*
 * A WPF user control that acts as a management menu: each button click, or each selection in the
 * combo box, builds a settings page, sets its title and navigates the embedded frame
 * mainFrameManagment to it. Every page except the selective access page is given the same
 * ArgumentListProfil object. Some paths first write strings into that object's obisCodScaleProfile
 * and obisKodForValue fields before building the page, so the page reads them at construction.
 * Mouse enter and leave handlers restyle the buttons, and the preview mouse down handlers stop
 * double clicks from getting through.
 */
using DecoderLibrary;
using DefinitionLibrary;
using Microsoft.Win32;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace alsaVia
{
    /// <summary>
    /// Interaction logic for MainManagmentUC.xaml
    /// </summary>
    public partial class MainManagmentUC : UserControl
    {
        /// <summary>
        /// Name of the button that keeps its hover colours when the mouse leaves; the leave
        /// handlers compare each button's Name against it.
        /// </summary>
        string nameClickButon = string.Empty;

        /// <summary>
        /// Main window handed to the HDLC page both through its constructor and its window
        /// property; it stays null when the single-argument constructor is used and nothing assigns
        /// it later.
        /// </summary>
        public MainWindow mainWindows { set; get; }
        /// <summary>
        /// Callback for setting the physical address, wrapped in a new delegate and passed to each
        /// HDLC page created here.
        /// </summary>
        public dgSetPhysicalAdress SetPhysicalAdress { get; set; }
        /// <summary>
        /// Profile object shared by every page this control opens; because the OBIS fields are
        /// written in place, a value set by one navigation is still there for the next page that
        /// does not overwrite it.
        /// </summary>
        private ArgumentListProfil argument;
        /// <summary>
        /// Builds the control without a main window, so an HDLC page opened from it gets whatever
        /// mainWindows holds at click time.
        /// </summary>
        public MainManagmentUC(ArgumentListProfil argument)
        {
            InitializeComponent();
            this.Name = "MainManagmentUC";
            this.argument = argument;
        }
        /// <summary>
        /// Same as the other constructor, but also stores the main window that the HDLC pages
        /// receive.
        /// </summary>
        public MainManagmentUC(ArgumentListProfil argument, MainWindow mainWindows)
        {
            InitializeComponent();
            this.Name = "MainManagmentUC";
            this.argument = argument;
            this.mainWindows = mainWindows;
        }

        /// <summary>
        /// Opens the HDLC settings page after writing the two OBIS strings it needs into the shared
        /// argument.
        /// </summary>
        private void btnSettingHDLC_Click(object sender, RoutedEventArgs e)
        {
            Button b = (Button)sender;

            managmentColor(b);
            // These assignments must come before the page constructor, because the page is built
            // from the argument object as it stands at that moment.
            argument.obisCodScaleProfile = "07,01.00.94.07.04.255,02";
            argument.obisKodForValue = "01.00.99.01.00.255";
            ManagmentHDLCPage managmentHDLCPage = new ManagmentHDLCPage(argument, mainWindows);
            // Wraps the current SetPhysicalAdress callback so the page can call back through it.
            managmentHDLCPage.metodSetPhysicalAdress = new dgSetPhysicalAdress(SetPhysicalAdress);
            managmentHDLCPage.window = mainWindows;
            managmentHDLCPage.Title = "Настройка HDLC";
            // nameAutomaticExport is set apart from Title and uses a shorter text than the title.
            managmentHDLCPage.nameAutomaticExport = "Настройки HDLC";
            mainFrameManagment.Navigate(managmentHDLCPage);
        }

        /// <summary>
        /// Hover style: white text on a background of "#003087", parsed through ColorConverter on
        /// each enter.
        /// </summary>
        private void btnSettingHDLC_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            (sender as Button).Foreground = new SolidColorBrush(Colors.White); ;
            Button btn = sender as Button;
            Color color = (Color)ColorConverter.ConvertFromString("#003087");
            btn.Background = new SolidColorBrush(color);
        }

        /// <summary>
        /// Restores the default look (text "#2E2E2E" on white) unless this button's Name equals
        /// nameClickButon, in which case the hover colours stay.
        /// </summary>
        private void btnSettingHDLC_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Button btn = sender as Button;
            // The match is by Name, so two buttons with the same Name would share the highlight.
            if (nameClickButon != btn.Name)
            {
                Color color = (Color)ColorConverter.ConvertFromString("#2E2E2E");
                btn.Foreground = new SolidColorBrush(color);
                btn.Background = new SolidColorBrush(Colors.White);
            }
        }

        /// <summary>
        /// Opens the load management page with the shared argument; the OBIS fields are not
        /// touched, so the page sees whatever the last navigation left in them.
        /// </summary>
        private void btnManagmentLoad_Click(object sender, RoutedEventArgs e)
        {
            Button b = (Button)sender;

            managmentColor(b);
            LoadmanagmentPage loadmanagmentPage = new LoadmanagmentPage(argument);
            loadmanagmentPage.Title = "Управление нагрузкой";
            mainFrameManagment.Navigate(loadmanagmentPage);
        }

        /// <summary>
        /// Opens the telemetry modes page; like the load page, it leaves the OBIS fields as they
        /// were.
        /// </summary>
        private void btnTelemetryModes_Click(object sender, RoutedEventArgs e)
        {
            Button b = (Button)sender;

            managmentColor(b);
            TelemetryModePage telemetryModePage = new TelemetryModePage(argument);
            telemetryModePage.Title = "Режимы телеметрии";
            mainFrameManagment.Navigate(telemetryModePage);
        }

        /// <summary>
        /// Same restore-on-leave rule as the HDLC button, keyed on nameClickButon.
        /// </summary>
        private void btnTelemetryModes_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Button btn = sender as Button;
            if (nameClickButon != btn.Name)
            {
                Color color = (Color)ColorConverter.ConvertFromString("#2E2E2E");
                btn.Foreground = new SolidColorBrush(color);
                btn.Background = new SolidColorBrush(Colors.White);
            }
        }

        /// <summary>
        /// Always opens IndicationPage, whatever BasicClass.typeTelemetry holds; only the combo box
        /// path at index 3 picks between the two indication pages.
        /// </summary>
        private void btnDisplayControl_Click(object sender, RoutedEventArgs e)
        {
            Button b = (Button)sender;

            managmentColor(b);
            // Clears the scale profile string and sets the value string, so a page opened after
            // this one without its own assignments inherits these two values.
            argument.obisCodScaleProfile = string.Empty;
            argument.obisKodForValue = "00.00.21.00.01.255";
            IndicationPage indicationPage = new IndicationPage(argument);
            indicationPage.Title = "Управление индикацией";
            indicationPage.nameAutomaticExport = "Управление индикацией";
            mainFrameManagment.Navigate(indicationPage);
        }

        private void managmentColor(Button button)
        {
        }

        /// <summary>
        /// Linear scan over the direct children of the given panel that returns the first Button
        /// whose Name equals name; nested children are not searched.
        /// </summary>
        private Button serchButtton(string name, StackPanel wrapPanel)
        {
            Button button = null;
            for (int i = 0; i < wrapPanel.Children.Count; ++i)
            {
                UIElement element = wrapPanel.Children[i];
                // Children that are not Buttons are skipped, so a panel holding only other
                // elements yields null.
                if (element is Button)
                {
                    Button btn = (Button)element;
                    if (btn.Name == name)
                    {
                        return btn;
                    }
                }
            }
            // Reached only when no Button matched, and it returns the initial null value.
            return button;
        }

        /// <summary>
        /// The selective access page is built with no arguments, so it gets neither the shared
        /// profile nor the OBIS strings.
        /// </summary>
        private void btnSelectiveAccess_Click(object sender, RoutedEventArgs e)
        {
            Button b = (Button)sender;

            managmentColor(b);

            SelectiveAccessPage selectiveAccessPage = new SelectiveAccessPage();
            selectiveAccessPage.Title = "Настройки селективного доступа";
            mainFrameManagment.Navigate(selectiveAccessPage);
        }

        /// <summary>
        /// Opens the transparent mode settings page with the shared argument.
        /// </summary>
        private void btnTransparentSetu_Click(object sender, RoutedEventArgs e)
        {
            Button b = (Button)sender;

            managmentColor(b);
            TransparentSetupPage transparentSetupPage = new TransparentSetupPage(argument);
            transparentSetupPage.Title = "Настройки прозрачного режима";
            mainFrameManagment.Navigate(transparentSetupPage);
        }

        /// <summary>
        /// Opens the page for fixing thresholds in the event logs and power quality records; its
        /// export name is shorter than its title.
        /// </summary>
        private void btnThresholdFixing_Click(object sender, RoutedEventArgs e)
        {
            Button b = (Button)sender;

            managmentColor(b);

            ThresholdFixingUC thresholdFixing = new ThresholdFixingUC(argument);
            thresholdFixing.Title = "Пороги фиксации в журналах событий и ПКЭ";
            thresholdFixing.nameAutomaticExport = "Пороги фиксации";
            mainFrameManagment.Navigate(thresholdFixing);
        }

        /// <summary>
        /// Opens the transformation ratio page with the shared argument and no changes to the OBIS
        /// fields.
        /// </summary>
        private void BtnTransformationRatio_Click(object sender, RoutedEventArgs e)
        {
            Button b = (Button)sender;
            managmentColor(b);
            TransformationRatioPage transformationRatioPage = new TransformationRatioPage(argument);
            transformationRatioPage.Title = "Коэффициенты трансформации";
            mainFrameManagment.Navigate(transformationRatioPage);
        }

        /// <summary>
        /// Opens the limiters page; it reuses the shared argument as it stands.
        /// </summary>
        private void BtnLimiters_Click(object sender, RoutedEventArgs e)
        {
            Button b = (Button)sender;

            managmentColor(b);
            LimitersPage limitersPage = new LimitersPage(argument);
            limitersPage.Title = "Управление ограничителями";
            mainFrameManagment.Navigate(limitersPage);
        }

        /// <summary>
        /// Opens the page for event fixing thresholds with the shared argument.
        /// </summary>
        private void BtnThresholdFixingEvent_Click(object sender, RoutedEventArgs e)
        {
            Button b = (Button)sender;
            managmentColor(b);
            ThresholdFixingEvent thresholdFixingEvent = new ThresholdFixingEvent(argument);
            thresholdFixingEvent.Title = "Пороги фиксации событий";
            mainFrameManagment.Navigate(thresholdFixingEvent);
        }

        /// <summary>
        /// Opens the remote display page with the shared argument.
        /// </summary>
        private void BtnNumberDisplay_Click(object sender, RoutedEventArgs e)
        {
            Button b = (Button)sender;

            managmentColor(b);
            DisplayPage displayPage = new DisplayPage(argument);
            displayPage.Title = "Выносной дисплей";
            mainFrameManagment.Navigate(displayPage);
        }

        /// <summary>
        /// Opens the command execution page with the shared argument.
        /// </summary>
        private void BtnCommand_Click(object sender, RoutedEventArgs e)
        {
            Button b = (Button)sender;

            managmentColor(b);
            CommandPage commandPage = new CommandPage(argument);
            commandPage.Title = "Выполнение команд";
            mainFrameManagment.Navigate(commandPage);
        }

        /// <summary>
        /// Opens the page that prepares data for the certification utility, using the shared
        /// argument.
        /// </summary>
        private void BtnSertUtil_Click(object sender, RoutedEventArgs e)
        {
            Button b = (Button)sender;

            managmentColor(b);

            SertUtilPage sertUtilPage = new SertUtilPage(argument);
            sertUtilPage.Title = "Подготовка данных для сертификационной утилиты";
            mainFrameManagment.Navigate(sertUtilPage);
        }

        /// <summary>
        /// Opens the billing day page with the shared argument.
        /// </summary>
        private void BtnCaculatedDay_Click(object sender, RoutedEventArgs e)
        {
            Button b = (Button)sender;
            managmentColor(b);
            CalculatedDayPage calculated = new CalculatedDayPage(argument);
            calculated.Title = "Расчетный день";
            mainFrameManagment.Navigate(calculated);
        }

        /// <summary>
        /// Opens the self-diagnostic status page with the shared argument.
        /// </summary>
        private void BtnSelfDiagnostic_Click(object sender, RoutedEventArgs e)
        {
            Button b = (Button)sender;

            managmentColor(b);
            SelfDiagnosticPage selfDiagnosticPage = new SelfDiagnosticPage(argument);
            selfDiagnosticPage.Title = "Состояние самодиагностики";
            mainFrameManagment.Navigate(selfDiagnosticPage);
        }

        /// <summary>
        /// Marks the second and later presses of a multi-click as handled during the tunnelling
        /// phase, so the button never sees them. A double click then opens one page instead of
        /// building and navigating to two.
        /// </summary>
        private void BtnSettingHDLC_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same double-click guard for the load management button.
        /// </summary>
        private void BtnManagmentLoad_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same double-click guard for the telemetry modes button.
        /// </summary>
        private void BtnTelemetryModes_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same double-click guard for the indication button.
        /// </summary>
        private void BtnDisplayControl_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2)
            {
                e.Handled = true;
            }
        }

        private void BtnSelectiveAccess_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same double-click guard for the transparent mode button.
        /// </summary>
        private void BtnTransparentSetu_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2)
            {
                e.Handled = true;
            }
        }

        private void BtnThresholdFixing_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same double-click guard for the transformation ratio button.
        /// </summary>
        private void BtnTransformationRatio_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2)
            {
                e.Handled = true;
            }
        }

        private void BtnCaculatedDay_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same double-click guard for the event thresholds button.
        /// </summary>
        private void BtnThresholdFixingEvent_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2)
            {
                e.Handled = true;
            }
        }

        private void BtnNumberDisplay_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same double-click guard for the certification utility button.
        /// </summary>
        private void BtnSertUtil_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2)
            {
                e.Handled = true;
            }
        }

        private void BtnCommand_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same double-click guard for the self-diagnostic button.
        /// </summary>
        private void BtnSelfDiagnostic_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Combo box path that mirrors the buttons: each index from 0 to 13 maps to one page, and
        /// the OBIS assignments are repeated where the matching button makes them. The index order
        /// differs from the order of the button handlers in this file (for example, 8 is the
        /// billing day page and 12 is commands).
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cmb = (ComboBox)sender;
            Int32 index = cmb.SelectedIndex;
            // The checks are separate ifs on one index, so at most one branch runs; SelectedIndex
            // -1 (no selection) and indices above 13 match none and leave the frame unchanged.
            if (index == 0)
            {
                argument.obisCodScaleProfile = "07,01.00.94.07.04.255,02";
                argument.obisKodForValue = "01.00.99.01.00.255";

                ManagmentHDLCPage managmentHDLCPage = new ManagmentHDLCPage(argument, mainWindows);
                managmentHDLCPage.metodSetPhysicalAdress = new dgSetPhysicalAdress(SetPhysicalAdress);
                managmentHDLCPage.window = mainWindows;

                managmentHDLCPage.Title = "Настройка HDLC";
                managmentHDLCPage.nameAutomaticExport = "Настройки HDLC";
                mainFrameManagment.Navigate(managmentHDLCPage);
            }
            if (index == 1)
            {
                LoadmanagmentPage loadmanagmentPage = new LoadmanagmentPage(argument);
                loadmanagmentPage.Title = "Управление нагрузкой";
                mainFrameManagment.Navigate(loadmanagmentPage);
            }
            if (index == 2)
            {
                TelemetryModePage telemetryModePage = new TelemetryModePage(argument);
                telemetryModePage.Title = "Режимы телеметрии";
                mainFrameManagment.Navigate(telemetryModePage);
            }
            if (index == 3)
            {
                // Logs the current typeTelemetry through the argument's list callback before
                // choosing the page; the text is the label joined directly to the number, for
                // example typeTelemetry 1 gives "Тип счетчика1".
                argument.metodAddItemListBox("Тип счетчика" + BasicClass.typeTelemetry);
                // Type 0 opens IndicationPage and type 1 opens IndicationX; any other value logs
                // the line but navigates nowhere.
                if (BasicClass.typeTelemetry == 0)
                {
                    argument.obisCodScaleProfile = string.Empty;
                    argument.obisKodForValue = "00.00.21.00.01.255";
                    IndicationPage indicationPage = new IndicationPage(argument);
                    indicationPage.Title = "Управление индикацией";
                    indicationPage.nameAutomaticExport = "Управление индикацией";

                    mainFrameManagment.Navigate(indicationPage);
                }
                // Same OBIS strings as for type 0; only the page class differs.
                if (BasicClass.typeTelemetry == 1)
                {
                    argument.obisCodScaleProfile = string.Empty;
                    argument.obisKodForValue = "00.00.21.00.01.255";
                    IndicationX indicationPage = new IndicationX(argument);
                    indicationPage.Title = "Управление индикацией";
                    indicationPage.nameAutomaticExport = "Управление индикацией";

                    mainFrameManagment.Navigate(indicationPage);
                }
            }
            // As with the button, the selective access page gets no argument object.
            if (index == 4)
            {
                SelectiveAccessPage selectiveAccessPage = new SelectiveAccessPage();
                selectiveAccessPage.Title = "Настройки селективного доступа";
                mainFrameManagment.Navigate(selectiveAccessPage);
            }
            if (index == 5)
            {
                TransparentSetupPage transparentSetupPage = new TransparentSetupPage(argument);
                transparentSetupPage.Title = "Настройки прозрачного режима";
                mainFrameManagment.Navigate(transparentSetupPage);
            }
            if (index == 6)
            {
                // Same page and export name as the threshold button; both paths build a fresh
                // instance each time.
                ThresholdFixingUC thresholdFixing = new ThresholdFixingUC(argument);
                thresholdFixing.Title = "Пороги фиксации в журналах событий и ПКЭ";
                thresholdFixing.nameAutomaticExport = "Пороги фиксации";
                mainFrameManagment.Navigate(thresholdFixing);
            }
            if (index == 7)
            {
                TransformationRatioPage transformationRatioPage = new TransformationRatioPage(argument);
                transformationRatioPage.Title = "Коэффициенты трансформации";
                mainFrameManagment.Navigate(transformationRatioPage);
            }
            // Index 8 opens the billing day page, and index 9, not 8, opens the event thresholds
            // page.
            if (index == 8)
            {
                CalculatedDayPage calculated = new CalculatedDayPage(argument);
                calculated.Title = "Расчетный день";
                mainFrameManagment.Navigate(calculated);
            }
            if (index == 9)
            {
                ThresholdFixingEvent thresholdFixingEvent = new ThresholdFixingEvent(argument);
                thresholdFixingEvent.Title = "Пороги фиксации событий";
                mainFrameManagment.Navigate(thresholdFixingEvent);
            }
            if (index == 10)
            {
                DisplayPage displayPage = new DisplayPage(argument);
                displayPage.Title = "Выносной дисплей";
                mainFrameManagment.Navigate(displayPage);
            }
            if (index == 11)
            {
                SertUtilPage sertUtilPage = new SertUtilPage(argument);
                sertUtilPage.Title = "Подготовка данных для сертификационной утилиты";
                mainFrameManagment.Navigate(sertUtilPage);
            }
            // Index 12 opens the command page, which comes after the certification utility page at
            // 11 in this list.
            if (index == 12)
            {
                CommandPage commandPage = new CommandPage(argument);
                commandPage.Title = "Выполнение команд";
                mainFrameManagment.Navigate(commandPage);
            }
            if (index == 13)
            {
                // Last index handled; anything beyond 13 falls through with no navigation.
                SelfDiagnosticPage selfDiagnosticPage = new SelfDiagnosticPage(argument);
                selfDiagnosticPage.Title = "Состояние самодиагностики";
                mainFrameManagment.Navigate(selfDiagnosticPage);
            }
        }
    }
}
