using System;
using System.Runtime.Serialization;

namespace Renmevik.Library.Web
{
    /// <summary>
    /// This class represents the AWS credentials the client application can use to store data in the CBS.
    /// </summary>
    [DataContract(Name = "CBSAWSCredentials", Namespace = "http://www.renmevik.com/2007/12/MobileDeviceService")]
    public class CBSAWSCredentials
    {
        /// <summary>
        /// Access key that the client application can use to call the Amazon S3 APIs (through the Amazon S3 SDK that you can find in AWS SDK for .NET)
        /// </summary>
        [DataMember(Name = "AWSAccessKeyId")]
        public string AWSAccessKeyId { get; set; }

        /// <summary>
        /// Secret key that the client application can use to call the Amazon S3 APIs.
        /// </summary>
        [DataMember(Name = "AWSSecretAccessKey")]
        public string AWSSecretAccessKey { get; set; }

        /// <summary>
        /// Session token that the client application can use to call the Amazon S3 APIs.
        /// </summary>
        [DataMember(Name = "AWSSessionToken")]
        public string AWSSessionToken { get; set; }

        /// <summary>
        /// When these credentials expire. The Web server will always return valid credentials (not already expired)
        /// </summary>
        [DataMember(Name = "AWSExpiration")]
        public DateTime AWSExpiration { get; set; }
    }
}
