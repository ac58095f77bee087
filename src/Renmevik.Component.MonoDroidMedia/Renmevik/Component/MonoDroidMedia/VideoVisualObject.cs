/*
 * Wraps one video element for drawing. The constructor gives the element to a new VideoDrawable,
 * which callers reach through Drawable, while VideoElement returns the same element directly.
 * Orientation and parent group are plain values that other code sets and reads. Disposal only
 * breaks these links and leaves the element and the drawable alive.
 */
using MediaComponentCore = Renmevik.Component.MediaCore;
using Renmevik.Component.Media;
using Renmevik.Component.MonoDroidMedia.Classic;

namespace Renmevik.Component.MonoDroidMedia
{
  /// <summary>
  /// Draws a single video element through a VideoDrawable. The orientation starts as None until it
  /// is set.
  /// </summary>
  public class VideoVisualObject : Component.MediaCore.VisualObjectBase, MediaComponentCore.IVideoVisualObject, IVideoVisualObjectInternal
  {
        public VideoVisualObject(string id, IInternalVideoElement videoElement)
          : base(id)
        {
            m_videoDrawable = new VideoDrawable();
            // The drawable and this object hold the same element instance, so both refer to one
            // playback; DisposeDerived clears both references together.
            m_videoDrawable.VideoElement = videoElement;
            m_videoElement = videoElement;
            m_videoOrientation = VideoOrientationEnum.None;
        }

      protected override void DisposeDerived()
      {
          // Only unbinds the drawable from the element. The element itself is not disposed here.
          m_videoDrawable.VideoElement = null;
          m_videoElement = null;
      }

    #region IVisualObject Members

      /// <summary>
      /// Empty: this object keeps no derived state of its own that would need dropping.
      /// </summary>
      protected override void Invalidate ()
      {
      }


      public VideoOrientationEnum VideoOrientation
      {
          get { return m_videoOrientation; }
          set { m_videoOrientation = value; }
      }

        /// <summary>
        /// Only stored here and never read by this class; the group hierarchy that sets it lives
        /// elsewhere.
        /// </summary>
        public GroupVisualObject ParentVisualObject
        {
            get { return m_parentVisualObject; }
            set { m_parentVisualObject = value; }
        }

        public Android.Graphics.Drawables.Drawable Drawable
        {
            get { return m_videoDrawable; }
        }

        public IInternalVideoElement VideoElement
        {
            get { return m_videoElement; }
        }
    #endregion
      
        private GroupVisualObject m_parentVisualObject;
        private VideoDrawable m_videoDrawable;
        private VideoOrientationEnum m_videoOrientation;
        private IInternalVideoElement m_videoElement;
  }
}
