/*
 * Turns a SortingContext into a display label for a WPF binding. Convert hands the bound value to
 * the static FormatSortingOrder, which picks a label from the sort order and direction.
 * ConvertBack is unsupported, so the converter works one way only.
 */
using Renmevik.Control.Presenter.Resources;
using Renmevik.Library.Base;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Renmevik.Control.Presenter
{
    /// <summary>
    /// Convert sorting context (desc/asc, order) into text
    /// </summary>
    public class SortingContextConverter : IValueConverter
    {
        /// <summary>
        /// The "as" cast turns a null value, or one that is not a SortingContext, into null, and
        /// FormatSortingOrder then returns an empty string.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return FormatSortingOrder(value as SortingContext);
        }

        /// <summary>
        /// Throwing here means a binding that writes back through this converter fails, so it suits
        /// one-way bindings only.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Being static, this can be called without a converter instance.
        /// </summary>
        public static string FormatSortingOrder(SortingContext sortingContext)
        {
            if (null != sortingContext)
            {
                // In each case below, descending (IsAscending false) returns the first label and
                // ascending the second. For example, OrderByDate descending gives
                // IDS_SORT_MOST_RECENT and ascending gives "Oldest".
                switch (sortingContext.SortOrder)
                {
                    // Name and document-name ordering fall through to the same A–Z and Z–A labels.
                    case SortingContext.SortOrderEnum.OrderByName:
                    case SortingContext.SortOrderEnum.OrderByDocName:
                        if (!sortingContext.IsAscending)
                            return PresenterCommonStrings.IDS_SORT_ZA;
                        return PresenterCommonStrings.IDS_SORT_AZ;
                    case SortingContext.SortOrderEnum.OrderByViewCount:
                        if (!sortingContext.IsAscending)
                            return PresenterCommonStrings.IDS_SORT_MOST_VIEWED;
                        return "Less popular";
                    case SortingContext.SortOrderEnum.OrderByDate:
                        if (!sortingContext.IsAscending)
                            return PresenterCommonStrings.IDS_SORT_MOST_RECENT;
                        return "Oldest";
                    case SortingContext.SortOrderEnum.OrderByModifiedDate:
                        if (!sortingContext.IsAscending)
                            return PresenterCommonStrings.IDS_SORT_LAST_MODIFED;
                        return "Oldest modified";
                    case SortingContext.SortOrderEnum.OrderByMostDiscussed:
                        if (!sortingContext.IsAscending)
                            return PresenterCommonStrings.IDS_SORT_MOST_DISCUSSED;
                        return "Less discussed";
                    case SortingContext.SortOrderEnum.OrderByDocCount:
                        if (!sortingContext.IsAscending)
                            return PresenterCommonStrings.IDS_SORT_MOST_CONTENT;
                        return "Less content";
                    // Custom order is the exception: ascending maps to the localized label and
                    // descending to the fixed text.
                    case SortingContext.SortOrderEnum.OrderByCustomOrder:
                        if (!sortingContext.IsAscending)
                            return "Reverse custom order";
                        return PresenterCommonStrings.IDS_SORT_CUSTOM_ORDER;
                }
                // Reached for any SortOrder value without a case above.
                return "Undefined sorting";
            }
            // A null context yields an empty label rather than "Undefined sorting".
            return string.Empty;
        }
    }
}
