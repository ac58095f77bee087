/*
 * Coordinates live capture by wiring a capture view model, which records, to a live preview view
 * model, which shows the video, and keeps them on the same capture device, data input device and
 * viewport. User commands (start, stop, toggle, cancel, switch source) are bound locally and run
 * against the capture view model. Its recorder state is mapped to a media flow state, which drives
 * when each command can execute. Activate(true) selects a device and looks up the library document
 * to save into. Activate(false) stops any recording and releases the device, remembering it for
 * the next activation. Results of the library lookups arrive through retriever events and set
 * CurrentLibraryDocument.
 */
using System;
using System.Diagnostics;
using System.Windows.Input;

using Renmevik.Common;
using Renmevik.Component.Media;
using Renmevik.Library.Base;
using Renmevik.Math;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;


namespace Renmevik.ViewModel.Media
{
    /// <summary>
    /// Provides an MVVM interface to control live media capture.
    /// </summary>
    public class LiveRecorderViewModel : DisposableViewModelBase, ILiveRecorderViewModel
    {
        #region public members
        /// <summary>
        /// The default orientation for media flow
        /// </summary>
        public VideoOrientationEnum DEFAULT_VIDEO_ORIENTATION = VideoOrientationEnum.Standard;
        #endregion

        #region private Members
        /// <summary>
        /// Holds a reference to the selected Capture Device
        /// </summary>
        IVideoAudioCaptureDevice m_selectedCaptureDevice;

        /// <summary>
        /// Keeps track of the last default device selected
        /// </summary>
        IVideoAudioCaptureDevice m_defaultCaptureDevice;

        /// <summary>
        /// Holds a reference to the device that collects data from the XMC
        /// </summary>
        IDataSourceDeviceProxy m_datasourceInputDevice;

        /// <summary>
        /// Helper to manage Input Devices enumeration
        /// </summary>
        CaptureDeviceEnumeratorHelper m_captureDeviceEnumeratorHelper;

        /// <summary>
        /// Created in the constructor, configured by SetViewPort, exposed through ViewBoxManager
        /// and cleared on disposal.
        /// </summary>
        IViewBoxManager m_viewBoxManager;

        /// <summary>
        /// The core CaptureViewModel instance driving the capture,
        /// but not the preview.
        /// </summary>
        CaptureViewModel m_captureViewModel;

        /// <summary>
        /// The LivePreviewViewModel instance responsible for handling
        /// video capture preview.
        /// </summary>
        LivePreviewViewModel m_livePreviewViewModel;

        /// <summary>
        /// Object that fills info on the Video Library Document to which live capture should save
        /// </summary>
        IPresenterItemMatchListDataRetriever m_libraryDocumentDataRetriever;

        /// <summary>
        /// Object that fills info on the Video Library Document to which live capture should save
        /// </summary>
        IPresenterItemMatchDataRetriever m_matchDataRetriever;

        /// <summary>
        /// Current Library document to which live capture should save
        /// </summary>
        IPresenterItemMatch m_currentLibraryDocument;

        /// <summary>
        /// Set only by Activate and cleared on disposal; read through IsActive.
        /// </summary>
        bool m_isActive;

        /// <summary>
        /// Last captured error
        /// </summary>
        Exception m_lastError;

        /// <summary>
        /// The encoding profile to be used next time capture device will be selected. Has no direct impact on current device.
        /// </summary>
        IVideoAudioEncodingProfile m_desiredEncodingProfile;

        /// <summary>
        /// indicate whether we should take into consideration the IP camera
        /// </summary>
        bool m_useIPCamera;
        #endregion

