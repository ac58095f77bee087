// Stands in for Android.OS.Bundle's booleans and GetString with a default (Mono.Android): kept by key.
using System.Collections.Generic;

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
