/*
 * Adapts the asynchronous web-service client held in m_client to the event-based read and write
 * access interfaces. It covers version and player-settings lookups, access-right and token checks,
 * view counters, favourites, error reporting, mail, and edition calls. Each method that calls
 * m_client follows one shape: attach a lambda to the client's matching Completed event when
 * TryMarkHooked allows it, then start the client call with the same arguments. The lambda
 * re-raises the completion on this adapter's own event with the adapter as sender. Value-returning
 * results are rewrapped as AsyncCompletedEventArgs<T>, while result-less completions pass through
 * unchanged.
 */
using System.ComponentModel;

using Renmevik.Library.Base;
using Renmevik.Library.Web;

namespace Renmevik.Model.WebSession
{
    public partial class WebServiceClientSilverlightAdapter : WebServiceClientAdapterBase, IWebServiceClientReadAccess, IWebServiceClientWriteAccess
    {
        /// <summary>
        /// Reports the channel's VideoPlayerSettings, or the call's error, through
        /// GetVideoPlayerSettingsCompleted.
        /// </summary>
        public override void GetVideoPlayerSettingsAsync(long channelId, string securityToken)
        {
            // The if governs only the subscription statement, not the client call at the end of
            // the method, so the request is sent whatever TryMarkHooked returns. When it returns
            // false, no handler is added here and completion reaches only handlers already
            // attached to m_client. The same parameterless check gates every subscription in this
            // file.
            if (TryMarkHooked())
            m_client.GetVideoPlayerSettingsCompleted += (sender, e) =>
            {
                // The event field is read when the reply arrives, not when the call starts, so a
                // subscriber added in between still gets the result. With no subscriber at that
                // moment, the completion is dropped.
                if (GetVideoPlayerSettingsCompleted != null)
                {
                    // e.Result is read only when Error is null. A failed call instead produces
                    // args built from the exception, so consumers must check Error before using
                    // the result.
                    if (e.Error == null)
                        GetVideoPlayerSettingsCompleted(this, new AsyncCompletedEventArgs<VideoPlayerSettings>(e.Result, e.Cancelled, e.UserState));
                    else
                        GetVideoPlayerSettingsCompleted(this, new AsyncCompletedEventArgs<VideoPlayerSettings>(e.Error, e.Cancelled, e.UserState));
                }
            };
            // The arguments pass through unchanged, and the answer comes later through the handler
            // above, not as a return value.
            m_client.GetVideoPlayerSettingsAsync(channelId, securityToken);

        }
        public override event System.EventHandler<AsyncCompletedEventArgs<VideoPlayerSettings>> GetVideoPlayerSettingsCompleted;

        /// <summary>
        /// Sends no arguments and no security token; the version string comes back through
        /// GetWebServiceVersionCompleted.
        /// </summary>
        public override void GetWebServiceVersionAsync()
        {
            if (TryMarkHooked())
            m_client.GetWebServiceVersionCompleted += (sender, e) =>
            {
                if (GetWebServiceVersionCompleted != null)
                {
                    if (e.Error == null)
                        GetWebServiceVersionCompleted(this, new AsyncCompletedEventArgs<string>(e.Result, e.Cancelled, e.UserState));
                    else
                        GetWebServiceVersionCompleted(this, new AsyncCompletedEventArgs<string>(e.Error, e.Cancelled, e.UserState));
                }
            };
            m_client.GetWebServiceVersionAsync();
        }
        public override event System.EventHandler<AsyncCompletedEventArgs<string>> GetWebServiceVersionCompleted;

