/*
 * Contract for the main content lister of presenter item collections. It exposes the full list, a
 * local collection and a selection. It creates synchronized collections by name, deletes and
 * renames them by id, and sorts the list three ways.
 */
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Session;
using System.Collections.Generic;

namespace Renmevik.ViewModel.Presenter
{
	public interface IPresenterItemCollectionListerViewModel : IMainViewModel, IContentListerViewModel, IRefreshableViewModel
	{
		IList<IPresenterItemCollection> PresenterItemCollectionList { get; }
		IPresenterItemCollection LocalPresenterItemCollection { get; }
		IPresenterItemCollection SelectedPICollection { get; set; }

		bool IsRefreshing { get; }

		IPresenterItemCollection CreateNewSynchronizedCollection(string collectionName);
		void DeleteSynchronizedCollection(long collectionId);
		void RenameSyncronizedCollection(long collectionId, string collectionName);
		void SortAlphaAZ();
		void SortAlphaZA();
		void SortMostContent();
	}
}
