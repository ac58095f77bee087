/*
 * Tree node that wraps an INode and takes its Id from that node. Children are kept in a ProxyList
 * and exposed read-only, and AddChild and RemoveChild keep each child's Parent in step with its
 * membership. Accept visits the proxy itself when the visitor handles IProxy; otherwise it hands
 * the visitor to the wrapped node.
 */
using System;
using System.Collections.Generic;
using Renmevik.Math;

namespace Renmevik.Model.Drawing

{
	/// <summary>
	/// Summary description for Proxy.
	/// </summary>
	public class Proxy : IProxy
	{
		#region Constructors

		public Proxy(INode node)
		{
			if(node == null)
				throw new DrawingException("Proxy.ctor: node == null");
			
			// Adding node (but accessing the reference)
			m_node = node;

			// Initializing the child collections
			m_children = new ProxyList();
			// The wrapper is created once and reflects every later AddChild and RemoveChild call.
			m_readOnlyChildren = new ReadOnlyProxyList(m_children);
		}

		#endregion
		#region Attributes
		
        #region Id

        public string Id
		{
			get {return m_node.Id;}
        }
        
        #endregion
        
   		#region Node
   		
		private INode m_node;
		public INode Node {get {return m_node;}}       

		#endregion

		#region Parent

		private IProxy m_parent;

		public IProxy Parent
		{
			get {return m_parent;}
			set {m_parent = value;}
		}

		#endregion

		#region Children
		
		private ProxyList m_children;
		private ReadOnlyProxyList m_readOnlyChildren;

		public ReadOnlyProxyList Children
		{
			get {return m_readOnlyChildren;}
		}

		public virtual bool AddChild(IProxy proxy)
		{
			if(proxy == null)
				throw new DrawingException("Proxy.AddChild: proxy == null");
			// A proxy can belong to only one parent, so it must be removed from its old parent
			// before it is added here.
			if(proxy.Parent != null)
				throw new DrawingException("Proxy.AddChild: proxy.Parent != null");

			bool added = false;
			if(ContainsChild(proxy) == false)
			{
				m_children.Add(proxy);
				proxy.Parent = this;
				added = true;
			}

			return added;
		}

		public virtual bool RemoveChild(IProxy proxy)
		{
			if(proxy == null)
				throw new DrawingException("Proxy.RemoveChild: proxy == null");

			bool removed = m_children.Remove(proxy);
			// Parent is cleared only when the proxy really was a child, so a failed remove leaves
			// it untouched.
			if(removed == true)
				proxy.Parent = null;

			return removed;
		}

		public int ChildCount
		{
			get {return m_children.Count;}
		}

		public bool ContainsChild(IProxy proxy)
		{
			return m_children.Contains(proxy);
		}

		#endregion

		#region NodeChildren

		public ReadOnlyNodeList NodeChildren
		{
			get 
			{
				// Returns null, not an empty list, when the node is not an IGroup, so callers must
				// check for null.
				IGroup isGroup = m_node as IGroup;
				if(isGroup != null)
					return isGroup.Children;
				else
					return null;
			}
		}
		#endregion
		#endregion

		#region IVisitable implementation

		public void Accept(IVisitor visitor)
		{
			IVisitor<IProxy> proxyVisitor = visitor as IVisitor<IProxy>;
			if(proxyVisitor != null)
				proxyVisitor.Visit(this);
			else
				m_node.Accept(visitor);

		}
        
        #endregion
	}
}
