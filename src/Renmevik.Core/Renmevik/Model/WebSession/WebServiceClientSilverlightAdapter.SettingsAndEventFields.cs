using System;
using Renmevik.DCPSecurity.Base;
using Renmevik.Library.Base;
using Renmevik.Library.Web;
using KeywordListWithId = Renmevik.Library.Web.KeywordListWithId;

namespace Renmevik.Model.WebSession
{
    /// <summary>
    /// What the other parts of the adapter use and no part declared: the service address settings,
    /// the backing fields of the events of the SceneSegmentAndUserReads part, and the
    /// AddDocumentAnnotationCompleted event the AccessRightsAndEditionCalls part raises.
    /// </summary>
    public partial class WebServiceClientSilverlightAdapter
    {
        /// <summary>
        /// No default: ServerBaseUrl is set before the first adapter is built.
        /// </summary>
        private static string g_serverBaseUrl;

        /// <summary>
        /// The service's path under the base URL: the name of its contract.
        /// </summary>
        private static readonly string g_serviceName = "WebPlayerDataServiceWCF";

        /// <summary>
        /// The interface version of the web-player service this client speaks (the one the
        /// facade's adapter reports too).
        /// </summary>
        private static readonly string g_interfaceVersion = "2.0.0.0";

        private EventHandler<AsyncCompletedEventArgs<SceneExtended>> m_getSceneExtendedInfoCompleted;
        private EventHandler<AsyncCompletedEventArgs<SceneBasic[]>> m_getSceneInfoListCompleted;
        private EventHandler<AsyncCompletedEventArgs<SegmentExtended>> m_getSegmentExtendedInfoCompleted;
        private EventHandler<AsyncCompletedEventArgs<SegmentExtended[]>> m_getSegmentExtendedInfoListCompleted;
        private EventHandler<AsyncCompletedEventArgs<KeywordListWithId[]>> m_getSegmentKeywordListWithIdListCompleted;
        private EventHandler<AsyncCompletedEventArgs<SegmentBasic[]>> m_getSegmentInfoListCompleted;
        private EventHandler<AsyncCompletedEventArgs<long[]>> m_getSourceCollectionIdListCompleted;
        private EventHandler<AsyncCompletedEventArgs<CollectionBasic[]>> m_getSourceCollectionListCompleted;
        private EventHandler<AsyncCompletedEventArgs<UploadParams>> m_getUploadParamsCompleted;
        private EventHandler<AsyncCompletedEventArgs<UserChannelRights>> m_getUserChannelBondCompleted;
        private EventHandler<AsyncCompletedEventArgs<UserCollectionRights>> m_getUserCollectionBondCompleted;
        private EventHandler<AsyncCompletedEventArgs<UserInfo>> m_getUserInfoCompleted;

        public override event EventHandler<AsyncCompletedEventArgs<long>> AddDocumentAnnotationCompleted;
    }
}
