using Renmevik.Library.Base;
using Renmevik.LibraryCore.WebServices;
using Renmevik.Model.Session;

namespace Renmevik.Library.Publishing
{
	/// <summary>
	/// This publishing job publishes the specified document to RenmevikLibrary
	/// </summary>
	public interface IDocumentPublisher : IPublishingJob
	{
		/// <summary>
		/// Document to publish
		/// </summary>
		Document Document
		{
			get;
			set;
		}

		/// <summary>
		/// MediaManager instance containing the media to publish
		/// </summary>
		IMediaManager MediaManager
		{
			set;
		}

		/// <summary>
		/// ILibrarySession is needed to obtain media upload URLs
		/// </summary>
		ILibrarySession LibrarySession
		{
			set;
		}

		/// <summary>
		/// Indicates if thumbnails should be converted
		/// <remarks>
		/// External media can only be converted on the webserver (IMediaConversionService)
		/// </remarks>
		/// </summary>
		bool ConvertThumbnails
		{
			get;
			set;
		}

		/// <summary>
		/// Indicates if videos should be converted
		/// <remarks>
		/// External media can only be converted on the webserver (IMediaConversionService)
		/// </remarks>
		/// </summary>
		bool ConvertVideos
		{
			get;
			set;
		}

		// Remote ID of the Job (usually a Url)
		string RemoteDocumentURL
		{
			// Read-only; the remote address of the published document.
			get;
		}

		/// <summary>
		/// ID of the collection that receives the document.
		/// </summary>
		long TargetCollection { get; set; }

		/// <summary>
		/// ID of the channel that receives the document; used together with TargetCollection.
		/// </summary>
		long ChannelId { get; set;}

		
		ISessionManager SessionManager { get; set;}
	}
}
