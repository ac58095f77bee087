using System;
using System.Windows.Input;
using Renmevik.Common;
using Renmevik.Component.Media;
using Renmevik.ViewModel.Media;
using Renmevik.Library.Base;
using Renmevik.Model.Drawing;
using Renmevik.Model.Presenter;
using System.Collections.Generic;
using System.Diagnostics;
using System.ComponentModel;
using Renmevik.Model.Session;
using System.IO;
using Renmevik.Math;
using System.Windows.Controls;

namespace Renmevik.ViewModel.Tagger
{
	/// <summary>
	/// Base tagger view model
	/// </summary>
	public class TaggerViewModelBase : DisposableViewModelBase, ITaggerViewModelBase
	{
		#region constants

		protected const PlayModeEnum DEFAULT_MATCH_PLAY_MODE = PlayModeEnum.PlayUntilEnd;
		protected const PlayModeEnum DEFAULT_SCENE_PLAY_MODE = PlayModeEnum.PlayUntilEnd;

		#endregion // constants

		#region member variables

		/// <summary>
		/// View model which stores the tagging data
		/// </summary>
		protected ITaggingViewModel m_taggingViewModel;

		/// <summary>
		/// View model which stores the drawing data
		/// </summary>
		protected IDrawingViewModel m_drawingViewModel;
		protected IMatchPlayerViewModel m_documentPlayerViewModel;

		protected IPresenterItemDocument m_initialPresenterItemDocument;
		protected IPresenterItemDocument m_currentPresenterItemDocument;
		protected ITaggerSettings m_taggerSettings;

		bool m_keepKeyPositionSelectedOnPlay;

		bool m_useSingleSectorMode;
		bool m_isActive;
		protected IVideoComponentFactory m_videoComponentFactory;

		private ITaggerViewModelStringProvider m_taggerViewModelStringProvider;

		/// <summary>
		/// The IDocumentFastUpdateHintFactory
		/// </summary>
		protected IDocumentFastUpdateHintFactory m_fastUpdateHintFactory;

		private bool m_isNewMode;

		bool m_isEditable;

		bool m_pauseOnKeyPosition = true;

		bool m_isDrawingEnabled = true;
		
		bool m_isSplitscreenEnabled = true;
		
		protected IMultiViewDrawingDocumentOwner m_visibleDrawingDocumentOwner;

		#endregion // member variables

		#region events

		public event MedialessDocumentOpenedHandler MedialessDocumentOpened;

		#endregion

		#region constructors/init/deinit

		/// <summary>
		/// Constructor
		/// </summary>
		public TaggerViewModelBase(TaggerViewModelConfiguration configuration)
		{
			m_isNewMode = configuration.IsNewMode;
			m_taggerViewModelStringProvider = configuration.TaggerViewModelStringProvider;

			m_fastUpdateHintFactory = configuration.DocumentFastUpdateHintFactory;

			// Store the presenter item document
			m_initialPresenterItemDocument = configuration.PresenterItemDocument;
			// SetDocument(null) leaves the current document empty while keeping the initial one,
			// so PreviewImagePath can fall back to the initial document's thumbnail until
			// OpenDocument runs.
			SetDocument(null);

			// Configure the Tagger settings
			m_taggerSettings = configuration.TaggerSettings;

			// Create the document player
			m_documentPlayerViewModel = new MatchPlayerViewModel(configuration.VideoComponentFactory, configuration.CompositionView, configuration.PlaybackSettings);
			m_documentPlayerViewModel.KeepSpecialSectorWhenJogging = false;

			m_documentPlayerViewModel.PauseOnLastSectionCueOutReached = true;
			m_documentPlayerViewModel.IsSectorMultiPlayEnabled = true;

			m_documentPlayerViewModel.IsMultiPlay = false;

			// Copy the playback settings to the player, if not already done
			if (configuration.TaggerSettings != null)
			{
				// set the player to the tagger settings
				m_documentPlayerViewModel.PlaybackRate = configuration.TaggerSettings.PlaybackRate;

				// This goes through the property setter, so it calls UpdatePlaybackMode, which
				// needs m_documentPlayerViewModel. It must therefore stay after the player is
				// created.
				PauseOnKeyPosition = configuration.TaggerSettings.PauseOnKeyPosition;
			}

			// Register event handlers for updating CanExecute status of commands
			RegisterDocumentPlayerViewModelPropertiesChanged();

			RegisterDocumentPlayerErrorHandler();

			// update the playback mode
			UpdatePlaybackMode();

			// UpdateKeepPositionSelected reads KeepKeyPositionSelectedOnPlay, which has not been
			// loaded from the settings yet. The player gets its real value when the property is
			// set further down.
			UpdateKeepPositionSelected();

			m_videoComponentFactory = configuration.VideoComponentFactory;

			// Create the drawing view model
			m_drawingViewModel = new DrawingViewModel(m_documentPlayerViewModel.ViewBoxManager, configuration.DrawingSettings, m_documentPlayerViewModel, configuration.CaptureComponentFactory);

			// Create the Tagging view model
			m_taggingViewModel = new TaggingViewModel(
				configuration.VideoComponentFactory,
				m_documentPlayerViewModel,
				m_fastUpdateHintFactory)
			{
				Panel = configuration.TaggingPanel
			};

			// register for the segment added events
			m_taggingViewModel.SegmentUpdated += TaggingViewModel_SegmentUpdated;
			m_taggingViewModel.SegmentCreated += TaggingViewModel_SegmentCreated;
			m_taggingViewModel.SegmentsCreated += TaggingViewModel_SegmentsCreated;
			m_taggingViewModel.SegmentImageCreationStarted += new SegmentImageCreationStartedEventHandler(TaggingViewModel_SegmentImageCreationStarted);
			m_taggingViewModel.SegmentImageCreationFinished += new SegmentImageCreationFinishedEventHandler(TaggingViewModel_SegmentImageCreationFinished);

			if (configuration.TaggerSettings != null)
			{
				// This is set after the tagging view model exists, so the setter passes the value
				// on to it as well as to the player.
				KeepKeyPositionSelectedOnPlay = configuration.TaggerSettings.KeepKeyPositionSelectedOnPlay;
			}

			// init the command bindings
			InitCommandBindings();
		}

		/// <summary>
		/// Teardown order: the tagging view model is disposed first and the player last, because
		/// both the tagging and drawing view models were built on top of the player. The player
		/// handlers are removed while m_documentPlayerViewModel is still non-null.
		/// </summary>
		protected override void DisposeDerived()
		{
			DisposeTaggingViewModel();

			// This must run before the player field is nulled, because
			// UnregisterDocumentPlayerErrorHandler does not check for null.
			UnregisterDocumentPlayerErrorHandler();

			UnRegisterDocumentPlayerViewModelPropertiesChanged();

			if (m_drawingViewModel != null)
			{
				m_drawingViewModel.Dispose();
				m_drawingViewModel = null;
			}

			if (m_documentPlayerViewModel != null)
			{
				m_documentPlayerViewModel.Dispose();
				m_documentPlayerViewModel = null;
			}

			// Detaches the playlist handlers of whatever document is still current.
			SetDocument(null);
		}

