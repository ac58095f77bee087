using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

using Renmevik.Component.Media;
using VideoOrientationEnum = Renmevik.Component.Media.VideoOrientationEnum;

using Renmevik.Model.Presenter;
using Renmevik.Model.Drawing;
using Document = Renmevik.Model.Drawing.Document;
using Renmevik.Model.Data;
using Renmevik.Library.Base;
using Renmevik.Model.Session;
using Renmevik.Common;
using Renmevik.Math;

namespace Renmevik.Component.MediaCore
{
	/// <summary>
	/// Summary description for VideoDocumentPlayer.
	/// </summary>
	public partial class VideoDocumentPlayer : DisposableObject, IVideoPlayerInterfaceProvider, IVideoPlayer, IDocumentLocking, IVideoPlayerTransportBasic, IVideoPlayerEvents, IVideoControlEvents, IVideoElementEvents, ISectionNavigation, ISectionPlayRange, IVideoPlayerLive, IVideoElementFullscreen
	{
		#region Constructor / Destructor
		#region public constructor
		/// <summary>The public constructor</summary>
		public VideoDocumentPlayer(IVideoComposer videoComposer, ICompositionView compositionView)
		{
			m_videoComposer=videoComposer;
			m_transportBasic=videoComposer;
			m_compositionView=compositionView;
			m_liveVideoNodeMap=new Dictionary<string, ILiveVideoNode>();
			m_virtualComposerPosition=-1;
		}
		#endregion public constructor
		#region DisposeDerived
		/// <summary>Disposes the resource given to the constructor</summary>
		protected override void DisposeDerived()
		{
			// The composer lets go of the drawing document first, before the structures it
			// references are torn down.
			m_videoComposer.SetDrawingDocument(null);
			// Event handlers are detached while m_sectors and m_sections are still filled, because
			// the unregister methods iterate them.
			UnregisterSectorEvents();
			UnregisterSectionEvents();
			UnregisterDocumentEvents();
			if (m_sectors!=null)
			{
				m_sectors.Clear();
				m_sectors=null;
			}
			if (m_sections!=null)
			{
				m_sections.Clear();
				m_sections=null;
			}
			// Disconnect detaches the composer events; it has to run before the composer is
			// disposed.
			if (m_isConnected)
			{
				Disconnect();
			}
			m_videoComposer.Dispose();
			m_videoComposer=null;
			m_transportBasic=null;
		}
		#endregion DisposeDerived
		#endregion Constructor / Destructor
		#region Public

		/// <summary>Gets the current VideoCompositionSection</summary>
		/// <returns>the VideoCompositionSection</returns>
		public VideoCompositionSection GetCurrentVideoCompositionSection()
		{
			return GetVideoCompositionSection(m_currentSectionIndex);
		}
		#endregion Public
		#region Protected
		#region GetVideoCompositionSection
		/// <summary>Returns (the VideoCompositionSection with the specified index or null if sectionIndex is invalid)
		/// </summary>
		/// <param name="sectionIndex">the index to be used</param>
		/// <returns>see Returns</returns>
		protected VideoCompositionSection GetVideoCompositionSection(int sectionIndex)
		{
			if (m_sections==null || sectionIndex<0 || sectionIndex>=m_sections.Count)
				return null;
			else
				return m_sections[sectionIndex];
		}
		#endregion GetVideoCompositionSection
		#endregion Protected
		#region IVideoPlayerInterfaceProvider Members

		#region Events
		/// <summary>Signalizes that the number of sections has changed</summary>
		public event VideoEventHandler SectionCountChanged;
		/// <summary>Signalizes that the duration of a section has changed</summary>
		public event VideoEventHandler SectionDurationChanged;
		/// <summary>Signalizes that the current section has changed through internal modification</summary>
		public event VideoEventHandler CurrentSectionChanged;
		/// <summary>Signalizes that the current sector has changed</summary>
		public event VideoEventHandler CurrentSectorChanged;

		// IVideoPlayerEvents
		/// <summary>Signals that the volume has changed.</summary>
		public event VideoEventHandler VolumeChanged;
		/// <summary>Signals the suggestion that the next document should be preloaded</summary>
		public event VideoEventHandler PreloadNextDocumentSuggested;

		// IVideoControlEvents
		/// <summary>Signals that the timeline has changed.</summary>
		public event VideoEventHandler TimelineChanged;
		/// <summary>Signals that the video position has changed.</summary>
		public event VideoEventHandler VideoPositionChanged;
		/// <summary>Signals that the video duration has changed.</summary>
		public event VideoEventHandler VideoDurationChanged;
		/// <summary>Signals that an invalid video position was requested.</summary>
		public event VideoEventHandler InvalidVideoPositionRequested;
		/// <summary>Signals that a pending position command was issued.</summary>
		public event VideoEventHandler PendingVideoPositionReached;
		/// <summary>Signals that the PlayTo position has been reached.</summary>
		public event VideoEventHandler PlayToVideoPositionReached;
	    /// <summary>Signals that the cue out of a section was reached.</summary>
	    public event VideoEventHandler SectionCueOutReached;

	    // IVideoElementEvents
		/// <summary>Signals that the media is ready for playback.</summary>
		public event VideoEventHandler MediaReady;
		/// <summary>Signals that media was opened.</summary>
		public event VideoEventHandler MediaOpened;
		/// <summary>Signals that the media got invalid somehow.</summary>
		public event VideoExceptionEventHandler MediaFailed;
		/// <summary>Signals that the transport state has changed.</summary>
		public event VideoEventHandler TransportStateChanged;
		/// <summary>Signals that the buffering progress has changed.</summary>
		public event VideoEventHandler BufferingProgressChanged;
		/// <summary>Signals that the download progress has changed.</summary>
		public event VideoEventHandler DownloadProgressChanged;
		#endregion Events

		#region Connect/Disconnect
		/// <summary>Connects to the video player; this must be called before interfaces are used</summary>
		public void Connect()
		{
			ConnectInternal();
		}

		/// <summary>Disconnects from the video player</summary>
		public void Disconnect()
		{
			DisconnectInternal();
		}
		#endregion

		#region IsConnected
		/// <summary>Gets a value indicating whether this instance is connected.</summary>
		/// <value>
		/// 	<c>true</c> if this instance is connected; otherwise, <c>false</c>.
		/// </value>
		public bool IsConnected
		{ get {
				  return m_isConnected;
			  } }
		#endregion

		#region Reset
		private void ResetInternal()
		{
			// Only a connected composer gets the document swapped. It is released before the
			// sections are dropped and set to the (null) document afterwards.
			if (IsConnected)
				m_videoComposer.SetDrawingDocument(null);
			// Events are detached before the lists are replaced, so they are detached from the old
			// sections and sectors.
			UnregisterSectionEvents();
			UnregisterSectorEvents();
			UnregisterDocumentEvents();
			m_document=null;
			// Empty collections replace the old ones instead of null, so lookups and counts after
			// Reset see zero sections.
			m_sections=new List<VideoCompositionSection>();
			m_sectors=new Dictionary<IPresenterItemSector, VideoCompositionSector>();
			m_documentIsTrailer=false;
			m_currentSectionIndex=-1;
			ClearCurrentSector();
			m_drawingDocument=null;
			if (IsConnected)
				m_videoComposer.SetDrawingDocument(m_drawingDocument);
		}

        /// <summary>
        /// Resets this instance.
        /// </summary>
		public void Reset()
		{
			ResetInternal();
			RaiseEvent(SectionCountChanged, this, null);
			RaiseEvent(CurrentSectorChanged, this, null);
		}
		#endregion

		#region SetDocument / PreloadDocument
		/// <summary>Sets the document to be watched</summary>
		/// <param name="document">the document to be watched</param>
		public void SetDocument(IPresenterItemDocument document)
		{
			// Matches that contain a storyboard are rejected. IDirectStoryboard is tested before
			// IStoryboard so a direct storyboard takes its own path.
			if (document is IPresenterItemMatch)
			{
				IPresenterItemMatch match=document as IPresenterItemMatch;
				if (match.IsContainerForStoryboard)
					throw new MediaComponentException("VideoDocumentPlayer.SetDocument: match.IsContainerForStoryboard");
				SetMatch(match);
			}
			else if (document is IDirectStoryboard)
			{
				IDirectStoryboard directStoryboard=document as IDirectStoryboard;
				SetDirectStoryboard(directStoryboard);
			}
			else if (document is Renmevik.Model.Presenter.IStoryboard)
			{
				Renmevik.Model.Presenter.IStoryboard storyboard=document as Renmevik.Model.Presenter.IStoryboard;
				SetStoryboard(storyboard);
			}
			else if (document is ISmartPlaylist)
			{
				ISmartPlaylist playlistBase=document as ISmartPlaylist;
				SetPlaylistBase(playlistBase);
			}
			else
				throw new MediaComponentException("VideoDocumentPlayer.SetDocument: Match or Storyboard or DirectStoryboard expected");
		}

		/// <summary>Preloads a document</summary>
		/// <param name="document">the document to preload from</param>
		public void PreloadDocument(IPresenterItemDocument document)
		{
			if (document is IPresenterItemMatch)
			{
				IPresenterItemMatch match=document as IPresenterItemMatch;
				PreloadMatch(match);
			}
		}
		#endregion SetDocument / PreloadDocument
		#region SetViewConfiguration
		/// <summary>Enables/disables/configures document views</summary>
		/// <param name="sectionIndex">the section index; -1 indicated all sections</param>
		/// <param name="viewConfiguration">the view settings</param>
		public void SetViewConfiguration(int sectionIndex, ViewConfiguration viewConfiguration)
		{
			if (viewConfiguration==null)
				return;
			// A negative index applies the configuration to every section.
			if (sectionIndex<0)
				for (int sectionIndex2=0; sectionIndex2<m_sections.Count; sectionIndex2++)
					GetVideoCompositionSection(sectionIndex2).SetViewConfiguration(viewConfiguration);
			else
				GetVideoCompositionSection(sectionIndex).SetViewConfiguration(viewConfiguration);
			// Frame rate and timeline flags are refreshed because the enabled views may have
			// changed.
			UpdateCompositionFrameRate();
			m_videoComposer.UpdateTimelineObjectFlags();
		}
		#endregion SetViewConfiguration
		#region GetEnabledViewIndex
		/// <summary>Gets the enabled view index.</summary>
		/// <param name="section">the section</param>
		/// <returns>the enabled view index</returns>
		public int GetEnabledViewIndex(IPresenterItemSection section)
		{
			int sectionIndex=GetSectionIndex(section);
			VideoCompositionSection videoCompositionSection=GetVideoCompositionSection(sectionIndex);
			if (videoCompositionSection!=null)
				return videoCompositionSection.GetEnabledSectionViewIndex();
			return -1;
		}
		#endregion
		#region GetCompositionDrawingDocument
		/// <summary>Gets a drawing document for (i.e. its type conforms to) DrawingLib.IDocument</summary>
		/// <param name="clone">true if a clone should be returned; false for the original</param>
		/// <param name="enabledViewIndexForClonedDocument">the enabled view index for the cloned document</param>
		public IDocument GetCompositionDrawingDocument(bool clone, int enabledViewIndexForClonedDocument)
		{
			if (!clone)
				return m_drawingDocument;
			else if (m_drawingDocument==null)
				return null;
			else
				return m_drawingDocument.Clone() as IDocument;
		}

		/// <summary>Gets a view drawing document for (i.e. its type conforms to) DrawingLib.IDocument</summary>
		/// <param name="sector">the sector whose view is required</param>
		/// <param name="viewIndex">the view index</param>
		public IDocument GetCompositionDrawingDocument(IPresenterItemSector sector, int viewIndex)
		{
			IPresenterItemSection section=sector.ParentSection;
			int sectionIndex=GetSectionIndex(section);
			VideoCompositionSection videoCompositionSection=GetVideoCompositionSection(sectionIndex);
			if (videoCompositionSection!=null)
				return videoCompositionSection.GetCompositionDrawingDocument(sector, viewIndex);
			return null;
		}
		#endregion

		#region VideoRepaint
		/// <summary>Calls the video play range update</summary>
		public void RepaintVideo()
		{
			if (IsConnected)
				m_videoComposer.RepaintVideo();
		}
		#endregion

		#region ProgressiveDownloadManager
		/// <summary>
		/// Gets the IProgressiveDownloadManager  
		/// </summary>
		/// <param name="section">the section</param>
		/// <returns>the IProgressiveDownloadManager or null if it cannot be found</returns>
		public IProgressiveDownloadManager GetProgressiveDownloadManager(IPresenterItemSection section)
		{
			int sectionIndex=GetSectionIndex(section);
			VideoCompositionScene videoCompositionScene=GetVideoCompositionSection(sectionIndex) as VideoCompositionScene;
			if (videoCompositionScene!=null)
				return m_videoComposer.GetProgressiveDownloadManager(videoCompositionScene.DefaultVideoNodeId);
			return null;
		}
		#endregion ProgressiveDownloadManager

		#region LockDocument
		/// <summary>
		/// Locks an object (i.e. marks it as modified
		/// </summary>
		/// <param name="obj">the object</param>
		public void LockDocument(IObjectBase obj)
		{
			m_videoComposer.LockDocument(obj);
		}

		/// <summary>
		/// Unlocks an object (i.e. resets the modified flag
		/// </summary>
		/// <param name="obj">the object</param>
		public void UnlockDocument(IObjectBase obj)
		{
			m_videoComposer.UnlockDocument(obj);
		}
		#endregion

		#region IVideoElementFullscreen Members
		/// <summary>Indicates whether the video element is in fullscreen mode (i.e. occupies the entire
		/// browser canvas)
		/// </summary>
		public bool IsVideoElementFullscreen
		{
			get
			{
				return m_videoComposer.IsVideoElementFullscreen;
			}
		}

		/// <summary>Occurs when fullscreen mode of video element shass changed.</summary>
		public event VideoElementFullscreenChangedHandler VideoElementFullscreenChanged;
		#endregion

		#region Internal Connect
		/// <summary>Connects to the video player; this must be called before interfaces are used</summary>
		public virtual void ConnectInternal()
        {
			m_videoComposer.VolumeChanged+=new VideoEventHandler(m_videoComposer_VolumeChanged);
			m_videoComposer.PreloadNextDocumentSuggested+=new VideoEventHandler(m_videoComposer_PreloadNextDocumentSuggested);
			m_videoComposer.TimelineChanged+=new VideoEventHandler(m_videoComposer_TimelineChanged);
			m_videoComposer.VideoPositionChanged+=new VideoEventHandler(m_videoComposer_VideoPositionChanged);
			m_videoComposer.VideoDurationChanged+=new VideoEventHandler(m_videoComposer_VideoDurationChanged);
			m_videoComposer.InvalidVideoPositionRequested+=new VideoEventHandler(m_videoComposer_InvalidVideoPositionRequested);
			m_videoComposer.PendingVideoPositionReached+=new VideoEventHandler(m_videoComposer_PendingVideoPositionReached);
			m_videoComposer.PlayToVideoPositionReached+=new VideoEventHandler(m_videoComposer_PlayToVideoPositionReached);
            m_videoComposer.SectionCueOutReached += new VideoEventHandler(m_videoComposer_SectionCueOutReached);
            m_videoComposer.MediaReady+=new VideoEventHandler(m_videoComposer_MediaReady);
			m_videoComposer.MediaOpened+=new VideoEventHandler(m_videoComposer_MediaOpened);
			m_videoComposer.MediaFailed+=new VideoExceptionEventHandler(m_videoComposer_MediaFailed);
			m_videoComposer.TransportStateChanged+=new VideoEventHandler(m_videoComposer_TransportStateChanged);
			m_videoComposer.BufferingProgressChanged+=new VideoEventHandler(m_videoComposer_BufferingProgressChanged);
			m_videoComposer.DownloadProgressChanged+=new VideoEventHandler(m_videoComposer_DownloadProgressChanged);
			m_videoComposer.SectionBoundaryCrossed+=new SectionBoundaryCrossedHandler(m_videoComposer_SectionBoundaryCrossed);
			m_videoComposer.TimelineObjectChanged+=new TimelineObjectChangedHandler(m_videoComposer_TimelineObjectChanged);
			m_videoComposer.VideoElementFullscreenChanged+=new VideoElementFullscreenChangedHandler(m_videoComposer_VideoElementFullscreenChanged);
			// The view box handler keeps scene frames in step with the composition view. It is
			// detached again in DisconnectInternal.
			m_compositionView.ViewBoxManager.ViewBox0Changed+=new ViewBoxManagerChangedHandler(ViewBoxManager_ViewBox0Changed);
			m_isConnected=true;
		}

