/*
 * Media container kinds with fixed numeric values.
 */
using Renmevik.Library.Base;

namespace Renmevik.Component.Media
{
	#region MediaContainerType

	public enum MediaContainerType
	{
		NONE = 0,
		AVI = 1,
		BMP = 2,
		CAF = 3,
		JPG = 4,
		M4A = 5,
		MOV = 6,
		MP3 = 7,
		MP4 = 8,
		MPG = 9,
		WAV = 10,
		/// <summary>
		/// MPEG4 and Mp4 get 11 and 12, values distinct from MP4 (8).
		/// </summary>
		MPEG4, Mp4
	}

	#endregion
}
