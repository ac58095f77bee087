/*
 * Declares the view model of one navigation group. The base interface exposes the group's name,
 * topic, content type, video count and thumbnail, along with a command to navigate forward into
 * the group. IComparable lets groups be ordered through CompareTo. The extended interface adds a
 * selection flag, the item chosen for the thumbnail, and methods to add and remove presenter
 * items.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Input;
using Renmevik.Library.Base;
using System.Windows;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.ViewModel.Presenter;

namespace Renmevik.ViewModel.Organizer
{
    // Interface of the view model of a navigation group
    public interface INavigationGroupViewModel : INotifyPropertyChanged, IComparable
    {
        // Commands
        ICommand NavigationForwardCommand { get; }

        // Properties
        string GroupName { get; }
        Keyword GroupTopic { get; }        
        NavigationGroupContentType ContentType { get; }
        int VideoCount { get; }
        string Thumbnail { get; }
        bool HasThumbnail { get; }
        /// <summary>
        /// This is the only settable member of the base interface, so a caller can change the
        /// layout after the group view model exists.
        /// </summary>
        NavigationGroupLayoutEnum NavigationGroupLayout { get; set; }
        bool ShowNameRightThumbnail { get; }
        bool IsGroupRoot { get; }
    }

    // Interface of the view model of a navigation group (extended)
    public interface INavigationGroupViewModelEx : INavigationGroupViewModel
    {
        // Properties
        bool IsNavGroupSelected { get; set; }
        DCPReference PresenterItemForThumbnail { get; set; }
        /// <summary>
        /// Through this interface the list can only be read as an IEnumerable, and changes go
        /// through AddPresenterItem and RemovePresenterItem.
        /// </summary>
        IEnumerable<IPresenterItem> PresenterItemList { get; }

        // Methods
        void AddPresenterItem(IPresenterItem presenterItem);
        void RemovePresenterItem(IPresenterItem presenterItem);
    }
}
