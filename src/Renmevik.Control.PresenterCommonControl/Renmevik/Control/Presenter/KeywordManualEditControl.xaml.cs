using System.Windows.Controls;

namespace Renmevik.Control.Presenter
{
	/// <summary>
	/// One keyword of KeywordListManualEditControl, edited as its head and tail.
	/// </summary>
	public partial class KeywordManualEditControl : UserControl
	{
		public KeywordManualEditControl()
		{
			InitializeComponent();
		}
	}
}
