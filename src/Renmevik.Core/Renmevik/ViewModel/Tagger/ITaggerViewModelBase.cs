/*
 * Declares the shared contract for tagger view models. They open and close a presenter item
 * document, present the whole document, a section or a sector in a given play mode, step to the
 * next or previous sector, and play all sectors. Most present operations have a matching Can
 * method that takes the same arguments, so a command can check before it acts. The stepping and
 * play-all calls take an eventsOnly flag, and the guard must get the same value as the call it
 * guards. The tagging, drawing, video player and audio annotation child view models are exposed
 * here, and an event reports a document opened without media.
 */
using System;
namespace Renmevik.ViewModel.Tagger
{
	public interface ITaggerViewModelBase : IMainViewModel, IViewModelBase, Renmevik.Windows.Input.ICommandBinding, System.ComponentModel.INotifyPropertyChanged, System.IDisposable
	{
		System.Windows.Input.ICommand PresentDocumentCommand
		{
			get;
		}
		System.Windows.Input.ICommand PresentSectorCommand
		{
			get;
		}
		System.Windows.Input.ICommand PresentNextSectorCommand
		{
			get;
		}
		System.Windows.Input.ICommand PresentPreviousSectorCommand
		{
			get;
		}
		System.Windows.Input.ICommand DeleteSectorCommand
		{
			get;
		}
		System.Windows.Input.ICommand ToggleAudioPlayStopCommand
		{
			get;
		}
		ITaggingViewModel TaggingViewModel
		{
			get;
		}
		IDrawingViewModel DrawingViewModel
		{
			get;
		}
		Renmevik.ViewModel.Media.IVideoPlayerViewModel VideoPlayerViewModel
		{
			get;
		}
		IAudioAnnotationPlayerAndRecorderViewModel AudioAnnotationPlayerAndRecorderViewModel
		{
			get;
		}
		Renmevik.Model.Presenter.IPresenterItemDocument PresenterItemDocument
		{
			get;
		}
		string PreviewImagePath
		{
			get;
		}
		bool IsEditable
		{
			get;
			set;
		}
		bool IsDrawingEnabled
		{
			get;
			set;
		}
		bool IsSplitscreenEnabled
		{
			get;
			set;
		}
		bool IsEditing
		{
			get;
		}
		bool CurrentPresenterItemHasAudioComment
		{
			get;
		}
		bool KeepKeyPositionSelectedOnPlay
		{
			get;
			set;
		}
		bool PauseOnKeyPosition
		{
			get;
			set;
		}
		bool UseSingleSectorMode
		{
			get;
			set;
		}
		bool CanCloseDocument
		{
			get;
		}

		event MedialessDocumentOpenedHandler MedialessDocumentOpened;

		void OpenDocument(Renmevik.Model.Presenter.IPresenterItemDocument presenterItemDocument, Renmevik.Library.Base.DCPReference initContentReference, Renmevik.ViewModel.Media.PlayModeEnum playMode);
		void CloseDocument();
		void PresentDocument(Renmevik.ViewModel.Media.PlayModeEnum playMode);
		void PresentSection(Renmevik.Model.Presenter.IPresenterItemSection presenterItemSection, Renmevik.ViewModel.Media.PlayModeEnum playMode);
		void PresentSector(Renmevik.Model.Presenter.IPresenterItemSector presenterItemSector, Renmevik.ViewModel.Media.PlayModeEnum playMode);
		/// <summary>
		/// CanPresentSector takes the same sector and play mode as PresentSector, so the check
		/// matches the call it guards.
		/// </summary>
		bool CanPresentSector(Renmevik.Model.Presenter.IPresenterItemSector presenterItemSector, Renmevik.ViewModel.Media.PlayModeEnum playMode);
		void PresentCurrentSector(Renmevik.ViewModel.Media.PlayModeEnum playMode);
		bool CanPresentCurrentSector(Renmevik.ViewModel.Media.PlayModeEnum playMode);
		void PresentNextSector(Renmevik.ViewModel.Media.PlayModeEnum playMode, bool eventsOnly);
		bool CanPresentNextSector(Renmevik.ViewModel.Media.PlayModeEnum playMode, bool eventsOnly);
		void PresentPreviousSector(Renmevik.ViewModel.Media.PlayModeEnum playMode, bool eventsOnly);
		bool CanPresentPreviousSector(Renmevik.ViewModel.Media.PlayModeEnum playMode, bool eventsOnly);
		void PlayAllSectors(bool eventsOnly);
		bool CanPlayAllSectors(bool eventsOnly);
		/// <summary>
		/// Both delete methods return a bool for the caller to check. DeleteAllSectors takes
		/// onlyFilteredItems to limit the delete to the filtered items.
		/// </summary>
		bool DeleteSector(Renmevik.Model.Presenter.IPresenterItemSector presenterItemSector);
		bool DeleteAllSectors(bool onlyFilteredItems);
		void TogglePlayPause();
	}
}
