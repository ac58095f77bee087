using Renmevik.Library.Base;
using Renmevik.Model.Session;

namespace Renmevik.Library.Publishing
{
	/// <summary>
	/// This publishing job uploads the remote document body
	/// </summary>
	public interface IDocumentUploader : IPublishingJob
	{
		/// <summary>
		/// Read-only; where the uploaded document body ended up on the remote side.
		/// </summary>
		string RemoteDocumentURL
		{
			get;
		}

		long TargetCollection
		{
			get;
			set;
		}

		Document Document
		{
			get;
			set;
		}

		IMediaManager MediaManager
		{
			set;
		}

		ISessionManager SessionManager
		{
			get;
			set;
		}
	}
}
