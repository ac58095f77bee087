namespace Renmevik.Library
{
    /// <summary>
    /// Interface to access a dynamic media object from from iTrimmedMediaList.
    /// </summary>
    public interface ITrimmedMedia
    {        
        // a (const) reference id which takes part into a reference to this media from a clip
        int ReferenceId { get; } //< read/only reference id of this media in a trimmedmedia

        // In point of this virtual media
        long CueIn { get; set; } //< modifiable, but setter should check against out and other cuein or cueout points

        // Out point of this virtual media
        long CueOut { get; set; } //< modifiable, but setter should check against in and other cuein or cueout points

        // Media object pointed to by this CueIn/CueOut trimmed interface 
        IMedia Media { get; set; }
    }
}
