using System;
using System.Diagnostics;
using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Math;
using Renmevik.Model.Data;
using Renmevik.Model.Drawing;
using Renmevik.Model.Presenter;
using IStoryboard = Renmevik.Model.Drawing.IStoryboard;
using IStoryboardItem = Renmevik.Model.Drawing.IStoryboardItem;


namespace Renmevik.Component.Media
{
	public partial class VideoComposition : DisposableObject, IVideoComposition, ICloneable
	{
		protected IDirectStoryboard m_storyboard;
		
		protected int m_videoCount;

		// Frame rate (should never change during the lifetime of the composition)
		private FrameRate m_frameRate;

		protected IStoryboard m_storyboardNode;
		protected IStoryboardItem m_storyboardItemNode;
		protected IGroup[] m_drawingGroups;
		protected IViewBoxManager[] m_viewBoxManagers;
		protected IFrame[] m_videoFrames;
		protected IVideoNode[] m_videoNodes;
		protected Rect2[] m_videoSizeRects;
		protected MediaProperties[] m_mediaProperties;
		protected double[] m_initialZooms;
		protected bool[] m_viewBoxInitializeds;

		private IPresenterItemFactory m_presenterItemFactory;
		private IViewBoxManager m_viewBoxManager;
		private StretchMode m_stretchModeForInitialZoom;

		// /////////////////////////////////////
		// Lifecycle

		protected VideoComposition()
		{
			// Derive public constants
			m_videoCount = 2;
	
			// Init internals
			m_drawingGroups = new IGroup[ m_videoCount ];
			m_viewBoxManagers = new IViewBoxManager[ m_videoCount ];
			m_videoFrames = new IFrame[ m_videoCount ];
			m_videoNodes = new IVideoNode[ m_videoCount ];
			m_videoSizeRects = new Rect2[ m_videoCount ];
			m_mediaProperties = new MediaProperties[ m_videoCount ];
			m_initialZooms = new double[ m_videoCount ];
			m_viewBoxInitializeds = new bool[ m_videoCount ];
		}

		/// <summary>
		/// Order matters here: the factory and view box manager must be assigned before
		/// CreateStoryboard, which uses both, and before events are registered on the manager.
		/// </summary>
		protected VideoComposition( IPresenterItemFactory presenterItemFactory, IViewBoxManager viewBoxManager, FrameRate frameRate, StretchMode stretchModeForInitialZoom ) : this()
		{			
			// Init factory and viewbox manager
			m_presenterItemFactory = presenterItemFactory;
			m_viewBoxManager = viewBoxManager;
			m_frameRate = frameRate;
			
			m_stretchModeForInitialZoom = stretchModeForInitialZoom;

			// Init storyboard
			CreateStoryboard();

			// Start listening for viewbox manager changes
			RegisterViewBoxManagerEvents();
		}

		protected override void DisposeDerived()
		{
			// Stop listening for view manager changes
			UnregisterViewBoxManagerEvents();

			// Release view box manager and presenter factory
			m_viewBoxManager = null;
			m_presenterItemFactory = null;
		}

		public virtual object Clone()
		{
			// The parameterless constructor leaves the factory and manager unset, so DeepCopyTo
			// must fill them before registering. Otherwise the registration below would
			// dereference null managers.
			VideoComposition copy = new VideoComposition();
			DeepCopyTo( copy );

			// Start listening for viewbox manager changes
			copy.RegisterViewBoxManagerEvents();

			return copy;
		}
		
		public void RegisterViewBoxManagerEvents()
		{
			// Every += here needs a matching -= in UnregisterViewBoxManagerEvents. Calling
			// Register twice subscribes the handlers twice and doubles the layout updates.
			m_viewBoxManager.ViewBoxChanged += new ViewBoxManagerChangedHandler( CompositionViewBoxManager_ViewBoxChanged );
				
			for ( int videoIndex = 0; videoIndex < m_videoCount; ++videoIndex )
			{
				m_viewBoxManagers[videoIndex].ViewBoxChanged += new ViewBoxManagerChangedHandler( TrackViewBoxManager_ViewBoxChanged );
			}
		}
			
