// Stands in for the formatting overloads of Android.Util.Log and Log.Verbose (Mono.Android).
namespace Android.Util
{
    public static partial class Log
    {
        /// <summary>
        /// Each format overload runs string.Format, then hands the text to the plain overload of
        /// its level.
        /// </summary>
        public static int Verbose(string tag, string msg)
        {
            return Write("V", tag, msg);
        }

        public static int Error(string tag, string format, params object[] args)
        {
            return Error(tag, string.Format(format, args));
        }

        public static int Warn(string tag, string format, params object[] args)
        {
            return Warn(tag, string.Format(format, args));
        }

        public static int Info(string tag, string format, params object[] args)
        {
            return Info(tag, string.Format(format, args));
        }

        public static int Verbose(string tag, string format, params object[] args)
        {
            return Verbose(tag, string.Format(format, args));
        }
    }
}
