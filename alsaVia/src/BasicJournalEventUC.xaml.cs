/*
 * User control for a record-journal panel. It shows a record number in a label and lets the caller
 * enable or disable four action buttons with one call. It checks the begin and end record-number
 * boxes when they lose focus. Its button preview handlers keep double-clicks from pressing a
 * button again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace alsaVia
{
    /// <summary>
    /// Логика взаимодействия для BasicJournalEventUC.xaml
    /// </summary>
    public partial class BasicJournalEventUC : UserControl
    {
        public BasicJournalEventUC()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The number is shown through ToString, so 42 appears as "42" without padding.
        /// </summary>
        public void setNumRecord(int x)
        {
            LabelNumRecord.Content = x.ToString();
        }
        private void beginNumberRecord_TextChanged(object sender, TextChangedEventArgs e)
        {
        }
        /// <summary>
        /// One flag drives all four buttons, so they are always enabled or disabled together;
        /// btnStopREad is not among them.
        /// </summary>
        public void ManagmentButton(bool x)
        {
            btnReadAttribut2.IsEnabled = x;
            btnSelectiveRecord.IsEnabled = x;
            btnSelectiveDateTimeRecord.IsEnabled = x;
            btnInitialazion.IsEnabled = x;

        }

        private void BeginNumberRecord_LostFocus(object sender, RoutedEventArgs e)
        {
            // Text that does not parse as an int, such as "abc", only shows a warning and is left
            // in the box unchanged.
            if (!int.TryParse(beginNumberRecord.Text, out int value))
            {
                MessageBox.Show("Не соттветствует формату положительного числа ", "Внримание!!!");
                return;
            }
            // A parsed value below 1, such as "0" or "-7", is replaced with "00001", so the box
            // then holds a valid first record number.
            if (Convert.ToInt32(beginNumberRecord.Text) < 1)
            {
                MessageBox.Show("Неправильное значение номера записи ", "Внримание!!!");
                beginNumberRecord.Text = "00001";
                return;
            }
        }

        private void EndNumberRecord_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!int.TryParse(endNumberRecord.Text, out int value))
            {
                MessageBox.Show("Не соттветствует формату положительного числа ", "Внримание!!!");
                return;
            }
            // The same range rule as for the begin box: values below 1 reset to "00001".
            if (Convert.ToInt32(endNumberRecord.Text) < 1)
            {
                MessageBox.Show("Неправильное значение номера записи ", "Внримание!!!");
                endNumberRecord.Text = "00001";
                return;
            }
        }

        private void BtnReadAttribut2_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // The press is marked handled during tunnelling when it is the second or later click
            // of a rapid series, so the button does not receive it. Only the first click can
            // trigger the action.
            if (e.ClickCount >= 2)
            {
                e.Handled = true;
            }
        }

        private void BtnSelectiveRecord_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2)
            {
                e.Handled = true;
            }

        }

        private void BtnSelectiveDateTimeRecord_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2)
            {
                e.Handled = true;
            }
        }

        private void BtnStopREad_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2)
            {
                e.Handled = true;
            }
        }

        private void BtnInitialazion_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount >= 2)
            {
                e.Handled = true;
            }
        }
    }
}
