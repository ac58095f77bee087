namespace Renmevik.ViewModel.Player
{
	/// <summary>
	/// Saves or discards what was edited on the item of the match panel.
	/// </summary>
	public interface IContentPersister
	{
		bool IsDirty { get; }

		void CheckForUnsavedEditedContent(bool bNotifyDiscardedIfSavedOrNotDirty, bool updateDB);

		void SaveEditedContent(bool updateDB);

		void DiscardEditedContent();

		event PresenterItemSavedHandler PresenterItemSaved;

		event PresenterItemDiscardedHandler PresenterItemDiscarded;
	}
}
