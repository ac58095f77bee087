/*
 * Service view model that exposes a settings manager.
 */
namespace Renmevik.ViewModel.Session
{
	public interface ISettingsManagerProvider : IServiceViewModel
	{
		ISettingsManager SettingsManager { get; }
	}
}
