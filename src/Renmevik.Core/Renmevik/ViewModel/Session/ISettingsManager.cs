/*
 * Access point to the settings groups; PlaybackSettings, TaggerSettings and DrawingSettings are
 * typed only as the base ISettings, while the others have their own interfaces.
 */
namespace Renmevik.ViewModel.Session
{
	public interface ISettingsManager
	{
		IPresenterInitSettings PresenterInitSettings { get; } 
		IPresenterViewSettings PresenterViewSettings { get; }
		IBrowsingViewSettings BrowsingViewSettings { get; }
		ISettings PlaybackSettings { get; }
		IFeatureSettings FeatureSettings { get; }
		ISettings TaggerSettings { get; }
		ISettings DrawingSettings { get; }

		IEasyCaptureSettings EasyCaptureSettings { get; }

		IRenmevikPlayerSettings RenmevikPlayerSettings { get; }

		ILoginSettings LoginSettings { get; }
	}
}
