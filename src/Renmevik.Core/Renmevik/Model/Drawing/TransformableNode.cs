/*
 * An abstract node holding a reference point, a scale and a rotation as data values, each with a
 * setter that raises its change event. No matrix is built from them here, and all three start
 * null. DeepCopyTo runs only the Node copy, so this class does not carry these three values to the
 * target.
 */
using System;
using Renmevik.Math;
using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
	public abstract class TransformableNode : Node, ITransformableNode
	{
		//===============================================================
		// Members
		//===============================================================
		private IData<Vector2> m_refPoint;
		private IData<Vector2> m_scale;
		private IData<double> m_rotation;

		//===============================================================
		// Construction
		//===============================================================
		protected TransformableNode() : base()
		{
		}
		
		//===============================================================
		// Interface
		//===============================================================

		public IData<Vector2> RefPoint
		{
			get { return m_refPoint; }
			set
			{
				m_refPoint = value;
				RaisePropertyChanged("RefPoint");
			}
		}
		
		public IData<Vector2> Scale
		{
			get { return m_scale; }
			set
			{
				m_scale = value;
				RaisePropertyChanged("Scale");
			}
		}
		public IData<double> Rotation
		{
			get { return m_rotation; }
			set
			{
				m_rotation = value;
				RaisePropertyChanged("Rotation");
			}
		}
		
		//===============================================================
		// ICloneable
		//===============================================================
		override public void DeepCopyTo( IObjectBase target )
		{
			base.DeepCopyTo(target);
		}
	}
}
