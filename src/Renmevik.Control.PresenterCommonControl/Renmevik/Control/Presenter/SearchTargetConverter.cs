using System;
using System.Windows.Data;
using System.Globalization;
using Renmevik.ViewModel.Session;
using Renmevik.Control.Presenter.Resources;

namespace Renmevik.Control.Presenter
{
    /// <summary>
    /// Converts the search target to its display text
    /// </summary>
    public class SearchTargetConverter : IValueConverter
    {
        /// <summary>
        /// Accepts a boxed SearchTargetEnum or a nullable one; any other value, including null,
        /// becomes an empty string.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // It can be a nullable type or an enum
            SearchTargetEnum? searchTarget = value as SearchTargetEnum?;
            return FormatSortingOrder(searchTarget);
        }

        /// <summary>
        /// One-way only; binding back from the text throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }


        public static string FormatSortingOrder(SearchTargetEnum? searchTarget)
        {
            if (searchTarget.HasValue)
            {
                switch (searchTarget.Value)
                {
                    case SearchTargetEnum.Match:
                        return PresenterCommonStrings.IDS_SEARCH_VIDEOS;

                    case SearchTargetEnum.Segment:
                        return PresenterCommonStrings.IDS_SEARCH_EVENTS;

                    // Enum values other than Match and Segment get this fixed, unlocalised text.
                    default:
                        return "Undefined sorting";
                }
            }

            return String.Empty;
        }
    }
}
