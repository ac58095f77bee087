using System;
using System.Runtime.Serialization;

namespace Renmevik.Library.Web
{
    /// <summary>
    /// URI Context Ack sent client applications when launching an Edition (using post message action as part of the Renmevik Edition runtime)
    /// </summary>
    [DataContract(Name = "CBSUploadContextAck", Namespace = "http://www.renmevik.com/2007/12/MobileDeviceService")]
    public class CBSUploadContextAck
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public CBSUploadContextAck()
        {
        }

        /// <summary>
        /// This is the version of the client application, but enforced by the server (maybe slightly different to avoid overlaps between apps
        /// that use AWS Buckets, for dev and prod purposes, etc...)
        /// </summary>
        [DataMember(Name = "ValidatedRootFolder")]
        public string ValidatedRootFolder { get; set; }

        /// <summary>
        /// The URL of the Media Server
        /// </summary>
        [DataMember(Name = "MediaServerAddress")]
        public string MediaServerAddress { get; set; }

        /// <summary>
        /// The generated security token the client application will have to reuse in any operations for this DCP Document
        /// </summary>
        [DataMember(Name = "SessionSecurityToken")]
        public Guid SessionSecurityToken { get; set; }

        /// <summary>
        /// Specific symetric key used to encrypt some data the Media IIS server needs and that client application is able to provide
        /// </summary>
        [DataMember(Name = "SymetricEncryptionKey")]
        public byte[] SymetricEncryptionKey { get; set; }

        /// <summary>
        /// The date when this context ack has been created.
        /// </summary>
        [DataMember(Name = "CreationTS")]
        public DateTime CreationTS { get; set; }

        /// <summary>
        /// The credentials the client application can use to directly store data in the CBS
        /// </summary>
        [DataMember(Name = "AWSCredentials")]
        public CBSAWSCredentials AWSCredentials { get; set; }

        /// <summary>
        /// The Name of the Bucket the client application can use to directly store data in the CBS
        /// </summary>
        [DataMember(Name = "AWSBucket")]
        public string AWSBucket { get; set; }
    }
}
