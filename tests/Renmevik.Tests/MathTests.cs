using System.Collections.Generic;
using Renmevik.Math;
using Renmevik.Math.Algo;
using Xunit;

namespace Renmevik.Tests
{
    public class MathTests
    {
        static void Near(Vector3 expected, Vector3 actual)
        {
            Assert.True(Vector3.Distance(expected, actual) < 1e-9, $"expected {expected}, got {actual}");
        }

        // Vector: a row vector times a matrix; sizes that do not match give an invalid vector.
        [Fact]
        public void VectorTimesMatrixIsARowProduct()
        {
            var m = new Matrix(2, 3);
            m[0, 0] = 1; m[0, 1] = 2; m[0, 2] = 3;
            m[1, 0] = 4; m[1, 1] = 5; m[1, 2] = 6;
            var r = new Vector(1, 10) * m;
            Assert.True(r == new Vector(41, 52, 63));
            Assert.False((new Vector(1, 2, 3) * m).IsValid);
            Assert.False((new Vector(1, 2) + new Vector(1, 2, 3)).IsValid);
            Assert.Equal(5, new Vector(3, 4).Length());
        }

        // Matrix3: rotation about a centre keeps it fixed; the inverse undoes the transform.
        [Fact]
        public void Matrix3RotatesAboutACentreAndInverts()
        {
            var m = Matrix3.Rotate(new Vector2(1, 1), System.Math.PI / 2);
            var p = new Vector2(2, 1) * m;
            Assert.Equal(1, p.X, 9);
            Assert.Equal(2, p.Y, 9);
            var c = new Vector2(1, 1) * m;
            Assert.Equal(1, c.X, 9);
            var back = p * m.Inverse();
            Assert.Equal(2, back.X, 9);
            Assert.Equal(1, back.Y, 9);
            Assert.Equal(6, Matrix3.Scale(2, 3).Determinant());
        }

        // Plane: from the equation, the point nearest the origin; UV coordinates map back to the point.
        [Fact]
        public void PlaneFromEquationAndUVRoundTrip()
        {
            var plane = new Plane3(0, 0, 2, 4);
            Near(new Vector3(0, 0, -2), plane.GetP0());
            Assert.Equal(1, Plane3.Distance(plane, new Vector3(5, 5, -1)), 9);
            Near(new Vector3(5, 5, -2), plane.GetProjection(new Vector3(5, 5, 7)));

            var tilted = new Plane3(new Vector3(1, 2, 3), new Vector3(1, 1, 1));
            var onPlane = tilted.GetProjection(new Vector3(4, -2, 9));
            Near(onPlane, tilted.GetPointFromUV(tilted.GetUV(onPlane)));
        }

        // Plane: two planes meet in a straight that lies on both.
        [Fact]
        public void TwoPlanesMeetOnAStraightLyingOnBoth()
        {
            var z2 = new Plane3(new Vector3(0, 0, 2), new Vector3(0, 0, 1));
            var x3 = new Plane3(new Vector3(3, 0, 0), new Vector3(1, 0, 0));
            var s = Plane3.Intersection(z2, x3);
            Assert.Equal(0, Plane3.Distance(z2, s[0]), 9);
            Assert.Equal(0, Plane3.Distance(x3, s[0]), 9);
            Assert.False(Plane3.Intersection(z2, new Plane3(new Vector3(0, 0, 5), new Vector3(0, 0, 1))).IsValid);
        }

        // Line: a straight meets a plane, not when parallel to it; a point's parameter along the straight.
        [Fact]
        public void StraightMeetsAPlaneAndGivesTheParameterOfAPoint()
        {
            var straight = new Straight3(new Vector3(0, 0, 0), new Vector3(1, 1, 1));
            Near(new Vector3(2, 2, 2), Plane3.Intersection(new Plane3(0, 0, 1, -2), straight));
            Assert.Equal(0.5, straight.GetT(new Vector3(0.5, 0.5, 0.5)), 9);
            Assert.Equal(-2, new Straight3(new Vector3(1, 0, 0), new Vector3(1, 0, 3)).GetT(new Vector3(1, 0, -6)), 9);
            Assert.False(Plane3.Intersection(new Plane3(0, 0, 1, -2), new Straight3(new Vector3(0, 0, 0), new Vector3(1, 0, 0))).IsValid);
            Assert.False(new Straight3(new Vector3(1, 1, 1), new Vector3(1, 1, 1)).IsValid);
        }

