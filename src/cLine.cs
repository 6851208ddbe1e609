/*
 * Models a straight segment from pS to pE whose length, direction, midpoint and type code are
 * derived by BasicCalc. Every path that sets the ends goes through it, so the derived values stay
 * in step with the ends. Point queries work on the infinite line through the ends, measured from
 * pS along oAzS. Intersections with lines and circles are solved here, while those with arcs and
 * poly shapes are passed to the other shape and their nodes swapped.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MathLib
{
    /// <summary>
    /// A straight line from pS to pE. IntersectionWith and ProjectionOf treat it as infinite and
    /// tell by their flags whether a point lies on the segment itself.
    /// </summary>
    public class cLine : cShape
    {
        #region constructors
        /// <summary>
        /// Sets only the type code: the ends and the derived values stay unset until Update(pStart,
        /// pEnd) is called.
        /// </summary>
        public cLine()
        {
            iShape_type = (int)Shape_Type.LINE;
        }
        public cLine(cPoint pStart, cPoint pEnd)
        {
            // The ends are copies, so later changes to the caller's points do not move the line.
            pS = new cPoint(pStart);
            pE = new cPoint(pEnd);
            BasicCalc();
        }
        public cLine(double dSX, double dSY, double dEX, double dEY)
            : this(new cPoint(dSX, dSY), new cPoint(dEX, dEY))
        {
        }
        /// <summary>
        /// A direction through a point, of length 1.
        /// </summary>
        public cLine(cPoint pStart, cAzimuth oAz)
            : this(pStart, oAz, 1)
        {
        }
        public cLine(cPoint pStart, cAzimuth oAz, double length)
            : this(pStart, pStart.CalcPolarCoords(oAz, length))
        {
        }
        #endregion

        #region basic functions
        private void BasicCalc()
        {
            // The length is measured in the XY plane only, while pMid also averages Z; for (0,0)
            // to (3,4) it is 5.
            dLen = Math.Sqrt(Math.Pow(pE.dX - pS.dX, 2) + Math.Pow(pE.dY - pS.dY, 2));
            oAzS = pS.GetAzimuth(pE);
            oAzE = oAzS.Clone();
            pMid = new cPoint((pS.dX + pE.dX) / 2, (pS.dY + pE.dY) / 2, (pS.dZ + pE.dZ) / 2);
            iShape_type = (int)Shape_Type.LINE;
        }
        public override void Update()
        {
            BasicCalc();
        }
        public void Update(cPoint pStart, cPoint pEnd)
        {
            pS = new cPoint(pStart);
            pE = new cPoint(pEnd);
            BasicCalc();
        }
        /// <summary>
        /// Takes another line's geometry.
        /// </summary>
        public override void Update(cShape newLine)
        {
            if (newLine is cLine)
                Update(newLine.pS, newLine.pE);
        }
        public override cShape Clone()
        {
            cLine lNew = new cLine(pS, pE);
            CopyAttributesTo(lNew);
            return lNew;
        }
        public override bool IsEqual(cShape myShape)
        {
            // Equality is directional: the same segment reversed is not equal.
            return myShape is cLine && pS.IsEqual(myShape.pS) && pE.IsEqual(myShape.pE);
        }
        public override cPoint GetPoint(double length)
        {
            // Lengths below 0 or above dLen give points on the extensions; for (0,0) to (10,0), a
            // length of 12 gives (12,0).
            return pS.CalcPolarCoords(oAzS, length);
        }
        public override cAzimuth GetAzimuth(cPoint myPoint)
        {
            return oAzS.Clone();
        }
        public override cAzimuth GetAzimuth(double myLen)
        {
            return oAzS.Clone();
        }
        /// <summary>
        /// 1 left of the line, -1 right of it, 0 on it.
        /// </summary>
        public override int GetSide(cPoint myPoint)
        {
            // This is the cross product of the unit direction with the vector from pS: for (0,0)
            // to (10,0) and the point (5,2) it is 1·2 − 0·5 = 2, so the side is 1.
            double dOffset = oAzS.Cos * (myPoint.dY - pS.dY) - oAzS.Sin * (myPoint.dX - pS.dX);
            if (Math.Abs(dOffset) < cConstants.Accuracy)
                return 0;
            return Math.Sign(dOffset);
        }
        /// <summary>
        /// Y of the infinite line at Xo; NaN for a vertical line.
        /// </summary>
        public override double GetYo(double Xo)
        {
            if (pS.dX.IsEqual(pE.dX))
                return double.NaN;
            // For (0,0) to (2,4) and Xo = 1 this gives 0 + 1·4/2 = 2.
            return pS.dY + (Xo - pS.dX) * (pE.dY - pS.dY) / (pE.dX - pS.dX);
        }
        public override bool Contains(cPoint pP)
        {
            return pP.BelongTo(this);
        }
        /// <summary>
        /// The foot of the perpendicular on the infinite line; true when it lies on the segment.
        /// </summary>
        public override bool ProjectionOf(cPoint pSrc, ref cPoint projectionPoint)
        {
            // The dot product with the unit direction is the signed distance from pS along the
            // line; for (0,0) to (10,0) and the source (4,3) it is 4, giving the foot (4,0).
            double dAlong = oAzS.Cos * (pSrc.dX - pS.dX) + oAzS.Sin * (pSrc.dY - pS.dY);
            projectionPoint = GetPoint(dAlong);
            return dAlong > -cConstants.Accuracy && dAlong < dLen + cConstants.Accuracy;
        }
        public override cShape CopyTo(double dist, cAzimuth myAz)
        {
            cLine lNew = new cLine(pS.CalcPolarCoords(myAz, dist), pE.CalcPolarCoords(myAz, dist));
            CopyAttributesTo(lNew);
            return lNew;
        }
        public bool IsPerpedicular(cLine myLine)
        {
            return oAzS.IsPerpedicular(myLine.oAzS);
        }
        /// <summary>
        /// The angle between the directions of the two lines, from 0 to π.
        /// </summary>
        public double GetIncludedAngleWith(cLine myLine)
        {
            cAzimuth oAngle = oAzS - myLine.oAzS;
            oAngle.FixSupplimentary();
            return oAngle.dValue;
        }
        public override void Reverse()
        {
            Update(pE, pS);
        }
        public override List<cShape> Break(cPoint myPoint)
        {
            List<cShape> lPieces = new List<cShape>();
            // A point off the segment gives an empty list, so callers must check the count before
            // taking two pieces.
            if (Contains(myPoint))
            {
                lPieces.Add(new cLine(pS, myPoint));
                lPieces.Add(new cLine(myPoint, pE));
            }
            return lPieces;
        }
        public override void TrimOrExtend(cPoint p1, cPoint p2, bool bExtend)
        {
            Update(TrimPoint(p1, bExtend), TrimPoint(p2, bExtend));
        }
        #endregion

        #region intersections
        public override List<strIntersectionNode> IntersectionWith(cShape shp, bool SinglePointFlag)
        {
            List<cPoint> lPoints = new List<cPoint>();
            if (shp is cLine)
            {
                // Infinite lines: none where they are parallel.
                double dDen = oAzS.Cos * shp.oAzS.Sin - oAzS.Sin * shp.oAzS.Cos;
                // With u and v the unit directions, this solves pS + t·u = shp.pS + s·v for t =
                // ((shp.pS − pS) × v) / (u × v); for (0,0)–(10,0) against (5,−5)–(5,5), dDen = 1
                // and t = 5, giving (5,0).
                if (Math.Abs(dDen) > cConstants.Accuracy)
                    lPoints.Add(GetPoint(((shp.pS.dX - pS.dX) * shp.oAzS.Sin - (shp.pS.dY - pS.dY) * shp.oAzS.Cos) / dDen));
            }
            else if (shp is cCircle)
            {
                double dRadius = Math.Abs(shp.dR);
                cPoint pFoot = new cPoint();
                // The foot on the infinite line is wanted, so whether it lies on the segment is
                // ignored.
                ProjectionOf(shp.pCen, ref pFoot);
                double dDist = pFoot.GetDistanceTo(shp.pCen);
                // QuadraticSystem throws where the line misses the circle, so the distance is
                // tested first; a tangent gives its one point.
                if (Math.Abs(dDist - dRadius) < cConstants.Accuracy)
                    lPoints.Add(pFoot);
                else if (dDist < dRadius)
                {
                    cPoint pC = shp.pCen;
                    // The line goes in as a·x + b·y + c = 0 with a = Ey − Sy, b = Sx − Ex and c =
                    // Ex·Sy − Sx·Ey, and the circle as x² − 2cx·x + y² − 2cy·y + cx² + cy² − r² =
                    // 0; the radius-5 circle at the origin and the line y = 3 give (±4, 3).
                    lPoints.AddRange(new cEquationSolver().QuadraticSystem(pE.dY - pS.dY, pS.dX - pE.dX, pE.dX * pS.dY - pS.dX * pE.dY,
                        1, -2 * pC.dX, 1, -2 * pC.dY, 0, pC.dX * pC.dX + pC.dY * pC.dY - dRadius * dRadius));
                }
            }
            else if (shp is cArc || shp is cPolyShape)
                return SwapNodes(shp.IntersectionWith(this, SinglePointFlag));
            // Other kinds of shape, such as a clothoid, reach here with no points and give an
            // empty list.
            List<strIntersectionNode> lResult = lPoints.Select(p => new strIntersectionNode(p, this, Contains(p), shp, shp.Contains(p))).ToList();
            if (SinglePointFlag)
                return lResult.Take(1).ToList();
            return lResult;
        }
        #endregion

        #region minimum distance
        public override cLine MinDistTo(cLine shapeB, out List<cLine> minLines)
        {
            return MinDistBetween(this, shapeB, out minLines);
        }
        public override cLine MinDistTo(cArc shapeB, out List<cLine> minLines)
        {
            return MinDistBetween(this, shapeB, out minLines);
        }
        public override cLine MinDistTo(cCircle shapeB, out List<cLine> minLines)
        {
            return MinDistBetween(this, shapeB, out minLines);
        }
        /// <summary>
        /// A poly shape measures from its own parts, so the roles are turned around; clothoids and
        /// transition curves use their poly shape the same way.
        /// </summary>
        public override cLine MinDistTo(cPolyShape shapeB, out List<cLine> minLines)
        {
            return shapeB.MinDistTo(this, out minLines);
        }
        public override cLine MinDistTo(cClothoid shapeB, out List<cLine> minLines)
        {
            return shapeB.oPolyshape.MinDistTo(this, out minLines);
        }
        public override cLine MinDistTo(cTransitionCurve shapeB, out List<cLine> minLines)
        {
            return shapeB.oPolyshape.MinDistTo(this, out minLines);
        }
        #endregion
    }
}
