using System.Windows;
using System.Windows.Input;


using Renmevik.Library.Base;
using Renmevik.Model.Session;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Presenter;
using Renmevik.ViewModel.Session;

namespace Renmevik.ViewModel.Organizer
{
	/// <summary>
	/// Interface for viewModel of the "Browsing" page
	/// </summary>
	public interface IBrowsingViewModel : IRemoteBrowsingViewModel, Renmevik.ViewModel.Session.IRefreshableViewModel
	{
		/// <summary>
		/// Gets the command to enter the managing mode
		/// </summary>
		ICommand EnterManagingModeCommand { get; }

		/// <summary>
		/// Gets the command to enter the defining mode
		/// </summary>
		ICommand EnterDefiningModeCommand { get; }

		/// <summary>
		/// Gets the FilterNormalSetViewModel for managing the filter (when in managing mode)
		/// </summary>
		IFilterNormalSetViewModel FilterNormalSetViewModel { get; }

		/// <summary>
		/// Gets the NavigationTreeDefinitionListEditViewModel for managing the filter (when in defining mode)
		/// </summary>
		INavigationTreeDefinitionListEditViewModel NavigationTreeDefinitionListEditViewModel { get; }

		/// <summary>
		/// Gets the FilterContext
		/// </summary>
		FilterContext FilterContext { get; }

		/// <summary>
		/// Gets the FilterEditSetViewModel for editing a keyword
		/// </summary>
		/// <remarks>This is used to share the filter panel with keyword editing page</remarks>
		IFilterEditSetViewModel FilterEditSetViewModel { get; }

		/// <summary>
		/// Gets the KeywordManagerHolder
		/// </summary>
		IKeywordManagerHolder KeywordManagerHolder { get; }

		/// <summary>
		/// Gets the NavigationContext
		/// </summary>
		NavigationContext NavigationContext { get; }

		/// <summary>
		/// Gets a value indicating whether there is a filter 
		/// </summary>
		bool HasFilter { get; }

		/// <summary>
		/// Gets a value indicating whether the NavigationTreeDefinitionListEdit should be displayed
		/// </summary>
		bool ShowNavigationTreeDefinitionListEdit { get; }
	
		/// <summary>
		/// Gets a value indicating whether the filter can be managed
		/// </summary>
		bool CanEnterManagingModeCommand { get; }

		/// <summary>
		/// Gets a value indicating whether the navigation tree can be edited
		/// </summary>
		bool CanEnterDefiningModeCommand { get; }

	}
}
