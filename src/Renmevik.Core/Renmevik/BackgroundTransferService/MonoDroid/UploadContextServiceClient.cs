namespace Renmevik.BackgroundTransferService.MonoDroid
{
    using System.Diagnostics;
    using System.ServiceModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class UploadContextServiceClient : System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadContextService>, Renmevik.BackgroundTransferService.MonoDroid.IUploadContextService {
        
        private System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadContextService>.BeginOperationDelegate onBeginCreateUploadContextDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadContextService>.EndOperationDelegate onEndCreateUploadContextDelegate;
        
        private System.Threading.SendOrPostCallback onCreateUploadContextCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadContextService>.BeginOperationDelegate onBeginAbortUploadContextDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadContextService>.EndOperationDelegate onEndAbortUploadContextDelegate;
        
        private System.Threading.SendOrPostCallback onAbortUploadContextCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadContextService>.BeginOperationDelegate onBeginEndUploadContextDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadContextService>.EndOperationDelegate onEndEndUploadContextDelegate;
        
        private System.Threading.SendOrPostCallback onEndUploadContextCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadContextService>.BeginOperationDelegate onBeginOpenDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadContextService>.EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadContextService>.BeginOperationDelegate onBeginCloseDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadContextService>.EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
        public UploadContextServiceClient() {
        }
        
        public UploadContextServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public UploadContextServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public UploadContextServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public UploadContextServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public System.Net.CookieContainer CookieContainer
        {
            get
            {
                var httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if (httpCookieContainerManager != null)
                    return httpCookieContainerManager.CookieContainer;
                else
                    return null;
            }
            set
            {
                var httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if (httpCookieContainerManager != null)
                    httpCookieContainerManager.CookieContainer = value;
                else
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an HttpCookieContainerBindingElement.");
            }
        }
        
        public event System.EventHandler<Renmevik.BackgroundTransferService.MonoDroid.CreateUploadContextCompletedEventArgs> CreateUploadContextCompleted;
        
        public event System.EventHandler<Renmevik.BackgroundTransferService.MonoDroid.AbortUploadContextCompletedEventArgs> AbortUploadContextCompleted;
        
        public event System.EventHandler<Renmevik.BackgroundTransferService.MonoDroid.EndUploadContextCompletedEventArgs> EndUploadContextCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Renmevik.BackgroundTransferService.MonoDroid.IUploadContextService.BeginCreateUploadContext(string credential, string securityMagic, string uploadRequest, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateUploadContext(credential, securityMagic, uploadRequest, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string Renmevik.BackgroundTransferService.MonoDroid.IUploadContextService.EndCreateUploadContext(System.IAsyncResult result) {
            return base.Channel.EndCreateUploadContext(result);
        }
        
        private System.IAsyncResult OnBeginCreateUploadContext(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string credential = ((string)(inValues[0]));
            string securityMagic = ((string)(inValues[1]));
            string uploadRequest = ((string)(inValues[2]));
            return ((Renmevik.BackgroundTransferService.MonoDroid.IUploadContextService)(this)).BeginCreateUploadContext(credential, securityMagic, uploadRequest, callback, asyncState);
        }
        
        private object[] OnEndCreateUploadContext(System.IAsyncResult result) {
            string retVal = ((Renmevik.BackgroundTransferService.MonoDroid.IUploadContextService)(this)).EndCreateUploadContext(result);
            return new object[] {
                    retVal};
        }
        
        private void OnCreateUploadContextCompleted(object state) {
            if ((this.CreateUploadContextCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadContextService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadContextService>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateUploadContextCompleted(this, new Renmevik.BackgroundTransferService.MonoDroid.CreateUploadContextCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CreateUploadContextAsync(string credential, string securityMagic, string uploadRequest) {
            this.CreateUploadContextAsync(credential, securityMagic, uploadRequest, null);
        }
        
        public void CreateUploadContextAsync(string credential, string securityMagic, string uploadRequest, object userState) {
            if ((this.onBeginCreateUploadContextDelegate == null)) {
                this.onBeginCreateUploadContextDelegate = new System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadContextService>.BeginOperationDelegate(this.OnBeginCreateUploadContext);
            }
            if ((this.onEndCreateUploadContextDelegate == null)) {
                this.onEndCreateUploadContextDelegate = new System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadContextService>.EndOperationDelegate(this.OnEndCreateUploadContext);
            }
            if ((this.onCreateUploadContextCompletedDelegate == null)) {
                this.onCreateUploadContextCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateUploadContextCompleted);
            }
            base.InvokeAsync(this.onBeginCreateUploadContextDelegate, new object[] {
                        credential,
                        securityMagic,
                        uploadRequest}, this.onEndCreateUploadContextDelegate, this.onCreateUploadContextCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Renmevik.BackgroundTransferService.MonoDroid.IUploadContextService.BeginAbortUploadContext(System.Guid securityToken, string abortOrEndUploadContextRequest, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAbortUploadContext(securityToken, abortOrEndUploadContextRequest, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string Renmevik.BackgroundTransferService.MonoDroid.IUploadContextService.EndAbortUploadContext(System.IAsyncResult result) {
            return base.Channel.EndAbortUploadContext(result);
        }
        
        private System.IAsyncResult OnBeginAbortUploadContext(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid securityToken = ((System.Guid)(inValues[0]));
            string abortOrEndUploadContextRequest = ((string)(inValues[1]));
            return ((Renmevik.BackgroundTransferService.MonoDroid.IUploadContextService)(this)).BeginAbortUploadContext(securityToken, abortOrEndUploadContextRequest, callback, asyncState);
        }
        
        private object[] OnEndAbortUploadContext(System.IAsyncResult result) {
            string retVal = ((Renmevik.BackgroundTransferService.MonoDroid.IUploadContextService)(this)).EndAbortUploadContext(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAbortUploadContextCompleted(object state) {
            if ((this.AbortUploadContextCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadContextService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadContextService>.InvokeAsyncCompletedEventArgs)(state));
                this.AbortUploadContextCompleted(this, new Renmevik.BackgroundTransferService.MonoDroid.AbortUploadContextCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AbortUploadContextAsync(System.Guid securityToken, string abortOrEndUploadContextRequest) {
            this.AbortUploadContextAsync(securityToken, abortOrEndUploadContextRequest, null);
        }
        
        public void AbortUploadContextAsync(System.Guid securityToken, string abortOrEndUploadContextRequest, object userState) {
            if ((this.onBeginAbortUploadContextDelegate == null)) {
                this.onBeginAbortUploadContextDelegate = new System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadContextService>.BeginOperationDelegate(this.OnBeginAbortUploadContext);
            }
            if ((this.onEndAbortUploadContextDelegate == null)) {
                this.onEndAbortUploadContextDelegate = new System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadContextService>.EndOperationDelegate(this.OnEndAbortUploadContext);
            }
            if ((this.onAbortUploadContextCompletedDelegate == null)) {
                this.onAbortUploadContextCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAbortUploadContextCompleted);
            }
            base.InvokeAsync(this.onBeginAbortUploadContextDelegate, new object[] {
                        securityToken,
                        abortOrEndUploadContextRequest}, this.onEndAbortUploadContextDelegate, this.onAbortUploadContextCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Renmevik.BackgroundTransferService.MonoDroid.IUploadContextService.BeginEndUploadContext(System.Guid securityToken, string abortOrEndUploadContextRequest, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEndUploadContext(securityToken, abortOrEndUploadContextRequest, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string Renmevik.BackgroundTransferService.MonoDroid.IUploadContextService.EndEndUploadContext(System.IAsyncResult result) {
            return base.Channel.EndEndUploadContext(result);
        }
        
        private System.IAsyncResult OnBeginEndUploadContext(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid securityToken = ((System.Guid)(inValues[0]));
            string abortOrEndUploadContextRequest = ((string)(inValues[1]));
            return ((Renmevik.BackgroundTransferService.MonoDroid.IUploadContextService)(this)).BeginEndUploadContext(securityToken, abortOrEndUploadContextRequest, callback, asyncState);
        }
        
        private object[] OnEndEndUploadContext(System.IAsyncResult result) {
            string retVal = ((Renmevik.BackgroundTransferService.MonoDroid.IUploadContextService)(this)).EndEndUploadContext(result);
            return new object[] {
                    retVal};
        }
        
        private void OnEndUploadContextCompleted(object state) {
            if ((this.EndUploadContextCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadContextService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadContextService>.InvokeAsyncCompletedEventArgs)(state));
                this.EndUploadContextCompleted(this, new Renmevik.BackgroundTransferService.MonoDroid.EndUploadContextCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void EndUploadContextAsync(System.Guid securityToken, string abortOrEndUploadContextRequest) {
            this.EndUploadContextAsync(securityToken, abortOrEndUploadContextRequest, null);
        }
        
        public void EndUploadContextAsync(System.Guid securityToken, string abortOrEndUploadContextRequest, object userState) {
            if ((this.onBeginEndUploadContextDelegate == null)) {
                this.onBeginEndUploadContextDelegate = new System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadContextService>.BeginOperationDelegate(this.OnBeginEndUploadContext);
            }
            if ((this.onEndEndUploadContextDelegate == null)) {
                this.onEndEndUploadContextDelegate = new System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadContextService>.EndOperationDelegate(this.OnEndEndUploadContext);
            }
            if ((this.onEndUploadContextCompletedDelegate == null)) {
                this.onEndUploadContextCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEndUploadContextCompleted);
            }
            base.InvokeAsync(this.onBeginEndUploadContextDelegate, new object[] {
                        securityToken,
                        abortOrEndUploadContextRequest}, this.onEndEndUploadContextDelegate, this.onEndUploadContextCompletedDelegate, userState);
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
                System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadContextService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadContextService>.InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadContextService>.BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadContextService>.EndOperationDelegate(this.OnEndOpen);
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
                System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadContextService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadContextService>.InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadContextService>.BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadContextService>.EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        protected override Renmevik.BackgroundTransferService.MonoDroid.IUploadContextService CreateChannel() {
            return new UploadContextServiceClientChannel(this);
        }
        
        private class UploadContextServiceClientChannel : System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadContextService>.ChannelBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadContextService>, Renmevik.BackgroundTransferService.MonoDroid.IUploadContextService {
            
            public UploadContextServiceClientChannel(System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadContextService> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginCreateUploadContext(string credential, string securityMagic, string uploadRequest, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = credential;
                _args[1] = securityMagic;
                _args[2] = uploadRequest;
                System.IAsyncResult _result = base.BeginInvoke("CreateUploadContext", _args, callback, asyncState);
                return _result;
            }
            
            public string EndCreateUploadContext(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("CreateUploadContext", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginAbortUploadContext(System.Guid securityToken, string abortOrEndUploadContextRequest, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = securityToken;
                _args[1] = abortOrEndUploadContextRequest;
                System.IAsyncResult _result = base.BeginInvoke("AbortUploadContext", _args, callback, asyncState);
                return _result;
            }
            
            public string EndAbortUploadContext(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("AbortUploadContext", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginEndUploadContext(System.Guid securityToken, string abortOrEndUploadContextRequest, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = securityToken;
                _args[1] = abortOrEndUploadContextRequest;
                System.IAsyncResult _result = base.BeginInvoke("EndUploadContext", _args, callback, asyncState);
                return _result;
            }
            
            public string EndEndUploadContext(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("EndUploadContext", _args, result)));
                return _result;
            }
        }
    }
}