		public void UnregisterViewBoxManagerEvents()
		{
			m_viewBoxManager.ViewBoxChanged -= new ViewBoxManagerChangedHandler( CompositionViewBoxManager_ViewBoxChanged );

			for ( int videoIndex = 0; videoIndex < m_videoCount; ++videoIndex )
			{
				m_viewBoxManagers[videoIndex].ViewBoxChanged -= new ViewBoxManagerChangedHandler( TrackViewBoxManager_ViewBoxChanged );
			}
		}
		
		protected void CreateStoryboard()
		{
			// Create the storyboard itself
			m_storyboard = m_presenterItemFactory.CreateDirectStoryboard( false );

			// The factory-made storyboard must already contain a root node, because child 0 is
			// treated as the storyboard node below.
			if ( m_storyboard.DrawingDocument == null || m_storyboard.DrawingDocument.Children.Count == 0 )
			{
				throw new MediaComponentException( "VideoComposition.CreateStoryboard: m_storyboard.DrawingDocument == null || m_storyboard.DrawingDocument.Children.Count == 0" );
			}

			// Get the first node
			m_storyboardNode = m_storyboard.DrawingDocument.Children[ 0 ] as IStoryboard;
			if ( m_storyboardNode == null )
			{
				throw new MediaComponentException( "VideoComposition.CreateStoryboard: m_storyboard == null" );
			}
			
			// Set the doc size
			Rect2 viewPort = m_viewBoxManager.ViewPort;
			// Sets the document to 100 units wide and 56.25 high, a 16:9 ratio (100 * 9 / 16 =
			// 56.25). All frame rectangles are laid out in these units.
			Rect2 docRect = new Rect2( 0, 0, 100, 56.25 );
			m_storyboard.DrawingDocument.ViewBox = docRect;
			m_viewBoxManager.OriginalViewBox = docRect;

			Rect2 groupViewPort = docRect;
			Rect2 groupViewBox = docRect;

			// Create the group node
			IStoryboardItem groupNode = new StoryboardItem();
			groupNode.ViewPort = new Rect2ConstData( groupViewPort );
			groupNode.ViewBox = new Rect2ConstData( groupViewBox );

			// Start and End begin at 0; the real duration is set later by UpdateTimeline once both
			// videos are present.
			m_storyboardNode.Start = 0;
			m_storyboardNode.End = 0;

			groupNode.Start = 0;
			groupNode.End = 0;
			m_storyboardItemNode = groupNode;

			// Create the base viewports
			double startX = 0;
			for ( int videoIndex = 0; videoIndex < m_videoCount; ++videoIndex )
			{
				// Create frame node (frame size will be updated by caller)
				IFrame videoFrame = new Frame();
				// Puts the two frames side by side: video 0 covers x from 0 to 50 and video 1
				// covers x from 50 to 100, each at full height.
				Rect2 destViewPort = new Rect2( startX, groupViewBox.P00.Y, groupViewBox.Width * 0.5, groupViewBox.Height );
				videoFrame.ViewPort = new Rect2ConstData( destViewPort );
				m_videoFrames[ videoIndex ] = videoFrame;
				groupNode.AddChild( videoFrame );

				// Init specific data
				m_videoSizeRects[ videoIndex ] = Rect2.Invalid();

				// Create new view box manager
				IViewBoxManager viewBoxManager = new ViewBoxManager();
				m_viewBoxManagers[ videoIndex ] = viewBoxManager;

				// Update for next pass
				startX += ( groupViewBox.Width * 0.5 );
			}

			// Layout
			UpdateLayout( true, false, true );

			// Attach the composition to the storyboard
			AddStoryboardItem( groupNode );
		}

		protected void AddStoryboardItem( IStoryboardItem storyboardItemNode )
		{
			m_storyboardNode.AddChild( storyboardItemNode );
		}

		// /////////////////////////////////////
		// IVideoComposition Members

		// Document
		public IPresenterItemDocument Document
		{
			get
			{
				return m_storyboard;
			}
		}

