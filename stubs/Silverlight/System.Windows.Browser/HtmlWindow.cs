// Stands in for Silverlight's System.Windows.Browser.HtmlWindow (HtmlPage.Window): navigation
// opens the address in the system's web browser, alerts are message boxes, and scripts cannot
// run (there is no page).
using System.Diagnostics;

namespace System.Windows.Browser
{
	public partial class HtmlWindow : ScriptObject
	{
		/// <summary>
		/// The bookmark of the page's address (after '#'): kept for the running program, empty at
		/// the start.
		/// </summary>
		public string CurrentBookmark { get; set; } = string.Empty;

		public void Navigate(Uri navigateToUri)
		{
			OpenInBrowser(navigateToUri);
		}

		/// <summary>
		/// No script engine: every script fails.
		/// </summary>
		public object Eval(string code)
		{
			throw new InvalidOperationException("No script can run: there is no browser page.");
		}

		public void Alert(string alertText)
		{
			MessageBox.Show(alertText);
		}

		internal static void OpenInBrowser(Uri navigateToUri)
		{
			Process.Start(new ProcessStartInfo(navigateToUri.AbsoluteUri) { UseShellExecute = true });
		}
	}
}