        #region construction and disposal
        /// <summary>
        /// Constructs a <see cref="LiveRecorderViewModel"/> instance.
        /// </summary>
        /// <param name="captureComponentFactory"></param>
        /// <param name="videoComponentFactory"></param>
        /// <param name="compositionView"></param>
        /// <param name="presenterContext"></param>
        /// <param name="currentDCPRef">the current DCP reference, to which content will be loaded. can be null</param>
        /// <param name="matchDataRetriever">the object to retrieve match data. can be null</param>
        /// <param name="useIPCamera">indicates whether to take into consideration IP cameras or unix streams</param>
        public LiveRecorderViewModel(ICaptureComponentFactory captureComponentFactory, IVideoComponentFactory videoComponentFactory, ICompositionView compositionView, IPresenterContext presenterContext, DCPReference currentDCPRef, IPresenterItemMatchDataRetriever matchDataRetriever, bool useIPCamera)
        {
            // Only presenterContext is checked; the factories and compositionView are passed on as
            // given.
            Guard.ArgumentNull("presenterContext", presenterContext);

            m_captureDeviceEnumeratorHelper = new CaptureDeviceEnumeratorHelper(captureComponentFactory, useIPCamera);

            // Seeds the device that the first Activate(true) selects; Activate(false) later
            // replaces it with the device that was in use.
            m_defaultCaptureDevice = m_captureDeviceEnumeratorHelper.DefaultVideoAudioCaptureDevice;

            m_libraryDocumentDataRetriever = presenterContext.PresenterItemRetrieverFactory.CreatePresenterItemMatchListDataRetriever();

            // The retrieved match arrives through this event, not as a return value of the
            // retrieval call; DisposeDerived detaches the handler.
            m_libraryDocumentDataRetriever.PresenterItemMatchRetrieved += new PresenterItemMatchRetrievedHandler(LibraryDocumentDataRetriever_PresenterItemMatchRetrieved);


            // The match retriever is kept only when both arguments are given; otherwise it stays
            // null and Activate falls back to retrieving the most recent library document.
            if (currentDCPRef != null && matchDataRetriever != null)
            {
                m_matchDataRetriever = matchDataRetriever;
                m_matchDataRetriever.Finished += OnMatchDataRetrieved;
                m_matchDataRetriever.Error += OnMatchDataRetrieveError;
            }

            m_captureViewModel = new CaptureViewModel(captureComponentFactory, presenterContext.GlobalCacheManager);
            // These three subscriptions keep the media flow state, LastError, the live preview and
            // the library document in step with the capture view model; DisposeDerived removes
            // them before disposing it.
            m_captureViewModel.PropertyChanged += CaptureViewModel_PropertyChanged;
            m_captureViewModel.RecorderStateChanged += CaptureViewModel_RecorderStateChanged;
            m_captureViewModel.RecordingStopped += CaptureViewModel_RecordingStopped;

            // The preview gets no device here; SelectVideoAudioInputDevice supplies one, together
            // with the capture view model's preview transport control.
            m_livePreviewViewModel = new LivePreviewViewModel(videoComponentFactory, captureComponentFactory, compositionView);

            m_selectedCaptureDevice = null;

            m_useIPCamera = useIPCamera;

            m_currentLibraryDocument = null;

            m_isActive = false;

            m_viewBoxManager = new ViewBoxManager();

            // Runs last, because the bindings call handlers that read the capture view model and
            // the device helper.
            this.InitCommandBindings();
        }

        /// <summary>
        /// Handlers are detached before the capture and preview view models are disposed, so no
        /// late event reaches this object after teardown. The match retrievers are only
        /// unsubscribed here, not disposed.
        /// </summary>
        protected override void DisposeDerived()
        {
            Logger.LogInfo(">>> LiveRecorder disposed");

            m_captureDeviceEnumeratorHelper = null;

            if (m_libraryDocumentDataRetriever != null)
            {
                m_libraryDocumentDataRetriever.PresenterItemMatchRetrieved -= new PresenterItemMatchRetrievedHandler(LibraryDocumentDataRetriever_PresenterItemMatchRetrieved);
                m_libraryDocumentDataRetriever = null;
            }
            if (m_matchDataRetriever != null)
            {
                m_matchDataRetriever.Finished -= OnMatchDataRetrieved;
                m_matchDataRetriever.Error -= OnMatchDataRetrieveError;
                m_matchDataRetriever = null;
            }

            if (m_captureViewModel != null)
            {
                m_captureViewModel.PropertyChanged -= CaptureViewModel_PropertyChanged;
                m_captureViewModel.RecorderStateChanged -= CaptureViewModel_RecorderStateChanged;
                m_captureViewModel.RecordingStopped -= CaptureViewModel_RecordingStopped;
                m_captureViewModel.Dispose();
                m_captureViewModel = null;
            }

            if (m_datasourceInputDevice != null)
            {
                // The data device's dispatcher still holds the preview and capture view models, so
                // both references are cleared before those view models are disposed below.
                m_datasourceInputDevice.ControlDispatcher.LivePreviewControl = null;
                m_datasourceInputDevice.ControlDispatcher.SceneDrawingControl = null;
                m_datasourceInputDevice = null;
            }

            if (m_livePreviewViewModel != null)
            {
                m_livePreviewViewModel.Dispose();
                m_livePreviewViewModel = null;
            }

            m_viewBoxManager = null;
            m_selectedCaptureDevice = null;
            m_currentLibraryDocument = null;
            m_isActive = false;
        }
        #endregion

