#region

using System.ComponentModel;
using System.Runtime.Serialization;
using Renmevik.Component.ReporterLib;

#endregion

namespace Renmevik.ViewModel
{
    /// <summary>
    /// called every time a setting is loaded and you should make sure that the form is valid
    /// there, with validation on setting/property).
    /// </summary>
    public interface IVersionableSettings : ISettings, INotifyPropertyChanged, ISerializable
    {
        /// <summary>
        /// Stored with the XML, so Validate can detect and adapt data saved by older layouts.
        /// </summary>
        string Version { get; set; }

        /// <summary>
        /// Called by the persister after every load, including on freshly built defaults.
        /// </summary>
        void Validate();
    }
}
