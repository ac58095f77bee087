/*
 * Kinds of capture device enumerator; the trailing names are aliases that share the Local,
 * IPCamera and Data values.
 */
namespace Renmevik.Component.Media
{
	public enum CaptureDeviceEnumeratorKindEnum
	{
		All,
		Local,
		IPCamera,
        Data,
        System = Local, IP = IPCamera, DataSource = Data, GenericCaptureDevices = Local, IPCaptureDevice = IPCamera
	}
}
