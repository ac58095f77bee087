// Stands in for Android.Widget.Toast and ToastLength (Mono.Android): the text is kept; nothing is shown.
namespace Android.Widget
{
    public enum ToastLength
    {
        Short = 0,
        Long = 1,
    }


    public partial class Toast : Java.Lang.Object
    {
        public string Text { get; private set; }

        public ToastLength Duration { get; private set; }

        public static Toast MakeText(Android.Content.Context context, string text, ToastLength duration)
        {
            return new Toast { Text = text, Duration = duration };
        }

        public virtual void Show()
        {
        }
    }
}
