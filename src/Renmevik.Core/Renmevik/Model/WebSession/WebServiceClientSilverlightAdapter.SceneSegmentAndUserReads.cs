/*
 * Forwards scene, segment, source collection, upload parameter and user rights reads to an inner
 * web service client, and re-raises each completion as one of the adapter's own typed events. Each
 * public event keeps its subscribers in a private delegate field through explicit add and remove
 * accessors. Each Get...Async method may first attach a forwarding lambda to the matching
 * completion event of m_client, guarded by TryMarkHooked, and then starts the inner call with the
 * same arguments. On completion the lambda wraps the inner result or error, with the cancelled
 * flag and user state, and invokes the stored delegate with the adapter as sender.
 */
using System;
using Renmevik.DCPSecurity.Base;
using Renmevik.Library.Base;
using Renmevik.Library.Web;
using Renmevik.SessionModel;

namespace Renmevik.Model.WebSession
{
    public partial class WebServiceClientSilverlightAdapter : WebServiceClientAdapterBase, IWebServiceClientReadAccess, IWebServiceClientWriteAccess
    {
        #region Interface implementations
        /// <summary>
        /// Subscribers live in m_getSceneExtendedInfoCompleted, which the forwarding lambda in
        /// GetSceneExtendedInfoAsync reads when a reply arrives rather than when the request
        /// starts. So a handler added or removed here also affects requests that are already
        /// running.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<SceneExtended>> GetSceneExtendedInfoCompleted
        {
            add { m_getSceneExtendedInfoCompleted += value; }
            // Removing a handler that was never added leaves the field unchanged, as with any
            // delegate subtraction.
            remove { m_getSceneExtendedInfoCompleted -= value; }
        }
        /// <summary>
        /// Uses the same accessor pattern, fed by the inner client's GetSceneInfoListCompleted
        /// event.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<SceneBasic[]>> GetSceneInfoListCompleted
        {
            add { m_getSceneInfoListCompleted += value; }
            remove { m_getSceneInfoListCompleted -= value; }
        }
        public override event EventHandler<AsyncCompletedEventArgs<SegmentExtended>> GetSegmentExtendedInfoCompleted
        {
            add { m_getSegmentExtendedInfoCompleted += value; }
            remove { m_getSegmentExtendedInfoCompleted -= value; }
        }
        public override event EventHandler<AsyncCompletedEventArgs<SegmentExtended[]>> GetSegmentExtendedInfoListCompleted
        {
            add { m_getSegmentExtendedInfoListCompleted += value; }
            remove { m_getSegmentExtendedInfoListCompleted -= value; }
        }
        public override event EventHandler<AsyncCompletedEventArgs<KeywordListWithId[]>> GetSegmentKeywordListWithIdListCompleted
        {
            add { m_getSegmentKeywordListWithIdListCompleted += value; }
            remove { m_getSegmentKeywordListWithIdListCompleted -= value; }
        }
        public override event EventHandler<AsyncCompletedEventArgs<SegmentBasic[]>> GetSegmentInfoListCompleted
        {
            add { m_getSegmentInfoListCompleted += value; }
            remove { m_getSegmentInfoListCompleted -= value; }
        }
        public override event EventHandler<AsyncCompletedEventArgs<long[]>> GetSourceCollectionIdListCompleted
        {
            add { m_getSourceCollectionIdListCompleted += value; }
            remove { m_getSourceCollectionIdListCompleted -= value; }
        }
        public override event EventHandler<AsyncCompletedEventArgs<CollectionBasic[]>> GetSourceCollectionListCompleted
        {
            add { m_getSourceCollectionListCompleted += value; }
            remove { m_getSourceCollectionListCompleted -= value; }
        }
        public override event EventHandler<AsyncCompletedEventArgs<UploadParams>> GetUploadParamsCompleted
        {
            add { m_getUploadParamsCompleted += value; }
            remove { m_getUploadParamsCompleted -= value; }
        }
        /// <summary>
        /// This event is fed by the inner client's GetUserChannelRightsCompleted event, not by an
        /// event of the same name, and carries a UserChannelRights payload.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<UserChannelRights>> GetUserChannelBondCompleted
        {
            add { m_getUserChannelBondCompleted += value; }
            remove { m_getUserChannelBondCompleted -= value; }
        }
        /// <summary>
        /// This event is fed by the inner client's GetUserCollectionRightsCompleted event and
        /// carries a UserCollectionRights payload.
        /// </summary>
        public override event EventHandler<AsyncCompletedEventArgs<UserCollectionRights>> GetUserCollectionBondCompleted
        {
            add { m_getUserCollectionBondCompleted += value; }
            remove { m_getUserCollectionBondCompleted -= value; }
        }
        public override event EventHandler<AsyncCompletedEventArgs<UserInfo>> GetUserInfoCompleted
        {
            add { m_getUserInfoCompleted += value; }
            remove { m_getUserInfoCompleted -= value; }
        }

