namespace Renmevik.ViewModel.Tagger
{
	/// <summary>
	/// Takes and gives back the edit lock of a document.
	/// </summary>
	public interface IDocumentLocking
	{
		bool TryAcquireLock();
		bool ReleaseLock();
	}
}
