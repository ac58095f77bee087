using Android.Views;

namespace Renmevik.Application.EasyCapture
{
	/// <summary>
	/// The app's colours for views.
	/// </summary>
	public static class ViewColorExtensions
	{
		/// <summary>
		/// The highlight of progress bars, playheads and timelines: the app's accent colour.
		/// </summary>
		public static Android.Graphics.Color HighlightColor(this View view)
		{
			return UIHelper.GetColor(view.Context, Resource.Color.colorAccent);
		}
	}
}
