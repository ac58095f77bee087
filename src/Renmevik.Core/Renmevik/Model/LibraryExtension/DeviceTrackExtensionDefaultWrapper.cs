/*
 * Keeps a device track extension of an unrecognised kind as raw XML, so it passes through load and
 * save unchanged. ReadXml captures the whole current element, WriteXml writes it back verbatim,
 * and DeepCopyTo copies only into another wrapper of this type.
 */
using Renmevik.Library.Base;
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Renmevik.Model.LibraryExtension {
	public class DeviceTrackExtensionDefaultWrapper : IDeviceTrackExtension {
		public DeviceTrackExtensionDefaultWrapper(Guid extensionKind) {
			Kind = extensionKind;
		}

		public void DeepCopyTo(IDeviceTrackExtension target) {
			DeviceTrackExtensionDefaultWrapper other = target as DeviceTrackExtensionDefaultWrapper;
			if (other != null)
			{
                other.Kind = Kind;
                other.m_serializedXmlBlob = m_serializedXmlBlob;
			}
		}

		private String m_serializedXmlBlob;
		public Guid Kind { get; private set; }

		public void ReadXml(XmlReader reader) {
            // ReadOuterXml also moves the reader past the element, so the caller continues at the
            // next sibling.
            m_serializedXmlBlob = reader.ReadOuterXml();
		}

		public void SetParent(DeviceTrack parent) {
		}

		public void WriteXml(XmlWriter writer) {
			if (!String.IsNullOrEmpty(m_serializedXmlBlob)) {
				writer.WriteRaw(m_serializedXmlBlob);
			}
		}
	}
}
