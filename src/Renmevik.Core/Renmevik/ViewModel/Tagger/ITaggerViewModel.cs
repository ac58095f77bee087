/*
 * Declares the main tagger view model. It extends the shared tagger base with commands for key
 * position editing, the editor pane, presentation mode and the presenter item info editor. It
 * exposes child view models for navigation, presentation, layout, playback controls, item info and
 * video composition; only layout and composition have setters, so they can be replaced from
 * outside. IsReady, IsDocumentLoaded, IsBusy and IsGrowingDocument have no setters and report
 * state. SetBufferSource takes a media buffer source, AddEvent builds a segment from an event
 * button, and two events report editor open requests and stillshots taken.
 */
using System;
using Renmevik.ViewModel.Player;
namespace Renmevik.ViewModel.Tagger
{
	/// <summary>
	/// ITaggerViewModelBase already inherits IMainViewModel and the other interfaces listed here,
	/// so repeating them adds no members for implementers.
	/// </summary>
	public interface ITaggerViewModel : ITaggerViewModelBase, IMainViewModel, IViewModelBase, Renmevik.Windows.Input.ICommandBinding, System.ComponentModel.INotifyPropertyChanged, System.IDisposable
	{
		System.Windows.Input.ICommand EnterEditKeyPositionCommand
		{
			get;
		}
		System.Windows.Input.ICommand ToggleEditorPaneCommand
		{
			get;
		}
		System.Windows.Input.ICommand HideEditorPaneCommand
		{
			get;
		}
		System.Windows.Input.ICommand TogglePresentationModeCommand
		{
			get;
		}
		System.Windows.Input.ICommand OpenPresenterItemInfoEditorCommand
		{
			get;
		}
		System.Windows.Input.ICommand ClosePresenterItemInfoEditorCommand
		{
			get;
		}
		IPresenterItemNavigatorViewModel PresenterItemNavigatorViewModel
		{
			get;
		}
		IPresenterItemEditorPageControlViewModel PresenterItemInfoEditorPagesViewModel
		{
			get;
		}
		IPresentationViewModel PresentationViewModel
		{
			get;
		}
		ITaggerLayoutViewModel TaggerLayoutViewModel
		{
			get;
			set;
		}
		IPlaybackControlsViewModel PlaybackControlsViewModel
		{
			get;
		}
		IPresenterItemInfoViewModel PresenterItemInfoViewModel
		{
			get;
		}
		IVideoCompositionViewModel VideoCompositionViewModel
		{
			get;
			set;
		}
		Renmevik.Model.Presenter.IPresenterItemDocument LastDocument
		{
			get;
			set;
		}
		bool IsLiveReplay
		{
			get;
			set;
		}
		bool IsSmallDevice
		{
			get;
			set;
		}
		bool IsDeviceLandscape
		{
			get;
			set;
		}
		TaggerMode TaggerMode
		{
			get;
			set;
		}
		EditTarget DrawingTarget
		{
			get;
			set;
		}
		bool IsInSectorEditMode
		{
			get;
			set;
		}
		bool IsInSplitScreenMode
		{
			get;
			set;
		}
		bool PresentationMode
		{
			get;
			set;
		}
		bool EditorPaneVisible
		{
			get;
			set;
		}
		string SpecialSectorDeltaTime
		{
			get;
		}
		bool IsDrawingEditingSupported
		{
			get;
		}
		bool IsPlayOptionsVisible
		{
			get;
			set;
		}
		bool IsPresenterItemInfoEditorVisible
		{
			get;
			set;
		}
		bool IsTextPropertyEditorVisible
		{
			get;
			set;
		}
		bool IsMatchNavigatorVisible
		{
			get;
		}
		bool IsFullView
		{
			get;
			set;
		}
		bool IsNavigationBarVisible
		{
			get;
		}
		bool IsReady
		{
			get;
		}
		bool IsDocumentLoaded
		{
			get;
		}
		bool IsBusy
		{
			get;
		}
		bool IsGrowingDocument
		{
			get;
		}

		event OpenPresenterItemInfoEditorRequestedHandler OpenPresenterItemInfoEditorRequested;

		event StillshotTakenHandler StillshotTaken;

		void SetBufferSource(Renmevik.Component.Media.IMediaBufferSource bufferSource);
		Renmevik.Model.Presenter.IPresenterItemSegment AddEvent(EventButton eventDescription);
		/// <summary>
		/// PropertyToEditEnum selects which property, Name or Description, the string value applies
		/// to.
		/// </summary>
		void UpdatePresenterItemProperty(Renmevik.Model.Presenter.IPresenterItem presenterItem, PropertyToEditEnum propertyToEdit, string value);
		void TryToggleFullView();
	}
}
