/*
 * Declares the presenter context, which combines the session context, change notification and the
 * managers and factories that presenter code uses to reach items and data. LocationManager is
 * redeclared with new, so this context returns the presenter-level location manager instead of the
 * session one.
 */
using Renmevik.Model.Session;

namespace Renmevik.Model.Presenter
{
    /// <summary>Presenter context</summary>
    public interface IPresenterContext
        : System.ComponentModel.INotifyPropertyChanged
        , Renmevik.Model.Session.ISessionContext
    {
        /******************************************/
        // Managers
        /******************************************/

        /// <summary>LocationManager</summary>
        new ILocationManager LocationManager { get; }

        /// <summary>Global cache manager</summary>
        IGlobalCacheManager GlobalCacheManager { get; }
        
        /// <summary>PresenterItemRetrieverFactory</summary>
        IPresenterItemRetrieverFactory PresenterItemRetrieverFactory { get; }

        /// <summary>DataUpdaterFactory</summary>
        IDataUpdaterFactory DataUpdaterFactory { get; }

        /// <summary>KeywordManagerHolder</summary>
        Renmevik.Model.Session.IKeywordManagerHolder KeywordManagerHolder { get; }

        /// <summary>EditionContextFactory</summary>
        IEditionContextFactory EditionContextFactory { get; }

        /// <summary>
        /// Gives access to the lookup that resolves a content reference against a presenter item.
        /// </summary>
        IPIHelperInternal PIHelperInternal { get; }
    }
}