        /// <summary>
        /// Mirrors HasReadAccessRightsAsync, including the bool result, and differs only in which
        /// client operation it calls.
        /// </summary>
        public override void HasPublicReadAccessRightsAsync(DCPReference contentReference, string securityToken)
        {
            if (TryMarkHooked())
            m_client.HasPublicReadAccessRightsCompleted += (sender, e) =>
            {
                if (HasPublicReadAccessRightsCompleted != null)
                {
                    if (e.Error == null)
                        HasPublicReadAccessRightsCompleted(this, new AsyncCompletedEventArgs<bool>(e.Result, e.Cancelled, e.UserState));
                    else
                        HasPublicReadAccessRightsCompleted(this, new AsyncCompletedEventArgs<bool>(e.Error, e.Cancelled, e.UserState));
                }
            };
            m_client.HasPublicReadAccessRightsAsync(contentReference, securityToken);
        }
        public override event System.EventHandler<AsyncCompletedEventArgs<bool>> HasPublicReadAccessRightsCompleted;

        public override void HasReadAccessRightsAsync(DCPReference contentReference, string securityToken)
        {
            if (TryMarkHooked())
            m_client.HasReadAccessRightsCompleted += (sender, e) =>
            {
                if (HasReadAccessRightsCompleted != null)
                {
                    if (e.Error == null)
                        HasReadAccessRightsCompleted(this, new AsyncCompletedEventArgs<bool>(e.Result, e.Cancelled, e.UserState));
                    else
                        HasReadAccessRightsCompleted(this, new AsyncCompletedEventArgs<bool>(e.Error, e.Cancelled, e.UserState));
                }
            };
            m_client.HasReadAccessRightsAsync(contentReference, securityToken);
        }
        public override event System.EventHandler<AsyncCompletedEventArgs<bool>> HasReadAccessRightsCompleted;

        /// <summary>
        /// The sharing URL arrives as a plain string and is passed on without any parsing or
        /// checking.
        /// </summary>
        public override void GetLimitedSharingUrlAsync(DCPReference contentReference, string securityToken)
        {
            if (TryMarkHooked())
            m_client.GetLimitedSharingUrlCompleted += (sender, e) =>
            {
                if (GetLimitedSharingUrlCompleted != null)
                {
                    if (e.Error == null)
                        GetLimitedSharingUrlCompleted(this, new AsyncCompletedEventArgs<string>(e.Result, e.Cancelled, e.UserState));
                    else
                        GetLimitedSharingUrlCompleted(this, new AsyncCompletedEventArgs<string>(e.Error, e.Cancelled, e.UserState));
                }
            };
            m_client.GetLimitedSharingUrlAsync(contentReference, securityToken);
        }
        public override event System.EventHandler<AsyncCompletedEventArgs<string>> GetLimitedSharingUrlCompleted;

        /// <summary>
        /// This is a result-less call, so the handler forwards the client's own
        /// AsyncCompletedEventArgs. Subscribers see Error, Cancelled and UserState but no value.
        /// </summary>
        public override void IncrementMatchViewCountAsync(long poolId, long collectionId, long matchId, string securityToken)
        {
            if (TryMarkHooked())
            m_client.IncrementMatchViewCountCompleted += (sender, e) =>
            {
                // Only the sender is replaced with this adapter; e is passed on exactly as the
                // client created it.
                if (IncrementMatchViewCountCompleted != null)
                    IncrementMatchViewCountCompleted(this, e);
            };
            m_client.IncrementMatchViewCountAsync(poolId, collectionId, matchId, securityToken);
        }

        public override event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> IncrementMatchViewCountCompleted;

        /// <summary>
        /// Same result-less forwarding as IncrementMatchViewCountAsync, but keyed by collection,
        /// match and segment ids instead of pool, collection and match.
        /// </summary>
        public override void IncrementSegmentViewCountAsync(long collectionId, long matchId, long segmentId, string securityToken)
        {
            if (TryMarkHooked())
            m_client.IncrementSegmentViewCountCompleted += (sender, e) =>
            {
                if (IncrementSegmentViewCountCompleted != null)
                    IncrementSegmentViewCountCompleted(this, e);
            };
            m_client.IncrementSegmentViewCountAsync(collectionId, matchId, segmentId, securityToken);
        }

        public override event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> IncrementSegmentViewCountCompleted;

