/*
 * Holds three IControlInterface references, for scene drawing, live preview and record transport,
 * and announces each change through the property-changed notification inherited from
 * BindableObject, so bound views can follow whichever control is current. The three properties
 * work the same way and share no state.
 */
using System.ComponentModel;
using Renmevik.Common;

namespace Renmevik.Component.Media
{
    public class ControlInterfaceDispatcher : BindableObject, IControlInterfaceDispatcher
    {
        #region SceneDrawingControl

        private IControlInterface m_sceneDrawingControl;

        public IControlInterface SceneDrawingControl
        {
            get { return m_sceneDrawingControl; }
            set
            {
                // The comparison is on references, so assigning the same instance, or null when it
                // is already null, raises no notification.
                if (m_sceneDrawingControl == value)
                {
                    return;
                }
                m_sceneDrawingControl = value;
                // As in the other two setters, the string must match the property name exactly, or
                // listeners keyed on that name will not refresh.
                RaisePropertyChanged("SceneDrawingControl");
            }
        }

        #endregion SceneDrawingControl

        #region LivePreviewControl

        private IControlInterface m_livePreviewControl;

        public IControlInterface LivePreviewControl
        {
            get { return m_livePreviewControl; }
            set
            {
                if (m_livePreviewControl == value)
                {
                    return;
                }
                m_livePreviewControl = value;
                RaisePropertyChanged("LivePreviewControl");
            }
        }

        #endregion LivePreviewControl

        #region RecordTransportControl

        private IControlInterface m_recordTransportControl;

        public IControlInterface RecordTransportControl
        {
            get { return m_recordTransportControl; }
            set
            {
                if (m_recordTransportControl == value)
                {
                    return;
                }
                m_recordTransportControl = value;
                RaisePropertyChanged("RecordTransportControl");
            }
        }

        #endregion RecordTransportControl
    }

}
