// Stands in for Android.Widget.TextView's gravity, typeface, size, selection and input
// type (Mono.Android), Android.Graphics.Typeface, Android.Util.ComplexUnitType and
// Android.Text.InputTypes: values are kept, nothing is drawn.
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
