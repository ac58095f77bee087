namespace Renmevik.Common.VersionMgmt {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class SoftwareUpdateServiceClient : System.ServiceModel.ClientBase<ISoftwareUpdateService>, ISoftwareUpdateService {
        
        private System.ServiceModel.ClientBase<ISoftwareUpdateService>.BeginOperationDelegate onBeginGetServiceVersionDelegate;
        
        private System.ServiceModel.ClientBase<ISoftwareUpdateService>.EndOperationDelegate onEndGetServiceVersionDelegate;
        
        private System.Threading.SendOrPostCallback onGetServiceVersionCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ISoftwareUpdateService>.BeginOperationDelegate onBeginGetLatestVersionDelegate;
        
        private System.ServiceModel.ClientBase<ISoftwareUpdateService>.EndOperationDelegate onEndGetLatestVersionDelegate;
        
        private System.Threading.SendOrPostCallback onGetLatestVersionCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ISoftwareUpdateService>.BeginOperationDelegate onBeginGetAvailableVersionsDelegate;
        
        private System.ServiceModel.ClientBase<ISoftwareUpdateService>.EndOperationDelegate onEndGetAvailableVersionsDelegate;
        
        private System.Threading.SendOrPostCallback onGetAvailableVersionsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ISoftwareUpdateService>.BeginOperationDelegate onBeginGetInstallerInfoDelegate;
        
        private System.ServiceModel.ClientBase<ISoftwareUpdateService>.EndOperationDelegate onEndGetInstallerInfoDelegate;
        
        private System.Threading.SendOrPostCallback onGetInstallerInfoCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ISoftwareUpdateService>.BeginOperationDelegate onBeginOpenDelegate;
        
        private System.ServiceModel.ClientBase<ISoftwareUpdateService>.EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ISoftwareUpdateService>.BeginOperationDelegate onBeginCloseDelegate;
        
        private System.ServiceModel.ClientBase<ISoftwareUpdateService>.EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
        public SoftwareUpdateServiceClient() {
        }
        
        public SoftwareUpdateServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public SoftwareUpdateServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SoftwareUpdateServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SoftwareUpdateServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public System.Net.CookieContainer CookieContainer {
            get {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    return httpCookieContainerManager.CookieContainer;
                }
                else {
                    return null;
                }
            }
            set {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    httpCookieContainerManager.CookieContainer = value;
                }
                else {
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an HttpCo" +
                            "okieContainerBindingElement.");
                }
            }
        }
        
        public event System.EventHandler<GetServiceVersionCompletedEventArgs> GetServiceVersionCompleted;
        
        public event System.EventHandler<GetLatestVersionCompletedEventArgs> GetLatestVersionCompleted;
        
        public event System.EventHandler<GetAvailableVersionsCompletedEventArgs> GetAvailableVersionsCompleted;
        
        public event System.EventHandler<GetInstallerInfoCompletedEventArgs> GetInstallerInfoCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ISoftwareUpdateService.BeginGetServiceVersion(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetServiceVersion(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string ISoftwareUpdateService.EndGetServiceVersion(System.IAsyncResult result) {
            return base.Channel.EndGetServiceVersion(result);
        }
        
        private System.IAsyncResult OnBeginGetServiceVersion(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((ISoftwareUpdateService)(this)).BeginGetServiceVersion(callback, asyncState);
        }
        
        private object[] OnEndGetServiceVersion(System.IAsyncResult result) {
            string retVal = ((ISoftwareUpdateService)(this)).EndGetServiceVersion(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetServiceVersionCompleted(object state) {
            if ((this.GetServiceVersionCompleted != null)) {
                System.ServiceModel.ClientBase<ISoftwareUpdateService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ISoftwareUpdateService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetServiceVersionCompleted(this, new GetServiceVersionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetServiceVersionAsync() {
            this.GetServiceVersionAsync(null);
        }
        
        public void GetServiceVersionAsync(object userState) {
            if ((this.onBeginGetServiceVersionDelegate == null)) {
                this.onBeginGetServiceVersionDelegate = new System.ServiceModel.ClientBase<ISoftwareUpdateService>.BeginOperationDelegate(this.OnBeginGetServiceVersion);
            }
            if ((this.onEndGetServiceVersionDelegate == null)) {
                this.onEndGetServiceVersionDelegate = new System.ServiceModel.ClientBase<ISoftwareUpdateService>.EndOperationDelegate(this.OnEndGetServiceVersion);
            }
            if ((this.onGetServiceVersionCompletedDelegate == null)) {
                this.onGetServiceVersionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetServiceVersionCompleted);
            }
            base.InvokeAsync(this.onBeginGetServiceVersionDelegate, null, this.onEndGetServiceVersionDelegate, this.onGetServiceVersionCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ISoftwareUpdateService.BeginGetLatestVersion(Renmevik.RemoteServices.SoftwareUpdateServices.ProductInfo productInfo, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetLatestVersion(productInfo, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Version ISoftwareUpdateService.EndGetLatestVersion(System.IAsyncResult result) {
            return base.Channel.EndGetLatestVersion(result);
        }
        
        private System.IAsyncResult OnBeginGetLatestVersion(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.RemoteServices.SoftwareUpdateServices.ProductInfo productInfo = ((Renmevik.RemoteServices.SoftwareUpdateServices.ProductInfo)(inValues[0]));
            return ((ISoftwareUpdateService)(this)).BeginGetLatestVersion(productInfo, callback, asyncState);
        }
        
        private object[] OnEndGetLatestVersion(System.IAsyncResult result) {
            System.Version retVal = ((ISoftwareUpdateService)(this)).EndGetLatestVersion(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetLatestVersionCompleted(object state) {
            if ((this.GetLatestVersionCompleted != null)) {
                System.ServiceModel.ClientBase<ISoftwareUpdateService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ISoftwareUpdateService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetLatestVersionCompleted(this, new GetLatestVersionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetLatestVersionAsync(Renmevik.RemoteServices.SoftwareUpdateServices.ProductInfo productInfo) {
            this.GetLatestVersionAsync(productInfo, null);
        }
        
        public void GetLatestVersionAsync(Renmevik.RemoteServices.SoftwareUpdateServices.ProductInfo productInfo, object userState) {
            if ((this.onBeginGetLatestVersionDelegate == null)) {
                this.onBeginGetLatestVersionDelegate = new System.ServiceModel.ClientBase<ISoftwareUpdateService>.BeginOperationDelegate(this.OnBeginGetLatestVersion);
            }
            if ((this.onEndGetLatestVersionDelegate == null)) {
                this.onEndGetLatestVersionDelegate = new System.ServiceModel.ClientBase<ISoftwareUpdateService>.EndOperationDelegate(this.OnEndGetLatestVersion);
            }
            if ((this.onGetLatestVersionCompletedDelegate == null)) {
                this.onGetLatestVersionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetLatestVersionCompleted);
            }
            base.InvokeAsync(this.onBeginGetLatestVersionDelegate, new object[] {
                        productInfo}, this.onEndGetLatestVersionDelegate, this.onGetLatestVersionCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ISoftwareUpdateService.BeginGetAvailableVersions(Renmevik.RemoteServices.SoftwareUpdateServices.ProductInfo productInfo, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAvailableVersions(productInfo, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Version[] ISoftwareUpdateService.EndGetAvailableVersions(System.IAsyncResult result) {
            return base.Channel.EndGetAvailableVersions(result);
        }
        
        private System.IAsyncResult OnBeginGetAvailableVersions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.RemoteServices.SoftwareUpdateServices.ProductInfo productInfo = ((Renmevik.RemoteServices.SoftwareUpdateServices.ProductInfo)(inValues[0]));
            return ((ISoftwareUpdateService)(this)).BeginGetAvailableVersions(productInfo, callback, asyncState);
        }
        
        private object[] OnEndGetAvailableVersions(System.IAsyncResult result) {
            System.Version[] retVal = ((ISoftwareUpdateService)(this)).EndGetAvailableVersions(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetAvailableVersionsCompleted(object state) {
            if ((this.GetAvailableVersionsCompleted != null)) {
                System.ServiceModel.ClientBase<ISoftwareUpdateService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ISoftwareUpdateService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAvailableVersionsCompleted(this, new GetAvailableVersionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetAvailableVersionsAsync(Renmevik.RemoteServices.SoftwareUpdateServices.ProductInfo productInfo) {
            this.GetAvailableVersionsAsync(productInfo, null);
        }
        
        public void GetAvailableVersionsAsync(Renmevik.RemoteServices.SoftwareUpdateServices.ProductInfo productInfo, object userState) {
            if ((this.onBeginGetAvailableVersionsDelegate == null)) {
                this.onBeginGetAvailableVersionsDelegate = new System.ServiceModel.ClientBase<ISoftwareUpdateService>.BeginOperationDelegate(this.OnBeginGetAvailableVersions);
            }
            if ((this.onEndGetAvailableVersionsDelegate == null)) {
                this.onEndGetAvailableVersionsDelegate = new System.ServiceModel.ClientBase<ISoftwareUpdateService>.EndOperationDelegate(this.OnEndGetAvailableVersions);
            }
            if ((this.onGetAvailableVersionsCompletedDelegate == null)) {
                this.onGetAvailableVersionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAvailableVersionsCompleted);
            }
            base.InvokeAsync(this.onBeginGetAvailableVersionsDelegate, new object[] {
                        productInfo}, this.onEndGetAvailableVersionsDelegate, this.onGetAvailableVersionsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ISoftwareUpdateService.BeginGetInstallerInfo(Renmevik.RemoteServices.SoftwareUpdateServices.ProductInfo productInfo, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetInstallerInfo(productInfo, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Renmevik.RemoteServices.SoftwareUpdateServices.InstallerInfo ISoftwareUpdateService.EndGetInstallerInfo(System.IAsyncResult result) {
            return base.Channel.EndGetInstallerInfo(result);
        }
        
        private System.IAsyncResult OnBeginGetInstallerInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Renmevik.RemoteServices.SoftwareUpdateServices.ProductInfo productInfo = ((Renmevik.RemoteServices.SoftwareUpdateServices.ProductInfo)(inValues[0]));
            return ((ISoftwareUpdateService)(this)).BeginGetInstallerInfo(productInfo, callback, asyncState);
        }
        
        private object[] OnEndGetInstallerInfo(System.IAsyncResult result) {
            Renmevik.RemoteServices.SoftwareUpdateServices.InstallerInfo retVal = ((ISoftwareUpdateService)(this)).EndGetInstallerInfo(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetInstallerInfoCompleted(object state) {
            if ((this.GetInstallerInfoCompleted != null)) {
                System.ServiceModel.ClientBase<ISoftwareUpdateService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ISoftwareUpdateService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetInstallerInfoCompleted(this, new GetInstallerInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetInstallerInfoAsync(Renmevik.RemoteServices.SoftwareUpdateServices.ProductInfo productInfo) {
            this.GetInstallerInfoAsync(productInfo, null);
        }
        
        public void GetInstallerInfoAsync(Renmevik.RemoteServices.SoftwareUpdateServices.ProductInfo productInfo, object userState) {
            if ((this.onBeginGetInstallerInfoDelegate == null)) {
                this.onBeginGetInstallerInfoDelegate = new System.ServiceModel.ClientBase<ISoftwareUpdateService>.BeginOperationDelegate(this.OnBeginGetInstallerInfo);
            }
            if ((this.onEndGetInstallerInfoDelegate == null)) {
                this.onEndGetInstallerInfoDelegate = new System.ServiceModel.ClientBase<ISoftwareUpdateService>.EndOperationDelegate(this.OnEndGetInstallerInfo);
            }
            if ((this.onGetInstallerInfoCompletedDelegate == null)) {
                this.onGetInstallerInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetInstallerInfoCompleted);
            }
            base.InvokeAsync(this.onBeginGetInstallerInfoDelegate, new object[] {
                        productInfo}, this.onEndGetInstallerInfoDelegate, this.onGetInstallerInfoCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginOpen(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(callback, asyncState);
        }
        
        private object[] OnEndOpen(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndOpen(result);
            return null;
        }
        
        private void OnOpenCompleted(object state) {
            if ((this.OpenCompleted != null)) {
                System.ServiceModel.ClientBase<ISoftwareUpdateService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ISoftwareUpdateService>.InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new System.ServiceModel.ClientBase<ISoftwareUpdateService>.BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new System.ServiceModel.ClientBase<ISoftwareUpdateService>.EndOperationDelegate(this.OnEndOpen);
            }
            if ((this.onOpenCompletedDelegate == null)) {
                this.onOpenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnOpenCompleted);
            }
            base.InvokeAsync(this.onBeginOpenDelegate, null, this.onEndOpenDelegate, this.onOpenCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginClose(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginClose(callback, asyncState);
        }
        
        private object[] OnEndClose(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndClose(result);
            return null;
        }
        
        private void OnCloseCompleted(object state) {
            if ((this.CloseCompleted != null)) {
                System.ServiceModel.ClientBase<ISoftwareUpdateService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ISoftwareUpdateService>.InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new System.ServiceModel.ClientBase<ISoftwareUpdateService>.BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new System.ServiceModel.ClientBase<ISoftwareUpdateService>.EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        protected override ISoftwareUpdateService CreateChannel() {
            return new SoftwareUpdateServiceClientChannel(this);
        }
        
        private class SoftwareUpdateServiceClientChannel : System.ServiceModel.ClientBase<ISoftwareUpdateService>.ChannelBase<ISoftwareUpdateService>, ISoftwareUpdateService {
            
            public SoftwareUpdateServiceClientChannel(System.ServiceModel.ClientBase<ISoftwareUpdateService> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginGetServiceVersion(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetServiceVersion", _args, callback, asyncState);
                return _result;
            }
            
            public string EndGetServiceVersion(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("GetServiceVersion", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetLatestVersion(Renmevik.RemoteServices.SoftwareUpdateServices.ProductInfo productInfo, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = productInfo;
                System.IAsyncResult _result = base.BeginInvoke("GetLatestVersion", _args, callback, asyncState);
                return _result;
            }
            
            public System.Version EndGetLatestVersion(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Version _result = ((System.Version)(base.EndInvoke("GetLatestVersion", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetAvailableVersions(Renmevik.RemoteServices.SoftwareUpdateServices.ProductInfo productInfo, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = productInfo;
                System.IAsyncResult _result = base.BeginInvoke("GetAvailableVersions", _args, callback, asyncState);
                return _result;
            }
            
            public System.Version[] EndGetAvailableVersions(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Version[] _result = ((System.Version[])(base.EndInvoke("GetAvailableVersions", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetInstallerInfo(Renmevik.RemoteServices.SoftwareUpdateServices.ProductInfo productInfo, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = productInfo;
                System.IAsyncResult _result = base.BeginInvoke("GetInstallerInfo", _args, callback, asyncState);
                return _result;
            }
            
            public Renmevik.RemoteServices.SoftwareUpdateServices.InstallerInfo EndGetInstallerInfo(System.IAsyncResult result) {
                object[] _args = new object[0];
                Renmevik.RemoteServices.SoftwareUpdateServices.InstallerInfo _result = ((Renmevik.RemoteServices.SoftwareUpdateServices.InstallerInfo)(base.EndInvoke("GetInstallerInfo", _args, result)));
                return _result;
            }
        }
    }
}
