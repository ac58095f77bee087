namespace Renmevik.Publishing.MediaConversionService
{

    using Renmevik.Library.Base;

    #region Interface IVideoConversionJob

    /// <summary>
    /// Provide APIs specially for a video job
    /// </summary>
    public interface IVideoConversionJob : IMediaConversionJob
    {
        /// <summary>
        /// Exposed only on video jobs; image and audio jobs implement IMediaConversionJob alone.
        /// </summary>
        MediaProperties VideoProperties { get; }
    }

    #endregion
}
