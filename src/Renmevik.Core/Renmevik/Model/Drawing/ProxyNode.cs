using System;

using MM = Renmevik.Math;
using MD = Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// Summary description for ProxyNode.
	/// A proxy node wraps another node. Different proxy nodes can be 
	/// used for different technologies.
	/// </summary>
	public class ProxyNode : Node, IProxyNode
	{
		#region Construction.
		/// <summary>
		/// Private, for Clone only; it leaves the wrapped node null until DeepCopyTo fills it.
		/// </summary>
		private ProxyNode()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="node">The wrapped node.</param>
		public ProxyNode(INode node)
		{
			m_node = node;
		}
		#endregion

		#region Properties from IProxyNode.
		/// <summary>
		/// The wrapped node.
		/// </summary>
		public INode Node
		{
			get { return m_node; }
			set 
			{ 
				m_node = value;
				RaisePropertyChanged("Node");
			}
		}
		private INode m_node;
		#endregion
		
		#region Overrides from Node.
		public override	MM.Vector2 GetAnchorPos(int index, MD.DataTime time)
		{
			// A proxy has no anchors of its own, so anchor access always throws.
			throw new NotSupportedException("ProxyNode.GetAnchorPos()");
		}
        
		public override void  SetAnchorPos(int index, MD.DataTime time, MM.Vector2 pos)
		{
			throw new NotSupportedException("ProxyNode.SetAnchorPos()");
		}

		public override void DeepCopyTo(IObjectBase target)
		{
			base.DeepCopyTo(target);
			((ProxyNode) target).m_node = m_node != null ? (INode)m_node.Clone() : null;
		}

		public override object Clone()
		{
			ProxyNode t = new ProxyNode();
			this.DeepCopyTo(t);
			return t;
		}

		public override void Accept(IVisitor visitor)
		{
			IVisitor<IProxyNode> visitorT = visitor as IVisitor<IProxyNode>;
			if (visitorT != null)
			{
				visitorT.Visit(this);
			}
			else
			{
				base.Accept(visitor);
			}
		}
		#endregion
	}
}
