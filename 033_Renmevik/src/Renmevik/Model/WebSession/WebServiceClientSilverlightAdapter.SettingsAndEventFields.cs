using System;
using Renmevik.DCPSecurity.Base;
using Renmevik.Library.Base;
using Renmevik.Library.Web;
using KeywordListWithId = Renmevik.Library.Web.KeywordListWithId;

namespace Renmevik.Model.WebSession
{
    /// <summary>
    /// What the other parts of the adapter use and no part declared: the service address settings,
    /// the backing fields of the events of part 4, and the AddDocumentAnnotationCompleted event
    /// part 5 raises.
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

        private EventHandler<AsyncCompletedEventArgs<SceneExtended>> sf;
        private EventHandler<AsyncCompletedEventArgs<SceneBasic[]>> sg;
        private EventHandler<AsyncCompletedEventArgs<SegmentExtended>> sh;
        private EventHandler<AsyncCompletedEventArgs<SegmentExtended[]>> si;
        private EventHandler<AsyncCompletedEventArgs<KeywordListWithId[]>> sj;
        private EventHandler<AsyncCompletedEventArgs<SegmentBasic[]>> sk;
        private EventHandler<AsyncCompletedEventArgs<long[]>> sl;
        private EventHandler<AsyncCompletedEventArgs<CollectionBasic[]>> sm;
        private EventHandler<AsyncCompletedEventArgs<UploadParams>> sn;
        private EventHandler<AsyncCompletedEventArgs<UserChannelRights>> so;
        private EventHandler<AsyncCompletedEventArgs<UserCollectionRights>> sp;
        private EventHandler<AsyncCompletedEventArgs<UserInfo>> sq;

        public override event EventHandler<AsyncCompletedEventArgs<long>> AddDocumentAnnotationCompleted;
    }
}
