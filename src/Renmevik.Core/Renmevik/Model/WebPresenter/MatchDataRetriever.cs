using System;
using System.Collections.Generic;

namespace Renmevik.Model.WebPresenter
{
	/// <summary>
	/// Loads the match info, scenes, segments and channel status for one match through parallel
	/// async web-service calls. It ends with exactly one Finished or Error notification, or with a
	/// presenter error when content access is denied.
	/// </summary>
	public class MatchDataRetriever : Model.Presenter.IPresenterItemMatchDataRetriever
	{
		#region Constructors

		internal MatchDataRetriever(Model.PresenterCommon.PIMatch piMatch,
			string securityToken, Model.PresenterCommon.ICommonPresenterDataGlobalCache presenterDataGlobalCache,
			Model.Presenter.IPresenterContext presenterContext, object userState)
		{
			// A base PIMatch that is not a WebPresenter.PIMatch leaves m_piMatch null, and
			// RetrieveData then rejects it.
			m_piMatch = piMatch as Model.WebPresenter.PIMatch;
			if (piMatch == null)
			{
				throw new Renmevik.Model.Presenter.PresenterModelException(
					"MatchDataRetriever: item is not WebPresenter.PIMatch");
			}
		
			if (piMatch.ParentCollection != null)
			{
				m_parentChannel = piMatch.ParentCollection.ParentChannel;
			}

			if (m_parentChannel == null)
			{
				try
				{
					throw new Exception();
				}
				catch (Exception)
				{
					//do nothing
				}
			}
			
			m_securityToken = securityToken;

			m_bCalled = false;
			m_bFinished = false;

			m_presenterDataGlobalCache = presenterDataGlobalCache;
			m_presenterContext = presenterContext;
			m_userState = userState;
		}

		#endregion

		#region Events

		public event Model.Presenter.MatchDataRetrieverFinishedHandler Finished;
		public event Model.Presenter.MatchDataRetrieverErrorHandler Error;
	
		#endregion

		#region Methods