		// Video count
		public int VideoCount
		{
			get
			{
				return m_videoCount;
			}
		}

		// Duration
		public long Duration
		{
			get
			{
				if ( m_storyboard == null )
				{
					return 0;
				}

				return m_storyboardNode.End - m_storyboardNode.Start;
			}
		}

		// Frame rate
		public FrameRate FrameRate
		{
			get
			{
				return m_frameRate;
			}
		}

		// Get the global view box manager
		public IViewBoxManager ViewBoxManager
		{
			get
			{
				return m_viewBoxManager;
			}
		}

		// Zoom mode used for initial zoom
		public StretchMode StretchModeForInitialZoom
		{
			get
			{
				return m_stretchModeForInitialZoom;
			}
			set
			{
				m_stretchModeForInitialZoom = value;
			}
		}

		// Get the view box manager for the given video index
		public IViewBoxManager GetViewBoxManager( int videoIndex )
		{
			if ( videoIndex < 0 || videoIndex >= m_videoCount )
			{
				throw new MediaComponentException( "VideoComposition.GetViewBoxManager: videoIndex < 0 || videoIndex >= m_videoCount" );
			}

			return m_viewBoxManagers[ videoIndex ];
		}

		// Set the view port of the composition (applied to all videos)
		public void SetViewPort( Rect2 viewPort )
		{
			// Handlers are detached during the update so that setting the viewport and laying out
			// does not re-enter UpdateLayout through ViewBoxChanged.
			UnregisterViewBoxManagerEvents();

			// Update viewport
			m_viewBoxManager.ViewPort = viewPort;
			UpdateLayout( false, true, false );

			RegisterViewBoxManagerEvents();
		}

		// Get the zoom in which corresponds to 'the visible part of the entire video is in the display area'
		public double GetInitialZoom( int videoIndex )
		{
			if ( videoIndex < 0 || videoIndex >= m_videoCount )
			{
				throw new MediaComponentException( "VideoComposition.GetZoom200: videoIndex < 0 || videoIndex >= m_videoCount" );
			}

			return m_initialZooms[ videoIndex ];
		}

		// Get the group associated to the video index
		public IGroup GetDrawingGroup( int videoIndex )
		{
			if ( videoIndex < 0 || videoIndex >= m_videoCount )
			{
				throw new MediaComponentException( "VideoComposition.GetDrawingGroup: videoIndex < 0 || videoIndex >= m_videoCount" );
			}

			return m_drawingGroups[ videoIndex ];
		}

		// Check if a video has been set for the given index
		public bool IsVideoSet( int videoIndex )
		{
			if ( videoIndex < 0 || videoIndex >= m_videoCount )
			{
				throw new MediaComponentException( "VideoComposition.IsVideoSet: videoIndex < 0 || videoIndex >= m_videoCount" );
			}
			
			return m_videoNodes[ videoIndex ] != null;
		}