        #region public methods

        public bool IsActive
        {
            get { return m_isActive; }
        }

        /// <summary>
        /// Forwards only to the live preview view model; the capture view model's events are
        /// subscribed once, in the constructor.
        /// </summary>
        public void RegisterEvents()
        {
            m_livePreviewViewModel.RegisterEvents();
        }

        public void UnregisterEvents()
        {
            m_livePreviewViewModel.UnregisterEvents();
        }

        #region ICaptureOperations

        ///<see cref="MediaFlowCommands.StartFlowCommand"/>
        public ICommand StartFlowCommand
        {
            get { return MediaFlowCommands.StartFlowCommand; }
        }

        /// <summary>
        /// Bound to StartFlowCommand by InitCommandBindings; the routed command parameter may carry
        /// an orientation.
        /// </summary>
        void StartFlow_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            // The as cast to a nullable enum yields a value only when the parameter is a boxed
            // VideoOrientationEnum; any other parameter, or none, gives null and the default
            // orientation is used.
            VideoOrientationEnum? orientation = e.Parameter as VideoOrientationEnum?;

            if (orientation != null)
            {
                this.StartFlow(orientation.Value);
            }
            else
            {
                this.StartFlow();
            }

            // Marks the routed command handled so it does not bubble further.
            e.Handled = true;
        }

