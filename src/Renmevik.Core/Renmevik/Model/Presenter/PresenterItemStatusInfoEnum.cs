namespace Renmevik.Model.Presenter
{	
	/// <summary>
	/// Presenter item status info enumeration values - these values are mutually exclusive
	/// </summary>
	public enum PresenterItemStatusInfoEnum
	{
		/// <summary>
		/// The underlying file is missing and needs to be re-captured
		/// </summary>
		MissingMedia = 1,

		/// <summary>
		/// The item's associated media is being imported and will soon be available.
		/// This is similar to but distinct from RecordingMedia
		/// </summary>
		ImportingMedia = 2,

		/// <summary>
		/// The item's associated media is being uploaded to DCP. Playing the media is safe at this point.
		/// </summary>
		Uploading = 3,

		/// <summary>
		/// The item's associated media is being downloaded. The download is semi-transparent to
		/// the user (one only needs to be connected), so this probably shouldn't be displayed.
		/// Playing the media is safe at this point
		/// </summary>
		Downloading = 4,

		/// <summary>
		/// The item's associated media is currently being recorded in ActevApp
		/// and isn't available yet.
		/// </summary>
		RecordingMedia = 5
	}	
}
