/*
 * Turns a ContentListLayoutEnum into a background opacity for one-way bindings: MiniList gives
 * 1.0, any other layout gives 0.0, and null gives null.
 */
using System;
using Renmevik.Model.Session;
using Renmevik.Model.Presenter;
using System.Windows.Data;
using Renmevik.ViewModel.Session;

namespace Renmevik.Control.Organizer
{
    public class LayoutToBackgroundOpacityConverter : IValueConverter
    {
        #region Converter

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double opacity = 0.0;

            if (value == null)
            {
                return null;
            }

            // A non-null value of any other type makes this unboxing cast throw
            // InvalidCastException.
            ContentListLayoutEnum pil = (ContentListLayoutEnum)value;
            if (pil == ContentListLayoutEnum.MiniList)
            {
                opacity = 1.0;
            }

            return opacity;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