        void StartFlow_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.CanStartFlow;
        }

        public void StartFlow()
        {
            this.StartFlow (DEFAULT_VIDEO_ORIENTATION);
        }

        /// <summary>
        /// Failures are wrapped with a context message and reported through SystemUIHandler; when
        /// no handler is set they are swallowed.
        /// </summary>
        public void StartFlow(VideoOrientationEnum videoOrientationEnum)
        {
            try
            {
                // The second argument is passed as null here.
                m_captureViewModel.StartRecord(videoOrientationEnum, null);
            }
            catch(Exception e)
            {
                if (null != this.SystemUIHandler)
                {
                    this.SystemUIHandler.ReportException(new Exception("Cannot start capture", e));
                }
            }
        }

        /// <summary>
        /// Builds a reference box for the video in the viewport and maps the drawing viewport into
        /// that box for the live preview.
        /// </summary>
        public void SetViewPort(Rect2 videoViewPort, Rect2 drawingViewPort, double drawingRotationDeg, double drawingScale)
        {
            // Starts from a 100 by 56.25 box, a 16:9 ratio because 100 / 56.25 = 1.777..., and
            // lets the manager fit it into videoViewPort with UniformToFill.
            m_viewBoxManager.StretchMode = StretchMode.UniformToFill;
            m_viewBoxManager.ViewPort = videoViewPort;
            m_viewBoxManager.OriginalViewBox = new Rect2(0.0, 0.0, 100.0, 56.25);

            // Reads back the box the manager computed for that fit.
            Rect2 referenceBox = m_viewBoxManager.ViewBox;

            // Shifting by the negated P00 corner moves that corner to the origin; for example a
            // box whose P00 is (-10, 0) ends up with P00 at (0, 0) and the same size.
            referenceBox = referenceBox.Shift(-referenceBox.P00);
            // The shifted box becomes the manager's new original view box, so later reads of
            // ViewBoxManager use the origin-based reference.
            m_viewBoxManager.OriginalViewBox = referenceBox;

            // The drawing viewport is given relative to videoViewPort and is converted into
            // referenceBox coordinates, so the preview can place drawings in the same space as the
            // video.
            Rect2 drawingViewBox = drawingViewPort.Transform(videoViewPort, referenceBox);
            m_livePreviewViewModel.SetViewBox(referenceBox, drawingViewBox, drawingRotationDeg, drawingScale);
        }

        #endregion

        /// <summary>
        /// Passes straight through to the capture view model, which holds the value.
        /// </summary>
        public long DestinationCollection
        {
            get { return m_captureViewModel.DestinationCollection; }
            set { m_captureViewModel.DestinationCollection = value; }
        }

        /// <summary>
        /// Starting is allowed only from the Preview state, meaning a device is selected and
        /// previewing but not recording.
        /// </summary>
        public bool CanStartFlow
        {
            get { return IsReady; }
        }

        #region IStoppableCaptureOperations
        ///<see cref="MediaFlowCommands.StopFlowCommand"/>
        public ICommand StopFlowCommand
        {
            get { return MediaFlowCommands.StopFlowCommand; }
        }

        void StopFlow_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            this.StopFlow();
            e.Handled = true;
        }

        void StopFlow_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.CanStopFlow;
        }

        public void StopFlow()
        {
            try
            {
                // Errors are wrapped and reported through SystemUIHandler when one is set;
                // otherwise they are swallowed.
                m_captureViewModel.StopRecord();
            }
            catch (Exception ex)
            {
                if (null != this.SystemUIHandler)
                {
                    this.SystemUIHandler.ReportException(new Exception("Cannot stop capture", ex));
                }
            }
        }

        /// <summary>
        /// True only while the recorder is in the Recording state; Start_Pending and Stop_Pending
        /// both give false.
        /// </summary>
        public bool CanStopFlow
        {
            get { return IsFlowing; }
        }
        #endregion

        #region IToggableCaptureOperations
        ///<see cref="MediaFlowCommands.ToggleFlowCommand"/>
        public ICommand ToggleFlowCommand
        {
            get { return MediaFlowCommands.ToggleFlowCommand; }
        }

        void ToggleFlow_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            VideoOrientationEnum? orientation = e.Parameter as VideoOrientationEnum?;

            if (orientation != null)
            {
                this.ToggleFlow(orientation.Value);
            }
            else
            {
                this.ToggleFlow();
            }

            e.Handled = true;
        }

        void ToggleFlow_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.CanToggleFlow;
        }

        public void ToggleFlow()
        {
            this.ToggleFlow (DEFAULT_VIDEO_ORIENTATION);
        }

        /// <summary>
        /// Chooses the action from the current state. The orientation is used only on the start
        /// path.
        /// </summary>
        public void ToggleFlow(VideoOrientationEnum videoOrientationEnum)
        {
            if (this.IsFlowing)
            {
                this.StopFlow();
            }
            else
            {
                this.StartFlow(videoOrientationEnum);
            }
        }

        public bool CanToggleFlow
        {
            // When flowing this reduces to CanStopFlow, which is then true; otherwise it is
            // CanStartFlow, so a recorder that is neither previewing nor recording cannot toggle.
            get { return this.IsFlowing ? this.CanStopFlow : this.CanStartFlow; }
        }
        #endregion

        #region ICancellableCapturOperations
        ///<see cref="MediaFlowCommands.CancelFlowCommand"/>
        public ICommand CancelFlowCommand
        {
            get { return MediaFlowCommands.CancelFlowCommand; }
        }

        void CancelFlow_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            this.CancelFlow();
            e.Handled = true;
        }

        void CancelFlow_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.CanCancelFlow;
        }

        /// <summary>
        /// Same reporting rule as StopFlow; the capture view model decides what is discarded.
        /// </summary>
        public void CancelFlow()
        {
            try
            {
                m_captureViewModel.CancelRecord();
            }
            catch (Exception ex)
            {
                if (null != this.SystemUIHandler)
                {
                    this.SystemUIHandler.ReportException(new Exception("Cannot cancel capture", ex));
                }
            }
        }

        /// <summary>
        /// Cancelling has the same precondition as stopping: the recorder must be Recording.
        /// </summary>
        public bool CanCancelFlow
        {
            get { return CanStopFlow; }
        }
        #endregion

        /// <summary>
        /// Device used to control or acquire motion data,
        /// live as well as historical data (via library).
        /// </summary>
        public IDataSourceDeviceProxy SelectedDataInputDevice
        {
            get { return m_datasourceInputDevice; }
            // Switching devices detaches the preview and scene drawing controls from the old
            // device's dispatcher and attaches this object's view models to the new one. A null
            // value only detaches.
            set
            {
                // switch devices
                if (m_datasourceInputDevice != null)
                {
                    this.m_datasourceInputDevice.ControlDispatcher.LivePreviewControl = null;
                    this.m_datasourceInputDevice.ControlDispatcher.SceneDrawingControl = null;
                }

                m_datasourceInputDevice = value;

                if (m_datasourceInputDevice != null)
                {
                    this.m_datasourceInputDevice.ControlDispatcher.LivePreviewControl = m_livePreviewViewModel;
                    this.m_datasourceInputDevice.ControlDispatcher.SceneDrawingControl = m_captureViewModel;
                }

                // forward device to other view models
                m_captureViewModel.SelectDataInputDevice(value);
                // Both view models receive the new device, including null, so they do not keep a
                // device that was detached from the dispatcher.
                m_livePreviewViewModel.SelectDataDevice(value);

                // Re-selecting the current capture device rebuilds the capture and preview
                // pipeline with the new data device; this also stops a running recording.
                this.SelectVideoAudioInputDevice(m_selectedCaptureDevice);

                RaisePropertyChanged("SelectedDataInputDevice");
            }
        }

        #region ISwitchCameraOperations

        ///<see cref="RecorderCommands.SwitchCameraCommand"/>
        public ICommand SwitchSourceCommand
        {
            get { return RecorderCommands.SwitchCameraCommand; }
        }

        void SwitchSource_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            this.SwitchSource();
            e.Handled = true;
        }

        void SwitchSource_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.CanSwitchSource;
        }

        /// <summary>
        /// With IP cameras the default device is always selected, following the two-device rule
        /// noted below. Otherwise the helper picks the device after the current one.
        /// </summary>
        public void SwitchSource()
        {
            // select default device, since only two devices exist
            if (m_useIPCamera)
            {
                this.SelectVideoAudioInputDevice (m_captureDeviceEnumeratorHelper.DefaultVideoAudioCaptureDevice);
                return;
            }
            this.SelectVideoAudioInputDevice(m_captureDeviceEnumeratorHelper.GetNextAvailableVideoAudioCaptureDevice (this.SelectedCaptureDevice));
        }

        public bool CanSwitchSource
        {
            get
            {
                if (m_useIPCamera)
                {
                    // In IP camera mode a single available device is enough, because switching
                    // re-selects the default device.
                    return (!IsFlowing && m_captureDeviceEnumeratorHelper != null && m_captureDeviceEnumeratorHelper.AvailableVideoAudioCaptureDeviceList.Count > 0);
                }
                // Without IP cameras at least two devices are needed; with one device the switch
                // would land on the same device, so the command is disabled. Switching is never
                // allowed while recording.
                return (!IsFlowing && m_captureDeviceEnumeratorHelper != null && m_captureDeviceEnumeratorHelper.AvailableVideoAudioCaptureDeviceList.Count > 1);
            }
        }
        #endregion

        /// <summary>
        /// Maps the recorder state one to one onto the media flow state; Recording becomes Flowing,
        /// and the two pending states become Starting and Stopping.
        /// </summary>
        public MediaFlowState MediaFlowState
        {
            get
            {
                if (m_captureViewModel != null)
                {
                    RecorderState state = m_captureViewModel.GetRecorderState();

                    if(state == RecorderState.Stopped)
                        return MediaFlowState.Stopped;
                    if(state == RecorderState.Preview)
                        return MediaFlowState.Preview;
                    if(state == RecorderState.Recording)
                        return MediaFlowState.Flowing;
                    if(state == RecorderState.Stop_Pending)
                        return MediaFlowState.Stopping;
                    if(state == RecorderState.Paused)
                        return MediaFlowState.Paused;
                    if(state == RecorderState.Start_Pending)
                        return MediaFlowState.Starting;

                    // An unmapped recorder state triggers the assertion in debug builds and falls
                    // back to Stopped in every build.
                    Debug.Assert(false, "New RecorderState not handled");
                    return MediaFlowState.Stopped;
                }

                // After disposal the capture view model is null, so the state reads as Stopped.
                return MediaFlowState.Stopped;
            }
        }

        public bool IsReady
        {
            get { return this.MediaFlowState == MediaFlowState.Preview; }
        }

        public bool IsFlowing
        {
            get { return this.MediaFlowState == MediaFlowState.Flowing; }
        }

        /// <summary>
        /// Always returns zero; the recorded duration comes from GetFlowDuration, which asks the
        /// capture view model.
        /// </summary>
        public long FlowDuration
        {
            get { return 0; }
        }

        public IVideoAudioCaptureDevice SelectedCaptureDevice
        {
            get { return m_selectedCaptureDevice; }
            // Private so that only SelectVideoAudioInputDevice changes the device, after the
            // capture and preview view models have been switched.
            private set
            {
                m_selectedCaptureDevice = value;

                RaisePropertyChanged("SelectedCaptureDevice");
            }
        }

        #region generic model providers
        public IViewBoxManager ViewBoxManager
        {
            get { return m_viewBoxManager; }
        }
        #endregion

        public Renmevik.Model.Drawing.VideoOrientationEnum PreviewOrientation
        {
            get { return m_livePreviewViewModel.GetPreviewOrientation(); }

            set
            {
                // The change notification is raised only when the preview view model reports that
                // the orientation was updated.
                if (m_livePreviewViewModel.UpdatePreviewOrientation(value))
                {
                    RaisePropertyChanged("PreviewOrientation");
                }
            }
        }

        /// <summary>
        /// Setting a new profile re-runs device selection with the current device, so the profile
        /// reaches the capture view model's SelectDevice at once. This also stops a running
        /// recording.
        /// </summary>
        public IVideoAudioEncodingProfile DesiredEncodingProfile
        {
            get { return m_desiredEncodingProfile; }
            set
            {
                // A repeated value returns early, so setting the same profile does not restart the
                // device.
                if (value == m_desiredEncodingProfile)
                    return;

                m_desiredEncodingProfile = value;
                SelectVideoAudioInputDevice(m_selectedCaptureDevice);
                RaisePropertyChanged("DesiredEncodingProfile");
            }
        }

        public IPresenterItemMatch CurrentLibraryDocument
        {
            get { return m_currentLibraryDocument; }
            set
            {
                m_currentLibraryDocument = value;
                RaisePropertyChanged("CurrentLibraryDocument");
                // Raised on every assignment, including the same value or null, so bindings of
                // EnterTaggerModeCommand re-query whether they can execute.
                this.RaiseCanExecuteChanged(EasyCaptureCommands.EnterTaggerModeCommand);
            }
        }

        /// <summary>
        /// Returns the <see cref="LivePreviewViewModel"/> instance
        /// associated with this LiveRecorder.
        /// </summary>
        public ILivePreviewViewModel LivePreviewViewModel
        {
            get { return m_livePreviewViewModel; }
        }

        /// <summary>
        /// Provides the last known error, such as recording errors
        /// and device errors (invalid and unsupported devices).
        /// </summary>
        public Exception LastError
        {
            get { return m_lastError; }
            private set
            {
                m_lastError = value;
                RaisePropertyChanged("LastError");
            }
        }

        /// <summary>
        /// Reads the duration from the capture view model on each call, so it fails with a null
        /// reference after disposal.
        /// </summary>
        public long GetFlowDuration()
        {
            return m_captureViewModel.GetRecordedDuration();
        }
        #endregion

        #region private methods
        /// <summary>
        /// Raised by the capture view model when a recording ends; the error, possibly null,
        /// replaces LastError and raises its change notification.
        /// </summary>
        void CaptureViewModel_RecordingStopped(Exception error)
        {
            LastError = error;
        }

        /// <summary>
        /// MediaFlowState is re-announced on every transition, while the derived flags and command
        /// states are refreshed only when a transition crosses into or out of Preview or Recording.
        /// </summary>
        private void CaptureViewModel_RecorderStateChanged(RecorderState oldState, RecorderState newState)
        {
            RaisePropertyChanged("MediaFlowState");

            // Example: Preview to Start_Pending leaves Preview, so IsReady and the start and
            // toggle commands are refreshed; the Recording check below does not fire.
            if ((newState == RecorderState.Preview && oldState != RecorderState.Preview) || (newState != RecorderState.Preview && oldState == RecorderState.Preview))
            {
                RaisePropertyChanged("IsReady");
                this.RaiseCanExecuteChanged(this.StartFlowCommand);
                this.RaiseCanExecuteChanged(this.ToggleFlowCommand);
            }

            // Example: Start_Pending to Recording enters Recording, so IsFlowing and the stop and
            // toggle commands are refreshed; the Preview check above does not fire.
            if ((newState == RecorderState.Recording && oldState != RecorderState.Recording) || (newState != RecorderState.Recording && oldState == RecorderState.Recording))
            {
                RaisePropertyChanged("IsFlowing");
                this.RaiseCanExecuteChanged(this.StopFlowCommand);
                this.RaiseCanExecuteChanged(this.ToggleFlowCommand);
            }
        }

        private void CaptureViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A new recorded document triggers a lookup of the most recent library document; the
            // result arrives through the PresenterItemMatchRetrieved handler.
            if (e.PropertyName == "LastRecordedDocument")
            {
                this.RetrieveMostRecentLibraryDocument();
            }
            else if (BindableObject.IsProperty(sender, e, "CurrentDocument"))
            {
                // A new capture document means a new scene and clock, so the preview is
                // reconfigured to match.
                this.ConfigureLivePreview();
            }
        }

        /// <summary>
        /// Requires the capture view model to have a current document with at least one scene;
        /// otherwise the lookup below throws.
        /// </summary>
        protected void ConfigureLivePreview()
        {
            // Only the first scene is used; its image resources feed the preview.
            IPresenterItemScene scene = m_captureViewModel.CurrentDocument.SceneList[0];

            m_livePreviewViewModel.ImageResourceManager = scene.ImageResourceManager;

            // The preview shares the capture's master clock, so previewed drawings follow the
            // recording's timing.
            m_livePreviewViewModel.MasterClock = m_captureViewModel.MasterClock;
        }

        /// <summary>
        /// Selects a new capture device, which will be used by this recorder and
        /// associated preview control.
        /// </summary>
        /// <param name="device">the device to select</param>
        private void SelectVideoAudioInputDevice(IVideoAudioCaptureDevice device)
        {
            // A running recording is stopped before the device changes, because the capture
            // pipeline is rebuilt below.
            if (IsFlowing)
            {
                this.StopFlow();
            }

            // The capture view model is switched first because it returns the preview transport
            // control that the preview needs.
            IPreviewTransportControl previewTransportControl = m_captureViewModel.SelectDevice(device, m_desiredEncodingProfile);

            m_livePreviewViewModel.SelectDevice(device, previewTransportControl);

            // A null device only deselects, so no document configuration is done for it.
            if (device != null)
            {
                this.ConfigureLivePreview();
            }

            // Set last, so listeners of the change notification see both view models already on
            // the new device.
            SelectedCaptureDevice = device;
        }

        /// <summary>
        /// Activating selects a device when none is selected and starts a library document lookup;
        /// deactivating stops any recording and releases the device.
        /// </summary>
        public void Activate(bool activate)
        {
            if (activate)
            {
                // Repeated activation is ignored, so no second device selection or library lookup
                // happens.
                if (m_isActive)
                {
                    return;
                }

                if (SelectedCaptureDevice == null)
                {
                    try
                    {
                        SelectVideoAudioInputDevice(m_defaultCaptureDevice);
                    }
                    catch (Exception)
                    {
                        // The recorder is marked active even when selecting the device fails. A
                        // later Activate(true) then returns at the check above without retrying,
                        // until Activate(false) runs.
                        m_isActive = true;
                        throw;
                    }
                }

                m_isActive = true;

                Logger.LogInfo(">>> LiveRecorder activated");

                // The match retriever exists only when the constructor received both a DCP
                // reference and a retriever; without it the most recent library document is used.
                if (m_matchDataRetriever == null)
                {
                    RetrieveMostRecentLibraryDocument();
                }
                else
                {
                    RetrieveCurrentLibraryDocument();
                }
            }
            else
            {
                if (IsFlowing)
                {
                    StopFlow();
                }

                // The device in use is remembered as the default, so the next activation reselects
                // it rather than the helper's original default.
                if (SelectedCaptureDevice != null)
                {
                    m_defaultCaptureDevice = SelectedCaptureDevice;

                    // Selecting null detaches the device from both the capture and preview view
                    // models.
                    SelectVideoAudioInputDevice (null);
                }

                m_isActive = false;

                Logger.LogInfo(">>> LiveRecorder deactivated");
            }
        }

        /// <summary>
        /// A failed lookup clears the target document rather than keeping a stale one.
        /// </summary>
        private void OnMatchDataRetrieveError (IPresenterItemMatch piMatch, object userState, Exception ex)
        {
            this.CurrentLibraryDocument = null;
        }

        private void OnMatchDataRetrieved (IPresenterItemMatch piMatch, object userState)
        {
            this.CurrentLibraryDocument = piMatch;
        }

        /// <summary>
        /// Computes the library document to use to import capture video files.
        /// This is based on the current Library document.
        /// </summary>
        private void RetrieveCurrentLibraryDocument()
        {
            // Starts the lookup only; the result comes through OnMatchDataRetrieved or
            // OnMatchDataRetrieveError, which set CurrentLibraryDocument.
            m_matchDataRetriever.RetrieveData ();
        }
        #endregion

        #region Private method to retrieve the most recent library document

        /// <summary>
        /// Retrieves the most recent library document
        /// </summary>
        private void RetrieveMostRecentLibraryDocument()
        {
            try
            {
                // Called with all three arguments null; a match is delivered later through
                // PresenterItemMatchRetrieved. Only errors thrown during this call are caught
                // here.
                m_libraryDocumentDataRetriever.RetrieveMostRecentPresenterItemMatch(null, null, null);
            }
            catch (Exception ex)
            {
                // With no SystemUIHandler set, the failure is swallowed and CurrentLibraryDocument
                // keeps its previous value.
                if (null != this.SystemUIHandler)
                {
                    string errorMessage = "Cannot retrieve most recent Library document.";
                    this.SystemUIHandler.ReportException(new Exception(errorMessage, ex));
                }
            }
        }
        /// <summary>
        /// Handles the call to the PresenterItemMatchRetrieved event of the m_libraryDocumentDataRetriever
        /// </summary>
        /// <param name="presenterItemMatch">the presenter Item match found</param>
        /// <param name="queryToken"></param>
        private void LibraryDocumentDataRetriever_PresenterItemMatchRetrieved(IPresenterItemMatch presenterItemMatch, QueryToken queryToken)
        {
            // Any delivered match, including null, replaces the current library document.
            this.CurrentLibraryDocument = presenterItemMatch;
        }
        #endregion

        #region private helpers
        /// <summary>
        /// Each command is bound to its execute and can-execute handlers; RaiseCanExecuteChanged
        /// calls elsewhere refresh only the start, stop and toggle commands.
        /// </summary>
        private void InitCommandBindings()
        {
            this.AddLocalCommandBinding(StartFlowCommand, StartFlow_Execute, StartFlow_CanExecute);
            this.AddLocalCommandBinding(StopFlowCommand, StopFlow_Execute, StopFlow_CanExecute);
            this.AddLocalCommandBinding(ToggleFlowCommand, ToggleFlow_Execute, ToggleFlow_CanExecute);
            this.AddLocalCommandBinding(CancelFlowCommand, CancelFlow_Execute, CancelFlow_CanExecute);
            this.AddLocalCommandBinding(SwitchSourceCommand, SwitchSource_Execute, SwitchSource_CanExecute);
        }
        #endregion
    }
}
