/*
 * Contract for a view model exposing a read-only observable list of navigation tree definition
 * view models, which Init fills from a navigation manager and root navigation command.
 */
using System.Windows.Input;

using Renmevik.Model.Session;

namespace Renmevik.ViewModel.Organizer
{
	// ReSharper disable InconsistentNaming
	public interface INavigationTreeDefinitionListViewModel
	{
        #region Public properties

        System.Collections.ObjectModel.ReadOnlyObservableCollection<INavigationTreeDefinitionViewModel> NavigationTreeDefinitionList { get; }

        #endregion Public properties

        #region Public methods

        void Init(INavigationManager navigationManager, ICommand navigateRootCommand);

        #endregion Public methods
    }
	// ReSharper restore InconsistentNaming
}
