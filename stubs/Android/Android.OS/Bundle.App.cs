// Stands in for more of Android.OS.Bundle, Handler and Looper (Mono.Android): integer values, a key
// test, a handler for a given looper, and the main looper.
// Stands in for Android.OS.Bundle's booleans and GetString with a default (Mono.Android): kept by key.
using System.Collections.Generic;

namespace Android.OS
{
    public partial class Bundle
    {
        private readonly Dictionary<string, int> m_ints = new Dictionary<string, int>();

        public void PutInt(string key, int value)
        {
            m_ints[key] = value;
        }

        public int GetInt(string key)
        {
            int value;
            return m_ints.TryGetValue(key, out value) ? value : 0;
        }

        public bool ContainsKey(string key)
        {
            return m_strings.ContainsKey(key) || m_ints.ContainsKey(key);
        }
    }

    public partial class Handler
    {
        public Handler(Looper looper)
        {
            Looper = looper;
        }
    }

    public sealed partial class Looper
    {
        private static readonly Looper s_mainLooper = new Looper();

        public static Looper MainLooper
        {
            get { return s_mainLooper; }
        }
    }
}

namespace Android.OS
{
    public partial class Bundle
    {
        private readonly Dictionary<string, bool> m_booleans = new Dictionary<string, bool>();

        public void PutBoolean(string key, bool value)
        {
            m_booleans[key] = value;
        }

        public bool GetBoolean(string key)
        {
            bool value;
            return m_booleans.TryGetValue(key, out value) && value;
        }

        public bool GetBoolean(string key, bool defaultValue)
        {
            bool value;
            return m_booleans.TryGetValue(key, out value) ? value : defaultValue;
        }

        public string GetString(string key, string defaultValue)
        {
            string value;
            return m_strings.TryGetValue(key, out value) ? value : defaultValue;
        }
    }
}
