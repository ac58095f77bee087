using System.Runtime.Serialization;

namespace Renmevik.Model.WebPresenter.MediaServerEditingServiceWCF
{
    // The data contracts of the media server's editing and uploading services; the service
    // interfaces beside them name these types and nothing reads their members.

    [DataContract(Name = "EditingServiceFault", Namespace = "http://schema.renmevik.com/2007/10/DCPSpecific")]
    public class EditingServiceFault
    {
    }

    [DataContract(Name = "ThumbnailRequest", Namespace = "http://www.renmevik.com/2007/12/MediaServerEditingServices")]
    public class ThumbnailRequest
    {
    }

    [DataContract(Name = "ThumbnailDesc", Namespace = "http://www.renmevik.com/2007/12/MediaServerEditingServices")]
    public class ThumbnailDesc
    {
    }

    [DataContract(Name = "FileUploadRequest", Namespace = "http://www.renmevik.com/2007/12/MediaServerEditingServices")]
    public class FileUploadRequest
    {
    }

    [DataContract(Name = "FileUploadAnswer", Namespace = "http://www.renmevik.com/2007/12/MediaServerEditingServices")]
    public class FileUploadAnswer
    {
    }
}
