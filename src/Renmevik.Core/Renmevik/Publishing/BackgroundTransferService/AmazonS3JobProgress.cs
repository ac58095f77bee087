/*
 * Holds transfer progress as byte counts and a percentage for one S3 job.
 */
using Renmevik.Common;

namespace Renmevik.Publishing.BackgroundTransferService
{
	internal class AmazonS3JobProgress : ITransferJobProgress
	{
		public ulong BytesTransferred
		{
			get;
			set;
		}

		public ulong BytesTotal
		{
			get;
			set;
		}

		public int Percent
		{
			get;
			set;
		}
	}
}
