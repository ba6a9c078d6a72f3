namespace alsaVia
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    /// <summary>
    /// Builds a Rect at the origin from two bound values, for example width 120 and height 40 give
    /// Rect(0,0,120,40).
    /// </summary>
    public class RectConverter : IMultiValueConverter
    {
        public RectConverter() { }

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Both values must already be doubles; anything else, such as UnsetValue,
            // yields UnsetValue so the binding falls back.
            if (!(values[0] is double) || !(values[1] is double)) return DependencyProperty.UnsetValue;
            double width = (double)values[0];
            double height = (double)values[1];
            return new Rect(0, 0, width, height);
        }

        /// <summary>
        /// Binding is one way only, so converting back is not supported.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