		protected void DisposeTaggingViewModel()
		{
			// clean up the tagging engine
			if (m_taggingViewModel != null)
			{
				m_taggingViewModel.SegmentUpdated -= TaggingViewModel_SegmentUpdated;
				m_taggingViewModel.SegmentCreated -= TaggingViewModel_SegmentCreated;
				m_taggingViewModel.SegmentsCreated -= TaggingViewModel_SegmentsCreated;
				m_taggingViewModel.SegmentImageCreationStarted -= new SegmentImageCreationStartedEventHandler(TaggingViewModel_SegmentImageCreationStarted);
				m_taggingViewModel.SegmentImageCreationFinished -= new SegmentImageCreationFinishedEventHandler(TaggingViewModel_SegmentImageCreationFinished);
				m_taggingViewModel.Dispose();
				m_taggingViewModel = null;
			}
		}

		/// <summary>
		/// Register event handlers for property changed and status changed events
		/// </summary>
		private void RegisterDocumentPlayerViewModelPropertiesChanged()
		{
			if (m_documentPlayerViewModel != null)
			{
				m_documentPlayerViewModel.PropertyChanged += new PropertyChangedEventHandler(m_documentPlayerViewModel_PropertyChanged);
				m_documentPlayerViewModel.GotoNextSectorCommand.CanExecuteChanged += new EventHandler(GotoNextSectorCommand_CanExecuteChanged);
				m_documentPlayerViewModel.GotoPrevSectorCommand.CanExecuteChanged += new EventHandler(GotoPrevSectorCommand_CanExecuteChanged);
			}
		}

		/// <summary>
		/// Unregister event handlers for property changed and status changed events
		/// </summary>
		protected void UnRegisterDocumentPlayerViewModelPropertiesChanged()
		{
			if (m_documentPlayerViewModel != null)
			{
				m_documentPlayerViewModel.PropertyChanged -= new PropertyChangedEventHandler(m_documentPlayerViewModel_PropertyChanged);
				m_documentPlayerViewModel.GotoNextSectorCommand.CanExecuteChanged -= new EventHandler(GotoNextSectorCommand_CanExecuteChanged);
				m_documentPlayerViewModel.GotoPrevSectorCommand.CanExecuteChanged -= new EventHandler(GotoPrevSectorCommand_CanExecuteChanged);
			}
		}

		#region Player Error Handling

		protected void RegisterDocumentPlayerErrorHandler()
		{
			m_documentPlayerViewModel.ErrorOccurred += new VideoPlayerErrorHandler(DocumentPlayerViewModel_ErrorOccurred);
		}

		protected void UnregisterDocumentPlayerErrorHandler()
		{
			m_documentPlayerViewModel.ErrorOccurred -= new VideoPlayerErrorHandler(DocumentPlayerViewModel_ErrorOccurred);
		}
			
		/// <summary>
		/// Every error type, and every exception other than MediaFailedException, is currently
		/// ignored. The switch only lists the known types.
		/// </summary>
		private void DocumentPlayerViewModel_ErrorOccurred(object sender, VideoExceptionEventArgs e)
		{
			MediaFailedException mediaFailException = e.ErrorException as MediaFailedException;

			if (mediaFailException != null)
			{
				switch (mediaFailException.ErrorType)
				{
					case MediaFailedErrorType.FindNextMotionFailed:
					case MediaFailedErrorType.GetKeyCodeFailed:
					case MediaFailedErrorType.GetTimeOfDayFailed:
					case MediaFailedErrorType.PlayBackFailed:
					case MediaFailedErrorType.SetPlayerSettingFailed:
					case MediaFailedErrorType.FindPreviousMotionFailed:
					case MediaFailedErrorType.GetMotionInfoFailed:
					case MediaFailedErrorType.XMLParseFailed:
						//   nothing to do: no critical issue for now: ignore it
						break;
					default:
					case MediaFailedErrorType.InitializeMotionDetectionFailed:
					case MediaFailedErrorType.InitializeMotionParserFailed:
						break;
				}
			}
			else
			{
				//nothing to do: seems harmless on first use of motion detection: ignore it
			}
		}

		#endregion

		#endregion

		#region accessors/mutators

		/// <summary>
		/// Gets whether this object is active or not
		/// </summary>
		public bool IsActive
		{
			get { return m_isActive; }
		}

		/// <summary>
		/// Gets the tagging view model
		/// </summary>
		public ITaggingViewModel TaggingViewModel
		{
			get
			{
				return m_taggingViewModel;
			}
		}

		/// <summary>
		/// Gets the drawing view model
		/// </summary>
		public IDrawingViewModel DrawingViewModel
		{
			get
			{
				return m_drawingViewModel;
			}
		}

		/// <summary>
		/// Gets the video player view model
		/// </summary>
		public IVideoPlayerViewModel VideoPlayerViewModel
		{
			get { return m_documentPlayerViewModel; }
		}
		
		public virtual IAudioAnnotationPlayerAndRecorderViewModel AudioAnnotationPlayerAndRecorderViewModel
		{
			get { return null; }
		}

		/// <summary>
		///  Used by an AnalysisSB to determine where to send keyframe requests or speed data.
		/// </summary>
		public virtual IPresenterItemDocument PresenterItemDocument
		{
			get { return m_currentPresenterItemDocument; }
		}

		/// <summary>
		/// Gets the preview image path as a string if the document or thumbnail is loaded
		/// returns null otherwise
		/// </summary>
		public string PreviewImagePath
		{
			get
			{
				if (m_currentPresenterItemDocument != null)
					return m_currentPresenterItemDocument.Thumbnail;

				if (m_initialPresenterItemDocument != null)
					return m_initialPresenterItemDocument.Thumbnail;

				return null;					
			}
		}

		#endregion // accessors/mutators

        #region IMainViewModel methods

		public virtual void Activate(bool activate)
		{
			if (activate)
			{
				// Activating twice, or deactivating while inactive, does nothing, so the player
				// gets one Activate call per state change.
				if (!m_isActive)
				{
					m_documentPlayerViewModel.Activate(true);					

					m_isActive = true;

					return;
				}
			}
			else if (m_isActive)
			{
				m_documentPlayerViewModel.Activate(false);
				
				m_isActive = false;
				return;
			}
		}
		
		public ICommand PresentSectorCommand
		{
			get { return PresenterCommands.PresentSegmentCommand; }
		}
		public ICommand PresentDocumentCommand
		{
			get { return PresenterCommands.PresentMatchCommand; }
		}
		public ICommand PresentSectionCommand
		{
			get { return PresenterCommands.PresentSceneCommand; }
		}

