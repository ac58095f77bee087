// The generated async proxy of IUploadFileService (UploadServices.cs), in the form of
// UploadContextServiceClient beside it; UploadFileServiceClientAdapter calls it.
namespace Renmevik.BackgroundTransferService.MonoDroid
{
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class UploadFileServiceClient : System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadFileService>, Renmevik.BackgroundTransferService.MonoDroid.IUploadFileService {
        
        private System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadFileService>.BeginOperationDelegate onBeginStartFileUploadDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadFileService>.EndOperationDelegate onEndStartFileUploadDelegate;
        
        private System.Threading.SendOrPostCallback onStartFileUploadCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadFileService>.BeginOperationDelegate onBeginUploadFileDataPacketDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadFileService>.EndOperationDelegate onEndUploadFileDataPacketDelegate;
        
        private System.Threading.SendOrPostCallback onUploadFileDataPacketCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadFileService>.BeginOperationDelegate onBeginEndFileUploadDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadFileService>.EndOperationDelegate onEndEndFileUploadDelegate;
        
        private System.Threading.SendOrPostCallback onEndFileUploadCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadFileService>.BeginOperationDelegate onBeginAbortFileUploadDelegate;
        
        private System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadFileService>.EndOperationDelegate onEndAbortFileUploadDelegate;
        
        private System.Threading.SendOrPostCallback onAbortFileUploadCompletedDelegate;
        
        public UploadFileServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public event System.EventHandler<Renmevik.BackgroundTransferService.MonoDroid.StartFileUploadCompletedEventArgs> StartFileUploadCompleted;
        
        public event System.EventHandler<Renmevik.BackgroundTransferService.MonoDroid.UploadFileDataPacketCompletedEventArgs> UploadFileDataPacketCompleted;
        
        public event System.EventHandler<Renmevik.BackgroundTransferService.MonoDroid.EndFileUploadCompletedEventArgs> EndFileUploadCompleted;
        
        public event System.EventHandler<Renmevik.BackgroundTransferService.MonoDroid.AbortFileUploadCompletedEventArgs> AbortFileUploadCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Renmevik.BackgroundTransferService.MonoDroid.IUploadFileService.BeginStartFileUpload(System.Guid uploadSecurityToken, string fileUploadRequest, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginStartFileUpload(uploadSecurityToken, fileUploadRequest, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string Renmevik.BackgroundTransferService.MonoDroid.IUploadFileService.EndStartFileUpload(System.IAsyncResult result) {
            return base.Channel.EndStartFileUpload(result);
        }
        
        private System.IAsyncResult OnBeginStartFileUpload(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid uploadSecurityToken = ((System.Guid)(inValues[0]));
            string fileUploadRequest = ((string)(inValues[1]));
            return ((Renmevik.BackgroundTransferService.MonoDroid.IUploadFileService)(this)).BeginStartFileUpload(uploadSecurityToken, fileUploadRequest, callback, asyncState);
        }
        
        private object[] OnEndStartFileUpload(System.IAsyncResult result) {
            string retVal = ((Renmevik.BackgroundTransferService.MonoDroid.IUploadFileService)(this)).EndStartFileUpload(result);
            return new object[] {
                    retVal};
        }
        
        private void OnStartFileUploadCompleted(object state) {
            if ((this.StartFileUploadCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadFileService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadFileService>.InvokeAsyncCompletedEventArgs)(state));
                this.StartFileUploadCompleted(this, new Renmevik.BackgroundTransferService.MonoDroid.StartFileUploadCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void StartFileUploadAsync(System.Guid uploadSecurityToken, string fileUploadRequest, object userState) {
            if ((this.onBeginStartFileUploadDelegate == null)) {
                this.onBeginStartFileUploadDelegate = new System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadFileService>.BeginOperationDelegate(this.OnBeginStartFileUpload);
            }
            if ((this.onEndStartFileUploadDelegate == null)) {
                this.onEndStartFileUploadDelegate = new System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadFileService>.EndOperationDelegate(this.OnEndStartFileUpload);
            }
            if ((this.onStartFileUploadCompletedDelegate == null)) {
                this.onStartFileUploadCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnStartFileUploadCompleted);
            }
            base.InvokeAsync(this.onBeginStartFileUploadDelegate, new object[] {
                        uploadSecurityToken,
                        fileUploadRequest}, this.onEndStartFileUploadDelegate, this.onStartFileUploadCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Renmevik.BackgroundTransferService.MonoDroid.IUploadFileService.BeginUploadFileDataPacket(System.Guid fileUploadDescId, byte[] data, int packetNbr, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUploadFileDataPacket(fileUploadDescId, data, packetNbr, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string Renmevik.BackgroundTransferService.MonoDroid.IUploadFileService.EndUploadFileDataPacket(System.IAsyncResult result) {
            return base.Channel.EndUploadFileDataPacket(result);
        }
        
        private System.IAsyncResult OnBeginUploadFileDataPacket(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid fileUploadDescId = ((System.Guid)(inValues[0]));
            byte[] data = ((byte[])(inValues[1]));
            int packetNbr = ((int)(inValues[2]));
            return ((Renmevik.BackgroundTransferService.MonoDroid.IUploadFileService)(this)).BeginUploadFileDataPacket(fileUploadDescId, data, packetNbr, callback, asyncState);
        }
        
        private object[] OnEndUploadFileDataPacket(System.IAsyncResult result) {
            string retVal = ((Renmevik.BackgroundTransferService.MonoDroid.IUploadFileService)(this)).EndUploadFileDataPacket(result);
            return new object[] {
                    retVal};
        }
        
        private void OnUploadFileDataPacketCompleted(object state) {
            if ((this.UploadFileDataPacketCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadFileService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadFileService>.InvokeAsyncCompletedEventArgs)(state));
                this.UploadFileDataPacketCompleted(this, new Renmevik.BackgroundTransferService.MonoDroid.UploadFileDataPacketCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UploadFileDataPacketAsync(System.Guid fileUploadDescId, byte[] data, int packetNbr, object userState) {
            if ((this.onBeginUploadFileDataPacketDelegate == null)) {
                this.onBeginUploadFileDataPacketDelegate = new System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadFileService>.BeginOperationDelegate(this.OnBeginUploadFileDataPacket);
            }
            if ((this.onEndUploadFileDataPacketDelegate == null)) {
                this.onEndUploadFileDataPacketDelegate = new System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadFileService>.EndOperationDelegate(this.OnEndUploadFileDataPacket);
            }
            if ((this.onUploadFileDataPacketCompletedDelegate == null)) {
                this.onUploadFileDataPacketCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUploadFileDataPacketCompleted);
            }
            base.InvokeAsync(this.onBeginUploadFileDataPacketDelegate, new object[] {
                        fileUploadDescId,
                        data,
                        packetNbr}, this.onEndUploadFileDataPacketDelegate, this.onUploadFileDataPacketCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Renmevik.BackgroundTransferService.MonoDroid.IUploadFileService.BeginEndFileUpload(System.Guid fileUploadDescId, string uploadEndOrAbortRequest, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEndFileUpload(fileUploadDescId, uploadEndOrAbortRequest, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string Renmevik.BackgroundTransferService.MonoDroid.IUploadFileService.EndEndFileUpload(System.IAsyncResult result) {
            return base.Channel.EndEndFileUpload(result);
        }
        
        private System.IAsyncResult OnBeginEndFileUpload(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid fileUploadDescId = ((System.Guid)(inValues[0]));
            string uploadEndOrAbortRequest = ((string)(inValues[1]));
            return ((Renmevik.BackgroundTransferService.MonoDroid.IUploadFileService)(this)).BeginEndFileUpload(fileUploadDescId, uploadEndOrAbortRequest, callback, asyncState);
        }
        
        private object[] OnEndEndFileUpload(System.IAsyncResult result) {
            string retVal = ((Renmevik.BackgroundTransferService.MonoDroid.IUploadFileService)(this)).EndEndFileUpload(result);
            return new object[] {
                    retVal};
        }
        
        private void OnEndFileUploadCompleted(object state) {
            if ((this.EndFileUploadCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadFileService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadFileService>.InvokeAsyncCompletedEventArgs)(state));
                this.EndFileUploadCompleted(this, new Renmevik.BackgroundTransferService.MonoDroid.EndFileUploadCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void EndFileUploadAsync(System.Guid fileUploadDescId, string uploadEndOrAbortRequest) {
            this.EndFileUploadAsync(fileUploadDescId, uploadEndOrAbortRequest, null);
        }
        
        public void EndFileUploadAsync(System.Guid fileUploadDescId, string uploadEndOrAbortRequest, object userState) {
            if ((this.onBeginEndFileUploadDelegate == null)) {
                this.onBeginEndFileUploadDelegate = new System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadFileService>.BeginOperationDelegate(this.OnBeginEndFileUpload);
            }
            if ((this.onEndEndFileUploadDelegate == null)) {
                this.onEndEndFileUploadDelegate = new System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadFileService>.EndOperationDelegate(this.OnEndEndFileUpload);
            }
            if ((this.onEndFileUploadCompletedDelegate == null)) {
                this.onEndFileUploadCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEndFileUploadCompleted);
            }
            base.InvokeAsync(this.onBeginEndFileUploadDelegate, new object[] {
                        fileUploadDescId,
                        uploadEndOrAbortRequest}, this.onEndEndFileUploadDelegate, this.onEndFileUploadCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Renmevik.BackgroundTransferService.MonoDroid.IUploadFileService.BeginAbortFileUpload(System.Guid fileUploadDescId, string uploadEndOrAbortRequest, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAbortFileUpload(fileUploadDescId, uploadEndOrAbortRequest, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string Renmevik.BackgroundTransferService.MonoDroid.IUploadFileService.EndAbortFileUpload(System.IAsyncResult result) {
            return base.Channel.EndAbortFileUpload(result);
        }
        
        private System.IAsyncResult OnBeginAbortFileUpload(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid fileUploadDescId = ((System.Guid)(inValues[0]));
            string uploadEndOrAbortRequest = ((string)(inValues[1]));
            return ((Renmevik.BackgroundTransferService.MonoDroid.IUploadFileService)(this)).BeginAbortFileUpload(fileUploadDescId, uploadEndOrAbortRequest, callback, asyncState);
        }
        
        private object[] OnEndAbortFileUpload(System.IAsyncResult result) {
            string retVal = ((Renmevik.BackgroundTransferService.MonoDroid.IUploadFileService)(this)).EndAbortFileUpload(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAbortFileUploadCompleted(object state) {
            if ((this.AbortFileUploadCompleted != null)) {
                System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadFileService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadFileService>.InvokeAsyncCompletedEventArgs)(state));
                this.AbortFileUploadCompleted(this, new Renmevik.BackgroundTransferService.MonoDroid.AbortFileUploadCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AbortFileUploadAsync(System.Guid fileUploadDescId, string uploadEndOrAbortRequest) {
            this.AbortFileUploadAsync(fileUploadDescId, uploadEndOrAbortRequest, null);
        }
        
        public void AbortFileUploadAsync(System.Guid fileUploadDescId, string uploadEndOrAbortRequest, object userState) {
            if ((this.onBeginAbortFileUploadDelegate == null)) {
                this.onBeginAbortFileUploadDelegate = new System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadFileService>.BeginOperationDelegate(this.OnBeginAbortFileUpload);
            }
            if ((this.onEndAbortFileUploadDelegate == null)) {
                this.onEndAbortFileUploadDelegate = new System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadFileService>.EndOperationDelegate(this.OnEndAbortFileUpload);
            }
            if ((this.onAbortFileUploadCompletedDelegate == null)) {
                this.onAbortFileUploadCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAbortFileUploadCompleted);
            }
            base.InvokeAsync(this.onBeginAbortFileUploadDelegate, new object[] {
                        fileUploadDescId,
                        uploadEndOrAbortRequest}, this.onEndAbortFileUploadDelegate, this.onAbortFileUploadCompletedDelegate, userState);
        }
        
        protected override Renmevik.BackgroundTransferService.MonoDroid.IUploadFileService CreateChannel() {
            return new UploadFileServiceClientChannel(this);
        }
        
        private class UploadFileServiceClientChannel : System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadFileService>.ChannelBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadFileService>, Renmevik.BackgroundTransferService.MonoDroid.IUploadFileService {
            
            public UploadFileServiceClientChannel(System.ServiceModel.ClientBase<Renmevik.BackgroundTransferService.MonoDroid.IUploadFileService> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginStartFileUpload(System.Guid uploadSecurityToken, string fileUploadRequest, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = uploadSecurityToken;
                _args[1] = fileUploadRequest;
                System.IAsyncResult _result = base.BeginInvoke("StartFileUpload", _args, callback, asyncState);
                return _result;
            }
            
            public string EndStartFileUpload(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("StartFileUpload", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginUploadFileDataPacket(System.Guid fileUploadDescId, byte[] data, int packetNbr, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = fileUploadDescId;
                _args[1] = data;
                _args[2] = packetNbr;
                System.IAsyncResult _result = base.BeginInvoke("UploadFileDataPacket", _args, callback, asyncState);
                return _result;
            }
            
            public string EndUploadFileDataPacket(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("UploadFileDataPacket", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginEndFileUpload(System.Guid fileUploadDescId, string uploadEndOrAbortRequest, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = fileUploadDescId;
                _args[1] = uploadEndOrAbortRequest;
                System.IAsyncResult _result = base.BeginInvoke("EndFileUpload", _args, callback, asyncState);
                return _result;
            }
            
            public string EndEndFileUpload(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("EndFileUpload", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginAbortFileUpload(System.Guid fileUploadDescId, string uploadEndOrAbortRequest, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = fileUploadDescId;
                _args[1] = uploadEndOrAbortRequest;
                System.IAsyncResult _result = base.BeginInvoke("AbortFileUpload", _args, callback, asyncState);
                return _result;
            }
            
            public string EndAbortFileUpload(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("AbortFileUpload", _args, result)));
                return _result;
            }
            
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class StartFileUploadCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public StartFileUploadCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class UploadFileDataPacketCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public UploadFileDataPacketCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class EndFileUploadCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public EndFileUploadCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class AbortFileUploadCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public AbortFileUploadCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
}
