/*
 * Defines an ellipse by an animated center and an animated radius for each axis.
 */
using Renmevik.Math;
using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
    public interface IEllipse : IShape
    {
        IData<Vector2> Center { get; set; }
        IData<Vector2> Radius { get; set; }
    }
}
