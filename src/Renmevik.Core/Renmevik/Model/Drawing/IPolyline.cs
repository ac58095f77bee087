/*
 * A shape over a get-only point list, with arrow attributes at its begin and end.
 */
using Renmevik.Math;
using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
	public interface IPolyline : IShape
	{
		PointList Points	{get;}

		ArrowAttribute BeginArrowAttribute {get;set;}
		ArrowAttribute EndArrowAttribute {get;set;}
	}
}