		/// <summary>Disconnects from the video player</summary>
		public virtual void DisconnectInternal()
        {
			// The flag is cleared before detaching, so properties already report the disconnected
			// defaults during teardown. Removing a freshly created delegate works because
			// delegates compare equal by target and method.
			m_isConnected=false;
			m_videoComposer.VolumeChanged-=new VideoEventHandler(m_videoComposer_VolumeChanged);
			m_videoComposer.PreloadNextDocumentSuggested-=new VideoEventHandler(m_videoComposer_PreloadNextDocumentSuggested);
			m_videoComposer.TimelineChanged-=new VideoEventHandler(m_videoComposer_TimelineChanged);
			m_videoComposer.VideoPositionChanged-=new VideoEventHandler(m_videoComposer_VideoPositionChanged);
			m_videoComposer.VideoDurationChanged-=new VideoEventHandler(m_videoComposer_VideoDurationChanged);
			m_videoComposer.InvalidVideoPositionRequested-=new VideoEventHandler(m_videoComposer_InvalidVideoPositionRequested);
			m_videoComposer.PendingVideoPositionReached-=new VideoEventHandler(m_videoComposer_PendingVideoPositionReached);
			m_videoComposer.PlayToVideoPositionReached-=new VideoEventHandler(m_videoComposer_PlayToVideoPositionReached);
            m_videoComposer.SectionCueOutReached -= new VideoEventHandler(m_videoComposer_SectionCueOutReached);
            m_videoComposer.MediaReady-=new VideoEventHandler(m_videoComposer_MediaReady);
			m_videoComposer.MediaOpened-=new VideoEventHandler(m_videoComposer_MediaOpened);
			m_videoComposer.MediaFailed-=new VideoExceptionEventHandler(m_videoComposer_MediaFailed);
			m_videoComposer.TransportStateChanged-=new VideoEventHandler(m_videoComposer_TransportStateChanged);
			m_videoComposer.BufferingProgressChanged-=new VideoEventHandler(m_videoComposer_BufferingProgressChanged);
			m_videoComposer.DownloadProgressChanged-=new VideoEventHandler(m_videoComposer_DownloadProgressChanged);
			m_videoComposer.SectionBoundaryCrossed-=new SectionBoundaryCrossedHandler(m_videoComposer_SectionBoundaryCrossed);
			m_videoComposer.TimelineObjectChanged-=new TimelineObjectChangedHandler(m_videoComposer_TimelineObjectChanged);
			m_videoComposer.VideoElementFullscreenChanged-=new VideoElementFullscreenChangedHandler(m_videoComposer_VideoElementFullscreenChanged);
			m_compositionView.ViewBoxManager.ViewBox0Changed-=new ViewBoxManagerChangedHandler(ViewBoxManager_ViewBox0Changed);
		}
		#endregion Internal Connect
		#region PublicInterfaces
		/// <summary>
		/// Gets video player interface 
		/// </summary>
		/// <value>the interface</value>
		public virtual IVideoPlayer VideoPlayer		{ get { return this; } }
		/// <summary>
		/// Gets video player settings interface 
		/// </summary>
		/// <value>the interface</value>
		public virtual IVideoPlayerSettings VideoPlayerSettings		{ get { return m_videoComposer; } }
		/// <summary>
		/// Gets video player capabilities interface 
		/// </summary>
		/// <value>the interface</value>
		public virtual IVideoPlayerCapabilities VideoPlayerCapabilities	{ get { return m_videoComposer; } }
		/// <summary>
		/// Gets video player transport basic interface 
		/// </summary>
		/// <value>the interface</value>
		public virtual IVideoPlayerTransportBasic VideoPlayerTransportBasic	{ get { return this; } }
		/// <summary>
		/// Gets video player audio playback interface 
		/// </summary>
		/// <value>the interface</value>
		public virtual IAudioPlayback AudioPlayback { get { return m_videoComposer; } }
		/// <summary>
		/// Gets video player events interface 
		/// </summary>
		/// <value>the interface</value>
		public virtual IVideoPlayerEvents VideoPlayerEvents { get { return this; } }
		/// <summary>
		/// Gets section navigation interface 
		/// </summary>
		/// <value>the interface</value>
		public virtual ISectionNavigation SectionNavigation { get { return this; } }
		/// <summary>
		/// Gets section play range interface 
		/// </summary>
		/// <value>the interface</value>
		public virtual ISectionPlayRange SectionPlayRange { get { return this; } }
		/// <summary>
		/// Gets video element fullscreen interface 
		/// </summary>
		/// <value>the interface</value>
		public virtual IVideoElementFullscreen VideoElementFullscreen { get { return this; } }
		#endregion
		#region Internal Members
		/// <summary>Returns the IVideoComposer associated with this class</summary>
		protected IVideoComposer VideoComposer
		{ get { return m_videoComposer;
		} }
		#endregion Internal Members

		#endregion IVideoPlayerInterfaceProvider Members

		#region IVideoPlayerTransportBasic Members

		#region ReadOnlyProperties
		#region TransportState
		/// <summary>Gets a value indicating the current state of the video player (Playing, Paused etc.)</summary>
		/// <value>the transport state</value>
		public TransportState TransportState
		{ get {
				if (IsConnected)
					return m_transportBasic.TransportState;
				else
					return TransportState.Unknown;
			  }
		}
		#endregion
		#region LastPlayPauseState
		/// <summary>Gets  the last play/pause state</summary>
		/// <value>the state</value>
		public TransportState LastPlayPauseState
		{ get {
				if (IsConnected)
					return m_transportBasic.LastPlayPauseState;
				else
					return TransportState.Paused;
			  }
		}
		#endregion
		#region PreviewSource
		/// <summary>Gets a value indicating whether preview pictures are used</summary>
		/// <value>the source</value>
		public PreviewSource PreviewSource
		{ get {
				if (IsConnected)
					return m_transportBasic.PreviewSource;
				else
					return PreviewSource.MainMedia;
			  }
		}
		#endregion
		#region VideoPosition
		/// <summary>Gets the position within the current section</summary>
		/// <value>the position</value>
		public long VideoPosition
		{ get {
				if (IsConnected)
				{
					VideoCompositionSection videoCompositionSection=GetCurrentVideoCompositionSection();
					long videoPosition=0;
					if (videoCompositionSection!=null)
						videoPosition=ComposerPosition-videoCompositionSection.Start;
					return videoPosition;
				}
				else
					return 0;
			} }
		#endregion
		#region ComposerPosition
		/// <summary>Gets  the position within the composition</summary>
		/// <value>the position</value>
		public long ComposerPosition
		{ get { 
				if (IsConnected)
				{
					// Return m_virtualComposerPosition if it is valid
					if (m_virtualComposerPosition>=0)
						return m_virtualComposerPosition;
					else
						return m_videoComposer.ComposerPosition;
				}
				else
					return 0;
			} }
		#endregion
		#region ComposerFieldPosition
		/// <summary>Gets the position within the composition (in fields)</summary>
		/// <value>the position</value>
		public long ComposerFieldPosition
		{ get {
				if (IsConnected)
				{
					// Return m_virtualComposerPosition if it is valid
					if (m_virtualComposerPosition>=0)
						return m_virtualComposerPosition;
					else
						return m_videoComposer.ComposerFieldPosition;
				}
				else
					return 0;
			} }
		#endregion
		#region SmartVideoPosition
		/// <summary>
		/// The position for direct (user-action-dependent) updates of timeline
		/// </summary>
		public long SmartVideoPosition
		{
			get
			{ 
				return VideoPosition;
			}
		}
		#endregion
		#region VideoDuration
		/// <summary>Gets the duration of the current media</summary>
		/// <value>the duration</value>
		public long VideoDuration
		{  get {
				 if (IsConnected)
					 return m_transportBasic.VideoDuration;
				 else
					 return 0;
			   }
		}
		#endregion
		#region CompositionDuration
		/// <summary>Gets the duration of all sections</summary>
		/// <value>the duration</value>
		public long CompositionDuration
		{ get {
				if (IsConnected)
					return m_transportBasic.CompositionDuration;
				else
					return 0;
			  }
		}
		#endregion
		#endregion
		#region PlaybackRate
		/// <summary>Gets or sets the playback rate.</summary>
		public double PlaybackRate
		{ get {
				return m_transportBasic.PlaybackRate;
			  }
			set {
				m_transportBasic.PlaybackRate=value;
			} }
		#endregion
		#region HasPendingVideoPosition
		/// <summary>Gets a value indicating whether the video has pending position update</summary>
		/// <value><c>true</c> if this instance has pending position; otherwise, <c>false</c>.</value>
		public bool HasPendingVideoPosition
		{ get {
				return (IsConnected && m_transportBasic.HasPendingVideoPosition);
			} }
		#endregion
		#region BufferingProgress
		/// <summary>Gets a buffering progress index [0.0f,1.0f]</summary>
		/// <value>the progress index</value>
		public double BufferingProgress
		{ get {
				if (IsConnected)
					return m_transportBasic.BufferingProgress;
				else
					return 0;
			} }
		#endregion
		#region DownloadProgress
		/// <summary>Gets a download progress index [0.0f,1.0f]</summary>
		/// <value>the progress index</value>
		public double DownloadProgress
		{ get {
				if (IsConnected)
					return m_transportBasic.DownloadProgress;
				else
					return 0;
			  }
		}
		#endregion


		#endregion

		#region IVideoPlayerTransportBasicReady Members

		#region ReadOnlyProperties
		#region IsReady
		/// <summary>Indicates whether the video content is ready for playback</summary>
		/// <value><c>true</c> if this instance is ready; otherwise, <c>false</c>.</value>
		public bool IsReady
		{ get {
				return IsConnected && m_transportBasic.IsReady;
			  }
		}
		#endregion

		#region CanPlay
		/// <summary>
		/// Indicates whether the Play() function is enabled
		/// </summary>
		/// <value><c>true</c> if this instance can play; otherwise, <c>false</c>.</value>
		public bool CanPlay
		{ get {
				return IsConnected && m_transportBasic.CanPlay;
			} }
		#endregion
		#region CanPause
		/// <summary>
		/// Indicates whether the Pause() function is enabled
		/// </summary>
		/// <value><c>true</c> if this instance can pause; otherwise, <c>false</c>.</value>
		public bool CanPause
		{ get {
				return IsConnected && m_transportBasic.CanPause;
			} }
		#endregion

		#region CanTogglePlayPause
		/// <summary>
		/// Indicates whether the TogglePlayPause() function is enabled
		/// </summary>
		/// <value><c>true</c> if this instance can play or pause; otherwise, <c>false</c>.</value>
		public bool CanTogglePlayPause
		{ get {
				return IsConnected && m_transportBasic.CanTogglePlayPause;
			} }
		#endregion

		#region CanStop
		/// <summary>
		/// Indicates whether the Stop() function is enabled
		/// </summary>
		/// <value><c>true</c> if this instance can stop; otherwise, <c>false</c>.</value>
		public bool CanStop
		{ get {
				return IsConnected && m_transportBasic.CanStop;
			} }
		#endregion

		#region CanStepFrames
		/// <summary>
		/// Indicates whether the StepFrames(int nFrames) function is enabled
		/// </summary>
		/// <value><c>true</c> if this instance can step frames; otherwise, <c>false</c>.</value>
		public bool CanStepFrames(int nFrames)
		{
			return IsConnected && m_transportBasic.CanStepFrames(nFrames);
		}
		#endregion
		#endregion

		#region Edit Methods
		#region Play
		/// <summary>Starts playback at the current position</summary>
		public void Play()
		{
			if (IsConnected)
			{
				// Playback is refused while a virtual position is active, because the composer is
				// not actually at that position.
				if (m_virtualComposerPosition>=0)
					throw new NotSupportedException();
				else
					m_transportBasic.Play();
			}
		}
		#endregion

		#region PlayTo
		/// <summary>
		/// Starts playback at the current position and ends who reaching the specified position.
		/// </summary>
		/// <param name="playToComposerPosition">The composer position at which playback ends.</param>
		public void PlayTo(long playToComposerPosition)
		{
			if (IsConnected)
			{
				if (m_virtualComposerPosition>=0)
					throw new NotSupportedException();
				else
					m_transportBasic.PlayTo(playToComposerPosition);
			}
		}
		#endregion
	

		#region Pause
		/// <summary>Pauses playback</summary>
		public void Pause()
		{
			if (IsConnected)
				m_transportBasic.Pause();
		}
		#endregion

		#region TogglePlayPause
		/// <summary>Plays or pauses playback</summary>
		public void TogglePlayPause()
		{
			if (IsConnected)
			{
				// Pausing remains allowed with a virtual position; only a toggle that would start
				// playback is refused.
				if (TransportState!=TransportState.Playing && m_virtualComposerPosition>=0)
					throw new NotSupportedException();
				else
					m_transportBasic.TogglePlayPause();
			}
		}
		#endregion

		#region Stop
		/// <summary>Stops playback and sets the section start position</summary>
		public void Stop()
		{
			if (IsConnected)
			{
				// Get section start via GetCurrentVideoCompositionSection.Start
				VideoCompositionSection videoCompositionSection=GetCurrentVideoCompositionSection();
				if (videoCompositionSection!=null)
				{
					long sectionStart=videoCompositionSection.Start;

					// Calculate playRangeStart
					if (m_videoComposer.IsPlayRangeValid)
					{
						long playRangeStart=0;
						long playRangeEnd=0;
						m_videoComposer.GetPlayRange(ref playRangeStart, ref playRangeEnd);
						sectionStart=playRangeStart;
					}

					m_transportBasic.Stop(sectionStart);
				}
				else
					m_transportBasic.Stop(0);
			}
		}
		#endregion

		#region StepFrames
		/// <summary>Steps field-by-Field.</summary>
		/// <param name="nFrames">the number of fields; positive values for forward, negative for backward stepping</param>
		/// <param name="positioningMode">the positioning mode</param>
		public void StepFrames(int nFrames, PositioningMode positioningMode)
		{
			if (IsConnected)
				m_transportBasic.StepFrames(nFrames, positioningMode);
		}
		#endregion
		#endregion

		#region SetVideoPosition
		/// <summary>Sets the position of the playback cursor (relative to the current section)
		/// 
		/// If newPlayMode==PlayMode.SetPlay slight mismatches between current position and 
		/// requested position are ignored 
		/// 
		/// If newPlayMode==PlayMode.SetPlayNoMismatchCheck the requested position is always considered
		/// correct
		/// 
		/// </summary>
		/// <param name="videoPosition">the position to use</param>
		/// <param name="newPlayMode">the new play mode to use</param>
		/// <param name="positioningMode">the new positioning mode to use</param>
		/// <param name="vprm">specifies the positioning mode</param>
		/// <returns>true if the position has been set successfully; false otherwise - use the request queue then</returns>
		public bool SetVideoPosition(long videoPosition, SetPositionPlayMode newPlayMode, PositioningMode positioningMode, VideoPositionRoundingMode vprm)
		{
			if (IsConnected)
			{
				// If no current video is available we should ask for a pending position rather than
				// taking start==0, end==0 for granted and calling ourself an error
				VideoCompositionSection videoCompositionSection=GetCurrentVideoCompositionSection();
				long composerPosition=videoPosition;
				if (videoCompositionSection!=null)
					composerPosition=videoCompositionSection.Start+videoPosition;

				// Use m_virtualComposerPosition if it is valid
				if (m_virtualComposerPosition>=0)
				{
					SetVirtualComposerPosition(composerPosition);
					// This is just a virtual position setting, so don't try to set the position in the real composition timeline
					return true;
				}
				else
					return m_transportBasic.SetVideoPosition(composerPosition, newPlayMode, positioningMode, vprm);
			}
			else
				return false;
		}
		#endregion

		#region RoundVideoPosition
		/// <summary>Rounds the specified position according to the rounding mode</summary>
		/// <param name="videoPosition">the position</param>
		/// <param name="vprm">the rounding mode</param>
		/// <returns>the rounded position</returns>
		public long RoundVideoPosition(long videoPosition, VideoPositionRoundingMode vprm)
		{
			if (IsConnected)
				return m_transportBasic.RoundVideoPosition(videoPosition, vprm);
			else
				return videoPosition;
		}
		#endregion RoundVideoPosition

		#region GetFieldIndex
		/// <summary>Returns the index of the field at which the specified position is located</summary>
		/// <param name="videoPosition">the position</param>
		/// <param name="vprm">the rounding mode</param>
		/// <returns>the index</returns>
		public long GetFieldIndex(long videoPosition, VideoPositionRoundingMode vprm)
		{
			if (IsConnected)
				return m_transportBasic.GetFieldIndex(videoPosition, vprm);
			else
				return -1;
		}
		#endregion GetFieldIndex

		#endregion

		#region ISectionNavigation Members
		#region ### IsSingleSectionMode
		/// <summary>
		/// Gets or sets a value indicating whether the horizontal section navigation 
		/// is restricted to just one section. This is intedend for session playback
		/// without adjacent playback, when just visualizing a dating in a session.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is single section mode; otherwise, <c>false</c>.
		/// </value>
		public bool IsSingleSectionMode
		{
			get
			{
				return m_isSingleSectionMode;
			}
			set
			{
				m_isSingleSectionMode = value;
			}
		}
		#endregion
		#region IsSingleSectorMode
		/// <summary>
		/// Gets or sets a value indicating whether the horizontal sector navigation
		/// is restricted to just one sector. This is intedend for a timeline that only
		/// shows a specific sector of a specific section.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is single sector mode; otherwise, <c>false</c>.
		/// </value>
		public bool IsSingleSectorMode
		{
			get
			{
				return m_isSingleSectorMode;
			}
			set
			{
				m_isSingleSectorMode = value;
			}
		}
		#endregion

