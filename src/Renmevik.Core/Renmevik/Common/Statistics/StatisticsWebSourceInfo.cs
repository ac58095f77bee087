/*
 * Parses a web link once at construction and reads its df_source query value, unescaped, as a
 * source name; reading falls back to an empty string on any failure.
 */
using System;
using System.Collections.Specialized;

namespace Renmevik.Common.Statistics
{
	public class StatisticsWebSourceInfo {
		public const string RENMEVIK_SOURCE = "df_source";
		readonly UriBuilder m_uriBuilder;

		public StatisticsWebSourceInfo(string fullWebLink) {
			try {
				m_uriBuilder = new UriBuilder(fullWebLink);
			} 
			catch (Exception ex) {
				// A link that UriBuilder rejects surfaces as ArgumentException, with the original
				// exception kept as its inner exception.
				throw new ArgumentException("Invalid web link to parse", ex);
			}
		}

		public string SourceName {
			get {
				try
				{
					var sourceStr = ParsedQueryString[RENMEVIK_SOURCE];
					return !string.IsNullOrEmpty(sourceStr) ? Uri.UnescapeDataString(sourceStr) : string.Empty;
				}
				catch (Exception)
				{
					// In case of exception, simply return an empty string
					return string.Empty;
				}

			}
		}

		NameValueCollection ParsedQueryString
		{
			get
			{
				NameValueCollection nvc = new NameValueCollection();

				if(!string.IsNullOrEmpty(m_uriBuilder.Query))
				{
				// split the query string first
					string[] queryVariables = m_uriBuilder.Query.Split('&');
					foreach (string substr in queryVariables)
					{
						string[] val = substr.Split('=');
						if (val.Length > 0)
						{
							// The query keeps its leading '?', so it is trimmed from the first
							// key; for example, '?df_source=a%20b' yields key 'df_source' and
							// value 'a%20b'.
							string key = val[0].Trim('?', ' ');
							string value = val.Length > 1 ? val[1].Trim() : string.Empty;
                            nvc.Add(key, value);
						}
					}
				}

				return nvc;
			}
		}
	}
}
