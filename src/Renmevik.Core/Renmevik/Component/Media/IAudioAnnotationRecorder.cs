using Renmevik.Model.Presenter;
using System;

namespace Renmevik.Component.Media
{
	/// <summary>
	/// This interface defines the operations of an audio annotation recorder
	/// </summary>
	public interface IAudioAnnotationRecorder : IDisposable
	{
		/// <summary>
		/// Raised when the recorder state change
		/// </summary>
		event AudioAnnotationRecorderStateChangedHandler StateChanged;

		/// <summary>
		/// Raised when the audio recording stopped
		/// </summary>
		event AudioAnnotationRecorderRecordingStoppedHandler RecordingStopped;

		/// <summary>
		/// Starts the audio recording on an annotatable item
		/// </summary>
		/// <param name="annotatableItem">The annotatable item to attach the recorded audio</param>
		/// <param name="recordingDocument">The recording document that describe audio capture</param>
		void StartRecord(IAnnotatableItem annotatableItem, IRecordingDocument recordingDocument);

		/// <summary>
		/// Stops the audio recording
		/// </summary>
		void StopRecord();

		/// <summary>
		/// Gets the record audio duration.
		/// </summary>
		long RecordedDuration { get; }

		/// <summary>
		/// Gets the audio recorder state
		/// </summary>
		RecorderState State { get; }
	}
}
