using Renmevik.Math;
using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
    /// <summary>
    /// 
    /// A transform node has a few properties:
    /// -it is a group
    /// -it has a read-only result matrix
    ///
    /// </summary>
    public interface ITransformationNode : IGroup
	{
		/// <summary>
		/// Getter only: the matrix is the result of the node's own parameters and is not set
		/// directly.
		/// </summary>
		IData<Matrix3> TransformationMatrix {get;}
	}
}
