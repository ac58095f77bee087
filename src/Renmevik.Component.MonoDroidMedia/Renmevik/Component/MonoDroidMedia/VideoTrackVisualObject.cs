/*
 * Wraps one composition track as a visual object that other code can render and query. The
 * constructor hands the given track element to a new VideoDrawable and also keeps it for the
 * VideoElement property, so what is drawn and what is queried are the same track. Orientation and
 * the parent group visual are plain stored values with no logic here. After disposal, the
 * drawable, track element and parent composition visual all read as null.
 */
using MediaComponentCore = Renmevik.Component.MediaCore;
using Renmevik.Component.Media;
using Renmevik.Component.MonoDroidMedia.Classic;

namespace Renmevik.Component.MonoDroidMedia
{
  /// <summary>
  /// Draws one track of a composition through a VideoDrawable bound to that track's element, and
  /// keeps references to the parent composition visual and to the composition element.
  /// </summary>
  public class VideoTrackVisualObject : Component.MediaCore.VisualObjectBase, MediaComponentCore.IVideoTrackVisualObject, IVideoVisualObjectInternal
  {
        public VideoTrackVisualObject(string id, MediaComponentCore.IVideoCompositionVisualObject parentVideoCompositionVisualObject, MediaComponentCore.IVideoElementComposition videoElementComposition, IInternalVideoElement videoElement)
          : base(id)
        {
            m_parentVideoCompositionVisualObject = parentVideoCompositionVisualObject;
            m_videoElementComposition = videoElementComposition;
            // The drawable is created and owned here. DisposeDerived releases it, so no caller
            // should hold on to it past disposal.
            m_videoDrawable = new VideoDrawable();
            m_videoDrawable.VideoElement = videoElement;
            m_videoElement = videoElement;
            // Orientation starts as None and changes only through the VideoOrientation setter.
            m_videoOrientation = VideoOrientationEnum.None;
        }

      /// <summary>
      /// Unbinds the drawable from the element before dropping it, so the drawable no longer points
      /// at the track element.
      /// </summary>
      protected override void DisposeDerived()
      {
          m_videoElement = null;
          m_videoDrawable.VideoElement = null;
          m_videoDrawable = null;
          m_parentVideoCompositionVisualObject = null;
      }

    #region IVisualObject Members

      protected override void Invalidate ()
      {
      }


      public MediaComponentCore.IVideoCompositionVisualObject ParentVideoCompositionVisualObject
      {
          // Returns null once the object is disposed.
          get { return m_parentVideoCompositionVisualObject; }
      }

      public MediaComponentCore.IVideoElementComposition VideoElementComposition
      {
          get { return m_videoElementComposition; }
      }

      public VideoOrientationEnum VideoOrientation
      {
          get { return m_videoOrientation; }
          set { m_videoOrientation = value; }
      }

        /// <summary>
        /// Starts null and is assigned only through this setter.
        /// </summary>
        public GroupVisualObject ParentVisualObject
        {
            get { return m_parentVisualObject; }
            set { m_parentVisualObject = value; }
        }

        public Android.Graphics.Drawables.Drawable Drawable
        {
            // Returns null after disposal, because DisposeDerived drops the drawable.
            get { return m_videoDrawable; }
        }

        public IInternalVideoElement VideoElement
        {
            // This is the same instance that the drawable was bound to in the constructor. It
            // reads null after disposal.
            get { return m_videoElement; }
        }
    #endregion

        private MediaComponentCore.IVideoCompositionVisualObject m_parentVideoCompositionVisualObject;
        private MediaComponentCore.IVideoElementComposition m_videoElementComposition;
        private GroupVisualObject m_parentVisualObject;
        private VideoDrawable m_videoDrawable;
        private VideoOrientationEnum m_videoOrientation;
        private IInternalVideoElement m_videoElement;
  }
}
