using Renmevik.Math;
using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
    public enum AngleTypeEnum
    {
        // In [0, pi]
        AbsoluteSmall,
        // In [pi, 2pi]
        AbsoluteBig,
        // In [-pi, pi]
        SignedSmall,
        // In [pi, -pi]
        SignedBig
    }

    public enum AngleTextPlacementEnum
    {
        Inside,
        Outside,
        Smart
    }

    /// <summary>
    /// An angle measured at vertex P1 between arms toward P0 and P2.
    /// </summary>
    public interface IAngle : IShape
    {
        // Start point (animated)
        IData<Vector2> P0 { get; set; }
        // Vertex (animated)
        IData<Vector2> P1 { get; set; }
        // End point (animated)
        IData<Vector2> P2 { get; set; }

        AngleTypeEnum AngleType { get; set; }

        double RelativeArcRadius { get;set; }
        double MaxArcRadius { get;set; }

        TextAttribute TextAttribute { get; set; }
        AngleTextPlacementEnum AngleTextPlacement { get; set; }

        /// <summary>
        /// Returns the angle and outputs the arc's start and end angles at time t.
        /// </summary>
        double GetAngle(DataTime t, out double startAngle, out double endAngle);
    }
}