		/// <summary>
		/// Starts presentation of a presenter item document
		/// </summary>
		/// <param name="presenterItemDocument"></param>
		/// <param name="initContentReference"></param>
		/// <param name="playMode"></param>
		public virtual void OpenDocument(IPresenterItemDocument presenterItemDocument, DCPReference initContentReference, PlayModeEnum playMode)
		{
			// Store the presenter item document
			SetDocument(presenterItemDocument);


			if (presenterItemDocument is IPresenterItemMatch)
			{
				(presenterItemDocument as IPresenterItemMatch).IncrementTotalViewCount(true);
			}
		}

		/// <summary>
		/// Stops presentation of the current Document 
		/// </summary>
		public virtual void CloseDocument()
		{
			m_documentPlayerViewModel.CloseDocument();

			// reset the document and the presented sector to null
			SetDocument(null);
		}

		/// <summary>
		/// Presents the current document
		/// </summary>
		public virtual void PresentDocument(PlayModeEnum playMode)
		{
			// Whole-document and section presentation are disabled in single-sector mode. Only
			// sectors play, through SetSingleSector.
			if (UseSingleSectorMode)
				return;

			VideoPlayerViewModel.ClearSpecialSector();

			// gets the first section, if any and present it
			if (PresenterItemDocument.SectionList.Count > 0)
			{
				IPresenterItemSection pis = PresenterItemDocument.SectionList[0];
				VideoPlayerViewModel.GotoSection(pis, playMode);
			}
		}

		/// <summary>
		/// Presents a presenter item section
		/// </summary>
		/// <param name="presenterItemSection"></param>
		/// <param name="playMode"></param>
		public virtual void PresentSection(IPresenterItemSection presenterItemSection, PlayModeEnum playMode)
		{
			if (UseSingleSectorMode)
				return;

			VideoPlayerViewModel.GotoSection(presenterItemSection, playMode);
		}

		/// <summary>
		/// Can the given presenter item section be presented
		/// </summary>
		/// <param name="presenterItemSection"></param>
		/// <param name="playMode">Presentation play mode</param>
		/// <returns>true if the current document is complete and contains the section</returns>
		public virtual bool CanPresentSection(IPresenterItemSection presenterItemSection, PlayModeEnum playMode)
		{
			return IsCurrentPresenterItemDocumentComplete &&
				SectionIsPartOfCurrentDocument(presenterItemSection);
		}

		/// <summary>
		/// Presents a presenter item sector
		/// </summary>
		/// <param name="presenterItemSector"></param>
		/// <param name="playMode">Presentation play mode</param>
		public virtual void PresentSector(IPresenterItemSector presenterItemSector, PlayModeEnum playMode)
		{
			GotoSector(presenterItemSector, playMode);
		}

		/// <summary>
		/// Can the given presenter item sector be presented
		/// </summary>
		/// <param name="presenterItemSector"></param>
		/// <param name="playMode">Presentation play mode</param>
		/// <returns></returns>
		public virtual bool CanPresentSector(IPresenterItemSector presenterItemSector, PlayModeEnum playMode)
		{
			return IsCurrentPresenterItemDocumentComplete &&
				SectorIsPartOfCurrentDocument(presenterItemSector);
		}

		/// <summary>
		/// Stops presentation of a presenter item
		/// </summary>
		public void Stop()
		{
			if (this.VideoPlayerViewModel == null)
				return;

			this.VideoPlayerViewModel.Stop();
		}

		/// <summary>
		/// Can stop presentation
		/// </summary>
		/// <returns></returns>
		public bool CanStop()
		{
			return true;
		}

		public ICommand StopCommand
		{
			get { return PlayerCommands.StopCommand; }
		}

		public ICommand PresentNextSectorCommand
		{
			get { return PresenterCommands.PresentNextSegmentCommand; }
		}

		public virtual void PresentNextSector(PlayModeEnum playMode, bool eventsOnly)
		{
			VideoPlayerViewModel.GotoNextSector();
		}

		public virtual bool CanPresentNextSector(PlayModeEnum playMode, bool eventsOnly)
		{
			bool bResult = false;
			if (m_documentPlayerViewModel != null)
			{
				// there's a match ...
				if (eventsOnly)
				{
					//...and only events to eventually go to
					bResult = true;
				}
				else
				{
					bResult = true;
				}
			}
			return bResult;
		}

		public ICommand PresentPreviousSectorCommand
		{
			get { return PresenterCommands.PresentPreviousSegmentCommand; }
		}

		public virtual void PresentPreviousSector(PlayModeEnum playMode, bool eventsOnly)
		{
			VideoPlayerViewModel.GotoPrevSector();
		}

		public virtual bool CanPresentPreviousSector(PlayModeEnum playMode, bool eventsOnly)
		{
			bool bResult = false;
			if (m_documentPlayerViewModel != null)
			{
				// there's a match ...
				if (eventsOnly)
				{
					//...and only events to eventually go to
					bResult = true;
				}
				else
				{
					bResult = true;
				}
			}
			return bResult;
		}

		/// <summary>
		/// Presents again the sector the player holds as its special sector.
		/// </summary>
		public virtual void PresentCurrentSector(PlayModeEnum playMode)
		{
			GotoSector(m_documentPlayerViewModel.SpecialSector, playMode);
		}

		public virtual bool CanPresentCurrentSector(PlayModeEnum playMode)
		{
			return CanPresentSector(m_documentPlayerViewModel.SpecialSector, playMode);
		}

		/// <summary>
		/// Plays the sectors of the document one after the other (the player's multi-play).
		/// </summary>
		public virtual void PlayAllSectors(bool eventsOnly)
		{
			m_documentPlayerViewModel.IsMultiPlay = true;
			m_documentPlayerViewModel.Play();
		}

		public virtual bool CanPlayAllSectors(bool eventsOnly)
		{
			return IsCurrentPresenterItemDocumentComplete;
		}

		public ICommand DeleteSectorCommand
		{
			get { return PresenterCommands.DeleteSegmentCommand; }
		}

