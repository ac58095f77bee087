/*
 * These are the completion arguments for four asynchronous update-service calls. Each class stores
 * the results array its constructor receives and exposes the first element, cast to that call's
 * return type, as Result.
 */
namespace Renmevik.Common.VersionMgmt
{
    // The completion arguments of SoftwareUpdateServiceClient's XCompleted events.

    public partial class GetAvailableVersionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        /// <summary>
        /// The constructor keeps results as given. An empty or null array is only noticed when
        /// Result reads index 0 and throws.
        /// </summary>
        public GetAvailableVersionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// RaiseExceptionIfNecessary runs before the cast, so reading Result after a failed or
        /// cancelled call throws instead of returning a value. Handlers should check Error and
        /// Cancelled first.
        /// </summary>
        public System.Version[] Result { get { base.RaiseExceptionIfNecessary(); return ((System.Version[])(this.results[0])); } }
    }

    public partial class GetInstallerInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetInstallerInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public Renmevik.RemoteServices.SoftwareUpdateServices.InstallerInfo Result { get { base.RaiseExceptionIfNecessary(); return ((Renmevik.RemoteServices.SoftwareUpdateServices.InstallerInfo)(this.results[0])); } }
    }

    public partial class GetLatestVersionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetLatestVersionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// A null first element comes back as a null Version, since casting null to a class
        /// succeeds.
        /// </summary>
        public System.Version Result { get { base.RaiseExceptionIfNecessary(); return ((System.Version)(this.results[0])); } }
    }

    public partial class GetServiceVersionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetServiceVersionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string Result { get { base.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }
}
