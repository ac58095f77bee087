// Stands in for Android.Net.Uri (Mono.Android, android.net.Uri): a parsed URI string.
namespace Android.Net
{
    public partial class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        private readonly string m_uriString;

        private Uri(string uriString)
        {
            m_uriString = uriString;
        }

        public static Uri Parse(string uriString)
        {
            return new Uri(uriString);
        }

        public override string ToString()
        {
            return m_uriString;
        }
    }
}
