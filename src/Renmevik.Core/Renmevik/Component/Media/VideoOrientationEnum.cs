namespace Renmevik.Component.Media
{
	/// <summary>
	/// Video orientation, expressed in clockwise angles
	/// </summary>
	public enum VideoOrientationEnum
	{
		/// <summary>
		/// Members follow clockwise angles.
		/// </summary>
		Landscape, 
		Landscape180,
		Portrait,
		Portrait180,
		Normal, None, Standard
	}
}
