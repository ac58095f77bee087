/*
 * Lays out equal tiles by index arithmetic alone: the item size, the viewport width and the scroll
 * offset decide which items are visible and where each one goes, so containers exist only for the
 * visible range. MeasureOverride refreshes the scroll state, realizes containers for the visible
 * range through the ItemContainerGenerator, and hands the others back. ArrangeOverride maps each
 * child back to its item index to place it. The lasso corners are kept in content coordinates, and
 * the item rectangles are tested against them with the same arithmetic. Because of that, the
 * selection covers items whose containers were never realized. The IScrollInfo setters clamp the
 * offset, invalidate measure and redraw the lasso, so a scroll both realizes new rows and moves
 * the lasso.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Renmevik.Windows.Controls
{
    /// <summary>
    /// Items panel that tiles equal-sized items in rows (as many per row as the width holds),
    /// creates containers only for the visible rows and scrolls vertically for its ScrollViewer.
    /// The item size is the first container's desired size. It also draws the lasso of its
    /// DFItemsControl and, when the lasso ends, selects the items it covers.
    /// </summary>
    public class DFVirtualizingPanel : VirtualizingPanel, IScrollInfo
    {
        /// <summary>
        /// Pixels moved per line step and per wheel notch.
        /// </summary>
        private const double LineSize = 16;
        private const double WheelSize = 48;

        /// <summary>
        /// The item size stays (0, 0) until the first container is measured. Until then, layout
        /// realizes only item 0.
        /// </summary>
        private Size m_itemSize = new Size(0, 0);
        private Size m_extent = new Size(0, 0);
        private Size m_viewport = new Size(0, 0);
        private Point m_offset = new Point(0, 0);

        private DFItemsSelectionLasso m_lasso;
        // Lasso corners in the panel's scrolled content, so they stay on the items while it scrolls.
        private Point m_lassoStart;
        private Point m_lassoEnd;

        #region Layout

        /// <summary>
        /// Is 0 when the panel is not the items host of any ItemsControl.
        /// </summary>
        private int ItemCount
        {
            get
            {
                ItemsControl owner = ItemsControl.GetItemsOwner(this);
                return (owner != null ? owner.Items.Count : 0);
            }
        }

        private int ItemsPerRow
        {
            get
            {
                // Without a known item width or with an unbounded width, all items go in one row.
                if (m_itemSize.Width <= 0 || double.IsInfinity(m_viewport.Width))
                    return System.Math.Max(1, ItemCount);
                // For example, a 500-wide viewport with 120-wide items gives 4 per row. A 100-wide
                // viewport gives at least 1.
                return System.Math.Max(1, (int)(m_viewport.Width / m_itemSize.Width));
            }
        }

        private Rect GetItemRect(int itemIndex)
        {
            int itemsPerRow = ItemsPerRow;
            // With 4 per row and 120x80 items, index 9 is in column 1, row 2, at (120, 160).
            return new Rect((itemIndex % itemsPerRow) * m_itemSize.Width, (itemIndex / itemsPerRow) * m_itemSize.Height,
                            m_itemSize.Width, m_itemSize.Height);
        }

        /// <summary>
        /// Until the item size is known only the first item is realized, to measure it.
        /// </summary>
        private void GetVisibleRange(out int firstIndex, out int lastIndex)
        {
            int itemCount = ItemCount;
            if (m_itemSize.Height <= 0)
            {
                firstIndex = 0;
                // With no items this is -1, so the range is empty and nothing is generated.
                lastIndex = System.Math.Min(0, itemCount - 1);
                return;
            }

            // Not in a scrolling viewer: every item shows.
            if (double.IsInfinity(m_viewport.Height))
            {
                firstIndex = 0;
                lastIndex = itemCount - 1;
                return;
            }

            int itemsPerRow = ItemsPerRow;
            // Whole rows are realized, including partly visible ones. With offset 100, viewport
            // height 250, item height 80 and 4 per row, first is 1*4 = 4 and last is ceil(350/80)
            // = 5 rows, so 5*4-1 = 19, then capped at the last item.
            firstIndex = (int)(m_offset.Y / m_itemSize.Height) * itemsPerRow;
            lastIndex = (int)System.Math.Ceiling((m_offset.Y + m_viewport.Height) / m_itemSize.Height) * itemsPerRow - 1;
            lastIndex = System.Math.Min(lastIndex, itemCount - 1);
        }

        private void UpdateScrollInfo(Size availableSize)
        {
            bool changed = (availableSize != m_viewport);
            m_viewport = availableSize;
            Point offset = m_offset;

            int rows = 0;
            int itemCount = ItemCount;
            if (itemCount > 0)
                rows = (itemCount - 1) / ItemsPerRow + 1;

            // The extent is only as wide as the items actually in a row. 10 items of width 120 at
            // 4 per row give 480.
            Size extent = new Size(System.Math.Min(itemCount, ItemsPerRow) * m_itemSize.Width, rows * m_itemSize.Height);

            // The offset follows a shrinking extent, so no empty space is left at the bottom.
            offset.Y = System.Math.Max(0, System.Math.Min(offset.Y, extent.Height - m_viewport.Height));

            // The scroll viewer is told only of changes, or each layout pass would start another.
            if (changed || extent != m_extent || offset != m_offset)
            {
                m_extent = extent;
                // An offset past a shrunken extent is pulled back here. With extent 240 and
                // viewport 250, the clamp gives max(0, -10) = 0.
                m_offset = offset;
                if (ScrollOwner != null)
                    ScrollOwner.InvalidateScrollInfo();
            }
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            // Reading InternalChildren makes the generator available.
            UIElementCollection children = InternalChildren;
            IItemContainerGenerator generator = ItemContainerGenerator;

            // The scroll state is refreshed before the visible range is computed, because that
            // range uses the viewport and the clamped offset.
            UpdateScrollInfo(availableSize);

            int firstIndex, lastIndex;
            GetVisibleRange(out firstIndex, out lastIndex);

            if (lastIndex >= firstIndex)
            {
                GeneratorPosition startPosition = generator.GeneratorPositionFromIndex(firstIndex);
                // An Offset of 0 means the position is that of a realized child. Otherwise the
                // position is relative to the preceding realized child, so the new container goes
                // after it.
                int childIndex = (startPosition.Offset == 0) ? startPosition.Index : startPosition.Index + 1;

                using (generator.StartAt(startPosition, GeneratorDirection.Forward, true))
                {
                    for (int itemIndex = firstIndex; itemIndex <= lastIndex; itemIndex++, childIndex++)
                    {
                        bool newlyRealized;
                        UIElement child = generator.GenerateNext(out newlyRealized) as UIElement;
                        if (child == null)
                            break;

                        if (newlyRealized)
                        {
                            // Containers are inserted at the child index that matches their item
                            // order. ArrangeOverride and CleanUpItems rely on that order.
                            if (childIndex >= children.Count)
                                AddInternalChild(child);
                            else
                                InsertInternalChild(childIndex, child);
                            generator.PrepareItemContainer(child);
                        }
                        // The item is measured with unbounded space so that it reports its natural
                        // size.
                        child.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

                        // The first item gives the size of all.
                        if (itemIndex == 0 && child.DesiredSize != m_itemSize)
                        {
                            m_itemSize = child.DesiredSize;
                            // The extent is recomputed with the new size right away, so the scroll
                            // viewer sees it in this pass.
                            UpdateScrollInfo(availableSize);
                            // The visible range depends on the item size: measure again.
                            Dispatcher.BeginInvoke(new Action(InvalidateMeasure));
                        }
                    }
                }
            }

            // This runs even when the range is empty, so with no items or no size every old
            // container is released.
            CleanUpItems(firstIndex, lastIndex);

            // Under unbounded space the panel asks for its whole extent. Otherwise it takes all
            // the space it is given.
            return new Size(double.IsInfinity(availableSize.Width) ? m_extent.Width : availableSize.Width,
                            double.IsInfinity(availableSize.Height) ? m_extent.Height : availableSize.Height);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            IItemContainerGenerator generator = ItemContainerGenerator;

            UpdateScrollInfo(finalSize);

            for (int i = 0; i < InternalChildren.Count; i++)
            {
                // Each child's item index comes from the generator, so its slot follows the item
                // rather than the child's position.
                int itemIndex = generator.IndexFromGeneratorPosition(new GeneratorPosition(i, 0));
                Rect rect = GetItemRect(itemIndex);
                // Content coordinates are shifted by the scroll offset. An item at y 160 with
                // offset 100 is drawn at y 60.
                rect.Offset(-m_offset.X, -m_offset.Y);
                InternalChildren[i].Arrange(rect);
            }

            return finalSize;
        }

        /// <summary>
        /// Containers of items outside the visible rows are given back to the generator.
        /// </summary>
        private void CleanUpItems(int firstIndex, int lastIndex)
        {
            UIElementCollection children = InternalChildren;
            IItemContainerGenerator generator = ItemContainerGenerator;

            // The loop walks backwards so that removing child i does not shift the children still
            // to be checked.
            for (int i = children.Count - 1; i >= 0; i--)
            {
                GeneratorPosition position = new GeneratorPosition(i, 0);
                int itemIndex = generator.IndexFromGeneratorPosition(position);
                if (itemIndex < firstIndex || itemIndex > lastIndex)
                {
                    // The generator forgets the container, and the panel drops the visual child.
                    // Both must happen together, or the generator positions and the children would
                    // disagree.
                    generator.Remove(position, 1);
                    RemoveInternalChildRange(i, 1);
                }
            }
        }

        protected override void OnItemsChanged(object sender, ItemsChangedEventArgs args)
        {
            switch (args.Action)
            {
                case NotifyCollectionChangedAction.Remove:
                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Move:
                    // For removed, replaced or moved items, their realized containers are dropped,
                    // so the children stay aligned with the generator positions. The next measure
                    // realizes whatever is visible again.
                    RemoveInternalChildRange(args.Position.Index, args.ItemUICount);
                    break;
            }
            base.OnItemsChanged(sender, args);
        }

        #endregion Layout

        #region Lasso selection

        /// <summary>
        /// The lasso starts at a point of the DFLassoOverlayCanvas.
        /// </summary>
        public void DragStarted(Point startPosition)
        {
            m_lassoStart = OverlayToContent(startPosition);
            m_lassoEnd = m_lassoStart;
            // The lasso is created with overlay points. UpdateLasso then immediately recomputes
            // them from the content corners and adds the clip.
            m_lasso = new DFItemsSelectionLasso(startPosition, startPosition);
            UpdateLasso();
        }

        public void DragMove(Point currentPosition)
        {
            m_lassoEnd = OverlayToContent(currentPosition);
            UpdateLasso();
        }

        /// <summary>
        /// Removes the lasso and selects the items it covers, replacing the selection.
        /// </summary>
        public void DragStop()
        {
            if (m_lasso != null)
            {
                m_lasso.Dispose();
                m_lasso = null;
            }

            DFItemsControl owner = ItemsControl.GetItemsOwner(this) as DFItemsControl;
            if (owner != null)
            {
                // Rect orders the two corners itself, so a lasso dragged up or left works the
                // same.
                Rect lassoRect = new Rect(m_lassoStart, m_lassoEnd);
                List<object> items = new List<object>();
                // Every item is tested by its computed rectangle, so items scrolled out of view
                // and never realized can still be selected.
                for (int itemIndex = 0; itemIndex < owner.Items.Count; itemIndex++)
                {
                    if (GetItemRect(itemIndex).IntersectsWith(lassoRect))
                        items.Add(owner.Items[itemIndex]);
                }
                // When nothing intersects, an empty list is passed and the selection is replaced
                // by nothing.
                owner.SelectItems(items);
            }
        }

        private Point OverlayToContent(Point overlayPosition)
        {
            Point position = DFLassoOverlayCanvas.Instance.TransformToVisual(this).Transform(overlayPosition);
            // The scroll offset is added. If the overlay point maps to panel (10, 20) with
            // offset.Y 160, the content point is (10, 180).
            return new Point(position.X + m_offset.X, position.Y + m_offset.Y);
        }

        private Point ContentToOverlay(Point contentPosition)
        {
            // This is the inverse of OverlayToContent, using the current offset, so after a scroll
            // the same content corner lands at a new overlay point.
            return TransformToVisual(DFLassoOverlayCanvas.Instance).Transform(new Point(contentPosition.X - m_offset.X, contentPosition.Y - m_offset.Y));
        }

        /// <summary>
        /// The lasso is drawn clipped to the panel's visible area.
        /// </summary>
        private void UpdateLasso()
        {
            if (m_lasso != null)
            {
                // The mask is the panel's bounds in overlay coordinates, so the part of the lasso
                // scrolled outside the panel is clipped.
                m_lasso.VisibilityMask = TransformToVisual(DFLassoOverlayCanvas.Instance).TransformBounds(new Rect(0, 0, ActualWidth, ActualHeight));
                m_lasso.StartPoint = ContentToOverlay(m_lassoStart);
                m_lasso.EndPoint = ContentToOverlay(m_lassoEnd);
            }
        }

        #endregion Lasso selection

        #region IScrollInfo

        public bool CanHorizontallyScroll { get; set; }

        public bool CanVerticallyScroll { get; set; }

        public double ExtentWidth { get { return m_extent.Width; } }

        public double ExtentHeight { get { return m_extent.Height; } }

        public double ViewportWidth { get { return m_viewport.Width; } }

        public double ViewportHeight { get { return m_viewport.Height; } }

        public double HorizontalOffset { get { return m_offset.X; } }

        public double VerticalOffset { get { return m_offset.Y; } }

        public ScrollViewer ScrollOwner { get; set; }

        public void LineUp() { SetVerticalOffset(VerticalOffset - LineSize); }

        public void LineDown() { SetVerticalOffset(VerticalOffset + LineSize); }

        public void LineLeft() { SetHorizontalOffset(HorizontalOffset - LineSize); }

        public void LineRight() { SetHorizontalOffset(HorizontalOffset + LineSize); }

        public void PageUp() { SetVerticalOffset(VerticalOffset - ViewportHeight); }

        public void PageDown() { SetVerticalOffset(VerticalOffset + ViewportHeight); }

        public void PageLeft() { SetHorizontalOffset(HorizontalOffset - ViewportWidth); }

        public void PageRight() { SetHorizontalOffset(HorizontalOffset + ViewportWidth); }

        public void MouseWheelUp() { SetVerticalOffset(VerticalOffset - WheelSize); }

        public void MouseWheelDown() { SetVerticalOffset(VerticalOffset + WheelSize); }

        public void MouseWheelLeft() { SetHorizontalOffset(HorizontalOffset - WheelSize); }

        public void MouseWheelRight() { SetHorizontalOffset(HorizontalOffset + WheelSize); }

        public void SetHorizontalOffset(double offset)
        {
            offset = System.Math.Max(0, System.Math.Min(offset, m_extent.Width - m_viewport.Width));
            if (offset != m_offset.X)
            {
                m_offset.X = offset;
                if (ScrollOwner != null)
                    ScrollOwner.InvalidateScrollInfo();
                InvalidateMeasure();
                UpdateLasso();
            }
        }

        public void SetVerticalOffset(double offset)
        {
            // Clamped to the range 0 to extent minus viewport. When the content is shorter than
            // the viewport, every offset becomes 0.
            offset = System.Math.Max(0, System.Math.Min(offset, m_extent.Height - m_viewport.Height));
            if (offset != m_offset.Y)
            {
                m_offset.Y = offset;
                if (ScrollOwner != null)
                    ScrollOwner.InvalidateScrollInfo();
                // A new offset changes the visible rows, so measure runs again to realize and
                // release containers.
                InvalidateMeasure();
                // The lasso is redrawn so its content corners stay over the same items while
                // scrolling.
                UpdateLasso();
            }
        }

        /// <summary>
        /// Scrolls just enough for the rectangle of the visual to show.
        /// </summary>
        public Rect MakeVisible(Visual visual, Rect rectangle)
        {
            if (rectangle.IsEmpty || visual == null || visual == this || !IsAncestorOf(visual))
                return Rect.Empty;

            // The rectangle is brought into panel coordinates. Negative values and values beyond
            // ViewportHeight mean it is outside the view.
            Rect rect = visual.TransformToAncestor(this).TransformBounds(rectangle);
            if (rect.Top < 0)
                SetVerticalOffset(VerticalOffset + rect.Top);
            else if (rect.Bottom > ViewportHeight)
                SetVerticalOffset(VerticalOffset + System.Math.Min(rect.Top, rect.Bottom - ViewportHeight));

            // The returned rectangle is in panel coordinates as they were before the scroll.
            return rect;
        }

        #endregion IScrollInfo
    }
}
