using System.Windows.Controls;

namespace Renmevik.Control.Presenter
{
	/// <summary>
	/// One keyword of the normal keyword tree (KeywordNormalTreeControl): checked to filter by it.
	/// </summary>
	public partial class KeywordNormalControl : UserControl
	{
		public KeywordNormalControl()
		{
			InitializeComponent();
		}
	}
}
