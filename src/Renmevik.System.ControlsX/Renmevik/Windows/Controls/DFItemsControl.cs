using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;

using Renmevik.Common;

namespace Renmevik.Windows.Controls
{
	/// <summary>
	/// Items control with click and lasso selection. Storing the selection is left to overrides.
	/// The base IsSelectionAllowed returns false, so the lasso does nothing until it is overridden.
	/// </summary>
	public class DFItemsControl : ItemsControl
	{
		/// <summary>
		/// Static: one lock blocks child-forwarded presses for every DFItemsControl. Only
		/// MouseLeftButtonDownFromChild checks it.
		/// </summary>
		public static bool m_isMouseLeftButtonLocked;

		/// <summary>
		/// Forwards a press to the DFItemsControl found below the container. Points left of or
		/// above that control are dropped; points past its right or bottom edge are not.
		/// </summary>
		public static void MouseLeftButtonDownFromContainer(UIElement container, MouseButtonEventArgs e)
		{
			Guard.ArgumentNull("container", container);
			Guard.ArgumentNull("e", e);

			DFItemsControl itemsControl = DFVisualUtilities.FindChild<DFItemsControl>(container);
			if (itemsControl != null)
			{
				Point clickPosition = e.GetPosition(itemsControl);
				if (clickPosition.X >= 0 && clickPosition.Y >= 0)
				{
					itemsControl.MouseLeftButtonDownPrivate(e);
				}
			}
		}

		public static void MouseLeftButtonUpFromContainer(UIElement container, MouseButtonEventArgs e)
		{
			Guard.ArgumentNull("container", container);
			Guard.ArgumentNull("e", e);

			DFItemsControl itemsControl = DFVisualUtilities.FindChild<DFItemsControl>(container);
			if (itemsControl != null)
			{
				Point clickPosition = e.GetPosition(itemsControl);
				if (clickPosition.X >= 0 && clickPosition.Y >= 0)
				{
					itemsControl.OnMouseLeftButtonUp(e);
				}
			}
		}

		public static void MouseLeftButtonDownFromChild(UIElement child, MouseButtonEventArgs e)
		{
			Guard.ArgumentNull("child", child);
			Guard.ArgumentNull("e", e);

			if (m_isMouseLeftButtonLocked) return;

			DFItemsControl itemsControl = DFVisualUtilities.FindParent<DFItemsControl>(child);
			if (itemsControl != null)
			{
				Point clickPosition = e.GetPosition(itemsControl);
				if (clickPosition.X >= 0 && clickPosition.Y >= 0)
				{
					itemsControl.MouseLeftButtonDownPrivate(e);
				}
			}
		}

		public static void MouseLeftButtonUpFromChild(UIElement child, MouseButtonEventArgs e)
		{
			Guard.ArgumentNull("child", child);
			Guard.ArgumentNull("e", e);

			DFItemsControl itemsControl = DFVisualUtilities.FindParent<DFItemsControl>(child);
			if (itemsControl != null)
			{
				Point clickPosition = e.GetPosition(itemsControl);
				if (clickPosition.X >= 0 && clickPosition.Y >= 0)
				{
					itemsControl.OnMouseLeftButtonUp(e);
				}
			}
		}

		public static void MouseMoveFromChild(UIElement child, MouseEventArgs e)
		{
			Guard.ArgumentNull("child", child);
			Guard.ArgumentNull("e", e);

			DFItemsControl itemsControl = DFVisualUtilities.FindParent<DFItemsControl>(child);
			if (itemsControl != null)
			{
				Point clickPosition = e.GetPosition(itemsControl);
				if (clickPosition.X >= 0 && clickPosition.Y >= 0)
				{
					itemsControl.OnMouseMove(e);
				}
			}
		}

		private bool m_isMouseDown; //we track that the mouse is/was down on this control
		private bool m_isDragging;
		private bool m_lassoHasBeenDragged;
		private bool m_isLassoSelectionDragging;
		private Point m_startDragPosition;
		private Point m_currentPosition;
		private DispatcherTimer m_autoscrollTimer;

		public static void MouseLeftButtonLock()
		{
			m_isMouseLeftButtonLocked = true;
		}

		public static void MouseLeftButtonRelease()
		{
			m_isMouseLeftButtonLocked = false;
		}

