using System.Windows;
using Renmevik.Control.Common;
using Renmevik.ViewModel.Presenter;
using Renmevik.Windows.Controls;

namespace Renmevik.Control.Presenter
{
	/// <summary>
	/// One collection of the collection list: it is dragged as a collection and takes presenter
	/// items dropped on it (moved or duplicated into the collection).
	/// </summary>
	public partial class CollectionManageControl : DFUserControl
	{
		public CollectionManageControl()
		{
			InitializeComponent();

			DragDropManager.SetDragSourceAdvisor(this, new CollectionManageDragSource());
			DragDropManager.SetDropTargetAdvisor(this, new CollectionManageDropTarget());
		}

		/// <summary>
		/// The drop-target flag on the filter follows the hover state, and the visual state is
		/// applied to the enclosing pseudo-button, as for the keyword entries.
		/// </summary>
		public override void SetMouseOver(bool isMouseOver)
		{
			var pseudoButton = DFVisualUtilities.FindParent<DFPseudoButton>(this);
			if (pseudoButton != null)
			{
				var filter = DataContext as IFilterViewModel;
				if (filter != null)
				{
					filter.IsDropTarget = isMouseOver;
				}

				VisualStateManager.GoToState(pseudoButton, isMouseOver ? "MouseOver" : "Normal", false);
			}
		}
	}
}
