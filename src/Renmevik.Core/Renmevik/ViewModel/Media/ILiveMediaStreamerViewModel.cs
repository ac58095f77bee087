namespace Renmevik.ViewModel.Media
{
    using System.ComponentModel;
    using System.Windows.Input;
    using Renmevik.Component.Media;

    public interface ILiveMediaStreamerViewModel : ILiveMediaViewModel
    {
        /// <summary>
        /// Null while no device is selected, because no streamer exists then.
        /// </summary>
        string EndPoint { get; }
    }

    public interface ILiveMediaViewModel : System.IDisposable, INotifyPropertyChanged, IMainViewModel
    {
        /// <summary>
        /// Command to start the live capture.
        /// </summary>
        ICommand StartFlowCommand { get; }
        
        /// <summary>
        /// Command to stop the live capture.
        /// </summary>
        ICommand StopFlowCommand { get; }
        
        /// <summary>
        /// Command to toggle the live capture.
        /// </summary>
        ICommand ToggleFlowCommand { get; }
        
        /// <summary>
        /// Selects the next available capture device; CanSwitchSource requires more than one device
        /// and no active flow.
        /// </summary>
        ICommand SwitchSourceCommand { get; }

        /// <summary>
        /// Command to cancel the flow.
        /// </summary>
        ICommand CancelFlowCommand { get; }

        /// <summary>
        /// Register to device events and live preview events
        /// </summary>
        void RegisterEvents();

        /// <summary>
        /// UnRegister to device events and live preview events
        /// </summary>
        void UnregisterEvents();

        /// <summary>
        /// Start flow
        /// </summary>
        void StartFlow();

        /// <summary>
        /// Uses the given orientation instead of the default one for this stream.
        /// </summary>
        void StartFlow(Renmevik.Component.Media.VideoOrientationEnum videoOrientationEnum);
        
        /// <summary>
        /// Stops streaming if a streamer exists; a failure is reported, never thrown.
        /// </summary>
        void StopFlow();

        /// <summary>
        /// Toggle flow
        /// </summary>
        void ToggleFlow();

        /// <summary>
        /// The orientation applies only when the toggle starts the flow.
        /// </summary>
        void ToggleFlow(Renmevik.Component.Media.VideoOrientationEnum videoOrientationEnum);
        
        /// <summary>
        /// Switch capture source to the next available capture device.
        /// </summary>
        void SwitchSource();

        /// <summary>
        /// False while flowing, because switching rebuilds the streamer.
        /// </summary>
        bool CanSwitchSource { get; }

        /// <summary>
        /// Returns the live duration from the streamer, or 0 when there is no streamer;
        /// FlowDuration may differ.
        /// </summary>
        long GetFlowDuration();

        /// <summary>
        /// Cancel flow
        /// </summary>
        void CancelFlow();
               
        /// @brief This function sets the viewable area of the capture preview (this function shall be called before the flow is started)
        /// @param videoViewPort a Rectangle indicating the viewable area where the video cannot exceed. It is usually the screen size (anchor to the top left of the screen).
        /// This rectangle is constant and cannot be changed after it is set.
        /// @param drawingViewPort a Rectangle indicating the viewable area where the drawing cannot exceed. It is usually the screen size minus the toolbar heights. 
        /// This rectangle is constant and cannot be changed after it is set.
        /// @param drawingRotationDeg is the rotation that shall have the video to match the drawing rotation
        /// @param drawingScale is the scale that shall have the video to match the drawing scale
        void SetViewPort(Math.Rect2 videoViewPort, Math.Rect2 drawingViewPort, double drawingRotationDeg, double drawingScale);

        /// <summary>
        /// These mirror the command CanExecute handlers; bindings refresh when the state changes.
        /// </summary>
        bool CanStartFlow { get; }
        bool CanStopFlow { get; }
        bool CanToggleFlow { get; }
        bool CanCancelFlow { get; }
        
        /// <summary>
        /// Single value summarising the streamer state; IsReady and IsFlowing derive from it.
        /// </summary>
        MediaFlowState MediaFlowState { get; }
        
        /// @brief True if component is ready for capturing (ready)
        /// @return True if component is ready for capturing
        bool IsReady { get; }
       
        /// @brief True if something is flowing through this component (capturing media)
        /// @return True if component is flowing through this player
        bool IsFlowing { get; }
        
        /// <summary>
        /// Get the duration of the recorded stream up to this moment.
        /// This value is written on the media file when encoding is finished.
        /// </summary>
        long FlowDuration { get; }
        
        /// <summary>
        /// Null while inactive.
        /// </summary>
        IVideoAudioCaptureDevice SelectedCaptureDevice { get; }

        /// <summary>
        /// Must be set before the device is selected; the capture document reads it only when the
        /// streamer is built.
        /// </summary>
        IDataSourceDeviceProxy SelectedDataInputDevice { get; set; }

        /// <summary>
        /// Valid for reading the fitted video box only after SetViewPort.
        /// </summary>
        IViewBoxManager ViewBoxManager{ get; }

        Model.Drawing.VideoOrientationEnum PreviewOrientation { get; set; }

        /// <summary>
        /// Changing it rebuilds the streamer and stops any active stream.
        /// </summary>
        IVideoAudioEncodingProfile DesiredEncodingProfile { get; set; }
        
        /// @brief Get the last error reported by recorder (call back from the recorder)
        System.Exception LastError { get; }

        /// <summary>
        /// Live preview view model (may be the same as CapturePreviewViewModel)
        /// </summary>
        ILivePreviewViewModel LivePreviewViewModel { get; }
    }
}
