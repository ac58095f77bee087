// Stands in for AndroidX.Preference (Xamarin.AndroidX.Preference): PreferenceFragmentCompat and the
// Preference, PreferenceCategory, ListPreference and CheckBoxPreference it finds by key, with their
// click and change events. Preferences keep their values; no screen is inflated from XML.
using System;

namespace AndroidX.Preference
{
    public partial class Preference : Java.Lang.Object
    {
        public Preference(Android.Content.Context context)
        {
        }

        public string Title { get; set; }

        public string Summary { get; set; }

        public bool Visible { get; set; } = true;

        /// <summary>
        /// Nothing in this stub raises this event or PreferenceChange, while AndroidX raises them
        /// when the user taps or changes the preference.
        /// </summary>
        public event EventHandler<PreferenceClickEventArgs> PreferenceClick;

        public event EventHandler<PreferenceChangeEventArgs> PreferenceChange;

        public partial class PreferenceClickEventArgs : EventArgs
        {
            public PreferenceClickEventArgs(bool handled, Preference preference)
            {
                Handled = handled;
                Preference = preference;
            }

            public bool Handled { get; set; }

            public Preference Preference { get; private set; }
        }

        public partial class PreferenceChangeEventArgs : EventArgs
        {
            public PreferenceChangeEventArgs(bool handled, Preference preference, Java.Lang.Object newValue)
            {
                Handled = handled;
                Preference = preference;
                NewValue = newValue;
            }

            public bool Handled { get; set; }

            public Preference Preference { get; private set; }

            public Java.Lang.Object NewValue { get; private set; }
        }
    }

    public partial class PreferenceGroup : Preference
    {
        public PreferenceGroup(Android.Content.Context context)
            : base(context)
        {
        }
    }

    public partial class PreferenceCategory : PreferenceGroup
    {
        public PreferenceCategory(Android.Content.Context context)
            : base(context)
        {
        }
    }

    public partial class TwoStatePreference : Preference
    {
        public TwoStatePreference(Android.Content.Context context)
            : base(context)
        {
        }

        public bool Checked { get; set; }
    }

    public partial class CheckBoxPreference : TwoStatePreference
    {
        public CheckBoxPreference(Android.Content.Context context)
            : base(context)
        {
        }
    }

    public partial class ListPreference : Preference
    {
        private string[] m_entries = new string[0];
        private string[] m_entryValues = new string[0];

        public ListPreference(Android.Content.Context context)
            : base(context)
        {
        }

        public string Value { get; set; }

        public void SetEntries(string[] entries)
        {
            m_entries = entries;
        }

        public void SetEntryValues(string[] entryValues)
        {
            m_entryValues = entryValues;
        }
    }

    public abstract partial class PreferenceFragmentCompat : AndroidX.Fragment.App.Fragment
    {
        public abstract void OnCreatePreferences(Android.OS.Bundle savedInstanceState, string rootKey);

        // No XML is inflated here, so the screen holds no preference and none is found by key.
        public void AddPreferencesFromResource(int preferencesResId)
        {
        }

        public Preference FindPreference(string key)
        {
            return null;
        }
    }
}
