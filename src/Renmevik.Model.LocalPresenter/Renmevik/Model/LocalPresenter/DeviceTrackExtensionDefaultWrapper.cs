/*
 * Keeps a device track extension of an unrecognised kind as raw XML, so it survives a read and a
 * write unchanged: ReadXml captures the element's outer XML and WriteXml emits it verbatim.
 */
using System;

using Renmevik.Library.Base;
using System.Xml;

namespace Renmevik.Model.LocalPresenter
{
    public class DeviceTrackExtensionDefaultWrapper : IDeviceTrackExtension
    {
        #region CONSTRUCTORS

        public DeviceTrackExtensionDefaultWrapper(Guid extensionKind)
        {
            this.Kind = extensionKind;
        }
        #endregion

        #region PUBLIC INTERFACE

        /// <summary>
        /// Copies the kind and the blob only into another wrapper of this type; any other target is
        /// left unchanged.
        /// </summary>
        public void DeepCopyTo(IDeviceTrackExtension target)
        {
            DeviceTrackExtensionDefaultWrapper theTarget = (target as DeviceTrackExtensionDefaultWrapper);
            if (theTarget != null)
            {
                theTarget.Kind = this.Kind;
                theTarget.m_serializedXmlBlob = this.m_serializedXmlBlob;
            }
            return;
        }

        Guid m_kind;
        public Guid Kind { get => m_kind; private set => m_kind = value; }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            // ReadOuterXml also moves the reader past the element it returns.
            m_serializedXmlBlob = reader.ReadOuterXml();
        }

        public void SetParent(DeviceTrack parent)
        {
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            // When nothing was read, nothing is written.
            if (!string.IsNullOrEmpty(m_serializedXmlBlob))
            {
                writer.WriteRaw(m_serializedXmlBlob);
            }
        }
        #endregion

        #region PRIVATE MEMBERS
        string m_serializedXmlBlob;
        #endregion
    }
}
