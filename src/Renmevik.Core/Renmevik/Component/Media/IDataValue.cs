using System;

namespace Renmevik.Component.Media
{
    /// <summary>
    /// This defines a value container
    /// </summary>
    public interface IDataValue
    {
        /// <summary>
        /// Gets the data value type
        /// </summary>
        Type ValueType { get; }
    }
}
