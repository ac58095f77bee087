/*
 * Exposes web service operations as synchronous and asynchronous pairs: keyword templates, channel
 * status and lists, subscriptions, collection documents, favorites, and edits such as attachments,
 * annotations, keywords, segments and match info. Synchronous methods get an adapter from
 * CreateAdapter and forward one call with the arguments unchanged. Asynchronous methods build a
 * QueryRetry around a delegate that issues the adapter call with the retry object's current token.
 * They then route the adapter's completed event into CompletedAsyncAction, set a Name and call
 * Try. Operations that take an EditionContext carry the token inside that context, and their
 * delegates overwrite the context's SecurityToken before each adapter call.
 */
using Renmevik.DCPSecurity.Base;
using Renmevik.Library.Base;
using Renmevik.Library.Web;
using Renmevik.LibraryCore.WebServices;
using System;
using System.ComponentModel;


namespace Renmevik.Model.WebSession
{
    public partial class WebServiceClient : IWebServiceClientReadAccess, IWebServiceClientWriteAccess, IWebServiceClientUpload, IWebServiceClientAccount, IWebServiceClientActivation
    {
        /// <summary>
        /// Handed to the QueryRetry built in GetKeywordTemplateForPoolAsync. Passing an event field
        /// passes its current delegate list, so only handlers subscribed before that method runs
        /// are reached by that retry object.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<KeywordTemplatesUploaderInfo>>
            GetKeywordTemplateForPoolCompleted;

        /// <summary>
        /// No synchronous counterpart exists here, so the template arrives only through
        /// GetKeywordTemplateForPoolCompleted. poolId is captured by the retry delegate, so every
        /// run of that delegate asks for the same pool.
        /// </summary>
        public void GetKeywordTemplateForPoolAsync(long poolId, string securityToken)
        {
            // The same adapter instance is captured by the retry delegate and by the completion
            // handler. Each request is therefore issued and observed on one object.
            WebServiceClientRenmevikSoftwareAdapter adapter = CreateAdapter();

            // Declared as null first because the anonymous method below reads retry. C# rejects
            // using a local inside its own initializer, so declaration and assignment have to be
            // separate statements.
            QueryRetry<KeywordTemplatesUploaderInfo> retry = null;
            // securityToken is only the starting token; the delegate calls
            // retry.GetSecurityToken() whenever it runs, so a repeated request can carry a
            // different token than the caller passed. If nothing has subscribed to
            // GetKeywordTemplateForPoolCompleted yet, the value handed over here is null.
            retry = new QueryRetry<KeywordTemplatesUploaderInfo>(securityToken, delegate
                {
                    // The delegate is only invoked after the assignment above has finished, so
                    // retry is never null at this point.
                    adapter.GetKeywordTemplateForPoolAsync(poolId, retry.GetSecurityToken());
                },

                GetKeywordTemplateForPoolCompleted); 


            // Subscribed before Try so that completion of the first request already has a route
            // into the retry object. The adapter's own sender and event args are passed along
            // unchanged.
            adapter.GetKeywordTemplateForPoolCompleted += ( sender, e ) =>
            {
                retry.CompletedAsyncAction( sender, e );
            };

            // A label on the retry object, set before Try so it is in place for the first request.
            retry.Name = "GetKeywordTemplateForPoolAsync";
            // Starts the first request and returns without waiting; results reach callers only
            // through the completed event.
            retry.Try(); 
        }

        #region ChannelStatus
        /// <summary>
        /// Raised via the QueryRetry that GetChannelStatusAsync creates. Subscribe before calling
        /// that method, because the handler list is read when the retry object is constructed.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<ChannelStatus>>
            GetChannelStatusCompleted;

        /// <summary>
        /// Used to fetch the the data from a channel
        /// </summary>
        public ChannelStatus GetChannelStatus(long channelId, string securityToken)
        {
            // A single direct adapter call with the token as given. No QueryRetry is involved, so
            // this path gets no token refresh and no repeat.
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            return adapter.GetChannelStatus(channelId, securityToken);
        }

        /// <summary>
        /// Load the data from a channel asynchronously
        /// </summary>
        public void GetChannelStatusAsync(long channelId, string securityToken)
        {
            // Shared by the retry delegate and the completion handler below.
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            // Pre-declared so the anonymous method can name queue. It is dereferenced only when
            // the delegate runs, after the construction below has completed.
            QueryRetry<ChannelStatus> queue = null;
            queue = new QueryRetry<ChannelStatus>(securityToken,
                
                delegate
                {
                    // we don't fill out the security token here but we use
                    // the read access to fetch it when we retry
                    adapter.GetChannelStatusAsync(channelId, queue.GetSecurityToken());
                },

                GetChannelStatusCompleted);

            // This is the only operation in this file that sets AskUserBeforeRetry to false. Every
            // other retry object here keeps whatever default QueryRetry gives it.
            queue.AskUserBeforeRetry = false; 

            // Routes the adapter's completion into the retry object that was constructed with
            // GetChannelStatusCompleted.
            adapter.GetChannelStatusCompleted += ( sender, e ) =>
            {
                queue.CompletedAsyncAction(sender, e); 
            };  

            // Set before Try, like AskUserBeforeRetry, so both settings already apply to the first
            // request.
            queue.Name = "GetChannelStatusAsync"; 

            // Called last so that the handler, the name and the retry option are all in place
            // before anything is sent.
            queue.Try();
        }
        #endregion
        #region GetChannelListForProduct
        /// <summary>
        /// Carries an array of MDContentPoolInfo, produced through the retry object in
        /// GetChannelListForProductAsync.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<MDContentPoolInfo[]>>
            GetChannelListForProductCompleted;

