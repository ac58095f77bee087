/*
 * Records one scene by driving a platform video recorder, with a data source recorder beside it
 * that captures sensor values into the scene's data source manager. Setting Scene points the data
 * recorder at that scene's manager. SelectDataInputDevice gives the data recorder a device and
 * sets the device's clock to the video recorder's master clock. StartRecord starts data capture
 * only when a device is selected, and then starts video. When the video recorder reports that
 * recording stopped, the scene gets a device track per output file, its cue range is reset and
 * sensor times are rebased, a thumbnail may be created, and RecordingStopped is raised.
 */
using Renmevik.Common;
using System;
using System.Windows;
using Renmevik.Model.Data;
using Renmevik.Library.Base;

namespace Renmevik.Component.MediaCore
{
    public class SceneRecorder : DisposableObject, Renmevik.Component.Media.ISceneRecorder
    {
        #region Constructors & Destructor

        /// <summary>
        /// If creating either recorder throws, the partly built object is disposed and the
        /// exception is rethrown. A null video recorder throws MediaComponentException after the
        /// try block. The thumbnail creator is made only when a video factory is given.
        /// </summary>
        internal SceneRecorder(
            IPlatformCaptureComponentFactory platformCaptureComponentFactory,
            Renmevik.Component.Media.ICaptureComponentFactory captureComponentFactory,
            Renmevik.Component.Media.IVideoComponentFactory videoComponentFactory,
            Renmevik.Component.Media.ICaptureDocument captureDocument)
        {
            try
            {
                // As of today, we want an exception here if m_videoRecorder is still null
                m_videoRecorder = platformCaptureComponentFactory.CreateVideoRecorder(captureDocument);

                m_dataRecorder = captureComponentFactory.CreateDataSourceRecorder();
            }

            catch (Exception)
            {
                // Dispose on construction failed
                Dispose();
                // A bare throw keeps the original exception and its stack trace.
                throw;
            }

            // Handlers are attached only after both recorders were created.
            if (m_videoRecorder != null)
            {
                m_videoRecorder.StateChanged += m_videoRecorder_StateChanged;
                m_videoRecorder.RecordingStopped += m_videoRecorder_RecordingStopped;
            }
            else
            {
                throw new Media.MediaComponentException("SceneRecorder: platformCaptureComponentFactory.CreateVideoRecorder returned null!");
            }

            if (videoComponentFactory != null)
            {
                m_thumbnailCreator = videoComponentFactory.CreatePresenterItemThumbnailCreator();
            }
        }

        protected override void DisposeDerived()
        {
            // m_videoRecorder is not cleared here; the StateChanged handler clears it when the
            // recorder reports the Disposed state.
            if (m_videoRecorder != null)
                m_videoRecorder.Dispose();

            if (m_thumbnailCreator != null)
            {
                m_thumbnailCreator.Dispose();
                m_thumbnailCreator = null;
            }
        }
        #endregion

        #region Public Properties

        public Model.Presenter.IPresenterItemScene Scene
        {
            get
            {
                return m_scene;
            }

            set
            {
                m_scene = value;
                // Clearing the scene also detaches the data recorder from its manager. That stops
                // data capture and removes an empty live source.
                m_dataRecorder.DataSourceManager = (value != null) ? value.DataSourceManager : null;
            }
        }

        #endregion

        #region Public Methods

        public void StartRecord(Media.IRecordingDocument recordingDocument)
        {
            // Stored so HandleRecordingStopped can check that the stopped recording is this one.
            m_recordingDocument = recordingDocument;

            // Run throws InvalidOperationException if a device is selected but no manager is set,
            // for example when Scene was never assigned.
            if (m_dataRecorder.DataSourceDevice != null)
                m_dataRecorder.Run();

            // Data capture starts before video, so sensor values arriving as video starts are not
            // missed.
            m_videoRecorder.StartRecord(recordingDocument);

            // This start time is replaced by the first sample timestamp when recording stops.
            m_startTimestamp = MasterClock.Time;
            Media.Logger.LogInfo(String.Format("SceneRecorder.StartRecord: Start ts: {0}", m_startTimestamp));
        }

        public void StopRecord(bool stopImmediately = false)
        {
            // Scene updates happen later, in the RecordingStopped handler, not here.
            m_videoRecorder.StopRecord(stopImmediately);
        }

        public bool CanPauseResumeRecord
        {
            get
            {
                // m_videoRecorder is null after the recorder reported Disposed, so this reports
                // false.
                if (m_videoRecorder == null)
                    return false;
                return m_videoRecorder.CanPauseRecord;
            }
        }

        public void PauseRecord()
        {
            m_videoRecorder.PauseRecord();
        }

        public void ResumeRecord()
        {
            m_videoRecorder.ResumeRecord();
        }