		#region ### SectorNavigationFilter
		/// <summary>
		/// Gets or sets the sector navigation filter. 
		/// </summary>
		/// <value>The sector navigation filter.</value>
		public ISectorNavigationFilter SectorNavigationFilter
		{
			get
			{
				return m_sectorNavigationFilter;
			}
			set
			{
				m_sectorNavigationFilter = value;
			}
		}
		#endregion

		#region GetCurrentSectionIndex
		/// <summary>Gets the current section index</summary>
		/// <returns>the index</returns>
		public int GetCurrentSectionIndex()
		{
			return m_currentSectionIndex;
		}
		#endregion
		#region GetNextSection
		/// <summary>Returns the next section or null</summary>
		public IPresenterItemSection GetNextSection()
		{
			return GetSection(m_currentSectionIndex+1);
		}
		#endregion
		#region GetPrevSection
		/// <summary>Returns the prev section or null</summary>
		public IPresenterItemSection GetPrevSection()
		{
			return GetSection(m_currentSectionIndex-1);
		}
		#endregion

		#region GetCurrentSector
		/// <summary>
		/// Gets the current sector
		/// </summary>
		/// <returns>the current sector or null</returns>
		public IPresenterItemSector GetCurrentSector()
		{
			return m_currentSector;
		}
		#endregion
		#region ClearCurrentSector
		/// <summary>Clears the current sector</summary>
		public void ClearCurrentSector()
		{
			// Clearing the sector also removes its marker from the composer, so the two stay in
			// step.
			m_currentSector=null;
			m_videoComposer.SpecialPosition=long.MinValue;
		}
		#endregion
		#region GetAutoCurrentSector
		/// <summary>Returns the current sector which is closests to the specified position</summary>
		public IPresenterItemSector GetAutoCurrentSector()
		{
			if (GetSectionCount() == 0)
				return null;
			long videoPosition=this.VideoPosition;
			// Rounding forward to a frame boundary keeps a position a fraction before a cue-in
			// from missing that sector.
			long roundedVideoPosition=this.RoundVideoPosition(videoPosition, VideoPositionRoundingMode.Forward);
			long maxTolerance=0;
			// While playing, the position runs ahead between updates, so sectors are treated as at
			// least 100 ms long. When paused, the one-frame minimum applies.
			if (this.TransportState==TransportState.Playing)
				maxTolerance=TimeConversion.SecondsToReferenceTime(0.1);
			return GetSectorFromVideoPosition(GetCurrentSectionIndex(), roundedVideoPosition, false, maxTolerance);
		}
		#endregion

		#region CanGotoFirstSection
		/// <summary>
		/// Indicates whether GotoFirstSection() can be called
		/// </summary>
		public bool CanGotoFirstSection
		{
			get
			{
				int sectionCount=GetSectionCount();
				// Single section mode disables all section navigation.
				bool canGotoFirstSection=(!IsSingleSectionMode && sectionCount>0);
				return canGotoFirstSection;
			}
		}
		#endregion
		#region CanGotoNextSection
		/// <summary>
		/// Indicates whether GotoNextSection() can be called
		/// </summary>
		public bool CanGotoNextSection
		{
			get
			{
				int sectionCount=GetSectionCount();
				// Next requires a current index below the last one. With index -1 this allows
				// moving to section 0.
				bool canGotoNextSection=(!IsSingleSectionMode && sectionCount>0 && (m_currentSectionIndex<sectionCount-1));
				return canGotoNextSection;
			}
		}
		#endregion
		#region CanGotoPrevSection
		/// <summary>
		/// Indicates whether GotoPrevSection() can be called
		/// </summary>
		public bool CanGotoPrevSection
		{
			get
			{
				int sectionCount=GetSectionCount();
				bool canGotoPrevSection=(!IsSingleSectionMode && sectionCount>0 && (m_currentSectionIndex>0));
				return canGotoPrevSection;
			}
		}
		#endregion

		#region GotoSection
		/// <summary>
		/// Goes to the specified section and goes to the specified video position.
		/// In single section mode this is only effective if the current section is also the specified section.
		/// </summary>
		/// <param name="section">the section</param>
		/// <param name="videoPosition">the video position</param>
		/// <param name="bPlay">true if the playback should be started; false otherwise</param>
		/// <param name="positioningMode">specifies the positioning mode</param>
		/// <returns>true in success (false indicated that the operation was ignored theh i.e. GotoSection in 
		/// single section mode)</returns>
		public bool GotoSection(IPresenterItemSection section, long videoPosition, bool bPlay, PositioningMode positioningMode)
		{
			int sectionIndex=GetSectionIndex(section);
			if (sectionIndex>=0)
			{
				// Unknown sections return false without changing anything.
				SetCurrentSection(sectionIndex, videoPosition, bPlay, positioningMode, VideoPositionRoundingMode.Nearest);
				return true;
			}
			else
				return false;
		}

		/// <summary>
		/// Goes to the specified section and goes to the specified video position.
		/// In single section mode this is only effective if the current section is also the specified section.
		/// </summary>
		/// <param name="section">the section</param>
		/// <param name="bPlay">true if the playback should be started; false otherwise</param>
		/// <param name="positioningMode">specifies the positioning mode</param>
		/// <returns>true in success (false indicated that the operation was ignored theh i.e. GotoSection in 
		/// single section mode)</returns>
		public bool GotoSection(IPresenterItemSection section, bool bPlay, PositioningMode positioningMode)
		{
			int sectionIndex=GetSectionIndex(section);
			if (sectionIndex>=0)
			{
				SetCurrentSection(sectionIndex, Cue.CueIn, bPlay, positioningMode, VideoPositionRoundingMode.Nearest);
				return true;
			}
			else
				return false;
		}
		#endregion

		#region GotoFirstSection
		/// <summary>
		/// Goes to first section and goes to the first video position.
		/// This is only effective if current section != first section and the CanGotoFirstSection property is true.
		/// </summary>
		/// <param name="bPlay">true if the playback should be started; false otherwise</param>
		public void GotoFirstSection(bool bPlay)
		{
			if (!CanGotoFirstSection)
				return;
			SetCurrentSection(0, Cue.CueIn, bPlay, PositioningMode.Exact, VideoPositionRoundingMode.Nearest);
		}
		#endregion
		#region GotoNextSection
		/// <summary>
		/// Goes to next section and goes to the first video position.
		/// This is only effective if current section != next section and the CanGotoNextSection property is true.
		/// </summary>
		/// <param name="bPlay">true if the playback should be started; false otherwise</param>
		public void GotoNextSection(bool bPlay)
		{
			if (!CanGotoNextSection)
				return;
			SetCurrentSection(m_currentSectionIndex+1, Cue.CueIn, bPlay, PositioningMode.Exact, VideoPositionRoundingMode.Nearest);
		}
		#endregion
		#region GotoPrevSection
		/// <summary>
		/// Goes to prev section and goes to the first video position.
		/// This is only effective if current section != prev section and the CanGotoPrevSection property is true.
		/// </summary>
		/// <param name="bPlay">true if the playback should be started; false otherwise</param>
		public void GotoPrevSection(bool bPlay)
		{
			if (!CanGotoPrevSection)
				return;
			SetCurrentSection(m_currentSectionIndex-1, Cue.CueIn, bPlay, PositioningMode.Exact, VideoPositionRoundingMode.Nearest);
		}
		#endregion
		#region GotoSector
		/// <summary>Goes to the specified sector, making the corresponding section current
		/// and moving to the position requested by the sector's start position</summary>
		/// <param name="sector">the sector to navigate to or null to clear the current sector</param>
		/// <param name="bPlay"><c>true</c> if playing should be started.</param>
		/// <param name="bNavigate">true if the player should be notified; false otherwise</param>
		/// <param name="bSetPosition">if <c>true</c> set position to sector CueIn</param>
		/// <returns>true on success</returns>
		public bool GotoSector(IPresenterItemSector sector, bool bPlay, bool bNavigate, bool bSetPosition)
		{
			// A null sector clears the current sector and returns false. It does not navigate.
			if (sector==null)
			{
				ClearCurrentSector();
				return false;
			}
			Logger.Log("VDP.GotoSector "+sector.CueIn.ToString());
			int sectionIndex=GetSectionIndex(sector.ParentSection);
			// Entering another section first repositions at the sector's cue-in through
			// SetCurrentSection. So the sector is then set without navigating again (bNavigate
			// false). Within the current section, the caller's flags decide.
			if (sectionIndex!=m_currentSectionIndex)
			{
				SetCurrentSection(sectionIndex, sector.CueIn, bPlay, PositioningMode.Exact, VideoPositionRoundingMode.None);
				SetCurrentSector(sector, bPlay, false, true);
			}
			else
				SetCurrentSector(sector, bPlay, bNavigate, bSetPosition);
			return true;
		}
		#endregion
		#region GetCurrentSector
		/// <summary>
		/// Gets the current sector considering the specified filter
		/// </summary>
		/// <returns>the current sector or null</returns>
		public IPresenterItemSector GetCurrentSector(ISectorNavigationFilter sectorNavigationFilter)
		{
			if (m_currentSector!=null && IsSectorAccepted(m_currentSector, sectorNavigationFilter))
				return m_currentSector;
			return null;
		}
		#endregion
		#region GetFirstSector
		/// <summary>Returns the first sector in the current section or null</summary>
		public IPresenterItemSector GetFirstSector(bool bCurrentSectionOnly, ISectorNavigationFilter sectorNavigationFilter)
		{
			return GetFirstSectorInternal(m_currentSectionIndex, bCurrentSectionOnly, sectorNavigationFilter);
		}
		#endregion GetFirstSector

		#region GetNextSector
		/// <summary>Returns the next sector or null</summary>
		public IPresenterItemSector GetNextSector(bool bCurrentSectionOnly, ISectorNavigationFilter sectorNavigationFilter)
		{
			// Navigation starts from the current sector when there is one. Otherwise it starts
			// from the section-relative position.
			return GetNextSectorInternal(m_currentSectionIndex, ProtectedVideoPlayerTransportBasic.VideoPosition, m_currentSector, bCurrentSectionOnly, false, sectorNavigationFilter);
		}

		/// <summary>Returns the next sector or null</summary>
		public IPresenterItemSector GetNextSector(int sectionIndex, long videoPosition, bool bCurrentSectionOnly, ISectorNavigationFilter sectorNavigationFilter)
		{
			return GetNextSectorInternal(sectionIndex, videoPosition, null, bCurrentSectionOnly, false, sectorNavigationFilter);
		}
		#endregion GetNextSector

		#region GetPrevSector
		/// <summary>Returns the prev sector or null</summary>
		public IPresenterItemSector GetPrevSector(bool bCurrentSectionOnly, ISectorNavigationFilter sectorNavigationFilter)
		{
			return GetPrevSectorInternal(m_currentSectionIndex, ProtectedVideoPlayerTransportBasic.VideoPosition, m_currentSector, bCurrentSectionOnly, false, sectorNavigationFilter);
		}

		/// <summary>Returns the prev sector or null</summary>
		public IPresenterItemSector GetPrevSector(int sectionIndex, long videoPosition, bool bCurrentSectionOnly, ISectorNavigationFilter sectorNavigationFilter)
		{
			return GetPrevSectorInternal(sectionIndex, videoPosition, null, bCurrentSectionOnly, false, sectorNavigationFilter);
		}
		#endregion GetPrevSector

		#region GetSectionStart
		/// <summary>Returns the beginning of the specified section on the composition timeline (or long.MinValue if the
		/// section does not exist)
		/// </summary>
		/// <param name="section"></param>
		public long GetSectionStart(IPresenterItemSection section)
		{
			int sectionIndex=GetSectionIndex(section);
			VideoCompositionSection videoCompositionSection=GetVideoCompositionSection(sectionIndex);
			if (videoCompositionSection!=null)
				return videoCompositionSection.Start;
			else
				return long.MinValue;
		}
		#endregion GetSectionStart

		#region GetSectionEnd
		/// <summary>Returns the end of the specified section on the composition timeline (or long.MaxValue if the
		/// section does not exist)
		/// </summary>
		/// <param name="section"></param>
		public long GetSectionEnd(IPresenterItemSection section)
		{
			int sectionIndex=GetSectionIndex(section);
			VideoCompositionSection videoCompositionSection=GetVideoCompositionSection(sectionIndex);
			if (videoCompositionSection!=null)
				return videoCompositionSection.End;
			else
				return long.MaxValue;
		}
		#endregion GetSectionEnd

		#region GetSectionIndex
		/// <summary>
		/// Returns the section index which contains the specified composition position or -1.
		/// </summary>
		public int GetSectionIndex(long composerPosition)
		{
			return GetSectionIndexFromComposerPosition(composerPosition);
		}
		#endregion

		#region Private SetCurrentSection/SetCurrentSector
		/// <summary>
		/// Goes to the specified video position within a specific section. The section by definition is the current section after this operation. 
		/// </summary>
		/// <param name="sectionIndex"></param>
		/// <param name="videoPosition">the video position</param>
		/// <param name="bPlay">true if the playback should be started; false otherwise</param>
		/// <param name="positioningMode">specifies the positioning mode</param>
		/// <param name="vprm">the rounding mode</param>
		protected void SetCurrentSection(int sectionIndex, long videoPosition, bool bPlay, PositioningMode positioningMode, VideoPositionRoundingMode vprm)
		{
			if (!IsConnected)
				return;
			Logger.Log(String.Format("===================================== VDP.SetCurrentSection: sectionIndex={0} pos={1} bPlay={2}", sectionIndex, videoPosition, bPlay));

			VideoCompositionSection videoCompositionSection=GetVideoCompositionSection(sectionIndex);
			if (videoCompositionSection!=null)
			{
				// Cue.CueIn is a marker value that means the start of the section's play range.
				if (videoPosition==Cue.CueIn)
					videoPosition=videoCompositionSection.CueIn;

				// Section-relative positions are measured from the section's CueIn, not from 0.
				// For example, with Start 1000, CueIn 200 and videoPosition 500, the composer
				// position is 1300.
				long composerPosition=videoCompositionSection.Start+(videoPosition-videoCompositionSection.Section.CueIn);

				// Pausing before repositioning avoids playback running on from the old position
				// while the new one is being set.
				if (!bPlay)
				{
					Logger.Log("VDP.SetCurrentSection: calling Pause()");
					ProtectedVideoPlayerTransportBasic.Pause();
				}

				if (IsConnected)
				{
					// Complete the stepping range considering the section range
					if (videoCompositionSection.IsSteppingRangeValid)
					{
						// The stepping range is translated to composer time with the same offset
						// as positions. With Start 1000, CueIn 200 and a stepping range of
						// 300-400, the composer range is 1300-1400.
						long steppingCueIn=videoCompositionSection.Start+(videoCompositionSection.SteppingCueIn-videoCompositionSection.Section.CueIn);
						long steppingCueOut=videoCompositionSection.Start+(videoCompositionSection.SteppingCueOut-videoCompositionSection.Section.CueIn);
						m_videoComposer.SetSteppingRange(steppingCueIn, steppingCueOut);
					}
					else
					{
						long sectionDuration=videoCompositionSection.Section.CueOut-videoCompositionSection.Section.CueIn;
						// Without an explicit stepping range, stepping stops
						// m_minOffsetFromSectionEnd before the section end. The result is never
						// before Start. For example, Start 1000, duration 500 and offset 40 give
						// 1460; an offset of 600 would give 1000.
						long sectionEnd=videoCompositionSection.Start+sectionDuration-m_minOffsetFromSectionEnd;
						if (sectionEnd<videoCompositionSection.Start)
							sectionEnd=videoCompositionSection.Start;
						m_videoComposer.SetSteppingRange(videoCompositionSection.Start, sectionEnd);
					}

					Logger.Log("VDP.SetCurrentSection: m_videoComposer.SetVideoPosition "+composerPosition.ToString());
					SetPositionPlayMode newPlayMode=bPlay?SetPositionPlayMode.SetPlay:SetPositionPlayMode.SetPause;
					m_videoComposer.SetVideoPosition(composerPosition, newPlayMode, positioningMode, vprm);
				}

				if (bPlay)
				{
					Logger.Log("VDP.SetCurrentSection: calling Play()");
					ProtectedVideoPlayerTransportBasic.Play();
				}

				// CurrentSectionChanged fires only on a real index change. TransportStateChanged
				// fires on every call.
				if (sectionIndex!=m_currentSectionIndex)
				{
					m_currentSectionIndex=sectionIndex;
					UpdateCompositionFrameRate();
					RaiseEvent(CurrentSectionChanged, this, CreateVideoEventArgs());
				}
				RaiseTransportStateChangedEvent();
			}
		}

