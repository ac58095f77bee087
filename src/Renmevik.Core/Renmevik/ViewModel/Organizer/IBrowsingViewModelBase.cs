using System.Windows;

using Renmevik.ViewModel.Session;
using Renmevik.Library.Base;

namespace Renmevik.ViewModel.Organizer
{
	/// <summary>
	/// Interface for viewmodel that browse player items
	/// </summary>
	public interface IBrowsingViewModelBase : Renmevik.ViewModel.Session.IRefreshableViewModel, IEditableViewModel
	{
		/// <summary>
		/// Gets the PresenterItemLister
		/// </summary>
		IPresenterItemListerViewModel PresenterItemListerViewModel { get; }

		/// <summary>
		/// Gets the QueryManager
		/// </summary>
		IQueryManager QueryManager { get; }

		/// <summary>
		/// Gets the next player item after reference according to the current query
		/// </summary>
		/// <param name="reference">Reference</param>
		/// <returns>Next player item</returns>
		Renmevik.Model.Presenter.IPresenterItem GetNextPresenterItem(DCPReference reference);

		/// <summary>
		/// Gets asynchronously the next player item after reference according to the current query
		/// </summary>
		/// <param name="reference">Reference</param>
		void GetNextPresenterItemAsync(DCPReference reference);

		/// <summary>
		/// Event raised when the next player item is retrived
		/// </summary>
		event System.EventHandler<Renmevik.Common.EventArgs<Renmevik.Model.Presenter.IPresenterItem>> GetNextPresenterItemCompleted;

		/// <summary>
		/// Determines if a given item is the last one in the list
		/// </summary>
		/// <param name="reference">the item reference</param>
		/// <returns>True if the item is the last one in the list</returns>
		bool IsLastPresenterItem(DCPReference reference);

		/// <summary>
		/// Determines if a given item is the last one on its page
		/// </summary>
		/// <param name="reference">the item reference</param>
		/// <returns>True if the item is the last one on the page</returns>
		bool IsLastPresenterItemOnPage(DCPReference reference);

		/// <summary>
		/// Determines if a given item is in the list
		/// </summary>
		/// <param name="reference">The item reference</param>
		/// <returns>True if the item is in the list</returns>
		bool IsPresenterItemInList(DCPReference reference);
	}
}
