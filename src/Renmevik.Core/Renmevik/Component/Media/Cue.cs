namespace Renmevik.Component.Media
{
    /// <summary>
    /// Marker positions passed for a video position: CueIn stands for the start of the section's
    /// play range.
    /// </summary>
    public static class Cue
    {
        public const long CueIn = long.MinValue;
    }
}
