namespace Renmevik.Component.MonoDroidMedia.VideoComposition
{
    /// <summary>
    /// What the composer knows of one decoder of one clip: whether it has reached the end of its
    /// stream.
    /// </summary>
    public class MediaDecoderState
    {
        public bool IsEndOfStream { get; set; }
    }
}
