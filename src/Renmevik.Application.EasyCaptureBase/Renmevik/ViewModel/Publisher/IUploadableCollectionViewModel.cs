namespace Renmevik.ViewModel.Publisher
{
	/// <summary>
	/// A cloud collection a document can be published to.
	/// </summary>
	public interface IUploadableCollectionViewModel
	{
		long Id { get; }

		string Name { get; }
	}
}
