/*
 * Turns a presenter item into a share link by asking an IShareUrlDataRetriever about the item's
 * content reference and tracking the answer in Status. Setting PresenterItem clears the old link
 * and starts a request. The retriever's two events, subscribed in the constructor, report back,
 * and reports for any reference other than the current item's are dropped.
 */
using System;

using Renmevik.Common;
using Renmevik.DCPSecurity.Base;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;

namespace Renmevik.ViewModel.Publisher
{
    /// <summary>
    /// Asks the share-url retriever for the link of its presenter item's content. Status turns
    /// Ready before ShareCode is raised, so a listener of ShareCode sees the item ready.
    /// </summary>
    public class LocalShareItem : BindableObject, ILocalShareItem
    {
        private ISessionManager m_sessionManager;
        private IShareUrlDataRetriever m_shareUrlRetriever;
        private IPresenterItem m_presenterItem;
        private State m_status;
        private string m_shareCode;

        public LocalShareItem(ISessionManager sessionManager, IShareUrlDataRetriever shareUrlRetriever)
        {
            m_sessionManager = Guard.ArgumentNull("SessionManager", sessionManager);
            m_shareUrlRetriever = Guard.ArgumentNull("ShareUrlRetriever", shareUrlRetriever);
            // Subscribed once here, so every later request reports through these same two
            // handlers.
            m_shareUrlRetriever.ShareUrlRetrieved += OnShareUrlRetrieved;
            m_shareUrlRetriever.ShareUrlRetrievalError += OnShareUrlRetrievalError;
        }

        public IPresenterItem PresenterItem
        {
            get { return m_presenterItem; }
            set
            {
                // No equality check: assigning the same item again clears ShareCode and sends a
                // fresh request.
                m_presenterItem = value;
                // The old link is cleared first, so ShareCode never shows a link belonging to a
                // previous item.
                ShareCode = null;
                // An item without a content reference has nothing to ask for, so it goes to Empty
                // and no request is made.
                if (value == null || value.ContentReference == null)
                {
                    Status = State.Empty;
                    return;
                }

                // Status is set before the request so that a retriever answering synchronously
                // inside RetrieveShareUrl leaves Ready or Error rather than having it overwritten
                // by Content_Retrieving.
                Status = State.Content_Retrieving;
                m_shareUrlRetriever.RetrieveShareUrl(m_sessionManager, value.ContentReference);
            }
        }

        /// <summary>
        /// Only stored; it does not change which link is requested.
        /// </summary>
        public LinkToShare LinkToShare { get; set; }

        public State Status
        {
            get { return m_status; }
            private set
            {
                if (m_status == value)
                    return;
                m_status = value;
                RaisePropertyChanged("Status");
                // CanShare is computed from m_status, so it is raised alongside Status.
                RaisePropertyChanged("CanShare");
            }
        }

        public string ShareCode
        {
            get { return m_shareCode; }
            private set
            {
                if (m_shareCode == value)
                    return;
                m_shareCode = value;
                RaisePropertyChanged("ShareCode");
            }
        }

        public bool CanShare
        {
            get { return m_status == State.Ready; }
        }

        private bool IsCurrent(DCPReference dcpReference)
        {
            // Reads the field once so the null check and the comparison see the same item; the
            // static Equals also handles a null ContentReference.
            var presenterItem = m_presenterItem;
            return presenterItem != null && Equals(presenterItem.ContentReference, dcpReference);
        }

        private void OnShareUrlRetrieved(DCPReference dcpReference, GetSharedUrlResult result)
        {
            // Reports for a superseded item are dropped: after setting item A and then item B, A's
            // reply carries A's reference, fails this check and cannot mark B ready.
            if (!IsCurrent(dcpReference))
                return;

            if (result != null && result.OperationStatus == GetSharedUrlOperationStatusEnum.Ok)
            {
                Status = State.Ready;
                ShareCode = result.SharedUrl;
            }
            else
            {
                // A null result or any status other than Ok ends in Error; ShareCode stays null,
                // as the setter left it.
                Status = State.Error;
            }
        }

        private void OnShareUrlRetrievalError(Exception exception, DCPReference dcpReference)
        {
            // The exception is not kept; only Status records the failure, and only for the current
            // item.
            if (IsCurrent(dcpReference))
            {
                Status = State.Error;
            }
        }
    }
}
