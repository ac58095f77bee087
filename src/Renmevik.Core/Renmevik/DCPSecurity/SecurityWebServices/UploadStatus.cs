namespace Renmevik.DCPSecurity.SecurityWebServices
{
    using System.CodeDom.Compiler;
    using System.Runtime.Serialization;

    /// <summary>
    /// Status of an upload on the server.
    /// </summary>
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "UploadStatus", Namespace = "http://schemas.datacontract.org/2004/07/Renmevik.DCPSecurity.SecurityWebServices")]
    public enum UploadStatus : int
    {
        [EnumMember]
        UploadStarted = 0,
        [EnumMember]
        UploadFinished = 1,
        [EnumMember]
        ConversionStarted = 2,
    }
}
