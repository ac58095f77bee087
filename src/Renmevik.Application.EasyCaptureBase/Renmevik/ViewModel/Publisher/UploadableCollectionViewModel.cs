using Renmevik.LibraryCore.WebServices;

namespace Renmevik.ViewModel.Publisher
{
	/// <summary>
	/// A collection of an upload channel, as the platform lists it.
	/// </summary>
	public class UploadableCollectionViewModel : IUploadableCollectionViewModel
	{
		public UploadableCollectionViewModel(PoolCollectionInfo collectionInfo)
		{
			Id = collectionInfo.CollectionId;
			Name = collectionInfo.CollectionName;
		}

		public long Id { get; private set; }

		public string Name { get; private set; }
	}
}
