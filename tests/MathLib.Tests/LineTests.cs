/*
 * Tests point, azimuth and line geometry: azimuths from the x axis toward y, distances,
 * intersections and projections flagged by whether they lie on the segments, sides, angles and
 * trimming.
 */
using System;
using System.Collections.Generic;
using MathLib;
using Xunit;

namespace MathLib.Tests
{
    public class PointTests
    {
        [Fact]
        public void AzimuthBetweenPointsGoesThroughALine()
        {
            Assert.Equal(Math.PI / 2, new cAzimuth(new cPoint(0, 0), new cPoint(0, 2)).dValue, 10);
            cAzimuth az = new cAzimuth();
            // Update takes start and end coordinates; (1, 1) to (0, 1) points west, π.
            az.Update(1, 1, 0, 1);
            Assert.Equal(Math.PI, az.dValue, 10);
        }

        [Fact]
        public void DistanceToALineAndBelongTo()
        {
            cLine line = new cLine(0, 0, 10, 0);
            // (12, 1) is beyond the end (10, 0), so the distance is to that end, √(4 + 1), not the
            // perpendicular 1.
            Assert.Equal(Math.Sqrt(5), new cPoint(12, 1).GetDistanceTo(line), 10);
            Assert.True(new cPoint(5, 0).BelongTo(line));
            Assert.False(new cPoint(5, 0.1).BelongTo(line));
        }

        [Fact]
        public void EmptyPointIsNullAndOriginIsNot()
        {
            Assert.True(new cPoint().IsNull());
            // A parameterless point counts as null while (0, 0) does not, so null is not the
            // origin.
            Assert.False(new cPoint(0, 0).IsNull());
        }

        [Fact]
        public void PolarCoordsAndMoveKeepZ()
        {
            cPoint p = new cPoint(1, 2, 7);
            Geometry.AssertPoint(1, 5, p.CalcPolarCoords(new cAzimuth(Math.PI / 2), 3));
            Assert.Equal(7, p.CalcPolarCoords(3, 4).dZ);
            // MoveTo shifts by the vector from its first argument to its second, which here is p
            // itself, so p lands on (4, 6).
            p.MoveTo(p, new cPoint(4, 6));
            Geometry.AssertPoint(4, 6, p);
        }
    }

    public class LineTests
    {
        [Fact]
        public void LinesMeetOnceWithFlagsForEachSegment()
        {
            List<strIntersectionNode> nodes = new cLine(0, 0, 10, 0).IntersectionWith(new cLine(5, -5, 5, -1));
            Assert.Single(nodes);
            Geometry.AssertPoint(5, 0, nodes[0].intersectionPoint);
            Assert.True(nodes[0].onShapeAFlag);
            // The lines meet at (5, 0), on the first segment but past the second's end at y = -1.
            Assert.False(nodes[0].onShapeBFlag);
            Assert.Empty(new cLine(0, 0, 10, 0).IntersectionWith(new cLine(0, 1, 10, 1)));
        }

        [Fact]
        public void LineMeetsCircleTwiceOnceOrNever()
        {
            cCircle circle = new cCircle(new cPoint(0, 0), 5);
            // On y = 3 the circle of radius 5 gives x = ±√(25 − 9) = ±4.
            List<strIntersectionNode> nodes = new cLine(-10, 3, 10, 3).IntersectionWith(circle);
            Assert.Equal(2, nodes.Count);
            Assert.Contains(nodes, n => n.intersectionPoint.IsEqual(new cPoint(-4, 3)));
            Assert.Contains(nodes, n => n.intersectionPoint.IsEqual(new cPoint(4, 3)));
            Assert.Empty(new cLine(-10, 6, 10, 6).IntersectionWith(circle));
            nodes = new cLine(-10, 5, 10, 5).IntersectionWith(circle);
            Assert.Single(nodes);
            Geometry.AssertPoint(0, 5, nodes[0].intersectionPoint);
        }

        [Fact]
        public void ProjectionTellsWhetherTheFootIsOnTheSegment()
        {
            cLine line = new cLine(0, 0, 10, 0);
            cPoint p = new cPoint();
            Assert.True(line.ProjectionOf(new cPoint(3, 4), ref p));
            Geometry.AssertPoint(3, 0, p);
            // The foot (12, 0) lies on the extension past (10, 0): false, yet p is set.
            Assert.False(line.ProjectionOf(new cPoint(12, 1), ref p));
            Geometry.AssertPoint(12, 0, p);
        }

