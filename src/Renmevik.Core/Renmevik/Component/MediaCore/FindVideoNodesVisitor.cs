using System.Collections.Generic;
using Renmevik.Model.Drawing;

namespace Renmevik.Component.MediaCore
{
	/// <summary>
	/// Visitor of <see cref="IVideoNode"/> within a drawing tree
	/// </summary>
	public class FindVideoNodesVisitor : GroupVisitor, IVisitor<IVideoNode>
	{
		/// <summary>
		/// The list is supplied by the caller and filled in place; nodes are appended in visiting
		/// order and duplicates are not filtered.
		/// </summary>
		private List<IVideoNode> m_videoNodes;

		/// <summary>
		/// Initializes a new instance of the <see cref="FindVideoNodesVisitor"/> class.
		/// </summary>
		/// <param name="videoNodes">List where to add the identified <see cref="IVideoNode"/></param>
		public FindVideoNodesVisitor(List<IVideoNode> videoNodes)
		{
			this.m_videoNodes = videoNodes;
		}

		#region IVisitor Members

		/// <summary>
		/// Visits the specified visitable.
		/// </summary>
		/// <param name="visitable">The visitable.</param>
		public void Visit(IVideoNode visitable)
		{
			// Only adds the node; nothing here descends into children, so any traversal comes from
			// the base class.
			m_videoNodes.Add(visitable);
		}

		#endregion
	}
}
