using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using Renmevik.Common;
using Renmevik.Component.Media;
using Renmevik.Library.Base;
using Renmevik.Model.Drawing;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.ViewModel.Presenter;
namespace Renmevik.ViewModel.Media
{
    #region VideoPlayerViewModel
    /// <summary>
    /// Implements IVideoPlayerViewModel.
    /// </summary>
    public abstract partial class VideoPlayerViewModel : PlayerViewModelBase, IVideoPlayerViewModel,
        Renmevik.Component.Media.ISectorNavigationFilter,
        Renmevik.Component.Media.IDocumentLocking, Renmevik.Component.Media.ICompositionView
    {
        public VideoPlayerViewModel(IBasicVideoComponentFactory videoComponentFactory,
            ICompositionView compositionView, IPlaybackSettings playbackSettings)
        {
            // Without an external composition view, this instance serves as its own
            // ICompositionView, which the class implements.
            if(compositionView == null)
                compositionView = this;

            // The derived class must assign m_videoPlayerInterfaceProvider here, because every
            // line below reads from it. As a virtual call from this constructor, it runs before
            // the derived constructor body, so it must not depend on anything that body sets up.
            CreateVideoPlayer(videoComponentFactory, compositionView);

            // The sector timeline view model has to exist before RegisterEvents, which subscribes
            // to its ZoomRangeChanged and PropertyChanged events.
            m_sectorTimelineViewModel = new SectorTimelineViewModel(m_videoPlayerInterfaceProvider);

            RegisterEvents();
            m_videoPlayerSettings = m_videoPlayerInterfaceProvider.VideoPlayerSettings;
            m_videoPlayer = m_videoPlayerInterfaceProvider.VideoPlayer;
            m_transportBasic = m_videoPlayerInterfaceProvider.VideoPlayerTransportBasic;
            m_sectionPlayRange = m_videoPlayerInterfaceProvider.SectionPlayRange;
            m_sectionNavigation = m_videoPlayerInterfaceProvider.SectionNavigation;
            // m_audioPlayback must be assigned before Volume and IsMute are set below, since both
            // properties forward to it.
            m_audioPlayback = m_videoPlayerInterfaceProvider.AudioPlayback;
            // The PlaybackMode setter below reads IsPlaying through m_transportBasic, so that
            // field must already be assigned.
            m_playbackSettings = playbackSettings;

            this.m_viewBoxManager = new ViewBoxManager();
            m_viewBoxManager.StretchMode = StretchMode.Contained;
            this.m_viewBoxManagerStore = new ViewBoxManagerStore();

            try
            {
                // Volume, mute and playback mode persist as cookies. videoPlayer_VolumeChanged and
                // the PlaybackMode setter write them. A missing cookie or a missing BrowserManager
                // means the default value.
                var volumeCookieString = (this.SystemUIHandler.BrowserManager != null) ?
                    this.SystemUIHandler.BrowserManager.GetCookie("volume") : null;
                var muteCookieString = (this.SystemUIHandler.BrowserManager != null) ?
                    this.SystemUIHandler.BrowserManager.GetCookie("mute") : null;
                var playbackmodeCookieString = (this.SystemUIHandler.BrowserManager != null) ?
                    this.SystemUIHandler.BrowserManager.GetCookie("playbackmode") : null;

                // Parsed with the invariant culture to match the "F2" invariant format used when
                // the cookie is written. For example "0.50" reads back as 0.5 whatever the device
                // locale.
                Volume = (volumeCookieString != null) ?
                    double.Parse(volumeCookieString, CultureInfo.InvariantCulture) : 0.5;
                IsMute = (muteCookieString != null) ? bool.Parse(muteCookieString) : false;
                // The cookie holds the enum's integer value. Assigning through the setter writes
                // the cookie again right away.
                PlaybackMode = (playbackmodeCookieString != null) ?
                    (PlaybackModeEnum)(int.Parse(playbackmodeCookieString)) : PlaybackModeEnum.Normal;
            }
            catch(Exception)
            {
                // A single unparsable cookie resets all three settings, including those that
                // parsed before the failure.
                Volume = 0.5;
                IsMute = false;
                PlaybackMode = PlaybackModeEnum.Normal;
            }

            // These are field assignments, so the LiveOffset setter and its call to
            // SetMinOffsetFromSectionEnd are not run during construction.
            m_isLiveReplay = false;
            // Defaults: live offset 1 s, tolerance 0.5 s. With these, IsLive is true while playing
            // within 1.5 s of the end.
            m_liveOffset = TimeConversion.SecondsToReferenceTime(1.0);
            m_liveOffsetTolerance = TimeConversion.SecondsToReferenceTime(0.5);

            // Without playback settings, multi-play starts switched off.
            IsMultiPlay = (m_playbackSettings != null) ? m_playbackSettings.PlaylistPlayAll : false;

            m_timelineSectionViewModelList = new ObservableCollection<ITimelineSectionViewModel>();

            m_zeroDurationSectorNavigationFilter = new ZeroDurationSectorNavigationFilter(this);
            m_nonZeroDurationSectorNavigationFilter = new NonZeroDurationSectorNavigationFilter(this);

            m_keepSpecialSector = false;
            m_keepSpecialSectorWhenJogging = false;
            // -1 is the "cue-out not reached" marker. Every reader tests for >= 0 before using
            // these as positions.
            m_sectionPlayRangeCueOutReachedPosition = -1;
            m_lastSectionCueOutReachedPosition = -1;

            //Commands
            InitCommandBindings();
        }

        protected abstract void CreateVideoPlayer(IBasicVideoComponentFactory videoComponentFactory,
            ICompositionView compositionView);

        protected override void DisposeDerived()
        {
            // Unsubscribe first, while m_videoPlayerInterfaceProvider and
            // m_sectorTimelineViewModel are still set, because UnregisterEvents dereferences both.
            UnregisterEvents();

            StopSectorPauseTimer();
            StopTimelineHiderTimer();

            DestroyTimelineSectionViewModelList();

            if (m_sectorTimelineViewModel != null)
            {
                m_sectorTimelineViewModel.Dispose();
                m_sectorTimelineViewModel = null;
            }

            m_videoPlayerSettings = null;
            m_videoPlayer = null;
            m_transportBasic = null;
            m_sectionPlayRange = null;
            m_sectionNavigation = null;
            m_audioPlayback = null;
            m_zeroDurationSectorNavigationFilter = null;
            m_nonZeroDurationSectorNavigationFilter = null;

            // The provider is disposed only after the interfaces taken from it have been dropped.
            if(m_videoPlayerInterfaceProvider != null)
            {
                m_videoPlayerInterfaceProvider.Dispose();
                m_videoPlayerInterfaceProvider = null;
            }

            // Assigning through the Document setter detaches the section, global cache and freeze
            // handlers of the current document. It also raises the Document-related property
            // changes during disposal.
            Document = null;

            // The base class is disposed last, after everything this class owns has been released.
            base.DisposeDerived();
        }

        // The local command bindings.
        // This will be replaced over time by specific bindings using the MVVM pattern.
        private void InitCommandBindings()
        {
            //Command bindings general.
            AddGlobalCommandBinding(PlayerCommands.PlayCommand,
                Play_Execute, Play_CanExecute);
            AddGlobalCommandBinding(PlayerCommands.PauseCommand,
                Pause_Execute, Pause_CanExecute);
            AddGlobalCommandBinding(PlayerCommands.TogglePlayPauseCommand,
                TogglePlayPause_Execute, TogglePlayPause_CanExecute);
            AddGlobalCommandBinding(PlayerCommands.StopCommand,
                Stop_Execute, Stop_CanExecute);
            AddGlobalCommandBinding(PlayerCommands.StepPrevFrameCommand,
                StepPrevFrame_Execute, StepPrevFrame_CanExecute);
            AddGlobalCommandBinding(PlayerCommands.StepNextFrameCommand,
                StepNextFrame_Execute, StepNextFrame_CanExecute);
            AddGlobalCommandBinding(PlayerCommands.GotoPrevSectionCommand,
                GotoPrevSection_Execute, GotoPrevSection_CanExecute);
            AddGlobalCommandBinding(PlayerCommands.GotoNextSectionCommand,
                GotoNextSection_Execute, GotoNextSection_CanExecute);
            AddGlobalCommandBinding(PlayerCommands.GotoFirstSectionCommand,
                GotoFirstSection_Execute, GotoFirstSection_CanExecute);
            AddGlobalCommandBinding(PlayerCommands.ToggleMultiPlayCommand,
                ToggleMultiPlay_Execute, ToggleMultiPlay_CanExecute);
            AddGlobalCommandBinding(PlayerCommands.ToggleMuteCommand,
                ToggleMute_Execute, ToggleMute_CanExecute);

            AddGlobalCommandBinding(PlayerCommands.SetVideoPositionCommand,
                SetVideoPosition_Execute, SetVideoPosition_CanExecute);

            //Local command bindings.
            AddLocalCommandBinding(PlayerCommands.GotoPrevSectorCommand,
                GotoPrevSector_Execute, GotoPrevSector_CanExecute);
            AddLocalCommandBinding(PlayerCommands.GotoNextSectorCommand,
                GotoNextSector_Execute, GotoNextSector_CanExecute);
        }

        protected bool m_bLastCanPlay, m_bLastCanPrevFrame, m_bLastCanNextFrame, m_bLastCanGotoPrevSector, m_bLastCanGotoNextSector;

        //------- Play logic event handlers --------

        /// <summary>
        /// Registers events.
        /// </summary>
        private void RegisterEvents()
        {
            //Global events.
            if (this.SystemUIHandler.FullscreenHandler != null)
            {
                this.SystemUIHandler.FullscreenHandler.FullscreenChanged +=
                    new FullscreenChangedHandler(SystemUIHandler_FullscreenChanged);
            }

            //VideoPlayer events
            this.m_videoPlayerInterfaceProvider.VideoElementFullscreen.VideoElementFullscreenChanged +=
                new Renmevik.Component.Media.VideoElementFullscreenChangedHandler(videoPlayer_VideoElementFullscreenChanged);

            var events = m_videoPlayerInterfaceProvider.VideoPlayerEvents;
            events.MediaReady += new VideoEventHandler(videoPlayer_MediaReady);
            events.MediaOpened += new VideoEventHandler(videoPlayer_MediaOpened);
            events.MediaFailed += new VideoExceptionEventHandler(videoPlayer_MediaFailed);
            events.TimelineChanged += new VideoEventHandler(videoPlayer_TimelineChanged);
            events.TransportStateChanged += new VideoEventHandler(videoPlayer_TransportStateChanged);
            events.VideoPositionChanged += new VideoEventHandler(videoPlayer_VideoPositionChanged);
            events.InvalidVideoPositionRequested += new VideoEventHandler(videoPlayer_InvalidVideoPositionRequested);
            events.PendingVideoPositionReached += new VideoEventHandler(videoPlayer_PendingVideoPositionReached);
            events.PlayToVideoPositionReached += new VideoEventHandler(videoPlayer_PlayToVideoPositionReached);
            events.SectionCueOutReached += new VideoEventHandler(videoPlayer_SectionCueOutReached);
            events.BufferingProgressChanged += new VideoEventHandler(videoPlayer_BufferingProgressChanged);
            events.DownloadProgressChanged += new VideoEventHandler(videoPlayer_DownloadProgressChanged);

            //Extended events.
            events.SectionCountChanged += new VideoEventHandler(videoPlayer_SectionCountChanged);
            events.SectionDurationChanged += new VideoEventHandler(videoPlayer_SectionDurationChanged);
            events.CurrentSectionChanged += new VideoEventHandler(videoPlayer_CurrentSectionChanged);
            events.CurrentSectorChanged += new VideoEventHandler(videoPlayer_CurrentSectorChanged);
            events.VolumeChanged += new VideoEventHandler(videoPlayer_VolumeChanged);

            m_sectorTimelineViewModel.ZoomRangeChanged += new ZoomRangeChangedHandler(m_sectorTimelineViewModel_ZoomRangeChanged);

            m_sectorTimelineViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(m_sectorTimelineViewModel_PropertyChanged);
        }

        private void UnregisterEvents()
        {
            //Global events.
            if(this.SystemUIHandler.FullscreenHandler != null)
            {
                this.SystemUIHandler.FullscreenHandler.FullscreenChanged -=
                    new FullscreenChangedHandler(SystemUIHandler_FullscreenChanged);
            }

            //VideoPlayer events
            this.m_videoPlayerInterfaceProvider.VideoElementFullscreen.VideoElementFullscreenChanged -=
                new Renmevik.Component.Media.VideoElementFullscreenChangedHandler(videoPlayer_VideoElementFullscreenChanged);

            var events = m_videoPlayerInterfaceProvider.VideoPlayerEvents;
            // Removing a newly created delegate works because delegates compare equal by target
            // and method. This removes exactly the handler added in RegisterEvents.
            events.MediaReady -= new VideoEventHandler(videoPlayer_MediaReady);
            events.MediaOpened -= new VideoEventHandler(videoPlayer_MediaOpened);
            events.MediaFailed -= new VideoExceptionEventHandler(videoPlayer_MediaFailed);
            events.TimelineChanged -= new VideoEventHandler(videoPlayer_TimelineChanged);
            events.TransportStateChanged -= new VideoEventHandler(videoPlayer_TransportStateChanged);
            events.VideoPositionChanged -= new VideoEventHandler(videoPlayer_VideoPositionChanged);
            events.InvalidVideoPositionRequested -= new VideoEventHandler(videoPlayer_InvalidVideoPositionRequested);
            events.PendingVideoPositionReached -= new VideoEventHandler(videoPlayer_PendingVideoPositionReached);
            events.PlayToVideoPositionReached -= new VideoEventHandler(videoPlayer_PlayToVideoPositionReached);
            events.SectionCueOutReached -= new VideoEventHandler(videoPlayer_SectionCueOutReached);
            events.BufferingProgressChanged -= new VideoEventHandler(videoPlayer_BufferingProgressChanged);
            events.DownloadProgressChanged -= new VideoEventHandler(videoPlayer_DownloadProgressChanged);

            //Extended events.
            events.SectionCountChanged -= new VideoEventHandler(videoPlayer_SectionCountChanged);
            events.SectionDurationChanged -= new VideoEventHandler(videoPlayer_SectionDurationChanged);
            events.CurrentSectionChanged -= new VideoEventHandler(videoPlayer_CurrentSectionChanged);
            events.CurrentSectorChanged -= new VideoEventHandler(videoPlayer_CurrentSectorChanged);
            events.VolumeChanged -= new VideoEventHandler(videoPlayer_VolumeChanged);

            m_sectorTimelineViewModel.ZoomRangeChanged -= new ZoomRangeChangedHandler(m_sectorTimelineViewModel_ZoomRangeChanged);

            m_sectorTimelineViewModel.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(m_sectorTimelineViewModel_PropertyChanged);
        }

        private void RegisterSectionEvents()
        {
            if(m_document == null)
                return;

            // Only sections in SectionList at this moment get the handler; the subscription is
            // renewed each time Document is assigned.
            for(int i = 0; i < m_document.SectionList.Count; i++)
                m_document.SectionList[i].PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(Section_PropertyChanged);
        }

        private void UnregisterSectionEvents()
        {
            if(m_document == null)
                return;

            for(int i = 0; i < m_document.SectionList.Count; i++)
                m_document.SectionList[i].PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(Section_PropertyChanged);
        }

        private void RegisterGlobalCacheManagerEvents()
        {
            if(m_document != null && m_document.PresenterContext != null)
            {
                var dataCache = m_document.PresenterContext.GlobalCacheManager.PresenterDataGlobalCache;
                dataCache.PresenterItemAdded += new PresenterItemAddedHandler(globalCache_PresenterItemAdded);
                dataCache.PresenterItemRemoved += new PresenterItemRemovedHandler(globalCache_PresenterItemRemoved);
                dataCache.PresenterItemMoved += new PresenterItemMovedHandler(globalCache_PresenterItemMoved);
            }
        }

        private void UnregisterGlobalCacheManagerEvents()
        {
            if(m_document != null && m_document.PresenterContext != null)
            {
                var dataCache = m_document.PresenterContext.GlobalCacheManager.PresenterDataGlobalCache;
                dataCache.PresenterItemAdded -= new PresenterItemAddedHandler(globalCache_PresenterItemAdded);
                dataCache.PresenterItemRemoved -= new PresenterItemRemovedHandler(globalCache_PresenterItemRemoved);
                dataCache.PresenterItemMoved -= new PresenterItemMovedHandler(globalCache_PresenterItemMoved);
            }
        }

        private void RegisterFreezeManagerEvents()
        {
            if(m_document != null && m_document.PresenterContext != null)
            {
                // Register freeze visibility events.
                m_document.PresenterContext.FreezeManager.FreezeContextChanged += PresenterContext_FreezeContextChanged;
            }
        }

        private void UnregisterFreezeManagerEvents()
        {
            if(m_document != null && m_document.PresenterContext != null)
            {
                // Unregister freeze visibility events.
                m_document.PresenterContext.FreezeManager.FreezeContextChanged -= PresenterContext_FreezeContextChanged;
            }
        }

        //------- IVideoPlayerViewModel Interface --------------

        #region IEditableViewModel interface
        /// <summary>
        /// Indicates if we are currently editing a sector.
        /// (The INotifyPropertyChanged.PropertyChanged event is raised whenever this property changes.)
        /// </summary>
        public virtual bool IsInEditingMode
        {
            get { return m_isInEditingMode; }
            protected set
            {
                m_isInEditingMode = value;
                RaisePropertyChanged("IsInEditingMode");
                RaisePropertyChanged("HasSectorTooltip");
            }
        }

        /// <summary>
        /// Switch to the editing mode.
        /// </summary>
        public void EnterEditingMode()
        {
            if(!this.IsInEditingMode)
            {
                // Set before the steps below. SetSpecialSector and the SetSingleSector call read
                // IsInEditingMode, so play range, sector timeline and drawing visibility are
                // computed for editing. MustPlayPresenterItem also refuses to start playback.
                this.IsInEditingMode = true;
                EnterEditingModeDerived();

                this.PauseOnGotoFirstSection = true;
                this.PauseOnSectionNavigation = true;
                this.PauseOnSectorNavigation = true;

                // A special sector that is a segment of type Normal is dropped on entry. Other
                // special sectors stay and become the sector being edited.
                var segment = m_specialSector as IPresenterItemSegment;
                if(segment != null &&
                    segment.SegmentType == SegmentTypeEnum.Normal)
                {
                    ClearSpecialSector();
                }

                // Saved before SetSingleSector(null, ...) clears m_singleSector, so
                // LeaveEditingMode can return to it. It is null when not in Single Sector Mode.
                m_singleSectorBeforeEditMode = this.SingleSector;
                if(this.IsSingleSectorMode)
                {
                    SetSingleSector(null, PlayModeEnum.Pause);
                }

                IPresenterItemSector sectorToUse = null;

                // Only a special sector with valid cues becomes the edited sector. Otherwise the
                // sector timeline gets null.
                if(m_specialSector != null && m_specialSector.HasValidCues)
                    sectorToUse = m_specialSector;

                if(sectorToUse != null)
                    SetPlayRange(sectorToUse.ParentSection, sectorToUse.CueIn, sectorToUse.CueOut);
                m_sectorTimelineViewModel.Sector = sectorToUse;
                // Sector drawings stay hidden for the whole editing session.
                IsSectorDrawingVisible = false;

                Pause();
            }
        }

        /// <summary>
        /// Leave the editing mode.
        /// </summary>
        public void LeaveEditingMode()
        {
            if(this.IsInEditingMode)
            {
                LeaveEditingModeDerived();

                this.PauseOnGotoFirstSection = false;
                this.PauseOnSectionNavigation = false;
                // Pausing on sector navigation stays on after editing, which is also this flag's
                // initial value. The two section flags return to off.
                this.PauseOnSectorNavigation = true;

                // If a single sector was active before editing, it is restored. Otherwise play
                // ranges and the special sector are dropped.
                if(m_singleSectorBeforeEditMode != null)
                {
                    SetSingleSector(m_singleSectorBeforeEditMode, PlayModeEnum.Pause);
                    m_singleSectorBeforeEditMode = null;
                }
                else
                {
                    ResetPlayRangeOnAllSections();
                    ClearSpecialSector();
                }

                Pause();

                m_sectorTimelineViewModel.Sector = null;
                UpdateZoomRangeFromSectorTimeline(true);

                // Cleared only at the end, so all calls above still run in editing mode.
                // SetSingleSector does not count a view, nothing starts playing, and
                // UpdateZoomRangeFromSectorTimeline(true) marks sector timeline morphing as
                // pending.
                this.IsInEditingMode = false;
            }
        }

        /// <summary>
        /// If our view is a TemplateView, this function gets called when we enter the editing mode.
        /// </summary>
        protected virtual void EnterEditingModeDerived()
        {
        }

        /// <summary>
        /// If our view is a TemplateView, this function gets called when we leave the editing mode.
        /// </summary>
        protected virtual void LeaveEditingModeDerived()
        {
        }
        #endregion IEditableViewModel interface

        #region IActivatableViewModel interface
        public bool IsActivated { get { return m_isActivated; } }

        /// <summary>
        /// Activates the VideoPlayer.
        /// </summary>
        /// <param name="isActivated">If <c>true</c>, the VideoPlayer becomes active,
        /// if <c>false</c> the VideoPlayer becomes inactive.</param>
        public void Activate(bool isActivated)
        {
            // Repeating the current state does nothing, so Connect and Disconnect are only called
            // on real changes.
            if(isActivated == m_isActivated)
                return;

            m_isActivated = isActivated;

            if(m_isActivated)
            {
                m_videoPlayerInterfaceProvider.VideoPlayer.Connect();
            }
            else
            {
                // Playback is paused before the player is disconnected.
                Pause();
                m_videoPlayerInterfaceProvider.VideoPlayer.Disconnect();
            }

            RaisePropertyChanged("IsActivated");
        }
        #endregion IActivatableViewModel interface

        #region IPlaybackStateViewModel interface

        public IPresenterItemDocument Document
        {
            get { return m_document; }
            private set
            {
                // Handlers leave the old document before the field changes and join the new one
                // afterwards. The helpers work on m_document, so this order decides which document
                // they touch. With null, the register calls do nothing.
                UnregisterGlobalCacheManagerEvents();
                UnregisterFreezeManagerEvents();
                UnregisterSectionEvents();

                m_document = value;

                RegisterSectionEvents();
                RegisterGlobalCacheManagerEvents();
                RegisterFreezeManagerEvents();

                RaisePropertyChanged("Document");

                RaisePropertyChanged("IsDocumentLoaded");
                RaisePropertyChanged("CanMultiPlay");
            }
        }

        /// <summary>
        /// Gets if the document to playback is loaded.
        /// </summary>
        public bool IsDocumentLoaded
        {
            get { return m_document != null; }
        }

        /// <summary>
        /// Error message that is shown on the player.
        /// </summary>
        public string ErrorMessage
        {
            get { return m_errorMessage; }
            set
            {
                m_errorMessage = value;
                RaisePropertyChanged("ErrorMessage");
            }
        }

        /// <summary>
        /// Gets the current section.
        /// </summary>
        public IPresenterItemSection CurrentSection
        {
            get { return GetSection(GetCurrentSectionIndex()); }
        }

        /// <summary>
        /// Gets the special sector.
        /// 
        /// If a sector is clicked but doesn't lead to a change in Single Section Mode,
        /// then the sector becomes the special sector, this is important if we want
        /// to display the segment/clip drawing for example.
        /// </summary>
        public IPresenterItemSector SpecialSector
        {
            get { return m_specialSector; }
        }

        /// <summary>
        /// Gets the index of the current section.
        /// </summary>
        public int CurrentSectionIndex
        {
            get { return GetCurrentSectionIndex(); }
        }

        /// <summary>
        /// Gets the index of the current section in the timeline (which doesn't correspond to the 
        /// CurrentSectionIndex when in Single Section Mode).
        /// </summary>
        public int CurrentTimelineSectionIndex
        {
            get { return GetCurrentTimelineSectionIndex(); }
        }

        /// <summary>
        /// Sets the special sector used in <see cref="IVideoPlayerViewModel.SpecialSector"/>.
        /// 
        /// If a sector is clicked but doesn't lead to a change in Single Section Mode,
        /// then the sector becomes the special sector, this is important if we want
        /// to display the segment/clip drawing for example.
        /// </summary>
        /// <param name="sector">Sector that needs to become the special sector.</param>
        /// <param name="bResetPlayRange">If true, reset the play range of all sections.</param>
        /// <param name="bSetPlayRange">If true, force a play range reset.</param>
        public void SetSpecialSector(IPresenterItemSector sector, bool bResetPlayRange, bool bSetPlayRange)
        {
            // Becomes true when a play range is applied for the new sector. At the end it is
            // copied into IsCurrent1 of the new sector's view model.
            bool setVideoPositionRequired = false;

            // Tear down the old special sector: drop its CueIn/CueOut listener, clear IsCurrent1
            // and hide its drawings in every view.
            if(m_specialSector != null)
            {
                m_specialSector.PropertyChanged -= m_specialSector_PropertyChanged;

                {
                    var presenterItemViewModel =
                        m_specialSector.Extension as IPresenterItemViewModel;
                    if(presenterItemViewModel != null)
                    {
                        presenterItemViewModel.IsCurrent1 = false;
                    }

                    // Hide special sector drawing if it exists.
                    foreach(var viewIndex in m_specialSector.ViewIndices)
                    {
                        var doc = m_specialSector.GetViewDrawingDocument(viewIndex);
                        if(doc != null)
                        {
                            doc.IsVisible = false;
                        }
                    }
                }
            }

            var oldSector = m_specialSector;

            m_specialSector = sector;

            // Provisional value; editing mode hides the drawing again further down.
            IsSectorDrawingVisible = (sector != null);

            // Skipped only when old and new are both null. Setting the same non-null sector again
            // still reruns the full refresh, including play range and zoom.
            if(sector != oldSector || sector != null)
            {
                RaisePropertyChanged("SpecialSector");
                RaisePropertyChanged("HasSectorTooltip");
                RaisePropertyChanged("CanGotoNextSector");
                RaisePropertyChanged("CanGotoPrevSector");
                RaiseCanExecuteChanged(GotoNextSectorCommand);
                RaiseCanExecuteChanged(GotoPrevSectorCommand);

                // Load eagerly the drawing documents that are not visible unless they are segments or playlist sector that
                // represents a segment.
                if(sector is IPresenterItemSegment)
                {
                    (sector as IPresenterItemSegment).GetDrawingImage(0);
                }
                else if(sector is IPlaylistSector)
                {
                    // A playlist sector loads the drawing image of the segment it wraps, if it
                    // wraps one.
                    var imageSector = (sector as IPlaylistSector).PresenterItem as IPresenterItemSegment;
                    if(imageSector != null)
                    {
                        imageSector.GetDrawingImage(0);
                    }
                }

                // Only a sector with valid cues can define a play range. Otherwise the sector
                // timeline and all play ranges are cleared.
                if(m_specialSector != null && m_specialSector.HasValidCues)
                {
                    if(bResetPlayRange)
                        ResetPlayRangeOnAllSections();

                    // Editing mode always applies the sector's play range; outside editing, only
                    // when bSetPlayRange asks for it.
                    if(IsInEditingMode || bSetPlayRange)
                    {
                        SetPlayRange(m_specialSector.ParentSection, m_specialSector.CueIn, m_specialSector.CueOut);
                        setVideoPositionRequired = true; //workaround for issue MAC-7528: weird effect with checkbox
                    }

                    if(IsInEditingMode)
                    {
                        m_sectorTimelineViewModel.Sector = m_specialSector;
                        IsSectorDrawingVisible = false;
                    }
                }
                else
                {
                    m_sectorTimelineViewModel.Sector = null;
                    ResetPlayRangeOnAllSections();
                }

                // Morphing is only requested when the special sector actually changed.
                UpdateZoomRangeFromSectorTimeline(sector != oldSector);
            }

            // The new special sector is listened to for cue changes. Its drawings are visible
            // except in editing mode.
            if(m_specialSector != null)
            {
                m_specialSector.PropertyChanged += m_specialSector_PropertyChanged;

                {
                    var presenterItemViewModel =
                        m_specialSector.Extension as IPresenterItemViewModel;
                    if(presenterItemViewModel != null)
                    {
                        presenterItemViewModel.IsCurrent1 = setVideoPositionRequired;
                    }

                    // Restore the visibility of special sector drawing if it exists.
                    foreach(var viewIndex in m_specialSector.ViewIndices)
                    {
                        var doc = m_specialSector.GetViewDrawingDocument(viewIndex);
                        if(doc != null)
                        {
                            doc.IsVisible = !IsInEditingMode;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears the special sector and if we are in Single Section Mode then
        /// it restores the single sector if that one wasn't active.
        /// </summary>
        public void ClearSpecialSector()
        {
            // In Single Sector Mode the special sector falls back to the single sector rather than
            // to null.
            if(IsSingleSectorMode)
            {
                if(m_singleSector != m_specialSector)
                    SetSpecialSector(m_singleSector, false, false);
            }
            else
            {
                // The sector pause timer is stopped, so a pending automatic resume does not fire
                // after the sector is cleared.
                StopSectorPauseTimer();

                SetSpecialSector(null, true, false);

                // The navigation's current sector is cleared too, so the sector navigation
                // commands are re-evaluated from the position.
                m_sectionNavigation.ClearCurrentSector();
                RaisePropertyChanged("CanGotoNextSector");
                RaisePropertyChanged("CanGotoPrevSector");
                RaiseCanExecuteChanged(GotoPrevSectorCommand);
                RaiseCanExecuteChanged(GotoNextSectorCommand);
            }
        }

        /// <summary>
        /// Sets the single sector used when <c>IsSingleSectorMode</c> is <c>true</c>.
        /// 
        /// In the single sector mode of the video player per default we only see the section the
        /// single sector is contained in, and all the sectors contained in the section,
        /// at least if the single sector view mode is activated.
        /// </summary>
        public IPresenterItemSector SingleSector
        {
            get { return m_singleSector; }
            private set
            {
                // Hiding happens even when the value does not change.
                if(value == null)
                    IsSectorDrawingVisible = false;

                if(value != m_singleSector)
                {
                    // IsCurrent2 marks the single sector's view model. It moves from the old
                    // sector to the new one.
                    if(m_singleSector != null)
                    {
                        var presenterItemViewModel =
                            m_singleSector.Extension as IPresenterItemViewModel;
                        if(presenterItemViewModel != null)
                        {
                            presenterItemViewModel.IsCurrent2 = false;
                        }
                    }

                    m_singleSector = value;

                    if(m_singleSector != null)
                    {
                        var presenterItemViewModel =
                            m_singleSector.Extension as IPresenterItemViewModel;
                        if(presenterItemViewModel != null)
                        {
                            presenterItemViewModel.IsCurrent2 = true;
                        }
                    }

                    RaisePropertyChanged("SingleSector");
                    RaisePropertyChanged("IsSingleSectorMode");
                }
            }
        }

        /// <summary>
        /// Indicates if the special sector should always be shown.
        /// New value for KeepSpecialSector.
        /// </summary>
        public bool KeepSpecialSector
        {
            get { return m_keepSpecialSector; }
            set
            {
                m_keepSpecialSector = value;

                if(m_specialSector != null)
                {
                    // Both positions are rounded backward to field boundaries, so any position
                    // inside the cue-in field counts as being on the cue-in. The drawing shows
                    // when kept, or when the player stands on that field.
                    long cueInFieldPosition = m_transportBasic.RoundVideoPosition(m_specialSector.CueIn, VideoPositionRoundingMode.Backward);
                    long videoFieldPosition = m_transportBasic.RoundVideoPosition(m_transportBasic.VideoPosition, VideoPositionRoundingMode.Backward);

                    IsSectorDrawingVisible = m_keepSpecialSector || (videoFieldPosition == cueInFieldPosition);
                }
                RaisePropertyChanged("KeepSpecialSector");
            }
        }

        /// <summary>
        /// Indicates if the special sector should always be shown when jogging.
        /// New value for KeepSpecialSectorWhenJogging.
        /// </summary>
        public bool KeepSpecialSectorWhenJogging
        {
            get { return m_keepSpecialSectorWhenJogging; }
            set
            {
                m_keepSpecialSectorWhenJogging = value;
                RaisePropertyChanged("KeepSpecialSectorWhenJogging");
            }
        }

        /// <summary>
        /// Indicates if the special sector should always be shown when adding sectors.
        /// </summary>
        public bool KeepSpecialSectorWhenAddingSector
        {
            get { return m_keepSpecialSectorWhenAddingSector; }
            set
            {
                m_keepSpecialSectorWhenAddingSector = value;
                RaisePropertyChanged("KeepSpecialSectorWhenAddingSector");
            }
        }

        public PlaybackModeEnum PlaybackMode
        {
            get { return m_playbackMode; }
            set
            {
                m_playbackMode = value;

                // Changing the mode during playback re-plans it at once. Normal plays freely and
                // forgets the play-to target; the other modes play to the next sector.
                if(IsPlaying)
                {
                    if(m_playbackMode == PlaybackModeEnum.Normal)
                    {
                        m_playToSector = null;
                        m_transportBasic.Play();
                    }
                    else
                    {
                        PlayToNextSector();
                    }
                }

                try
                {
                    if(this.SystemUIHandler != null && this.SystemUIHandler.BrowserManager != null)
                    {
                        int valueInt = (int)m_playbackMode;
                        // The enum's integer value is stored; the constructor parses it back.
                        this.SystemUIHandler.BrowserManager.SetCookie("playbackmode", valueInt.ToString(), 28);
                    }
                }
                catch(Exception)
                {
                    // Silently ignore.
                }

                RaisePropertyChanged("PlaybackMode");
            }
        }

        public long SectorPauseDuration
        {
            get { return m_sectorPauseDuration; }
            set
            {
                m_sectorPauseDuration = value;
                RaisePropertyChanged("SectorPauseDuration");
            }
        }

        public bool AutoHighlightSectionFromVideoPosition
        {
            get { return m_autoHighlightSectionFromVideoPosition; }
            set
            {
                m_autoHighlightSectionFromVideoPosition = value;
                RaisePropertyChanged("AutoHighlightSectionFromVideoPosition");
            }
        }

        public bool AutoHighlightSectorFromVideoPosition
        {
            get { return m_autoHighlightSectorFromVideoPosition; }
            set
            {
                m_autoHighlightSectorFromVideoPosition = value;
                RaisePropertyChanged("AutoHighlightSectorFromVideoPosition");
            }
        }

        /// <summary>
        /// Indicates if a match panel is embedded in the video player.
        /// </summary>
        public bool HasEmbeddedMatchPanel
        {
            get { return m_hasEmbeddedMatchPanel; }
            set
            {
                m_hasEmbeddedMatchPanel = value;
                RaisePropertyChanged("HasEmbeddedMatchPanel");
            }
        }

        /// <summary>
        /// Indicates if the embedded match panel is visible.
        /// </summary>
        public bool IsEmbeddedMatchPanelVisible
        {
            get { return m_isEmbeddedMatchPanelVisible; }
            set
            {
                m_isEmbeddedMatchPanelVisible = value;
                RaisePropertyChanged("IsEmbeddedMatchPanelVisible");
            }
        }

        /// <summary>
        /// Indicates if the playback is temporarily dimmed.
        /// </summary>
        public bool IsDimmed
        {
            get { return m_isDimmed; }
            set
            {
                m_isDimmed = value;
                RaisePropertyChanged("IsDimmed");
            }
        }

        /// <summary>
        /// Gets or sets the value indicating if the playback controller is visible.
        /// </summary>
        public bool IsPlaybackControllerVisible
        {
            get { return m_isPlaybackControllerVisible; }
            set
            {
                if(m_isPlaybackControllerVisible == value)
                    return;

                m_isPlaybackControllerVisible = value;
                RaisePropertyChanged("IsPlaybackControllerVisible");
            }
        }

        /// <summary>
        /// Gets or sets if the drawing document for the sector is visible.
        /// </summary>
        public bool IsSectorDrawingVisible
        {
            get { return m_isSectorDrawingVisible; }
            set
            {
                bool hasChanged = false;

                // The flag is stored even without a special sector, but drawing documents only
                // change when one exists.
                m_isSectorDrawingVisible = value;

                if(m_specialSector != null)
                {
                    // Editing mode always keeps the documents hidden, whatever value is set.
                    bool isCurrentlyVisible = value && !IsInEditingMode;
                    foreach(var viewIndex in m_specialSector.ViewIndices)
                    {
                        var doc = m_specialSector.GetViewDrawingDocument(viewIndex);
                        if(doc != null)
                        {
                            bool oldIsVisible = doc.IsVisible;
                            doc.IsVisible = isCurrentlyVisible;
                            if(oldIsVisible != isCurrentlyVisible)
                            {
                                hasChanged = true;
                            }
                        }
                    }
                }

                RaisePropertyChanged("IsSectorDrawingVisible");

                // Repaint only when at least one document actually changed visibility.
                if(hasChanged)
                {
                    RepaintVideo();
                }
            }
        }

        /// <summary>
        /// Returns the list of view models for the sections of a given document;
        /// </summary>
        public ObservableCollection<ITimelineSectionViewModel> TimelineSectionViewModelList
        {
            get { return m_timelineSectionViewModelList; }
        }

        /// <summary>
        /// Gets the view model for the sector timeline.
        /// </summary>
        public ISectorTimelineViewModel SectorTimelineViewModel
        {
            get { return m_sectorTimelineViewModel; }
        }

        public IVideoPlayerInterfaceProvider VideoPlayerInterfaceProvider
        {
            get { return m_videoPlayerInterfaceProvider; }
        }

        /// <summary>
        /// Gets the current rounded video position.
        /// </summary>
        public long VideoPosition
        {
            get
            {
                if(m_transportBasic == null)
                    return 0;

                long videoPosition = m_transportBasic.VideoPosition;

                // BackwardForward rounding for the displayed position; VideoFieldPosition below
                // rounds backward only.
                return m_transportBasic.RoundVideoPosition(
                    videoPosition, VideoPositionRoundingMode.BackwardForward);
            }
        }

        // should be internal but current architecture doesn't allow this
        public long VideoFieldPosition
        {
            get
            {
                if(m_transportBasic == null)
                    return 0;

                long videoPosition = m_transportBasic.VideoPosition;

                return m_transportBasic.RoundVideoPosition(
                    videoPosition, VideoPositionRoundingMode.Backward);
            }
        }

        /// <summary>
        /// Gets/sets the rounded composer position (the video position across all sections).
        /// </summary>
        public long ComposerPosition
        {
            get
            {
                if(m_transportBasic == null)
                    return 0;

                return m_transportBasic.ComposerPosition;
            }
            set
            {
                //2010-09-14 WORKAROUND using composerPosition
                SetComposerPosition(value);

                // After moving, the special sector is cleared if the new position left it, and the
                // drawing is hidden unless it is kept.
                ClearSpecialSectorIfRequired(true);
                HideDrawingIfRequired();
            }
        }

        // should be internal but current architecture doesn't allow this
        public long ComposerFieldPosition
        {
            get
            {
                if(m_transportBasic == null)
                    return 0;

                return m_transportBasic.ComposerFieldPosition;
            }
        }

        /// <summary>
        /// Gets the video duration.
        /// </summary>
        public long VideoDuration
        {
            get { return m_transportBasic != null ? m_transportBasic.VideoDuration : 0; }
        }

        /// <summary>
        /// Gets the composer duration.
        /// </summary>
        public long CompositionDuration
        {
            get { return m_transportBasic != null ? m_transportBasic.CompositionDuration : 0; }
        }

        /// <summary>
        /// Gets the section duration.
        /// </summary>
        public long SectionDuration
        {
            get
            {
                var currentSection = this.CurrentSection;

                if(currentSection == null)
                    return 0;

                // Taken from the section's own cues, not from the timeline view model. In Single
                // Sector Mode it is still the full section length.
                return currentSection.CueOut - currentSection.CueIn;
            }
        }

        /// <summary>
        /// Gets the rounded position for the position display.
        /// </summary>
        public long DisplayedVideoPosition
        {
            get
            {
                if(m_transportBasic == null)
                    return 0;

                long pos = m_transportBasic.VideoPosition;

                // In Single Sector Mode the position is relative to the timeline section's cue-in,
                // which is the single sector's rounded cue-in. Example: cue-in 40 s, player at 43
                // s, display 3 s.
                if(this.IsSingleSectorMode)
                {
                    var timelineSectionVM = GetTimelineSectionViewModel(m_singleSector.ParentSection);
                    if(timelineSectionVM != null)
                    {
                        pos = m_transportBasic.VideoPosition - timelineSectionVM.CueIn;
                    }
                }

                long correctedPos = m_transportBasic.RoundVideoPosition(pos, VideoPositionRoundingMode.Backward);
                // Positions before the cue-in are shown as 0.
                if(correctedPos < 0)
                    correctedPos = 0;

                return correctedPos;
            }
        }

        /// <summary>
        /// Gets the duration to be displayed.
        /// </summary>
        public long DisplayedDuration
        {
            get
            {
                // In Single Sector Mode this is the single sector's length; otherwise it is the
                // current section's length.
                if(this.IsSingleSectorMode)
                {
                    var timelineSectionVM = GetTimelineSectionViewModel(m_singleSector.ParentSection);
                    if(timelineSectionVM != null)
                    {
                        return timelineSectionVM.CueOut - timelineSectionVM.CueIn;
                    }
                }

                return SectionDuration;
            }
        }

        /// <summary>
        /// Sets/gets the relative position of the video position within the video duration
        /// with range [0.0 .. 1.0].
        /// If the begin of the video is selected the proportion is 0.0,
        /// if the end is selected the proportion is 1.0.
        /// </summary>
        public double RelativeVideoPosition
        {
            get { return GetRelativeVideoPositionPrivate(false); }
            set { SetRelativeVideoPosition(value, PositioningMode.Fast); }
        }

        /// <summary>
        /// Gets the relative position within the video position with range [0.0 .. 1.0],
        /// the range is limited to the current section's bounds.
        /// </summary>
        public double RelativeVideoPositionInCurrentSection
        {
            get { return GetRelativeVideoPositionPrivate(true); }
            set { SetRelativeVideoPositionInCurrentSection(value, PositioningMode.Fast); }
        }

        /// <summary>
        /// Gets the relative duration for the video duration.
        /// </summary>
        public double RelativeVideoDuration
        {
            // Always NaN here.
            get { return double.NaN; }
        }

        /// <summary>
        /// Returns the aspect ratio of the currently played video.
        /// </summary>
        public double VideoAspectRatio
        {
            get
            {
                var currentSection = this.CurrentSection;
                if(currentSection == null)
                    return 0.0;
                if(currentSection.IsMedialess)
                    return 0.0;
                var currentMediaProperties = currentSection.MediaProperties;
                if(currentMediaProperties == null)
                    return 0.0;
                // 16:9 is used only when the height is 0. Abs keeps the ratio positive if a
                // dimension is negative. Example: 1920x1080 gives about 1.778.
                double aspect = 16.0 / 9.0;
                if(currentMediaProperties.Height != 0)
                {
                    aspect = System.Math.Abs((double)currentMediaProperties.Width / (double)currentMediaProperties.Height);
                }
                return aspect;
            }
        }

        public bool IsVideoLandscape
        {
            get
            {
                double r = VideoOrientation;
                // Only 0 and 180 degrees count as landscape. With no current section, orientation
                // is 0, so this reports landscape.
                return r == 0.0 || r == 180.0;
            }
        }

        public double VideoOrientation
        {
            get
            {
                var section = this.CurrentSection;
                if(section == null)
                    return 0.0;
                double ratio = 0.0;
                var mp = section.MediaProperties;
                if(mp != null)
                {
                    ratio = Renmevik.Component.Media.VideoOrientation.GetOrientationFromTransformedSize(mp.Width, mp.Height);
                }
                return ratio;
            }
        }

        /// <summary>
        /// Sets/gets the current play back rate, 1.0 is normal rate, 2.0 is double rate.
        /// </summary>
        public double PlaybackRate
        {
            get { return m_transportBasic.PlaybackRate; }
            set
            {
                m_transportBasic.PlaybackRate = value;
                RaisePropertyChanged("PlaybackRate");
            }
        }

        /// <summary>
        /// Gets the buffering progress.
        /// </summary>
        public double BufferingProgress
        {
            get
            {
                double bufferingProgress = m_transportBasic.BufferingProgress;
                // Returned as a whole percentage: 0.456 gives 45. Values outside 0..1 give 0.
                if(bufferingProgress >= 0.0 && bufferingProgress <= 1.0)
                    return System.Math.Floor(100.0 * bufferingProgress);
                else
                    return 0.0;
            }
        }

        /// <summary>
        /// Gets the current play-pause state enumeration value, a value of 0 indicates pause,
        /// a value of 1 indicates play.
        /// </summary>
        public int PlayPauseState
        {
            // Every state except Playing, including Buffering and Busy, reports 0.
            get { return (m_transportBasic.TransportState != TransportState.Playing) ? 0 : 1; }
        }

        /// <summary>
        /// Gets the current play-pause state as a boolean flag, a value of <c>false</c>
        /// means pause, a value of <c>true</c> means play.
        /// </summary>
        public bool PlayPauseStateBool
        {
            get { return this.PlayPauseState == 1; }
        }

        public bool IsPlaying
        {
            get { return m_transportBasic.TransportState == TransportState.Playing; }
        }

        public bool IsPaused
        {
            get { return m_transportBasic.TransportState == TransportState.Paused; }
        }

        public bool IsBuffering
        {
            // A position that is still pending also counts as buffering.
            get { return m_transportBasic.TransportState == TransportState.Buffering || m_transportBasic.HasPendingVideoPosition; }
        }

        /// <summary>
        /// Indicates if the document is streaming.
        /// </summary>
        public bool IsStreaming
        {
            get { return m_transportBasic.PreviewSource == PreviewSource.Streaming; }
        }

        /// <summary>
        /// Indicates if the document is a progressive download.
        /// </summary>
        public bool IsProgressiveDownload
        {
            get { return m_transportBasic.PreviewSource == PreviewSource.ProgressiveDownload; }
        }

        public bool IsLiveReplay
        {
            get { return m_isLiveReplay; }
            set
            {
                m_isLiveReplay = value;
                RaisePropertyChanged("IsLiveReplay");
            }
        }

        public long LiveOffset
        {
            get { return m_liveOffset; }
            set
            {
                m_liveOffset = value;

                // The offset is also handed to the section play range. IsLive depends on it, so
                // that property is raised too.
                m_sectionPlayRange.SetMinOffsetFromSectionEnd(null, value);

                RaisePropertyChanged("LiveOffset");
                RaisePropertyChanged("IsLive");
            }
        }

        public long LiveOffsetTolerance
        {
            get { return m_liveOffsetTolerance; }
            set
            {
                m_liveOffsetTolerance = value;
                RaisePropertyChanged("LiveOffsetTolerance");
                RaisePropertyChanged("IsLive");
            }
        }

        public bool IsLive
        {
            get
            {
                long videoPosition = VideoPosition;
                // Example: duration 60 s, offset 1 s, tolerance 0.5 s. IsLive is true while
                // playing at or after 58.5 s. When paused it is never live.
                long liveVideoPosition = VideoDuration - m_liveOffset - m_liveOffsetTolerance;
                if(IsPlaying && (videoPosition >= liveVideoPosition))
                    return true;
                return false;
            }
        }

        // should be internal but current architecture doesn't allow this
        public bool IsReady
        {
            get { return m_transportBasic.IsReady; }
        }

        public bool IsBusy
        {
            // Also true while playback is stalled, as detected in
            // videoPlayer_BufferingProgressChanged.
            get { return m_transportBasic.TransportState == TransportState.Busy || m_transportBasic.TransportState == TransportState.Busy2 || m_isPlayingButPlayheadNotAdvancing; }
        }

        /// <summary>
        /// Indicates if we are in jogging mode on the timeline.
        /// </summary>
        public bool IsJogging
        {
            get { return m_isJogging; }
            set
            {
                if(value == m_isJogging)
                    return;
                m_isJogging = value;
                RaisePropertyChanged("IsJogging");
            }
        }

        /// <summary>
        /// Indicates if we are in Single Section Mode.
        /// </summary>
        public bool IsSingleSectionMode
        {
            // SetSingleSector sets this index as well, so Single Sector Mode always implies Single
            // Section Mode.
            get { return m_singleSectionIndex >= 0; }
        }

        /// <summary>
        /// Indicates if we are in Single Sector Mode.
        /// </summary>
        public bool IsSingleSectorMode
        {
            get { return m_singleSector != null; }
        }

        /// <summary>
        /// Gets/sets if the Single Sector Mode should be forced due to the fact that no sectors
        /// are available for playing.
        /// </summary>
        public bool MustForceSingleSectorMode
        {
            get { return m_mustForceSingleSectorMode; }
            set
            {
                m_mustForceSingleSectorMode = value;
            }
        }

        /// <summary>
        /// Gets the value indicating if we are in the multi-play state 1.
        /// </summary>
        public int MultiPlayState
        {
            get { return IsMultiPlay ? 0 : 1; }
        }

        /// <summary>
        /// Gets/sets a flag indicating that we are in the multi-play state.
        /// </summary>
        public bool IsMultiPlay
        {
            get { return m_isMultiPlay; }
            set
            {
                m_isMultiPlay = value;

                RaisePropertyChanged("IsMultiPlay");
                RaisePropertyChanged("MultiPlayState");

                RaiseCanExecuteChanged(ToggleMultiPlayCommand);
            }
        }

        public bool IsSectorMultiPlayEnabled
        {
            get { return m_isSectorMultiPlayEnabled; }
            set
            {
                m_isSectorMultiPlayEnabled = value;

                RaisePropertyChanged("IsSectorMultiPlayEnabled");
            }
        }

        /// <summary>
        /// Indicates if multi play might be reasonable.
        /// </summary>
        public bool CanMultiPlay
        {
            get
            {
                if(m_document == null)
                    return false;

                // Multi-play makes sense once the document has two sectors with non-zero duration.
                // Counting stops at the second one.
                int nDurationNotZeroSectorCount = 0;

                for(int sectionIndex = 0; sectionIndex < m_document.SectionList.Count; sectionIndex++)
                {
                    IPresenterItemSection section = m_document.SectionList[sectionIndex];
                    for(int sectorIndex = 0; sectorIndex < section.SectorList.Count; sectorIndex++)
                    {
                        if(section.SectorList[sectorIndex].IsDurationNotZero)
                        {
                            ++nDurationNotZeroSectorCount;
                            if(nDurationNotZeroSectorCount >= 2)
                            {
                                return true;
                            }
                        }
                    }
                }

                return false;
            }
        }

        public bool HasSectorTooltip
        {
            // The tooltip is hidden only while a special sector is being edited.
            get { return !IsInEditingMode || m_specialSector == null; }
        }

        public bool IsSectorTimelineMorphingPending
        {
            get { return m_isSectorTimelineMorphingPending; }
            set { m_isSectorTimelineMorphingPending = value; }
        }

        public bool IsSingleSectorToFullDocumentMorphingPending
        {
            get { return m_isSingleSectorToFullDocumentMorphingPending; }
            set { m_isSingleSectorToFullDocumentMorphingPending = value; }
        }

        /// <summary>
        /// Gets/sets the volume.
        /// </summary>
        public double Volume
        {
            get { return m_audioPlayback.Volume; }
            set { m_audioPlayback.Volume = value; }
        }

        /// <summary>
        /// Gets the value indicating if we are in the muted state 1.
        /// </summary>
        public int MuteState
        {
            get { return IsMute ? 1 : 0; }
        }

        /// <summary>
        /// Gets/sets the value indicating if we are in the muted state, the video will be silent.
        /// </summary>
        public bool IsMute
        {
            get { return m_audioPlayback.IsMute; }
            set { m_audioPlayback.IsMute = value; }
        }

        /// <summary>
        /// Indicates if the document should be played if it has been started.
        /// </summary>
        public bool AutoPlayOnOpenDocument
        {
            get { return m_bAutoPlayOnOpenDocument; }
            set { m_bAutoPlayOnOpenDocument = value; }
        }

        /// <summary>
        /// Gets/sets the value indicating if we are supposed to stop when reaching
        /// the first section.
        /// </summary>
        public bool PauseOnGotoFirstSection
        {
            get { return m_bPauseOnGotoFirstSection; }
            set
            {
                if(m_bPauseOnGotoFirstSection == value)
                    return;

                m_bPauseOnGotoFirstSection = value;
                RaisePropertyChanged("PauseOnGotoFirstSection");
            }
        }

        /// <summary>
        /// Gets/sets the value indicating if we are supposed to stop when reaching
        /// a section.
        /// </summary>
        public bool PauseOnSectionNavigation
        {
            get { return m_bPauseOnSectionNavigation; }
            set
            {
                if(m_bPauseOnSectionNavigation == value)
                    return;

                m_bPauseOnSectionNavigation = value;
                RaisePropertyChanged("PauseOnSectionNavigation");
            }
        }

        /// <summary>
        /// Gets/sets the value indicating if we are supposed to stop when reaching
        /// a sector.
        /// </summary>
        public bool PauseOnSectorNavigation
        {
            get { return m_bPauseOnSectorNavigation; }
            set
            {
                if(m_bPauseOnSectorNavigation == value)
                    return;

                m_bPauseOnSectorNavigation = value;
                RaisePropertyChanged("PauseOnSectorNavigation");
            }
        }

        public bool PauseOnLastSectionCueOutReached
        {
            get { return m_bPauseOnLastSectionCueOutReached; }
            set
            {
                if(m_bPauseOnLastSectionCueOutReached == value)
                    return;

                m_bPauseOnLastSectionCueOutReached = value;
                RaisePropertyChanged("PauseOnLastSectionCueOutReached");
            }
        }

        /// <summary>
        /// Gets/sets the value indicating if the play range is automatically enabled
        /// when hitting the Play command.
        /// </summary>
        public bool IsResetPlayRangeOnPlayEnabled
        {
            get { return m_isResetPlayRangeOnPlayEnabled; }
            set
            {
                if(m_isResetPlayRangeOnPlayEnabled == value)
                    return;

                m_isResetPlayRangeOnPlayEnabled = value;
                RaisePropertyChanged("IsResetPlayRangeOnPlayEnabled");
            }
        }

        public bool MustConstrainVideoPositionToPlayRangeOnPlay
        {
            get { return m_mustConstrainVideoPositionToPlayRangeOnPlay; }
            set
            {
                if(m_mustConstrainVideoPositionToPlayRangeOnPlay == value)
                    return;

                m_mustConstrainVideoPositionToPlayRangeOnPlay = value;
                RaisePropertyChanged("MustConstrainVideoPositionToPlayRangeOnPlay");
            }
        }

        /// <summary>
        /// Indicates if the logic that supports single sector navigation should
        /// limit navigation to sectors contained in the current section.
        /// </summary>
        public bool MustConstrainSingleSectorNavigationToSingleSection
        {
            get { return m_mustConstrainSingleSectorNavigationToSingleSection; }
            set
            {
                if(m_mustConstrainSingleSectorNavigationToSingleSection == value)
                    return;

                m_mustConstrainSingleSectorNavigationToSingleSection = value;
                RaisePropertyChanged("MustConstrainSingleSectorNavigationToSingleSection");
            }
        }

        /// <summary>
        /// Indicates if a temporary sector drawing should be shown while playing the current sector.
        /// </summary>
        public bool MustShowTemporarySectorDrawingOnPlaySector
        {
            get { return m_mustShowTemporarySectorDrawingOnPlaySector; }
            set { m_mustShowTemporarySectorDrawingOnPlaySector = value; }
        }

        public bool IsFullscreenTimelineHidingEnabled
        {
            get { return m_isFullscreenTimelineHidingEnabled; }
            set
            {
                m_isFullscreenTimelineHidingEnabled = value;
                UpdateFullscreenTimelineHidingTimer();
                RaisePropertyChanged("IsFullscreenTimelineHidingEnabled");
            }
        }

        public bool IsFullscreenTimelineVisible
        {
            get { return m_isFullscreenTimelineVisible; }
            set
            {
                m_isFullscreenTimelineVisible = value;
                UpdateFullscreenTimelineHidingTimer();
                RaisePropertyChanged("IsFullscreenTimelineVisible");
            }
        }

        /// <summary>
        /// Indicates if one of the player elements is displayed in "natural" fullscreen mode.
        /// </summary>
        public bool IsVideoElementFullscreen
        {
            get { return m_videoPlayerInterfaceProvider.VideoElementFullscreen.IsVideoElementFullscreen; }
        }

        public int PositioningDelayMS
        {
            get
            {
                // 50 ms by default; 0 where the player can position immediately.
                int positioningDelayMS = 50;

                IVideoPlayerCapabilities capabilities = m_videoPlayerInterfaceProvider.VideoPlayerCapabilities;
                if(capabilities != null && capabilities.SupportsImmediatePositioning)
                {
                    positioningDelayMS = 0;
                }

                return positioningDelayMS;
            }
        }

        #endregion IPlaybackStateViewModel interface

        #region IPlayerCommandViewModel interface

        // COMMANDS

        // We follow the standard pattern described in this page for the command separation.
        // http://msdn.microsoft.com/en-us/library/ms752308.aspx

        //* PlayCommand

        /// <summary>
        /// Gets the command to play.
        /// </summary>
        public ICommand PlayCommand
        {
            get { return PlayerCommands.PlayCommand; }
        }

        // REM: We have the function with (sender, e) signature, because it's easier to route the command
        // from the XAML files.
        private void Play_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            Play();
        }

        private void Play_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.CanPlay;
        }

        /// <summary>
        /// Gets a value indicating whether the play command can be invoked.
        /// </summary>
        public bool CanPlay
        {
            get
            {
                return m_transportBasic.CanPlay;
            }
        }

        //* PauseCommand

        /// <summary>
        /// Gets the command to pause.
        /// </summary>
        public ICommand PauseCommand
        {
            get { return PlayerCommands.PauseCommand; }
        }

        // REM: We have the function with (sender, e) signature, because it's easier to route the command
        // from the XAML files.
        private void Pause_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            Pause();
        }

        private void Pause_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.CanPause;
        }

        /// <summary>
        /// Gets a value indicating whether the pause command can be invoked.
        /// </summary>
        public bool CanPause
        {
            get
            {
                return m_transportBasic.CanPause;
            }
        }

        //* TogglePlayPauseCommand

        /// <summary>
        /// Gets the command to toggle between the play and pause state.
        /// </summary>
        public ICommand TogglePlayPauseCommand
        {
            get { return PlayerCommands.TogglePlayPauseCommand; }
        }

        // REM: We have the function with (sender, e) signature, because it's easier to route the command
        // from the XAML files.
        private void TogglePlayPause_Execute(object sender,
            ExecutedRoutedEventArgs e)
        {
            TogglePlayPause();
        }

        private void TogglePlayPause_CanExecute(object sender,
            CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.CanTogglePlayPause;
        }

        /// <summary>
        /// Toggles play/pause of the player.
        /// </summary>
        public void TogglePlayPause()
        {
            // Checked while still paused, before play starts. With a special sector, only the play
            // ranges are reset and the sector stays. Without one, ClearSpecialSection resets them.
            if(IsPaused && MustResetPlayRangeOnPlay())
            {
                if(m_specialSector != null)
                    ResetPlayRangeOnAllSections();
                else
                    ClearSpecialSection();
            }

            if(IsPlaying)
            {
                m_transportBasic.Pause();
            }
            else
            {
                // Read once. All end-of-range checks below compare against this value.
                long videoPosition = this.VideoPosition;

                // The pause-on-sector modes skip the pending, range and end-of-section checks
                // below and play to the next sector.
                if((m_playbackMode == PlaybackModeEnum.PauseOnNextSector) ||
                   (m_playbackMode == PlaybackModeEnum.PauseOnNextSectionOrSector))
                {
                    PlayToNextSector();
                }
                else
                {
                    // A pending sector with non-zero duration becomes the special sector before
                    // the end-of-range checks run.
                    if(m_pendingSector != null)
                        SelectPendingSector();

                    var currentSection = this.CurrentSection;
                    bool bIsLastSection = (this.CurrentSectionIndex == GetSectionCount() - 1);

                    // If we have a valid play range on the current section, 
                    // and we reached its end last time, restart the video
                    // so that we can play the range again.
                    if(!this.IsResetPlayRangeOnPlayEnabled &&
                        m_sectionPlayRangeCueOutReachedPosition >= 0 &&
                        videoPosition >= m_sectionPlayRangeCueOutReachedPosition)
                    {
                        // The marker is cleared first, so the toggle after this one plays normally
                        // again.
                        m_sectionPlayRangeCueOutReachedPosition = -1;
                        m_transportBasic.Stop();
                        m_transportBasic.Play();
                    }
                    else if(((currentSection != null) && (videoPosition >= currentSection.CueOut - TimeConversion.SecondsToReferenceTime(0.1))) ||
                        (bIsLastSection && (m_lastSectionCueOutReachedPosition >= 0) && (videoPosition >= m_lastSectionCueOutReachedPosition - TimeConversion.SecondsToReferenceTime(0.1))))
                    {
                        // Reached when the position is within 0.1 s of the section's cue-out. On
                        // the last section it is also reached within 0.1 s of where it paused at
                        // cue-out. Example: cue-out 30 s, position 29.95 s counts as the end, so
                        // play moves on instead of playing a few frames.
                        m_lastSectionCueOutReachedPosition = -1;

                        //If we are already at the end of the section, goto the next section
                        //and play it right away.
                        bool bPlayForFirstSection = this.PauseOnLastSectionCueOutReached;
                        // With PauseOnLastSectionCueOutReached, wrapping to the first section also
                        // starts playing it.
                        GotoNextOrFirstSection(true, bPlayForFirstSection);
                    }
                    else
                    {
                        // If enabled, a position more than 0.1 s before the play range's cue-in
                        // jumps to the cue-in first. MinValue means no play range, and then
                        // nothing moves.
                        if(MustConstrainVideoPositionToPlayRangeOnPlay)
                        {
                            long playRangeCueIn = long.MinValue;
                            long playRangeCueOut = long.MaxValue;

                            GetPlayRange(currentSection, ref playRangeCueIn, ref playRangeCueOut);
                            if(playRangeCueIn != long.MinValue &&
                              videoPosition < playRangeCueIn - TimeConversion.SecondsToReferenceTime(0.1))
                            {
                                SetVideoPosition(playRangeCueIn, SetPositionPlayMode.Fast);
                            }
                        }

                        m_transportBasic.Play();
                    }
                }
            }
            // bCheckVideoPosition is false, so a special sector whose play range applies in the
            // current section is kept regardless of position.
            ClearSpecialSectorIfRequired(false);
            HideDrawingIfRequired();
        }

        /// <summary>
        /// Gets a value indicating whether the toggle play/pause command
        /// can be invoked.
        /// </summary>
        public bool CanTogglePlayPause
        {
            get
            {
                return m_transportBasic.CanTogglePlayPause;
            }
        }

        //* StopCommand

        /// <summary>
        /// Gets the command to stop.
        /// </summary>
        public ICommand StopCommand
        {
            get { return PlayerCommands.StopCommand; }
        }

        // REM: We have the function with (sender, e) signature, because it's easier to route the command
        // from the XAML files.
        private void Stop_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            Stop();
            e.Handled = true;
        }

        private void Stop_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.CanStop;
        }

