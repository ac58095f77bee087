/*
 * Coordinates a match playback screen. It owns a match player view model, a match panel view
 * model, a content persister and a companion audio player, and wires their events together.
 * Opening a match sets Match, which moves the property-change subscriptions to the new match and
 * its parent collection and refreshes the panel. It then opens the document in the player, and
 * later scene and segment choices are routed to section or sector navigation. Editing mode,
 * activation and two on-screen-display flags combine into IsOSDVisible, which also dims the
 * player. Routed commands are bound in the constructor, and near the end of playback the next
 * listed match is loaded in the background for preloading.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using System.Windows;
using System.Windows.Threading;
using System.Net.NetworkInformation;

using Renmevik.Common;
using Renmevik.Component.Media;
using Renmevik.Library.Base;
using Renmevik.Math;

using Renmevik.Library.Common;
using Renmevik.Model.Drawing;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;

using Renmevik.ViewModel.Media;
using Renmevik.ViewModel.Session;
using Renmevik.ViewModel.Player.Resources;
using Renmevik.ViewModel.Presenter;

namespace Renmevik.ViewModel.Player
{
    /// <summary>
    /// The constructor builds every owned component and attaches all handlers. DisposeDerived must
    /// run to detach from the context, the fullscreen handler, the match and the collection, and to
    /// dispose the owned player components.
    /// </summary>
    public class PlayerViewModel : DisposablePlayerViewModelBase, IPlayerViewModel, IPresenterContextProvider
    {
        /// <summary>
        /// The order of construction matters. The match player view model must exist before the
        /// panel, which receives it, and before the audio player, which is created from it. The
        /// persister is handed to the panel right after it is built. Command bindings are installed
        /// last, once every object their handlers touch exists.
        /// </summary>
        public PlayerViewModel(
			IBasicVideoComponentFactory basicVideoComponentFactory,
			IPresenterContext presenterContext,
			ISettingsManager settingsManager,
            IPlayerContextFactory playerContextFactory,
            IMatchListProvider matchListProvider)
            :
            base(presenterContext, settingsManager)
        {
            var playbackSettings = settingsManager.PlaybackSettings as IPlaybackSettings;
            m_matchPlayerViewModel = new MatchPlayerViewModel(basicVideoComponentFactory, null, playbackSettings);

            m_matchPanelViewModel = new MatchPanelViewModel(
                presenterContext,
                settingsManager,
                m_matchPlayerViewModel, 
                playerContextFactory);

            m_contentPersister = new ContentPersister(presenterContext, settingsManager, this);
            m_matchPanelViewModel.ContentPersister = m_contentPersister;
            m_matchListProvider = matchListProvider;

            // The panel starts expanded, so fullscreen timeline hiding starts off. This matches
            // the rule kept by ToggleFullscreenMatchPanel and SystemUIHandler_FullscreenChanged:
            // hiding is enabled exactly when the panel is collapsed.
            m_matchPanelViewModel.IsExpanded = true;
            m_matchPlayerViewModel.IsFullscreenTimelineHidingEnabled = false;

            // The audio player is built from the match player view model and handed to the panel's
            // audio list, while volume changes flow one way from the video player to it.
            m_audioPlayer = basicVideoComponentFactory.CreateAudioPlayer(m_matchPlayerViewModel);

            // The video player remains the master of the audio player
            m_matchPanelViewModel.PresenterItemInfoViewModel.AudioPlayerListViewModel.AudioPlayer = m_audioPlayer;

            // These four video events drive volume syncing, OSD1 auto-hiding, next-match
            // preloading and (currently) nothing for sector changes.
            IVideoPlayerEvents vpe = m_matchPlayerViewModel.VideoPlayerInterfaceProvider.VideoPlayerEvents;
            vpe.VolumeChanged += videoPlayerEvents_VolumeChanged;
            vpe.VideoPositionChanged += videoPlayerEvents_VideoPositionChanged;
            vpe.PreloadNextDocumentSuggested += videoPlayerEvents_PreloadNextDocumentSuggested;
            vpe.CurrentSectorChanged += videoPlayerEvents_CurrentSectorChanged;

            // This copies the starting volume once; afterwards videoPlayerEvents_VolumeChanged
            // keeps the audio player in step.
            m_audioPlayer.Volume = m_matchPlayerViewModel.Volume;

            // The session, freeze and cache subscriptions target shared context objects and are
            // removed again in DisposeDerived.
            PresenterContext.SessionManager.PropertyChanged += SessionManager_PropertyChanged;

            PresenterContext.FreezeManager.FreezeContextChanged += PresenterContext_FreezeContextChanged;

            PresenterContext.GlobalCacheManager.MatchLoaded += GlobalCacheManager_MatchLoaded;

            IPresenterDataGlobalCache globalCache = presenterContext.GlobalCacheManager.PresenterDataGlobalCache;
            globalCache.PresenterItemAdded += globalCache_PresenterItemAdded;
            globalCache.PresenterItemRemoved += globalCache_PresenterItemRemoved;
            // A save request from the panel comes back through SaveContext, which delegates to the
            // panel's own SaveContext, so the request ends up in the panel again.
            m_matchPanelViewModel.ContextSaveRequested += m_matchPanelViewModel_ContextSaveRequested;
            m_contentPersister.PresenterItemSaved += ContentPersister_PresenterItemSaved;
            m_contentPersister.PresenterItemDiscarded += ContentPersister_PresenterItemDiscarded;

            m_matchPanelViewModel.CommentViewModel.NewCommentSaved += CommentViewModel_NewCommentSaved;
            m_matchPanelViewModel.CommentViewModel.NewCommentDiscarded += CommentViewModel_NewCommentDiscarded;
            

            m_matchPlayerViewModel.PropertyChanged += m_matchPlayerViewModel_PropertyChanged;
            m_matchPlayerViewModel.ErrorOccurred += m_matchPlayerViewModel_ErrorOccurred;

            // INITIAL VALUES
            m_matchPlayerViewModel.AutoPlayOnOpenDocument = true;
            // Of the three navigation kinds, only sector (segment) navigation pauses playback;
            // first-section and section navigation keep playing.
            m_matchPlayerViewModel.PauseOnGotoFirstSection = false;
            m_matchPlayerViewModel.PauseOnSectionNavigation = false;
            m_matchPlayerViewModel.PauseOnSectorNavigation = true;

            SystemUIHandler.FullscreenHandler.FullscreenChanged += SystemUIHandler_FullscreenChanged;

            // Bindings go in last so that no CanExecute query can run against a half-built object.
            InitCommandBindings();
        }

        /// <summary>
        /// This detaches the handlers attached to objects this class does not create, then stops
        /// the OSD2 timer and disposes the owned audio player, match player and comment view model.
        /// </summary>
        protected override void DisposeDerived()
        {
            PresenterContext.SessionManager.PropertyChanged -= SessionManager_PropertyChanged;
            PresenterContext.FreezeManager.FreezeContextChanged -= PresenterContext_FreezeContextChanged;
            PresenterContext.GlobalCacheManager.MatchLoaded -= GlobalCacheManager_MatchLoaded;
            IPresenterDataGlobalCache globalCache = PresenterContext.GlobalCacheManager.PresenterDataGlobalCache;
            globalCache.PresenterItemAdded -= globalCache_PresenterItemAdded;
            globalCache.PresenterItemRemoved -= globalCache_PresenterItemRemoved;
            SystemUIHandler.FullscreenHandler.FullscreenChanged -= SystemUIHandler_FullscreenChanged;
            // The match and collection may be null when nothing is open, so their handlers are
            // removed only when present.
            if (m_match != null)
            {
                m_match.PropertyChanged -= m_match_PropertyChanged;
            }
            if (m_collection != null)
            {
                m_collection.PropertyChanged -= m_collection_PropertyChanged;
            }
            // Stopping and dropping the timer prevents a late tick from setting IsOSD2Visible on a
            // disposed instance.
            if (m_osd2HiderTimer != null)
            {
                m_osd2HiderTimer.Stop();
                m_osd2HiderTimer = null;
            }
            m_audioPlayer.Dispose();
            m_matchPlayerViewModel.Dispose();
            m_matchPanelViewModel.CommentViewModel.Dispose();
        }
        

        #region IEditableViewModel

        public bool IsInEditingMode
        {
            get
            {
                return m_isInEditingMode;
            }
            // The setter has no equality check, so every assignment re-raises the notifications
            // and re-queries the commands.
            private set
            {
                m_isInEditingMode = value;

                // NotifyOfPropertyChange
                this.RaisePropertyChanged("IsInEditingMode");
                // IsOSDVisible is re-raised because its getter requires m_isInEditingMode to be
                // false.
                this.RaisePropertyChanged("IsOSDVisible");

                // NotifyOfCanExecuteChange
                RaiseCanExecuteChanged(ReplayCommand);
                // These commands are re-queried because their CanExecute reads the editing flag.
                // AddNormalSegment and SetMatchThumbnail require editing mode, while
                // AddAnnotationSegment requires its absence.
                RaiseCanExecuteChanged(AddNormalSegmentCommand);
                RaiseCanExecuteChanged(AddAnnotationSegmentCommand);
                RaiseCanExecuteChanged(SetMatchThumbnailCommand);
            }
        }

        public void EnterEditingMode()
        {
            // Entry is refused without edit rights (CanEnterEditingMode) and is a no-op when
            // already editing, so the children never get a second EnterEditingMode.
            if (CanEnterEditingMode && !IsInEditingMode)
            {
                IsInEditingMode = true;
                // OSD2 is hidden on entry; the setter also cancels any pending timed hide.
                IsOSD2Visible = false;
                m_matchPlayerViewModel.EnterEditingMode();
                m_matchPanelViewModel.EnterEditingMode();
            }
        }

        public void LeaveEditingMode()
        {
            if (IsInEditingMode)
            {
                // A temporary special sector is a new, unsaved segment. It is cleared before
                // leaving so that the player does not stay on a segment that editing mode created.
                if (m_matchPlayerViewModel.SpecialSector != null &&
                    m_matchPlayerViewModel.SpecialSector.IsTemporary)
                {
                    m_matchPlayerViewModel.ClearSpecialSector();
                }

                // The children leave in the reverse of their entry order: the panel first, then
                // the player.
                m_matchPanelViewModel.LeaveEditingMode();
                m_matchPlayerViewModel.LeaveEditingMode();

                IsInEditingMode = false;
            }
        }
        #endregion
        
        #region IActivatableViewModel
        public bool IsActivated
        {
            get { return m_isActivated; }
        }

        /// <summary>
        /// Repeated calls with the current state return early, so the children receive only real
        /// transitions and no duplicate notifications.
        /// </summary>
        public void Activate(bool isActivated)
        {
            if (isActivated == m_isActivated)
            {
                return;
            }
            m_isActivated = isActivated;
            m_matchPlayerViewModel.Activate(m_isActivated);
            m_matchPanelViewModel.Activate(m_isActivated);

            // IsOSDVisible depends on m_isActivated, so a deactivated player never shows the OSD.
            this.RaisePropertyChanged("IsOSDVisible");
            this.RaisePropertyChanged("IsActivated");
        }

        #endregion

        #region IPlayerViewModel

        #region Match

        public IPresenterItemMatch Match
        {
            get { return m_match; }
            // The setter detaches from the old match and collection before replacing them and
            // attaches to the new ones afterwards. Re-assigning the same match therefore never
            // leaves a handler attached twice.
            private set
            {
                if (m_match != null)
                {
                    m_match.PropertyChanged -= m_match_PropertyChanged;
                }

                if (m_collection != null)
                {
                    m_collection.PropertyChanged -= m_collection_PropertyChanged;
                }

                // set IsCurrent2 of the previous match
                if (m_match != null && m_match.Extension is IPresenterItemViewModel)
                {
                    IPresenterItemViewModel itemViewModel = m_match.Extension as IPresenterItemViewModel;
                    itemViewModel.IsCurrent2 = false;
                }

                m_match = value;
                // The panel receives the new match immediately, before the IsCurrent2 flags and
                // the collection are updated.
                m_matchPanelViewModel.Match = value;

                // The preload memory is reset, so the first preload suggestion for the new match
                // can fetch its successor even if that match was preloaded before.
                m_lastPreloadedMatch = null;

                // set IsCurrent2 of the new match
                if (m_match != null && m_match.Extension is IPresenterItemViewModel)
                {
                    IPresenterItemViewModel itemViewModel = m_match.Extension as IPresenterItemViewModel;
                    itemViewModel.IsCurrent2 = true;
                }

                if (m_match != null)
                {
                    // The collection always follows the match's ParentCollection, and it is null
                    // whenever the match is null. CanEnterEditingMode, SubscribeUrl and the banner
                    // all read it.
                    m_collection = m_match.ParentCollection;
                }
                else
                {
                    m_collection = null;
                }

                if (m_match != null)
                {
                    m_match.PropertyChanged += m_match_PropertyChanged;
                }
                    
                if (m_collection != null)
                {
                    m_collection.PropertyChanged += m_collection_PropertyChanged;
                }

                if (m_collection != null)
                {
                    var dummyMatchName = m_collection.Name;
					if (m_collection.ParentChannel != null)
					{
						var dummyChannelName = m_collection.ParentChannel.Name;
					}
                }

                // Every derived property and command whose getter reads m_match or m_collection is
                // re-announced here, because none of them store their own state.
                this.RaisePropertyChanged("Match");
                this.RaisePropertyChanged("IsMatchLoaded");
                this.RaisePropertyChanged("IsMatchTrailer");
                this.RaisePropertyChanged("IsFreeSampleBannerVisible");
                this.RaisePropertyChanged("CanEnterEditingMode");
                this.RaisePropertyChanged("SubscribeUrl");
                this.RaisePropertyChanged("SubscribeNavigateTarget");

                RaiseCanExecuteChanged(AddNormalSegmentCommand);
                RaiseCanExecuteChanged(AddAnnotationSegmentCommand);
                RaiseCanExecuteChanged(SetMatchThumbnailCommand);
                RaiseCanExecuteChanged(SubscribeToCollectionCommand);
            }
        }

        /// <summary>
        /// The same object is exposed through two interfaces: VideoPlayerViewModel for generic
        /// playback bindings and MatchPlayerViewModel for match-specific ones.
        /// </summary>
        public IVideoPlayerViewModel VideoPlayerViewModel
        {
            get { return m_matchPlayerViewModel; }
        }

        public IMatchPlayerViewModel MatchPlayerViewModel
        {
            get { return m_matchPlayerViewModel; }
        }

        public IMatchPanelViewModel MatchPanelViewModel
        {
            get { return m_matchPanelViewModel; }
        }
        
        public IContentPersister ContentPersister
        {
            get { return m_contentPersister; }
        }
        
        public IAudioPlayer AudioPlayer
        {
            get
            {
                return m_audioPlayer;
            }
            // Assigning replaces only the reference. Volume syncing and DisposeDerived act on
            // whichever player the field holds at that time, and the panel's audio list keeps the
            // one given in the constructor.
            set
            {
                m_audioPlayer = value;
            }
        }

        public bool CanEnterEditingMode
        {
            get
            {
                // All four conditions must hold, including a bond that reports CanEditMatch. When
                // UserCollectionBond changes, m_collection_PropertyChanged re-raises this
                // property.
                return m_match != null &&
                       m_collection != null &&
                       m_collection.UserCollectionBond != null &&
                       m_collection.UserCollectionBond.CanEditMatch;
            }
        }

		
		public bool HasMatchPanelBelow
		{
			get
			{
                // && binds tighter than ||. The panel is below whenever the presenter is not
                // embedded; when embedded, it is below only with MatchPanelHeight >= 0 and
                // MatchPanelBelow set. For example, embedded with height -1 gives false, so the
                // embedded panel is used instead.
                return 
                    !PresenterContext.IsEmbedded ||
                    SettingsManager.PresenterViewSettings.MatchPanelHeight >= 0 &&
                    SettingsManager.PresenterViewSettings.MatchPanelBelow;
			}
		}
		
		public bool HasEmbeddedMatchPanel
		{
			get
			{
				return !HasMatchPanelBelow;
			}
		}
		

        public bool IsMatchPanelBelowVisible
        {
            get
            {
                // In fullscreen neither the below panel nor the embedded panel is visible; only
                // IsFullscreenMatchPanelVisible can then be true.
                return HasMatchPanelBelow && !SystemUIHandler.FullscreenHandler.IsFullscreen;
            }
        }
		
		public bool IsEmbeddedMatchPanelVisible
		{
			get
			{
				// The embedded panel shows only when it is the chosen layout, it is expanded, and
				// the player is not fullscreen.
				return 
                    HasEmbeddedMatchPanel && 
                    m_matchPanelViewModel.IsExpanded &&
                    !SystemUIHandler.FullscreenHandler.IsFullscreen;
			}
		}

        public bool IsFullscreenMatchPanelVisible
        {
            get
            {
                return
                    m_matchPanelViewModel.IsExpanded &&
                    SystemUIHandler.FullscreenHandler.IsFullscreen;
            }
        }

        public bool IsOSDVisible
        {
            get
            {
                // OSD shows when not editing, activated, and either OSD1 or OSD2 is requested. For
                // example, OSD2 requested while editing still gives false.
                return 
                    !m_isInEditingMode &&
                    m_isActivated &&
                    (m_isOSD1Visible || m_isOSD2Visible);
            }
        }

        public bool IsOSD1Visible
        {
            get
            {
                return m_isOSD1Visible;
            }
            // Setting true arms a guard for the position-change handler: the next 10
            // VideoPositionChanged events, or the first second, cannot hide OSD1 again.
            set
            {
                m_isOSD1Visible = value;

                if (value)
                {
                    m_ignoreVideoPositionChangedCount = 10;
                    m_lastOSD1TrueTime = DateTime.Now;
                }

                // The player is dimmed exactly while the combined OSD is visible, so every OSD
                // flag change must refresh IsDimmed.
                m_matchPlayerViewModel.IsDimmed = IsOSDVisible;
                this.RaisePropertyChanged("IsOSDVisible");
                this.RaisePropertyChanged("IsOSD1Visible");

                RaiseCanExecuteChanged(ReplayCommand);
            }
        }

        public bool IsOSD2Visible
        {
            get
            {
                return m_isOSD2Visible;
            }
            // Any assignment cancels a pending timed hide. That is how ShowOSD2 overrides an
            // earlier HideOSD2 delay, and how the timer stops itself after hiding.
            private set
            {
                m_isOSD2Visible = value;

                m_matchPlayerViewModel.IsDimmed = IsOSDVisible;

                if (m_osd2HiderTimer != null)
                {
                    m_osd2HiderTimer.Stop();
                    m_osd2HiderTimer = null;
                }

                this.RaisePropertyChanged("IsOSDVisible");
                this.RaisePropertyChanged("IsOSD2Visible");

                RaiseCanExecuteChanged(ReplayCommand);
            }
        }

        public bool IsMatchLoaded
        {
            get { return m_match != null; }
        }

        public bool IsMatchTrailer
        {
            get { return m_match != null && m_match.IsTrailer; }
        }
        
        public bool IsFreeSampleBannerVisible
        {
            get
            {
                // && binds tighter than ||. The banner needs a non-embedded presenter and a
                // promoted match. In addition, either the user is logged out, or the collection's
                // bond says not subscribed. A logged-in user with no collection or no bond sees no
                // banner.
                return
					!PresenterContext.IsEmbedded &&
					m_match != null && 
                    m_match.IsPromoted &&
                    (!PresenterContext.SessionManager.IsUserLoggedIn || 
                     m_collection != null && m_collection.UserCollectionBond != null && !m_collection.UserCollectionBond.IsSubscribed);
            }
        }

        public string SubscribeUrl
        {
            get
            {
                // With no collection there is nothing to subscribe to, so the URL is null.
                if (m_collection == null)
                {
                    return null;
                }
                return m_collection.WebUrl;
            }
        }

        public string SubscribeNavigateTarget
        {
            get
            {
                // Embedded presenters navigate inside (Inner) and standalone ones outside (Outer);
                // the browser manager turns the choice into the target string.
                NavigateTarget subscribeTarget = PresenterContext.IsEmbedded ? NavigateTarget.Inner : NavigateTarget.Outer;
                return SystemUIHandler.BrowserManager.GetNavigateTargetString(subscribeTarget);
            }
        }

        #endregion


        #region MatchLoaded
        public event MatchOpenedHandler MatchOpened;

        public void OpenMatch(IPresenterItemMatch match, DCPReference initContentReference, PlayModeEnum playMode)
        {
            // When the match is already open, the document is not reloaded. The special sector is
            // cleared, the panel is pointed back at the match, and single-section mode is left
            // with a null section.
            if (match == Match)
            {
                m_matchPlayerViewModel.ClearSpecialSector();
                m_matchPanelViewModel.PresenterItem = match;

                // This will call GotoSection(currentSection), but won't reload the document
                m_matchPlayerViewModel.SetSingleSection(null, playMode);
            }
            else
            {
                // Assigning Match first rewires the subscriptions and the panel before the player
                // opens the document.
                Match = match;
                m_matchPlayerViewModel.ClearSpecialSector();

                // The original view box comes from the first scene's first drawing document. If
                // the match has no scenes, the previous OriginalViewBox is kept.
                if (match.SceneList.Count > 0)
                {
                    IPresenterItemScene scene = match.SceneList[0];

                    IDocument doc = scene.GetViewDrawingDocument(0);
                    Rect2 viewBox = new Rect2(false);
                    if (doc != null)
                    {
                        viewBox = doc.ViewBox;
                    }

                    // When the box read from the document, or the Rect2(false) starting value, is
                    // not valid, one is computed from the scene's media properties. It is stored
                    // back into the document so later opens read a valid box directly.
                    if (!viewBox.IsValid)
                    {
                        viewBox = ViewBoxHelper.ComputeViewBoxFromMediaProperties(scene.MediaProperties);
                        
                        if (doc != null)
                        {
                            doc.ViewBox = viewBox;
                        }
                    }

                    // The view box is set before OpenDocument so the player opens with the right
                    // geometry.
                    m_matchPlayerViewModel.ViewBoxManager.OriginalViewBox = viewBox;
                }
                
                m_matchPlayerViewModel.OpenDocument(match, initContentReference, playMode);

                // The view count grows only when a different match is opened; reopening the
                // current one in the branch above does not count.
                match.IncrementTotalViewCount(true);

                // MatchOpened fires only on this new-match path, after the document is open.
                if (MatchOpened != null)
                {
                    MatchOpened(Match);
                }
            }
        }
        #endregion

        #region MatchClosed

        public event MatchClosedHandler MatchClosed;

        /// <summary>
        /// Match is cleared first, which detaches the match and collection handlers and resets
        /// IsCurrent2. The panel item is cleared before the player closes its document and
        /// MatchClosed fires.
        /// </summary>
        public void CloseMatch()
        {
            Match = null;
            m_matchPanelViewModel.PresenterItem = null;
            m_matchPlayerViewModel.CloseDocument();
            
            if (MatchClosed != null)
            {
                MatchClosed();
            }
        }
        #endregion


        public void SetCurrentScene(IPresenterItemScene scene, bool openInSingleSceneMode, PlayModeEnum playMode)
        {
            // Any special (for example temporary new) sector is dropped before switching scenes,
            // so navigation is not held on it.
            m_matchPlayerViewModel.ClearSpecialSector();

            m_matchPanelViewModel.PresenterItem = scene;

            // Single-scene mode limits the player to this scene; otherwise it only jumps to the
            // scene within the whole match.
            if (openInSingleSceneMode)
            {
                m_matchPlayerViewModel.SetSingleSection(scene, playMode);
            }
            else
            {
                m_matchPlayerViewModel.GotoSection(scene, playMode);
            }
        }

        public void SetCurrentSegment(IPresenterItemSegment segment, bool openInSingleSegmentMode, PlayModeEnum playMode)
        {
            // A null segment is ignored without touching player state.
            if (segment == null)
            {
                return;
            }

            // In editing mode the segment is always reached by sector navigation, whatever its
            // cues and the single-segment flag.
            if (m_isInEditingMode)
            {
                m_matchPlayerViewModel.GotoSector(segment, playMode);
            }
            else
            {
                if (openInSingleSegmentMode)
                {
                    // A segment without valid cues cannot be played as a sector. It falls back to
                    // its parent scene, with PlayModeEnum.PlayerLogic in place of the requested
                    // mode.
                    if (segment.HasValidCues)
                    {
                        m_matchPlayerViewModel.SetSingleSector(segment, playMode);
                    }
                    else
                    {
                        m_matchPlayerViewModel.GotoSection(segment.ParentScene, PlayModeEnum.PlayerLogic);
                    }
                }
                else
                {
                    if (segment.HasValidCues)
                    {
                        m_matchPlayerViewModel.GotoSector(segment, playMode);
                    }
                    else
                    {
                        m_matchPlayerViewModel.GotoSection(segment.ParentScene, PlayModeEnum.PlayerLogic);
                    }
                }
            }
        }

        /// <summary>
        /// The new segment sits at the current video position with CueIn equal to CueOut, so its
        /// length starts at zero. It is attached to the current scene as its parent.
        /// </summary>
        public IPresenterItemSegment CreateSegmentAtCurrentPosition(SegmentTypeEnum segmentType)
        {
            IPresenterItemScene scene = m_matchPlayerViewModel.CurrentSection as IPresenterItemScene;
            long position = m_matchPlayerViewModel.VideoPosition;

            // check if there is already an segment at this position
            foreach (IPresenterItemSegment segment in scene.SegmentList)
            {
                // Only an exact CueIn match blocks creation. For example, at position 120000, a
                // segment with CueIn 120000 makes this return null, while one with CueIn 119999
                // does not. The callers then show the invalid-position alert.
                if (position == segment.CueIn)
                {
                    return null;
                }
            }
                
            // create a new segment
            IPresenterItemSegment newSegment = PresenterContext.GlobalCacheManager.PresenterItemFactory.CreateTempSegment(true);
            newSegment.SegmentType = segmentType;
            newSegment.CueIn = position;
            newSegment.CueOut = newSegment.CueIn;
            // The content reference is copied from the scene, so changing the SegmentId does not
            // alter the scene's reference.
            newSegment.ContentReference = new DCPReference(scene.ContentReference);
            // Int64.MinValue in SegmentId marks a segment that has not been given an id yet.
            newSegment.ContentReference.SegmentId = Int64.MinValue;

            // One UtcNow value is used for both dates, so creation and modification start equal.
            var now = DateTime.UtcNow;
            var annotatableItem = newSegment as IAnnotatableItem;
            annotatableItem.Signature.CreationDate = now;
            annotatableItem.Signature.ModifiedDate = now;

            // Without user info the signature user fields are left as the factory set them.
            if (PresenterContext.SessionManager.UserInfo != null)
            {
                annotatableItem.Signature.UserId = PresenterContext.SessionManager.UserInfo.AccountId;
                annotatableItem.Signature.UserName = PresenterContext.SessionManager.UserInfo.UserName;
            }

            newSegment.Parent = scene;

            return newSegment;
        }

        #region IPresenterViewStateHandler
        /// <summary>
        /// SaveContext and RestoreContext only delegate to the panel, which holds the view state.
        /// </summary>
        public void SaveContext()
        {
            m_matchPanelViewModel.SaveContext();
        }

        public void RestoreContext()
        {
            m_matchPanelViewModel.RestoreContext();
        }

        #endregion

        public void ShowOSDAndEmbeddedMatchPanel(bool showEmbeddedMatchPanelIfRequired)
        {
            // The embedded panel is expanded only when the caller allows it, the AutoShowMenu
            // setting is on, and the embedded layout is in use. OSD1 is shown in every case.
            if (showEmbeddedMatchPanelIfRequired &&
                SettingsManager.PresenterViewSettings.AutoShowMenu &&
                HasEmbeddedMatchPanel)
            {
                ShowEmbeddedMatchPanel(true);
            }
            IsOSD1Visible = true;
        }

        public void ShowOSD2()
        {
            // OSD2 is set when hidden, or when a timed hide is pending. Setting it cancels that
            // timer, so a show always wins over an earlier delayed hide.
            if (!m_isOSD2Visible || m_osd2HiderTimer != null)
            {
                IsOSD2Visible = true;
            }
        }

        public void HideOSD2(int millisecondsUntilHiding)
        {
            // Zero or negative delays hide at once.
            if (millisecondsUntilHiding <= 0)
            {
                IsOSD2Visible = false;
            }
            else
            {
                // Example: 1500 ms gives 1500 * 10,000 = 15,000,000 ticks, i.e. 1.5 s (TicksPerMillisecond
                // is a long, so the product is one too).
                TimeSpan delta = new TimeSpan(millisecondsUntilHiding * TimeSpan.TicksPerMillisecond);
                // A repeated call only moves the target time; the timer already running checks the
                // new time on its next tick.
                m_osd2HiderTargetTime = DateTime.Now + delta;
                if (m_osd2HiderTimer == null)
                {
                    m_osd2HiderTimer = new DispatcherTimer();
                    // The timer polls every 200 ms, so the actual hide lands up to about 200 ms
                    // after the target time.
                    m_osd2HiderTimer.Interval = new TimeSpan(0, 0, 0, 0, 200);
                    m_osd2HiderTimer.Tick += m_osd2HiderTimer_Tick;
                    m_osd2HiderTimer.Start();
                }
            }
        }

        #endregion

        #region Commands

        #region SubscribeToCollection

        public ICommand SubscribeToCollectionCommand
        {
            // The commands come from shared static command sets; each Execute/CanExecute pair is
            // attached to its command in InitCommandBindings.
            get { return PresenterCommands.SubscribeToCollectionCommand; }
        }

        private void SubscribeToCollection_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            SubscribeToCollection();
        }

        private void SubscribeToCollection_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanSubscribeToCollection;
        }

        public void SubscribeToCollection()
        {
            // Without a collection nothing is done, matching CanSubscribeToCollection.
            if (m_collection != null)
            {
                RequestSaveContext();
            }
        }

        public bool CanSubscribeToCollection
        {
            get { return m_collection != null; }
        }
        
        #endregion

        #region AddNormalSegment

        public ICommand AddNormalSegmentCommand
        {
            get { return PlayerCommands.AddNormalSegmentCommand; }
        }

        private void AddNormalSegment_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            AddNormalSegment();
            e.Handled = true;
        }

        private void AddNormalSegment_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Only the string "Extra" selects the extra variant, which also needs a sector
            // tooltip; null, other strings and non-string parameters give the plain check. The is
            // test is already false for null.
            e.CanExecute = CanAddNormalSegment(e.Parameter !=null && e.Parameter is string ? (string)e.Parameter == "Extra" : false);
        }

        public void AddNormalSegment()
        {
            // Playback is paused first, so the position read for the new segment cannot move
            // during creation.
            m_matchPlayerViewModel.Pause();
            IPresenterItemSegment newSegment = CreateSegmentAtCurrentPosition(SegmentTypeEnum.Normal);
            if (newSegment == null)
            {
                SystemUIHandler.LocalShellHandler.Alert(PlayerViewModelStrings.IDS_MsgInvalidVideoPositionForNewSegment);
                return;
            }

            // Single-segment mode is requested only when the player is not already in
            // single-sector mode. The new segment becomes the special sector, and the info editor
            // tab opens for it.
            bool setSingleSegmentMode = !m_matchPlayerViewModel.IsSingleSectorMode;
            m_matchPlayerViewModel.SetSpecialSector(newSegment, setSingleSegmentMode, false);
            m_matchPanelViewModel.OpenTab(MatchPanelTabEnum.PresenterItemInfoEdit, false, false);
        }

        public bool CanAddNormalSegment(bool extra)
        {
            // Requires editing mode, a non-embedded, non-fullscreen presenter and a loaded
            // non-trailer match. On the web a logged-in user is also required; outside the web
            // anonymous users may add segments.
            return m_isInEditingMode &&
                   (!extra || m_matchPlayerViewModel.HasSectorTooltip) &&
                   !PresenterContext.IsEmbedded &&
                   !SystemUIHandler.FullscreenHandler.IsFullscreen &&
                   (PresenterContext.SessionManager.IsUserLoggedIn || !PresenterContext.IsWeb) &&
                   m_match != null &&
                   !m_match.IsTrailer;
        }
        #endregion

        #region AddAnnotationSegment

        public ICommand AddAnnotationSegmentCommand
        {
            get { return PlayerCommands.AddAnnotationSegmentCommand; }
        }

        private void AddAnnotationSegment_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            AddAnnotationSegment();
            e.Handled = true;
        }

        private void AddAnnotationSegment_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanAddAnnotationSegment;
        }

        public void AddAnnotationSegment()
        {
            m_matchPlayerViewModel.Pause();
            IPresenterItemSegment newSegment = CreateSegmentAtCurrentPosition(SegmentTypeEnum.Annotation);
            if (newSegment == null)
            {
                SystemUIHandler.LocalShellHandler.Alert(PlayerViewModelStrings.IDS_MsgInvalidVideoPositionForNewSegment);
                return;
            }
            // This one checks single-section mode, while AddNormalSegment checks single-sector
            // mode. The temporary annotation segment then becomes the special sector, and the
            // Comments tab opens with a new comment started.
            bool setSingleSegmentMode = !m_matchPlayerViewModel.IsSingleSectionMode;
            m_matchPlayerViewModel.SetSpecialSector(newSegment, setSingleSegmentMode, false);
            m_matchPanelViewModel.OpenTab(MatchPanelTabEnum.Comments, false, false);
            m_matchPanelViewModel.CommentViewModel.WriteNewComment();
        }

        public bool CanAddAnnotationSegment
        {
            get
            {
				// Annotations need the opposite of segment editing: not in editing mode, plus a
				// logged-in user and a commentable collection. When IsCommentable changes,
				// m_collection_PropertyChanged re-queries this command.
				return !m_isInEditingMode &&
				       !PresenterContext.IsEmbedded &&
				       !SystemUIHandler.FullscreenHandler.IsFullscreen &&
				       PresenterContext.SessionManager.IsUserLoggedIn &&
                       m_match != null &&
                       !m_match.IsTrailer &&
                       m_collection != null &&
                       m_collection.IsCommentable;
            }
        }
        #endregion

        #region SetMatchThumbnail

        public ICommand SetMatchThumbnailCommand
        {
            get { return PlayerCommands.SetMatchThumbnailCommand; }
        }

        private void SetMatchThumbnail_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            SetMatchThumbnail();
            e.Handled = true;
        }

        private void SetMatchThumbnail_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanSetMatchThumbnail;
        }

        public void SetMatchThumbnail()
        {
            m_matchPlayerViewModel.Pause();
            // The thumbnail is tied to the current section and position at the moment of pausing.
            m_match.SetThumbnailPosition(m_matchPlayerViewModel.CurrentSection, m_matchPlayerViewModel.VideoPosition);
        }

        public bool CanSetMatchThumbnail
        {
            get 
            {
                // The panel must show the match itself; when it shows a scene or segment, the
                // command is disabled.
                return m_isInEditingMode &&
                       m_match != null &&
                       m_matchPanelViewModel.PresenterItem == m_match &&
                       !m_match.IsTrailer;
            }
        }
        #endregion

        #region ToggleEmbeddedMatchPanel

        public ICommand ToggleEmbeddedMatchPanelCommand
        {
            get { return PlayerCommands.ToggleEmbeddedMatchPanelCommand; }
        }

        private void ToggleEmbeddedMatchPanel_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            ToggleEmbeddedMatchPanel();
            e.Handled = true;
        }

        private void ToggleEmbeddedMatchPanel_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanToggleEmbeddedMatchPanel;
        }

        /// <summary>
        /// Toggling goes through ShowEmbeddedMatchPanel, so the player's panel flags and the
        /// visibility notifications stay in step.
        /// </summary>
        public void ToggleEmbeddedMatchPanel()
        {
            ShowEmbeddedMatchPanel(!m_matchPanelViewModel.IsExpanded);
        }

        public bool CanToggleEmbeddedMatchPanel
        {
            get 
            {
                return HasEmbeddedMatchPanel;
            }
        }
        
        public void ShowEmbeddedMatchPanel(bool bShow)
        {
            m_matchPanelViewModel.IsExpanded = bShow;
            // The player is told about the layout and visibility after IsExpanded changes, because
            // IsEmbeddedMatchPanelVisible reads it.
            m_matchPlayerViewModel.HasEmbeddedMatchPanel = HasEmbeddedMatchPanel;
            m_matchPlayerViewModel.IsEmbeddedMatchPanelVisible = IsEmbeddedMatchPanelVisible;
            
            RaisePropertyChanged("IsMatchPanelBelowVisible");
            RaisePropertyChanged("IsEmbeddedMatchPanelVisible");
            RaisePropertyChanged("IsFullscreenMatchPanelVisible");
        }
        #endregion

        #region ToggleFullscreenMatchPanel

        public ICommand ToggleFullscreenMatchPanelCommand
        {
            get { return PlayerCommands.ToggleFullscreenMatchPanelCommand; }
        }

        private void ToggleFullscreenMatchPanel_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            ToggleFullscreenMatchPanel();
            e.Handled = true;
        }

        private void ToggleFullscreenMatchPanel_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanToggleFullscreenMatchPanel;
        }

        public void ToggleFullscreenMatchPanel()
        {
            // Timeline hiding is enabled only while the panel is collapsed, and expanding forces
            // the timeline visible, so an open panel always has its timeline.
            m_matchPanelViewModel.IsExpanded = ! m_matchPanelViewModel.IsExpanded;

            m_matchPlayerViewModel.IsFullscreenTimelineHidingEnabled = !m_matchPanelViewModel.IsExpanded;
            if (m_matchPanelViewModel.IsExpanded)
            {
                m_matchPlayerViewModel.IsFullscreenTimelineVisible = true;
            }

            RaisePropertyChanged("IsMatchPanelBelowVisible");
            RaisePropertyChanged("IsEmbeddedMatchPanelVisible");
            RaisePropertyChanged("IsFullscreenMatchPanelVisible");
        }

        public bool CanToggleFullscreenMatchPanel
        {
            get
            {
                // The fullscreen panel can be toggled only in fullscreen;
                // SystemUIHandler_FullscreenChanged re-queries the command when that changes.
                return SystemUIHandler.FullscreenHandler.IsFullscreen;
            }
        }
        #endregion

        #region Replay

        public ICommand ReplayCommand
        {
            get { return PlayerCommands.ReplayCommand; }
        }

        private void Replay_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            Replay();
            e.Handled = true;
        }

        private void Replay_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanReplay;
        }

        public void Replay()
        {
            // Stop followed by Play restarts the document from its start position rather than
            // resuming.
            m_matchPlayerViewModel.Stop();
            m_matchPlayerViewModel.Play();
            // Outside fullscreen the embedded panel collapses to uncover the video. In fullscreen
            // the panel stays as it is, but timeline hiding is switched on.
            if (!SystemUIHandler.FullscreenHandler.IsFullscreen)
            {
                ShowEmbeddedMatchPanel(false);
            }
            // OSD1 is hidden, which also clears dimming unless OSD2 is still visible.
            IsOSD1Visible = false;

            if (SystemUIHandler.FullscreenHandler.IsFullscreen)
            {
                m_matchPlayerViewModel.IsFullscreenTimelineHidingEnabled = true;
            }
        }

        public bool CanReplay
        {
            get 
            {
                return true;
            }
        }
        #endregion

        #region OpenDownloadTab command
        public ICommand OpenDownloadTabCommand
        {
            get { return PlayerCommands.OpenDownloadTabCommand; }
        }

        private void OpenDownloadTab_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            OpenDownloadTab();
            e.Handled = true;
        }

        private void OpenDownloadTab_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanOpenDownloadTab;
        }

        public void OpenDownloadTab()
        {
            // The panel is expanded first, so the Downloads tab opens in a visible panel.
            ShowEmbeddedMatchPanel(true);
            m_matchPanelViewModel.OpenTab(MatchPanelTabEnum.Downloads, true, false);
        }

        public bool CanOpenDownloadTab
        {
            get
            {
                return true;
            }
        }
        #endregion
        
        #endregion

        #region IPresenterContextProvider members

        /// <summary>
        /// The explicit implementation exposes the base class's context under the
        /// IPresenterContextProvider interface.
        /// </summary>
        IPresenterContext IPresenterContextProvider.PresenterContext
        {
            get { return this.PresenterContext; }
        }

        #endregion

        #region Private functions

        /// <summary>
        /// Each command is bound to this view model's Execute and CanExecute handlers, so they only
        /// respond where the view model's local bindings are installed.
        /// </summary>
        private void InitCommandBindings()
        {
            AddLocalCommandBinding(PresenterCommands.SubscribeToCollectionCommand, SubscribeToCollection_Execute, SubscribeToCollection_CanExecute);
            AddLocalCommandBinding(PlayerCommands.AddNormalSegmentCommand, AddNormalSegment_Execute, AddNormalSegment_CanExecute);
            AddLocalCommandBinding(PlayerCommands.AddAnnotationSegmentCommand, AddAnnotationSegment_Execute, AddAnnotationSegment_CanExecute);
            AddLocalCommandBinding(PlayerCommands.SetMatchThumbnailCommand, SetMatchThumbnail_Execute, SetMatchThumbnail_CanExecute);
            AddLocalCommandBinding(PlayerCommands.ToggleEmbeddedMatchPanelCommand, ToggleEmbeddedMatchPanel_Execute, ToggleEmbeddedMatchPanel_CanExecute);
            AddLocalCommandBinding(PlayerCommands.ToggleFullscreenMatchPanelCommand, ToggleFullscreenMatchPanel_Execute, ToggleFullscreenMatchPanel_CanExecute);
            AddLocalCommandBinding(PlayerCommands.ReplayCommand, Replay_Execute, Replay_CanExecute);
            AddLocalCommandBinding(PlayerCommands.OpenDownloadTabCommand, OpenDownloadTab_Execute, OpenDownloadTab_CanExecute);
        }

        private void PresenterContext_FreezeContextChanged(object sender, FreezeContextChangedArgs e)
        {
        }

        private void globalCache_PresenterItemAdded(IPresenterItem presenterItem)
        {
        }

        void globalCache_PresenterItemRemoved(IPresenterItem presenterItem, int index)
        {
        }

        private void ClearSpecialSegmentIfRequired(IPresenterItem presenterItem)
        {
            if (presenterItem is IPresenterItemSegment)
            {
                bool keepSpecialSector = m_matchPlayerViewModel.SpecialSector != null && 
                              !(m_matchPlayerViewModel.SpecialSector == (presenterItem as IPresenterItemSegment));
                if (!keepSpecialSector)
                {
                    m_matchPlayerViewModel.ClearSpecialSector();
                }
            }
        }

        private void ContentPersister_PresenterItemSaved(IPresenterItem presenterItem)
        {

        }

        private void ContentPersister_PresenterItemDiscarded(IPresenterItem presenterItem)
        {

        }

        private void CommentViewModel_NewCommentSaved(IAnnotatableItem annotatableItem)
        {

        }

        /// <summary>
        /// A discarded comment on a temporary segment also drops that segment from the player,
        /// undoing what AddAnnotationSegment set up. Saved or non-temporary items keep their
        /// sector.
        /// </summary>
        private void CommentViewModel_NewCommentDiscarded(IAnnotatableItem annotatableItem)
        {
            if (annotatableItem is IPresenterItemSegment)
            {
                IPresenterItemSegment segment = annotatableItem as IPresenterItemSegment;
                if (segment.IsTemporary)
                {
                    m_matchPlayerViewModel.ClearSpecialSector();
                }
            }
        }

        void SessionManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Login state feeds both segment commands and the banner, so all three are refreshed
            // together.
            if (IsProperty(sender, e, "IsUserLoggedIn"))
            {
                RaiseCanExecuteChanged(AddNormalSegmentCommand);
                RaiseCanExecuteChanged(AddAnnotationSegmentCommand);
                RaisePropertyChanged("IsFreeSampleBannerVisible");
            }
        }

        void videoPlayerEvents_CurrentSectorChanged(object sender, VideoEventArgs e)
        {
            return;
        }

        void m_matchPlayerViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (IsProperty(sender, e, "SpecialSector"))
            {
                // With no match open, special-sector changes are not mirrored to the panel.
                if (m_match == null)
                {
                    return;
                }

                IPresenterItemSector segment = m_matchPlayerViewModel.SpecialSector;
                if (segment == null)
                {
                    IPresenterItem currentItem = m_match; // Default
                    // When the special sector is cleared, the panel falls back to the match. In
                    // single-section mode with more than one child, it shows the current section
                    // instead. For example, a three-scene match in single-section mode shows the
                    // playing scene, while a one-scene match shows the match.
                    if (m_matchPlayerViewModel.IsSingleSectionMode && m_match.GetChildCount() > 1)
                    {
    					// We are not showing the whole document but only one scene.
						// Therefore the segment list we provide to the evaluation should be restricted accordingly.
                        currentItem = m_matchPlayerViewModel.CurrentSection;
                    }
                    m_matchPanelViewModel.PresenterItem = currentItem;
                    // The panel switches away from a view the new item cannot support, in both
                    // branches.
                    m_matchPanelViewModel.LeaveUnavailableViewIfRequired();
                }
                else
                {
                    m_matchPanelViewModel.PresenterItem = segment;
                    m_matchPanelViewModel.LeaveUnavailableViewIfRequired();
                }
            }
            else if (IsProperty(sender, e, "SingleSector"))
            {
                // Single-sector state is pushed into three panel parts: the embed target, the
                // download mode, and the active keywords, which are disabled while one segment
                // plays.
                m_matchPanelViewModel.EmbedViewModel.SingleSegment = m_matchPlayerViewModel.SingleSector as IPresenterItemSegment;
                m_matchPanelViewModel.DownloadViewModel.IsSingleSegmentMode = m_matchPlayerViewModel.IsSingleSectorMode;
                m_matchPanelViewModel.PresenterItemInfoViewModel.ActiveKeywordsEnabled = !m_matchPlayerViewModel.IsSingleSectorMode;
            }
            else if (IsProperty(sender, e, "HasSectorTooltip"))
            {
                // HasSectorTooltip only affects the "Extra" variant of AddNormalSegment, so only
                // that command is re-queried.
                RaiseCanExecuteChanged(AddNormalSegmentCommand);
            }
        }

        void m_matchPlayerViewModel_ErrorOccurred(object sender, VideoExceptionEventArgs e)
        {
            // First reset to the default error message
            m_matchPlayerViewModel.ErrorMessage = null;

            // Only MediaFailedException is mapped. Other exceptions, and error types not listed
            // below, keep the null message set just above.
            var mediaFailedException = e.ErrorException as MediaFailedException;
            if (mediaFailedException != null)
            {
                // Each recognised error type maps to one message and returns, so at most one
                // assignment follows the reset.
                if (mediaFailedException.ErrorType == MediaFailedErrorType.NetworkProblem)
                {
                    m_matchPlayerViewModel.ErrorMessage = Presenter.Resources.PresenterCommonViewModelStrings.IDS_ErrNoConnection;
                    return;
                }
                if (mediaFailedException.ErrorType == MediaFailedErrorType.UnknownURL)
                {
                    m_matchPlayerViewModel.ErrorMessage = Presenter.Resources.PresenterCommonViewModelStrings.IDS_ErrInvalidUrl;
                    return;
                }
                if (mediaFailedException.ErrorType == MediaFailedErrorType.UnsupportedFormat)
                {
                    m_matchPlayerViewModel.ErrorMessage = Presenter.Resources.PresenterCommonViewModelStrings.IDS_ErrInvalidVideoFormat;
                    return;
                }
                if (mediaFailedException.ErrorType == MediaFailedErrorType.I_O)
                {
                    m_matchPlayerViewModel.ErrorMessage = Presenter.Resources.PresenterCommonViewModelStrings.IDS_ErrCannotCompleteAction;
                    return;
                }
                if (mediaFailedException.ErrorType == MediaFailedErrorType.UnknownError)
                {
                    m_matchPlayerViewModel.ErrorMessage = Presenter.Resources.PresenterCommonViewModelStrings.IDS_ErrUnknownError;
                    return;
                }
            }
        }
        
        /// <summary>
        /// Only IsPromoted matters here, because the banner is the only property derived from the
        /// match that can change while it stays current.
        /// </summary>
        void m_match_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (IsProperty(sender, e, "IsPromoted"))
            {
                this.RaisePropertyChanged("IsFreeSampleBannerVisible");
            }
        }

        void m_collection_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // UserCollectionBond feeds both edit rights and the banner. IsCommentable only feeds
            // the annotation command.
            if (IsProperty(sender, e, "UserCollectionBond"))
            {
                this.RaisePropertyChanged("CanEnterEditingMode");
                this.RaisePropertyChanged("IsFreeSampleBannerVisible");
            }
            else if (IsProperty(sender, e, "IsCommentable"))
            {
                RaiseCanExecuteChanged(AddAnnotationSegmentCommand);
            }
        }

        private void SystemUIHandler_FullscreenChanged(bool newStateIsFullscreen)
        {
            // Entering fullscreen forces the embedded panel flags off and makes timeline hiding
            // follow the collapsed state. Leaving recomputes both flags from the layout.
            if (newStateIsFullscreen)
            {
                m_matchPlayerViewModel.IsFullscreenTimelineHidingEnabled = !m_matchPanelViewModel.IsExpanded;
                m_matchPlayerViewModel.HasEmbeddedMatchPanel = false;
                m_matchPlayerViewModel.IsEmbeddedMatchPanelVisible = false;
            }
            else
            {
                m_matchPlayerViewModel.HasEmbeddedMatchPanel = HasEmbeddedMatchPanel;
                m_matchPlayerViewModel.IsEmbeddedMatchPanelVisible = IsEmbeddedMatchPanelVisible;
            }
            RaisePropertyChanged("IsMatchPanelBelowVisible");
            RaisePropertyChanged("IsEmbeddedMatchPanelVisible");
            RaisePropertyChanged("IsFullscreenMatchPanelVisible");

            // These four commands are re-queried because their CanExecute reads IsFullscreen.
            RaiseCanExecuteChanged(ToggleEmbeddedMatchPanelCommand);
            RaiseCanExecuteChanged(ToggleFullscreenMatchPanelCommand);
            RaiseCanExecuteChanged(AddNormalSegmentCommand);
            RaiseCanExecuteChanged(AddAnnotationSegmentCommand);
        }

        /// <summary>
        /// The audio player copies the video player's volume rather than the event data, so it
        /// always matches the current value.
        /// </summary>
        void videoPlayerEvents_VolumeChanged(object sender, VideoEventArgs e)
        {
            m_audioPlayer.Volume = m_matchPlayerViewModel.Volume;
        }

        /// <summary>
        /// Routes the panel's request through this class's SaveContext.
        /// </summary>
        void m_matchPanelViewModel_ContextSaveRequested(object sender)
        {
            SaveContext();
        }

        void videoPlayerEvents_VideoPositionChanged(object sender, VideoEventArgs e)
        {
            DateTime now = DateTime.Now;
            TimeSpan interval = now - m_lastOSD1TrueTime;
            // OSD1 hides on a position update once its guard is used up. That happens either after
            // 10 updates (the 11th hides it) or on any update more than one second after it was
            // shown, whichever comes first.
            if (IsOSD1Visible &&
                (m_ignoreVideoPositionChangedCount <= 0 || interval.TotalSeconds > 1))
            {
                IsOSD1Visible = false;
            }
            // The counter keeps decreasing while OSD1 is hidden; IsOSD1Visible resets it to 10
            // each time it is set to true.
            m_ignoreVideoPositionChangedCount--;
        }

        void videoPlayerEvents_PreloadNextDocumentSuggested(object sender, VideoEventArgs e)
        {
            // We don't preload documents if a segment is being played
            if (m_matchPlayerViewModel.IsSingleSectorMode)
            {
                return;
            }

            if (m_matchListProvider != null)
            {
                // The list provider decides the order of matches. Without a provider, or at the
                // end of the list, nothing is preloaded.
                IPresenterItemMatch nextMatchInList = m_matchListProvider.GetNextMatch(m_match);
                // Skipping the last preloaded match means repeated suggestions during one playback
                // trigger a single load.
                if (nextMatchInList != null && nextMatchInList != m_lastPreloadedMatch)
                {
                    // The load is tagged with PRELOAD_TOKEN so that GlobalCacheManager_MatchLoaded
                    // can tell its own background loads from other loads.
                    PresenterContext.GlobalCacheManager.LoadMatch(nextMatchInList.ContentReference, PRELOAD_TOKEN);
                    m_lastPreloadedMatch = nextMatchInList;
                }
            }
        }

        void GlobalCacheManager_MatchLoaded(IPresenterItemMatch piMatch, object userState)
        {
            // The string is compared by value after the cast, so only loads tagged by the preload
            // handler are passed on. Untagged or null-match loads are ignored.
            if (userState is string && (string)userState == PRELOAD_TOKEN && piMatch != null)
            {
                m_matchPlayerViewModel.VideoPlayerInterfaceProvider.VideoPlayer.PreloadDocument(piMatch);
            }
        }

        void m_osd2HiderTimer_Tick(object sender, EventArgs e)
        {
            // A tick already queued when the timer was stopped can still arrive; the null check
            // makes it harmless.
            if (m_osd2HiderTimer == null)
            {
                return;
            }

            DateTime now = DateTime.Now;
            // Once the target time has passed, hiding OSD2 also stops and drops the timer through
            // the setter.
            if (now > m_osd2HiderTargetTime)
            {
                IsOSD2Visible = false;
            }
        }
		#endregion

		#region private Variables
        /// <summary>
        /// The current match and its parent collection; both are null together when nothing is
        /// open, and both carry this view model's PropertyChanged handlers.
        /// </summary>
        IPresenterItemMatch m_match;
        IPresenterItemCollection m_collection;
		
		IMatchPlayerViewModel m_matchPlayerViewModel;
		IMatchPanelViewModel m_matchPanelViewModel;
        IContentPersister m_contentPersister;
        IMatchListProvider m_matchListProvider;

        IAudioPlayer m_audioPlayer;

        bool m_isInEditingMode;

        bool m_isActivated;

        bool m_isOSD1Visible;
        bool m_isOSD2Visible;
        /// <summary>
        /// The number of position updates that may still pass before OSD1 may hide; set to 10
        /// whenever OSD1 is shown.
        /// </summary>
        int m_ignoreVideoPositionChangedCount;
        /// <summary>
        /// Local time when OSD1 was last shown; position updates more than one second later hide
        /// it.
        /// </summary>
        DateTime m_lastOSD1TrueTime;

        /// <summary>
        /// Non-null exactly while a timed OSD2 hide is pending; ShowOSD2 uses this to know it must
        /// cancel the hide.
        /// </summary>
        DispatcherTimer m_osd2HiderTimer;
        DateTime m_osd2HiderTargetTime;

        /// <summary>
        /// Successor most recently sent for preloading; cleared whenever Match changes.
        /// </summary>
        private IPresenterItemMatch m_lastPreloadedMatch;
        /// <summary>
        /// Tag passed with background loads and compared in GlobalCacheManager_MatchLoaded.
        /// </summary>
        private string PRELOAD_TOKEN = "Preload";
        #endregion
    }
}
