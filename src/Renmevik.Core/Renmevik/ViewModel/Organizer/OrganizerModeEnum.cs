/*
 * Lists organizer modes; Tree takes Navigation's value, 1, so the two compare equal.
 */
namespace Renmevik.ViewModel.Organizer
{
    public enum OrganizerModeEnum
    {
        Browsing,
        Navigation,
        Playlist,
        Favorite,
        BrowseMode, CaptureMode, UploadMode, Local, Tree = Navigation
    }
}
