/*
 * Downloads a document body from the web service and passes the serialized text to a derived
 * class. DoWorkInternal opens the service client once, starts the asynchronous
 * GetDocumentFromCollection call, blocks until the completion handler acknowledges it, then calls
 * ProcessSerializedDocument. The handler and the waiting worker share m_serializedDocumentBody and
 * Error. Clear detaches the handler and drops the client.
 */
using System;
using System.ComponentModel;
using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Component.ReporterLib;
using Renmevik.Library.Publishing.Resources;
using Renmevik.Model.Session;
using Renmevik.Model.WebSession;
using Renmevik.Publishing.MediaConversionService;
using Renmevik.Library.Web;

namespace Renmevik.Library.Publishing
{
   public abstract class DocumentBodyDownloaderBase : PublishingJobImp
  {
    public string SourceUrl
    {
      get
      {
        // Setting Path to null strips the service path, so the presenter link is built only from
        // the scheme, host and port of the server base URL.
        var uriBuilder = new UriBuilder(WebServiceClient.ServerBaseUrl);
        uriBuilder.Path = null;
        var webLinkBuilder = new WebLinkBuilder(uriBuilder.Uri.OriginalString);
        return webLinkBuilder.BuildPresenterUrl(m_srcReference);
      }
    }

    public DocumentBodyDownloaderBase(DCPReference srcReference, ISessionManager sessionManager) : base()
    {
      m_srcReference = srcReference;
      m_sessionManager = sessionManager;
      State = BackgroundWorkerState.WIP;
      Name = LibraryPublishingStrings.IDS_JOBNAME_BODYDOWNLOAD;
      Description = Name;
    }

    public override double Progress
    {
      get
      {
        // Progress has no intermediate values: 0 while WIP, and 1 for any other state, a failed
        // one included.
        if (State == BackgroundWorkerState.WIP)
          return 0.0;
        else
          return 1.0;
      }
    }

    public override void Clear(bool nuke)
    {
      base.Clear(nuke);
      CloseService();
    }

    protected override void DoWorkInternal()
    {
      OpenService();
      // There is no way for us to check that the upload has completed on the web server side, we are going to assume that it has.
      ResetAsyncCallResponse();
      // The call returns at once; its result arrives in OnGetDocumentFromCollectionCompleted,
      // which OpenService attached.
      m_cbsService.GetDocumentFromCollectionAsync(m_srcReference.CollectionId, m_srcReference.MatchId, m_sessionManager.SecurityToken);

      // Blocks until the completion handler calls AcknowledgeAsyncCallResponse, which each of its
      // three branches does.
      WaitAsyncCallResponse(true);

      // On success this is the text the handler stored; on failure Error is set, and the field
      // keeps whatever it held before, which is null on a first run.
      ProcessSerializedDocument(m_serializedDocumentBody);
    }

    protected abstract void ProcessSerializedDocument(string serializedDocument);

    private void OnGetDocumentFromCollectionCompleted(object sender, AsyncCompletedEventArgs<string> e)
    {
      var result = ErrorHelper.GetWCFClientResultException(e);

      // Success needs both no WCF error and a non-empty body. An error takes precedence, and an
      // empty body with no error becomes its own exception.
      if(result == null && !string.IsNullOrEmpty(e.Result))
      {
        m_serializedDocumentBody = e.Result;
        AcknowledgeAsyncCallResponse();
      }
      else if(result != null)
      {
        LogHelper.LogException(Logger ,"DocumentBodyDownloader job has failed.", result);
        Error = result;
        AcknowledgeAsyncCallResponse();
      }
      else if(string.IsNullOrEmpty(e.Result))
      {
        var error = new Exception("DocumentBodyDownloader job has failed. Returned serialized document is empty or null");
        LogHelper.LogException(Logger, "DocumentBodyUploader job has failed.", error);
        Error = error;
        AcknowledgeAsyncCallResponse();
      }
    }

    private void OpenService()
    {
      // The null check stops the handler from being attached twice when the job runs again.
      if (m_cbsService == null)
      {
        m_cbsService = WebServiceClient.Create();
        m_cbsService.GetDocumentFromCollectionCompleted += OnGetDocumentFromCollectionCompleted;
      }
    }

    private void CloseService()
    {
      if (m_cbsService != null)
      {
        m_cbsService.GetDocumentFromCollectionCompleted -= OnGetDocumentFromCollectionCompleted;
        m_cbsService = null;
      }
    }

    private DCPReference m_srcReference;
    private WebServiceClient m_cbsService;
    private ISessionManager m_sessionManager;

    private string m_serializedDocumentBody = null;
    }
}
