/*
 * Parameterless callback raised through ICaptureDeviceEnumerator.CaptureDeviceListChanged when the
 * device list changes.
 */
namespace Renmevik.Component.Media
{
	public delegate void CaptureDeviceListChangedHandler();
}
