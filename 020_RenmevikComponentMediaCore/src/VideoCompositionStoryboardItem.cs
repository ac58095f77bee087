using Renmevik.Component.Media;
using Renmevik.Model.Data;
using Renmevik.Model.Drawing;
using Renmevik.Model.Presenter;
using Renmevik.Math;

namespace Renmevik.Component.MediaCore
{
	/// <summary>
	/// This class handles the image-only pictures (e.g cover image) that are cut to the same duration as the rest, so to make a 
	/// homogeneous composition
	/// </summary>
	public class VideoCompositionStoryboardItem : VideoCompositionSection
	{
		/// <summary>
		/// Has no default; UpdateSceneFrame reads it directly, so it must be set before the first
		/// call.
		/// </summary>
		private Renmevik.Model.Drawing.IStoryboardItem m_storyboardItemNode;

		public VideoCompositionStoryboardItem(
			Renmevik.Model.Presenter.IStoryboardItem storyboardItem,
			int sectionIndex,
			int recordingSectionIndex,
			TempNodeFlags tempFlags)
			: base(storyboardItem, sectionIndex, recordingSectionIndex, tempFlags)
		{
		}

		public Renmevik.Model.Drawing.IStoryboardItem StoryboardItemNode
		{
			get { return m_storyboardItemNode; }
			set { m_storyboardItemNode = value; }
		}

		/// <summary>
		/// Returns the item's own view box, not the fitted rectangle, which goes to the node's
		/// ViewPort.
		/// </summary>
		public override Rect2 UpdateSceneFrame(IViewBoxManager viewBoxManager, bool forceUpdateSceneViewBox, bool updateVideoNodeRect)
		{
			// The view box is sampled at time zero only, since a still picture does not animate.
			Rect2 viewBox = m_storyboardItemNode.ViewBox.GetValue(DataTime.Zero);

			// FillCanvas scales to cover the shared view box; any other mode scales to fit inside
			// it.
			bool fillCanvas = (viewBoxManager.StretchMode == StretchMode.FillCanvas);
			Rect2 viewRect = viewBox.ScaleToFit(viewBoxManager.ViewBox0, fillCanvas);

			m_storyboardItemNode.ViewPort = new Rect2ConstData(viewRect);
			return viewBox;
		}
	}
}
