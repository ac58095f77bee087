/*
 * Moves video and live video nodes by the offset on top of the offset stack, at the time from
 * PeekTimeWithUndefinedTime2. When a custom move callback is set, it is asked first and may take
 * over the move. Otherwise the destination rectangle at that time is shifted, written back through
 * DataHelper.SetValue, and the node is committed.
 */
using Renmevik.Math;
using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
    /// <summary>
    /// The media of MoveVisitor: a video moves by its destination rectangle.
    /// </summary>
    public partial class MoveVisitor
    {
        #region IVisitor<IVideoNode> Members
        public void Visit(IVideoNode videoNode)
        {
            Vector2 offset = m_offsetStack.Peek();
            DataTime time = PeekTimeWithUndefinedTime2();
            // When the callback returns false, the default move below still runs.
            if (m_customMoveCallback != null)
            {
                if (m_customMoveCallback.MoveNode(videoNode, time, offset))
                    return; // The move has been customized
            }
            // The rectangle is read and written at the same time.
            Rect2 r = videoNode.DestRect.GetValue(time);
            DataHelper.SetValue(videoNode.DestRect, time, r.Shift(offset));
            // Commit is not reached when the callback handled the move.
            videoNode.Commit();
        }
        #endregion

        #region IVisitor<ILiveVideoNode> Members
        public void Visit(ILiveVideoNode liveVideoNode)
        {
            Vector2 offset = m_offsetStack.Peek();
            DataTime time = PeekTimeWithUndefinedTime2();
            if (m_customMoveCallback != null)
            {
                if (m_customMoveCallback.MoveNode(liveVideoNode, time, offset))
                    return; // The move has been customized
            }
            Rect2 r = liveVideoNode.DestRect.GetValue(time);
            DataHelper.SetValue(liveVideoNode.DestRect, time, r.Shift(offset));
            liveVideoNode.Commit();
        }
        #endregion
    }
}
