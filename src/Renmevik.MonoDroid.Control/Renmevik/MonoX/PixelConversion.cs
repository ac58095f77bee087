namespace Renmevik.MonoX
{
	/// <summary>
	/// Density-independent pixels to screen pixels: 320 dp at density 2.0 is 640 pixels.
	/// </summary>
	public static class PixelConversion
	{
		public static int DPToPixel(int dp, float density)
		{
			return (int)(dp * density + 0.5f);
		}

		public static int DPToPixel(int dp, Android.Content.Context context)
		{
			return DPToPixel(dp, context.Resources.DisplayMetrics.Density);
		}
	}
}
