namespace Renmevik.Component.MonoDroidMedia
{
    /// <summary>
    /// The player behind plain video visual objects: the basic Android player, the
    /// extractor-and-codec player, or the native media player. PlatformVideoCapabilites.VideoPlayerType
    /// is set by the application before the factories are created.
    /// </summary>
    public enum VideoPlayerType
    {
        BasicVideoPlayer,
        ExtractorVideoPlayer,
        MediaPlayer,
    }
}
