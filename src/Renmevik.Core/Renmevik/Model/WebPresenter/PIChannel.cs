/*
 * Loads a channel's data on demand for a web presenter through asynchronous web-service calls.
 * Most Get* methods return true when their data is already held; otherwise they start one request,
 * guarded by a per-piece flag, and return false. The matching completion handler stores the
 * result, clears the flag and raises NotifyPresenterItemRetrieveCompleted with the affected
 * property names, so callers read the value again after that notice. Name and Thumbnail prefer
 * values set locally and fall back to the fetched basic info. State is derived from the in-flight
 * flags and from which pieces have arrived.
 */
using System.ComponentModel;
using Renmevik.DCPSecurity.Base;
using Renmevik.Library.Base;
using Renmevik.Library.Web;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.Model.WebSession;

namespace Renmevik.Model.WebPresenter
{
    public class PIChannel : PresenterCommon.PIChannel
    {
        #region Data members

        /// <summary>
        /// Locally assigned values; when non-empty they take precedence over the name and thumbnail
        /// in m_channelBasic.
        /// </summary>
        private string m_channelName;
        private string m_logoUrl;

        /// <summary>
        /// In-flight flags, one per request kind: each is set when a request is started and cleared
        /// in its completion handler, so repeated reads do not issue duplicate calls.
        /// </summary>
        private bool m_isAddingHeadline;
        private bool m_isRetrievingChannelBasic;
        private bool m_isRetrievingChannelExtended;
        private bool m_isRetrievingHasPublicReadAccess;        
        private bool m_isRetrievingUserChannelBond;
        private bool m_isRetrievingChannelStatus;
        #endregion

        #region Constructors

        protected internal PIChannel() { }

        protected internal PIChannel(ChannelBasic channelBasic)
            : base(channelBasic)
        {
        }
        #endregion

        #region Derived override properties

        public override string Name
        {
            get
            {
                // An empty string counts as unset, so assigning "" or null brings back the fetched
                // name.
                if (!string.IsNullOrEmpty(m_channelName))
                    return m_channelName;

                // On the first read with no basic info this starts the fetch and returns null;
                // once the completion handler has stored ChannelBasic and notified "Name", a later
                // read returns the fetched name.
                return GetChannelBasic() ? m_channelBasic.Name : null;
            }
            set
            {
                // Skipping equal values avoids raising PropertyChanged for assignments that change
                // nothing.
                if (m_channelName == value)
                    return;

                m_channelName = value;
                RaisePropertyChanged("Name");
            }
        }

        public override string Thumbnail
        {
            get
            {
                if (!string.IsNullOrEmpty(m_logoUrl))
                    return m_logoUrl;

                return GetChannelBasic() ? m_channelBasic.Thumbnail : null;
            }
            set
            {
                if (m_logoUrl == value)
                    return;

                m_logoUrl = value;
                RaisePropertyChanged("Thumbnail");
            }
        }

        public override string WebUrl
        {
            // Built fresh on every read from the current session server and ContentReference, so
            // it follows any change to either.
            get { return new WebLinkBuilder(PresenterContext.SessionManager.Server).BuildUrl(ContentReference); }
        }

        public override PresenterItemStateEnum State
        {
            get
            {
                // Order matters here. A running retrieval reports RetrievingData even while a headline
                // is being added, and only then is UpdatingData considered.
                if (m_isRetrievingChannelBasic || m_isRetrievingChannelExtended || m_isRetrievingUserChannelBond)
                    return PresenterItemStateEnum.RetrievingData;

                // Reached only when no retrieval is running, so a concurrent fetch hides the
                // adding state.
                if (m_isAddingHeadline)
                    return PresenterItemStateEnum.UpdatingData;

                // Basic and extended info are both required before the item is considered more
                // than Incomplete.
                if (m_channelBasic == null || m_channelExtended == null)
                    return PresenterItemStateEnum.Incomplete;

                if (m_userChannelBond == null || m_presenterItems == null)
                    return PresenterItemStateEnum.PartiallyComplete;

                return PresenterItemStateEnum.Complete;
            }
        }

        public override bool IsUpdatingData
        {
            get
            {
                return m_isAddingHeadline;
            }
        }
        #endregion

        #region Derived override methods

        protected override void AddHeadlineDerived(string shareCode)
        {
            var proxy = WebServiceClient.Create();
            proxy.AddChannelHeadlineCompleted += service_AddChannelHeadlineCompleted;
            // Reads m_channelBasic.Id directly, so basic info must already be loaded before a
            // headline is added.
            proxy.AddChannelHeadlineAsync(m_channelBasic.Id, shareCode, PresenterContext.SessionManager.SecurityToken);

            // The flag is set once the call has been issued, and State is raised so listeners move
            // to UpdatingData.
            m_isAddingHeadline = true;
            RaisePropertyChanged("State");
        }

        private void service_AddChannelHeadlineCompleted(object sender, AsyncCompletedEventArgs e)
        {
            var exception = ErrorHelper.ValidateDataServiceWCFClientResult(e);

            // The flag is cleared before notifying, so handlers of the update notice see State as
            // no longer updating, whether or not the call failed.
            m_isAddingHeadline = false;
            RaisePropertyChanged("State");
            NotifyPresenterItemUpdateCompleted(this, exception, "Headline");
        }

