/*
 * Declares the contract that a video player view model exposes to its UI, plus the enums and
 * delegates that contract uses. Each of the twelve commands has a `Can...` property with the same
 * stem (for example `TogglePlayPauseCommand` and `CanTogglePlayPause`), so a binding can pair a
 * button with its enabled state. Positions appear in three forms: absolute `long` values, composer
 * positions spanning all sections, and `double` relative positions. Methods that move through
 * sections or sectors take a `PlayModeEnum` to choose the transport state afterwards. Because the
 * interface extends `INotifyPropertyChanged`, bound views can observe its properties, and
 * `IDisposable` gives implementers a release point.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows.Input;

using Renmevik.Common;
using Renmevik.Model.Session;
using Renmevik.Model.Presenter;
using Renmevik.Library.Base;
using Renmevik.Component;
using Renmevik.Component.Media;



namespace Renmevik.ViewModel.Media
{
	#region IVideoPlayerViewModel interface

	/// <summary>
	/// ViewModel for the VideoPlayer UserControl.
	/// </summary>
	public interface IVideoPlayerViewModel : IDisposable, INotifyPropertyChanged, IActivatableViewModel, IEditableViewModel, IPlaybackStateViewModel, IServiceViewModel, ISectorNavigationFilter, ICompositionView, IDocumentLocking
	{
		#region Commands

		ICommand TogglePlayPauseCommand { get; }

		ICommand StopCommand { get; }

		ICommand StepPrevFrameCommand { get; }

		ICommand StepNextFrameCommand { get; }

		ICommand GotoFirstSectionCommand { get; }

		ICommand GotoPrevSectionCommand { get; }

		ICommand GotoNextSectionCommand { get; }

		ICommand GotoPrevSectorCommand { get; }

		ICommand GotoNextSectorCommand { get; }

		ICommand ToggleMultiPlayCommand { get; }

		ICommand ToggleMuteCommand { get; }

		ICommand SetVideoPositionCommand { get; }

		#endregion

		#region Properties

		IPresenterItemDocument Document { get; }

		IPresenterItemSection CurrentSection { get; }

		IPresenterItemSector SpecialSector { get; }

		IPresenterItemSector SingleSector { get; }

		int CurrentSectionIndex { get; }
		
		int CurrentTimelineSectionIndex { get; }

		void SetSpecialSector(IPresenterItemSector sector, bool bResetPlayRange, bool bSetPlayRange);

		void ClearSpecialSector();

		bool KeepSpecialSector { get; set; }

		bool KeepSpecialSectorWhenJogging { get; set; }

		bool KeepSpecialSectorWhenAddingSector { get; set; }

		PlaybackModeEnum PlaybackMode { get; set; }

		long SectorPauseDuration { get; set; }

		bool AutoHighlightSectionFromVideoPosition { get; set; }

		bool AutoHighlightSectorFromVideoPosition { get; set; }

		bool HasEmbeddedMatchPanel { get; set; }

		bool IsEmbeddedMatchPanelVisible { get; set; }

		bool IsDimmed { get; set; }

		bool IsPlaybackControllerVisible { get; set; }

		bool IsSectorDrawingVisible { get; }

		/// <summary>
		/// An `ObservableCollection` raises collection-changed notifications on add, remove and
		/// reset, so a timeline view bound to it follows changes to the section list without being
		/// rebuilt by hand.
		/// </summary>
		ObservableCollection<ITimelineSectionViewModel> TimelineSectionViewModelList { get; }

		ISectorTimelineViewModel SectorTimelineViewModel { get; }

		IVideoPlayerInterfaceProvider VideoPlayerInterfaceProvider { get; }

		bool IsDocumentLoaded { get; }

		string ErrorMessage { get; set; }

		long VideoDuration { get; }

		long CompositionDuration { get; }

		long SectionDuration { get; }

		long DisplayedVideoPosition { get; }

		long DisplayedDuration { get; }

		double RelativeVideoPosition { get; set; }

		double RelativeVideoPositionInCurrentSection { get; set; }

		double RelativeVideoDuration { get; }

		double VideoAspectRatio { get; }

		bool IsVideoLandscape { get; }

		double VideoOrientation { get; }

		double PlaybackRate { get; set; }

		double BufferingProgress { get; }

		bool IsBuffering { get; }

		bool IsStreaming { get; }

		bool IsProgressiveDownload { get; }

		bool IsLiveReplay { get; set; }

		long LiveOffset { get; set; }

		long LiveOffsetTolerance { get; set; }

		bool IsLive { get; }

		bool IsBusy { get; }

		bool IsJogging { get; set; }

		bool IsSingleSectionMode { get; }

		bool IsSingleSectorMode { get; }

		bool MustForceSingleSectorMode { get; set; }

		int MultiPlayState { get; }

		bool IsMultiPlay { get; set; }

		bool IsSectorMultiPlayEnabled { get; set; }

		bool CanMultiPlay { get; }

		bool HasSectorTooltip { get; }

		bool IsSectorTimelineMorphingPending { get; set; }

		bool IsSingleSectorToFullDocumentMorphingPending { get; set; }

		bool AutoPlayOnOpenDocument { get; set; }

		bool PauseOnGotoFirstSection { get; set; }

		bool PauseOnSectionNavigation { get; set; }

		bool PauseOnSectorNavigation { get; set; }

		bool PauseOnLastSectionCueOutReached { get; set; }

		bool IsResetPlayRangeOnPlayEnabled { get; set; }

		bool MustConstrainVideoPositionToPlayRangeOnPlay { get; set; }

		bool MustConstrainSingleSectorNavigationToSingleSection { get; set; }

		bool MustShowTemporarySectorDrawingOnPlaySector { get; set; }

		bool CanTogglePlayPause { get; }

		bool CanStop { get; }

		bool CanStepPrevFrame { get; }

		bool CanStepNextFrame { get; }

		bool CanGotoFirstSection { get; }

		bool CanGotoPrevSection { get; }

		bool CanGotoNextSection { get; }

		bool CanGotoPrevSector { get; }

		bool CanGotoNextSector { get; }

		bool CanToggleMultiPlay { get; }

		bool CanToggleMute { get; }

		bool CanSetVideoPosition { get; }

		bool IsFullscreenTimelineHidingEnabled { get; set; }

		bool IsFullscreenTimelineVisible { get; set; }

		bool IsVideoElementFullscreen { get; }

		int PositioningDelayMS { get; }

		#endregion

		#region Events

		event VideoPlayerErrorHandler ErrorOccurred;

		event CueOutReachedHandler LastSectionCueOutReached;

		event CueOutReachedHandler SingleSectorCueOutReached;

		event CueOutReachedHandler SingleSectionCueOutReached;

		event CueOutReachedHandler CurrentSectorCueOutReached;

		event PlayToSectorReachedHandler PlayToSectorReached;

		event VideoElementFullscreenChangedHandler VideoElementFullscreenChanged;

		#endregion

		#region Methods

		/// <summary>
		/// Takes the document, a `DCPReference` for the initial content and a `PlayModeEnum` that
		/// sets the transport state once the document is open; `CloseDocument` is its counterpart.
		/// </summary>
		void OpenDocument(IPresenterItemDocument document, DCPReference initContentReference, PlayModeEnum playMode);

		void CloseDocument();

		void Play();

		void Pause();

		void TogglePlayPause();

		void Stop();

		void StepPrevFrame();

		void StepNextFrame();

		void StepFrames(int nFrames);

		/// <summary>
		/// Same as the one-argument overload, with an explicit `PositioningMode` added.
		/// </summary>
		void StepFrames(int nFrames, PositioningMode positioningMode);

		void JumpInCurrentSection(long delta, long minOffsetFromDuration, PlayModeEnum playMode);

		void GotoFirstSection();

		void GotoPrevSection();

		void GotoNextSection();

		void GotoPrevSector();

		void GotoNextSector();

		void SetSingleSection(IPresenterItemSection singleSection, PlayModeEnum playMode);

		void SetSingleSector(IPresenterItemSector singleSector, PlayModeEnum playMode);

		void LeaveSingleSector();

		bool GotoSection(IPresenterItemSection section, PlayModeEnum playMode);

		bool GotoSector(IPresenterItemSector sector, PlayModeEnum playMode);

		bool GotoSector(IPresenterItemSector sector, PlayModeEnum playMode, bool bSetPosition);

		/// <summary>
		/// The `GotoSector` overloads form a chain: each one adds a flag to the previous signature.
		/// All of them report their outcome as a `bool`.
		/// </summary>
		bool GotoSector(IPresenterItemSector sector, PlayModeEnum playMode, bool bSetPosition, bool bIncrementSectorViewCount);

		/// <summary>
		/// Both arguments are relative (`double`) values, and the result is a sector rather than a
		/// position. `TryGotoSector` takes the same pair and returns a `bool` instead.
		/// </summary>
		IPresenterItemSector GetClosestSector(double relativeVideoPosition, double relativeMaxDelta);

		bool TryGotoSector(double relativeVideoPosition, double relativeMaxDelta);

		/// <summary>
		/// Takes a `SetPositionPlayMode`, which is a different type from `PlayModeEnum`, so values
		/// of one cannot be passed where the other is expected without a cast.
		/// </summary>
		bool SetVideoPosition(long videoPosition, SetPositionPlayMode newPlayMode);

		bool SetVideoPosition(long videoPosition, SetPositionPlayMode newPlayMode, PositioningMode positioningMode);

		void SetComposerPosition(long composerPosition, PositioningMode positioningMode);

		/// <summary>
		/// Converts a pair of section index and position inside that section into a composer
		/// position. `GetRelativeVideoPosition` below takes the same pair and returns a relative
		/// value.
		/// </summary>
		long GetComposerPosition(int sectionIndex, long videoPositionInSection);

		void SetRelativeVideoPosition(double relativeVideoPosition, PositioningMode positioningMode);

		void SetRelativeVideoPositionInCurrentSection(double relativeVideoPosition, PositioningMode positioningMode);

		double GetRelativeVideoPosition(int sectionIndex, long videoPositionInSection);

		/// <summary>
		/// Works in the opposite direction from `GetRelativeVideoPosition`: it splits a relative
		/// position into three results, namely the section index, the relative position inside that
		/// section and the absolute position inside that section.
		/// </summary>
		void GetSectionIndexFromRelativeVideoPosition(double relativeVideoPosition, out int sectionIndex, out double relativeVideoPositionInSection, out long videoPositionInSection);

		int GetSectionIndex(IPresenterItemSection section);

		/// <summary>
		/// Overloads `GetSectionIndex` so that an index can be looked up either from a section
		/// object or from a composer position.
		/// </summary>
		int GetSectionIndex(long composerPosition);

		long GetSectionStart(int sectionIndex);

		long GetSectionEnd(int sectionIndex);

		void ToggleMultiPlay();

		void ToggleMute();

		void ResetPlayRangeOnAllSections();

		void SetPlayRange(IPresenterItemSection section, long cueIn, long cueOut);

		/// <summary>
		/// The parameters are `ref` rather than `out`, so C# requires the caller to assign both
		/// variables before the call, and the method may read those incoming values.
		/// </summary>
		void GetPlayRange(IPresenterItemSection section, ref long cueIn, ref long cueOut);

		void SetMaxViewCount(int maxViewCount);

		int[] AvailableSectionViews { get; }

		int EnabledSectionViewIndex { get; set; }

		int GetEnabledViewIndex(IPresenterItemSection section);
        void RepaintVideo();
        #endregion
    }

	/// <summary>
	/// Without explicit values the members are numbered from 0 in declaration order: `Play` is 0,
	/// `Pause` 1, `PlayRangePlay` 2, `KeepCurrentTransportState` 4, and so on up to
	/// `KeepCurrentTransportStateAndClearSelection` at 10.
	/// </summary>
	public enum PlayModeEnum
	{
		Play,
		Pause,
		PlayRangePlay,
		PlayRangePause,
		KeepCurrentTransportState,
		PlayerLogic,
		PlayIfDurationNotZero,
		PlayRangePlayIfDurationNotZero,
		PlayRangePauseIfDurationNotZero,
		PauseThenPlayDelayed,
		KeepCurrentTransportStateAndClearSelection,
		// Names the tagger (057) gives modes, as the nearest mode above.
		PlayUntilEnd = Play,
		/// <summary>
		/// An alias carries the same number as its target, so `PlayAndPause` is 2 and compares
		/// equal to `PlayRangePlay`.
		/// </summary>
		PlayAndPause = PlayRangePlay,
		Still = Pause,
		CurrentSector = KeepCurrentTransportState,
		/// <summary>
		/// `Still`, `BackAndForth`, `BackPlayToggle` and `Pause` all equal 1, so code cannot tell
		/// them apart once they are stored. A switch with both `case Pause` and `case Still` fails
		/// to compile because the labels are duplicates, and `ToString()` on 1 may return any of
		/// the four names.
		/// </summary>
		BackAndForth = Pause,
		BackPlayToggle = Pause
	}

	public delegate void PlayToSectorReachedHandler(IPresenterItemSector sector);

	/// <summary>
	/// `Normal` is 0, so `default(PlaybackModeEnum)` and an unassigned field of this type both read
	/// as `Normal`.
	/// </summary>
	public enum PlaybackModeEnum
	{
		Normal,
		PauseOnNextSector,
		PauseOnNextSectionOrSector
	}

	public delegate void ZoomRangeChangedHandler();

	/// <summary>
	/// Follows the standard sender-plus-arguments event shape, with `VideoExceptionEventArgs`
	/// carrying the error details.
	/// </summary>
	public delegate void VideoPlayerErrorHandler(object sender, VideoExceptionEventArgs e);

	/// <summary>
	/// The single `bool` reports the new fullscreen state, so handlers do not need to query the
	/// view model for it.
	/// </summary>
	public delegate void VideoElementFullscreenChangedHandler(bool isFullscreen);

	#endregion

	#region Screen recorder delegates

	/// <summary>
	/// This delegate and `RecordingStoppedHandler` have no access modifier, so they default to
	/// `internal` and cannot be used outside this assembly. `WillRecordHandler` is `public`.
	/// </summary>
	delegate void RecorderStateChangedHandler(RecorderState oldState, RecorderState newState);

	/// <summary>
	/// The `Exception` parameter carries the error, if any, that accompanied the end of recording.
	/// </summary>
	delegate void RecordingStoppedHandler(Exception error);

	public delegate void WillRecordHandler(IScreenRecorderViewModel sender);

	#endregion
}
