using Renmevik.Library.Base;
using Renmevik.Model.Session;

namespace Renmevik.Library.Publishing
{
	// A publishing job that downloads a document from RenmevikLibrary
	public interface IDocumentDownloader : IPublishingJob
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

		/// <summary>
		/// Local folder that receives the downloaded media files. An implementation stays
		/// Unavailable until this is non-empty.
		/// </summary>
		string MediaFolder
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
		/// When false, only the document body is fetched and media references keep pointing to
		/// their remote locations.
		/// </summary>
		bool DownloadMedia
		{
			get;
			set;
		}
	}
}
