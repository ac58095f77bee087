using Renmevik.Common;
using Renmevik.Component.Media;
using Renmevik.Library.Base;
using Renmevik.Math;
using Renmevik.Model.Drawing;
using VideoOrientationEnum = Renmevik.Component.Media.VideoOrientationEnum;
using Renmevik.Model.Presenter;
using System;

namespace Renmevik.ViewModel.Media
{
    /// <summary>
    /// Keeps exactly one unsaved temporary document ready at all times. Every save or delete is
    /// followed by creating a fresh one, so the scene list of CurrentDocument is expected to hold a
    /// scene at index 0 whenever it is non-null.
    /// </summary>
    internal class CaptureViewModel : DisposableViewModelBase, ISceneDrawingControl
    {
        #region Events

        // Events are used by the MediaRecorderView (acting as a customized
        // version of the ObservableProperty<>.
        public event RecorderStateChangedHandler RecorderStateChanged;

        // Same as above, triggered when the recording is stopped.
        public event RecordingStoppedHandler RecordingStopped;

        #endregion

        #region Construction

        public CaptureViewModel(ICaptureComponentFactory captureComponentFactory, IGlobalCacheManager globalCacheManager)
        {
            m_captureComponentFactory = Guard.ArgumentNull("captureComponentFactory", captureComponentFactory);
            m_globalCacheManager = Guard.ArgumentNull("globalCacheManager", globalCacheManager);

            m_encodingProfileEnumeratorHelper = new EncodingProfileEnumeratorHelper(captureComponentFactory);
            m_sceneRecorder = null;
            m_selectedCaptureDevice = null;
            m_selectedEncodingProfile = null;
            m_currentDocument = null;
            m_lastRecordedDocument = null;
            // -1 is the collection value the first temporary document is created with; it must be
            // set before CreateCurrentDocument reads DestinationCollection.
            m_destinationCollection = -1;
            // Must run after the cache manager is stored, because creating the document goes
            // through its presenter item factory.
            CreateCurrentDocument();
        }

        #endregion

        #region Method implementations

        /// <summary>
        /// StartRecord() starts to record the selected capture device(s) and the selected
        /// profile into the current scene (replacing any content that is currently
        /// within the scene). It calls StartRecord passing the first destination file
        /// in the scene as the output file.
        /// </summary>
        public void StartRecord(VideoOrientationEnum videoOrientationEnum, Rect2? cropToArea = null)
        {
            // Set before the state check, so a StartRecord call that does nothing while not ready
            // still leaves the flag at true.
            m_needToSaveDocument = true;
            try
            {
                // Outside the ready state the call does nothing and throws nothing; a recorder
                // that was never created reports Undefined and is skipped here.
                if (this.GetRecorderState() == RecorderState.RecorderStateReady)
                {
                    IPresenterItemScene scene = CurrentDocument.SceneList[0];
                    IRecordingDocument recordingDocument = CreateRecordingDocument(scene, videoOrientationEnum, cropToArea);

                    m_sceneRecorder.StartRecord(recordingDocument);
                }
            }
            catch (System.Exception)
            {
                try
                {
                    // A failed start may leave partial content in the scene, so the document is
                    // thrown away and replaced. Errors from this cleanup are swallowed so that the
                    // original exception is the one rethrown.
                    DeleteCurrentDocument();
                }
                catch (System.Exception)
                {
                }
                throw;
            }

            // No need to delete the currentDoc, as SceneRecorder_RecordingStopped() will take care of this.
        }

