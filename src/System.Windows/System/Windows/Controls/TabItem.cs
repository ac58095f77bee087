namespace System.Windows.Controls {
	/// <summary>
	/// Represents an item inside a TabControl. A TabItem has a Header property which provides a place to specify the header content of the tab and an Content property which provides a place to specify the content you want shown upon that tab.
	/// </summary>
	public class TabItem : global::System.Windows.Controls.TabItem
	{
	}
}
