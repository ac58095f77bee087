namespace Renmevik.Windows.Converter {
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    // Converts a boolean to the Visibility type
    public class VisibilityConverter : IValueConverter {
        /// <summary>
        /// True gives Visible; false, null or any other value gives Collapsed, so the element
        /// takes no layout space.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            return (value is bool && (bool)value) ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Converting back is not supported
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
}