        public long GetRecordedDuration()
        {
            return m_videoRecorder.RecordedDuration;
        }

        public Media.RecorderState State
        {
            get
            {
                return m_videoRecorder.State;
            }
        }

        public Media.IClock MasterClock
        {
            get
            {
                return m_videoRecorder.MasterClock;
            }
        }

        public Media.IPreviewTransportControl PreviewTransportControl
        {
            get
            {
                // Returns null when the platform recorder does not implement the preview transport
                // interface.
                return m_videoRecorder as Media.IPreviewTransportControl;
            }
        }

        public void SelectDataInputDevice(Media.IDataCaptureDevice device)
        {
            m_dataRecorder.DataSourceDevice = device as Media.IDataSourceDeviceProxy;
            if (device != null)
            {
                // Setting the master clock puts device timestamps on the video recorder's time
                // base, which the shift in HandleRecordingStopped relies on.
                m_dataRecorder.DataSourceDevice.Clock = MasterClock;
            }
        }

        #endregion

        #region Public Events

        public event Media.SceneRecorderStateChangedHandler StateChanged;
        public event Media.SceneRecorderRecordingStoppedHandler RecordingStopped;

        #endregion

        #region Event Handlers

        /// <summary>
        /// Removes this scene's RecordingMedia status entry, updates the scene, and then notifies
        /// subscribers.
        /// </summary>
        private void m_videoRecorder_RecordingStopped(IMediaRecorder sender, long firstSampleTimestamp, long recordedDuration, Exception exception)
        {
            // ASSUMPTION: recording has been stopped immediately without fedd back yet. Thus it is safe to however remove the InProgress flag
            if (m_scene != null && m_scene.ParentMatch != null)
            {
                var statusInfoList = m_scene.ParentMatch.StatusInfoList;
                // Only the first matching entry is removed, which matches the single entry
                // StateChanged adds each time recording starts.
                for (int i = 0; i < statusInfoList.Count; ++i)
                {
                    var sceneStatusInfo = statusInfoList[i] as SceneStatusInfo;
                    if (sceneStatusInfo != null && sceneStatusInfo.Scene == m_scene && sceneStatusInfo.StatusInfo == Model.Presenter.PresenterItemStatusInfoEnum.RecordingMedia)
                    {
                        statusInfoList.RemoveAt(i);
                        break;
                    }
                }
            }

            // Runs before the event is raised, so subscribers see the updated scene. If it throws,
            // the event is not raised.
            HandleRecordingStopped(sender.CaptureDocument, sender.RecordingDocument, firstSampleTimestamp, recordedDuration, exception);

            // Copying the delegate first means an unsubscribe between the null check and the call
            // cannot cause a null call.
            var handler = RecordingStopped;

            if (handler != null)
            {
                handler(sender.CaptureDocument, sender.RecordingDocument, m_scene, exception);
            }
        }

        private void m_videoRecorder_StateChanged(IMediaRecorder sender, Media.RecorderState oldState, Media.RecorderState newState)
        {
            // An entry is added only when entering Recording from a state other than Recording or
            // Paused. Paused to Recording adds nothing, so a pause and resume does not create a
            // duplicate.
            if (oldState != Media.RecorderState.Recording && oldState != Media.RecorderState.Paused && newState == Media.RecorderState.Recording && m_scene != null && m_scene.ParentMatch != null)
            {
                // current state is InProgress for item of which recording was initiated
                var statusInfo = new SceneStatusInfo(m_scene, Model.Presenter.PresenterItemStatusInfoEnum.RecordingMedia);

                m_scene.ParentMatch.StatusInfoList.Add(statusInfo);
            }

            var handler = StateChanged;

            if (handler != null)
            {
                handler(oldState, newState);
            }

            // After Disposed the handlers are detached and the recorder reference is dropped, so
            // CanPauseResumeRecord reports false from then on.
            if (newState == Media.RecorderState.Disposed)
            {
                m_videoRecorder.StateChanged -= m_videoRecorder_StateChanged;
                m_videoRecorder.RecordingStopped -= m_videoRecorder_RecordingStopped;

                m_videoRecorder = null;
            }
        }

        #endregion

        #region Non-Public Methods

