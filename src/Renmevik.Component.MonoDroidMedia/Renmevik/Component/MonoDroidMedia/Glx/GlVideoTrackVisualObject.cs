namespace Renmevik.Component.MonoDroidMedia.Glx
{
	using Renmevik.Component.MediaCore;

	/// <summary>
	/// One track of a two-track composition: drawn like a video visual object from its track
	/// element, and known to the composition it belongs to.
	/// </summary>
	public class GlVideoTrackVisualObject : GlVideoVisualObject, IVideoTrackVisualObject
	{
		private IVideoCompositionVisualObject m_parentVideoCompositionVisualObject;
		private IVideoElementComposition m_videoElementComposition;

		public GlVideoTrackVisualObject(string id, IVideoCompositionVisualObject parentVideoCompositionVisualObject, IVideoElementComposition videoElementComposition, GlVideoElement videoElement, IGlObjectManager glObjectManager)
			: base(id, videoElement, glObjectManager)
		{
			m_parentVideoCompositionVisualObject = parentVideoCompositionVisualObject;
			m_videoElementComposition = videoElementComposition;
		}

		protected override void DisposeDerived()
		{
			m_parentVideoCompositionVisualObject = null;
			m_videoElementComposition = null;
			base.DisposeDerived();
		}

		public IVideoCompositionVisualObject ParentVideoCompositionVisualObject
		{
			get { return m_parentVideoCompositionVisualObject; }
		}

		public IVideoElementComposition VideoElementComposition
		{
			get { return m_videoElementComposition; }
		}
	}
}
