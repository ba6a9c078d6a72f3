/*
 * Combines the date typed in the date picker with the hour, minute and second of the time picker
 * into one DateTime, falling back to 2000-01-01 01:01:01 when either is empty or the date text
 * cannot be converted.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace alsaVia
{
    /// <summary>
    /// Interaction logic for DateTimeManagmentUC.xaml
    /// </summary>
    public partial class DateTimeManagmentUC : UserControl
    {
        public DateTimeManagmentUC()
        {
            InitializeComponent();
            // LongTime shows seconds, which generatedDate keeps.
            TimePickerBase1.Format = Xceed.Wpf.Toolkit.DateTimeFormat.LongTime;
        }

        public DateTime generatedDate()
        {
            DateTime date=new DateTime(2000,1,1,1,1,1);
            if (DatePickerDate.Text == "")
            {
                return date;
            }
            try
            {
                DateTime datex = Convert.ToDateTime(DatePickerDate.Text);
                DateTime? timex = TimePickerBase1.Value;
                if (timex == null)
                {
                    return date;
                }
                DateTime time = Convert.ToDateTime(timex);
                // The time picker's own date and milliseconds are dropped, so 5 March plus
                // 14:30:15 gives 5 March 14:30:15.
                TimeSpan tspan = new TimeSpan(time.Hour, time.Minute, time.Second);
                date = datex + tspan;



                return date;
            }
            catch (SystemException ex)
            {
                // After showing the error, the fallback date is still returned.
                MessageBox.Show(ex.Message + ex.Source + ex.StackTrace.ToString());

                return date;
            }
            
        }
    }
}