		/// <summary>
		/// Goes to the start of the current section and to the start of the specified video position for the specified sector
		/// Note that the sector is not necessarily part of the current sector map.
		/// </summary>
		/// <param name="sector">the sector </param>
		/// <param name="bPlay">The play.</param>
		/// <param name="bNavigate">if <c>true</c> notify player at end.</param>
		/// <param name="bSetPosition">if <c>true</c> set position to sector CueIn</param>
		protected void SetCurrentSector(IPresenterItemSector sector, bool bPlay, bool bNavigate, bool bSetPosition)
		{
			if (sector==null)
			{
				ClearCurrentSector();
				return;
			}
			Logger.Log(
				String.Format(
					"---------------------------VDP.SetCurrentSector: sector.cueIn={0} bPlay={1}", 
					sector.CueIn, bPlay));

			m_currentSector=sector;

			VideoCompositionSection videoCompositionSection=GetCurrentVideoCompositionSection();
			// SpecialPosition marks the sector cue-in on the composer timeline, converted like
			// SetCurrentSection does. long.MinValue means no marked position.
			if (videoCompositionSection!=null)
				m_videoComposer.SpecialPosition=videoCompositionSection.Start+(sector.CueIn-videoCompositionSection.Section.CueIn);
			else
				m_videoComposer.SpecialPosition=long.MinValue;
			if (bNavigate)
			{
				if (bSetPosition)
				{
					Logger.Log("VDP.SetCurrentSector: m_videoComposer.SetVideoPosition(sector.CueIn) "+sector.CueIn.ToString());
					SetPositionPlayMode newPlayMode=bPlay?SetPositionPlayMode.SetPlay:SetPositionPlayMode.SetPause;
					// This goes through this instance's SetVideoPosition, so the cue-in is treated
					// as relative to the current section and the virtual position is honoured.
					ProtectedVideoPlayerTransportBasic.SetVideoPosition(sector.CueIn, newPlayMode, PositioningMode.Exact, VideoPositionRoundingMode.None);
				}
				if (bPlay)
					ProtectedVideoPlayerTransportBasic.Play();
				else
					ProtectedVideoPlayerTransportBasic.Pause();
			}
			RaiseEvent(CurrentSectorChanged, this, CreateVideoEventArgs());
		}

		#endregion
		#region Private GetFirst/Next/PrevSector(Internal)
		private bool IsSectorAccepted(IPresenterItemSector sector, ISectorNavigationFilter sectorNavigationFilter)
		{
			if (sectorNavigationFilter==null)
				return true;
			return sectorNavigationFilter.AcceptsSector(sector);
		}

		private IPresenterItemSector GetFirstSectorInternal(int currentSectionIndex, bool bCurrentSectionOnly, ISectorNavigationFilter sectorNavigationFilter)
		{
			int sectionIndexStart=0;
			int sectionIndexEnd=m_sections.Count-1;

			if (bCurrentSectionOnly)
			{
				sectionIndexStart=currentSectionIndex;
				sectionIndexEnd=currentSectionIndex;
			}

			for (int i=sectionIndexStart; i<=sectionIndexEnd; i++)
			{
				ReadOnlyObservableCollection<IPresenterItemSector> sectorMap=GetSectorMap(i);
				if (sectorMap!=null)
				{
					for (int sectorIndex=0; sectorIndex<sectorMap.Count; sectorIndex++)
					{
						IPresenterItemSector sector=sectorMap[sectorIndex];
						if (IsSectorAccepted(sector, sectorNavigationFilter))
							return sector;
					}
				}
			}

			return null;
		}

		private IPresenterItemSector GetNextSectorInternal(int sectionIndex, long position, IPresenterItemSector currentSector, bool bCurrentSectionOnly, bool bConsiderVideoPositionIfCurrentSectorNotNull, ISectorNavigationFilter sectorNavigationFilter)
		{
			ReadOnlyObservableCollection<IPresenterItemSector> sectorMap=GetSectorMap(sectionIndex);
			if (sectorMap==null)
				return null;

			IPresenterItemSector nextSector=null;
			// With a current sector, the sectors after it in list order are taken first. That
			// keeps stepping correct when several sectors share a cue-in.
			if (currentSector!=null)
			{
				bool considerCurrentVideoposition=true;
				// Callers here always pass false for this flag. With true, the list order is used
				// only when the rounded position equals the current sector's rounded cue-in;
				// otherwise the position search below applies.
				if (bConsiderVideoPositionIfCurrentSectorNotNull)
				{
					long pos=ProtectedVideoPlayerTransportBasic.RoundVideoPosition(position, VideoPositionRoundingMode.Backward);
					long csPos=ProtectedVideoPlayerTransportBasic.RoundVideoPosition(currentSector.CueIn, VideoPositionRoundingMode.Backward);
					considerCurrentVideoposition = (pos == csPos);
				}
				if (considerCurrentVideoposition)
				{
					int currentSectorIndex=sectorMap.IndexOf(currentSector);
					if (currentSectorIndex!=-1)
						for (int i=currentSectorIndex+1; i<sectorMap.Count; i++)
						{
							IPresenterItemSector sector=sectorMap[i];
							if (IsSectorAccepted(sector, sectorNavigationFilter))
							{
								nextSector=sector;
								break;
							}
						}
				}
			}
			// The position search picks the first accepted sector whose cue-in is at or after the
			// position. A sector starting exactly at the position counts as next.
			if (nextSector==null && (currentSector==null || bConsiderVideoPositionIfCurrentSectorNotNull))
				for (int i=0; i<sectorMap.Count; i++)
				{
					IPresenterItemSector sector=sectorMap[i];
					if (sector.CueIn>=position && IsSectorAccepted(sector, sectorNavigationFilter))
					{
						nextSector=sector;
						break;
					}
				}

			if (nextSector!=null)
				return nextSector;

			if (bCurrentSectionOnly)
				return null;

			if (sectionIndex<GetSectionCount()-1)
			{
				// Past the last sector, the search continues in the following section.
				// long.MinValue makes its first accepted sector qualify. This recurses through all
				// later sections and ends with null after the last one.
				nextSector=GetNextSectorInternal(sectionIndex+1, long.MinValue, null, false, false, sectorNavigationFilter);
				return nextSector;
			}
			return null;
		}

		private IPresenterItemSector GetPrevSectorInternal(int sectionIndex, long position, IPresenterItemSector currentSector, bool bCurrentSectionOnly, bool bConsiderVideoPositionIfCurrentSectorNotNull, ISectorNavigationFilter sectorNavigationFilter)
		{
			ReadOnlyObservableCollection<IPresenterItemSector> sectorMap=GetSectorMap(sectionIndex);
			if (sectorMap==null)
				return null;

			IPresenterItemSector prevSector=null;
			if (currentSector!=null)
			{
				bool considerCurrentVideoposition=true;
				if (bConsiderVideoPositionIfCurrentSectorNotNull)
				{
					long pos=ProtectedVideoPlayerTransportBasic.RoundVideoPosition(position, VideoPositionRoundingMode.Backward);
					long csPos=ProtectedVideoPlayerTransportBasic.RoundVideoPosition(currentSector.CueIn, VideoPositionRoundingMode.Backward);
					considerCurrentVideoposition = (pos == csPos);
				}
				if (considerCurrentVideoposition)
				{
					int currentSectorIndex=sectorMap.IndexOf(currentSector);
					if (currentSectorIndex!=-1)
						for (int i=currentSectorIndex-1; i>=0; i--)
						{
							IPresenterItemSector sector=sectorMap[i];
							if (IsSectorAccepted(sector, sectorNavigationFilter))
							{
								prevSector=sector;
								break;
							}
						}
				}
			}
			if (prevSector==null && (currentSector==null || bConsiderVideoPositionIfCurrentSectorNotNull))
				for (int i=sectorMap.Count-1; i>=0; i--)
				{
					IPresenterItemSector sector=sectorMap[i];
					// A sector is previous only if its cue-in lies more than 10 ms before the
					// position. That way a sector starting at the current position does not return
					// itself.
					long timeTolerance=TimeConversion.SecondsToReferenceTime(0.01);
					if (sector.CueIn+timeTolerance<position && IsSectorAccepted(sector, sectorNavigationFilter))
					{
						prevSector=sector;
						break;
					}
				}

			if (prevSector!=null)
				return prevSector;

			if (bCurrentSectionOnly)
				return null;

			if (sectionIndex>0)
			{
				// long.MaxValue lets the last accepted sector of the preceding section qualify.
				prevSector=GetPrevSectorInternal(sectionIndex-1, long.MaxValue, null, false, false, sectorNavigationFilter);
				return prevSector;
			}
			return null;
		}
		#endregion
		#region PlayRange/Steppingrange API
		/// <summary>Sets the play range</summary>
		public void SetPlayRange(IPresenterItemSection section, long cueIn, long cueOut)
		{
			int sectionIndex=GetSectionIndex(section);
			VideoCompositionSection videoCompositionSection=GetVideoCompositionSection(sectionIndex);
			if (videoCompositionSection!=null)
			{
				// The section keeps its range in section time, and the composer gets it offset by
				// the section's Start minus its CueIn.
				videoCompositionSection.SetPlayRange(cueIn, cueOut);
				long composerCueIn=videoCompositionSection.Start+(cueIn-section.CueIn);
				long composerCueOut=videoCompositionSection.Start+(cueOut-section.CueIn);
				m_videoComposer.SetPlayRange(composerCueIn, composerCueOut);
			}
		}

		/// <summary>Gets the play range</summary>
		public void GetPlayRange(IPresenterItemSection section, ref long cueIn, ref long cueOut)
		{
			int sectionIndex=GetSectionIndex(section);
			VideoCompositionSection videoCompositionSection=GetVideoCompositionSection(sectionIndex);
			if (videoCompositionSection!=null)
			{
				cueIn=videoCompositionSection.CueIn;
				cueOut=videoCompositionSection.CueOut;
			}
		}

		/// <summary>Returns true if the play range has been specified</summary>
		public bool IsPlayRangeValid(IPresenterItemSection section)
		{
			int sectionIndex=GetSectionIndex(section);
			VideoCompositionSection videoCompositionSection=GetVideoCompositionSection(sectionIndex);
			return (videoCompositionSection!=null && videoCompositionSection.IsPlayRangeValid);
		}

		/// <summary>Resets the play range</summary>
		public void ResetPlayRange(IPresenterItemSection section)
		{
			int sectionIndex=GetSectionIndex(section);
			VideoCompositionSection videoCompositionSection=GetVideoCompositionSection(sectionIndex);
			if (videoCompositionSection!=null)
			{
				videoCompositionSection.ResetPlayRange();
				m_videoComposer.ResetPlayRange();
			}
		}

		/// <summary>Resets the play range</summary>
		public void ResetPlayRangeOnAllSections()
		{
			// The composer play range is reset even when there are no sections.
			for (int sectionIndex=0; sectionIndex<GetSectionCount(); sectionIndex++)
			{
				VideoCompositionSection videoCompositionSection=GetVideoCompositionSection(sectionIndex);
				if (videoCompositionSection!=null)
					videoCompositionSection.ResetPlayRange();
			}
			m_videoComposer.ResetPlayRange();
		}

		/// <summary>Sets the stepping range</summary>
		public void SetSteppingRange(IPresenterItemSection section, long cueIn, long cueOut)
		{
			int sectionIndex=GetSectionIndex(section);
			VideoCompositionSection videoCompositionSection=GetVideoCompositionSection(sectionIndex);
			if (videoCompositionSection!=null)
			{
				videoCompositionSection.SetSteppingRange(cueIn, cueOut);
				long composerCueIn=videoCompositionSection.Start+(cueIn-section.CueIn);
				long composerCueOut=videoCompositionSection.Start+(cueOut-section.CueIn);
				m_videoComposer.SetSteppingRange(composerCueIn, composerCueOut);
			}
		}

		/// <summary>Gets the stepping range</summary>
		public void GetSteppingRange(IPresenterItemSection section, ref long cueIn, ref long cueOut)
		{
			int sectionIndex=GetSectionIndex(section);
			VideoCompositionSection videoCompositionSection=GetVideoCompositionSection(sectionIndex);
			if (videoCompositionSection!=null)
			{
				cueIn=videoCompositionSection.CueIn;
				cueOut=videoCompositionSection.CueOut;
			}
		}

		/// <summary>Resets the stepping range</summary>
		public void ResetSteppingRange(IPresenterItemSection section)
		{
			int sectionIndex=GetSectionIndex(section);
			VideoCompositionSection videoCompositionSection=GetVideoCompositionSection(sectionIndex);
			if (videoCompositionSection!=null)
			{
				videoCompositionSection.ResetSteppingRange();
				m_videoComposer.ResetSteppingRange();
			}
		}

		/// <summary>Resets the stepping range</summary>
		public void ResetSteppingRangeOnAllSections()
		{
			for (int sectionIndex=0; sectionIndex<GetSectionCount(); sectionIndex++)
			{
				VideoCompositionSection videoCompositionSection=GetVideoCompositionSection(sectionIndex);
				if (videoCompositionSection!=null)
					videoCompositionSection.ResetSteppingRange();
			}
			m_videoComposer.ResetSteppingRange();
		}
		#endregion
		#region MinOffsetFromSectionEnd
		/// <summary>
		/// Sets the minimum offset from the section end used for the stepping range
		/// </summary>
		public void SetMinOffsetFromSectionEnd(IPresenterItemSection section, long minOffsetFromSectionEnd)
		{
			// The offset applies to all sections; the section argument is not used.
			m_minOffsetFromSectionEnd=minOffsetFromSectionEnd;
		}
		#endregion MinOffsetFromSectionEnd
		#region LiveVideo
		/// <summary>Enables live video for the specified device; has no effect if live video is already enabled for
		/// the specified device
		/// </summary>
		/// <param name="captureDevicePath">the devicePath which can be obtained with all monikers in m_ppsiDevices</param>
		/// <param name="destRect">the destination rect</param>
		public void EnableLiveVideo(string captureDevicePath, Math.Rect2 destRect)
		{
			// Enabling is idempotent: an existing node keeps its original rectangle.
			if (!IsLiveVideoEnabled(captureDevicePath))
			{
				ILiveVideoNode liveVideoNode=new LiveVideoNode();
				m_liveVideoNodeMap[captureDevicePath]=liveVideoNode;
				liveVideoNode.DestRect=new Rect2ConstData(destRect);
			}
		}

		/// <summary>Disables live video for the specified device; has no effect if live video is not enabled for
		/// the specified device
		/// </summary>
		/// <param name="captureDevicePath">the devicePath</param>
		public void DisableLiveVideo(string captureDevicePath)
		{
			if (IsLiveVideoEnabled(captureDevicePath))
				m_liveVideoNodeMap.Remove(captureDevicePath);
		}

		/// <summary>Indicates whether live video is enabled for the specified device</summary>
		/// <param name="captureDevicePath">the devicePath which can be obtained with all monikers in m_ppsiDevices</param>
		/// <returns><c>true</c> if live video is enabled for the specified device; <c>false</c> otherwise</returns>
		public bool IsLiveVideoEnabled(string captureDevicePath)
		{
			return m_liveVideoNodeMap.ContainsKey(captureDevicePath);
		}


		/// <summary>Shows live video for the specified device; it must have been enabled by calling
		/// EnableLiveVideo (which also assigns a display rect)
		/// </summary>
		public void ShowLiveVideo(string captureDevicePath, long liveDelay)
		{
			// Showing or hiding requires the device to have been enabled first; otherwise this
			// throws.
			if (!IsLiveVideoEnabled(captureDevicePath))
				throw new MediaComponentException("VideoDocumentPlayer.ShowLiveVideo: !IsLiveVideoEnabled(captureDevicePath)");
			m_liveVideoNodeMap[captureDevicePath].IsVisible = true;
		}

		/// <summary>Stops displaying live video for the specified device; it must have been enabled by
		/// calling EnableLiveVideo
		/// </summary>
		public void HideLiveVideo(string captureDevicePath)
		{
			if (!IsLiveVideoEnabled(captureDevicePath))
				throw new MediaComponentException("VideoDocumentPlayer.ShowLiveVideo: !IsLiveVideoEnabled(captureDevicePath)");
			m_liveVideoNodeMap[captureDevicePath].IsVisible = false;
		}

		/// <summary>Indicates whether live video is displayed for the specified device</summary>
		/// <returns><c>true</c> if live video is shown for the specified device; <c>false</c> otherwise</returns>
		public bool IsLiveVideoShown(string captureDevicePath)
		{
			if (!IsLiveVideoEnabled(captureDevicePath))
				return false;
			return m_liveVideoNodeMap[captureDevicePath].IsVisible;
		}
		#endregion LiveVideo
		#endregion ISectionNavigation Members

		#region Protected

		#region GetSectorMap
		/// <summary>
		/// Gets the sector map of the current section.
		/// </summary>
		/// <returns>the sector map or null</returns>
		protected ReadOnlyObservableCollection<IPresenterItemSector> GetCurrentSectorMap()
		{
			return GetSectorMap(m_currentSectionIndex);
		}

