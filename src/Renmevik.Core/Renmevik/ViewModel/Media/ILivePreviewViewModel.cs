namespace Renmevik.ViewModel.Media
{
    using System.ComponentModel;
    using Renmevik.Component.Media;

    /// <summary>
    /// Mini preview viewmodel interface.
    /// </summary>
    public interface ILivePreviewViewModel : ILivePreviewControl, INotifyPropertyChanged
    {
        // is there a preview transport control
        bool SupportsPreviewTransportControl { get; }

        // ***************************
        // Preview info

        PreviewState PreviewState { get; }

        /// <summary>
        /// Length of the player's buffer in seconds.
        /// </summary>
        double BufferingSec { get; }

        /// <summary>
        /// Max preview delay
        /// </summary>
        uint MaxPreviewDelay { get; set; }

        /// <summary>
        /// Max preview delay
        /// </summary>
        double MaxPreviewDelaySec { get; set; }

        /// <summary>
        /// Effective preview delay
        /// </summary>
        uint PreviewDelay { get; set; }

        /// <summary>
        /// Effective preview delay
        /// </summary>
        double PreviewDelaySec { get; }

        /// <summary>
        /// True if playing and can pause
        /// </summary>
        bool CanPausePreview { get; }

        // ***************************
        // Preview methods

        void PausePreview();

        /// <summary>
        /// Resumes or starts the preview, while StopPreview ends it.
        /// </summary>
        void RunPreview();
        void StopPreview();
    }
}
