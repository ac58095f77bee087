namespace Renmevik.DCPSecurity.SecurityWebServices {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="UploadNotificationContent", Namespace="http://schemas.datacontract.org/2004/07/Renmevik.DCPSecurity.SecurityWebServices")]
    [System.SerializableAttribute()]
    public partial class UploadNotificationContent : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private double UploadDurationField;
        
        private System.DateTime JobStartField;
        
        private System.DateTime JobEndField;
        
        private double EncodingDurationField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double UploadDuration {
            get {
                return this.UploadDurationField;
            }
            set {
                this.UploadDurationField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public System.DateTime JobStart {
            get {
                return this.JobStartField;
            }
            set {
                this.JobStartField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public System.DateTime JobEnd {
            get {
                return this.JobEndField;
            }
            set {
                this.JobEndField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public double EncodingDuration {
            get {
                return this.EncodingDurationField;
            }
            set {
                this.EncodingDurationField = value;
            }
        }
    }
}
