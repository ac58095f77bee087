/*
 * Code-behind for one keyword definition item. It registers a drag source, a drag ghost and drop
 * targets, runs an inline rename text box driven by the view model's IsEditing flag, and handles
 * the tooltip and click on the part-of-template picto. When the control loads, it takes the
 * DataContext as a KeywordDefineViewModel and subscribes to its PropertyChanged. When IsEditing
 * turns true, the current text is saved and the caret goes to the end. Return, Escape or losing
 * focus set IsEditing to false, and the property handler then puts the saved name back if the box
 * was left empty.
 */
using System;
using Renmevik.ViewModel.Presenter;
using Renmevik.Control.Common;
using Renmevik.Control.Presenter.Resources;
using Renmevik.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using Renmevik.Common;

namespace Renmevik.Control.Presenter
{
	/// <summary>
	/// Interaction logic for KeywordDefineControl.xaml
	/// </summary>
	public partial class KeywordDefineControl : DFUserControl
	{
		/// <summary>
		/// Set in the Loaded handler. The key, focus and property handlers below dereference it, so
		/// they depend on the DataContext being a KeywordDefineViewModel at load time.
		/// </summary>
		KeywordDefineViewModel m_keywordDefine = null;
		/// <summary>
		/// Text of the name box when editing began. Escape restores it, and so does ending an edit
		/// with an empty box. It starts as an empty string.
		/// </summary>
		string m_lastEditedName;

		public KeywordDefineControl()
		{
			InitializeComponent();

			InitializeDragDrop();
			InitializeKeywordNameEdition();
			InitializePartOfTemplate();
		}

		void InitializeDragDrop()
		{
			// Drag & drop
			DragDropManager.SetDragSourceAdvisor(this, new KeywordDefineDragSource());
			DragDropManager.SetDragSourceGhost(this, new KeywordDefineDragGhostControl());

			// Place a drop target onto the keyword drop target
			DragDropManager.SetDropTargetAdvisor(m_dragDropRectangle, new KeywordDefineDropTarget());

			// This is a hack to support drop in the keyword name.
			DragDropManager.SetDropTargetAdvisor(m_keywordName, new KeywordDefineDropTarget());
		}

		/// <summary>
		/// Does nothing unless the control sits inside a DFPseudoButton. In that case IsDropTarget
		/// is not touched either, even if the DataContext is a filter.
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

		void InitializeKeywordNameEdition()
		{
			this.Loaded += new RoutedEventHandler(KeywordDefineControl_Loaded);
			m_lastEditedName = String.Empty;
		}

		void KeywordDefineControl_Loaded(object sender, RoutedEventArgs e)
		{
			// The handlers are attached here rather than in the constructor, together with reading
			// the DataContext, so that all of them see the same view model.
			m_editedName.KeyDown += new KeyEventHandler(m_editedName_KeyDown);
			m_editedName.LostFocus += new RoutedEventHandler(m_editedName_LostFocus);
			m_keywordDefine = this.DataContext as KeywordDefineViewModel;
			if (m_keywordDefine != null)
			{
				m_keywordDefine.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnKeywordDefineViewModelPropertyChanged);
				// A keyword that is still being created starts with keyboard focus in its name
				// box, ready for typing.
				if (m_keywordDefine.IsCreating)
				{
					m_editedName.Focus();
				}
			}
		}

		void m_editedName_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return)
			{
				m_keywordDefine.IsEditing = false;
			}
			else if (e.Key == Key.Escape)
			{
				m_editedName.Text = m_lastEditedName;
				m_keywordDefine.IsEditing = false;
			}
			else if (e.Key == Key.Left)
			{
				// At the text edges, the arrow key is marked handled so it stops routing on to the
				// containing elements. Inside the text it behaves normally.
				if (m_editedName.SelectionStart == 0)
				{
					e.Handled = true;
				}
			}
			else if (e.Key == Key.Right)
			{
				if (m_editedName.SelectionStart == m_editedName.Text.Length)
				{
					e.Handled = true;
				}
			}
		}

		void m_editedName_LostFocus(object sender, RoutedEventArgs e)
		{
			m_keywordDefine.IsEditing = false;
		}

		void OnKeywordDefineViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (IsProperty(sender, e, "IsEditing"))
			{
				if (m_keywordDefine.IsEditing)
				{
					// The snapshot is taken before focusing so Escape can revert to it.
					// Select(length, 0) places the caret after the last character with nothing
					// selected.
					m_lastEditedName = m_editedName.Text;
					m_editedName.Focus();
					m_editedName.Select(m_editedName.Text.Length, 0);
				}
				else
				{
					// Example: when creating with the box left empty, EditedName is cleared and
					// the box stays empty, because the snapshot was empty too. When renaming "Foo"
					// and clearing the box, the text reverts to "Foo".
					if (m_keywordDefine.IsCreating && String.IsNullOrEmpty(m_editedName.Text))
					{
						m_keywordDefine.EditedName = String.Empty;
					}
					if (String.IsNullOrEmpty(m_editedName.Text))
					{
						m_editedName.Text = m_lastEditedName;
					}
				}
			}
		}

		void InitializePartOfTemplate()
		{
			m_pictoPartOfTemplate.MouseMove += new MouseEventHandler(m_pictoPartOfTemplate_MouseMove);
			m_pictoPartOfTemplate.MouseLeave += new MouseEventHandler(m_pictoPartOfTemplate_MouseLeave);
			m_pictoPartOfTemplate.MouseLeftButtonUp += new MouseButtonEventHandler(m_pictoPartOfTemplate_MouseLeftButtonUp);
		}
		void m_pictoPartOfTemplate_MouseMove(object sender, MouseEventArgs e)
		{
			string tooltip = PresenterCommonStrings.IDS_ToolTipKeywordPartOfTemplate;
			DFTooltip.GlobalTooltip.SetTarget(m_pictoPartOfTemplate, tooltip, 0);
			DFTooltip.GlobalTooltip.DoMouseMove(sender, e);
		}
		void m_pictoPartOfTemplate_MouseLeave(object sender, MouseEventArgs e)
		{
			DFTooltip.GlobalTooltip.DoMouseLeave(sender, e);
		}
		void m_pictoPartOfTemplate_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			// Hides the tooltip first so it doesn't linger, then selects the keyword. The event is
			// marked handled even when the DataContext isn't a keyword, so the click doesn't reach
			// the parent elements.
			DFTooltip.GlobalTooltip.Hide();
			var keywordDefine = DataContext as IKeywordDefineViewModel;
			if (keywordDefine != null)
			{
				keywordDefine.IsSelected = true;
			}
			e.Handled = true;
		}
	}
}
