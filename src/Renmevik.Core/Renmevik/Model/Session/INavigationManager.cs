/*
 * Contract for the active navigation tree, with change notification. It exposes the navigation
 * settings, a settable current tree, a builder for a default NavigationContext, and the search
 * result type at the current level and at its parent.
 */
using System.ComponentModel;
using Renmevik.Library.Base;
using Renmevik.Library.Common;

namespace Renmevik.Model.Session
{
    public interface INavigationManager : INotifyPropertyChanged
    {
        INavigationSettings NavigationSettings { get; }
        bool MustBeInitWithNavigationByDefault { get; }

        NavigationContext CreateDefaultNavigationContext();
        NavigationTreeDefinition CurrentNavigationTree { get; set; }

        NavigationTreeDefinitionItem.SearchResultTypeEnum GetCurrentNavigationSearchResultType();

        NavigationTreeDefinitionItem.SearchResultTypeEnum GetParentNavigationSearchResultType();
    }
}