        /// <summary>
        /// Fetches one scene's extended info. The handler is attached before the request starts, so
        /// a completion raised at any time after the call still finds it.
        /// </summary>
        public override void GetSceneExtendedInfoAsync(long sceneId, string securityToken)
        {
            // The if has no braces, so it guards only the subscription statement; the request
            // below always runs. If the lambda were added on every call, one reply would be
            // forwarded once per earlier call: after three calls, each reply would raise the
            // adapter event three times.
            if (TryMarkHooked())
            m_client.GetSceneExtendedInfoCompleted += (sender, e) =>
            {
                // With no subscriber the completion is dropped, and nothing is kept for a
                // subscriber that is added later.
                if (m_getSceneExtendedInfoCompleted != null)
                {
                    // The result is read only when Error is null. Cancelled and UserState are
                    // copied in both branches, so callers can still match a failed reply to its
                    // request. The sender becomes this adapter instead of the inner client.
                    if (e.Error == null)
                        m_getSceneExtendedInfoCompleted(this, new AsyncCompletedEventArgs<SceneExtended>(e.Result, e.Cancelled, e.UserState));
                    else
                        m_getSceneExtendedInfoCompleted(this, new AsyncCompletedEventArgs<SceneExtended>(e.Error, e.Cancelled, e.UserState));
                }
            };
            // The arguments are forwarded unchanged; the security token is not inspected here.
            m_client.GetSceneExtendedInfoAsync(sceneId, securityToken);
        }

        /// <summary>
        /// Lists the scenes for a collection and match pair. The inner client's array reference
        /// reaches subscribers without filtering or sorting.
        /// </summary>
        public override void GetSceneInfoListAsync(long collectionId, long matchId, string securityToken)
        {
            // The same guard applies: the lambda is attached only when TryMarkHooked returns true,
            // while the request below runs regardless.
            if (TryMarkHooked())
            m_client.GetSceneInfoListCompleted += (sender, e) =>
            {
                if (m_getSceneInfoListCompleted != null)
                {
                    if (e.Error == null)
                        m_getSceneInfoListCompleted(this, new AsyncCompletedEventArgs<SceneBasic[]>(e.Result, e.Cancelled, e.UserState));
                    else
                        m_getSceneInfoListCompleted(this, new AsyncCompletedEventArgs<SceneBasic[]>(e.Error, e.Cancelled, e.UserState));
                }
            };
            // The argument order here, collection then match then token, must follow the inner
            // client's signature.
            m_client.GetSceneInfoListAsync(collectionId, matchId, securityToken);
        }

        /// <summary>
        /// Fetches one segment's extended info and reports it through
        /// GetSegmentExtendedInfoCompleted.
        /// </summary>
        public override void GetSegmentExtendedInfoAsync(long segmentId, string securityToken)
        {
            if (TryMarkHooked())
            m_client.GetSegmentExtendedInfoCompleted += (sender, e) =>
            {
                // The field is read at completion time, so the current subscriber list is used
                // rather than the one present when the request began.
                if (m_getSegmentExtendedInfoCompleted != null)
                {
                    if (e.Error == null)
                        m_getSegmentExtendedInfoCompleted(this, new AsyncCompletedEventArgs<SegmentExtended>(e.Result, e.Cancelled, e.UserState));
                    else
                        m_getSegmentExtendedInfoCompleted(this, new AsyncCompletedEventArgs<SegmentExtended>(e.Error, e.Cancelled, e.UserState));
                }
            };
            m_client.GetSegmentExtendedInfoAsync(segmentId, securityToken);
        }

