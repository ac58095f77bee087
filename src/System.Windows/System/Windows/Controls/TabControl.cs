namespace System.Windows.Controls {
	/// <summary>
	/// Represents a selectable tabbed list of items, each of which might hold one or more elements.
	/// </summary>
	public class TabControl : global::System.Windows.Controls.TabControl
	{
	}
}
