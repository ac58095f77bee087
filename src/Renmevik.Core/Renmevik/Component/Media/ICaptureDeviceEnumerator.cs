/*
 * Exposes the current capture devices and raises an event when that list changes.
 */
using System.Collections.Generic;

namespace Renmevik.Component.Media
{
	public interface ICaptureDeviceEnumerator
	{
		List<ICaptureDevice> CaptureDevices { get; }

		event CaptureDeviceListChangedHandler CaptureDeviceListChanged;
	}
}