        private void HandleRecordingStopped(Media.ICaptureDocument captureDocument, Media.IRecordingDocument recordingDocument, long firstSampleTimestamp, long recordedDuration, Exception error)
        {
            // A stop event for a different recording document throws.
            if (recordingDocument != m_recordingDocument)
            {
                throw new Media.MediaComponentException("SceneRecorder.HandleRecordingStopped: recordingDocument != m_recordingDocument");
            }

            // Any other exception, or a recorder error whose file is still valid, continues. A
            // recorder error with an invalid file returns before the scene is changed and before
            // m_recordingDocument is cleared.
            var platformError = error as Media.MediaRecorderException;
            // If the exception is a MediaRecorder exception but the file is not valid. We stop the process and do not record.
            if (platformError != null && !platformError.IsRecordedFileValid)
                return;

            // Rebasing on the first recorded video sample, not on the time read in StartRecord,
            // aligns sensor times with the start of the video.
            m_startTimestamp = firstSampleTimestamp;


            var sampleTimesShifted = false;
            // Only output nodes that have an entry in DestFileDescriptorMap produce a track.
            for (var i = 0; i < captureDocument.CaptureDocumentOutputNodes.Count; ++i)
            {
                var captureDocumentOutputNode = captureDocument.CaptureDocumentOutputNodes[i];
                if (m_recordingDocument.DestFileDescriptorMap.ContainsKey(captureDocumentOutputNode.Id))
                {
                    var destFileDescriptor = m_recordingDocument.DestFileDescriptorMap[captureDocumentOutputNode.Id];
                    if (destFileDescriptor == null || destFileDescriptor.DestPath == null)
                    {
                        throw new Media.MediaComponentException("SceneRecorder.HandleRecordingStopped: destFileDescriptor == null || destFileDescriptor.DestPath == null");
                    }

                    MediaProperties destMediaProperties = null;

                    // Output properties are deep-copied so the scene does not share the
                    // descriptor's object. A node with no output properties and no video encoding
                    // profile gets no track.
                    if (destFileDescriptor.OutputMediaProperties != null)
                    {
                        destMediaProperties = new MediaProperties();
                        destFileDescriptor.OutputMediaProperties.DeepCopyTo(destMediaProperties);
                    }
                    else if (captureDocumentOutputNode.EncodingProfile is Media.IVideoEncodingProfile)
                    {
                        destMediaProperties = new MediaProperties();

                        var profile = captureDocumentOutputNode.EncodingProfile as Media.IVideoEncodingProfile;
                        // Set the media type.
                        destMediaProperties.AverageTimePerFrame = profile.FrameRate.AverageTimePerFrameRoundedAsLong;
                        destMediaProperties.FrameRateNumerator = profile.FrameRate.Numerator;
                        destMediaProperties.FrameRateDenominator = profile.FrameRate.Denominator;
                        // Width and height come from the profile's video size after the
                        // descriptor's orientation transform, truncated to int.
                        var size = destFileDescriptor.VideoOrientation.GetTransformedSize(profile.VideoSize);
                        destMediaProperties.Width = (int)size.X;
                        destMediaProperties.Height = (int)size.Y;
                        // The duration is the recorder's reported duration, which also sets CueOut
                        // below.
                        destMediaProperties.Duration = recordedDuration;
                        destMediaProperties.PixelAspectRatio = destFileDescriptor.VideoOrientation.GetTransformedAspectRatio(profile.PixelAspectRatio);
                        destMediaProperties.FrameType = Media.FrameType.Convert(profile.FrameType);
                    }

                    if (destMediaProperties != null)
                    {
                        if (m_scene != null)
                        {
                            // Shifting by minus the start makes sensor times zero-based. For
                            // example, a sample at 5_000_000 with a start of 4_000_000 becomes
                            // 1_000_000. With more than one output node the shift is applied
                            // only once.
                            if (!sampleTimesShifted)
                            {
                                m_scene.DataSourceManager.ShiftSampleTimes(-m_startTimestamp);
                                sampleTimesShifted = true;
                            }
                            m_scene.AddDeviceTrack(destFileDescriptor.DestPath, destMediaProperties);
                            // Each node that adds a track resets the cue range, so the last such
                            // node decides CueOut.
                            m_scene.CueIn = 0;
                            m_scene.CueOut = destMediaProperties.Duration;

                            if (m_thumbnailCreator != null && recordingDocument.ThumbnailDescriptor != null)
                            {
                                m_thumbnailCreator.CreateThumbnail(m_scene, recordingDocument.ThumbnailDescriptor);
                            }
                        }

                        // Stops and detaches the data recorder, which closes an empty live source.
                        // A later recording needs Scene to be set again before data capture can
                        // run; repeating this for later nodes has no further effect.
                        m_dataRecorder.Stop();
                        m_dataRecorder.DataSourceManager = null;
                    }
                }
            }

            m_recordingDocument = null;
        }

        #endregion

        #region Member Variables

        private IVideoRecorder m_videoRecorder;
        private Media.IDataSourceRecorder m_dataRecorder;
        private Model.Presenter.IPresenterItemScene m_scene;
        private Media.IRecordingDocument m_recordingDocument;
        private Media.IPresenterItemThumbnailCreator m_thumbnailCreator;
        /// <summary>
        /// Set from MasterClock in StartRecord and overwritten with the first sample timestamp when
        /// recording stops.
        /// </summary>
        private long m_startTimestamp;

        #endregion
    }
}