		/// <summary>
		/// Deletes a sector (called within the delete command)
		/// </summary>
		/// <param name="presenterItemSector"></param>
		/// <returns></returns>
		public virtual bool DeleteSector(IPresenterItemSector presenterItemSector)
		{
			if (SectorIsPartOfCurrentDocument(presenterItemSector))
			{
				IPresenterItemMatch presenterItemMatch = PresenterItemDocument as IPresenterItemMatch;
				IPresenterItemSegment presenterItemSegment = presenterItemSector as IPresenterItemSegment;
				if (presenterItemMatch != null && presenterItemSegment != null)
				{
					// remove the segment from the children collection
					presenterItemMatch.DeleteSegment(presenterItemSegment);

					// Web matches are only changed in memory. With a hint factory, two updates are
					// sent: a segment-deleted hint and then a match-modified hint.
					if(!presenterItemMatch.PresenterContext.IsWeb)
					{
						// if the parent match is not a web match, update the DB
						if (m_fastUpdateHintFactory == null)
							presenterItemMatch.UpdateDB(PresenterItemPropertyEnum.MatchAll);
						else
						{
							presenterItemMatch.UpdateDB(PresenterItemPropertyEnum.MatchAll, m_fastUpdateHintFactory.CreateSegmentDeletedHint(presenterItemSegment));
							presenterItemMatch.UpdateDB(PresenterItemPropertyEnum.MatchAll, m_fastUpdateHintFactory.CreateMatchModifiedHint());
						}
					}
				}
				else
				{
					// This fails loudly in debug builds. Execution still continues and removes the
					// child from the document.
					Trace.Fail("ERROR: Sector not supported!");
					PresenterItemDocument.RemoveChild(presenterItemSector);
				}
			}

			// This returns true even when the sector was not part of the document and nothing was
			// deleted.
			return true;
		}

		public bool CanDeleteSector(IPresenterItemSector presenterItemSector)
		{
			return SectorIsPartOfCurrentDocument(presenterItemSector);
		}

		/// <summary>
		/// Delete all sectors
		/// </summary>
		/// <param name="onlyFilteredItems">True to delete only filtered sectors, false otherwise</param>
		/// <returns></returns>
		public virtual bool DeleteAllSectors(bool onlyFilteredItems)
		{
			return true;
		}

		/// <summary>
		/// Toggle play/pause
		/// </summary>
		public virtual void TogglePlayPause()
		{
			if (VideoPlayerViewModel == null)
				return;

			// In single-sector mode, play/pause advances to the next sector instead of toggling
			// the player.
			if (UseSingleSectorMode)
			{
				PresentNextSector(PlayModeEnum.PlayAndPause, true);
				return;
			}

			VideoPlayerViewModel.TogglePlayPause();
		}

		public ICommand ToggleAudioPlayStopCommand
		{
			get { return PlayerCommands.ToggleAudioPlayStopCommand; }
		}

		public virtual void ToggleAudioPlayStop(IPresenterItemSector presenterItemSector)
		{
			if (!CanToggleAudioPlayStop(presenterItemSector))
				return;

			// Stops if playing and starts if not. When the needed CanStopPlay or CanStartPlay is
			// false, nothing happens.
			if (AudioAnnotationPlayerAndRecorderViewModel.IsPlaying && AudioAnnotationPlayerAndRecorderViewModel.CanStopPlay)
			{
				AudioAnnotationPlayerAndRecorderViewModel.StopPlay();
			}
			else if (!AudioAnnotationPlayerAndRecorderViewModel.IsPlaying && AudioAnnotationPlayerAndRecorderViewModel.CanStartPlay)
			{
				AudioAnnotationPlayerAndRecorderViewModel.StartPlay();
			}
		}

		public bool CanToggleAudioPlayStop(IPresenterItemSector presenterItemSector)
		{
			// The base class returns a null audio view model, so audio toggling is disabled unless
			// a subclass overrides AudioAnnotationPlayerAndRecorderViewModel.
			if (AudioAnnotationPlayerAndRecorderViewModel == null)
				return false;

			IAnnotatableItem annotatableItem = presenterItemSector as IAnnotatableItem;
			if (annotatableItem != null && annotatableItem.AudioCommentList != null && annotatableItem.AudioCommentList.Count > 0)
			{
				return true;
			}
			return false;
		}

		#endregion

		#region IMainTaggerViewModel methods

		/// <summary>
		/// Gets/sets whether or not the match should be played like a scene
		/// </summary>
		public bool UseSingleSectorMode
		{
			get { return m_useSingleSectorMode; }
			set
			{
				m_useSingleSectorMode = value;
				RaisePropertyChanged("UseSingleSectorMode");
			}
		}

		/// <summary>
		/// Get/set the pause on key position property
		/// </summary>
		public bool PauseOnKeyPosition
		{
			get { return m_pauseOnKeyPosition; }
			set
			{
				SetPauseOnKeyPosition(value);
				RaisePropertyChanged("PauseOnKeyPosition");
			}
		}

		/// <summary>
		/// Sets the pause on key position value
		/// </summary>
		/// <param name="value"></param>
		protected void SetPauseOnKeyPosition(bool value)
		{
			m_pauseOnKeyPosition = value;
			UpdatePlaybackMode();
		}

		/// <summary>
		/// Gets/sets whether the currently selected key position should be cleared when starting a video playback
		/// </summary>
		public bool KeepKeyPositionSelectedOnPlay
		{
			get { return m_keepKeyPositionSelectedOnPlay; }
			set
			{
				m_keepKeyPositionSelectedOnPlay = value;

				if (m_taggingViewModel != null)
				{
					m_taggingViewModel.KeepKeyPositionSelectedOnPlay = m_keepKeyPositionSelectedOnPlay;
				}
				UpdateKeepPositionSelected();
				RaisePropertyChanged("KeepKeyPositionSelectedOnPlay");
			}
		}

		public virtual bool IsEditable
		{
			get { return m_isEditable; }
			set
			{
				m_isEditable = value;
				RaisePropertyChanged("IsEditable");
			}
		}
		
		public virtual bool IsDrawingEnabled
		{
			get { return m_isDrawingEnabled; }
			set
			{
				m_isDrawingEnabled = value;
				RaisePropertyChanged("IsDrawingEnabled");
			}
		}
		
		public bool IsSplitscreenEnabled
		{
			get { return m_isSplitscreenEnabled; }
			set
			{
				m_isSplitscreenEnabled = value;
				RaisePropertyChanged("IsSplitscreenEnabled");
			}
		}
		
		public bool IsEditing
		{
			get
			{
				// IsEditing is true only when the player sits exactly on the special sector's
				// cue-in. The cue-in is rounded to the neighbouring video position so that it can
				// be compared with VideoFieldPosition. For example, a rounded cue-in of 500 at
				// position 500 gives true, and at position 501 gives false.
				if (m_documentPlayerViewModel.SpecialSector == null)
					return false;
				IPresenterItemSector specialSector = m_documentPlayerViewModel.SpecialSector;
				if (specialSector != null)
				{
					long cueIn = m_documentPlayerViewModel.VideoPlayerInterfaceProvider.VideoPlayerTransportBasic.RoundVideoPosition(specialSector.CueIn, VideoPositionRoundingMode.Neighbour);
					if (m_documentPlayerViewModel.VideoFieldPosition - cueIn != 0)
						return false;
					return true;
				}
				return false;
			}
		}
		
		public bool CurrentPresenterItemHasAudioComment
		{
			get
			{
				if (m_documentPlayerViewModel.SpecialSector == null)
					return false;

				IPresenterItemSector specialSector = m_documentPlayerViewModel.SpecialSector;

				if (specialSector != null)
				{
					IAnnotatableItem annotItem = specialSector as IAnnotatableItem;
					if (annotItem != null)
					{
						if (annotItem.AudioCommentList != null && annotItem.AudioCommentList.Count > 0)
							return true;
						else
							return false;
					}
					else
						return false;
				}
				else
				{
					return false;
				}
			}
		}

