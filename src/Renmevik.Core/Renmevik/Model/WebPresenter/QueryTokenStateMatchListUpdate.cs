using System;
using System.Collections.Generic;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;

namespace Renmevik.Model.WebPresenter
{
    ///<summary>
    /// Object used to store states of a MatchListDataModel QueryToken
    ///</summary>
    internal class QueryTokenStateMatchListUpdate : Renmevik.Model.WebSession.QueryTokenStateBase
    {
        #region Members

        /// <summary>
        /// Holds the caller's enumerable, not a copy, so the handlers read it as it is when the
        /// reply arrives.
        /// </summary>
        IEnumerable<IPresenterItemMatch> m_presenterItemMatchList;

        #endregion

        #region Constructors

        /// <summary>
        /// The match list is kept so the completion handler can turn the ids returned by the server
        /// back into match objects.
        /// </summary>
        internal QueryTokenStateMatchListUpdate(IEnumerable<IPresenterItemMatch> presenterItemMatchList) : base()
        {
            m_presenterItemMatchList = presenterItemMatchList;
        }

        #endregion

        #region Properties

        /// <summary>
        /// List of matches as Presenter Item
        /// </summary>
        internal IEnumerable<IPresenterItemMatch> PresenterItemMatchList
        {
            get { return m_presenterItemMatchList; }
        }

        #endregion
    }

    ///<summary>
    /// Object used to store states of a MatchListDataModel QueryToken, in promote operation
    ///</summary>
    internal class QueryTokenStateMatchListPromote : QueryTokenStateMatchListUpdate
    {
        /// <summary>
        /// Adds the promote or demote flag, which is read back only to be passed on in the promoted
        /// event.
        /// </summary>
        internal QueryTokenStateMatchListPromote(IEnumerable<IPresenterItemMatch> presenterItemMatchList) : base(presenterItemMatchList)
        {
        }

        #region Properties

        /// <summary>
        /// True if promoted, false if demoted
        /// </summary>
        internal Boolean Promoted
        {
            get;
            set;
        }

        #endregion
    }

    ///<summary>
    /// Object used to store states of a MatchListDataModel QueryToken, in move/copy operation
    ///</summary>
    internal class QueryTokenStateMatchListMove : QueryTokenStateMatchListUpdate
    {
        /// <summary>
        /// Holds the move or copy flag and the target, which the handler needs to decide how to
        /// update the cache.
        /// </summary>
        internal QueryTokenStateMatchListMove(IEnumerable<IPresenterItemMatch> presenterItemMatchList)
            : base(presenterItemMatchList)
        {
        }

        #region Properties

        /// <summary>
        /// True if moved, false if copied
        /// </summary>
        internal Boolean MovedNotCopied
        {
            get;
            set;
        }

        /// <summary>
        /// Used on copy only, to add the target as an owner collection in the cache.
        /// </summary>
        internal DCPReference TargetCollectionRef
        {
            get;
            set;
        }

        #endregion
    }
}
