/*
 * Tests polyshapes, rectangles and the vertical curve cVALarc. NewP's chain (0,0)-(10,0)-(10,10),
 * 20 long with a corner at (10,0), serves most polyshape cases and the along-dimension tests; the
 * curve is checked against values worked from its radius and grades.
 */
using System;
using System.Collections.Generic;
using MathLib;
using Xunit;

namespace MathLib.Tests
{
    public class PolyShapeTests
    {
        /// <summary>
        /// Returns a new chain on each call, since several tests trim or reverse it in place.
        /// </summary>
        internal static cPolyShape NewP()
        {
            return new cPolyShape(new List<cPoint> { new cPoint(0, 0), new cPoint(10, 0), new cPoint(10, 10) });
        }

        [Fact]
        public void LengthPointsAndAzimuth()
        {
            cPolyShape P = NewP();
            Assert.Equal(20, P.dLen, 10);
            // 15 along is the 10 of the first leg plus 5 up, so (10, 5), heading north, π/2.
            Geometry.AssertPoint(10, 5, P.GetPoint(15));
            Assert.Equal(Math.PI / 2, P.GetAzimuth(new cPoint(10, 5)).dValue, 10);
        }

        [Fact]
        public void BreakLeavesTheShapeAsItWas()
        {
            cPolyShape P = NewP();
            List<cShape> pieces = P.Break(new cPoint(10, 5));
            Assert.Equal(15, pieces[0].dLen, 10);
            Assert.Equal(5, pieces[1].dLen, 10);
            Assert.Equal(20, P.dLen, 10);
            Geometry.AssertPoint(10, 10, P.pE);
            Assert.Equal(2, P.Break(new cPoint(10, 0)).Count);
            Assert.Empty(P.Break(new cPoint(5, 5)));
        }

        [Fact]
        public void ReverseTurnsTheChainRound()
        {
            cPolyShape P = NewP();
            P.Reverse();
            Geometry.AssertPoint(10, 10, P.pS);
            Geometry.AssertPoint(0, 0, P.pE);
            Assert.Equal(3 * Math.PI / 2, P.oAzS.dValue, 10);
        }

        [Fact]
        public void OffsetJoinsPartsWhereTheyCross()
        {
            // Offset 1 to the left moves the legs to y = 1 and x = 9; they are cut where they
            // cross at (9, 1).
            cPolyShape left = NewP().Offset(1);
            Assert.Equal(2, left.oShapeList.Count);
            Geometry.AssertPoint(0, 1, left.pS);
            Geometry.AssertPoint(9, 1, left.oShapeList[0].pE);
            Geometry.AssertPoint(9, 10, left.pE);
            cPolyShape right = NewP().Offset(1, 1, new cAzimuth(3 * Math.PI / 2), new cAzimuth(3 * Math.PI / 2), true, 1);
            // The legs go right to y = -1 and x = 11 and are extended to meet at (11, -1).
            Geometry.AssertPoint(11, -1, right.oShapeList[0].pE);
            Geometry.AssertPoint(11, 10, right.pE);
        }

        [Fact]
        public void OffsetOfAnArcChangesItsRadius()
        {
            cArc arc = new cArc(new cPoint(1, 0), new cPoint(-1, 0), new cAzimuth(Math.PI / 2));
            cPolyShape offset = new cPolyShape(new List<cShape> { arc }).Offset(0.5);
            // The unit half circle offset 0.5 inward has radius 0.5 and length π × 0.5.
            Assert.Equal(0.5, offset.oShapeList[0].dR, 8);
            Assert.Equal(Math.PI / 2, offset.dLen, 8);
        }

        [Fact]
        public void TrimOrExtendCutsAtPointsOnTheChainOrReachesBeyond()
        {
            cPolyShape P = NewP();
            P.TrimOrExtend(new cPoint(2, 0), new cPoint(10, 5), false);
            Assert.Equal(13, P.dLen, 8);
            Geometry.AssertPoint(2, 0, P.pS);
            P.TrimOrExtend(new cPoint(-3, 0), new cPoint(10, 5));
            Assert.Equal(18, P.dLen, 8);
        }

        [Fact]
        public void IntersectionsAndDistancesGoThroughTheParts()
        {
            cPolyShape P = NewP();
            // The line y = x − 10 passes through the corner (10, 0), which counts once in either
            // order.
            Assert.Single(P.IntersectionWith(new cLine(5, -5, 15, 5)));
            Assert.Single(new cLine(5, -5, 15, 5).IntersectionWith(P));
            strIntersectionNode beyondLine = Assert.Single(P.IntersectionWith(new cLine(-5, 1, -1, 1)));
            // The short line at y = 1, extended, reaches the vertical leg at (10, 1), so the node
            // is not on it.
            Geometry.AssertPoint(10, 1, beyondLine.intersectionPoint);
            Assert.False(beyondLine.onShapeBFlag);
            Assert.Equal(1, P.MinDistTo(new cLine(11, 2, 11, 8)).dLen, 8);
            Assert.Equal(1, new cLine(11, 2, 11, 8).MinDistTo(P).dLen, 8);
            Assert.Equal(2, P.MinDistTo(new cCircle(new cPoint(5, 5), 3)).dLen, 8);
        }

        [Fact]
        public void ContinuityKeepsOnlyAChain()
        {
            cPolyShape ps = new cPolyShape();
            ps.CheckForContinuity(new List<cShape> { new cLine(0, 0, 1, 0), new cLine(1, 0, 1, 1) });
            Assert.Equal(2, ps.oShapeList.Count);
            // A gap between (1, 0) and (2, 0) breaks the chain and the list is left empty.
            ps.CheckForContinuity(new List<cShape> { new cLine(0, 0, 1, 0), new cLine(2, 0, 2, 1) });
            Assert.Empty(ps.oShapeList);
        }
    }