        [Fact]
        public void SideAndYo()
        {
            cLine line = new cLine(0, 0, 10, 0);
            Assert.Equal(1, line.GetSide(new cPoint(3, 4)));
            Assert.Equal(-1, line.GetSide(new cPoint(3, -4)));
            Assert.Equal(0, line.GetSide(new cPoint(3, 0)));
            // Slope 0.5 gives y = 2 at x = 4; a vertical line has no single y and yields NaN.
            Assert.Equal(2, new cLine(0, 0, 10, 5).GetYo(4), 10);
            Assert.True(double.IsNaN(new cLine(1, 0, 1, 5).GetYo(1)));
        }

        [Fact]
        public void AnglesBetweenLines()
        {
            Assert.Equal(Math.PI / 2, new cLine(new cPoint(0, 0), new cAzimuth(0)).GetIncludedAngleWith(new cLine(new cPoint(0, 0), new cAzimuth(Math.PI / 2))), 10);
            // atan(4 / 100) ≈ 0.0400, the same though the first line heads below the axis.
            Assert.Equal(0.04, new cLine(0, 0, 100, -4).GetIncludedAngleWith(new cLine(0, 0, 1, 0)), 3);
            Assert.True(new cLine(0, 0, 0, 3).IsPerpedicular(new cLine(0, 3, 4, 3)));
            // Directions (-1, 3) and (-3, -1) have dot product 3 − 3 = 0.
            Assert.True(new cLine(0, 0, -1, 3).IsPerpedicular(new cLine(-1, 3, -4, 2)));
        }

        [Fact]
        public void MinDistToLinesAndCircles()
        {
            cLine line = new cLine(0, 0, 10, 0);
            // The nearest points are the end (10, 0) and the start (12, 3): √(4 + 9).
            Assert.Equal(Math.Sqrt(13), line.MinDistTo(new cLine(12, 3, 20, 3)).dLen, 10);
            cLine crossing = line.MinDistTo(new cLine(5, -5, 5, 5));
            Assert.Equal(0, crossing.dLen, 10);
            Geometry.AssertPoint(5, 0, crossing.pS);
            cCircle circle = new cCircle(new cPoint(0, 0), 1);
            Assert.Equal(2, new cLine(-5, 3, 5, 3).MinDistTo(circle).dLen, 10);
            Assert.Equal(2, circle.MinDistTo(new cLine(-5, 3, 5, 3)).dLen, 10);
            // A segment inside a circle of radius 5 reaches at most 1 from the centre, so it is 5
            // − 1 = 4 from the circle.
            Assert.Equal(4, new cLine(-1, 0, 1, 0).MinDistTo(new cCircle(new cPoint(0, 0), 5)).dLen, 10);
        }

        [Fact]
        public void MinDistToAnUnhandledShapeIsNegative()
        {
            Assert.True(new cLine(0, 0, 1, 0).MinDistTo((cShape)new cText("a", new cPoint(0, 0), 1)).dLen < 0);
        }

        [Fact]
        public void BreakReverseAndTrim()
        {
            cLine line = new cLine(0, 0, 10, 0);
            List<cShape> pieces = line.Break(new cPoint(4, 0));
            Assert.Equal(4, pieces[0].dLen, 10);
            Assert.Equal(6, pieces[1].dLen, 10);
            Assert.Empty(line.Break(new cPoint(4, 1)));
            line.Reverse();
            Geometry.AssertPoint(10, 0, line.pS);
            // With false the start (12, 0), past the segment, is not taken while the end is cut to
            // (3, 0); by default the start extends to (12, 0).
            line.TrimOrExtend(new cPoint(12, 0), new cPoint(3, 0), false);
            Geometry.AssertPoint(10, 0, line.pS);
            Geometry.AssertPoint(3, 0, line.pE);
            line.TrimOrExtend(new cPoint(12, 0), new cPoint(3, 0));
            Geometry.AssertPoint(12, 0, line.pS);
        }
    }
}