        /// <summary>
        /// Passes productInfo and the token straight to the adapter and returns its array as is,
        /// with no retry wrapper.
        /// </summary>
        public MDContentPoolInfo[] GetChannelListForProduct(ProductInfo productInfo, string securityToken)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            return adapter.GetChannelListForProduct(productInfo, securityToken);
        }


        /// <summary>
        /// The delegate sends the same productInfo reference on every run and swaps in only the
        /// token taken from the retry object.
        /// </summary>
        public void GetChannelListForProductAsync(ProductInfo productInfo, string securityToken)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            // Null first so the delegate below can capture queue before it is assigned.
            QueryRetry<MDContentPoolInfo[]> queue = null;
            queue = new QueryRetry<MDContentPoolInfo[]>(securityToken,
                
                delegate
                {
                    // we don't fill out the security token here but we use
                    // the read access to fetch it when we retry
                    adapter.GetChannelListForProductAsync(productInfo, queue.GetSecurityToken());
                },

                GetChannelListForProductCompleted);

            // Without this subscription, the adapter's result would never reach
            // CompletedAsyncAction or GetChannelListForProductCompleted.
            adapter.GetChannelListForProductCompleted += ( sender, e ) =>
            {
                queue.CompletedAsyncAction( sender, e ); 
            };

