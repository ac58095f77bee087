/*
 * Defines the uploader configuration as two data contracts. ThumbnailSettings carries a quality
 * value and a width/height pair for each of the match, scene, segment, media, print and marker
 * thumbnails. UploaderSettings nests one of those with encoding profiles, a storage bucket name
 * and attachment limits. Both classes only store values: their properties read and write private
 * fields with no checks, so range rules belong to callers. Every data member is marked IsRequired,
 * so DataContractSerializer rejects input that leaves any of them out.
 */
#region Using directives

using System.Runtime.Serialization;

#endregion Using directives

namespace Renmevik.LibraryCore.WebServices
{
	#region ThumbnailSettings

	/// <summary>
	/// [Serializable] lets field-based serializers copy the private fields, while the DataContract
	/// attributes drive DataContractSerializer through the public properties. A new setting needs
	/// both a field and a DataMember property to appear in both forms.
	/// </summary>
	[System.Serializable]
	[DataContract(Name = "ThumbnailSettings", Namespace = "http://schema.renmevik.com/2007/10/DCPSpecific")]
	public class ThumbnailSettings
	{
		#region Constants


		#endregion Constants

		#region Member variables

		/// <summary>
		/// A new ThumbnailSettings has every value at 0, since the class sets no defaults of its
		/// own.
		/// </summary>
		private int m_thumbnailMatchQuality;
		private int m_thumbnailMatchSizeWidth;
		private int m_thumbnailMatchSizeHeight;
		private int m_thumbnailSceneQuality;
		private int m_thumbnailSceneSizeWidth;
		private int m_thumbnailSceneSizeHeight;
		private int m_thumbnailSegmentQuality;
		private int m_thumbnailSegmentSizeWidth;
		private int m_thumbnailSegmentSizeHeight;
		private int m_thumbnailMediaQuality;
		private int m_thumbnailMediaSizeWidth;
		private int m_thumbnailMediaSizeHeight;
		private int m_thumbnailPrintQuality;
		private int m_thumbnailPrintHeight;
		private int m_thumbnailPrintWidth;
		private int m_thumbnailMarkerQuality;
		private int m_thumbnailMarkerSizeWidth;
		private int m_thumbnailMarkerSizeHeight;

		#endregion Member variables

		#region Properties

		/// <summary>
		/// Order values 0 to 17 fix the element sequence on the wire. Each category is written as
		/// quality, then width, then height, except Print.
		/// </summary>
		[DataMember(Name = "ThumbnailMatchQuality", IsRequired = true, Order = 0)]
		public int ThumbnailMatchQuality
		{
			get { return m_thumbnailMatchQuality; }
			set { m_thumbnailMatchQuality = value; }
		}

		[DataMember(Name = "ThumbnailMatchSizeWidth", IsRequired = true, Order = 1)]
		public int ThumbnailMatchSizeWidth
		{
			get { return m_thumbnailMatchSizeWidth; }
			set { m_thumbnailMatchSizeWidth = value; }
		}

		[DataMember(Name = "ThumbnailMatchSizeHeight", IsRequired = true, Order = 2)]
		public int ThumbnailMatchSizeHeight
		{
			get { return m_thumbnailMatchSizeHeight; }
			set { m_thumbnailMatchSizeHeight = value; }
		}

		[DataMember(Name = "ThumbnailSceneQuality", IsRequired = true, Order = 3)]
		public int ThumbnailSceneQuality
		{
			get { return m_thumbnailSceneQuality; }
			set { m_thumbnailSceneQuality = value; }
		}

		[DataMember(Name = "ThumbnailSceneSizeWidth", IsRequired = true, Order = 4)]
		public int ThumbnailSceneSizeWidth
		{
			get { return m_thumbnailSceneSizeWidth; }
			set { m_thumbnailSceneSizeWidth = value; }
		}

		[DataMember(Name = "ThumbnailSceneSizeHeight", IsRequired = true, Order = 5)]
		public int ThumbnailSceneSizeHeight
		{
			get { return m_thumbnailSceneSizeHeight; }
			set { m_thumbnailSceneSizeHeight = value; }
		}

		[DataMember(Name = "ThumbnailSegmentQuality", IsRequired = true, Order = 6)]
		public int ThumbnailSegmentQuality
		{
			get { return m_thumbnailSegmentQuality; }
			set { m_thumbnailSegmentQuality = value; }
		}

		[DataMember(Name = "ThumbnailSegmentSizeWidth", IsRequired = true, Order = 7)]
		public int ThumbnailSegmentSizeWidth
		{
			get { return m_thumbnailSegmentSizeWidth; }
			set { m_thumbnailSegmentSizeWidth = value; }
		}

		[DataMember(Name = "ThumbnailSegmentSizeHeight", IsRequired = true, Order = 8)]
		public int ThumbnailSegmentSizeHeight
		{
			get { return m_thumbnailSegmentSizeHeight; }
			set { m_thumbnailSegmentSizeHeight = value; }
		}

		[DataMember(Name = "ThumbnailMediaQuality", IsRequired = true, Order = 9)]
		public int ThumbnailMediaQuality
		{
			get { return m_thumbnailMediaQuality; }
			set { m_thumbnailMediaQuality = value; }
		}

