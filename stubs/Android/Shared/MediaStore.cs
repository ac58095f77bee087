// Stands in for Android.Provider.MediaStore, Android.OS.Environment, Android.App.SearchManager,
// Android.OS.StrictMode, Java.Text.SimpleDateFormat and Java.Util.Date (Mono.Android): names and
// constants the code passes on; StrictMode keeps its policy; dates format with .NET's clock.
namespace Android.OS
{
    public static partial class Environment
    {
        public static string DirectoryMovies
        {
            get { return "Movies"; }
        }
    }

    public sealed partial class StrictMode : Java.Lang.Object
    {

        public sealed partial class VmPolicy : Java.Lang.Object
        {
            public partial class Builder : Java.Lang.Object
            {
            }
        }
    }
}

namespace Android.App
{
    public partial class SearchManager : Java.Lang.Object
    {
    }
}

namespace Java.Util
{
    public partial class Date : Java.Lang.Object
    {
        public Date()
        {
            Value = System.DateTime.Now;
        }

        internal System.DateTime Value { get; private set; }
    }
}

namespace Java.Text
{
    public partial class SimpleDateFormat : Java.Lang.Object
    {
        private readonly string m_pattern;

        public SimpleDateFormat(string pattern)
        {
            m_pattern = pattern;
        }

        // The patterns the code uses (yyyy, MM, dd, HH, mm, ss) read the same in .NET.
        public string Format(Java.Util.Date date)
        {
            return date.Value.ToString(m_pattern, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
