// Stands in for Android.OS.Bundle's int values (Mono.Android): PutInt, GetInt and ContainsKey.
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
            return m_ints.ContainsKey(key) || m_strings.ContainsKey(key);
        }
    }
}
