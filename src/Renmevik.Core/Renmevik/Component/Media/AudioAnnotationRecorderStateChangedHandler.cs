/*
 * Callback type for IAudioAnnotationRecorder.StateChanged, carrying both the previous and the new
 * recorder state.
 */
using Renmevik.Model.Presenter;

namespace Renmevik.Component.Media
{
	public delegate void AudioAnnotationRecorderStateChangedHandler(ICaptureDocument captureDocument, IRecordingDocument recordingDocument, IAnnotatableItem annotatableItem, RecorderState oldState, RecorderState newState);
}
