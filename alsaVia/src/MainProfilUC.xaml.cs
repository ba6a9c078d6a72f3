/*
 * Hosts a frame of load-profile pages and lets the user pick one either with a row of buttons or
 * with a combo box. Every selection path first refuses to start while BasicClass.executionThread
 * is 1. Otherwise it writes the scale and value OBIS strings, the list-command method and the
 * recolor callback into the one shared ArgumentListProfil, then builds a CommercialProfilPage from
 * it and navigates mainFrameProfil there. Button highlighting hangs on nameClickButon: clicks move
 * the highlight through managmentColor, MouseLeave keeps the recorded button lit, and
 * buttonMangmentColor is handed to the page so it can recolor buttons by name later.
 */
using DecoderLibrary;
using DefinitionLibrary;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace alsaVia
{
    /// <summary>
    /// Логика взаимодействия для MainProfilUC.xaml
    /// </summary>
    public partial class MainProfilUC : UserControl
    {
        /// <summary>
        /// One object shared by every handler and passed into each new page, so its fields are
        /// overwritten in place. A field a handler does not set keeps the value from the previous
        /// selection; for example, the combo handler never writes nameClickedButton.
        /// </summary>
        private ArgumentListProfil argument;
        /// <summary>
        /// Name of the button currently drawn as selected. It stays empty until the first button
        /// click, and MouseLeave compares against it to decide whether to drop the hover colors.
        /// </summary>
        private string nameClickButon = String.Empty;
        /// <summary>
        /// Keeps the caller's ArgumentListProfil reference rather than building a new one, so what
        /// the handlers write into it is visible to the caller too.
        /// </summary>
        public MainProfilUC(ArgumentListProfil argument)
        {
            InitializeComponent();
            this.Name = "MainProfilUC";
            this.argument = argument;
        }

        /// <summary>
        /// Selects the commercial profile. The argument fields are filled before the page is
        /// constructed because the constructor receives argument. Unlike the other buttons it also
        /// calls metodManagmentScrollViewer at the end, and it leaves BasisProfilUc.maxValue as the
        /// page set it.
        /// </summary>
        private void btnCommercialProfil_Click(object sender, RoutedEventArgs e)
        {
            // While a measurement run is flagged (value 1) the click only shows a warning; nothing
            // in argument, the frame or the highlight changes.
            if (BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }
            Button button = (Button)sender;
            // The same scale string is used by the commercial and both numbered profile buttons;
            // only obisKodForValue tells these three apart.
            argument.obisCodScaleProfile = "07,01.00.94.07.04.255,02";
            argument.obisKodForValue = "01.00.99.01.00.255";
            argument.metodListCommandProfil = ClassDataString.paramProfileLoad;
            argument.metodManagmentColorButton = buttonMangmentColor;
            argument.nameClickedButton = button.Name;

            // Title is set after construction and overrides whatever the page set, while the
            // second constructor argument is a separate label passed in.
            CommercialProfilPage commercialProfilPage = new CommercialProfilPage(argument, "Коммерческий профиль");
            commercialProfilPage.NameButton = button.Name;
            commercialProfilPage.Title = "Комерческий профиль";
            // Navigation happens before the highlight moves, so the new page is already showing
            // when managmentColor recolors the row.
            mainFrameProfil.Navigate(commercialProfilPage);
            managmentColor(button);
            argument.metodManagmentScrollViewer();
        }

        private void btnProfil1_Click(object sender, RoutedEventArgs e)
        {
            if (BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }
            Button button = (Button)sender;
            argument.obisCodScaleProfile = "07,01.00.94.07.04.255,02";
            argument.obisKodForValue = "01.00.99.02.00.255";
            argument.metodListCommandProfil = ClassDataString.paramProfileLoad;
            argument.metodManagmentColorButton = buttonMangmentColor;
            argument.nameClickedButton = button.Name;


            CommercialProfilPage commercialProfilPage = new CommercialProfilPage(argument, "Профиль 2");
            // maxValue is a fixed 124 here, while the combo handler parses numberAllRecord for the
            // same profile.
            commercialProfilPage.BasisProfilUc.maxValue = 124;
            commercialProfilPage.Title = "Профиль 2";
            mainFrameProfil.Navigate(commercialProfilPage);
            commercialProfilPage.NameButton = button.Name;
            managmentColor(button);
        }

        private void btnProfil2_Click(object sender, RoutedEventArgs e)
        {
            if (BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }
            Button button = (Button)sender;
            argument.obisCodScaleProfile = "07,01.00.94.07.04.255,02";
            argument.obisKodForValue = "01.00.99.03.00.255";
            argument.metodListCommandProfil = ClassDataString.paramProfileLoad;
            argument.metodManagmentColorButton = buttonMangmentColor;
            argument.nameClickedButton = button.Name;


            CommercialProfilPage commercialProfilPage = new CommercialProfilPage(argument, "Профиль 1");
            commercialProfilPage.NameButton = button.Name;
            commercialProfilPage.Title = "Профиль 1";
            mainFrameProfil.Navigate(commercialProfilPage);
            managmentColor(button);
        }

        /// <summary>
        /// Day slices use their own scale code (…07.02…) and value code (…98.02…), a fixed limit of
        /// 124 records, and set nameProfil, which the commercial and numbered profiles do not.
        /// </summary>
        private void btnDayProfil_Click(object sender, RoutedEventArgs e)
        {
            if (BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }
            Button button = (Button)sender;
            argument.obisCodScaleProfile = "07,01.00.94.07.02.255,02";
            argument.obisKodForValue = "01.00.98.02.00.255";
            argument.metodListCommandProfil = ClassDataString.paramProfileLoad;
            argument.metodManagmentColorButton = buttonMangmentColor;
            argument.nameClickedButton = button.Name;


            CommercialProfilPage commercialProfilPage = new CommercialProfilPage(argument, "Суточные срезы");
            commercialProfilPage.BasisProfilUc.maxValue = 124;
            commercialProfilPage.NameButton = button.Name;
            commercialProfilPage.Title = "Суточные срезы";
            commercialProfilPage.nameProfil = "Суточный профиль";
            mainFrameProfil.Navigate(commercialProfilPage);
            managmentColor(button);
        }

        /// <summary>
        /// Month slices use scale …07.01… and value …98.01… with a fixed limit of 37 records.
        /// </summary>
        private void btnMonthProfil_Click(object sender, RoutedEventArgs e)
        {
            if (BasicClass.executionThread == 1)
            {
                MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                return;
            }
            Button button = (Button)sender;
            argument.obisCodScaleProfile = "07,01.00.94.07.01.255,02";
            argument.obisKodForValue = "01.00.98.01.00.255";
            argument.metodListCommandProfil = ClassDataString.paramProfileLoad;
            argument.metodManagmentColorButton = buttonMangmentColor;
            argument.nameClickedButton = button.Name;


            CommercialProfilPage commercialProfilPage = new CommercialProfilPage(argument, "Месячные срезы");
            commercialProfilPage.BasisProfilUc.maxValue = 37;
            commercialProfilPage.Title = "Месячные срезы";
            commercialProfilPage.nameProfil = "Месячный профиль";
            commercialProfilPage.NameButton = button.Name;
            mainFrameProfil.Navigate(commercialProfilPage);
            managmentColor(button);
        }

        /// <summary>
        /// Linear scan over the direct children of the given panel that returns the first Button
        /// whose Name equals name. Non-Button children are skipped and nested children are not
        /// searched. If nothing matches, the result is null.
        /// </summary>
        private Button serchButtton(string name, StackPanel wrapPanel)
        {
            Button needButton = null;
            for (int i = 0; i < wrapPanel.Children.Count; i++)
            {
                var btn = wrapPanel.Children[i];
                if (btn is Button)
                {

                    Button nameButton = (Button)btn;
                    if (nameButton.Name == name)
                    {
                        return nameButton;
                    }
                }
            }
            return needButton;
        }

        /// <summary>
        /// Recolor callback stored in argument.metodManagmentColorButton so a page can move the
        /// highlight by button name. A null or empty name changes nothing. It works in two passes:
        /// the first resets every button in wrpMainProfil to dark text on white, the second
        /// highlights the first match and gives it StyleButton2. If no button matches, all of them
        /// end up reset. It does not update nameClickButon, so MouseLeave keeps comparing against
        /// the last button recorded by managmentColor.
        /// </summary>
        private void buttonMangmentColor(string name)
        {
            if (String.IsNullOrEmpty(name))
            {
                return;
            }
            // The buttons are collected once so the reset pass and the highlight pass walk the
            // same list, skipping any non-Button children.
            List<Button> btns = new List<Button>();
            for (int i = 0; i < wrpMainProfil.Children.Count; i++)
            {
                var btn = wrpMainProfil.Children[i];
                if (btn is Button)
                {
                    btns.Add(btn as Button);
                }
            }
            foreach (var item in btns)
            {
                item.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#2E2E2E"));
                item.Background = new SolidColorBrush(Color.FromRgb(255, 255, 255));
            }
            foreach (var item in btns)
            {
                if (item.Name == name)
                {
                    item.Foreground = new SolidColorBrush(Color.FromRgb(255, 255, 255));
                    item.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#003087"));
                    // FindResource throws if no resource with this key is reachable from this
                    // control, so the style key has to exist in the resources.
                    item.Style = (Style)FindResource("StyleButton2");
                    return;
                }
            }
        }
        /// <summary>
        /// Moves the selection highlight to button and records its name. Example: the first click
        /// on A (nameClickButon empty) only lights A and stores "A". A later click on B finds A in
        /// wrpMainProfil, resets it to #2E2E2E on white, lights B white on #003087, gives A
        /// StyleButton2 and stores "B". Clicking the same button twice resets it and then lights it
        /// again, so it ends up selected.
        /// </summary>
        private void managmentColor(Button button)
        {
            if (String.IsNullOrEmpty(nameClickButon))
            {
                nameClickButon = button.Name;
                button.Foreground = new SolidColorBrush(Color.FromRgb(255, 255, 255));
                button.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#003087"));
            }
            else
            {
                // The recorded name must belong to a Button that sits directly in wrpMainProfil,
                // because the result is used below without a null check.
                Button nameButton = serchButtton(nameClickButon, wrpMainProfil);

                nameButton.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#2E2E2E"));
                nameButton.Background = new SolidColorBrush(Color.FromRgb(255, 255, 255));

                button.Foreground = new SolidColorBrush(Color.FromRgb(255, 255, 255));
                button.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#003087"));
                // The style is applied to the previously selected button after its colors were
                // reset, and in the first-click branch no style is applied at all.
                nameButton.Style = (Style)FindResource("StyleButton2");
                nameClickButon = button.Name;
            }
        }
        /// <summary>
        /// Hover gives any button wired to this handler the same white-on-#003087 look as the
        /// selected one. The sender is cast with as, so the handler expects to be attached only to
        /// Buttons.
        /// </summary>
        private void btnCommercialProfil_MouseEnter(object sender, MouseEventArgs e)
        {
            (sender as Button).Foreground = new SolidColorBrush(Color.FromRgb(255, 255, 255));
            Button btn = (sender as Button);
            btn.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#003087"));
            return;
        }

        /// <summary>
        /// Reverts hover colors unless this button is the one recorded in nameClickButon, so the
        /// selected button stays highlighted after the pointer leaves it.
        /// </summary>
        private void btnCommercialProfil_MouseLeave(object sender, MouseEventArgs e)
        {
            Button btn = sender as Button;
            if (nameClickButon != btn.Name)
            {
                btn.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#2E2E2E"));
                btn.Background = new SolidColorBrush(Color.FromRgb(255, 255, 255));
            }
        }

        private void mainFrameProfil_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {

        }

        /// <summary>
        /// Runs the month-profile column splitter from DecoderLibrary on a fixed hex string.
        /// Nothing from the call is stored or shown.
        /// </summary>
        private void btnTest_Click(object sender, RoutedEventArgs e)
        {
            string test = "0209090C07E30419FF0000000001A48006000270E8060001B45E060000BC8A06000000000600000000060000000006000000000600002D644D997E";
            ClassFunctionDecoder.separationValueColumnsLoadProfilMonth(test);
        }

        /// <summary>
        /// On the second and later presses of a multi-click, the tunneling event is marked handled.
        /// The button therefore does not receive the press, which keeps a double click from raising
        /// a second Click that would build and navigate to another page.
        /// </summary>
        private void BtnCommercialProfil_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Applies the same multi-click suppression to the button whose Click handler is
        /// btnProfil2_Click.
        /// </summary>
        private void BtnProfil2_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Applies the same multi-click suppression to the button whose Click handler is
        /// btnProfil1_Click.
        /// </summary>
        private void BtnProfil1_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Applies the same multi-click suppression to the day-slice button.
        /// </summary>
        private void BtnDayProfil_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Applies the same multi-click suppression to the month-slice button.
        /// </summary>
        private void BtnMonthProfil_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Combo-box route to the same pages. The item order depends on BasicClass.typeTelemetry.
        /// With 1: 0 commercial, 1 the 99.02 profile, 2 day, 3 month. With 0: 0 commercial, 1 the
        /// 99.03 profile, 2 the 99.02 profile, 3 day, 4 month. Any other telemetry value or index,
        /// including -1 for a cleared selection, does nothing. This path never calls managmentColor
        /// or sets nameClickedButton.
        /// </summary>
        private void CmbLoadProfile_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int numberInde = ((ComboBox)sender).SelectedIndex;
            if (BasicClass.typeTelemetry == 1)
            {
                #region
                // The running-measurement guard sits inside each index branch, so the warning only
                // appears when the index actually maps to a profile.
                if (numberInde == 0)
                {
                    if (BasicClass.executionThread == 1)
                    {
                        MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                        return;
                    }
                    argument.obisCodScaleProfile = "07,01.00.94.07.04.255,02";
                    argument.obisKodForValue = "01.00.99.01.00.255";
                    argument.metodListCommandProfil = ClassDataString.paramProfileLoad;
                    argument.metodManagmentColorButton = buttonMangmentColor;

                    CommercialProfilPage commercialProfilPage = new CommercialProfilPage(argument, "Коммерческий профиль");
                    // The record limit comes from the page's numberAllRecord text, which
                    // Int32.Parse converts; for example "48" gives maxValue 48. Text that is not a
                    // whole number makes Parse throw FormatException out of this handler.
                    commercialProfilPage.BasisProfilUc.maxValue = Int32.Parse(commercialProfilPage.numberAllRecord);
                    commercialProfilPage.Title = "Комерческий профиль";
                    mainFrameProfil.Navigate(commercialProfilPage);
                    // As with the commercial button, only the commercial entries call the
                    // scroll-viewer callback.
                    argument.metodManagmentScrollViewer();
                }
                #endregion

                #region
                if (numberInde == 1)
                {
                    if (BasicClass.executionThread == 1)
                    {
                        MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                        return;
                    }
                    // With telemetry type 1, index 1 maps to the 99.02 profile labelled "Профиль
                    // 2"; the 99.03 profile has no entry in this branch.
                    argument.obisCodScaleProfile = "07,01.00.94.07.04.255,02";
                    argument.obisKodForValue = "01.00.99.02.00.255";
                    argument.metodListCommandProfil = ClassDataString.paramProfileLoad;
                    argument.metodManagmentColorButton = buttonMangmentColor;


                    CommercialProfilPage commercialProfilPage = new CommercialProfilPage(argument, "Профиль 2");
                    commercialProfilPage.BasisProfilUc.maxValue = Int32.Parse(commercialProfilPage.numberAllRecord);
                    commercialProfilPage.Title = "Профиль 2";
                    mainFrameProfil.Navigate(commercialProfilPage);
                }
                #endregion

                #region
                if (numberInde == 2)
                {
                    if (BasicClass.executionThread == 1)
                    {
                        MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                        return;
                    }
                    // Day-slice entry for type 1, using the same codes as the day button.
                    argument.obisCodScaleProfile = "07,01.00.94.07.02.255,02";
                    argument.obisKodForValue = "01.00.98.02.00.255";
                    argument.metodListCommandProfil = ClassDataString.paramProfileLoad;
                    argument.metodManagmentColorButton = buttonMangmentColor;


                    CommercialProfilPage commercialProfilPage = new CommercialProfilPage(argument, "Суточные срезы");
                    commercialProfilPage.BasisProfilUc.maxValue = Int32.Parse(commercialProfilPage.numberAllRecord);
                    commercialProfilPage.Title = "Суточные срезы";
                    commercialProfilPage.nameProfil = "Суточный профиль";
                    mainFrameProfil.Navigate(commercialProfilPage);
                }
                #endregion

                #region
                if (numberInde == 3)
                {
                    if (BasicClass.executionThread == 1)
                    {
                        MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                        return;
                    }
                    // Month-slice entry for type 1, using the same codes as the month button.
                    argument.obisCodScaleProfile = "07,01.00.94.07.01.255,02";
                    argument.obisKodForValue = "01.00.98.01.00.255";
                    argument.metodListCommandProfil = ClassDataString.paramProfileLoad;
                    argument.metodManagmentColorButton = buttonMangmentColor;


                    CommercialProfilPage commercialProfilPage = new CommercialProfilPage(argument, "Месячные срезы");
                    commercialProfilPage.BasisProfilUc.maxValue = Int32.Parse(commercialProfilPage.numberAllRecord);
                    commercialProfilPage.Title = "Месячные срезы";
                    commercialProfilPage.nameProfil = "Месячный профиль";
                    mainFrameProfil.Navigate(commercialProfilPage);
                }
                #endregion
            }
            // This is a separate if rather than an else, but typeTelemetry cannot equal both 1 and
            // 0, so at most one branch runs.
            if (BasicClass.typeTelemetry == 0)
            {
                #region
                if (numberInde == 0)
                {
                    if (BasicClass.executionThread == 1)
                    {
                        MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                        return;
                    }
                    argument.obisCodScaleProfile = "07,01.00.94.07.04.255,02";
                    argument.obisKodForValue = "01.00.99.01.00.255";
                    argument.metodListCommandProfil = ClassDataString.paramProfileLoad;
                    argument.metodManagmentColorButton = buttonMangmentColor;


                    CommercialProfilPage commercialProfilPage = new CommercialProfilPage(argument, "Коммерческий профиль");
                    commercialProfilPage.BasisProfilUc.maxValue = Int32.Parse(commercialProfilPage.numberAllRecord);
                    commercialProfilPage.Title = "Комерческий профиль";
                    mainFrameProfil.Navigate(commercialProfilPage);
                    argument.metodManagmentScrollViewer();
                }
                #endregion

                #region
                if (numberInde == 1)
                {
                    if (BasicClass.executionThread == 1)
                    {
                        MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                        return;
                    }
                    // In the type 0 list, index 1 is the 99.03 profile labelled "Профиль 1", and
                    // the 99.02 profile moves to index 2.
                    argument.obisCodScaleProfile = "07,01.00.94.07.04.255,02";
                    argument.obisKodForValue = "01.00.99.03.00.255";
                    argument.metodListCommandProfil = ClassDataString.paramProfileLoad;
                    argument.metodManagmentColorButton = buttonMangmentColor;


                    CommercialProfilPage commercialProfilPage = new CommercialProfilPage(argument, "Профиль 1");
                    // String.Compare returns 0 only when the text equals this exact error string;
                    // in that case maxValue keeps whatever the page set. Any other non-numeric
                    // text still reaches Int32.Parse and throws.
                    if (String.Compare(commercialProfilPage.numberAllRecord, "Код ошибки 03") != 0)
                    {
                        commercialProfilPage.BasisProfilUc.maxValue = Int32.Parse(commercialProfilPage.numberAllRecord);
                    }
                    commercialProfilPage.Title = "Профиль 1";
                    mainFrameProfil.Navigate(commercialProfilPage);
                }
                #endregion

                #region
                if (numberInde == 2)
                {
                    if (BasicClass.executionThread == 1)
                    {
                        MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                        return;
                    }
                    argument.obisCodScaleProfile = "07,01.00.94.07.04.255,02";
                    argument.obisKodForValue = "01.00.99.02.00.255";
                    argument.metodListCommandProfil = ClassDataString.paramProfileLoad;
                    argument.metodManagmentColorButton = buttonMangmentColor;


                    CommercialProfilPage commercialProfilPage = new CommercialProfilPage(argument, "Профиль 2");
                    commercialProfilPage.BasisProfilUc.maxValue = Int32.Parse(commercialProfilPage.numberAllRecord);
                    commercialProfilPage.Title = "Профиль 2";
                    mainFrameProfil.Navigate(commercialProfilPage);
                }
                #endregion

                #region
                if (numberInde == 3)
                {
                    if (BasicClass.executionThread == 1)
                    {
                        MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                        return;
                    }
                    // Day slices are at index 3 in this list because of the extra profile entry;
                    // the codes match the type 1 day entry.
                    argument.obisCodScaleProfile = "07,01.00.94.07.02.255,02";
                    argument.obisKodForValue = "01.00.98.02.00.255";
                    argument.metodListCommandProfil = ClassDataString.paramProfileLoad;
                    argument.metodManagmentColorButton = buttonMangmentColor;


                    CommercialProfilPage commercialProfilPage = new CommercialProfilPage(argument, "Суточные срезы");
                    commercialProfilPage.BasisProfilUc.maxValue = Int32.Parse(commercialProfilPage.numberAllRecord);
                    commercialProfilPage.Title = "Суточные срезы";
                    commercialProfilPage.nameProfil = "Суточный профиль";
                    mainFrameProfil.Navigate(commercialProfilPage);
                }
                #endregion

                #region
                if (numberInde == 4)
                {
                    if (BasicClass.executionThread == 1)
                    {
                        MessageBox.Show("Процесс измерений уже запущен", "Внимание!!!");
                        return;
                    }
                    // Month slices are at index 4 in this list, with the same codes as the month
                    // button.
                    argument.obisCodScaleProfile = "07,01.00.94.07.01.255,02";
                    argument.obisKodForValue = "01.00.98.01.00.255";
                    argument.metodListCommandProfil = ClassDataString.paramProfileLoad;
                    argument.metodManagmentColorButton = buttonMangmentColor;


                    CommercialProfilPage commercialProfilPage = new CommercialProfilPage(argument, "Месячные срезы");
                    commercialProfilPage.BasisProfilUc.maxValue = Int32.Parse(commercialProfilPage.numberAllRecord);
                    commercialProfilPage.Title = "Месячные срезы";
                    commercialProfilPage.nameProfil = "Месячный профиль";
                    mainFrameProfil.Navigate(commercialProfilPage);
                }
                #endregion
            }
        }
    }
}
