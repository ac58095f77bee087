/*
 * Read-only startup settings for the presenter: initial content reference, default mode, a flag
 * for application-context updates, and player context.
 */
using Renmevik.ViewModel;
using Renmevik.Library.Base;
using Renmevik.Library.Common;

namespace Renmevik.ViewModel.Session
{
	public interface IPresenterInitSettings : ISettings
	{
		DCPReference InitContentReference { get; }
		ApplicationMode DefaultPresenterMode { get; }

		bool InitParamsUpdatedByApplicationContext { get; }
        
        IPlayerContext PlayerContext { get; }
	}
}
