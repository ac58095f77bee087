/*
 * A rectangle shape given by two data-held points, P0 and P1.
 */
using Renmevik.Math;
using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
    public interface IRectangle : IShape
    {
	    IData<Vector2> P0 { get; set; }
	    IData<Vector2> P1 { get; set; }
	}
}
