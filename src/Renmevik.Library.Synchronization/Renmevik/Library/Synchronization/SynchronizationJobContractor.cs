using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Library.Publishing;

namespace Renmevik.Library.Synchronization
{
	/// <summary>
	/// Base of the synchronisation jobs made of sub-jobs (a document's body, media, conversion).
	/// A side the job does not touch has the id -1 and an empty reference.
	/// </summary>
	public abstract class SynchronizationJobContractor : PublishingJobContractor, ISynchronizationJob
	{
		public SynchronizationJobContractor()
		{
			State = BackgroundWorkerState.Pending;
		}

		public abstract SynchronizationJobType JobType { get; }

		public virtual long LocalId
		{
			get { return -1; }
		}

		public virtual long RemoteId
		{
			get { return -1; }
		}

		public virtual DCPReference LocalReference
		{
			get { return new DCPReference(); }
		}

		public virtual DCPReference RemoteReference
		{
			get { return new DCPReference(); }
		}
	}
}
