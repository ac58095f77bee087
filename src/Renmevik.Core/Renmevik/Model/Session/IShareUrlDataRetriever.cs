using System;
using Renmevik.Library.Base;

namespace Renmevik.Model.Session;

/// <summary>
/// Retrieve a share Url from a renmevik content reference
/// </summary>
public interface IShareUrlDataRetriever
{
    /// <summary>
    /// Retrieve a share url
    /// </summary>
    /// <param name="sessionManager">Current session manager</param>
    /// <param name="dcpReference">DCPReference to share</param>
    void RetrieveShareUrl(ISessionManager sessionManager, DCPReference dcpReference);

    #region Events

    /// <summary>
    /// Share url retrived
    /// </summary>
    event ShareUrlRetrievedHandler ShareUrlRetrieved;

    /// <summary>
    /// Error during share url retriveing
    /// </summary>
    event ShareUrlRetrievalErrorHandler ShareUrlRetrievalError;

    #endregion Events
}

/// <summary>
/// The reference is passed back with the error so a caller with several requests in flight can tell
/// which share failed.
/// </summary>
public delegate void ShareUrlRetrievalErrorHandler(Exception exception, DCPReference dcpReference);

/// <summary>
/// The reference is echoed back so the result can be matched to its request, since retrieval
/// completes through this event and not as a return value.
/// </summary>
public delegate void ShareUrlRetrievedHandler(DCPReference dcpReference, Renmevik.DCPSecurity.Base.GetSharedUrlResult result);