        /// <summary>
        /// Gets extended info for every segment the service returns for a match. The
        /// excludeCommentSegmentType flag is passed through and not applied locally.
        /// </summary>
        public override void GetSegmentExtendedInfoListAsync(long matchId, bool excludeCommentSegmentType, string securityToken)
        {
            if (TryMarkHooked())
            m_client.GetSegmentExtendedInfoListCompleted += (sender, e) =>
            {
                if (m_getSegmentExtendedInfoListCompleted != null)
                {
                    // On success the SegmentExtended array is handed on as received; on failure
                    // only the error, cancelled flag and user state are wrapped.
                    if (e.Error == null)
                        m_getSegmentExtendedInfoListCompleted(this, new AsyncCompletedEventArgs<SegmentExtended[]>(e.Result, e.Cancelled, e.UserState));
                    else
                        m_getSegmentExtendedInfoListCompleted(this, new AsyncCompletedEventArgs<SegmentExtended[]>(e.Error, e.Cancelled, e.UserState));
                }
            };
            m_client.GetSegmentExtendedInfoListAsync(matchId, excludeCommentSegmentType, securityToken);
        }

        /// <summary>
        /// Takes the same match and flag arguments as the extended list, but completes with
        /// KeywordListWithId entries through a separate event.
        /// </summary>
        public override void GetSegmentKeywordListWithIdListAsync(long matchId, bool excludeCommentSegmentType, string securityToken)
        {
            if (TryMarkHooked())
            m_client.GetSegmentKeywordListWithIdListCompleted += (sender, e) =>
            {
                if (m_getSegmentKeywordListWithIdListCompleted != null)
                {
                    if (e.Error == null)
                        m_getSegmentKeywordListWithIdListCompleted(this, new AsyncCompletedEventArgs<KeywordListWithId[]>(e.Result, e.Cancelled, e.UserState));
                    else
                        m_getSegmentKeywordListWithIdListCompleted(this, new AsyncCompletedEventArgs<KeywordListWithId[]>(e.Error, e.Cancelled, e.UserState));
                }
            };
            // Without the handler attached above, this request would still run, but its reply
            // would never reach the adapter's subscribers.
            m_client.GetSegmentKeywordListWithIdListAsync(matchId, excludeCommentSegmentType, securityToken);
        }

        /// <summary>
        /// This is the only read in this group that takes a collection, a match and the
        /// comment-exclusion flag together.
        /// </summary>
        public override void GetSegmentInfoListAsync(long collectionId, long matchId, bool excludeCommentSegmentType, string securityToken)
        {
            if (TryMarkHooked())
            m_client.GetSegmentInfoListCompleted += (sender, e) =>
            {
                if (m_getSegmentInfoListCompleted != null)
                {
                    // The basic segment array is passed through in the same way as the extended
                    // list above.
                    if (e.Error == null)
                        m_getSegmentInfoListCompleted(this, new AsyncCompletedEventArgs<SegmentBasic[]>(e.Result, e.Cancelled, e.UserState));
                    else
                        m_getSegmentInfoListCompleted(this, new AsyncCompletedEventArgs<SegmentBasic[]>(e.Error, e.Cancelled, e.UserState));
                }
            };
            m_client.GetSegmentInfoListAsync(collectionId, matchId, excludeCommentSegmentType, securityToken);
        }

        /// <summary>
        /// Returns only source collection ids for a channel and match. GetSourceCollectionListAsync
        /// below takes the same arguments but returns CollectionBasic records.
        /// </summary>
        public override void GetSourceCollectionIdListAsync(long channelId, long matchId, string securityToken)
        {
            if (TryMarkHooked())
            m_client.GetSourceCollectionIdListCompleted += (sender, e) =>
            {
                if (m_getSourceCollectionIdListCompleted != null)
                {
                    // long[] is the payload type, so the wrapper is
                    // AsyncCompletedEventArgs<long[]>.
                    if (e.Error == null)
                        m_getSourceCollectionIdListCompleted(this, new AsyncCompletedEventArgs<long[]>(e.Result, e.Cancelled, e.UserState));
                    else
                        m_getSourceCollectionIdListCompleted(this, new AsyncCompletedEventArgs<long[]>(e.Error, e.Cancelled, e.UserState));
                }
            };
            m_client.GetSourceCollectionIdListAsync(channelId, matchId, securityToken);
        }

