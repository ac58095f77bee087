using Renmevik.Model.Presenter;

namespace Renmevik.ViewModel.Player
{
	/// <summary>
	/// The match panel under or over the player: the tabs on the current match or on the item
	/// the player shows, the tab choice kept between sessions, and the editing of that item.
	/// </summary>
	public interface IMatchPanelViewModel : IExpandable, IEditableViewModel, IActivatableViewModel
	{
		IPresenterItemMatch Match { get; set; }

		IPresenterItem PresenterItem { get; set; }

		IContentPersister ContentPersister { get; set; }

		IPresenterItemInfoViewModel PresenterItemInfoViewModel { get; }

		IPresenterItemInfoEditViewModel PresenterItemInfoEditViewModel { get; }

		ICommentViewModel CommentViewModel { get; }

		IDownloadViewModel DownloadViewModel { get; }

		IAttachmentViewModel AttachmentViewModel { get; }

		IEmbedViewModel EmbedViewModel { get; }

		event ContextSaveHandler ContextSaveRequested;

		void OpenTab(MatchPanelTabEnum tabIndex, bool setUserTabIndex, bool setPendingTabIndex);

		void LeaveUnavailableViewIfRequired();

		void SaveContext();

		void RestoreContext();
	}
}
