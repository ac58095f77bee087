// Stands in for Android.Widget.TextView, Button, ProgressBar and LinearLayout (Mono.Android,
// android.widget): text, hint, error and formatted text kept as values; nothing is drawn.
namespace Android.Widget
{
    public partial class TextView : Android.Views.View
    {
        public TextView(Android.Content.Context context)
            : base(context)
        {
            Text = string.Empty;
        }

        public string Text { get; set; }

        public string Hint { get; set; }

        public float TextSize { get; set; }

        public string Error { get; set; }

        public Android.Graphics.PaintFlags PaintFlags { get; set; }

        public Android.Text.Method.IMovementMethod MovementMethod { get; set; }

        public Java.Lang.ICharSequence TextFormatted
        {
            get { return new Java.Lang.String(Text); }
            set { Text = value == null ? null : value.ToString(); }
        }

        public event System.EventHandler<Android.Text.TextChangedEventArgs> TextChanged;

        /// <summary>
        /// Sets the text and raises TextChanged, as typing does on a device.
        /// </summary>
        public void Type(string text)
        {
            Text = text;
            System.EventHandler<Android.Text.TextChangedEventArgs> textChanged = TextChanged;
            if (textChanged != null)
                textChanged(this, new Android.Text.TextChangedEventArgs(text));
        }
    }

    public partial class Button : TextView
    {
        public Button(Android.Content.Context context)
            : base(context)
        {
        }
    }

    public partial class ProgressBar : Android.Views.View
    {
        public ProgressBar(Android.Content.Context context)
            : base(context)
        {
        }
    }

    public partial class LinearLayout : Android.Views.ViewGroup
    {
        public LinearLayout(Android.Content.Context context)
            : base(context)
        {
        }
    }
}
