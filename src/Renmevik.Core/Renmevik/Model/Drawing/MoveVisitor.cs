/*
 * Moves the selected nodes of a tree by one offset at a given time, writing the shifted positions
 * back into each node's animated data. Groups are entered through VisitGroup, which visits only
 * selected children. A nested node therefore moves only if it and every group between it and the
 * starting group are selected. Frames rescale the offset into their local units on a stack, and
 * transformable groups move as a whole through their translation. Each shape first offers the move
 * to the optional custom callback and uses its own update only if the callback declines.
 */
using System.Collections.Generic;
using Renmevik.Math;
using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
    public partial class MoveVisitor : TimeStackVisitorBase,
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
        public MoveVisitor(Vector2 offset, long time0, ICustomMoveCallback customMoveCallback)
            : base(time0)
        {
            m_offset0 = offset;
            // The callback may be null, in which case every shape uses its default update.
            m_customMoveCallback = customMoveCallback;
            m_offsetStack = new Stack<Vector2>();
            m_offsetStack.Push(m_offset0);
        }

        #region IVisitor<IFrame> Members
        public void Visit(IFrame frame)
        {
            DataTime time = PeekTimeWithUndefinedTime2();
            // The frame's transform is read at the outer time, before VisitGroup pushes the
            // frame's own start.
            Matrix3 m = frame.GetInverseTransformMatrix(time);
            Vector2 offset = m_offsetStack.Peek();
            // Only the diagonal of the inverse matrix scales the offset. For example, (10,0) with
            // m[0,0] = 0.5 becomes (5,0) inside the frame.
            offset.X *= m[0, 0];
            offset.Y *= m[1, 1];
            m_offsetStack.Push(offset);
            VisitGroup(frame);
            m_offsetStack.Pop();
        }
        #endregion

        #region IVisitor<ITransformableGroup> Members
        public void Visit(ITransformableGroup transformableGroup)
        {
            DataTime time = PeekTimeWithUndefinedTime2();
            Vector2 offset = m_offsetStack.Peek();
            // Only the translation shifts. The children are not visited, and the custom callback
            // is not consulted for this node.
            Vector2 p = transformableGroup.Translation.GetValue(time);
            DataHelper.SetValue(transformableGroup.Translation, time, p + offset);
            transformableGroup.Commit();
        }
        #endregion

        #region IVisitor<IGroup> Members
        public void Visit(IGroup group)
        {
            VisitGroup(group);
        }
        #endregion

        #region IVisitor<ILine> Members
        public void Visit(ILine line)
        {
            Vector2 offset = m_offsetStack.Peek();
            DataTime time = PeekTimeWithUndefinedTime2();
            if (m_customMoveCallback != null)
            {
                // When the callback returns true it has taken the node, and neither SetValue nor
                // Commit runs here.
                if (m_customMoveCallback.MoveNode(line, time, offset))
                    return; // The move has been customized
            }
            Vector2 p0 = line.P0.GetValue(time);
            Vector2 p1 = line.P1.GetValue(time);
            // Both end points get the same offset, so the line keeps its length and direction.
            DataHelper.SetValue(line.P0, time, p0 + offset);
            DataHelper.SetValue(line.P1, time, p1 + offset);
            line.Commit();
        }
        #endregion

        #region IVisitor<IMeasure> Members
        public void Visit(IMeasure measure)
        {
            // A measure moves exactly as a line, and the callback receives the measure object
            // itself.
            Visit((ILine)measure);
        }
        #endregion

        #region IVisitor<IRectangle> Members
        public void Visit(IRectangle rectangle)
        {
            Vector2 offset = m_offsetStack.Peek();
            DataTime time = PeekTimeWithUndefinedTime2();
            if (m_customMoveCallback != null)
            {
                if (m_customMoveCallback.MoveNode(rectangle, time, offset))
                    return; // The move has been customized
            }
            Vector2 p0 = rectangle.P0.GetValue(time);
            Vector2 p1 = rectangle.P1.GetValue(time);
            DataHelper.SetValue(rectangle.P0, time, p0 + offset);
            DataHelper.SetValue(rectangle.P1, time, p1 + offset);
            rectangle.Commit();
        }
        #endregion

        #region IVisitor<IEllipse> Members
        public void Visit(IEllipse ellipse)
        {
            Vector2 offset = m_offsetStack.Peek();
            DataTime time = PeekTimeWithUndefinedTime2();
            if (m_customMoveCallback != null)
            {
                if (m_customMoveCallback.MoveNode(ellipse, time, offset))
                    return; // The move has been customized
            }
            // Only the center moves; the radius keeps its value.
            Vector2 p = ellipse.Center.GetValue(time);
            DataHelper.SetValue(ellipse.Center, time, p + offset);
            ellipse.Commit();
        }
        #endregion

        #region IVisitor<IAngle> Members
        public void Visit(IAngle angle)
        {
            Vector2 offset = m_offsetStack.Peek();
            DataTime time = PeekTimeWithUndefinedTime2();
            if (m_customMoveCallback != null)
            {
                if (m_customMoveCallback.MoveNode(angle, time, offset))
                    return; // The move has been customized
            }
            Vector2 p0 = angle.P0.GetValue(time);
            Vector2 p1 = angle.P1.GetValue(time);
            Vector2 p2 = angle.P2.GetValue(time);
            // All three points shift together, so the angle they form is unchanged.
            DataHelper.SetValue(angle.P0, time, p0 + offset);
            DataHelper.SetValue(angle.P1, time, p1 + offset);
            DataHelper.SetValue(angle.P2, time, p2 + offset);
            angle.Commit();
        }
        #endregion

        #region IVisitor<IPolyline> Members
        public void Visit(IPolyline polyline)
        {
            Vector2 offset = m_offsetStack.Peek();
            DataTime time = PeekTimeWithUndefinedTime2();
            if (m_customMoveCallback != null)
            {
                if (m_customMoveCallback.MoveNode(polyline, time, offset))
                    return; // The move has been customized
            }
            PointList points = polyline.Points;
            int count = points.Count;
            // Every point gets the same offset, and Commit runs once after the loop.
            for (int p = 0; p < count; p++)
            {
                Vector2 pos = points[p].GetValue(time);
                DataHelper.SetValue(points[p], time, pos + offset);
            }
            polyline.Commit();
        }
        #endregion

        #region IVisitor<IDataGraph> Members
        public void Visit(IDataGraph dataGraph)
        {
            Vector2 offset = m_offsetStack.Peek();
            DataTime time = PeekTimeWithUndefinedTime2();
            if (m_customMoveCallback != null)
            {
                if (m_customMoveCallback.MoveNode(dataGraph, time, offset))
                    return; // The move has been customized
            }
            Vector2 p0 = dataGraph.P0.GetValue(time);
            Vector2 p1 = dataGraph.P1.GetValue(time);
            // Both corners shift by the same offset, so the graph keeps its size.
            DataHelper.SetValue(dataGraph.P0, time, p0 + offset);
            DataHelper.SetValue(dataGraph.P1, time, p1 + offset);
            dataGraph.Commit();
        }
        #endregion

        #region IVisitor<ITextNode> Members

        public void Visit(ITextNode textNode)
        {
            Vector2 offset = m_offsetStack.Peek();
            DataTime time = PeekTimeWithUndefinedTime2();
            if (m_customMoveCallback != null)
            {
                if (m_customMoveCallback.MoveNode(textNode, time, offset))
                    return; // The move has been customized
            }
            Vector2 p0 = textNode.Position.GetValue(time);
            // Only Position is shifted.
            DataHelper.SetValue(textNode.Position, time, p0 + offset);
            textNode.Commit();
        }

        #endregion

        private void VisitGroup(IGroup group)
        {
            PushTime(group);
            int n = group.ChildCount;
            for (int i = 0; i < n; i++)
            {
                INode child = group.Children[i];
                // Children are filtered by selection alone, unlike the hit-test visitors, which
                // filter by visibility and the Temporary flag. The group's time is pushed before
                // the loop and popped after it, so nested nodes read and write values in their
                // local time.
                if (child.IsSelected)
                    child.Accept(this);
            }
            PopTime();
        }

        private Vector2 m_offset0; // The offset is expressed with respect to the containing frame (flipped on the Y-axis w.r.t. the screen)
        /// <summary>
        /// The top is the offset in the units of the innermost frame being visited.
        /// </summary>
        private Stack<Vector2> m_offsetStack;
        private ICustomMoveCallback m_customMoveCallback;
    }
}
