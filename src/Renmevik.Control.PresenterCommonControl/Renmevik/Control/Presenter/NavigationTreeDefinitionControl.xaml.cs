/*
 * Inline rename for a navigation tree definition, following the view model's IsEditing flag. On
 * load, the control takes the DataContext as a NavigationTreeDefinitionViewModel and subscribes to
 * its PropertyChanged. When IsEditing becomes true, the current text is saved and the caret moves
 * to the end. Return, Escape or losing focus set IsEditing to false. Escape first restores the
 * saved text, and an edit that ends with an empty box also gets the saved text back.
 */
using Renmevik.Common;
using Renmevik.Control.Common;
using Renmevik.ViewModel.Presenter;
using System;
using System.Windows;
using System.Windows.Input;

namespace Renmevik.Control.Presenter
{
	/// <summary>
	/// Interaction logic for NavigationTreeDefinitionControl.xaml
	/// </summary>
	public partial class NavigationTreeDefinitionControl : DFUserControl
	{
		/// <summary>
		/// Captured in the Loaded handler. The key and focus handlers dereference it without a
		/// check.
		/// </summary>
		NavigationTreeDefinitionViewModel m_navigationTree = null;
		/// <summary>
		/// Snapshot of the name box taken when editing starts, and the value restored on Escape or
		/// on an empty result.
		/// </summary>
		string lastEditedName;

		public NavigationTreeDefinitionControl()
		{
			InitializeComponent();
			InitializeNavigationTreeNameEdition();
		}

		private void InitializeNavigationTreeNameEdition()
		{
			this.Loaded += new RoutedEventHandler(NavigationTreeDefinitionControl_Loaded);
			lastEditedName = String.Empty;
		}

		void NavigationTreeDefinitionControl_Loaded(object sender, RoutedEventArgs e)
		{
			m_editedName.KeyDown += new KeyEventHandler(m_editedName_KeyDown);
			m_editedName.LostFocus += new RoutedEventHandler(m_editedName_LostFocus);
			m_navigationTree = this.DataContext as NavigationTreeDefinitionViewModel;
			if (m_navigationTree != null)
			{
				m_navigationTree.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnNavigationTreeDefinitionViewModelPropertyChanged);
			}
		}

		void m_editedName_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return)
			{
				m_navigationTree.IsEditing = false;
			}
			else if (e.Key == Key.Escape)
			{
				m_editedName.Text = lastEditedName;
				m_navigationTree.IsEditing = false;
			}
			else if (e.Key == Key.Left)
			{
				// At the text edges, Left and Right are marked handled so they stop routing on to
				// the containing elements.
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
			m_navigationTree.IsEditing = false;
		}

		void OnNavigationTreeDefinitionViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (IsProperty(sender, e, "IsEditing"))
			{
				if (m_navigationTree.IsEditing)
				{
					lastEditedName = m_editedName.Text;
					m_editedName.Focus();
					m_editedName.Select(m_editedName.Text.Length, 0);
				}
				else
				{
					// Example: clearing "Tree 1" and pressing Return turns editing off and puts
					// "Tree 1" back in the box.
					if (String.IsNullOrEmpty(m_editedName.Text))
					{
						m_editedName.Text = lastEditedName;
					}
				}
			}
		}
	}
}
