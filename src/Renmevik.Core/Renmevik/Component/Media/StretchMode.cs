namespace Renmevik.Component.Media
{
    /// <summary>
    /// Stretch mode to use when the player size ratio does not match the video size ratio
    /// </summary>
    public enum StretchMode
    {
        /// <summary>
        /// Nothing will be cropped, and potentially there is some black colored space to fill the gap in.
        /// </summary>
        Fit,

        /// <summary>
        /// The former aspect ratio is kept and a portion of the video content is cropped so that
        /// no black space is visible.
        /// </summary>
        Fill,
        InsideFit, FillCanvas, Normal, FitIntoMaximum, Stretch, None, Contained, UniformToFill
    }
}