        /// <summary>
        /// The bool result answers whether the match identified by channel, collection and match
        /// ids is a favourite, as reported by the client.
        /// </summary>
        public override void IsMatchFavoriteAsync(long channelId, long collectionId, long matchId, string securityToken)
        {
            if (TryMarkHooked())
            m_client.IsMatchFavoriteCompleted += (sender, e) =>
            {
                if (IsMatchFavoriteCompleted != null)
                {
                    if (e.Error == null)
                        IsMatchFavoriteCompleted(this, new AsyncCompletedEventArgs<bool>(e.Result, e.Cancelled, e.UserState));
                    else
                        IsMatchFavoriteCompleted(this, new AsyncCompletedEventArgs<bool>(e.Error, e.Cancelled, e.UserState));
                }
            };
            m_client.IsMatchFavoriteAsync(channelId, collectionId, matchId, securityToken);
        }
        public override event System.EventHandler<AsyncCompletedEventArgs<bool>> IsMatchFavoriteCompleted;

        /// <summary>
        /// Unlike most calls here it takes no security token, only the exception and a log context
        /// string; the outcome comes back as a bool.
        /// </summary>
        public override void ReportErrorOnServerAsync(WPException exception, string logContext)
        {
            if (TryMarkHooked())
            m_client.ReportErrorOnServerCompleted += (sender, e) =>
            {
                if (ReportErrorOnServerCompleted != null)
                {
                    if (e.Error == null)
                        ReportErrorOnServerCompleted(this, new AsyncCompletedEventArgs<bool>(e.Result, e.Cancelled, e.UserState));
                    else
                        ReportErrorOnServerCompleted(this, new AsyncCompletedEventArgs<bool>(e.Error, e.Cancelled, e.UserState));
                }
            };
            m_client.ReportErrorOnServerAsync(exception, logContext);
        }
        public override event System.EventHandler<AsyncCompletedEventArgs<bool>> ReportErrorOnServerCompleted;

        /// <summary>
        /// The token is both the only argument and the thing being checked. A false result arrives
        /// as a normal result, whereas a failed call arrives through Error.
        /// </summary>
        public override void SecurityTokenIsValidAsync(string securityToken)
        {
            if (TryMarkHooked())
            m_client.SecurityTokenIsValidCompleted += (sender, e) =>
            {
                if (SecurityTokenIsValidCompleted != null)
                {
                    if (e.Error == null)
                        SecurityTokenIsValidCompleted(this, new AsyncCompletedEventArgs<bool>(e.Result, e.Cancelled, e.UserState));
                    else
                        SecurityTokenIsValidCompleted(this, new AsyncCompletedEventArgs<bool>(e.Error, e.Cancelled, e.UserState));
                }
            };
            m_client.SecurityTokenIsValidAsync(securityToken);
        }
        public override event System.EventHandler<AsyncCompletedEventArgs<bool>> SecurityTokenIsValidCompleted;

        /// <summary>
        /// Delegates to the full overload with a null userState, so callers of this form cannot
        /// tell concurrent sends apart by state.
        /// </summary>
        public override void SendMailAsync(string from, string to, string subject, string body, bool bcc, bool sendCopyToAuthor)
        {
            SendMailAsync(from, to, subject, body, bcc, sendCopyToAuthor, null);
        }

        /// <summary>
        /// The userState given here goes to the client call, letting a caller match a
        /// SendMailCompleted event to the send that raised it.
        /// </summary>
        public override void SendMailAsync(string from, string to, string subject, string body, bool bcc, bool sendCopyToAuthor, object userState)
        {
            if (TryMarkHooked())
            m_client.SendMailCompleted += (sender, e) =>
            {
                // As with the other result-less calls, the client's args are forwarded untouched
                // apart from the sender.
                if (SendMailCompleted != null)
                        SendMailCompleted(this, e);
            };
            m_client.SendMailAsync(from, to, subject, body, bcc, sendCopyToAuthor, userState);
        }
        public override event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SendMailCompleted;

