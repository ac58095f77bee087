namespace Renmevik.Component.Media
{
	/// <summary>
	/// Rounding mode for converting the video position
	/// </summary>
	public enum VideoPositionRoundingMode
	{
		/// <summary>
		/// Do no rounding
		/// </summary>
		None,

		/// <summary>
		/// Round to closest frame
		/// </summary>
		RoundToClosestFrame,

		/// <summary>
		/// Round to closest field
		/// </summary>
		RoundToClosestField,

		/// <summary>
		/// Round down to preceding frame
		/// </summary>
		FloorFrame,

		/// <summary>
		/// Round up to following frame
		/// </summary>
		CeilFrame,
		Frame, TempInclusiveEnd, Field, InterlacedField, RoundToHalfField, RoundToFrame, RoundToField, RoundToSecond, Default, Forward, Nearest, Backward, PositionSeconds, RoundToNearestFrame, BackwardForward, ToNearestFrame, Round, ToFloor, ToEnd, Neighbour
	}
}
