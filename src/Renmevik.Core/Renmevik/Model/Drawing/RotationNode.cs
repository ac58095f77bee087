/*
 * Holds a rotation, given as an angle and a reference point, as a group node, and keeps the
 * inherited transformation matrix in step with them. Each setter calls UpdateMatrix before raising
 * its own change event and the TransformationMatrix event, so listeners see the rebuilt matrix.
 * When both inputs are constant data, the matrix is computed once and stored as constant data;
 * otherwise a converter built from the two inputs serves as the matrix. Cloning builds an empty
 * node and lets DeepCopyTo clone both inputs and rebuild the matrix.
 */
using System;
using Renmevik.Model.Data;
using Renmevik.Math;

namespace Renmevik.Model.Drawing
{
	public class RotationNode : TransformationNode, IRotationNode
	{
		//===============================================================
		// Members
		//===============================================================

		private IData<double> m_angle;
		private IData<Vector2> m_refPoint;
		
		//===============================================================
		// Construction
		//===============================================================
		
		public RotationNode()
		{
		}
		
		public RotationNode( double angle ) 
		{
			// RefPoint is still null after this constructor, so the matrix built here works about
			// the origin.
			m_angle = new DoubleConstData(angle);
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

		public IData<double> Angle
		{
			get { return m_angle; }
			set
			{
				m_angle = value;
				UpdateMatrix();
				RaisePropertyChanged("Angle");
				RaisePropertyChanged("TransformationMatrix");
			}
		}

		//===============================================================
		// Helpers
		//===============================================================

		private void UpdateMatrix()
		{
			// A null field fails this is test, so the converter branch is taken until both
			// RefPoint and Angle hold constant data.
			if (m_refPoint is Vector2ConstData && m_angle is DoubleConstData)
			{
				// we can directly compute the values
				Vector2 refPoint = (m_refPoint as Vector2ConstData).GetValue(DataTime.Zero);
				// Both constant values are read once at DataTime.Zero, and the resulting rotation
				// is frozen into a Matrix3ConstData.
				double angle = (m_angle as DoubleConstData).GetValue(DataTime.Zero);
				Matrix3 matrix = Matrix3.Rotate(refPoint, angle);
				m_transformationMatrix = new Matrix3ConstData( matrix );
			}
			else
			{
				// Animated or mixed input: the two data objects are handed to a converter, which
				// then stands in as the matrix data.
				m_transformationMatrix = new Vector2DoubleToRotationMatrix3Converter( m_refPoint, m_angle );
			}
		}
		
		//===============================================================
		// ICloneable
		//===============================================================
		
		override public void DeepCopyTo( IObjectBase target )
		{
			base.DeepCopyTo(target);
			RotationNode clone = (RotationNode)target;
			clone.m_refPoint = (IData<Vector2>)m_refPoint.Clone();
			clone.m_angle = (IData<double>)m_angle.Clone();
			// The matrix is rebuilt from the clone's own cloned angle and reference point rather
			// than taken from this node.
			clone.UpdateMatrix();
		}
		
		override public object Clone()
		{
			// The parameterless constructor leaves both inputs null, and DeepCopyTo fills them
			// before the clone is returned.
			RotationNode clone = new RotationNode();
			this.DeepCopyTo( clone );
			return clone;
		}
	}
}
