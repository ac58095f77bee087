/*
 * A transformation node holding a two-component Scale and a reference point as data.
 */
using Renmevik.Math;
using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
    public interface IScaleNode : ITransformationNode
    {
	    IData<Vector2> RefPoint { get; set; }
	    IData<Vector2> Scale { get; set; }
	}
}
