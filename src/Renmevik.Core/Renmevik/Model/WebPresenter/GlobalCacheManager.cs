/*
 * Loads presenter items for the web presenter on demand and reports the outcome through the
 * notification methods inherited from the common cache manager. A single match is fetched by a
 * MatchDataRetriever, whose Finished and Error events are forwarded to NotifyMatchLoaded or
 * NotifyMatchLoadError. Match and scene lists are each fetched with one asynchronous web-service
 * call, keyed by the item ids and the session's security token. Each completion handler follows
 * the same path: validate the service result, treat a null result as an error, let the base class
 * turn the returned records into presenter items, then raise either the loaded or the load-error
 * notification, never both.
 */
using System;
using System.Collections.Generic;
using Renmevik.Model.PresenterCommon;
using Renmevik.Model.Session;
using Renmevik.Model.Presenter;
using Renmevik.Model.WebSession;

namespace Renmevik.Model.WebPresenter
{
	/// <summary>
	/// Web-specific cache manager that supplies the retrieval steps the common base class leaves
	/// abstract, while the base keeps the notification and item-conversion logic.
	/// </summary>
	public class GlobalCacheManager : Renmevik.Model.PresenterCommon.GlobalCacheManager
	{
        /// <summary>
        /// A PresenterContext for the GlobalCacheManager
        /// </summary>
        private Renmevik.Model.Presenter.IPresenterContext m_presenterContext;

		/// <summary>
		/// Uses a ready-made item factory; the context must be assigned before the cache is built,
		/// because the cache reads its session manager.
		/// </summary>
		public GlobalCacheManager(Renmevik.Model.Presenter.IPresenterContext presenterContext, Renmevik.Model.PresenterCommon.ICommonPresenterItemFactory presenterItemFactory)
		{
            m_presenterContext = presenterContext;
            m_presenterItemFactory = presenterItemFactory;

            // The shared data cache is built from the session manager and the item factory, so
            // both fields must be set before this line.
            m_presenterDataGlobalCache = new Renmevik.Model.PresenterCommon.PresenterDataGlobalCache(m_presenterContext.SessionManager, m_presenterItemFactory);
		}

        /// <summary>
        /// Builds its own PresenterItemFactory from the extension factory and configuration instead
        /// of receiving a finished one, then creates the cache the same way as the other
        /// constructor.
        /// </summary>
        public GlobalCacheManager(Renmevik.Model.Presenter.IPresenterContext presenterContext, Renmevik.Model.Presenter.IPresenterItemExtensionFactory presenterItemExtensionFactory, PresenterItemFactoryConfiguration presenterItemFactoryConfiguration)
        {
            m_presenterContext = presenterContext;
            m_presenterItemFactory = new PresenterItemFactory(presenterItemExtensionFactory, presenterContext, presenterItemFactoryConfiguration);

            m_presenterDataGlobalCache = new Renmevik.Model.PresenterCommon.PresenterDataGlobalCache(m_presenterContext.SessionManager, m_presenterItemFactory);
        }

        #region "private methods"
        protected override void RetrieveMatchIfRequiredAndNotify(PresenterCommon.PIMatch piMatch, object userState, bool bCheckContentAccess)
        {
            // A match that is already retrieved skips the network entirely and is reported at
            // once, on the caller's thread.
            if (!piMatch.IsRetrieved)
            {
                MatchDataRetriever matchRetriever = new MatchDataRetriever(piMatch, m_presenterContext.SessionManager.SecurityToken, m_presenterDataGlobalCache, m_presenterContext, userState);

                // Handlers are attached before RetrieveData is called, so a completion raised
                // during that call still reaches them.
                matchRetriever.Finished += matchDataRetriever_Finished;
                matchRetriever.Error += matchDataRetriever_Error;

                // The content-access flag from the caller is passed through unchanged.
                matchRetriever.RetrieveData(false, bCheckContentAccess);
                // Returning here leaves notification to the retriever's events, so the direct
                // notify below runs only for already-retrieved matches.
                return;
            }

            base.NotifyMatchLoaded(piMatch, userState);
        }

