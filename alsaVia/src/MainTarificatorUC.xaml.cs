/*
 * Hosts the tariff section: several buttons and a combo box each set code strings on the argument
 * object, build a calendar or profile page from it and show that page in the mainFrameTarif frame.
 * The argument given to the constructor is reused for every navigation, so its code fields are
 * overwritten each time and a page is built from whatever values were set just before it. Hover
 * handlers recolour buttons, and preview handlers swallow repeated presses. The combo-box path
 * refuses to navigate while BasicClass.executionThread equals 1, except for its last item.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace alsaVia
{
    /// <summary>
    /// Логика взаимодействия для MainTarificatorUC.xaml
    /// </summary>
    public partial class MainTarificatorUC : UserControl
    {
        /// <summary>
        /// Name of the button treated as selected: MouseLeave leaves that button's colours alone.
        /// It starts empty, so a button with an empty Name would also match it.
        /// </summary>
        private string nameClickButon = string.Empty;
        /// <summary>
        /// Parameter object from the constructor; each handler sets its code fields and then passes
        /// it to the page it creates.
        /// </summary>
        private ArgumentListProfil argument;
        public MainTarificatorUC(ArgumentListProfil argument)
        {
            this.InitializeComponent();
            // Set in code after InitializeComponent, so this value replaces any name given to the
            // root in XAML.
            this.Name = "MainTarificatorUC";
            this.argument = argument;
        }

        private void btnSpetialDay_Click(object sender, RoutedEventArgs e)
        {
            // The cast requires the handler to be wired to a Button; any other sender throws
            // InvalidCastException.
            Button buttonClik = (Button)sender;
            managmentColor(buttonClik);
            //Назначение переменных
            argument.obisCodScaleProfile = string.Empty;
            argument.obisKodForValue = "11,00.00.11.00.00.255,02";
            TableSpecialDayPage tableSpecialDayPagePage = new TableSpecialDayPage(argument);
            tableSpecialDayPagePage.Title = "Таблица специальных дней";
            // Title and nameAutomaticExport get the same text here and in the other handlers that
            // set both.
            tableSpecialDayPagePage.nameAutomaticExport = "Таблица специальных дней";
            mainFrameTarif.Navigate(tableSpecialDayPagePage);
        }

        /// <summary>
        /// Hover look: white text on a dark blue background parsed from a hex string. The first
        /// cast throws on a non-Button sender, so the as-cast below never yields null in practice.
        /// </summary>
        private void btnSpetialDay_MouseEnter(object sender, MouseEventArgs e)
        {
            ((Button)sender).Foreground = new SolidColorBrush(Colors.White);
            Button button = sender as Button;
            System.Windows.Media.Color color = (Color)System.Windows.Media.ColorConverter.ConvertFromString("#003087");
            button.Background = new SolidColorBrush(color);
        }

        private void btnSpetialDay_MouseLeave(object sender, MouseEventArgs e)
        {
            Button button = sender as Button;
            // Restores dark text on a white background unless this button's Name equals
            // nameClickButon, in which case it keeps its hover colours.
            if (nameClickButon != button.Name)
            {
                System.Windows.Media.Color color = (Color)System.Windows.Media.ColorConverter.ConvertFromString("#2E2E2E");
                button.Foreground = new SolidColorBrush(color);
                button.Background = new SolidColorBrush(Colors.White);
            }
        }

        /// <summary>
        /// Same steps as the special-day handler but with the calendar code string; the week, daily
        /// and activation handlers below use that same string.
        /// </summary>
        private void btnSeasonCalendar_Click(object sender, RoutedEventArgs e)
        {
            Button buttonClik = (Button)sender;
            managmentColor(buttonClik);
            argument.obisCodScaleProfile = string.Empty;
            argument.obisKodForValue = argument.obisKodForValue = "20,00.00.13.00.00.255,";
            SeasonCalendarPage seasonCalendarPage = new SeasonCalendarPage(argument);
            seasonCalendarPage.Title = "Сезонный календарь";
            seasonCalendarPage.nameAutomaticExport = "Сезонный календарь";
            mainFrameTarif.Navigate(seasonCalendarPage);
        }

        private void btnWeeklyCalendar_Click(object sender, RoutedEventArgs e)
        {
            Button buttonClik = (Button)sender;
            managmentColor(buttonClik);
            argument.obisCodScaleProfile = string.Empty;
            argument.obisKodForValue = "20,00.00.13.00.00.255,";
            WeekCalendarPage weekCalendarPage = new WeekCalendarPage(argument);
            weekCalendarPage.Title = "Недельный календарь";
            weekCalendarPage.nameAutomaticExport = "Недельный календарь";
            mainFrameTarif.Navigate(weekCalendarPage);
        }

        private void btnDayLyTarif_Click(object sender, RoutedEventArgs e)
        {
            Button buttonClik = (Button)sender;
            managmentColor(buttonClik);

            argument.obisCodScaleProfile = string.Empty;
            argument.obisKodForValue = "20,00.00.13.00.00.255,";
            DayCalendarpagePage dayCalendarpagePage = new DayCalendarpagePage(argument);
            dayCalendarpagePage.Title = "Таблица суточных тарифов";
            dayCalendarpagePage.nameAutomaticExport = "Таблица суточных тарифов";
            mainFrameTarif.Navigate(dayCalendarpagePage);
        }

        private void btnActivCalendar_Click(object sender, RoutedEventArgs e)
        {
            Button buttonClik = (Button)sender;
            managmentColor(buttonClik);
            argument.obisCodScaleProfile = string.Empty;
            argument.obisKodForValue = "20,00.00.13.00.00.255,";
            // Unlike the other pages, the activation page gets no nameAutomaticExport.
            ActivationCalendarPage activCalendarPage = new ActivationCalendarPage(argument);
            activCalendarPage.Title = "Активация календарей";
            mainFrameTarif.Navigate(activCalendarPage);
        }

        private void managmentColor(Button button)
        {
        }

        /// <summary>
        /// Linear scan of the panel's direct children: non-Button elements are skipped and the
        /// first Button whose Name matches is returned.
        /// </summary>
        private Button serchButtton(string name, WrapPanel wrapPanel)
        {
            Button button = null;

            for (int u = 0; u < wrapPanel.Children.Count; u++)
            {
                UIElement uiElement = wrapPanel.Children[u];
                if (uiElement is Button)
                {
                    Button button1 = (Button)uiElement;
                    if (button1.Name == name)
                    {
                        return button1;
                    }
                }
            }
            // Reached only when no direct child Button has the name, so the result is null;
            // buttons nested inside other containers are not searched.
            return button;
        }

        private void BtnSpetialDay_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // A press with ClickCount of 2 or more is marked handled in the tunnelling phase, so
            // the button's own mouse-down handling does not run for it. A double click therefore
            // fires Click once and navigates once.
            if (e.ClickCount >= 2)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same repeated-press suppression as for the special-day button.
        /// </summary>
        private void BtnWeeklyCalendar_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2)
            {
                e.Handled = true;
            }
        }

        private void BtnDayLyTarif_PreviewKeyDown(object sender, KeyEventArgs e)
        {
          
        }

        private void BtnActivCalendar_PreviewKeyDown(object sender, KeyEventArgs e)
        {
           
        }

        /// <summary>
        /// Same repeated-press suppression as for the special-day button.
        /// </summary>
        private void BtnDayLyTarif_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same repeated-press suppression as for the special-day button.
        /// </summary>
        private void BtnActivCalendar_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2)
            {
                e.Handled = true;
            }
        }

        private void CmbMeasurement_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
          
        }

        private void CmbTarification_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedIndex chooses the page. Indices 0 to 4 repeat the five button handlers and 5
            // opens the alert profile page. An index of -1 (no selection) or anything above 5
            // matches no branch and does nothing.
            int index = ((ComboBox)sender).SelectedIndex;
            if (index == 0)
            {
                // While executionThread is 1, a message is shown and the method returns before
                // argument changes or the frame navigates. The combo box still displays the newly
                // chosen item.
                if (DefinitionLibrary.BasicClass.executionThread == 1)
                {
                    MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                    return;
                }
                //Назначение переменных
                argument.obisCodScaleProfile = string.Empty;
                argument.obisKodForValue = "11,00.00.11.00.00.255,02";
                TableSpecialDayPage tableSpecialDayPagePage = new TableSpecialDayPage(argument);
                tableSpecialDayPagePage.Title = "Таблица специальных дней";
                tableSpecialDayPagePage.nameAutomaticExport = "Таблица специальных дней";
                mainFrameTarif.Navigate(tableSpecialDayPagePage);
            }
            // The branches are separate ifs rather than else-ifs, but at most one can match a
            // given index.
            if (index == 1)
            {
                if (DefinitionLibrary.BasicClass.executionThread == 1)
                {
                    MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                    return;
                }
                argument.obisCodScaleProfile = string.Empty;
                argument.obisKodForValue = argument.obisKodForValue = "20,00.00.13.00.00.255,";
                SeasonCalendarPage seasonCalendarPage = new SeasonCalendarPage(argument);
                seasonCalendarPage.Title = "Сезонный календарь";
                seasonCalendarPage.nameAutomaticExport = "Сезонный календарь";
                mainFrameTarif.Navigate(seasonCalendarPage);
            }
            if (index == 2)
            {
                if (DefinitionLibrary.BasicClass.executionThread == 1)
                {
                    MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                    return;
                }
                argument.obisCodScaleProfile = string.Empty;
                argument.obisKodForValue = "20,00.00.13.00.00.255,";
                WeekCalendarPage weekCalendarPage = new WeekCalendarPage(argument);
                weekCalendarPage.Title = "Недельный календарь";
                weekCalendarPage.nameAutomaticExport = "Недельный календарь";
                mainFrameTarif.Navigate(weekCalendarPage);
            }
            if (index == 3)
            {
                if (DefinitionLibrary.BasicClass.executionThread == 1)
                {
                    MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                    return;
                }
                argument.obisCodScaleProfile = string.Empty;
                argument.obisKodForValue = "20,00.00.13.00.00.255,";
                DayCalendarpagePage dayCalendarpagePage = new DayCalendarpagePage(argument);
                dayCalendarpagePage.Title = "Таблица суточных тарифов";
                dayCalendarpagePage.nameAutomaticExport = "Таблица суточных тарифов";
                mainFrameTarif.Navigate(dayCalendarpagePage);
            }
            if (index == 4)
            {
                if (DefinitionLibrary.BasicClass.executionThread == 1)
                {
                    MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                    return;
                }
                argument.obisCodScaleProfile = string.Empty;
                argument.obisKodForValue = "20,00.00.13.00.00.255,";
                ActivationCalendarPage activCalendarPage = new ActivationCalendarPage(argument);
                activCalendarPage.Title = "Активация календарей";
                mainFrameTarif.Navigate(activCalendarPage);
            }
            // Index 5 skips the executionThread check and leaves argument unchanged, so the alert
            // page receives whatever codes the previous navigation set.
            if (index == 5)
            {
                AlertProfilPage alertProfilPage = new AlertProfilPage(argument);
                alertProfilPage.Title = "Аварийный профиль";
                mainFrameTarif.Navigate(alertProfilPage);
            }

        }
    }
}
