/*
 * Declares a video trimmer that plays video, takes cue in and cue out positions, and converts the
 * range between them. CanStart and CanCancel sit beside Start and Cancel. ConversionProgress
 * reports how far a run has got. Canceled, Finished or Failed report the outcome, and Finished
 * carries a DCPReference.
 */
using System;
namespace Renmevik.ViewModel.Tagger
{
	public interface IVideoTrimmerViewModel : IMainViewModel, IViewModelBase, Renmevik.Windows.Input.ICommandBinding, System.ComponentModel.INotifyPropertyChanged, System.IDisposable
	{
		Renmevik.ViewModel.Media.IVideoPlayerViewModel VideoPlayerViewModel
		{
			get;
		}
		bool CanCancel
		{
			get;
		}
		bool CanStart
		{
			get;
		}
		long CueIn
		{
			get;
			set;
		}
		long CueOut
		{
			get;
			set;
		}
		float ConversionProgress
		{
			get;
		}
		System.Exception LastError
		{
			get;
		}

		event System.EventHandler Canceled;

		event System.EventHandler<Renmevik.Library.Base.DCPReference> Finished;

		event System.EventHandler Failed;

		void TogglePlayPause();
		void Cancel();
		void Start();
	}
}
