using Renmevik.Model.Presenter;

namespace Renmevik.ViewModel.Player
{
	/// <summary>
	/// The list the player's matches come from: gives the match after a match, which the player
	/// preloads.
	/// </summary>
	public interface IMatchListProvider
	{
		IPresenterItemMatch GetNextMatch(IPresenterItemMatch match);
	}
}
