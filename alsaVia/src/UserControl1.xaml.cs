/*
 * Checks numeric text boxes in a WPF user control as each one loses focus. Each handler parses the
 * text as an int. If parsing fails or the value is out of range, it shows a warning and resets the
 * text to a default; otherwise it leaves the text alone. The two record-number handlers share the
 * upper bound in maxValue.
 */
using System.Windows;
using System.Windows.Controls;

namespace alsaVia
{
    public partial class UserControl1 : UserControl
    {
        /// <summary>
        /// Inclusive upper bound for both record-number boxes: 8192 is kept, 8193 is reset.
        /// </summary>
        private int maxValue = 8192;
        public UserControl1()
        {
            InitializeComponent();
        }

        private void beginNumberRecord_LostFocus(object sender, RoutedEventArgs e)
        {
            // The cast assumes the sender is a TextBox; any other sender throws
            // InvalidCastException.
            var textBox = (TextBox)(sender);
            int numReg;
            if (!int.TryParse(textBox.Text, out numReg))
            {
                MessageBox.Show("Введено не числовое значение", "Внимание!!!");
                textBox.Text = "1";
                return;
            }
            // Accepts 1 through maxValue inclusive, so 0 or 9000 resets the box to 1.
            if (numReg > maxValue | numReg < 1)
            {
                MessageBox.Show("Введеное значение должно быть положительным и меньше " + maxValue.ToString(), "Внимание!!!");
                textBox.Text = "1";
                return;
            }
        }

        private void endNumberRecord_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox textBox = (TextBox)(sender);
            int numReg;
            if (!int.TryParse(textBox.Text, out numReg))
            {
                MessageBox.Show("Введено не числовое значение", "Внимание!!!");
                textBox.Text = "1";
                return;
            }
            if (numReg > maxValue | numReg < 1)
            {
                MessageBox.Show("Введеное значение должно быть положительным и меньше " + maxValue.ToString(), "Внимание!!!");
                textBox.Text = "1";
                return;
            }
        }

        private void endNumberRecord_LostFocus_1(object sender, RoutedEventArgs e)
        {

        }

        private void PeriodIntegrirov_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox textBox = (TextBox)(sender);
            int numReg;
            if (!int.TryParse(textBox.Text, out numReg))
            {
                MessageBox.Show("Введено не числовое значение", "Внимание!!!");
                textBox.Text = "3600";
                return;
            }
            // Only a lower bound applies here, so any positive int is kept.
            if (numReg < 1)
            {
                MessageBox.Show("Введеное значение должно быть положительным и меньше", "Внимание!!!");
                textBox.Text = "3600";
                return;
            }
        }
    }
}
