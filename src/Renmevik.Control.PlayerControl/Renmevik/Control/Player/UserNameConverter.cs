using System;
using System.Globalization;
using System.Windows.Data;
using Renmevik.Library.Base;

namespace Renmevik.Control.Player
{
    /// <summary>
    /// Converts an author signature to the user name it carries; the application keeps the id of
    /// the logged user on it (0 when nobody is logged in).
    /// </summary>
    public class UserNameConverter : IValueConverter
    {
        public long LoggedUserId { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            AuthorSignature signature = value as AuthorSignature;
            return signature == null ? String.Empty : signature.UserName;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
