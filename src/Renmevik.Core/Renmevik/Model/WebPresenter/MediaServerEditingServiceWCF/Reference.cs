namespace Renmevik.Model.WebPresenter.MediaServerEditingServiceWCF {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.renmevik.com/2007/12/MediaServerEditingServices", ConfigurationName="MediaServerEditingServiceWCF.IEditingService")]
    public interface IEditingService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MediaServerEditingServices/IEditingService/Creat" +
            "eThumbnail", ReplyAction="http://www.renmevik.com/2007/12/MediaServerEditingServices/IEditingService/C" +
            "reateThumbnailResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Model.WebPresenter.MediaServerEditingServiceWCF.EditingServiceFault), Action="http://www.renmevik.com/2007/12/MediaServerEditingServices/IEditingService/Creat" +
            "eThumbnailEditingServiceFaultFault", Name="EditingServiceFault", Namespace="http://schema.renmevik.com/2007/10/DCPSpecific")]
        System.IAsyncResult BeginCreateThumbnail(ThumbnailRequest request, System.AsyncCallback callback, object asyncState);
        
        ThumbnailDesc EndCreateThumbnail(System.IAsyncResult result);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.renmevik.com/2007/12/MediaServerEditingServices", ConfigurationName="MediaServerEditingServiceWCF.ISLUploadingService")]
    public interface ISLUploadingService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MediaServerEditingServices/ISLUploadingSe" +
            "rvice/SLUploadFile", ReplyAction="http://www.renmevik.com/2007/12/MediaServerEditingServices/ISLUploadi" +
            "ngService/SLUploadFileResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Model.WebPresenter.MediaServerEditingServiceWCF.EditingServiceFault), Action="http://www.renmevik.com/2007/12/MediaServerEditingServices/ISLUploadingSe" +
            "rvice/SLUploadFileEditingServiceFaultFault", Name="EditingServiceFault", Namespace="http://schema.renmevik.com/2007/10/DCPSpecific")]
        System.IAsyncResult BeginSLUploadFile(string rootDir, string desiredFilename, byte[] data, int length, System.AsyncCallback callback, object asyncState);
        
        string EndSLUploadFile(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MediaServerEditingServices/ISLUploadingSe" +
            "rvice/SLUploadFile2", ReplyAction="http://www.renmevik.com/2007/12/MediaServerEditingServices/ISLUploadi" +
            "ngService/SLUploadFile2Response")]
        [System.ServiceModel.FaultContractAttribute(typeof(Renmevik.Model.WebPresenter.MediaServerEditingServiceWCF.EditingServiceFault), Action="http://www.renmevik.com/2007/12/MediaServerEditingServices/ISLUploadingSe" +
            "rvice/SLUploadFile2EditingServiceFaultFault", Name="EditingServiceFault", Namespace="http://schema.renmevik.com/2007/10/DCPSpecific")]
        System.IAsyncResult BeginSLUploadFile2(string bucketName, string rootDir, string desiredFilename, byte[] data, int length, System.AsyncCallback callback, object asyncState);
        
        string EndSLUploadFile2(System.IAsyncResult result);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.renmevik.com/2007/12/MediaServerEditingServices", ConfigurationName="MediaServerEditingServiceWCF.IUploadingService")]
    public interface IUploadingService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.renmevik.com/2007/12/MediaServerEditingServices/IUploadingServic" +
            "e/UploadFile", ReplyAction="http://www.renmevik.com/2007/12/MediaServerEditingServices/IUploadingSer" +
            "vice/UploadFileResponse")]
        System.IAsyncResult BeginUploadFile(FileUploadRequest request, System.AsyncCallback callback, object asyncState);
        
        FileUploadAnswer EndUploadFile(System.IAsyncResult result);
    }
}
