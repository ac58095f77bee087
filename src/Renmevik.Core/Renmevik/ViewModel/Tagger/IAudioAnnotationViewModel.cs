using System;
using System.ComponentModel;
using Renmevik.Model.Drawing;
using Renmevik.Model.Presenter;

namespace Renmevik.ViewModel.Tagger
{
	/// <summary>
	/// Plays the audio annotation node it holds.
	/// </summary>
	public interface IAudioAnnotationViewModel : IViewModelBase, INotifyPropertyChanged, IDisposable
	{
		IAudioAnnotationNode AudioAnnotationNode { get; }
	}

	public delegate void AudioAnnotationRecordingStateChangedHandler(IAudioAnnotationRecordingViewModel sender);

	/// <summary>
	/// Records an audio annotation node for an annotatable item.
	/// </summary>
	public interface IAudioAnnotationRecordingViewModel : IViewModelBase, INotifyPropertyChanged, IDisposable
	{
		IAnnotatableItem AnnotatableItem { get; }
		IAudioAnnotationNode AudioAnnotationNode { get; }
		void StartRecording();
		void StopRecording();
		event AudioAnnotationRecordingStateChangedHandler RecordingStateChanged;
	}
}