        /// <summary>
        /// StopRecord() stops the recorder. If the recorder is currently not recording
        /// this method does not have any effect.
        /// </summary>
        public void StopRecord()
        {
            try
            {
                RecorderState currentState = GetRecorderState();
                if (currentState == RecorderState.RecorderStateRecording || currentState == RecorderState.RecorderStateRecordingPaused)
                {
                    //Save current document in RecordingStopped() delegate.
                    m_needToSaveDocument = true;
                    // The save or delete happens later in SceneRecorder_RecordingStopped, which
                    // reads m_needToSaveDocument. The flag therefore has to be set before
                    // StopRecord is called.
                    m_sceneRecorder.StopRecord(false);
                }
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// CancelRecord() cancels the current recording. If the recorder is currently
        /// not recording this method does not have any effect.
        /// </summary>
        public void CancelRecord()
        {
            try
            {
                RecorderState currentState = GetRecorderState();
                if (currentState == RecorderState.RecorderStateRecording || currentState == RecorderState.RecorderStateRecordingPaused)
                {
                    //Do not save current document in RecordingStopped() delegate.
                    m_needToSaveDocument = false;
                    // This is the same stop call that StopRecord makes. The only difference is the
                    // flag, which makes the stopped handler delete the document instead of saving
                    // it.
                    m_sceneRecorder.StopRecord(false);
                }
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        #region Properties

        /// <summary>
        /// Can the recorder enters a "Recording paused" state?
        /// </summary>
        public bool CanPauseRecord
        {
            get
            {
                if (m_sceneRecorder == null)
                {
                    return false;
                }

                return m_sceneRecorder.CanPauseResumeRecord;
            }
        }

        /// <summary>
        /// Pauses the current recording.
        /// </summary>
        public void PauseRecord()
        {
            try
            {
                // There is no null or state check here, so callers must have selected a device
                // first and should consult CanPauseRecord.
                m_sceneRecorder.PauseRecord();
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Resumes the currently paused recording.
        /// </summary>
        public void ResumeRecord()
        {
            try
            {
                // There is no null check here either, so this needs a recorder created by
                // SelectDevice.
                m_sceneRecorder.ResumeRecord();
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Retrieves the current state of the recorder.
        /// </summary>
        public RecorderState GetRecorderState()
        {
            if (m_sceneRecorder != null)
            {
                return m_sceneRecorder.State;
            }

            // Undefined means no device has been selected, or the recorder has been disposed.
            return RecorderState.RecorderStateUndefined;
        }

        public long GetRecordedDuration()
        {
            RecorderState state = GetRecorderState();

            if (state == RecorderState.RecorderStateRecording || state == RecorderState.RecorderStateRecordingPaused)
            {
                return m_sceneRecorder.GetRecordedDuration();
            }

            // -1 means there is no active or paused recording, so this value is never a real
            // duration.
            return -1;
        }

        /// <summary>
        /// SelectDevice() is used to select the capture device for which the recorder should produce
        /// a composite capture pipeline. It creates an instance of ISceneRecorder() instance which
        /// is then associated with the scene of the current document.
        /// </summary>
        /// <returns>SelectDevice() returns the preview link control which the recorder used to generate the recorder</returns>
        public IPreviewTransportControl SelectDevice(IVideoAudioCaptureDevice device, IVideoAudioEncodingProfile desiredEncodingProfile)
        {
            // The old recorder is disposed even when device is null, so passing null clears the
            // selection and returns null.
            DisposeSceneRecorder();

            m_selectedCaptureDevice = device;
            if (device != null)
            {
                // Create the capture document
                ICaptureDocument captureDocument = CreateCaptureDocument(desiredEncodingProfile);

                // Create the scene recorder instance
                m_sceneRecorder = m_captureComponentFactory.CreateSceneRecorder(captureDocument);

                // Set the data input device, if any
                m_sceneRecorder.SelectDataInputDevice(m_selectedDataInputDevice);

                // Set the scene
                m_sceneRecorder.Scene = CurrentDocument != null ? CurrentDocument.SceneList[0] : null;

                // If the recorder state has changed from the default value (RecorderStateUndefined, set initially)
                // to the current state of the recorder, raise the associated event.
                m_sceneRecorder.StateChanged += SceneRecorder_StateChanged;
                m_sceneRecorder.RecordingStopped += SceneRecorder_RecordingStopped;
                // The recorder may already be past Undefined when it is created, and subscribing
                // does not replay that transition. This reports it once so listeners start from
                // the real state.
                if ((RecorderStateChanged != null) && (m_sceneRecorder.State != RecorderState.RecorderStateUndefined))
                {
                    RecorderStateChanged(RecorderState.RecorderStateUndefined, m_sceneRecorder.State);
                }

                return m_sceneRecorder.PreviewTransportControl;
            }

            return null;
        }

        public void SelectDataInputDevice(IDataCaptureDevice device)
        {
            m_selectedDataInputDevice = device;
            // The device is remembered so that a recorder created later by SelectDevice gets it.
            // It is also forwarded immediately if a recorder already exists.
            if (m_sceneRecorder != null)
            {
                m_sceneRecorder.SelectDataInputDevice(device);
            }
        }

        /// <summary>
        /// Master clock is the clock used to drive the recording.
        /// </summary>
        public IClock MasterClock
        {
            get
            {
                if (m_sceneRecorder == null)
                {
                    return null;
                }

                return m_sceneRecorder.MasterClock;
            }
        }

        /// <summary>
        /// MediaProperties gets the MediaProperties of the first scene in the current document
        /// </summary>
        public MediaProperties MediaProperties
        {
            get
            {
                // The scene list is indexed at 0 before the null test on the scene. An empty list
                // therefore faults here rather than returning null.
                if (CurrentDocument == null || CurrentDocument.SceneList[0] == null)
                {
                    return null;
                }

                return CurrentDocument.SceneList[0].MediaProperties;
            }
        }

        /// <summary>
        /// DestinationCollection gets/sets the media collection in which to save the recored document.
        /// </summary>
        public long DestinationCollection
        {
            get
            {
                return m_destinationCollection;
            }
            set
            {
                if (m_destinationCollection == value)
                {
                    return;
                }

                RecorderState state = GetRecorderState();
                // Changing the collection discards the temporary document, so it is refused while
                // a recording is writing into that document.
                if (state == RecorderState.RecorderStateRecording || state == RecorderState.RecorderStateRecordingPaused)
                {
                    throw new System.InvalidOperationException();
                }

                m_destinationCollection = value;
                // The temporary document was created with the old collection, so it is deleted and
                // recreated with the new value.
                DeleteCurrentDocument();
            }
        }

        /// <summary>
        /// DocumentBaseName gets/sets the base file name of the recorded document.
        /// </summary>
        public string DocumentBaseName
        {
            get;
            set;
        }

        /// <summary>
        /// The current (unsaved at this point) document being recorded
        /// </summary>
        public IPresenterItemMatch CurrentDocument
        {
            get
            {
                return m_currentDocument;
            }

            set
            {
                m_currentDocument = value;
                RaisePropertyChanged("CurrentDocument");
                if (m_sceneRecorder != null)
                {
                    // The recorder writes into scene 0 of whatever document is current, so it has
                    // to follow every document swap.
                    m_sceneRecorder.Scene = m_currentDocument != null ? m_currentDocument.SceneList[0] : null;
                }
            }
        }

        /// <summary>
        /// The last recorded document.
        /// </summary>
        public IPresenterItemMatch LastRecordedDocument
        {
            get
            {
                return m_lastRecordedDocument;
            }

            set
            {
                m_lastRecordedDocument = value;
                RaisePropertyChanged("LastRecordedDocument");
            }
        }

        #endregion

        #endregion

        #region Events Handlers

        private void SceneRecorder_RecordingStopped(ICaptureDocument captureDocument, IRecordingDocument recordingDocument, IPresenterItemScene scene, Exception error)
        {
            var rae = error as MediaRecorderException;
            // An invalid recorded file is always deleted, even after StopRecord asked for a save.
            // Any other error, or no error, falls through to the save or cancel decision.
            if (rae != null && !rae.IsRecordedFileValid)
            {
                DeleteCurrentDocument();
            }
            else if (m_needToSaveDocument)
            {
                SaveCurrentDocument();
            }
            else
            {
                DeleteCurrentDocument();
            }

            // Listeners are notified only after the document has been saved or replaced, so
            // LastRecordedDocument is already updated when they run.
            if (RecordingStopped != null)
            {
                RecordingStopped(error);
            }
        }

        private void SceneRecorder_StateChanged(RecorderState oldState, RecorderState newState)
        {
            // Simply forward to the attached delegate.
            if (RecorderStateChanged != null)
            {
                RecorderStateChanged(oldState, newState);
            }
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// Create the current document with a new scene.
        /// </summary>
        private void CreateCurrentDocument()
        {
            IPresenterItemMatch newDoc = null;

            try
            {
                //We always want the ability to add capture to a document
                newDoc = m_globalCacheManager.PresenterItemFactory.CreateTempMatch(true, DateTimeOffset.UtcNow, DestinationCollection);

                IPresenterItemScene newScene = m_globalCacheManager.PresenterItemFactory.CreateTempScene(true);
                newDoc.AddScene(newScene);

                // The scene is named from its own creation time, so two scenes created in the same
                // time slot can share a name.
                newScene.Name = DataFormatter.CreateUniversalSortableNameFromDateTime(newScene.CreatedDate);

                CurrentDocument = newDoc;
            }
            catch (System.Exception)
            {
                try
                {
                    if (newDoc != null)
                    {
                        // A partly built document is deleted so that no orphaned temporary item is
                        // left behind before the exception is rethrown.
                        newDoc.DeleteMatch();
                        newDoc = null;
                    }
                }
                catch (System.Exception)
                {
                }
                throw;
            }
        }

        /// <summary>
        /// Save the currently active document at the media collection associated with
        /// a sports file selector (whatever the user has selected).
        /// 
        /// The media collection to use is stored inside the m_destinationCollection member variable;
        /// </summary>
        private void SaveCurrentDocument()
        {
            if (m_currentDocument != null)
            {
                RaisePropertyChanged("MediaProperties");

                m_globalCacheManager.PresenterDataGlobalCache.AddPresenterItem(m_currentDocument, true);
                // For example, base name "Training" and generated name N give "Training - N". With
                // no base name, the generated name is kept.
                if (string.IsNullOrEmpty(DocumentBaseName) == false)
                {
                    m_currentDocument.Name =
                        string.Format("{0} - {1}", DocumentBaseName, m_currentDocument.Name);
                }

                m_currentDocument.MediaAreLocal = true;

                // persist
                m_currentDocument.UpdateDB(PresenterItemPropertyEnum.None);

                LastRecordedDocument = m_currentDocument;

                // Clear our copy of the recorded document to let it be released.
                m_currentDocument = null;
            }

            // Create a new one to prepare the next recording.
            CreateCurrentDocument();
        }

        /// <summary>
        /// Delete the current recording document
        /// </summary>
        private void DeleteCurrentDocument()
        {
            if (m_currentDocument != null)
            {
                try
                {
                    m_currentDocument.DeleteMatch();
                }
                catch (PresenterModelException e)
                {
                    // A document that cannot be deleted is only logged; a new one still replaces it.
                    Logger.LogError("DeleteCurrentDocument: " + e);
                }
                m_currentDocument = null;
            }

            // Create a new one to prepare the next recording.
            CreateCurrentDocument();
        }

        /// <summary>
        /// Create the capture document for the selected device with the given encoding profile.
        /// </summary>
        /// <param name="desiredEncodingProfile">Desired Encoding Profile, used to select the closest compatible encoding profile.</param>
        /// <returns>Capture document.</returns>
        protected ICaptureDocument CreateCaptureDocument(IVideoAudioEncodingProfile desiredEncodingProfile)
        {
            m_selectedEncodingProfile = m_encodingProfileEnumeratorHelper.GetBestSuitableVideoEncodingProfile(m_selectedCaptureDevice, desiredEncodingProfile);
            if (m_selectedEncodingProfile != null)
            {
                Logger.LogInfo("CreateCaptureDocument: selected profile=" + m_selectedEncodingProfile.Name);
            }

            // Output node 0 is the same index used for the destination file descriptor in
            // CreateRecordingDocument.
            ICaptureDocumentOutputNode outputNode = new CaptureDocumentOutputNode(0, m_selectedEncodingProfile);

            ISwitchableCaptureDevice switchableDevice = m_selectedCaptureDevice as ISwitchableCaptureDevice;
            if (switchableDevice != null)
            {
                // A switchable device switches to the first of its underlying devices that
                // supports the chosen profile, before the capture document is built around it.
                switchableDevice.SelectFirstCaptureDeviceMatchingEncodingProfile(m_selectedEncodingProfile);
            }

            return new SimpleCaptureDocument(m_selectedCaptureDevice, m_selectedDataInputDevice, outputNode);
        }

        /// <summary>
        /// Create the recording document for the given scene.
        /// </summary>
        /// <param name="scene">The scene from which the description comes.</param>
        /// <param name="videoOrientationEnum">The orientation to for the video frames.</param>
        /// <param name="cropToArea">Used for cropping video frames.</param>
        /// <returns>Created recording document. Is never NULL.</returns>
        protected IRecordingDocument CreateRecordingDocument(IPresenterItemScene scene, VideoOrientationEnum videoOrientationEnum, Rect2? cropToArea)
        {
            RecordingDocument result = new RecordingDocument();
            string sceneName = DataFormatter.CreateUniversalSortableNameFromDateTime(scene.CreatedDate);
            RecordingDestFileDescriptor calDesc =
                        new RecordingDestFileDescriptor(
                            MediaHelper.BuildMediaFileName(scene, sceneName, m_selectedEncodingProfile.Extension, false),
                            new VideoOrientation(videoOrientationEnum),
                            cropToArea);

            // Add destinations
            result.DestFileDescriptorMap[0] = calDesc;

            // Create thumbnail
            var thumbDesc = MediaHelper.CreateThumbnailDescriptor(scene, 0, false);
            thumbDesc.CaptureDevicePath = m_selectedCaptureDevice.Path;
            result.ThumbnailDescriptor = thumbDesc;

            return result;
        }

        #endregion

        #region DisposableViewModelBase overrides

        protected override void DisposeDerived()
        {
            DisposeSceneRecorder();

            // A document still held at dispose time was never saved, so it is deleted rather than
            // kept.
            if (m_currentDocument != null)
            {
                try
                {
                    m_currentDocument.DeleteMatch();
                }
                catch (PresenterModelException e)
                {
                    Logger.LogError("DisposeDerived: " + e);
                }
                m_currentDocument = null;
            }

            m_encodingProfileEnumeratorHelper = null;
            m_selectedCaptureDevice = null;
            m_selectedEncodingProfile = null;
            m_currentDocument = null;
            m_lastRecordedDocument = null;
        }

        #endregion

        #region Overridable methods

        /// <summary>
        /// Dispose the scene recorder
        /// </summary>
        protected void DisposeSceneRecorder()
        {
            if (m_sceneRecorder != null)
            {
                // Only StateChanged is unsubscribed here. RecordingStopped stays attached to the
                // recorder being disposed.
                m_sceneRecorder.StateChanged -= SceneRecorder_StateChanged;
                m_sceneRecorder.Dispose();
                m_sceneRecorder = null;
            }
        }

        #endregion

        #region Members

        private EncodingProfileEnumeratorHelper m_encodingProfileEnumeratorHelper;
        private ICaptureComponentFactory m_captureComponentFactory;
        private ISceneRecorder m_sceneRecorder;
        private IVideoAudioCaptureDevice m_selectedCaptureDevice;
        private IDataCaptureDevice m_selectedDataInputDevice;
        private IVideoEncodingProfile m_selectedEncodingProfile;
        private IPresenterItemMatch m_lastRecordedDocument;
        private IPresenterItemMatch m_currentDocument;

        private IGlobalCacheManager m_globalCacheManager;
        private long m_destinationCollection;

        /// <summary>
        /// true means the next stop saves the document and false means it is deleted. Only
        /// CancelRecord sets it to false.
        /// </summary>
        public bool m_needToSaveDocument = true;

        #endregion

        #region ISceneDrawingControl implementation

        void ISceneDrawingControl.SetSceneDrawing(IDocument document)
        {
            CurrentDocument.SceneList[0].SetViewDrawingDocument(0, document);
        }

        void ISceneDrawingControl.AddImageResource(IImageResource image)
        {
            // The check skips an image that the scene already holds, so adding the same image
            // twice has no further effect.
            if (!(CurrentDocument.SceneList[0].ImageResourceManager).ContainsImageResource(image))
            {
                CurrentDocument.SceneList[0].ImageResourceManager.AddImageResource(image);
            }
        }

        void ISceneDrawingControl.RemoveImageResource(string id)
        {
            CurrentDocument.SceneList[0].ImageResourceManager.RemoveImageResource(id);
        }
        #endregion

    }
}
