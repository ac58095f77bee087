/*
 * Exposes two integer constants as compile-time values, so code that uses them embeds them at
 * build time.
 */
using System.Windows;

namespace Renmevik.ViewModel.Organizer
{
    #region OrganizerFreezeContextSet

    public static class OrganizerFreezeContextSet
    {
        public const int PRESENTERITEMMATCH_FREEZECONTEXTSET = 2104847;
        public const int ORGANIZER_FREEZECONTEXTSET = 2137615;
    }
    #endregion
}
