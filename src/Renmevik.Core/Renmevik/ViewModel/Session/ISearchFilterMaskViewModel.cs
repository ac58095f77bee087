using System;

namespace Renmevik.ViewModel.Session
{
    /// <summary>
    /// Provides the filtering flags for the view models of NetView organizer sections that allow filtering 
    /// </summary>
    [Flags]
    public enum FilterMask
    {
        /// <summary>
        /// Every bit from 0x1 to 0x800, which is the favorites, the two event types and the nine
        /// colours; FilterByComments (0x1000) lies outside it.
        /// </summary>
        AllFlags = 0xFFF,

        /// <summary>
        /// AllFlags without ShowFavorites (0xFFF &amp; ~0x1), so all types and colours are kept.
        /// </summary>
        NoFilter = 0xFFE,

        // Bit-fields
        ColorMask = 0xFF8,
        /// <summary>
        /// FilterByEvents | FilterByStillShots (0x2 | 0x4).
        /// </summary>
        EventTypeMask = 0x6,

        Zero = 0x0,

        // Filter operators
        ShowFavorites = 0x1,

        FilterByEvents = 0x2,
        FilterByStillShots = 0x4,

        // COLOR FILTERING
        FilterByColorUndefined = 0x8,
        /// <summary>
        /// Colour flags go from 0x8 (undefined) up to 0x800, and together they make up ColorMask
        /// 0xFF8.
        /// </summary>
        FilterByColor1 = 0x10,
        FilterByColor2 = 0x20,
        FilterByColor3 = 0x40,
        FilterByColor4 = 0x80,
        FilterByColor5 = 0x100,
        FilterByColor6 = 0x200,
        FilterByColor7 = 0x400,
        FilterByColor8 = 0x800,

        /// <summary>
        /// Not part of AllFlags, NoFilter or ColorMask, so masking with those values removes it.
        /// </summary>
        FilterByComments = 0x1000,

        /// <summary>
        /// The names the tagger's colour filter view gives to Zero, ColorMask and AllFlags.
        /// </summary>
        None = Zero,
        AllColor = ColorMask,
        All = AllFlags
    };


    /// <summary>
    /// Provides a generic interface for the view models of NetView organizer sections that allow searching 
    /// </summary>
    public interface ISearchFilterMaskViewModel : ISearchViewModel
	{
        bool HasColorFiltering
        {
            get;
        }

        void SetFilterMask(FilterMask filterMask);
        /// <summary>
        /// Sets both at once so that a single search is run instead of one search for each change.
        /// </summary>
        void SetSearchStringAndFilterMask(string stringToSearch, FilterMask filterMask);

        /// <summary>
        /// These flags decide whether a new search or a colour filter keeps the other filters or
        /// clears them.
        /// </summary>
        bool KeepColorFilterMaskWhenSearchingString
        {
            get;
            set;
        }

        bool KeepSearchStringWhenColorFiltering
        {
            get;
            set;
        }

        bool KeepKeywordFiltersWhenSearchingString
        {
            get;
            set;
        }

        bool KeepKeywordFiltersWhenColorFiltering
        {
            get;
            set;
        }

        bool UseUndefinedColorForFiltering
        {
            get;
            set;
        }

        FilterMask FilterMask
        {
            get;
        }
	}
}
