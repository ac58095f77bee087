/*
 * A group node holding a translation vector as data and keeping the inherited transformation
 * matrix in step with it. The setter rebuilds the matrix before raising the Translation and
 * TransformationMatrix events. Constant data is turned into a fixed translation matrix at once,
 * and any other data is wrapped in a converter. Cloning copies the translation and then rebuilds
 * the clone's matrix from it.
 */
using Renmevik.Math;
using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
	public class TranslationNode : TransformationNode, ITranslationNode
	{
		//===============================================================
		// Members
		//===============================================================

		private IData<Vector2> m_translation;
		
		//===============================================================
		// Construction
		//===============================================================
		
		public TranslationNode()
		{
		}
		
		public TranslationNode( Vector2 translation ) 
		{
			// The matrix is built here from the given translation.
			m_translation = new Vector2ConstData(translation);
			UpdateMatrix();
		}
		
		//===============================================================
		// Interface
		//===============================================================
		
		public IData<Vector2> Translation
		{
			get { return m_translation; }
			set
			{
				m_translation = value;
				UpdateMatrix();
				RaisePropertyChanged("Translation");
				RaisePropertyChanged("TransformationMatrix");
			}
		}

		//===============================================================
		// Helpers
		//===============================================================

		private void UpdateMatrix()
		{
			// Null or animated data fails this test and takes the converter branch.
			if ( m_translation is Vector2ConstData )
			{
				// we can directly compute the values
				Vector2 translation = (m_translation as Vector2ConstData).GetValue(DataTime.Zero);
				// Example: a translation of (5, -3) becomes Matrix3.Translate(5, -3), frozen as
				// constant data.
				Matrix3 matrix = Matrix3.Translate(translation.X, translation.Y);
				m_transformationMatrix = new Matrix3ConstData( matrix );
			}
			else
			{
				m_transformationMatrix = new Vector2ToTranslationMatrix3Converter( m_translation );
			}
		}
		
		//===============================================================
		// ICloneable
		//===============================================================
		
		override public void DeepCopyTo( IObjectBase target )
		{
			base.DeepCopyTo(target);
			TranslationNode clone = (TranslationNode)target;
			clone.m_translation = (IData<Vector2>)m_translation.Clone();
			// The clone's matrix is built from its own cloned translation rather than taken from
			// this node.
			clone.UpdateMatrix();
		}
		
		override public object Clone()
		{
			TranslationNode clone = new TranslationNode();
			this.DeepCopyTo( clone );
			return clone;
		}
	}
}
