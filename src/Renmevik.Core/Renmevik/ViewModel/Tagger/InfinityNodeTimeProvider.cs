/*
 * Reports the largest possible long time for any node passed to it.
 */
using Renmevik.Model.Drawing;

namespace Renmevik.ViewModel.Tagger
{
	public class InfinityNodeTimeProvider : INodeTimeProvider
	{
		#region INodeTimeProvider Members

		public long GetNodeTime(INode node)
		{
			return long.MaxValue;
		}

		#endregion
	}
}
