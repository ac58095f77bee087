/*
 * Runs drag and drop through attached properties, keeping the shared state of the current drag in
 * static fields. Setting a drag source advisor hooks mouse handlers: mouse down stores the element
 * and a start point, and a move past the system drag distance calls DragStarted. DragStarted gets
 * the data from the advisor, shows a ghost on PopupDialogModalCanvas and blocks in
 * DragDrop.DoDragDrop until the drop ends, then unhooks and clears that state. Setting a drop
 * target advisor hooks preview drag handlers, which check the data with UpdateEffects, pass the
 * event to the advisor and set or clear the ghost's hint. DragStartedFromShell and
 * DragFinishedFromShell show and hide the ghost for drags that DragStarted did not begin, and are
 * meant to be called as a pair.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Renmevik.Windows.Controls;

namespace Renmevik.Control.Common
{
    using Math = System.Math;
    public static class DragDropManager
    {
        // -------- Attached Properties.

        public static readonly DependencyProperty DragSourceAdvisorProperty =
            DependencyProperty.RegisterAttached(
            "DragSourceAdvisor",
            typeof(IDragSourceAdvisor),
            typeof(DragDropManager),
            new PropertyMetadata(OnDragSourceAdvisorChanged));

        public static readonly DependencyProperty DropTargetAdvisorProperty =
            DependencyProperty.RegisterAttached(
            "DropTargetAdvisor",
            typeof(IDropTargetAdvisor),
            typeof(DragDropManager),
            new PropertyMetadata(OnDropTargetAdvisorChanged));

        /// <summary>
        /// The ghost is always read from m_draggedElt, so it must be attached to the element that
        /// starts the drag, or to the main window for drags that enter from outside.
        /// </summary>
        public static readonly DependencyProperty DragSourceGhostProperty =
            DependencyProperty.RegisterAttached(
                "DragSourceGhost",
                typeof(IDragSourceGhost),
                typeof(DragDropManager),
                new PropertyMetadata(DragSourceGhostPropertyChanged));

        /// <summary>
        /// Set on mouse down over a draggable element, or set to the main window by DragEnter when
        /// null; cleared when DragStarted or DragFinishedFromShell ends.
        /// </summary>
        private static UIElement m_draggedElt;

        /// <summary>
        /// Held in the coordinates of the main window's content, the same space that
        /// DragSource_MouseMove uses, so IsDragGesture compares like with like.
        /// </summary>
        private static Point m_dragStartPoint;

        // Track when the mouse is held down to determine when we should start a drag
        // (this is required to handle dragging elements from a ListBox)
        private static bool m_isMouseDown = false;

        // The UIElement that will be displayed while dragging
        private static UIElement m_ghostUI;

        public static void SetDragSourceAdvisor(DependencyObject depObj, IDragSourceAdvisor source)
        {
            depObj.SetValue(DragSourceAdvisorProperty, source);
        }

        public static void SetDropTargetAdvisor(DependencyObject depObj, IDropTargetAdvisor target)
        {
            depObj.SetValue(DropTargetAdvisorProperty, target);
        }

        public static IDragSourceAdvisor GetDragSourceAdvisor(DependencyObject depObj)
        {
            return depObj.GetValue(DragSourceAdvisorProperty) as IDragSourceAdvisor;
        }

        public static IDropTargetAdvisor GetDropTargetAdvisor(DependencyObject depObj)
        {
            return depObj.GetValue(DropTargetAdvisorProperty) as IDropTargetAdvisor;
        }

        public static void DragSourceGhostPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Get the DragSourceGhost attached property.
        /// </summary>
        public static IDragSourceGhost GetDragSourceGhost(DependencyObject depObj)
        {
            return depObj.GetValue(DragSourceGhostProperty) as IDragSourceGhost;
        }

        public static void SetDragSourceGhost(DependencyObject depObj, IDragSourceGhost value)
        {
            depObj.SetValue(DragSourceGhostProperty, value);
        }

        private static void OnDragSourceAdvisorChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs args)
        {
            // depObj must be a UIElement; for any other object uiElt is null and hooking the
            // events throws.
            UIElement uiElt = depObj as UIElement;

            // Hook events only when the attached property is set to an IDragSourceAdvisor
            if (args.NewValue != null && args.OldValue == null)
            {
                if (uiElt is Button)
                {
                    // Buttons handle the mouse down event, so the preview events are used
                    uiElt.PreviewMouseLeftButtonDown += DragSource_MouseLeftButtonDown;
                    uiElt.PreviewMouseMove += DragSource_MouseMove;
                    uiElt.PreviewMouseLeftButtonUp += DragSource_MouseLeftButtonUp;
                }
                else
                {
                    // Passing true also delivers mouse down events a child has already marked
                    // handled, such as a click on a ListBox item.
                    uiElt.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(DragSource_MouseLeftButtonDown), true);
                    uiElt.MouseMove += DragSource_MouseMove;
                    uiElt.MouseLeftButtonUp += DragSource_MouseLeftButtonUp;
                }

                IDragSourceAdvisor advisor = args.NewValue as IDragSourceAdvisor;
                // The advisor receives its source element here, once per null to non-null change.
                advisor.SourceUI = uiElt;
            }
            else if (args.NewValue == null && args.OldValue != null)
            {
                // Remove hooked events when the attached property is unset.
                if (uiElt is Button)
                {
                    uiElt.PreviewMouseLeftButtonDown -= DragSource_MouseLeftButtonDown;
                    uiElt.PreviewMouseMove -= DragSource_MouseMove;
                    uiElt.PreviewMouseLeftButtonUp -= DragSource_MouseLeftButtonUp;
                }
                else
                {
                    uiElt.MouseLeftButtonDown -= DragSource_MouseLeftButtonDown;
                    uiElt.MouseMove -= DragSource_MouseMove;
                    uiElt.MouseLeftButtonUp -= DragSource_MouseLeftButtonUp;
                }
            }
        }

        private static void DragSource_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Clearing the flag means later moves with the button up never start a drag.
            m_isMouseDown = false;
        }

        private static void OnDropTargetAdvisorChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs args)
        {
            UIElement uiElt = depObj as UIElement;

            // Hook events only when the attached property is set to an IDropTargetAdvisor

            if (args.NewValue != null && args.OldValue == null)
            {
                // Preview events tunnel from the root, so the target's advisor sees each drag
                // event before its children can handle it.
                uiElt.PreviewDragEnter += new DragEventHandler(DropTarget_DragEnter);
                uiElt.PreviewDragOver += new DragEventHandler(DropTarget_DragOver);
                uiElt.PreviewDragLeave += new DragEventHandler(DropTarget_DragLeave);
                uiElt.PreviewDrop += new DragEventHandler(DropTarget_Drop);

                // Without AllowDrop the element receives no drag events at all.
                uiElt.AllowDrop = true;
            }
            else if (args.NewValue == null && args.OldValue != null)
            {
                // Remove hooked events when the attached property is unset.

                uiElt.PreviewDragEnter -= new DragEventHandler(DropTarget_DragEnter);
                // A new delegate to the same static method compares equal, so these lines remove
                // the handlers added above.
                uiElt.PreviewDragOver -= new DragEventHandler(DropTarget_DragOver);
                uiElt.PreviewDragLeave -= new DragEventHandler(DropTarget_DragLeave);
                uiElt.PreviewDrop -= new DragEventHandler(DropTarget_Drop);

                uiElt.AllowDrop = false;
            }
        }

        private static void DropTarget_Drop(object sender, DragEventArgs e)
        {
            // When the advisor rejects the data, the event is left unhandled and goes on to other
            // elements.
            if (!UpdateEffects(sender, e))
            {
                return;
            }

            IDropTargetAdvisor advisor = GetDropTargetAdvisor(sender as DependencyObject);
            // The drop position is relative to the target element, not to the window.
            Point position = e.GetPosition(sender as UIElement);
            advisor.OnDropCompleted(sender, e.Data, position);

            if (m_draggedElt != null)
            {
                IDragSourceGhost ghost = DragDropManager.GetDragSourceGhost(m_draggedElt);
                if (ghost != null)
                {
                    // Clearing the hint removes the target-specific feedback from the ghost once
                    // the drop is done.
                    ghost.HintUIElement = null;
                }
            }

            e.Handled = true;
        }

        private static void DropTarget_DragLeave(object sender, DragEventArgs e)
        {
            if (!UpdateEffects(sender, e))
            {
                return;
            }

            GetDropTargetAdvisor(sender as DependencyObject).OnDragLeave(sender, e);
            if (m_draggedElt != null)
            {
                IDragSourceGhost ghost = DragDropManager.GetDragSourceGhost(m_draggedElt);
                if (ghost != null)
                {
                    // The hint set on DragEnter is cleared when the cursor leaves this target.
                    ghost.HintUIElement = null;
                }
            }

            e.Handled = true;
        }

        private static void DropTarget_DragOver(object sender, DragEventArgs e)
        {
            if (!UpdateEffects(sender, e))
            {
                return;
            }

            GetDropTargetAdvisor(sender as DependencyObject).OnDragOver(sender, e);
            e.Handled = true;
        }

        private static void DropTarget_DragEnter(object sender, DragEventArgs e)
        {
            if (!UpdateEffects(sender, e))
            {
                return;
            }

            // A null element here means DragStarted did not begin this drag; the main window then
            // owns the ghost, which DragStartedFromShell relies on.
            if (m_draggedElt == null)
            {
                m_draggedElt = System.Windows.Application.Current.MainWindow;
            }

            IDropTargetAdvisor advisor = DragDropManager.GetDropTargetAdvisor(sender as DependencyObject);
            advisor.OnDragEnter(sender, e);

            if (m_draggedElt != null)
            {
                IDragSourceGhost ghost = DragDropManager.GetDragSourceGhost(m_draggedElt);
                if (ghost != null)
                {
                    // The advisor chooses the hint from the target, the dragged element and the
                    // data, and the ghost shows it while over this target.
                    ghost.HintUIElement = advisor.GetHint(sender, m_draggedElt, e.Data);
                }
            }

            e.Handled = true;
        }

        /// <summary>
        /// Returns false only when the advisor rejects the data. If the source allows neither Move
        /// nor Copy, for example Link only, Effects becomes None but the result stays true, so the
        /// handlers still reach the advisor.
        /// </summary>
        private static bool UpdateEffects(object uiObject, DragEventArgs e)
        {
            IDropTargetAdvisor advisor = DragDropManager.GetDropTargetAdvisor(uiObject as DependencyObject);
            if (!advisor.IsValidDataObject(uiObject, e.Data))
            {
                return false;
            }
            else if ((e.AllowedEffects & DragDropEffects.Move) == 0 &&
                     (e.AllowedEffects & DragDropEffects.Copy) == 0)
            {
                e.Effects = DragDropEffects.None;
                return true;
            }

            return true;
        }

        private static void DragSource_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            IDragSourceAdvisor advisor = GetDragSourceAdvisor(sender as DependencyObject);
            // The advisor is always set here, because these handlers are only hooked while one is
            // attached; it gets the original source so it can decide by the child that was
            // clicked.
            if (!advisor.IsDraggable(sender as UIElement, e.OriginalSource as UIElement))
            {
                return;
            }

            m_draggedElt = sender as UIElement;
            // A mouse down that passes IsDraggable sets the dragged element and start point even
            // when it lands on the scroll bar.
            m_dragStartPoint = e.GetPosition(GetTopContainer());

            // Only enable dragging when mouse is not over the scroll bar
            m_isMouseDown = !IsOverTheScrollbar(sender, e);
        }

        private static bool IsOverTheScrollbar(object sender, MouseEventArgs e)
        {
            bool result = false;
            // Only the ScrollBar returned by FindChild is tested, with inclusive bounds: on a
            // scroll bar 17 wide, X = 17 still counts as over it.
            var scrollbar = DFVisualUtilities.FindChild<ScrollBar>(sender as DependencyObject);
            if (scrollbar != null)
            {
                Point scrollBarMouse = e.GetPosition(scrollbar);
                result = (scrollBarMouse.X >= 0
                        && scrollBarMouse.Y >= 0
                        && scrollBarMouse.X <= scrollbar.ActualWidth
                        && scrollBarMouse.Y <= scrollbar.ActualHeight);
            }
            return result;
        }

        private static void DragSource_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_isMouseDown)
            {
                Point currentPosition = e.GetPosition(GetTopContainer());
                // Positions come from the same container as the start point, so the distance is
                // measured in one coordinate space.
                if (IsDragGesture(currentPosition))
                {
                    DragStarted(sender as UIElement, e);
                }
            }
        }

        private static void DragStarted(UIElement uiElt, MouseEventArgs e)
        {
            // Prevent another drag from starting when user is still dragging.
            m_isMouseDown = false;

            IDragSourceAdvisor advisor = GetDragSourceAdvisor(uiElt);
            IDataObject data = advisor.GetDataObject(m_draggedElt, new Point());
            DragDropEffects supportedEffects = advisor.SupportedEffects;

            // A null data object ends the gesture without a drag, with m_isMouseDown already
            // cleared.
            if (data == null)
            {
                return;
            }

            // Get ghost UI for the dragged element:
            IDragSourceGhost ghost = null;
            if (m_draggedElt != null)
            {
                ghost = GetDragSourceGhost(m_draggedElt);
                if (ghost != null)
                {
                    ghost.VisualFeedback = advisor.GetVisualFeedback(uiElt);
                }
            }

            // The ghost is placed relative to the dragged element, matching how
            // DragDropManager_PreviewDragOver moves it later.
            ShowGhostUI(ghost, e.GetPosition(m_draggedElt));

            // Hooking the top container lets the ghost follow the cursor anywhere over the window
            // content and stops the default drag cursors there.
            GetTopContainer().AllowDrop = true;
            GetTopContainer().PreviewDragOver += DragDropManager_PreviewDragOver;
            GetTopContainer().GiveFeedback += DragDropManager_GiveFeedback;

            advisor.StartDrag(m_draggedElt, supportedEffects);

            // DoDragDrop blocks until the drop completes or is cancelled; the drop target handlers
            // run during this call, and FinishDrag gets the effect they produced.
            DragDropEffects resultEffects = DragDrop.DoDragDrop(m_draggedElt, data, supportedEffects);
            advisor.FinishDrag(m_draggedElt, resultEffects);

            GetTopContainer().PreviewDragOver -= DragDropManager_PreviewDragOver;
            GetTopContainer().GiveFeedback -= DragDropManager_GiveFeedback;

            HideGhostUI();
            // Clearing the element lets a later drag from outside fall back to the main window in
            // DragEnter.
            m_draggedElt = null;
        }


        // Suppress the default cursors while dragging.
        private static void DragDropManager_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            // With UseDefaultCursors false, the system does not change the cursor during the drag.
            e.UseDefaultCursors = false;
            e.Handled = true;
        }

        // Update the Location of the GhostUI while dragging.
        private static void DragDropManager_PreviewDragOver(object sender, DragEventArgs e)
        {
            if (m_ghostUI != null)
            {
                // The ghost sits at the cursor, shifted down by its own height: with the mouse at
                // (40, 10) relative to the dragged element and a ghost 20 high, Left is 40 and Top
                // is 30.
                Point mousePoint = e.GetPosition(m_draggedElt);
                m_ghostUI.SetValue(Canvas.LeftProperty, mousePoint.X);
                m_ghostUI.SetValue(Canvas.TopProperty, mousePoint.Y + m_ghostUI.DesiredSize.Height);
            }
        }

        // This method determines whether the mouse is in a drag gesture.
        private static bool IsDragGesture(Point point)
        {
            // The test is strict: if the minimum distance were 4, a move of 4 would not start a
            // drag but 5 would.
            bool isHorizontal = Math.Abs(point.X - m_dragStartPoint.X) > SystemParameters.MinimumHorizontalDragDistance;
            bool isVertical = Math.Abs(point.Y - m_dragStartPoint.Y) > SystemParameters.MinimumVerticalDragDistance;

            // A move past the threshold on either axis alone is enough.
            return (isHorizontal | isVertical);
        }

        private static UIElement GetTopContainer()
        {
            // Use the content of the main window as the top level container.
            return (System.Windows.Application.Current.MainWindow.Content as UIElement);
        }

        // Show the ghost UI while dragging.
        private static void ShowGhostUI(IDragSourceGhost ghost, Point ghostUIPosition)
        {
            if (ghost != null)
            {
                // GetGhost must return an element, since it is used without a null check.
                m_ghostUI = ghost.GetGhost();

                // set mouse location on the dragdrop ghostcontrol
                m_ghostUI.SetValue(Canvas.LeftProperty, ghostUIPosition.X);
                m_ghostUI.SetValue(Canvas.TopProperty, ghostUIPosition.Y + m_ghostUI.DesiredSize.Height);

                // The ghost lives on the shared PopupDialogModalCanvas until HideGhostUI removes
                // it.
                PopupDialogModalCanvas.Instance.Children.Add(m_ghostUI);

                // The ghost can be under the cursor itself, so it needs AllowDrop and the same
                // PreviewDragOver handler to keep moving.
                m_ghostUI.AllowDrop = true;
                m_ghostUI.PreviewDragOver += DragDropManager_PreviewDragOver;

                m_ghostUI.CaptureMouse();
            }
        }

        // Hide the ghost UI.
        private static void HideGhostUI()
        {
            if (m_ghostUI != null)
            {
                // Unhooking before removal and then clearing the field makes
                // DragDropManager_PreviewDragOver skip any later events.
                m_ghostUI.PreviewDragOver -= DragDropManager_PreviewDragOver;

                PopupDialogModalCanvas.Instance.Children.Remove(m_ghostUI);
                m_ghostUI = null;
            }
        }

        // Show DragDrop ghostUI while dragging - when drag is initiated from ShellUIhandler
        public static void DragStartedFromShell(object sender, DragEventArgs e)
        {
            // No DoDragDrop call is made here; the caller's drag is already running and this only
            // adds the ghost and cursor handling.
            var top = GetTopContainer();
            top.AllowDrop = true;
            top.PreviewDragOver += DragDropManager_PreviewDragOver;

            // At this point, m_draggedElt is set to Application.Current.MainWindow if it is not set
            IDragSourceGhost ghost = GetDragSourceGhost(m_draggedElt);

            ShowGhostUI(ghost, e.GetPosition(m_draggedElt));
            top.GiveFeedback += DragDropManager_GiveFeedback;
        }

        // Hides DragDrop Ghost After it is finished
        public static void DragFinishedFromShell(object sender)
        {
            if (m_draggedElt != null)
            {
                // Clears any hint left by the last drop target before the ghost is hidden.
                IDragSourceGhost ghost = DragDropManager.GetDragSourceGhost(m_draggedElt);
                if (ghost != null)
                {
                    ghost.HintUIElement = null;
                }
            }

            var top = GetTopContainer();
            // These removals undo the handlers that DragStartedFromShell added to the top
            // container.
            top.PreviewDragOver -= DragDropManager_PreviewDragOver;
            top.GiveFeedback -= DragDropManager_GiveFeedback;

            HideGhostUI();
            m_draggedElt = null;
        }
    }
}
