// Stands in for Android.Text.ISpanned, Html and FromHtmlOptions (Mono.Android, android.text): an HTML
// fragment becomes its decoded text as a spannable string; no markup is rendered here.
namespace Android.Text
{
    public partial interface ISpanned : Java.Lang.ICharSequence
    {
    }

    public partial interface ISpannable : ISpanned
    {
    }

    public enum FromHtmlOptions
    {
        ModeLegacy = 0,
        ModeCompact = 63,
    }

    public partial class Html : Java.Lang.Object
    {
        public static ISpanned FromHtml(string source)
        {
            return new SpannableString(System.Net.WebUtility.HtmlDecode(source));
        }

        public static ISpanned FromHtml(string source, FromHtmlOptions flags)
        {
            return FromHtml(source);
        }
    }
}