		[DataMember(Name = "ThumbnailMediaSizeWidth", IsRequired = true, Order = 10)]
		public int ThumbnailMediaSizeWidth
		{
			get { return m_thumbnailMediaSizeWidth; }
			set { m_thumbnailMediaSizeWidth = value; }
		}

		[DataMember(Name = "ThumbnailMediaSizeHeight", IsRequired = true, Order = 11)]
		public int ThumbnailMediaSizeHeight
		{
			get { return m_thumbnailMediaSizeHeight; }
			set { m_thumbnailMediaSizeHeight = value; }
		}

		/// <summary>
		/// Print puts Height at Order 13 before Width at Order 14, and its data member names lack
		/// the Size part used by the other categories. Incoming data has to use these exact names.
		/// </summary>
		[DataMember(Name = "ThumbnailPrintQuality", IsRequired = true, Order = 12)]
		public int ThumbnailPrintQuality
		{
			get { return m_thumbnailPrintQuality; }
			set { m_thumbnailPrintQuality = value; }
		}

		[DataMember(Name = "ThumbnailPrintHeight", IsRequired = true, Order = 13)]
		public int ThumbnailPrintHeight
		{
			get { return m_thumbnailPrintHeight; }
			set { m_thumbnailPrintHeight = value; }
		}

		[DataMember(Name = "ThumbnailPrintWidth", IsRequired = true, Order = 14)]
		public int ThumbnailPrintWidth
		{
			get { return m_thumbnailPrintWidth; }
			set { m_thumbnailPrintWidth = value; }
		}

		[DataMember(Name = "ThumbnailMarkerQuality", IsRequired = true, Order = 15)]
		public int ThumbnailMarkerQuality
		{
			get { return m_thumbnailMarkerQuality; }
			set { m_thumbnailMarkerQuality = value; }
		}

		[DataMember(Name = "ThumbnailMarkerSizeWidth", IsRequired = true, Order = 16)]
		public int ThumbnailMarkerSizeWidth
		{
			get { return m_thumbnailMarkerSizeWidth; }
			set { m_thumbnailMarkerSizeWidth = value; }
		}

		[DataMember(Name = "ThumbnailMarkerSizeHeight", IsRequired = true, Order = 17)]
		public int ThumbnailMarkerSizeHeight
		{
			get { return m_thumbnailMarkerSizeHeight; }
			set { m_thumbnailMarkerSizeHeight = value; }
		}

		#endregion Properties
	}

	#endregion ThumbnailSettings

	#region UploaderSettings

	[System.Serializable]
	[DataContract(Name = "UploaderSettings", Namespace = "http://schema.renmevik.com/2007/10/DCPSpecific")]
	public class UploaderSettings
	{
		#region Constants


		#endregion Constants

		#region Member variables

		private ThumbnailSettings m_thumbnailSettings;
		private EncodingProfiles m_encodingProfiles;
		private string m_awsBucketName;
		private int m_attachmentMaxSizeInBytes;
		private string m_attachmentFileExtensions;
		#endregion Member variables


		#region Construction

		/// <summary>
		/// Creates empty nested objects so code that builds settings directly can write into
		/// ThumbnailSettings and EncodingProfiles without a null check. DataContractSerializer does
		/// not run constructors, so deserialized objects hold only what the data supplies.
		/// </summary>
		public UploaderSettings()
		{
			m_thumbnailSettings = new ThumbnailSettings();
			m_encodingProfiles = new EncodingProfiles();
		}

		#endregion Construction

		#region Funcitons


		#endregion Functions

		/// <summary>
		/// All five members share Order 0, so DataContractSerializer writes them sorted by data
		/// member name rather than in declaration order.
		/// </summary>
		[DataMember(Name = "ThumbnailSettings", IsRequired = true, Order = 0)]
		public ThumbnailSettings ThumbnailSettings
		{
			get { return m_thumbnailSettings; }
			set { m_thumbnailSettings = value; }
		}

		[DataMember(Name = "EncodingProfiles", IsRequired = true, Order = 0)]
		public EncodingProfiles EncodingProfiles
		{
			get { return m_encodingProfiles; }
			set { m_encodingProfiles = value; }
		}

		/// <summary>
		/// The data member name is AWSBucketname with a lowercase n, unlike the property, and
		/// serialized data carries that spelling.
		/// </summary>
		[DataMember(Name = "AWSBucketname", IsRequired = true, Order = 0)]
		public string AWSBucketName
		{
			get { return m_awsBucketName; }
			set { m_awsBucketName = value; }
		}

		/// <summary>
		/// Stored as an int, so the largest limit it can hold is 2,147,483,647 bytes, just under 2
		/// GiB. This class does not reject zero or negative values.
		/// </summary>
		[DataMember(Name = "AttachmentMaxSizeInBytes", IsRequired = true, Order = 0)]
		public int AttachmentMaxSizeInBytes
		{
			get { return m_attachmentMaxSizeInBytes; }
			set { m_attachmentMaxSizeInBytes = value; }
		}

		/// <summary>
		/// Held as a single string under the data member name AttachmentAuthorizedFileExts. This
		/// class does not parse or split it.
		/// </summary>
		[DataMember(Name = "AttachmentAuthorizedFileExts", IsRequired = true, Order = 0)]
		public string AttachmentAuthorizedFileExts
		{
			get { return m_attachmentFileExtensions; }
			set { m_attachmentFileExtensions = value; }
		}

	}

	#endregion UploaderSettings
}
