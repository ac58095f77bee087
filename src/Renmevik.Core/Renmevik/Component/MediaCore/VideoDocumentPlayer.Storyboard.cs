/*
 * Builds the composition drawing document from a storyboard and keeps its timing in step.
 * SetStoryboard makes a root document with a section list group and, when the storyboard has a
 * drawing document, a proxy node, then appends one section per storyboard item end to end while
 * moving the group, document and proxy ends along. When the composer reports that a video's
 * duration changed, its scene grows and every later section shifts. Stop and
 * SetVirtualComposerPosition pass positions to the composer when connected.
 */
using System;
using System.Collections.Generic;

using Renmevik.Component.Media;
using Renmevik.Model.Presenter;
using Renmevik.Model.Drawing;
using Document = Renmevik.Model.Drawing.Document;
using Renmevik.Math;

namespace Renmevik.Component.MediaCore
{
	/// <summary>
	/// The half of VideoDocumentPlayer that plays storyboards, stops at a video position, sets a
	/// virtual composer position and follows duration changes reported by the composer.
	/// </summary>
	public partial class VideoDocumentPlayer
	{
		#region Stop
		/// <summary>Stops playback at a position of the current section</summary>
		public void Stop(long videoPosition)
		{
			if (IsConnected)
			{
				// The position is relative to the current section: with a section starting at
				// 5000, Stop(1200) stops the composer at 6200; without a current section it is
				// used as is.
				VideoCompositionSection videoCompositionSection=GetCurrentVideoCompositionSection();
				long composerPosition=videoPosition;
				if (videoCompositionSection!=null)
					composerPosition=videoCompositionSection.Start+videoPosition;
				m_transportBasic.Stop(composerPosition);
			}
		}
		#endregion

		#region SetVirtualComposerPosition
		/// <summary>
		/// Draws the composition at a composer position without moving the real timeline; -1 gives
		/// the composer's own position back.
		/// </summary>
		public void SetVirtualComposerPosition(long composerPosition)
		{
			// The value is stored even when not connected; only a connected composer receives it
			// here.
			m_virtualComposerPosition=composerPosition;
			if (IsConnected)
				m_videoComposer.SetVirtualComposerPosition(composerPosition);
		}
		#endregion

		#region m_videoComposer_TimelineObjectChanged
		/// <summary>
		/// A video's duration changed by deltaDuration: its section grows, the sections after it
		/// move, and the document ends later.
		/// </summary>
		private void m_videoComposer_TimelineObjectChanged(string id, long deltaDuration)
		{
			// Nothing to update before a storyboard has built the sections.
			if (m_sections==null)
				return;
			for (int sectionIndex=0; sectionIndex<m_sections.Count; sectionIndex++)
			{
				VideoCompositionScene videoCompositionScene=m_sections[sectionIndex] as VideoCompositionScene;
				// Only the first scene whose default video node has this id is updated, since the
				// method returns after it.
				if (videoCompositionScene!=null && videoCompositionScene.DefaultVideoNodeId==id)
				{
					// With sections 0–10000 and 10000–20000 and a delta of 500 on the first, the
					// first becomes 0–10500, the second 10500–20500, and the group, document and
					// proxy end 500 later; a negative delta shrinks them the same way.
					videoCompositionScene.AddDuration(deltaDuration);
					for (int i=sectionIndex+1; i<m_sections.Count; i++)
						m_sections[i].Shift(deltaDuration);
					m_sectionListGroup.End+=deltaDuration;
					m_drawingDocument.End+=deltaDuration;
					if (m_matchProxyNode!=null)
						m_matchProxyNode.End+=deltaDuration;
					// The composer timeline and listeners are updated once, after every position
					// has moved.
					m_videoComposer.UpdateTimeline(true);
					RaiseTimelineChangedEvent();
					return;
				}
			}
		}
		#endregion

