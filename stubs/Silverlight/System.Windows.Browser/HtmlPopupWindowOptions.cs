// Stands in for Silverlight's System.Windows.Browser.HtmlPopupWindowOptions: the features of a
// pop-up window opened by HtmlPage.PopupWindow.
namespace System.Windows.Browser
{
	public partial class HtmlPopupWindowOptions
	{
		public int Width { get; set; }
		public int Height { get; set; }
		public bool Directories { get; set; }
		public bool Location { get; set; }
		public bool Menubar { get; set; }
		public bool Resizeable { get; set; }
		public bool Scrollbars { get; set; }
		public bool Status { get; set; }
		public bool Toolbar { get; set; }
	}
}
