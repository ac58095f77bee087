using System.ComponentModel;

using Renmevik.Windows.Input;
using Renmevik.ViewModel.Session;
using Renmevik.ViewModel.Organizer;
using Renmevik.Model.Presenter;
using Renmevik.Library.Base;

namespace Renmevik.Application.EasyCaptureBase
{
    /// <summary>
    /// Inner navigation contains the core logic for switching between the branded inner organizer pages
    /// </summary>
    public interface IInnerRemoteNavigation : IInnerNavigation, ICommandBinding, INotifyPropertyChanged
    {
        /// <summary>
        /// View model of presenter context
        /// </summary>
        IPresenterContext PresenterContext { get; }

        /// <summary>
        /// Provides access to the remote organizer
        /// </summary>
        IRemoteOrganizerViewModel OrganizerViewModel { get; }

        /// <summary>
        /// Provides access to the inner NavigationViewModel
        /// </summary>
        INavigationViewModel NavigationViewModel { get; }

        /// <summary>
        /// Provides access to the inner BrowsingViewModel
        /// </summary>
        IRemoteBrowsingViewModel BrowsingViewModel { get; }

        /// <summary>
        /// Provides access to the inner SearchViewModel
        /// </summary>
        ISearchViewModel SearchViewModel { get; }

        /// <summary>
        /// Specifies the navigation mode of the Organizer
        /// </summary>
        NavigationMode NavigationMode { get; }

        /// <summary>
        /// Checks whether the navigation is ready or not
        /// </summary>
        bool IsNavigationReady { get; }

        /// <summary>
        /// Checks if possible to navigate back
        /// </summary>
        /// <returns></returns>
        bool CanNavigateBack();

        /// <summary>
        /// Navigates back
        /// </summary>
        void NavigateBack();

        /// <summary>
        /// Resets the inner navigation to the root navigation group
        /// </summary>
        void ResetNavigation();

        /// <summary>
        /// Implementation for navigate forward in case of the "all video page" when no navigation tree is used.
        /// In that case the channelOrCollection parameter is null and presenter item context is set to "Root" and
        /// all presenter items are displayed.
        /// </summary>
        /// <param name="channelOrCollection"></param>
        void NavigateForward(IPresenterItem channelOrCollection);

        /// <summary>
        /// Checks whether we can navigate forward withing the All Video page
        /// </summary>
        /// <param name="channelOrCollection"></param>
        /// <returns></returns>
        bool CanNavigateForward(IPresenterItem channelOrCollection);

        /// <summary>
        /// Determines if we can navigate to a root
        /// </summary>
        /// <param name="navigationTreeDefinition"></param>
        /// <returns></returns>
        bool CanNavigateRoot(NavigationTreeDefinition navigationTreeDefinition);

        /// <summary>
        /// Navigate to a root from a NavigationTreeDefinition
        /// </summary>
        /// <param name="navigationTreeDefinition"></param>
        void NavigateRoot(NavigationTreeDefinition navigationTreeDefinition);

       

        /// <summary>
        /// Determine if we can navigates forward to a specified navigation group
        /// </summary>
        /// <param name="navigationGroup"></param>
        /// <returns></returns>
        bool CanNavigateForward(NavigationGroupViewModel navigationGroup);

        /// <summary>
        /// Navigate to the specified navigation group
        /// </summary>
        /// <param name="navigationGroup"></param>
        void NavigateForward(NavigationGroupViewModel navigationGroup);

    }
}