		// Set the composition start and end times for the given video index
		public void SetTime( int videoIndex, long start, long end, long cueIn, long cueOut, long minOverlapDuration )
		{
			if ( videoIndex < 0 || videoIndex >= m_videoCount )
			{
				throw new MediaComponentException( "VideoComposition.SetTime: videoIndex < 0 || videoIndex >= m_videoCount" );
			}

			// The timeline span must equal the cue span. For example, start 1000 and end 3000 need
			// cueOut - cueIn = 2000.
			if ( end - start != cueOut - cueIn )
			{
				throw new MediaComponentException( "VideoComposition.SetTime: end - start != cueOut - cueIn" );
			}

			if ( IsVideoSet( videoIndex ) == false )
			{
				throw new MediaComponentException( "VideoComposition.SetTime: !IsVideoSet(videoIndex)" );
			}

			// Get duration
			long duration = end - start;


			// Composition timing mode
			VideoPositionRoundingMode videoPositionRoundingMode = VideoPositionRoundingMode.RoundToClosestFrame;

			// First clip the video to the presenter's start and end times
			if ( start < 0 )
			{
				start = 0;
				end = duration;
			}

			// Clip to the min overlap
			if ( minOverlapDuration >= 0 )
			{
				// Reads the other video's frame, so this assumes exactly two videos: 1 -
				// videoIndex maps 0 to 1 and 1 to 0.
				long start1 = m_videoFrames[ 1 - videoIndex ].Start;
				// end0 is the latest start that still overlaps the other video by
				// minOverlapDuration; start0 is the earliest end that does so.
				long end0 = m_videoFrames[ 1 - videoIndex ].End - minOverlapDuration;
				long start0 = start1 + minOverlapDuration;

				// Overlap is applied to the beginning of the second stream
				if ( start > end0 )
				{
					start = end0;
					end = start + duration;
				}

				// or to the end of the video
				else if ( end < start0 )
				{
					end = start0;
					start = end - duration;
				}
			}

			// Then make the video compatible with the presenter's start and end times
			if ( start < m_storyboardNode.Start )
			{
				start = m_storyboardNode.Start;
				end = start + duration;
			}
			else if ( end > m_storyboardNode.End )
			{
				end = m_storyboardNode.End;
				start = end - duration;
			}

			// Round
			start = VideoPositionHelper.RoundVideoPosition( start, m_frameRate, videoPositionRoundingMode );
			end = start + duration;

			// Set the start and end times
			m_videoFrames[ videoIndex ].Start = start;
			m_videoFrames[ videoIndex ].End = end;
			m_videoNodes[ videoIndex ].Start = 0;	// Note: Start frame of the network file should be always 0 !!
			m_videoNodes[ videoIndex ].End = duration;	// frame container duration typically larger than the video duration
			m_videoNodes[ videoIndex ].CueIn = cueIn;
			m_videoNodes[ videoIndex ].CueOut = cueOut;
		}

		//GetTime
		public void GetTime( int videoIndex, out long start, out long end, out long cueIn, out long cueOut )
		{
			if ( videoIndex < 0 || videoIndex >= m_videoCount )
			{
				throw new MediaComponentException( "VideoComposition.GetTime: videoIndex < 0 || videoIndex >= m_videoCount" );
			}

			if ( IsVideoSet( videoIndex ) == false )
			{
				start = 0;
				end = 0;
				cueIn = 0;
				cueOut = 0;
				return;
			}

			start = m_videoFrames[ videoIndex ].Start;
			end = m_videoFrames[ videoIndex ].End;
			cueIn = m_videoNodes[ videoIndex ].CueIn;
			cueOut = m_videoNodes[ videoIndex ].CueOut;
		}

		// Get the media properties for the given video
		public MediaProperties GetMediaProperties( int videoIndex )
		{
			if ( videoIndex < 0 || videoIndex >= m_videoCount )
			{
				throw new MediaComponentException( "VideoComposition.GetMediaProperties: videoIndex < 0 || videoIndex >= m_videoCount" );
			}

			if ( IsVideoSet( videoIndex ) == false )
			{
				throw new MediaComponentException( "VideoComposition.GetMediaProperties: !IsVideoSet(videoIndex)" );
			}

			return m_mediaProperties[ videoIndex ];
		}

		// Update timeline
		private void UpdateTimeline()
		{
			if ( m_videoNodes[ 0 ] != null && m_videoNodes[ 1 ] != null )
			{
				// Get durations
				long duration0 = m_videoNodes[ 0 ].Duration;
				long duration1 = m_videoNodes[ 1 ].Duration;

				// Get max and min duration
				long maxDuration = System.Math.Max( duration0, duration1 );
				long minDuration = System.Math.Min( duration0, duration1 );

				// Round max duration to the frame rate unit
				long maxDurationFloored = VideoPositionHelper.RoundVideoPosition( maxDuration, m_frameRate, VideoPositionRoundingMode.RoundToClosestFrame );

				// Offset both videos
				m_videoFrames[ 0 ].Shift( maxDurationFloored );
				m_videoFrames[ 1 ].Shift( maxDurationFloored );
				
				// Adjust the storyboard duration
				long duration = ( maxDuration * 2 ) + minDuration;
				m_storyboardItemNode.End = duration;
				m_storyboardNode.End = duration;
			}
		}

