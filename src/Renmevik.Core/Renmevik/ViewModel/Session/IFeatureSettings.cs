/*
 * Adds one read-only feature flag on top of the base settings.
 */
using Renmevik.ViewModel;

namespace Renmevik.ViewModel.Session
{
	public interface IFeatureSettings : ISettings
	{
		bool IsSharingActivated { get; }
	}
}
