namespace Renmevik.Library.Base
{
    /// <summary>
    /// The root owner of a media list (a Document, or SelfContainedDeviceTracks): trimmed media
    /// refer to their media by its index in that list when they are written and read.
    /// </summary>
    public interface IMediaLocatorIndexer
    {
        /// <summary>
        /// The media at this index, or null.
        /// </summary>
        Media LocateMediaByIndex(int index);

        /// <summary>
        /// The index of this media, or -1.
        /// </summary>
        int FindIndexOfMedia(Media instance);
    }
}
