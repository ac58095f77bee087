namespace System.Windows.Controls {
	/// <summary>
	/// Represents the panel that lays out the tab items of a TabControl.
	/// </summary>
	public class TabPanel : global::System.Windows.Controls.Primitives.TabPanel
	{
	}
}
