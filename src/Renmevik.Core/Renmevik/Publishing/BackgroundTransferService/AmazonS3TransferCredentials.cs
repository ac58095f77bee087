/*
 * Holds the S3 access settings for an upload job, namely the key pair, optional session token,
 * bucket, region and root folder. It builds object keys through an AmazonS3KeyNameBuilder made
 * from the document GUID, bucket and root folder.
 */
using System;
using System.Net;
using Amazon;

namespace Renmevik.Publishing.BackgroundTransferService
{
    internal class AmazonS3TransferCredentials : IBackgroundTransferCredentials
    {
        private AmazonS3KeyNameBuilder m_keyNameBuilder;

        public AmazonS3TransferCredentials(Guid documentGuid, string cloudBucketName, string rootFolderName)
        {
            m_keyNameBuilder = new AmazonS3KeyNameBuilder(documentGuid, cloudBucketName, rootFolderName);
            // The root folder name is created on the builder at construction, before any key is
            // generated.
            m_keyNameBuilder.CreateRootFolderName();

            this.BucketName = cloudBucketName;
            this.ValidatedRootFolder = rootFolderName;
        }

        public Guid SecurityToken { get; set; }

        /// <summary>
        /// Not supported for S3: reading this property or NetworkCredentials throws
        /// NotSupportedException.
        /// </summary>
        public byte[] SymetricEncryptionKey => throw new NotSupportedException();

        public string ValidatedRootFolder { get; set; }

        public NetworkCredential NetworkCredentials => throw new NotSupportedException();

        public string AWSAccessKeyId { get; set; }

        public string AWSSecretAccessKey { get; set; }

        public string AWSSessionToken { get; set; }

        public string BucketName { get; set; }

        public RegionEndpoint RegionEndPoint { get; set; }

        public string GenerateCloudKeyForFile(String sourceFileName)
        {
            return m_keyNameBuilder.GenerateCloudKeyForFile(sourceFileName);
        }

    }
}
