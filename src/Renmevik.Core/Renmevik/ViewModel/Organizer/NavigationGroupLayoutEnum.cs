using System;

namespace Renmevik.ViewModel.Organizer
{
    /// <summary>
    /// Defines how the thumb/icon of a navigation target should be displayed and aligned
    /// </summary>
    [Flags]
    public enum NavigationGroupLayoutEnum
    {
        /// <summary>
        /// As a [Flags] enum, new members need distinct powers of two; zero means no flags set.
        /// </summary>
        Default = 0,
        ShowTopicRightThumbnail = 1
    }
}
