namespace Renmevik.Component.Media
{
    /// <summary>
    /// None is 0, so a default value means no error.
    /// </summary>
    public enum CommunicationError
    {
        /// <summary>
        /// No error occurred.
        /// </summary>
        None = 0,

        /// <summary>
        /// Device there but can't even connect.
        /// </summary>
        ConnectionFailed,

        /// <summary>
        /// The device got disconnected without an explicit call on Device.Close.
        /// </summary>
        UnexpectedDisconnect,

        /// <summary>
        /// The device has an incompatible version of the firmware.
        /// </summary>
        IncompatibleVersion
    }
}