		/// <summary>Gets the sector map for the specified section or null
		/// </summary>
		/// <param name="sectionIndex"></param>
		protected ReadOnlyObservableCollection<IPresenterItemSector> GetSectorMap(int sectionIndex)
		{
			VideoCompositionSection videoCompositionSection=GetVideoCompositionSection(sectionIndex);
			if (videoCompositionSection==null || videoCompositionSection.Section==null)
				return null;
			return videoCompositionSection.Section.SectorList;
		}
		#endregion GetSectorMap

		#region GetSectionCount
		/// <summary>Gets the number of sections</summary>
		/// <returns>the number of sections</returns>
		public int GetSectionCount()
		{
			if (m_sections==null)
				return 0;
			return m_sections.Count;
		}
		#endregion

		#region GetSection
		/// <summary>Returns the section at the specified index or null on error</summary>
		/// <param name="sectionIndex">the index to be used</param>
		/// <returns>see Returns</returns>
		public IPresenterItemSection GetSection(int sectionIndex)
		{
			if (m_sections==null)
				return null;
			VideoCompositionSection videoCompositionSection=GetVideoCompositionSection(sectionIndex);
			if (videoCompositionSection==null)
				return null;
			return videoCompositionSection.Section;
		}
		#endregion

		#region GetSectionIndex
		/// <summary>
		/// Gets the index of the specified item
		/// </summary>
		/// <param name="section">the section</param>
		/// <returns>the index or -1</returns>
		public int GetSectionIndex(IPresenterItemSection section)
		{
			if (m_sections==null || section==null)
				return -1;

			// Look up the section in the composite views
			for (int sectionIndex=0; sectionIndex<m_sections.Count; sectionIndex++)
			{
				VideoCompositionSection videoCompositionSection=m_sections[sectionIndex];
				if (section==videoCompositionSection.Section)
					return sectionIndex;
			}

			return -1;
		}
		#endregion GetSectionIndex
		#region GetCurrentSection
		/// <summary>Gets the current section</summary>
		/// <returns>the current section or null if no sectionIndex is invalid (e.g. no section at all is available)</returns>
		public IPresenterItemSection GetCurrentSection()
		{
			return GetSection(m_currentSectionIndex);
		}
		#endregion

		#region GetVideoCompositionSection(document)
		/// <summary>
		/// Gets the video composition section with the specified section
		/// </summary>
		/// <param name="section"></param>
		protected VideoCompositionSection GetVideoCompositionSection(IPresenterItemSection section)
		{
			int sectionIndex=GetSectionIndex(section);
			return GetVideoCompositionSection(sectionIndex);
		}
		#endregion

		#region GetVideoCompositionSectionFromComposerPosition
		/// <summary>
		/// Gets the video composition section with the specified composer position
		/// </summary>
		/// <param name="composerPosition"></param>
		protected VideoCompositionSection GetVideoCompositionSectionFromComposerPosition(long composerPosition)
		{
			int sectionIndex=GetSectionIndexFromComposerPosition(composerPosition);
			return GetVideoCompositionSection(sectionIndex);
		}
		#endregion

		#region GetSectionIndexFromComposerPosition
		/// <summary>
		/// Returns the section index which contains the specified composition position or -1.
		/// </summary>
		protected int GetSectionIndexFromComposerPosition(long composerPosition)
		{
			if (m_sections==null)
				return -1;
			int sectionCount=m_sections.Count;
			for(int sectionIndex=0; sectionIndex<sectionCount; sectionIndex++)
			{
				VideoCompositionSection videoCompositionSection=GetVideoCompositionSection(sectionIndex);
				if (videoCompositionSection!=null)
				{
					long start=videoCompositionSection.Start;
					long end=videoCompositionSection.End;

					// The section end itself belongs to the next section
					end--;
					if (composerPosition>=start && composerPosition<=end)
						return sectionIndex;
				}
			}
			return -1;
		}
		#endregion
		#region GetSectorFromVideoPosition
		/// <summary>Returns the sector containing the specified videoPosition or null on error.
		/// 
		/// In difference to GetClosestSectorFromVideoPosition this function has to consider
		/// all sectors. GetClosestSectorFromVideoPosition only checks the potentially overlapping ranges
		/// right in front of and behind a position found by FindSectorOrGapIndex, since all other sectors
		/// are not closest for sure. 
		/// 
		/// </summary>
		/// <param name="sectionIndex">the index to be used</param>
		/// <param name="videoPosition">the position within the current section</param>
		/// <param name="bCompareCueInOnly">true to compare cue-in positions only</param>
		/// <returns>see Returns</returns>
		public IPresenterItemSector GetSectorFromVideoPosition(int sectionIndex, long videoPosition, bool bCompareCueInOnly)
		{
			return GetSectorFromVideoPosition(sectionIndex, videoPosition, bCompareCueInOnly, 0);
		}

		private IPresenterItemSector GetSectorFromVideoPosition(int sectionIndex, long videoPosition, bool bCompareCueInOnly, long minTolerance)
		{
			ReadOnlyObservableCollection<IPresenterItemSector> sectorMap=GetSectorMap(sectionIndex);
			if (sectorMap==null)
				return null;

			// Determine upper (for cue-in-only mode) and lowe timeTolerance (for cue ranges) from frame rate
			long timePerFrame=m_videoComposer.FrameRate.AverageTimePerFrameRoundedAsLong;

			// Two cases
			// 1) (bCompareCueInOnly) use a constant tolerance of one quarter of a framelength
			// 2) (!bCompareCueInOnly) return the first sector whose range contains the specified position considering
			//    a minimum range length of one full framelength

			if (bCompareCueInOnly)
			{
				// In cue-in-only mode, a sector matches when the position lies within a quarter
				// frame of its cue-in, in the half-open window [cueIn-tol, cueIn+tol). At 25 fps
				// (40 ms per frame) that is ±10 ms. When the frame rate is unknown (time per frame
				// 0), 10 ms is used.
				long timeTolerance=timePerFrame/4;
				if (timeTolerance<=0)
					timeTolerance=TimeConversion.SecondsToReferenceTime(0.01);

				for (int i=0; i<sectorMap.Count; i++)
				{
					IPresenterItemSector sector=sectorMap[i];
					if (sector!=null)
					{
						long cueIn=sector.CueIn;
						if (videoPosition>=cueIn-timeTolerance && videoPosition<cueIn+timeTolerance)
							return sector;
					}
				}
			}
			else
			{
				// In range mode, each sector counts as at least one frame long, or 40 ms when the
				// frame rate is unknown, or minTolerance if that is larger. So zero-length sectors
				// can still be hit.
				long minSectorDuration=timePerFrame;
				if (minSectorDuration<=0)
					minSectorDuration=TimeConversion.SecondsToReferenceTime(0.04);
				if (minSectorDuration<minTolerance)
					minSectorDuration=minTolerance;
				// The scan runs backwards, so where ranges overlap, the sector later in the list
				// wins.
				for (int i=sectorMap.Count-1; i>=0; i--)
				{
					IPresenterItemSector sector=sectorMap[i];
					if (sector!=null)
					{
						long cueIn=sector.CueIn;
						long cueOut=sector.CueOut;
						if (cueOut<cueIn+minSectorDuration)
							cueOut=cueIn+minSectorDuration;
						if (videoPosition>=cueIn && videoPosition<cueOut)
							return sector;
					}
				}
			}

			return null;
		}
		#endregion

		#region GetClosestSectorFromComposerPosition
		/// <summary>Returns the sector whose cue-in or cue-out position is closest to the specified composer position</summary>
		/// <param name="composerPosition">the position to be used</param>
		/// <param name="maxDelta">the maximum delta that is tolerated for cue-in/out positions</param>
		/// <param name="sectorNavigationFilter">an optional filter (if null all sectors are considered)</param>
		/// <returns>see Returns</returns>
		public IPresenterItemSector GetClosestSectorFromComposerPosition(long composerPosition, long maxDelta, ISectorNavigationFilter sectorNavigationFilter)
		{
			int sectionIndex=this.GetSectionIndex(composerPosition);
			VideoCompositionSection videoCompositionSection=this.GetVideoCompositionSection(sectionIndex);
			if (videoCompositionSection==null)
				return null;
			long videoPositionInSection=composerPosition-videoCompositionSection.Start;
			return GetClosestSectorFromVideoPosition(sectionIndex, videoPositionInSection, maxDelta, sectorNavigationFilter);
		}
		#endregion GetClosestSectorFromComposerPosition

		#region GetClosestSectorFromVideoPosition
		/// <summary>
		/// Returns the sector whose cue-in or cue-out position is closest to
		/// the specified position within the current section or null.
		/// </summary>
		/// <remarks>
		/// To save processing time this function does not check all sectors but calls
		/// FindSectorOrGapIndex for binary search and checks the two entries potentially
		/// overlapping with the specified position.
		/// </remarks>
		/// <param name="sectionIndex">the index to be used</param>
		/// <param name="videoPositionInSection">the video position within the section</param>
		/// <param name="maxDelta">the maximum delta that is tolerated for cue-in/out positions</param>
		/// <param name="sectorNavigationFilter">an optional filer (if null all sectors are considered)</param>
		/// <returns>see Returns</returns>
		public IPresenterItemSector GetClosestSectorFromVideoPosition(int sectionIndex, long videoPositionInSection, long maxDelta, ISectorNavigationFilter sectorNavigationFilter)
		{
			ReadOnlyObservableCollection<IPresenterItemSector> sectorMap=GetSectorMap(sectionIndex);
			if (sectorMap==null)
				return null;

			int sectorCount=sectorMap.Count;
			if (sectorCount==0)
				return null;

			// Check a potential exact match and automatically return it if the
			// maxDelta condition is fulfilled (real sectors have "odd" indices)
			int sectorOrGapIndex=FindSectorOrGapIndex(sectorMap, videoPositionInSection);
			// Valid results run from 0 to 2*sectorCount inclusive. Anything outside that range is
			// treated as no result.
			if (sectorOrGapIndex<0 || sectorOrGapIndex>2*sectorCount)
				return null;

			int closestSectorIndex=-1;
			IPresenterItemSector closestSector=null;
			if (sectorOrGapIndex%2==1)
			{
				// We hit an exact sector match
				int sectorIndex=(sectorOrGapIndex-1)/2;
				closestSector=sectorMap[sectorIndex];
				closestSectorIndex=sectorIndex;
				Logger.Log("         Exact match "+sectorIndex.ToString());
			}
			else
			{
				// Search for the closest sector
				IPresenterItemSector candidate=null;
				if (sectorOrGapIndex==0)
				{
					candidate=sectorMap[0];
					closestSectorIndex=0;
				}
				else if (sectorOrGapIndex==2*sectorCount)
				{
					candidate=sectorMap[sectorCount-1];
					closestSectorIndex=sectorCount-1;
				}
				else
				{
					// An even result 2n lies between sectors n-1 and n. For example, 4 compares
					// sectors 1 and 2. On a tie (delta1==delta2) the earlier sector wins.
					int v2Index=sectorOrGapIndex/2;
					int v1Index=v2Index-1;

					// Extract the sectors surrounding the gap
					IPresenterItemSector v1=sectorMap[v1Index];
					IPresenterItemSector v2=sectorMap[v2Index];

					// Calculate absolute time deltas
					long delta1=global::System.Math.Abs(videoPositionInSection-v1.CueIn);
					long delta2=global::System.Math.Abs(videoPositionInSection-v2.CueIn);
					if (delta1<=delta2)
					{
						candidate=v1;
						closestSectorIndex=v1Index;
					}
					else
					{
						candidate=v2;
						closestSectorIndex=v2Index;
					}
				}

				// Check whether the candidate fulfills the maxDelta condition and if so
				// return it
				if (global::System.Math.Abs(videoPositionInSection-candidate.CueIn)<=maxDelta)
					closestSector=candidate;
			}

			// Check the navigation filter condition
			if (sectorNavigationFilter!=null && closestSector!=null && !sectorNavigationFilter.AcceptsSector(closestSector))
			{
				// Do a minimum scan (the closest sector is already known to be fairly close - test only
				// its immediate neighbors and discard all other sectors)
				closestSector=null;
				// When the closest sector is rejected by the filter, only accepted neighbours
				// within maxDelta are looked for. The forward scan runs first and stops at the
				// first accepted sector. The backward scan then only replaces it when strictly
				// closer, because it stops once distance>=closestDistance.
				long closestDistance=long.MaxValue;

				// Search for closest sector towards larger cueins
				for (int sectorIndex=closestSectorIndex+1; sectorIndex<sectorMap.Count; sectorIndex++)
				{
					IPresenterItemSector sector=sectorMap[sectorIndex];
					long distance=global::System.Math.Abs(videoPositionInSection-sector.CueIn);
					// The sectors are ordered by cue-in, so once one neighbour is beyond maxDelta,
					// all further ones in this direction are too.
					if (distance>maxDelta)
						break;
					if (sectorNavigationFilter.AcceptsSector(sector))
					{
						closestDistance=distance;
						closestSector=sector;
						break;
					}
				}
		
				// Search for closest sector towards smaller cueins
				for (int sectorIndex=closestSectorIndex-1; sectorIndex>=0; sectorIndex--)
				{
					IPresenterItemSector sector=sectorMap[sectorIndex];
					long distance=global::System.Math.Abs(videoPositionInSection-sector.CueIn);
					if (distance>maxDelta || distance>=closestDistance)
						break;
					if (sectorNavigationFilter.AcceptsSector(sector))
					{
						closestDistance=distance;
						closestSector=sector;
						break;
					}
				}
			}

			return closestSector;
		}
		#endregion GetClosestSectorFromVideoPosition
		#region FindSectorOrGapIndex
		/// <summary>Returns 2*n+1 if the cue_in position of sector n matches a specific video position or
		/// 2*n if there is no exact match where the index indicates that the video position lies between
		/// sector indices n-1 and n
		/// </summary>
		/// <param name="list">the sector list to be used</param>
		/// <param name="videoPosition">the position within the section</param>
		/// <returns>see Returns</returns>
		private int FindSectorOrGapIndex(ReadOnlyObservableCollection<IPresenterItemSector> list, long videoPosition)
		{
			// Binary search over the sector list, which must be sorted by ascending CueIn. The
			// result encodes a hit or a gap. For cue-ins [10, 20, 30], a position of 20 hits index
			// 1 and returns 3 (2*1+1). A position of 25 ends with lowerIndex 2 and returns 4,
			// which is the gap between sectors 1 and 2. A position of 5 returns 0 (before the
			// first sector), and 35 returns 6 (after the last, i.e. 2*Count). An empty list
			// returns 0.
			int lowerIndex=0;
			int upperIndex=list.Count-1;
			
			while (lowerIndex<=upperIndex)
			{
				int checkIndex=(lowerIndex+upperIndex)/2;
				long checkPosition=list[checkIndex].CueIn;
				if(videoPosition>checkPosition)
					lowerIndex=checkIndex+1;
				else if (videoPosition<checkPosition)
					upperIndex=checkIndex-1;
				else
					return checkIndex*2+1;
			}
			return lowerIndex*2;
		}
		#endregion FindSectorOrGapIndex
		#endregion Protected

		#region ProtectedVideoPlayerTransportBasic
		#region Internal members

		/// <summary>
		/// Returns this instance rather than the composer, so internal calls pass through the
		/// connection checks, the virtual position and the section offset.
		/// </summary>
		protected internal IVideoPlayerTransportBasic ProtectedVideoPlayerTransportBasic
		{ get
			{
				return this;
			}
		}
		#endregion
		#endregion ProtectedVideoPlayerTransportBasic
		#region Event firing
		#region RaiseEvent
		/// <summary>Raises the specified event.</summary>
		/// <param name="handler">The delegate for the event.</param>
		/// <param name="sender">this instance (some events allow the user to specify a different object)</param>
		/// <param name="e">the event argument</param>
		protected void RaiseEvent(VideoEventHandler handler, object sender, VideoEventArgs e)
		{
			if (handler!=null)
				handler.Invoke(sender, e);
		}
		#endregion
		#region RaiseTimelineChangedEvent
		/// <summary>Raises the timeline changed event</summary>
		protected void RaiseTimelineChangedEvent()
		{
			RaiseEvent(TimelineChanged, this, CreateVideoEventArgs());
		}
		#endregion RaiseTimelineChangedEvent
		#region RaiseTransportStateChangedEvent
		/// <summary>Raises the transport state changed event</summary>
		protected void RaiseTransportStateChangedEvent()
		{
			RaiseEvent(TransportStateChanged, this, CreateVideoEventArgs());
		}
		#endregion RaiseTransportStateChangedEvent
		#region CreateVideoEventArgs
		/// <summary>Creates the event arguments for events raised by this instance (currently none).</summary>
		protected VideoEventArgs CreateVideoEventArgs()
		{
			// All events raised by this class itself carry null arguments.
			return null;
		}

