namespace Renmevik.Component.Media
{
	/// <summary>
	/// The BLE_ states report adapter states received from the peer. Support is known only once it
	/// leaves Initializing.
	/// </summary>
	public enum CommunicationSupport
	{
		/// <summary>
		/// Communication support is initializing, it's not yet determined.
		/// </summary>
		Initializing,

		/// <summary>
		/// Platform doesn't support Communication or it's already used somewhere else.
		/// </summary>
		NotAvailable,

		/// <summary>
		/// Communication is available and ready to use.
		/// </summary>
		Supported,

		/// <summary>
		/// The peripheral received an unsupported state from the correspondent peripheral.
		/// </summary>
		BLE_Unsupported,

		/// <summary>
		/// The peripheral received a powered off state from the correspondent peripheral.
		/// </summary>
		BLE_PoweredOff,

		/// <summary>
		/// The peripheral received an unauthorized state from the correspondent peripheral.
		/// </summary>
		BLE_Unauthorized,

        /// <summary>
        /// iOS Wifi is not powered on
        /// </summary>
        WIFI_PoweredOff
	}
}
