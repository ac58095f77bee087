namespace Renmevik.Application.EasyCapture
{
    using Renmevik.ViewModel.Tagger;

    /// <summary>
    /// The tagger's settings for the app's session, handed to the tagger view model through the
    /// settings manager. Playback starts at normal rate.
    /// </summary>
    public class TaggerSettings : ITaggerSettings
    {
        public double PlaybackRate { get; set; } = 1.0;

        public bool PauseOnKeyPosition { get; set; }

        public bool KeepKeyPositionSelectedOnPlay { get; set; }

        public bool ShowMatchNavigator { get; set; }

        public bool MustRunLibraryCleaner { get; set; }
    }
}
