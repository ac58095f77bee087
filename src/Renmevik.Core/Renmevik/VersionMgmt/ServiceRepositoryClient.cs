namespace Renmevik.VersionMgmt {
    using System;
    
    
    /// <summary>
    /// Proxy of the service repository service (the global IServiceRepository contract; not the
    /// application-side Renmevik.VersionMgmt.IServiceRepository), as ServiceRepositoryManager uses it.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ServiceRepositoryClient : System.ServiceModel.ClientBase<global::IServiceRepository> {
        
        private BeginOperationDelegate onBeginGetServiceEndPointAddressesDelegate;
        
        private EndOperationDelegate onEndGetServiceEndPointAddressesDelegate;
        
        private System.Threading.SendOrPostCallback onGetServiceEndPointAddressesCompletedDelegate;
        
        public ServiceRepositoryClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public event System.EventHandler<GetServiceEndPointAddressesCompletedEventArgs> GetServiceEndPointAddressesCompleted;
        
        private System.IAsyncResult OnBeginGetServiceEndPointAddresses(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string bindingName = ((string)(inValues[0]));
            Renmevik.RemoteServices.SoftwareUpdateServices.ProductInfo productInfo = ((Renmevik.RemoteServices.SoftwareUpdateServices.ProductInfo)(inValues[1]));
            return base.Channel.BeginGetServiceEndPointAddresses(bindingName, productInfo, callback, asyncState);
        }
        
        private object[] OnEndGetServiceEndPointAddresses(System.IAsyncResult result) {
            string[] retVal = base.Channel.EndGetServiceEndPointAddresses(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetServiceEndPointAddressesCompleted(object state) {
            if ((this.GetServiceEndPointAddressesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetServiceEndPointAddressesCompleted(this, new GetServiceEndPointAddressesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetServiceEndPointAddressesAsync(string bindingName, Renmevik.RemoteServices.SoftwareUpdateServices.ProductInfo productInfo, object userState) {
            if ((this.onBeginGetServiceEndPointAddressesDelegate == null)) {
                this.onBeginGetServiceEndPointAddressesDelegate = new BeginOperationDelegate(this.OnBeginGetServiceEndPointAddresses);
            }
            if ((this.onEndGetServiceEndPointAddressesDelegate == null)) {
                this.onEndGetServiceEndPointAddressesDelegate = new EndOperationDelegate(this.OnEndGetServiceEndPointAddresses);
            }
            if ((this.onGetServiceEndPointAddressesCompletedDelegate == null)) {
                this.onGetServiceEndPointAddressesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetServiceEndPointAddressesCompleted);
            }
            base.InvokeAsync(this.onBeginGetServiceEndPointAddressesDelegate, new object[] {
                        bindingName,
                        productInfo}, this.onEndGetServiceEndPointAddressesDelegate, this.onGetServiceEndPointAddressesCompletedDelegate, userState);
        }
    }
    
    public partial class GetServiceEndPointAddressesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        public GetServiceEndPointAddressesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string[] Result { get { base.RaiseExceptionIfNecessary(); return ((string[])(this.results[0])); } }
    }
}
