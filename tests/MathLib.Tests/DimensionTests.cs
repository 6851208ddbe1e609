/*
 * Tests cDimension and cAlongDimension: straight two-point dimensions with optional prefix,
 * suffix, decimals and signed offset, dimensions measured along a polyshape, and an angular one. A
 * straight dimension's oShapeList is expected to hold the text first, then the two halves of the
 * dimension line, then the two extension ticks. Rebuilding through MoveText, MoveTo or Update must
 * keep that count at five, and at four for the along dimension.
 */
using System;
using System.Linq;
using MathLib;
using Xunit;

namespace MathLib.Tests
{
    public class DimensionTests
    {
        /// <summary>
        /// Checks both ends of any shape through pS and pE, so it serves lines, dimensions and
        /// copies alike.
        /// </summary>
        private static void AssertLine(double sx, double sy, double ex, double ey, cShape shp)
        {
            Geometry.AssertPoint(sx, sy, shp.pS);
            Geometry.AssertPoint(ex, ey, shp.pE);
        }

        [Fact]
        public void TwoPointDimensionLeavesAGapForItsText()
        {
            cDimension dim = new cDimension(new cPoint(0, 0), new cPoint(10, 0));
            Assert.Equal(10, dim.dLen, 10);
            Assert.Equal(5, dim.oShapeList.Count);
            cText text = Assert.IsType<cText>(dim.oShapeList[0]);
            Assert.Equal("10", text.sText);
            Geometry.AssertPoint(5, 0, text.pS);
            double t = text.dLen, fh = text.dFontHeight;
            // Each half stops 0.75 text lengths short of the midpoint x = 5, leaving a gap of 1.5
            // t around the text.
            AssertLine(0, 0, 5 - 0.75 * t, 0, dim.oShapeList[1]);
            AssertLine(10, 0, 5 + 0.75 * t, 0, dim.oShapeList[2]);
            // Ticks cross each measured point from +fh to -fh, one font height either side.
            AssertLine(0, fh, 0, -fh, dim.oShapeList[3]);
            AssertLine(10, fh, 10, -fh, dim.oShapeList[4]);
        }

        [Fact]
        public void TextWiderThanTheLengthPutsTheTailsOutside()
        {
            cDimension dim = new cDimension(new cPoint(0, 0), new cPoint(3.14159, 0), "L=", " m", 2);
            // Two decimals round 3.14159 to 3.14 between the prefix and suffix.
            Assert.Equal("L=3.14 m", dim.oText.sText);
            double fh = dim.oText.dFontHeight;
            // When the text is wider than 3.14159, the halves point outward instead, each one font
            // height long beyond its end point.
            AssertLine(0, 0, -fh, 0, dim.oShapeList[1]);
            AssertLine(3.14159, 0, 3.14159 + fh, 0, dim.oShapeList[2]);
        }

        [Fact]
        public void OffsetDimensionRebuildsWithoutPilingUpParts()
        {
            cDimension dim = new cDimension(new cPoint(0, 0), new cPoint(10, 0), "", 1);
            double t = dim.oText.dLen, fh = dim.oText.dFontHeight;
            AssertLine(0, 1, 5 - 0.75 * t, 1, dim.oShapeList[1]);
            AssertLine(10, 1, 5 + 0.75 * t, 1, dim.oShapeList[2]);
            // With offset 1 the line sits at y = 1, left of the 0→10 direction, and each tick
            // spans from fh above it to fh below the measured point.
            AssertLine(0, 1 + fh, 0, -fh, dim.oShapeList[3]);
            AssertLine(10, 1 + fh, 10, -fh, dim.oShapeList[4]);
            dim.MoveText(0.5);
            Assert.Equal(5, dim.oShapeList.Count);
            Assert.Single(dim.oShapeList.OfType<cText>());
            dim.MoveTo(5, 5);
            // MoveTo shifts the measured start to (5, 5) and keeps the length, so the end lands at
            // (15, 5).
            AssertLine(5, 5, 15, 5, dim);
            Assert.Equal(10, dim.dLen, 10);
            Assert.Equal(5, dim.oShapeList.Count);
            dim.Update();
            Assert.Equal(10, dim.dLen, 10);
            Assert.Equal(5, dim.oShapeList.Count);
        }

        [Fact]
        public void NegativeOffsetPutsTheDimensionLineOnTheRight()
        {
            cDimension dim = new cDimension(new cPoint(0, 0), new cPoint(10, 0), "", -1);
            double t = dim.oText.dLen, fh = dim.oText.dFontHeight;
            Geometry.AssertPoint(5, -1, dim.oText.pS);
            AssertLine(0, -1, 5 - 0.75 * t, -1, dim.oShapeList[1]);
            AssertLine(10, -1, 5 + 0.75 * t, -1, dim.oShapeList[2]);
            // A negative offset puts the line on the right at y = -1, and the tick then reaches
            // from +fh down to -1 - fh.
            AssertLine(0, fh, 0, -1 - fh, dim.oShapeList[3]);
            // Length 1.5 is too short for the text, so the halves go outside.
            cDimension wide = new cDimension(new cPoint(0, 0), new cPoint(1.5, 0), "", -1);
            AssertLine(0, -1, -fh, -1, wide.oShapeList[1]);
            AssertLine(1.5, -1, 1.5 + fh, -1, wide.oShapeList[2]);
        }