		#endregion
		#region Handle video component events
		private void m_videoComposer_VolumeChanged(object sender, VideoEventArgs e)
		{
			RaiseEvent(VolumeChanged, this, e);
		}
		private void m_videoComposer_PreloadNextDocumentSuggested(object sender, VideoEventArgs e)
		{
			RaiseEvent(PreloadNextDocumentSuggested, this, e);
		}
		private void m_videoComposer_TimelineChanged(object sender, VideoEventArgs e)
		{
		}
		private void m_videoComposer_VideoPositionChanged(object sender, VideoEventArgs e)
		{
			RaiseEvent(VideoPositionChanged, this, e);
		}
		private void m_videoComposer_VideoDurationChanged(object sender, VideoEventArgs e)
		{
			VideoDurationChangedEventArgs videoDurationChangedEventArgs=e as VideoDurationChangedEventArgs;
			if (videoDurationChangedEventArgs!=null)
			{
				// Trailer documents hold a single scene whose length is only known once the
				// composer reports the media duration. That is why section 0 is adjusted directly
				// here.
				if (m_documentIsTrailer)
				{
					// Determine the truncation applied by the section when setting a very large cue-out and
					// adjust the duration of the trailer accordingly
					long truncation=TimeConversion.SecondsToReferenceTime(0.1);
					VideoCompositionScene videoCompositionScene=GetVideoCompositionSection(0) as VideoCompositionScene;
					if (videoCompositionScene!=null && videoCompositionScene.Section!=null)
					{
						long oldCueOut=videoCompositionScene.Section.CueOut;
						// Setting a huge cue-out and reading it back reveals how much the section
						// clips. The clipped amount is the truncation handed back to the composer.
						// If the section is not a scene, the 0.1 s default above is reported
						// instead.
						long requestedCueOut=1000000000;
						videoCompositionScene.Section.CueOut=requestedCueOut;
						long actualCueOut=videoCompositionScene.Section.CueOut;
						truncation=requestedCueOut-actualCueOut;
						long newComposerCueOut=videoDurationChangedEventArgs.NewDuration;
						// The delta moves the scene from its old cue-out, plus the truncation, to
						// the new duration. For example, with old cue-out 500, truncation 100 and
						// new duration 800, the delta is 200. The cue-out is then set to the
						// reported duration, replacing the probe value.
						long delta=newComposerCueOut-(oldCueOut+truncation);
						videoCompositionScene.AddDuration(delta);
						videoCompositionScene.Section.CueOut=newComposerCueOut;
						// The media duration is filled in only when it is still 0 (the "Add
						// metadata" case from UpdateSceneCueInOut), so a known duration is never
						// overwritten.
						if (videoCompositionScene.Section.MediaProperties.Duration==0)
							videoCompositionScene.Section.MediaProperties.Duration=videoDurationChangedEventArgs.NewDuration;
					}
					videoDurationChangedEventArgs.VideoTruncation=truncation;
				}
				else
				{
					// For non-trailer documents, the scene whose default video node reported the
					// change grows or shrinks by the difference. Every later scene is shifted by
					// the same amount.
					long durationDelta=videoDurationChangedEventArgs.NewDuration-videoDurationChangedEventArgs.OldDuration;
					bool sectionGroupTailHasChanged=false;
					for (int sectionIndex=0; sectionIndex<m_sections.Count; sectionIndex++)
					{
						VideoCompositionSection videoCompositionSection=GetVideoCompositionSection(sectionIndex);
						VideoCompositionScene videoCompositionScene=videoCompositionSection as VideoCompositionScene;
						if (videoCompositionScene!=null)
						{
							if (videoCompositionScene.DefaultVideoNodeId==videoDurationChangedEventArgs.VideoNodeId)
							{
								// Adjust the duration of the section using the default video node and shift
								// all following sections
								videoCompositionScene.AddDuration(durationDelta);
								// An explicit stepping range is kept. Otherwise the default range
								// is rebuilt from the new section length, in the same way as in
								// SetCurrentSection.
								if (!videoCompositionSection.IsSteppingRangeValid)
								{
									long sectionDuration=videoCompositionScene.Section.CueOut-videoCompositionScene.Section.CueIn;
									long sectionEnd=videoCompositionScene.Start+sectionDuration-m_minOffsetFromSectionEnd;
									if (sectionEnd<videoCompositionScene.Start)
										sectionEnd=videoCompositionScene.Start;
									m_videoComposer.SetSteppingRange(videoCompositionScene.Start, sectionEnd);
								}
								sectionGroupTailHasChanged=true;
							}
							else if (sectionGroupTailHasChanged)
								videoCompositionScene.Shift(durationDelta);
						}
					}
					if (sectionGroupTailHasChanged)
					{
						// The document, the section group and the proxy node must end where the
						// last section ends, so they grow by the same delta.
						m_drawingDocument.End+=durationDelta;
						m_sectionListGroup.End+=durationDelta;
						if (m_matchProxyNode!=null)
							m_matchProxyNode.End+=durationDelta;
					}
				}
			}
			RaiseEvent(SectionDurationChanged, this, CreateVideoEventArgs());
		}
		private void m_videoComposer_InvalidVideoPositionRequested(object sender, VideoEventArgs e)
		{
			RaiseEvent(InvalidVideoPositionRequested, this, e);
		}
		private void m_videoComposer_PendingVideoPositionReached(object sender, VideoEventArgs e)
		{
			RaiseEvent(PendingVideoPositionReached, this, e);
		}
		private void m_videoComposer_PlayToVideoPositionReached(object sender, VideoEventArgs e)
		{
			RaiseEvent(PlayToVideoPositionReached, this, e);
		}
		private void m_videoComposer_SectionCueOutReached(object sender, VideoEventArgs e)
        {
            RaiseEvent(SectionCueOutReached, this, e);
		}
		public void m_videoComposer_MediaReady(object sender, VideoEventArgs e)
        {
            RaiseEvent(MediaReady, this, e);
		}
		private void m_videoComposer_MediaOpened(object sender, VideoEventArgs e)
		{
			RaiseEvent(MediaOpened, this, e);
		}
		private void m_videoComposer_MediaFailed(object sender, VideoExceptionEventArgs e)
		{
			// Failure events carry their own argument type, so they are forwarded directly instead
			// of through RaiseEvent.
			if (MediaFailed != null)
				MediaFailed(this, e);
		}
		private void m_videoComposer_TransportStateChanged(object sender, VideoEventArgs e)
		{
			RaiseEvent(TransportStateChanged, this, e);
		}
		private void m_videoComposer_BufferingProgressChanged(object sender, VideoEventArgs e)
		{
			RaiseEvent(BufferingProgressChanged, this, e);
		}
		private void m_videoComposer_DownloadProgressChanged(object sender, VideoEventArgs e)
		{
			RaiseEvent(DownloadProgressChanged, this, e);
		}
		#endregion
		#region Tie into events
		#region RegisterDocumentEvents
		private void RegisterDocumentEvents()
		{
			if (m_document!=null)
			{
				m_document.ChildAdded+=new PresenterItemAddedHandler(m_document_ChildAdded);
				m_document.ChildRemoved+=new PresenterItemRemovedHandler(m_document_ChildRemoved);
				m_document.ChildMoved+=new PresenterItemMovedHandler(m_document_ChildMoved);
			}
		}
		#endregion
		#region UnregisterDocumentEvents
		private void UnregisterDocumentEvents()
		{
			if (m_document!=null)
			{
				m_document.ChildAdded-=new PresenterItemAddedHandler(m_document_ChildAdded);
				m_document.ChildRemoved-=new PresenterItemRemovedHandler(m_document_ChildRemoved);
				m_document.ChildMoved-=new PresenterItemMovedHandler(m_document_ChildMoved);
			}
		}
		#endregion
		#region RegisterSectionEvents and similar
		private void RegisterSectionEvents()
		{
			for (int sectionIndex=0; sectionIndex<GetSectionCount(); sectionIndex++)
			{
				VideoCompositionSection videoCompositionSection=GetVideoCompositionSection(sectionIndex);
				if (videoCompositionSection!=null)
					RegisterSectionEvents(videoCompositionSection.Section);
			}
		}

		private void UnregisterSectionEvents()
		{
			for (int sectionIndex=0; sectionIndex<GetSectionCount(); sectionIndex++)
			{
				VideoCompositionSection videoCompositionSection=GetVideoCompositionSection(sectionIndex);
				if (videoCompositionSection!=null)
					UnregisterSectionEvents(videoCompositionSection.Section);
			}
		}

		private void RegisterSectionEvents(IPresenterItemSection section)
		{
			section.ChildAdded+=new PresenterItemAddedHandler(section_ChildAdded);
			section.ChildRemoved+=new PresenterItemRemovedHandler(section_ChildRemoved);
			section.ChildMoved+=new PresenterItemMovedHandler(section_ChildMoved);
			section.PropertyChanged+=new PropertyChangedEventHandler(section_PropertyChanged);
			section.ViewPropertyChanged+=new SectionViewPropertyChangedHandler(section_ViewPropertyChanged);
		}

		private void UnregisterSectionEvents(IPresenterItemSection section)
		{
			section.ChildAdded-=new PresenterItemAddedHandler(section_ChildAdded);
			section.ChildRemoved-=new PresenterItemRemovedHandler(section_ChildRemoved);
			section.ChildMoved-=new PresenterItemMovedHandler(section_ChildMoved);
			section.PropertyChanged-=new PropertyChangedEventHandler(section_PropertyChanged);
			section.ViewPropertyChanged-=new SectionViewPropertyChangedHandler(section_ViewPropertyChanged);
		}
		#endregion
		#region UnregisterSectorEvents (no RegisterSectorEvents but done within section_ChildAdded)
		private void UnregisterSectorEvents()
		{
			if (m_sectors==null)
				return;
			foreach(KeyValuePair<IPresenterItemSector, VideoCompositionSector> pair in m_sectors)
			{
				IPresenterItemSector sector=pair.Value.Sector;
				sector.PropertyChanged-=new PropertyChangedEventHandler(sector_PropertyChanged);
				sector.ViewPropertyChanged-=new SectorViewPropertyChangedHandler(sector_ViewPropertyChanged);
			}
		}
		#endregion
		#region Tie into presenter events
		private void m_document_ChildAdded(IPresenterItem presenterItem)
		{
			// Items added to the document are appended as the last section. Only the first section
			// (index 0) sets the document view box.
			if (presenterItem is IPresenterItemScene)
			{
				IPresenterItemScene scene=presenterItem as IPresenterItemScene;
				int sectionIndex=m_sections.Count;

				// An invalid common frame rate (0) means the new section's start and end are not
				// rounded to frames.
				FrameRate commonFrameRate=new FrameRate(0);
				Rect2 sceneViewBox=AddVideoCompositionSectionFromScene(scene, sectionIndex, -1, commonFrameRate);
				if (sectionIndex==0)
					m_drawingDocument.ViewBox=sceneViewBox;
				UpdateCompositionFrameRate();
							
				RegisterSectionEvents(scene);
				m_videoComposer.UpdateTimeline(true);
			}
			else if (presenterItem is IPlaylistSection)
			{
				IPlaylistSection playlistSection=presenterItem as IPlaylistSection;
				int sectionIndex=m_sections.Count;

				FrameRate commonFrameRate=new FrameRate(0);
				Rect2 sceneViewBox=AddVideoCompositionSectionFromPlaylistSection(playlistSection, sectionIndex, commonFrameRate);
				if (sectionIndex==0)
					m_drawingDocument.ViewBox=sceneViewBox;

				UpdateCompositionFrameRate();
				RegisterSectionEvents(playlistSection);
				m_videoComposer.UpdateTimeline(true);
			}
			else if (presenterItem is Renmevik.Model.Presenter.IStoryboardItem)
			{
				// Direct storyboards are fixed at load time and reject structural edits.
				if (m_document is IDirectStoryboard)
					throw new MediaComponentException("VideoDocumentPlayer.m_document_ChildAdded: m_document is Model.Presenter.IDirectStoryboard");

				Renmevik.Model.Presenter.IStoryboardItem storyboardItem=presenterItem as Renmevik.Model.Presenter.IStoryboardItem;
				int sectionIndex=m_sections.Count;
				AddVideoCompositionSectionFromStoryboardItem(storyboardItem, sectionIndex);

				RegisterSectionEvents(storyboardItem);
				m_videoComposer.UpdateTimeline(true);
			}
			else
				throw new MediaComponentException("VideoDocumentPlayer.m_document_ChildAdded: presenterItem has unexpected type");
		}

		private void m_document_ChildRemoved(IPresenterItem presenterItem, int index2)
		{
			if (m_document is IDirectStoryboard)
				throw new MediaComponentException("VideoDocumentPlayer.m_document_ChildRemoved: m_document is Model.Presenter.IDirectStoryboard");

			if (presenterItem==null)
				throw new MediaComponentException("VideoDocumentPlayer.m_document_ChildRemoved: presenterItem == null");

			IPresenterItemSection section=presenterItem as IPresenterItemSection;
			if (section==null)
				throw new MediaComponentException("VideoDocumentPlayer.m_document_ChildRemoved: section == null");

			int sectionIndex=GetSectionIndex(section);
			if (sectionIndex<0 || sectionIndex>=m_sections.Count)
				throw new MediaComponentException("VideoDocumentPlayer.m_document_ChildRemoved: index invalid");

			VideoCompositionSection videoCompositionSection=m_sections[sectionIndex];
			// We have to use (end-start) instead of (end-start+extension) since start has been reduced
			// by the extension amount.
			long delta=(videoCompositionSection.End-videoCompositionSection.Start);
			
			// Events are detached before the section leaves m_sections, so the removed section no
			// longer reaches the handlers.
			UnregisterSectionEvents(videoCompositionSection.Section);
			m_sections.RemoveAt(sectionIndex);
			for (int i=sectionIndex; i<m_sections.Count; i++)
			{
				VideoCompositionSection vch2=m_sections[i];
				vch2.Start-=delta;
				vch2.End-=delta;
			}

			// The section group's children are kept in the same order as m_sections, so the same
			// index addresses the matching node.
			INode sceneNode=((ReadOnlyCollection<INode>)m_sectionListGroup.Children)[sectionIndex];
			m_sectionListGroup.RemoveChild(sceneNode);

			// Removing the current section leaves no current section. Removing an earlier one
			// shifts the current index down by one.
			if (sectionIndex==m_currentSectionIndex)
				m_currentSectionIndex=-1;
			else if (sectionIndex<m_currentSectionIndex)
				m_currentSectionIndex--;
			m_videoComposer.UpdateTimeline(true);
		}

		private void m_document_ChildMoved(IPresenterItem presenterItem, int oldIndex, int newIndex)
		{
			if (m_document is IDirectStoryboard)
				throw new MediaComponentException("VideoDocumentPlayer.m_document_ChildMoved: m_document is Model.Presenter.IDirectStoryboard");

			if (presenterItem==null)
				throw new MediaComponentException("VideoDocumentPlayer.m_document_ChildMoved: presenterItem == null");

			if (oldIndex<0 || oldIndex>=m_sections.Count)
				throw new MediaComponentException("VideoDocumentPlayer.m_document_ChildMoved: oldIndex invalid");

			if (newIndex<0 || newIndex>=m_sections.Count)
				throw new MediaComponentException("VideoDocumentPlayer.m_document_ChildMoved: newIndex invalid");

			if (newIndex==oldIndex)
				return;
			
			// Remove old section
			// We have to use (end-start) instead of (end-start+extension) since start has been reduced
			// by the extension amount.
			VideoCompositionSection videoCompositionSection=m_sections[oldIndex];
			// The move is done as a removal plus an insertion on the timeline. Take A[0,100),
			// B[100,150), C[150,300) and move A from 0 to 2. The removal gives B[0,50) and
			// C[50,200). A is then appended at [200,300). Moving C from 2 to 0 instead gives
			// C[0,150), A[150,250), B[250,300).
			long delta=(videoCompositionSection.End-videoCompositionSection.Start);

			m_sections.RemoveAt(oldIndex);
			for (int i=oldIndex; i<m_sections.Count; i++)
			{
				VideoCompositionSection vch2=m_sections[i];
				vch2.Start-=delta;
				vch2.End-=delta;
			}

			// Set new section
			if (newIndex<m_sections.Count)
			{
				VideoCompositionSection nextVideoCompositionSection=m_sections[newIndex];
				videoCompositionSection.Start=nextVideoCompositionSection.Start;
				videoCompositionSection.End=videoCompositionSection.Start+delta;
			}
			else
			{
				VideoCompositionSection lastVideoCompositionSection=m_sections[newIndex-1];
				videoCompositionSection.Start=lastVideoCompositionSection.End;
				videoCompositionSection.End=videoCompositionSection.Start+delta;
			}

			// Sections from newIndex on make room for the moved section by shifting right by its
			// length. This must happen before the Insert, so the moved section itself is not
			// shifted.
			for (int i=newIndex; i<m_sections.Count; i++)
			{
				VideoCompositionSection vch2=m_sections[i];
				vch2.Start+=delta;
				vch2.End+=delta;
			}

			m_sections.Insert(newIndex, videoCompositionSection);

			// Move section node within group
			INode sceneNode=((ReadOnlyCollection<INode>)m_sectionListGroup.Children)[oldIndex];
			m_sectionListGroup.MoveChild(sceneNode, newIndex);

			// Fix current section index if necessary
			if (m_currentSectionIndex==oldIndex)
			{
				// Update current section if it was moved
				m_currentSectionIndex=newIndex;
			}
			else if (oldIndex<m_currentSectionIndex && newIndex>=m_currentSectionIndex)
			{
				// Section was moved to the right of the current section
				m_currentSectionIndex--;
			}
			else if (oldIndex>m_currentSectionIndex && newIndex<=m_currentSectionIndex)
			{
				// Section was moved to the left of the current section
				m_currentSectionIndex++;
			}

			m_videoComposer.UpdateTimeline(true);
		}

