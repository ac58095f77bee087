/*
 * Finds nodes under a point at a given time and appends them to a NodeList supplied by the caller.
 * The point and a per-axis tolerance travel on two parallel stacks. Entering a frame maps the
 * point through the frame's inverse transform and scales the tolerance by the matrix diagonal.
 * Both stacks are popped once the frame's children are done. Groups push their local time before
 * their children are visited, and pop it afterwards.
 */
using System;
using System.Collections.Generic;
using Renmevik.Math;
using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
    public partial class HitTestVisitor : TimeStackVisitorWithNodeTimeProviderBase,
        IVisitor<IFrame>,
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
        public HitTestVisitor(long time, Vector2 pos, double eps, INodeTimeProvider nodeTimeProvider,
            NodeList hitNodes)
            : base(time, nodeTimeProvider)
        {
                m_eps0 = new Vector2(eps, eps);
                m_positionStack = new Stack<Vector2>();
                m_positionStack.Push(pos);
                m_epsStack = new Stack<Vector2>();
                m_epsStack.Push(m_eps0);
                // The list is filled in place and not cleared here, so hits add to whatever it
                // already holds.
                m_hitNodes = hitNodes;
        }

        #region IVisitor<IFrame> Members
        public void Visit(IFrame frame)
        {
            DataTime time = PeekTime(frame);
            Matrix3 m = frame.GetInverseTransformMatrix(time);
            Vector2 pos = m_positionStack.Peek() * m;
            Vector2 eps = m_epsStack.Peek();
            // Only m[0,0] and m[1,1] scale the tolerance. For example, eps 2 with m[0,0] = 0.5
            // becomes 1 along X.
            eps.X *= m[0, 0];
            eps.Y *= m[1, 1];
            m_positionStack.Push(pos);
            m_epsStack.Push(eps);
            VisitGroup(frame);
            m_epsStack.Pop();
            m_positionStack.Pop();
        }
        #endregion

        #region IVisitor<IGroup> Members
        public void Visit(IGroup group)
        {
            VisitGroup(group);
        }
        #endregion

        #region IVisitor<IRectangle> Members
        public void Visit(IRectangle rectangle)
        {
            Vector2 pos = m_positionStack.Peek();
            DataTime time = PeekTime(rectangle);
            Vector2 p0 = rectangle.P0.GetValue(time);
            Vector2 p1 = rectangle.P1.GetValue(time);
            Rect2 r = new Rect2(p0, p1);
            // Any point within the rectangle's bounds counts, whether it is filled or not.
            if (r.Contains(pos))
                m_hitNodes.Add(rectangle);
        }
        #endregion

        private void VisitGroup(IGroup group)
        {
            PushTime(group);
            int n = group.ChildCount;
            for (int i = 0; i < n; i++)
            {
                INode child = group.Children[i];
                DataTime time = PeekTimeWithUndefinedTime2();
                // Hidden children and children flagged Temporary are skipped, as in the rectangle
                // hit test.
                if (child.IsVisibleAtTime(time.Time, 0) && (child.TempFlags & TempNodeFlags.Temporary) == 0)
                    child.Accept(this);
            }
            PopTime();
        }

        private Vector2 m_eps0;
        private Stack<Vector2> m_positionStack;
        private Stack<Vector2> m_epsStack;
        private NodeList m_hitNodes;
    }
}
