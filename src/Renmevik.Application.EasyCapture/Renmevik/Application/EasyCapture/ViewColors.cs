using Android.Views;

namespace Renmevik.Application.EasyCapture
{
    /// <summary>
    /// The app's colours for views, read from its colour resources through the view's context.
    /// </summary>
    public static class ViewColors
    {
        /// <summary>
        /// The background of an unselected row or button.
        /// </summary>
        public static Android.Graphics.Color BackgroundColor(this View view)
        {
            return UIHelper.GetColor(view.Context, Resource.Color.White);
        }

        /// <summary>
        /// The background of a selected row or button.
        /// </summary>
        public static Android.Graphics.Color SelectedForegroundColor(this View view)
        {
            return UIHelper.GetColor(view.Context, Resource.Color.LightGrey);
        }

        /// <summary>
        /// The dark background, shown by the colour filter for the undefined colour tag.
        /// </summary>
        public static Android.Graphics.Color DarkBackgroundColor(this View view)
        {
            return UIHelper.GetColor(view.Context, Resource.Color.DarkGrey);
        }

        /// <summary>
        /// The highlight of progress bars, playheads and timelines: the app's accent colour.
        /// </summary>
        public static Android.Graphics.Color HighlightColor(this View view)
        {
            return UIHelper.GetColor(view.Context, Resource.Color.colorAccent);
        }
    }
}
