namespace Renmevik.Component.Media
{
    /// <summary>
    /// Indicates how frames are stored: interlaced frames or progressive frames.
    /// </summary>
    public enum FrameTypeEnum
    {
        /// <summary>
        /// Unknown is 0, so it is the default value.
        /// </summary>
        Unknown = 0,
        Progressive,
        Interlaced,
        Intra
    }
}
