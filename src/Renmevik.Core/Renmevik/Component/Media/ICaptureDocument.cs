/*
 * Describes a capture session as its input devices and its output nodes.
 */
namespace Renmevik.Component.Media
{
	using System.Collections.Generic;

	public interface ICaptureDocument
	{
		IList<ICaptureDevice> CaptureDevices { get; }

		IList<ICaptureDocumentOutputNode> CaptureDocumentOutputNodes { get; }
	}
}
