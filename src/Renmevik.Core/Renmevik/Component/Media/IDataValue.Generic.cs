namespace Renmevik.Component.Media
{
    /// <summary>
    /// This defines a strong typed value
    /// </summary>
    public interface IDataValue<T> : IDataValue
    {
        /// <summary>
        /// Gets or sets the value
        /// </summary>
        T Value { get; set; }
    }
}
