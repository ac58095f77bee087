namespace Renmevik.Component.Media
{
	/// <summary>
	/// ViewBox constraint mode: the zoom box are either completely free, or constrained by the original view box.
	/// </summary>
	public enum ViewBoxConstraintMode
	{
		/// <summary>
		/// View box are completely free, and therefore can be infinitely large.
		/// </summary>
		Free,

		/// <summary>
		/// The view box cannot be larger than the original view box (if any, otherwise it defaults to the Free mode.
		/// </summary>
		ConstrainedByOriginalViewBox,
		Zoom, Unified
	}
}
