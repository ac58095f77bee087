/*
 * Wraps the asynchronous read operations of an inner service client, m_client, for channels,
 * collections, matches and navigation data, and re-raises each client completion as this adapter's
 * own typed event. Each request method first attaches an anonymous handler to the matching
 * completed event on m_client when TryMarkHooked() returns true, then starts the call on m_client.
 * That handler turns the client's event arguments into AsyncCompletedEventArgs<T>, carrying either
 * the result or the error along with the Cancelled flag and user state, and raises it with the
 * adapter as sender. Overloads without a userState pass null to the full overload, where one
 * exists.
 */
using System;
using System.Collections.Generic;
using Renmevik.Library.Base;
using Renmevik.Library.Web;

namespace Renmevik.Model.WebSession
{
    public partial class WebServiceClientSilverlightAdapter : WebServiceClientAdapterBase, IWebServiceClientReadAccess
        , IWebServiceClientWriteAccess
    {

        #region Public functions

        /// <summary>
        /// Base-class event override whose payload is an array of DownloadFileInfo entries; it is
        /// declared here next to the read operations' completion events.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<DownloadFileInfo[]>> GetHighQualityVideoFileListCompleted;

        /// <summary>
        /// Passes null as the user state to the full overload below.
        /// </summary>
        public override void GetManageableChannelListAsync(string securityToken)
        {
            GetManageableChannelListAsync(securityToken, null);
        }

        /// <summary>
        /// Full overload: hooks the client completion and then starts the request with the caller's
        /// user state.
        /// </summary>
        public override void GetManageableChannelListAsync(string securityToken, object userState)
        {
            // The if governs only the += statement that follows, not the service call at the end.
            // When TryMarkHooked() returns false, no new handler is attached but the request is
            // still sent, so the completion reaches this adapter's event only through a handler
            // attached earlier.
            if (TryMarkHooked())
            m_client.GetManageableChannelListCompleted += delegate(object sender, GetManageableChannelListCompletedEventArgs e)
                                  {
                                      // A null Error means success: the client's result is wrapped
                                      // together with its Cancelled flag and user state.
                                      if (e.Error == null)
                                      {
                                          // Raising is skipped when nobody has subscribed to the
                                          // adapter's event, so a completion with no listener is
                                          // dropped without error.
                                          if (GetManageableChannelListCompleted != null)
                                          {
                                              // The adapter, not m_client, is passed as sender, so
                                              // subscribers see this object as the source.
                                              GetManageableChannelListCompleted(this, 
                                                                                new AsyncCompletedEventArgs<ChannelBasic[]>(e.Result,
                                                                                                                            e.Cancelled,
                                                                                                                            e.UserState));
                                          }
                                      }
                                      else
                                      {
                                          // Failure path: the constructor taking the exception is
                                          // used and e.Result is never read here. Subscribers
                                          // should look at Error before relying on the result.
                                          if (GetManageableChannelListCompleted != null)
                                          {
                                              GetManageableChannelListCompleted(this,
                                                                                new AsyncCompletedEventArgs<ChannelBasic[]>(e.Error,
                                                                                                                            e.Cancelled,
                                                                                                                            e.UserState));
                                          }
                                      }
                                  };
            // Starts the request on the inner client. The userState object travels with it and
            // comes back as e.UserState in the handler above, which lets callers tell overlapping
            // requests apart.
            m_client.GetManageableChannelListAsync(securityToken, userState);
        }

        /// <summary>
        /// Raised from the handler attached in GetManageableChannelListAsync; on success it carries
        /// a ChannelBasic array.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<ChannelBasic[]>> GetManageableChannelListCompleted;

        /// <summary>
        /// Forwards with a null user state, keeping channelId and securityToken unchanged.
        /// </summary>
        public override void GetManageableCollectionListAsync(long channelId, string securityToken)
        {
            GetManageableCollectionListAsync(channelId, securityToken, null);
        }

        /// <summary>
        /// Same hook-then-call shape as the channel list, but scoped to one channel through
        /// channelId; results are CollectionBasic arrays.
        /// </summary>
        public override void GetManageableCollectionListAsync(long channelId, string securityToken, object userState)
        {
            // As with the channel list, only the subscription depends on TryMarkHooked(); the
            // request at the end of the method is sent every time.
            if (TryMarkHooked())
            m_client.GetManageableCollectionListCompleted += delegate(object sender, GetManageableCollectionListCompletedEventArgs e)
                                                     {
                                                         // Success branch: the CollectionBasic array from the
                                                         // client is wrapped with the Cancelled flag and user
                                                         // state.
                                                         if (e.Error == null)
                                                         {
                                                             if (GetManageableCollectionListCompleted != null)
                                                             {
                                                                 GetManageableCollectionListCompleted(this, 
                                                                                                       new AsyncCompletedEventArgs<CollectionBasic[]>(e.Result,
                                                                                                                                                      e.Cancelled,
                                                                                                                                                      e.UserState));
                                                             }
                                                         }
                                                         else
                                                         {
                                                             // Error branch: only e.Error, e.Cancelled and
                                                             // e.UserState are forwarded.
                                                             if (GetManageableCollectionListCompleted != null)
                                                             {
                                                                 GetManageableCollectionListCompleted(this,
                                                                                                       new AsyncCompletedEventArgs<CollectionBasic[]>(e.Error,
                                                                                                                                                      e.Cancelled,
                                                                                                                                                      e.UserState));
                                                             }
                                                         }
                                                     };
            // Channel id, token and user state go to the client call unchanged.
            m_client.GetManageableCollectionListAsync(channelId, securityToken, userState);
        }

        /// <summary>
        /// Raised from the handler attached in GetManageableCollectionListAsync.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<CollectionBasic[]>> GetManageableCollectionListCompleted;

        /// <summary>
        /// Takes no userState and forwards none to m_client, so callers cannot tag these requests.
        /// The match is addressed by its channel, collection and match ids together.
        /// </summary>
        public override void GetMatchExtendedInfoAsync(long channelId, 
                                                       long collectionId, 
                                                       long matchId, 
                                                       string securityToken)
        {
            // Subscription is conditional on TryMarkHooked(); the request below is not.
            if (TryMarkHooked())
            m_client.GetMatchExtendedInfoCompleted += delegate(object sender, GetMatchExtendedInfoCompletedEventArgs e)
                                       {
                                           if (e.Error == null)
                                           {
                                               if (GetMatchExtendedInfoCompleted != null)
                                               {
                                                   // On success the extended match record is passed on
                                                   // as a single MatchExtended value, not as an array.
                                                   GetMatchExtendedInfoCompleted(this,
                                                                                 new AsyncCompletedEventArgs<MatchExtended>(e.Result, e.Cancelled, e.UserState));
                                               }
                                           }
                                           else
                                           {
                                               // On failure subscribers receive the client's
                                               // exception, and no MatchExtended value is taken
                                               // from the client.
                                               if (GetMatchExtendedInfoCompleted != null)
                                               {
                                                   GetMatchExtendedInfoCompleted(this, 
                                                                                 new AsyncCompletedEventArgs<MatchExtended>(e.Error, e.Cancelled, e.UserState));
                                               }
                                           }
                                       };
            // Only the three ids and the token reach the client; no user state is supplied.
            m_client.GetMatchExtendedInfoAsync(channelId, collectionId, matchId, securityToken);
        }

        /// <summary>
        /// Raised from the handler attached in GetMatchExtendedInfoAsync.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<MatchExtended>> GetMatchExtendedInfoCompleted;

        /// <summary>
        /// Counterpart of GetMatchExtendedInfoAsync that yields the basic MatchBasic record. It
        /// also has no userState parameter.
        /// </summary>
        public override void GetMatchInfoAsync(long channelId,
                                               long collectionId,
                                               long matchId,
                                               string securityToken)
        {
            // Hooks GetMatchInfoCompleted on m_client only when TryMarkHooked() returns true.
            if (TryMarkHooked())
            m_client.GetMatchInfoCompleted += delegate(object sender, GetMatchInfoCompletedEventArgs e)
                {
                    if (e.Error == null)
                    {
                        if (GetMatchInfoCompleted != null)
                        {
                            // Success: the MatchBasic result is wrapped and raised with the
                            // adapter as sender.
                            GetMatchInfoCompleted(this,
                                                  new AsyncCompletedEventArgs<MatchBasic>(e.Result, e.Cancelled, e.UserState));
                        }
                    }
                    else
                    {
                        if (GetMatchInfoCompleted != null)
                        {
                            // Failure: the exception replaces the result in the wrapped arguments.
                            GetMatchInfoCompleted(this, 
                                                  new AsyncCompletedEventArgs<MatchBasic>(e.Error, e.Cancelled, e.UserState));
                        }
                    }
                };
            // Ids and token are forwarded as given, with no user state.
            m_client.GetMatchInfoAsync(channelId, collectionId, matchId, securityToken);
        }

        /// <summary>
        /// Raised from the handler attached in GetMatchInfoAsync.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<MatchBasic>> GetMatchInfoCompleted;

        /// <summary>
        /// Forwards with a null user state. The searchcontext argument is passed on without being
        /// inspected.
        /// </summary>
        public override void GetMatchInfoCountAsync(long channelId, 
                                                    long collectionId, 
                                                    SearchContext searchcontext, 
                                                    string securityToken)
        {
            GetMatchInfoCountAsync(channelId, collectionId, searchcontext, securityToken, null);
        }

        /// <summary>
        /// Full overload for the match count under a search context within one collection.
        /// </summary>
        public override void GetMatchInfoCountAsync(long channelId, 
                                                    long collectionId, 
                                                    SearchContext searchcontext, 
                                                    string securityToken,
                                                    object userState)
        {
            // Only the += that follows depends on TryMarkHooked().
            if (TryMarkHooked())
            m_client.GetMatchInfoCountCompleted += delegate(object sender, GetMatchInfoCountCompletedEventArgs e)
                {
                    if (e.Error == null)
                    {
                        if (GetMatchInfoCountCompleted != null)
                        {
                            // The count arrives as a long and is wrapped in
                            // AsyncCompletedEventArgs<long>.
                            GetMatchInfoCountCompleted(this, 
                                                       new AsyncCompletedEventArgs<long>(e.Result, e.Cancelled, e.UserState));
                        }
                    }
                    else
                    {
                        // On error the wrapped arguments carry the exception, and no count is read
                        // from the client.
                        if (GetMatchInfoCountCompleted != null)
                        {
                            GetMatchInfoCountCompleted(this, 
                                                       new AsyncCompletedEventArgs<long>(e.Error, e.Cancelled, e.UserState));
                        }
                    }
                };
            // All five arguments, including userState, pass to the client unchanged.
            m_client.GetMatchInfoCountAsync(channelId, collectionId, searchcontext, securityToken, userState);
        }

        /// <summary>
        /// Raised from the handler attached in GetMatchInfoCountAsync.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<long>> GetMatchInfoCountCompleted;

        /// <summary>
        /// Unlike most operations here, this pair is declared without override, although its
        /// completion event overrides a base member.
        /// </summary>
        public void GetMatchInfoListAsync(long channelId,
                                                   long collectionId,
                                                   SearchContext searchcontext, 
                                                   long startIndex,
                                                   long endIndex,
                                                   string securityToken)
        {
            // startIndex and endIndex are passed unchanged to the full overload; this adapter does
            // not check them against each other.
            GetMatchInfoListAsync(channelId, collectionId, searchcontext, startIndex, endIndex, securityToken, null);
        }

        public void GetMatchInfoListAsync(long channelId,
                                                   long collectionId,
                                                   SearchContext searchcontext, 
                                                   long startIndex, 
                                                   long endIndex,
                                                   string securityToken,
                                                   object userState)
        {
            // The subscription is again guarded by TryMarkHooked(), while the list request below
            // is sent regardless.
            if (TryMarkHooked())
            m_client.GetMatchInfoListCompleted += delegate(object sender, GetMatchInfoListCompletedEventArgs e)
                {
                    if (e.Error == null)
                    {
                        if (GetMatchInfoListCompleted != null)
                        {
                            // Success: the MatchBasic array for the requested index range is
                            // handed to subscribers.
                            GetMatchInfoListCompleted(this, 
                                                      new AsyncCompletedEventArgs<MatchBasic[]>(e.Result, e.Cancelled, e.UserState));
                        }
                    }
                    else
                    {
                        if (GetMatchInfoListCompleted != null)
                        {
                            // Failure: subscribers get the exception together with the Cancelled
                            // flag and user state.
                            GetMatchInfoListCompleted(this, 
                                                      new AsyncCompletedEventArgs<MatchBasic[]>(e.Error, e.Cancelled, e.UserState));
                        }
                    }
                };
            // Search context, index bounds, token and user state are forwarded as received.
            m_client.GetMatchInfoListAsync(channelId, collectionId, searchcontext, startIndex, endIndex, securityToken, userState);
        }

        /// <summary>
        /// Raised from the handler attached in GetMatchInfoListAsync.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<MatchBasic[]>> GetMatchInfoListCompleted;

        /// <summary>
        /// Fetches matches by an explicit array of ids rather than by a search context. No
        /// userState is accepted.
        /// </summary>
        public override void GetMatchInfoListFromIdAsync(long[] matchIdList, string securityToken)
        {
            // Hooks the by-id completion on m_client only when TryMarkHooked() returns true.
            if (TryMarkHooked())
            m_client.GetMatchInfoListFromIdCompleted += delegate(object sender, GetMatchInfoListFromIdCompletedEventArgs e)
                {
                    if (e.Error == null)
                    {
                        if (GetMatchInfoListFromIdCompleted != null)
                        {
                            // Success: the MatchBasic array returned for the given ids is raised.
                            GetMatchInfoListFromIdCompleted(this, 
                                                            new AsyncCompletedEventArgs<MatchBasic[]>(e.Result, e.Cancelled, e.UserState));
                        }
                    }
                    else
                    {
                        if (GetMatchInfoListFromIdCompleted != null)
                        {
                            // Failure: the exception is raised in place of the array.
                            GetMatchInfoListFromIdCompleted(this,
                                                            new AsyncCompletedEventArgs<MatchBasic[]>(e.Error, e.Cancelled, e.UserState));
                        }
                    }
                };
            // The id array and token reach the client with no user state.
            m_client.GetMatchInfoListFromIdAsync(matchIdList, securityToken);
        }

        /// <summary>
        /// Shares the MatchBasic[] payload type with GetMatchInfoListCompleted but is a separate
        /// event, fed from a separate client completion.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<MatchBasic[]>> GetMatchInfoListFromIdCompleted;

        /// <summary>
        /// Paged variant of the match list with the same parameters. It is also declared without
        /// override, and it forwards a null user state.
        /// </summary>
        public void GetMatchInfoListPageAsync(long channelId,
                                                       long collectionId,
                                                       SearchContext searchcontext,
                                                       long startIndex,
                                                       long endIndex, 
                                                       string securityToken)
        {
            GetMatchInfoListPageAsync(channelId, collectionId, searchcontext, startIndex, endIndex, securityToken, null);
        }

        /// <summary>
        /// Full overload; it differs from GetMatchInfoListAsync only in its result, a
        /// MatchBasicListPage instead of a bare array.
        /// </summary>
        public void GetMatchInfoListPageAsync(long channelId, 
                                                       long collectionId, 
                                                       SearchContext searchcontext,
                                                       long startIndex, 
                                                       long endIndex,
                                                       string securityToken, 
                                                       object userState)
        {
            // Only the attachment of the page handler depends on TryMarkHooked().
            if (TryMarkHooked())
            m_client.GetMatchInfoListPageCompleted += delegate(object sender, 
                                                               GetMatchInfoListPageCompletedEventArgs e)
                {
                    if (e.Error == null)
                    {
                        if (GetMatchInfoListPageCompleted != null)
                        {
                            // Success: the MatchBasicListPage result is wrapped as a single value.
                            GetMatchInfoListPageCompleted(this, 
                                                          new AsyncCompletedEventArgs<MatchBasicListPage>(e.Result, e.Cancelled, e.UserState));
                        }
                    }
                    else
                    {
                        if (GetMatchInfoListPageCompleted != null)
                        {
                            // Failure: the exception is forwarded and no page object is read.
                            GetMatchInfoListPageCompleted(this, 
                                                          new AsyncCompletedEventArgs<MatchBasicListPage>(e.Error, e.Cancelled, e.UserState));
                        }
                    }
                };
            // Every argument, including the index bounds and userState, reaches the client
            // unchanged.
            m_client.GetMatchInfoListPageAsync(channelId, collectionId, searchcontext, startIndex, endIndex, securityToken, userState);
        }

        /// <summary>
        /// Raised from the handler attached in GetMatchInfoListPageAsync.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<MatchBasicListPage>> GetMatchInfoListPageCompleted;

        /// <summary>
        /// Forwards with a null user state. documentIsTarget is passed through untouched and is not
        /// used by the adapter itself.
        /// </summary>
        public override void GetNavigationGroupListAsync(long channelId, 
                                                         NavigationContext navigationContext, 
                                                         string securityToken, 
                                                         bool documentIsTarget)
        {
            GetNavigationGroupListAsync(channelId, navigationContext, securityToken, documentIsTarget, null);
        }

        /// <summary>
        /// Full overload that requests navigation groups for a channel under the given
        /// NavigationContext.
        /// </summary>
        public override void GetNavigationGroupListAsync(long channelId, 
                                                         NavigationContext navigationContext, 
                                                         string securityToken,
                                                         bool documentIsTarget, 
                                                         object userState)
        {
            // Handler attachment is conditional on TryMarkHooked(); the request at the end is not.
            if (TryMarkHooked())
            m_client.GetNavigationGroupListCompleted += delegate(object sender, 
                                                                 GetNavigationGroupListCompletedEventArgs e)
                                        {
                                            if (e.Error == null)
                                            {
                                                if (GetNavigationGroupListCompleted != null)
                                                {
                                                    // Success: the NavigationGroup array is wrapped and
                                                    // raised with the adapter as sender.
                                                    GetNavigationGroupListCompleted(this, 
                                                                                    new AsyncCompletedEventArgs<NavigationGroup[]>(e.Result, e.Cancelled, e.UserState));
                                                }
                                            }
                                            else
                                            {
                                                if (GetNavigationGroupListCompleted != null)
                                                {
                                                    // Failure: the exception, Cancelled flag and user
                                                    // state are raised without a group array.
                                                    GetNavigationGroupListCompleted(this,
                                                                                    new AsyncCompletedEventArgs<NavigationGroup[]>(e.Error, e.Cancelled, e.UserState));
                                                }
                                            }
                                        };
            // Channel id, context, token, flag and user state go to the client as received.
            m_client.GetNavigationGroupListAsync(channelId, navigationContext, securityToken, documentIsTarget, userState);
        }

        /// <summary>
        /// Raised from the handler attached in GetNavigationGroupListAsync.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<NavigationGroup[]>> GetNavigationGroupListCompleted;

        /// <summary>
        /// The tree definitions come back as a raw byte array. The adapter does not interpret them
        /// and passes them on to subscribers as they are.
        /// </summary>
        public override void GetNavigationTreeDefinitionListAsync(long channelId, string securityToken)
        {
            // Hooks the tree definition completion only when TryMarkHooked() returns true.
            if (TryMarkHooked())
            m_client.GetNavigationTreeDefinitionListCompleted += delegate(object sender, 
                                                                          GetNavigationTreeDefinitionListCompletedEventArgs e)
                {
                    if (e.Error == null)
                    {
                        if (GetNavigationTreeDefinitionListCompleted != null)
                        {
                            // Success: the byte array from the client is wrapped in
                            // AsyncCompletedEventArgs<byte[]>.
                            GetNavigationTreeDefinitionListCompleted(this, 
                                                                     new AsyncCompletedEventArgs<byte[]>(e.Result, e.Cancelled, e.UserState));
                        }
                    }
                    else
                    {
                        if (GetNavigationTreeDefinitionListCompleted != null)
                        {
                            // Failure: the exception is wrapped instead, and no bytes are read
                            // from the client.
                            GetNavigationTreeDefinitionListCompleted(this, 
                                                                     new AsyncCompletedEventArgs<byte[]>(e.Error, e.Cancelled, e.UserState));
                        }
                    }
                };
            // Only the channel id and token are sent; no user state is supplied.
            m_client.GetNavigationTreeDefinitionListAsync(channelId, securityToken);
        }

        /// <summary>
        /// Raised from the handler attached in GetNavigationTreeDefinitionListAsync.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<byte[]>> GetNavigationTreeDefinitionListCompleted;

        /// <summary>
        /// Requests the promoted matches of one collection. No userState is accepted.
        /// </summary>
        public override void GetPromoMatchesListInCollectionAsync(long channelId, 
                                                                  long collectionId, 
                                                                  string securityToken)
        {
            // Subscription is guarded by TryMarkHooked(), while the request below is always
            // issued.
            if (TryMarkHooked())
            m_client.GetPromoMatchesListInCollectionCompleted += delegate(object sender, 
                                                                          GetPromoMatchesListInCollectionCompletedEventArgs e)
                {
                    if (e.Error == null)
                    {
                        if (GetPromoMatchesListInCollectionCompleted != null)
                        {
                            // Success: the promoted matches arrive as a long array, not as match
                            // records. Subscribers can look up the full records through
                            // GetMatchInfoListFromIdAsync.
                            GetPromoMatchesListInCollectionCompleted(this, 
                                                                     new AsyncCompletedEventArgs<long[]>(e.Result, e.Cancelled, e.UserState));
                        }
                    }
                    else
                    {
                        if (GetPromoMatchesListInCollectionCompleted != null)
                        {
                            // Failure: the exception is raised and no id array is read.
                            GetPromoMatchesListInCollectionCompleted(this, 
                                                                     new AsyncCompletedEventArgs<long[]>(e.Error, e.Cancelled, e.UserState));
                        }
                    }
                };
            // Channel id, collection id and token go to the client with no user state.
            m_client.GetPromoMatchesListInCollectionAsync(channelId, collectionId, securityToken);
        }

        /// <summary>
        /// Raised from the handler attached in GetPromoMatchesListInCollectionAsync.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<long[]>> GetPromoMatchesListInCollectionCompleted;

        #endregion
    }
}
