using Android.Content.Res;

namespace Renmevik.MonoX
{
	/// <summary>
	/// The screen size class of the device, as the layouts choose between their normal and large
	/// variants.
	/// </summary>
	public static class ScreenLayout
	{
		public static bool IsSmallOrNormal(Resources resources)
		{
			var size = resources.Configuration.ScreenLayout & Android.Content.Res.ScreenLayout.SizeMask;
			return size == Android.Content.Res.ScreenLayout.SizeSmall || size == Android.Content.Res.ScreenLayout.SizeNormal;
		}
	}
}
