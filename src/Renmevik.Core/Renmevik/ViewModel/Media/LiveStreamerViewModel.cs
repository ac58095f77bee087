namespace Renmevik.ViewModel.Media
{
    using System.Windows.Input;
    using Renmevik.Component.Media;
    using Renmevik.Math;

    /// <summary>
    /// Live streamer viewmodel abstracting the streaming of live media
    /// </summary>
    public class LiveStreamerViewModel : DisposableViewModelBase, ILiveMediaStreamerViewModel
    {

        /// <summary>
        /// Never assigned in the code shown, so StartFlow() and ToggleFlow() without an argument
        /// use the enum's default value unless a caller sets this field.
        /// </summary>
        public VideoOrientationEnum DEFAULT_VIDEO_ORIENTATION;

        /// <summary>
        /// m_selectedCaptureDevice: selected video/audio device
        /// </summary>
        private IVideoAudioCaptureDevice  m_selectedCaptureDevice;

        /// <summary>
        /// m_defaultCaptureDevice: default video/audio device
        /// </summary>
        private IVideoAudioCaptureDevice  m_defaultCaptureDevice;

        /// <summary>
        /// m_datasourceInputDevice: select virtual data input device (may be null)
        /// </summary>
        private IDataSourceDeviceProxy  m_datasourceInputDevice;

        /// <summary>
        /// for global accesss of the device enumeration implementation
        /// </summary>
        private CaptureDeviceEnumeratorHelper m_captureDeviceEnumeratorHelper;

        /// <summary>
        /// for global accesss to a capure compoenent factory
        /// </summary>
        private ICaptureComponentFactory m_captureComponentFactory;


        /// <summary>
        /// for global accesss of the encoding profile enumeration implementation
        /// </summary>
        private EncodingProfileEnumeratorHelper m_encodingProfileEnumeratorHelper;


        /// <summary>
        /// provides viewbox transformation for the live preview
        /// </summary>
        private IViewBoxManager m_viewBoxManager;

        /// <summary>
        /// take care of streaming (null if no device is selected)
        /// </summary>
        private INetworkMediaStreamer m_networkMediaStreamer;

        /// <summary>
        /// Sink view model for live preview
        /// </summary>
        private LivePreviewViewModel m_livePreviewViewModel;

        /// <summary>
        /// True if the LiveStreamerViewModel is active otherwise false
        /// </summary>
        private bool m_isActive;

        /// @field lastError Last error reported by the recorder
        private System.Exception m_lastError;

        /// <summary>
        /// Stays null until DesiredEncodingProfile is set; CreateCaptureDocument reads its
        /// VideoKbps only when it is set.
        /// </summary>
        private IVideoAudioEncodingProfile m_desiredEncodingProfile;

        /// <summary>
        /// Construction selects no device and creates no streamer; Activate(true) does that, so
        /// MediaFlowState stays Uninitialized until then.
        /// </summary>
        public LiveStreamerViewModel(ICaptureComponentFactory captureComponentFactory, IVideoComponentFactory videoComponentFactory, ICompositionView compositionView)
        {
            // create global helper
            m_captureComponentFactory = captureComponentFactory;
            // The second argument is passed as false to the enumerator helper; its meaning is
            // defined by CaptureDeviceEnumeratorHelper.
            m_captureDeviceEnumeratorHelper = new CaptureDeviceEnumeratorHelper(captureComponentFactory, false);
            m_encodingProfileEnumeratorHelper = new EncodingProfileEnumeratorHelper(captureComponentFactory);

            // get default device
            m_defaultCaptureDevice = m_captureDeviceEnumeratorHelper.DefaultVideoAudioCaptureDevice;

            // create live preview viewmodel
            m_livePreviewViewModel = new LivePreviewViewModel(videoComponentFactory, captureComponentFactory, compositionView);

            // A null selection makes Activate(true) pick m_defaultCaptureDevice on first
            // activation.
            m_selectedCaptureDevice = null;

            // set initial state
            m_isActive = false; // not active initially

            // composition view managers
            m_viewBoxManager = new ViewBoxManager();

            // initialize command bindings
            InitCommandBindings();
        }

        /// <summary>
        /// Dispose viewmodel
        /// </summary>
        protected override void DisposeDerived()
        {
            // Teardown order: helpers, then the data input binding, then the streamer, then the
            // preview.
            Logger.LogInfo(">>> LiveStreamerViewModel disposed");

            // reset helper
            m_encodingProfileEnumeratorHelper = null;
            // After this, CanSwitchSource returns false, but SwitchSource would throw if it were
            // still invoked.
            m_captureDeviceEnumeratorHelper = null;

            // unbind data input device
            if (m_datasourceInputDevice != null)
            {
                // Clears the preview and drawing controls from the data source dispatcher before
                // dropping the reference, so the device keeps no handle to a disposed preview.
                m_datasourceInputDevice.ControlDispatcher.LivePreviewControl = null;
                m_datasourceInputDevice.ControlDispatcher.SceneDrawingControl = null;
                m_datasourceInputDevice = null;
            }

            // dispose network streamer
            if (m_networkMediaStreamer != null)
            {
                // Handlers are detached before Dispose so a state change or error raised during
                // disposal does not reach a disposed viewmodel.
                m_networkMediaStreamer.StateChanged -= OnNetworkMediaStreamerStateChanged;
                m_networkMediaStreamer.ErrorReported -= OnNetworkMediaStreamerErrorReported;
                m_networkMediaStreamer.Dispose();
                m_networkMediaStreamer = null;
            }

            // dispose live preview
            if (m_livePreviewViewModel != null)
            {
                // Disposed after the streamer, whose MasterClock the preview may still hold.
                m_livePreviewViewModel.Dispose();
                m_livePreviewViewModel = null;
            }

            // dispose managers
            m_viewBoxManager = null;

            // release capture device
            m_selectedCaptureDevice = null;

            // set active to false
            m_isActive = false;
        }

        /// @brief Indicates if view model is active (system capture device registered, video preview registered, encoding profile set, etc)
        public bool IsActive { get { return m_isActive; } }

        /// @brief end point (url to connect the stream or null if no input selected)
        public string EndPoint { get { return m_networkMediaStreamer == null ? null : m_networkMediaStreamer.EndPoint; } }

        // ***************************
        /// <summary>
        /// Register to device events and live preview events
        /// </summary>
        public void RegisterEvents()
        {
            // register events to preview
            m_livePreviewViewModel.RegisterEvents();
        }


        /// <summary>
        /// UnRegister to device events and live preview events
        /// </summary>
        public void UnregisterEvents()
        {
            // unregister events to preview
            m_livePreviewViewModel.UnregisterEvents();
        }
        
        // ***************************
        // StartStreaming device command
        /// <summary>
        /// Start flow command
        /// </summary>
        public ICommand StartFlowCommand { get { return MediaFlowCommands.StartFlowCommand; } }

        /// <summary>
        /// Start flow command executed handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StartFlow_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            // An orientation passed as the command parameter overrides DEFAULT_VIDEO_ORIENTATION;
            // any other or null parameter uses the default.
            VideoOrientationEnum? param = e.Parameter as VideoOrientationEnum?;
            if (param != null)
            {
                StartFlow(param.Value);
            }
            else
            {
                StartFlow();
            }
            e.Handled = true;
        }

        /// <summary>
        /// Start flow command can execute handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StartFlow_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanStartFlow;
        }

        /// @brief
        /// Start flow
        public void StartFlow()
        {
            StartFlow(DEFAULT_VIDEO_ORIENTATION);
        }

        /// @brief
        /// Start flow
        public void StartFlow(VideoOrientationEnum videoOrientationEnum)
        {
            // Throws NullReferenceException when no device is selected; it is caught and reported
            // like any streaming failure, never rethrown.
            try
            {
                // start collection
                m_networkMediaStreamer.StartStreaming(videoOrientationEnum);
            }
            catch (System.Exception ex)
            {
                // With no SystemUIHandler the failure is silently dropped; LastError is not set
                // here.
                if (SystemUIHandler != null)
                {
                    SystemUIHandler.ReportException(new System.Exception("Cannot start streaming", ex));
                }
            }
        }

        /// @brief This function sets the viewable area of the capture preview (this function shall be called before the flow is started)
        /// takes a permanent value for the drawing rectangle taken after the layout of the preview 
        public void SetViewPort(Rect2 videoViewPort, Rect2 drawingViewPort, double drawingRotationDeg, double drawingScale)
        {
            // set the view port to video preview
            {
                // init the viewbox manager
                m_viewBoxManager.StretchMode = StretchMode.None;
                // Stretch mode and viewport must be set before OriginalViewBox so that ViewBox is
                // computed against this viewport.
                m_viewBoxManager.ViewPort = videoViewPort;
                // 100 x 56.25 is a 16:9 reference box (100 * 9 / 16 = 56.25); only its ratio
                // matters, because the fitted result replaces it below.
                m_viewBoxManager.OriginalViewBox = new Rect2(0, 0, 100, 56.25);
                Rect2 videoViewBox = m_viewBoxManager.ViewBox;
                // move to origin
                videoViewBox = videoViewBox.Shift(-videoViewBox.P00);
                // The origin-anchored box becomes the new original, so the later ViewBox reads use
                // it instead of the 16:9 placeholder.
                m_viewBoxManager.OriginalViewBox = videoViewBox;
                
                // transform drawing rectangle in the viewbox thanks to the viwport
                Rect2 viewbox = drawingViewPort.Transform(videoViewPort, videoViewBox);
                
                // init preview with the viewbox (the viewbox cannot be changed after that call)
                m_livePreviewViewModel.SetViewBox(videoViewBox, viewbox, drawingRotationDeg, drawingScale);
            }
        }

        /// @brief Indicates if the StartFlow command can execute
        public bool CanStartFlow
        {
            // Only the Prepared streamer state allows starting; a running or uninitialized
            // streamer disables the command.
            get
            {
                return IsReady;
            }
        }


        // ***************************
        // Stop device command

        /// <summary>
        /// Stop flow command
        /// </summary>
        public ICommand StopFlowCommand { get { return MediaFlowCommands.StopFlowCommand; } }

        /// <summary>
        /// Stop flow command executed handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StopFlow_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            StopFlow();
            e.Handled = true;
        }

        /// <summary>
        /// Stop flow command can execute handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StopFlow_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
             e.CanExecute = CanStopFlow;
        }

        /// @brief
        /// Stop flow
        public void StopFlow()
        {
             // Stopping with no streamer does nothing; a failure is reported through
             // SystemUIHandler and never rethrown.
             try
             {
                // detach encoder
                if (m_networkMediaStreamer != null)
                {
                    m_networkMediaStreamer.StopStreaming();
                }
            }
            catch (System.Exception ex)
            {
                if (SystemUIHandler != null)
                {
                    SystemUIHandler.ReportException(new System.Exception("Cannot stop capture", ex));
                }
            }
        }

        /// @brief Indicates if the StopFlow command can execute
        public bool CanStopFlow
        {
            get
            {
                return IsFlowing;
            }
        }

        // ***************************
        // Toggle flow command

        /// <summary>
        /// Toggle flow command
        /// </summary>
        public ICommand ToggleFlowCommand { get { return MediaFlowCommands.ToggleFlowCommand; } }

        /// <summary>
        /// Toggle flow command executed handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToggleFow_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            VideoOrientationEnum? param = e.Parameter as VideoOrientationEnum?;
            if (param != null)
            {
                ToggleFlow(param.Value);
            }
            else
            {
                ToggleFlow();
            }
            e.Handled = true;
        }

        /// <summary>
        /// Toggle flow command can execute handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToggleFlow_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanToggleFlow;
        }

        /// @brief
        /// Toggle live video
        public void ToggleFlow()
        {
            ToggleFlow(DEFAULT_VIDEO_ORIENTATION);
        }

        /// @brief
        /// Toggle live video
        public void ToggleFlow(VideoOrientationEnum videoOrientationEnum)
        {
            // Chosen from the current streamer state; while not flowing, StartFlow may still fail
            // if the streamer is not Prepared.
            if (IsFlowing)
                StopFlow();
            else
                StartFlow(videoOrientationEnum);
        }

        /// @brief Indicates if the ToggleFlow command can execute
        public bool CanToggleFlow
        {
            // Returns true if the streamer is Recording, otherwise whether it is Prepared.
            get
            {
                if (IsFlowing)
                    return CanStopFlow;
                return CanStartFlow;
            }
        }


        public ICommand CancelFlowCommand { get { return MediaFlowCommands.CancelFlowCommand; } }

        private void CancelFlow_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            CancelFlow();
            e.Handled = true;
        }

        private void CancelFlow_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanCancelFlow;
        }

        /// <summary>
        /// It has the same effect as StopFlow; only the reported message differs.
        /// </summary>
        public void CancelFlow()
        {
            try
            {
                if (m_networkMediaStreamer != null)
                {
                    m_networkMediaStreamer.StopStreaming();
                }
            }
            catch (System.Exception ex)
            {
                if (SystemUIHandler != null)
                {
                    SystemUIHandler.ReportException(new System.Exception("Cannot cancel streaming", ex));
                }
            }
        }

        public bool CanCancelFlow
        {
            get
            {
                return CanStopFlow;
            }
        }


        
        // ***************************
        // SelectedDataInputDevice property
        
        public IDataSourceDeviceProxy SelectedDataInputDevice
        {
            get { return m_datasourceInputDevice; }
            // Sets only the reference; the running streamer keeps the device it was built with
            // until SelectVideoAudioInputDevice rebuilds it.
            set
            {
                m_datasourceInputDevice = value;
                RaisePropertyChanged("SelectedDataInputDevice");
            }
        }


        // ***************************
        // SwitchSource command
        
        /// @brief Command that selects the next technical capture device
        public ICommand SwitchSourceCommand { get { return RecorderCommands.SwitchCameraCommand; } }
        
        /// @brief DataTemplate-wired event handler for SwitchSourceCommand.Execute
        private void SwitchSource_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            SwitchSource();
            e.Handled = true;
        }
        
        /// @brief DataTemplate-wired event handler for SwitchSourceCommand.CanExecute
        private void SwitchSource_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanSwitchSource;
        }

        /// @brief Do the switch
        public void SwitchSource()
        {
            // Fully rebuilds the streamer for the next device; a running stream is stopped first.
            SelectVideoAudioInputDevice(
                m_captureDeviceEnumeratorHelper.GetNextAvailableVideoAudioCaptureDevice(SelectedCaptureDevice));
        }
        
        /// @brief Query whether switching is possible
        public bool CanSwitchSource
        {
            get
            {
                // Requires at least two devices and a stopped stream, because switching disposes
                // the streamer.
                return !IsFlowing
                && m_captureDeviceEnumeratorHelper != null
                && m_captureDeviceEnumeratorHelper.AvailableVideoAudioCaptureDeviceList.Count > 1;
            }
        }



        // ***************************
        /// @brief Get the state of the media flowing through this component.
        /// @return The media flow status in a single call
        public MediaFlowState MediaFlowState
        {
            get
            {
                if (m_networkMediaStreamer == null)
                    return MediaFlowState.Uninitialized;

                // Any streamer state not listed below maps to Uninitialized, so neither IsReady
                // nor IsFlowing is true for it.
                NetworkStreamerState recorderState = m_networkMediaStreamer.State;
                switch (recorderState)
                {
                    case NetworkStreamerState.Uninitialized:
                        return MediaFlowState.Uninitialized;
                    case NetworkStreamerState.Prepared:
                        return MediaFlowState.Prepared;
                    case NetworkStreamerState.Recording:
                        return MediaFlowState.Flowing;
                    default:
                        return MediaFlowState.Uninitialized;
                }
            }
        }


        /// @brief True if component is ready for  streaming
        /// @return True if component is ready for streaming
        public bool IsReady
        {
            get
            {
                return MediaFlowState == MediaFlowState.Prepared;
            }
        }


        /// @brief True if something is flowing through this component (streaming media)
        /// @return True if something is flowing through this component (streaming media)
        public bool IsFlowing
        {
            get
            {
                return MediaFlowState == MediaFlowState.Flowing;
            }
        }


        /// <summary>
        /// Flow duration (not tracked here, always 0; see GetFlowDuration)
        /// </summary>
        public long FlowDuration
        {
            // Always 0; callers needing the live value must use GetFlowDuration.
            get { return 0; }
        }


        /// @brief Currently selected capture device instance
        /// @return Currently selected capture device
        public IVideoAudioCaptureDevice SelectedCaptureDevice
        {
            get { return m_selectedCaptureDevice; }
            private set
            {
                m_selectedCaptureDevice = value;
                RaisePropertyChanged("SelectedCaptureDevice");
            }
        }

        public IViewBoxManager ViewBoxManager
        {
            get { return m_viewBoxManager; }
        }

        /// <summary>
        /// Preview orientation
        /// </summary>
        public Renmevik.Model.Drawing.VideoOrientationEnum PreviewOrientation 
        {
            get
            {
                return m_livePreviewViewModel.GetPreviewOrientation();
            }
            set
            {
                // PropertyChanged is raised only when the preview reports a real change, so
                // setting the same orientation raises no notification.
                bool changed = m_livePreviewViewModel.UpdatePreviewOrientation(value);
                if (changed)
                {
                    this.RaisePropertyChanged("PreviewOrientation");
                }
            }
        }

        /// <summary>
        /// Preferred encoding profile
        /// </summary>
        public IVideoAudioEncodingProfile DesiredEncodingProfile
        {
            get { return m_desiredEncodingProfile; }
            set
            {
                // reset same value
                if (value==this.m_desiredEncodingProfile) return;

                // set and reselect device
                m_desiredEncodingProfile = value;
                // The profile is baked into the capture document when the streamer is built, so
                // the current device is reselected to apply it; this stops an active stream.
                SelectVideoAudioInputDevice(m_selectedCaptureDevice);
                RaisePropertyChanged("DesiredEncodingProfile");
            }
        }

        /// <summary>
        /// Live preview view model (may be the same as CapturePreviewViewModel)
        /// </summary>
        public ILivePreviewViewModel LivePreviewViewModel
        {
            get { return m_livePreviewViewModel; }
        }

		/// @brief Get the last error reported by recorder (call back from the streamer)
        public System.Exception LastError
        {
            get { return m_lastError; }
            private set
            {
                m_lastError = value;
                RaisePropertyChanged("LastError");
            }
        }

        /// <summary>
        /// Flow duration
        /// </summary>
        /// <returns></returns>
        public long GetFlowDuration()
        {
            return m_networkMediaStreamer == null ? 0 : m_networkMediaStreamer.StreamDuration;
        }

        /// @brief State machine detection
        /// @param newState New recorder state
        private void CaptureViewModel_RecorderStateChanged(RecorderState oldState, RecorderState newState, System.Exception error)
        {
            // repost last error
            LastError = error;

            // This handler takes RecorderState and is never subscribed in the code shown; the
            // streamer events go to OnNetworkMediaStreamerStateChanged.
            RaisePropertyChanged("MediaFlowState");

            // check ready state
            if (newState == RecorderState.Ready && oldState != RecorderState.Ready
                || newState != RecorderState.Ready && oldState == RecorderState.Ready)
            {
                RaisePropertyChanged("IsReady");
                RaiseCanExecuteChanged(StartFlowCommand);
                RaiseCanExecuteChanged(ToggleFlowCommand);
            }

            // check started state
            if (newState == RecorderState.Running && oldState != RecorderState.Running
                || newState != RecorderState.Running && oldState == RecorderState.Running)
            {
                RaisePropertyChanged("IsFlowing");
                RaiseCanExecuteChanged(StopFlowCommand);
                RaiseCanExecuteChanged(ToggleFlowCommand);

            }
        }

        /// <summary>
        /// Internal configuration of the live preview
        /// </summary>
        protected void ConfigureLivePreview()
        {
            // Configure live preview
            m_livePreviewViewModel.MasterClock = m_networkMediaStreamer?.MasterClock;
        }

        // ***************************
        // Main API function

        /// @brief Select an input device.
        /// 
        /// @param device Input device instance. If null the network streamer is removed.
        private void SelectVideoAudioInputDevice(IVideoAudioCaptureDevice device)
        {
            // stop capture
            if (IsFlowing)
                StopFlow();

            // dispose streamer
            if (m_networkMediaStreamer != null)
            {
                // The old streamer is always torn down even when the same device is reselected,
                // because a new capture document is needed.
                m_networkMediaStreamer.StateChanged -= OnNetworkMediaStreamerStateChanged;
                m_networkMediaStreamer.ErrorReported -= OnNetworkMediaStreamerErrorReported;
                m_networkMediaStreamer.Dispose();
                m_networkMediaStreamer = null;
            }

            // instantiate the streamer
            if (device!=null)
            {
                // configure the stream depending on the selected encoding profile
                m_networkMediaStreamer = m_captureComponentFactory.CreateNetworkMediaStreamer(CreateCaptureDocument(device, this.m_desiredEncodingProfile));
                // Subscribed right after creation, so no state change is raised before the first
                // RaiseStateChanged below.
                m_networkMediaStreamer.StateChanged += OnNetworkMediaStreamerStateChanged;
                m_networkMediaStreamer.ErrorReported += OnNetworkMediaStreamerErrorReported;
            }
            
            // show selected device in preview
            m_livePreviewViewModel.SelectDevice(device, null);

            // configure live preview
            ConfigureLivePreview();

            // select the new capture device
            SelectedCaptureDevice = device;

            // update state
            RaiseStateChanged();
        }

        /// @brief Activate the object that can be a View 
        public void Activate(bool activate)
        {
            if (activate)
            {
                if (!m_isActive)
                {
                    // first activation
                    if (SelectedCaptureDevice == null)
                    {
                        // select the first capture device
                        try
                        {
                            // An exception from device selection still marks the viewmodel active
                            // before rethrowing, so a repeated Activate(true) does not retry.
                            SelectVideoAudioInputDevice(m_defaultCaptureDevice);
                        }
                        catch (System.Exception)
                        {
                            m_isActive = true; // lock to this state over exception
                            throw;
                        }

                    }

                    // set active state
                    m_isActive = true;

                    Logger.LogInfo(">>> LiveStreamer activated");
                }

            }
            else
            {
                // stop capture
                if (IsFlowing)
                    StopFlow();

                // select null capture device
                if (SelectedCaptureDevice != null)
                {
                    // store current capture device for next activation
                    m_defaultCaptureDevice = SelectedCaptureDevice;
                    // The current device is kept as the default so the next activation reuses it;
                    // selecting null disposes the streamer and clears the preview device.
                    SelectVideoAudioInputDevice(null);
                }

                // reset active state
                m_isActive = false;

                Logger.LogInfo(">>> LiveStreamer deactivated");
            }
        }

        // ***************************
        // Command bindings

        /// @brief Create all the command bindings
        private void InitCommandBindings()
        {
            // The bindings route the shared static commands to this instance's handlers; the
            // commands themselves are global.
            AddLocalCommandBinding(StartFlowCommand, StartFlow_Execute, StartFlow_CanExecute);
            AddLocalCommandBinding(StopFlowCommand, StopFlow_Execute, StopFlow_CanExecute);
            AddLocalCommandBinding(ToggleFlowCommand, ToggleFow_Execute, ToggleFlow_CanExecute);
            AddLocalCommandBinding(CancelFlowCommand, CancelFlow_Execute, CancelFlow_CanExecute);
            AddLocalCommandBinding(SwitchSourceCommand, SwitchSource_Execute, SwitchSource_CanExecute);
        }

        // ***************************
        // Network media streammer call back

        private void OnNetworkMediaStreamerErrorReported(object sender, System.Exception ex)
        {
            // Stored only; the streamer state is not refreshed here.
            LastError = ex;
        }

        /// <summary>
        /// The new state is ignored; every property is re-read from the streamer instead.
        /// </summary>
        private void OnNetworkMediaStreamerStateChanged(object sender, NetworkStreamerState newState)
        {
            RaiseStateChanged();
        }

        /// <summary>
        /// Notify network streamer state has changed
        /// </summary>
        private void RaiseStateChanged()
        {
            // Everything is raised unconditionally, because the cheap getters all derive from the
            // single streamer state.
            RaisePropertyChanged("MediaFlowState");
            RaisePropertyChanged("IsReady");
            RaisePropertyChanged("IsFlowing");
            RaiseCanExecuteChanged(StartFlowCommand);
            RaiseCanExecuteChanged(ToggleFlowCommand);
            RaiseCanExecuteChanged(StopFlowCommand);
            RaiseCanExecuteChanged(ToggleFlowCommand);
        }

        /// <summary>
        /// This function creates the capture document with the best suitable encoding profile
        /// </summary>
        /// <param name="device"></param>
        /// <param name="desiredEncodingProfile"></param>
        protected ICaptureDocument CreateCaptureDocument(IVideoAudioCaptureDevice device, IVideoAudioEncodingProfile desiredEncodingProfile)
        {
            // select the profile. Continue if profile not selected
            IVideoEncodingProfile videoProfile = desiredEncodingProfile == null ? null :
                m_encodingProfileEnumeratorHelper.GetBestSuitableVideoEncodingProfile(device, desiredEncodingProfile)?.Clone();
            if (videoProfile != null)
            {
                // The desired profile's bitrate overrides the best match.
                videoProfile.VideoKbps = desiredEncodingProfile.VideoKbps; // force bitrate
                // dump selected profile
                Logger.LogInfo("CreateCaptureDocument: selected profile=" + videoProfile.Name);
            }

            // insert selected profile in main output stream
            ICaptureDocumentOutputNode mainOutputNode = new CaptureDocumentOutputNode(0, videoProfile);

            // select a capture device that supports the encoding profile
            // (capture device can be a simple device or a virtual device)
            ISwitchableCaptureDevice doc_cap_dev = device as ISwitchableCaptureDevice;
            // Only switchable devices are narrowed to a sub-device that matches the profile; plain
            // devices are used as given.
            if (doc_cap_dev != null)
            {
                // Must run before the document is built so the document sees the chosen
                // sub-device.
                doc_cap_dev.SelectFirstCaptureDeviceMatchingEncodingProfile(videoProfile);
            }

            // create the document to configure the encoder to use audio or not (kbps>0 or kbps=0)
            return new SimpleCaptureDocument(device, m_datasourceInputDevice, mainOutputNode);
        }
    }
}