		/// <summary>
		/// Not supported because the WebServices MatchDataRetriever has no ExcludeAnnotationSegment implementation.
		/// </summary>
		public void RetrieveData()
		{
			// Only the overload taking the exclusion and access-check flags is supported.
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="bCheckContentAccess">Check if the WebServer grant Access to this match content.</param>
		public void RetrieveData(bool bExcludeAnnotationSegments, bool bCheckContentAccess)
		{
			// The retriever is single-use, because the completion flags and the finished flag are
			// never reset.
			if (m_bCalled)
			{
				throw new Session.DataRetrieverException(
					"MatchDataRetriever.RetrieveData() must be called only once");
			}

			if (m_piMatch == null)
			{
				throw new Session.DataRetrieverException(
					"MatchDataRetriever.RetrieveData(): m_piMatch == null");
			}

			if (m_piMatch.ContentReference == null)
			{
				throw new Session.DataRetrieverException(
					"MatchDataRetriever.RetrieveData(): m_piMatch.ContentReference == null");
			}

			// This is set only after the argument checks pass, so a call rejected by them does not
			// use up the single call.
			m_bCalled = true;

			m_bExcludeAnnotationSegments = bExcludeAnnotationSegments;

			//reset flags
			m_piMatch.IsRetrieved = false;
			
			//reset the temp cache lists;
			m_trailerScene = null;
			// Fresh lists are needed because the scene and segment callbacks append to them.
			// DoFinish hands them to the cache.
			m_scenes = new List<Library.Base.SceneBasic>();			
			m_segments = new List<Library.Base.SegmentBasic>();	
						
			if (bCheckContentAccess)
			{
				//Check if the client has the right to access the current content.
				Library.Base.DCPReference dcpReference = m_piMatch.ContentReference;
				Model.WebSession.WebServiceClient service = Model.WebSession.WebServiceClient.Create();
			
				service.CheckContentAccessCompleted +=
					new EventHandler<Model.WebSession.AsyncCompletedEventArgs<Library.Web.ContentAccessFlags>>
					(service_CheckContentAccessCompleted);
				service.CheckContentAccessAsync(dcpReference, m_securityToken);

				//freeze the presenter until we get the answer from the service call.
				m_presenterContext.FreezeManager.Freeze(Session.FreezeContext.WebServiceWaitingResponse);
			}
			else
			{
				// skip content checking step.
				GetMatchAndScenesAndSegments();
			} 
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void service_CheckContentAccessCompleted(object sender, 
			Model.WebSession.AsyncCompletedEventArgs<Library.Web.ContentAccessFlags> e)
		{
			//unfreeze the session.
			m_presenterContext.FreezeManager.Unfreeze(Session.FreezeContext.WebServiceWaitingResponse);

			Exception exception = 
				Model.WebSession.ErrorHelper.ValidateDataServiceWCFClientResult<
				Library.Web.ContentAccessFlags>(e);

			if (exception == null)
			{
				Library.Web.ContentAccessFlags accessFlags = e.Result;

				// Access requires both CONTENT_EXISTS and HAS_READ_ACCESS_RIGHT. CONTENT_EXISTS alone means the
				// subscription period is over. Without CONTENT_EXISTS, access is refused no matter what the
				// period flag says.
				if (((accessFlags & Library.Web.ContentAccessFlags.CONTENT_EXISTS) != 0) &&
					((accessFlags & Library.Web.ContentAccessFlags.HAS_READ_ACCESS_RIGHT) != 0))
				{
					// [Access : OK] ==> ok
					GetMatchAndScenesAndSegments();
				}
				else if ((accessFlags & Library.Web.ContentAccessFlags.CONTENT_EXISTS) == 0)
				{
					//[Access : Fail] ==> Forbidden to access
					if (m_presenterDataGlobalCache != null)
					{
						// The refused match is dropped from the global cache. The error goes to
						// the presenter's ErrorManager rather than the Error event, and the
						// retrieval ends here without fetching any data.
						m_presenterDataGlobalCache.RemovePresenterItem(m_piMatch);
						
					}
					NotifyPresenterDataError(new Session.PresenterDataErrorException(
						Session.PresenterDataErrorExceptionDetail.ContentAccessUnauthorized));
				}
				else
				{
					// [Access : ok] && [OutsideSubscriptionPeriod : Yes] ==> out of date message
					if (m_presenterDataGlobalCache != null)
					{
						m_presenterDataGlobalCache.RemovePresenterItem(m_piMatch);
					}
					NotifyPresenterDataError(new Session.PresenterDataErrorException(
						Session.PresenterDataErrorExceptionDetail.ContentAccessOutsideSubscriptionPeriod));

				}
			}
			else
			{
				// A failed access check is reported through the Error event. No data is fetched
				// afterwards.
				NotifyError(exception);
			}
		}
		
		/// <summary>
		/// 
		/// </summary>
		private void GetMatchAndScenesAndSegments()
		{
			Library.Base.DCPReference dcpReference = m_piMatch.ContentReference;
			Model.WebSession.WebServiceClient service = Model.WebSession.WebServiceClient.Create();

			//reset exceptions info
			m_matchInfoException = null;
			m_sceneInfoListException = null;
			m_segmentInfoListException = null;
			m_channelStatusException = null;

			// When the match info is already known, no GetMatchInfo request is sent. The flag is
			// set here so CanFinish does not wait for a reply that will never come.
			if (m_piMatch.MatchBasic != null)
			{
				//The matchInfo was retrieved in CatalogRetriever so we can use it here.
				SetMatchInfo(m_piMatch.MatchBasic);
				m_bMatchInfoCompleted = true;

				// A trailer match needs no scenes, segments or channel status, so it finishes
				// right away. The completion flags for those calls stay false, which is harmless
				// because no callback will ever test them.
				if (m_piMatch.IsTrailer)
				{
					//no need to go further
					DoFinish();
					return;
				}
			}
			else
			{
				//Query the match from the web-service.
				service.GetMatchInfoCompleted +=
					new EventHandler<Model.WebSession.AsyncCompletedEventArgs<Library.Base.MatchBasic>>(
					service_GetMatchInfoCompleted);
				service.GetMatchInfoAsync(dcpReference.PoolId, dcpReference.CollectionId, 
					dcpReference.MatchId, m_securityToken);

				// Every async request is paired with one Freeze, and each completion handler calls
				// Unfreeze once. The freeze count returns to its start only after all replies have
				// arrived.
				m_presenterContext.FreezeManager.Freeze(Session.FreezeContext.WebServiceWaitingResponse);
			}

			//Query the Scene list from the web-service.
			service.GetSceneInfoListCompleted +=
				new EventHandler<Renmevik.Model.WebSession.AsyncCompletedEventArgs<Library.Base.SceneBasic[]>>
				(service_GetSceneInfoListCompleted);
			service.GetSceneInfoListAsync(dcpReference.CollectionId, dcpReference.MatchId,
				m_securityToken);

			m_presenterContext.FreezeManager.Freeze(Session.FreezeContext.WebServiceWaitingResponse);

			//Query the Segment list from the web-service.
			service.GetSegmentInfoListCompleted +=
				new EventHandler<Renmevik.Model.WebSession.AsyncCompletedEventArgs<Library.Base.SegmentBasic[]>>
				(service_GetSegmentInfoListCompleted);
			service.GetSegmentInfoListAsync(dcpReference.CollectionId, dcpReference.MatchId,
				m_bExcludeAnnotationSegments, m_securityToken);

			m_presenterContext.FreezeManager.Freeze(Session.FreezeContext.WebServiceWaitingResponse);
			
			//Possibly query the channel status from the web-service
			if (m_parentChannel != null)
			{
				if (dcpReference.PoolId != m_parentChannel.ContentReference.PoolId)
				{
					try
					{
						throw new Exception();
					}
					catch (Exception)
					{
					}
				}

				// Channel status is fetched once per channel. When the channel already has it, the
				// flag is preset so this retriever does not wait for it.
				if (!m_parentChannel.IsChannelStatusRetrieved)
				{
					service.GetChannelStatusCompleted +=
						new EventHandler<Model.WebSession.AsyncCompletedEventArgs<DCPSecurity.Base.ChannelStatus>>
						(service_GetChannelStatusCompleted);
					service.GetChannelStatusAsync(dcpReference.PoolId, m_securityToken);

					m_presenterContext.FreezeManager.Freeze(Session.FreezeContext.WebServiceWaitingResponse);
				}
				else
				{
					// the channel status is considered already retrieved
					m_bChannelStatusCompleted = true;
				}
			}
			else
			{
				try
				{
					throw new Exception();
				}
				catch(Exception)
				{
				}
				// there is no parent Channel, so there is no need to retrieve the channel status.
				m_bChannelStatusCompleted = true;
			}

			// Replies that arrived before the preset flags were set could not finish.
			bool bFinished = false;
			lock (this)
			{
				bFinished = CanFinish();
			}

			if (bFinished)
			{
				DoFinish();
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void service_GetMatchInfoCompleted(object sender, 
			Model.WebSession.AsyncCompletedEventArgs<Library.Base.MatchBasic> e)
		{
			//unfreeze the session.
			m_presenterContext.FreezeManager.Unfreeze(Session.FreezeContext.WebServiceWaitingResponse);

			// The result handling below touches only this call's own list and exception field.
			// The completion flag is set under the lock that tests CanFinish, once the result has
			// been stored.

			Exception exception = 
				Model.WebSession.ErrorHelper.ValidateDataServiceWCFClientResult<
				Library.Base.MatchBasic>(e);
			
			if (exception == null)
			{
				Library.Base.MatchBasic matchBasic = e.Result;

				// Verify the ContentReference to detect potential web-service errors
				if (m_piMatch.ContentReference != null)
				{
					// A reply whose pool, collection or match id differs from the requested
					// reference is treated as a service error, and its data is not stored.
					if ((m_piMatch.ContentReference.PoolId != matchBasic.ContentPoolId) ||
						(m_piMatch.ContentReference.CollectionId != matchBasic.CollectionId) ||
						(m_piMatch.ContentReference.MatchId != matchBasic.Id))
					{
						exception = new Session.DataRetrieverException(
							"MatchDataRetriever.service_GetMatchInfoCompleted() ContentReferences not matching");
					}
				}

				if (exception == null)
				{
					SetMatchInfo(matchBasic);
				}
			}

			if (exception != null)
			{
				m_matchInfoException = exception;
			}

			//is the operation finished ??
			bool bFinished = false;
			lock (this)
			{
				m_bMatchInfoCompleted = true;
				bFinished = CanFinish();
			}

			if (bFinished)
			{
				DoFinish();
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void service_GetSceneInfoListCompleted(object sender,
			Model.WebSession.AsyncCompletedEventArgs<Library.Base.SceneBasic[]> e)
		{
			//unfreeze the session.
			m_presenterContext.FreezeManager.Unfreeze(Session.FreezeContext.WebServiceWaitingResponse);

			Exception exception = 
				Model.WebSession.ErrorHelper.ValidateDataServiceWCFClientResult<
				Library.Base.SceneBasic[]>(e);
			
			if (exception == null)
			{
				//Check for reception error
				if (e.Result.Length == 0)
				{
					// We have no Scene: this is an error.
					exception = new Session.DataRetrieverException(
						"MatchDataRetriever.service_GetSceneInfoListCompleted() scneneList is empty");
				}

				for (int idx = 0; idx < e.Result.Length; idx++)
				{
					Library.Base.SceneBasic scene = e.Result[idx];
					m_scenes.Add(scene);
				}
			}
			
			if (exception != null)
			{
				m_sceneInfoListException = exception;
			}

			//is the operation finished ??
			bool bFinished = false;
			lock (this)
			{
				m_bScenesCompleted = true;
				bFinished = CanFinish();
			}

			if (bFinished)
			{
				DoFinish();
			}
		}
		
		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void service_GetSegmentInfoListCompleted(object sender, 
			Model.WebSession.AsyncCompletedEventArgs<Library.Base.SegmentBasic[]> e)
		{
			//unfreeze the session.
			m_presenterContext.FreezeManager.Unfreeze(Session.FreezeContext.WebServiceWaitingResponse);

			Exception exception = 
				Model.WebSession.ErrorHelper.ValidateDataServiceWCFClientResult<
				Library.Base.SegmentBasic[]>(e);
			
			if (exception == null)
			{
				for (int idx = 0; idx < e.Result.Length; idx++)
				{
					Library.Base.SegmentBasic segment = 
						e.Result[idx];
					m_segments.Add(segment);
				}
			}

			if (exception != null)
			{
				m_segmentInfoListException = exception;
			}
			
			//is the operation finished ??
			bool bFinished = false;
			lock (this)
			{
				m_bSegmentsCompleted = true;
				bFinished = CanFinish();
			}

			if (bFinished)
			{
				DoFinish();
			}
		}

		/// <summary>
		/// Callback that fires after we have tried to retrieve the channel status from the server.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void service_GetChannelStatusCompleted(object sender,
			Model.WebSession.AsyncCompletedEventArgs<DCPSecurity.Base.ChannelStatus> e)
		{
			//unfreeze the session.
			m_presenterContext.FreezeManager.Unfreeze(Session.FreezeContext.WebServiceWaitingResponse);

			Exception exception = 
				Model.WebSession.ErrorHelper.ValidateDataServiceWCFClientResult<
				DCPSecurity.Base.ChannelStatus>(e);

			if (exception == null)
			{
				// result is valid, need to pass it on to the parent channel
				if (m_parentChannel != null)
				{
					// The status is written to the shared parent channel, which lets later
					// retrievers for the same channel skip the request.
					m_parentChannel.ChannelStatus = e.Result;
				}
			}
			else
			{
				m_channelStatusException = exception;
			}
			
			//is the operation finished ??
			bool bFinished = false;
			lock (this)
			{
				m_bChannelStatusCompleted = true;
				bFinished = CanFinish();
			}

			if (bFinished)
			{
				DoFinish();
			}
		}
		
		/// <summary>
		/// Final stage of retrieval. Called after all webservice calls have been replied to.
		/// If no exceptions were thrown, the Result will contain all the requested data.
		/// </summary>
		private void DoFinish()
		{
			// If there's a trailer, overriding the scene list to only contain the trailer
			if (m_trailerScene != null)
			{
				m_scenes.Clear();
				m_segments.Clear();
				m_scenes.Add(m_trailerScene);
			}

			// A channel status failure alone does not block success. It is reported only when one
			// of the other three calls also failed, and then only if none of them holds an
			// exception of its own.
			if ((m_matchInfoException == null) &&
				(m_sceneInfoListException == null) &&
				(m_segmentInfoListException == null))
			{
				if (m_presenterDataGlobalCache != null)
				{
					m_presenterDataGlobalCache.UpdateOrCreatePresenterItemSceneList(
						m_scenes,
						m_piMatch.ContentReference.PoolId,
						m_piMatch.ContentReference.CollectionId,
						m_piMatch.ContentReference.MatchId );
					m_presenterDataGlobalCache.UpdateOrCreatePresenterItemSegmentList(
						m_segments, 
						m_piMatch.ContentReference.PoolId,
						m_piMatch.ContentReference.CollectionId);
				}
				m_piMatch.IsRetrieved = true;

				if (Finished != null)
				{
					Finished(m_piMatch, m_userState);
				}
			}
			else
			{
				// something went wrong
				Exception exception =
					m_matchInfoException != null ? m_matchInfoException :
					m_sceneInfoListException != null ? m_sceneInfoListException :
					m_segmentInfoListException != null ? m_segmentInfoListException :
					m_channelStatusException;

				//report Web Service error
				NotifyError(exception);
			}
		}
		
		/// <summary>
		/// Verify that all retrievals have been completed: match info, scene list, segment list and channel status.
		/// Once CanFinish has returned true, it always returns false afterwards.
		/// </summary>
		/// <returns></returns>
		private bool CanFinish()
		{
			// Guards against a second DoFinish if CanFinish is evaluated again after the last
			// reply, so Finished or Error fires at most once.
			if (m_bFinished)
			{
				return false;
			}

			// All four flags must be set before finishing. Each completion handler sets its own
			// flag under the lock before testing, so only the last reply to arrive gets true here.
			// A reply that was never sent (match info taken from the catalog, or channel status
			// not needed) has its flag preset by GetMatchAndScenesAndSegments.
			if (!m_bMatchInfoCompleted || !m_bScenesCompleted || !m_bSegmentsCompleted || 
				!m_bChannelStatusCompleted)
			{
				return false;
			}

			// finally, we can finish
			m_bFinished = true;
			return true;
		}
		
		/// <summary>
		/// Helper function that sets all relevant info (trailer, match basic) from the match basic given.
		/// </summary>
		/// <param name="matchBasic"></param>
		private void SetMatchInfo(Library.Base.MatchBasic matchBasic)
		{
			// The match info is stored on the item before the trailer is derived, so a trailer
			// match keeps its MatchBasic as well.
			m_piMatch.MatchBasic = matchBasic;

			// Save the trailer
			if (matchBasic.HasTrailer)
			{
				// Note: there is no need to possess a Pd preview, because trailers are never played using the remote streaming.
				string trailerUrl = matchBasic.Trailer;
                
				Library.Base.SceneBasic trailerScene = new Library.Base.SceneBasic(); ;
				// An Id of -1 marks the scene as off-catalog for the presenter logic.
				trailerScene.Id = -1;	// Set Id to -1 to make sure all presenter logic consider
										// this scene as off-catalog
				trailerScene.MediaPath = trailerUrl;
				trailerScene.PreviewPath = trailerUrl;
				trailerScene.PDPreviewPath = trailerUrl;
				trailerScene.CueIn = 0;
				
				// default value, 2 minutes long.
				trailerScene.CueOut = Common.TimeConversion.SecondsToReferenceTime(120);	

				m_trailerScene = trailerScene;
			}
			else
			{
				m_trailerScene = null;
			}

		}

		/// <summary>
		/// Sends an error through the presenter cache to the presenter that fires an error message.
		/// </summary>
		/// <param name="exception"></param>
		private void NotifyPresenterDataError(Exception exception)
		{
			// Access-check denials are routed here rather than to the Error event.
			if (m_presenterContext != null)
			{
				m_presenterContext.ErrorManager.RaiseError(this, exception);
			}
		}

		/// <summary>
		/// Fires the error event.
		/// </summary>
		/// <param name="exception"></param>
		private void NotifyError(Exception exception)
		{
			// With no subscriber, the error is dropped silently.
			if (Error != null)
			{
				Error(m_piMatch, m_userState, exception);
			}
		}

		#endregion
	
		#region Data members
		protected string m_securityToken;
		protected PIMatch m_piMatch;
		protected object m_userState;
		
		protected Model.Presenter.IPresenterItemChannel m_parentChannel;

		protected bool m_bCalled;

		/* Synchronisation flags */

		protected bool m_bExcludeAnnotationSegments;

		protected bool m_bMatchInfoCompleted;
		protected bool m_bScenesCompleted;
		protected bool m_bSegmentsCompleted;
		protected bool m_bChannelStatusCompleted;

		protected bool m_bFinished;
		
		/* Cache lists, because we need to combine trailer and scene lists */

		protected Library.Base.SceneBasic m_trailerScene;
		protected List<Library.Base.SceneBasic> m_scenes;
		protected List<Library.Base.SegmentBasic> m_segments;

		/*context stuff needed for the callback.*/
		
		protected Model.PresenterCommon.ICommonPresenterDataGlobalCache m_presenterDataGlobalCache;
		protected Model.Presenter.IPresenterContext m_presenterContext;
		
		/* Exceptions */

		protected Exception m_channelStatusException;
		protected Exception m_matchInfoException;
		protected Exception m_sceneInfoListException;
		protected Exception m_segmentInfoListException;
		#endregion
	}
}
