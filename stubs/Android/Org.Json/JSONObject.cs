// Stands in for Org.Json.JSONObject (Mono.Android, org.json): named string values; a missing name
// throws, as org.json does.
using System.Collections.Generic;

namespace Org.Json
{
    public partial class JSONObject : Java.Lang.Object
    {
        private readonly Dictionary<string, string> m_values = new Dictionary<string, string>();

        public JSONObject Put(string name, string value)
        {
            m_values[name] = value;
            return this;
        }

        public string GetString(string name)
        {
            string value;
            if (!m_values.TryGetValue(name, out value))
                throw new Java.Lang.RuntimeException("No value for " + name);
            return value;
        }
    }
}
