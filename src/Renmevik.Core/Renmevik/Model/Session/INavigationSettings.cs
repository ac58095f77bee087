/*
 * Contract owning the list of navigation tree definitions. RetrieveNavigationTreeDefinitionList is
 * reported by the Retrieved or RetrieveError events, and IsRetrievingNavigationDefinitionTreeList
 * tells whether a retrieval is running. UpdateNavigationTreeDefinitionList submits a new tree list
 * and is reported by the Updated or UpdateError events.
 */
using System.ComponentModel;
using Renmevik.Library.Base;

namespace Renmevik.Model.Session
{
    public interface INavigationSettings : INotifyPropertyChanged
    {
        NavigationTreeDefinitionList NavigationTreeDefinitionList { get; }
        bool HasNavigationTreeDefinitionList { get; }

        NavigationTreeDefinition DefaultNavigationTreeDefinition { get; }

        NavigationHeader DefaultNavigationHeader { get; }
        void RetrieveNavigationTreeDefinitionList();
        bool IsRetrievingNavigationDefinitionTreeList { get; }
        event NavigationTreeDefinitionListRetrievedHandler NavigationTreeDefinitionListRetrieved;
        event DataAccessorErrorHandler NavigationTreeDefinitionListRetrieveError;
        void UpdateNavigationTreeDefinitionList(
            NavigationTreeDefinitionList navigationTree
            );
        event NavigationTreeDefinitionListUpdatedHandler NavigationTreeDefinitionListUpdated;
        event DataAccessorErrorHandler NavigationTreeDefinitionListUpdateError;
    }
}
