/*
 * Draws progress as a circular arc plus a percentage label; setprogress sweeps the arc over 360
 * degrees and writes the label with at most one decimal digit.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace alsaVia
{
    /// <summary>
    /// Interaction logic for circularProgressBarUC.xaml
    /// </summary>
    public partial class circularProgressBarUC : UserControl
    {
        public circularProgressBarUC()
        {
            InitializeComponent();
        }

        public void setprogress(int i, int max)
        {
            // Converting first keeps the division fractional: 1 of 3 gives 120 degrees.
            progress.EndAngle = Convert.ToDouble(i) / max * 360;
            pgPerentage.Content = ((i * 100) / max).ToString() + "%";
            double d = (double)i * 100 / max;
            // Splitting on the culture's decimal separator yields whole and fraction parts, e.g.
            // 33.333… becomes "33" and "333…".
            string[] test = d.ToString().Split(new[] { CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator }, StringSplitOptions.None);
            if (test.Length == 1)
                pgPerentage.Content = test[0] + "%";
            // Only the first fraction digit is kept, truncated not rounded, joined with ".", so 1
            // of 3 shows "33.3%".
            if (test.Length == 2)
                if (test[1].Length < 2)
                    pgPerentage.Content = test[0] + "." + test[1] + "%";
                else pgPerentage.Content = test[0] + "." + test[1].Substring(0, 1) + "%";
        }
    }
}
