using Renmevik.Control.Common;
using Renmevik.Windows.Controls;
using System.Windows;
using System.Windows.Controls;

namespace Renmevik.Control.Presenter
{
	/// <summary>
	/// Interaction logic for NavigationTreeLevelControl.xaml
	/// </summary>
	public partial class NavigationTreeLevelControl : DFUserControl
	{
		public NavigationTreeLevelControl()
		{
			InitializeComponent();
			InitializeDragDrop();
		}

		/// <summary>
		/// Navigation levels accept drops but set no drag source, so they cannot be dragged.
		/// </summary>
		void InitializeDragDrop()
		{
			// Place a drop target onto the navigation level drop target
			DragDropManager.SetDropTargetAdvisor(m_dragDropRectangle, new NavigationTreeLevelDropTarget());

			// This is a hack to support drop in the navigation level name.
			DragDropManager.SetDropTargetAdvisor(m_navigationLevelName, new NavigationTreeLevelDropTarget());
		}
	}
}
