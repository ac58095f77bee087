namespace Renmevik.ViewModel.Publisher
{
	/// <summary>
	/// A channel a document can be published to.
	/// </summary>
	public interface IUploadableChannelViewModel
	{
		long Id { get; }

		string Name { get; }

		/// <summary>
		/// True for the entry that stands for the trial channel the user has not configured yet:
		/// it has no collection and cannot be published to.
		/// </summary>
		bool IsTrialProxy { get; }

		/// <summary>
		/// The channel's collections; null for the trial proxy.
		/// </summary>
		IUploadableCollectionListerViewModel UploadableCollectionListViewModel { get; }
	}
}
