// Stands in for Android.Util.Range (Mono.Android, android.util.Range<T>): an inclusive range of
// boxed numbers.
namespace Android.Util
{
    public partial class Range : Java.Lang.Object
    {
        public Range(Java.Lang.Integer lower, Java.Lang.Integer upper)
        {
            Lower = lower;
            Upper = upper;
        }

        public Java.Lang.Integer Lower { get; private set; }

        public Java.Lang.Integer Upper { get; private set; }
    }
}
