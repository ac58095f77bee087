/*
 * Declares the organizer's navigation mode. It joins module activation and layout with the index
 * of navigation trees, and holds the navigation context, the previous header, the current tree and
 * the lister of groups. Navigation goes forward into a group, back one step or back to a path
 * item, or to the root of a tree. The forward, back and root methods each have a Can counterpart
 * that takes the same argument. NavigateToDefault and NavigateToAllVideos have no such
 * counterpart.
 */
using System.Windows.Input;
using Renmevik.Library.Base;
using System.Windows;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Presenter;
using Renmevik.ViewModel.Session;

namespace Renmevik.ViewModel.Organizer
{
    // Interface of the view model of the navigation mode in the organizer
    public interface INavigationViewModel : IOrganizerModuleViewModel, INavigationTreeIndexer
    {
        // Commands
        ICommand NavigateForwardCommand { get; }
        ICommand NavigateBackCommand { get; }
        ICommand NavigateRootCommand { get; }

        // Properties
        IPresenterContext PresenterContext { get; }
        INavigationGroupListerViewModel NavigationGroupListerViewModel { get; }
        NavigationContext NavigationContext { get; }
        NavigationHeader PreviousNavigationHeader { get; }
        NavigationTreeDefinition CurrentNavigationTree { get; }

        // Navigation methods
        void NavigateForward(NavigationGroupViewModel navigationGroup);
        bool CanNavigateForward(NavigationGroupViewModel navigationGroup);
        void NavigateBack();
        bool CanNavigateBack();
        /// <summary>
        /// This overload takes a NavigationPathItem as the target, whereas the parameterless
        /// NavigateBack takes none.
        /// </summary>
        void NavigateBack(NavigationPathItem navigationPathItem);
        bool CanNavigateBack(NavigationPathItem navigationPathItem);
        void NavigateRoot(NavigationTreeDefinition navigationTree);
        bool CanNavigateRoot(NavigationTreeDefinition navigationTree);
        void NavigateToDefault();        
        void NavigateToAllVideos();

        // Navigation tree
        bool IsCurrentNavigationTree(NavigationTreeDefinition navigationTreeDefinition);
        
        // NavigationContext
        bool LoadNavigationContext(NavigationContext navigationContext);
    }
}
