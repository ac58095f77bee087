/*
 * Keeps a stack of times for visitors that walk the node tree. PushTime turns the current time
 * into a node's local time by subtracting the node's start, and PopTime restores the outer time,
 * so every push must be paired with a pop. Subclasses read the top through
 * PeekTimeWithUndefinedTime2.
 */
using System.Collections.Generic;
using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
    public class TimeStackVisitorBase
    {
        #region Constructor/Destructor
        protected TimeStackVisitorBase(long time0)
        {
            m_time0 = time0;
            m_timeStack = new Stack<long>();
            m_timeStack.Push(Time0);
        }
        #endregion

        #region Public interface
        public long Time0 { get { return m_time0; } }
        #endregion

        #region Protected Methods
        protected void PushTime(INode node)
        {
            long t = m_timeStack.Peek();
            long s = node.Start;
            // A start of long.MinValue is treated as 0, leaving the time unchanged. Otherwise, for
            // example, time 500 under a node starting at 200 becomes 300.
            if (s == long.MinValue)
                s = 0;
            long t2 = t - s;
            m_timeStack.Push(t2);
        }

        protected void PopTime()
        {
            m_timeStack.Pop();
        }

        protected DataTime PeekTimeWithUndefinedTime2()
        {
            // The second time component is always long.MinValue here.
            return new DataTime(m_timeStack.Peek(), long.MinValue);
        }
        #endregion

        #region Non Public Members
        long m_time0;
        /// <summary>
        /// The bottom entry is Time0, so the stack is never empty while pushes and pops stay
        /// paired.
        /// </summary>
        protected Stack<long> m_timeStack;
        #endregion
    }
}
