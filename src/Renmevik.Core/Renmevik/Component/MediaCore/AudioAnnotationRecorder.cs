/*
 * Wraps a platform audio recorder, created from the capture document through the factory, so that
 * its state changes and its end of recording reach listeners together with the capture document,
 * the recording document and the annotated item. StartRecord stores the item and recording
 * document before starting the platform recorder, and the two event handlers read them back when
 * the recorder reports. Disposing detaches the handlers and disposes the platform recorder, so no
 * event is passed on afterwards.
 */
using System;

using Renmevik.Common;
using Renmevik.Component.Media;
using Renmevik.Model.Presenter;

namespace Renmevik.Component.MediaCore
{
    /// <summary>
    /// Records an audio annotation for an item with the platform's audio recorder of the capture
    /// document. The recorder's state changes and end of recording are passed on with the capture
    /// document, the recording document and the annotated item.
    /// </summary>
    public class AudioAnnotationRecorder : DisposableObject, IAudioAnnotationRecorder
    {
        /// <summary>
        /// The handlers are attached once here, so the events of every later recording go through
        /// this object.
        /// </summary>
        internal AudioAnnotationRecorder(IPlatformCaptureComponentFactory platformCaptureComponentFactory, ICaptureDocument captureDocument)
        {
            m_captureDocument = captureDocument;
            m_audioRecorder = platformCaptureComponentFactory.CreateAudioRecorder(captureDocument);
            m_audioRecorder.StateChanged += OnAudioRecorderStateChanged;
            m_audioRecorder.RecordingStopped += OnAudioRecorderRecordingStopped;
        }

        #region IAudioAnnotationRecorder

        public event AudioAnnotationRecorderStateChangedHandler StateChanged;
        public event AudioAnnotationRecorderRecordingStoppedHandler RecordingStopped;

        /// <summary>
        /// The item and recording document are stored before the recorder starts, so a state change
        /// raised during StartRecord already carries them; a new call replaces them.
        /// </summary>
        public void StartRecord(IAnnotatableItem annotatableItem, IRecordingDocument recordingDocument)
        {
            m_annotatableItem = annotatableItem;
            m_recordingDocument = recordingDocument;
            m_audioRecorder.StartRecord(recordingDocument);
        }

        public void StopRecord()
        {
            m_audioRecorder.StopRecord();
        }

        public long RecordedDuration
        {
            get { return m_audioRecorder.RecordedDuration; }
        }

        public RecorderState State
        {
            get { return m_audioRecorder.State; }
        }

        #endregion

        /// <summary>
        /// The null check makes a second dispose do nothing; the handlers are detached before
        /// Dispose so the recorder cannot call back into this object while it is being torn down.
        /// </summary>
        protected override void DisposeDerived()
        {
            if (m_audioRecorder != null)
            {
                m_audioRecorder.StateChanged -= OnAudioRecorderStateChanged;
                m_audioRecorder.RecordingStopped -= OnAudioRecorderRecordingStopped;
                m_audioRecorder.Dispose();
                m_audioRecorder = null;
            }
        }

        /// <summary>
        /// Until the first StartRecord the recording document and item passed on are null.
        /// </summary>
        private void OnAudioRecorderStateChanged(IMediaRecorder sender, RecorderState oldState, RecorderState newState)
        {
            if (StateChanged != null)
                StateChanged(m_captureDocument, m_recordingDocument, m_annotatableItem, oldState, newState);
        }

        /// <summary>
        /// The first sample timestamp and recorded duration are not passed on; RecordedDuration
        /// still reads the recorder's value.
        /// </summary>
        private void OnAudioRecorderRecordingStopped(IMediaRecorder sender, long firstSampleTimestamp, long recordedDuration, Exception exception)
        {
            if (RecordingStopped != null)
                RecordingStopped(m_captureDocument, m_recordingDocument, m_annotatableItem, exception);
        }

        private IAudioRecorder m_audioRecorder;
        private ICaptureDocument m_captureDocument;
        private IRecordingDocument m_recordingDocument;
        private IAnnotatableItem m_annotatableItem;
    }
}