		private void sector_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// These handlers can still fire during or after teardown, so they return early once
			// disposed or when no document is set.
			if (m_disposed || m_document==null || m_sectors==null)
				return;

			if (m_document is IDirectStoryboard)
				throw new MediaComponentException("VideoDocumentPlayer.sector_PropertyChanged: m_document is Model.Presenter.IDirectStoryboard");

			IPresenterItemSector sector=sender as IPresenterItemSector;
			if (sector!=null && m_sectors.ContainsKey(sector))
			{
				VideoCompositionSector vcSector=m_sectors[sector];
				if (vcSector!=null)
				{
					// Only cue changes affect the composed range. Other property changes are
					// ignored.
					if (e.PropertyName=="CueIn" || e.PropertyName=="CueOut")
					{
						vcSector.UpdateRange();
						return;
					}
				}
			}
		}

		private void sector_ViewPropertyChanged(IPresenterItemSector sector, int viewIndex, string propertyName)
		{
			if (m_disposed || m_document==null || m_sectors==null)
				return;

			if (sector!=null && m_sectors.ContainsKey(sector))
			{
				VideoCompositionSector vcSector=m_sectors[sector];
				if (vcSector!=null)
				{
					// A changed drawing document of a sector view is rebuilt in its section. A
					// changed drawing URL only forces a repaint.
					if (propertyName=="DrawingDocument")
					{
						VideoCompositionSection videoCompositionSection=GetVideoCompositionSection(sector.ParentSection);
						if (videoCompositionSection!=null)
							videoCompositionSection.AddOrUpdateVideoCompositionSectorView(vcSector, viewIndex);
						return;
					}
					else if (propertyName=="DrawingUrl")
					{
						// Force update of timeline (i.e. repaint) - necessary e.g. to display "This media is not registered"
						RepaintVideo();
					}
				}
			}
		}

		private void section_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (m_disposed || m_document==null || m_sections==null)
				return;

