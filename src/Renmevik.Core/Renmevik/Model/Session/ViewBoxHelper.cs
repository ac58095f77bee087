using System;
using Renmevik.Math;
using math=System.Math;

namespace Renmevik.Model.Session
{
    /// <summary>
    /// Helper class that computes ViewBox from MediaProperties.
    /// </summary>
    public static class ViewBoxHelper
    {
        /// <summary>
        /// Compute the viewbox from MediaProperties.
        /// </summary>
        public static Rect2 ComputeViewBoxFromMediaProperties(
            Renmevik.Library.Base.MediaProperties mediaProperties
            )
        {
          // The width is corrected by the pixel aspect ratio, so the height ratio is taken against
          // the displayed width.
          double width = mediaProperties.Width * mediaProperties.PixelAspectRatio;
          Rect2 rect = new Rect2 (
              0,
              0,
              1,
              mediaProperties .Height/ width
              );
          // For example, 1920x1080 with aspect ratio 1 gives a box of 100 by 56.25.
          double factor = 100;
          rect = rect.Scale (factor,factor);
            return rect;
        }
    }
}
