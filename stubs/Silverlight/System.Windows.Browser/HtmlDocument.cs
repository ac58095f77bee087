// Stands in for Silverlight's System.Windows.Browser.HtmlDocument (HtmlPage.Document): its
// document.cookie, a cookie jar kept for the running program. Assigning "key=value; expires=date"
// adds or replaces that one cookie (a past date removes it); reading gives "k1=v1; k2=v2".
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace System.Windows.Browser
{
	public partial class HtmlDocument : ScriptObject
	{
		private readonly Dictionary<string, KeyValuePair<string, DateTime>> m_cookies = new Dictionary<string, KeyValuePair<string, DateTime>>();

		/// <summary>
		/// The address of the page the application was served from: there is no page, so it is the
		/// setting RENMEVIK_PAGE_URI (an environment variable), by default this machine.
		/// </summary>
		public Uri DocumentUri
		{
			get
			{
				string pageUri = Environment.GetEnvironmentVariable("RENMEVIK_PAGE_URI");
				return new Uri(string.IsNullOrEmpty(pageUri) ? "http://localhost/" : pageUri);
			}
		}

		public string Cookies
		{
			get
			{
				DateTime now = DateTime.UtcNow;
				return string.Join("; ", m_cookies.Where(c => c.Value.Value > now).Select(c => c.Key + "=" + c.Value.Key));
			}
			set
			{
				string[] parts = value.Split(';');
				int equalIndex = parts[0].IndexOf('=');
				if (equalIndex <= 0)
				{
					return;
				}
				string key = parts[0].Substring(0, equalIndex).Trim();
				string cookieValue = parts[0].Substring(equalIndex + 1);
				DateTime expires = DateTime.MaxValue;
				foreach (string part in parts.Skip(1))
				{
					string attribute = part.Trim();
					if (attribute.StartsWith("expires=", StringComparison.OrdinalIgnoreCase))
					{
						expires = DateTime.Parse(attribute.Substring("expires=".Length), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
					}
				}
				if (expires <= DateTime.UtcNow)
				{
					m_cookies.Remove(key);
				}
				else
				{
					m_cookies[key] = new KeyValuePair<string, DateTime>(cookieValue, expires);
				}
			}
		}
	}
}
