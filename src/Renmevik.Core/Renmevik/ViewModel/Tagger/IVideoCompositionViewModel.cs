/*
 * Declares the video composition view model. It combines the timeline, zoom, pointer and keyboard
 * input, and export contracts with its own state for the current track, locking, shift and zoom
 * constraints, and section views. It exposes the document, the drawing and video player view
 * models, and an array of track view models. Members such as GetTrackStart and MaximizeWidth take
 * an int track index. OpenDocument and CloseDocument take no argument, so the document comes from
 * the implementation.
 */
using System;
namespace Renmevik.ViewModel.Tagger
{
	public interface IVideoCompositionViewModel : IMainViewModel, IViewModelBase, Renmevik.Windows.Input.ICommandBinding, System.ComponentModel.INotifyPropertyChanged, System.IDisposable, IVideoCompositionTimelineViewModel, IZoomViewModel, IUIEventListener, IVideoCompositionExportViewModel
	{
		int CurrentTrackIndex
		{
			get;
		}
		bool IsLocked
		{
			get;
			set;
		}
		Renmevik.Component.Media.ViewBoxConstraintMode ViewBoxConstraintModeForShiftAndZoom
		{
			get;
			set;
		}
		Renmevik.Component.Media.StretchMode StretchModeForInitialZoom
		{
			get;
			set;
		}
		Renmevik.Model.Presenter.SectionView[] SectionViews
		{
			get;
			set;
		}
		Renmevik.Model.Presenter.IPresenterItemDocument Document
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
		IVideoTrackViewModel[] VideoTrackViewModels
		{
			get;
		}
		Renmevik.Model.Presenter.IPresenterContext PresenterContext
		{
			get;
		}
		void OpenDocument();
		void CloseDocument();
	}
}
