// Stands in for Android.Widget.Toast and ToastLength (Mono.Android): a short message kept as an object;
// Show marks it shown, nothing is drawn.
namespace Android.Widget
{
    public enum ToastLength
    {
        Short = 0,
        Long = 1,
    }

    public partial class Toast : Java.Lang.Object
    {
        private Toast(Android.Content.Context context, string text, ToastLength duration)
        {
            Context = context;
            Text = text;
            Duration = duration;
        }

        public Android.Content.Context Context { get; private set; }

        public string Text { get; private set; }

        public ToastLength Duration { get; private set; }

        public bool IsShown { get; private set; }

        public static Toast MakeText(Android.Content.Context context, string text, ToastLength duration)
        {
            return new Toast(context, text, duration);
        }

        public void Show()
        {
            IsShown = true;
        }
    }
}
