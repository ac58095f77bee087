/*
 * Holds the outcome of a hit test: the distinct nodes hit, plus the closest anchor node with its
 * anchor index and a special-zone index, all set by the caller.
 */
using System;

namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// Represents the data structure to be returned by a hit test query.
	/// </summary>
	public class HitTestResult
	{
		#region Members (private)

		/// <summary>
		/// Stays null until the first AddNode, so a caller reading HitNodes gets null when nothing
		/// was hit.
		/// </summary>
		private NodeList m_hitNodes;

		private INode m_closestAnchorNode;
		private int m_closestAnchorIndex;
		private int m_closestSpecialZoneIndex;

		#endregion

		#region Initialization

		public HitTestResult()
		{
			m_hitNodes = null;
			m_closestAnchorNode = null;
			// -1 marks that no anchor or special zone has been set.
			m_closestAnchorIndex = -1;
			m_closestSpecialZoneIndex = -1;
		}

		#endregion

		#region Properties

		public INode ClosestAnchorNode
		{
			get
			{
				return m_closestAnchorNode;
			}
			set
			{
				m_closestAnchorNode = value;
			}
		}

		public int ClosestAnchorIndex
		{
			get
			{
				return m_closestAnchorIndex;
			}
			set
			{
				m_closestAnchorIndex = value;
			}
		}

		public int ClosestSpecialZoneIndex
		{
			get
			{
				return m_closestSpecialZoneIndex;
			}
			set
			{
				m_closestSpecialZoneIndex = value;
			}
		}

		public NodeList HitNodes
		{
			get
			{
				return m_hitNodes;
			}
		}

		#endregion

		#region Methods

		public void AddNode(INode node)
		{
			if(m_hitNodes == null)
			{
				m_hitNodes = new NodeList();
			}
			// Duplicates are ignored, so adding the same node twice keeps one entry.
			if(!m_hitNodes.Contains(node))
			{
				m_hitNodes.Add(node);
			}
		}

		#endregion





	}
}
