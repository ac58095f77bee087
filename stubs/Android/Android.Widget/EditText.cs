// Stands in for Android.Widget.EditText (Mono.Android, android.widget.EditText): an editable text
// view; here its text is a plain string.
namespace Android.Widget
{
    public class EditText : Android.Views.View
    {
        public EditText(Android.Content.Context context)
            : base(context)
        {
            Text = string.Empty;
        }

        public string Text { get; set; }
    }
}