		public virtual bool CanCloseDocument
		{
			get
			{
				//there is no need to close the document as it is loaded on demand and the previous is cleared.
				return true;
			}
		}

		#endregion

		#region protected variables

		/// <summary>
		/// Are the current presenter item and its playlist complete, at least as needed for basic playback? 
		/// </summary>
		private bool IsCurrentPresenterItemDocumentComplete
		{
			get
			{
				// Only a document in the Complete state can have its sections or sectors
				// presented.
				return m_currentPresenterItemDocument != null && m_currentPresenterItemDocument.State == PresenterItemStateEnum.Complete;
			}
		}

		/// <summary>
		/// Is this the first use of this tagger to add the new match?
		/// </summary>
		/// <returns>true if this is the new mode, false otherwise</returns>
		protected bool IsNewMode
		{
			get { return m_isNewMode; }
		}

		#endregion // Protected methods and accessors

		#region protected methods
		
		/// <summary>
		///  Does the sector belong to the current presenter item document?
		/// </summary>
		/// <param name="presenterItemSector"></param>
		/// <returns></returns>
		protected bool SectorIsPartOfCurrentDocument(IPresenterItemSector presenterItemSector)
		{
			// Ownership is decided by MatchId alone, so a sector with the same MatchId counts as
			// part of the document even if it is a different object.
			return presenterItemSector != null
				&& presenterItemSector.ContentReference != null
				&& PresenterItemDocument != null
				&& PresenterItemDocument.ContentReference.MatchId == presenterItemSector.ContentReference.MatchId;
		}

		/// <summary>
		/// Does the section belong to the current presenter item document?
		/// </summary>
		/// <param name="presenterItemSection"></param>
		/// <returns></returns>
		protected bool SectionIsPartOfCurrentDocument(IPresenterItemSection presenterItemSection)
		{
			return presenterItemSection != null
				&& presenterItemSection.ContentReference != null
				&& PresenterItemDocument != null
				&& PresenterItemDocument.ContentReference.MatchId == presenterItemSection.ContentReference.MatchId;
		}
					
		/// <summary>
		/// Opens the document in the player after setting the original view box from the first
		/// section's view 0 and hiding every drawing document. If any step throws, the player is
		/// closed, the library cleaner is flagged to run, and the error is reported instead of
		/// rethrown.
		/// </summary>
		protected virtual void OpenDocumentInternal(IPresenterItemDocument presenterItemDocument, DCPReference initContentReference, IPresenterItemSector initSector, IPresenterItemChannel channel, PlayModeEnum playMode)
		{
			try
			{
				// Clear the special sector from any previous presentation
				VideoPlayerViewModel.ClearSpecialSector();

				if (presenterItemDocument.SectionList.Count > 0)
				{
					IPresenterItemSection presenterItemSection = presenterItemDocument.SectionList[0];
					IDocument drawingDocument = presenterItemSection.GetViewDrawingDocument(0);
					Rect2 documentViewBox = new Rect2(false);
					if (drawingDocument != null)
						documentViewBox = drawingDocument.ViewBox;

					// When the drawing document has no valid view box, one is computed from the
					// media properties and stored back into it, so later opens reuse that value.
					if (!documentViewBox.IsValid)
					{
						documentViewBox = ViewBoxHelper.ComputeViewBoxFromMediaProperties(presenterItemSection.MediaProperties);
						if (drawingDocument != null)
							drawingDocument.ViewBox = documentViewBox;
					}

					VideoPlayerViewModel.ViewBoxManager.OriginalViewBox = documentViewBox;
				}
				// reset the visibility flags of drawing documents
				foreach (IPresenterItemSection presenterItemSection in presenterItemDocument.SectionList)
				{
					foreach (var kvp in presenterItemSection.SectionViewMap)
					{
						var viewIndex = kvp.Key;
						IDocument drawingDocument = presenterItemSection.GetViewDrawingDocument(viewIndex);
						if (drawingDocument != null)
							drawingDocument.IsVisible = false;
					}

					foreach (IPresenterItemSector presenterItemSector in presenterItemSection.SectorList)
					{
						foreach (var viewIndex in presenterItemSector.ViewIndices)
						{
							IDocument drawingDocument = presenterItemSector.GetViewDrawingDocument(viewIndex);
							if(drawingDocument != null)
								drawingDocument.IsVisible = false;
						}
					}
				}

				VideoPlayerViewModel.OpenDocument(presenterItemDocument, initContentReference, playMode);
			}
			catch (Exception ex)
			{
				VideoPlayerViewModel.CloseDocument();
				// MustRunLibraryCleaner is set even when no SystemUIHandler is present to report
				// the error.
				m_taggerSettings.MustRunLibraryCleaner = true;

				if (SystemUIHandler != null)
				{
					SystemUIHandler.ReportException(new Exception(GetResourceString("IDS_REOPEN_EXPRESS_TO_FIX_CORRUPTED_VIDEO"), ex));
				}
			}
		}

		/// <summary>
		/// Gets the drawing document of the given view, creating an empty one if none exists
		/// </summary>
		/// <param name="docOwner"></param>
		/// <param name="viewIndex"></param>
		/// <returns>The drawing document, or null if the view index is invalid</returns>
		protected IDocument CreateViewDrawingDocumentIfRequired(IMultiViewDrawingDocumentOwner docOwner, int viewIndex)
		{
			// Returns null for a negative index. Otherwise it makes sure the owner has a drawing
			// for that view, building the empty one against the owner's section: the owner itself,
			// then a sector's parent section, then the first section of the current document.
			if (viewIndex < 0)
			{
				Trace.Fail("Invalid view index.");
				return null;
			}

			// get the document from the owner
			IDocument drawingDocument = docOwner.GetViewDrawingDocument(viewIndex);
			// Add an empty one if none exists
			if (drawingDocument == null)
			{
				IPresenterItemSection
					presenterItemSection = docOwner as IPresenterItemSection;

				if (presenterItemSection == null)
				{
					Trace.Assert(false);
					var segment = docOwner as IPresenterItemSector;
					if (segment != null)
					{
						presenterItemSection = segment.ParentSection;
					}
				}

				if (presenterItemSection == null)
				{
					Trace.Assert(false);
					// use the currently open document's first section as sensible default
					presenterItemSection = m_currentPresenterItemDocument.SectionList[0];
				}

				drawingDocument = ViewModel.Tagger.TaggingViewModel.CreateEmptyDrawingDocument(presenterItemSection, viewIndex);
				docOwner.SetViewDrawingDocument(viewIndex, drawingDocument);
			}
			return drawingDocument;
		}

