/*
 * Extends ISettings with tagger options: the playback rate, how key positions behave during play,
 * whether the match navigator is shown, and a library cleaner flag.
 */
namespace Renmevik.ViewModel.Tagger
{
	public interface ITaggerSettings : ISettings
	{
		double PlaybackRate
		{
			get;
			set;
		}
		bool PauseOnKeyPosition
		{
			get;
			set;
		}
		bool KeepKeyPositionSelectedOnPlay
		{
			get;
			set;
		}
		bool ShowMatchNavigator
		{
			get;
			set;
		}
		bool MustRunLibraryCleaner
		{
			get;
			set;
		}
	}
}
