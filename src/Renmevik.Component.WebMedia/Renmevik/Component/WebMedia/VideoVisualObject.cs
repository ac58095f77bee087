using System.Windows;
using System.Windows.Controls;
using Renmevik.Component.Media;
using Renmevik.Component.MediaCore;

namespace Renmevik.Component.WebMedia
{
    /// <summary>
    /// Shows the MediaElement of one WebVideoElement in a frame that the DrawingDevice places,
    /// clips and hides; the element's own visibility stays with the video element.
    /// </summary>
    public class VideoVisualObject : VisualObjectBase, IVideoVisualObject, IVisualObjectInternal
    {
        private WebVideoElement m_videoElement;
        private Border m_frame;
        private VideoOrientationEnum m_videoOrientation;

        public VideoVisualObject(string id, WebVideoElement videoElement)
            : base(id)
        {
            m_videoElement = videoElement;
            m_frame = new Border();
            m_frame.Child = videoElement.VideoElement;
            m_videoOrientation = VideoOrientationEnum.None;
        }

        /// <summary>
        /// Only takes the element out of the frame; the element itself is disposed by its
        /// timeline object.
        /// </summary>
        protected override void DisposeDerived()
        {
            m_frame.Child = null;
            m_videoElement = null;
        }

        protected override void Invalidate()
        {
        }

        public VideoOrientationEnum VideoOrientation
        {
            get { return m_videoOrientation; }
            set { m_videoOrientation = value; }
        }

        public WebVideoElement VideoElement
        {
            get { return m_videoElement; }
        }

        public FrameworkElement FrameworkElement
        {
            get { return m_frame; }
        }
    }
}