		/// <summary>
		/// Selects the "visible" drawing document of the source and make all others invisible.
		/// </summary>
		/// <param name="docOwner"></param>
		/// <param name="viewIndex"></param>
		protected void SetDrawingDocument(IMultiViewDrawingDocumentOwner docOwner, int viewIndex)
		{
			// first: make old drawing document invisible if other
			if (m_visibleDrawingDocumentOwner != null && docOwner != m_visibleDrawingDocumentOwner)
			{
				foreach (var viewIndex2 in m_visibleDrawingDocumentOwner.ViewIndices)
				{
					IDocument drawingDocument2 = m_visibleDrawingDocumentOwner.GetViewDrawingDocument(viewIndex2);
					if (drawingDocument2 != null)
						drawingDocument2.IsVisible = false;
				}
			}

			if (docOwner != null)
			{
				// The document is created before m_visibleDrawingDocumentOwner is updated, so the
				// view being shown has a drawing that the loop below can make visible.
				if (viewIndex >= 0)
					CreateViewDrawingDocumentIfRequired(docOwner, viewIndex);
				else
					Trace.Fail("Invalid view index.");
			}

			m_visibleDrawingDocumentOwner = docOwner;

			// second: make drawing documents of new owner document visible
			if (m_visibleDrawingDocumentOwner != null)
			{
				foreach (var viewIndex2 in m_visibleDrawingDocumentOwner.ViewIndices)
				{
					IDocument
						drawingDocument = m_visibleDrawingDocumentOwner.GetViewDrawingDocument(viewIndex2);
					if (drawingDocument != null)
						drawingDocument.IsVisible = true;
				}
			}
		}
		/// <summary>
		/// Get the enabled view index of the given section. 
		/// Currently always uses the first view of a section but should be "extendable" to support multiple views per section and enabling filters for views, similar to sectors.
		/// </summary>
		/// <param name="section">has to be a sibling of the current specialsector!</param>
		/// <returns>View index or -1 if not found</returns>
		protected int GetEnabledViewIndex(IPresenterItemSection section)
		{
			return m_documentPlayerViewModel.GetEnabledViewIndex(section);
		}
		private void UpdatePlaybackMode()
		{
			// The playback mode maps to PauseOnKeyPosition. The player's PropertyChanged handler
			// maps PauseOnNextSector and PauseOnNextSectionOrSector back to true when saving the settings.
			m_documentPlayerViewModel.PlaybackMode = m_pauseOnKeyPosition ? PlaybackModeEnum.PauseOnNextSector : PlaybackModeEnum.Normal;
		}


		private void UpdateKeepPositionSelected()
		{
			m_documentPlayerViewModel.KeepSpecialSector = KeepKeyPositionSelectedOnPlay;
		}

		protected void GotoSector(IPresenterItemSector presenterItemSector, PlayModeEnum playMode)
		{
			// In single-sector mode the sector is played on its own instead of being located in
			// the full document timeline.
			if (UseSingleSectorMode)
			{
				VideoPlayerViewModel.SetSingleSector(presenterItemSector, playMode);
				return;
			}

			VideoPlayerViewModel.GotoSector(presenterItemSector, playMode);
		}

		/// <summary>
		/// Handles the SingleSectionChange event
		/// </summary>
		protected virtual void HandleSingleSectionChanged()
		{
			IPresenterItemSection currentSection = VideoPlayerViewModel.CurrentSection;
			int viewIndex = GetEnabledViewIndex(currentSection);
			SetDrawingDocument(currentSection, viewIndex);
		}

		protected virtual void HandleSpecialSectorChanged(IPresenterItemSector specialSector)
		{
			// With no special sector, view 0 is passed and docOwner is null, so this only hides
			// the previous owner's drawings.
			int viewIndex = specialSector == null ? 0 : GetEnabledViewIndex(specialSector.ParentSection);
			SetDrawingDocument(specialSector, viewIndex);
		}

		protected virtual void HandleSpecialSectionChanged(IPresenterItemSection spectialSection)
		{
		}

		protected void NotifyMedialessDocumentOpened()
		{
			if (MedialessDocumentOpened != null)
				MedialessDocumentOpened(this.PresenterItemDocument);
		}

		/// <summary>
		/// Sets the current document and unregisters/registers the new current document to the playlist events
		/// </summary>
		/// <param name="presenterItemDocument"></param>
		protected void SetDocument(IPresenterItemDocument presenterItemDocument)
		{
			// Handlers are detached from the previous document before the field is replaced.
			// Without this, a discarded playlist would keep raising Grown and GrowFailed into this
			// view model. Passing null only detaches.
			ISmartPlaylist playlist = m_currentPresenterItemDocument as ISmartPlaylist;
			if (playlist != null)
			{
				playlist.Grown -= Playlist_Grown;
				playlist.GrowFailed -= Playlist_GrowFailed;
			}

			m_currentPresenterItemDocument = presenterItemDocument;

			playlist = m_currentPresenterItemDocument as ISmartPlaylist;
			if (playlist != null)
			{
				playlist.Grown += Playlist_Grown;
				playlist.GrowFailed += Playlist_GrowFailed;
			}
		}

		/// <summary>
		/// Notification of a successful playlist grow
		/// </summary>
		/// <param name="playlist">The playlist</param>
		/// <param name="newSections">List of new sections</param>
		/// <param name="position">Position of new sections</param>
		protected virtual void Playlist_Grown(ISmartPlaylist playlist, List<IPlaylistSection> newSections, PlaylistGrowPosition position)
		{
		}

		/// <summary>
		/// Notification of a playlist grow attempt that failed.
		/// </summary>
		/// <param name="playlist">The playlist</param>
		protected virtual void Playlist_GrowFailed(ISmartPlaylist playlist)
		{
		}

		/// <summary>
		/// Statically adds a new scene
		/// </summary>
		/// <param name="match">the parent match</param>
		/// <param name="clipPath">the clip to add as a new scene</param>
		/// <param name="videoComponentFactory">The video component factory</param>
		/// <returns>true on success, false otherwise</returns>
		public static bool StaticAddScene(IPresenterItemMatch match, string clipPath, IVideoComponentFactory videoComponentFactory)
		{
			// These checks come before DoStaticAddScene because it dereferences
			// match.PresenterContext and builds a Uri from clipPath without checking either.
			Renmevik.Common.Guard.ArgumentNullOrEmpty("clipPath", clipPath);
			Renmevik.Common.Guard.ArgumentNull("match", match);
			Renmevik.Common.Guard.ArgumentNull("match.PresenterContext", match.PresenterContext);
			Renmevik.Common.Guard.ArgumentNull("videoComponentFactory", videoComponentFactory);
			return DoStaticAddScene(match, clipPath, videoComponentFactory);
		}

