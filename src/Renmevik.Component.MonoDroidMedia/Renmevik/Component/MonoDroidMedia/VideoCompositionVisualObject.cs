/*
 * Adds to a group visual object the video composition element and its timeline object, both given
 * to the constructor. It exposes them read-only next to the inherited group drawable and parent.
 * Disposal only runs the group's cleanup, which drops the drawable reference and leaves both
 * stored objects alone.
 */
using MediaComponentCore = Renmevik.Component.MediaCore;
using Android.Graphics.Drawables;

namespace Renmevik.Component.MonoDroidMedia
{
  public class VideoCompositionVisualObject : GroupVisualObject, Renmevik.Component.MediaCore.IVideoCompositionVisualObject
  {
      public VideoCompositionVisualObject(string id, MediaComponentCore.IVideoElementComposition videoElementComposition, Renmevik.Component.MediaCore.IVideoCompositionTimelineObject videoCompositionTimelineObject)
          : base(id)
      {
        m_videoElementComposition = videoElementComposition;
        m_videoCompositionTimelineObject = videoCompositionTimelineObject;
      }

      protected override void DisposeDerived()
      {
          // The base call is required, because it is what releases the inherited GroupDrawable
          // reference.
          base.DisposeDerived();
      }

    #region IVisualObject Members

      protected override void Invalidate ()
      {
      }


      public MediaComponentCore.IVideoElementComposition VideoElementComposition
      {
          get { return m_videoElementComposition; }
      }

      public MediaComponentCore.IVideoCompositionTimelineObject VideoCompositionTimelineObject
      {
        get { return m_videoCompositionTimelineObject; }
      }
    #endregion

      private MediaComponentCore.IVideoElementComposition m_videoElementComposition;
      private MediaComponentCore.IVideoCompositionTimelineObject m_videoCompositionTimelineObject;
  }
}
