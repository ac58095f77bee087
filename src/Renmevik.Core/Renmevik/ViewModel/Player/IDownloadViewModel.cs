using Renmevik.Model.Presenter;

namespace Renmevik.ViewModel.Player
{
	/// <summary>
	/// The downloads tab of the match panel: the match's files the user may download.
	/// </summary>
	public interface IDownloadViewModel : IMatchPanelSubViewModel
	{
		IPresenterItemMatch Match { get; set; }

		bool IsSingleSegmentMode { get; set; }
	}
}
