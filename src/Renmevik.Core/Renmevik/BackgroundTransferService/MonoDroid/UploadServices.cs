using System;
using System.CodeDom.Compiler;
using System.ServiceModel;

// The contracts of the generated proxies beside them (BackgroundTransferService/MonoDroid).
namespace Renmevik.BackgroundTransferService.MonoDroid
{
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
[ServiceContract(Namespace = "http://www.renmevik.com/2012/03/MediaServerUploadService", ConfigurationName = "IUploadContextService")]
public interface IUploadContextService
{
    [OperationContract(AsyncPattern = true, Action = "http://www.renmevik.com/2012/03/MediaServerUploadService/IUploadContextService/CreateUploadContext", ReplyAction = "http://www.renmevik.com/2012/03/MediaServerUploadService/IUploadContextService/CreateUploadContextResponse")]
    IAsyncResult BeginCreateUploadContext(string credential, string securityMagic, string uploadRequest, AsyncCallback callback, object asyncState);

    string EndCreateUploadContext(IAsyncResult result);

    [OperationContract(AsyncPattern = true, Action = "http://www.renmevik.com/2012/03/MediaServerUploadService/IUploadContextService/AbortUploadContext", ReplyAction = "http://www.renmevik.com/2012/03/MediaServerUploadService/IUploadContextService/AbortUploadContextResponse")]
    IAsyncResult BeginAbortUploadContext(Guid securityToken, string abortOrEndUploadContextRequest, AsyncCallback callback, object asyncState);

    string EndAbortUploadContext(IAsyncResult result);

    [OperationContract(AsyncPattern = true, Action = "http://www.renmevik.com/2012/03/MediaServerUploadService/IUploadContextService/EndUploadContext", ReplyAction = "http://www.renmevik.com/2012/03/MediaServerUploadService/IUploadContextService/EndUploadContextResponse")]
    IAsyncResult BeginEndUploadContext(Guid securityToken, string abortOrEndUploadContextRequest, AsyncCallback callback, object asyncState);

    string EndEndUploadContext(IAsyncResult result);
}

[GeneratedCode("System.ServiceModel", "4.0.0.0")]
[ServiceContract(Namespace = "http://www.renmevik.com/2012/03/MediaServerUploadService", ConfigurationName = "IUploadFileService")]
public interface IUploadFileService
{
    [OperationContract(AsyncPattern = true, Action = "http://www.renmevik.com/2012/03/MediaServerUploadService/IUploadFileService/StartFileUpload", ReplyAction = "http://www.renmevik.com/2012/03/MediaServerUploadService/IUploadFileService/StartFileUploadResponse")]
    IAsyncResult BeginStartFileUpload(Guid uploadSecurityToken, string fileUploadRequest, AsyncCallback callback, object asyncState);

    string EndStartFileUpload(IAsyncResult result);

    [OperationContract(AsyncPattern = true, Action = "http://www.renmevik.com/2012/03/MediaServerUploadService/IUploadFileService/UploadFileDataPacket", ReplyAction = "http://www.renmevik.com/2012/03/MediaServerUploadService/IUploadFileService/UploadFileDataPacketResponse")]
    IAsyncResult BeginUploadFileDataPacket(Guid fileUploadDescId, byte[] data, int packetNbr, AsyncCallback callback, object asyncState);

    string EndUploadFileDataPacket(IAsyncResult result);

    [OperationContract(AsyncPattern = true, Action = "http://www.renmevik.com/2012/03/MediaServerUploadService/IUploadFileService/EndFileUpload", ReplyAction = "http://www.renmevik.com/2012/03/MediaServerUploadService/IUploadFileService/EndFileUploadResponse")]
    IAsyncResult BeginEndFileUpload(Guid fileUploadDescId, string uploadEndOrAbortRequest, AsyncCallback callback, object asyncState);

    string EndEndFileUpload(IAsyncResult result);

    [OperationContract(AsyncPattern = true, Action = "http://www.renmevik.com/2012/03/MediaServerUploadService/IUploadFileService/AbortFileUpload", ReplyAction = "http://www.renmevik.com/2012/03/MediaServerUploadService/IUploadFileService/AbortFileUploadResponse")]
    IAsyncResult BeginAbortFileUpload(Guid fileUploadDescId, string uploadEndOrAbortRequest, AsyncCallback callback, object asyncState);

    string EndAbortFileUpload(IAsyncResult result);
}
}
