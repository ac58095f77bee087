/*
 * Adds a per-node time to the section time stack: PeekTime pairs the current stack top with the
 * provider's time for the node in a DataTime.
 */
using System;
using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
    public class TimeStackVisitorWithNodeTimeProviderBase : TimeStackVisitorBase
    {
		private INodeTimeProvider m_nodeTimeProvider;
        protected TimeStackVisitorWithNodeTimeProviderBase(long time0, INodeTimeProvider nodeTimeProvider) : base(time0)
        {
			m_nodeTimeProvider = nodeTimeProvider;
        }

        protected DataTime PeekTime(INode node)
        {
			// The top is time0 outside any section, or the ViewStart of the innermost section
			// being walked.
			long time = m_timeStack.Peek();
			long offset = System.Int64.MinValue;
			if (m_nodeTimeProvider != null)
			{
				offset = m_nodeTimeProvider.GetNodeTime(node);
			}
			DataTime tw = new DataTime(time, offset);
			return tw;
        }

    }
}
