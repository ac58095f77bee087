using Renmevik.Library.Base;
using Renmevik.LibraryCore.WebServices;
using Renmevik.Publishing.MediaConversionService;

namespace Renmevik.Library.Publishing
{
	/// <summary>
	/// A job that converts media referenced into the parsed document
	/// </summary>
	public interface IDocumentMediaConverter : IPublishingJob
	{
		/// <summary>
		/// Indicates whether thumbnails should be converted
		/// </summary>
		bool ConvertThumbnails
		{
			get;
			set;
		}

		/// <summary>
		/// Provides encodings for each type of conversion
		/// </summary>
		EncodingProfiles EncodingProfiles
		{
			// Write-only: supplied before the job runs and not read back through this interface.
			set;
		}

		/// <summary>
		/// Provides common thumbnail settings
		/// </summary>
		ThumbnailSettings ThumbnailSettings
		{
			set;
		}

		/// <summary>
		/// Indicates whether videos should be converted
		/// </summary>
		bool ConvertVideos
		{
			get;
			set;
		}

		/// <summary>
		/// Sets the folder where temporary media are stored (usually)
		/// </summary>
		string DestinationFolder
		{
			// Converted files are written here, and this folder is separate from the document's
			// own media location.
			set;
		}
	}
}