        [Fact]
        public void CloneAndCopy()
        {
            cDimension dim = new cDimension(new cPoint(0, 0), new cPoint(10, 0), "", 1);
            cDimension clone = (cDimension)dim.Clone();
            Assert.Equal(dim.oShapeList.Count, clone.oShapeList.Count);
            for (int i = 1; i < dim.oShapeList.Count; i++)
                Assert.True(dim.oShapeList[i].IsEqual(clone.oShapeList[i]));
            // Copying 3 along azimuth π/2 moves the measured points from y = 0 to y = 3; pS and pE
            // are the measured points, not the offset line.
            cShape copy = dim.CopyTo(3, new cAzimuth(Math.PI / 2));
            AssertLine(0, 3, 10, 3, copy);
            Assert.Equal(10, copy.dLen, 10);
            AssertLine(3, 4, 13, 4, dim.CopyTo(3, 4));
        }

        [Fact]
        public void DimensionAlongAPolyShapeMeasuresBetweenItsPoints()
        {
            cDimension dim = new cDimension(new cPoint(2, 0), new cPoint(10, 5), PolyShapeTests.NewP(), 0);
            // The length runs along the chain, 8 on the first leg from (2, 0) plus 5 up to (10,
            // 5), not the straight distance of about 9.43.
            Assert.Equal(13, dim.dLen, 8);
            Assert.Equal("13", dim.oText.sText);
        }

        [Fact]
        public void AlongDimensionFollowsTheOffsetShape()
        {
            cAlongDimension dim = new cAlongDimension(new cPoint(2, 0), new cPoint(10, 5), PolyShapeTests.NewP(), 1);
            Assert.Equal(13, dim.dLen, 8);
            Assert.Equal("13", dim.oText.sText);
            // The text sits halfway along the offset chain (2,1)-(9,1)-(9,5), 7 + 4 = 11 long, so
            // 5.5 from its start, on the first leg with azimuth 0.
            Geometry.AssertPoint(7.5, 1, dim.oText.pS);
            Assert.Equal(0, dim.oText.oAzS.dValue, 8);
            cPolyShape offset = Assert.IsType<cPolyShape>(dim.oShapeList[1]);
            AssertLine(2, 1, 9, 1, offset.oShapeList[0]);
            AssertLine(9, 1, 9, 5, offset.oShapeList[1]);
            // Index 2 and 3 are the ticks joining each measured point to the matching end of the
            // offset chain.
            AssertLine(2, 0, 2, 1, dim.oShapeList[2]);
            AssertLine(10, 5, 9, 5, dim.oShapeList[3]);
        }

        [Fact]
        public void AlongDimensionRebuildsWithoutPilingUpParts()
        {
            cAlongDimension dim = new cAlongDimension(new cPoint(2, 0), new cPoint(10, 5), PolyShapeTests.NewP(), 1);
            dim.Update();
            Assert.Equal(13, dim.dLen, 8);
            Assert.Equal(4, dim.oShapeList.Count);
            dim.MoveText(2);
            Assert.Equal(4, dim.oShapeList.Count);
            dim.MoveTo(0, 1);
            Assert.Equal(4, dim.oShapeList.Count);
            // After the move the text is expected at azimuth atan2(5, 8), the direction from (2,
            // 0) to (10, 5).
            Assert.Equal(Math.Atan2(5, 8), dim.oText.oAzS.dValue, 8);
        }

        [Fact]
        public void AlongDimensionOnTheRightAndWithoutOffset()
        {
            cAlongDimension right = new cAlongDimension(new cPoint(2, 0), new cPoint(10, 5), PolyShapeTests.NewP(), -1);
            cPolyShape offset = (cPolyShape)right.oShapeList[1];
            // On the right the legs move to y = -1 and x = 11 and are extended until they meet at
            // (11, -1).
            AssertLine(2, -1, 11, -1, offset.oShapeList[0]);
            AssertLine(11, -1, 11, 5, offset.oShapeList[1]);
            // Leaving out the offset still measures 13 along the chain.
            Assert.Equal(13, new cAlongDimension(new cPoint(2, 0), new cPoint(10, 5), PolyShapeTests.NewP()).dLen, 8);
        }

        [Fact]
        public void TextReadingDownwardIsTurnedHalfACircle()
        {
            cAlongDimension dim = new cAlongDimension(new cPoint(10, 0), new cPoint(0, 0), new cLine(10, 0, 0, 0), 1);
            // The line runs west, azimuth π, but the text is expected at 0 so it still reads left
            // to right.
            Assert.Equal(0, dim.oText.oAzS.dValue, 8);
        }

        [Fact]
        public void AngularDimensionKeepsWhatItIsGiven()
        {
            cDimension dim = new cDimension(new cLine(0, 0, 10, 0), new cLine(0, 0, 0, 10), new cPoint(3, 3), "A=");
            Assert.True(dim.bAngularDim);
            AssertLine(0, 0, 10, 0, dim.xLine1);
            AssertLine(0, 0, 0, 10, dim.xLine2);
            Geometry.AssertPoint(3, 3, dim.arcPoint);
            Assert.Equal("A=", dim.sPrefix);
            Geometry.AssertPoint(3, 3, ((cDimension)dim.Clone()).arcPoint);
        }
    }
}
