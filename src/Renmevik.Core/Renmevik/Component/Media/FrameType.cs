/*
 * Maps a FrameTypeEnum value onto MediaProperties.FrameTypeKind: Unknown, Progressive and
 * Interlaced each map to the kind of the same name.
 */
using System;
using Renmevik.Library.Base;

namespace Renmevik.Component.Media
{
	/// <summary>
	/// Converts frame type values (progressive, interlaced) into the media library's representation
	/// </summary>
	public static class FrameType
	{
        public static Renmevik.Library.Base.MediaProperties.FrameTypeKind Convert(FrameTypeEnum ft)
        {
            if (ft == FrameTypeEnum.Unknown)
            {
                return MediaProperties.FrameTypeKind.Unknown;
            }
            else if (ft == FrameTypeEnum.Progressive)
            {
                return MediaProperties.FrameTypeKind.Progressive;
            }
            else if (ft == FrameTypeEnum.Interlaced)
            {
                return MediaProperties.FrameTypeKind.Interlaced;
            }
            else
            {
                // Any other enum value, such as an integer cast to FrameTypeEnum, falls back to
                // Unknown instead of throwing.
                return MediaProperties.FrameTypeKind.Unknown;
            }
        }
	}
}
