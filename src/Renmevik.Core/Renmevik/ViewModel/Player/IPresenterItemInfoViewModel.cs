using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Media;

namespace Renmevik.ViewModel.Player
{
	/// <summary>
	/// The info tab of the match panel: the item shown, its audio comments and whether its
	/// keywords can filter.
	/// </summary>
	public interface IPresenterItemInfoViewModel : IMatchPanelSubViewModel
	{
		IPresenterItem PresenterItem { get; set; }

		IAudioPlayerListViewModel AudioPlayerListViewModel { get; }

		bool ActiveKeywordsEnabled { get; set; }
	}
}
