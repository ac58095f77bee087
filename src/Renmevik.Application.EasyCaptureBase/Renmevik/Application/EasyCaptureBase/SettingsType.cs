/*
 * Names four settings categories, each with an explicit integer value.
 */
namespace Renmevik.Application.EasyCaptureBase
{
	public enum SettingsType
	{
		Global = 0,
		IPDevices = 1,
		/// <summary>
		/// Value 2 is skipped, so the values are not contiguous.
		/// </summary>
		IPDevicesWithDelay = 3,
		RecordingProfiles = 4
	}
}
