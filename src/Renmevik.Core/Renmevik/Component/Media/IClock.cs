namespace Renmevik.Component.Media
{
    /// <summary>
    /// Describes a clock
    /// </summary>
    public interface IClock
    {
        /// <summary>
        /// Gets the clock time in ms
        /// </summary>
        long Time { get; }
    }
}