		private void Log( string s )
		{
			Logger.Log( s );
		}

		// Do the main layout work
		// bEntireVisiblePartOfOriginalViewBoxMustRemainVisible = true in order to ensure, e.g. that there will be no black-border:
		// in other words: 'you cannot zoom/pan too far out' or 'the visible part of the entire video must stay in the display area'.
		// This flag should be normally true.
		// This 'black border effect' in stretch-mode could be compensated for by the 'bAllowCentralBlackBorders' flag.
		// But as soon as bAllowCentralBlackBorders == false this flag would take no effect anymore.
		private void UpdateLayout( bool bInitialLayout, bool bEntireVisiblePartOfOriginalViewBoxMustRemainVisible, bool bAllowCentralBlackBorders )
		{
			// Get window/view box ratio used to compute stretch scale factors
			double xMinZoomFactor = m_viewBoxManager.ViewBox0.Width / m_viewBoxManager.OriginalViewBox.Width;
			double yMinZoomFactor = m_viewBoxManager.ViewBox0.Height / m_viewBoxManager.OriginalViewBox.Height;

			Log( "======================================================" );
			Log( "m_viewBoxManager.OriginalViewBox=" + m_viewBoxManager.OriginalViewBox.ToString() );
			Log( "m_viewBoxManager.ViewPort=" + m_viewBoxManager.ViewPort.ToString() );
			Log( "m_viewBoxManager.ViewBox0=" + m_viewBoxManager.ViewBox0.ToString() );
			Log( "m_viewBoxManager.ViewBox=" + m_viewBoxManager.ViewBox.ToString() );
			Log( "m_viewBoxManager.ZoomFactor=" + m_viewBoxManager.ZoomFactor.ToString() );
			Log( "m_viewBoxManager.xMinZoomFactor=" + xMinZoomFactor.ToString() );
			Log( "m_viewBoxManager.yMinZoomFactor=" + yMinZoomFactor.ToString() );
			Log("m_viewBoxManager.StretchMode=" + m_viewBoxManager.StretchMode.ToString());
			Log( "m_storyboard.DrawingDocument.ViewBox=" + m_storyboard.DrawingDocument.ViewBox.ToString() );
			Log( "m_storyboardItemNode.ViewPort=" + (m_storyboardItemNode.ViewPort)?.ToString() );
			Log( "m_storyboardItemNode.ViewBox=" + (m_storyboardItemNode.ViewBox)?.ToString() );


			// Compute
			Rect2 viewBox = m_viewBoxManager.ViewBox;

			bool bFirstVideoIsTaller = true;
			Vector2 firstViewPort;
			Vector2 secondPartStartOffset;
			// A wide view box splits into left and right halves; otherwise it splits into top and
			// bottom halves.
			if ( viewBox.Width > viewBox.Height )
			{
				bFirstVideoIsTaller = true;

				//
				// Note: Here we keep the composition ratio.
				//
				firstViewPort = viewBox.Size.Scale( 0.5, 1.0 );
				secondPartStartOffset = new Vector2( firstViewPort.X, 0 );
			}
			else
			{
				bFirstVideoIsTaller = false;

				firstViewPort = viewBox.Size.Scale( 1.0, 0.5 );
				secondPartStartOffset = new Vector2( 0, firstViewPort.Y );
			}

			// Update each video
			// For each video & recompute layout
			Vector2 origin = viewBox.P00;
			for ( int videoIndex = 0; videoIndex < m_videoCount; ++videoIndex )
			{
				Log( "-- Video " + videoIndex.ToString() );

				// Slots without a video size keep their previous frame, but the origin still
				// advances for the next slot.
				if ( m_videoSizeRects[ videoIndex ].IsValid == true )
				{
					// Compute the video position & size
					Rect2 viewPort = new Rect2( origin, origin + firstViewPort );
					IFrame videoFrame = m_videoFrames[ videoIndex ];
					videoFrame.ViewPort = new Rect2ConstData( viewPort );

					// Get the view box manager
					IViewBoxManager viewBoxManager = m_viewBoxManagers[ videoIndex ];
					Rect2 constraintRect = Rect2.Intersection( viewBoxManager.OriginalViewBox, viewBoxManager.ViewBox );

					// Note: ConstraintMode must be Free here, otherwise
					//       the stretched movie cannot
					//       be lowered bellow the initial additional width (or height).
					//       There will be always a central black gap between the two videos, which
					//       are statically assumed to be the same width (or narrower, if m_viewBoxManager.StretchMode == StretchMode.Stretch).
					Rect2 viewBoxBack;
					// Free constraint mode lets the zoom and shift below go past the manager's
					// limits, so that stretched videos are not held apart by a fixed gap. It must
					// be paired with EndViewBoxConstraintMode.
					viewBoxManager.BeginViewBoxConstraintMode( ViewBoxConstraintMode.Free );
					{
						// Update viewbox manager
						viewBoxManager.ViewPort = viewPort;
						Rect2 originalViewBox = m_videoSizeRects[ videoIndex ];
						viewBoxManager.OriginalViewBox = originalViewBox;

						// Compute view box
						Rect2 videoViewBox = originalViewBox.ScaleToFit( viewBoxManager.ViewBox0, false );
						// Fit zoom: the fitted width divided by the original width. For example, a
						// 1920-wide video fitted to 48 units gives 0.025.
						double zoom = videoViewBox.Width / originalViewBox.Width;

						// Set zoom the first time
						if ( bInitialLayout == true || m_viewBoxInitializeds[videoIndex] == false )
						{
							// A zero zoom, as with an empty fit, is skipped, and the slot stays
							// uninitialized so that a later layout can retry.
							if ( zoom > 0 )
							{
								if ( m_stretchModeForInitialZoom == StretchMode.Stretch )
								{
									viewBoxManager.SetZoom( originalViewBox.Center, 1, true );
								}
								else
								{
									viewBoxManager.SetZoom( originalViewBox.Center, zoom, true );
								}
								
								m_viewBoxInitializeds[ videoIndex ] = true;
							}
						}

						// Remember initial zoom
						m_initialZooms[ videoIndex ] = zoom;

						// Try to keep the entire visible area inside the viewbox bounds
						if ( bEntireVisiblePartOfOriginalViewBoxMustRemainVisible == true )
						{
							// Try to include the entire original viewport in the viewport
							Rect2 constraintRectTmp = Rect2.Intersection( viewBoxManager.OriginalViewBox, viewBoxManager.ViewBox );
							// If the part of the video that was visible before no longer fits, the
							// view zooms out by the fit ratio so that it is visible again.
							if ( Rect2.Intersection( constraintRect, constraintRectTmp ) != constraintRect )
							{
								Rect2 viewBoxTmp = constraintRectTmp.ScaleToFit( constraintRect, false );
								double z = viewBoxTmp.Width / constraintRectTmp.Width;

								viewBoxManager.ZoomFactor = viewBoxManager.ZoomFactor / z;
							}
						}

						// Try to avoid black borders inside videos
						if ( bAllowCentralBlackBorders == false )
						{
							Rect2 limitedViewBox = Rect2.Intersection(viewBoxManager.OriginalViewBox, viewBoxManager.ViewBox);
						    Vector2 shift = new Vector2();
							// Each video is pushed only toward the central seam: video 0 by its
							// right or bottom edge, video 1 by its left or top edge. This closes
							// any gap that shows empty space between the two.
							if ( videoIndex == 0 )
							{
								if ( bFirstVideoIsTaller == true )
								{
									if ( viewBoxManager.ViewBox.P10.X > limitedViewBox.P10.X )
									{
										shift.X = viewBoxManager.ViewBox.P10.X - limitedViewBox.P10.X;
									}
								}
								else
								{
									if ( viewBoxManager.ViewBox.P01.Y > limitedViewBox.P01.Y )
									{
										shift.Y = viewBoxManager.ViewBox.P01.Y - limitedViewBox.P01.Y;
									}
								}
							}
							else
							{
								if ( bFirstVideoIsTaller == true )
								{
									if ( viewBoxManager.ViewBox.P00.X < limitedViewBox.P00.X )
									{
										shift.X = viewBoxManager.ViewBox.P00.X - limitedViewBox.P00.X;
									}
								}
								else
								{
									if ( viewBoxManager.ViewBox.P00.Y < limitedViewBox.P00.Y )
									{
										shift.Y = viewBoxManager.ViewBox.P00.Y - limitedViewBox.P00.Y;
									}
								}
							}

							viewBoxManager.Shift(-shift, true);
						}

						// Get view box back
						viewBoxBack = viewBoxManager.ViewBox;
					}
					viewBoxManager.EndViewBoxConstraintMode( ViewBoxConstraintMode.Free );
					
					// Update the video frame
					videoFrame.ViewBox = new Rect2ConstData( viewBoxBack );
					// The clip region is the frame's own half, so a zoomed video cannot draw over
					// its neighbor.
					videoFrame.ClipViewPort = new Rect2ConstData( viewPort );
					Log( "videoFrame.ViewPort=" + videoFrame.ViewPort?.ToString() );
					Log( "videoFrame.ViewBox=" + videoFrame.ViewBox?.ToString() );

					// Update the node
					IVideoNode videoNode = m_videoNodes[ videoIndex ];

					Log("videoNode.DestRect=" + ( videoNode != null ? videoNode.DestRect.ToString() : "null" ));
				}

				// Next
				origin += secondPartStartOffset;

			}

			Log( "======================================================" );
		}

