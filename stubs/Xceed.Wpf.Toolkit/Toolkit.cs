// Stand-in for the two Xceed WPF Toolkit controls the program uses (the toolkit is not served here):
// a masked text box and a date/time picker, written from their callers only.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    /// <summary>How a date/time picker shows and reads its value.</summary>
    public enum DateTimeFormat { FullDateTime, LongDate, LongTime, ShortDate, ShortTime, Custom }

    /// <summary>A text box whose text the caller checks.</summary>
    public class MaskedTextBox : TextBox
    {
    }
}

namespace Xceed.Wpf.Toolkit.Primitives
{
    /// <summary>A text box that holds a date/time: Value is the text read in Format, or null when it does not parse.</summary>
    public class DateTimePickerBase : TextBox
    {
        private DateTimeFormat format = DateTimeFormat.FullDateTime;

        public DateTimeFormat Format
        {
            get { return format; }
            set { format = value; Value = Value; }
        }

        public DateTime? Value
        {
            get
            {
                DateTime result;
                return DateTime.TryParseExact(Text, Pattern(), CultureInfo.CurrentCulture, DateTimeStyles.None, out result)
                    ? result : (DateTime?)null;
            }
            set { Text = value.HasValue ? value.Value.ToString(Pattern(), CultureInfo.CurrentCulture) : string.Empty; }
        }

        private string Pattern()
        {
            DateTimeFormatInfo info = CultureInfo.CurrentCulture.DateTimeFormat;
            switch (format)
            {
                case DateTimeFormat.LongDate: return info.LongDatePattern;
                case DateTimeFormat.LongTime: return info.LongTimePattern;
                case DateTimeFormat.ShortDate: return info.ShortDatePattern;
                case DateTimeFormat.ShortTime: return info.ShortTimePattern;
                default: return info.FullDateTimePattern;
            }
        }
    }
}
