/*
 * Maps a bound value to one of two styles held as dependency properties: a ContentListLayoutEnum
 * picks LargeStyle only for Block, a bool picks LargeStyle when true, and any other value falls
 * back to LargeStyle. Both uses run through SelectStyle. As a style selector it also receives a
 * container, which it ignores. As a value converter, Convert calls it with none. If the chosen
 * style was never set, the result is null.
 */
using System;
using System.Windows;
using Renmevik.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Data;
using Renmevik.Common;
using Renmevik.Control.Common;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using Renmevik.Model.Session;
using Renmevik.ViewModel.Session;

namespace Renmevik.Control.Organizer
{
    /// <summary>
    /// Picks the large or small border style. It also serves as a binding converter.
    /// </summary>
    public class LayoutBasedBorderStyleSelector : DFStyleSelector, IValueConverter
    {
        #region Member variables

        public Style LargeStyle
        {
            get { return (Style)GetValue(LargeStyleProperty); }
            set { SetValue(LargeStyleProperty, value); }
        }

        /// <summary>
        /// The style is read afresh on every SelectStyle call, and the change callback does nothing
        /// with the new value. A style set after an element was styled only takes effect the next
        /// time selection or conversion runs.
        /// </summary>
        public static readonly DependencyProperty LargeStyleProperty =
            DependencyProperty.Register("LargeStyle", typeof(Style), typeof(LayoutBasedBorderStyleSelector), new PropertyMetadata(new PropertyChangedCallback(LargeStylePropertyChanged)));

        public static void LargeStylePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            LayoutBasedBorderStyleSelector x = d as LayoutBasedBorderStyleSelector;
            if (x != null)
            {
            }
        }

        public Style SmallStyle
        {
            get { return (Style)GetValue(SmallStyleProperty); }
            set { SetValue(SmallStyleProperty, value); }
        }

        public static readonly DependencyProperty SmallStyleProperty =
            DependencyProperty.Register("SmallStyle", typeof(Style), typeof(LayoutBasedBorderStyleSelector), new PropertyMetadata(new PropertyChangedCallback(SmallStylePropertyChanged)));

        public static void SmallStylePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            LayoutBasedBorderStyleSelector x = d as LayoutBasedBorderStyleSelector;
            if (x != null)
            {
            }
        }

        #endregion

        #region Converter

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // No container is passed, so only the bound value decides the style.
            return SelectStyle(value, null);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // ConvertBack always throws, so this converter works only in bindings that never write
            // back to the source.
            throw new NotImplementedException();
        }

        #endregion

        #region Style Selector

        public override Style SelectStyle(object item, DependencyObject container)
        {
            // Any value that is neither a layout nor a bool, including null, gives the large
            // style.
            bool bDisplayLarge = true;

            if (item is ContentListLayoutEnum)
            {
                ContentListLayoutEnum layout = (ContentListLayoutEnum)item;
                // Only Block counts as large; every other layout gives SmallStyle.
                bDisplayLarge = (layout == ContentListLayoutEnum.Block);
            }
            else if (item is bool)
            {
                bDisplayLarge = (bool)item;
            }

            // For example, false or the MiniList layout reaches this branch and returns
            // SmallStyle, while true or Block skips it and returns LargeStyle.
            if (bDisplayLarge == false)
            {
                return SmallStyle;
            }

            return LargeStyle;
        }

        #endregion
    }
}
