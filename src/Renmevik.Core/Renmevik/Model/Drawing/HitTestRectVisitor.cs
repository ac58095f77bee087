/*
 * Finds which nodes a rectangle touches at a given time and, when asked, which anchor of a
 * selected node lies closest to the rectangle's center. The visitor walks the tree depth first.
 * Frames and transformable groups map the rectangle into their local coordinates by pushing a
 * transformed copy on a stack, and every shape test reads the top of that stack. Hits are
 * collected in one HitTestResult, lifted past nodes flagged Grouped to an ungrouped ancestor. The
 * anchor search, the measure text zone and the sync-button zone share one running minimum squared
 * distance, so the nearest candidate over the whole walk wins.
 */
using System;
using System.Collections.Generic;
using Renmevik.Math;
using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
    public partial class HitTestRectVisitor : TimeStackVisitorWithNodeTimeProviderBase,
        IVisitor<IFrame>,
        IVisitor<ITransformableGroup>,
        IVisitor<IGroup>,
        IShapeVisitor,
        IVisitor<ILine>,
        IVisitor<IMeasure>,
        IVisitor<IRectangle>,
        IVisitor<IEllipse>,
        IVisitor<IAngle>,
        IVisitor<IPolyline>,
        IVisitor<IDataGraph>,
        IVisitor<IVideoNode>,
        IVisitor<ILiveVideoNode>,
        IVisitor<ITextNode>
    {
        /// <summary>
        /// The query rect seeds the stack as the root coordinate space. The minimum starts at
        /// Double.MaxValue, so the first anchor or zone found inside the rect always becomes the
        /// closest.
        /// </summary>
        public HitTestRectVisitor(long time, Rect2 rect, INodeTimeProvider nodeTimeProvider, bool findClosestAnchor)
            : base(time, nodeTimeProvider)
        {
            m_rect0 = rect;
            m_rectStack = new Stack<Rect2>();
            m_rectStack.Push(m_rect0);
            m_findClosestAnchor = findClosestAnchor;
            m_hitTestResult = new HitTestResult();
            m_minAnchorDist2 = Double.MaxValue;
        }

        public HitTestResult HitTestResult { get { return m_hitTestResult; } }

        #region IVisitor<IFrame> Members
        public void Visit(IFrame frame)
        {
            DataTime time = PeekTime(frame);
            Matrix3 m = frame.GetInverseTransformMatrix(time);
            // Only the corners P00 and P11 go through the inverse transform, and a new Rect2 is
            // built from the two results. The pushed rect holds while the frame's children are
            // visited. It is popped afterwards so that siblings see the outer rect again.
            Rect2 rect = m_rectStack.Peek();
            Vector2 p00 = rect.P00 * m;
            Vector2 p11 = rect.P11 * m;
            Rect2 rect2 = new Rect2(p00, p11);
            m_rectStack.Push(rect2);
            VisitGroup(frame);
            m_rectStack.Pop();
        }
        #endregion

        #region IVisitor<ITransformableGroup> Members
        public void Visit(ITransformableGroup transformableGroup)
        {
            DataTime time = PeekTime(transformableGroup);
            // Same corner mapping as for frames, using this group's own inverse transform matrix.
            Matrix3 m = transformableGroup.GetInverseTransformMatrix(time);
            Rect2 rect = m_rectStack.Peek();
            Vector2 p00 = rect.P00 * m;
            Vector2 p11 = rect.P11 * m;
            Rect2 rect2 = new Rect2(p00, p11);
            m_rectStack.Push(rect2);
            VisitGroup(transformableGroup);
            m_rectStack.Pop();
        }
        #endregion

        #region IVisitor<IGroup> Members
        public void Visit(IGroup group)
        {
            // A plain group has no transform, so its children are tested against the current top
            // rect.
            VisitGroup(group);
        }
        #endregion

        #region IVisitor<ILine> Members
        public void Visit(ILine line)
        {
            Rect2 rect = m_rectStack.Peek();
            DataTime time = PeekTime(line);
            Vector2 p0 = line.P0.GetValue(time);
            Vector2 p1 = line.P1.GetValue(time);
            Line2 line2 = new Line2(p0, p1);
            // The line is hit when segment P0-P1 at the current time meets the rect. Anchors are
            // checked whether or not it was hit.
            if (Rect2.Intersection(rect, line2).IsValid)
                AddHitNode(line);
            CheckAnchors(line, rect, time);
        }
        #endregion

        #region IVisitor<IMeasure> Members
        public void Visit(IMeasure measure)
        {
            // The line test runs first. It may already add the measure and record one of its
            // anchors before the text box is tested.
            Visit((ILine)measure);
            Rect2 extRect = m_rectStack.Peek();
            Vector2 center = extRect.Center;
            // The text box is tested against the rect passed through Scale with factor 0.01 about
            // its center, not against the full rect.
            extRect = extRect.Scale(center, 0.01, 0.01);
            Rect2 textRect = measure.RenderedTextBoundingBox;
            if (Rect2.Intersection(extRect, textRect).IsValid)
            {
                AddHitNode(measure);
                // Check if we want to select the measure anyway
                double d2 = Vector2.DistanceSquared(textRect.Center, center);
                if (d2 < m_minAnchorDist2)
                {
                    m_hitTestResult.ClosestAnchorNode = measure;
                    m_hitTestResult.ClosestAnchorIndex = -1;
                    if (measure.IsReference)
                        m_hitTestResult.ClosestSpecialZoneIndex = 0;
                    else
                        m_hitTestResult.ClosestSpecialZoneIndex = -1;
                    m_minAnchorDist2 = d2;
                }
            }
        }
        #endregion

        #region IVisitor<IRectangle> Members
        public void Visit(IRectangle rectangle)
        {
            Rect2 rect = m_rectStack.Peek();
            DataTime time = PeekTime(rectangle);
            Vector2 p0 = rectangle.P0.GetValue(time);
            Vector2 p1 = rectangle.P1.GetValue(time);
            Rect2 r = new Rect2(p0, p1);
            // A filled rectangle is hit by any overlap with the query rect.
            if (ColorHelper.HasColor(rectangle.FillAttribute, time))
            {
                if (Rect2.Intersection(rect, r).IsValid)
                    AddHitNode(rectangle);
            }
            else
            {
                // An unfilled rectangle is hit only near its outline. If the query rect lies
                // wholly inside, the overlap equals the query rect and nothing is added. For
                // example, query (4,4)-(6,6) in rectangle (0,0)-(10,10) gives back (4,4)-(6,6), so
                // no hit. Query (9,4)-(11,6) gives (9,4)-(10,6), which is a hit. Both sides pass
                // through UnMirror before the comparison.
                Rect2 r2 = Rect2.Intersection(rect, r);
                if (r2.IsValid && r2.UnMirror() != rect.UnMirror())
                    AddHitNode(rectangle);
            }
            CheckAnchors(rectangle, rect, time);
        }
        #endregion

        #region IVisitor<IEllipse> Members
        public void Visit(IEllipse ellipse)
        {
            Rect2 rect = m_rectStack.Peek();
            DataTime time = PeekTime(ellipse);
            Vector2 center = ellipse.Center.GetValue(time);
            Vector2 radius = ellipse.Radius.GetValue(time);
            bool fill = ColorHelper.HasColor(ellipse.FillAttribute, time);
            // The last argument is true for an unfilled ellipse, telling Rect2.Intersects whether
            // only the outline counts.
            if (Rect2.Intersects(rect, center, radius.X, radius.Y, !fill))
                AddHitNode(ellipse);
            CheckAnchors(ellipse, rect, time);
        }
        #endregion

        #region IVisitor<IAngle> Members
        public void Visit(IAngle angle)
        {
            Rect2 rect = m_rectStack.Peek();
            DataTime time = PeekTime(angle);
            Vector2 p0 = angle.P0.GetValue(time);
            Vector2 p1 = angle.P1.GetValue(time);
            Line2 line2 = new Line2(p0, p1);
            Line2 i = Rect2.Intersection(rect, line2);
            // Segment P0-P1 is tested first. Segment P0-P2 is tested only if that misses, so the
            // angle is added at most once.
            if (i.IsValid)
                AddHitNode(angle);
            else
            {
                Vector2 p2 = angle.P2.GetValue(time);
                Line2 line3 = new Line2(p0, p2);
                if (Rect2.Intersection(rect, line3).IsValid)
                    AddHitNode(angle);
            }
            CheckAnchors(angle, rect, time);
        }
        #endregion

        #region IVisitor<IPolyline> Members
        public void Visit(IPolyline polyline)
        {
            Rect2 rect = m_rectStack.Peek();
            DataTime time = PeekTime(polyline);
            PointList points = polyline.Points;
            int count = points.Count;
            // Only vertices are tested: the polyline is hit when some point lies inside the rect.
            // The loop stops at the first such point, so the node is added once. A segment
            // crossing the rect with both ends outside does not count.
            for (int p = 0; p < count; p++)
            {
                Vector2 pos = points[p].GetValue(time);
                if (rect.Contains(pos))
                {
                    AddHitNode(polyline);
                    break;
                }
            }
            CheckAnchors(polyline, rect, time);
        }
        #endregion

        #region IVisitor<IDataGraph> Members
        public void Visit(IDataGraph dataGraph)
        {
            Rect2 rect = m_rectStack.Peek();
            DataTime time = PeekTime(dataGraph);
            Vector2 p0 = dataGraph.P0.GetValue(time);
            Vector2 p1 = dataGraph.P1.GetValue(time);
            Rect2 r = new Rect2(p0, p1);
            // The body uses the same rule as rectangles: any overlap when filled, outline only
            // when not.
            if (ColorHelper.HasColor(dataGraph.FillAttribute, time))
            {
                if (Rect2.Intersection(rect, r).IsValid)
                    AddHitNode(dataGraph);
            }
            else
            {
                Rect2 r2 = Rect2.Intersection(rect, r);
                if (r2.IsValid && r2.UnMirror() != rect.UnMirror())
                    AddHitNode(dataGraph);
            }
            CheckAnchors(dataGraph, rect, time);
            Vector2 center = rect.Center;
            // SyncButton
            Rect2 syncButtonBox = dataGraph.RenderedSyncButtonBoundingBox;
            Rect2 intersection = Rect2.Intersection(rect, syncButtonBox);
            if (intersection.IsValid)
            {
                AddHitNode(dataGraph);
                // Check if we want to select the rectangle anyway
                double d2 = Vector2.DistanceSquared(syncButtonBox.Center, center);
                if (d2 < m_minAnchorDist2)
                {
                    m_hitTestResult.ClosestAnchorNode = dataGraph;
                    m_hitTestResult.ClosestAnchorIndex = -1;
                    m_hitTestResult.ClosestSpecialZoneIndex = 0;
                    m_minAnchorDist2 = d2;
                }
            }
        }
        #endregion

        #region IVisitor<ITextNode> Members

        public void Visit(ITextNode textNode)
        {
            Rect2 rect = m_rectStack.Peek();
            DataTime time = PeekTime(textNode);
            // The hit uses the bounding box stored on the node at render time. The current time is
            // used only for the anchor check.
            Rect2 textRect = textNode.RenderedBoundingBox;
            if (Rect2.Intersection(rect, textRect).IsValid)
                AddHitNode(textNode);
            CheckAnchors(textNode, rect, time);
        }

        #endregion

        private void VisitGroup(IGroup group)
        {
            // The group's start is pushed before its children are visited, so they are evaluated
            // in its local time.
            PushTime(group);
            DataTime time = PeekTimeWithUndefinedTime2();
            for (int i = 0; i < group.ChildCount; i++)
            {
                INode child = group.Children[i];
                // Hidden children and children flagged Temporary are skipped.
                if (child.IsVisibleAtTime(time.Time, 0) && (child.TempFlags & TempNodeFlags.Temporary) == 0)
                    child.Accept(this);
            }
            // The group's own anchors are checked after its children, against the same top rect.
            // The time is popped last so that pushes and pops stay paired.
            CheckAnchors(group, m_rectStack.Peek(), time);
            PopTime();
        }

        private void AddHitNode(INode node)
        {
            // Walks up while the node is flagged Grouped, so a hit on a grouped member reports the
            // first ancestor without the flag. If the walk reaches null, nothing is added.
            while (node != null && node.IsFlagSet(NodeFlags.Grouped))
                node = node.Parent;
            if (node != null)
                m_hitTestResult.AddNode(node);
        }

        private void CheckAnchors(INode node, Rect2 rect, DataTime time)
        {
            // Does nothing unless the search was requested and the node is selected.
            if (!m_findClosestAnchor)
                return;
            if (!node.IsSelected)
                return;

            Vector2 pos = rect.Center;
            int count = node.AnchorCount;
            // Each anchor inside the rect is compared to the shared minimum by its squared
            // distance to the rect center. The strict test keeps the earlier candidate on ties.
            // For example, with center (5,5), anchor (6,5) gives 1 and is kept, and a later anchor
            // at (5,7) gives 4 and is ignored.
            for (int k = 0; k < count; k++)
            {
                Vector2 p = node.GetAnchorPos(k, time);
                if (rect.Contains(p))
                {
                    double d2 = Vector2.DistanceSquared(p, pos);
                    if (d2 < m_minAnchorDist2)
                    {
                        m_hitTestResult.ClosestAnchorNode = node;
                        m_hitTestResult.ClosestAnchorIndex = k;
                        // A plain anchor clears any special zone recorded by a measure or data
                        // graph.
                        m_hitTestResult.ClosestSpecialZoneIndex = -1;
                        m_minAnchorDist2 = d2;
                    }
                }
            }
        }

        private Rect2 m_rect0;
        /// <summary>
        /// The top is the query rect in the coordinate space of the node being visited, with one
        /// entry for the root plus one per open frame or transformable group.
        /// </summary>
        private Stack<Rect2> m_rectStack;
        private HitTestResult m_hitTestResult;
        /// <summary>
        /// Squared distance of the current closest anchor or zone. Comparing squares gives the same
        /// order as comparing distances, without a square root.
        /// </summary>
        private double m_minAnchorDist2;
        private bool m_findClosestAnchor;
    }
}
