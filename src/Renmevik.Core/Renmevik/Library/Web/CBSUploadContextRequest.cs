using System;

using System.Runtime.Serialization;

namespace Renmevik.Library.Web
{
    /// <summary>
    /// URI Context Request, sent by client applications to the Web server
    /// </summary>
    [DataContract(Name = "CBSUploadContextRequest", Namespace = "http://www.renmevik.com/2007/12/MobileDeviceService")]
    public class CBSUploadContextRequest
    {
        /// <summary>
        /// This is the version of the client application.
        /// </summary>
        [DataMember(Name = "RootFolder")]
        public string RootFolder { get; set; }

        /// <summary>
        /// The GUID of the DCP document in the Renmevik network
        /// </summary>
        [DataMember(Name = "DocumentGuid")]
        public Guid DocumentGuid { get; set; }

        /// <summary>
        /// Indicates whether the client application will push data directly to the media servers
        /// (through temporary transfer buckets) or it will push data only to the Web servers
        /// </summary>
        [DataMember(Name="DirectUpload")]
        public bool DirectUpload { get; set; }
    }
}
