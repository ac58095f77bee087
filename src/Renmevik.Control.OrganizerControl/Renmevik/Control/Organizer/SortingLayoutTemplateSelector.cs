/*
 * Chooses between two data templates held as dependency properties, based on a
 * SortingListLayoutEnum value: Vertical gets VerticalLayoutTemplate and every other value gets
 * HorizontalLayoutTemplate. Convert routes a bound value through the same SelectTemplate with no
 * container, so the class also works in a binding. A null value is handed to the base selector.
 */
using System;
using System.Windows;
using Renmevik.Windows.Controls;
using System.Windows.Markup;
using Renmevik.Model.Presenter;
using System.Windows.Data;
using Renmevik.ViewModel.Session;

namespace Renmevik.Control.Organizer
{
    /// <summary>
    /// Picks the data template for the sorting list's orientation. It also serves as a binding
    /// converter.
    /// </summary>
    public class SortingLayoutTemplateSelector : DFFrameworkTemplateSelector, IValueConverter
    {
        #region Converter

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The template is returned as the converted value. With a null value, the result is
            // whatever the base selector gives for a null item and container.
            return SelectTemplate(value, null);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Throws on every call, so bindings using this converter must be one-way.
            throw new NotImplementedException();
        }

        #endregion
        #region Member variables

        public DataTemplate HorizontalLayoutTemplate
        {
            get { return (DataTemplate)GetValue(HorizontalLayoutTemplateProperty); }
            set { SetValue(HorizontalLayoutTemplateProperty, value); }
        }

        /// <summary>
        /// The default is null. If this template is not set, SelectTemplate returns null for
        /// horizontal and unrecognized layouts.
        /// </summary>
        public static readonly DependencyProperty HorizontalLayoutTemplateProperty =
            DependencyProperty.Register("HorizontalLayoutTemplate", typeof(DataTemplate), typeof(SortingLayoutTemplateSelector), new PropertyMetadata(null));

        public DataTemplate VerticalLayoutTemplate
        {
            get { return (DataTemplate)GetValue(VerticalLayoutTemplateProperty); }
            set { SetValue(VerticalLayoutTemplateProperty, value); }
        }

        /// <summary>
        /// The default is null, so an unset vertical template yields null for Vertical.
        /// </summary>
        public static readonly DependencyProperty VerticalLayoutTemplateProperty =
            DependencyProperty.Register("VerticalLayoutTemplate", typeof(DataTemplate), typeof(SortingLayoutTemplateSelector), new PropertyMetadata(null));

        #endregion
        #region SelectTemplate implementation

        public override FrameworkTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item != null)
            {
                // The cast throws when the value is not null and not a SortingListLayoutEnum.
                SortingListLayoutEnum layout = (SortingListLayoutEnum)item;
                // For example, Vertical returns VerticalLayoutTemplate, and Horizontal returns
                // HorizontalLayoutTemplate. An enum value with no named member also returns
                // HorizontalLayoutTemplate.
                switch (layout)
                {
                    case SortingListLayoutEnum.Vertical:
                        return VerticalLayoutTemplate;
                    case SortingListLayoutEnum.Horizontal:
                    // Any layout value other than vertical falls back to the horizontal template.
                    default:
                        return HorizontalLayoutTemplate;
                }
            }

            // Only a null item reaches the base selector.
            return base.SelectTemplate(item, container);
        }

        #endregion
    }
}
