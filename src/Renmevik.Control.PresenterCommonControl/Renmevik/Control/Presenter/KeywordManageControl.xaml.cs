/*
 * Code-behind for one keyword management item. It registers a drag source, a drag ghost and drop
 * targets, and turns the "filter by no keyword" element into a toggle with a tooltip. Hovering
 * formats a localized string with the keyword's Name. A left click selects the keyword and flips
 * IsCheckedNot, but only when IsCheckableNot is true.
 */
using Renmevik.Common;
using Renmevik.Control.Common;
using Renmevik.Control.Presenter.Resources;
using Renmevik.ViewModel.Presenter;
using Renmevik.Windows.Controls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Renmevik.Control.Presenter
{
	/// <summary>
	/// Interaction logic for KeywordManageControl.xaml
	/// </summary>
	public partial class KeywordManageControl : DFUserControl
	{
		public KeywordManageControl()
		{
			InitializeComponent();

			InitializeDragDrop();
			InitializeFilterByNoKeyword();
		}

		void InitializeDragDrop()
		{
			// Drag & drop
			DragDropManager.SetDragSourceAdvisor(this, new KeywordManageDragSource());
			DragDropManager.SetDragSourceGhost(this, new KeywordManageDragGhostControl());

			// Place a drop target onto the keyword drop target
			DragDropManager.SetDropTargetAdvisor(m_dragDropRectangle, new KeywordManageDropTarget());

			// This is a hack to support drop in the keyword name.
			DragDropManager.SetDropTargetAdvisor(m_keywordName, new KeywordManageDropTarget());
		}

		/// <summary>
		/// Sets the hover visual state on the enclosing pseudo button and mirrors the hover into
		/// IFilterViewModel.IsDropTarget. It does nothing when there is no DFPseudoButton parent.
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

				if (isMouseOver)
				{
					VisualStateManager.GoToState(pseudoButton, "MouseOver", false);
				}
				else
				{
					VisualStateManager.GoToState(pseudoButton, "Normal", false);
				}
			}
		}

		void InitializeFilterByNoKeyword()
		{
			m_filterByNoKeyword.MouseMove += new MouseEventHandler(m_filterByNoKeyword_MouseMove);
			m_filterByNoKeyword.MouseLeave += new MouseEventHandler(m_filterByNoKeyword_MouseLeave);
			m_filterByNoKeyword.MouseLeftButtonUp += new MouseButtonEventHandler(m_filterByNoKeyword_MouseLeftButtonUp);
		}

		void m_filterByNoKeyword_MouseMove(object sender, MouseEventArgs e)
		{
			// No tooltip is shown when the DataContext isn't an IKeywordManageViewModel.
			var keywordManage = DataContext as IKeywordManageViewModel;
			if (keywordManage != null)
			{
				string tooltip = PresenterCommonStrings.IDS_TxtNotHavingThisKeyword;
				// string.Format fills the resource string's placeholders with this keyword's Name.
				tooltip = string.Format(tooltip, keywordManage.Name);
				DFTooltip.GlobalTooltip.SetTarget(m_filterByNoKeyword, tooltip, 0);
				DFTooltip.GlobalTooltip.DoMouseMove(sender, e);
			}
		}

		void m_filterByNoKeyword_MouseLeave(object sender, MouseEventArgs e)
		{
			DFTooltip.GlobalTooltip.DoMouseLeave(sender, e);
		}

		void m_filterByNoKeyword_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			DFTooltip.GlobalTooltip.Hide();
			var keywordManage = DataContext as IKeywordManageViewModel;
			// Each click toggles IsCheckedNot, so false becomes true and the next click makes it
			// false again. When the keyword isn't checkable, the click is still swallowed but
			// changes nothing.
			if ((keywordManage != null) && keywordManage.IsCheckableNot)
			{
				keywordManage.IsSelected = true;
				keywordManage.IsCheckedNot = !keywordManage.IsCheckedNot;
			}
			e.Handled = true;
		}

	}
}
