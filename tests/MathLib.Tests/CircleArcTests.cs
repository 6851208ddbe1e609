/*
 * Checks arcs and circles with xUnit facts that compare against hand-worked values. The arc facts
 * cover building an arc from three points or from a start tangent, the sign of its radius, and
 * breaking and reversing. Most circle facts use the unit circle C at the origin to cover lengths,
 * points along the circle, sides, projection, trimming to an arc and intersections. Intersections
 * carry on-shape flags that tell the two shapes apart. The last facts cover fillet centres,
 * minimum distance to several kinds of shape, and copy, scale and flatten.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MathLib;
using Xunit;

namespace MathLib.Tests
{
    public class ArcTests
    {
        [Fact]
        public void ArcThroughThreePoints()
        {
            // All three points lie on the unit circle, so the centre is the origin and the radius
            // 1. The quarter turn between the ends gives a length of π/2. The midpoint is the 45°
            // point, compared to three decimals because 0.7071 is rounded.
            cArc arc = new cArc(new cPoint(1, 0), new cPoint(0, 1), new cPoint(0.7071, 0.7071));
            Geometry.AssertPoint(0, 0, arc.pCen, 3);
            Assert.Equal(1, arc.dR, 3);
            Assert.Equal(Math.PI / 2, arc.dLen, 3);
            Geometry.AssertPoint(0.7071, 0.7071, arc.pMid, 3);
        }

        [Fact]
        public void ArcFromATangentTurnsClockwise()
        {
            // The tangent 3π/2 at (1,0) heads toward −y, so the arc runs through (0,−1) to (−1,0).
            // That is clockwise, so dR comes out −1, and half a circle gives a length of π.
            cArc arc = new cArc(new cPoint(1, 0), new cPoint(-1, 0), new cAzimuth(3 * Math.PI / 2));
            Assert.Equal(-1, arc.dR, 10);
            Assert.Equal(Math.PI, arc.dLen, 10);
            Geometry.AssertPoint(0, -1, arc.pMid);
            // Contains tests the swept part only: (0,1) is on the same circle but not on this
            // clockwise half.
            Assert.True(arc.Contains(new cPoint(0, -1)));
            Assert.False(arc.Contains(new cPoint(0, 1)));
        }

        [Fact]
        public void ReverseAndBreakKeepTheCircle()
        {
            // The tangent π/2 makes the counter-clockwise upper half. Breaking it at (0,1) gives
            // two quarter arcs, and the second one starts at the break point.
            cArc arc = new cArc(new cPoint(1, 0), new cPoint(-1, 0), new cAzimuth(Math.PI / 2));
            List<cShape> pieces = arc.Break(new cPoint(0, 1));
            Assert.Equal(Math.PI / 2, pieces[0].dLen, 10);
            Assert.Equal(Math.PI / 2, pieces[1].dLen, 10);
            Geometry.AssertPoint(0, 1, pieces[1].pS);
            // Reverse swaps the ends and flips dR from 1 to −1 but keeps the midpoint, so the arc
            // covers the same points.
            arc.Reverse();
            Assert.Equal(-1, arc.dR, 10);
            Geometry.AssertPoint(-1, 0, arc.pS);
            Geometry.AssertPoint(0, 1, arc.pMid);
        }
    }

    public class CircleTests
    {
        /// <summary>
        /// Shared unit circle at the origin. xUnit builds a new class instance for each fact, so
        /// one fact cannot change C for another.
        /// </summary>
        private readonly cCircle C = new cCircle(new cPoint(0, 0), 1);

        [Fact]
        public void LengthsRunCounterClockwiseFromTheBottom()
        {
            // Lengths run counter-clockwise: (1,0) to (0,1) is π/2, and the reverse order goes the
            // long way, 3π/2. With one point the length runs from the start at the bottom, so
            // (0,1) is π away. A point off the circle gives −1.
            Assert.Equal(Math.PI / 2, C.GetLength(new cPoint(1, 0), new cPoint(0, 1)), 8);
            Assert.Equal(3 * Math.PI / 2, C.GetLength(new cPoint(0, 1), new cPoint(1, 0)), 8);
            Assert.Equal(Math.PI, C.GetLength(new cPoint(0, 1)), 8);
            Assert.Equal(-1, C.GetLength(new cPoint(2, 0)));
        }

        [Fact]
        public void PointsAlongTheCircle()
        {
            // GetPoint(t) walks counter-clockwise from (0,−1), which gives (sin t, −cos t): t = 1
            // gives (0.8415, −0.5403) and t = 4 gives (−0.7568, 0.6536). t = 7 exceeds 2π ≈ 6.283,
            // so an empty point comes back.
            Geometry.AssertPoint(0.8415, -0.5403, C.GetPoint(1));
            Geometry.AssertPoint(-0.7568, 0.6536, C.GetPoint(4));
            Assert.True(C.GetPoint(7).IsNull());
        }

        [Fact]
        public void SideAndProjection()
        {
            // GetSide gives 1 inside, −1 outside and 0 on the circle. The projection of (3,0) is
            // the radial foot (1,0), and ProjectionOf reports true for a point outside too.
            Assert.Equal(1, C.GetSide(new cPoint(0.5, 0)));
            Assert.Equal(-1, C.GetSide(new cPoint(2, 0)));
            Assert.Equal(0, C.GetSide(new cPoint(1, 0)));
            cPoint p = new cPoint();
            Assert.True(C.ProjectionOf(new cPoint(3, 0), ref p));
            Geometry.AssertPoint(1, 0, p);
        }

        [Fact]
        public void BreakAndTrimToArc()
        {
            // Breaking a full circle at one point gives two pieces of π each. TrimToArc keeps the
            // counter-clockwise quarter from (1,0) to (0,1), so dR is positive and the length is
            // π/2.
            List<cShape> halves = C.Break(new cPoint(1, 0));
            Assert.Equal(2, halves.Count);
            Assert.All(halves, h => Assert.Equal(Math.PI, h.dLen, 8));
            cArc arc = C.TrimToArc(new cPoint(1, 0), new cPoint(0, 1));
            Assert.True(arc.dR > 0);
            Assert.Equal(Math.PI / 2, arc.dLen, 8);
        }

        [Fact]
        public void TwoCirclesMeetTwice()
        {
            // The centres are 8 apart and both radii are 5, so the circles meet at x = 4, y =
            // ±√(25 − 16) = ±3. The calling circle is shapeA in every node.
            cCircle A = new cCircle(new cPoint(0, 0), 5);
            List<strIntersectionNode> nodes = A.IntersectionWith(new cCircle(new cPoint(8, 0), 5));
            Assert.Equal(2, nodes.Count);
            Assert.All(nodes, n => Assert.Same(A, n.shapeA));
            Assert.Contains(nodes, n => n.intersectionPoint.IsEqual(new cPoint(4, 3)));
            Assert.Contains(nodes, n => n.intersectionPoint.IsEqual(new cPoint(4, -3)));
        }

        [Fact]
        public void ArcGivesItsCirclesNodesFlaggedByTheArc()
        {
            // The line y = 0.5 cuts the circle at x = ±√0.75 ≈ ±0.866. Both points come back, but
            // only (0.866, 0.5) lies on the quarter arc and so carries onShapeAFlag. When the line
            // calls instead, the arc is shapeB, and that same point carries onShapeBFlag.
            cArc arc = C.TrimToArc(new cPoint(1, 0), new cPoint(0, 1));
            List<strIntersectionNode> nodes = arc.IntersectionWith(new cLine(-10, 0.5, 10, 0.5));
            Assert.Equal(2, nodes.Count);
            strIntersectionNode onArc = Assert.Single(nodes, n => n.onShapeAFlag);
            Geometry.AssertPoint(0.866, 0.5, onArc.intersectionPoint, 3);
            Assert.True(nodes.All(n => n.onShapeBFlag));
            Assert.Single(new cLine(-10, 0.5, 10, 0.5).IntersectionWith(arc), n => n.onShapeBFlag);
        }

        [Fact]
        public void ArcsOfTwoCirclesMeetWhereBothLie()
        {
            // upper is the top half of the radius-5 circle at the origin, and right is the left
            // half of the radius-5 circle at (8,0). Their circles meet at (4,±3), and only (4,3)
            // lies on both arcs.
            cArc upper = new cArc(new cPoint(5, 0), new cPoint(-5, 0), new cPoint(0, 5));
            cArc right = new cArc(new cPoint(8, -5), new cPoint(8, 5), new cPoint(3, 0));
            List<strIntersectionNode> nodes = upper.IntersectionWith(right);
            Assert.Equal(2, nodes.Count);
            strIntersectionNode onBoth = Assert.Single(nodes, n => n.onShapeAFlag && n.onShapeBFlag);
            Geometry.AssertPoint(4, 3, onBoth.intersectionPoint);
        }

        [Fact]
        public void FilletLiesInsideTheCornerForEitherTurn()
        {
            cLine east = new cLine(0, 0, 10, 0);
            // Each fillet has radius 2, so its centre sits 2 in from both legs, inside the turn.
            // That holds for a left turn (8,2), a right turn (8,−2) and a corner met on another
            // heading (2,8).
            Geometry.AssertPoint(8, 2, new cCircle(east, new cLine(10, 0, 10, 10), 2).pCen);
            Geometry.AssertPoint(8, -2, new cCircle(east, new cLine(10, 0, 10, -10), 2).pCen);
            Geometry.AssertPoint(2, 8, new cCircle(new cLine(0, 0, 0, 10), new cLine(0, 10, 10, 10), 2).pCen);
        }

        [Fact]
        public void MinDistToEveryKindOfShape()
        {
            // The arc lies on the unit circle centred at (5,0), and its end (4,0) is 3 from C's
            // edge at (1,0). The full circle at (5,0) gives the same 3. The line y = 3 is 2 above
            // C's top, and so are a clothoid and a transition curve that hold only that line.
            cArc arc = new cArc(new cPoint(4, 0), new cPoint(6, 0), new cPoint(5, 1));
            Assert.Equal(3, C.MinDistTo(arc).dLen, 8);
            Assert.Equal(3, C.MinDistTo(new cCircle(new cPoint(5, 0), 1)).dLen, 8);
            cLine line = new cLine(-5, 3, 5, 3);
            Assert.Equal(2, C.MinDistTo(line).dLen, 8);
            cPolyShape holding = new cPolyShape(new List<cShape> { line });
            Assert.Equal(2, C.MinDistTo(new cClothoid { oPolyshape = holding }).dLen, 8);
            Assert.Equal(2, C.MinDistTo(new cTransitionCurve { oPolyshape = holding }).dLen, 8);
        }

        [Fact]
        public void MinDistFromAnArcTakesItsEndsWhereTheCentreLineMissesIt()
        {
            // For the upper half-arc, y = −0.5 is reached at the ends, 0.5 away, since the centre
            // line's point (0,−1) is not on the arc. y = 2 is 1 above the top (0,1). The vertical
            // through the origin crosses the arc, which gives 0.
            cArc upper = new cArc(new cPoint(1, 0), new cPoint(-1, 0), new cPoint(0, 1));
            Assert.Equal(0.5, upper.MinDistTo(new cLine(-2, -0.5, 2, -0.5)).dLen, 8);
            Assert.Equal(1, upper.MinDistTo(new cLine(-2, 2, 2, 2)).dLen, 8);
            Assert.Equal(0, upper.MinDistTo(new cLine(0, 0, 0, 5)).dLen, 8);
        }

        [Fact]
        public void IntersectionWithAClothoidGoesThroughItsParts()
        {
            // A clothoid whose only part is the line y = 0.5 meets C at (±√0.75, 0.5), with C kept
            // as shapeA. A transition curve sharing that chain gives two nodes as well.
            cClothoid clothoid = new cClothoid { oPolyshape = new cPolyShape(new List<cShape> { new cLine(-10, 0.5, 10, 0.5) }) };
            List<strIntersectionNode> nodes = C.IntersectionWith(clothoid);
            Assert.Equal(2, nodes.Count);
            Assert.All(nodes, n => Assert.Same(C, n.shapeA));
            Assert.Contains(nodes, n => n.intersectionPoint.IsEqual(new cPoint(Math.Sqrt(0.75), 0.5)));
            Assert.Contains(nodes, n => n.intersectionPoint.IsEqual(new cPoint(-Math.Sqrt(0.75), 0.5)));
            cTransitionCurve curve = new cTransitionCurve { oPolyshape = clothoid.oPolyshape };
            nodes = C.IntersectionWith(curve);
            Assert.Equal(2, nodes.Count);
            Assert.All(nodes, n => Assert.Same(C, n.shapeA));
        }

        [Fact]
        public void CopyScaleAndFlatten()
        {
            // CopyTo moves a copy 2 along azimuth 0, toward +x. Scale(2, 3, 0) gives radius 3, and
            // moving that result leaves C at the origin, so Scale returns a new shape. Flatten
            // zeroes z on both the centre and the start point.
            Geometry.AssertPoint(2, 0, C.CopyTo(2, new cAzimuth(0)).pCen);
            cShape scaled = C.Scale(2, 3, 0);
            Assert.Equal(3, scaled.dR);
            scaled.MoveTo(2, 1);
            Geometry.AssertPoint(0, 0, C.pCen);
            cCircle raised = new cCircle(new cPoint(1, 1, 5), 1);
            raised.Flatten();
            Assert.Equal(0, raised.pCen.dZ);
            Assert.Equal(0, raised.pS.dZ);
        }
    }
}
