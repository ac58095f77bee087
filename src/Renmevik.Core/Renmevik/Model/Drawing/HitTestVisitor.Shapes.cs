using Renmevik.Math;
using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
    /// <summary>
    /// The shapes and media of HitTestVisitor. Each is hit when it meets the tolerance box around
    /// the point: outlines (lines, arms, unfilled ellipses, points) by their lines, areas (filled
    /// ellipses, graphs, videos, rendered text) anywhere inside.
    /// </summary>
    public partial class HitTestVisitor
    {
        #region IVisitor<ILine> Members
        public void Visit(ILine line)
        {
            DataTime time = PeekTime(line);
            Line2 line2 = new Line2(line.P0.GetValue(time), line.P1.GetValue(time));
            if (Rect2.Intersection(GetEpsRect(), line2).IsValid)
                m_hitNodes.Add(line);
        }
        #endregion

        #region IVisitor<IMeasure> Members
        public void Visit(IMeasure measure)
        {
            // A measure is hit as a line or on the text box of its last render, but listed once.
            if (Rect2.Intersection(GetEpsRect(), measure.RenderedTextBoundingBox).IsValid)
                m_hitNodes.Add(measure);
            else
                Visit((ILine)measure);
        }
        #endregion

        #region IVisitor<IEllipse> Members
        public void Visit(IEllipse ellipse)
        {
            DataTime time = PeekTime(ellipse);
            Vector2 center = ellipse.Center.GetValue(time);
            Vector2 radius = ellipse.Radius.GetValue(time);
            // Without a fill only the border counts.
            bool fill = ColorHelper.HasColor(ellipse.FillAttribute, time);
            if (Rect2.Intersects(GetEpsRect(), center, radius.X, radius.Y, !fill))
                m_hitNodes.Add(ellipse);
        }
        #endregion

        #region IVisitor<IAngle> Members
        public void Visit(IAngle angle)
        {
            DataTime time = PeekTime(angle);
            Rect2 rect = GetEpsRect();
            Vector2 p0 = angle.P0.GetValue(time);
            // Both arms are tested, the second only when the first misses.
            if (Rect2.Intersection(rect, new Line2(p0, angle.P1.GetValue(time))).IsValid
                || Rect2.Intersection(rect, new Line2(p0, angle.P2.GetValue(time))).IsValid)
                m_hitNodes.Add(angle);
        }
        #endregion

        #region IVisitor<IPolyline> Members
        public void Visit(IPolyline polyline)
        {
            DataTime time = PeekTime(polyline);
            Rect2 rect = GetEpsRect();
            PointList points = polyline.Points;
            // As in HitTestRectVisitor only the points are tested.
            for (int p = 0; p < points.Count; p++)
            {
                if (rect.Contains(points[p].GetValue(time)))
                {
                    m_hitNodes.Add(polyline);
                    break;
                }
            }
        }
        #endregion

        #region IVisitor<IDataGraph> Members
        public void Visit(IDataGraph dataGraph)
        {
            Rect2 rect = GetEpsRect();
            DataTime time = PeekTime(dataGraph);
            Rect2 r = new Rect2(dataGraph.P0.GetValue(time), dataGraph.P1.GetValue(time));
            // The sync button of the last render may stand outside the graph.
            if (Rect2.Intersection(rect, r).IsValid || Rect2.Intersection(rect, dataGraph.RenderedSyncButtonBoundingBox).IsValid)
                m_hitNodes.Add(dataGraph);
        }
        #endregion

        #region IVisitor<IVideoNode> Members
        public void Visit(IVideoNode videoNode)
        {
            DataTime time = PeekTime(videoNode);
            if (Rect2.Intersection(GetEpsRect(), videoNode.DestRect.GetValue(time)).IsValid)
                m_hitNodes.Add(videoNode);
        }
        #endregion

        #region IVisitor<ILiveVideoNode> Members
        public void Visit(ILiveVideoNode liveVideoNode)
        {
            DataTime time = PeekTime(liveVideoNode);
            if (Rect2.Intersection(GetEpsRect(), liveVideoNode.DestRect.GetValue(time)).IsValid)
                m_hitNodes.Add(liveVideoNode);
        }
        #endregion

        #region IVisitor<ITextNode> Members
        public void Visit(ITextNode textNode)
        {
            // The text is hit on its box of the last render.
            if (Rect2.Intersection(GetEpsRect(), textNode.RenderedBoundingBox).IsValid)
                m_hitNodes.Add(textNode);
        }
        #endregion

        /// <summary>
        /// The box of the tolerance around the point, in the current coordinates.
        /// </summary>
        private Rect2 GetEpsRect()
        {
            Vector2 pos = m_positionStack.Peek();
            Vector2 eps = m_epsStack.Peek();
            return new Rect2(pos - eps, pos + eps);
        }
    }
}
