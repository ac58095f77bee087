/*
 * Holds the control interfaces for scene drawing, live preview and record transport, with property
 * change notification.
 */
using System.ComponentModel;

namespace Renmevik.Component.Media
{
    public interface IControlInterfaceDispatcher : INotifyPropertyChanged
    {
        IControlInterface SceneDrawingControl { get; set; }

        IControlInterface LivePreviewControl { get; set; }

        IControlInterface RecordTransportControl { get; set; }
    }
}
