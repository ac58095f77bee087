// Stands in for Silverlight's System.Windows.Controls.HyperlinkButton: a button that opens its
// NavigateUri when clicked. There is no hosting page, so every target opens the address in the
// system's web browser.
using System.Diagnostics;
using System.Windows.Controls.Primitives;

namespace System.Windows.Controls
{
	public partial class HyperlinkButton : ButtonBase
	{
		public Uri NavigateUri { get; set; }

		public string TargetName { get; set; }

		protected override void OnClick()
		{
			base.OnClick();
			if (this.NavigateUri != null)
			{
				Process.Start(new ProcessStartInfo(this.NavigateUri.AbsoluteUri) { UseShellExecute = true });
			}
		}
	}
}
