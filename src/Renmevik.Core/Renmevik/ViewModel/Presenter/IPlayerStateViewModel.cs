/*
 * A service view model that raises MatchOpened with the opened match and MatchClosed with no
 * arguments, through the two delegates below.
 */
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Presenter;

namespace Renmevik.ViewModel.Presenter
{
	public interface IPlayerStateViewModel : IServiceViewModel
	{
		event MatchOpenedHandler MatchOpened;
		event MatchClosedHandler MatchClosed;
	}

	public delegate void MatchOpenedHandler(IPresenterItemMatch match);

	public delegate void MatchClosedHandler();
}
