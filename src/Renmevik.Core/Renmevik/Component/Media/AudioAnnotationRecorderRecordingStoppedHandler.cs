/*
 * Callback type for IAudioAnnotationRecorder.RecordingStopped, passing the documents, the
 * annotated item and any error.
 */
using Renmevik.Model.Presenter;
using System;

namespace Renmevik.Component.Media
{
	public delegate void AudioAnnotationRecorderRecordingStoppedHandler(ICaptureDocument captureDocument, IRecordingDocument recordingDocument, IAnnotatableItem annotatableItem, Exception error);
}
