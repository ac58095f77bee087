namespace Renmevik.Component.MonoDroidMedia.Glx
{
	using Renmevik.Component.MediaCore;

	/// <summary>
	/// The group of a two-track composition: it holds the composition element its tracks share and
	/// the composition's timeline object; the tracks draw themselves.
	/// </summary>
	public class GlVideoCompositionVisualObject : VisualObjectBase, IVideoCompositionVisualObject
	{
		private IVideoElementComposition m_videoElementComposition;
		private IVideoCompositionTimelineObject m_videoCompositionTimelineObject;

		public GlVideoCompositionVisualObject(string id, IVideoElementComposition videoElementComposition, IVideoCompositionTimelineObject videoCompositionTimelineObject)
			: base(id)
		{
			m_videoElementComposition = videoElementComposition;
			m_videoCompositionTimelineObject = videoCompositionTimelineObject;
		}

		protected override void DisposeDerived()
		{
			m_videoElementComposition = null;
			m_videoCompositionTimelineObject = null;
		}

		protected override void Invalidate()
		{
		}

		public IVideoElementComposition VideoElementComposition
		{
			get { return m_videoElementComposition; }
		}

		public IVideoCompositionTimelineObject VideoCompositionTimelineObject
		{
			get { return m_videoCompositionTimelineObject; }
		}
	}
}
