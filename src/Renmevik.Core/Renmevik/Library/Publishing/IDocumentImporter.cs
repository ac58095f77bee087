using Renmevik.Library.Base;
using Renmevik.Model.Session;

namespace Renmevik.Library.Publishing
{
	// A publishing job that downloads a document from RenmevikLibrary
	public interface IDocumentImporter : IPublishingJob
	{
		/// <summary>
		/// The source document.
		/// </summary>
		DCPReference Source
		{
			get;
			set;
		}

		/// <summary>
		/// The reference of the document to be downloaded
		/// </summary>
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

		// Remote ID of the source (usually a Url)
		string SourceUrl
		{
			get;
		}

		/// <summary>
		/// Passed on to the inner downloader when the chain is built.
		/// </summary>
		bool DownloadMedia
		{
			get;
			set;
		}
	}
}
