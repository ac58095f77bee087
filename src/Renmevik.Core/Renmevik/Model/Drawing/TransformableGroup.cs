/*
 * A group whose transform is built for each requested time from three data values: scale, rotation
 * and translation. GetTransformMatrix reads all three at that time and multiplies the scale,
 * rotation and translation matrices. GetInverseTransformMatrix inverts each factor and multiplies
 * them in reverse order, so the two products cancel. Nothing is cached, so the property setters
 * only raise their own change events. The default constructor gives scale (1,1), rotation 0 and
 * translation (0,0).
 */
using Renmevik.Math;
using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
	public class TransformableGroup : Group, ITransformableGroup
	{
		//===============================================================
		// Members
		//===============================================================
		private IData<Vector2> m_scale;
		private IData<double> m_rotation;
		private IData<Vector2> m_translation;
		
		//===============================================================
		// Construction
		//===============================================================
		public TransformableGroup() : this(new Vector2(1,1),0,new Vector2(0,0))
		{}

		/// <summary>
		/// Plain values are wrapped as constant data before being passed to the data constructor.
		/// </summary>
		public TransformableGroup( Vector2 scale, double rotation, Vector2 translation )
			: this(new Vector2ConstData(scale), new DoubleConstData(rotation), new Vector2ConstData(translation))
		{}
		
		public TransformableGroup( IData<Vector2> scale, IData<double> rotation, IData<Vector2> translation )
		{
			// The data objects are stored as given, not copied, so a caller that still holds them
			// shares them with this group.
			m_scale = scale;
			m_rotation = rotation;
			m_translation = translation;
		}
		
		//===============================================================
		// IGroup Interface
		//===============================================================
		
		/// get the transform matrix at given time T
		/// Scale*Rotate*Translate
		override public Matrix3 GetTransformMatrix( DataTime time )
		{
			Vector2 translation = m_translation.GetValue( time );
			double rotation = m_rotation.GetValue( time );
			Vector2 scale = m_scale.GetValue( time );

			Matrix3 m1 = Matrix3.Translate( translation.X, translation.Y );
			Matrix3 m2 = Matrix3.Rotate( rotation );
			// The product order is Scale * Rotate * Translate as written, and
			// GetInverseTransformMatrix must keep the reversed order for the inverse to hold.
			return Matrix3.Scale( scale.X, scale.Y ) * m2 * m1;
		}

		/// get the inverse transform matrix at given time T
		/// Translate^-1*Rotate^-1*Scale^-1
		override public Matrix3 GetInverseTransformMatrix( DataTime time )
		{
			Vector2 translation = m_translation.GetValue( time );
			double rotation = m_rotation.GetValue( time );
			Vector2 scale = m_scale.GetValue( time );
			
			Matrix3 m1 = Matrix3.Translate( -translation.X, -translation.Y );
			Matrix3 m2 = Matrix3.Rotate( -rotation );
			// Example: a scale of (2, 4) gives inverse factors 0.5 and 0.25; a zero component
			// yields an infinite factor under double division rather than an exception.
			Matrix3 m3 = Matrix3.Scale(1.0 / scale.X, 1.0 / scale.Y );
			
			// Because (S·R·T)⁻¹ = T⁻¹·R⁻¹·S⁻¹, multiplying this result by GetTransformMatrix at
			// the same time gives the identity for non-zero scales.
			return m1 * m2 * m3;
		}
		
		//===============================================================
		// ITransformableGroup Interface
		//===============================================================
		
		public IData<Vector2> Translation
		{
			get { return m_translation; }
			set
			{
				m_translation = value;
				// No matrix is stored, so only this property's event is raised, and the next
				// GetTransformMatrix call picks up the new value.
				RaisePropertyChanged("Translation");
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
		
		public IData<Vector2> Scale
		{
			get { return m_scale; }
			set
			{
				m_scale = value;
				RaisePropertyChanged("Scale");
			}
		}

		//===============================================================
		// ICloneable
		//===============================================================
		
		override public void DeepCopyTo( IObjectBase target )
		{
			base.DeepCopyTo(target);
			TransformableGroup clone = (TransformableGroup)target;
			clone.m_translation = (IData<Vector2>)m_translation.Clone();
			clone.m_rotation = (IData<double>)m_rotation.Clone();
			clone.m_scale = (IData<Vector2>)m_scale.Clone();
		}
		
		override public object Clone()
		{
			// DeepCopyTo replaces the default constructor's constant data with clones of this
			// group's data.
			TransformableGroup clone = new TransformableGroup();
			this.DeepCopyTo( clone );
			return clone;
		}

		//===============================================================
		// IVisitable
		//===============================================================

		override public void Accept(IVisitor visitor)
		{
			IVisitor<ITransformableGroup> meVisitor = visitor as IVisitor<ITransformableGroup>;
			if ( meVisitor != null )
			{
				meVisitor.Visit( this );
				return;
			}

			base.Accept( visitor );
		}
	}
}
