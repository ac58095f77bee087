using Renmevik.Model.Presenter;

namespace Renmevik.ViewModel.Player
{
	/// <summary>
	/// The embed tab of the match panel: the code that embeds the match, or the single segment
	/// played, in another page.
	/// </summary>
	public interface IEmbedViewModel : IMatchPanelSubViewModel
	{
		IPresenterItemMatch Match { get; set; }

		IPresenterItemSegment SingleSegment { get; set; }
	}
}
