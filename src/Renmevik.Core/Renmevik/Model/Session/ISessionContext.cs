using System.ComponentModel;
using System.Globalization;
using Renmevik.Library.Base;

namespace Renmevik.Model.Session;

/// <summary>
/// Root of a presenter session: exposes the culture, hosting mode and every manager the session
/// holds, and raises PropertyChanged so bound views can follow when these values change. Several
/// members are interdependent: SearchContext, DocumentIsTarget and DocumentFilterSourceFlag
/// describe the same document scope, and ResetDocumentIsTarget is the only member here that changes
/// it.
/// </summary>
public interface ISessionContext : INotifyPropertyChanged
{
    /// <summary>
    /// Gets the UI culture used by the Renmevik applications. Can be the same as the <see cref="Culture"/>
    /// </summary>
    CultureInfo UICulture { get; }
    /// <summary>
    /// Gets the culture object used by the Renmevik application. Can be the same as the <see cref="UICulture"/>
    /// </summary>
    CultureInfo Culture { get; }
    /// <summary>
    /// Is the Renmevik Presenter used in the browser
    /// </summary>
    bool IsWeb { get; }
    /// <summary>
    /// Is the Renmevik Presenter used as an embedded control
    /// </summary>
    bool IsEmbedded { get; }
    /// <summary>
    /// Is the Renmevik Presenter used as an Out of browser Silverlight/Payload
    /// </summary>
    bool IsOutOfBrowser { get; }
    /// <summary>
    /// This is user session location manager. It manages the URI, names and images used to identify the Renmevik's session user (location).
    /// </summary>
    ILocationManager SessionLocationManager { get; }
    /// <summary>
    /// Gets the session edition context factory
    /// </summary>
    IEditionContextFactory SessionEditionContextFactory { get; }
    /// <summary>
    /// Navigation manager 
    /// </summary>
    INavigationManager NavigationManager { get; }
    /// <summary>
    /// This is search context property of the whole session. See the content of the search context object for more information.
    /// The Search context define the scope and meaning of the query result. 
    /// This is used to adapt the filter manager for a use specific to a channel(such as the user's subscriptions)
    /// </summary>
    SearchContext SearchContext { get; }
    /// <summary>
    /// Gets the boolean value indicating that the current document (<see cref="SearchContext"/>) is a search source or one of the search sources. 
    /// This should be true for Renmevik data set Web Viewer, catchip channels, etc
    /// </summary>
    bool DocumentIsTarget { get; }
    /// <summary>
    /// Set if the document is the search source and update the SearchContext 
    /// accordingly to the new state.
    /// </summary>
    void ResetDocumentIsTarget(bool documentIsTarget);
    /// <summary>
    /// Gets the filter source flag to apply to the filter manager when the current <see cref="SearchContext"/> is the document. 
    /// </summary>
    IFilter.FilterSourceFlags DocumentFilterSourceFlag { get; }
    /// <summary>
    /// Session manager
    /// </summary>
    ISessionManager SessionManager { get; }
    /// <summary>
    /// Account manager
    /// </summary>
    IAccountManager AccountManager { get; }
    /// <summary>
    /// Session of renmevik connect artitecture.
    /// </summary>
    IUserSubscriptions UserSubscriptions { get; }
    /// <summary>
    /// Meduia properties retriever
    /// </summary>
    [System.Obsolete]
    Renmevik.Component.Media.IMediaPropertiesRetriever MediaPropertiesRetriever { get; set; }
    /// <summary>
    /// Manage the media (video) for the session; And also keep associated renmevik content; So as to save the bandwith and improve performance;
    /// </summary>
    IMediaManager MediaManager { get; }
    /// <summary>
    /// Gets the library session
    /// </summary>
    ILibrarySession LibrarySession { get; }
    /// <summary>
    /// Manages the playlist for the session
    /// </summary>
    IPlaylistManager PlaylistManager { get; }
    /// <summary>
    /// Tagging filter manager
    /// </summary>
    IFilterManager FilterManager { get; }
    /// <summary>
    /// Temporal item manager
    /// </summary>
    ILibraryDataRetrieverFactory LibraryDataRetrieverFactory { get; }
    /// <summary>
    /// Error manager
    /// </summary>
    IErrorManager ErrorManager { get; }
    /// <summary>
    /// Server of the session
    /// </summary>
    IServiceHost ServiceHost { get; }
    /// <summary>
    /// Freeze manager
    /// </summary>
    IFreezeManager FreezeManager { get; }
    /// <summary>
    /// Helper to build renmevik web url
    /// </summary>
    IWebUrlBuilder WebUrlBuilder { get; }
}