        /// <summary>
        /// Stops the player bringing it in the paused state.
        /// </summary>
        public void Stop()
        {
            m_transportBasic.Stop();
            // Afterwards the drawing is shown exactly when a special sector survived.
            ClearSpecialSectorIfRequired(false);
            if(this.SpecialSector != null)
            {
                IsSectorDrawingVisible = true;
            }
            else
            {
                IsSectorDrawingVisible = false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the stop command can be invoked.
        /// </summary>
        public bool CanStop
        {
            get
            {
                return m_transportBasic.CanStop;
            }
        }

        //* StepPrevFrameCommand

        /// <summary>
        /// Gets the command to step backwards one frame.
        /// </summary>
        public ICommand StepPrevFrameCommand
        {
            get { return PlayerCommands.StepPrevFrameCommand; }
        }

        // REM: We have the function with (sender, e) signature, because it's easier to route the command
        // from the XAML files.
        private void StepPrevFrame_Execute(object sender,
            ExecutedRoutedEventArgs e)
        {
            StepPrevFrame();
            e.Handled = true;
        }

        private void StepPrevFrame_CanExecute(object sender,
            CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.CanStepPrevFrame;
        }

        /// <summary>
        /// Steps backwards one frame.
        /// </summary>
        public void StepPrevFrame()
        {
            long oldVideoPosition = m_transportBasic.VideoPosition;
            // Exact positioning by one frame. Unlike StepFrames, the count is not reduced and the
            // special sector is not cleared; only drawing visibility is updated.
            m_transportBasic.StepFrames(-1, PositioningMode.Exact);
            DoFrameStepped(oldVideoPosition);
        }

        /// <summary>
        /// Gets a value indicating whether the previous frame command
        /// can be invoked.
        /// </summary>
        public bool CanStepPrevFrame
        {
            get { return m_transportBasic.CanStepFrames(-1); }
        }

        //* StepNextFrameCommand

        /// <summary>
        /// Gets the command to step forward one frame.
        /// </summary>
        public ICommand StepNextFrameCommand
        {
            get { return PlayerCommands.StepNextFrameCommand; }
        }

        // REM: We have the function with (sender, e) signature, because it's easier to route the command
        // from the XAML files.
        private void StepNextFrame_Execute(object sender,
            ExecutedRoutedEventArgs e)
        {
            StepNextFrame();
            e.Handled = true;
        }

        private void StepNextFrame_CanExecute(object sender,
            CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.CanStepNextFrame;
        }

        /// <summary>
        /// Steps forward one frame.
        /// </summary>
        public void StepNextFrame()
        {
            long oldVideoPosition = m_transportBasic.VideoPosition;
            m_transportBasic.StepFrames(1, PositioningMode.Exact);
            DoFrameStepped(oldVideoPosition);
        }

        /// <summary>
        /// Gets a value indicating whether the next frame command can be invoked.
        /// </summary>
        public bool CanStepNextFrame
        {
            get { return m_transportBasic.CanStepFrames(1); }
        }

        /// <summary>
        /// Steps forwards/backwards the given amount of frames.
        /// 
        /// The static frame stepping range is respected, meaning we are not going outside
        /// the section's boundaries, and does not open another document
        /// if we step beyond the beginning or end of the section and the end of the video.
        /// </summary>
        /// <param name="nFrames">Number of frames to step.</param>
        public void StepFrames(int nFrames)
        {
            // The one-argument overload uses Fast positioning.
            StepFrames(nFrames, PositioningMode.Fast);
        }

        /// <summary>
        /// Steps forwards/backwards the given amount of frames.
        /// 
        /// The static frame stepping range is respected, meaning we are not going outside
        /// the section's boundaries, and does not open another document
        /// if we step beyond the beginning or end of the section and the end of the video.
        /// </summary>
        /// <param name="nFrames">Number of frames to step.</param>
        /// <param name="positioningMode">Determines how accurately the VideoPlayer should be positioned</param>
        public void StepFrames(int nFrames, PositioningMode positioningMode)
        {
            long oldVideoPosition = m_transportBasic.VideoPosition;

            int oldFrames = nFrames;

            {
                //workaround for Vimeo bug, see DT-5596
                int correction = (nFrames > 0) ? -1 : 1;
                // The count shrinks toward zero until the transport accepts it. Example: 5
                // requested, only 3 possible, so 3 are stepped. If none is possible the count ends
                // at 0 and nothing moves.
                while(nFrames != 0)
                {
                    if(m_transportBasic.CanStepFrames(nFrames))
                        break;

                    nFrames += correction;
                }
            }

            {
                // The stepping range is read only for the log line below.
                long cueIn = 0;
                long cueOut = 0;
                m_videoPlayerInterfaceProvider.SectionPlayRange.GetSteppingRange(this.CurrentSection,
                    ref cueIn, ref cueOut);

                if(nFrames != oldFrames)
                    Renmevik.Component.Media.Logger.Log(string.Format("VPVM.StepFrames({0}) reduced to {1} steps. cuein={2} cueOut={3} pos={4}", oldFrames, nFrames, cueIn, cueOut, oldVideoPosition));
            }

            if(nFrames != 0)
            {
                // With KeepSpecialSectorWhenJogging, the special sector and its drawing are not
                // cleared; only visibility is recomputed.
                if(KeepSpecialSectorWhenJogging)
                {
                    m_transportBasic.StepFrames(nFrames, positioningMode);
                    DoFrameStepped(oldVideoPosition);
                }
                else
                {
                    m_transportBasic.StepFrames(nFrames, positioningMode);

                    // With zero tolerance, any position past the cue-out clears the special
                    // sector. Stepping backward allows 0.2 s beyond it.
                    long clearCueOutTolerance = 0;
                    if(nFrames < 0 && m_specialSector != null && m_specialSector.IsDurationNotZero)
                    {
                        // Stepping backwards may jump over sectors; keep the special sector (for sectors with
                        // a non-zero duration only) so that the play line sticks in it (DT-5946).
                        clearCueOutTolerance = TimeConversion.SecondsToReferenceTime(0.2);
                    }

                    ClearSpecialSectorIfRequired(true, clearCueOutTolerance);
                    HideDrawingIfRequired();

                    // Stepping might jump into the pending sector without triggering the pending sector event
                    // in the native code, for instance when stepping too fast.
                    SelectPendingSector();
                }
            }
        }

        //* JumpInCurrentSectionCommand

        /// <summary>
        /// Jumps within the current section. This method is used for example when proceeding from 
        /// slow video playback to normal playback, or for VLC.
        /// 
        /// Please note that if the delta parameter is Int64.MaxValue (for example on the iPhone
        /// where the scrub ticks are infinite) then this is mapped to one frame less than the end of the section.
        /// </summary>
        /// <param name="delta">The time delta in 100-nanosecond ticks, a negative value indicates a backward jump.</param>
        /// <param name="minOffsetFromDuration">Specifies a minimum time offset from the end of
        /// the currently played section in 100-nanosecond ticks. This is used for VLC which has problems playing
        /// when being closer than one second to the VLC end of the video.</param>
        /// <param name="playMode">Specifies how to play after the jump.</param>
        public void JumpInCurrentSection(long delta, long minOffsetFromDuration, PlayModeEnum playMode)
        {
            // Mapped to long.MaxValue >> 2, about 2.3e18, so adding VideoPosition below cannot
            // overflow. The clamp then brings it to the end.
            if(delta == long.MaxValue)
                delta = (long.MaxValue >> 2);

            long videoPosition = VideoPosition + delta;
            long sectionDuration = SectionDuration;

            // Clamped to the section duration minus minOffsetFromDuration. Example: 120 s duration
            // and 1 s offset give at most 119 s. Negative results become 0.
            if(videoPosition > sectionDuration - minOffsetFromDuration)
                videoPosition = sectionDuration - minOffsetFromDuration;

            if(videoPosition < 0)
                videoPosition = 0;

            int timelineSectionIndex = GetCurrentTimelineSectionIndex();

            // Without a timeline section (no document) nothing happens.
            if(timelineSectionIndex < 0 || timelineSectionIndex >= m_timelineSectionViewModelList.Count)
                return;
            var timelineSectionViewModel = m_timelineSectionViewModelList[timelineSectionIndex];

            // KeepCurrentTransportState keeps the last play/pause state; Play and Pause override
            // it.
            bool bIsPlaying = (m_transportBasic.LastPlayPauseState == TransportState.Playing);
            if(playMode == PlayModeEnum.Play)
            {
                bIsPlaying = true;
            }
            else if(playMode == PlayModeEnum.Pause)
            {
                bIsPlaying = false;
            }

            m_sectionNavigation.GotoSection(timelineSectionViewModel.Section,
                videoPosition, bIsPlaying, PositioningMode.Fast);

            if(playMode != PlayModeEnum.KeepCurrentTransportState)
            {
                if(bIsPlaying)
                    Play();
                else
                    Pause();
            }

            //2011-01-30 BUGFIX 3.4.1.0 MAC-10523: Play to sector keeps moving
            //We need to use ClearSpecialSectorIfRequired instead of ClearSpecialSector
            ClearSpecialSectorIfRequired(true);
            HideDrawingIfRequired();
        }

        //* GotoFirstSectionCommand

        /// <summary>
        /// Gets the command to go to the first section of the document.
        /// </summary>
        public ICommand GotoFirstSectionCommand
        {
            get { return PlayerCommands.GotoFirstSectionCommand; }
        }

        // REM: We have the function with (sender, e) signature, because it's easier to route the command
        // from the XAML files.
        private void GotoFirstSection_Execute(object sender,
            ExecutedRoutedEventArgs e)
        {
            GotoFirstSection();
            e.Handled = true;
        }

        private void GotoFirstSection_CanExecute(object sender,
            CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.CanGotoFirstSection;
        }

        /// <summary>
        /// Jumps to the beginning of the first section.
        /// </summary>
        public void GotoFirstSection()
        {
            m_sectionNavigation.GotoFirstSection(!m_bPauseOnGotoFirstSection);
        }

        /// <summary>
        /// Gets a value indicating whether the goto first section command can be invoked.
        /// </summary>
        public bool CanGotoFirstSection
        {
            get { return m_sectionNavigation.CanGotoFirstSection; }
        }

        //* GotoPrevSectionCommand

        /// <summary>
        /// Gets the command to go to the previous section.
        /// </summary>
        public ICommand GotoPrevSectionCommand
        {
            get { return PlayerCommands.GotoPrevSectionCommand; }
        }

        // REM: We have the function with (sender, e) signature, because it's easier to route the command
        // from the XAML files.
        private void GotoPrevSection_Execute(object sender,
            ExecutedRoutedEventArgs e)
        {
            GotoPrevSection();
            e.Handled = true;
        }

        private void GotoPrevSection_CanExecute(object sender,
            CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.CanGotoPrevSection;
        }

        /// <summary>
        /// Jumps to the beginning of the previous section.
        /// </summary>
        public void GotoPrevSection()
        {
            m_sectionNavigation.GotoPrevSection(!m_bPauseOnSectionNavigation);
        }

        /// <summary>
        /// Gets a value indicating whether the goto previous section command can be invoked.
        /// </summary>
        public bool CanGotoPrevSection
        {
            get { return m_sectionNavigation.CanGotoPrevSection; }
        }

        //* GotoNextSectionCommand

        /// <summary>
        /// Gets the command to go to the next section.
        /// </summary>
        public ICommand GotoNextSectionCommand
        {
            get { return PlayerCommands.GotoNextSectionCommand; }
        }

        // REM: We have the function with (sender, e) signature, because it's easier to route the command
        // from the XAML files.
        private void GotoNextSection_Execute(object sender,
            ExecutedRoutedEventArgs e)
        {
            GotoNextSection();
            e.Handled = true;
        }

        private void GotoNextSection_CanExecute(object sender,
            CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.CanGotoNextSection;
        }

        /// <summary>
        /// Jumps to the beginning of the next section.
        /// </summary>
        public void GotoNextSection()
        {
            m_sectionNavigation.GotoNextSection(!m_bPauseOnSectionNavigation);
        }

        /// <summary>
        /// Gets a value indicating whether the goto next section command can be invoked.
        /// </summary>
        public bool CanGotoNextSection
        {
            get { return m_sectionNavigation.CanGotoNextSection; }
        }

        //* GotoPrevSectorCommand

        /// <summary>
        /// Gets the command to go to the previous sector.
        /// </summary>
        public ICommand GotoPrevSectorCommand
        {
            get { return PlayerCommands.GotoPrevSectorCommand; }
        }

        // REM: We have the function with (sender, e) signature, because it's easier to route the command
        // from the XAML files.
        private void GotoPrevSector_Execute(object sender,
            ExecutedRoutedEventArgs e)
        {
            GotoPrevSector();
            e.Handled = true;
        }

        private void GotoPrevSector_CanExecute(object sender,
            CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.CanGotoPrevSector;
        }

        /// <summary>
        /// Jumps to the beginning of the previous sector.
        /// </summary>
        public void GotoPrevSector()
        {
            IPresenterItemSector nextSector = m_sectionNavigation.GetPrevSector(this.MustConstrainSingleSectorNavigationToSingleSection && m_sectionNavigation.IsSingleSectionMode, this);
            if(nextSector != null)
            {
                GotoSector(nextSector, PlayModeEnum.PlayRangePlayIfDurationNotZero);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the goto previous sector command can be invoked.
        /// </summary>
        public bool CanGotoPrevSector
        {
            get { return m_sectionNavigation.GetPrevSector(this.MustConstrainSingleSectorNavigationToSingleSection && m_sectionNavigation.IsSingleSectionMode, this) != null; }
        }

        //* GotoNextSectorCommand

        /// <summary>
        /// Gets the command to go to the next sector.
        /// </summary>
        public ICommand GotoNextSectorCommand
        {
            get { return PlayerCommands.GotoNextSectorCommand; }
        }

        // REM: We have the function with (sender, e) signature, because it's easier to route the command
        // from the XAML files.
        private void GotoNextSector_Execute(object sender,
            ExecutedRoutedEventArgs e)
        {
            GotoNextSector();
            e.Handled = true;
        }

        private void GotoNextSector_CanExecute(object sender,
            CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.CanGotoNextSector;
        }

        /// <summary>
        /// Jumps to the beginning of the next sector.
        /// </summary>
        public void GotoNextSector()
        {
            IPresenterItemSector nextSector = m_sectionNavigation.GetNextSector(this.MustConstrainSingleSectorNavigationToSingleSection && m_sectionNavigation.IsSingleSectionMode, this);
            if(nextSector != null)
            {
                GotoSector(nextSector, PlayModeEnum.PlayRangePlayIfDurationNotZero);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the goto next sector command can be invoked.
        /// </summary>
        public bool CanGotoNextSector
        {
            get
            {
                return m_sectionNavigation.GetNextSector(this.MustConstrainSingleSectorNavigationToSingleSection && m_sectionNavigation.IsSingleSectionMode, this) != null;
            }
        }

        //* ToggleMultiPlayCommand

        /// <summary>
        /// Gets the command toggle between the multi-play states.
        /// </summary>
        public ICommand ToggleMultiPlayCommand
        {
            get { return PlayerCommands.ToggleMultiPlayCommand; }
        }

        // REM: We have the function with (sender, e) signature, because it's easier to route the command
        // from the XAML files.
        private void ToggleMultiPlay_Execute(object sender,
            ExecutedRoutedEventArgs e)
        {
            ToggleMultiPlay();
            e.Handled = true;
        }

        private void ToggleMultiPlay_CanExecute(object sender,
            CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.CanToggleMultiPlay;
        }

        /// <summary>
        /// Toggles the multi-play state.
        /// </summary>
        public void ToggleMultiPlay()
        {
            IsMultiPlay = !IsMultiPlay;
        }

        /// <summary>
        /// Gets a value indicating whether the toggle multi-play command can be invoked.
        /// </summary>
        public bool CanToggleMultiPlay
        {
            get { return true; }
        }

        //* ToggleMuteCommand

        /// <summary>
        /// Gets the command toggle between the muted states.
        /// </summary>
        public ICommand ToggleMuteCommand
        {
            get { return PlayerCommands.ToggleMuteCommand; }
        }

        // REM: We have the function with (sender, e) signature, because it's easier to route the command
        // from the XAML files.
        private void ToggleMute_Execute(object sender,
            ExecutedRoutedEventArgs e)
        {
            ToggleMute();
            e.Handled = true;
        }

        private void ToggleMute_CanExecute(object sender,
            CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.CanToggleMute;
        }

        /// <summary>
        /// Toggle the muted state of the video.
        /// REM: Since we can set the volume 0.0, we'd need to save the old volume value if we don't implement the 
        /// muted state explicitly in the native code.
        /// </summary>
        public void ToggleMute()
        {
            m_audioPlayback.ToggleVolumeOnOff();
        }

        /// <summary>
        /// Gets a value indicating whether the toggle mute command can be invoked.
        /// </summary>
        public bool CanToggleMute
        {
            get { return true; }
        }

        //* SetVideoPosition

        /// <summary>
        /// Gets the command to set the current video position on the given video or/and relative position in parameter. 
        /// </summary>
        public ICommand SetVideoPositionCommand
        {
            get { return PlayerCommands.SetVideoPositionCommand; }
        }

        // REM: We have the function with (sender, e) signature, because it's easier to route the command
        // from the XAML files.
        private void SetVideoPosition_Execute(object sender,
            ExecutedRoutedEventArgs e)
        {
            long videoPositionNet = -1;            // Video position in 100-nanosecond ticks.
            double relativeVideoPosition = -1.0;    // Relative position in the range [0.0,1.0].

            // Allow users to set video position using "Link.Command" and/or "Link.CommandValue" attached properties.
            if(e.Parameter != null)
            {
                if(e.Parameter is long)
                {
                    videoPositionNet = (long)(e.Parameter);
                }
                else if(e.Parameter is string)
                {
                    // Parsed both ways: "20000000" gives ticks, "0.25" gives relative 0.25.
                    Int64.TryParse((string)(e.Parameter), out videoPositionNet);
                    double.TryParse((string)(e.Parameter), NumberStyles.Float | NumberStyles.AllowThousands,
                        CultureInfo.InvariantCulture, out relativeVideoPosition);

                    if(videoPositionNet == 0)
                        videoPositionNet = -1;
                    // Below 10000 ticks (1 ms) the value is not taken as a tick position.
                    if(videoPositionNet < 10000)
                        videoPositionNet = -1;
                    // Relative values of 1.0 and above are rejected.
                    if(relativeVideoPosition >= 1.0)
                        relativeVideoPosition = -1.0;
                }
                else if(e.Parameter is double)
                {
                    relativeVideoPosition = (double)(e.Parameter);
                }
            }

            // If neither a tick nor a relative position remains, nothing happens.
            if(videoPositionNet == -1 && relativeVideoPosition == -1.0)
                return;

            if(videoPositionNet != -1)
                this.SetVideoPosition(videoPositionNet, SetPositionPlayMode.Play);
            if(relativeVideoPosition != -1.0)
                SetRelativeVideoPositionPrivate(relativeVideoPosition, PositioningMode.Fast);

            e.Handled = true;
        }

        private void SetVideoPosition_CanExecute(object sender,
            CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.CanSetVideoPosition;
        }

        /// <summary>
        /// Gets a value indicating whether the set video position command can be invoked.
        /// </summary>
        public bool CanSetVideoPosition
        {
            get { return true; }
        }

        #endregion IPlayerCommandViewModel interface

        #region IPlayerMethodViewModel interface

        /// <summary>
        /// Goes to the given section and sets its playing range to this section
        /// if requested.
        /// </summary>
        /// <param name="section">Section to go to.</param>
        /// <param name="playMode">Specifies if the player should be playing after navigation.</param>
        public bool GotoSection(IPresenterItemSection section, PlayModeEnum playMode)
        {
            // Do nothing in single section mode.
            if(IsSingleSectionMode)
                return true;

            // All ranges are reset before the optional whole-section range is set. In Single
            // Section Mode the call does nothing and reports success.
            ResetPlayRangeOnAllSections();
            if(MustSetPlayRange(section, playMode))
                SetPlayRange(section, section.CueIn, section.CueOut);
            bool bStartPlaying = MustPlayPresenterItem(section, playMode);
            bool bRet = m_sectionNavigation.GotoSection(section, Cue.CueIn, bStartPlaying,
                PositioningMode.Fast);
            PlayDelayedIfRequired(playMode);

            return bRet;
        }

        /// <summary>
        /// Goes to the given sector, also makes sure that the corresponding section
        /// is loaded and sets its playing range to this sector.
        /// </summary>
        /// <param name="sector">Sector to go to.</param>
        /// <param name="playMode">Specifies if the player should be playing after navigation.</param>
        public bool GotoSector(IPresenterItemSector sector, PlayModeEnum playMode)
        {
            return GotoSector(sector, playMode, true);
        }

        /// <summary>
        /// Goes to the given sector, also makes sure that the corresponding section
        /// is loaded and sets its playing range to this sector.
        /// </summary>
        /// <param name="sector">Sector to go to.</param>
        /// <param name="playMode">Specifies if the player should be playing after navigation.</param>
        /// <param name="bSetPosition">If <b>true</b>, position at sector's cue-in position.</param>
        public bool GotoSector(IPresenterItemSector sector, PlayModeEnum playMode, bool bSetPosition)
        {
            return GotoSector(sector, playMode, bSetPosition, true);
        }

        /// <summary>
        /// Goes to the given sector, also makes sure that the corresponding section
        /// is loaded and sets its playing range to this sector.
        /// </summary>
        /// <param name="sector">Sector to go to.</param>
        /// <param name="playMode">Specifies if the player should be playing after navigation.</param>
        /// <param name="bSetPosition">If <b>true</b>, position at sector's cue-in position.</param>
        /// <param name="bIncrementSectorViewCount">If <b>true</b>, in this call
        /// increment the total view count of the sector.</param>
        public bool GotoSector(IPresenterItemSector sector, PlayModeEnum playMode, bool bSetPosition,
            bool bIncrementSectorViewCount)
        {
            bool bSectionCountMightChange = false;
            // In Single Section Mode, a sector in another section switches the single section. The
            // timeline is rebuilt once at the end, not here.
            if(IsSingleSectionMode)
            {
                int sectionIndex = GetSectionIndex(sector.ParentSection);
                if(sectionIndex != m_singleSectionIndex && sectionIndex >= 0)
                {
                    m_singleSectionIndex = sectionIndex;

                    //Raise the associated events outside this method if 
                    //we detect that the this function should go to another section.
                    //Don't raise them ourselves since this method can be
                    //called multiple times in a row.
                    bSectionCountMightChange = true;
                }
            }

            if(IsSingleSectorMode)
            {
                // In Single Sector Mode, a sector whose cue-in lies outside the single sector's
                // cues is refused: false, and no navigation.
                if((sector.CueIn < m_singleSector.CueIn) || (sector.CueIn > m_singleSector.CueOut))
                    return false;
            }

            // Explicit navigation cancels any pending sector.
            m_pendingSector = null;

            bool selectPlayRange = MustSetPlayRange(sector, playMode);
            // Play ranges of all sections are reset only outside Single Sector Mode.
            bool clearSpecialSectorIfNotSpecified = !IsSingleSectorMode;
            SetSpecialSector(sector, clearSpecialSectorIfNotSpecified, selectPlayRange);

            bool bStartPlaying = MustPlayPresenterItem(sector, playMode);
            bool bRet = m_sectionNavigation.GotoSector(sector, bStartPlaying,
                true, bSetPosition);
            PlayDelayedIfRequired(playMode);

            if(bStartPlaying)
            {
                // While playing, the drawing only shows if a temporary sector drawing is wanted.
                IsSectorDrawingVisible = m_mustShowTemporarySectorDrawingOnPlaySector;

                if(m_playbackMode == PlaybackModeEnum.PauseOnNextSector || m_playbackMode == PlaybackModeEnum.PauseOnNextSectionOrSector)
                {
                    int sectionIndex = GetSectionIndex(sector.ParentSection);

                    IPresenterItemSector nextSector = m_sectionNavigation.GetNextSector(true, m_zeroDurationSectorNavigationFilter);
                    // In the pause-on modes, a stop is scheduled only when the next sector starts
                    // inside this one. Otherwise play runs until the normal cue-out handling.
                    if(nextSector != null && nextSector.CueIn < sector.CueOut)
                    {
                        // Composition position of the next sector's cue-in. Example: its section
                        // starts at 100 s, section cue-in 5 s, sector cue-in 12 s, giving 107 s.
                        long videoPositionNet = m_sectionNavigation.GetSectionStart(nextSector.ParentSection) +
                            nextSector.CueIn - nextSector.ParentSection.CueIn;

                        m_playToSector = nextSector;
                        m_transportBasic.PlayTo(videoPositionNet);
                    }
                }
            }

            // Hack/Workaround: The timeline is not always refreshed when bSectionCountMightChange
            // is true during a sector change caused by drag and drop in template book editor.
            if(bSectionCountMightChange)
                DoSectionCountChanged();

            // MAC-28041: Ignore sector count increment in editing mode.
            if(bIncrementSectorViewCount && !this.IsInEditingMode)
            {
                // Views are not counted in editing mode.
                IncrementSectorTotalViewCount(sector);
            }

            return bRet;
        }

        /// <summary>
        /// Gets the closest sector for the video position, the parameters enable fine
        /// grain control over the tolerances used to find the closest sector
        /// </summary>
        /// <param name="relativeVideoPosition">Relative video position in the document.</param>
        /// <param name="relativeMaxDelta">Maximal time distance in relative coordinates to the
        /// sector's cue-in or cue-out positions in the range [0.0 ... 1.0].</param>
        public IPresenterItemSector GetClosestSector(double relativeVideoPosition,
            double relativeMaxDelta)
        {
            int sectionIndex;
            double relativeVideoPositionInSection;
            long videoPositionInSection;
            GetSectionIndexFromRelativeVideoPosition(relativeVideoPosition, out sectionIndex,
                out relativeVideoPositionInSection, out videoPositionInSection);

            // The relative tolerance is scaled to the composition. Example: 0.01 of a 600 s
            // composition is 6 s.
            long maxDelta = (long)(relativeMaxDelta * this.CompositionDuration);

            return m_sectionNavigation.GetClosestSectorFromVideoPosition(
                sectionIndex, videoPositionInSection, maxDelta, this);
        }

        /// <summary>
        /// Jumps to the closest sector if that is within max distance, otherwise returns false.
        /// </summary>
        /// <param name="relativeVideoPosition">Relative video position in the document.</param>
        /// <param name="relativeMaxDelta">Maximal time distance in relative coordinates to the
        /// sector's cue-in or cue-out positions in the range [0.0 ... 1.0].</param>
        public bool TryGotoSector(double relativeVideoPosition, double relativeMaxDelta)
        {
            bool bRet = false;

            var sectorToNavigate = GetClosestSector(relativeVideoPosition, relativeMaxDelta);

            if(sectorToNavigate != null)
            {
                // Jumping to a clicked sector turns multi-play off. In Single Sector Mode the
                // sector becomes the new single sector instead.
                var playMode = PlayModeEnum.PlayRangePlayIfDurationNotZero;
                if(playMode == PlayModeEnum.PlayRangePlayIfDurationNotZero)
                    this.IsMultiPlay = false;

                if(this.IsSingleSectorMode)
                {
                    SetSingleSector(sectorToNavigate, playMode);
                }
                else
                {
                    GotoSector(sectorToNavigate, playMode);
                }

                bRet = true;
            }

            return bRet;
        }

        /// <summary>
        /// Sets a video position in 100-nanosecond ticks which is going to be rounded
        /// to the nearest field. Positioning accuracy is fast.
        /// </summary>
        /// <param name="videoPosition">Video position in 100-nanosecond ticks.</param>
        /// <param name="newPlayMode">The play mode</param>
        public bool SetVideoPosition(long videoPosition, SetPositionPlayMode newPlayMode)
        {
            // Fast positioning with backward rounding.
            return m_transportBasic.SetVideoPosition(
                videoPosition, newPlayMode, PositioningMode.Fast, VideoPositionRoundingMode.Backward);
        }

        /// <summary>
        /// Sets a video position in 100-nanosecond ticks which is going to be rounded
        /// to the nearest field.
        /// </summary>
        /// <param name="videoPosition">Video position in 100-nanosecond ticks.</param>
        /// <param name="newPlayMode">The play mode</param>
        /// <param name="positioningMode">The accuracy of the positioning</param>
        public bool SetVideoPosition(long videoPosition, SetPositionPlayMode newPlayMode,
            PositioningMode positioningMode)
        {
            return m_transportBasic.SetVideoPosition(
                videoPosition, newPlayMode, positioningMode, VideoPositionRoundingMode.Backward);
        }

        /// <summary>
        /// This version of the composer position setter always sets the position accurately
        /// without any delay mode involved.
        /// Please note that this position could be fitted to be on the field boundary,
        /// meaning another call to GetComposerPosition may not return the same value.
        /// </summary>
        public void SetComposerPosition(long composerPosition, PositioningMode positioningMode)
        {
            SetComposerPositionPrivate(composerPosition, positioningMode);
            ClearSpecialSectorIfRequired(true);
            HideDrawingIfRequired();
        }

        public long GetComposerPosition(int sectionIndex, long videoPositionInSection)
        {
            return GetComposerPositionPrivate(sectionIndex, videoPositionInSection);
        }

        /// <summary>
        /// Sets the relative video position range in [0.0,1.0] 
        /// where the range corresponds to the beginning and end of the (multi-)section.
        /// Positioning accuracy is fast.
        /// </summary>
        /// <param name="relativeVideoPosition">Relative video position.</param>
        /// <param name="positioningMode">Accuracy</param>
        public void SetRelativeVideoPosition(double relativeVideoPosition, PositioningMode positioningMode)
        {
            SetRelativeVideoPositionPrivate(relativeVideoPosition, positioningMode);

            ClearSpecialSectorIfRequired(true);
            HideDrawingIfRequired();
        }

        /// <summary>
        /// Sets the relative position range in [0.0,1.0] 
        /// where the range corresponds to the current section's bounds.
        /// </summary>
        /// <param name="relativeVideoPosition">Relative position in the range [0.0,1.0].</param>
        public void SetRelativeVideoPositionInCurrentSection(double relativeVideoPosition, PositioningMode positioningMode)
        {
            SetRelativeVideoPositionInCurrentSectionPrivate(
                relativeVideoPosition, positioningMode);

            ClearSpecialSectorIfRequired(true);
            HideDrawingIfRequired();
        }

        public double GetRelativeVideoPosition(int sectionIndex, long videoPositionInSection)
        {
            // In Single Section Mode the timeline has a single entry, so any document index maps
            // to 0.
            int timelineSectionIndex = this.IsSingleSectionMode ? 0 : sectionIndex;
            return GetRelativeVideoPositionPrivate(timelineSectionIndex, videoPositionInSection, false);
        }

        public void GetSectionIndexFromRelativeVideoPosition(double relativeVideoPosition,
            out int sectionIndex2,
            out double relativeVideoPositionInSection, out long videoPositionInSection)
        {
            // Starting at negative infinity makes positions before the first section fall into it.
            double relativeMin = double.NegativeInfinity;

            int n = m_timelineSectionViewModelList.Count;
            for(int i = 0; i < n; i++)
            {
                ITimelineSectionViewModel timelineSectionViewModel =
                    m_timelineSectionViewModelList[i];

                // Uninitialized sections are skipped without moving relativeMin. The next
                // initialized section also takes their share of the range.
                if(!timelineSectionViewModel.IsInitialized)
                    continue;

                double relativeMax = timelineSectionViewModel.RelativeCueOut;

                // The last section is open-ended, so 1.0 and above map into it.
                if(i == n - 1)
                    relativeMax = double.PositiveInfinity;

                if(relativeVideoPosition >= relativeMin && relativeVideoPosition < relativeMax)
                {
                    // Example: sections [0, 0.4) and [0.4, 1.0]. 0.7 falls in section 1, relative
                    // in-section (0.7 - 0.4) / 0.6 = 0.5, position cue-in plus half the section.
                    double relativeVideoPositionInSection_ =
                        (relativeVideoPosition - timelineSectionViewModel.RelativeCueIn) /
                        (timelineSectionViewModel.RelativeCueOut - timelineSectionViewModel.RelativeCueIn);
                    long videoPositionInSection_ =
                        timelineSectionViewModel.CueIn + (long)(relativeVideoPositionInSection_ *
                        (timelineSectionViewModel.CueOut - timelineSectionViewModel.CueIn));

                    // The result is kept inside the section's cues, for positions beyond either
                    // end.
                    if(videoPositionInSection_ < timelineSectionViewModel.CueIn)
                        videoPositionInSection_ = timelineSectionViewModel.CueIn;
                    else if(videoPositionInSection_ > timelineSectionViewModel.CueOut)
                        videoPositionInSection_ = timelineSectionViewModel.CueOut;

                    sectionIndex2 = i;
                    relativeVideoPositionInSection = relativeVideoPositionInSection_;
                    videoPositionInSection = videoPositionInSection_;
                    return;
                }

                relativeMin = relativeMax;
            }

            // No match (empty list or nothing initialized) gives -1 and position 0.
            sectionIndex2 = -1;
            relativeVideoPositionInSection = 0.0;
            videoPositionInSection = 0;
        }

        /// <summary>
        /// Gets the index of the presenter item section.
        /// </summary>
        /// <param name="section">Presenter item section of interest.</param>
        /// <returns>Return the index of the presenter item section if found, otherwise returns -1.</returns>
        public int GetSectionIndex(IPresenterItemSection section)
        {
            return (m_document != null) ? m_document.SectionList.IndexOf(section) : -1;
        }

        /// <summary>
        /// Gets the index of the section containing the given composer position.
        /// </summary>
        /// <param name="composerPosition">Video position across all sections.</param>
        /// <returns>Returns the section index, -1 if video position outside of all sections.</returns>
        public int GetSectionIndex(long composerPosition)
        {
            return m_sectionNavigation.GetSectionIndex(composerPosition);
        }

        /// <summary>
        /// Returns the video position in the document that corresponds to the start of the given section.
        /// It takes the document transitions into account.
        /// </summary>
        /// <param name="sectionIndex">Index of the section of interest in the interval [0, section count - 1].</param>
        /// <returns>Returns the start of the section in 100-nanosecond ticks.</returns>
        public long GetSectionStart(int sectionIndex)
        {
            var section = GetSection(sectionIndex);
            // MinValue for an invalid index, as GetSectionEnd gives MaxValue.
            if(section == null)
                return long.MinValue;

            return m_sectionNavigation.GetSectionStart(section);
        }

        /// <summary>
        /// Returns the video position in the document that corresponds to the end of the given section.
        /// It takes the document transitions into account.
        /// </summary>
        /// <param name="sectionIndex">Index of the section of interest in the interval [0, section count - 1].</param>
        /// <returns>Returns the end of the section in 100-nanosecond ticks.</returns>
        public long GetSectionEnd(int sectionIndex)
        {
            var section = GetSection(sectionIndex);
            if(section == null)
                return long.MaxValue;

            return m_sectionNavigation.GetSectionEnd(section);
        }

        /// <summary>
        /// Starts playing the video.
        /// </summary>
        public void Play()
        {
            if(IsPlaying)
                return;

            // Goes through TogglePlayPause, so pending sector, play range and end-of-section rules
            // apply here too.
            TogglePlayPause();
        }

        private void PlayToNextSector(int sectionIndex, long videoPosition)
        {
            // Zero-duration sectors are not in automatic highlight state; they are only in temporary highlight state.
            IPresenterItemSector nextSector = m_sectionNavigation.GetNextSector(sectionIndex, videoPosition, m_sectionNavigation.IsSingleSectionMode, m_zeroDurationSectorNavigationFilter);

            if(nextSector != null)
            {
                IPresenterItemSection currentSection = GetSection(sectionIndex);

                long rangeIn = long.MinValue;
                long rangeOut = long.MaxValue;

                // A next sector in the current section at or after the play range's cue-out is not
                // targeted; the range end comes first.
                m_sectionPlayRange.GetPlayRange(currentSection, ref rangeIn, ref rangeOut);
                if(rangeOut != long.MaxValue)
                {
                    if(nextSector.ParentSection == currentSection && nextSector.CueIn >= rangeOut)
                        nextSector = null;
                }
            }

            if(nextSector != null)
            {
                // Composition position of the sector's cue-in: section start plus the sector's
                // offset inside its section.
                long videoPositionNet = m_sectionNavigation.GetSectionStart(nextSector.ParentSection) +
                    nextSector.CueIn - nextSector.ParentSection.CueIn;

                m_playToSector = nextSector;
                m_transportBasic.PlayTo(videoPositionNet);
            }
        }

        private void PlayToNextSector()
        {
            // Zero-duration sectors are not in automatic highlight state; they are only in temporary highlight state.
            IPresenterItemSector nextSector = null;
            long videoPosition = this.VideoPosition;

            // Inside a non-zero special sector, past its cue-in, the search starts from the actual
            // position. Otherwise it starts from navigation's current point.
            if(m_specialSector != null &&
                m_specialSector.IsDurationNotZero &&
                videoPosition > m_specialSector.CueIn)
            {
                nextSector = m_sectionNavigation.GetNextSector(this.CurrentSectionIndex,
                    videoPosition, this.m_sectionNavigation.IsSingleSectionMode, m_zeroDurationSectorNavigationFilter);
            }
            else
            {
                nextSector = m_sectionNavigation.GetNextSector(
                    this.m_sectionNavigation.IsSingleSectionMode, m_zeroDurationSectorNavigationFilter);
            }

            var currentSection = this.CurrentSection;

            if(m_pendingSector != null)
            {
                IPresenterItemSector pendingSector = m_pendingSector;
                // Select the pending sector. If the next sector lies outside it, or in another
                // section, play freely to its end rather than stopping at that sector.
                if(SelectPendingSector())
                {
                    if(nextSector == null || nextSector.CueIn >= pendingSector.CueOut ||
                        nextSector.ParentSection != pendingSector.ParentSection)
                    {
                        m_playToSector = null;
                        m_transportBasic.Play();
                        return;
                    }
                }
            }

            if(nextSector != null)
            {
                long rangeIn = long.MinValue;
                long rangeOut = long.MaxValue;

                m_sectionPlayRange.GetPlayRange(currentSection, ref rangeIn, ref rangeOut);
                if(rangeOut != long.MaxValue)
                {
                    if(nextSector.ParentSection == currentSection && nextSector.CueIn >= rangeOut)
                        nextSector = null;
                }
            }

            if(nextSector != null)
            {
                long currentSectionStart = m_sectionNavigation.GetSectionStart(currentSection);

                var nextSectionStart = m_sectionNavigation.GetSectionStart(nextSector.ParentSection);

                long currentPos = currentSectionStart + videoPosition - currentSection.CueIn;
                long nextPos = nextSectionStart +
                    nextSector.CueIn - nextSector.ParentSection.CueIn;

                var minDeltaTime = m_videoPlayerInterfaceProvider.VideoPlayerCapabilities.MinSectorIntervalForPlaying;
                // If the next sector starts closer to the current position than the player's
                // MinSectorIntervalForPlaying, no PlayTo is issued. The player is moved straight
                // onto that sector in pause, and DoPlayToSectorReached runs as if the play-to
                // position had been reached.
                if(nextPos - currentPos < minDeltaTime)
                {
                    bool shouldSetPosition = true;
                    // Without exact positioning, the position is only set when the next sector
                    // lies in another section. Within the same section the sector is selected
                    // without seeking.
                    if(!m_videoPlayerInterfaceProvider.VideoPlayerCapabilities.SupportsExactPositioning)
                    {
                        // on Vimeo an exact positioning seems impossible, so we don't do it
                        shouldSetPosition = (currentSection != nextSector.ParentSection);
                    }
                    var pendingSector = m_specialSector;
                    m_playToSector = null;
                    m_pendingSector = null;

                    // Navigation runs later on the dispatcher, after this call returns. GotoSector
                    // sets m_pendingSector to null, so the special sector captured above is
                    // written back only after it. m_playToSector is cleared first, so
                    // videoPlayer_PlayToVideoPositionReached finds no target and does not navigate
                    // a second time.
                    ExtendedDispatcher.Dispatcher.BeginInvoke(() =>
                    {
                        GotoSector(nextSector, PlayModeEnum.Pause, shouldSetPosition);
                        m_pendingSector = pendingSector;
                        DoPlayToSectorReached(nextSector);
                    });
                    return;
                }

                m_playToSector = nextSector;
                m_transportBasic.PlayTo(nextPos);
            }
            else
            {
                m_playToSector = null;

                int sectionIndex = this.CurrentSectionIndex;
                bool bIsLastSection = sectionIndex == GetSectionCount() - 1;
                // No next sector and the position is at the section end (0.1 s tolerance, or the
                // recorded last-section cue-out): move on.
                if((currentSection != null && videoPosition >= currentSection.CueOut - TimeConversion.SecondsToReferenceTime(0.1)) ||
                    (bIsLastSection && (m_lastSectionCueOutReachedPosition >= 0) && (videoPosition >= m_lastSectionCueOutReachedPosition - TimeConversion.SecondsToReferenceTime(0.1))))
                {
                    m_lastSectionCueOutReachedPosition = -1;

                    //If we are already at the end of the section, goto the next section
                    //and play it right away.
                    bool bPlayForFirstSection = this.PauseOnLastSectionCueOutReached;
                    GotoNextOrFirstSection(true, bPlayForFirstSection);

                    // Coming from the last section means play wrapped to the first. If it plays, a
                    // stop is targeted at the first sector.
                    if(sectionIndex == m_sectionNavigation.GetSectionCount() - 1)
                    {
                        //we have gone back to the beginning of the first section
                        nextSector = m_sectionNavigation.GetFirstSector(m_sectionNavigation.IsSingleSectionMode, this);

                        //2011-04-07 BUGFIX DT-5576: Low order FPS video starts from beginning when bookmark is added towards end
                        if(nextSector != null && bPlayForFirstSection)
                        {
                            long videoPositionNet = m_sectionNavigation.GetSectionStart(nextSector.ParentSection) +
                                nextSector.CueIn - nextSector.ParentSection.CueIn;
                            m_playToSector = nextSector;
                            m_transportBasic.PlayTo(videoPositionNet);
                        }
                    }
                }
                else
                {
                    m_transportBasic.Play();
                }
            }
        }

        /// <summary>
        /// This function is only needed to support two different stop mechanisms, one uses
        /// stopping to the end of the video by using the iPad currently and the other is playing
        /// to end of section, hence you need both stop and pause. For all other platforms, stop
        /// is just a pause.
        /// </summary>
        public void Pause()
        {
            m_transportBasic.Pause();
        }

        /// <summary>
        /// Sets only a single given section as scope visible to the user when <c>singleSection</c> isn't
        /// <c>null</c>.
        /// 
        /// Summary: The method sets the Single Section Mode,
        /// However, if the single section is null it switches back to normal mode,
        /// and all the sections are visible.
        /// </summary>
        /// <param name="singleSection">Scope of a single section that should become visible,
        /// if <c>singleSection</c> is null every section becomes visible.</param>
        /// <param name="playMode">Specified if the video player should play or pause after the change.</param>
        public void SetSingleSection(IPresenterItemSection singleSection, PlayModeEnum playMode)
        {
            if(m_document == null)
                return;

            // The single sector is always dropped first, and all play ranges are reset.
            this.SingleSector = null;
            m_sectionNavigation.IsSingleSectorMode = false;

            m_sectionPlayRange.ResetPlayRangeOnAllSections();

            if(singleSection == null)
            {
                m_singleSectionIndex = -1;
                m_sectionNavigation.IsSingleSectionMode = false;

                // null returns to the full document and rewinds to section 0's cue-in.
                var section0 = GetSection(0);
                bool playPresenterItem = MustPlayPresenterItem(section0, playMode);
                m_sectionNavigation.GotoSection(section0, Cue.CueIn, playPresenterItem,
                    PositioningMode.Fast);
                PlayDelayedIfRequired(playMode);
            }
            else
            {
                m_singleSectionIndex = GetSectionIndex(singleSection);
                m_sectionNavigation.IsSingleSectionMode = true;
                bool playPresenterItem = MustPlayPresenterItem(singleSection, playMode);
                m_sectionNavigation.GotoSection(singleSection, Cue.CueIn, playPresenterItem,
                    PositioningMode.Fast);
                PlayDelayedIfRequired(playMode);
            }

            // The timeline is rebuilt for the new scope.
            DoSectionCountChanged();
            UpdateUI();
        }

        /// <summary>
        /// Sets only a single given sector as scope visible to the user when <c>singleSector</c> isn't <c>null</c>.
        /// 
        /// Summary: The method sets the Single Section And Sector Mode. This first makes sure the corresponding section
        ///          is visible, and then only sets the given sector scope as single visible scope.
        ///          However, if the single sector is null it switches back to normal mode,
        ///          and every section is visible.
        /// </summary>
        /// <param name="singleSector"></param>
        /// <param name="playMode">Specifies if the video player should play or pause after the change.</param>
        public void SetSingleSector(IPresenterItemSector singleSector,
            PlayModeEnum playMode)
        {
            if(m_document == null)
                return;

            // A sector without valid cues is handled like null: both single modes end and all play
            // and stepping ranges are reset.
            if((singleSector == null) || !singleSector.HasValidCues)
            {
                m_singleSectionIndex = -1;
                m_sectionNavigation.IsSingleSectionMode = false;

                this.SingleSector = null;
                m_sectionNavigation.IsSingleSectorMode = false;

                m_sectionPlayRange.ResetPlayRangeOnAllSections();
                m_sectionPlayRange.ResetSteppingRangeOnAllSections();

                // Only set here; it is exposed through
                // IsSingleSectorToFullDocumentMorphingPending.
                IsSingleSectorToFullDocumentMorphingPending = true;
            }
            else
            {
                IPresenterItemSection section = singleSector.ParentSection;
                m_singleSectionIndex = GetSectionIndex(section);
                m_sectionNavigation.IsSingleSectionMode = true;

                this.SingleSector = singleSector;
                m_sectionNavigation.IsSingleSectorMode = true;

                m_sectionPlayRange.ResetPlayRangeOnAllSections();
                // Frame stepping is limited to the sector's cues within its section.
                m_sectionPlayRange.SetSteppingRange(section, singleSector.CueIn, singleSector.CueOut);
                m_sectionNavigation.ClearCurrentSector();

                // The single sector also becomes the special sector, with all ranges reset and its
                // own play range set.
                SetSpecialSector(singleSector, true, true);

                bool playPresenterItem = MustPlayPresenterItem(singleSector, playMode);
                m_sectionNavigation.GotoSector(singleSector,
                    playPresenterItem, true, true);
                PlayDelayedIfRequired(playMode);

                if(playPresenterItem)
                {
                    IsSectorDrawingVisible = m_mustShowTemporarySectorDrawingOnPlaySector;
                }

                if(!this.IsInEditingMode)
                {
                    IncrementSectorTotalViewCount(singleSector);
                }
            }

            // The timeline is rebuilt to one entry spanning the sector, which changes position,
            // duration and stepping limits.
            DoSectionCountChanged();
            UpdateUI();

            RaisePropertyChanged("DisplayedVideoPosition");
            RaisePropertyChanged("DisplayedDuration");

            RaiseCanExecuteChanged(StepPrevFrameCommand);
            RaiseCanExecuteChanged(StepNextFrameCommand);
        }

        /// <summary>
        /// Leaves the Single Sector Mode by removing all scope restrictions (so that the user sees everything again,
        /// like in the normal mode). The current sector and section are stored as special sector ready for playback.
        /// </summary>
        public void LeaveSingleSector()
        {
            if(this.IsSingleSectorMode)
            {
                // Kept because SetSingleSector(null, ...) clears m_singleSector.
                var singleSector = m_singleSector;
                this.SetSingleSector(null, PlayModeEnum.KeepCurrentTransportState);
                if(singleSector != null)
                {
                    // The former single sector's play range stays in force in the full document.
                    SetPlayRange(singleSector.ParentSection,
                        singleSector.CueIn,
                        singleSector.CueOut);

                    //Set single sector as current special sector if not null.
                    //We add a bit of delay since we do single drawings, and we could have race conditions.
                    var presenterItemViewModel =
                        singleSector.Extension as IPresenterItemViewModel;
                    if(presenterItemViewModel != null)
                    {
                        BindableObject.Dispatcher.TimedInvoke(500, () =>
                        {
                            presenterItemViewModel.IsCurrent = true;
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Stops and closes the currently playing document.
        /// </summary>
        /// <param name="document">Currently playing document.</param>
        /// <param name="initContentReference">The reference of the presenter item that we have to open,
        /// or the last visited one if <c>null</c>.</param>
        /// <param name="playMode">If <c>initContentReference</c> is not <c>null</c>, then this parameter
        /// specifies how the player should be in a paused state or in a playing state.</param>
        public void OpenDocument(IPresenterItemDocument document, DCPReference initContentReference,
            PlayModeEnum playMode)
        {
            ErrorMessage = null;

            //Document should be set before other things, so that events attached to PropertyChanged can access some properties from document, 
            //for example "ShouldBreak" for timeline works with SegmentScore scoring scheme, it only works well after this.Document is set.
            //COACH-11055
            this.Document = document;

            //We call CreateMissingViewBoxManagerStoreEntries() after reassigning this.Document to avoid race conditions.
            if(document != null)
            {
                //Initialize commonly used view box managers.
                CreateMissingViewBoxManagerStoreEntries();
            }

            //Clear auto highlighting.
            SetAutoHighlight(m_autoHighlightedSection, false);
            // Highlights belong to items of the previous document, so both are cleared.
            m_autoHighlightedSection = null;
            SetAutoHighlight(m_autoHighlightedSector, false);
            m_autoHighlightedSector = null;

            //Clear special sector.
            ClearSpecialSector();

            //Prepare preview video source.
            var previewVideoSource = Renmevik.Component.Media.PreviewSource.ProgressiveDownload;
            if(m_playbackSettings != null)
            {
                previewVideoSource = (Renmevik.Component.Media.PreviewSource)m_playbackSettings.PreviewVideoSource;
            }
            // Progressive download unless the playback settings say otherwise.
            m_videoPlayerSettings.SetPlayerPoolSettings(previewVideoSource);

            //Reset player.
            m_videoPlayer.Reset();

            //Clean up player sections.
            DestroyTimelineSectionViewModelList();

            //Clean up navigation attributes.
            m_singleSectionIndex = -1;
            // A newly opened document always starts outside the single modes.
            m_sectionNavigation.IsSingleSectionMode = false;
            this.SingleSector = null;
            m_sectionNavigation.IsSingleSectorMode = false;

            //Prepare player context.
            if(document != null
                && m_document.SectionList != null
                && m_document.SectionList.Count > 0)
            {
                m_videoPlayer.SetDocument(document);

                // View 0 is preset as the enabled view.
                var enabledViewIndex = 0;

                {
                    //We preset the enabled view to the first enabled view, so that there is no race condition
                    //in CurrentSectionChanged as the user might open a text before the player has loaded data if one
                    //passes an initial content reference.
                    EnabledSectionViewIndex = enabledViewIndex;
                }
                GotoPresenterItem(initContentReference, playMode);

                // The view box key is only computed here if none exists yet.
                if(m_currentSectionViewKey == null)
                {
                    int sectionIndex = this.CurrentSectionIndex;
                    int enabledViewIndex_ = GetEnabledViewIndex(this.CurrentSection);
                    m_currentSectionViewKey = m_viewBoxManagerStore.ComputeKey(sectionIndex, enabledViewIndex_);
                }
            }
            else if(document != null && m_document.SectionList != null && m_document.SectionList.Count == 0)
            {
                //display error message for empty document
                ExtendedDispatcher.Dispatcher.BeginInvoke(
                    () =>
                    {
                        // The empty-document error is raised later through the dispatcher, and
                        // only if ErrorOccurred has subscribers at that point.
                        if(this.ErrorOccurred != null)
                        {
                            var exc = new MediaFailedException(
                                MediaFailedErrorType.EmptyDocument, "EMPTY_DOCUMENT");
                            var ea = new VideoExceptionEventArgs();
                            ea.ErrorException = exc;
                            this.ErrorOccurred(this, ea);
                        }
                    });
            }

            // Runs for null and empty documents too, so the timeline matches the new state.
            DoSectionCountChanged();
            UpdateUI();
        }

        /// <summary>
        /// Proceed to initial content reference so that it corresponds to the first element of the document.
        /// </summary>
        /// <param name="initContentReference">The reference of the presenter item that we have to open,
        /// or the last visited one if <c>null</c>.</param>
        /// <param name="playMode">If <c>initContentReference</c> is not <c>null</c>, then this parameter
        /// specifies how the player should be in a paused state or in a playing state.</param>
        private bool GotoPresenterItem(DCPReference initContentReference, PlayModeEnum playMode)
        {
            bool isPresenterItemFound = false;

            // If the reference of the presenter item that we have to open is defined.
            if(initContentReference != null)
            {
                long position = initContentReference.Position;
                DCPReference reference = new DCPReference(initContentReference);

                //First try segment.
                if(reference.IsSegment && m_document.SectionList.Count > 0)
                {
                    //convert to master reference since we need a unique reference for finding
                    reference = reference.SegmentOf();
                    var sector = PIHelper.FindPresenterItem(reference, m_document) as IPresenterItemSector;
                    if(sector != null)
                    {
                        if(sector.HasValidCues)
                        {
                            // A position >= 0 outside editing opens the segment in Single Sector
                            // Mode. A position > 0 is an offset from its cue-in, for example
                            // cue-in 40 s plus 5 s gives 45 s.
                            if((position >= 0) && !IsInEditingMode)
                            {
                                SetSingleSector(sector, playMode);
                                if(position > 0)
                                {
                                    SetVideoPosition(
                                        sector.CueIn + position, SetPositionPlayMode.Play);
                                    IsSectorDrawingVisible = false;
                                }

                                isPresenterItemFound = true;
                            }
                            else
                            {
                                // A negative position, or editing mode, uses normal sector
                                // navigation instead.
                                isPresenterItemFound = GotoSector(sector, playMode);
                            }
                        }
                        else
                        {
                            // A sector without valid cues is not opened, and the fallback below is
                            // used in pause.
                            playMode = PlayModeEnum.Pause;
                        }
                    }

                    if(!isPresenterItemFound)
                    {
                        //both go to section and go to sector failed so, let's try with the scene
                        //(it might not always be a direct parent so do it again to be sure we get the scene still)
                        reference = reference.SceneOf();
                    }
                }

                //then try scene
                if(reference.IsScene && m_document.SectionList.Count > 0)
                {
                    //convert to master reference since we need a unique reference for finding
                    reference = reference.SceneOf();
                    var sectionItem = PIHelper.FindPresenterItem(
                        reference, m_document);
                    if(sectionItem is IPresenterItemSection)
                    {
                        // long.MaxValue opens the scene in Single Section Mode; other positions
                        // navigate normally and seek if >= 0.
                        if(position == long.MaxValue)
                        {
                            SetSingleSection(sectionItem as IPresenterItemSection, playMode);
                            isPresenterItemFound = true;
                        }
                        else
                        {
                            isPresenterItemFound = GotoSection(
                                sectionItem as IPresenterItemSection, playMode);
                            if(isPresenterItemFound && position >= 0)
                            {
                                SetVideoPosition(position, SetPositionPlayMode.Play);
                            }
                        }
                    }
                }
            }

            // If nothing was found, open the first section.
            if(!isPresenterItemFound && m_document.SectionList.Count > 0)
            {
                long initialDelayMS = 500;
                // PlayerLogic becomes delayed play (1000 ms) when auto-play is set, otherwise
                // pause.
                if(playMode == PlayModeEnum.PlayerLogic)
                {
                    playMode = m_bAutoPlayOnOpenDocument ?
                        PlayModeEnum.PauseThenPlayDelayed : PlayModeEnum.Pause;
                    initialDelayMS = 1000;
                }

                bool playPresenterItem = MustPlayPresenterItem(m_document.SectionList[0], playMode);
                m_sectionNavigation.GotoFirstSection(playPresenterItem);
                PlayDelayedIfRequired(playMode, initialDelayMS);

                //Do not play the document next time we open it (since it has already played its content once).
                m_bAutoPlayOnOpenDocument = true;
            }

            return isPresenterItemFound;
        }

        /// <summary>
        /// Stops and closes the currently playing document.
        /// </summary>
        public void CloseDocument()
        {
            if(this.CanStop)
                this.Stop();
            // Closing is opening a null document, which clears the timeline and navigation state.
            this.OpenDocument(null, null, PlayModeEnum.Pause);
        }

        /// <summary>
        /// Determines if the presenter sector interests to us.
        /// </summary>
        /// <param name="sector">Sector to examine.</param>
        /// <returns>Returns <c>true</c> if the presenter sector interests to us, otherwise returns <c>false</c>.</returns>
        public bool AcceptsSector(IPresenterItemSector sector)
        {
            if((sector == null) || !sector.HasValidCues)
                return false;

            if(!SectorHasCorrectType(sector))
                return false;

            //Test that sector is playable (sharing, playcount etc.)
            if(!sector.IsPlayable)
                return false;

            var playlistSector = sector as IPlaylistSector;
            // The range and still-segment checks apply only to non-playlist sectors.
            if(!(playlistSector is IPlaylistSector)) // Always ignore playlist sectors.
            {
                // In Single Sector Mode, sectors of the same section count only if their cue-in
                // lies inside the single sector.
                if(IsSingleSectorMode && sector.ParentSection == m_singleSector.ParentSection)
                {
                    if((sector.CueIn < m_singleSector.CueIn) || (sector.CueIn > m_singleSector.CueOut))
                        return false;
                    var segment = sector as IPresenterItemSegment;
                    if(segment != null)
                    {
                        // In the Single Sector Mode, the cue of the segment type is not processed by the
                        // player, so we reject the sector that represents the segment type to avoid
                        // re-load documents that may be heavy to load.
                        if(segment.SegmentType == SegmentTypeEnum.Annotation)
                            return false;
                    }
                }
            }

            // A sector without a sector view model is accepted; with one, only if it is expanded.
            var sectorVM = sector.Extension as IPresenterItemSectorViewModel;
            if(sectorVM == null)
                return true;
            return sectorVM.IsExpanded;
        }

        /// <summary>
        /// If our view is a TemplateView or if we are a playlist, this function checks if the sector has correct type.
        /// </summary>
        protected virtual bool SectorHasCorrectType(IPresenterItemSector sector)
        {
            return true;
        }
        #endregion IPlaybackViewModel interface

        #region ICompositionContainer interface
        /// <summary>
        /// This event is raised if the CompositionContainer that is provided from the IComponentContainerProvider
        /// changes and thus our IComponentContainerController behaviour needs to be modified.
        /// </summary>
        public event Renmevik.Component.Media.CompositionContainerChangedHandler CompositionContainerChanged;

        /// <summary>
        /// This event is raised if the InteractionContainer that is provided from the IComponentContainerProvider
        /// changes and thus our IComponentContainerController behaviour needs to be modified.
        /// </summary>
        public event Renmevik.Component.Media.InteractionContainerChangedHandler InteractionContainerChanged;

        /// <summary>
        /// This event is raised if the IAudioPlayerContainer that is provided from the IComponentContainerProvider
        /// changes and thus our IComponentContainerController behaviour needs to be modified.
        /// </summary>
        public event AudioPlayerContainerChangedHandler AudioPlayerContainerChanged;

        /// <summary>
        /// The CompositionContainer provider through the IComponentContainerProvider.
        /// </summary>
        public Renmevik.Component.Media.ICompositionContainer CompositionContainer
        {
            get { return m_compositionContainer; }
            set
            {
                m_compositionContainer = value;

                // The event fires on every assignment, even with the same value.
                if(CompositionContainerChanged != null)
                {
                    CompositionContainerChanged(this);
                }
            }
        }

        /// <summary>
        /// The InteractionContainer provider through the IComponentContainerProvider.
        /// </summary>
        public Renmevik.Component.Media.IInteractionContainer InteractionContainer
        {
            get { return m_interactionContainer; }
            set
            {
                m_interactionContainer = value;

                if(InteractionContainerChanged != null)
                {
                    InteractionContainerChanged(this);
                }
            }
        }

        /// <summary>
        /// Returns the common viewbox manager that is independent of the player display
        /// and thus suitable for zooming and panning of the display.
        /// </summary>
        public Renmevik.Component.Media.IViewBoxManager ViewBoxManager
        {
            get { return m_viewBoxManager; }
        }

        /// <summary>
        /// The IAudioPlayerContainer provider through the IComponentContainerProvider.
        /// </summary>
        public Renmevik.Component.Media.IAudioPlayerContainer AudioPlayerContainer
        {
            get { return m_audioPlayerContainer; }
            set
            {
                m_audioPlayerContainer = value;

                if(AudioPlayerContainerChanged != null)
                {
                    AudioPlayerContainerChanged(this);
                }
            }
        }
        #endregion ICompositionContainer interface

        #region ICompositionView interface

        /// <summary>
        /// Lock the interaction mode of the video till the user unlock it again.
        /// </summary>
        /// <param name="obj">Object owning the lock.</param>
        public void LockDocument(IObjectBase obj)
        {
            if(m_videoPlayer != null)
            {
                m_videoPlayer.LockDocument(obj);
            }
        }

        /// <summary>
        /// Unlocks the interaction mode for the owner.
        /// </summary>
        /// <param name="obj">Object owning the lock.</param>
        public void UnlockDocument(IObjectBase obj)
        {
            if(m_videoPlayer != null)
            {
                m_videoPlayer.UnlockDocument(obj);
            }
        }
        #endregion

        #region Fullscreen

        private void UpdateFullscreenTimelineHidingTimer()
        {
            if(this.SystemUIHandler.FullscreenHandler == null)
                return;

            // The countdown only runs while hiding is enabled, the timeline is visible and the
            // screen is fullscreen. Otherwise the timer is cancelled.
            bool isTimelineVisible =
                m_isFullscreenTimelineHidingEnabled &&
                m_isFullscreenTimelineVisible &&
                this.SystemUIHandler.FullscreenHandler.IsFullscreen;

            if(!isTimelineVisible)
            {
                StopTimelineHiderTimer();
            }
            else
            {
                int hideDelayMilliSec = 3000;
                TimeSpan duration = new TimeSpan(hideDelayMilliSec * TimeSpan.TicksPerMillisecond);
                // Each call pushes the hiding time 3 s into the future.
                m_targetTime = System.DateTime.Now + duration;

                if(m_timelineHiderTimer == null)
                {
                    // Checked every 200 ms, so the timeline hides between 3.0 and 3.2 s after the
                    // last call.
                    m_timelineHiderTimer = new IntervalDispatcherTimer(200, m_timelineHiderTimer_Tick);
                }
            }
        }

        private void StopTimelineHiderTimer()
        {
            if(m_timelineHiderTimer != null)
            {
                m_timelineHiderTimer.Cancel();
                m_timelineHiderTimer = null;
            }
        }

        private void m_timelineHiderTimer_Tick()
        {
            var now = System.DateTime.Now;
            if(now > m_targetTime)
            {
                // The setter calls back into UpdateFullscreenTimelineHidingTimer, which cancels
                // this timer.
                IsFullscreenTimelineVisible = false;
            }
        }

        #endregion Fullscreen

        //======================= VideoPlayer event handlers ==========================

        #region VideoPlayer event handlers

        /// <summary>
        /// Once the video player has been configured and the first image has been calculated,
        /// the media open state is entered.
        /// Please note that under most conditions the media ready progress event will fire
        /// before the media open progress event, but there are situations where a progressive download
        /// has downloaded enough data in advance for the first image where the media ready progress event
        /// is happening after the open progress event instead.
        /// </summary>
        protected void videoPlayer_MediaReady(object sender, VideoEventArgs e)
        {
            // CanTogglePlayPause may change once media is ready.
            RaiseCanExecuteChanged(TogglePlayPauseCommand);
            RaisePropertyChanged("CanTogglePlayPause");
        }

        /// <summary>
        /// Once the video player is configured and the first image has been calculated,
        /// the canvas can be resized. The media open state is entered on this event.
        /// </summary>
        protected void videoPlayer_MediaOpened(object sender, VideoEventArgs e)
        {
            ErrorMessage = null;

            RaisePropertyChanged("VideoDuration");
            RaisePropertyChanged("SectionDuration");
            RaisePropertyChanged("DisplayedDuration");
            RaisePropertyChanged("Volume");
            RaisePropertyChanged("MuteState");

            RaisePropertyChanged("IsLive");
        }

        /// <summary>
        /// Forwards a media failure of the video player to the ErrorOccurred event.
        /// </summary>
        protected void videoPlayer_MediaFailed(object sender, VideoExceptionEventArgs e)
        {
            if(this.ErrorOccurred != null)
                this.ErrorOccurred(this, e);
        }

        /// <summary>
        /// This event gets called when the section count changes (this is always post load), the timeline
        /// needs to be updated.
        /// </summary>
        private void videoPlayer_SectionCountChanged(object sender, VideoEventArgs e)
        {
        }

        /// <summary>
        /// This event gets called when the section duration changes (this is always post load), the timeline
        /// needs to be updated.
        /// </summary>
        private void videoPlayer_SectionDurationChanged(object sender, VideoEventArgs e)
        {
            DoTimelineDurationChanged();
        }

        /// <summary>
        /// Gets called when the overall starting time or duration of a stitcher sequence changes.
        /// The start time is no longer zero for a sequence after the first clip, because the clips
        /// may have a time shift.
        /// </summary>
        protected void videoPlayer_TimelineChanged(object sender, VideoEventArgs e)
        {
            DoTimelineChanged();
        }

        /// <summary>
        /// Gets fired when the play or pause state changes.
        /// </summary>
        protected void videoPlayer_TransportStateChanged(object sender, VideoEventArgs e)
        {
            bool bNewIsPlaying = this.IsPlaying;
            // m_isPlaying holds the previously seen state, so this runs only on the switch into
            // Playing.
            if(!m_isPlaying && bNewIsPlaying)
            {
                m_startPlayingTime = DateTime.Now;
                m_startPlayingVideoPosition = this.VideoPosition;

                // Polling starts after 10 ms; see HideSectorDrawingDelayed.
                HideSectorDrawingDelayed(10);
            }
            m_isPlaying = bNewIsPlaying;

            RaiseAllCanExecuteChanged();

            RaisePropertyChanged("PlayPauseState");
            RaisePropertyChanged("PlayPauseStateBool");
            RaisePropertyChanged("IsBuffering");
            RaisePropertyChanged("RelativeVideoPosition");

            RaisePropertyChanged("IsPlaying");
            RaisePropertyChanged("CanPlay");
            RaisePropertyChanged("IsPaused");
            RaisePropertyChanged("CanPause");
            RaisePropertyChanged("CanTogglePlayPause");
            RaisePropertyChanged("CanStop");
            RaisePropertyChanged("IsReady");
            RaisePropertyChanged("IsBusy");

            RaisePropertyChanged("IsLive");
        }

        /// <summary>
        /// DT-8434 on iPad when starting playback, show sector after a delay
        /// </summary>
        private void HideSectorDrawingDelayed(int delayMS)
        {
            long videoPosition = this.VideoPosition;
            // The drawing stays until the position first moves away from where playback started,
            // then it is hidden.
            if(videoPosition != m_startPlayingVideoPosition)
            {
                IsSectorDrawingVisible = false;
                return;
            }

            // Each round waits 5 ms longer, capped at 200 ms: 10, 15, 20 ... 200. Polling
            // continues until the position moves.
            int newDelayMS = delayMS + 5;
            if(newDelayMS > 200)
                newDelayMS = 200;
            ExtendedDispatcher.Dispatcher.TimedInvoke(delayMS,
                () =>
                {
                    HideSectorDrawingDelayed(newDelayMS);
                });
        }

        /// <summary>
        /// Gets called when the video position is being changed.
        /// </summary>
        protected void videoPlayer_VideoPositionChanged(object sender, VideoEventArgs e)
        {
            // Only frame-step events: the drawing shows exactly on the special sector's cue-in
            // field.
            if(e is VideoFrameSteppedEventArgs)
            {
                if(m_specialSector != null)
                {
                    long cueInFieldPosition = m_transportBasic.RoundVideoPosition(m_specialSector.CueIn, VideoPositionRoundingMode.Backward);
                    long videoFieldPosition = m_transportBasic.VideoPosition;

                    if(m_transportBasic.RoundVideoPosition(videoFieldPosition, VideoPositionRoundingMode.Backward) == cueInFieldPosition)
                    {
                        IsSectorDrawingVisible = true;
                    }
                    else
                    {
                        HideDrawingIfRequired();
                    }
                }
            }

            UpdateAutoHighlightStates();

            RaiseAllCanExecuteChanged();
            RaisePropertyChanged("VideoPosition");
            RaisePropertyChanged("VideoFieldPosition");
            RaisePropertyChanged("ComposerPosition");
            RaisePropertyChanged("DisplayedVideoPosition");
            RaisePropertyChanged("RelativeVideoPosition");
            RaisePropertyChanged("CanGotoNextSector");
            RaisePropertyChanged("CanGotoPrevSector");

            RaisePropertyChanged("IsLive");
        }

        /// <summary>
        /// Gets called when the section is progressing.
        /// The section index can change when a new section is opened.
        /// </summary>
        protected void videoPlayer_CurrentSectionChanged(object sender, VideoEventArgs e)
        {
            UpdateVideoPlayerViewConfiguration();
            // The view box state is saved for the old section and view and loaded for the new one.
            UpdateViewBoxManagerStore();

            // The recorded last-section cue-out applies only to the section where it was recorded.
            m_lastSectionCueOutReachedPosition = -1;

            RaiseAllCanExecuteChanged();

            RaisePropertyChanged("CurrentSection");
            RaisePropertyChanged("CurrentSectionIndex");
            RaisePropertyChanged("CurrentTimelineSectionIndex");
            RaisePropertyChanged("VideoDuration");
            RaisePropertyChanged("SectionDuration");
            RaisePropertyChanged("DisplayedDuration");
            RaisePropertyChanged("VideoPosition");
            RaisePropertyChanged("VideoFieldPosition");
            RaisePropertyChanged("ComposerPosition");
            RaisePropertyChanged("DisplayedVideoPosition");
            RaisePropertyChanged("RelativeVideoPosition");
            RaisePropertyChanged("IsStreaming");
            RaisePropertyChanged("IsProgressiveDownload");
            RaisePropertyChanged("CanGotoNextSector");
            RaisePropertyChanged("CanGotoPrevSector");
            RaisePropertyChanged("VideoAspectRatio");
            RaisePropertyChanged("IsVideoLandscape");
            RaisePropertyChanged("VideoOrientation");
            RaisePropertyChanged("IsLive");
            RaisePropertyChanged("AvailableSectionViews");
        }

        /// <summary>
        /// Gets called when the current sector is changing.
        /// </summary>
        protected void videoPlayer_CurrentSectorChanged(object sender, VideoEventArgs e)
        {
        }

        /// <summary>
        /// Gets called when the buffering progress is changing, data is being buffered.
        /// </summary>
        protected void videoPlayer_BufferingProgressChanged(object sender, VideoEventArgs e)
        {
            // Recomputed on every event: playing for more than 200 ms with the position unchanged
            // since start counts as a stall.
            m_isPlayingButPlayheadNotAdvancing = false;
            long videoPosition = this.VideoPosition;
            if(m_isPlaying)
            {
                if(((DateTime.Now - m_startPlayingTime).TotalMilliseconds > 200) &&
                    (videoPosition == m_startPlayingVideoPosition))
                {
                    m_isPlayingButPlayheadNotAdvancing = true;
                }
            }

            RaisePropertyChanged("IsBusy");
            RaisePropertyChanged("BufferingProgress");
        }

        /// <summary>
        /// Gets called when the download progress is changing, data has been loaded to disk.
        /// </summary>
        protected void videoPlayer_DownloadProgressChanged(object sender, VideoEventArgs e)
        {
        }

        protected void videoPlayer_VolumeChanged(object sender, VideoEventArgs e)
        {
            if((this.SystemUIHandler != null) && (this.SystemUIHandler.BrowserManager != null))
            {
                // "F2" in the invariant culture gives for example "0.50". bool.ToString gives
                // "True" or "False", which bool.Parse in the constructor reads back.
                string volumeValueString = this.Volume.ToString("F2", CultureInfo.InvariantCulture);
                string muteValueString = this.IsMute.ToString();
                this.SystemUIHandler.BrowserManager.SetCookie("volume", volumeValueString, 28);
                this.SystemUIHandler.BrowserManager.SetCookie("mute", muteValueString, 28);
            }

            RaisePropertyChanged("Volume");
            RaisePropertyChanged("IsMute");
            RaisePropertyChanged("MuteState");
        }

        /// <summary>
        /// Gets called when an invalid position has been requested.
        /// </summary>
        protected void videoPlayer_InvalidVideoPositionRequested(object sender, VideoEventArgs e)
        {
            RaiseAllCanExecuteChanged();
            RaisePropertyChanged("VideoPosition");
            RaisePropertyChanged("VideoFieldPosition");
            RaisePropertyChanged("ComposerPosition");
            RaisePropertyChanged("DisplayedVideoPosition");
            RaisePropertyChanged("RelativeVideoPosition");
            RaisePropertyChanged("IsBuffering");

            RaisePropertyChanged("IsLive");
        }

        /// <summary>
        /// Gets called when a pending video position has been reached.
        /// </summary>
        protected void videoPlayer_PendingVideoPositionReached(object sender, VideoEventArgs e)
        {
            RaiseAllCanExecuteChanged();
            RaisePropertyChanged("VideoPosition");
            RaisePropertyChanged("VideoFieldPosition");
            RaisePropertyChanged("ComposerPosition");
            RaisePropertyChanged("DisplayedVideoPosition");
            RaisePropertyChanged("RelativeVideoPosition");
            RaisePropertyChanged("IsBuffering");
            RaisePropertyChanged("PlayPauseState");
            RaisePropertyChanged("PlayPauseStateBool");

            RaisePropertyChanged("IsPlaying");
            RaisePropertyChanged("CanPlay");
            RaisePropertyChanged("IsPaused");
            RaisePropertyChanged("CanPause");
            RaisePropertyChanged("CanTogglePlayPause");
            RaisePropertyChanged("CanStop");
            RaisePropertyChanged("IsReady");
            RaisePropertyChanged("IsBusy");

            RaisePropertyChanged("IsLive");
        }

        protected void videoPlayer_PlayToVideoPositionReached(object sender, VideoEventArgs e)
        {
            if(m_playToSector != null)
            {
                // The special sector is captured before GotoSector replaces it. It is stored in
                // m_pendingSector only after GotoSector, because GotoSector resets m_pendingSector
                // to null. On the next play, SelectPendingSector turns it back into the special
                // sector, but only if its duration is not zero.
                var savedPendingSector = m_specialSector;
                Renmevik.Component.Media.Logger.Log("VPVM.PlayToPosReached, remembering pendingSector=" + savedPendingSector);


                //In the Single Section Mode, some drawings and clips are loaded but not visualized
                //by navigating to sector: DrawingZ7 - DrawingZ8
                // DT-6745 Use Fast positioning instead of Accurate positioning for estimate: MAC-10516 & DT-2610

                bool shouldPositionAccuracyBeSet = m_videoPlayerInterfaceProvider.VideoPlayerCapabilities.SupportsExactPositioning;
                // The third argument is bSetPosition: the player is moved to the sector's cue-in
                // only where exact positioning is supported.
                GotoSector(m_playToSector, PlayModeEnum.Pause, shouldPositionAccuracyBeSet);

                IPresenterItemSector sectorReached = m_playToSector;
                // Cleared before DoPlayToSectorReached, so a new target set from inside it (for
                // example a handler that resumes playing through PlayToNextSector) is not
                // overwritten.
                m_playToSector = null;

                Renmevik.Component.Media.Logger.Log("VPVM.PlayToPosReached, setting m_pendingSector=" + m_pendingSector);
                m_pendingSector = savedPendingSector;

                DoPlayToSectorReached(sectorReached);
            }

            RaiseAllCanExecuteChanged();
            RaisePropertyChanged("VideoPosition");
            RaisePropertyChanged("VideoFieldPosition");
            RaisePropertyChanged("ComposerPosition");
            RaisePropertyChanged("DisplayedVideoPosition");
            RaisePropertyChanged("RelativeVideoPosition");
            RaisePropertyChanged("IsBuffering");

            RaisePropertyChanged("IsLive");
        }

        /// <summary>
        /// Gets called when a cue out time has been reached.
        /// </summary>
        protected void videoPlayer_SectionCueOutReached(object sender, VideoEventArgs e)
        {
            // A subscriber to the single sector or single section event takes over completely.
            // Without one, normal handling continues.
            if(IsSingleSectorMode && SingleSectorCueOutReached != null)
            {
                SingleSectorCueOutReached();
                return;
            }
            else
            {
                if(IsSingleSectionMode && SingleSectionCueOutReached != null)
                {
                    SingleSectionCueOutReached();
                    return;
                }
            }

            {
                var currentSection = this.CurrentSection;

                if(currentSection != null)
                {
                    // In editing mode the player stops at cue-out instead of moving on.
                    if((m_specialSector != null) && this.IsInEditingMode)
                    {
                        Stop();
                        return;
                    }

                    var timelineSectionViewModel = GetTimelineSectionViewModel(currentSection);

                    // Cue-out of the current section's play range was reached.
                    if(timelineSectionViewModel != null &&
                        timelineSectionViewModel.IsPlayRangeValid)
                    {
                        if((m_specialSector == null) && this.IsInEditingMode)
                        {
                            Stop();
                            return;
                        }

                        // With sector multi-play, continue with the next non-zero-duration sector,
                        // keeping play-range mode.
                        if(this.IsMultiPlay && this.IsSectorMultiPlayEnabled)
                        {
                            var nextSector = m_sectionNavigation.GetNextSector(false, m_nonZeroDurationSectorNavigationFilter);
                            if(nextSector != null)
                            {
                                if(this.IsSingleSectorMode)
                                {
                                    SetSingleSector(nextSector, PlayModeEnum.PlayRangePlay);
                                }
                                else
                                {
                                    GotoSector(nextSector, PlayModeEnum.PlayRangePlay);
                                }

                                return;
                            }
                        }

                        // The recorded position lets TogglePlayPause and MustResetPlayRangeOnPlay
                        // recognise the range end on the next play.
                        Pause();
                        m_sectionPlayRangeCueOutReachedPosition = this.VideoPosition;

                        if(this.CurrentSectorCueOutReached != null)
                        {
                            this.CurrentSectorCueOutReached();
                        }

                        return;
                    }
                }
            }

            //2011-06-15 BUGFIX DT-5653 compare + iPad impossible to play a video till the end
            if(KeepSpecialSector)
            {
                // With KeepSpecialSector in a pause-on mode, the special sector is dropped before
                // moving to the next section.
                if((m_playbackMode == PlaybackModeEnum.PauseOnNextSector) ||
                   (m_playbackMode == PlaybackModeEnum.PauseOnNextSectionOrSector))
                {
                    ClearSpecialSector();
                }
            }

            // Playing continues only if it was playing. PauseOnNextSectionOrSector always stops at
            // the section boundary.
            bool bPlayForNextSection = (m_transportBasic.LastPlayPauseState == TransportState.Playing);
            if(m_playbackMode == PlaybackModeEnum.PauseOnNextSectionOrSector)
            {
                bPlayForNextSection = false;
            }

            // On the last section with the pause flag: pause and record the position.
            // TogglePlayPause then wraps to the first section.
            if(this.PauseOnLastSectionCueOutReached && !this.CanGotoNextSection)
            {
                m_lastSectionCueOutReachedPosition = this.VideoPosition;
                m_transportBasic.Pause();
            }
            else
            {
                bool bPlayForFirstSection = false;
                GotoNextOrFirstSection(bPlayForNextSection, bPlayForFirstSection);
            }
        }

        private void GotoNextOrFirstSection(bool bPlayForNextSection, bool bPlayForFirstSection)
        {
            if(this.CanGotoNextSection)
            {
                m_sectionNavigation.GotoNextSection(bPlayForNextSection);
            }
            else
            {
                int sectionCount = GetSectionCount();

                // With one visible section, Stop and optionally Play again.
                if(this.IsSingleSectionMode || sectionCount == 1)
                {
                    m_transportBasic.Stop();
                    if(bPlayForFirstSection)
                        m_transportBasic.Play();
                }
                else if(IsMultiPlay && !IsSectorMultiPlayEnabled)
                {
                    // Plain multi-play without sector multi-play pauses at the document end.
                    m_transportBasic.Pause();
                }
                else
                {
                    m_sectionNavigation.GotoFirstSection(bPlayForFirstSection);
                }

                // Raised whenever there was no next section, whichever branch ran.
                if(this.LastSectionCueOutReached != null)
                {
                    this.LastSectionCueOutReached();
                }
            }
        }
        #endregion

        //====================================================

        //======================= Helper methods ======================
        #region Helper methods

        private int GetSectionCount()
        {
            if(m_document == null)
                return 0;

            return m_document.SectionList.Count;
        }

        /// <summary>
        /// Gets the presenter item section.
        /// </summary>
        /// <param name="index">Index of the presenter item section of interest.</param>
        /// <returns>Returns the reference of the presenter item section.</returns>
        private IPresenterItemSection GetSection(int index)
        {
            // An index out of range, or no document, gives null.
            if(m_document == null || m_document.SectionList == null || index < 0 ||
                index >= m_document.SectionList.Count)
                return null;

            return m_document.SectionList[index];
        }

        /// <summary>
        /// Computes the current section index in native navigation scope.
        /// </summary>
        /// <returns>Returns the current section index.</returns>
        private int GetCurrentSectionIndex()
        {
            return (m_sectionNavigation != null) ? m_sectionNavigation.GetCurrentSectionIndex() : -1;
        }

        private int GetCurrentTimelineSectionIndex()
        {
            // In Single Section Mode the timeline has one entry, index 0.
            if(this.IsSingleSectionMode)
                return 0;
            return m_sectionNavigation.GetCurrentSectionIndex();
        }

        /// <summary>
        /// Computes the composer position of the player as time stamp from the beginning
        /// of the first section and the time in the current section.
        /// </summary>
        private long GetComposerPositionPrivate(int timelineSectionIndex, long videoPosition)
        {
            if(timelineSectionIndex < 0 || timelineSectionIndex >= m_timelineSectionViewModelList.Count)
                return 0;
            var timelineSectionViewModel = m_timelineSectionViewModelList[timelineSectionIndex];
            var section = timelineSectionViewModel.Section;

            if(section == null)
                return (0);

            // Zero-length or uninitialized sections give 0.
            if(section.CueOut - section.CueIn <= 0)
                return (0);

            if(!timelineSectionViewModel.IsInitialized)
                return (0);

            if(timelineSectionViewModel.CueOut - timelineSectionViewModel.CueIn <= 0)
                return (0);

            // Compute the section start position by adding up all the durations of the previous sections.
            long offsetPosition = 0;
            // Sum of the rounded durations of the timeline sections before this one. Example: 30 s
            // and 45 s before, 12 s into the third gives 87 s.
            for(int n = 0; n < timelineSectionIndex; n++)
            {
                ITimelineSectionViewModel timelineSectionViewModelTemp = m_timelineSectionViewModelList[n];
                //2010-09-14 WORKAROUND inserting Round, since otherwise composerPosition may floating point
                //errors when computed and rounding fitting doesn't work
                long duration = m_transportBasic.RoundVideoPosition(
                    timelineSectionViewModelTemp.CueOut - timelineSectionViewModelTemp.CueIn,
                    VideoPositionRoundingMode.None);

                offsetPosition += duration;
            }

            long currentPosition = videoPosition - timelineSectionViewModel.CueIn;
            //2010-09-14 WORKAROUND using composerPosition, reason see above
            currentPosition = m_transportBasic.RoundVideoPosition(currentPosition, VideoPositionRoundingMode.Backward);
            return offsetPosition + currentPosition;
        }

        /// <summary>
        /// This version of the composer position setter always sets the position accurately
        /// without any delay mode involved.
        /// Please note that this position could be fitted to be on the field boundary,
        /// meaning another call to GetComposerPosition may not return the same value.
        /// </summary>
        /// <param name="composerPosition">Position to be calculated.</param>
        /// <param name="positioningMode">The accuracy of the position.</param>
        private void SetComposerPositionPrivate(long composerPosition, PositioningMode positioningMode)
        {
            long compositionDuration = 0;

            // compute the duration of the document by summing up the durations of all the sections
            for(int n = 0; n < m_timelineSectionViewModelList.Count; n++)
            {
                ITimelineSectionViewModel timelineSectionVM = m_timelineSectionViewModelList[n];
                long duration = timelineSectionVM.CueOut - timelineSectionVM.CueIn;
                compositionDuration += duration;
            }

            double relativeVideoPosition = 0.0;
            if(compositionDuration > 0)
            {
                // Example: 45 s in a 180 s composition gives 0.25. An empty composition gives 0.
                relativeVideoPosition = (double)composerPosition / (double)compositionDuration;
            }

            SetRelativeVideoPositionPrivate(relativeVideoPosition, positioningMode);
        }

        /// <summary>
        /// Gets the relative timeline position in the range [0.0, 1.0].
        /// </summary>
        /// <param name="bInCurrentSectionViewPort">If <b>true</b>, clip and normalize to the currently active section.</param>
        private double GetRelativeVideoPositionPrivate(bool bInCurrentSectionViewPort)
        {
            int timelineSectionIndex = GetCurrentTimelineSectionIndex();
            if(timelineSectionIndex < 0 || timelineSectionIndex >= m_timelineSectionViewModelList.Count)
                return 0.0;
            // SmartVideoPosition, not VideoPosition.
            long videoPosition = m_transportBasic.SmartVideoPosition;

            return GetRelativeVideoPositionPrivate(timelineSectionIndex, videoPosition, bInCurrentSectionViewPort);
        }

        /// <summary>
        /// Computes the position range where 0.0 is the beginning of the first and 1.0 is the end of
        /// the last section using the provided section index and the absolute position of the current section.
        /// It also takes the intro duration into account.
        /// </summary>
        private double GetRelativeVideoPositionPrivate(int timelineSectionIndex, long videoPosition, bool bInSectionViewPort)
        {
            if(timelineSectionIndex < 0 || timelineSectionIndex >= m_timelineSectionViewModelList.Count)
                return 0;
            var timelineSectionViewModel = m_timelineSectionViewModelList[timelineSectionIndex];
            var section = timelineSectionViewModel.Section;

            if(section == null)
                return (0.0);

            if(section.CueOut - section.CueIn <= 0)
                return (0.0);

            if(!timelineSectionViewModel.IsInitialized)
                return (0.0);

            long sectionDuration = timelineSectionViewModel.CueOut - timelineSectionViewModel.CueIn;

            if(sectionDuration <= 0)
                return (0.0);

            long currentPosition = videoPosition - timelineSectionViewModel.CueIn;
            currentPosition = m_transportBasic.RoundVideoPosition(currentPosition, VideoPositionRoundingMode.Backward);

            // Example: cue-in 10 s, duration 40 s, position 20 s gives 0.25. If the section spans
            // 0.5..0.9 of the timeline, the document value is 0.6.
            double relativeInSectionViewPort = (double)currentPosition / (double)sectionDuration;

            if(bInSectionViewPort)
                return relativeInSectionViewPort;
            else
                return timelineSectionViewModel.RelativeCueIn + (timelineSectionViewModel.RelativeCueOut - timelineSectionViewModel.RelativeCueIn) * relativeInSectionViewPort;
        }

        private void SetRelativeVideoPositionPrivate(double relativeVideoPosition, PositioningMode positioningMode)
        {
            long oldVideoPosition = VideoPosition;
            int oldTimelineSectionIndex = GetCurrentTimelineSectionIndex();

            double relativeMin = double.NegativeInfinity;

            int n = m_timelineSectionViewModelList.Count;

            for(int i = 0; i < n; i++)
            {
                ITimelineSectionViewModel timelineSectionViewModel =
                    m_timelineSectionViewModelList[i];

                if(!timelineSectionViewModel.IsInitialized)
                    continue;

                double relativeMax = timelineSectionViewModel.RelativeCueOut;

                if(i == n - 1) // last section
                    relativeMax = double.PositiveInfinity;

                if(relativeVideoPosition >= relativeMin && relativeVideoPosition < relativeMax)
                {
                    double relativeVideoPositionInSection =
                        (relativeVideoPosition - timelineSectionViewModel.RelativeCueIn) /
                        (timelineSectionViewModel.RelativeCueOut - timelineSectionViewModel.RelativeCueIn);

                    long videoPositionInSection =
                        timelineSectionViewModel.CueIn + (long)(relativeVideoPositionInSection *
                        (timelineSectionViewModel.CueOut - timelineSectionViewModel.CueIn));

                    if(videoPositionInSection < timelineSectionViewModel.CueIn)
                        videoPositionInSection = timelineSectionViewModel.CueIn;
                    else if(videoPositionInSection > timelineSectionViewModel.CueOut)
                        videoPositionInSection = timelineSectionViewModel.CueOut;

                    // LastPlayPauseState decides whether playing continues after the jump.
                    if(m_transportBasic.LastPlayPauseState == TransportState.Playing)
                    {
                        m_sectionNavigation.GotoSection(timelineSectionViewModel.Section, videoPositionInSection, true, positioningMode);

                        // In the pause-on modes, the next stop is planned from the new position.
                        if((m_playbackMode == PlaybackModeEnum.PauseOnNextSector) ||
                           (m_playbackMode == PlaybackModeEnum.PauseOnNextSectionOrSector))
                        {
                            PlayToNextSector(i, videoPositionInSection);
                        }
                    }
                    else
                    {
                        //Pause on section or document boundary, always pause when using relative position.
                        m_sectionNavigation.GotoSection(timelineSectionViewModel.Section, videoPositionInSection, false, positioningMode);
                    }

                    // If the position did not change, or the section did, bound views are told to
                    // read RelativeVideoPosition again.
                    if(VideoPosition == oldVideoPosition || oldTimelineSectionIndex != i)
                    {
                        RaisePropertyChanged("RelativeVideoPosition");
                    }

                    // In editing mode, a jump to another section drops the special sector and
                    // returns before ClearSpecialSection.
                    if(IsInEditingMode && m_specialSector != null && oldTimelineSectionIndex != i)
                    {
                        ClearSpecialSector();
                        return;
                    }

                    if(oldTimelineSectionIndex != i)
                    {
                        ClearSpecialSection();
                    }

                    return;
                }

                relativeMin = relativeMax;
            }

            // No section matched, so views re-read the position.
            RaisePropertyChanged("RelativeVideoPosition");
        }

        private void SetRelativeVideoPositionInCurrentSectionPrivate(
            double relativeVideoPosition, PositioningMode positioningMode)
        {
            long oldVideoPosition = VideoPosition;

            int timelineSectionIndex = GetCurrentTimelineSectionIndex();
            if(timelineSectionIndex < 0 || timelineSectionIndex >= m_timelineSectionViewModelList.Count)
                return;

            if(SectionDuration <= 0)
                return;

            var timelineSectionViewModel = m_timelineSectionViewModelList[timelineSectionIndex];

            if(timelineSectionViewModel.CueOut - timelineSectionViewModel.CueIn <= 0)
                return;

            long newVideoPositionInSection = timelineSectionViewModel.CueIn +
                (long)(relativeVideoPosition * (timelineSectionViewModel.CueOut - timelineSectionViewModel.CueIn));

            // The upper bound is the cue-out rounded in None mode.
            long maxCueOut =
                VideoPositionHelper.RoundVideoPosition(timelineSectionViewModel.CueOut,
                    timelineSectionViewModel.Section, VideoPositionRoundingMode.None);
            if(newVideoPositionInSection < timelineSectionViewModel.CueIn)
                newVideoPositionInSection = timelineSectionViewModel.CueIn;
            else if(newVideoPositionInSection > maxCueOut)
                newVideoPositionInSection = maxCueOut;

            bool bIsPlaying = (m_transportBasic.LastPlayPauseState == TransportState.Playing);
            m_sectionNavigation.GotoSection(timelineSectionViewModel.Section,
                newVideoPositionInSection, bIsPlaying, positioningMode);
        }

        private void SetComposerPosition(long composerPosition)
        {
            // Ignored in Single Section Mode. That keeps the timeline index below equal to the
            // document section index.
            if(this.IsSingleSectionMode)
                return;

            int sectionIndex = GetSectionIndex(composerPosition);
            if(sectionIndex < 0)
                return;

            bool bIsPlaying = (m_transportBasic.LastPlayPauseState == TransportState.Playing);

            var timelineSectionViewModel = m_timelineSectionViewModelList[sectionIndex];

            long sectionStart = m_sectionNavigation.GetSectionStart(timelineSectionViewModel.Section);

            // Converted to a position inside the section by subtracting the section's composition
            // start.
            long composerPositionInSection = composerPosition - sectionStart;
            m_sectionNavigation.GotoSection(timelineSectionViewModel.Section,
                composerPositionInSection, bIsPlaying, PositioningMode.Fast);
        }

        /// <summary>
        /// Take pending sector and make it the special sector.
        /// </summary>
        /// <returns>True if a pending sector was selected.</returns>
        private bool SelectPendingSector()
        {
            // Only a non-zero-duration pending sector is selected. A zero-duration one stays
            // pending.
            if((m_pendingSector != null) && m_pendingSector.IsDurationNotZero)
            {
                bool setupPlayRange = MustSetPlayRange(m_pendingSector, PlayModeEnum.PlayRangePlayIfDurationNotZero);
                bool clearSpecialSectorIfNotSpecified = true;
                SetSpecialSector(m_pendingSector, clearSpecialSectorIfNotSpecified, setupPlayRange);
                // Makes it navigation's current sector without starting playback or moving the
                // position.
                m_sectionNavigation.GotoSector(m_pendingSector, false, false, false);

                m_pendingSector = null;
                return true;
            }

            return false;
        }

        private void DoSectionCountChanged()
        {
            // The old timeline view models are disposed and rebuilt.
            CreateTimelineSectionViewModelList();

            RaisePropertyChanged("CompositionDuration");
            RaisePropertyChanged("VideoDuration");
            RaisePropertyChanged("SectionDuration");
            RaisePropertyChanged("DisplayedDuration");
            RaisePropertyChanged("TimelineSectionViewModelList");

            RaisePropertyChanged("IsLive");

            // When paused, RelativeVideoPosition is raised later through the dispatcher, after the
            // rebuild.
            if(this.IsPaused)
            {
                BindableObject.Dispatcher.BeginInvoke(() =>
                {
                    RaisePropertyChanged("RelativeVideoPosition");
                });
            }
        }

        private void DoSectorCountChanged()
        {
            DoSectionCountChanged();
            RaisePropertyChanged("CanMultiPlay");
        }

        private void DoTimelineChanged()
        {
            DoSectionCountChanged();
        }

        private void UpdateTimelineSectionDuration(ITimelineSectionViewModel tsvm)
        {
            tsvm.CueIn = tsvm.Section.CueIn;
            tsvm.CueOut = tsvm.Section.CueOut;
        }

        private void DoTimelineDurationChanged()
        {
            // In Single Sector Mode the timeline keeps the sector's bounds.
            if(!this.IsSingleSectorMode)
            {
                if(this.IsSingleSectionMode)
                {
                    var section = GetSection(m_singleSectionIndex);
                    var timelineSectionViewModel = GetTimelineSectionViewModel(section);
                    UpdateTimelineSectionDuration(timelineSectionViewModel);
                }
                else
                {
                    for(int n = 0; n < m_timelineSectionViewModelList.Count; n++)
                    {
                        var tsvm = m_timelineSectionViewModelList[n];
                        UpdateTimelineSectionDuration(tsvm);
                    }
                }
            }

            RaisePropertyChanged("VideoDuration");
            RaisePropertyChanged("SectionDuration");
            RaisePropertyChanged("DisplayedDuration");
            RaisePropertyChanged("RelativeVideoPosition");
            RaisePropertyChanged("RelativeVideoDuration");

            RaisePropertyChanged("IsLive");
        }

        private void UpdateUI()
        {
        }

        private void DoFrameStepped(long oldVideoPosition)
        {
            if(m_specialSector != null)
            {
                long oldVideoFieldPosition =
                    m_transportBasic.RoundVideoPosition(oldVideoPosition, VideoPositionRoundingMode.Backward);

                long cueInFieldPosition =
                    m_transportBasic.RoundVideoPosition(m_specialSector.CueIn, VideoPositionRoundingMode.Backward);

                int sceneSteppingVideoPositionDelayMS =
                    m_videoPlayerInterfaceProvider.VideoPlayerCapabilities.NativeSteppingVideoPositionDelayMS;
                // The capability delay: 0 checks immediately, > 0 checks after that delay, < 0
                // does not check.
                if(sceneSteppingVideoPositionDelayMS == 0)
                {
                    long videoPosition = m_transportBasic.VideoPosition;
                    if(m_transportBasic.RoundVideoPosition(videoPosition, VideoPositionRoundingMode.Backward) == cueInFieldPosition)
                        IsSectorDrawingVisible = true;
                    else
                        HideDrawingIfRequired();
                }
                else if(sceneSteppingVideoPositionDelayMS > 0)
                {
                    ExtendedDispatcher.Dispatcher.TimedInvoke(
                        sceneSteppingVideoPositionDelayMS,
                        () =>
                        {
                            // m_transportBasic can be null by the time the delayed call runs.
                            if(m_transportBasic != null)
                            {
                                long videoPosition = m_transportBasic.VideoPosition;
                                if(m_transportBasic.RoundVideoPosition(videoPosition, VideoPositionRoundingMode.Backward) == cueInFieldPosition)
                                    IsSectorDrawingVisible = true;
                                else
                                    HideDrawingIfRequired();
                            }
                        });
                }
            }
        }

        /// <summary>
        /// Create view model for the given section of the current data source.
        /// </summary>
        /// <param name="section">The given section.</param>
        /// <returns>View model created for the given section of the current data source.</returns>
        private ITimelineSectionViewModel CreateTimelineSectionViewModel(IPresenterItemSection section)
        {
            var timelineSectionViewModel = new TimelineSectionViewModel(section,
                m_videoPlayer.GetProgressiveDownloadManager(section));

            long rangeIn = section.CueIn;
            long rangeOut = section.CueOut;

            // MinValue and MaxValue mean no play range.
            if(!m_sectionPlayRange.IsPlayRangeValid(section))
            {
                rangeIn = long.MinValue;
                rangeOut = long.MaxValue;
            }
            else
            {
                m_sectionPlayRange.GetPlayRange(section, ref rangeIn, ref rangeOut);
            }

            timelineSectionViewModel.PlayRangeCueIn = rangeIn;
            timelineSectionViewModel.PlayRangeCueOut = rangeOut;
            return timelineSectionViewModel;
        }

        private void CreateTimelineSectionViewModelList()
        {
            if(m_document == null)
                return;

            // Old view models are disposed first.
            DestroyTimelineSectionViewModelList();

            if(this.IsSingleSectorMode)
            {
                var section = m_singleSector.ParentSection;
                var timelineSectionViewModel = new TimelineSectionViewModel(section,
                    m_videoPlayer.GetProgressiveDownloadManager(section));

                long singleSectorCueIn = m_transportBasic.RoundVideoPosition(
                    m_singleSector.CueIn, VideoPositionRoundingMode.Backward);
                timelineSectionViewModel.CueIn = singleSectorCueIn;
                // Cue-in is rounded backward; the cue-out never falls below it, so the span is
                // never negative.
                timelineSectionViewModel.CueOut = System.Math.Max(
                    m_singleSector.CueOut, singleSectorCueIn);
                timelineSectionViewModel.PlayRangeCueIn = timelineSectionViewModel.CueIn;
                timelineSectionViewModel.PlayRangeCueOut = timelineSectionViewModel.CueOut;

                m_timelineSectionViewModelList.Add(timelineSectionViewModel);
            }
            else if(this.IsSingleSectionMode)
            {
                var section = GetSection(m_singleSectionIndex);

                var timelineSectionViewModel = CreateTimelineSectionViewModel(section);

                m_timelineSectionViewModelList.Add(timelineSectionViewModel);
            }
            else
            {
                foreach(IPresenterItemSection section in m_document.SectionList)
                {
                    var timelineSectionViewModel = CreateTimelineSectionViewModel(section);

                    m_timelineSectionViewModelList.Add(timelineSectionViewModel);
                }
            }

            UpdateRelativeTimelineSectionDurations();
        }

        private void DestroyTimelineSectionViewModelList()
        {
            foreach(ITimelineSectionViewModel viewModel in m_timelineSectionViewModelList)
                viewModel.Dispose();
            m_timelineSectionViewModelList.Clear();
        }

        private void UpdateRelativeTimelineSectionDurations()
        {
        }

        private bool IsDurationNotZero(IPresenterItem presenterItem)
        {
            var dso = presenterItem as IPresenterItemSector;
            // Items that are not sectors, such as sections, count as non-zero.
            return (dso == null) || dso.IsDurationNotZero;
        }

        /// <summary>
        /// Check if the controlled object must switch range on play.
        /// </summary>
        /// <param name="presenterItem">Presenter item to press.</param>
        /// <param name="playMode">The play mode.</param>
        /// <returns>true if the controlled object must switch range on play</returns>
        private bool MustSetPlayRange(IPresenterItem presenterItem, PlayModeEnum playMode)
        {
            // Play ranges are never switched in Single Sector Mode.
            if(this.IsSingleSectorMode)
                return false;

            if(playMode == PlayModeEnum.PlayRangePlay || playMode == PlayModeEnum.PlayRangePause)
            {
                return true;
            }

            if(playMode == PlayModeEnum.PlayRangePlayIfDurationNotZero)
            {
                return IsDurationNotZero(presenterItem);
            }

            if(playMode == PlayModeEnum.PlayRangePauseIfDurationNotZero)
            {
                return IsDurationNotZero(presenterItem);
            }

            return false;
        }

        /// <summary>
        /// Check if the controlled object must start playing after navigation.
        /// </summary>
        /// <param name="presenterItem">presenter item to test</param>
        /// <param name="playMode">The play mode.</param>
        /// <returns>true if the controlled object must start playing after navigation</returns>
        private bool MustPlayPresenterItem(IPresenterItem presenterItem, PlayModeEnum playMode)
        {
            if(presenterItem == null)
                return false;

            // Nothing starts playing in editing mode.
            if(this.IsInEditingMode)
                return false;

            var newSection = presenterItem as IPresenterItemSection;
            var newSector = presenterItem as IPresenterItemSector;

            if(playMode == PlayModeEnum.Play)
            {
                return true;
            }

            if(playMode == PlayModeEnum.Pause)
            {
                return false;
            }

            if(playMode == PlayModeEnum.PlayRangePlay)
            {
                return true;
            }

            if(playMode == PlayModeEnum.PlayRangePause)
            {
                return false;
            }

            if(playMode == PlayModeEnum.KeepCurrentTransportState)
            {
                return this.IsPlaying;
            }

            if(playMode == PlayModeEnum.PlayIfDurationNotZero ||
                playMode == PlayModeEnum.PlayRangePlayIfDurationNotZero)
            {
                return IsDurationNotZero(presenterItem);
            }

            if(playMode == PlayModeEnum.PlayRangePauseIfDurationNotZero)
            {
                return false;
            }

            // PlayerLogic follows the pause flags for sections and sectors.
            if(playMode == PlayModeEnum.PlayerLogic)
            {
                if(newSection != null)
                {
                    return m_bPauseOnSectionNavigation == false;
                }

                if(newSector != null)
                {
                    return m_bPauseOnSectorNavigation == false;
                }
            }
            else if(playMode == PlayModeEnum.PauseThenPlayDelayed)
            {
                // PauseThenPlayDelayed plays at once only when streaming, since
                // PlayDelayedIfRequired skips streaming.
                if(this.IsStreaming)
                    return true;
                return false;
            }

            return false;
        }

        private void PlayDelayedIfRequired(PlayModeEnum playMode)
        {
            // Default delay 500 ms.
            PlayDelayedIfRequired(playMode, 500L);
        }

        /// <summary>
        /// Sometimes we don't want the video to start immediately, this is the case if we want
        /// to do some drawings. So we check if the video needs delayed playback.
        /// </summary>
        private void PlayDelayedIfRequired(PlayModeEnum playMode, long delayMS)
        {
            // No delayed play when streaming.
            if(this.IsStreaming)
                return;

            if(playMode == PlayModeEnum.PauseThenPlayDelayed)
            {
                //workaround for the scene sector drawing which can take a moment
                //hide the sector also for video (if we are just showing a sector drawing)
                //start playing video after a delay, during the delay we can load sector data asynchronously
                BindableObject.Dispatcher.TimedInvoke(delayMS,
                    () =>
                    {
                        m_transportBasic.Play();
                        IsSectorDrawingVisible = false;
                    });
            }
        }

        private void HideDrawingIfRequired()
        {
            if(!m_keepSpecialSector)
            {
                IsSectorDrawingVisible = false;
            }
        }

        private void ClearSpecialSectorIfRequired(bool bCheckVideoPosition)
        {
            ClearSpecialSectorIfRequired(bCheckVideoPosition, 0L);
        }

        private void ClearSpecialSectorIfRequired(bool bCheckVideoPosition, long cueOutTolerance)
        {
            // With KeepSpecialSector nothing is cleared.
            if(m_keepSpecialSector)
                return;

            bool bClearSpecialSector = false;

            if(!this.IsInEditingMode && !this.IsSingleSectorMode)
            {
                // We always clear the special sector if we leave the cue-in/out boundaries.
                // The opposite case corresponds to the situation that we select an enabled sector
                // or the special sector directly.

                bClearSpecialSector = true;
                if(m_specialSector != null)
                {
                    var timelineSectionViewModel = GetTimelineSectionViewModel(m_specialSector.ParentSection);

                    // The special sector is kept while its section is current with a valid play
                    // range, and the position stays between cue-in and cue-out plus tolerance.
                    if(timelineSectionViewModel != null && timelineSectionViewModel.IsPlayRangeValid &&
                       this.CurrentSection == m_specialSector.ParentSection)
                    {
                        if(bCheckVideoPosition)
                        {
                            long videoPosition = this.VideoPosition;

                            bClearSpecialSector =
                                videoPosition < m_specialSector.CueIn ||
                                videoPosition > m_specialSector.CueOut + cueOutTolerance;
                        }
                        else
                        {
                            bClearSpecialSector = false;
                        }
                    }
                }
            }
            else if(!this.IsInEditingMode && this.IsSingleSectorMode)
            {
                // If there is no logic whether playback remains in current Single Sector Mode, then always clear special sector in Normal Mode.

                bClearSpecialSector = true;
                // In Single Sector Mode outside editing the special sector is always cleared,
                // along with navigation's current sector.
                m_sectionNavigation.ClearCurrentSector();
            }

            if(bClearSpecialSector)
            {
                ClearSpecialSector();
            }
        }

        /// <summary>
        /// Updates the player's play lines and play range based on the current state of the sector
        /// timeline view model.
        /// </summary>
        private void UpdatePlayRangeFromSectorTimeline()
        {
            // Ranges are reset first; in editing mode the range follows the sector timeline's
            // cues.
            ResetPlayRangeOnAllSections();

            if((m_specialSector != null) && this.IsInEditingMode)
            {
                SetPlayRange(m_specialSector.ParentSection, m_sectorTimelineViewModel.CueIn, m_sectorTimelineViewModel.CueOut);
            }
        }

        /// <summary>
        /// DT-6751
        /// In Single-sector mode, play -> pause -> play
        /// On the second 'play', if the video position is outside of the cue range of the current sector, then the
        /// video starts playing until the next frame in the range. We would like to avoid this frame and continue
        /// playing from the beginning of the range.
        /// 
        /// Once the video position has reached the end of the current sector, then we reset the play range so that
        /// on replay, we see again the same frame as what the first replay showed.
        /// </summary>
        /// <returns>If <c>true</c>, we must reset the play range.</returns>
        private bool MustResetPlayRangeOnPlay()
        {
            if(!this.IsResetPlayRangeOnPlayEnabled)
                return false;

            // A play range end recorded at cue-out, or a position at or after PlayRangeCueOut,
            // triggers the reset.
            if(m_sectionPlayRangeCueOutReachedPosition >= 0 &&
               this.VideoPosition >= m_sectionPlayRangeCueOutReachedPosition)
            {
                return true;
            }

            var currentSection = this.CurrentSection;
            var timelineSectionViewModel = GetTimelineSectionViewModel(currentSection);
            if(timelineSectionViewModel != null && timelineSectionViewModel.IsPlayRangeValid)
            {
                if(this.VideoPosition >= timelineSectionViewModel.PlayRangeCueOut)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Resets the play range to the full section on all sections.
        /// This means the play range is invalid and the normal section bounds apply.
        /// </summary>
        public void ResetPlayRangeOnAllSections()
        {
            m_sectionPlayRange.ResetPlayRangeOnAllSections();

            foreach(ITimelineSectionViewModel tvm in m_timelineSectionViewModelList)
            {
                tvm.PlayRangeCueIn = long.MinValue;
                tvm.PlayRangeCueOut = long.MaxValue;
            }

            // The cue-out reached marker is tied to the ranges, so it goes with them.
            m_sectionPlayRangeCueOutReachedPosition = -1;

            RaisePropertyChanged("RelativeVideoDuration");
        }

        /// <summary>
        /// Sets the play range of the given section where the start of the section
        /// is treated as the zero base of the play range.
        /// The <b>cueIn</b> value must be smaller than the <b>cueOut</b> value.
        /// The time range is rounded to the next frame boundary of the video,
        /// for scene and storyboard sectors by default by rounding backward (not forward).
        /// </summary>
        /// <param name="section">Section that should ignore the given play range.</param>
        /// <param name="cueIn">Start of the time range in 100-nanosecond ticks.</param>
        /// <param name="cueOut">End of the time range in 100-nanosecond ticks.</param>
        public void SetPlayRange(IPresenterItemSection section, long cueIn, long cueOut)
        {
            // Only cue-in is rounded; cue-out is stored as given.
            cueIn = m_transportBasic.RoundVideoPosition(cueIn, VideoPositionRoundingMode.Backward);

            m_sectionPlayRange.SetPlayRange(section, cueIn, cueOut);

            ITimelineSectionViewModel timelineSectionViewModel = GetTimelineSectionViewModel(section);
            if(timelineSectionViewModel != null)
            {
                timelineSectionViewModel.PlayRangeCueIn = cueIn;
                timelineSectionViewModel.PlayRangeCueOut = cueOut;
            }

            RaisePropertyChanged("RelativeVideoDuration");
        }

        /// <summary>
        /// Gets the play range of the given section.
        /// </summary>
        /// <param name="section">Section to examine.</param>
        /// <param name="cueIn">Cue-in point.</param>
        /// <param name="cueOut">Cue-out point.</param>
        public void GetPlayRange(IPresenterItemSection section, ref long cueIn, ref long cueOut)
        {
            ITimelineSectionViewModel timelineSectionViewModel = GetTimelineSectionViewModel(section);
            // If the section has no timeline view model, cueIn and cueOut are left untouched.
            // Callers preset them to MinValue and MaxValue.
            if(timelineSectionViewModel != null)
            {
                cueIn = timelineSectionViewModel.PlayRangeCueIn;
                cueOut = timelineSectionViewModel.PlayRangeCueOut;
            }
        }

        private ITimelineSectionViewModel GetTimelineSectionViewModel(IPresenterItemSection section)
        {
            // Null for a section outside the current timeline, for example in Single Section Mode.
            foreach(var timelineSectionViewModel in m_timelineSectionViewModelList)
            {
                if(timelineSectionViewModel.Section == section)
                    return timelineSectionViewModel;
            }
            return null;
        }

        protected void UpdateZoomRangeFromSectorTimeline(bool bDoMorphing)
        {
            ResetZoomRangeOnAllSections();

            if((m_specialSector != null) && this.IsInEditingMode)
            {
                SetZoomRange(m_specialSector.ParentSection, m_sectorTimelineViewModel.ZoomRangeCueIn, m_sectorTimelineViewModel.ZoomRangeCueOut);
            }

            // Morphing is flagged only in editing mode.
            if(this.IsInEditingMode && bDoMorphing)
                IsSectorTimelineMorphingPending = true;
        }

        private void ResetZoomRangeOnAllSections()
        {
            foreach(ITimelineSectionViewModel timelineSectionViewModel in m_timelineSectionViewModelList)
            {
                timelineSectionViewModel.ZoomRangeCueIn = long.MinValue;
                timelineSectionViewModel.ZoomRangeCueOut = long.MaxValue;
            }
            RaisePropertyChanged("RelativeVideoDuration");
        }

        private void SetZoomRange(IPresenterItemSection section, long cueIn, long cueOut)
        {
            foreach(ITimelineSectionViewModel timelineSectionViewModel in m_timelineSectionViewModelList)
            {
                if(timelineSectionViewModel.Section == section)
                {
                    timelineSectionViewModel.ZoomRangeCueIn = cueIn;
                    timelineSectionViewModel.ZoomRangeCueOut = cueOut;
                    break;
                }
            }
            RaisePropertyChanged("RelativeVideoDuration");
        }

        /// <summary>
        /// To be called when clearing the special sector in the editing mode,
        /// since the special is then set equal to the special sector.
        /// </summary>
        public void ClearSpecialSection()
        {
            // SpecialSector is raised even though it did not change.
            ResetPlayRangeOnAllSections();

            //2011-04-05 BUGFIX DT-5520: template with no play ranges on sections doesn't play square when 'play' is pressed on timeline
            RaisePropertyChanged("SpecialSector");
        }

        #region Fullscreen

        private void SystemUIHandler_FullscreenChanged(bool newStateIsFullscreen)
        {
        }

        private void videoPlayer_VideoElementFullscreenChanged(object sender, bool isFullscreen)
        {
            if(VideoElementFullscreenChanged != null)
            {
                VideoElementFullscreenChanged(isFullscreen);
            }

            RaisePropertyChanged("IsVideoElementFullscreen");
        }
        #endregion

        #endregion //Helper methods

        //============ Timeline and Single Document presentation =================
        #region Timeline and Single Document presentation

        public event VideoPlayerErrorHandler ErrorOccurred = null;

        public event CueOutReachedHandler LastSectionCueOutReached = null;

        public event CueOutReachedHandler SingleSectorCueOutReached = null;

        public event CueOutReachedHandler SingleSectionCueOutReached = null;

        public event CueOutReachedHandler CurrentSectorCueOutReached = null;

        public event PlayToSectorReachedHandler PlayToSectorReached = null;

        public event VideoElementFullscreenChangedHandler VideoElementFullscreenChanged;

        #region IAvailableSectionViewsViewModel interface

        /// <summary>
        /// Sets the maximal number of views that the player supports. 1 causes the section views to be disabled completely,
        /// anything above typically enables that the user can look at different sources simultaneously, for instance
        /// two different camera angles.
        /// </summary>
        public void SetMaxViewCount(int maxViewCount)
        {
            m_maxViewCount = maxViewCount;

            // Notify subscribers to update the UI.
            RaisePropertyChanged("AvailableSectionViews");
            RaisePropertyChanged("EnabledSectionViewIndex");
        }
        #endregion

        #region IMultiViewActionsViewModel interface

        public int[] AvailableSectionViews
        {
            get
            {
                var section = this.CurrentSection;
                if(section != null && section.SectionViewMap != null)
                {
                    var viewDescriptions = section.SectionViewMap;
                    // The first min(view count, m_maxViewCount) keys in map order.
                    var viewCount = System.Math.Min(viewDescriptions.Keys.Count, m_maxViewCount);
                    var viewIndices = new int[viewCount];
                    int i = 0;
                    foreach(var kv in viewDescriptions)
                    {
                        var viewIndex = kv.Key;
                        viewIndices[i] = viewIndex;
                        ++i;
                        if(i >= viewCount)
                            break;
                    }
                    return viewIndices;
                }

                // A shared static array of one element 0; callers must not modify it.
                return g_viewIndices0;
            }
        }

        /// <summary>
        /// Shared by all instances; see AvailableSectionViews.
        /// </summary>
        private static int[] g_viewIndices0 = new int[1];

        public int EnabledSectionViewIndex
        {
            get { return m_enabledSectionViewIndex; }
            set
            {
                m_enabledSectionViewIndex = value;
                // The new index reaches the player and the view box store.
                UpdateVideoPlayerViewConfiguration();
                UpdateViewBoxManagerStore();
                RaisePropertyChanged("EnabledSectionViewIndex");
            }
        }

        public int GetEnabledViewIndex(IPresenterItemSection section)
        {
            if(section == null)
                section = this.CurrentSection;

            if(m_videoPlayer != null)
            {
                return m_videoPlayer.GetEnabledViewIndex(section);
            }
            return 0;
        }

        private void UpdateVideoPlayerViewConfiguration()
        {
            if(m_videoPlayer != null)
            {
                ViewConfiguration viewConfiguration = new ViewConfiguration();

                viewConfiguration.EnabledViewIndex = m_enabledSectionViewIndex;
                // An invalid index keeps the current view; view 0 is the fallback.
                viewConfiguration.KeepCurrentViewEnabledIfNewViewIndexIsInvalid = true;
                viewConfiguration.FallbackViewIndex = 0;

                m_videoPlayer.SetViewConfiguration(-1, viewConfiguration);
            }
        }

        private void CreateMissingViewBoxManagerStoreEntries()
        {
            if(m_document == null || m_document.SectionList == null)
                return;

            for(int p = 0; p < m_document.SectionList.Count; p++)
            {
                var section = m_document.SectionList[p];
                var sectionViewMap = section.SectionViewMap;
                if(sectionViewMap != null)
                {
                    foreach(var kv in sectionViewMap)
                    {
                        var viewIndex = kv.Key;
                        var sectionView = kv.Value;
                        // One entry per section index and view index; existing entries are kept.
                        string key = m_viewBoxManagerStore.ComputeKey(p, viewIndex);
                        m_viewBoxManagerStore.CreateEntryIfRequired(key, sectionView.DrawingDocument, sectionView.MediaProperties);
                    }
                }
            }
        }

        private void UpdateViewBoxManagerStore()
        {
            // Save old view box manager.
            if(m_currentSectionViewKey != null)
            {
                // Save before load, so the current viewbox state belongs to the key that is being
                // left.
                m_viewBoxManagerStore.Save(m_currentSectionViewKey, this.ViewBoxManager);
            }

            // Load new view box manager.
            int sectionIndex = this.CurrentSectionIndex;
            int enabledViewIndex = GetEnabledViewIndex(CurrentSection);
            var key = m_viewBoxManagerStore.ComputeKey(sectionIndex, enabledViewIndex);
            // Loaded only when the key changes.
            if(key != null && key != m_currentSectionViewKey)
            {
                m_viewBoxManagerStore.Load(key, this.ViewBoxManager);
                m_currentSectionViewKey = key;
            }
        }

        /// <summary>
        /// Force to repaint the video by throwing a seek event.
        /// </summary>
        public void RepaintVideo()
        {
            if(m_videoPlayer != null)
            {
                m_videoPlayer.RepaintVideo();
            }
        }
        #endregion

        private void DoPlayToSectorReached(IPresenterItemSector sector)
        {
            // Any earlier resume timer is cancelled first.
            StopSectorPauseTimer();
            long sectorPauseDuration = SectorPauseDuration;
            if(sectorPauseDuration != 0)
            {
                // Automatic resume only for zero-duration sectors. A pause duration of 0 never
                // resumes.
                if(!sector.IsDurationNotZero)
                {
                    // -1 uses the sector's PresentationDuration.
                    if(sectorPauseDuration == -1)
                    {
                        sectorPauseDuration = sector.PresentationDuration;
                    }
                    if(sectorPauseDuration > 0)
                    {
                        // Ticks to milliseconds: 30,000,000 ticks is 3000 ms.
                        long longMilliseconds = sectorPauseDuration / TimeSpan.TicksPerMillisecond;
                        m_sectorPauseTimer = new OneTimeDispatcherTimer(longMilliseconds,
                            () =>
                            {
                                // Resumes only if still paused when the timer fires.
                                if(IsPaused)
                                    TogglePlayPause();
                            });
                    }
                }
            }

            if(PlayToSectorReached != null)
                PlayToSectorReached(sector);
        }

        /// <summary>
        /// Stops the sector pause timer if it's running.
        /// </summary>
        private void StopSectorPauseTimer()
        {
            if(m_sectorPauseTimer != null)
            {
                m_sectorPauseTimer.Cancel();
                m_sectorPauseTimer = null;
            }
        }

        /// <summary>
        /// Please note that calling this method for sectors outside the current section is wasteful.
        /// </summary>
        private void SetAutoHighlight(IPresenterItem presenterItem, bool value)
        {
            if(presenterItem != null)
            {
                var presenterItemVM = presenterItem.Extension as IPresenterItemViewModel;
                if(presenterItemVM != null)
                {
                    presenterItemVM.IsAutoHighlighted = value;
                }
            }
        }

        /// <summary>
        /// Also handles sectors that are not contained in the current section.
        /// </summary>
        private void UpdateAutoHighlightStates()
        {
            if(this.AutoHighlightSectionFromVideoPosition)
            {
                var section = this.CurrentSection;
                // The old highlight is removed before the new one is set.
                if(section != m_autoHighlightedSection)
                {
                    SetAutoHighlight(m_autoHighlightedSection, false);
                    m_autoHighlightedSection = section;
                    SetAutoHighlight(m_autoHighlightedSection, true);
                }
            }

            if(this.AutoHighlightSectorFromVideoPosition)
            {
                var sector = m_sectionNavigation.GetAutoCurrentSector();
                if(sector != m_autoHighlightedSector)
                {
                    SetAutoHighlight(m_autoHighlightedSector, false);
                    m_autoHighlightedSector = sector;
                    SetAutoHighlight(m_autoHighlightedSector, true);
                }
            }
        }

        private void m_sectorTimelineViewModel_ZoomRangeChanged()
        {
            UpdateZoomRangeFromSectorTimeline(false);
        }

        private void m_sectorTimelineViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The editing play range follows the sector timeline's cues.
            if(BindableObject.IsProperty(sender, e, "CueIn") || BindableObject.IsProperty(sender, e, "CueOut"))
            {
                UpdatePlayRangeFromSectorTimeline();
            }
        }

        private void Section_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // New views need viewbox entries and a fresh view configuration.
            if(BindableObject.IsProperty(sender, e, "SectionViewMap"))
            {
                CreateMissingViewBoxManagerStoreEntries();
                UpdateVideoPlayerViewConfiguration();
                RaisePropertyChanged("AvailableSectionViews");
            }
        }

        private void m_specialSector_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if(BindableObject.IsProperty(sender, e, "CueIn") || BindableObject.IsProperty(sender, e, "CueOut"))
            {
                RaisePropertyChanged("RelativeVideoDuration");
            }
        }

        private void globalCache_PresenterItemAdded(IPresenterItem presenterItem)
        {
            var sector = presenterItem as IPresenterItemSector;
            if(sector == null)
                return;

            // Only sectors of this document are handled.
            if(m_document != null && sector.ParentSection != null && sector.ParentSection.ParentDocument == m_document)
            {
                var segment = sector as IPresenterItemSegment;
                var storyboardSector = sector as IStoryboardSector;
                if(segment != null)
                {
                    // A new still (annotation) segment drops the special sector unless
                    // KeepSpecialSectorWhenAddingSector is set.
                    if(segment.SegmentType == SegmentTypeEnum.Annotation && !KeepSpecialSectorWhenAddingSector)
                        ClearSpecialSector();
                }
                else if(storyboardSector != null)
                {
                    // A new storyboard sector is opened in pause.
                    GotoSector(sector, PlayModeEnum.Pause);
                }

                DoSectorCountChanged();
            }
        }

        private void globalCache_PresenterItemRemoved(IPresenterItem presenterItem, int index)
        {
            var sector = presenterItem as IPresenterItemSector;
            if(sector == null)
                return;

            // Matched by MatchId: a removed sector may have left its parent section.
            if(m_document != null && sector.ContentReference.MatchId == m_document.ContentReference.MatchId)
            {
                // A removed single or special sector gives way to the next accepted sector.
                if(sector == m_singleSector || sector == m_specialSector)
                {
                    int sectionIndex = GetSectionIndex(sector.ParentSection);
                    NavigateToNextAcceptedSector(sectionIndex < 0 ? 0 : sectionIndex);
                }

                DoSectorCountChanged();
            }
        }

        private void globalCache_PresenterItemMoved(IPresenterItem presenterItem, int oldIndex, int newIndex)
        {
            var sector = presenterItem as IPresenterItemSector;
            if(sector == null)
                return;

            // Matched by MatchId, not by parent document.
            if(m_document != null && sector.ContentReference.MatchId == m_document.ContentReference.MatchId)
            {
                DoSectorCountChanged();
            }
        }

        /// <summary>
        /// Navigates to the first accepted sector at or after the given section, falling back to
        /// the previous sectors and then to the first sector of the document.
        /// </summary>
        private void NavigateToNextAcceptedSector(int sectionIndex)
        {
            int sectionCount = m_sectionNavigation.GetSectionCount();
            // The index is clamped to the last section.
            if(sectionIndex >= sectionCount)
                sectionIndex = sectionCount - 1;

            // Fallback order: next accepted sector, then previous, then first. If none exists,
            // single mode and special sector are cleared.
            IPresenterItemSector sector = m_sectionNavigation.GetNextSector(sectionIndex, 0L, false, this);
            if(sector == null)
                sector = m_sectionNavigation.GetPrevSector(sectionIndex - 1, long.MaxValue, false, this);
            if(sector == null)
                sector = m_sectionNavigation.GetFirstSector(false, this);

            if(sector != null)
            {
                if(this.IsSingleSectorMode)
                    SetSingleSector(sector, PlayModeEnum.PlayRangePause);
                else
                    GotoSector(sector, PlayModeEnum.PlayRangePause);
                return;
            }

            SetSingleSector(null, PlayModeEnum.Pause);
            SetSpecialSector(null, true, true);
        }

        private void IncrementSectorTotalViewCount(IPresenterItemSector sector)
        {
            var segment = sector as IPresenterItemSegment;
            if(segment == null)
            {
                var playlistSector = sector as IPlaylistSector;
                if(playlistSector != null)
                    segment = playlistSector.PresenterItem as IPresenterItemSegment;
            }

            if(segment != null)
            {
                // Id > 0 counts as saved.
                bool isSaved = segment.Id > 0;
                segment.IncrementTotalViewCount(isSaved);
            }
        }

        private void PresenterContext_FreezeContextChanged(object sender, FreezeContextChangedArgs e)
        {
            if(m_document != null && m_document.PresenterContext != null)
            {
                int combinedFreezeContext = m_document.PresenterContext.FreezeManager.CombinedFreezeContext;
                // The player is frozen while any of the listed flag bits is set; other bits are
                // ignored.
                this.IsFrozen = (combinedFreezeContext & (1 | 2 | 4 | 8 | 16 | 32 | 64 | 4096)) != 0;
            }
        }

        private IntervalDispatcherTimer m_timelineHiderTimer = null;
        private System.DateTime m_targetTime;

        private Renmevik.Model.Presenter.IPresenterItemDocument m_document;
        protected IPresenterItemSector m_specialSector; // The special sector, which happens when we select a sector, which is not active.
        private ObservableCollection<ITimelineSectionViewModel> m_timelineSectionViewModelList;
        protected ISectorTimelineViewModel m_sectorTimelineViewModel;

        protected IVideoPlayerInterfaceProvider m_videoPlayerInterfaceProvider;
        private IVideoPlayerSettings m_videoPlayerSettings;
        private IVideoPlayer m_videoPlayer;
        private IVideoPlayerTransportBasic m_transportBasic;
        private ISectionPlayRange m_sectionPlayRange;
        private ISectionNavigation m_sectionNavigation;
        private IAudioPlayback m_audioPlayback;
        private ICompositionContainer m_compositionContainer = null;
        private IInteractionContainer m_interactionContainer = null;
        private IViewBoxManager m_viewBoxManager;
        private IAudioPlayerContainer m_audioPlayerContainer;
        private ViewBoxManagerStore m_viewBoxManagerStore;

        /// <summary>
        /// Command state variables.
        /// </summary>
        private bool m_isInEditingMode = false;
        private bool m_isActivated = false;
        private bool m_isJogging = false;
        private bool m_mustForceSingleSectorMode = false;
        private IPresenterItemSector m_singleSector; // Note: The player is in Single Sector Mode if m_singleSector != null.
        private int m_singleSectionIndex = -1; // We need that in addition to the m_singleSector to update all UI bindings on an IndexChanged event. So, if m_singleSectionIndex < 0 then m_singleSector == null.
        private bool m_isPlaybackControllerVisible = true;
        private bool m_isMultiPlay = false;
        private bool m_isSectorMultiPlayEnabled;
        /// <summary>
        /// Set when a PlayTo toward a sector is issued; cleared when reached or cancelled.
        /// </summary>
        private IPresenterItemSector m_playToSector = null; // Used for example for preview.
        /// <summary>
        /// The sector that becomes special on the next play, if its duration is not zero.
        /// </summary>
        private IPresenterItemSector m_pendingSector;
        private PlaybackModeEnum m_playbackMode;
        private ZeroDurationSectorNavigationFilter m_zeroDurationSectorNavigationFilter;
        private NonZeroDurationSectorNavigationFilter m_nonZeroDurationSectorNavigationFilter;
        private bool m_autoHighlightSectionFromVideoPosition = false;
        private bool m_autoHighlightSectorFromVideoPosition = false;
        private IPresenterItemSection m_autoHighlightedSection = null;
        private IPresenterItemSector m_autoHighlightedSector = null;
        private bool m_hasEmbeddedMatchPanel = false;
        private bool m_isEmbeddedMatchPanelVisible = false;
        private bool m_isDimmed = false;
        private bool m_isLiveReplay;
        private long m_liveOffset;
        private long m_liveOffsetTolerance;

        private IPlaybackSettings m_playbackSettings;

        /// <summary>
        /// Keep the special sector visible, also when video position moves.
        /// </summary>
        /// <seealso cref="KeepSpecialSector"/>
        private bool m_keepSpecialSector;

        /// <summary>
        /// Keep the special sector visible when jogging.
        /// </summary>
        /// <seealso cref="KeepSpecialSectorWhenJogging"/>
        private bool m_keepSpecialSectorWhenJogging;

        /// <summary>
        /// Keep the special sector visible also when adding a new sector.
        /// </summary>
        /// <seealso cref="KeepSpecialSectorWhenAddingSector"/>
        private bool m_keepSpecialSectorWhenAddingSector;

        private bool m_isSectorDrawingVisible;
        private bool m_isSectorTimelineMorphingPending;
        private bool m_isSingleSectorToFullDocumentMorphingPending;

        /// <summary>
        /// Do not automatically play when document is opened
        /// </summary>
        private bool m_bAutoPlayOnOpenDocument = false;

        /// <summary>
        /// UPR.2608 - Pause on goto first section
        /// </summary>
        private bool m_bPauseOnGotoFirstSection = false;

        /// <summary>
        /// UPR.1725 - Pause on next section
        /// </summary>
        private bool m_bPauseOnSectionNavigation = false;

        /// <summary>
        /// UPR.1725 - Pause on next sector
        /// </summary>
        private bool m_bPauseOnSectorNavigation = true;

        /// <summary>
        /// Pause on cue-out reached for the last section
        /// </summary>
        private bool m_bPauseOnLastSectionCueOutReached = false;

        /// <summary>
        /// Automatically enable play range on play command.
        /// </summary>
        private bool m_isResetPlayRangeOnPlayEnabled = true;

        private bool m_mustConstrainVideoPositionToPlayRangeOnPlay = false;

        /// <summary>
        /// Indicates if we should constrain single sector navigation to the current section.
        /// </summary>
        private bool m_mustConstrainSingleSectorNavigationToSingleSection = true;

        /// <summary>
        /// Indicates if a temporary sector drawing should be shown while playing the current sector.
        /// </summary>
        private bool m_mustShowTemporarySectorDrawingOnPlaySector = false;

        private string m_errorMessage;

        /// <summary>
        /// Stores the updated single sector to be used once the user goes back from editing.
        /// </summary>
        private IPresenterItemSector m_singleSectorBeforeEditMode;

        /// <summary>
        /// Indicates if the timeline/transport controls are hidden when switching to fullscreen.
        /// </summary>
        private bool m_isFullscreenTimelineHidingEnabled = false;

        /// <summary>
        /// If <c>m_isFullscreenTimelineHidingEnabled</c> is true
        /// and we are in fullscreen mode and m_isFullscreenTimelineVisible is true,
        /// then the timeline is auto-hidden.
        /// </summary>
        private bool m_isFullscreenTimelineVisible = true;

        /// <summary>
        /// For normal mode, the maximal view index count used for single view or dual view.
        /// For the advanced mode, the maximal view index count that the host app supports.
        /// </summary>
        private int m_maxViewCount = 1;

        private int m_enabledSectionViewIndex = 0;
        private string m_currentSectionViewKey;

        /// <summary>
        /// The last transport state seen, used to detect the switch into Playing.
        /// </summary>
        private bool m_isPlaying;
        /// <summary>
        /// Set by the stall check, read by IsBusy.
        /// </summary>
        private bool m_isPlayingButPlayheadNotAdvancing;
        private long m_startPlayingVideoPosition;
        private System.DateTime m_startPlayingTime;
        /// <summary>
        /// Position where the play range cue-out was reached; -1 if not reached.
        /// </summary>
        private long m_sectionPlayRangeCueOutReachedPosition;
        /// <summary>
        /// Position where the last section's cue-out was reached; -1 if not reached.
        /// </summary>
        private long m_lastSectionCueOutReachedPosition;
        private long m_sectorPauseDuration;
        /// <summary>
        /// One-shot resume timer after a zero-duration sector; null when none runs.
        /// </summary>
        private OneTimeDispatcherTimer m_sectorPauseTimer;
        #endregion //Timeline and Single Document presentation
    }
    #endregion
}
