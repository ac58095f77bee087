namespace Renmevik.Library.Synchronization
{
	/// <summary>
	/// What a synchronisation job does: each kind is one job class, on the side (local or remote)
	/// and the item (document or collection) its name gives.
	/// </summary>
	public enum SynchronizationJobType
	{
		LocalCollectionToCreate,
		LocalCollectionToUpdate,
		LocalCollectionToDelete,
		LocalDocumentToCreate,
		LocalDocumentToUpdate,
		LocalDocumentToDelete,
		RemoteDocumentToCreate,
		RemoteDocumentToUpdate,
		RemoteDocumentToDelete,
		DocumentOwnershipToUpdate
	}
}
