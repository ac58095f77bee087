using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Renmevik.Component.Media;
using Renmevik.Math;
using Renmevik.Model.Presenter;

namespace Renmevik.ViewModel.Media
{
    /// <summary>
    /// Screen recorder interface
    /// </summary>
    public interface IScreenRecorderViewModel : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Will record event (simulate the state "Prepared" live media stream collection)
        /// </summary>
        event WillRecordHandler WillRecord;

        /// <summary>
        /// Raised after a recording is stored, with the match it belongs to.
        /// </summary>
        event DidSaveRecordingHandler DidSaveRecording;

        /// <summary>
        /// Queried when a recording stops, to decide whether to keep it and under which name and
        /// collection.
        /// </summary>
        IScreenRecorderInfoProvider ScreenRecorderInfoProvider { set; }

        /// <summary>
        /// Get/set the repording area (ViewModelBase.NoScreenSelction to record the complete screen. Rect2.EmptyRect to use last
        /// area recorded.)
        /// </summary>
        Rect2 CropToArea { get; set; }

        /// <summary>
        /// Base name of the recording to save. Set this property before record.
        /// The result file name will have a suffix added and the file extension
        /// will be added as well if it is not already there.
        /// </summary>
        string RecordingBaseName { get; set; }

        /// <summary>
        /// Last error
        /// </summary>
        Exception Error { get; }

        /// @brief Start screen recording asynchronously
        Task StartRecordAsync();

        /// @brief Stop recording asynchronously
        /// @param keep A boolean indicating if the captured media must be temporarily saved in PVA file (for main capture only). Parameter is ignored for task recording (it is always true).
        Task StopRecordAsync(bool keep = true);

        /// @brief toggle screen recording asynchronously
        Task ToggleRecordAsync();

        /// @brief indicates if toggle is possible
        bool CanToggleRecord { get; set; }

        /// @brief Pauses the screen recording
        void Pause();

        /// @brief Resume the screen recording
        void Resume();

        /// @brief Toggles between pause and resume of the screen recording
        void TogglePause();

        /// <summary>
        /// EnterTransition and ExitTransition bracket a view transition around the recording.
        /// </summary>
        void EnterTransition();

        void ExitTransition();

        // @brief Indicates if some recording task is active
        bool IsInRecording { get; }

        /// <summary>
        /// Recorder state
        /// </summary>
        RecorderState State { get; }

        /// <summary>
        /// Recording duration
        /// </summary>
        long RecordingDuration { get; }
    }
}
