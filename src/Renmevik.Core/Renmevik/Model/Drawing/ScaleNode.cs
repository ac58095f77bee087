/*
 * Holds a scale factor and a reference point as data values on a group node, and keeps the
 * inherited transformation matrix current. The RefPoint and Scale setters rebuild the matrix first
 * and then raise both their own event and TransformationMatrix. If both inputs are constant data,
 * a fixed scale matrix is computed immediately; otherwise a converter over the two inputs acts as
 * the matrix. Clone goes through the empty constructor, and DeepCopyTo supplies the inputs and the
 * matrix.
 */
using Renmevik.Math;
using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
	public class ScaleNode : TransformationNode, IScaleNode
	{
		//===============================================================
		// Members
		//===============================================================
		private IData<Vector2> m_scale;
		private IData<Vector2> m_refPoint;
		
		//===============================================================
		// Construction
		//===============================================================
		
		public ScaleNode()
		{}
		
		public ScaleNode( Vector2 scale ) 
		{
			// RefPoint is still null after this constructor, so the matrix built here works about
			// the origin.
			m_scale = new Vector2ConstData(scale);
			UpdateMatrix();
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
				UpdateMatrix();
				RaisePropertyChanged("RefPoint");
				RaisePropertyChanged("TransformationMatrix");
			}
		}

		public IData<Vector2> Scale
		{
			get { return m_scale; }
			set
			{
				m_scale = value;
				UpdateMatrix();
				RaisePropertyChanged("Scale");
				RaisePropertyChanged("TransformationMatrix");
			}
		}

		//===============================================================
		// Helpers
		//===============================================================

		private void UpdateMatrix()
		{
			// Null counts as non-constant here, so an unset reference point or scale leads to the
			// converter branch.
			if ( m_refPoint is Vector2ConstData && m_scale is Vector2ConstData)
			{
				// we can directly compute the values
				Vector2 refPoint = (m_refPoint as Vector2ConstData).GetValue(DataTime.Zero);
				Vector2 scale = (m_scale as Vector2ConstData).GetValue(DataTime.Zero);
				// Example: a scale of (2, 3) about a constant reference point becomes one
				// Matrix3.Scale result wrapped as constant data.
				Matrix3 matrix = Matrix3.Scale(refPoint, scale);
				m_transformationMatrix = new Matrix3ConstData( matrix );
			}
			else
			{
				// Used whenever either input may vary over time; the converter receives both data
				// objects.
				m_transformationMatrix = new Vector2Vector2ToScaleMatrix3Converter( m_refPoint, m_scale );
			}
		}
		
		//===============================================================
		// ICloneable
		//===============================================================
		
		override public void DeepCopyTo( IObjectBase target )
		{
			base.DeepCopyTo(target);
			ScaleNode clone = (ScaleNode)target;
			clone.m_refPoint = (IData<Vector2>)m_refPoint.Clone();
			clone.m_scale = (IData<Vector2>)m_scale.Clone();
			// The clone's matrix is derived from its freshly cloned scale and reference point.
			clone.UpdateMatrix();
		}
		
		override public object Clone()
		{
			// Fields start null here; DeepCopyTo copies them over and calls UpdateMatrix.
			ScaleNode clone = new ScaleNode();
			this.DeepCopyTo( clone );
			return clone;
		}
	}
}
