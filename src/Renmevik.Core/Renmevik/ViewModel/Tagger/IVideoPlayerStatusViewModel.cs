/*
 * Declares a status view model for the video player. It takes a write-only PresenterItemMatch and
 * offers, read-only, the formatted position and duration, the document name, the segment count,
 * details of the selected segment, the key position delta and the play state. It also has a
 * play/pause command.
 */
using System;
namespace Renmevik.ViewModel.Tagger
{
	public interface IVideoPlayerStatusViewModel : IViewModelBase, System.IDisposable, System.ComponentModel.INotifyPropertyChanged
	{
		System.Windows.Input.ICommand TogglePlayPauseCommand
		{
			get;
		}
		Renmevik.Model.Presenter.IPresenterItemMatch PresenterItemMatch
		{
			set;
		}
		string FormattedVideoPosition
		{
			get;
		}
		string DocumentName
		{
			get;
		}
		string FormattedVideoDuration
		{
			get;
		}
		int TotalSegmentCount
		{
			get;
		}
		bool IsSegmentSelected
		{
			get;
		}
		string SelectedSegmentName
		{
			get;
		}
		int SelectedSegmentIndex
		{
			get;
		}
		long KeyPositionDeltaTime
		{
			get;
		}
		bool IsPlaying
		{
			get;
		}
	}
}
