/*
 * Declares the delegate types that the media view model contracts use for their events. It also
 * declares two contracts: read-only playback settings and a provider that fills in storage details
 * for a screen recording.
 */
using Renmevik.Common;

namespace Renmevik.ViewModel.Media
{
    /// <summary>
    /// The type of IScreenRecorderViewModel.DidSaveRecording; it passes the recorder and a
    /// presenter match.
    /// </summary>
    public delegate void DidSaveRecordingHandler(IScreenRecorderViewModel sender, Renmevik.Model.Presenter.IPresenterItemMatch match);

    public delegate void CueOutReachedHandler();

    /// <summary>
    /// The type of IAudioAnnotationRecorderViewModel.RecorderStateChanged; it carries both the old
    /// and the new state, so handlers can detect transitions.
    /// </summary>
    public delegate void AudioAnnotationRecorderStateChangedHandler(Renmevik.Model.Presenter.IAnnotatableItem annotatableItem, Component.Media.RecorderState oldState, Component.Media.RecorderState newState);

    public delegate void AudioAnnotationRecorderRecordingStoppedHandler(Renmevik.Model.Presenter.IAnnotatableItem annotatableItem, System.Exception error);

    /// <summary>
    /// Analysis - Settings Playback page
    /// </summary>
    public interface IPlaybackSettings : ISettings
    {
        /// <summary>
        /// Play all items of current list
        /// </summary>
        bool PlaylistPlayAll { get; }

        /// <summary>
        /// Autoplay
        /// </summary>
        bool AutoPlay { get; }

        /// <summary>
        /// Preferred capture device
        /// </summary>
        int PreviewVideoSource { get; }
    }
    
    public interface IScreenRecorderInfoProvider
    {
        /// <summary>
        /// All three arguments are ref, so the provider sees the caller's current values and may
        /// overwrite any of them.
        /// </summary>
        void GetStoreInfo(ref bool keep, ref string name, ref int destinationCollection);
    }
}
