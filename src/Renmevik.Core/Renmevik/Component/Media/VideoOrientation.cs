/*
 * Holds one of four quarter-turn orientations and translates it between signed sizes, aspect
 * ratios, degree angles and the same-named enum in Renmevik.Model.Drawing. GetTransformedSize
 * encodes the orientation in a size: portrait swaps width and height, and the 180 variants negate
 * both. The two FromTransformedSize methods read such a size back, letting the larger absolute
 * side pick landscape or portrait and the sign of the width pick the 180 variant. For a source
 * wider than tall this round-trips; for example, 1920x1080 in Portrait180 becomes (-1080,-1920),
 * which reads back as 270 degrees.
 */
using System;
using Renmevik.Model.Drawing;
using System.Windows;

namespace Renmevik.Component.Media
{
	public class VideoOrientation
	{
        public VideoOrientation(VideoOrientationEnum orientation)
        {
            m_orientation = orientation;
        }
        /// <summary>
        /// Takes the model-layer enum and maps it through Convert, so a value Convert does not
        /// recognise is stored as Landscape.
        /// </summary>
        public VideoOrientation(Renmevik.Model.Drawing.VideoOrientationEnum orientation)
        {
            m_orientation = Convert(orientation);
        }

		public VideoOrientationEnum Orientation
		{
			get { return m_orientation; }
			set { m_orientation = value; }
		}

		// transform a size so that it fits in the destination (when destination is transformed, the destination frame is in original, non transformed space)
		public Point GetTransformedSize(Size size)
		{
			if (m_orientation == VideoOrientationEnum.Landscape)
			{
				return new Point(size.Width, size.Height);
			}
			else if (m_orientation == VideoOrientationEnum.Landscape180)
			{
				// Both sides are negated rather than swapped, for example 1920x1080 gives
				// (-1920,-1080), so the sign alone marks the half turn.
				return new Point(-size.Width, -size.Height);
			}
			else if (m_orientation == VideoOrientationEnum.Portrait)
			{
				// Portrait swaps the sides, for example 1920x1080 gives (1080,1920).
				return new Point(size.Height, size.Width);
			}
			else if (m_orientation == VideoOrientationEnum.Portrait180)
			{
				return new Point(-size.Height, -size.Width);
			}
			else
			{
				// An orientation outside the four known values is treated like Landscape and the
				// size is returned unchanged.
				return new Point(size.Width, size.Height);
			}
		}
		public double GetTransformedAspectRatio(double aspectRatio)
		{
            if (aspectRatio == 0)
            {
                return 0;
            }

			if (m_orientation == VideoOrientationEnum.Landscape || m_orientation == VideoOrientationEnum.Landscape180)
			{
				return aspectRatio;
			}
			else if (m_orientation == VideoOrientationEnum.Portrait || m_orientation == VideoOrientationEnum.Portrait180)
			{
				// Portrait orientations invert the ratio, for example 16/9 becomes 9/16. A ratio
				// of 0 is returned as it is, to avoid dividing by zero.
				return 1/aspectRatio;
			}
			else
			{
				// Unknown orientations keep the ratio, matching the Landscape handling in
				// GetTransformedSize.
				return aspectRatio;
			}
		}

        /// <summary>
        /// The two Convert overloads differ only in which namespace's enum they accept, so the
        /// argument type picks the direction; any value outside the four cases, such as one cast
        /// from an integer, maps to Landscape.
        /// </summary>
        public static VideoOrientationEnum Convert(Renmevik.Model.Drawing.VideoOrientationEnum orientation)
        {
            switch (orientation)
            {
                default:
                    return VideoOrientationEnum.Landscape;
                case Model.Drawing.VideoOrientationEnum.Landscape:
                    return VideoOrientationEnum.Landscape;
                case Model.Drawing.VideoOrientationEnum.Landscape180:
                    return VideoOrientationEnum.Landscape180;
                case Model.Drawing.VideoOrientationEnum.Portrait:
                    return VideoOrientationEnum.Portrait;
                case Model.Drawing.VideoOrientationEnum.Portrait180:
                    return VideoOrientationEnum.Portrait180;
            }
        }
        public static Renmevik.Model.Drawing.VideoOrientationEnum Convert(VideoOrientationEnum orientation)
        {
            switch (orientation)
            {
                default:
                    return Model.Drawing.VideoOrientationEnum.Landscape;
                case VideoOrientationEnum.Landscape:
                    return Model.Drawing.VideoOrientationEnum.Landscape;
                case VideoOrientationEnum.Landscape180:
                    return Model.Drawing.VideoOrientationEnum.Landscape180;
                case VideoOrientationEnum.Portrait:
                    return Model.Drawing.VideoOrientationEnum.Portrait;
                case VideoOrientationEnum.Portrait180:
                    return Model.Drawing.VideoOrientationEnum.Portrait180;
            }
        }

