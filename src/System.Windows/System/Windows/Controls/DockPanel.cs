/*
 * Exposes the platform DockPanel under this namespace, adding no members.
 */
namespace System.Windows.Controls {
	public class DockPanel : global::System.Windows.Controls.DockPanel
	{
	}
}
