// Stands in for Android.Widget.EditText (Mono.Android, android.widget.EditText): an editable text
// view; its text is the TextView's plain string.
namespace Android.Widget
{
    public partial class EditText : TextView
    {
        public EditText(Android.Content.Context context)
            : base(context)
        {
        }
    }
}