		#region Storyboard API
		/// <summary>
		/// Sets the storyboard: one section per storyboard item, in the form of a playlist.
		/// </summary>
		private void SetStoryboard(Renmevik.Model.Presenter.IStoryboard storyboard)
		{
			// A null storyboard or item list changes nothing, but the timeline event is still
			// raised.
			if (storyboard!=null && storyboard.StoryboardItemList!=null)
			{
				m_drawingDocument=null;
				m_documentIsTrailer=false;

				IDocument document=new Document();
				document.TempName="compositionDrawingDocument";
				document.Start=0;
				document.End=0;
				ISectionGroup storyboardItemListGroup=new SectionGroup();
				storyboardItemListGroup.TempName="storyboardItemListGroup";
				storyboardItemListGroup.Start=0;
				storyboardItemListGroup.End=0;
				document.AddChild(storyboardItemListGroup);

				IDocument presenterItemDocument=storyboard.DrawingDocument;
				IProxyNode storyboardProxyNode=null;
				if (presenterItemDocument!=null)
				{
					storyboardProxyNode=new ProxyNode(presenterItemDocument);
					storyboardProxyNode.Start=0;
					storyboardProxyNode.End=0;
					storyboardProxyNode.TempName="storyboardProxyNode";
					document.AddChild(storyboardProxyNode);
				}

				// These are set before the loop because the section builder throws unless
				// m_document is a storyboard and appends after m_sectionListGroup.End and
				// m_drawingDocument.
				m_document=storyboard;
				m_drawingDocument=document;
				m_matchProxyNode=storyboardProxyNode;
				m_sectionListGroup=storyboardItemListGroup;

				for (int sectionIndex=0; sectionIndex<storyboard.StoryboardItemList.Count; sectionIndex++)
				{
					Rect2 viewBox=AddVideoCompositionSectionFromStoryboardItem(storyboard.StoryboardItemList[sectionIndex], sectionIndex);
					// The view box of the first item becomes the document's.
					if (sectionIndex==0)
						m_drawingDocument.ViewBox=viewBox;
				}

				UpdateCompositionFrameRate();
				if (IsConnected)
					VideoComposer.SetDrawingDocument(m_drawingDocument);
				RegisterSectionEvents();
				RegisterDocumentEvents();
			}
			RaiseTimelineChangedEvent();
		}

		private Rect2 AddVideoCompositionSectionFromStoryboardItem(Renmevik.Model.Presenter.IStoryboardItem storyboardItem, int sectionIndex)
		{
			if (!(m_document is Renmevik.Model.Presenter.IStoryboard))
				throw new PresenterModelException("VideoDocumentPlayer.AddVideoCompositionSectionFromStoryboardItem: !(m_document is Model.Presenter.IStoryboard)");
			long extension=VideoPlayerCapabilities.SectionExtension;
			// With CueIn 2000 and CueOut 7000 the section lasts 5000 plus SectionExtension,
			// starting where the group currently ends.
			long sectionDuration=storyboardItem.CueOut-storyboardItem.CueIn+extension;
			long oldStart=m_sectionListGroup.End;
			long oldEnd=oldStart+sectionDuration;

			VideoCompositionStoryboardItem videoCompositionStoryboardItem=new VideoCompositionStoryboardItem(storyboardItem, sectionIndex, -1, TempNodeFlags.None);
			videoCompositionStoryboardItem.Start=oldStart;
			videoCompositionStoryboardItem.End=oldEnd;

			videoCompositionStoryboardItem.CreateSectionViewListGroup();

			// Add or update composition section views and obtain a viewbox to be used
			Rect2 viewBox=videoCompositionStoryboardItem.AddOrUpdateVideoCompositionSectionViews(m_compositionView.ViewBoxManager);

			m_sectionListGroup.AddChild(videoCompositionStoryboardItem.SectionViewListGroup);

			for (int sectorIndex=0; sectorIndex<storyboardItem.StoryboardSectorList.Count; sectorIndex++)
			{
				IStoryboardSector sector=storyboardItem.StoryboardSectorList[sectorIndex];
				AddVideoCompositionSector(videoCompositionStoryboardItem, sector, sectionIndex, sectorIndex);
			}
			// Checked after the sectors are built but before the section is added, so a section
			// already found for this item throws instead of being added twice.
			if (GetVideoCompositionSection(storyboardItem)!=null)
				throw new MediaComponentException("VideoDocumentPlayer.AddVideoCompositionSectionFromStoryboardItem: vcSection2 != null");
			m_sections.Add(videoCompositionStoryboardItem);
			// The group, document and proxy ends move to the new section's end, so the next item
			// starts there.
			m_sectionListGroup.End=oldEnd;
			m_drawingDocument.End=oldEnd;
			if (m_matchProxyNode!=null)
				m_matchProxyNode.End=oldEnd;
			return viewBox;
		}
		#endregion
	}
}