        void matchDataRetriever_Finished(IPresenterItemMatch piMatch, object userState)
        {
            // The event carries the IPresenterItemMatch interface, but the base notifications need
            // PIMatch, so only PIMatch instances are reported.
            if (piMatch is PIMatch)
            {
                this.NotifyMatchLoaded((PIMatch)piMatch, userState);
            }
        }

        void matchDataRetriever_Error(IPresenterItemMatch piMatch, object userState, Exception exception)
        {
            if (piMatch is PIMatch)
            {
                this.NotifyMatchLoadError((PIMatch)piMatch, userState, exception);
            }
        }

        protected override void RetrieveMatchListIfRequiredAndNotify(List<PresenterCommon.PIMatch> piMatchs, object userState, bool bCheckContentAccess)
        {
            // A new client is created for every request, so each completion handler is attached to
            // exactly one call.
            WebServiceClient serviceClient = WebServiceClient.Create();

            // Ids are copied in list order, e.g. matches with ids 5, 9 and 12 become the array {5,
            // 9, 12}; an empty list sends an empty array.
            long[] matchIdArray = new long[piMatchs.Count];
            for (int i = 0; i < piMatchs.Count; i++)
            {
                matchIdArray[i] = piMatchs[i].Id;
            }
            serviceClient.GetMatchInfoListFromIdCompleted += Service_GetMatchInfoListFromIdCompleted;
            serviceClient.GetMatchInfoListFromIdAsync(matchIdArray, m_presenterContext.SessionManager.SecurityToken);
        }

        void Service_GetMatchInfoListFromIdCompleted(object sender, AsyncCompletedEventArgs<Library.Base.MatchBasic[]> e)
        {
            // Turns a faulted, cancelled or otherwise invalid service response into an exception;
            // null means the call itself succeeded.
            Exception exception = ErrorHelper.ValidateDataServiceWCFClientResult(e);

            // Created even on failure, but handed to listeners only when no exception occurred.
            List<PresenterCommon.PIMatch> retrievedPiMatchs = new List<PresenterCommon.PIMatch>();
            if (exception == null)
            {
                if (e.Result == null)
                {
                    exception = new DataRetrieverException("GlobalCacheManager.Service_GetMatchInfoListFromIdCompleted() matchList is null");
                }
                else
                {
                    try
                    {
                        // The base class converts the MatchBasic records and fills
                        // retrievedPiMatchs; any exception it throws is reported as a load error
                        // instead of escaping the handler.
                        base.DoMatchListRetrieved(e.Result, retrievedPiMatchs);
                    }
                    catch (Exception ex)
                    {
                        exception = ex;
                    }
                }
            }

            if (exception == null)
            {
                // The user state from the request is not carried to this handler, so listeners
                // receive null.
                base.NotifyMatchListLoaded(retrievedPiMatchs, null);
            }
            else
            {
                this.NotifyMatchListLoadError(null, null, exception);
            }
        }

        /// <summary>
        /// Private method to retrieve PIScene
        /// </summary>
        /// <param name="piScenes"></param>
        /// <param name="userState"></param>
        protected override void RetrieveSceneListIfRequiredAndNotify(List<PresenterCommon.PIScene> piScenes, object userState, bool bCheckContentAccess)
        {
            WebServiceClient serviceClient = WebServiceClient.Create();

            long[] sceneIdArray = new long[piScenes.Count];
            for (int i = 0; i < piScenes.Count; i++)
            {
                sceneIdArray[i] = piScenes[i].Id;
            }

            serviceClient.GetScenesInfoListCompleted += Service_GetScenesInfoListCompleted;
            serviceClient.GetScenesInfoListAsync(sceneIdArray, m_presenterContext.SessionManager.SecurityToken);
        }