		private void MouseLeftButtonDownPrivate(MouseButtonEventArgs e)
		{
			if (GetPanel() == null) return; //this will return null when this function is called before the page is loaded, so we ignore
			m_isMouseDown = true;


			// A press on empty space starts a lasso. On an item or on the scrollbar it only sets
			// m_isMouseDown; the move or the release then decides the selection.
			if (ItemUnderCursor(e) == null && !IsOverTheScrollbar(e))
			{
				try
				{
					m_isLassoSelectionDragging = true;
					// The start point is in overlay canvas coordinates, the same space as
					// DragMove. Instance throws when no overlay canvas is loaded, and the catch
					// turns that into no lasso.
					m_startDragPosition = e.GetPosition(DFLassoOverlayCanvas.Instance);
					// Capture keeps move and release events arriving after the pointer leaves the
					// control.
					CaptureMouse();
				}
				catch (Exception)
				{
					m_isLassoSelectionDragging = false; //not enough to cause a drag select
				}
			}
		}

		private bool IsOverTheScrollbar(MouseButtonEventArgs e)
		{
			bool onScrollbar = false;

			ScrollBar scrollBar = DFVisualUtilities.FindChild<ScrollBar>(this);
			if (scrollBar != null)
			{
				Point mousePosition = e.GetPosition(scrollBar);
				onScrollbar = (mousePosition.X >= 0 && mousePosition.Y >= 0 && mousePosition.X <= scrollBar.ActualWidth && mousePosition.Y <= scrollBar.ActualHeight);
			}

			return onScrollbar;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			//we stop lasso selection only if mouse is released
			if (m_isMouseDown) 
			{
				// The first move after a press on an item selects it and clears m_isMouseDown, so
				// the later release leaves the selection alone.
				if (!m_isLassoSelectionDragging)
				{
					//separate mouse down and selection... this allows the user to drag multiple selected items without changing the selection first
					m_isMouseDown = false;
					SelectAndDrag(e);
				}
				else 
				{
					DFVirtualizingPanel panel = GetPanel();
					if (panel == null)
						return;

					// This is checked on every move. If it is false the lasso never starts, yet
					// the mouse stays captured until release.
					if (!IsSelectionAllowed())
						return;

					m_currentPosition = e.GetPosition(DFLassoOverlayCanvas.Instance);

					// The first move only starts the lasso at the press point. DragMove begins
					// with the second move, and m_lassoHasBeenDragged records that.
					if (!m_isDragging) //если еще не нарисовали мышью область
					{
						m_isDragging = true;
						panel.DragStarted(m_startDragPosition);

						// The timer polls every 50 ms, so scrolling continues while the mouse is
						// held still near an edge.
						if (m_autoscrollTimer == null)
						{
							m_autoscrollTimer = new DispatcherTimer();
							m_autoscrollTimer.Interval = new TimeSpan(0, 0, 0, 0, 50);
							m_autoscrollTimer.Tick += AutoscrollTimer_Tick;
							m_autoscrollTimer.Start();
						}
					}
					else
					{
						m_lassoHasBeenDragged = true;
						panel.DragMove(m_currentPosition);
					}
				}
			}
		}

		private void SelectAndDrag(MouseEventArgs e)
		{
			object item = ItemUnderCursor(e);

			if (item != null)
			{
				bool thisItemIsSelected = IsItemSelected(item);

				//if item isn't already selected, deselect all and select this item now
				//if we don't do this on mouse down, then the user can't drag more than one selected item
				if (!thisItemIsSelected)
				{
					//if control isn't down, deselect already selected items
					if ((Keyboard.Modifiers & ModifierKeys.Control) != ModifierKeys.Control)
					{
						DeselectAllItems();
					}

					SelectItem(item);
				}
			}
		}

		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonDown(e);

			MouseLeftButtonDownPrivate(e);
		}

		protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
		{
			if (m_isMouseDown)
			{
				m_isMouseDown = false;

				if (m_isLassoSelectionDragging)
				{
					m_isLassoSelectionDragging = false;

					// Capture is released before the panel lookup, so the early return below
					// cannot leave the mouse captured.
					ReleaseMouseCapture();

					DFVirtualizingPanel panel = GetPanel();
					if (panel == null)
						return;

					if (m_isDragging)
					{
						if (m_autoscrollTimer != null)
						{
							m_autoscrollTimer.Stop();
							m_autoscrollTimer.Tick -= AutoscrollTimer_Tick;
							m_autoscrollTimer = null;
						}

						// A lasso that started but never moved clears the selection, like a click
						// on empty space.
						if (!m_lassoHasBeenDragged)
						{
							DeselectAllItems();
						}

						//we have to set it before calling DragStop because this function will raise the "lasso selection changed" event, that will trigger an
						//update of the container's "IsSelected" state
						m_isDragging = false;

						//reset the lasso drag flag
						m_lassoHasBeenDragged = false;

						panel.DragStop();
					}
					else //though it isn't a real drag, it IS a lasso selection that has 0 points selected, so we need to deselct all items
					{
						DeselectAllItems();
					}
				}
				else
				{
					// A plain click replaces the selection, Ctrl toggles and Shift extends. Shift
					// wins when both keys are held, and the existing selection is kept.
					bool shiftPressed = (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift;
					bool ctrlPressed = (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control;

					//if control is not down, remove existing selections
					if (!ctrlPressed && !shiftPressed)
					{
						DeselectAllItems();
					}

					//look for the pressed item now, on mouse up (when it is still selected, of course)
					object item = ItemUnderCursor(e);

					//if item is in the list of items
					if (item != null)
					{
						if (shiftPressed)
						{
							ExtendSelectionToItem(item);
						}
						else if (ctrlPressed)
						{
							ToggleItemSelection(item);
						}
						else //user just mouse down'd on an item and now mouse up
						{
							SelectItem(item);
						}
					}
				}
			}
		}

		private void AutoscrollTimer_Tick(object sender, EventArgs e)
		{
			Point position = MouseHelper.GetMousePositionRelativeTo(this);
			UpdateScrollFromDrag(position);
		}

		public virtual void ToggleItemSelection(object item)
		{
			if (IsItemSelected(item))
			{
				DeselectItem(item);
			}
			else
			{
				SelectItem(item);
			}
		}

		public virtual void DeselectItem(object item)
		{
		}

		/// <summary>
		/// Hit testing uses DesiredSize and index order, and the first container whose box holds
		/// the point wins. Items with no generated container are never hit.
		/// </summary>
		protected virtual object ItemUnderCursor(MouseEventArgs e)
		{
			object returnedItem = null;

			for (int itemIndex = 0; itemIndex < Items.Count; itemIndex++)
			{
				UIElement container = ItemContainerGenerator.ContainerFromIndex(itemIndex) as UIElement;
				if (container != null)
				{
					Point position = e.GetPosition(container);

					if (position.X >= 0 && position.Y >= 0)
					{
						if (position.X <= container.DesiredSize.Width && position.Y <= container.DesiredSize.Height)
						{
							returnedItem = Items[itemIndex];
							break;
						}
					}
				}
			}

			return returnedItem;
		}

		public virtual void DeselectAllItems()
		{
		}

		public virtual void SelectItem(object item)
		{
		}

		public virtual void SelectItems(IEnumerable<object> items)
		{
		}

		public virtual bool IsSelectionAllowed()
		{
			return false;
		}

		public virtual bool IsItemSelected(object item)
		{
			return false;
		}

		public virtual bool HasItemSelected()
		{
			return false;
		}

		public virtual void ExtendSelectionToItem(object item)
		{
		}

		public ScrollViewer GetScroll()
		{
			return DFVisualUtilities.FindChild<ScrollViewer>(this);
		}

		public DFVirtualizingPanel GetPanel()
		{
			return DFVisualUtilities.FindChild<DFVirtualizingPanel>(this);
		}

		/// <summary>
		/// Scrolls one line per tick while the pointer is within 5 pixels of the top or bottom
		/// edge, and only while the vertical scrollbar is visible. Example: ActualHeight 300 and Y
		/// 297 give 3 &lt; 5, so LineDown is called.
		/// </summary>
		private void UpdateScrollFromDrag(Point mousePosition)
		{
			DFVirtualizingPanel panel = GetPanel();
			if (panel != null && panel.ScrollOwner != null && panel.ScrollOwner.ComputedVerticalScrollBarVisibility == Visibility.Visible)
			{
				//bas si on est proche du bord en bas
				if (panel.ActualHeight - mousePosition.Y < 5 && panel.VerticalOffset < panel.ExtentHeight)
				{
					panel.LineDown();
				}

				//haut si on est proche du bord en haut
				if (mousePosition.Y < 5 && panel.VerticalOffset > 0)
				{
					panel.LineUp();
				}
			}
		}
	}
}
