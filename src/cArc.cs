using System;
using System.Collections.Generic;
using System.Linq;

namespace MathLib
{
    /// <summary>
    /// A circular arc from pS to pE about pCen. dR is signed: > 0 counter-clockwise, < 0
    /// clockwise; distances use |dR|.
    /// </summary>
    public class cArc : cShape
    {
        #region constructors
        /// <summary>
        /// The arc through three points.
        /// </summary>
        public cArc(cPoint pStart, cPoint pEnd, cPoint pOnArc)
        {
            double dA = pStart.dX * pStart.dX + pStart.dY * pStart.dY;
            double dB = pOnArc.dX * pOnArc.dX + pOnArc.dY * pOnArc.dY;
            double dC = pEnd.dX * pEnd.dX + pEnd.dY * pEnd.dY;
            // Twice the signed area of the triangle: > 0 when the points turn counter-clockwise.
            double dD = 2 * (pStart.dX * (pOnArc.dY - pEnd.dY) + pOnArc.dX * (pEnd.dY - pStart.dY) + pEnd.dX * (pStart.dY - pOnArc.dY));
            pCen = new cPoint((dA * (pOnArc.dY - pEnd.dY) + dB * (pEnd.dY - pStart.dY) + dC * (pStart.dY - pOnArc.dY)) / dD,
                              (dA * (pEnd.dX - pOnArc.dX) + dB * (pStart.dX - pEnd.dX) + dC * (pOnArc.dX - pStart.dX)) / dD, pStart.dZ);
            pS = new cPoint(pStart);
            pE = new cPoint(pEnd);
            dR = Math.Sign(dD) * pCen.GetDistanceTo(pS);
            BasicCalc();
        }
        /// <summary>
        /// The arc leaving pStart along startTangent and ending at pEnd.
        /// </summary>
        public cArc(cPoint pStart, cPoint pEnd, cAzimuth startTangent)
        {
            double dChordX = pEnd.dX - pStart.dX;
            double dChordY = pEnd.dY - pStart.dY;
            // The centre lies on the normal at pStart, to the left for a counter-clockwise arc.
            dR = (dChordX * dChordX + dChordY * dChordY) / (2 * (startTangent.Cos * dChordY - startTangent.Sin * dChordX));
            pCen = pStart.CalcPolarCoords(startTangent + Math.PI / 2, dR);
            pS = new cPoint(pStart);
            pE = new cPoint(pEnd);
            BasicCalc();
        }
        private cArc(cPoint pStart, cPoint pEnd, cPoint pCentre, double dRadius)
        {
            pS = new cPoint(pStart);
            pE = new cPoint(pEnd);
            pCen = new cPoint(pCentre);
            dR = dRadius;
            BasicCalc();
        }
        #endregion

        #region basic functions
        private void BasicCalc()
        {
            dRs = dR;
            dRe = dR;
            dLen = Math.Abs(dR) * GetSweep(pE);
            pMid = GetPoint(dLen / 2);
            oAzS = GetAzimuth(pS);
            oAzE = GetAzimuth(pE);
            iShape_type = (int)Shape_Type.ARC;
        }
        /// <summary>
        /// The angle turned from pS to the point, in the arc's direction, from 0 to 2π.
        /// </summary>
        private double GetSweep(cPoint p)
        {
            cAzimuth azSweep = pCen.GetAzimuth(p) - pCen.GetAzimuth(pS);
            if (dR < 0)
                azSweep = 2 * Math.PI - azSweep;
            return azSweep.dValue;
        }
        public override cShape Clone()
        {
            cArc aNew = new cArc(pS, pE, pCen, dR);
            CopyAttributesTo(aNew);
            return aNew;
        }
        public override bool IsEqual(cShape myShape)
        {
            return myShape is cArc && pS.IsEqual(myShape.pS) && pE.IsEqual(myShape.pE) && pCen.IsEqual(myShape.pCen) && dR.IsEqual(myShape.dR);
        }
        public override cPoint GetPoint(double length)
        {
            return pCen.CalcPolarCoords(pCen.GetAzimuth(pS) + Math.Sign(dR) * length / Math.Abs(dR), Math.Abs(dR));
        }
        /// <summary>
        /// The tangent at the point, in the arc's direction.
        /// </summary>
        public override cAzimuth GetAzimuth(cPoint myPoint)
        {
            cAzimuth azTangent = pCen.GetAzimuth(myPoint);
            azTangent.TurnAzimuth(dR);
            return azTangent;
        }
        public override cAzimuth GetAzimuth(double myLen)
        {
            return GetAzimuth(GetPoint(myLen));
        }
        public override bool Contains(cPoint pP)
        {
            return pP.BelongTo(this);
        }
        /// <summary>
        /// The point of the arc's circle along the radius through pSrc; true when it lies on the
        /// arc.
        /// </summary>
        public override bool ProjectionOf(cPoint pSrc, ref cPoint projectionPoint)
        {
            projectionPoint = pCen.CalcPolarCoords(pCen.GetAzimuth(pSrc), Math.Abs(dR));
            double dAlong = Math.Abs(dR) * GetSweep(projectionPoint);
            return dAlong < dLen + cConstants.Accuracy || 2 * Math.PI * Math.Abs(dR) - dAlong < cConstants.Accuracy;
        }
        public override bool IsParallelTo(cCircle shapeB)
        {
            return pCen.IsEqual(shapeB.pCen);
        }
        public override void Reverse()
        {
            cPoint pTemp = pS;
            pS = pE;
            pE = pTemp;
            dR = -dR;
            BasicCalc();
        }
        public override List<cShape> Break(cPoint myPoint)
        {
            List<cShape> lPieces = new List<cShape>();
            if (Contains(myPoint))
            {
                lPieces.Add(new cArc(pS, myPoint, pCen, dR));
                lPieces.Add(new cArc(myPoint, pE, pCen, dR));
            }
            return lPieces;
        }
        /// <summary>
        /// Runs the arc along its circle between the two points, in the same direction.
        /// </summary>
        public override void TrimOrExtend(cPoint p1, cPoint p2, bool bExtend)
        {
            cPoint pNewS = TrimPoint(p1, bExtend);
            pE = TrimPoint(p2, bExtend);
            pS = pNewS;
            BasicCalc();
        }
        #endregion

        #region intersections
        /// <summary>
        /// The intersections of the arc's whole circle, flagged by whether they lie on the arc.
        /// </summary>
        public override List<strIntersectionNode> IntersectionWith(cShape shp, bool SinglePointFlag)
        {
            List<strIntersectionNode> lResult = new cCircle(pCen, Math.Abs(dR)).IntersectionWith(shp)
                .Select(n => new strIntersectionNode(n.intersectionPoint, this, Contains(n.intersectionPoint), shp, shp.Contains(n.intersectionPoint))).ToList();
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