		// View box manager handler
		private void CompositionViewBoxManager_ViewBoxChanged( IViewBoxManager sender )
		{
			// Call this with bEntireVisiblePartOfOriginalViewBoxMustRemainVisible = false: only a pan or zoom can trigger a gap
			UpdateLayout( false, false, true );
		}

		// View box manager handler
		private void TrackViewBoxManager_ViewBoxChanged( IViewBoxManager sender )
		{
			for ( int videoIndex = 0; videoIndex < m_videoCount; ++videoIndex )
			{
				// Only the frame whose own manager raised the event is refreshed.
				if ( sender == m_viewBoxManagers[ videoIndex ] )
				{
					// Process special case of mono manager
					UpdateVideoFrame( videoIndex );
				}
			}
		}

		// Update the given video frame
		private void UpdateVideoFrame( int videoIndex )
		{
			// Set viewport and clipviewport
			Rect2 viewPort = m_viewBoxManagers[videoIndex].ViewPort;
			m_videoFrames[videoIndex].ViewPort = new Rect2ConstData( viewPort );
			m_videoFrames[videoIndex].ClipViewPort = new Rect2ConstData( viewPort );

			// Set view box
			Rect2 viewBox = m_viewBoxManagers[videoIndex].ViewBox;
			m_videoFrames[videoIndex].ViewBox = new Rect2ConstData( viewBox );
		}
		
		

		// /////////////////////////////////////
		// Static methods

		// Create a split data composition of two videos
		public static IVideoComposition CreateSplitScreenComposition
			(
				IPresenterItemFactory presenterItemFactory, IViewBoxManager viewBoxManager,
				string mediaPath0, MediaProperties mediaProperties0, long syncOffset0,
				string mediaPath1, MediaProperties mediaProperties1, long syncOffset1, 
				FrameRate frameRate, StretchMode stretchModeForInitialZoom
			)
		{
			// Create the composition
			IVideoComposition composition = new VideoComposition( presenterItemFactory, viewBoxManager, frameRate, stretchModeForInitialZoom );

			// Add media
			if ( mediaPath0 != null && mediaProperties0 != null )
			{
				composition.SetVideo( 0, mediaPath0, mediaProperties0, syncOffset0 );
			}

			if ( mediaPath1 != null && mediaProperties1 != null )
			{
				composition.SetVideo( 1, mediaPath1, mediaProperties1, syncOffset1 );
			}

			// Return result
			return composition;
		}
	}
}
