using System;

namespace Renmevik.LibraryCore.WebServices
{
    // *** PlayListSortOrderEnum should ALWAYS BE IN SYNC WITH : ( APIEnums.h in Library Core Base )
    public enum PlayListSortOrderEnum
    {
        /// <summary>
        /// Members take implicit values 0 through 7; reordering changes the numbers.
        /// </summary>
        NameAsc,
        NameDesc,
        DateAsc,
        DateDesc,
        ModifiedDateAsc,
        ModifiedDateDesc,
        PoolNameAsc,
        PoolNameDesc
    }

    [Flags]
    public enum SearchPlayListFlagEnum
    {
        SmartPlayList = 0x00000001,
        StaticPlayList = 0x00000002,
        /// <summary>
        /// All is the OR of SmartPlayList and StaticPlayList.
        /// </summary>
        All = 0x00000003
    }
}
