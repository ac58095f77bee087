/*
 * One-way binding converter that turns each literal backslash-n pair in a string into a real
 * newline, so a name can span several lines.
 */
using System;

using System.Windows.Data;

namespace Renmevik.Control.Organizer {
  public class NavigationGroupRootNameConverter : IValueConverter {

    #region IValueConverter Members

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
      if (value is string) {
        return (value as string).Replace("\\n", "\n");
      }
      // Null and non-string values become empty text rather than null.
      return string.Empty;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
      throw new NotSupportedException();
    }

    #endregion
  }
}
