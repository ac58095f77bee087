// Stands in for more of Android.Widget.TextView (Mono.Android): width, text colour and single line, kept
// as values; and Android.Text.Method.ScrollingMovementMethod.
// Stands in for Android.Widget.TextView's editor-action event, text colour and compound drawables, and
// LinearLayout's view constructors (Mono.Android): the
// keyboard's action key raises EditorAction through OnEditorAction, as on a device.
// Stands in for Android.Widget.TextView's gravity, typeface, size, selection and input
// type (Mono.Android), Android.Graphics.Typeface, Android.Util.ComplexUnitType and
// Android.Text.InputTypes: values are kept, nothing is drawn.
// Stands in for Android.Widget.TextView's line counts, width, text colour and ellipsizing, CheckedTextView,
// TextUtils.TruncateAt (Mono.Android): kept as values.
using System;

namespace Android.Widget
{
    public partial class TextView
    {
        public int RequestedWidth { get; private set; }

        public int CurrentTextColor { get; private set; }

        public void SetWidth(int pixels)
        {
            RequestedWidth = pixels;
        }

        public void SetTextColor(Android.Graphics.Color color)
        {
            CurrentTextColor = color.ToArgb();
        }
    }

    public partial class TextView
    {
        public bool IsSingleLine { get; private set; }

        public void SetSingleLine(bool singleLine)
        {
            IsSingleLine = singleLine;
        }
    }
}

namespace Android.Text.Method
{
    public partial class ScrollingMovementMethod : Java.Lang.Object, IMovementMethod
    {
    }
}

namespace Android.Widget
{
    public partial class TextView
    {
        public event EventHandler<EditorActionEventArgs> EditorAction;

        public Android.Graphics.Drawables.Drawable[] GetCompoundDrawables()
        {
            return new Android.Graphics.Drawables.Drawable[4];
        }

        public void OnEditorAction(Android.Views.InputMethods.ImeAction actionCode)
        {
            EditorAction?.Invoke(this, new EditorActionEventArgs(false, actionCode, null));
        }

        public partial class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, Android.Views.InputMethods.ImeAction actionId, Android.Views.KeyEvent e)
            {
                Handled = handled;
                ActionId = actionId;
                Event = e;
            }

            public bool Handled { get; set; }
            public Android.Views.InputMethods.ImeAction ActionId { get; private set; }
            public Android.Views.KeyEvent Event { get; private set; }
        }
    }

}

namespace Android.Widget
{
    public partial class TextView
    {
        public Android.Views.GravityFlags Gravity { get; set; }

        public Android.Views.TextAlignment TextAlignment { get; set; }

        public Android.Graphics.Typeface Typeface { get; private set; }

        public Android.Text.InputTypes InputType { get; set; }

        public bool SelectAllOnFocus { get; private set; }

        public void SetTypeface(Android.Graphics.Typeface tf, Android.Graphics.TypefaceStyle style)
        {
            Typeface = tf;
        }

        /// <summary>
        /// The size is kept in the given unit (no display metrics here).
        /// </summary>
        public void SetTextSize(Android.Util.ComplexUnitType unit, float size)
        {
            TextSize = size;
        }

        public void SetSelectAllOnFocus(bool selectAllOnFocus)
        {
            SelectAllOnFocus = selectAllOnFocus;
        }
    }
}

namespace Android.Graphics
{
    public partial class Typeface : Java.Lang.Object
    {
        public static Typeface Default { get; } = new Typeface();
        public static Typeface Serif { get; } = new Typeface();
    }
}

namespace Android.Util
{
    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1,
        Sp = 2,
        Pt = 3,
        In = 4,
        Mm = 5,
    }
}

namespace Android.Text
{
    [System.Flags]
    public enum InputTypes
    {
        Null = 0,
        ClassText = 1,
        ClassNumber = 2,
        NumberFlagDecimal = 8192,
    }
}

namespace Android.Widget
{
    public partial class TextView
    {
        public int Lines { get; private set; }

        public int MaxLines { get; private set; }

        public int TextWidth { get; private set; }

        public void SetLines(int lines)
        {
            Lines = lines;
        }

        public void SetMaxLines(int maxLines)
        {
            MaxLines = maxLines;
        }

    }
}

namespace Android.Widget
{
    public partial class TextView
    {
        public Android.Text.TextUtils.TruncateAt Ellipsize { get; set; }
    }

    public partial class CheckedTextView : TextView
    {
        public CheckedTextView(Android.Content.Context context) : base(context) { }
    }
}

namespace Android.Text
{
    public static partial class TextUtils
    {
        public sealed partial class TruncateAt : Java.Lang.Object
        {
            public static readonly TruncateAt Start = new TruncateAt();
            public static readonly TruncateAt Middle = new TruncateAt();
            public static readonly TruncateAt End = new TruncateAt();
            public static readonly TruncateAt Marquee = new TruncateAt();
        }
    }
}
