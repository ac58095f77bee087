using System.Linq;

using System.Runtime.Serialization;
using Renmevik.Library.Base;

namespace Renmevik.Library.Web
{
    /// <summary>
    /// Upload Params consisting of the URL and extra params that will be part of the returned URL. Adding these arguments will allow subsequent
    /// BuildUploadUrl method to build specific upload URLs such as direct upload
    /// </summary>
    [DataContract]
    public class UploadParams
    {
        /// <summary>
        /// the Service URL to build the upload path from.
        /// </summary>
        [DataMember]
        public string ServiceUrl { get; set; }

        /// <summary>
        /// the RootFolder to use as part of the URL query
        /// </summary>
        [DataMember]
        public string RootFolder { get; set; }

        /// <summary>
        /// The Name of the AWS bucket that the client app can use to store directly data (used only in case of DirectUpload)
        /// </summary>
        [DataMember]
        public string BucketName { get; set; }
    }
}
