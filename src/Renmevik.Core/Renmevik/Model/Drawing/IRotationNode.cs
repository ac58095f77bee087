/*
 * A transformation node holding a rotation Angle and a reference point as data.
 */
using Renmevik.Math;
using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
    public interface IRotationNode : ITransformationNode
	{
		IData<Vector2> RefPoint {get;set;}
		IData<double> Angle	{get;set;}
	}
}