        void Service_GetScenesInfoListCompleted(object sender, AsyncCompletedEventArgs<Library.Base.SceneBasic[]> e)
        {
            // Same pattern as the match-list handler: validate the response, reject a null result,
            // convert, then notify once.
            Exception exception = ErrorHelper.ValidateDataServiceWCFClientResult(e);

            List<PresenterCommon.PIScene> retrievedPiScenes = new List<PresenterCommon.PIScene>();
            if (exception == null)
            {
                if (e.Result == null)
                {
                    exception = new DataRetrieverException("GlobalCacheManager.Service_GetScenesInfoListCompleted() sceneList is null");

                }
                else
                try
                  {
                    // The base class fills retrievedPiScenes from the SceneBasic records; a
                    // conversion failure becomes the reported exception.
                    base.DoSceneListRetrieved(e.Result, retrievedPiScenes);
                  }
                catch (Exception ex)
                  {
                    exception = ex;
                  }
            }

            if (exception == null)
            {
                base.NotifySceneListLoaded(retrievedPiScenes, null);
            }
            else
            {
                // Error notifications pass null for both the item and the user state, because this
                // handler has neither.
                this.NotifySceneListLoadError(null, null, exception);
            }
        }

        /// <summary>
        /// Private method to retrieve PISegment
        /// </summary>
        /// <param name="piSegments"></param>
        /// <param name="userState"></param>
        protected override void RetrieveSegmentListIfRequiredAndNotify(List<PresenterCommon.PISegment> piSegments, object userState, bool bCheckContentAccess)
        {
			throw new NotImplementedException("RetrieveSegmentListIfRequiredAndNotify");
        }

        void Service_GetSegmentsInfoListCompleted(object sender, AsyncCompletedEventArgs<Library.Base.SegmentBasic[]> e)
        {
			// Follows the same validate, null-check, convert and notify sequence as the scene and
			// match handlers, for SegmentBasic records.
			Exception exception = ErrorHelper.ValidateDataServiceWCFClientResult(e);

			List<PresenterCommon.PISegment> retrievedPiSegments = new List<PresenterCommon.PISegment>();

            if (exception == null)
            {
                if (e.Result == null)
                {
                    exception = new DataRetrieverException("GlobalCacheManager.Service_GetSegmentsInfoListCompleted() segmentList is null");

                }
                else
					try
					{
						// The base class fills retrievedPiSegments; an exception here is reported
						// through NotifySegmentListLoadError.
						base.DoSegmentListRetrieved(e.Result, retrievedPiSegments);
					}
					catch (System.Exception ex)
					{
						exception = ex;
					}
			}

            if (exception == null)
            {
                base.NotifySegmentListLoaded(retrievedPiSegments, null);
            }
            else
            {
                this.NotifySegmentListLoadError(null, null, exception);
            }
        }

        /// <summary>
        /// Private method to retrieve AvatarInfoList
        /// </summary>
        /// <param name="userIdList"></param>
        /// <param name="userState"></param>
		protected override void RetrieveAvatarInfoList(List<long> userIdList, object userState)
        {
			throw new NotImplementedException("RetrieveAvatarInfoList");
        }

        void Service_GetAvatarInfoListCompleted(object sender, AsyncCompletedEventArgs<DCPSecurity.Base.AvatarInfo[]> e)
        {
			// Unlike the other handlers, no base conversion step exists here; the raw AvatarInfo
			// records are passed on as they are.
			Exception exception = ErrorHelper.ValidateDataServiceWCFClientResult(e);

            if (exception == null)
            {
                if (e.Result == null)
                {
                    exception = new DataRetrieverException("GlobalCacheManager.Service_GetAvatarInfoListCompleted() avatarInfoList is null");

                }
            }

            if (exception == null)
            {
				// Reached only when the result is non-null, so copying the array into a list
				// cannot fail on null.
				List<DCPSecurity.Base.AvatarInfo> avatarInfoList = new List<DCPSecurity.Base.AvatarInfo>(e.Result);

                base.NotifyAvatarInfoListLoaded(avatarInfoList, null);
            }
            else
            {
                // The avatar error notification takes only a user state and the exception, and the
                // user state is null here.
                this.NotifyAvatarInfoListLoadError(null, exception);
            }

        }

        protected override void RetrieveTaggingTemplateIfRequiredAndNotify(PresenterCommon.PITaggingTemplate piTaggingTemplate, object userState, bool bCheckContentAccess)
        {
          throw new NotImplementedException();
        }
        #endregion
    }
}
