/*
 * Tells single clicks from double clicks on the navigation tree list box using a 200 ms
 * DispatcherTimer, and starts renaming an item that is clicked again while already selected. A
 * first click records the item and starts the timer. A second click on the same item before the
 * tick counts as a double click. Otherwise the tick runs the single-click logic. Init must be
 * called first, because it sets the interval and attaches the Tick handler.
 */
using Renmevik.Common;
using Renmevik.Control.Common;
using Renmevik.ViewModel.Presenter;
using System;
using System.Windows.Input;
using System.Windows.Threading;

namespace Renmevik.Control.Presenter
{
	/// <summary>
	/// Interaction logic for NavigationTreeDefinitionListEditControl.xaml
	/// </summary>
	public partial class NavigationTreeDefinitionListEditControl : DFUserControl
	{
		/// <summary>
		/// Item of the pending or most recent click, compared against the next click.
		/// </summary>
		INavigationTreeDefinitionViewModel m_clickedNavigationTree = null;
		/// <summary>
		/// Item that the previous completed click resolved to. A repeat click on it turns on
		/// editing.
		/// </summary>
		INavigationTreeDefinitionViewModel m_lastSelectedNavigationTree = null;

		DispatcherTimer m_doubleClickTimer = new DispatcherTimer();
		/// <summary>
		/// True while the timer waits to see whether a second click arrives.
		/// </summary>
		bool m_doubleClickFlag = false;

		public NavigationTreeDefinitionListEditControl()
		{
			InitializeComponent();
		}

		public void Init(INavigationTreeDefinitionListEditViewModel navigationTreeDefinitionListEditViewModel, CommandBindingCollection commandBindings)
		{
			base.Init(navigationTreeDefinitionListEditViewModel, commandBindings);
			m_navigationTreeDefinitionEditControl.Init(navigationTreeDefinitionListEditViewModel.NavigationTreeDefinitionEditVM, commandBindings);
			SetDataContext();

			m_doubleClickTimer.Interval = TimeSpan.FromMilliseconds(200);
			m_doubleClickTimer.Tick += new EventHandler(doubleClickTimer_Tick);
			m_doubleClickFlag = false;
		}

		void NavigationTreeListBox_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			var navigationTreeListBox = sender as System.Windows.Controls.ListBox;
			if (navigationTreeListBox != null)
			{
				var clickedNavigationTree = navigationTreeListBox.SelectedItem as INavigationTreeDefinitionViewModel;
				if (clickedNavigationTree!=null)
				{
					ManageDoubleClick(clickedNavigationTree);
				}
			}
		}

		void ManageDoubleClick(INavigationTreeDefinitionViewModel clickedNavigationTree)
		{
			// Example: a click on A at 0 ms starts the timer, and another click on A at 150 ms is
			// a double click. Without that second click, the tick at 200 ms runs the single click.
			// A click on a different item while waiting becomes the new pending click instead.
			if ((clickedNavigationTree == m_clickedNavigationTree) && m_doubleClickFlag)
			{
				// This is a double-click
				m_doubleClickTimer.Stop();
				m_doubleClickFlag = false;
				DoDoubleClick();
			}
			else
			{
				// This is a new click
				m_clickedNavigationTree = clickedNavigationTree;
				m_doubleClickTimer.Start();
				m_doubleClickFlag = true;
			}
		}

		void doubleClickTimer_Tick(object sender, EventArgs e)
		{
			m_doubleClickTimer.Stop();
			m_doubleClickFlag = false;

			DoSingleClick();
		}

		void DoSingleClick()
		{
			// The first click on A only records it. A later click on A, single or double, sets
			// IsEditing, because A is then the last selected item.
			if ((m_clickedNavigationTree != null) && (m_clickedNavigationTree == m_lastSelectedNavigationTree))
			{
				m_clickedNavigationTree.IsEditing = true;
			}

			m_lastSelectedNavigationTree = m_clickedNavigationTree;
		}

		/// <summary>
		/// A double click goes through the same logic as a single click.
		/// </summary>
		void DoDoubleClick()
		{
			DoSingleClick();
		}
	}
}
