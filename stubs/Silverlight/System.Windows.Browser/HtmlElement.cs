// Stands in for Silverlight's System.Windows.Browser.HtmlElement (HtmlPage.Plugin, the <object>
// element of the plug-in): its attributes are kept in a dictionary, none set at the start.
using System.Collections.Generic;

namespace System.Windows.Browser
{
	public partial class HtmlElement : ScriptObject
	{
		private readonly Dictionary<string, string> m_attributes = new Dictionary<string, string>();

		/// <summary>
		/// The attribute's value, or null when it was never set.
		/// </summary>
		public string GetAttribute(string name)
		{
			string value;
			return m_attributes.TryGetValue(name, out value) ? value : null;
		}

		public void SetAttribute(string name, string value)
		{
			m_attributes[name] = value;
		}
	}
}
