/*
 * Preview transport contract, as exposed by ISceneRecorder: state, buffering time, preview delay
 * and its maximum, and pause, run and stop commands, with changes raised through
 * PreviewPropertyChanged.
 */
using Renmevik.Component.ReporterLib;
using Renmevik.Library.Base;

namespace Renmevik.Component.Media
{
    #region Preview State

    public enum PreviewState
    {
        Stopped = 0,
        Buffering = 1,
        Preview = 2,
        Recording = 3,
        Paused = 4,
        /// <summary>
        /// UNINITIALIZED has no explicit value and follows Paused (4), so it is 5.
        /// </summary>
        UNINITIALIZED
    }

    #endregion

    #region IPreviewTransportControl

    public interface IPreviewTransportControl
    {
        event PreviewControlPropertyChangedHandler PreviewPropertyChanged;

        PreviewState        PreviewState { get; }

        double              BufferingSec { get; }

        /// <summary>
        /// Delays come both as uint and as Sec-suffixed doubles; PreviewDelaySec is read-only even
        /// though PreviewDelay can be set.
        /// </summary>
        uint                MaxPreviewDelay { get; set; }
        double              MaxPreviewDelaySec { get; set; }
        uint                PreviewDelay { get; set; }
        double              PreviewDelaySec { get; }
        bool                CanPausePreview { get; }

        void                PausePreview();
        void                RunPreview();
        void                StopPreview();
    }

    #endregion
}
