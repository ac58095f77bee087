namespace Renmevik.Component.Media
{
	/// <summary>
	/// Selects which device family an enumerator lists.
	/// </summary>
	public enum CaptureDeviceEnumeratorKindEnum
	{
		All,
		Local,
		IPCamera,
        Data,
        System, IP, DataSource, GenericCaptureDevices, IPCaptureDevice
	}
}