    public class RectangleTests
    {
        [Fact]
        public void RectangleFromTwoCorners()
        {
            cRectangle rect = new cRectangle(new cPoint(0, 0), new cPoint(4, 3));
            Assert.Equal(12, rect.dArea, 10);
            Assert.Equal(14, rect.dLen, 10);
            Geometry.AssertPoint(0, 0, rect.oDiagonal.pS);
            Geometry.AssertPoint(4, 3, rect.oDiagonal.pE);
        }

        [Fact]
        public void ContainsInsideAndOnTheBoundaryOnly()
        {
            cRectangle rect = new cRectangle(new cPoint(0, 0), new cPoint(4, 3));
            Assert.True(rect.Contains(new cPoint(1, 1)));
            Assert.False(rect.Contains(new cPoint(5, 1)));
            Assert.True(rect.Contains(new cPoint(2, 3)));
            Assert.False(rect.Contains(new cPoint()));
        }

        [Fact]
        public void RectangleFromACornerAndSizes()
        {
            cRectangle rect = new cRectangle(new cPoint(1, 2), 3, 4);
            Geometry.AssertPoint(1, 2, rect.oDiagonal.pS);
            Geometry.AssertPoint(4, 6, rect.oDiagonal.pE);
            Assert.Equal(12, rect.dArea, 10);
        }

        [Fact]
        public void RectangleFromLinesOnlyWhenTheyChain()
        {
            cRectangle rect = new cRectangle(new List<cLine> { new cLine(0, 0, 0, 2), new cLine(0, 2, 5, 2), new cLine(5, 2, 5, 0), new cLine(5, 0, 0, 0) });
            Assert.Equal(10, rect.dArea, 10);
            Assert.True(rect.Contains(new cPoint(4, 1)));
            cRectangle broken = new cRectangle(new List<cLine> { new cLine(0, 0, 0, 2), new cLine(1, 2, 5, 2), new cLine(5, 2, 5, 0), new cLine(5, 0, 0, 0) });
            // The second line starts at (1, 2), not at the first's end (0, 2), so area is 0 and
            // nothing is inside.
            Assert.Equal(0, broken.dArea);
            Assert.False(broken.Contains(new cPoint(4, 1)));
        }
    }

    public class VerticalCurveTests
    {
        private static cVALarc NewCurve()
        {
            // Radius 1000 between a grade of -0.04 per unit x, from (100, 0) to the vertex (0, 4),
            // and one of 0.02, to (-100, 2).
            return new cVALarc(1000, new cLine(100, 0, 0, 4), new cLine(0, 4, -100, 2));
        }

        [Fact]
        public void SymmetricCurveBetweenTwoGrades()
        {
            cVALarc curve = NewCurve();
            // The grades differ by 0.06, so T = 1000 × 0.06 / 2 = 30 each side, and the middle
            // ordinate f = 30² / (2 × 1000) = 0.45.
            Assert.Equal(30, curve.T1value, 6);
            Assert.Equal(30, curve.T2value, 6);
            Assert.Equal(0.45, curve.fvalue, 6);
            // The ends lie 30 either side of the vertex on each grade: 4 − 0.04 × 30 = 2.8 and 4 −
            // 0.02 × 30 = 3.4.
            Geometry.AssertPoint(30, 2.8, curve.pS);
            Geometry.AssertPoint(-30, 3.4, curve.pE);
            Assert.Equal(60, curve.dHLen, 6);
        }

        [Fact]
        public void PointsAndHeightsOnTheCurve()
        {
            cVALarc curve = NewCurve();
            Geometry.AssertPoint(0, 3.55, curve.GetPoint(30));
            Geometry.AssertPoint(30, 2.8, curve.GetPoint(0));
            Assert.Equal(3.55, curve.GetYo(0), 6);
            // Below the vertex at x = 0 the curve is 4 − f = 3.55; at x = 15 the grade height 3.4
            // drops by 15² / 2000 = 0.1125 to 3.2875.
            Assert.Equal(3.2875, curve.GetYo(15), 6);
        }

        [Fact]
        public void TangentSlopeFollowsTheParabolaOnEitherSideOfT1()
        {
            cVALarc curve = NewCurve();
            Assert.Equal(-0.025, Math.Tan(curve.GetAzimuth(15).dValue), 6);
            // Read as horizontal distance from pS, as in GetPoint: at 15 the slope is −0.04 + 15 /
            // 1000 = −0.025; at 45, past T1 but within 60, it is 0.005.
            Assert.Equal(0.005, Math.Tan(curve.GetAzimuth(45).dValue), 6);
        }

        [Fact]
        public void ProjectionOnlyBetweenTheEndNormals()
        {
            cVALarc curve = NewCurve();
            cPoint p = new cPoint();
            Assert.True(curve.ProjectionOf(new cPoint(15, 10), ref p));
            // The foot lies on the normal through the point, so its x moves slightly from 15.
            Geometry.AssertPoint(14.8334, 3.2917, p, 3);
            Assert.True(curve.ProjectionOf(new cPoint(-30, 10), ref p));
            Geometry.AssertPoint(-29.8689, 3.4026, p, 3);
            // (-60, 3) lies beyond the normal at pE and gets no projection.
            Assert.False(curve.ProjectionOf(new cPoint(-60, 3), ref p));
        }
    }
}
