// Stands in for Android.Content.Intent (Mono.Android, android.content.Intent): an action with its
// extras.
using System.Collections.Generic;

namespace Android.Content
{
    public partial class Intent : Java.Lang.Object
    {
        /// <summary>
        /// Unlike Android's single extras bundle, string extras are kept apart here from other
        /// extras.
        /// </summary>
        private readonly Dictionary<string, string> m_extras = new Dictionary<string, string>();

        public Intent(string action)
        {
            Action = action;
        }

        public string Action { get; private set; }

        public Intent PutExtra(string name, string value)
        {
            m_extras[name] = value;
            return this;
        }

        public string GetStringExtra(string name)
        {
            string value;
            return m_extras.TryGetValue(name, out value) ? value : null;
        }
    }
}
