// Stands in for Silverlight's System.Windows.Browser.ScriptObject: a JavaScript object of the
// hosting page. There is no script engine here: the object has no methods, and only the
// properties the program set on it.
using System.Collections.Generic;

namespace System.Windows.Browser
{
	public partial class ScriptObject
	{
		private readonly Dictionary<string, object> m_properties = new Dictionary<string, object>();

		/// <summary>
		/// The value the program set, or null when none was set.
		/// </summary>
		public object GetProperty(string name)
		{
			object value;
			return m_properties.TryGetValue(name, out value) ? value : null;
		}

		public void SetProperty(string name, object value)
		{
			m_properties[name] = value;
		}

		public object Invoke(string name, params object[] args)
		{
			throw new InvalidOperationException("No script method '" + name + "': there is no browser page.");
		}
	}
}
