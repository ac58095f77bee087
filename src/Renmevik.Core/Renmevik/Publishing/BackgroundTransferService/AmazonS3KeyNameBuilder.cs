/*
 * Builds S3 object keys for one document: a root folder name, generated once unless supplied, and
 * file keys under it with random names.
 */
using Renmevik.Common;
using System;
using System.IO;

namespace Renmevik.Publishing.BackgroundTransferService
{
	internal class AmazonS3KeyNameBuilder
	{
		private Guid m_docId;

		private string m_cloudBucketName;

		private string m_rootFolderName;

		public AmazonS3KeyNameBuilder(Guid documentGuid, string cloudBucketName)
		{
			m_docId = documentGuid;
			m_cloudBucketName = cloudBucketName;
			m_rootFolderName = string.Empty;
		}

		public AmazonS3KeyNameBuilder(Guid documentGuid, string cloudBucketName, string rootFolderName)
		{
			m_docId = documentGuid;
			m_cloudBucketName = cloudBucketName;
			m_rootFolderName = rootFolderName;
		}

		public string CreateRootFolderName()
		{
			if (!string.IsNullOrEmpty(m_rootFolderName))
			{
				return m_rootFolderName;
			}
			// The name joins the document id in base 62, a random GUID in base 62, and the UTC
			// time to the millisecond. It is stored, so later calls return the same name.
			m_rootFolderName = $"{BaseXEncoding.EncodeToBase(m_docId, 62, useSafeAlphabet: true)}_{BaseXEncoding.EncodeToBase(Guid.NewGuid(), 62, useSafeAlphabet: true)}_{DateTime.UtcNow.ToString("yyMMddHHmmssfff")}";
			return m_rootFolderName;
		}

		/// <summary>
		/// Uses the root folder field as it stands. When no root folder was given,
		/// CreateRootFolderName must run first. For example, "a.pdf" becomes
		/// "&lt;root&gt;/&lt;random&gt;.pdf", and a file without an extension gets no suffix.
		/// </summary>
		public string GenerateCloudKeyForFile(string sourceFileName)
		{
			string extension = Path.GetExtension(sourceFileName);
			return string.Format("{0}/{1}{2}", m_rootFolderName, BaseXEncoding.EncodeToBase(Guid.NewGuid(), 62, useSafeAlphabet: true), extension);
		}

		public string BucketName => m_cloudBucketName;
	}
}
