/*
 * Keeps the client-side copies of the document and segment keyword managers in step with a web
 * service. Each operation builds a session edition context from the presenter context, creates a
 * new WebServiceClient, subscribes a private completion handler and starts the asynchronous call.
 * Retrieval is guarded by a per-manager in-flight flag, so at most one fetch of each manager is
 * outstanding, and the completion handler stores the result through the base class and raises a
 * notification. Most edits change the local copy at once and freeze the Keywords context; their
 * handler unfreezes it and raises an update or error notification.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;

using Renmevik.Library.Web;
using Renmevik.Library.Base;

using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.Model.WebSession;

namespace Renmevik.Model.WebPresenter
{
	/// <summary>
	/// Web-service-backed holder: requests go to the server asynchronously, and results and errors
	/// reach listeners only through the base class Notify methods, never as return values.
	/// </summary>
	public class KeywordManagerHolder	:	Renmevik.Model.PresenterCommon.KeywordManagerHolder
	{
		/// <summary>
		/// True from the moment a document manager request is sent until its completion handler
		/// runs; it stops a second concurrent fetch.
		/// </summary>
		private bool m_isRetrievingDocumentKeywordManager;
		/// <summary>
		/// Segment counterpart of the document flag, set and cleared by the segment retrieval
		/// methods only.
		/// </summary>
		private bool m_isRetrievingSegmentKeywordManager;

		#region Construction

		public KeywordManagerHolder (IPresenterContext presenterContext) : base(presenterContext)
		{
		}
		
		#endregion
		
		#region Methods for retrieving keyword managers
		
		/// <summary>
		/// Returns true only when the document manager is already held; otherwise it starts a fetch
		/// (unless one is pending) and returns false, so callers must wait for the retrieved or
		/// error notification and then call again.
		/// </summary>
		public override bool GetDocumentKeywordManager()
		{
			if (m_documentKeywordManager != null)
			   return true;
			
			if (m_isRetrievingDocumentKeywordManager)   return false;      // send a request once only!!!
			
			// A false result here does not mean failure, only that the data is not loaded yet.
			RetrieveDocumentKeywordManager();
			
			return false;
		}

		/// <summary>
		/// Same contract as the document version: true when cached, otherwise at most one fetch is
		/// started and false is returned.
		/// </summary>
		public override bool GetSegmentKeywordManager()
		{
			if (m_segmentKeywordManager != null)
			   return true;
			
			if (m_isRetrievingSegmentKeywordManager)   return false;      // send a request once only!!!
			
			RetrieveSegmentKeywordManager();
			
			return false;
		}
		
		/// <summary>
		/// Returns silently while a fetch is pending, so repeated calls from Get or elsewhere cost
		/// nothing.
		/// </summary>
		public override void RetrieveDocumentKeywordManager()
		{
			if (m_isRetrievingDocumentKeywordManager)   return;
			
			// The check comes before the flag is set, so a throw here leaves the flag false and a
			// later call can still retry.
			if (m_presenterContext == null)	throw new InvalidOperationException("Cannot RetrieveDocumentKeywordManager with null m_presenterContext in KeywordManagerHolder");
			
			// Set before the request is started so that any Get call made before completion sees
			// the pending request and does not send another.
			m_isRetrievingDocumentKeywordManager = true;
			
			EditionContext editionContext = m_presenterContext.EditionContextFactory.CreateSessionEditionContext();
			WebServiceClient client = WebServiceClient.Create();
			// The handler is subscribed before the async call starts so the completion event
			// cannot be missed.
			client.GetDocumentKeywordManagerCompleted += OnGetDocumentKeywordManagerCompleted;
			client.GetDocumentKeywordManagerAsync(editionContext);
		}
		
		/// <summary>
		/// Runs when the document manager request completes, whatever the outcome.
		/// </summary>
		private void OnGetDocumentKeywordManagerCompleted(object sender, AsyncCompletedEventArgs<KeywordManagerRawItem[]> e)
		{
			// Cleared first so that every outcome, including errors and a null result, allows a
			// later Get call to retry.
			m_isRetrievingDocumentKeywordManager = false;
			
			Exception ex = ErrorHelper.GetWCFClientResultException(e);
			if (ex != null)
			{
				NotifyDocumentKeywordManagerRetrieveError(new DataRetrieverException("Cannot get document keyword manager", ex));
				return;
			}
			// A null result is reported as an error and not stored, so the cached manager stays
			// null and the next Get call sends a new request.
			if (e.Result == null)
			{
				NotifyDocumentKeywordManagerRetrieveError(new DataRetrieverException("GetDocumentKeywordManagerCompleted() : result is null"));
				return;
			}
			
			// Stored before notifying so listeners that call Get in response receive true.
			SetDocumentKeywordManager(e.Result);
			
			NotifyDocumentKeywordManagerRetrieved();
		}
		
		/// <summary>
		/// Segment counterpart of the document retrieval: same guard, flag and request order.
		/// </summary>
		public override void RetrieveSegmentKeywordManager()
		{
			if (m_isRetrievingSegmentKeywordManager)   return;

			if (m_presenterContext == null)	throw new InvalidOperationException("Cannot RetrieveSegmentKeywordManager with null m_presenterContext in KeywordManagerHolder");
			
			m_isRetrievingSegmentKeywordManager = true;
			
			EditionContext editionContext = m_presenterContext.EditionContextFactory.CreateSessionEditionContext();
			WebServiceClient client = WebServiceClient.Create();
			client.GetSegmentKeywordManagerCompleted += OnGetSegmentKeywordManagerCompleted;
			client.GetSegmentKeywordManagerAsync(editionContext);
		}
		
		/// <summary>
		/// Clears the segment flag on every outcome, then reports an error or stores the result and
		/// notifies, as the document handler does.
		/// </summary>
		private void OnGetSegmentKeywordManagerCompleted(object sender, AsyncCompletedEventArgs<KeywordManagerRawItem[]> e)
		{
			m_isRetrievingSegmentKeywordManager = false;
			
			Exception ex = ErrorHelper.GetWCFClientResultException(e);
			if (ex != null)
			{
				NotifySegmentKeywordManagerRetrieveError(new DataRetrieverException("Cannot get segment keyword manager", ex));
				return;
			}
			if (e.Result == null)
			{
				NotifySegmentKeywordManagerRetrieveError(new DataRetrieverException("GetSegmentKeywordManagerCompleted() : result is null"));
				return;
			}
			
			SetSegmentKeywordManager(e.Result);
			
			NotifySegmentKeywordManagerRetrieved();
		}
		
		#endregion
		
		#region Methods for updating document keyword managers
		
		/// <summary>
		/// Sends the option change, then applies it to the local document manager without waiting
		/// for the server, so the UI reflects it at once.
		/// </summary>
		public override void DocumentKeywordManagerSetOptions(Keyword keyword, KMKeyword.RequiredEnum requiredOption)
		{
			if (m_presenterContext == null)	throw new InvalidOperationException("Cannot DocumentKeywordManagerSetOptions with null m_presenterContext in KeywordManagerHolder");
		
			EditionContext editionContext = m_presenterContext.EditionContextFactory.CreateSessionEditionContext();
			WebServiceClient client = WebServiceClient.Create();
			client.DocumentKeywordManagerSetOptionsCompleted += OnDocumentKeywordManagerSetOptionsCompleted;
			client.DocumentKeywordManagerSetOptionsAsync(editionContext, keyword, requiredOption);
			
			// On failure the completion handler only raises an update error; this local change is
			// not touched there.
			UpdateDocumentKeywordManagerSetOptions(keyword, requiredOption);
			
			// Frozen after the request is started; the paired completion handler unfreezes, so
			// each edit call adds exactly one freeze and one unfreeze.
			m_presenterContext.FreezeManager.Freeze(FreezeContext.Keywords);
		}
		
		/// <summary>
		/// Completion for the options change; it carries no result, only success or error.
		/// </summary>
		private void OnDocumentKeywordManagerSetOptionsCompleted(object sender, AsyncCompletedEventArgs e)
		{
			// Unfrozen before checking for errors so that a failed request still releases the
			// freeze.
			m_presenterContext.FreezeManager.Unfreeze(FreezeContext.Keywords);
			
			Exception ex = ErrorHelper.GetWCFClientResultException(e);
			if (ex != null)
			{
				NotifyDocumentKeywordManagerUpdateError(new DataUpdaterException("Update document keyword manager: cannot set options", ex));
				return;
			}
			
			NotifyDocumentKeywordManagerUpdated();
		}
		
		/// <summary>
		/// Same pattern as the options change: server call, immediate local add, then freeze until
		/// the handler runs.
		/// </summary>
		public override void DocumentKeywordManagerAddKeyword(Keyword newKeyword)
		{
			if (m_presenterContext == null)	throw new InvalidOperationException("Cannot DocumentKeywordManagerAddKeyword with null m_presenterContext in KeywordManagerHolder");
		
			EditionContext editionContext = m_presenterContext.EditionContextFactory.CreateSessionEditionContext();
			WebServiceClient client = WebServiceClient.Create();
			client.DocumentKeywordManagerAddKeywordCompleted += OnDocumentKeywordManagerAddKeywordCompleted;
			client.DocumentKeywordManagerAddKeywordAsync(editionContext, newKeyword);
			
			UpdateDocumentKeywordManagerAddKeyword(newKeyword);
			
			m_presenterContext.FreezeManager.Freeze(FreezeContext.Keywords);
		}
		
		/// <summary>
		/// Unfreezes and reports the outcome of the add; no data is returned, so the local copy is
		/// left as updated when the call was sent.
		/// </summary>
		private void OnDocumentKeywordManagerAddKeywordCompleted(object sender, AsyncCompletedEventArgs e)
		{
			m_presenterContext.FreezeManager.Unfreeze(FreezeContext.Keywords);
			
			Exception ex = ErrorHelper.GetWCFClientResultException(e);
			if (ex != null)
			{
				NotifyDocumentKeywordManagerUpdateError(new DataUpdaterException("Update document keyword manager: cannot add keyword", ex));
				return;
			}
			
			NotifyDocumentKeywordManagerUpdated();
		}
		
		/// <summary>
		/// Removes the prefix and its keyword tree on the server and locally, then freezes until
		/// completion.
		/// </summary>
		public override void DocumentKeywordManagerDeleteKeywordTree(Keyword keywordPrefixToDelete)
		{
			if (m_presenterContext == null)	throw new InvalidOperationException("Cannot DocumentKeywordManagerDeleteKeywordTree with null m_presenterContext in KeywordManagerHolder");
		
			EditionContext editionContext = m_presenterContext.EditionContextFactory.CreateSessionEditionContext();
			WebServiceClient client = WebServiceClient.Create();
			client.DocumentKeywordManagerDeleteKeywordTreeCompleted += OnDocumentKeywordManagerDeleteKeywordTreeCompleted;
			client.DocumentKeywordManagerDeleteKeywordTreeAsync(editionContext, keywordPrefixToDelete);
			
			UpdateDocumentKeywordManagerDeleteKeywordTree(keywordPrefixToDelete);
			
			// The freeze happens before the modified notification below, so presenters reacting to
			// it see Keywords frozen.
			m_presenterContext.FreezeManager.Freeze(FreezeContext.Keywords);
			
			// Update the Reports and Search WebPresenters who depend on this keyword list
			NotifyKeywordModified(KeywordManagerType.Document, keywordPrefixToDelete, null);
		}
		
		/// <summary>
		/// Completion for the tree delete; unfreezes, then reports error or update.
		/// </summary>
		private void OnDocumentKeywordManagerDeleteKeywordTreeCompleted(object sender, AsyncCompletedEventArgs e)
		{
			m_presenterContext.FreezeManager.Unfreeze(FreezeContext.Keywords);
			
			Exception ex = ErrorHelper.GetWCFClientResultException(e);
			if (ex != null)
			{
				NotifyDocumentKeywordManagerUpdateError(new DataUpdaterException("Update document keyword manager: cannot delete the keyword prefix from all documents", ex));
				return;
			}
			
			NotifyDocumentKeywordManagerUpdated();
		}
		
		/// <summary>
		/// Renames a prefix in two halves: the old tree is removed locally now, and the renamed
		/// entries come back from the server in the completion result. For example, renaming prefix
		/// A to B drops every A entry here and the handler later merges the B entries the service
		/// returns.
		/// </summary>
		public override void DocumentKeywordManagerModifyKeywordPrefix(Keyword oldKeywordPrefix, Keyword newKeywordPrefix)
		{
			if (m_presenterContext == null)	throw new InvalidOperationException("Cannot DocumentKeywordManagerModifyKeywordPrefix with null m_presenterContext in KeywordManagerHolder");
		
			EditionContext editionContext = m_presenterContext.EditionContextFactory.CreateSessionEditionContext();
			WebServiceClient client = WebServiceClient.Create();
			client.DocumentKeywordManagerModifyKeywordPrefixCompleted += OnDocumentKeywordManagerModifyKeywordPrefixCompleted;
			client.DocumentKeywordManagerModifyKeywordPrefixAsync(editionContext, oldKeywordPrefix, newKeywordPrefix);
			
			// Only the delete half runs locally; the new prefix is not added until the server
			// answers.
			UpdateDocumentKeywordManagerDeleteKeywordTree(oldKeywordPrefix);
			
			m_presenterContext.FreezeManager.Freeze(FreezeContext.Keywords);
			
			// Update the Reports and Search WebPresenters who depend on this keyword list
			NotifyKeywordModified(KeywordManagerType.Document, oldKeywordPrefix, newKeywordPrefix);
		}
		
		/// <summary>
		/// This completion carries a keyword list, unlike the other edit handlers.
		/// </summary>
		private void OnDocumentKeywordManagerModifyKeywordPrefixCompleted(object sender, AsyncCompletedEventArgs<KeywordManagerRawItem[]> e)
		{
			m_presenterContext.FreezeManager.Unfreeze(FreezeContext.Keywords);
			
			Exception ex = ErrorHelper.GetWCFClientResultException(e);
			if (ex != null)
			{
				NotifyDocumentKeywordManagerUpdateError(new DataUpdaterException("Update document keyword manager: cannot modify the keyword prefix on all documents", ex));
				return;
			}
			// On a null result the old prefix has already been removed locally and no replacement
			// entries are merged, so only an error is reported.
			if (e.Result == null)
			{
				NotifyDocumentKeywordManagerUpdateError(new DataUpdaterException("Update document keyword manager: DocumentKeywordModifyKeywordPrefixCompleted() : result is null"));
				return;
			}
			
			// Merges the server-supplied entries for the new prefix into the local document
			// manager before listeners are told.
			UpdateDocumentKeywordManagerAddOrModifyKeywordList(e.Result);
			
			NotifyDocumentKeywordManagerUpdated();
		}
		
		/// <summary>
		/// No local change is made before the server answers, since which keywords are unassigned
		/// is known only from the server's result; alsoRequired is passed through unchanged.
		/// </summary>
		public override	void DocumentKeywordManagerDeleteUnassignedKeywords(bool alsoRequired)
		{
			if (m_presenterContext == null)	throw new InvalidOperationException("Cannot DocumentKeywordManagerDeleteUnassignedKeywords with null m_presenterContext in KeywordManagerHolder");

			EditionContext editionContext = m_presenterContext.EditionContextFactory.CreateSessionEditionContext();
			WebServiceClient client = WebServiceClient.Create();
			client.DocumentKeywordManagerDeleteUnassignedKeywordsCompleted += OnDocumentKeywordManagerDeleteUnassignedKeywordsCompleted;
			client.DocumentKeywordManagerDeleteUnassignedKeywordsAsync(editionContext, alsoRequired);
			
			m_presenterContext.FreezeManager.Freeze(FreezeContext.Keywords);
		}
		
		/// <summary>
		/// Completion for deleting unassigned document keywords.
		/// </summary>
		private void OnDocumentKeywordManagerDeleteUnassignedKeywordsCompleted(object sender, AsyncCompletedEventArgs e)
		{
			m_presenterContext.FreezeManager.Unfreeze(FreezeContext.Keywords);
			
			Exception ex = ErrorHelper.GetWCFClientResultException(e);
			if (ex != null)
			{
				NotifyDocumentKeywordManagerUpdateError(new DataUpdaterException("Update document keyword manager: cannot delete keywords not assigned to any document", ex));
				return;
			}
			
			// On success the base reset runs before notifying, because no local edit was applied
			// when the request was sent.
			ResetDocumentKeywordManager();
			NotifyDocumentKeywordManagerUpdated();
		}
		
		#endregion
		
		#region Methods for updating segment keyword managers
			
		/// <summary>
		/// Segment counterpart of the document options change: request, immediate local update,
		/// freeze.
		/// </summary>
		public override void SegmentKeywordManagerSetOptions(Keyword keyword, KMKeyword.RequiredEnum requiredOption)
		{
			if (m_presenterContext == null)	throw new InvalidOperationException("Cannot SegmentKeywordManagerSetOptions with null m_presenterContext in KeywordManagerHolder");
		
			EditionContext editionContext = m_presenterContext.EditionContextFactory.CreateSessionEditionContext();
			WebServiceClient client = WebServiceClient.Create();
			client.SegmentKeywordManagerSetOptionsCompleted += OnSegmentKeywordManagerSetOptionsCompleted;
			client.SegmentKeywordManagerSetOptionsAsync(editionContext, keyword, requiredOption);
			
			UpdateSegmentKeywordManagerSetOptions(keyword, requiredOption);
			
			m_presenterContext.FreezeManager.Freeze(FreezeContext.Keywords);
		}
		
		/// <summary>
		/// Unfreezes first, then raises a segment update error or update notification.
		/// </summary>
		private void OnSegmentKeywordManagerSetOptionsCompleted(object sender, AsyncCompletedEventArgs e)
		{
			m_presenterContext.FreezeManager.Unfreeze(FreezeContext.Keywords);
			
			Exception ex = ErrorHelper.GetWCFClientResultException(e);
			if (ex != null)
			{
				NotifySegmentKeywordManagerUpdateError(new DataUpdaterException("Update segment keyword manager: cannot set options", ex));
				return;
			}
			
			NotifySegmentKeywordManagerUpdated();
		}
		
		/// <summary>
		/// Segment add: request, immediate local add, freeze until completion.
		/// </summary>
		public override void SegmentKeywordManagerAddKeyword(Keyword newKeyword)
		{
			if (m_presenterContext == null)	throw new InvalidOperationException("Cannot SegmentKeywordManagerAddKeyword with null m_presenterContext in KeywordManagerHolder");
		
			EditionContext editionContext = m_presenterContext.EditionContextFactory.CreateSessionEditionContext();
			WebServiceClient client = WebServiceClient.Create();
			client.SegmentKeywordManagerAddKeywordCompleted += OnSegmentKeywordManagerAddKeywordCompleted;
			client.SegmentKeywordManagerAddKeywordAsync(editionContext, newKeyword);
			
			UpdateSegmentKeywordManagerAddKeyword(newKeyword);
			
			m_presenterContext.FreezeManager.Freeze(FreezeContext.Keywords);
		}
		
		/// <summary>
		/// Completion for the segment add; no data returned, only the outcome is reported.
		/// </summary>
		private void OnSegmentKeywordManagerAddKeywordCompleted(object sender, AsyncCompletedEventArgs e)
		{
			m_presenterContext.FreezeManager.Unfreeze(FreezeContext.Keywords);
			
			Exception ex = ErrorHelper.GetWCFClientResultException(e);
			if (ex != null)
			{
				NotifySegmentKeywordManagerUpdateError(new DataUpdaterException("Update segment keyword manager: cannot add keyword", ex));
				return;
			}
			
			NotifySegmentKeywordManagerUpdated();
		}
		
		/// <summary>
		/// Segment tree delete: request, local removal, freeze, then tells dependent presenters
		/// with a null new prefix.
		/// </summary>
		public override void SegmentKeywordManagerDeleteKeywordTree(Keyword keywordPrefixToDelete)
		{
			if (m_presenterContext == null)	throw new InvalidOperationException("Cannot SegmentKeywordManagerDeleteKeywordTree with null m_presenterContext in KeywordManagerHolder");
		
			EditionContext editionContext = m_presenterContext.EditionContextFactory.CreateSessionEditionContext();
			WebServiceClient client = WebServiceClient.Create();
			client.SegmentKeywordManagerDeleteKeywordTreeCompleted += OnSegmentKeywordManagerDeleteKeywordTreeCompleted;
			client.SegmentKeywordManagerDeleteKeywordTreeAsync(editionContext, keywordPrefixToDelete);
			
			UpdateSegmentKeywordManagerDeleteKeywordTree(keywordPrefixToDelete);
			
			m_presenterContext.FreezeManager.Freeze(FreezeContext.Keywords);

			// Update the Reports and Search WebPresenters who depend on this keyword list
			NotifyKeywordModified(KeywordManagerType.Segment, keywordPrefixToDelete, null);
		}
		
		/// <summary>
		/// Unfreezes and reports the outcome of the segment tree delete.
		/// </summary>
		private void OnSegmentKeywordManagerDeleteKeywordTreeCompleted(object sender, AsyncCompletedEventArgs e)
		{
			m_presenterContext.FreezeManager.Unfreeze(FreezeContext.Keywords);
			
			Exception ex = ErrorHelper.GetWCFClientResultException(e);
			if (ex != null)
			{
				NotifySegmentKeywordManagerUpdateError(new DataUpdaterException("Update segment keyword manager: cannot delete the keyword prefix from all segments", ex));
				return;
			}
			
			NotifySegmentKeywordManagerUpdated();
		}

		/// <summary>
		/// Segment rename follows the same split as the document one: old tree removed now, renamed
		/// entries merged on completion.
		/// </summary>
		public override void SegmentKeywordManagerModifyKeywordPrefix(Keyword oldKeywordPrefix, Keyword newKeywordPrefix)
		{
			if (m_presenterContext == null)	throw new InvalidOperationException("Cannot SegmentKeywordManagerModifyKeywordPrefix with null m_presenterContext in KeywordManagerHolder");
		
			EditionContext editionContext = m_presenterContext.EditionContextFactory.CreateSessionEditionContext();
			WebServiceClient client = WebServiceClient.Create();
			client.SegmentKeywordManagerModifyKeywordPrefixCompleted += OnSegmentKeywordManagerModifyKeywordPrefixCompleted;
			client.SegmentKeywordManagerModifyKeywordPrefixAsync(editionContext, oldKeywordPrefix, newKeywordPrefix);
			
			UpdateSegmentKeywordManagerDeleteKeywordTree(oldKeywordPrefix);
			
			m_presenterContext.FreezeManager.Freeze(FreezeContext.Keywords);
			
			// Update the Reports and Search WebPresenters who depend on this keyword list
			NotifyKeywordModified(KeywordManagerType.Segment, oldKeywordPrefix, newKeywordPrefix);
		}
		
		/// <summary>
		/// Unfreezes, then treats an exception or a null list as an error; otherwise merges the
		/// returned segment entries.
		/// </summary>
		private void OnSegmentKeywordManagerModifyKeywordPrefixCompleted(object sender, AsyncCompletedEventArgs<KeywordManagerRawItem[]> e)
		{
			m_presenterContext.FreezeManager.Unfreeze(FreezeContext.Keywords);
			
			Exception ex = ErrorHelper.GetWCFClientResultException(e);
			if (ex != null)
			{
				NotifySegmentKeywordManagerUpdateError(new DataUpdaterException("Update segment keyword manager: cannot modify the keyword prefix on all segments", ex));
				return;
			}
			if (e.Result == null)
			{
				NotifySegmentKeywordManagerUpdateError(new DataUpdaterException("Update segment keyword manager: SegmentKeywordModifyKeywordPrefixCompleted() : result is null"));
				return;
			}
			
			// Merged before the update notification so listeners see the renamed keywords.
			UpdateSegmentKeywordManagerAddOrModifyKeywordList(e.Result);
			
			NotifySegmentKeywordManagerUpdated();
		}

		/// <summary>
		/// As with documents, nothing is changed locally until the server reports which segment
		/// keywords were deleted.
		/// </summary>
		public override	void SegmentKeywordManagerDeleteUnassignedKeywords(bool alsoRequired)
		{
			if (m_presenterContext == null)	throw new InvalidOperationException("Cannot SegmentKeywordManagerDeleteUnassignedKeywords with null m_presenterContext in KeywordManagerHolder");

			EditionContext editionContext = m_presenterContext.EditionContextFactory.CreateSessionEditionContext();
			WebServiceClient client = WebServiceClient.Create();
			client.SegmentKeywordManagerDeleteUnassignedKeywordsCompleted += OnSegmentKeywordManagerDeleteUnassignedKeywordsCompleted;
			client.SegmentKeywordManagerDeleteUnassignedKeywordsAsync(editionContext, alsoRequired);
			
			m_presenterContext.FreezeManager.Freeze(FreezeContext.Keywords);
		}
		
		/// <summary>
		/// Completion for deleting unassigned segment keywords.
		/// </summary>
		private void OnSegmentKeywordManagerDeleteUnassignedKeywordsCompleted(object sender, AsyncCompletedEventArgs e)
		{
			m_presenterContext.FreezeManager.Unfreeze(FreezeContext.Keywords);
			
			Exception ex = ErrorHelper.GetWCFClientResultException(e);
			if (ex != null)
			{
				NotifySegmentKeywordManagerUpdateError(new DataUpdaterException("Update segment keyword manager: cannot delete keywords not assigned to any segment", ex));
				return;
			}
			
			// Reset runs only on success; on error the local segment manager is left as it was.
			ResetSegmentKeywordManager();
			NotifySegmentKeywordManagerUpdated();
		}
		
		#endregion	// Method for updating segment keyword managers
	}
}