        /// <summary>
        /// This is the full-record counterpart of the id list above. Each method has its own inner
        /// event and its own delegate field, so results from the two never mix.
        /// </summary>
        public override void GetSourceCollectionListAsync(long channelId, long matchId, string securityToken)
        {
            if (TryMarkHooked())
            m_client.GetSourceCollectionListCompleted += (sender, e) =>
            {
                if (m_getSourceCollectionListCompleted != null)
                {
                    if (e.Error == null)
                        m_getSourceCollectionListCompleted(this, new AsyncCompletedEventArgs<CollectionBasic[]>(e.Result, e.Cancelled, e.UserState));
                    else
                        m_getSourceCollectionListCompleted(this, new AsyncCompletedEventArgs<CollectionBasic[]>(e.Error, e.Cancelled, e.UserState));
                }
            };
            m_client.GetSourceCollectionListAsync(channelId, matchId, securityToken);
        }

        /// <summary>
        /// Requests upload parameters for a collection and match pair, completing with a single
        /// UploadParams value.
        /// </summary>
        public override void GetUploadParamsAsync(long collectionId, long matchId, string securityToken)
        {
            if (TryMarkHooked())
            m_client.GetUploadParamsCompleted += (sender, e) =>
            {
                if (m_getUploadParamsCompleted != null)
                {
                    if (e.Error == null)
                        m_getUploadParamsCompleted(this, new AsyncCompletedEventArgs<UploadParams>(e.Result, e.Cancelled, e.UserState));
                    else
                        m_getUploadParamsCompleted(this, new AsyncCompletedEventArgs<UploadParams>(e.Error, e.Cancelled, e.UserState));
                }
            };
            m_client.GetUploadParamsAsync(collectionId, matchId, securityToken);
        }

        /// <summary>
        /// The adapter's Bond call maps to the inner client's GetUserChannelRights request and
        /// completion event. A change to either side must keep both names paired.
        /// </summary>
        public override void GetUserChannelBondAsync(long channelId, string securityToken)
        {
            // This guard subscribes to the Rights event of the inner client, not to a Bond event.
            if (TryMarkHooked())
            m_client.GetUserChannelRightsCompleted += (sender, e) =>
            {
                if (m_getUserChannelBondCompleted != null)
                {
                    if (e.Error == null)
                        m_getUserChannelBondCompleted(this, new AsyncCompletedEventArgs<UserChannelRights>(e.Result, e.Cancelled, e.UserState));
                    else
                        m_getUserChannelBondCompleted(this, new AsyncCompletedEventArgs<UserChannelRights>(e.Error, e.Cancelled, e.UserState));
                }
            };
            m_client.GetUserChannelRightsAsync(channelId, securityToken);
        }

        /// <summary>
        /// The channel id comes before the collection id, both here and in the inner
        /// GetUserCollectionRightsAsync call below.
        /// </summary>
        public override void GetUserCollectionBondAsync(long channelId, long collectionId, string securityToken)
        {
            if (TryMarkHooked())
            m_client.GetUserCollectionRightsCompleted += (sender, e) =>
            {
                if (m_getUserCollectionBondCompleted != null)
                {
                    // A successful reply hands subscribers the UserCollectionRights returned by
                    // the inner client.
                    if (e.Error == null)
                        m_getUserCollectionBondCompleted(this, new AsyncCompletedEventArgs<UserCollectionRights>(e.Result, e.Cancelled, e.UserState));
                    else
                        m_getUserCollectionBondCompleted(this, new AsyncCompletedEventArgs<UserCollectionRights>(e.Error, e.Cancelled, e.UserState));
                }
            };
            m_client.GetUserCollectionRightsAsync(channelId, collectionId, securityToken);
        }

        /// <summary>
        /// Reads the current user's info using only the security token. No id is sent, so which
        /// user is returned depends on the service.
        /// </summary>
        public override void GetUserInfoAsync(string securityToken)
        {
            if (TryMarkHooked())
            m_client.GetUserInfoCompleted += (sender, e) =>
            {
                if (m_getUserInfoCompleted != null)
                {
                    // The same split of result and error completes the pattern used by every read
                    // in this adapter.
                    if (e.Error == null)
                        m_getUserInfoCompleted(this, new AsyncCompletedEventArgs<UserInfo>(e.Result, e.Cancelled, e.UserState));
                    else
                        m_getUserInfoCompleted(this, new AsyncCompletedEventArgs<UserInfo>(e.Error, e.Cancelled, e.UserState));
                }
            };
            m_client.GetUserInfoAsync(securityToken);
        }
        #endregion
    }
}
