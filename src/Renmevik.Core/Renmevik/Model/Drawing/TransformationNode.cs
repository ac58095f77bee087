/*
 * An abstract group that exposes a read-only transformation matrix as data, which subclasses such
 * as the rotation, scale and translation nodes assign through the protected field.
 */
using Renmevik.Math;
using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
	public abstract class TransformationNode : Group, ITransformationNode
	{
		//===============================================================
		// Members
		//===============================================================

		protected IData<Matrix3> m_transformationMatrix;
		
		//===============================================================
		// Interface
		//===============================================================
		
		public IData<Matrix3> TransformationMatrix
		{
			get { return m_transformationMatrix; }
		}
		
	}
}
