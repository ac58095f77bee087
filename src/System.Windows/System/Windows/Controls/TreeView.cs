/*
 * Makes each generated tree node keep its expanded and selected state in sync with the bound data
 * item.
 */
using System.Windows.Data;

namespace System.Windows.Controls {
	/// <summary>
	/// Represents a control that displays hierarchical data in a tree structure.
	/// </summary>
	public class TreeView : global::System.Windows.Controls.TreeView {
		/// <summary>
		/// Both bindings have no source, so they resolve against the container's DataContext, the
		/// item it shows.
		/// </summary>
		protected override DependencyObject GetContainerForItemOverride() {
			var item = new global::System.Windows.Controls.TreeViewItem();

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
