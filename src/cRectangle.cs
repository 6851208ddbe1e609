/*
 * Models a rectangle as a closed chain of four side lines and derives its perimeter, area and
 * diagonal from them. Constructors that receive geometry fill oSidePolyShape and then call
 * BasicCalc, which sets dLen, dArea and oDiagonal only when the sides pass its rectangle test.
 * Contains then uses dArea as the reference: it splices the tested point into the corner list and
 * compares the area of the resulting polygon with it.
 */
using System.Collections.Generic;
using System.Linq;

namespace MathLib
{
    public class cRectangle : cShape
    {
        #region properties
        /// <summary>
        /// Stays 0 unless BasicCalc accepts the four sides.
        /// </summary>
        private double _dArea = 0;
        public double dArea
        {
            get { return _dArea; }
            set { _dArea = value; }
        }

        private cPolyShape _oSidePolyShape = new cPolyShape(); //here sides mean all four boundary lines of the rectangle
        public cPolyShape oSidePolyShape
        {
            get { return _oSidePolyShape; }
            set { _oSidePolyShape = value; }
        }

        /// <summary>
        /// Stays null until BasicCalc accepts the sides; it then runs from the first side's start
        /// to the second side's end, which are opposite corners.
        /// </summary>
        private cLine _oDiagonal = null; //diagonal is the line crossing the rectangle from pS to pE
        public cLine oDiagonal
        {
            get { return _oDiagonal; }
            set { _oDiagonal = value; }
        }
        #endregion
        public cRectangle()
        {
        }
        public cRectangle(List<cLine> lineList)
        {
            cPolyShape oTempPolyShape = new cPolyShape();
            // The sides are kept only when the continuity check leaves any shape in the temporary
            // poly shape; otherwise the rectangle keeps empty sides, zero area and a null
            // diagonal.
            oTempPolyShape.CheckForContinuity((lineList.Cast<cShape>()).ToList());
            if (oTempPolyShape.oShapeList.Any<cShape>())
            {
                oSidePolyShape = new cPolyShape((lineList.Cast<cShape>()).ToList());
                BasicCalc();
            }
        }
        public cRectangle(cLine diagonalLine)
        {
            // Walks the corners pS, (pS.dX, pE.dY), pE, (pE.dX, pS.dY) and back to pS, so the
            // sides run parallel to the axes whatever the diagonal's direction; e.g. (0,0) to
            // (3,2) gives sides of 2, 3, 2 and 3.
            oSidePolyShape.oShapeList = new List<cShape> { new cLine(diagonalLine.pS, new cPoint(diagonalLine.pS.dX, diagonalLine.pE.dY)),
                new cLine(new cPoint(diagonalLine.pS.dX, diagonalLine.pE.dY), diagonalLine.pE),
                new cLine(diagonalLine.pE, new cPoint(diagonalLine.pE.dX,  diagonalLine.pS.dY)),
                new cLine(new cPoint(diagonalLine.pE.dX,  diagonalLine.pS.dY), diagonalLine.pS)};
            oSidePolyShape.Update();
            BasicCalc();
        }
        public cRectangle(cPoint pStart, cPoint pEnd)
        {
            oSidePolyShape.oShapeList = new List<cShape> { new cLine(pStart,  new cPoint(pStart.dX, pEnd.dY)),
                new cLine(new cPoint(pStart.dX, pEnd.dY), pEnd),
                new cLine(pEnd,  new cPoint(pEnd.dX, pStart.dY)),
                new cLine(new cPoint(pEnd.dX, pStart.dY), pStart)};
            oSidePolyShape.Update();
            BasicCalc();
        }
        public cRectangle(cPoint pStart, double distX, double distY)
        {
            // pEnd is derived from pStart with distX and distY and then used as the opposite
            // corner, as in the two-point constructor.
            cPoint pEnd = pStart.CalcPolarCoords(distX, distY);
            oSidePolyShape.oShapeList = new List<cShape> { new cLine(pStart,  new cPoint(pStart.dX, pEnd.dY)),
                new cLine(new cPoint(pStart.dX, pEnd.dY), pEnd),
                new cLine(pEnd,  new cPoint(pEnd.dX, pStart.dY)),
                new cLine(new cPoint(pEnd.dX, pStart.dY), pStart)};
            oSidePolyShape.Update();
            BasicCalc();
        }
        #region Helper methods();
        /// <summary>
        /// Accepts the sides only if there are exactly four, opposite lengths are exactly equal and
        /// each side is perpendicular to the next, wrapping from the fourth to the first. For the
        /// (0,0) to (3,2) rectangle this gives dArea 2 × 3 = 6 and a diagonal from (0,0) to (3,2).
        /// </summary>
        private void BasicCalc()
        {
            //check if lines make a rectangle
            if (oSidePolyShape.oShapeList.Count == 4 && (oSidePolyShape.oShapeList[0].dLen == oSidePolyShape.oShapeList[2].dLen)
                                                      && (oSidePolyShape.oShapeList[1].dLen == oSidePolyShape.oShapeList[3].dLen)
                                                      && ((cLine)oSidePolyShape.oShapeList[0]).IsPerpedicular((cLine)oSidePolyShape.oShapeList[1])
                                                      && ((cLine)oSidePolyShape.oShapeList[1]).IsPerpedicular((cLine)oSidePolyShape.oShapeList[2])
                                                      && ((cLine)oSidePolyShape.oShapeList[2]).IsPerpedicular((cLine)oSidePolyShape.oShapeList[3])
                                                      && ((cLine)oSidePolyShape.oShapeList[3]).IsPerpedicular((cLine)oSidePolyShape.oShapeList[0]))
            {//this is a proper rectangle
                dLen = oSidePolyShape.dLen;
                dArea = oSidePolyShape.oShapeList[0].dLen * oSidePolyShape.oShapeList[1].dLen;
                oDiagonal = new cLine(oSidePolyShape.oShapeList[0].pS, oSidePolyShape.oShapeList[1].pE);
            }
            //else remains default values
        }
        #endregion
        #region methods
        public bool Contains(cPoint tempPoint)
        {
            cShape ClosestShape;
            List<cPoint> pList = new List<cPoint>();
            bool isContained = false;
            // A null point or sides of zero length leave the result false.
            if (oSidePolyShape != null && oSidePolyShape.dLen > 0 && !tempPoint.IsNull())
            {
                pList.AddRange(oSidePolyShape.oShapeList.Select(sh => sh.pS));
                // The point is inserted right after the start corner of its nearest side, so the
                // polygon passes from that corner through the point to the next corner; a point
                // inside cuts a triangular notch and lowers the area, one outside adds a triangle
                // and raises it.
                tempPoint.MinDistTo(oSidePolyShape.oShapeList, out ClosestShape);
                int ix = pList.FindIndex(pt => pt.IsEqual(ClosestShape.pS));
                pList.Insert(ix + 1, tempPoint);
                pList.Add(oSidePolyShape.pS);
                cPolyShape tempPolyShape = new cPolyShape(pList);
                double tempArea = tempPolyShape.CalculateArea();
                // For the 3 by 2 rectangle at (0,0), the point (1,0.5) is nearest the side from
                // (3,0) to (0,0) and cuts out 0.75, giving 5.25 ≤ 6, so it counts as inside;
                // (1,-0.5) adds 0.75, giving 6.75, so it does not. A point on the boundary leaves
                // the area equal and counts as inside.
                isContained = dArea >= tempArea;
            }
            return isContained;
        }
        #endregion
    }
}