        protected override bool GetChannelBasic()
        {
            if (m_channelBasic != null)
                return true;

            // False here means the data may arrive later; the caller should wait for the retrieve
            // notice rather than retry.
            if (m_isRetrievingChannelBasic)
                return false;

            // A PoolId of -1 gives no pool to query, so no request is made and the method keeps
            // returning false.
            if (ContentReference.PoolId == -1)
                return false;

            m_isRetrievingChannelBasic = true;

            // Each request uses a new proxy with its own handler subscription.
            var proxy = WebServiceClient.Create();
            proxy.GetChannelInfoCompleted += service_GetChannelInfoCompleted;
            proxy.GetChannelInfoAsync(ContentReference.PoolId, PresenterContext.SessionManager.SecurityToken);

            return false;
        }

        private void service_GetChannelInfoCompleted(object sender, AsyncCompletedEventArgs<ChannelBasic> e)
        {
            var exception = ErrorHelper.ValidateDataServiceWCFClientResult(e);

            // On failure ChannelBasic is left unchanged, and because the flag is still cleared,
            // the next GetChannelBasic call issues a new request.
            if (exception == null)
                ChannelBasic = e.Result;

            m_isRetrievingChannelBasic = false;
            // Lists the properties that depend on basic info, so bound views can refresh them.
            NotifyPresenterItemRetrieveCompleted(this, exception, new[] { "Id", "Name", "Description", "Thumbnail" });
        }

        protected override bool GetChannelExtended()
        {
            if (m_channelExtended != null)
                return true;

            if (m_isRetrievingChannelExtended)
                return false;

            m_isRetrievingChannelExtended = true;

            var proxy = WebServiceClient.Create();
            proxy.GetChannelExtendedInfoCompleted += service_GetChannelExtendedInfoCompleted;
            proxy.GetChannelExtendedInfoAsync(ContentReference.PoolId, PresenterContext.SessionManager.SecurityToken);

            return false;
        }

        private void service_GetChannelExtendedInfoCompleted(object sender, AsyncCompletedEventArgs<ChannelExtended> e)
        {
            var exception = ErrorHelper.ValidateDataServiceWCFClientResult(e);

            // As with basic info, a failed call leaves the stored value untouched and allows a
            // later retry.
            if (exception == null)
                ChannelExtended = e.Result;

            m_isRetrievingChannelExtended = false;
            NotifyPresenterItemRetrieveCompleted(this, exception, new[]{""});
        }

        protected override bool GetHasPublicReadAccess()
        {
            if (m_hasPublicReadAccess != null)
                return true;

            if (m_isRetrievingHasPublicReadAccess)
                return false;

            m_isRetrievingHasPublicReadAccess = true;

            var proxy = WebServiceClient.Create();
            proxy.HasPublicReadAccessRightsCompleted += service_HasPublicReadAccessRightsCompleted;
            proxy.HasPublicReadAccessRightsAsync(ContentReference, PresenterContext.SessionManager.SecurityToken);

            return false;
        }

        private void service_HasPublicReadAccessRightsCompleted(object sender, AsyncCompletedEventArgs<bool> e)
        {
            var exception = ErrorHelper.ValidateDataServiceWCFClientResult(e);

            // HasPublicReadAccess is stored only on success; m_hasPublicReadAccess stays null
            // otherwise, so GetHasPublicReadAccess will request it again.
            if (exception == null)
                HasPublicReadAccess = e.Result;

            m_isRetrievingHasPublicReadAccess = false;
            NotifyPresenterItemRetrieveCompleted(this, exception, new[] { "HasPublicReadAccess" });
        }

        protected override bool GetUserChannelBond()
        {
            if (m_userChannelBond != null)
                return true;

            if (m_isRetrievingUserChannelBond)
                return false;

            // Marks the bond as being retrieved, which makes State report RetrievingData until the
            // flag is cleared.
            m_isRetrievingUserChannelBond = true;

            return false;
        }

        private void service_GetUserChannelBondCompleted(object sender, AsyncCompletedEventArgs<UserChannelRights> e)
        {
            var exception = ErrorHelper.ValidateDataServiceWCFClientResult(e);

            // On success the rights are stored as UserChannelBond, which moves State past
            // PartiallyComplete once the presenter items are present too.
            if (exception == null)
                UserChannelBond = e.Result;

            m_isRetrievingUserChannelBond = false;
            NotifyPresenterItemRetrieveCompleted(this, exception, new[] { "UserChannelBond" });
        }

        protected override bool GetChannelStatus()
        {
            if (m_channelStatus != null)
                return true;

            if (m_isRetrievingChannelStatus)
                return false;

            m_isRetrievingChannelStatus = true;

            var proxy = WebServiceClient.Create();
            proxy.GetChannelStatusCompleted += service_GetChannelStatusCompleted;
            proxy.GetChannelStatusAsync(ContentReference.PoolId, PresenterContext.SessionManager.SecurityToken);

            return false;
        }

        private void service_GetChannelStatusCompleted(object sender, AsyncCompletedEventArgs<ChannelStatus> e)
        {
            var exception = ErrorHelper.ValidateDataServiceWCFClientResult(e);

            // Unlike the other handlers, a failure here explicitly resets ChannelStatus to null
            // instead of keeping a previous value.
            if (exception == null)
                ChannelStatus = e.Result;
            else
                ChannelStatus = null;

            // Cleared after storing the result, so GetChannelStatus returns true from then on if
            // the call succeeded, and starts a new request if it failed.
            m_isRetrievingChannelStatus = false;
            NotifyPresenterItemRetrieveCompleted(this, exception, new[] { "ChannelStatus" });
        }
        #endregion
    }
}
