using System;
using System.ComponentModel;
using Renmevik.Model.Presenter;

namespace Renmevik.ViewModel.Tagger
{
	/// <summary>
	/// Raised when a recording for annotatableItem stopped, whether it succeeded or not; the
	/// sender's LastError tells which.
	/// </summary>
	public delegate void AudioRecordingFinishedHandler(IAudioAnnotationPlayerAndRecorderViewModel sender, IAnnotatableItem annotatableItem);

	/// <summary>
	/// Plays, records and deletes the audio comment of the selected annotatable item.
	/// </summary>
	public interface IAudioAnnotationPlayerAndRecorderViewModel : IMainViewModel, IViewModelBase, INotifyPropertyChanged, IDisposable
	{
		IAnnotatableItem AnnotatableItem { get; set; }

		void StartPlay();
		void StopPlay();
		bool CanStartPlay { get; }
		bool CanStopPlay { get; }
		bool IsPlayingEnabled { get; }
		bool IsPlaying { get; }
		long PlayingPosition { get; }
		long PlayingDuration { get; }

		void StartRecord();
		void StopRecord();
		bool CanStartRecord { get; }
		bool CanStopRecord { get; }
		bool IsRecordingEnabled { get; }
		bool IsRecording { get; }
		long RecordedDuration { get; }

		bool CanDelete { get; }
		void Delete();

		Exception LastError { get; }

		event AudioRecordingFinishedHandler AudioRecordingFinished;
	}
}