            queue.Name = "GetChannelListForProductAsync";
            // Starts the request once the handler is attached and the name is set.
            queue.Try();
        }
        #endregion

        #region GetMySubscriptions
        /// <summary>
        /// Result type is an array of ChannelAndCollectionAccessInfo, delivered by the retry object
        /// in GetMySubscriptionsAsync.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<ChannelAndCollectionAccessInfo[]>>
            GetMySubscriptionsCompleted;

        /// <summary>
        /// startIndex, endIndex and sort reach the adapter unchanged. No bounds check happens here,
        /// so a reversed or negative range is passed through as it is.
        /// </summary>
        public ChannelAndCollectionAccessInfo[] GetMySubscriptions(int startIndex, int endIndex, ChannelAndCollectionAccessInfo.SortEnum sort, string securityToken)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            return adapter.GetMySubscriptions(startIndex, endIndex, sort, securityToken);
        }

        /// <summary>
        /// The paging arguments are captured by the delegate. A repeated request asks for the same
        /// window: startIndex 0 and endIndex 20 with a given SortEnum value are sent again exactly
        /// so, only the token may differ.
        /// </summary>
        public void GetMySubscriptionsAsync(int startIndex, int endIndex, ChannelAndCollectionAccessInfo.SortEnum sort, string securityToken)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            // Pre-declared because the delegate reads queue.GetSecurityToken().
            QueryRetry<ChannelAndCollectionAccessInfo[]> queue = null;
            queue = new QueryRetry<ChannelAndCollectionAccessInfo[]>( securityToken,
                
                delegate
                {
                    // we don't fill out the security token here but we use
                    // the read access to fetch it when we retry
                    adapter.GetMySubscriptionsAsync(startIndex, endIndex, sort, queue.GetSecurityToken());
                },

                GetMySubscriptionsCompleted);

            // Connects this call's adapter completion to this call's retry object.
            adapter.GetMySubscriptionsCompleted += ( sender, e ) =>
            {
                queue.CompletedAsyncAction( sender, e ); 
            };

            queue.Name = "GetMySubscriptionsAsync";
            // Returns immediately after starting the first request.
            queue.Try();
        }
        #endregion

        #region GetDocumentFromCollection
        /// <summary>
        /// Carries a string result through the retry object in GetDocumentFromCollectionAsync.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<string>>
            GetDocumentFromCollectionCompleted;

        /// <summary>
        /// Both identifiers and the token are passed to the adapter unchanged, and the string comes
        /// back as the adapter returns it.
        /// </summary>
        public string GetDocumentFromCollection(long collectionId, long docId, string securityToken)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            return adapter.GetDocumentFromCollection(collectionId, docId, securityToken);
        }

        /// <summary>
        /// collectionId and docId are value types captured by the delegate, so each request asks
        /// for the same document.
        /// </summary>
        public void GetDocumentFromCollectionAsync(long collectionId, long docId, string securityToken)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();


            // Null first so the anonymous method can reference queue inside its own initializer
            // statement.
            QueryRetry<string> queue = null;
            queue = new QueryRetry<string> ( securityToken,

                delegate
                {
                    // we don't fill out the security token here but we use
                    // the read access to fetch it when we retry
                    adapter.GetDocumentFromCollectionAsync(collectionId, docId, queue.GetSecurityToken());
                },

                GetDocumentFromCollectionCompleted);

            // Subscribed before Try, so the first completion is not missed.
            adapter.GetDocumentFromCollectionCompleted += ( sender, e ) =>
            {
                queue.CompletedAsyncAction( sender, e ); 
            };

            queue.Name = "GetDocumentFromCollectionAsync";
            // Starts the request; the document arrives via GetDocumentFromCollectionCompleted.
            queue.Try();
        }
        #endregion 

        #region CountFavoriteMatch
        /// <summary>
        /// Carries the int count produced by the retry object in CountFavoriteMatchAsync.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<int>> 
            CountFavoriteMatchCompleted;

        /// <summary>
        /// Sends only the token; the count is the adapter's return value, unchanged.
        /// </summary>
        public int CountFavoriteMatch(string securityToken)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            return adapter.CountFavoriteMatch(securityToken);
        }

        /// <summary>
        /// Convenience overload that passes null as the user state.
        /// </summary>
        public void CountFavoriteMatchAsync(string securityToken)
        {
            this.CountFavoriteMatchAsync(securityToken, null); 
        }

        /// <summary>
        /// userstate is captured by the delegate and handed to the adapter on every request, so it
        /// travels with the adapter call rather than with the retry object.
        /// </summary>
        public void CountFavoriteMatchAsync(string securityToken, object userstate)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            // Pre-declared so the delegate can read the current token from queue.
            QueryRetry<int> queue = null;
            queue = new QueryRetry<int>(securityToken,

                delegate
                {
                    // we don't fill out the security token here but we use
                    // the read access to fetch it when we retry
                    adapter.CountFavoriteMatchAsync( queue.GetSecurityToken(), userstate );
                },

                CountFavoriteMatchCompleted);

            // Routes the adapter's completion to the retry object that holds
            // CountFavoriteMatchCompleted.
            adapter.CountFavoriteMatchCompleted += ( sender, e ) =>
            {
                queue.CompletedAsyncAction( sender, e ); 
            };

            queue.Name = "CountFavoriteMatchAsync";
            queue.Try();
        }
        #endregion

        #region GetFavoriteMatchList
        /// <summary>
        /// Carries an array of DCPReference through the retry object in GetFavoriteMatchListAsync.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<DCPReference[]>> 
            GetFavoriteMatchListCompleted;

        /// <summary>
        /// A single adapter call with the given token, and no retry.
        /// </summary>
        public DCPReference[] GetFavoriteMatchList(string securityToken)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            return adapter.GetFavoriteMatchList(securityToken);
        }

        /// <summary>
        /// Forwards to the user-state overload with null.
        /// </summary>
        public void GetFavoriteMatchListAsync(string securityToken)
        {
            this.GetFavoriteMatchListAsync(securityToken, null); 
        }

        /// <summary>
        /// Mirrors CountFavoriteMatchAsync: the user state is sent with each adapter request, and
        /// the token is read from the retry object.
        /// </summary>
        public void GetFavoriteMatchListAsync(string securityToken, object userstate)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            QueryRetry<DCPReference[]> queue = null;
            queue = new QueryRetry<DCPReference[]>(securityToken,

                delegate
                {
                    // we don't fill out the security token here but we use
                    // the read access to fetch it when we retry
                    adapter.GetFavoriteMatchListAsync(queue.GetSecurityToken(), userstate);
                },

                GetFavoriteMatchListCompleted);

            // Attached before Try so that the first completion reaches the retry object.
            adapter.GetFavoriteMatchListCompleted += ( sender, e ) =>
            {
                queue.CompletedAsyncAction( sender, e ); 
            };

            queue.Name = "GetFavoriteMatchListAsync";
            queue.Try();
        }
        #endregion

        #region AddAttachment
        /// <summary>
        /// Carries the DownloadFileInfo that the adapter produces for the new attachment.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<DownloadFileInfo>> 
            AddAttachmentCompleted;

        /// <summary>
        /// The token is not a separate argument; it travels inside editionContext together with the
        /// other context data.
        /// </summary>
        public DownloadFileInfo AddAttachment(EditionContext editionContext, string filenameOnMediaServer, string originalFilename)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            return adapter.AddAttachment(editionContext, filenameOnMediaServer, originalFilename);
        }

        /// <summary>
        /// Unlike the other EditionContext operations here, this one has no user-state overload, so
        /// nothing extra is passed to the adapter.
        /// </summary>
        public void AddAttachmentAsync(EditionContext editionContext, string filenameOnMediaServer, string originalFilename)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            QueryRetry<DownloadFileInfo> queue = null;
            // The starting token is read from editionContext.SecurityToken when the retry object
            // is constructed. The string value at that moment is the one used first.
            queue = new QueryRetry<DownloadFileInfo>(editionContext.SecurityToken, 

                delegate
                {
                    // we don't fill out the security token here but we use
                    // the read access to fetch it when we retry
                    editionContext.SecurityToken = queue.GetSecurityToken();
                    // The token assignment just above must come first, because the adapter reads
                    // the token from the context. It also mutates the caller's EditionContext, so
                    // after a refreshed request the caller's context holds the new token.
                    adapter.AddAttachmentAsync(editionContext, filenameOnMediaServer, originalFilename);
                },
                
                AddAttachmentCompleted); // we forward the same event args

            // Forwards the adapter's sender and args into the retry object.
            adapter.AddAttachmentCompleted += ( sender, e ) =>
            {
                queue.CompletedAsyncAction( sender, e ); 
            };  

            // Only a label on the retry object; it does not have to match the method name.
            queue.Name = "AddAttachment"; 

            queue.Try();
        }
        #endregion


        #region AddChannelHeadline
        /// <summary>
        /// Non-generic args because the operation returns no value. Subscribers learn only that the
        /// request completed, not a result.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs> AddChannelHeadlineCompleted;

        /// <summary>
        /// sharedUrl and channelId are sent unchanged, and there is no return value.
        /// </summary>
        public void AddChannelHeadline(long channelId, string sharedUrl, string securityToken)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            adapter.AddChannelHeadline(channelId, sharedUrl, securityToken);
        }

        /// <summary>
        /// Uses the non-generic QueryRetry because there is no result to carry back.
        /// </summary>
        public void AddChannelHeadlineAsync(long channelId, string sharedUrl, string securityToken)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            // Non-generic QueryRetry pairs with the non-generic AddChannelHeadlineCompleted event
            // passed below.
            QueryRetry queue = null;
            queue = new QueryRetry( securityToken, 

                delegate
                {
                    // we don't fill out the security token here but we use
                    // the read access to fetch it when we retry
                    adapter.AddChannelHeadlineAsync(channelId, sharedUrl, queue.GetSecurityToken());
                },

                AddChannelHeadlineCompleted); // we forward the same event args

            // Without this line the adapter's completion would never reach the retry object.
            adapter.AddChannelHeadlineCompleted += ( sender, e ) =>
            {
                queue.CompletedAsyncAction( sender, e ); 
            };  

            queue.Name = "AddChannelHeadline"; 

            // Starts the request after the handler and name are in place.
            queue.Try();
        }
        #endregion


        #region AddDocumentAnnotation
        /// <summary>
        /// Carries a long produced by the adapter for the added annotation.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<long>> AddDocumentAnnotationCompleted;

        /// <summary>
        /// Returns the adapter's long unchanged. The token comes from editionContext.
        /// </summary>
        public long AddDocumentAnnotation(EditionContext editionContext, TextualAnnotation annotation)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            return adapter.AddDocumentAnnotation( editionContext, annotation );
        }

        /// <summary>
        /// Passes null as the user state to the full overload.
        /// </summary>
        public void AddDocumentAnnotationAsync(EditionContext editionContext, TextualAnnotation annotation)
        {
            this.AddDocumentAnnotationAsync(editionContext, annotation, null);  
        }

        /// <summary>
        /// Same pattern as AddAttachmentAsync, plus a user state that is passed to the adapter on
        /// each request.
        /// </summary>
        public void AddDocumentAnnotationAsync(EditionContext editionContext, TextualAnnotation annotation, object userState)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            QueryRetry<long> queue = null;
            // The initial token is taken from the context, not from a separate parameter.
            queue = new QueryRetry<long>(editionContext.SecurityToken,

                delegate
                {
                    // we don't fill out the security token here but we use
                    // the read access to fetch it when we retry
                    editionContext.SecurityToken = queue.GetSecurityToken();

                    // Runs after the context's token has been overwritten, so the adapter sees the
                    // token returned by GetSecurityToken.
                    adapter.AddDocumentAnnotationAsync(editionContext, annotation, userState);
                },

                AddDocumentAnnotationCompleted); // we forward the same event args

            // Routes the adapter's completion into the retry object holding
            // AddDocumentAnnotationCompleted.
            adapter.AddDocumentAnnotationCompleted += ( sender, e ) =>
            {
                queue.CompletedAsyncAction( sender, e ); 
            };  

            queue.Name = "AddDocumentAnnotation"; 

            queue.Try();
        }
        #endregion


        #region AddKeywordForMatches
        /// <summary>
        /// The int result comes from the adapter unchanged.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<int>> AddKeywordForMatchesCompleted;

        /// <summary>
        /// matchIdList is passed as the same array instance the caller supplied.
        /// </summary>
        public int AddKeywordForMatches(EditionContext editionContext, long[] matchIdList, Keyword newKeyword)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            return adapter.AddKeywordForMatches( editionContext, matchIdList, newKeyword );
        }

        public void AddKeywordForMatchesAsync(EditionContext editionContext, long[] matchIdList, Keyword newKeyword)
        {
            // Forwards with null as the user state.
            this.AddKeywordForMatchesAsync(editionContext, matchIdList, newKeyword, null); 
        }

        /// <summary>
        /// Arrays are reference types, so the delegate captures the caller's array. Any change the
        /// caller makes to it before a request runs is seen by that request.
        /// </summary>
        public void AddKeywordForMatchesAsync(EditionContext editionContext, long[] matchIdList, Keyword newKeyword, object userState)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            QueryRetry<int> queue = null;
            // Token starts from editionContext.SecurityToken and is refreshed into the same
            // context inside the delegate.
            queue = new QueryRetry<int>(editionContext.SecurityToken,

                delegate
                {
                    // we don't fill out the security token here but we use
                    // the read access to fetch it when we retry
                    editionContext.SecurityToken = queue.GetSecurityToken();

                    // Every run sends the same matches and keyword; only the context's token may
                    // have changed.
                    adapter.AddKeywordForMatchesAsync(editionContext, matchIdList, newKeyword, userState);
                },

                AddKeywordForMatchesCompleted); // we forward the same event args

            // Connects completion to the retry object before Try starts anything.
            adapter.AddKeywordForMatchesCompleted += ( sender, e ) =>
            {
                queue.CompletedAsyncAction( sender, e ); 
            };  

            queue.Name = "AddKeywordForMatches"; 

            queue.Try();
        }
        #endregion

        #region AddMatchToFavorite
        /// <summary>
        /// No result value; subscribers see completion only.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs> AddMatchToFavoriteCompleted;

        /// <summary>
        /// channelId, collectionId and matchId go to the adapter as given, with the token passed
        /// separately.
        /// </summary>
        public void AddMatchToFavorite(long channelId, long collectionId, long matchId, string securityToken)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            adapter.AddMatchToFavorite( channelId, collectionId, matchId, securityToken );
        }

        /// <summary>
        /// Uses the token parameter rather than an EditionContext, so the refreshed token is passed
        /// as an argument instead of being written into a shared object.
        /// </summary>
        public void AddMatchToFavoriteAsync(long channelId, long collectionId, long matchId, string securityToken)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            // Non-generic QueryRetry because the operation returns nothing.
            QueryRetry queue = null;
            queue = new QueryRetry( securityToken, 

                delegate
                {
                    // we don't fill out the security token here but we use
                    // the read access to fetch it when we retry
                    adapter.AddMatchToFavoriteAsync( channelId, collectionId, matchId, queue.GetSecurityToken() );
                },

                AddMatchToFavoriteCompleted); // we forward the same event args

            // Subscribed before Try so that the first completion reaches the retry object.
            adapter.AddMatchToFavoriteCompleted += ( sender, e ) =>
            {
                queue.CompletedAsyncAction( sender, e ); 
            };  

            queue.Name = "AddMatchToFavoriteAsync"; 

            queue.Try();
        }
        #endregion

        #region AddSegmentAnnotation
        /// <summary>
        /// Carries a long produced by the adapter for the new segment annotation.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<long>> AddSegmentAnnotationCompleted;          

        /// <summary>
        /// sceneId and segmentId go through unchanged, together with the annotation and context.
        /// </summary>
        public long AddSegmentAnnotation(EditionContext editionContext, long sceneId, long segmentId, TextualAnnotation annotation)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            return adapter.AddSegmentAnnotation( editionContext, sceneId, segmentId, annotation );
        }

        public void AddSegmentAnnotationAsync(EditionContext editionContext, long sceneId, long segmentId, TextualAnnotation annotation)
        {        
            // Forwards with null as the user state.
            this.AddSegmentAnnotationAsync(editionContext, sceneId, segmentId, annotation, null);            
        }

        /// <summary>
        /// The same as AddDocumentAnnotationAsync, with sceneId and segmentId also captured for
        /// every request.
        /// </summary>
        public void AddSegmentAnnotationAsync(EditionContext editionContext, long sceneId, long segmentId, TextualAnnotation annotation, object userState)
        {        
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            QueryRetry<long> queue = null;
            // The initial token is read from the context when the retry object is built.
            queue = new QueryRetry<long>(editionContext.SecurityToken,

                delegate
                {
                    // we don't fill out the security token here but we use
                    // the read access to fetch it when we retry
                    editionContext.SecurityToken = queue.GetSecurityToken();

                    // Called only after the context holds the token from GetSecurityToken.
                    adapter.AddSegmentAnnotationAsync( editionContext, sceneId, segmentId, annotation, userState);
                },

                AddSegmentAnnotationCompleted); // we forward the same event args

            // Routes completion into the retry object that raises AddSegmentAnnotationCompleted.
            adapter.AddSegmentAnnotationCompleted += ( sender, e ) =>
            {
                queue.CompletedAsyncAction( sender, e ); 
            };  

            queue.Name = "AddSegmentAnnotation"; 

            queue.Try();
        }
        #endregion

        #region AddSegment

        /// <summary>
        /// Carries NewSegmentCreatedInfo, the adapter's answer to the creation request.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<NewSegmentCreatedInfo>> AddSegmentCompleted;

        /// <summary>
        /// Returns the adapter's NewSegmentCreatedInfo unchanged.
        /// </summary>
        public NewSegmentCreatedInfo AddSegment(EditionContext editionContext, NewSegmentCreationInfo newSegmentToCreate)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            return adapter.AddSegment( editionContext, newSegmentToCreate );
        }

        public void AddSegmentAsync(EditionContext editionContext, NewSegmentCreationInfo newSegmentToCreate)
        {
            // Passes null as the user state.
            this.AddSegmentAsync(editionContext, newSegmentToCreate, null);
        }

        /// <summary>
        /// newSegmentToCreate is captured by reference, so every request sends the same object with
        /// whatever state it has when that request runs.
        /// </summary>
        public void AddSegmentAsync(EditionContext editionContext, NewSegmentCreationInfo newSegmentToCreate, object userState)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            QueryRetry<NewSegmentCreatedInfo> queue = null;
            queue = new QueryRetry<NewSegmentCreatedInfo>(editionContext.SecurityToken,

                delegate
                {
                    // we don't fill out the security token here but we use
                    // the read access to fetch it when we retry
                    editionContext.SecurityToken = queue.GetSecurityToken();

                    // The context's token has already been replaced just above, so this request
                    // carries the refreshed token.
                    adapter.AddSegmentAsync( editionContext, newSegmentToCreate, userState );
                },

                AddSegmentCompleted); // we forward the same event args

            // Attached before Try, so completion of the first request is not lost.
            adapter.AddSegmentCompleted += ( sender, e ) =>
            {
                queue.CompletedAsyncAction( sender, e ); 
            };  

            queue.Name = "AddSegment"; 

            queue.Try();
        }

        #endregion


        #region DeleteAttachment
        /// <summary>
        /// No result value; subscribers see completion only.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs> DeleteAttachmentCompleted;


        /// <summary>
        /// downloadFileUrl and originalFilename are passed unchanged, and the token travels in
        /// editionContext.
        /// </summary>
        public void DeleteAttachment(EditionContext editionContext, string downloadFileUrl, string originalFilename)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            adapter.DeleteAttachment( editionContext, downloadFileUrl, originalFilename );
        }

        public void DeleteAttachmentAsync(EditionContext editionContext, string downloadFileUrl, string originalFilename)
        {
            // Forwards with null as the user state.
            this.DeleteAttachmentAsync(editionContext, downloadFileUrl, originalFilename, null); 
        }

        /// <summary>
        /// Follows the EditionContext pattern with the non-generic QueryRetry, since nothing is
        /// returned.
        /// </summary>
        public void DeleteAttachmentAsync(EditionContext editionContext, string downloadFileUrl, string originalFilename, object userState)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            QueryRetry queue = null;
            queue = new QueryRetry(editionContext.SecurityToken,

                delegate
                {
                    // we don't fill out the security token here but we use
                    // the read access to fetch it when we retry
                    editionContext.SecurityToken = queue.GetSecurityToken();

                    // The user state is passed on every request, and the context already carries
                    // the refreshed token.
                    adapter.DeleteAttachmentAsync( editionContext, downloadFileUrl, originalFilename, userState);
                },

                DeleteAttachmentCompleted); // we forward the same event args

            // Routes completion into the retry object holding DeleteAttachmentCompleted.
            adapter.DeleteAttachmentCompleted += ( sender, e ) =>
            {
                queue.CompletedAsyncAction( sender, e ); 
            };  

            queue.Name = "DeleteAttachment"; 

            queue.Try();
        }
        #endregion

        #region DeleteDocumentAnnotation
        /// <summary>
        /// No result value; subscribers see completion only.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs> DeleteDocumentAnnotationCompleted;


        /// <summary>
        /// Only the annotation id and the context are sent.
        /// </summary>
        public void DeleteDocumentAnnotation(EditionContext editionContext, long annotationId)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            adapter.DeleteDocumentAnnotation( editionContext, annotationId );
        }

        public void DeleteDocumentAnnotationAsync(EditionContext editionContext, long annotationId)
        {
            // Passes null as the user state.
            this.DeleteDocumentAnnotationAsync(editionContext, annotationId, null); 
        }

        /// <summary>
        /// Same shape as DeleteAttachmentAsync, but identifies the annotation by annotationId.
        /// </summary>
        public void DeleteDocumentAnnotationAsync(EditionContext editionContext, long annotationId, object userState)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            QueryRetry queue = null;
            queue = new QueryRetry(editionContext.SecurityToken,

                delegate
                {
                    // we don't fill out the security token here but we use
                    // the read access to fetch it when we retry
                    editionContext.SecurityToken = queue.GetSecurityToken();

                    // Runs after the token has been written into the caller's context.
                    adapter.DeleteDocumentAnnotationAsync( editionContext, annotationId, userState);
                },

                DeleteDocumentAnnotationCompleted); // we forward the same event args

            // Subscribed before Try.
            adapter.DeleteDocumentAnnotationCompleted += ( sender, e ) =>
            {
                queue.CompletedAsyncAction( sender, e ); 
            };  

            queue.Name = "DeleteDocumentAnnotation"; 

            queue.Try();
        }
        #endregion


        #region UnassignKeywordForMatches
        /// <summary>
        /// Carries the int the adapter returns for the unassign request.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs<int>> UnassignKeywordForMatchesCompleted;

        /// <summary>
        /// Returns the adapter's int unchanged; matchIdList is the caller's own array.
        /// </summary>
        public int UnassignKeywordForMatches(EditionContext editionContext, long[] matchIdList, Keyword keywordToDelete)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            return adapter.UnassignKeywordForMatches( editionContext, matchIdList, keywordToDelete );
        }

        public void UnassignKeywordForMatchesAsync(EditionContext editionContext, long[] matchIdList, Keyword keywordToDelete)
        {
            // Forwards with null as the user state.
            this.UnassignKeywordForMatchesAsync(editionContext, matchIdList, keywordToDelete, null); 
        }

        /// <summary>
        /// Mirrors AddKeywordForMatchesAsync, with keywordToDelete in place of the new keyword.
        /// </summary>
        public void UnassignKeywordForMatchesAsync(EditionContext editionContext, long[] matchIdList, Keyword keywordToDelete, object userState)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            QueryRetry<int> queue = null;
            queue = new QueryRetry<int>(editionContext.SecurityToken,

                delegate
                {
                    // we don't fill out the security token here but we use
                    // the read access to fetch it when we retry
                    editionContext.SecurityToken = queue.GetSecurityToken();

                    // Every request sends the same array reference and keyword, with the context's
                    // refreshed token.
                    adapter.UnassignKeywordForMatchesAsync(editionContext, matchIdList, keywordToDelete, userState); 
                },

                UnassignKeywordForMatchesCompleted); // we forward the same event args

            // Connects completion to the retry object before anything is sent.
            adapter.UnassignKeywordForMatchesCompleted += ( sender, e ) =>
            {
                queue.CompletedAsyncAction( sender, e ); 
            };  

            queue.Name = "UnassignKeywordForMatches"; 

            queue.Try();
        }
        #endregion


        #region DeleteSegmentAnnotation
        /// <summary>
        /// No result value; subscribers see completion only.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs> DeleteSegmentAnnotationCompleted;


        /// <summary>
        /// sceneId, segmentId and annotationId go to the adapter unchanged.
        /// </summary>
        public void DeleteSegmentAnnotation(EditionContext editionContext, long sceneId, long segmentId, long annotationId)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            adapter.DeleteSegmentAnnotation(editionContext, sceneId, segmentId, annotationId);
        }

        public void DeleteSegmentAnnotationAsync(EditionContext editionContext, long sceneId, long segmentId, long annotationId)
        {
            // Passes null as the user state.
            this.DeleteSegmentAnnotationAsync(editionContext, sceneId, segmentId, annotationId, null); 
        }

        /// <summary>
        /// Follows the EditionContext pattern with the non-generic QueryRetry.
        /// </summary>
        public void DeleteSegmentAnnotationAsync(EditionContext editionContext, long sceneId, long segmentId, long annotationId, object userState)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            QueryRetry queue = null;
            queue = new QueryRetry(editionContext.SecurityToken,

                delegate
                {
                    // we don't fill out the security token here but we use
                    // the read access to fetch it when we retry
                    editionContext.SecurityToken = queue.GetSecurityToken();

                    // Runs after the context holds the token from GetSecurityToken.
                    adapter.DeleteSegmentAnnotationAsync( editionContext, sceneId, segmentId, annotationId, userState);
                },

                DeleteSegmentAnnotationCompleted); // we forward the same event args

            // Routes completion into the retry object holding DeleteSegmentAnnotationCompleted.
            adapter.DeleteSegmentAnnotationCompleted += ( sender, e ) =>
            {
                queue.CompletedAsyncAction( sender, e ); 
            };  

            queue.Name = "DeleteSegmentAnnotation"; 

            queue.Try();
        }
        #endregion


        #region DeleteSegment
        /// <summary>
        /// No result value; subscribers see completion only.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs> DeleteSegmentCompleted;


        /// <summary>
        /// Sends both segmentId and segmentName unchanged.
        /// </summary>
        public void DeleteSegment(EditionContext editionContext, long segmentId, string segmentName)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            adapter.DeleteSegment(editionContext, segmentId, segmentName);
        }

        public void DeleteSegmentAsync(EditionContext editionContext, long segmentId, string segmentName)
        {
            // Forwards with null as the user state.
            this.DeleteSegmentAsync(editionContext, segmentId, segmentName, null); 
        }

        /// <summary>
        /// Same shape as the other delete operations; segmentId and segmentName are captured for
        /// every request.
        /// </summary>
        public void DeleteSegmentAsync(EditionContext editionContext, long segmentId, string segmentName, object userState)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            QueryRetry queue = null;
            queue = new QueryRetry(editionContext.SecurityToken,

                delegate
                {
                    // we don't fill out the security token here but we use
                    // the read access to fetch it when we retry
                    editionContext.SecurityToken = queue.GetSecurityToken();

                    // Sent with the refreshed token already placed in the caller's context.
                    adapter.DeleteSegmentAsync( editionContext, segmentId, segmentName, userState);
                },

                DeleteSegmentCompleted); // we forward the same event args

            // Subscribed before Try.
            adapter.DeleteSegmentCompleted += ( sender, e ) =>
            {
                queue.CompletedAsyncAction( sender, e ); 
            };  

            queue.Name = "DeleteSegment"; 

            queue.Try();
        }
        #endregion


        #region EditDocumentAnnotation
        /// <summary>
        /// No result value; subscribers see completion only.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs> EditDocumentAnnotationCompleted;


        /// <summary>
        /// Sends the annotation object and context unchanged.
        /// </summary>
        public void EditDocumentAnnotation(EditionContext editionContext, TextualAnnotation annotation)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            adapter.EditDocumentAnnotation( editionContext, annotation );
        }

        public void EditDocumentAnnotationAsync(EditionContext editionContext, TextualAnnotation annotation)
        {
            // Passes null as the user state.
            this.EditDocumentAnnotationAsync(editionContext, annotation, null); 
        }

        /// <summary>
        /// The annotation is captured by reference, so every request sends the same object as it
        /// stands when that request runs.
        /// </summary>
        public void EditDocumentAnnotationAsync(EditionContext editionContext, TextualAnnotation annotation, object userState)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            QueryRetry queue = null;
            queue = new QueryRetry(editionContext.SecurityToken,

                delegate
                {
                    // we don't fill out the security token here but we use
                    // the read access to fetch it when we retry
                    editionContext.SecurityToken = queue.GetSecurityToken();

                    // Runs after the token has been written into the context.
                    adapter.EditDocumentAnnotationAsync( editionContext, annotation , userState);
                },

                EditDocumentAnnotationCompleted); // we forward the same event args

            // Routes completion into the retry object holding EditDocumentAnnotationCompleted.
            adapter.EditDocumentAnnotationCompleted += ( sender, e ) =>
            {
                queue.CompletedAsyncAction( sender, e ); 
            };  

            queue.Name = "EditDocumentAnnotation"; 

            queue.Try();
        }
        #endregion


        #region EditSegmentAnnotation
        /// <summary>
        /// No result value; subscribers see completion only.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs> EditSegmentAnnotationCompleted;


        /// <summary>
        /// sceneId and segmentId identify where the annotation sits, and both go through unchanged.
        /// </summary>
        public void EditSegmentAnnotation(EditionContext editionContext, long sceneId, long segmentId, TextualAnnotation annotation)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            adapter.EditSegmentAnnotation( editionContext, sceneId, segmentId, annotation );
        }

        public void EditSegmentAnnotationAsync(EditionContext editionContext, long sceneId, long segmentId, TextualAnnotation annotation)
        {
            // Forwards with null as the user state.
            this.EditSegmentAnnotationAsync(editionContext, sceneId, segmentId, annotation, null); 
        }

        /// <summary>
        /// Like EditDocumentAnnotationAsync, with sceneId and segmentId also captured for every
        /// request.
        /// </summary>
        public void EditSegmentAnnotationAsync(EditionContext editionContext, long sceneId, long segmentId, TextualAnnotation annotation, object userState)
        {
            WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();

            QueryRetry queue = null;
            queue = new QueryRetry(editionContext.SecurityToken,

                delegate
                {
                    // we don't fill out the security token here but we use
                    // the read access to fetch it when we retry
                    editionContext.SecurityToken = queue.GetSecurityToken();

                    // Sent only after the context's token has been refreshed above.
                    adapter.EditSegmentAnnotationAsync( editionContext, sceneId, segmentId, annotation , userState);
                },

                EditSegmentAnnotationCompleted); // we forward the same event args

            // Attached before Try, so the first completion reaches the retry object.
            adapter.EditSegmentAnnotationCompleted += ( sender, e ) =>
            {
                queue.CompletedAsyncAction( sender, e ); 
            };  

            queue.Name = "EditSegmentAnnotation"; 

            queue.Try();
        }
        #endregion


        #region ModifyMatchInfo
        /// <summary>
        /// Synchronous only: this file has no async variant, completed event or QueryRetry for this
        /// operation, so the call is made once with the context's current token.
        /// </summary>
        public void ModifyMatchInfo( EditionContext editionContext, String newName, String newDescription )
        {
             WebServiceClientRenmevikSoftwareAdapter adapter = this.CreateAdapter();
             // newName and newDescription are passed unchanged, and nothing is returned.
             adapter.ModifyMatchInfo( editionContext, newName, newDescription );
        }
        #endregion

    }
}