        /// <summary>
        /// Takes only the content reference and no security token; the bool result is wrapped the
        /// same way as the access-right checks.
        /// </summary>
        public override void ContentExistsInDatabaseAsync(DCPReference contentReference)
        {
            if (TryMarkHooked())
            m_client.ContentExistsInDatabaseCompleted += (sender, e) =>
            {
                if (ContentExistsInDatabaseCompleted != null)
                {
                    if (e.Error == null)
                        ContentExistsInDatabaseCompleted(this, new AsyncCompletedEventArgs<bool>(e.Result, e.Cancelled, e.UserState));
                    else
                        ContentExistsInDatabaseCompleted(this, new AsyncCompletedEventArgs<bool>(e.Error, e.Cancelled, e.UserState));
                }
            };
            m_client.ContentExistsInDatabaseAsync(contentReference);
        }
        public override event System.EventHandler<AsyncCompletedEventArgs<bool>> ContentExistsInDatabaseCompleted;

        /// <summary>
        /// The client's DownloadFileInfo result is rewrapped as
        /// AsyncCompletedEventArgs&lt;DownloadFileInfo&gt;. The media-server filename and the
        /// original filename are passed through in that order.
        /// </summary>
        public override void AddAttachmentAsync(EditionContext editionContext, string filenameOnMediaServer, string originalFilename)
        {
            if (TryMarkHooked())
            m_client.AddAttachmentCompleted += (sender, e) =>
            {
                if (AddAttachmentCompleted != null)
                {
                    if (e.Error == null)
                        AddAttachmentCompleted(this, new AsyncCompletedEventArgs<DownloadFileInfo>(e.Result, e.Cancelled, e.UserState));
                    else
                        AddAttachmentCompleted(this, new AsyncCompletedEventArgs<DownloadFileInfo>(e.Error, e.Cancelled, e.UserState));
                }
            };
            m_client.AddAttachmentAsync(editionContext, filenameOnMediaServer, originalFilename);
        }
        public override event System.EventHandler<AsyncCompletedEventArgs<DownloadFileInfo>> AddAttachmentCompleted;

        /// <summary>
        /// Result-less call, so AddChannelHeadlineCompleted receives the client's args with only
        /// the sender replaced.
        /// </summary>
        public override void AddChannelHeadlineAsync(long channelId, string sharedUrl, string securityToken)
        {
            if (TryMarkHooked())
            m_client.AddChannelHeadlineCompleted += (sender, e) =>
            {
                if (AddChannelHeadlineCompleted != null)
                    AddChannelHeadlineCompleted(this, e);
            };
            m_client.AddChannelHeadlineAsync(channelId, sharedUrl, securityToken);
        }
        public override event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> AddChannelHeadlineCompleted;

        /// <summary>
        /// Passes null as userState to the overload below, so completions started this way carry no
        /// caller-supplied state.
        /// </summary>
        public override void AddDocumentAnnotationAsync(EditionContext editionContext, TextualAnnotation annotation)
        {
            AddDocumentAnnotationAsync(editionContext, annotation, null);
        }

        /// <summary>
        /// The long result from the client is rewrapped as AsyncCompletedEventArgs&lt;long&gt;. The
        /// userState passed to the client call reappears in those args as e.UserState.
        /// </summary>
        public override void AddDocumentAnnotationAsync(EditionContext editionContext, TextualAnnotation annotation, object userState)
        {
            if (TryMarkHooked())
            m_client.AddDocumentAnnotationCompleted += (sender, e) =>
            {
                if (AddDocumentAnnotationCompleted != null)
                {
                    if (e.Error == null)
                        AddDocumentAnnotationCompleted(this, new AsyncCompletedEventArgs<long>(e.Result, e.Cancelled, e.UserState));
                    else
                        AddDocumentAnnotationCompleted(this, new AsyncCompletedEventArgs<long>(e.Error, e.Cancelled, e.UserState));
                }
            };
            // Edition calls take the EditionContext rather than a separate security token, and the
            // annotation object is forwarded as is.
            m_client.AddDocumentAnnotationAsync(editionContext, annotation, userState);
        }
    }
}
