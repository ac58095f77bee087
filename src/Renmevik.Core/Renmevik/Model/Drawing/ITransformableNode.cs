using Renmevik.Math;
using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
    /// <summary>
    /// A transformable is a common interface for transformation nodes (Rotate, Scale, SRT)
    /// </summary>
    public interface ITransformableNode : INode
	{
		/// <summary>
		/// The shared reference point that Scale and Rotation are applied around.
		/// </summary>
		IData<Vector2> RefPoint {get;set;}
		IData<Vector2> Scale {get;set;}
		IData<double> Rotation {get;set;}
	}
}