		/// <summary>
		/// Does the work of StaticAddScene without the argument checks, so callers must pass a
		/// non-null match with a PresenterContext and a non-empty clipPath. Returns false, and
		/// writes nothing to the DB, when the file is missing or its media properties cannot be
		/// read.
		/// </summary>
		protected static bool DoStaticAddScene(IPresenterItemMatch match, string clipPath, IVideoComponentFactory videoComponentFactory)
		{
			// create the media info for this source
			IMediaInfo mediaInfo = match.PresenterContext.MediaManager.CreateMediaInfo(new Uri(clipPath));
			mediaInfo.Init(null);

			if (!mediaInfo.FileExists)
			{
				// we cannot find the file
				return false;
			}

			// create the scene
			IPresenterItemScene scene = match.PresenterContext.GlobalCacheManager.PresenterItemFactory.CreateTempScene(true);

			if (!string.IsNullOrEmpty(match.Name))
			{
				// the scene's initial default name will be overriden if we have a name in the match
				// it can be the case if we created the match
				scene.Name = match.Name;
			}

			// add it to the parent match
			match.AddScene(scene);

			using (IMediaPropertiesRetriever retriever = videoComponentFactory.CreateMediaPropertiesRetriever())
			{
				MediaProperties mp = null;

				try
				{
					mp = retriever.GetMediaProperties(clipPath);
				}
				catch (MediaFailedException mfe)
				{
					switch (mfe.ErrorType)
					{
						case MediaFailedErrorType.OpenAndGetMediaPropertyFailed:
							// no Decoder or missing Competence Package for this file: isok for AddClips, TakeScreen will fail later on
							break;
						default:
							break;
					}
				}
				catch (MediaComponentException)
				{
				}

				// Both MediaFailedException and MediaComponentException are swallowed above, so a
				// null mp is the only sign that reading the properties failed.
				if (null == mp)
				{
					//mp not read from file: couldn't extract media properties
					return false;
				}

				// create the device track
				scene.AddDeviceTrack(mediaInfo, mp);

				// set the thumbnail
				using (IPresenterItemThumbnailCreator thumbnailCreator = videoComponentFactory.CreatePresenterItemThumbnailCreator())
				{
					// The thumbnail file name includes the scene id, so each scene under the same
					// MediaRootDir gets its own file instead of overwriting another.
					ThumbnailDescriptor thumbnailDescriptor = new ThumbnailDescriptor()
					{
						MaxSize = 1280, //<-- this is enough in 99.9% of cases
						DestPath = new Uri(Path.Combine(scene.MediaRootDir, "SceneThumbnail" + scene.Id + ".jpg"))
					};

					// create a thumbnail
					thumbnailCreator.CreateThumbnail(scene, thumbnailDescriptor);
				}
			}

			// let presenter item handle this
			match.UpdateDB(PresenterItemPropertyEnum.MatchAll);

			return true;
		}

		/// <summary>
		/// Event handler for notifying the video player transport state changes
		/// </summary>
		protected virtual void OnVideoPlayerTransportStateChanged(object sender, VideoEventArgs e)
		{
		}

		/// <summary>
		/// Event handler for GotoPrevSectorCommand CanExecute changes
		/// </summary>
		private void GotoPrevSectorCommand_CanExecuteChanged(object sender, EventArgs e)
		{
			RaiseCanExecuteChanged(PresentPreviousSectorCommand);
		}

		/// <summary>
		/// Event handler for GotoNextSectorCommand CanExecute changes
		/// </summary>
		private void GotoNextSectorCommand_CanExecuteChanged(object sender, EventArgs e)
		{
			RaiseCanExecuteChanged(PresentNextSectorCommand);
		}

		/// <summary>
		/// Event handler for MatchPlayerViewModel PropertyChanged
		/// </summary>
		private void m_documentPlayerViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// The property-changed handler saves PlaybackRate and the pause flag back to the
			// tagger settings when present, so they persist across sessions.
			if (BindableObject.IsProperty(sender, e, "SpecialSector"))
			{
				HandleSpecialSectorChanged(m_documentPlayerViewModel.SpecialSector);
				RaisePropertyChanged("IsEditing");
			}
			else if( BindableObject.IsProperty(sender, e, "CurrentSection"))
			{
				// nothing to do
			}
			else  if (BindableObject.IsProperty(sender, e, "VideoPosition"))
			{
				RaisePropertyChanged("IsEditing");
			}

			// Save playback settings					
			else if (BindableObject.IsProperty(sender, e, "PlaybackRate"))
			{
				if (m_taggerSettings != null)
				{
					m_taggerSettings.PlaybackRate = m_documentPlayerViewModel.PlaybackRate;
				}
			}
			else if (BindableObject.IsProperty(sender, e, "PlaybackMode"))
			{
				if (m_taggerSettings != null)
				{
					m_taggerSettings.PauseOnKeyPosition = m_documentPlayerViewModel.PlaybackMode == PlaybackModeEnum.PauseOnNextSector || m_documentPlayerViewModel.PlaybackMode == PlaybackModeEnum.PauseOnNextSectionOrSector;
				}
			}
		}

		/// <summary>
		/// Event handler for TaggingViewModel SegmentUpdated event
		/// </summary>
		protected virtual void TaggingViewModel_SegmentUpdated(object sender, SegmentUpdatedEventArgs e)
		{
		}

		/// <summary>
		/// Event handler for TaggingViewModel SegmentCreated event
		/// </summary>
		protected virtual void TaggingViewModel_SegmentCreated(object sender, SegmentCreatedEventArgs e)
		{
			// Only segments whose duration is zero are presented as soon as they are created.
			if (!e.Segment.IsDurationNotZero)
			{
				// present the segment
				PresentSector(e.Segment, PlayModeEnum.PlayUntilEnd);
			}			
		}

		/// <summary>
		/// Event handler for TaggingViewModel SegmentsCreated event
		/// </summary>
		protected virtual void TaggingViewModel_SegmentsCreated(object sender, SegmentsCreatedEventArgs e)
		{
		}

		protected virtual void TaggingViewModel_SegmentImageCreationStarted(object sender, SegmentImageEventArgs e)
		{ }

		protected virtual void TaggingViewModel_SegmentImageCreationFinished(object sender, SegmentImageEventArgs e)
		{ }
		#endregion // Protected methods

		#region command bindings

		/// <summary>
		/// Event handler for present match command
		/// </summary>
		void PresentDocument_Execute(object sender, ExecutedRoutedEventArgs e)
		{
			// A missing or wrong parameter throws instead of being ignored. This applies to
			// CanExecute queries too.
			PresentCommandParameter parameter = e.Parameter as PresentCommandParameter;
			if (parameter == null)
				throw new NotSupportedException();
			PresentDocument(parameter.PlayMode);
			e.Handled = true;
		}

