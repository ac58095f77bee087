// Stands in for Silverlight's System.Windows.Browser.HttpUtility: URL encoding (spaces as '+') and decoding,
// as System.Net.WebUtility does it.
namespace System.Windows.Browser
{
	public static partial class HttpUtility
	{
		public static string UrlEncode(string url)
		{
			return System.Net.WebUtility.UrlEncode(url);
		}

		public static string UrlDecode(string url)
		{
			return System.Net.WebUtility.UrlDecode(url);
		}
	}
}
