namespace Renmevik.Control.Organizer {
    using System;
    using System.Collections;
    using System.Globalization;
    using System.Windows.Data;
    using Windows.Converter;
    using Common;


    // Converts the emptiness of a keyword list to the Visibility type
    public class KeywordListEmptyToVisibilityConverter : IValueConverter {
        /// <summary>
        /// Converts a collection to a Visibility, depending on whether it is empty
        /// </summary> 
        /// <param name="value">Instance of an object</param>
        /// <param name="targetType">Represents the type under consideration</param>
        /// <param name="parameter">Parameter to the convert method could be null also</param>
        /// <param name="culture">Culture Information i.e CultureInfo.CurrentCulture</param>
        /// <returns>An object that has been converted to a Visibility</returns>
        public object Convert(object value, Type targetType, object parameter,
                                     CultureInfo culture) {
            // Only an ICollection with Count 0 counts as empty; null or any other type gives
            // false.
            bool isEmpty = value is ICollection && ((ICollection)value).Count == 0;

            var visibilityConverter = new VisibilityConverter();
            // The empty flag is passed on to VisibilityConverter, with the same parameter, to turn
            // it into a Visibility.
            return visibilityConverter.Convert(isEmpty, targetType, parameter, culture);
        }

        #region Public methods
        /// <summary>
        /// Converting back is not supported
        /// </summary>
        /// <param name="value">Instance of an object</param>
        /// <param name="targetType">Represents the type under consideration</param>
        /// <param name="parameter">Parameter to the convert method could be null also</param>
        /// <param name="culture">Culture Information i.e CultureInfo.CurrentCulture</param>
        /// <returns>Never returns</returns>
        public object ConvertBack(object value, Type targetType,
                                    object parameter, CultureInfo culture) {
            // One-way converter; any two-way binding fails here.
            throw new NotSupportedException();
        }
        #endregion Public methods
    }
}