		void PresentDocument_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			PresentCommandParameter parameter = e.Parameter as PresentCommandParameter;
			if (parameter == null)
				throw new NotSupportedException();
			e.CanExecute = (PresenterItemDocument != null);
		}

		/// <summary>
		/// Event handler for present scene command
		/// </summary>
		void PresentSection_Execute(object sender, ExecutedRoutedEventArgs e)
		{
			PresentCommandParameter parameter = e.Parameter as PresentCommandParameter;
			if (parameter == null)
				throw new NotSupportedException();
			PresentSection(parameter.PresenterItem as IPresenterItemSection, parameter.PlayMode);
			e.Handled = true;
		}

		void PresentSection_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			PresentCommandParameter parameter = e.Parameter as PresentCommandParameter;
			if (parameter == null)
				throw new NotSupportedException();
			e.CanExecute = CanPresentSection(parameter.PresenterItem as IPresenterItemSection, parameter.PlayMode);
		}

		/// <summary>
		/// Event handler for present sector command
		/// </summary>
		void PresentSector_Execute(object sender, ExecutedRoutedEventArgs e)
		{
			PresentCommandParameter parameter = e.Parameter as PresentCommandParameter;
			if (parameter == null)
				throw new NotSupportedException();
			PresentSector(parameter.PresenterItem as IPresenterItemSector, parameter.PlayMode);
			e.Handled = true;
		}

		void PresentSector_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			PresentCommandParameter parameter = e.Parameter as PresentCommandParameter;
			if (parameter == null)
				throw new NotSupportedException();
			e.CanExecute = CanPresentSector(parameter.PresenterItem as IPresenterItemSector, parameter.PlayMode);
		}

		void Stop_Execute(object sender, ExecutedRoutedEventArgs e)
		{
			Stop();
			e.Handled = true;
		}

		void Stop_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = CanStop();
		}

		/// <summary>
		/// Event handler for delete sector command
		/// </summary>
		void DeleteSector_Execute(object sender, ExecutedRoutedEventArgs e)
		{
			DeleteSector(e.Parameter as IPresenterItemSector);
			e.Handled = true;
		}

		void DeleteSector_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = CanDeleteSector(e.Parameter as IPresenterItemSector);
		}

		/// <summary>
		/// Handles play/stop commentary import player command
		/// </summary>
		void ToggleAudioPlayStop_Execute(object sender, ExecutedRoutedEventArgs e)
		{
			ToggleAudioPlayStop(e.Parameter as IPresenterItemSector);
			e.Handled = true;
		}

		void ToggleAudioPlayStop_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = CanToggleAudioPlayStop(e.Parameter as IPresenterItemSector);
		}

		/// <summary>
		/// Event handler for present next sector command
		/// </summary>
		void PresentNextSector_Execute(object sender, ExecutedRoutedEventArgs e)
		{
			PresentCommandParameter parameter = e.Parameter as PresentCommandParameter;
			if (parameter == null)
				throw new NotSupportedException();

			PresentNextSector(parameter.PlayMode, parameter.EventsOnly);
			e.Handled = true;
		}

		void PresentNextSector_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			PresentCommandParameter parameter = e.Parameter as PresentCommandParameter;
			if (parameter == null)
				throw new NotSupportedException();

			e.CanExecute = CanPresentNextSector(parameter.PlayMode, parameter.EventsOnly);
		}

		/// <summary>
		/// Event handler for present previous sector command
		/// </summary>
		void PresentPreviousSector_Execute(object sender, ExecutedRoutedEventArgs e)
		{
			PresentCommandParameter parameter = e.Parameter as PresentCommandParameter;
			if (parameter == null)
				throw new NotSupportedException();

			PresentPreviousSector(parameter.PlayMode, parameter.EventsOnly);
			e.Handled = true;
		}

		void PresentPreviousSector_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			PresentCommandParameter parameter = e.Parameter as PresentCommandParameter;
			if (parameter == null)
				throw new NotSupportedException();

			e.CanExecute = CanPresentPreviousSector(parameter.PlayMode, parameter.EventsOnly);
		}

		private void InitCommandBindings()
		{
			// Add local command binding for tagger related commands, applying to parts of the user interface specific to this view model instance
			// These bindings override the global command bindings specified in the PresenterCommandLib (and MediaComponentViewModel for the player commands).
			// List only player and presenter commands that are relevant for the tagger/document presentation here:

			// player
			AddLocalCommandBinding(PresenterCommands.PresentMatchCommand, PresentDocument_Execute, PresentDocument_CanExecute);
			AddLocalCommandBinding(PresenterCommands.PresentSceneCommand, PresentSection_Execute, PresentSection_CanExecute);
			AddLocalCommandBinding(PresenterCommands.PresentSegmentCommand, PresentSector_Execute, PresentSector_CanExecute);
			AddLocalCommandBinding(PresenterCommands.PresentNextSegmentCommand, PresentNextSector_Execute, PresentNextSector_CanExecute);
			AddLocalCommandBinding(PresenterCommands.PresentPreviousSegmentCommand, PresentPreviousSector_Execute, PresentPreviousSector_CanExecute);
			AddLocalCommandBinding(PresenterCommands.DeleteSegmentCommand, DeleteSector_Execute, DeleteSector_CanExecute);
			AddLocalCommandBinding(PlayerCommands.ToggleAudioPlayStopCommand, ToggleAudioPlayStop_Execute, ToggleAudioPlayStop_CanExecute);
			AddLocalCommandBinding(PlayerCommands.StopCommand, Stop_Execute, Stop_CanExecute);

			// Add global command binding for tagger commands that shall work globally in the application (regardless of local focus):
			// List only player and presenter commands that are relevant for the tagger/document presentation here:

			// player
			AddGlobalCommandBinding(PresenterCommands.PresentSegmentCommand, PresentSector_Execute, PresentSector_CanExecute);
			AddGlobalCommandBinding(PresenterCommands.PresentNextSegmentCommand, PresentNextSector_Execute, PresentNextSector_CanExecute);
			AddGlobalCommandBinding(PresenterCommands.PresentPreviousSegmentCommand, PresentPreviousSector_Execute, PresentPreviousSector_CanExecute);
			AddGlobalCommandBinding(PresenterCommands.DeleteSegmentCommand, DeleteSector_Execute, DeleteSector_CanExecute);
			AddGlobalCommandBinding(PlayerCommands.ToggleAudioPlayStopCommand, ToggleAudioPlayStop_Execute, ToggleAudioPlayStop_CanExecute);
			AddGlobalCommandBinding(PlayerCommands.StopCommand, Stop_Execute, Stop_CanExecute);
		}

		#endregion // command bindings

		/// <summary>
		/// Retrieves the resource string with the given id
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		protected string GetResourceString(string id)
		{
			if (m_taggerViewModelStringProvider != null)
			{
				return m_taggerViewModelStringProvider.GetResourceString(id);
			}
			// This throws instead of returning null, so the string provider must be set in the
			// configuration before any error is reported.
			throw new Exception("m_taggerViewModelStringProvider == null");
		}
	}
}
