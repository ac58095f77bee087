// Stands in for the members of Android.Content.Intent (Mono.Android) that start an activity of this
// app: the target class, added flags, typed extras and the extras bundle.
using System;

namespace Android.Content
{
    public partial class Intent
    {
        public Intent()
        {
        }

        public Intent(Context packageContext, Type type)
        {
            ComponentType = type;
        }

        // The activity class the intent starts.
        public Type ComponentType { get; private set; }

        public string DataString
        {
            get { return Data?.ToString(); }
        }

        public Android.OS.Bundle Extras
        {
            get
            {
                var bundle = new Android.OS.Bundle();
                foreach (var pair in m_extras)
                    bundle.PutString(pair.Key, pair.Value);
                return bundle;
            }
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent PutExtra(string name, bool value)
        {
            m_objectExtras[name] = value;
            return this;
        }

        public Intent PutExtra(string name, int value)
        {
            m_objectExtras[name] = value;
            return this;
        }

        public Intent PutExtra(string name, long value)
        {
            m_objectExtras[name] = value;
            return this;
        }

        public bool GetBooleanExtra(string name, bool defaultValue)
        {
            object value = GetExtra(name);
            return value is bool ? (bool)value : defaultValue;
        }

        public int GetIntExtra(string name, int defaultValue)
        {
            object value = GetExtra(name);
            return value is int ? (int)value : defaultValue;
        }
    }
}
