// Stands in for Android.OS.Bundle and Android.OS.Handler (Mono.Android): a map of saved values, and
// a poster of actions to the thread of its creator's looper (run at once here).
using System;
using System.Collections.Generic;

namespace Android.OS
{
    public partial class Bundle : Java.Lang.Object
    {
        private readonly Dictionary<string, string> m_strings = new Dictionary<string, string>();

        public void PutString(string key, string value)
        {
            m_strings[key] = value;
        }

        public string GetString(string key)
        {
            string value;
            return m_strings.TryGetValue(key, out value) ? value : null;
        }
    }

    public partial class Handler : Java.Lang.Object
    {
        public Handler()
        {
            Looper = Looper.MyLooper();
        }

        public Looper Looper { get; private set; }

        public bool Post(Action action)
        {
            action();
            return true;
        }

        // Posting later needs a message loop, which this stand-in has none of: the action is dropped.
        public bool PostDelayed(Action action, long delayMillis)
        {
            return true;
        }

        // Nothing is ever pending here, so there is nothing to remove.
        public void RemoveCallbacks(Action action)
        {
        }
    }
}
