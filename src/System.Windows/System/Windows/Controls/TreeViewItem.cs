/*
 * Creates child containers whose expansion and selection follow the child data item's own
 * properties.
 */
using System.Windows.Data;

namespace System.Windows.Controls {
	/// <summary>
	/// Represents a selectable item in a TreeView control.
	/// </summary>
	public class TreeViewItem : global::System.Windows.Controls.TreeViewItem {
		protected override DependencyObject GetContainerForItemOverride() {
			var item = new global::System.Windows.Controls.TreeViewItem();

			// TwoWay lets expanding or collapsing the node in the UI write the new value back to
			// the item's IsExpanded.
			Binding b = new Binding("IsExpanded");
			b.Mode = BindingMode.TwoWay;
			item.SetBinding(global::System.Windows.Controls.TreeViewItem.IsExpandedProperty, b);

			Binding b2 = new Binding("IsSelected");
			b2.Mode = BindingMode.TwoWay;
			item.SetBinding(global::System.Windows.Controls.TreeViewItem.IsSelectedProperty, b2);

			return item;
		}
	}
}