			if (e.PropertyName=="SectionViewMap")
			{
				IPresenterItemSection presenterItemSection=sender as IPresenterItemSection;
				if (presenterItemSection!=null)
				{
					VideoCompositionSection videoCompositionSection=GetVideoCompositionSection(presenterItemSection);
					if (videoCompositionSection!=null)
					{
							// New views are added, then the timeline is rebuilt without a full
							// update, and only then is the last view configuration reapplied to
							// the rebuilt views.
							videoCompositionSection.AddOrUpdateVideoCompositionSectionViews(m_compositionView.ViewBoxManager);
						 
						m_videoComposer.UpdateTimeline(false);

						videoCompositionSection.ApplyLastViewConfiguration();
						m_videoComposer.UpdateTimelineObjectFlags();
						return;
					}
				}
			}
			else if (e.PropertyName=="MediaProperties")
			{
				IPresenterItemSection presenterItemSection=sender as IPresenterItemSection;
				if (presenterItemSection!=null)
				{
					MediaProperties mediaProperties=presenterItemSection.MediaProperties;

					// Recompute the view box from the media properties
					IViewBoxManager viewBoxManager=m_compositionView.ViewBoxManager;
					Rect2 viewBox=ViewBoxHelper.ComputeViewBoxFromMediaProperties(mediaProperties);
					// The handler is detached while ZoomFactor and OriginalViewBox change, so
					// intermediate view box changes do not trigger UpdateSceneFrames. It is
					// reattached at the end of this branch.
					viewBoxManager.ViewBox0Changed-=new ViewBoxManagerChangedHandler(ViewBoxManager_ViewBox0Changed);
					viewBoxManager.ZoomFactor=0;
					viewBoxManager.OriginalViewBox=viewBox;
					VideoCompositionSection videoCompositionSection=GetVideoCompositionSection(presenterItemSection);
					if (videoCompositionSection!=null)
					{
						videoCompositionSection.UpdateSceneFrame(viewBoxManager, true, true);
						videoCompositionSection.UpdateFrameRateAndOrientation();
					}
					IPresenterItemScene presenterItemScene=presenterItemSection as IPresenterItemScene;
					// Only buffer-scheme scenes push the recomputed view box into the composition
					// drawing document.
					if (presenterItemScene!=null && presenterItemScene.MediaPath!=null && new Uri(presenterItemScene.MediaPath).Scheme==MediaSchemes.BufferScheme)
					{
						if (m_drawingDocument!=null)
							m_drawingDocument.ViewBox=viewBox;
					}
					UpdateCompositionFrameRate();
					viewBoxManager.ViewBox0Changed+=new ViewBoxManagerChangedHandler(ViewBoxManager_ViewBox0Changed);
				}
			}
			else if (e.PropertyName=="DeviceTrackList")
			{
				// Reconnect the data source and image resource managers of all view drawing documents
				IPresenterItemScene presenterItemScene=sender as IPresenterItemScene;
				if (presenterItemScene!=null)
				{
					// Each view's drawing document is reconnected to the scene's data source and
					// image resource managers after the device tracks change.
					foreach(int viewIndex in presenterItemScene.ViewIndices)
					{
						IDocument document=presenterItemScene.GetViewDrawingDocument(viewIndex);
						if (document!=null)
						{
							presenterItemScene.ConnectDataSourceManager(document);
							presenterItemScene.ConnectImageResourceManager(document);
						}
					}
				}
			}
		}

		private void section_ViewPropertyChanged(IPresenterItemSection section, int viewIndex, string propertyName)
		{
			if (m_disposed || m_document==null || m_sections==null)
				return;

			if (propertyName=="DrawingDocument")
			{
				if (m_document is IDirectStoryboard)
					throw new MediaComponentException("VideoDocumentPlayer.section_ViewPropertyChanged: m_document is Model.Presenter.IDirectStoryboard");

				if (section!=null)
				{
					VideoCompositionSection videoCompositionSection=GetVideoCompositionSection(section);
					if (videoCompositionSection!=null)
						videoCompositionSection.UpdateViewDrawingDocument(viewIndex);
				}
			}
		}

		private void section_ChildAdded(IPresenterItem presenterItem)
		{
			if (m_document is IDirectStoryboard)
				throw new MediaComponentException("VideoDocumentPlayer.section_ChildAdded: m_document is Model.Presenter.IDirectStoryboard");

			IPresenterItemSection parentPresenterItemSection=presenterItem.Parent as IPresenterItemSection;
			if (parentPresenterItemSection!=null)
			{
				VideoCompositionSection videoCompositionSection=GetVideoCompositionSection(parentPresenterItemSection);
				if (videoCompositionSection!=null)
				{
					IPresenterItemSector sector=presenterItem as IPresenterItemSector;
					int sectionIndex=GetSectionIndex(parentPresenterItemSection);
					// The sector index is taken from the parent's child count after the addition.
					int sectorIndex=parentPresenterItemSection.GetChildCount();
					AddVideoCompositionSector(videoCompositionSection, sector, sectionIndex, sectorIndex);
				}
			}
		}

		private void section_ChildRemoved(IPresenterItem presenterItem, int index)
		{
			if (m_document is IDirectStoryboard)
				throw new MediaComponentException("VideoDocumentPlayer.section_ChildAdded: m_document is Model.Presenter.IDirectStoryboard");

			IPresenterItemSector sector=presenterItem as IPresenterItemSector;
			if (sector==null)
				throw new MediaComponentException("VideoDocumentPlayer.section_ChildRemoved: sector == null");
			IPresenterItemSection parentPresenterItemSection=presenterItem.Parent as IPresenterItemSection;
			if (parentPresenterItemSection!=null)
			{
				VideoCompositionSection videoCompositionSection=GetVideoCompositionSection(parentPresenterItemSection);
				// RemoveVideoCompositionSector throws when the sector is not registered.
				RemoveVideoCompositionSector(videoCompositionSection, sector);
			}
		}

		private void section_ChildMoved(IPresenterItem presenterItem, int oldIndex, int newIndex)
		{
			// Adjust VideoCompositionSection
			IPresenterItemSector sector=presenterItem as IPresenterItemSector;
			if (sector!=null && m_sectors.ContainsKey(sector))
			{
				VideoCompositionSection videoCompositionSection=GetVideoCompositionSection(sector.ParentSection);
				if (videoCompositionSection!=null)
				{
					VideoCompositionSector videoCompositionSector=m_sectors[sector];
					videoCompositionSection.MoveSector(videoCompositionSector, newIndex);
				}
			}
		}
		#endregion Tie into presenter events
		#region m_videoComposer_SectionBoundaryCrossed
		/// <summary>
		/// The composer reports the position at which a section boundary was crossed, and the
		/// direction of travel.
		/// </summary>
		private void m_videoComposer_SectionBoundaryCrossed(object sender, long composerPosition, int direction)
		{
			// A section's End belongs to the next section (see
			// GetSectionIndexFromComposerPosition). So when moving backwards, the position is
			// stepped back by one unit to land in the section being entered. For a boundary at 100
			// crossed backwards, 99 is looked up, which is the section ending at 100.
			if (direction<0)
					composerPosition--;
			VideoCompositionSection videoCompositionSection=GetVideoCompositionSectionFromComposerPosition(composerPosition);
			if (videoCompositionSection!=null)
			{
				m_currentSectionIndex=GetSectionIndex(videoCompositionSection.Section);
				UpdateCompositionFrameRate();
				RaiseEvent(CurrentSectionChanged, this, CreateVideoEventArgs());
			}
			else
				RaiseEvent(SectionCueOutReached, this, CreateVideoEventArgs());
		}
        #endregion m_videoComposer_SectionBoundaryCrossed

		#region m_VideoElementFullscreen_Changed
		private void m_videoComposer_VideoElementFullscreenChanged(object sender, bool isFullscreen)
		{
			if (VideoElementFullscreenChanged != null)
				VideoElementFullscreenChanged(this, isFullscreen);
		}
		private void ViewBoxManager_ViewBox0Changed(IViewBoxManager sender)
		{
			UpdateSceneFrames();
			UpdateLiveVideoNodes();
		}

		/// <summary>
		/// Every section is reframed when the view box changes; callers ensure m_sections entries
		/// are non-null.
		/// </summary>
		private void UpdateSceneFrames()
		{
			if (m_sections==null)
				return;
			for (int sectionIndex=0; sectionIndex<m_sections.Count; sectionIndex++)
				GetVideoCompositionSection(sectionIndex).UpdateSceneFrame(m_compositionView.ViewBoxManager, false, false);
		}

		private void UpdateLiveVideoNodes()
		{
		}
		#endregion m_VideoElementFullscreen_Changed
		#region Tie into presenter document changes
		#region DirectStoryboard API
		private void SetDirectStoryboard(IDirectStoryboard storyboard)
		{
			if (storyboard==null)
				throw new PresenterModelException("VideoDocumentPlayer.SetDirectStoryboard: storyboard == null");

			IDocument drawingDocument=storyboard.DrawingDocument;
			// Jump up in the drawing document tree: The composed document (m_document) has a drawing
			// document with a modifiable section list group. Thus the storyboard object itself has a 
			// drawing document pointing to storyboard node which is the child of this modifiable section list
			// group
			if (drawingDocument==null || drawingDocument.ChildCount!=1)
				throw new PresenterModelException("VideoDocumentPlayer.SetDirectStoryboard: drawingDocument == null || drawingDocument.ChildCount != 1");

			if (drawingDocument.ChildCount!=storyboard.GetChildCount())
				throw new PresenterModelException("VideoDocumentPlayer.SetDirectStoryboard: drawingDocument.ChildCount != storyboard.GetChildCount()");
			Renmevik.Model.Drawing.IStoryboard storyboardNode=((ReadOnlyCollection<INode>)drawingDocument.Children)[0] as Renmevik.Model.Drawing.IStoryboard;
			if (storyboardNode==null)
				throw new PresenterModelException("VideoDocumentPlayer.SetDirectStoryboard: storyboardNode == null");

			m_document=storyboard;
			m_drawingDocument=drawingDocument;
			m_sectionListGroup=storyboardNode;
			for (int sbItemIndex=0; sbItemIndex<storyboard.GetChildCount(); sbItemIndex++)
			{
				Renmevik.Model.Presenter.IStoryboardItem storyboardItem=storyboard.GetChild(sbItemIndex) as Renmevik.Model.Presenter.IStoryboardItem;
				
				Renmevik.Model.Drawing.IStoryboardItem storyboardItemNode=((ReadOnlyCollection<INode>)storyboardNode.Children)[0] as Renmevik.Model.Drawing.IStoryboardItem;
				if (storyboardItemNode==null)
					throw new PresenterModelException("VideoDocumentPlayer.SetDirectStoryboard: storyboardItemNode == null");
				VideoCompositionStoryboardItem videoCompositionStoryboardItem=new VideoCompositionStoryboardItem(storyboardItem, sbItemIndex, -1, TempNodeFlags.None);
				// Direct storyboard items take their timeline placement from the existing drawing
				// nodes instead of being laid out here.
				videoCompositionStoryboardItem.Start=storyboardItemNode.Start;
				videoCompositionStoryboardItem.End=storyboardItemNode.End;
				videoCompositionStoryboardItem.StoryboardItemNode=storyboardItemNode;
				videoCompositionStoryboardItem.UpdateSceneFrame(m_compositionView.ViewBoxManager, false, false);
				m_sections.Add(videoCompositionStoryboardItem);
			}
			if (IsConnected)
			{
				UpdateFrameRateForDirectStoryboard();
				VideoComposer.SetDrawingDocument(m_drawingDocument);
			}
			RegisterSectionEvents();
			RegisterDocumentEvents();
		}

		private void UpdateFrameRateForDirectStoryboard()
		{
			List<IVideoNode> videoNodes=new List<IVideoNode>();
			FindVideoNodesVisitor findVideoNodesVisitor=new FindVideoNodesVisitor(videoNodes);
			m_drawingDocument.Accept(findVideoNodesVisitor);
			if (videoNodes.Count>0)
			{
				IVideoNode videoNode=videoNodes[0];
				// The frame rate comes from the first video node found. If there is none, 25 fps
				// is used.
				VideoComposer.FrameRate=new FrameRate(videoNode.FrameRateNumerator, videoNode.FrameRateDenominator);
			}
			else
				VideoComposer.FrameRate=new FrameRate(25);
		}
		#endregion
		#region PlaylistBase Api
		private void SetPlaylistBase(ISmartPlaylist playlistBase)
		{
			if (playlistBase!=null && playlistBase.PlaylistSectionList!=null)
			{
				m_drawingDocument=null;
				m_documentIsTrailer=false;

				// A fresh composition document is built: a section group holding one node per
				// section, plus an optional proxy to the source drawing document. All of them
				// start at 0 with length 0 and are extended as sections are added.
				IDocument document=new Document();	
				document.TempName="compositionDrawingDocument";
				document.Start=0;
				document.End=0;
				ISectionGroup playlistSectionListGroup=new SectionGroup();
				playlistSectionListGroup.TempName="playlistSectionListGroup";
				playlistSectionListGroup.Start=0;
				playlistSectionListGroup.End=0;
				document.AddChild(playlistSectionListGroup);

				int sectionCount=playlistBase.PlaylistSectionList.Count;

				IDocument presenterItemDocument=playlistBase.DrawingDocument;
				IProxyNode matchProxyNode=null;
				if (presenterItemDocument!=null)
				{
					matchProxyNode=new ProxyNode(presenterItemDocument);
					matchProxyNode.Start=0;
					matchProxyNode.End=0;
					matchProxyNode.TempName="playlistProxyNode";
					document.AddChild(matchProxyNode);
				}

				// Set documents and views again - so the document can be returned by
				// this function
				m_document=playlistBase;
				m_drawingDocument=document;
				m_matchProxyNode=matchProxyNode;
				m_sectionListGroup=playlistSectionListGroup;

				FrameRate commonFrameRate=new FrameRate(0);
				// A common frame rate is only looked for on composers with a real composition
				// timeline. Otherwise it stays invalid and no rounding happens.
				if (VideoPlayerCapabilities.HasRealCompositionTimeline)
					commonFrameRate=GetCommonFrameRate(playlistBase);
				
				for (int sectionIndex=0; sectionIndex<sectionCount; sectionIndex++)
				{
					IPlaylistSection playlistSection=playlistBase.PlaylistSectionList[sectionIndex];
					Rect2 viewBox=AddVideoCompositionSectionFromPlaylistSection(playlistSection, sectionIndex, commonFrameRate);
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

		private Rect2 AddVideoCompositionSectionFromPlaylistSection(IPlaylistSection playlistSection, int sectionIndex, FrameRate commonFrameRate)
		{
			if (!(m_document is ISmartPlaylist))
				throw new PresenterModelException("VideoDocumentPlayer.AddVideoCompositionSectionFromPlaylistSection: !(m_document is Model.Presenter.IPlaylistBase)");
			long extension=VideoPlayerCapabilities.SectionExtension;
			// Each section occupies its cue range plus the capability's SectionExtension, appended
			// at the current group end. For example, a group end of 1000, cue range 200-700 and
			// extension 40 give [1000,1540).
			long sectionDuration=playlistSection.CueOut-playlistSection.CueIn+extension;
			long oldStart=m_sectionListGroup.End;
			long oldEnd=oldStart+sectionDuration;
			// With a valid common frame rate, both ends are rounded forward to frame boundaries,
			// and the duration is taken from the rounded ends so sections stay contiguous.
			if (VideoPlayerCapabilities.HasRealCompositionTimeline && commonFrameRate.IsValid)
			{
				oldStart=VideoComposer.RoundVideoPosition(oldStart, VideoPositionRoundingMode.Forward);
				oldEnd=VideoComposer.RoundVideoPosition(oldEnd, VideoPositionRoundingMode.Forward);
				sectionDuration=oldEnd-oldStart;
			}

			VideoCompositionScene videoCompositionScene=new VideoCompositionScene(playlistSection, sectionIndex, -1, TempNodeFlags.None);

			videoCompositionScene.Start=oldStart;
			videoCompositionScene.End=oldEnd;

			videoCompositionScene.CreateSectionViewListGroup();

			// Add or update composition section views and obtain a viewbox to be used
			Rect2 viewBox=videoCompositionScene.AddOrUpdateVideoCompositionSectionViews(m_compositionView.ViewBoxManager);

			m_sectionListGroup.AddChild(videoCompositionScene.SectionViewListGroup);

			// Update / synchronize playlist sectors
			for (int sectorIndex=0; sectorIndex<playlistSection.PlaylistSectorList.Count; sectorIndex++)
			{
				IPlaylistSector sector=playlistSection.PlaylistSectorList[sectorIndex];
				AddVideoCompositionSector(videoCompositionScene, sector, sectionIndex, sectorIndex);
			}
			// A section may be registered only once; a second entry would break index lookups by
			// section.
			if (GetVideoCompositionSection(playlistSection)!=null)
				throw new MediaComponentException("VideoDocumentPlayer.AddVideoCompositionSectionFromPlaylistSection: vcSection2 != null");
			m_sections.Add(videoCompositionScene);
			// The document, the group and the proxy node always end at the last section's end.
			m_sectionListGroup.End=oldEnd;
			m_drawingDocument.End=oldEnd;
			if (m_matchProxyNode!=null)
				m_matchProxyNode.End=oldEnd;
			return viewBox;
		}
		#endregion
		#region Match API
		/// <summary>
		/// Sets the match.
		/// </summary>
		/// <param name="match">The match.</param>
		private void SetMatch(IPresenterItemMatch match)
		{
			if (match!=null && match.SceneList!=null)
			{
				m_drawingDocument=null;
				m_documentIsTrailer=match.IsTrailer;

				IDocument document=new Document();	
				document.TempName="compositionDrawingDocument";
				document.Start=0;
				document.End=0;
				ISectionGroup sceneListGroup=new SectionGroup();
				sceneListGroup.TempName="sceneListGroup";
				sceneListGroup.Start=0;
				sceneListGroup.End=0;
				document.AddChild(sceneListGroup);

				int sectionCount=match.SceneList.Count;

				// Find first recording scene
				int recordingSceneIndex=-1;
				
				ObservableCollection<IPresenterItemStatusInfo> statusInfoList=match.StatusInfoList;
				if (statusInfoList!=null)
				{
					for (int sceneIndex=0; sceneIndex<sectionCount; sceneIndex++)
					{
						IPresenterItemScene scene=match.SceneList[sceneIndex];
						for (int i=0; i<statusInfoList.Count; i++)
						{
							SceneStatusInfo sceneStatusInfo=statusInfoList[i] as SceneStatusInfo;
							if (sceneStatusInfo!=null && sceneStatusInfo.Scene==scene && sceneStatusInfo.StatusInfo==PresenterItemStatusInfoEnum.RecordingMedia)
							{
								recordingSceneIndex=sceneIndex;
								break;
							}
						}
						if (recordingSceneIndex>=0)
							break;
					}
				}

				// Add all live video nodes for potential use in timeline composer
				if (recordingSceneIndex<0)
				{
					foreach(KeyValuePair<string, ILiveVideoNode> pair in m_liveVideoNodeMap)
					{
						ILiveVideoNode liveVideoNode=pair.Value;
						if (liveVideoNode.Parent!=null)
							liveVideoNode.Parent.RemoveChild(liveVideoNode);
						document.AddChild(liveVideoNode);
					}
				}

				IDocument presenterItemDocument=match.DrawingDocument;
				IProxyNode matchProxyNode=null;
				if (presenterItemDocument!=null)
				{
					matchProxyNode=new ProxyNode(presenterItemDocument);
					matchProxyNode.Start=0;
					matchProxyNode.End=0;
					matchProxyNode.TempName="matchProxyNode";
					document.AddChild(matchProxyNode);
				}

				// Set documents and views again - so the document can be returned by
				// this function
				m_document=match;
				m_drawingDocument=document;
				m_matchProxyNode=matchProxyNode;
				m_sectionListGroup=sceneListGroup;

				FrameRate commonFrameRate=new FrameRate(0);
				if (VideoPlayerCapabilities.HasRealCompositionTimeline)
					commonFrameRate=GetCommonFrameRate(match);
				
				for (int sectionIndex=0; sectionIndex<sectionCount; sectionIndex++)
				{
					IPresenterItemScene scene=match.SceneList[sectionIndex];
					Rect2 viewBox=AddVideoCompositionSectionFromScene(scene, sectionIndex, recordingSceneIndex, commonFrameRate);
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

		private FrameRate GetCommonFrameRate(IPresenterItemDocument document)
		{
			FrameRate result=new FrameRate(0);
			// All sections must share the same rounded time per frame. A single mismatch yields an
			// invalid rate (0,0), and an empty list yields FrameRate(0).
			for (int i=0; i<document.SectionList.Count; i++)
			{
				MediaProperties mediaProperties=document.SectionList[i].MediaProperties;
				FrameRate fr=new FrameRate(mediaProperties);
				if (i==0)
					result=fr;
				else if (fr.AverageTimePerFrameRoundedAsLong!=result.AverageTimePerFrameRoundedAsLong)
					result=new FrameRate(0,0);
			}
			return result;
		}

		private void UpdateCompositionFrameRate()
		{
			if (IsConnected && m_sections.Count>0)
			{
				// The current section drives the frame rate; without a valid current index,
				// section 0 is used.
				int videoCompositionSectionIndex=0;
				if (m_currentSectionIndex>=0 && m_currentSectionIndex<m_sections.Count)
					videoCompositionSectionIndex=m_currentSectionIndex;
				IPresenterItemSection section=m_sections[videoCompositionSectionIndex].Section;
				// Sections without a view map leave the composer frame rate unchanged. Two or more
				// views set an unknown rate (0).
				if (section.SectionViewMap==null)
					return;
				else if (section.SectionViewMap.Keys.Count>=2)
					VideoComposer.FrameRate=new FrameRate(0);
				else
				{
					MediaProperties mediaProperties=section.MediaProperties;
					if (mediaProperties!=null)
					{
						FrameRate frameRate=new FrameRate(mediaProperties);
						VideoComposer.FrameRate=frameRate;
					}
				}
			}
		}

		private Rect2 AddVideoCompositionSectionFromScene(IPresenterItemScene scene, int sectionIndex, int recordingSceneIndex, FrameRate commonFrameRate)
		{
			if (!(m_document is IPresenterItemMatch))
				throw new PresenterModelException("VideoDocumentPlayer.SetStoryboard: !(m_document is Model.Presenter.IPresenterItemMatch)");
			// Cue-ins and cue-outs are completed before the duration below is derived from them.
			UpdateSceneCueInOut(scene);

			foreach(int viewIndex in scene.ViewIndices)
			{
				IDocument document=scene.GetViewDrawingDocument(viewIndex);
				if (document!=null)
				{
					scene.ConnectDataSourceManager(document);
					scene.ConnectImageResourceManager(document);
				}
			}

			long extension=VideoPlayerCapabilities.SectionExtension;
			long sectionDuration=scene.CueOut-scene.CueIn+extension;
			long oldStart=m_sectionListGroup.End;
			long oldEnd=oldStart+sectionDuration;
			if (VideoPlayerCapabilities.HasRealCompositionTimeline && commonFrameRate.IsValid)
			{
				// Round "start" and "end" if possible
				oldStart=VideoComposer.RoundVideoPosition(oldStart, VideoPositionRoundingMode.Forward);
				oldEnd=VideoComposer.RoundVideoPosition(oldEnd, VideoPositionRoundingMode.Forward);
				sectionDuration=oldEnd-oldStart;
			}

			// Match scenes receive AddSourceProcessors, while playlist sections use
			// TempNodeFlags.None.
			VideoCompositionScene videoCompositionScene=new VideoCompositionScene(scene, sectionIndex, recordingSceneIndex, TempNodeFlags.AddSourceProcessors);
			videoCompositionScene.Start=oldStart;
			videoCompositionScene.End=oldEnd;

			videoCompositionScene.CreateSectionViewListGroup();

			// Add or update composition section views and obtain a viewbox to be used
			Rect2 viewBox=videoCompositionScene.AddOrUpdateVideoCompositionSectionViews(m_compositionView.ViewBoxManager);

			m_sectionListGroup.AddChild(videoCompositionScene.SectionViewListGroup);

			// Add new sectors
			for (int sectorIndex=0; sectorIndex<scene.SegmentList.Count; sectorIndex++)
			{
				IPresenterItemSegment segment=scene.SegmentList[sectorIndex];
				AddVideoCompositionSector(videoCompositionScene, segment, sectionIndex, sectorIndex);
			}

			// Enter section
			if (GetVideoCompositionSection(scene)!=null)
				throw new MediaComponentException("VideoDocumentPlayer.AddVideoCompositionSectionFromScene: vcSection2 != null");
			m_sections.Add(videoCompositionScene);
			m_sectionListGroup.End=oldEnd;
			m_drawingDocument.End=oldEnd;
			if (m_matchProxyNode!=null)
				m_matchProxyNode.End=oldEnd;

			return viewBox;
		}

		private void PreloadMatch(IPresenterItemMatch match)
		{
			// Only the first scene of a match is preloaded; its cues are completed first, exactly
			// as on load.
			if (match!=null && match.SceneList!=null && match.SceneList.Count>0)
			{
				IPresenterItemScene scene=match.SceneList[0];
				UpdateSceneCueInOut(scene);

				MediaProperties mediaProperties=scene.MediaProperties;
				VideoOrientationEnum videoOrientation=VideoOrientation.GetVideoOrientationFromTransformedSize(mediaProperties.Width, mediaProperties.Height);

				MediaDescriptor mediaDescriptor=new MediaDescriptor();
				mediaDescriptor.CueIn=scene.CueIn;
				mediaDescriptor.CueOut=scene.CueOut;
				mediaDescriptor.SyncOffset=0;
				mediaDescriptor.IsMedialess=false;
				mediaDescriptor.MediaPath=scene.MediaPath;
				mediaDescriptor.PreviewPath=scene.PreviewPath;
				mediaDescriptor.PDPreviewPath=scene.PDPreviewPath;
				// The preload duration is the scene's cue range, not the full media duration.
				mediaDescriptor.MediaDuration=scene.CueOut-scene.CueIn;
				mediaDescriptor.VideoOrientation=videoOrientation;
				mediaDescriptor.FrameRate=new FrameRate(mediaProperties);
				mediaDescriptor.FrameType=(int)Renmevik.Component.Media.FrameTypeEnum.Progressive;
				mediaDescriptor.PixelAspectRatio=mediaProperties.PixelAspectRatio;

				m_videoComposer.PreloadMedia(mediaDescriptor);
			}
		}
		#endregion
		#region AddVideoHelperSector/RemoveVideoHelperSector
		private void AddVideoCompositionSector(VideoCompositionSection vcSection, IPresenterItemSector sector, int sectionIndex, int sectorIndex)
		{
			IPresenterItemSection section=vcSection.Section;
			VideoCompositionSector videoCompositionSector=new VideoCompositionSector(sector, sectionIndex, sectorIndex);
			videoCompositionSector.CreateOrUpdateVideoCompositionSectorViews();
			// The dictionary is indexed by the sector, so re-adding a sector replaces its entry.
			// The handlers are then attached again, so each add must be matched by one removal.
			m_sectors[sector]=videoCompositionSector;
			vcSection.AddSector(videoCompositionSector);
			sector.PropertyChanged+=new PropertyChangedEventHandler(sector_PropertyChanged);
			sector.ViewPropertyChanged+=new SectorViewPropertyChangedHandler(sector_ViewPropertyChanged);

			IPresenterItemScene scene=section as IPresenterItemScene;
			// Only scenes can connect data source and image resource managers to the sector view
			// documents.
			if (scene!=null)
				foreach(int viewIndex in sector.ViewIndices)
				{
					IDocument document=sector.GetViewDrawingDocument(viewIndex);
					if (document!=null)
					{
						scene.ConnectDataSourceManager(document);
						scene.ConnectImageResourceManager(document);
					}
				}
		}

		private void RemoveVideoCompositionSector(VideoCompositionSection vcSection, IPresenterItemSector sector)
		{
			if (sector!=null && m_sectors.ContainsKey(sector))
			{
				sector.PropertyChanged-=new PropertyChangedEventHandler(sector_PropertyChanged);
				sector.ViewPropertyChanged-=new SectorViewPropertyChangedHandler(sector_ViewPropertyChanged);
				VideoCompositionSector videoCompositionSector=m_sectors[sector];
				vcSection.RemoveSector(videoCompositionSector);
				m_sectors.Remove(sector);
			}
			else
				throw new MediaComponentException("VideoDocumentPlayer.RemoveVideoCompositionSector: !(sector != null && m_sectors.ContainsKey(sector))");
		}
		#endregion
		#region UpdateSceneCueInOut
		/// <summary>Updates the cue in/out range of the specified scene</summary>
		/// <param name="scene"></param>
		protected void UpdateSceneCueInOut(IPresenterItemScene scene)
		{
			// A range counts as missing when CueOut<=CueIn or CueIn is long.MinValue. An existing
			// valid range is kept.
			if (scene.CueOut<=scene.CueIn || scene.CueIn==long.MinValue)
			{
				// The scene cue-ins/outs may not be available at load time but only when the composer
				// is connected, so they are derived from the media properties here.
				if (scene.MediaProperties!=null && scene.MediaProperties.Duration>0)
				{
					// This is the "Live button" case
					scene.CueIn=0;
					scene.CueOut=scene.MediaProperties.Duration;
				}
				else if (scene.MediaProperties!=null && scene.MediaProperties.Duration==long.MinValue)
				{
					// This is the "Add metadata" case for movies
					scene.CueIn=0;
					scene.CueOut=0;
					scene.MediaProperties.Duration=0;
				}
				else
				{
					// Unsupported case - use a default range of four hours
					scene.CueIn=0;
					scene.CueOut=TimeConversion.SecondsToReferenceTime(4*3600);
				}
			}
		}
		#endregion
		#endregion
		#endregion
		#endregion
		#region Private members
		private IVideoComposer m_videoComposer;
		private ICompositionView m_compositionView;
		private IDocument m_drawingDocument;
		private INode m_matchProxyNode;
		private ISectionGroup m_sectionListGroup;
		private Dictionary<string, ILiveVideoNode> m_liveVideoNodeMap;
		/// <summary>The transport interface of the composer</summary>
		protected IVideoPlayerTransportBasic m_transportBasic;
		private bool m_isConnected;
		/// <summary>The current document</summary>
		protected IPresenterItemDocument m_document;
		/// <summary>The composition sections of the current document</summary>
		protected List<VideoCompositionSection> m_sections;
		private Dictionary<IPresenterItemSector, VideoCompositionSector> m_sectors;
		private int m_currentSectionIndex;
		private IPresenterItemSector m_currentSector;
		private bool m_isSingleSectionMode;
		private bool m_isSingleSectorMode;
		private bool m_documentIsTrailer;
		private ISectorNavigationFilter m_sectorNavigationFilter;
		private long m_virtualComposerPosition;
		private long m_minOffsetFromSectionEnd;
		#endregion
		#region Protected members
		/// <summary>Generates unique identifiers</summary>
		protected static int g_nextId = 1;
		#endregion
	}
}