        // convert VideoOrientationEnum into a number of degrees such that:
        // Landscape = 0
        // Portrait = 90
        // Landscape180 = 180
        // Portrait180 = 270
        public static double GetOrientation(VideoOrientationEnum videoOrientation)
        {
            switch (videoOrientation)
            {
                case VideoOrientationEnum.Landscape:
                    return 0;
                case VideoOrientationEnum.Landscape180:
                    return 180;
                case VideoOrientationEnum.Portrait:
                    return 90;
                // Unknown values map to 270, unlike the other converters, which default to
                // Landscape.
                default:
                case VideoOrientationEnum.Portrait180:
                    return 270;
            }
        }

        // return 0 if it can't be determined
        public static double GetOrientationFromTransformedSize(double w, double h)
        {
            // A zero side cannot be oriented. A square size counts as landscape.
            if (w == 0 || h == 0)
            {
                return 0;
            }
            else if (System.Math.Abs(w) >= System.Math.Abs(h))
            {
                // A square size takes this branch, so its orientation depends only on the sign of
                // w; for example (-1920,-1080) gives 180.
                return (w > 0) ? 0 : 180; // landscape
            }
            else
            {
                // For example (1080,1920) gives 90 and (-1080,-1920) gives 270; only w's sign is
                // tested, so h's sign is ignored.
                return (w > 0) ? 90 : 270; // portrait
            }
        }


        // convert orientation (in degree) into a VideoOrientationEnum: 
        // 0 = Landscape,
        // 90 = Portrait, 
        // 180 = Landscape180, 
        // 270 = Portrait180
        public static VideoOrientationEnum GetVideoOrientation(double orientation)
        {
            // Exact comparison, so only 0, 90, 180 and 270 round-trip. 360 or -90 fall back to
            // Landscape.
            if (orientation == 90)
            {
                return VideoOrientationEnum.Portrait;
            }
            else if (orientation == 270)
            {
                return VideoOrientationEnum.Portrait180;
            }
            else if (orientation == 180)
            {
                return VideoOrientationEnum.Landscape180;
            }
            else
            { // default
                return VideoOrientationEnum.Landscape;
            }
        }

        /// <summary>
        /// Applies the same tests as GetOrientationFromTransformedSize but returns the enum; a zero
        /// side gives Landscape, which matches the 0 degrees returned there.
        /// </summary>
        public static VideoOrientationEnum GetVideoOrientationFromTransformedSize(double w, double h)
        {
            if (w == 0 || h == 0)
            {
                return VideoOrientationEnum.Landscape;
            }
            else if (System.Math.Abs(w) >= System.Math.Abs(h))
            {
                return (w > 0) ? VideoOrientationEnum.Landscape : VideoOrientationEnum.Landscape180;
            }
            else
            {
                return (w > 0) ? VideoOrientationEnum.Portrait : VideoOrientationEnum.Portrait180;
            }
        }


		/// <summary>
		/// Both constructors overwrite this initial Landscape value, and the Orientation setter can
		/// replace it later, so GetTransformedSize and GetTransformedAspectRatio always read the
		/// latest value.
		/// </summary>
		private VideoOrientationEnum m_orientation = VideoOrientationEnum.Landscape;
	}
}
