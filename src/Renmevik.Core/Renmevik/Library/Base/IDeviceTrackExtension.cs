using System;
using System.Xml;

namespace Renmevik.Library.Base
{
    /// <summary>
    /// The data of a physical device track, kept by a DeviceTrack as its Extension. The factory
    /// creates it from the track kind; the track writes it inside its own element and reads it back
    /// the same way.
    /// </summary>
    public interface IDeviceTrackExtension
    {
        /// <summary>
        /// Kind of device track this extension holds; Guid.Empty when none.
        /// </summary>
        Guid Kind { get; }

        void SetParent(DeviceTrack parent);

        void DeepCopyTo(IDeviceTrackExtension target);

        void ReadXml(XmlReader reader);

        void WriteXml(XmlWriter writer);
    }
}
