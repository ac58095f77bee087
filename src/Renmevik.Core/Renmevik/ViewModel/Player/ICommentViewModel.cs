using System;
using Renmevik.Model.Presenter;

namespace Renmevik.ViewModel.Player
{
	public delegate void CommentSavedHandler(IAnnotatableItem annotatableItem);

	public delegate void CommentDiscardedHandler(IAnnotatableItem annotatableItem);

	/// <summary>
	/// The comments tab of the match panel: the comments of a match or segment, written, edited
	/// and deleted by the signed-in user.
	/// </summary>
	public interface ICommentViewModel : IMatchPanelSubViewModel, IDisposable
	{
		IAnnotatableItem AnnotatableItem { get; set; }

		void WriteNewComment();

		event CommentSavedHandler NewCommentSaved;

		event CommentDiscardedHandler NewCommentDiscarded;
	}
}
