/*
 * Runs the tagging screen on top of the base's document player: it builds the navigator,
 * presentation, item info, audio comment and playback controls, forwards the player's changes
 * under its own property names, and keeps the screen's mode and visibility flags. A document is
 * listed in the navigator at once but reaches the player only when its State is Complete, and it
 * waits in the pending-document fields until then. Segments the tagging view model creates or
 * updates are listed in the navigator, and a smart playlist grows one request at a time. Most mode
 * setters raise their property and then ask the layout view model to update.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using Renmevik.Common;
using Renmevik.Component.Media;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Media;
using Renmevik.ViewModel.Player;

namespace Renmevik.ViewModel.Tagger
{
	/// <summary>
	/// The tagging screen of the app: the base's document playback, with the match navigator, the
	/// presentation and the item info beside it, and the screen's modes (playback or sector
	/// editor, full view, presentation, editor pane, play options).
	/// </summary>
	public class TaggerViewModel : TaggerViewModelBase, ITaggerViewModel
	{
		#region member variables

		private IPresenterItemNavigatorViewModel m_presenterItemNavigatorViewModel;
		private IPresentationViewModel m_presentationViewModel;
		private IPresenterItemInfoViewModel m_presenterItemInfoViewModel;
		private IAudioAnnotationPlayerAndRecorderViewModel m_audioAnnotationPlayerAndRecorderViewModel;
		private ITaggerLayoutViewModel m_taggerLayoutViewModel;
		private IPlaybackControlsViewModel m_playbackControlsViewModel;
		private IVideoCompositionViewModel m_videoCompositionViewModel;
		private IMediaBufferSource m_bufferSource;

		/// <summary>
		/// The document waiting to be complete before the player opens it.
		/// </summary>
		private IPresenterItemDocument m_pendingDocument;
		/// <summary>
		/// These two hold what OpenDocument was given for the pending document; SetPendingDocument
		/// does not clear them, so they keep stale values while no document is pending.
		/// </summary>
		private DCPReference m_pendingContentReference;
		private PlayModeEnum m_pendingPlayMode;

		private IPresenterItemDocument m_lastDocument;
		/// <summary>
		/// The tagger starts in playback; the sector editor is entered only through the TaggerMode
		/// setter, which checks for a special sector.
		/// </summary>
		private TaggerMode m_taggerMode = TaggerMode.Playback;
		/// <summary>
		/// Only stored and raised here; nothing in this class reads it.
		/// </summary>
		private EditTarget m_drawingTarget;
		private bool m_isSmallDevice;
		private bool m_isDeviceLandscape;
		private bool m_isInSplitScreenMode;
		private bool m_presentationMode;
		private bool m_editorPaneVisible;
		private bool m_isPlayOptionsVisible;
		private bool m_isPresenterItemInfoEditorVisible;
		private bool m_isTextPropertyEditorVisible;
		private bool m_isFullView;
		/// <summary>
		/// True from a GrowAsync call until Playlist_Grown or Playlist_GrowFailed reports back.
		/// </summary>
		private bool m_isGrowingDocument;

		private ICommand m_toggleEditorPaneCommand;
		private ICommand m_hideEditorPaneCommand;

		#endregion

		#region events

		public event OpenPresenterItemInfoEditorRequestedHandler OpenPresenterItemInfoEditorRequested;

		/// <summary>
		/// Raised after a segment with zero duration is created, and only if someone subscribed.
		/// </summary>
		public event StillshotTakenHandler StillshotTaken;

		#endregion

		#region constructors/init/deinit

		/// <summary>
		/// Builds the sub view models and opens the configuration's document at its initial
		/// content reference. Nothing else in the app activates the tagger, so it is active from
		/// here until it is disposed.
		/// </summary>
		public TaggerViewModel(TaggerViewModelConfiguration configuration)
			: base(configuration)
		{
			// The navigator is built first because the presentation view model takes it, and the
			// handlers are attached before any document is opened below.
			m_presenterItemNavigatorViewModel = new PresenterItemNavigatorViewModel();
			m_presenterItemNavigatorViewModel.PresenterItemContextChanged += PresenterItemNavigatorViewModel_PresenterItemContextChanged;
			m_presenterItemNavigatorViewModel.GrowDocumentRequested += PresenterItemNavigatorViewModel_GrowDocumentRequested;

			m_audioAnnotationPlayerAndRecorderViewModel = new AudioAnnotationPlayerAndRecorderViewModel(configuration.VideoComponentFactory, configuration.CaptureComponentFactory, configuration.CompositionView);

			// The presentation takes the base's player, which must already exist when this
			// constructor body runs.
			m_presentationViewModel = new PresentationViewModel(m_documentPlayerViewModel, m_audioAnnotationPlayerAndRecorderViewModel, m_presenterItemNavigatorViewModel);

			// The item info shows the item the navigator holds as context. The tagger's
			// configuration has no settings manager to give it.
			IPresenterContext presenterContext = configuration.PresenterItemDocument != null ? configuration.PresenterItemDocument.PresenterContext : null;
			m_presenterItemInfoViewModel = new Renmevik.ViewModel.Player.PresenterItemInfoViewModel(presenterContext, null);

			// These two subscriptions are removed in DisposeDerived before the base disposes the
			// player.
			m_documentPlayerViewModel.PropertyChanged += DocumentPlayerViewModel_PropertyChanged;
			m_documentPlayerViewModel.CurrentSectorCueOutReached += DocumentPlayerViewModel_CurrentSectorCueOutReached;

			// The playback controls receive this tagger, so they are built after the sub view
			// models they may read.
			m_playbackControlsViewModel = new PlaybackControlsViewModel(this);

			// Command bindings are in place before Activate and before the first document opens.
			InitCommandBindings();

			Activate(true);

			if (configuration.PresenterItemDocument != null)
			{
				// Opening comes last, since OpenDocument writes to the navigator and may start
				// waiting on the document's State.
				OpenDocument(configuration.PresenterItemDocument, configuration.InitContentReference, DEFAULT_MATCH_PLAY_MODE);
			}
		}

		/// <summary>
		/// The presentation is disposed before the base disposes the player it listens to; the
		/// navigator and the audio comment after it.
		/// </summary>
		protected override void DisposeDerived()
		{
			// Detaches from a document still waiting to complete, so a late State change cannot
			// open it into a disposed tagger.
			SetPendingDocument(null);
			// Releases the one reference this tagger holds on the buffer source, if any.
			SetBufferSource(null);

			m_documentPlayerViewModel.PropertyChanged -= DocumentPlayerViewModel_PropertyChanged;
			m_documentPlayerViewModel.CurrentSectorCueOutReached -= DocumentPlayerViewModel_CurrentSectorCueOutReached;

			Activate(false);

			if (m_playbackControlsViewModel != null)
			{
				m_playbackControlsViewModel.Dispose();
				m_playbackControlsViewModel = null;
			}

			if (m_presentationViewModel != null)
			{
				m_presentationViewModel.Dispose();
				m_presentationViewModel = null;
			}

			base.DisposeDerived();

			if (m_audioAnnotationPlayerAndRecorderViewModel != null)
			{
				m_audioAnnotationPlayerAndRecorderViewModel.Dispose();
				m_audioAnnotationPlayerAndRecorderViewModel = null;
			}

			if (m_presenterItemNavigatorViewModel != null)
			{
				m_presenterItemNavigatorViewModel.PresenterItemContextChanged -= PresenterItemNavigatorViewModel_PresenterItemContextChanged;
				m_presenterItemNavigatorViewModel.GrowDocumentRequested -= PresenterItemNavigatorViewModel_GrowDocumentRequested;
				m_presenterItemNavigatorViewModel.Dispose();
				m_presenterItemNavigatorViewModel = null;
			}

			// The item info view model is only dropped, not disposed.
			m_presenterItemInfoViewModel = null;
		}

		#endregion

		#region sub view models

		public IPresenterItemNavigatorViewModel PresenterItemNavigatorViewModel
		{
			get { return m_presenterItemNavigatorViewModel; }
		}

		/// <summary>
		/// No implementation of the editor pages stands in the tree; there are none.
		/// </summary>
		public IPresenterItemEditorPageControlViewModel PresenterItemInfoEditorPagesViewModel
		{
			get { return null; }
		}

		public IPresentationViewModel PresentationViewModel
		{
			get { return m_presentationViewModel; }
		}

		public ITaggerLayoutViewModel TaggerLayoutViewModel
		{
			get { return m_taggerLayoutViewModel; }
			set
			{
				// The back-reference is set before UpdateLayout so the layout can read the
				// tagger's flags during its update; setting null skips both.
				m_taggerLayoutViewModel = value;
				if (m_taggerLayoutViewModel != null)
				{
					m_taggerLayoutViewModel.TaggerViewModel = this;
				}
				UpdateLayout();
				RaisePropertyChanged("TaggerLayoutViewModel");
			}
		}

		public IPlaybackControlsViewModel PlaybackControlsViewModel
		{
			get { return m_playbackControlsViewModel; }
		}

		public IPresenterItemInfoViewModel PresenterItemInfoViewModel
		{
			get { return m_presenterItemInfoViewModel; }
		}

		public IVideoCompositionViewModel VideoCompositionViewModel
		{
			get { return m_videoCompositionViewModel; }
			set
			{
				// Plain store and notify; the view model is neither built nor disposed here.
				m_videoCompositionViewModel = value;
				RaisePropertyChanged("VideoCompositionViewModel");
			}
		}

		public override IAudioAnnotationPlayerAndRecorderViewModel AudioAnnotationPlayerAndRecorderViewModel
		{
			get { return m_audioAnnotationPlayerAndRecorderViewModel; }
		}

		#endregion

		#region document

		/// <summary>
		/// The navigator lists the document at once; the player opens it once its state is
		/// Complete.
		/// </summary>
		public override void OpenDocument(IPresenterItemDocument presenterItemDocument, DCPReference initContentReference, PlayModeEnum playMode)
		{
			// The base handles the player side first; the navigator then lists the new document,
			// or clears its list when it is null.
			base.OpenDocument(presenterItemDocument, initContentReference, playMode);

			m_presenterItemNavigatorViewModel.PresenterItemDocument = presenterItemDocument;

			// Drops any earlier wait. Example: document A is opened while incomplete, then B;
			// without this, A reaching Complete later would open A over B.
			SetPendingDocument(null);
			if (presenterItemDocument == null)
				return;

			if (presenterItemDocument.State == PresenterItemStateEnum.Complete)
			{
				// No content reference and no play options beyond the play mode are passed; the
				// two null arguments are the same as in the deferred path.
				OpenDocumentInternal(presenterItemDocument, initContentReference, null, null, playMode);
			}
			else
			{
				// Stored before subscribing, so the State handler always finds the values of this
				// call.
				m_pendingContentReference = initContentReference;
				m_pendingPlayMode = playMode;
				SetPendingDocument(presenterItemDocument);
			}
		}

		/// <summary>
		/// The closed document is kept as LastDocument.
		/// </summary>
		public override void CloseDocument()
		{
			SetPendingDocument(null);
			// Read before base.CloseDocument, while PresenterItemDocument still names the closing
			// document.
			LastDocument = PresenterItemDocument;
			// Going back to playback also deactivates the drawing view model through the
			// TaggerMode setter.
			TaggerMode = TaggerMode.Playback;
			m_presenterItemNavigatorViewModel.PresenterItemDocument = null;

			base.CloseDocument();
		}

		public IPresenterItemDocument LastDocument
		{
			get { return m_lastDocument; }
			set
			{
				m_lastDocument = value;
				RaisePropertyChanged("LastDocument");
			}
		}

		private void SetPendingDocument(IPresenterItemDocument presenterItemDocument)
		{
			// The old document is unsubscribed first, so at most one document's PropertyChanged
			// reaches this class; passing null only detaches.
			if (m_pendingDocument != null)
				m_pendingDocument.PropertyChanged -= PendingDocument_PropertyChanged;

			m_pendingDocument = presenterItemDocument;

			if (m_pendingDocument != null)
				m_pendingDocument.PropertyChanged += PendingDocument_PropertyChanged;
		}

		private void PendingDocument_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only a State change to Complete on the document still pending opens it; other
			// property changes are ignored.
			if (BindableObject.IsProperty(sender, e, "State") && m_pendingDocument != null && m_pendingDocument.State == PresenterItemStateEnum.Complete)
			{
				IPresenterItemDocument presenterItemDocument = m_pendingDocument;
				// Clearing first detaches the handler before the player opens the document; the
				// stored reference and play mode are not cleared by this and remain readable on
				// the next line.
				SetPendingDocument(null);
				OpenDocumentInternal(presenterItemDocument, m_pendingContentReference, null, null, m_pendingPlayMode);
			}
		}

		/// <summary>
		/// Holds one reference to the live buffer source, released when another is set or the
		/// tagger is disposed.
		/// </summary>
		public void SetBufferSource(IMediaBufferSource bufferSource)
		{
			// The new source is referenced before the old one is disposed, so passing the source
			// already held raises its count before lowering it and never drops it to zero in
			// between.
			if (bufferSource != null)
				bufferSource.AddRef();

			if (m_bufferSource != null)
				m_bufferSource.Dispose();

			m_bufferSource = bufferSource;
		}

		/// <summary>
		/// The new segment is listed in the navigator; a key position (no duration) is a
		/// stillshot.
		/// </summary>
		protected override void TaggingViewModel_SegmentCreated(object sender, SegmentCreatedEventArgs e)
		{
			// The navigator is updated before the base handles the event and before StillshotTaken
			// fires, so listeners already find the segment listed.
			m_presenterItemNavigatorViewModel.AddOrUpdatePresenterItem(e.Segment, e.IsTaggingSessionRemoteEvent);

			base.TaggingViewModel_SegmentCreated(sender, e);

			if (!e.Segment.IsDurationNotZero && StillshotTaken != null)
				StillshotTaken();
		}

		protected override void TaggingViewModel_SegmentUpdated(object sender, SegmentUpdatedEventArgs e)
		{
			// Updates never come from a remote tagging session here; false is always passed.
			m_presenterItemNavigatorViewModel.AddOrUpdatePresenterItem(e.Segment, false);
		}

		protected override void TaggingViewModel_SegmentsCreated(object sender, SegmentsCreatedEventArgs e)
		{
			// The new segments are cast one by one to sectors for the navigator.
			m_presenterItemNavigatorViewModel.AddSectors(e.Segments.ConvertAll(segment => (IPresenterItemSector)segment));
		}

		/// <summary>
		/// Creates the event of a tagging panel button, at the button's position or, when it has
		/// none (negative), at the playhead.
		/// </summary>
		public IPresenterItemSegment AddEvent(EventButton eventDescription)
		{
			// Example: a button Position of -1 tick keeps the playhead; a Position of 0 ticks
			// places the event at 0, not at the playhead.
			long position = VideoPlayerViewModel.VideoPosition;
			if (eventDescription.Position.Ticks >= 0)
			{
				position = eventDescription.Position.Ticks;
			}

			return m_taggingViewModel.CreateSegment(eventDescription.Label, position, eventDescription.Preroll.Ticks, eventDescription.Duration.Ticks, eventDescription.Color, null, false, false, false);
		}

		/// <summary>
		/// Sets the item's name or description and saves it (web items only in memory).
		/// </summary>
		public void UpdatePresenterItemProperty(IPresenterItem presenterItem, PropertyToEditEnum propertyToEdit, string value)
		{
			// The item is changed in memory in both branches; only saving depends on the checks
			// below.
			PresenterItemPropertyEnum property;
			if (propertyToEdit == PropertyToEditEnum.Name)
			{
				presenterItem.Name = value;
				property = PresenterItemPropertyEnum.Name;
			}
			else
			{
				presenterItem.Description = value;
				property = PresenterItemPropertyEnum.Description;
			}

			IPresenterItemPersist persist = presenterItem as IPresenterItemPersist;
			// Items without persistence, without a context, or in a web context stop here after
			// the in-memory change.
			if (persist == null || presenterItem.PresenterContext == null || presenterItem.PresenterContext.IsWeb)
				return;

			// Types are tested in order segment, scene, match; without a factory, or for any other
			// item type, the hint stays null and the plain save is used.
			IDocumentFastUpdateHint hint = null;
			if (m_fastUpdateHintFactory != null)
			{
				if (presenterItem is IPresenterItemSegment)
					hint = m_fastUpdateHintFactory.CreateSegmentModifiedHint((IPresenterItemSegment)presenterItem);
				else if (presenterItem is IPresenterItemScene)
					hint = m_fastUpdateHintFactory.CreateSceneModifiedHint((IPresenterItemScene)presenterItem);
				else if (presenterItem is IPresenterItemMatch)
					hint = m_fastUpdateHintFactory.CreateMatchModifiedHint();
			}

			if (hint == null)
				persist.UpdateDB(property);
			else
				persist.UpdateDB(property, hint);
		}

		#endregion

		#region playlist growth

		public bool IsGrowingDocument
		{
			get { return m_isGrowingDocument; }
			// Private: only the growth request and the two growth callbacks set it.
			private set
			{
				m_isGrowingDocument = value;
				// The navigator asks for no other growth while one runs.
				m_presenterItemNavigatorViewModel.IsBusy = value;
				RaisePropertyChanged("IsGrowingDocument");
			}
		}

		private void PresenterItemNavigatorViewModel_GrowDocumentRequested(PlaylistGrowPosition growPosition)
		{
			// Requests are ignored when the document is not a smart playlist or a growth is
			// already running, leaving IsGrowingDocument unchanged.
			ISmartPlaylist playlist = PresenterItemDocument as ISmartPlaylist;
			if (playlist == null || IsGrowingDocument)
				return;

			// The flag is raised before GrowAsync starts, so a result that arrives at once still
			// finds it set and resets it.
			IsGrowingDocument = true;
			playlist.GrowAsync(growPosition);
		}

		protected override void Playlist_Grown(ISmartPlaylist playlist, List<IPlaylistSection> newSections, PlaylistGrowPosition position)
		{
			IsGrowingDocument = false;
			// The new sections are added at the grown end, with true as the last argument.
			m_presenterItemNavigatorViewModel.AddSections(newSections.ConvertAll(section => (IPresenterItemSection)section), position, true);
		}

		protected override void Playlist_GrowFailed(ISmartPlaylist playlist)
		{
			IsGrowingDocument = false;
			// The navigator is told the growth failed, and the flag is cleared so another request
			// can run.
			m_presenterItemNavigatorViewModel.NotifyGrowDocumentFailed();
		}

		#endregion

		#region modes

		/// <summary>
		/// The sector editor edits the player's special sector; without one the tagger stays in
		/// (or returns to) playback.
		/// </summary>
		public TaggerMode TaggerMode
		{
			get { return m_taggerMode; }
			set
			{
				// A refused switch returns without raising anything, so bindings keep the old
				// mode.
				if (value == TaggerMode.SectorEditor && m_documentPlayerViewModel.SpecialSector == null)
					return;

				m_taggerMode = value;

				// The special sector's drawing is edited in the sector editor, with the drawing
				// toolbar open, when the document allows it.
				m_drawingViewModel.Activate(m_taggerMode == TaggerMode.SectorEditor && IsDrawingEditingSupported);
				// Read after Activate, so the toolbar opens exactly when the drawing view model
				// became active.
				m_drawingViewModel.IsToolbarExpanded = m_drawingViewModel.IsActive;

				RaisePropertyChanged("TaggerMode");
				// IsInSectorEditMode derives from TaggerMode and is raised with it.
				RaisePropertyChanged("IsInSectorEditMode");
				UpdateLayout();
			}
		}

		public bool IsInSectorEditMode
		{
			get { return TaggerMode == TaggerMode.SectorEditor; }
			// Going through TaggerMode keeps the special-sector check; false always returns to
			// playback.
			set { TaggerMode = value ? TaggerMode.SectorEditor : TaggerMode.Playback; }
		}

		public EditTarget DrawingTarget
		{
			get { return m_drawingTarget; }
			set
			{
				m_drawingTarget = value;
				RaisePropertyChanged("DrawingTarget");
			}
		}

		public override bool IsEditable
		{
			get { return base.IsEditable; }
			set
			{
				// The navigator follows the tagger's editability; the derived flag and the two
				// commands whose CanExecute reads IsEditable are re-queried.
				base.IsEditable = value;
				m_presenterItemNavigatorViewModel.IsEditable = value;
				RaisePropertyChanged("IsDrawingEditingSupported");
				RaiseCanExecuteChanged(EnterEditKeyPositionCommand);
				RaiseCanExecuteChanged(OpenPresenterItemInfoEditorCommand);
			}
		}

		public override bool IsDrawingEnabled
		{
			get { return base.IsDrawingEnabled; }
			set
			{
				base.IsDrawingEnabled = value;
				// Raised because IsDrawingEditingSupported reads this flag.
				RaisePropertyChanged("IsDrawingEditingSupported");
			}
		}

		/// <summary>
		/// Drawings are edited only on an editable document with drawing enabled.
		/// </summary>
		public bool IsDrawingEditingSupported
		{
			get { return IsEditable && IsDrawingEnabled; }
		}

		public bool IsLiveReplay
		{
			get { return m_documentPlayerViewModel.IsLiveReplay; }
			// The player holds the value; its PropertyChanged raises IsLiveReplay back through
			// DocumentPlayerViewModel_PropertyChanged.
			set { m_documentPlayerViewModel.IsLiveReplay = value; }
		}

		public bool IsSmallDevice
		{
			get { return m_isSmallDevice; }
			set
			{
				m_isSmallDevice = value;
				RaisePropertyChanged("IsSmallDevice");
				UpdateLayout();
			}
		}

		public bool IsDeviceLandscape
		{
			get { return m_isDeviceLandscape; }
			set
			{
				m_isDeviceLandscape = value;
				RaisePropertyChanged("IsDeviceLandscape");
				UpdateLayout();
			}
		}

		public bool IsInSplitScreenMode
		{
			get { return m_isInSplitScreenMode; }
			set
			{
				// Entering the split screen is refused when it is not enabled; leaving is always
				// allowed.
				if (value && !IsSplitscreenEnabled)
					return;

				m_isInSplitScreenMode = value;
				RaisePropertyChanged("IsInSplitScreenMode");
				UpdateLayout();
			}
		}

		public bool PresentationMode
		{
			get { return m_presentationMode; }
			set
			{
				m_presentationMode = value;
				RaisePropertyChanged("PresentationMode");
				// Presentation mode changes the visibilities that read it, and they update the
				// layout.
				RaiseVisibilitiesChanged();
			}
		}

		public bool EditorPaneVisible
		{
			get { return m_editorPaneVisible; }
			set
			{
				m_editorPaneVisible = value;
				RaisePropertyChanged("EditorPaneVisible");
				UpdateLayout();
			}
		}

		/// <summary>
		/// Shown when the player pauses at the end of a sector (replay, continue, play next);
		/// hidden when it plays again.
		/// </summary>
		public bool IsPlayOptionsVisible
		{
			get { return m_isPlayOptionsVisible; }
			set
			{
				m_isPlayOptionsVisible = value;
				RaisePropertyChanged("IsPlayOptionsVisible");
				UpdateLayout();
			}
		}

		public bool IsPresenterItemInfoEditorVisible
		{
			get { return m_isPresenterItemInfoEditorVisible; }
			set
			{
				m_isPresenterItemInfoEditorVisible = value;
				RaisePropertyChanged("IsPresenterItemInfoEditorVisible");
				UpdateLayout();
			}
		}

		public bool IsTextPropertyEditorVisible
		{
			get { return m_isTextPropertyEditorVisible; }
			set
			{
				m_isTextPropertyEditorVisible = value;
				RaisePropertyChanged("IsTextPropertyEditorVisible");
				UpdateLayout();
			}
		}

		/// <summary>
		/// Full view and presentation give the whole screen to the video.
		/// </summary>
		public bool IsFullView
		{
			get { return m_isFullView; }
			set
			{
				m_isFullView = value;
				RaisePropertyChanged("IsFullView");
				// Same as PresentationMode: the derived visibilities are raised and the layout
				// updated.
				RaiseVisibilitiesChanged();
			}
		}

		public bool IsMatchNavigatorVisible
		{
			// Example: either full view or presentation mode hides the navigator; both must be off
			// to show it.
			get { return !IsFullView && !PresentationMode; }
		}

		public bool IsNavigationBarVisible
		{
			get { return !IsFullView && !PresentationMode; }
		}

		/// <summary>
		/// Full view is not entered before the document plays or in the split screen.
		/// </summary>
		public void TryToggleFullView()
		{
			// Leaving full view is always allowed; entering it needs a ready player and no split
			// screen.
			if (!IsFullView && (!IsReady || IsInSplitScreenMode))
				return;

			IsFullView = !IsFullView;
		}

		public bool IsReady
		{
			get { return m_documentPlayerViewModel.IsReady; }
		}

		public bool IsDocumentLoaded
		{
			get { return m_documentPlayerViewModel.IsDocumentLoaded; }
		}

		public bool IsBusy
		{
			get { return m_documentPlayerViewModel.IsBusy; }
		}

		/// <summary>
		/// The playhead's distance from the special sector's cue-in, signed ("+0:02.50"); empty
		/// without a special sector.
		/// </summary>
		public string SpecialSectorDeltaTime
		{
			get
			{
				// Raised again on each VideoPosition change of the player and on each special
				// sector change.
				IPresenterItemSector specialSector = m_documentPlayerViewModel.SpecialSector;
				if (specialSector == null)
					return string.Empty;

				return DataFormatter.FormatReferenceTime(m_documentPlayerViewModel.VideoPosition - specialSector.CueIn, 2, false, false, "+", "+");
			}
		}

		private void RaiseVisibilitiesChanged()
		{
			RaisePropertyChanged("IsMatchNavigatorVisible");
			RaisePropertyChanged("IsNavigationBarVisible");
			// Every visibility change also reaches the layout.
			UpdateLayout();
		}

		private void UpdateLayout()
		{
			// Nothing is laid out until a layout view model is set.
			if (m_taggerLayoutViewModel != null)
				m_taggerLayoutViewModel.Update();
		}

		#endregion

		#region player and navigator events

		/// <summary>
		/// The audio comment follows the special sector; losing it ends the sector editor.
		/// </summary>
		protected override void HandleSpecialSectorChanged(IPresenterItemSector specialSector)
		{
			// The base handles the change first; the audio comment then follows the sector, or
			// gets null when the sector is not annotatable.
			base.HandleSpecialSectorChanged(specialSector);

			if (m_audioAnnotationPlayerAndRecorderViewModel != null)
				m_audioAnnotationPlayerAndRecorderViewModel.AnnotatableItem = specialSector as IAnnotatableItem;

			// Leaving the editor goes through the setter, so the drawing view model is deactivated
			// too.
			if (specialSector == null && TaggerMode == TaggerMode.SectorEditor)
				TaggerMode = TaggerMode.Playback;

			RaisePropertyChanged("SpecialSectorDeltaTime");
			// The command's CanExecute reads the special sector, so it is re-queried here.
			RaiseCanExecuteChanged(EnterEditKeyPositionCommand);
		}

		private void DocumentPlayerViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Forwards the player's changes under the same names so bindings on the tagger update.
			if (BindableObject.IsProperty(sender, e, "IsReady"))
			{
				RaisePropertyChanged("IsReady");
			}
			else if (BindableObject.IsProperty(sender, e, "IsBusy"))
			{
				RaisePropertyChanged("IsBusy");
			}
			else if (BindableObject.IsProperty(sender, e, "IsDocumentLoaded"))
			{
				RaisePropertyChanged("IsDocumentLoaded");
			}
			else if (BindableObject.IsProperty(sender, e, "IsLiveReplay"))
			{
				RaisePropertyChanged("IsLiveReplay");
			}
			else if (BindableObject.IsProperty(sender, e, "VideoPosition"))
			{
				RaisePropertyChanged("SpecialSectorDeltaTime");
			}
			else if (BindableObject.IsProperty(sender, e, "IsPlaying"))
			{
				// Play options shown at a sector's end are hidden once playback resumes.
				if (m_documentPlayerViewModel.IsPlaying && IsPlayOptionsVisible)
					IsPlayOptionsVisible = false;
			}
		}

		private void DocumentPlayerViewModel_CurrentSectorCueOutReached()
		{
			// The player paused at the current sector's cue-out; the options to continue are
			// shown.
			IsPlayOptionsVisible = true;
		}

		private void PresenterItemNavigatorViewModel_PresenterItemContextChanged(object sender, PresenterItemContextChangedEventArgs e)
		{
			// The navigator's context item is shown in the item info pane.
			m_presenterItemInfoViewModel.PresenterItem = e.PresentertItemContext;
		}

		#endregion

		#region commands

		public ICommand EnterEditKeyPositionCommand
		{
			get { return PresenterCommands.EnterEditKeyPositionCommand; }
		}

		public ICommand ToggleEditorPaneCommand
		{
			get
			{
				// Created on first read and kept, so InitCommandBindings and the view get the same
				// command instance.
				if (m_toggleEditorPaneCommand == null)
					m_toggleEditorPaneCommand = new RoutedCommand("Tagger.ToggleEditorPane", typeof(PresenterCommands));
				return m_toggleEditorPaneCommand;
			}
		}

		public ICommand HideEditorPaneCommand
		{
			get
			{
				// Same lazy creation as ToggleEditorPaneCommand, with its own command name.
				if (m_hideEditorPaneCommand == null)
					m_hideEditorPaneCommand = new RoutedCommand("Tagger.HideEditorPane", typeof(PresenterCommands));
				return m_hideEditorPaneCommand;
			}
		}

		public ICommand TogglePresentationModeCommand
		{
			get { return PlayerCommands.TogglePresentationModeCommand; }
		}

		public ICommand OpenPresenterItemInfoEditorCommand
		{
			get { return PresenterCommands.OpenPresenterItemInfoEditorCommand; }
		}

		public ICommand ClosePresenterItemInfoEditorCommand
		{
			get { return PresenterCommands.ClosePresenterItemInfoEditorCommand; }
		}

		void EnterEditKeyPosition_Execute(object sender, ExecutedRoutedEventArgs e)
		{
			TaggerMode = TaggerMode.SectorEditor;
			e.Handled = true;
		}

		void EnterEditKeyPosition_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// Adds IsEditable to the special-sector check the TaggerMode setter makes itself.
			e.CanExecute = IsEditable && m_documentPlayerViewModel.SpecialSector != null;
		}

		void ToggleEditorPane_Execute(object sender, ExecutedRoutedEventArgs e)
		{
			EditorPaneVisible = !EditorPaneVisible;
			e.Handled = true;
		}

		void HideEditorPane_Execute(object sender, ExecutedRoutedEventArgs e)
		{
			EditorPaneVisible = false;
			e.Handled = true;
		}

		void TogglePresentationMode_Execute(object sender, ExecutedRoutedEventArgs e)
		{
			PresentationMode = !PresentationMode;
			e.Handled = true;
		}

		/// <summary>
		/// The parameter (OpenPresenterItemInfoEditorParams) names the item and the property to
		/// edit; the view opens the editor on the request.
		/// </summary>
		void OpenPresenterItemInfoEditor_Execute(object sender, ExecutedRoutedEventArgs e)
		{
			OpenPresenterItemInfoEditorParams parameter = e.Parameter as OpenPresenterItemInfoEditorParams;
			// A call without the parameter type is not supported and throws.
			if (parameter == null)
				throw new NotSupportedException();

			// The editor is made visible and laid out before listeners get the request.
			IsPresenterItemInfoEditorVisible = true;
			if (OpenPresenterItemInfoEditorRequested != null)
				OpenPresenterItemInfoEditorRequested(parameter);
			e.Handled = true;
		}

		void OpenPresenterItemInfoEditor_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// Depends on IsEditable alone; the IsEditable setter re-queries it.
			e.CanExecute = IsEditable;
		}

		void ClosePresenterItemInfoEditor_Execute(object sender, ExecutedRoutedEventArgs e)
		{
			IsPresenterItemInfoEditorVisible = false;
			e.Handled = true;
		}

		void Always_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}

		private void InitCommandBindings()
		{
			// The routed commands are each bound locally to their handler here.
			AddLocalCommandBinding(EnterEditKeyPositionCommand, EnterEditKeyPosition_Execute, EnterEditKeyPosition_CanExecute);
			AddLocalCommandBinding(ToggleEditorPaneCommand, ToggleEditorPane_Execute, Always_CanExecute);
			AddLocalCommandBinding(HideEditorPaneCommand, HideEditorPane_Execute, Always_CanExecute);
			AddLocalCommandBinding(TogglePresentationModeCommand, TogglePresentationMode_Execute, Always_CanExecute);
			AddLocalCommandBinding(OpenPresenterItemInfoEditorCommand, OpenPresenterItemInfoEditor_Execute, OpenPresenterItemInfoEditor_CanExecute);
			AddLocalCommandBinding(ClosePresenterItemInfoEditorCommand, ClosePresenterItemInfoEditor_Execute, Always_CanExecute);

			// The info editor's open and close commands are bound globally as well, with the same
			// handlers as locally.
			AddGlobalCommandBinding(OpenPresenterItemInfoEditorCommand, OpenPresenterItemInfoEditor_Execute, OpenPresenterItemInfoEditor_CanExecute);
			AddGlobalCommandBinding(ClosePresenterItemInfoEditorCommand, ClosePresenterItemInfoEditor_Execute, Always_CanExecute);
		}

		#endregion
	}
}
