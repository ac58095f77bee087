/*
 * Treats a presenter storyboard item, such as a cover image, as a composition section that is
 * timed like the other sections. Timeline edits move the item's own start and end, plus its
 * drawing storyboard node or view list group when either is present. Frame-rate and
 * drawing-document updates are passed on to the per-view section views. UpdateSceneFrame fits the
 * node's view box into the manager's canvas and stores the result as the node's viewport.
 */
using System.Collections.Generic;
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
		/// Drawing-side node for this item, set only through StoryboardItemNode. The timeline
		/// methods skip it while it is null, but UpdateSceneFrame needs it to be set.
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

		#region Method for changing the timeline

		/// <summary>
		/// Like a scene: the cue out and the end move, the start stays. The item's node (a direct
		/// storyboard's) or its view list group (a storyboard's) follows.
		/// </summary>
		public override void AddDuration(long deltaDuration)
		{
			m_section.CueOut += deltaDuration;
			m_end += deltaDuration;

			foreach (KeyValuePair<int, VideoCompositionSectionView> videoCompositionSectionViewEntry in m_videoCompositionSectionViewMap)
			{
				videoCompositionSectionViewEntry.Value.AddDuration(deltaDuration);
			}

			if (m_storyboardItemNode != null)
				m_storyboardItemNode.End += deltaDuration;
			if (m_sectionViewListGroup != null)
				m_sectionViewListGroup.End += deltaDuration;
		}

		/// <summary>
		/// Start and end move by the same delta, so the duration is kept; for example, start 100
		/// and end 300 shifted by 50 become 150 and 350. Unlike AddDuration, this leaves the
		/// section's cue out and the section views alone.
		/// </summary>
		public override void Shift(long delta)
		{
			m_start += delta;
			m_end += delta;

			if (m_storyboardItemNode != null)
			{
				m_storyboardItemNode.Start += delta;
				m_storyboardItemNode.End += delta;
			}
			if (m_sectionViewListGroup != null)
			{
				m_sectionViewListGroup.Start += delta;
				m_sectionViewListGroup.End += delta;
			}
		}

		#endregion

		#region Setting up video player

		public override void UpdateFrameRateAndOrientation()
		{
			foreach (KeyValuePair<int, VideoCompositionSectionView> videoCompositionSectionViewEntry in m_videoCompositionSectionViewMap)
			{
				videoCompositionSectionViewEntry.Value.UpdateFrameRateAndOrientation();
			}
		}

		/// <summary>
		/// An index with no section view in the map is ignored.
		/// </summary>
		public override void UpdateViewDrawingDocument(int viewIndex)
		{
			VideoCompositionSectionView videoCompositionSectionView = null;
			if (m_videoCompositionSectionViewMap.TryGetValue(viewIndex, out videoCompositionSectionView))
			{
				videoCompositionSectionView.UpdateDrawingDocument();
			}
		}

		public override void UpdateAllViewDrawingDocuments()
		{
			foreach (KeyValuePair<int, VideoCompositionSectionView> videoCompositionSectionViewEntry in m_videoCompositionSectionViewMap)
			{
				videoCompositionSectionViewEntry.Value.UpdateDrawingDocument();
			}
		}

		#endregion

		/// <summary>
		/// The view box is read at time zero only, so the first value of an animated view box is
		/// used. The unscaled view box is returned, while the fitted rectangle goes to the
		/// viewport.
		/// </summary>
		public override Rect2 UpdateSceneFrame(IViewBoxManager viewBoxManager, bool forceUpdateSceneViewBox, bool updateVideoNodeRect)
		{
			Rect2 viewBox = m_storyboardItemNode.ViewBox.GetValue(DataTime.Zero);

			bool fillCanvas = (viewBoxManager.StretchMode == StretchMode.FillCanvas);
			Rect2 viewRect = viewBox.ScaleToFit(viewBoxManager.ViewBox0, fillCanvas);

			m_storyboardItemNode.ViewPort = new Rect2ConstData(viewRect);
			return viewBox;
		}
	}
}
