/*
 * Implements the asynchronous Begin/End pairs of the player data service contract by forwarding
 * each call through the WCF channel base. A Begin method boxes its parameters into an object array
 * in the contract's parameter order, then passes that array to BeginInvoke together with an
 * operation name string, the callback and a caller state object; BeginInvoke returns the
 * IAsyncResult that tracks the pending call. The matching End method passes that IAsyncResult and
 * the same operation name to EndInvoke, then either casts the returned object to the contract's
 * result type or discards it for void operations. The read, count and view-count operations carry
 * a securityToken string, while the edit operations from ModifyMatchInfo onward carry an
 * EditionContext instead. An End method must receive the IAsyncResult that the Begin method of the
 * same operation returned.
 */
namespace Renmevik.Library.Web {
    
    
    public partial class WebPlayerDataServiceWCFClient : System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>, Renmevik.Library.Web.WebPlayerDataServiceWCF {
        
        private partial class WebPlayerDataServiceWCFClientChannel : System.ServiceModel.ClientBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>.ChannelBase<Renmevik.Library.Web.WebPlayerDataServiceWCF>, Renmevik.Library.Web.WebPlayerDataServiceWCF {
            /// <summary>
            /// Completes a pending GetMatchInfoCount call. The zero-length array is where EndInvoke
            /// would place out and ref values, so it stays empty because the operation yields only
            /// its return value. The result is unboxed to long, which works only if the boxed value
            /// is exactly a long: a boxed int throws InvalidCastException, and a null reply throws
            /// NullReferenceException.
            /// </summary>
            public long EndGetMatchInfoCount(System.IAsyncResult result) {
                object[] _args = new object[0];
                long _result = ((long)(this.EndInvoke("GetMatchInfoCount", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts a paged match listing. The channel binds arguments by position, not by name,
            /// so the slots must follow the contract's parameter order, and swapping startIndex and
            /// endIndex here would still compile. For example, channelId 5, collectionId 7,
            /// startIndex 0 and endIndex 19 give the array {5L, 7L, searchcontext, 0L, 19L,
            /// securityToken}, with each long boxed.
            /// </summary>
            public System.IAsyncResult BeginGetMatchInfoListPage(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchcontext, long startIndex, long endIndex, string securityToken, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[6];
                _args[0] = channelId;
                _args[1] = collectionId;
                _args[2] = searchcontext;
                _args[3] = startIndex;
                _args[4] = endIndex;
                _args[5] = securityToken;
                // BeginInvoke uses this string to choose the contract operation, so it must match
                // that operation's name. The callback runs when the reply arrives, and asyncState
                // reaches the caller through the returned IAsyncResult's AsyncState.
                System.IAsyncResult _result = this.BeginInvoke("GetMatchInfoListPage", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Ends GetMatchInfoListPage and casts the reply to MatchBasicListPage. A null
            /// reference passes through a reference cast without throwing, so a null reply reaches
            /// the caller as null.
            /// </summary>
            public Renmevik.Library.Web.MatchBasicListPage EndGetMatchInfoListPage(System.IAsyncResult result) {
                object[] _args = new object[0];
                Renmevik.Library.Web.MatchBasicListPage _result = ((Renmevik.Library.Web.MatchBasicListPage)(this.EndInvoke("GetMatchInfoListPage", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts GetNavigationGroupList. The bool documentIsTarget is boxed into the last slot
            /// after securityToken, which matches the order of this signature.
            /// </summary>
            public System.IAsyncResult BeginGetNavigationGroupList(long channelId, Renmevik.Library.Base.NavigationContext navigationContext, string securityToken, bool documentIsTarget, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = channelId;
                _args[1] = navigationContext;
                _args[2] = securityToken;
                _args[3] = documentIsTarget;
                System.IAsyncResult _result = this.BeginInvoke("GetNavigationGroupList", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Ends GetNavigationGroupList and casts the reply to a NavigationGroup array. An
            /// exception raised for the call surfaces here rather than in the Begin method, because
            /// EndInvoke is where the outcome is collected.
            /// </summary>
            public Renmevik.Library.Base.NavigationGroup[] EndGetNavigationGroupList(System.IAsyncResult result) {
                object[] _args = new object[0];
                Renmevik.Library.Base.NavigationGroup[] _result = ((Renmevik.Library.Base.NavigationGroup[])(this.EndInvoke("GetNavigationGroupList", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts GetFilterList. Unlike GetNavigationGroupList it sends a NavigationPath
            /// instead of a NavigationContext and adds collectionId, so its five slots hold
            /// channelId, collectionId, navigationPath, securityToken and documentIsTarget, in that
            /// order.
            /// </summary>
            public System.IAsyncResult BeginGetFilterList(long channelId, long collectionId, Renmevik.Library.Base.NavigationPath navigationPath, string securityToken, bool documentIsTarget, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[5];
                _args[0] = channelId;
                _args[1] = collectionId;
                _args[2] = navigationPath;
                _args[3] = securityToken;
                _args[4] = documentIsTarget;
                System.IAsyncResult _result = this.BeginInvoke("GetFilterList", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Ends GetFilterList and casts the reply to a single FilteringKeywordLists object
            /// rather than to an array.
            /// </summary>
            public Renmevik.Library.Web.FilteringKeywordLists EndGetFilterList(System.IAsyncResult result) {
                object[] _args = new object[0];
                Renmevik.Library.Web.FilteringKeywordLists _result = ((Renmevik.Library.Web.FilteringKeywordLists)(this.EndInvoke("GetFilterList", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts GetSceneInfoList for one match within a collection. Only the collection id,
            /// the match id and the token are sent, so the array has three slots.
            /// </summary>
            public System.IAsyncResult BeginGetSceneInfoList(long collectionId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = collectionId;
                _args[1] = matchId;
                _args[2] = securityToken;
                System.IAsyncResult _result = this.BeginInvoke("GetSceneInfoList", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Ends GetSceneInfoList by casting to a SceneBasic array; an empty array and a null
            /// reply both pass through the cast unchanged.
            /// </summary>
            public Renmevik.Library.Base.SceneBasic[] EndGetSceneInfoList(System.IAsyncResult result) {
                object[] _args = new object[0];
                Renmevik.Library.Base.SceneBasic[] _result = ((Renmevik.Library.Base.SceneBasic[])(this.EndInvoke("GetSceneInfoList", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts GetSceneExtendedInfo, which is keyed only by sceneId and the token, whereas
            /// the scene list call needs both a collection id and a match id.
            /// </summary>
            public System.IAsyncResult BeginGetSceneExtendedInfo(long sceneId, string securityToken, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = sceneId;
                _args[1] = securityToken;
                System.IAsyncResult _result = this.BeginInvoke("GetSceneExtendedInfo", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Ends GetSceneExtendedInfo and casts the reply to a single SceneExtended.
            /// </summary>
            public Renmevik.Library.Base.SceneExtended EndGetSceneExtendedInfo(System.IAsyncResult result) {
                object[] _args = new object[0];
                Renmevik.Library.Base.SceneExtended _result = ((Renmevik.Library.Base.SceneExtended)(this.EndInvoke("GetSceneExtendedInfo", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts GetSegmentInfoList. The bool excludeCommentSegmentType is boxed into slot 2,
            /// between matchId and securityToken, and it must stay in that position for the channel
            /// to bind it to the right parameter.
            /// </summary>
            public System.IAsyncResult BeginGetSegmentInfoList(long collectionId, long matchId, bool excludeCommentSegmentType, string securityToken, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = collectionId;
                _args[1] = matchId;
                _args[2] = excludeCommentSegmentType;
                _args[3] = securityToken;
                System.IAsyncResult _result = this.BeginInvoke("GetSegmentInfoList", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Ends GetSegmentInfoList by casting to a SegmentBasic array.
            /// </summary>
            public Renmevik.Library.Base.SegmentBasic[] EndGetSegmentInfoList(System.IAsyncResult result) {
                object[] _args = new object[0];
                Renmevik.Library.Base.SegmentBasic[] _result = ((Renmevik.Library.Base.SegmentBasic[])(this.EndInvoke("GetSegmentInfoList", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts GetSegmentExtendedInfo for a single segment, identified only by segmentId and
            /// the token.
            /// </summary>
            public System.IAsyncResult BeginGetSegmentExtendedInfo(long segmentId, string securityToken, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = segmentId;
                _args[1] = securityToken;
                System.IAsyncResult _result = this.BeginInvoke("GetSegmentExtendedInfo", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Ends GetSegmentExtendedInfo and casts the reply to SegmentExtended, the same element
            /// type that GetSegmentExtendedInfoList returns as an array.
            /// </summary>
            public Renmevik.Library.Base.SegmentExtended EndGetSegmentExtendedInfo(System.IAsyncResult result) {
                object[] _args = new object[0];
                Renmevik.Library.Base.SegmentExtended _result = ((Renmevik.Library.Base.SegmentExtended)(this.EndInvoke("GetSegmentExtendedInfo", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts GetSegmentExtendedInfoList. Unlike GetSegmentInfoList it sends no
            /// collectionId, so its three slots are matchId, excludeCommentSegmentType and
            /// securityToken.
            /// </summary>
            public System.IAsyncResult BeginGetSegmentExtendedInfoList(long matchId, bool excludeCommentSegmentType, string securityToken, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = matchId;
                _args[1] = excludeCommentSegmentType;
                _args[2] = securityToken;
                System.IAsyncResult _result = this.BeginInvoke("GetSegmentExtendedInfoList", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Ends GetSegmentExtendedInfoList by casting to a SegmentExtended array.
            /// </summary>
            public Renmevik.Library.Base.SegmentExtended[] EndGetSegmentExtendedInfoList(System.IAsyncResult result) {
                object[] _args = new object[0];
                Renmevik.Library.Base.SegmentExtended[] _result = ((Renmevik.Library.Base.SegmentExtended[])(this.EndInvoke("GetSegmentExtendedInfoList", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts GetSegmentKeywordListWithIdList with the same three arguments, in the same
            /// order, as BeginGetSegmentExtendedInfoList, so the operation name string is the only
            /// thing that tells the two requests apart.
            /// </summary>
            public System.IAsyncResult BeginGetSegmentKeywordListWithIdList(long matchId, bool excludeCommentSegmentType, string securityToken, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = matchId;
                _args[1] = excludeCommentSegmentType;
                _args[2] = securityToken;
                System.IAsyncResult _result = this.BeginInvoke("GetSegmentKeywordListWithIdList", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Ends GetSegmentKeywordListWithIdList by casting to a KeywordListWithId array.
            /// </summary>
            public Renmevik.Library.Web.KeywordListWithId[] EndGetSegmentKeywordListWithIdList(System.IAsyncResult result) {
                object[] _args = new object[0];
                Renmevik.Library.Web.KeywordListWithId[] _result = ((Renmevik.Library.Web.KeywordListWithId[])(this.EndInvoke("GetSegmentKeywordListWithIdList", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts GetChannelSegmentInfoList. It takes the same six arguments as
            /// BeginGetChannelSegmentInfoListPage; the two differ only in the operation name and in
            /// the reply type their End methods cast to.
            /// </summary>
            public System.IAsyncResult BeginGetChannelSegmentInfoList(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchContext, long startIndex, long endIndex, string securityToken, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[6];
                _args[0] = channelId;
                _args[1] = collectionId;
                _args[2] = searchContext;
                _args[3] = startIndex;
                _args[4] = endIndex;
                _args[5] = securityToken;
                System.IAsyncResult _result = this.BeginInvoke("GetChannelSegmentInfoList", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Ends GetChannelSegmentInfoList with a plain SegmentSearchInfo array, whereas the
            /// Page variant returns a SegmentSearchInfoListPage object.
            /// </summary>
            public Renmevik.Library.Base.SegmentSearchInfo[] EndGetChannelSegmentInfoList(System.IAsyncResult result) {
                object[] _args = new object[0];
                Renmevik.Library.Base.SegmentSearchInfo[] _result = ((Renmevik.Library.Base.SegmentSearchInfo[])(this.EndInvoke("GetChannelSegmentInfoList", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts GetChannelSegmentInfoCount. It takes the list call's search inputs without
            /// startIndex and endIndex, so its four slots are channelId, collectionId,
            /// searchContext and securityToken.
            /// </summary>
            public System.IAsyncResult BeginGetChannelSegmentInfoCount(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchContext, string securityToken, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = channelId;
                _args[1] = collectionId;
                _args[2] = searchContext;
                _args[3] = securityToken;
                System.IAsyncResult _result = this.BeginInvoke("GetChannelSegmentInfoCount", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Ends GetChannelSegmentInfoCount by unboxing to long, so the reply must be a boxed
            /// long; a null reply throws instead of yielding zero.
            /// </summary>
            public long EndGetChannelSegmentInfoCount(System.IAsyncResult result) {
                object[] _args = new object[0];
                long _result = ((long)(this.EndInvoke("GetChannelSegmentInfoCount", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts GetChannelSegmentInfoListPage. For example, startIndex 20 and endIndex 39 go
            /// into slots 3 and 4 as boxed 20L and 39L. Nothing here checks the range, so an
            /// endIndex below startIndex reaches the service exactly as given.
            /// </summary>
            public System.IAsyncResult BeginGetChannelSegmentInfoListPage(long channelId, long collectionId, Renmevik.Library.Base.SearchContext searchContext, long startIndex, long endIndex, string securityToken, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[6];
                _args[0] = channelId;
                _args[1] = collectionId;
                _args[2] = searchContext;
                _args[3] = startIndex;
                _args[4] = endIndex;
                _args[5] = securityToken;
                System.IAsyncResult _result = this.BeginInvoke("GetChannelSegmentInfoListPage", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Ends GetChannelSegmentInfoListPage and casts the reply to SegmentSearchInfoListPage.
            /// </summary>
            public Renmevik.Library.Web.SegmentSearchInfoListPage EndGetChannelSegmentInfoListPage(System.IAsyncResult result) {
                object[] _args = new object[0];
                Renmevik.Library.Web.SegmentSearchInfoListPage _result = ((Renmevik.Library.Web.SegmentSearchInfoListPage)(this.EndInvoke("GetChannelSegmentInfoListPage", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts GetHighQualityVideoFileCount. Unlike the matching file list call, it sends no
            /// channelId, only the collection id, the match id and the token.
            /// </summary>
            public System.IAsyncResult BeginGetHighQualityVideoFileCount(long collectionId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = collectionId;
                _args[1] = matchId;
                _args[2] = securityToken;
                System.IAsyncResult _result = this.BeginInvoke("GetHighQualityVideoFileCount", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Unboxes to int, whereas the other count operations here use long; the reply must be
            /// a boxed int, and a boxed long would throw InvalidCastException.
            /// </summary>
            public int EndGetHighQualityVideoFileCount(System.IAsyncResult result) {
                object[] _args = new object[0];
                int _result = ((int)(this.EndInvoke("GetHighQualityVideoFileCount", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts GetHighQualityVideoFileList, which places channelId ahead of collectionId and
            /// matchId in four slots.
            /// </summary>
            public System.IAsyncResult BeginGetHighQualityVideoFileList(long channelId, long collectionId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = channelId;
                _args[1] = collectionId;
                _args[2] = matchId;
                _args[3] = securityToken;
                System.IAsyncResult _result = this.BeginInvoke("GetHighQualityVideoFileList", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Ends GetHighQualityVideoFileList by casting to a DownloadFileInfo array, the same
            /// type that GetAttachedFileList returns.
            /// </summary>
            public Renmevik.Library.Base.DownloadFileInfo[] EndGetHighQualityVideoFileList(System.IAsyncResult result) {
                object[] _args = new object[0];
                Renmevik.Library.Base.DownloadFileInfo[] _result = ((Renmevik.Library.Base.DownloadFileInfo[])(this.EndInvoke("GetHighQualityVideoFileList", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts GetAttachedFileList. The caller supplies the canDownloadHQVideo flag, which
            /// is boxed into the last slot after securityToken and passed through without any check
            /// on this side.
            /// </summary>
            public System.IAsyncResult BeginGetAttachedFileList(long channelId, long collectionId, long matchId, string securityToken, bool canDownloadHQVideo, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[5];
                _args[0] = channelId;
                _args[1] = collectionId;
                _args[2] = matchId;
                _args[3] = securityToken;
                _args[4] = canDownloadHQVideo;
                System.IAsyncResult _result = this.BeginInvoke("GetAttachedFileList", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Ends GetAttachedFileList by casting to a DownloadFileInfo array.
            /// </summary>
            public Renmevik.Library.Base.DownloadFileInfo[] EndGetAttachedFileList(System.IAsyncResult result) {
                object[] _args = new object[0];
                Renmevik.Library.Base.DownloadFileInfo[] _result = ((Renmevik.Library.Base.DownloadFileInfo[])(this.EndInvoke("GetAttachedFileList", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts GetAnnotationList for one segment of a match. Slot order is matchId,
            /// segmentId, securityToken.
            /// </summary>
            public System.IAsyncResult BeginGetAnnotationList(long matchId, long segmentId, string securityToken, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = matchId;
                _args[1] = segmentId;
                _args[2] = securityToken;
                System.IAsyncResult _result = this.BeginInvoke("GetAnnotationList", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Ends GetAnnotationList by casting to a TextualAnnotation array, the same type that
            /// AddDocumentAnnotation and AddSegmentAnnotation send.
            /// </summary>
            public Renmevik.Library.Base.TextualAnnotation[] EndGetAnnotationList(System.IAsyncResult result) {
                object[] _args = new object[0];
                Renmevik.Library.Base.TextualAnnotation[] _result = ((Renmevik.Library.Base.TextualAnnotation[])(this.EndInvoke("GetAnnotationList", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts GetCollectionSeatedMemberList, scoped by channelId and collectionId plus the
            /// token.
            /// </summary>
            public System.IAsyncResult BeginGetCollectionSeatedMemberList(long channelId, long collectionId, string securityToken, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = channelId;
                _args[1] = collectionId;
                _args[2] = securityToken;
                System.IAsyncResult _result = this.BeginInvoke("GetCollectionSeatedMemberList", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Ends GetCollectionSeatedMemberList by casting to a UserInfo array from the
            /// Renmevik.DCPSecurity.Base namespace rather than from the Library namespaces.
            /// </summary>
            public Renmevik.DCPSecurity.Base.UserInfo[] EndGetCollectionSeatedMemberList(System.IAsyncResult result) {
                object[] _args = new object[0];
                Renmevik.DCPSecurity.Base.UserInfo[] _result = ((Renmevik.DCPSecurity.Base.UserInfo[])(this.EndInvoke("GetCollectionSeatedMemberList", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts IncrementMatchViewCount. Its first slot holds poolId, not the channelId that
            /// the neighbouring match operations take first.
            /// </summary>
            public System.IAsyncResult BeginIncrementMatchViewCount(long poolId, long collectionId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = poolId;
                _args[1] = collectionId;
                _args[2] = matchId;
                _args[3] = securityToken;
                System.IAsyncResult _result = this.BeginInvoke("IncrementMatchViewCount", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// The operation returns nothing, but EndInvoke is still called so that the call
            /// completes and any fault from the service is raised to the caller; the returned
            /// object is discarded.
            /// </summary>
            public void EndIncrementMatchViewCount(System.IAsyncResult result) {
                object[] _args = new object[0];
                this.EndInvoke("IncrementMatchViewCount", _args, result);
            }
            
            /// <summary>
            /// Starts IncrementSegmentViewCount, which identifies the segment by collection, match
            /// and segment ids, in that order.
            /// </summary>
            public System.IAsyncResult BeginIncrementSegmentViewCount(long collectionId, long matchId, long segmentId, string securityToken, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = collectionId;
                _args[1] = matchId;
                _args[2] = segmentId;
                _args[3] = securityToken;
                System.IAsyncResult _result = this.BeginInvoke("IncrementSegmentViewCount", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes IncrementSegmentViewCount; as with the other void End methods, a failure
            /// surfaces here as an exception.
            /// </summary>
            public void EndIncrementSegmentViewCount(System.IAsyncResult result) {
                object[] _args = new object[0];
                this.EndInvoke("IncrementSegmentViewCount", _args, result);
            }
            
            /// <summary>
            /// Starts AddMatchToFavorite. It takes the same four arguments, in the same order, as
            /// BeginRemoveMatchFromFavorite, so only the operation name decides whether the match
            /// is added or removed.
            /// </summary>
            public System.IAsyncResult BeginAddMatchToFavorite(long channelId, long collectionId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = channelId;
                _args[1] = collectionId;
                _args[2] = matchId;
                _args[3] = securityToken;
                System.IAsyncResult _result = this.BeginInvoke("AddMatchToFavorite", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes AddMatchToFavorite and discards EndInvoke's return value.
            /// </summary>
            public void EndAddMatchToFavorite(System.IAsyncResult result) {
                object[] _args = new object[0];
                this.EndInvoke("AddMatchToFavorite", _args, result);
            }
            
            /// <summary>
            /// Starts RemoveMatchFromFavorite with channelId, collectionId, matchId and
            /// securityToken.
            /// </summary>
            public System.IAsyncResult BeginRemoveMatchFromFavorite(long channelId, long collectionId, long matchId, string securityToken, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = channelId;
                _args[1] = collectionId;
                _args[2] = matchId;
                _args[3] = securityToken;
                System.IAsyncResult _result = this.BeginInvoke("RemoveMatchFromFavorite", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes RemoveMatchFromFavorite; failures are raised here rather than by the Begin
            /// call.
            /// </summary>
            public void EndRemoveMatchFromFavorite(System.IAsyncResult result) {
                object[] _args = new object[0];
                this.EndInvoke("RemoveMatchFromFavorite", _args, result);
            }
            
            /// <summary>
            /// Starts ModifyMatchInfo. From here on, each operation puts an EditionContext in slot
            /// 0 and takes no securityToken parameter; this one adds newName and newDescription
            /// after it.
            /// </summary>
            public System.IAsyncResult BeginModifyMatchInfo(Renmevik.Library.Web.EditionContext editionContext, string newName, string newDescription, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = editionContext;
                _args[1] = newName;
                _args[2] = newDescription;
                System.IAsyncResult _result = this.BeginInvoke("ModifyMatchInfo", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes ModifyMatchInfo and discards EndInvoke's return value.
            /// </summary>
            public void EndModifyMatchInfo(System.IAsyncResult result) {
                object[] _args = new object[0];
                this.EndInvoke("ModifyMatchInfo", _args, result);
            }
            
            /// <summary>
            /// Starts ModifyMatchThumbnail, which sends a sceneId and a videoPosition, both as
            /// boxed longs, after the EditionContext.
            /// </summary>
            public System.IAsyncResult BeginModifyMatchThumbnail(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long videoPosition, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = editionContext;
                _args[1] = sceneId;
                _args[2] = videoPosition;
                System.IAsyncResult _result = this.BeginInvoke("ModifyMatchThumbnail", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Among the edit operations here, this is the only one whose reply is a string. A null
            /// reply passes through the cast as null.
            /// </summary>
            public string EndModifyMatchThumbnail(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(this.EndInvoke("ModifyMatchThumbnail", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts ModifyMatchKeywords, which sends the whole KeywordListWrapper as a single
            /// argument in slot 1.
            /// </summary>
            public System.IAsyncResult BeginModifyMatchKeywords(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.KeywordListWrapper keywordListWrapper, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = editionContext;
                _args[1] = keywordListWrapper;
                System.IAsyncResult _result = this.BeginInvoke("ModifyMatchKeywords", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes ModifyMatchKeywords.
            /// </summary>
            public void EndModifyMatchKeywords(System.IAsyncResult result) {
                object[] _args = new object[0];
                this.EndInvoke("ModifyMatchKeywords", _args, result);
            }
            
            /// <summary>
            /// Starts ModifySceneInfo. Its slot order is EditionContext, sceneId, newName,
            /// newDescription.
            /// </summary>
            public System.IAsyncResult BeginModifySceneInfo(Renmevik.Library.Web.EditionContext editionContext, long sceneId, string newName, string newDescription, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = editionContext;
                _args[1] = sceneId;
                _args[2] = newName;
                _args[3] = newDescription;
                System.IAsyncResult _result = this.BeginInvoke("ModifySceneInfo", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes ModifySceneInfo.
            /// </summary>
            public void EndModifySceneInfo(System.IAsyncResult result) {
                object[] _args = new object[0];
                this.EndInvoke("ModifySceneInfo", _args, result);
            }
            
            /// <summary>
            /// Starts ModifySceneKeywords, which inserts sceneId between the EditionContext and the
            /// KeywordListWrapper.
            /// </summary>
            public System.IAsyncResult BeginModifySceneKeywords(Renmevik.Library.Web.EditionContext editionContext, long sceneId, Renmevik.Library.Base.KeywordListWrapper keywordListWrapper, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = editionContext;
                _args[1] = sceneId;
                _args[2] = keywordListWrapper;
                System.IAsyncResult _result = this.BeginInvoke("ModifySceneKeywords", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes ModifySceneKeywords.
            /// </summary>
            public void EndModifySceneKeywords(System.IAsyncResult result) {
                object[] _args = new object[0];
                this.EndInvoke("ModifySceneKeywords", _args, result);
            }
            
            /// <summary>
            /// Starts ModifySegmentAllInfo, which sends in one seven-slot call the name and
            /// description of ModifySegmentInfo together with the cue values of
            /// ModifySegmentCueInCueOut. For example, newCueIn 1000 and newCueOut 5000 land in
            /// slots 5 and 6 as 1000L and 5000L, and nothing here checks their order.
            /// </summary>
            public System.IAsyncResult BeginModifySegmentAllInfo(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, string newName, string newDescription, long newCueIn, long newCueOut, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[7];
                _args[0] = editionContext;
                _args[1] = sceneId;
                _args[2] = segmentId;
                _args[3] = newName;
                _args[4] = newDescription;
                _args[5] = newCueIn;
                _args[6] = newCueOut;
                System.IAsyncResult _result = this.BeginInvoke("ModifySegmentAllInfo", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes ModifySegmentAllInfo.
            /// </summary>
            public void EndModifySegmentAllInfo(System.IAsyncResult result) {
                object[] _args = new object[0];
                this.EndInvoke("ModifySegmentAllInfo", _args, result);
            }
            
            /// <summary>
            /// Starts ModifySegmentInfo, which sends only newName and newDescription after the
            /// scene and segment ids and leaves out the cue values.
            /// </summary>
            public System.IAsyncResult BeginModifySegmentInfo(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, string newName, string newDescription, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[5];
                _args[0] = editionContext;
                _args[1] = sceneId;
                _args[2] = segmentId;
                _args[3] = newName;
                _args[4] = newDescription;
                System.IAsyncResult _result = this.BeginInvoke("ModifySegmentInfo", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes ModifySegmentInfo.
            /// </summary>
            public void EndModifySegmentInfo(System.IAsyncResult result) {
                object[] _args = new object[0];
                this.EndInvoke("ModifySegmentInfo", _args, result);
            }
            
            /// <summary>
            /// Starts ModifySegmentCueInCueOut, which sends only newCueIn and newCueOut after the
            /// scene and segment ids and leaves out the name and description.
            /// </summary>
            public System.IAsyncResult BeginModifySegmentCueInCueOut(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, long newCueIn, long newCueOut, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[5];
                _args[0] = editionContext;
                _args[1] = sceneId;
                _args[2] = segmentId;
                _args[3] = newCueIn;
                _args[4] = newCueOut;
                System.IAsyncResult _result = this.BeginInvoke("ModifySegmentCueInCueOut", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes ModifySegmentCueInCueOut.
            /// </summary>
            public void EndModifySegmentCueInCueOut(System.IAsyncResult result) {
                object[] _args = new object[0];
                this.EndInvoke("ModifySegmentCueInCueOut", _args, result);
            }
            
            /// <summary>
            /// Starts ModifySegmentKeywords. The KeywordListWrapper follows sceneId and segmentId
            /// in slot 3.
            /// </summary>
            public System.IAsyncResult BeginModifySegmentKeywords(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, Renmevik.Library.Base.KeywordListWrapper keywordListWrapper, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = editionContext;
                _args[1] = sceneId;
                _args[2] = segmentId;
                _args[3] = keywordListWrapper;
                System.IAsyncResult _result = this.BeginInvoke("ModifySegmentKeywords", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes ModifySegmentKeywords.
            /// </summary>
            public void EndModifySegmentKeywords(System.IAsyncResult result) {
                object[] _args = new object[0];
                this.EndInvoke("ModifySegmentKeywords", _args, result);
            }
            
            /// <summary>
            /// Starts AddSegment, which sends the whole NewSegmentCreationInfo object as its second
            /// argument.
            /// </summary>
            public System.IAsyncResult BeginAddSegment(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.NewSegmentCreationInfo newSegmentToCreate, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = editionContext;
                _args[1] = newSegmentToCreate;
                System.IAsyncResult _result = this.BeginInvoke("AddSegment", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Ends AddSegment by casting the reply to NewSegmentCreatedInfo, a separate type from
            /// the NewSegmentCreationInfo that was sent.
            /// </summary>
            public Renmevik.Library.Base.NewSegmentCreatedInfo EndAddSegment(System.IAsyncResult result) {
                object[] _args = new object[0];
                Renmevik.Library.Base.NewSegmentCreatedInfo _result = ((Renmevik.Library.Base.NewSegmentCreatedInfo)(this.EndInvoke("AddSegment", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts DeleteSegment, which sends segmentName in addition to segmentId.
            /// </summary>
            public System.IAsyncResult BeginDeleteSegment(Renmevik.Library.Web.EditionContext editionContext, long segmentId, string segmentName, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = editionContext;
                _args[1] = segmentId;
                _args[2] = segmentName;
                System.IAsyncResult _result = this.BeginInvoke("DeleteSegment", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes DeleteSegment and discards EndInvoke's return value.
            /// </summary>
            public void EndDeleteSegment(System.IAsyncResult result) {
                object[] _args = new object[0];
                this.EndInvoke("DeleteSegment", _args, result);
            }
            
            /// <summary>
            /// Starts AddDocumentAnnotation, which sends the TextualAnnotation with no scene or
            /// segment ids.
            /// </summary>
            public System.IAsyncResult BeginAddDocumentAnnotation(Renmevik.Library.Web.EditionContext editionContext, Renmevik.Library.Base.TextualAnnotation annotation, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = editionContext;
                _args[1] = annotation;
                System.IAsyncResult _result = this.BeginInvoke("AddDocumentAnnotation", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Ends AddDocumentAnnotation by unboxing the reply to long; a null reply or one boxed
            /// as another numeric type throws.
            /// </summary>
            public long EndAddDocumentAnnotation(System.IAsyncResult result) {
                object[] _args = new object[0];
                long _result = ((long)(this.EndInvoke("AddDocumentAnnotation", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts AddSegmentAnnotation, which places sceneId and segmentId before the
            /// TextualAnnotation in four slots.
            /// </summary>
            public System.IAsyncResult BeginAddSegmentAnnotation(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, Renmevik.Library.Base.TextualAnnotation annotation, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = editionContext;
                _args[1] = sceneId;
                _args[2] = segmentId;
                _args[3] = annotation;
                System.IAsyncResult _result = this.BeginInvoke("AddSegmentAnnotation", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Ends AddSegmentAnnotation by unboxing to long, under the same rule as
            /// AddDocumentAnnotation.
            /// </summary>
            public long EndAddSegmentAnnotation(System.IAsyncResult result) {
                object[] _args = new object[0];
                long _result = ((long)(this.EndInvoke("AddSegmentAnnotation", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Starts DeleteDocumentAnnotation with only the EditionContext and a long
            /// annotationId.
            /// </summary>
            public System.IAsyncResult BeginDeleteDocumentAnnotation(Renmevik.Library.Web.EditionContext editionContext, long annotationId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = editionContext;
                _args[1] = annotationId;
                System.IAsyncResult _result = this.BeginInvoke("DeleteDocumentAnnotation", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes DeleteDocumentAnnotation.
            /// </summary>
            public void EndDeleteDocumentAnnotation(System.IAsyncResult result) {
                object[] _args = new object[0];
                this.EndInvoke("DeleteDocumentAnnotation", _args, result);
            }
            
            /// <summary>
            /// Starts DeleteSegmentAnnotation. Its slot order is EditionContext, sceneId,
            /// segmentId, annotationId.
            /// </summary>
            public System.IAsyncResult BeginDeleteSegmentAnnotation(Renmevik.Library.Web.EditionContext editionContext, long sceneId, long segmentId, long annotationId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = editionContext;
                _args[1] = sceneId;
                _args[2] = segmentId;
                _args[3] = annotationId;
                System.IAsyncResult _result = this.BeginInvoke("DeleteSegmentAnnotation", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes DeleteSegmentAnnotation; as with every void End method here, EndInvoke is
            /// called only to finish the call and raise any fault.
            /// </summary>
            public void EndDeleteSegmentAnnotation(System.IAsyncResult result) {
                object[] _args = new object[0];
                this.EndInvoke("DeleteSegmentAnnotation", _args, result);
            }
        }
    }
}
