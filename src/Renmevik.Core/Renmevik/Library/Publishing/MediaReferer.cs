using System;

namespace Renmevik.Library.Publishing
{
	/// <summary>
	/// Describes the different app resources we convert
	/// </summary>
    [Flags]
	public enum MediaReferer
	{
		None = 0,

		/// <summary>
		/// Each member is a separate bit, so values can be combined with bitwise OR.
		/// </summary>
		AudioComment = 0x0001,
		DocumentThumbnail = 0x0002,
		DrawingImage = 0x0004,
		FileAttachment = 0x0008,
		MarkerThumbnail = 0x0010,
		MediaThumbnail = 0x0020,
		Video = 0x0040,
		SceneThumbnail = 0x80,
		SegmentThumbnail = 0x100,
		DataSource = 0x200,
		ImageResource = 0x400,
		// Media files that are not videos
		Unknown = 0x800,

		/// <summary>
		/// All is the OR of the twelve flags above; AllButVideo is All without Video (0xFFF minus
		/// 0x40). Both must change if a flag is added.
		/// </summary>
		AllButVideo = 0xFBF,
		All = 0xFFF,

		// The names the synchronisation jobs (053) give the same media.
		Document = DocumentThumbnail, Thumbnail = DocumentThumbnail, Scene = SceneThumbnail, Segment = SegmentThumbnail, Media = MediaThumbnail,
		Device = MediaThumbnail, Drawing = DrawingImage, Audio = AudioComment, FileDescriptionItem = FileAttachment, Attachment = FileAttachment,
		VideoPreview = Video, PreviewPD = Video, DeviceVideo = Video, DocumentMedia = Unknown, DeviceMedia = Unknown,
		DeviceTrackProperty = DataSource | ImageResource, DevicePreview = DataSource | ImageResource,
	}
}
