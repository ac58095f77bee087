using Renmevik.Library.Base;
using Renmevik.Math;
using Renmevik.Model.Data;
using Renmevik.Model.Drawing;
using Renmevik.Model.Presenter;
using IStoryboard = Renmevik.Model.Drawing.IStoryboard;
using IStoryboardItem = Renmevik.Model.Drawing.IStoryboardItem;

namespace Renmevik.Component.Media
{
	/// <summary>
	/// The media half of VideoComposition: a video placed in its frame, and the deep copy that
	/// Clone hands back.
	/// </summary>
	public partial class VideoComposition
	{
		// Set the video shown at the given index: the video node plays the media from syncOffset to its
		// end, in a frame of the storyboard, with a drawing group over it in video space.
		public void SetVideo( int videoIndex, string mediaPath, MediaProperties mediaProperties, long syncOffset )
		{
			if ( videoIndex < 0 || videoIndex >= m_videoCount )
			{
				throw new MediaComponentException( "VideoComposition.SetVideo: videoIndex < 0 || videoIndex >= m_videoCount" );
			}

			FrameRate frameRate = new FrameRate( mediaProperties );
			long duration = mediaProperties.Duration - syncOffset;
			Rect2 videoSizeRect = new Rect2( 0, 0, mediaProperties.Width, mediaProperties.Height );

			// The video node, in the video's own pixel space
			IVideoNode videoNode = new VideoNode();
			videoNode.MediaPath = mediaPath;
			videoNode.Start = 0;
			videoNode.End = duration;
			videoNode.CueIn = syncOffset;
			videoNode.CueOut = syncOffset + duration;
			videoNode.MediaDuration = mediaProperties.Duration;
			videoNode.DestRect = new Rect2ConstData( videoSizeRect );
			videoNode.FrameRateNumerator = frameRate.Numerator;
			videoNode.FrameRateDenominator = frameRate.Denominator;
			videoNode.FrameType = (int)mediaProperties.FrameType;
			videoNode.PixelAspectRatio = mediaProperties.PixelAspectRatio;
			videoNode.VideoOrientation = VideoOrientation.Convert( VideoOrientation.GetVideoOrientationFromTransformedSize( mediaProperties.Width, mediaProperties.Height ) );

			// The drawings made on this video
			IGroup drawingGroup = new Group();
			drawingGroup.Start = 0;
			drawingGroup.End = duration;

			IFrame videoFrame = m_videoFrames[ videoIndex ];
			videoFrame.Start = 0;
			videoFrame.End = duration;
			videoFrame.AddChild( videoNode );
			videoFrame.AddChild( drawingGroup );

			m_videoNodes[ videoIndex ] = videoNode;
			m_drawingGroups[ videoIndex ] = drawingGroup;
			m_mediaProperties[ videoIndex ] = mediaProperties;
			m_videoSizeRects[ videoIndex ] = videoSizeRect;

			// Once both videos are in, they are laid on the storyboard's timeline
			UpdateTimeline();

			// Lay the video out in its half of the view, without re-entering through the view box events
			UnregisterViewBoxManagerEvents();
			UpdateLayout( false, false, true );
			RegisterViewBoxManagerEvents();
		}

		// Copy this composition into copy (made by the parameterless constructor): its own storyboard
		// holding a copy of the drawing document, its own view box managers, the same videos and layout.
		protected void DeepCopyTo( VideoComposition copy )
		{
			copy.m_presenterItemFactory = m_presenterItemFactory;
			copy.m_viewBoxManager = (IViewBoxManager)m_viewBoxManager.Clone();
			copy.m_frameRate = m_frameRate;
			copy.m_stretchModeForInitialZoom = m_stretchModeForInitialZoom;

			copy.m_storyboard = m_presenterItemFactory.CreateDirectStoryboard( false );
			copy.m_storyboard.DrawingDocument = (IDocument)m_storyboard.DrawingDocument.Clone();
			copy.m_storyboardNode = (IStoryboard)FindCopy( copy.m_storyboard.DrawingDocument, m_storyboardNode );
			copy.m_storyboardItemNode = (IStoryboardItem)FindCopy( copy.m_storyboard.DrawingDocument, m_storyboardItemNode );

			for ( int videoIndex = 0; videoIndex < m_videoCount; ++videoIndex )
			{
				copy.m_videoFrames[ videoIndex ] = (IFrame)FindCopy( copy.m_storyboard.DrawingDocument, m_videoFrames[ videoIndex ] );
				copy.m_videoNodes[ videoIndex ] = (IVideoNode)FindCopy( copy.m_storyboard.DrawingDocument, m_videoNodes[ videoIndex ] );
				copy.m_drawingGroups[ videoIndex ] = (IGroup)FindCopy( copy.m_storyboard.DrawingDocument, m_drawingGroups[ videoIndex ] );
				copy.m_viewBoxManagers[ videoIndex ] = (IViewBoxManager)m_viewBoxManagers[ videoIndex ].Clone();
				copy.m_videoSizeRects[ videoIndex ] = m_videoSizeRects[ videoIndex ];
				copy.m_mediaProperties[ videoIndex ] = m_mediaProperties[ videoIndex ];
				copy.m_initialZooms[ videoIndex ] = m_initialZooms[ videoIndex ];
				copy.m_viewBoxInitializeds[ videoIndex ] = m_viewBoxInitializeds[ videoIndex ];
			}
		}

		// The node of the copied document that stands where node stands in this composition's document
		private INode FindCopy( IDocument documentCopy, INode node )
		{
			if ( node == null )
			{
				return null;
			}
			if ( node.Parent == null )
			{
				return documentCopy;
			}
			IGroup parentCopy = (IGroup)FindCopy( documentCopy, node.Parent );
			return parentCopy.Children[ node.Parent.Children.IndexOf( node ) ];
		}
	}
}
