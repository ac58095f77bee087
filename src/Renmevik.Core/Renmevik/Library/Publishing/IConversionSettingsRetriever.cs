using Renmevik.Model.Session;
using Renmevik.LibraryCore.WebServices;


namespace Renmevik.Library.Publishing
{
	/// <summary>
	/// A job that retrieves the conversion profiles and other media conversion parameters for media conversion
	/// </summary>
	public interface IConversionSettingsRetriever : IPublishingJob
	{
		/// <summary>
		/// Get or set the ID of the channel for which the conversion settings are retrieved
		/// </summary>
		long ChannelId { get; set;}

		/// <summary>
		/// Set the session manager
		/// </summary>
		ISessionManager SessionManager { set;}

		/// <summary>
		/// A set of parameters describing the process 
		/// in which videos are converted for publishing
		/// </summary>
		UploaderSettings UploaderSettings
		{
			// Read-only result, filled in by the job once the retrieval has run.
			get;
		}
	}
}
