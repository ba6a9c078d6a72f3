/*
 * A WPF page that edits a small set of key/value settings kept in an ini file in the user's
 * Documents folder, using the SaveParameter helpers. The constructor resolves the file path once
 * into pathFileIni and then fills the checkboxes and the deviation text box from the file. Every
 * later read or write goes through GetParametrsIni and SetParametrsIni, which do nothing when that
 * path is empty. The Checked handlers keep three mode checkboxes (not used, automatic, manual)
 * mutually exclusive, and the begin and end period checkboxes are shown only in manual mode.
 * Values are written on the write button, on a default reset, or when the page unloads or its
 * enabled state changes, where CompareParametersCF first asks the user.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Configuration;
using System.IO;

namespace alsaVia
{
    /// <summary>
    /// Логика взаимодействия для SelectiveAccessPage.xaml
    /// </summary>
    /// 

    public partial class SelectiveAccessPage : Page
    {
        /// <summary>
        /// Stays empty until ExistFileCopyFile finds the file. While it is empty, every read
        /// returns "" and every write is skipped, so the page shows controls that the file leaves
        /// unchanged and saves nothing.
        /// </summary>
        string pathFileIni = string.Empty;

        public SelectiveAccessPage()
        {
            InitializeComponent();
            // The path must be resolved before ReadParametersCF runs. Otherwise every read sees an
            // empty path and returns "".
            ExistFileCopyFile();
            ReadParametersCF();
           
        }
    
        /**     Проверка существует ли файл Spodes.ini в папке документов пользователя.
                Если да: запоминаем путь к файлу
        */
        public void ExistFileCopyFile()
        {
            // The file is only looked up in the user's Documents\SyretecSpodes folder. It is
            // never created here.
            string path = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\SyretecSpodes\\";               
            // The folder string already ends with a backslash, so plain concatenation gives the
            // full file path.
            string pathFile = path + "Spodes.ini";
            if (File.Exists(pathFile))
            {
                pathFileIni = pathFile;
                // If the file is missing, pathFileIni keeps its previous value, which is empty on
                // the constructor's call.
                return;
            }
           
        }

        /// <summary>
        /// Чтение из файла
        /// </summary>
       
        private string GetParametrsIni(string key, string pathFile )
        {
            if (string.IsNullOrEmpty(pathFile))
            {
                return string.Empty;
            }
            // Returns whatever SaveParameter yields for the key. Callers compare it against
            // literal strings, so any unmatched value leaves the related controls as they are.
            return SaveParameter.GetPrivateString(key, pathFile);
        }

        /// <summary>
        /// Запись в файл
        /// </summary>
       
        private void SetParametrsIni(string key, string Value, string pathFile )
        {
            // An empty path turns every write into a silent no-op, with no message to the user.
            if (string.IsNullOrEmpty(pathFile))
            {
                return;
            }
             SaveParameter.SetParametersIniFile(key, Value, pathFile );
        }

        /// <summary>
        /// Клик кнопки "Прочитать из файла"
        /// </summary>
        private void btnReadParametersCF_Click(object sender, RoutedEventArgs e)
        {
            ReadParametersCF();
        }

        /// <summary>
        /// Вывод данных из файла
        /// </summary>
        private void ReadParametersCF()
        {
            //Разбор состояния чекбоксов Выбора: "Не используется", "Автоматически", "Ручной" по данным из файла
            string disableTransferWinterSummer = GetParametrsIni("disableTransferWinterSummer", pathFileIni);
            // "00" selects not-used and "01" selects automatic. Any other value, including "" when
            // there is no file, leaves the three mode checkboxes in their current state.
            if (disableTransferWinterSummer == "00")
            {
                chbNotUse.IsChecked = true;
                chbA.IsChecked = false;
                chbManual.IsChecked = false;
                ShowHideParameters(false);
            }
            if (disableTransferWinterSummer == "01")
            {
                chbNotUse.IsChecked = false;
                chbA.IsChecked = true;
                chbManual.IsChecked = false;
                ShowHideParameters(false);
            }


            //Вывод данных из файла для девиации
            string Deviation = GetParametrsIni("Deviation", pathFileIni);
            // "8000" is what setParamters stores for an empty box, so it is shown back as an empty
            // box. Any other stored text is copied into the box unchanged.
            if (Deviation == "8000")
            { tbxDeviation.Text = ""; }
            else
            {
                tbxDeviation.Text = Deviation;
            }


            //Вывод данных из файла для Status (Статус)
            string Status = GetParametrsIni("Status", pathFileIni);
            // Status is read after disableTransferWinterSummer, so MANUAL or AUTO here overrides
            // the mode chosen above. For example, disableTransferWinterSummer "00" together with
            // Status "AUTO" ends with only chbA checked.
            if (Status == "MANUAL")
            {
                chbManual.IsChecked = true;
                chbNotUse.IsChecked = false;
                chbA.IsChecked = false;
                ShowHideParameters(true);

            }
            if (Status == "AUTO")
            {
                chbManual.IsChecked = false;
                chbNotUse.IsChecked = false;
                chbA.IsChecked = true;
                ShowHideParameters(false);
            }

            // Period values are loaded only when manual ends up checked. That state can come from
            // Status or from the checkbox's state before this call.
            if (chbManual.IsChecked == true)
            { 
                ShowHideParameters(true);

                //Вывод данных из файла для StatusPeriodBegin, StatusPeriodEnd (Начало и конец периодов)
                string statusPeriodBegin = GetParametrsIni("StatusPeriodBegin", pathFileIni);
                string statusPeriodEnd = GetParametrsIni("StatusPeriodEnd", pathFileIni);

                // Within each pair, "80" checks the first box and "00" the second. Any other
                // value, such as the "FF" written when both or neither box was checked, leaves the
                // pair as it was.
                if (statusPeriodBegin == "80")
                {
                    chbA9.IsChecked = true;
                    chbA10.IsChecked = false;

                }
                if (statusPeriodBegin == "00")
                {
                    chbA9.IsChecked = false;
                    chbA10.IsChecked = true;
                }
                if (statusPeriodEnd == "80")
                {
                    chbA19.IsChecked = true;
                    chbA11.IsChecked = false;
                }
                if (statusPeriodEnd == "00")
                {
                    chbA19.IsChecked = false;
                    chbA11.IsChecked = true;
                }
            }
        }

        /// <summary>
        /// Сравнения параметров в файле со значениями чекбоксов и текстбокса.
        /// Если разные: вывод сообщения сохранит?
        /// </summary>
        private void CompareParametersCF()
        {
            // Starts true and drops to false at any mismatch. Only a false value leads to the save
            // prompt.
            bool flag = true;

            string Deviation = GetParametrsIni("Deviation", pathFileIni);
            // The comparison uses raw strings, so "180" in the file and "0180" in the box count as
            // different.
            if (Deviation != tbxDeviation.Text ) { flag = false; }

            string disableTransferWinterSummer = GetParametrsIni("disableTransferWinterSummer", pathFileIni);
            // Only chbNotUse is checked against this key. StatusPeriodBegin and StatusPeriodEnd
            // take no part in this comparison.
            if (disableTransferWinterSummer == "00") { if (chbNotUse.IsChecked == false) flag = false; }
            if (disableTransferWinterSummer == "01") { if (chbNotUse.IsChecked == true) flag = false; }

            string Status = GetParametrsIni("Status", pathFileIni);
            if (Status == "AUTO") { if (chbA.IsChecked == false) flag = false; }
            if (Status == "MANUAL") { if (chbManual.IsChecked == false) flag = false; }

            if (flag == false)
            {
                string strMessage = "Внимание сохранить новые значение параметров селективного доступа?";
                string MessageValue = "Внимание праметры будут изменены!!!";
                MessageBoxButton Button = MessageBoxButton.YesNo;
                MessageBoxImage icon = MessageBoxImage.Exclamation;

                // Only Yes saves. No, or closing the box, leaves the file unchanged and keeps the
                // on-screen values.
                MessageBoxResult result = MessageBox.Show(strMessage, MessageValue, Button, icon);
                if (result == MessageBoxResult.Yes)
                {
                    // setParamters validates the deviation again and may show its own message
                    // boxes before writing.
                    setParamters();
                }
            }
        }


        /// <summary>
        /// Скрытие/открытие параметров периодов
        /// </summary>
        private void ShowHideParameters(bool x)
        {
            // Hidden keeps each control's layout space, unlike Collapsed. The checked state of the
            // period boxes is not changed here.
            if (x == false)
            {
                lblBeginPeriod.Visibility = Visibility.Hidden;
                lblBeginPeriodSummer.Visibility = Visibility.Hidden;
                lblBeginPeriodWinter.Visibility = Visibility.Hidden;
                lblEndPeriod.Visibility = Visibility.Hidden;
                lblEndPeriodSummer.Visibility = Visibility.Hidden;
                lblEndPeriodWinter.Visibility = Visibility.Hidden;
                chbA10.Visibility = Visibility.Hidden;
                chbA9.Visibility = Visibility.Hidden;
                chbA11.Visibility = Visibility.Hidden;
                chbA19.Visibility = Visibility.Hidden;


            }
            if (x == true)
            {
                lblBeginPeriod.Visibility = Visibility.Visible;
                lblBeginPeriodSummer.Visibility = Visibility.Visible;
                lblBeginPeriodWinter.Visibility = Visibility.Visible;
                lblEndPeriod.Visibility = Visibility.Visible;
                lblEndPeriodSummer.Visibility = Visibility.Visible;
                lblEndPeriodWinter.Visibility = Visibility.Visible;
                chbA10.Visibility = Visibility.Visible;
                chbA9.Visibility = Visibility.Visible;
                chbA11.Visibility = Visibility.Visible;
                chbA19.Visibility = Visibility.Visible;
            }
        }


        /// <summary>
        /// Клик кноки "Записать в файл"
        /// </summary>
        private void btnWritteParametersCF_Click(object sender, RoutedEventArgs e)
        {
            setParamters();
        }


        /// <summary>
        /// Запись параметров в файл
        /// </summary>
        private void setParamters()
        {
            //Для Дэвиации
            if (string.IsNullOrEmpty(tbxDeviation.Text))
            {
                // An empty box is stored as "8000", which ReadParametersCF maps back to an empty
                // box.
                SetParametrsIni("Deviation", "8000", pathFileIni);
            }
            else { 
            int DeviationTest;
            if (int.TryParse(tbxDeviation.Text, out DeviationTest))
            {
                // The value must be an exact multiple of 60. For example, 180 is saved and 90 is
                // refused with a message; 0 and -60 also pass. When the value is refused, the
                // Deviation key keeps its old value, but the mode and period keys below are still
                // written.
                if (DeviationTest % 60 == 0)
                {
                   
                    SetParametrsIni("Deviation", tbxDeviation.Text, pathFileIni);
                }
                else
                {
                    System.Windows.MessageBox.Show("Девиации должна быть кратна 60");
                }
            }
            else
            {
                // int.TryParse also fails on fractions such as "1.5" and on values outside the int
                // range.
                System.Windows.MessageBox.Show("Значение девиации должно быть целым числом");
            }
            }

            //Для DisableTransferWinterSummer
            if (chbNotUse.IsChecked == true)
            {
                // Not-used also sets Status to "FF". ReadParametersCF matches neither AUTO nor
                // MANUAL for that value, so on the next read disableTransferWinterSummer alone
                // decides the mode.
                SetParametrsIni("disableTransferWinterSummer", "00", pathFileIni);
                //Обнуляем Status
                SetParametrsIni("Status", "FF", pathFileIni);
            }

            if (chbA.IsChecked == true)
            {
                // Automatic writes both keys, so either key read back by ReadParametersCF selects
                // chbA.
                SetParametrsIni("Status", "AUTO", pathFileIni);
                SetParametrsIni("disableTransferWinterSummer", "01", pathFileIni);

            }

            //Для Status, StatusPeriodBegin, StatusPeriodEnd при Status=Manual
            if (chbManual.IsChecked == true)
            {
                // Manual writes only Status, so disableTransferWinterSummer keeps its previous
                // value in the file. If none of the three mode boxes is checked, no mode key is
                // written at all.
                SetParametrsIni("Status", "MANUAL", pathFileIni);

                // The value written here is overwritten with "FF" below when both or neither of
                // the pair is checked. For example, chbA9 false and chbA10 true gives "00", while
                // both false gives "00" and then "FF".
                if (chbA9.IsChecked == true) { SetParametrsIni("StatusPeriodBegin", "80", pathFileIni); }
                else  SetParametrsIni("StatusPeriodBegin", "00", pathFileIni);


                if (((chbA9.IsChecked == true) && (chbA10.IsChecked == true)) || ((chbA9.IsChecked == false) && (chbA10.IsChecked == false)))
                { SetParametrsIni("StatusPeriodBegin", "FF", pathFileIni); }

                // The end pair follows the same rule. For example, chbA19 true and chbA11 false
                // gives "80", while both true gives "80" and then "FF".
                if (chbA19.IsChecked == true) { SetParametrsIni("StatusPeriodEnd", "80", pathFileIni); }
                else { SetParametrsIni("StatusPeriodEnd", "00", pathFileIni); }


                if (((chbA19.IsChecked == true) && (chbA11.IsChecked == true)) || ((chbA19.IsChecked == false) && (chbA11.IsChecked == false)))
                { SetParametrsIni("StatusPeriodEnd", "FF", pathFileIni); }
            }
        }
        /// <summary>
        /// Запись параметров по умолчанию
        /// </summary>
        private void setParamtersDaefault()
        { 
                // These values are written first, and then ReadParametersCF reloads the page from
                // them. With disableTransferWinterSummer "00" and Status "FF", not-used ends up
                // checked and the period controls are hidden.
                SetParametrsIni("Deviation", "180", pathFileIni);
                SetParametrsIni("Status", "FF", pathFileIni);
                SetParametrsIni("disableTransferWinterSummer", "00", pathFileIni);
                SetParametrsIni("StatusPeriodBegin", "FF", pathFileIni);
                SetParametrsIni("StatusPeriodEnd", "FF", pathFileIni);
                ReadParametersCF();
                // The period boxes are cleared after the reload because ReadParametersCF leaves
                // them untouched when manual is not checked.
                chbA9.IsChecked = false;
                chbA10.IsChecked = false;
                chbA19.IsChecked = false;
                chbA11.IsChecked = false;
            
        }


        /// <summary>
        /// Запись параметров в конфигурационный файл приложения
        /// </summary>
        private void setParamtersOLD()
        {

            // Follows the same rules as setParamters but writes appSettings in the executable's
            // configuration file instead. Every key used here must already exist, since the
            // settings indexer returns null for a missing key and the .Value access would then
            // throw.
            Configuration configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

            //Для Дэвиации
            if (string.IsNullOrEmpty(tbxDeviation.Text))
            {
                configuration.AppSettings.Settings["Deviation"].Value = "8000";
            }
            else
            {
                int DeviationTest;
                if (int.TryParse(tbxDeviation.Text, out DeviationTest))
                {
                    if (DeviationTest % 60 == 0)
                    {

                        configuration.AppSettings.Settings["Deviation"].Value = tbxDeviation.Text;
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("Девиации должна быть кратна 60");
                    }
                }
                else
                {
                    System.Windows.MessageBox.Show("Значение девиации ");
                }
            }

            //Для DisableTransferWinterSummer
            if (chbNotUse.IsChecked == true)
            {
                configuration.AppSettings.Settings["disableTransferWinterSummer"].Value = "00";
                //Обнуляем Status
                configuration.AppSettings.Settings["Status"].Value = "FF";
            }

            if (chbA.IsChecked == true)
            {
                configuration.AppSettings.Settings["Status"].Value = "AUTO";
                configuration.AppSettings.Settings["disableTransferWinterSummer"].Value = "01";
            }

            //Для Status, StatusPeriodBegin, StatusPeriodEnd при Status=Manual
            if (chbManual.IsChecked == true)
            {
                configuration.AppSettings.Settings["Status"].Value = "MANUAL";

                if (chbA9.IsChecked == true) { configuration.AppSettings.Settings["StatusPeriodBegin"].Value = "80"; }
                else configuration.AppSettings.Settings["StatusPeriodBegin"].Value = "00";


                if (((chbA9.IsChecked == true) && (chbA10.IsChecked == true)) || ((chbA9.IsChecked == false) && (chbA10.IsChecked == false)))
                { configuration.AppSettings.Settings["StatusPeriodBegin"].Value = "FF"; }

                if (chbA19.IsChecked == true) { configuration.AppSettings.Settings["StatusPeriodEnd"].Value = "80"; }
                else { configuration.AppSettings.Settings["StatusPeriodEnd"].Value = "00"; }


                if (((chbA19.IsChecked == true) && (chbA11.IsChecked == true)) || ((chbA19.IsChecked == false) && (chbA11.IsChecked == false)))
                { configuration.AppSettings.Settings["StatusPeriodEnd"].Value = "FF"; }
            }
            //Для сохранения в файл:
            configuration.Save(ConfigurationSaveMode.Modified);
            // Save with Modified writes only the changed entries. RefreshSection makes later
            // ConfigurationManager.AppSettings reads see the new values instead of cached ones.
            ConfigurationManager.RefreshSection("appSettings");
        }

        //Клик checkbox Не использование перехода
        private void chbA7_Checked(object sender, RoutedEventArgs e)
        {
            // Marking the routed event handled stops it from bubbling to parent elements.
            e.Handled = true;
            // Relies on the sender being a CheckBox; the as cast would give null otherwise.
            if ((sender as CheckBox).IsChecked == true)
            {
                // Checking this box clears all four period checkboxes.
                chbA11.IsChecked = false;
                chbA9.IsChecked = false;
                chbA10.IsChecked = false;
                chbA11.IsChecked = false;
                chbA19.IsChecked = false;
            }
        }

        //Клик начало: лето
        private void chbA8_Checked(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            if ((sender as CheckBox).IsChecked == true)
            {
                // Clears every period box except the first end box, whose name differs from the
                // one cleared in chbA7_Checked.
                chbA9.IsChecked = false;
                chbA10.IsChecked = false;
                chbA11.IsChecked = false;
                chbA19.IsChecked = false;
            }
        }

        //Клик checkbox начало: зима
        private void chbA9_Checked(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            if ((sender as CheckBox).IsChecked == true)
            {
                // The begin boxes are exclusive, and winter begin is paired with chbA19 for the
                // end, so chbA19 is checked automatically.
                chbA10.IsChecked = false;
                chbA19.IsChecked = true;
            }
        }
        //Клик checkbox начало: из летнего в зимнее
        private void chbA10_Checked(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            /// Только один выбор в блоке "Начала периодов" 2 чекбокса
            if ((sender as CheckBox).IsChecked == true)
            {
                chbA9.IsChecked = false;
                // Likewise, chbA10 is paired with chbA11 for the end, and chbA9 is unchecked to
                // keep the begin pair exclusive.
                chbA11.IsChecked = true;
            }
        }

        //Клик checkbox конец: из зимнего времени в летнее
        private void chbA19_Checked(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            if ((sender as CheckBox).IsChecked == true)
            {
                chbA11.IsChecked = false;
                chbA11.IsChecked = false;
            }
        }

        //Клик checkbox конец: из летнего времени в зимнее
        private void chbA11_Checked(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            if ((sender as CheckBox).IsChecked == true)
            {
                // Keeps the end pair exclusive when chbA11 is checked.
                chbA19.IsChecked = false;
            }
        }

        /// <summary>
        /// Клик кнопки "Применить параметры по умолчанию"
        /// </summary>
       
        private void btnSetDefault_Click(object sender, RoutedEventArgs e)
        {
            string strMessage = "Внимание установить значение параметров селективного доступа по умолчанию ?";
            string MessageValue = "Внимание праметры будут изменены!!!";
            MessageBoxButton Button = MessageBoxButton.YesNo;
            MessageBoxImage icon = MessageBoxImage.Exclamation;

            // The defaults are applied only after the user confirms with Yes.
            MessageBoxResult result = MessageBox.Show(strMessage, MessageValue, Button, icon);
            if (result == MessageBoxResult.Yes)
            {
                // Overwrites all five keys in the file and then reloads the controls from them.
                setParamtersDaefault();
            }
        }

        private void rbTransitionYes_Checked(object sender, RoutedEventArgs e) { }

        private void rbTransitionNo_Checked(object sender, RoutedEventArgs e) { }

        /// <summary>
        /// Вкл/Выкл чекбокса Ручной
        /// </summary>
        private void chbManual_Checked(object sender, RoutedEventArgs e)
        {
            // A direct cast, which throws InvalidCastException if the sender is not a CheckBox.
            var ch = (CheckBox)sender;
            if (ch.IsChecked == true)
            {
                ShowHideParameters(true);
                chbA.IsChecked = false;
                chbNotUse.IsChecked = false;
            }
            // When manual is cleared, the other two modes are cleared too, which leaves no mode
            // selected.
            if (ch.IsChecked == false)
            {
                ShowHideParameters(false);
                chbA.IsChecked = false;
                chbNotUse.IsChecked = false;
            }
        }
        /// <summary>
        /// Handles a user click that unchecks manual by hiding the period controls and clearing the
        /// other two modes.
        /// </summary>
        private void chbManual_Click(object sender, RoutedEventArgs e)
        {
            var ch = (CheckBox)sender;
            if (ch.IsChecked == false)
            {
                ShowHideParameters(false);
                chbA.IsChecked = false;
                chbNotUse.IsChecked = false;
            }
        }
        /// <summary>
        /// Вкл/Выкл чекбокса Автоматически
        /// </summary>
        private void chbA_Checked(object sender, RoutedEventArgs e)
        {
            var ch = (CheckBox)sender;
            if (ch.IsChecked == true)
            {
                // Hides the period controls but keeps their checked state, so those choices
                // reappear if manual is selected again.
                ShowHideParameters(false);
                chbManual.IsChecked = false;
                chbNotUse.IsChecked = false;
            }
        }

        /// <summary>
        /// Вкл/Выкл чекбокса Не использовать
        /// </summary>
        private void chbNotUse_Checked(object sender, RoutedEventArgs e)
        {
            var ch = (CheckBox)sender;
            if (ch.IsChecked == true)
            {
                // Along with the chbManual and chbA handlers, this keeps at most one of the three
                // mode boxes checked.
                ShowHideParameters(false);
                chbManual.IsChecked = false;
                chbA.IsChecked = false;
            }

        }


        private void Page_LostFocus(object sender, RoutedEventArgs e)
        {

        }



        private void Page_LostMouseCapture(object sender, MouseEventArgs e)
        {

        }
        /// <summary>
        /// Закрытие закладки -вызов проверки заполнения данных и проверки данных
        /// </summary>
        private void Page_Unloaded(object sender, RoutedEventArgs e)
        {
            // Leaving the page compares the on-screen values with the file and offers to save any
            // difference.
            CompareParametersCF();
        }

        private void Page_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Runs on every change of IsEnabled, whether the page becomes enabled or disabled.
            CompareParametersCF();
        }
    }
}
