/*
 * Capture document for a single session, made of one capture device, an optional data device and
 * one output node, all exposed as read-only lists.
 */
namespace Renmevik.Component.Media
{
	using System.Collections.Generic;

	public class SimpleCaptureDocument : ICaptureDocument
	{
		IList<ICaptureDevice> m_captureDevices;
		IList<ICaptureDocumentOutputNode> m_captureDocumentOutputNodes;

		public SimpleCaptureDocument(ICaptureDevice captureDevice, IDataCaptureDevice dataCaptureDevice, ICaptureDocumentOutputNode captureDocumentOutputNode)
		{
			List<ICaptureDevice> captureDevices = new List<ICaptureDevice>();
			captureDevices.Add(captureDevice);

			// The main device is always added, even when null; the data device is appended only
			// when non-null, so the list holds one or two entries with the main device first.
			if (dataCaptureDevice != null)
				captureDevices.Add(dataCaptureDevice);

			// The AsReadOnly wrappers make Add or Remove on the exposed lists throw
			// NotSupportedException.
			m_captureDevices = captureDevices.AsReadOnly();

			var captureDocumentOutputNodes = new List<ICaptureDocumentOutputNode>();
			captureDocumentOutputNodes.Add(captureDocumentOutputNode);
			m_captureDocumentOutputNodes = captureDocumentOutputNodes.AsReadOnly();
		}

		public IList<ICaptureDevice> CaptureDevices
		{
			get { return m_captureDevices; }
		}

		public IList<ICaptureDocumentOutputNode> CaptureDocumentOutputNodes
		{
			get { return m_captureDocumentOutputNodes; }
		}
	}
}
