/*
 * Base for visual objects holding an id, a Z order that defaults to 0, and the last update id
 * applied. Update calls the derived Invalidate only when the given id differs from the stored one.
 */
using Renmevik.Common;

namespace Renmevik.Component.MediaCore
{
	public abstract class VisualObjectBase : DisposableObject, IVisualObject
	{
		protected string m_id;
		protected int m_zOrder;
		protected int m_updateId;

		#region Constructor


		protected VisualObjectBase(string id)
		{
			this.m_id = id;
			this.m_zOrder = 0; //default Zorder
		}


		#endregion

		#region Properties

		public string Id
		{
			get
			{
				return m_id;
			}
			set
			{
				this.m_id = value;
			}
		}

		/// <summary>
		/// Gets or sets the Z Order
		/// </summary>
		public virtual int ZOrder
		{
			get
			{
				return m_zOrder;
			}
			set
			{
				this.m_zOrder = value;
			}
		}

		public int UpdateId
		{
			get
			{
				return this.m_updateId;
			}
		}

		protected abstract void Invalidate();

		public void Update(int updateId)
		{
			// The update id starts at 0, so Update(0) on a new object does not invalidate it.
			if (updateId == m_updateId)
				return;
				
			m_updateId = updateId;
			Invalidate();
		}
		#endregion
	}
}
