using System.Collections;
using Renmevik.Model.Presenter;

namespace Renmevik.ViewModel.Player
{
	/// <summary>
	/// The attachments tab of the match panel: the files attached to the match, added and
	/// deleted in editing mode.
	/// </summary>
	public interface IAttachmentViewModel : IMatchPanelSubViewModel, IEditableViewModel
	{
		IPresenterItemMatch Match { get; set; }

		IExpandableItem<IPresenterItemMatch> MatchEx { get; }

		int AttachedFileCount { get; }

		ICollection AttachedFileList { get; }

		bool HasAttachments { get; }

		bool IsRetrieving { get; }
	}
}
