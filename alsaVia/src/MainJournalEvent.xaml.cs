/*
 * Opens the meter's event journals from buttons and from a ComboBox inside this control's
 * mainFrame. Each handler first checks BasicClass.executionThread and, when it equals 1, shows a
 * warning and returns. Otherwise it writes the journal's settings onto the one shared
 * ArgumentListProfil: command list, result-string method, OBIS strings and colour callback. It
 * then builds a new page with that argument, sets its caption fields and navigates mainFrame to
 * it. The argument fields must be set before the page constructor receives the object. Mouse
 * handlers recolour buttons on hover and keep the button named in nameClickButon highlighted.
 * PreviewMouseDown handlers discard the second press of a double click.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DefinitionLibrary;
using DecoderLibrary;
using System.Data.SqlClient;
using TPLLibrary;
using static NLog.LayoutRenderers.Wrappers.ReplaceLayoutRendererWrapper;
using System.Windows.Controls.Primitives;

using NLog.Targets.Wrappers;

namespace alsaVia
{
    /// <summary>
    /// Логика взаимодействия для MainJournalEvent.xaml
    /// </summary>
    public partial class MainJournalEvent : UserControl
    {
        /// <summary>
        /// Name of the last journal button clicked. Only the Tok, Voltage, OnnOff, DataCorrection
        /// and externalInfluence click handlers write it; every other handler leaves it as it was.
        /// The MouseLeave handlers compare each button's Name with it to decide whether to restore
        /// normal colours.
        /// </summary>
        private string nameClickButon = string.Empty;
        /// <summary>
        /// Get-only, so it can be assigned only in a constructor. One object is shared by every
        /// handler and passed to every page created here. Each handler overwrites the fields it
        /// needs, and any field a handler skips keeps the value from the previous selection.
        /// </summary>
        private ArgumentListProfil argument { get; }
        /// <summary>
        /// Leaves argument unassigned. Every journal handler reads argument, so this instance works
        /// with them only when built through the other constructor.
        /// </summary>
        public MainJournalEvent()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Runs InitializeComponent first so mainFrame and the buttons exist. It then stores the
        /// shared argument and names the element, and finally invokes the scroll-viewer delegate
        /// carried by argument.
        /// </summary>
        public MainJournalEvent(ArgumentListProfil argument)
        {
            InitializeComponent();
            this.argument = argument;
            // nameof keeps the element name equal to the class name, "MainJournalEvent", even if
            // the class is renamed.
            this.Name = nameof(MainJournalEvent);
            // The delegate comes in with argument; this control triggers it once, at construction,
            // after the reference has been stored.
            argument.metodManagmentScrollViewer();
        }
        /// <summary>
        /// Empty body. Most handlers assign it to argument.metodManagmentColorButton, so a page
        /// that calls that delegate with a button name has no visible effect through this control.
        /// </summary>
        private void buttonMangmentColor(string name)
        {
        }
        //УС- Токов
        private void btnTokEvent_Click(object sender, RoutedEventArgs e)
        {
            // The guard runs before the cast and before any argument field is written. A refused
            // click therefore leaves argument and the page shown in mainFrame untouched. The
            // message tells the user a measurement process is already running.
            if (DefinitionLibrary.BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }
            // Direct cast: the handler must be wired to a Button, otherwise an
            // InvalidCastException is thrown.
            Button button = (Button)sender;
            // Recording the name lets the MouseLeave handlers keep this button in its hover
            // colours after the cursor leaves it.
            nameClickButon = button.Name;
            // managmentColor has an empty body, so this call changes nothing on screen.
            managmentColor(button);
            // Selects which ClassDataString command list and which ClassFunctionDecoder
            // result-string method the page will use. Together with obisKodForValue, these fields
            // alone decide which journal the page shows.
            argument.metodListCommandProfil = ClassDataString.paramJornalEventCurrent;
            argument.metodResultEventForStringData = ClassFunctionDecoder.resultEventCurrentStringData;
            // Must be reset on every selection because argument is shared. Without this line, the
            // "01.00.94.07.05.255" stored by the Voltage handler would still be present when the
            // current journal is opened afterwards.
            argument.obisCodScaleProfile = "";
            // The button journals differ in the fifth group of this string: current 01, voltage
            // 00, on/off 02, data correction 03, and so on up to network quality 09.
            argument.obisKodForValue = "00.00.99.98.01.255";
            argument.metodManagmentColorButton = buttonMangmentColor;
            // Built only after all argument fields are written, because the constructor receives
            // the same argument reference that was just filled in.
            EventParamPage eventParamPage = new EventParamPage(argument);
            // NameButton, Title and nameEventExport are assigned after construction, so they
            // cannot be read while the EventParamPage constructor runs.
            eventParamPage.NameButton = button.Name;
            eventParamPage.Title = "Токов";
            eventParamPage.nameEventExport = "Журнал Токов";
            // A fresh page object is created for every click, so no page instance is reused
            // between selections.
            mainFrame.Navigate(eventParamPage);
        }
        //УС - Напряжений
        private void btnVoltage_Click(object sender, RoutedEventArgs e)
        {
            if (DefinitionLibrary.BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }
            // Same sequence as the current journal: guard, record the name, then configure
            // argument and open EventParamPage.
            Button button = (Button)sender;
            nameClickButon = button.Name;
            managmentColor(button);
            // The result-string method is assigned before the command list here. The order among
            // these assignments does not matter, as long as all of them come before the page is
            // constructed.
            argument.metodResultEventForStringData = ClassFunctionDecoder.resultEventStringData;
            argument.metodListCommandProfil = ClassDataString.paramJornalEventVoltage;
            argument.metodManagmentColorButton = buttonMangmentColor;
            // Voltage is the only button journal with a non-empty scale OBIS string. Every other
            // handler clears it.
            argument.obisCodScaleProfile = "01.00.94.07.05.255";
            // Ends in group 00, the lowest value among the button journals.
            argument.obisKodForValue = "00.00.99.98.00.255";
            EventParamPage eventParamPage = new EventParamPage(argument);
            eventParamPage.NameButton = button.Name;
            eventParamPage.nameEventExport = "Журнал Напряжений";
            eventParamPage.Title = "Напряжений";
            mainFrame.Navigate(eventParamPage);
        }
        private void btnOnnOff_Click(object sender, RoutedEventArgs e)
        {
            if (DefinitionLibrary.BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }
            // Configures the power on/off journal. Command list paramJornalEventPowerOnOff and
            // result method resultEventPowerOnOffStringData are also reused by ComboBox entries 12
            // to 21.
            Button button = (Button)sender;
            nameClickButon = button.Name;
            managmentColor(button);
            argument.metodListCommandProfil = ClassDataString.paramJornalEventPowerOnOff;
            argument.metodResultEventForStringData = ClassFunctionDecoder.resultEventPowerOnOffStringData;
            argument.metodManagmentColorButton = buttonMangmentColor;
            argument.obisCodScaleProfile = "";
            // Group 02 selects the on/off journal within the 00.00.99.98.xx.255 family.
            argument.obisKodForValue = "00.00.99.98.02.255";
            EventParamPage eventParamPage = new EventParamPage(argument);
            // Assigns the page's Name property, where the other button handlers assign NameButton.
            eventParamPage.Name = button.Name;
            eventParamPage.nameEventExport = "Журнал Включений Выключений";
            eventParamPage.Title = "Включений Выключений";
            mainFrame.Navigate(eventParamPage);
        }
        private void btnDataCorrection_Click(object sender, RoutedEventArgs e)
        {
            if (DefinitionLibrary.BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }
            // Data correction journal; its OBIS string ends in group 03.
            Button button = (Button)sender;
            nameClickButon = button.Name;
            managmentColor(button);
            argument.metodListCommandProfil = ClassDataString.paramJornalDataCorrection;
            // The result method for data correction is resultEventDataCorrecion, spelled as it
            // appears in ClassFunctionDecoder.
            argument.metodResultEventForStringData = ClassFunctionDecoder.resultEventDataCorrecion;
            argument.obisCodScaleProfile = "";
            argument.obisKodForValue = "00.00.99.98.03.255";
            argument.metodManagmentColorButton = buttonMangmentColor;
            EventParamPage eventParamPage = new EventParamPage(argument);
            eventParamPage.nameEventExport = "Журнал Коррекции данных";
            eventParamPage.NameButton = button.Name;
            eventParamPage.Title = "Коррекции данных";
            mainFrame.Navigate(eventParamPage);
        }
        private void btnexternalInfluence_Click(object sender, RoutedEventArgs e)
        {
            if (DefinitionLibrary.BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }
            // External influence journal, group 04. This handler still records nameClickButon; the
            // handlers after it do not.
            Button button = (Button)sender;
            nameClickButon = button.Name;
            managmentColor(button);
            argument.metodListCommandProfil = ClassDataString.paramJornalEventsExternalInfluences;
            argument.metodResultEventForStringData = ClassFunctionDecoder.resultEventExternalInfluence;
            argument.metodManagmentColorButton = buttonMangmentColor;
            argument.obisCodScaleProfile = "";
            argument.obisKodForValue = "00.00.99.98.04.255";
            EventParamPage eventParamPage = new EventParamPage(argument);
            eventParamPage.NameButton = button.Name;
            // The export name ends with a trailing space, and the ComboBox entry 4 repeats it
            // exactly.
            eventParamPage.nameEventExport = "Журнал Внешних воздействий ";
            eventParamPage.Title = "Внешних воздействий";
            mainFrame.Navigate(eventParamPage);
        }
        private void btncommunicationEvents_Click(object sender, RoutedEventArgs e)
        {
            if (DefinitionLibrary.BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }
            // From here on, the click handlers do not assign nameClickButon. The button recorded
            // by an earlier click stays the one MouseLeave leaves highlighted.
            Button button = (Button)sender;
            managmentColor(button);
            // Communication events journal, group 05.
            argument.metodListCommandProfil = ClassDataString.paramJornalCommunicationEvents;
            argument.metodResultEventForStringData = ClassFunctionDecoder.resultCommunicationEventStringData;
            argument.metodManagmentColorButton = buttonMangmentColor;
            argument.obisCodScaleProfile = "";
            argument.obisKodForValue = "00.00.99.98.05.255";
            EventParamPage eventParamPage = new EventParamPage(argument);
            eventParamPage.NameButton = button.Name;
            eventParamPage.nameEventExport = "Журнал Коммуникационных событий";
            eventParamPage.Title = "Коммуникационных";
            mainFrame.Navigate(eventParamPage);
        }
        private void btnAccsessControl_Click(object sender, RoutedEventArgs e)
        {
            if (DefinitionLibrary.BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }
            // Access control journal, group 06. The export string spells the Russian word for
            // control differently from the title; both strings are used as they stand.
            Button button = (Button)sender;
            managmentColor(button);
            argument.metodListCommandProfil = ClassDataString.paramJornalAccessСontrolEvents;
            argument.metodResultEventForStringData = ClassFunctionDecoder.resultAccessControlEventStringData;
            argument.metodManagmentColorButton = buttonMangmentColor;
            argument.obisCodScaleProfile = "";
            argument.obisKodForValue = "00.00.99.98.06.255";
            EventParamPage eventParamPage = new EventParamPage(argument);
            eventParamPage.NameButton = button.Name;
            eventParamPage.nameEventExport = "Журнал Котроль доступа";
            eventParamPage.Title = "Контроль доступа";
            mainFrame.Navigate(eventParamPage);
        }
        private void btnselfDiagnostics_Click(object sender, RoutedEventArgs e)
        {
            if (DefinitionLibrary.BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }
            // Self-diagnostics journal, group 07.
            Button button = (Button)sender;
            managmentColor(button);
            argument.metodListCommandProfil = ClassDataString.paramJornalSelfDiagnosticsEvents;
            argument.metodResultEventForStringData = ClassFunctionDecoder.resultEventSelfDiagnosisesStringData;
            argument.metodManagmentColorButton = buttonMangmentColor;
            argument.obisCodScaleProfile = "";
            argument.obisKodForValue = "00.00.99.98.07.255";
            EventParamPage eventParamPage = new EventParamPage(argument);
            eventParamPage.NameButton = button.Name;
            eventParamPage.nameEventExport = "Журнал Самодиагностики";
            eventParamPage.Title = "Самодиагностики";
            mainFrame.Navigate(eventParamPage);
        }
        private void btnexcessTangent_Click(object sender, RoutedEventArgs e)
        {
            if (DefinitionLibrary.BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }
            // Tangent-excess journal, group 08.
            Button button = (Button)sender;
            managmentColor(button);
            argument.metodListCommandProfil = ClassDataString.paramJornalExcessTangentEvents;
            argument.metodResultEventForStringData = ClassFunctionDecoder.resultEventExcessTangentStringData;
            argument.metodManagmentColorButton = buttonMangmentColor;
            argument.obisCodScaleProfile = "";
            argument.obisKodForValue = "00.00.99.98.08.255";
            EventParamPage eventParamPage = new EventParamPage(argument);
            eventParamPage.nameEventExport = "Журнал Превышения тангенса";
            eventParamPage.NameButton = button.Name;
            eventParamPage.Title = "Превышения тангенса";
            mainFrame.Navigate(eventParamPage);
        }
        private void btnqualityParametersNetwork_Click(object sender, RoutedEventArgs e)
        {
            if (DefinitionLibrary.BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }
            // Network quality journal, group 09, the last of the button journals that share the
            // 99.98 prefix with consecutive groups.
            Button button = (Button)sender;
            managmentColor(button);
            argument.metodListCommandProfil = ClassDataString.paramJornalQualityNet;
            argument.metodResultEventForStringData = ClassFunctionDecoder.resultEventExcessQualityNetData;
            argument.metodManagmentColorButton = buttonMangmentColor;
            argument.obisCodScaleProfile = "";
            argument.obisKodForValue = "00.00.99.98.09.255";
            EventParamPage eventParamPage = new EventParamPage(argument);
            eventParamPage.nameEventExport = "Журнал Качества сети";
            eventParamPage.NameButton = button.Name;
            eventParamPage.Title = "Качества сети";
            mainFrame.Navigate(eventParamPage);
        }
        /// <summary>
        /// Событие наведения курсора: Установки цветов при наведении (MouseEnter) на поля ввода параметров
        /// </summary>
        private void btnCommercialProfil_MouseEnter(object sender, MouseEventArgs e)
        {
            (sender as Button).Foreground = new SolidColorBrush(Colors.White);
            // Sets white text and a #003087 background on hover. ColorConverter parses the hex
            // string on every call, and the result is cast to Color for the brush.
            Button button = sender as Button;
            button.Background =(Brush) new SolidColorBrush((Color)ColorConverter.ConvertFromString("#003087"));
        }
        /// <summary>
        /// Событие ухода курсора: Установки цветов при уходе (MouseLeave) (вывода) курсора c полей ввода параметров
        /// </summary>
        private void btnCommercialProfil_MouseLeave(object sender, MouseEventArgs e)
        {
            // Restores #2E2E2E text on white only when this button is not the one recorded in
            // nameClickButon. For example, if nameClickButon holds X, leaving the button named X
            // keeps the hover colours, while leaving any other button resets it.
            Button button = sender as Button;
            if (nameClickButon != button.Name)
            {
                button.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#2E2E2E"));
                button.Background = new SolidColorBrush(System.Windows.Media.Colors.White);
            }
        }
        private void managmentColor(Button button)
        {
        }
        /// <summary>
        /// Scans only the direct children of wrapPanel, by index. It returns the first Button whose
        /// Name equals name, and returns null when no child matches or the panel is empty. Buttons
        /// nested inside other containers in the panel are not found.
        /// </summary>
        private System.Windows.Controls.Button serchButtton(string name, System.Windows.Controls.WrapPanel wrapPanel)
        {
            System.Windows.Controls.Button button = null;
            for (int i = 0; i < wrapPanel.Children.Count; i++)
            {
                UIElement child;
                child = wrapPanel.Children[i];
                // Non-Button children such as text blocks are skipped rather than cast.
                if (child is System.Windows.Controls.Button)
                {
                    System.Windows.Controls.Button button0 = (Button)child;
                    if (button0.Name == name)
                    {
                        return button0;
                    }
                }
            }
            // Still null here, because a matching button returns from inside the loop.
            return button;
        }
        /// <summary>
        /// Shows a "no data" message only. It neither checks executionThread nor touches argument
        /// or mainFrame.
        /// </summary>
        private void btnDiscret_Click(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("Нет данных", "Внимание!!!");
        }
        /// <summary>
        /// Same behaviour as btnDiscret_Click: a "no data" message and nothing else.
        /// </summary>
        private void btnTeleSignal_Click(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("Нет данных", "Внимание!!!");
        }
        private void BtnCorrectDateTime_OnClick(object sender, RoutedEventArgs e)
        {
            // Time-correction journal. It reuses the current journal's command list and result
            // method and changes only the OBIS string, group 13.
            if (DefinitionLibrary.BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }
            Button button = (Button)sender;
            managmentColor(button);
            // The same pair of delegates as btnTokEvent_Click. The journal read is distinguished
            // solely by obisKodForValue.
            argument.metodListCommandProfil = ClassDataString.paramJornalEventCurrent;
            argument.metodResultEventForStringData = ClassFunctionDecoder.resultEventCurrentStringData;
            argument.obisCodScaleProfile = "";
            argument.obisKodForValue = "00.00.99.98.13.255";
            argument.metodManagmentColorButton = buttonMangmentColor;
            // The time-correction journal page receives no export name, unlike the other journal pages
            // opened by the buttons.
            EventParamPage eventParamPage = new EventParamPage(argument);
            // The page gets NameButton and Title, but nameEventExport is never assigned in this
            // handler.
            eventParamPage.NameButton = button.Name;
            eventParamPage.Title = "Коррекции времени";
            mainFrame.Navigate(eventParamPage);
        }
        /// <summary>
        /// Empty handler; a click wired to it has no effect.
        /// </summary>
        private void btnDiscret_Click_1(object sender, RoutedEventArgs e)
        {

        }
        /// <summary>
        /// Событие наведения курсора: Установки цветов при наведении (MouseEnter) на поля ввода параметров
        /// </summary>
        private void BtnTokEvent_MouseEnter(object sender, MouseEventArgs e)
        {
            (sender as Button).Foreground = new SolidColorBrush(Colors.White);
            // Same hover colours as btnCommercialProfil_MouseEnter: white text on #003087.
            Button button = sender as Button;
            button.Background = (Brush)new SolidColorBrush((Color)ColorConverter.ConvertFromString("#003087"));
        }
        /// <summary>
        /// Событие ухода курсора: Установки цветов при уходе (MouseLeave) (вывода) курсора c полей ввода параметров
        /// </summary>
        private void BtnTokEvent_MouseLeave(object sender, MouseEventArgs e)
        {
            // The same comparison with nameClickButon as the other MouseLeave handlers. The button
            // keeps hover colours only while its Name equals the recorded name.
            Button button = sender as Button;
            if (nameClickButon != button.Name)
            {
                button.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#2E2E2E"));
                button.Background = new SolidColorBrush(System.Windows.Media.Colors.White);
            }
        }
        /// <summary>
        /// Событие наведения курсора: Установки цветов при наведении (MouseEnter) на поля ввода параметров
        /// </summary>
        private void BtnVoltage_MouseEnter(object sender, MouseEventArgs e)
        {
            (sender as Button).Foreground = new SolidColorBrush(Colors.White);
            // Hover colours for the voltage button, identical to the other MouseEnter handlers.
            Button button = sender as Button;
            button.Background = (Brush)new SolidColorBrush((Color)ColorConverter.ConvertFromString("#003087"));
        }
        /// <summary>
        /// Событие ухода курсора: Установки цветов при уходе (MouseLeave) (вывода) курсора c полей ввода параметров
        /// </summary>
        private void BtnVoltage_MouseLeave(object sender, MouseEventArgs e)
        {
            // Restores normal colours unless this is the recorded button.
            Button button = sender as Button;
            if (nameClickButon != button.Name)
            {
                button.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#2E2E2E"));
                button.Background = new SolidColorBrush(System.Windows.Media.Colors.White);
            }
        }
        /// <summary>
        /// Событие наведения курсора: Установки цветов при наведении (MouseEnter) на поля ввода параметров
        /// </summary>
        private void BtnOnnOff_MouseEnter(object sender, MouseEventArgs e)
        {
            (sender as Button).Foreground = new SolidColorBrush(Colors.White);
            // Hover colours for the on/off button.
            Button button = sender as Button;
            button.Background = (Brush)new SolidColorBrush((Color)ColorConverter.ConvertFromString("#003087"));
        }
        /// <summary>
        /// Событие ухода курсора: Установки цветов при уходе (MouseLeave) (вывода) курсора c полей ввода параметров
        /// </summary>
        private void BtnOnnOff_MouseLeave(object sender, MouseEventArgs e)
        {
            // Restores normal colours unless this is the recorded button.
            Button button = sender as Button;
            if (nameClickButon != button.Name)
            {
                button.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#2E2E2E"));
                button.Background = new SolidColorBrush(System.Windows.Media.Colors.White);
            }
        }
        /// <summary>
        /// Same hover behaviour as the documented MouseEnter handlers above it.
        /// </summary>
        private void BtnDataCorrection_MouseEnter(object sender, MouseEventArgs e)
        {
            (sender as Button).Foreground = new SolidColorBrush(Colors.White);
            Button button = sender as Button;
            button.Background = (Brush)new SolidColorBrush((Color)ColorConverter.ConvertFromString("#003087"));
        }
        /// <summary>
        /// Событие ухода курсора: Установки цветов при уходе (MouseLeave) (вывода) курсора c полей ввода параметров
        /// </summary>
        private void BtnDataCorrection_MouseLeave(object sender, MouseEventArgs e)
        {
            // Restores normal colours unless this is the recorded button.
            Button button = sender as Button;
            if (nameClickButon != button.Name)
            {
                button.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#2E2E2E"));
                button.Background = new SolidColorBrush(System.Windows.Media.Colors.White);
            }
        }
        /// <summary>
        /// Opens CounterExternalInfluencePage instead of EventParamPage. Only the colour callback
        /// is written on argument. The command list, result method and OBIS strings keep whatever
        /// the last journal selection stored.
        /// </summary>
        private void BtnCounterInfluence_Click(object sender, RoutedEventArgs e)
        {
            if (DefinitionLibrary.BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }
            Button button = (Button)sender;
            managmentColor(button);
            argument.metodManagmentColorButton = buttonMangmentColor;
            // The variable is named eventParamPage but holds a CounterExternalInfluencePage.
            // NameButton and Title are set on that type.
            CounterExternalInfluencePage eventParamPage = new CounterExternalInfluencePage(argument);
            eventParamPage.NameButton = button.Name;
            eventParamPage.Title = "Коррекции времени";
            mainFrame.Navigate(eventParamPage);
        }
        /// <summary>
        /// PreviewMouseDown tunnels to this handler before the button processes the press. On a
        /// double click, the first press has ClickCount 1 and passes, so Click opens the page. The
        /// second press has ClickCount 2 and is marked handled, so the button never sees it and no
        /// second page is created.
        /// </summary>
        private void BtnTokEvent_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2) e.Handled = true;
        }
        /// <summary>
        /// Same double-click filter for the voltage button.
        /// </summary>
        private void BtnVoltage_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2) e.Handled = true;
        }
        /// <summary>
        /// Same double-click filter for the on/off button.
        /// </summary>
        private void BtnOnnOff_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2) e.Handled = true;
        }
        /// <summary>
        /// Same double-click filter for the data correction button.
        /// </summary>
        private void BtnDataCorrection_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2) e.Handled = true;
        }
        /// <summary>
        /// Same double-click filter for the external influence button.
        /// </summary>
        private void BtnexternalInfluence_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2) e.Handled = true;
        }
        /// <summary>
        /// Same double-click filter for the communication events button.
        /// </summary>
        private void BtncommunicationEvents_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2) e.Handled = true;
        }
        /// <summary>
        /// Same double-click filter for the access control button.
        /// </summary>
        private void BtnAccsessControl_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2) e.Handled = true;
        }
        /// <summary>
        /// Same double-click filter for the self-diagnostics button.
        /// </summary>
        private void BtnselfDiagnostics_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2) e.Handled = true;
        }
        /// <summary>
        /// Same double-click filter for the tangent-excess button.
        /// </summary>
        private void BtnexcessTangent_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2) e.Handled = true;
        }
        /// <summary>
        /// Same double-click filter for the network quality button.
        /// </summary>
        private void BtnqualityParametersNetwork_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2) e.Handled = true;
        }
        /// <summary>
        /// Same double-click filter for the time-correction button.
        /// </summary>
        private void BtnCorrectDateTime_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2) e.Handled = true;
        }
        /// <summary>
        /// Empty handler; key presses on this button pass through unchanged.
        /// </summary>
        private void BtnCounterInfluence_PreviewKeyDown(object sender, KeyEventArgs e)
        {

        }
        /// <summary>
        /// Same double-click filter for the counter-influence button.
        /// </summary>
        private void BtnCounterInfluence_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2) e.Handled = true;
        }
        /// <summary>
        /// Maps each SelectedIndex from 0 to 21 to one journal. The ifs are independent, but only
        /// one can match a given index. When nothing is selected, SelectedIndex is -1, and an index
        /// above 21 also matches no branch, so nothing happens. The executionThread guard sits
        /// inside each branch, so such indexes show no warning either.
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Direct cast: the handler must be attached to a ComboBox.
            int ind = ((ComboBox)sender).SelectedIndex;
            // Entries 0 to 9 carry the same argument settings as the ten journal buttons above.
            // None of them calls managmentColor or writes nameClickButon, since no button is
            // involved.
            if (ind == 0)
            {
                if (DefinitionLibrary.BasicClass.executionThread == 1)
                {
                    MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                    return;
                }
                argument.metodListCommandProfil = ClassDataString.paramJornalEventCurrent;
                argument.metodResultEventForStringData = ClassFunctionDecoder.resultEventCurrentStringData;
                argument.obisCodScaleProfile = "";
                argument.obisKodForValue = "00.00.99.98.01.255";
                argument.metodManagmentColorButton = buttonMangmentColor;
                // Every ComboBox branch opens the same EventParamPage page type. Only the
                // fields set on argument beforehand decide which journal it reads and how it
                // decodes the rows.
                EventParamPage eventParamPage = new EventParamPage(argument);
                // Entries 0 and 1 set nameJournal on the page, which the button handlers never do.
                // The other ComboBox entries leave it unset.
                eventParamPage.nameJournal = "Токов";
                eventParamPage.Title = "Токов";
                eventParamPage.nameEventExport = "Журнал Токов";

                mainFrame.Navigate(eventParamPage);
            }
            // Voltage journal, the only ComboBox entry that sets a non-empty obisCodScaleProfile.
            if (ind == 1)
            {
                if (DefinitionLibrary.BasicClass.executionThread == 1)
                {
                    MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                    return;
                }

                argument.metodResultEventForStringData = ClassFunctionDecoder.resultEventStringData;
                argument.metodListCommandProfil = ClassDataString.paramJornalEventVoltage;
                argument.metodManagmentColorButton = buttonMangmentColor;
                argument.obisCodScaleProfile = "01.00.94.07.05.255";
                argument.obisKodForValue = "00.00.99.98.00.255";
                EventParamPage eventParamPage = new EventParamPage(argument);
                eventParamPage.nameJournal = "Напряжений";
                eventParamPage.nameEventExport = "Журнал Напряжений";
                eventParamPage.Title = "Напряжений";
                mainFrame.Navigate(eventParamPage);
            }
            // Power on/off journal, group 02.
            if (ind == 2)
            {
                if (DefinitionLibrary.BasicClass.executionThread == 1)
                {
                    MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                    return;
                }
                argument.metodListCommandProfil = ClassDataString.paramJornalEventPowerOnOff;
                argument.metodResultEventForStringData = ClassFunctionDecoder.resultEventPowerOnOffStringData;
                argument.metodManagmentColorButton = buttonMangmentColor;
                argument.obisCodScaleProfile = "";
                argument.obisKodForValue = "00.00.99.98.02.255";
                EventParamPage eventParamPage = new EventParamPage(argument);
                eventParamPage.nameEventExport = "Журнал Включений Выключений";
                eventParamPage.Title = "Включений Выключений";
                mainFrame.Navigate(eventParamPage);
            }
            // Data correction journal, group 03.
            if (ind == 3)
            {
                if (DefinitionLibrary.BasicClass.executionThread == 1)
                {
                    MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                    return;
                }
                argument.metodListCommandProfil = ClassDataString.paramJornalDataCorrection;
                argument.metodResultEventForStringData = ClassFunctionDecoder.resultEventDataCorrecion;
                argument.obisCodScaleProfile = "";
                argument.obisKodForValue = "00.00.99.98.03.255";
                argument.metodManagmentColorButton = buttonMangmentColor;
                EventParamPage eventParamPage = new EventParamPage(argument);
                eventParamPage.nameEventExport = "Журнал Коррекции данных";
                eventParamPage.Title = "Коррекции данных";
                mainFrame.Navigate(eventParamPage);
            }
            // External influence journal, group 04, with the same trailing-space export name as
            // the button.
            if (ind == 4)
            {
                if (DefinitionLibrary.BasicClass.executionThread == 1)
                {
                    MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                    return;
                }
                argument.metodListCommandProfil = ClassDataString.paramJornalEventsExternalInfluences;
                argument.metodResultEventForStringData = ClassFunctionDecoder.resultEventExternalInfluence;
                argument.metodManagmentColorButton = buttonMangmentColor;
                argument.obisCodScaleProfile = "";
                argument.obisKodForValue = "00.00.99.98.04.255";
                EventParamPage eventParamPage = new EventParamPage(argument);
                eventParamPage.nameEventExport = "Журнал Внешних воздействий ";
                eventParamPage.Title = "Внешних воздействий";
                mainFrame.Navigate(eventParamPage);
            }
            // Communication events journal, group 05.
            if (ind == 5)
            {
                if (DefinitionLibrary.BasicClass.executionThread == 1)
                {
                    MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                    return;
                }
                argument.metodListCommandProfil = ClassDataString.paramJornalCommunicationEvents;
                argument.metodResultEventForStringData = ClassFunctionDecoder.resultCommunicationEventStringData;
                argument.metodManagmentColorButton = buttonMangmentColor;
                argument.obisCodScaleProfile = "";
                argument.obisKodForValue = "00.00.99.98.05.255";
                EventParamPage eventParamPage = new EventParamPage(argument);
                eventParamPage.nameEventExport = "Журнал Коммуникационных событий";
                eventParamPage.Title = "Коммуникационных";
                mainFrame.Navigate(eventParamPage);
            }
            // Access control journal, group 06.
            if (ind == 6)
            {
                if (DefinitionLibrary.BasicClass.executionThread == 1)
                {
                    MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                    return;
                }
                argument.metodListCommandProfil = ClassDataString.paramJornalAccessСontrolEvents;
                argument.metodResultEventForStringData = ClassFunctionDecoder.resultAccessControlEventStringData;
                argument.metodManagmentColorButton = buttonMangmentColor;
                argument.obisCodScaleProfile = "";
                argument.obisKodForValue = "00.00.99.98.06.255";
                EventParamPage eventParamPage = new EventParamPage(argument);
                eventParamPage.nameEventExport = "Журнал Котроль доступа";
                eventParamPage.Title = "Контроль доступа";
                mainFrame.Navigate(eventParamPage);
            }
            // Self-diagnostics journal, group 07.
            if (ind == 7)
            {
                if (DefinitionLibrary.BasicClass.executionThread == 1)
                {
                    MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                    return;
                }
                argument.metodListCommandProfil = ClassDataString.paramJornalSelfDiagnosticsEvents;
                argument.metodResultEventForStringData = ClassFunctionDecoder.resultEventSelfDiagnosisesStringData;
                argument.metodManagmentColorButton = buttonMangmentColor;
                argument.obisCodScaleProfile = "";
                argument.obisKodForValue = "00.00.99.98.07.255";
                EventParamPage eventParamPage = new EventParamPage(argument);
                eventParamPage.nameEventExport = "Журнал Самодиагностики";
                eventParamPage.Title = "Самодиагностики";
                mainFrame.Navigate(eventParamPage);
            }
            // Tangent-excess journal, group 08.
            if (ind == 8)
            {
                if (DefinitionLibrary.BasicClass.executionThread == 1)
                {
                    MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                    return;
                }
                argument.metodListCommandProfil = ClassDataString.paramJornalExcessTangentEvents;
                argument.metodResultEventForStringData = ClassFunctionDecoder.resultEventExcessTangentStringData;
                argument.metodManagmentColorButton = buttonMangmentColor;
                argument.obisCodScaleProfile = "";
                argument.obisKodForValue = "00.00.99.98.08.255";
                EventParamPage eventParamPage = new EventParamPage(argument);
                eventParamPage.nameEventExport = "Журнал Превышения тангенса";
                eventParamPage.Title = "Превышения тангенса";
                mainFrame.Navigate(eventParamPage);
            }
            // Network quality journal, group 09.
            if (ind == 9)
            {
                if (DefinitionLibrary.BasicClass.executionThread == 1)
                {
                    MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                    return;
                }
                argument.metodListCommandProfil = ClassDataString.paramJornalQualityNet;
                argument.metodResultEventForStringData = ClassFunctionDecoder.resultEventExcessQualityNetData;
                argument.metodManagmentColorButton = buttonMangmentColor;
                argument.obisCodScaleProfile = "";
                argument.obisKodForValue = "00.00.99.98.09.255";
                EventParamPage eventParamPage = new EventParamPage(argument);
                eventParamPage.nameEventExport = "Журнал Качества сети";
                eventParamPage.Title = "Качества сети";
                mainFrame.Navigate(eventParamPage);
            }
            // Time-correction journal with the same settings as BtnCorrectDateTime_OnClick:
            // current-journal delegates, OBIS group 13, and no export name.
            if (ind == 10)
            {
                if (DefinitionLibrary.BasicClass.executionThread == 1)
                {
                    MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                    return;
                }
                argument.metodListCommandProfil = ClassDataString.paramJornalEventCurrent;
                argument.metodResultEventForStringData = ClassFunctionDecoder.resultEventCurrentStringData;
                argument.obisCodScaleProfile = "";
                argument.obisKodForValue = "00.00.99.98.13.255";
                argument.metodManagmentColorButton = buttonMangmentColor;
                EventParamPage eventParamPage = new EventParamPage(argument);

                eventParamPage.Title = "Коррекции времени";
                mainFrame.Navigate(eventParamPage);
            }
            // Counter-influence page. As in BtnCounterInfluence_Click, only the colour callback is
            // written, so the other argument fields keep the previous selection's values. The
            // Title differs from the button version.
            if (ind == 11)
            {
                if (DefinitionLibrary.BasicClass.executionThread == 1)
                {
                    MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                    return;
                }
                argument.metodManagmentColorButton = buttonMangmentColor;
                CounterExternalInfluencePage eventParamPage = new CounterExternalInfluencePage(argument);
                eventParamPage.Title = "Журнал внешних воздействий";

                mainFrame.Navigate(eventParamPage);
            }
            // From entry 12 on, most entries reuse the on/off command list and result method and
            // differ only in OBIS group and captions. This one uses group 15.
            if (ind == 12)
            {
                if (DefinitionLibrary.BasicClass.executionThread == 1)
                {
                    MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                    return;
                }
                argument.metodListCommandProfil = ClassDataString.paramJornalEventPowerOnOff;
                argument.metodResultEventForStringData = ClassFunctionDecoder.resultEventPowerOnOffStringData;
                argument.metodManagmentColorButton = buttonMangmentColor;
                argument.obisCodScaleProfile = "";
                argument.obisKodForValue = "00.00.99.98.15.255";
                EventParamPage eventParamPage = new EventParamPage(argument);
                eventParamPage.nameEventExport = "Журнал Качества сети на расчётный период";
                eventParamPage.Title = "Качества сети на расчётный период";
                mainFrame.Navigate(eventParamPage);
            }
            // On/off delegates with OBIS group 12. Its caption concerns the tangent exceeding a
            // threshold over an integration interval.
            if (ind == 13)
            {
                if (DefinitionLibrary.BasicClass.executionThread == 1)
                {
                    MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                    return;
                }
                argument.metodListCommandProfil = ClassDataString.paramJornalEventPowerOnOff;
                argument.metodResultEventForStringData = ClassFunctionDecoder.resultEventPowerOnOffStringData;
                argument.metodManagmentColorButton = buttonMangmentColor;
                argument.obisCodScaleProfile = "";
                argument.obisKodForValue = "00.00.99.98.12.255";
                EventParamPage eventParamPage = new EventParamPage(argument);
                eventParamPage.nameEventExport = "Журнал Выход тангенса за порог на интервале интегрирования";
                eventParamPage.Title = "Выход тангенса за порог на интервале интегрирования";
                mainFrame.Navigate(eventParamPage);
            }
            // On/off delegates with OBIS group 16; its caption concerns power control.
            if (ind == 14)
            {
                if (DefinitionLibrary.BasicClass.executionThread == 1)
                {
                    MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                    return;
                }
                argument.metodListCommandProfil = ClassDataString.paramJornalEventPowerOnOff;
                argument.metodResultEventForStringData = ClassFunctionDecoder.resultEventPowerOnOffStringData;
                argument.metodManagmentColorButton = buttonMangmentColor;
                argument.obisCodScaleProfile = "";
                argument.obisKodForValue = "00.00.99.98.16.255";
                EventParamPage eventParamPage = new EventParamPage(argument);
                eventParamPage.nameEventExport = "Журнал Контроль мощности";
                eventParamPage.Title = "Контроль мощности";
                mainFrame.Navigate(eventParamPage);
            }
            // On/off delegates with OBIS group 18. Export name and title are the same string.
            if (ind == 15)
            {
                if (DefinitionLibrary.BasicClass.executionThread == 1)
                {
                    MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                    return;
                }
                argument.metodListCommandProfil = ClassDataString.paramJornalEventPowerOnOff;
                argument.metodResultEventForStringData = ClassFunctionDecoder.resultEventPowerOnOffStringData;
                argument.metodManagmentColorButton = buttonMangmentColor;
                argument.obisCodScaleProfile = "";
                argument.obisKodForValue = "00.00.99.98.18.255";
                EventParamPage eventParamPage = new EventParamPage(argument);
                eventParamPage.nameEventExport = "Контроль блокиратора реле нагрузки";
                eventParamPage.Title = "Контроль блокиратора реле нагрузки";
                mainFrame.Navigate(eventParamPage);
            }
            // Opens ControlInfluencePage and sets obisKodForValue to an empty string. It does not
            // reassign metodManagmentColorButton, so argument keeps the callback stored by the
            // previous selection.
            if (ind == 16)
            {
                if (DefinitionLibrary.BasicClass.executionThread == 1)
                {
                    MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                    return;
                }
                argument.metodListCommandProfil = ClassDataString.paramJornalEventPowerOnOff;
                argument.metodResultEventForStringData = ClassFunctionDecoder.resultEventPowerOnOffStringData;
                argument.obisCodScaleProfile = "";
                argument.obisKodForValue = "";
                ControlInfluencePage eventParamPage = new ControlInfluencePage(argument);
                eventParamPage.Title = "Контроль воздействия на ПУ";
                mainFrame.Navigate(eventParamPage);
            }
            // On/off delegates with OBIS group 17; its caption concerns the battery.
            if (ind == 17)
            {
                if (DefinitionLibrary.BasicClass.executionThread == 1)
                {
                    MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                    return;
                }
                if (DefinitionLibrary.BasicClass.executionThread == 1)
                {
                    MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                    return;
                }
                argument.metodListCommandProfil = ClassDataString.paramJornalEventPowerOnOff;
                argument.metodResultEventForStringData = ClassFunctionDecoder.resultEventPowerOnOffStringData;
                argument.metodManagmentColorButton = buttonMangmentColor;
                argument.obisCodScaleProfile = "";
                argument.obisKodForValue = "00.00.99.98.17.255";
                EventParamPage eventParamPage = new EventParamPage(argument);
                // The OBIS string is written both to argument and straight into the page's
                // BasicJournalEventUC.lblObisKodJevent label, after construction. Changing the
                // code means editing both literals.
                eventParamPage.BasicJournalEventUC.lblObisKodJevent.Content = "00.00.99.98.17.255";
                eventParamPage.nameEventExport = "Батареи";
                eventParamPage.Title = "Батареи";
                mainFrame.Navigate(eventParamPage);
            }
            // On/off delegates with OBIS group 19; its caption concerns temperature control. The
            // label is again filled directly with the same string.
            if (ind == 18)
            {
                if (DefinitionLibrary.BasicClass.executionThread == 1)
                {
                    MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                    return;
                }
                if (DefinitionLibrary.BasicClass.executionThread == 1)
                {
                    MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                    return;
                }
                argument.metodListCommandProfil = ClassDataString.paramJornalEventPowerOnOff;
                argument.metodResultEventForStringData = ClassFunctionDecoder.resultEventPowerOnOffStringData;
                argument.metodManagmentColorButton = buttonMangmentColor;
                argument.obisCodScaleProfile = "";
                argument.obisKodForValue = "00.00.99.98.19.255";
                EventParamPage eventParamPage = new EventParamPage(argument);
                // Must match the obisKodForValue literal above so the label shows the code
                // actually requested.
                eventParamPage.BasicJournalEventUC.lblObisKodJevent.Content = "00.00.99.98.19.255";
                eventParamPage.nameEventExport = "Контроль температуры";
                eventParamPage.Title = "Контроль температуры";
                mainFrame.Navigate(eventParamPage);
            }
            // On/off delegates with OBIS group 29. nameEventExport is explicitly set to an empty
            // string.
            if (ind == 19)
            {
                if (DefinitionLibrary.BasicClass.executionThread == 1)
                {
                    MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                    return;
                }
                if (DefinitionLibrary.BasicClass.executionThread == 1)
                {
                    MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                    return;
                }
                argument.metodListCommandProfil = ClassDataString.paramJornalEventPowerOnOff;
                argument.metodResultEventForStringData = ClassFunctionDecoder.resultEventPowerOnOffStringData;
                argument.metodManagmentColorButton = buttonMangmentColor;
                argument.obisCodScaleProfile = "";
                argument.obisKodForValue = "00.00.99.98.29.255";

                EventParamPage eventParamPage = new EventParamPage(argument);
                // Same pattern as entries 17 and 18: the label receives the same literal as
                // obisKodForValue.
                eventParamPage.BasicJournalEventUC.lblObisKodJevent.Content = "00.00.99.98.29.255";
                eventParamPage.nameEventExport = "";
                eventParamPage.Title = "Нештатная ситуация сети";
                mainFrame.Navigate(eventParamPage);
            }
            // On/off delegates with OBIS group 14 and an empty export name; its caption concerns
            // the start of the year.
            if (ind == 20)
            {
                if (DefinitionLibrary.BasicClass.executionThread == 1)
                {
                    MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                    return;
                }
                if (DefinitionLibrary.BasicClass.executionThread == 1)
                {
                    MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                    return;
                }
                argument.metodListCommandProfil = ClassDataString.paramJornalEventPowerOnOff;
                argument.metodResultEventForStringData = ClassFunctionDecoder.resultEventPowerOnOffStringData;
                argument.metodManagmentColorButton = buttonMangmentColor;
                argument.obisCodScaleProfile = "";
                argument.obisKodForValue = "00.00.99.98.14.255";
                EventParamPage eventParamPage = new EventParamPage(argument);
                eventParamPage.BasicJournalEventUC.lblObisKodJevent.Content = "00.00.99.98.14.255";
                eventParamPage.nameEventExport = "";
                eventParamPage.Title = "На начало года";
                mainFrame.Navigate(eventParamPage);
            }
            // The last entry, index 21. It is the only ComboBox OBIS string here that does not
            // start with 00.00.99.98. It still uses the on/off command list and result method,
            // with an empty export name.
            if (ind == 21)
            {
                if (DefinitionLibrary.BasicClass.executionThread == 1)
                {
                    MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                    return;
                }
                if (DefinitionLibrary.BasicClass.executionThread == 1)
                {
                    MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                    return;
                }
                argument.metodListCommandProfil = ClassDataString.paramJornalEventPowerOnOff;
                argument.metodResultEventForStringData = ClassFunctionDecoder.resultEventPowerOnOffStringData;
                argument.metodManagmentColorButton = buttonMangmentColor;
                argument.obisCodScaleProfile = "";
                // obisCodScaleProfile stays empty while obisKodForValue holds this
                // 01.00.94.07.06.255 string. The label below repeats the same literal.
                argument.obisKodForValue = "01.00.94.07.06.255";
                EventParamPage eventParamPage = new EventParamPage(argument);
                eventParamPage.BasicJournalEventUC.lblObisKodJevent.Content = "01.00.94.07.06.255";
                eventParamPage.nameEventExport = "";
                eventParamPage.Title = "Телесигнализация";
                mainFrame.Navigate(eventParamPage);
            }
        }
    }
}
