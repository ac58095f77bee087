using Renmevik.Math;
using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
    /// <summary>
    /// The media of HitTestRectVisitor. A video covers its whole destination rectangle, so it is
    /// hit by any overlap, like a filled rectangle.
    /// </summary>
    public partial class HitTestRectVisitor
    {
        #region IVisitor<IVideoNode> Members
        public void Visit(IVideoNode videoNode)
        {
            Rect2 rect = m_rectStack.Peek();
            DataTime time = PeekTime(videoNode);
            if (Rect2.Intersection(rect, videoNode.DestRect.GetValue(time)).IsValid)
                AddHitNode(videoNode);
            CheckAnchors(videoNode, rect, time);
        }
        #endregion

        #region IVisitor<ILiveVideoNode> Members
        public void Visit(ILiveVideoNode liveVideoNode)
        {
            Rect2 rect = m_rectStack.Peek();
            DataTime time = PeekTime(liveVideoNode);
            if (Rect2.Intersection(rect, liveVideoNode.DestRect.GetValue(time)).IsValid)
                AddHitNode(liveVideoNode);
            CheckAnchors(liveVideoNode, rect, time);
        }
        #endregion
    }
}