        // Straight3: distance of skew and of parallel straights; closest points with one straight from the origin.
        [Fact]
        public void StraightsGiveTheirDistanceAndClosestPoints()
        {
            var xAxis = new Straight3(new Vector3(0, 0, 0), new Vector3(2, 0, 0));
            Assert.Equal(3, Straight3.Distance(xAxis, new Straight3(new Vector3(0, 0, 3), new Vector3(1, 1, 3))), 9);
            Assert.Equal(3, Straight3.Distance(xAxis, new Straight3(new Vector3(0, 0, 3), new Vector3(1, 0, 3))), 9);
            Assert.True(Straight3.GetClosestPoints(xAxis, new Straight3(new Vector3(5, 0, 3), new Vector3(5, 1, 3)), out Vector3 p1, out Vector3 p2));
            Near(new Vector3(5, 0, 0), p1);
            Near(new Vector3(5, 0, 3), p2);
        }

        // Rect: segment clipping, intersection keeping the first one's mirroring, fitting and containment.
        [Fact]
        public void RectClipsIntersectsAndFits()
        {
            var r = new Rect2(0, 0, 10, 10);
            var clipped = Rect2.Intersection(r, new Line2(-5, 5, 5, 5));
            Assert.True(clipped.IsValid);
            Assert.True(clipped[0] == new Vector2(0, 5) && clipped[1] == new Vector2(5, 5));
            Assert.False(Rect2.Intersection(r, new Line2(-5, -1, 5, -1)).IsValid);

            var mirrored = new Rect2(new Vector2(10, 0), new Vector2(0, 10));
            Assert.True(mirrored.Contains(new Vector2(2, 2)));
            var overlap = Rect2.Intersection(mirrored, new Rect2(5, 5, 10, 10));
            Assert.True(overlap.P00 == new Vector2(10, 5) && overlap.P11 == new Vector2(5, 10));
            Assert.False(Rect2.Intersection(r, new Rect2(11, 0, 1, 1)).IsValid);

            var fitted = new Rect2(0, 0, 2, 1).ScaleToFit(new Rect2(0, 0, 4, 4), true);
            Assert.True(fitted.P00 == new Vector2(0, 1) && fitted.P11 == new Vector2(4, 3));
            Assert.True(Rect2.Intersects(r, new Vector2(12, 5), 2.5, false));
            Assert.True(Rect2.Intersects(r, new Vector2(5, 5), 2, true)); // the outline lies in the rect
            Assert.False(Rect2.Intersects(r, new Vector2(5, 5), 100, true)); // the rect lies inside the outline
        }

        // PolylineSmoother: a moving mean of up to five points, end points kept; segment length limits.
        [Fact]
        public void PolylineSmootherAveragesAndLimitsSegments()
        {
            var smoother = new PolylineSmoother();
            var input = new List<Vector2> { new Vector2(0, 0), new Vector2(1, 3), new Vector2(2, 0), new Vector2(3, 3), new Vector2(4, 0) };
            var output = new List<Vector2>();
            smoother.Smooth(input, output, true);
            Assert.Equal(5, output.Count);
            Assert.True(output[0] == input[0] && output[4] == input[4]);
            Assert.Equal(1.2, output[2].Y, 9);
            Assert.Equal(1.5, output[1].X, 9);

            smoother.ApplyMaxSegmentLengthConstraint(new List<Vector2> { new Vector2(0, 0), new Vector2(10, 0) }, output, 3);
            Assert.Equal(new double[] { 0, 2.5, 5, 7.5, 10 }, output.ConvertAll(v => v.X));

            smoother.ApplyMinSegmentLengthConstraint(new List<Vector2> { new Vector2(0, 0), new Vector2(0.5, 0), new Vector2(3, 0), new Vector2(3.2, 0) }, output, 1);
            Assert.Equal(new double[] { 0, 3.2 }, output.ConvertAll(v => v.X));
        }
    }
}
