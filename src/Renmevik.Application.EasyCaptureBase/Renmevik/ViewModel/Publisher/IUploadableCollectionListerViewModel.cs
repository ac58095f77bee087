using System.Collections.Generic;
using System.ComponentModel;

namespace Renmevik.ViewModel.Publisher
{
	/// <summary>
	/// The collections of one upload channel, narrowed by a search text.
	/// </summary>
	public interface IUploadableCollectionListerViewModel : INotifyPropertyChanged
	{
		/// <summary>
		/// The collections whose name holds the search text (all of them without one); null until
		/// the list is retrieved.
		/// </summary>
		IList<IUploadableCollectionViewModel> CollectionList { get; }

		bool IsRetrievingData { get; }

		string SearchText { get; set; }

		/// <summary>
		/// Drops the search text, so that CollectionList holds every collection again.
		/// </summary>
		void ClearSearch();

		/// <summary>
		/// Asks the platform for the channel's collections; CollectionList is raised when they
		/// arrive.
		/// </summary>
		void RetrieveCollectionList();
	}
}
