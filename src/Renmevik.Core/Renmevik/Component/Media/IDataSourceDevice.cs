namespace Renmevik.Component.Media
{
    /// <summary>
    /// This defines a device that supported the IDataSource interface
    /// </summary>
    public interface IDataSourceDevice
    {
        /// <summary>
        /// Gets the device name
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the device signal strength
        /// </summary>
        long SignalStrength { get; }

        /// <summary>
        /// Gets the device signal strength level
        /// </summary>
        SignalLevel SignalLevel { get; }

        /// <summary>
        /// Gets the device state
        /// </summary>
        PeripheralState State { get; }

        /// <summary>
        /// GetsExtra information about the device
        /// </summary>
        string Info { get; }
    }
}
