/*
 * Tests the list extensions: least distance between shape lists, projection onto the nearest
 * shape, duplicate removal, merging of lines, arcs and short shapes, and fitting or ordering
 * points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MathLib;
using Xunit;

namespace MathLib.Tests
{
    public class ShapeListTests
    {
        [Fact]
        public void MinDistBetweenListsSkipsWhatGivesNoDistance()
        {
            List<cShape> lines = new List<cShape> { new cLine(0, 0, 10, 0) };
            // The circle centred at (5, 5) with radius 2 comes within 3 of y = 0, nearer than the
            // line at y = 10.
            Assert.Equal(3, lines.MinDistTo(new List<cShape> { new cCircle(new cPoint(5, 5), 2), new cLine(0, 10, 10, 10) }).dLen, 8);
            cArc arc = new cArc(new cPoint(4, 3), new cPoint(6, 3), new cPoint(5, 2));
            // The arc through (4, 3), (6, 3) and (5, 2) lies on the unit circle round (5, 3), so
            // its lowest point is 2 above the line.
            Assert.Equal(2, lines.MinDistTo(new List<cShape> { arc }).dLen, 8);
            Assert.Equal(4, new List<cShape> { new cPolyShape(new List<cPoint> { new cPoint(0, 4), new cPoint(10, 4) }) }.MinDistTo(lines).dLen, 8);
            // The text yields no usable distance and is passed over, leaving the line at y = 1.
            Assert.Equal(1, lines.MinDistTo(new List<cShape> { new cText("a", new cPoint(0, 0), 1), new cLine(0, 1, 10, 1) }).dLen, 8);
            Assert.Equal(double.PositiveInfinity, lines.MinDistTo(new List<cShape>()).dLen);
        }

        [Fact]
        public void ProjectionOnTheNearestShape()
        {
            List<cShape> lines = new List<cShape> { new cLine(0, 0, 10, 0), new cLine(0, 5, 10, 5) };
            cPoint p = new cPoint();
            Assert.True(lines.ProjectionOf(new cPoint(3, 1), ref p));
            Geometry.AssertPoint(3, 0, p);
            // (20, 1) lies past both segments: false, yet p is set to the foot (20, 0) on the
            // extended line.
            Assert.False(lines.ProjectionOf(new cPoint(20, 1), ref p));
            Geometry.AssertPoint(20, 0, p);
            cPoint untouched = new cPoint(1, 1);
            // An empty list returns false and leaves the ref point as it was.
            Assert.False(new List<cShape>().ProjectionOf(new cPoint(3, 1), ref untouched));
            Geometry.AssertPoint(1, 1, untouched);
        }

        [Fact]
        public void RemoveDuplicatesAndReversedOnes()
        {
            cLine L = new cLine(0, 0, 10, 0), M = new cLine(0, 0, 0, 10);
            // The clone equals L and is dropped, keeping the first occurrence and the order.
            Assert.Equal(new List<cShape> { L, M }, new List<cShape> { L, L.Clone(), M }.RemoveDublicates());
            cShape reversed = L.Clone();
            reversed.Reverse();
            Assert.Equal(2, new List<cShape> { L, reversed }.RemoveDublicates().Count);
            Assert.Equal(new List<cShape> { L }, new List<cShape> { L, reversed }.RemoveDublicatesOrReversed());
        }

        [Fact]
        public void MergeLinesOfOneDirectionAndArcsOfOneCircle()
        {
            // The two eastward lines touch at (5, 0) and join; the northward one stays apart.
            List<cShape> merged = new List<cShape> { new cLine(0, 0, 5, 0), new cLine(5, 0, 10, 0), new cLine(10, 0, 10, 5) }.MergeShapes();
            Assert.Equal(2, merged.Count);
            Assert.True(merged[0].IsEqual(new cLine(0, 0, 10, 0)));
            Assert.True(merged[1].IsEqual(new cLine(10, 0, 10, 5)));
            cArc first = new cArc(new cPoint(1, 0), new cPoint(0, 1), new cAzimuth(Math.PI / 2));
            cArc second = new cArc(new cPoint(0, 1), new cPoint(-1, 0), new cAzimuth(Math.PI));
            // Two quarter arcs of the unit circle round the origin join into a half circle, length
            // π.
            cShape arc = Assert.Single(new List<cShape> { first, second }.MergeShapes());
            Assert.Equal(Math.PI, arc.dLen, 8);
            Assert.Equal(1, arc.dR, 8);
        }

        [Fact]
        public void MergeSmallShapesIntoTheirPolyShapes()
        {
            List<cShape> shapes = new List<cShape>
            {
                new cPolyShape(new List<cPoint> { new cPoint(0, 0), new cPoint(5, 0) }),
                new cLine(5, 0, 5.1, 0),
                new cPolyShape(new List<cPoint> { new cPoint(5.1, 0), new cPoint(10, 0) })
            };
            // The 0.1 long line, under the 0.5 limit, links both polyshapes into one of three
            // parts with length 10.
            cPolyShape merged = Assert.IsType<cPolyShape>(Assert.Single(shapes.MergeSmallShapes(0.5)));
            Assert.Equal(3, merged.oShapeList.Count);
            Assert.Equal(10, merged.dLen, 8);
            cLine small = new cLine(0, 0, 0.1, 0);
            Assert.Same(small, Assert.Single(new List<cShape> { small }.MergeSmallShapes(0.5)));
            shapes[2] = new cPolyShape(new List<cPoint> { new cPoint(5.1, 0), new cPoint(5.3, 0) });
            // With the third part only 0.2 long, all three still join into one shape of length
            // 5.3.
            Assert.Equal(5.3, Assert.Single(shapes.MergeSmallShapes(0.5)).dLen, 8);
        }
    }

    public class PointSetTests
    {
        [Fact]
        public void BestCircleThroughPointsOnACircle()
        {
            // Points on the circle centred (2, 3) with radius 5; the result carries the radius in
            // dZ.
            List<cPoint> points = Enumerable.Range(0, 8).Select(i => new cPoint(2 + 5 * Math.Cos(i), 3 + 5 * Math.Sin(i))).ToList();
            cPoint centre = points.FindBestCircleLeastSquares();
            Geometry.AssertPoint(2, 3, centre);
            Assert.Equal(5, centre.dZ, 4);
        }

        [Fact]
        public void BestFitLineSpansThePoints()
        {
            // The points lie on y = 2x + 1 and the line is expected to run from the first to the
            // last.
            cLine line = new List<cPoint> { new cPoint(0, 1), new cPoint(1, 3), new cPoint(2, 5) }.FindBestFitLine();
            Geometry.AssertPoint(0, 1, line.pS);
            Geometry.AssertPoint(2, 5, line.pE);
        }

        [Fact]
        public void Arrange3DOrdersPointsFromOneEnd()
        {
            List<cPoint> points = new List<double> { 2, 0, 4, 1, 3 }.Select(x => new cPoint(x, 2 * x)).ToList();
            List<double> xs = points.Arrange3D().Select(p => p.dX).ToList();
            Assert.True(xs.SequenceEqual(new List<double> { 0, 1, 2, 3, 4 }) || xs.SequenceEqual(new List<double> { 4, 3, 2, 1, 0 }));
        }
    }
}
