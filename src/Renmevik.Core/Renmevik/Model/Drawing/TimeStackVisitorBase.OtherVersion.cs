using System.Collections.Generic;

namespace Renmevik.Model.Drawing
{
    /// <summary>
    /// Visitor allowing the modification of SectionNode time information.
    /// </summary>
    /// <remarks>
    /// Time values contained in {ISectionNode} instances are local to the frame.
    /// This visitor is useful to convert them to global time values.
    /// </remarks>
    public abstract class TimeStackVisitorBase : GroupVisitor,
        IVisitor<ISectionNode>
    {
        /// <summary>
        /// The top holds the start time of the innermost section being visited; the bottom is the
        /// initial time.
        /// </summary>
        protected Stack<long> m_timeStack;
        /// <summary>
        /// The stack never becomes empty, since time0 stays at the bottom and every push in Visit
        /// is matched by a pop.
        /// </summary>
        protected TimeStackVisitorBase(long time0)
        {
            m_timeStack = new Stack<long>();
            m_timeStack.Push(time0);
        }

        #region IVisitor<ISectionNode> Members
        /// <summary>
        /// The section's start time is current only while its children are visited; it is popped
        /// after base.Visit returns.
        /// </summary>
        public virtual void Visit(ISectionNode section)
        {
            m_timeStack.Push(section.ViewStart);
            base.Visit(section);
            m_timeStack.Pop();
        }

        #endregion
    }
}
