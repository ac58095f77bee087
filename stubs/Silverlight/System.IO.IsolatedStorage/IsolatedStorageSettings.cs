// Stands in for Silverlight's System.IO.IsolatedStorage.IsolatedStorageSettings: the
// application's key/value settings (Silverlight writes them to isolated storage when the
// application exits; the stand-in keeps them for the running program).
using System.Collections.Generic;

namespace System.IO.IsolatedStorage
{
	public sealed partial class IsolatedStorageSettings
	{
		private static readonly IsolatedStorageSettings s_applicationSettings = new IsolatedStorageSettings();
		private readonly Dictionary<string, object> m_settings = new Dictionary<string, object>();

		public static IsolatedStorageSettings ApplicationSettings
		{
			get { return s_applicationSettings; }
		}

		public object this[string key]
		{
			get { return m_settings[key]; }
			set { m_settings[key] = value; }
		}

		public bool Contains(string key)
		{
			return m_settings.ContainsKey(key);
		}

		public bool Remove(string key)
		{
			return m_settings.Remove(key);
		}

		public bool TryGetValue<T>(string key, out T value)
		{
			object stored;
			if (m_settings.TryGetValue(key, out stored) && stored is T)
			{
				value = (T)stored;
				return true;
			}
			value = default(T);
			return false;
		}
	}
}
