/*
 * Shows progress as a percentage bar whose text label turns from black to azure once the bar
 * passes half.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace alsaVia
{
    /// <summary>
    /// Interaction logic for linearPbg.xaml
    /// </summary>
    public partial class LinearPbg : UserControl
    {
        public LinearPbg()
        {
            InitializeComponent();
        }

        public void setprogress(int i, int max)
        {
            // Reset on every call so the label turns dark again when progress drops back to half
            // or below.
            pbText.Foreground = Brushes.Black;

            // Computed in floating point, so 3 of 4 gives 75 rather than truncating to zero.
            pbStatus.Value = i * 100d / max;
            if (pbStatus.Value > 50)
            {
                pbText.Foreground = Brushes.Azure;
            }
        }
    }
}
