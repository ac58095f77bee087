using Android.Views;
using AndroidX.Core.Content;

namespace Renmevik.Application.EasyCapture
{
    /// <summary>
    /// The colours the match navigator views paint their rows and buttons with, read from the
    /// app's colour resources through the view's context.
    /// </summary>
    public static class ViewColors
    {
        /// <summary>
        /// The background of an unselected row or button.
        /// </summary>
        public static Android.Graphics.Color BackgroundColor(this View view)
        {
            return new Android.Graphics.Color(ContextCompat.GetColor(view.Context, Resource.Color.White));
        }

        /// <summary>
        /// The background of a selected row or button.
        /// </summary>
        public static Android.Graphics.Color SelectedForegroundColor(this View view)
        {
            return new Android.Graphics.Color(ContextCompat.GetColor(view.Context, Resource.Color.LightGrey));
        }

        /// <summary>
        /// The dark background, shown by the colour filter for the undefined colour tag.
        /// </summary>
        public static Android.Graphics.Color DarkBackgroundColor(this View view)
        {
            return new Android.Graphics.Color(ContextCompat.GetColor(view.Context, Resource.Color.DarkGrey));
        }
    }
}
