namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// VideoOrientation is used to keep track of the rotation that the video is currently set to.
	/// </summary>
	public enum VideoOrientationEnum
	{
		/// <summary>
		/// These values may be stored in documents, so existing numbers must not be changed.
		/// </summary>
		Landscape = 0,
		Landscape180 = 1,
		Portrait = 2,
		Portrait180 = 3,
	}
}
