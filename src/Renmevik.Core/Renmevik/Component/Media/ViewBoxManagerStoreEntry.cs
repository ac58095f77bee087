/*
 * Plain record of an original view box with its zoom center and zoom factor.
 */
using Renmevik.Math;

namespace Renmevik.Component.Media
{
	public class ViewBoxManagerStoreEntry
	{
		public Rect2 OriginalViewBox;
		public Vector2 ZoomCenter;
		public double ZoomFactor;
	}
}
