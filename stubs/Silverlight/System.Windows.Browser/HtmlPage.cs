// Stands in for Silverlight's System.Windows.Browser.HtmlPage: the HTML page that hosts the
// plug-in. The program runs in no browser page here: the plug-in element, the window and the
// document are the stand-ins beside this file.
namespace System.Windows.Browser
{
	public static partial class HtmlPage
	{
		private static readonly HtmlElement s_plugin = new HtmlElement();
		private static readonly HtmlWindow s_window = new HtmlWindow();
		private static readonly HtmlDocument s_document = new HtmlDocument();
		private static readonly BrowserInformation s_browserInformation = new BrowserInformation();

		private static readonly Collections.Generic.Dictionary<string, object> s_scriptableObjects = new Collections.Generic.Dictionary<string, object>();

		/// <summary>
		/// Registers the object under the name page script would reach it by; there is no page
		/// script here, so it is only kept.
		/// </summary>
		public static void RegisterScriptableObject(string scriptKey, object instance)
		{
			s_scriptableObjects[scriptKey] = instance;
		}

		public static HtmlElement Plugin
		{
			get { return s_plugin; }
		}

		public static HtmlWindow Window
		{
			get { return s_window; }
		}

		public static HtmlDocument Document
		{
			get { return s_document; }
		}

		public static BrowserInformation BrowserInformation
		{
			get { return s_browserInformation; }
		}

		/// <summary>
		/// Opens the address in the system's web browser; the options of the pop-up window do not
		/// apply to it, and no window object is handed back.
		/// </summary>
		public static HtmlWindow PopupWindow(Uri navigateToUri, string target, HtmlPopupWindowOptions options)
		{
			HtmlWindow.OpenInBrowser(navigateToUri);
			return null;
		}
	}
}
