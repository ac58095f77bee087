// Stands in for Silverlight's System.Windows.Browser.BrowserInformation: there is no browser
// here, so its user agent string is empty.
namespace System.Windows.Browser
{
	public partial class BrowserInformation
	{
		public string UserAgent
		{
			get { return string.Empty; }
		}
	}
}
