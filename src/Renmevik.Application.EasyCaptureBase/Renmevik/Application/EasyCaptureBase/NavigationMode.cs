using System;
using System.Linq;

namespace Renmevik.Application.EasyCaptureBase
{
    /// <summary>
    /// Specifies how the organizer navigation works, n Mode.Tree, we need to consider creating inner trees.
    /// </summary>
    public enum NavigationMode
    {
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown,
        /// <summary>
        /// Flat container, no inner navigation beyond levels.
        /// </summary>
        Flat,
        /// <summary>
        /// 'Inner' navigation with multiple root collection from source
        /// </summary>
        Tree
    }

    /// <summary>
    /// Basic enum for the navigation roots. With a client branded application you will probably
    /// create additional enum items, to branch to other root collections
    /// </summary>
    public enum NavigationRootId
    {
        /// <summary>
        /// Zero is the default of an unset enum field, so a root id that was never assigned reads
        /// as NotInitialized. The later members count up implicitly, so inserting a member shifts
        /// every value after it.
        /// </summary>
        NotInitialized = 0,
        AllVideos,
        Collections,
        Favorites,
        Subscriptions,
        Branded,
        Settings
    }


    /// <summary>
    /// Specifies the spaces that are available in the app
    /// </summary>
    [Flags]
    public enum ApplicationSpace
    {
        /// <summary>
        /// Each value is a distinct power of two so spaces combine by bitwise OR. For example,
        /// myVideos | myFavorites gives 1 + 8 = 9.
        /// </summary>
        myVideos = 1,
        myCollections = 2,
        mySubscriptions = 4,
        myFavorites = 8,
        BrandedChannels = 16
    }
}
