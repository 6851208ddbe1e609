/*
 * Holds a chain of shapes in oShapeList and answers shape queries by running over its parts.
 * BasicCalc takes the ends and azimuths from the first and last parts and sums their lengths, and
 * it must run again after the list changes. Point queries find the part nearest the point and pass
 * the query to it. Break splits the chain into two new chains of copied parts, and TrimOrExtend
 * calls it twice. Offset builds shifted parts at interpolated distances and joins neighbours where
 * they meet.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MathLib
{
    /// <summary>
    /// A chain of lines and arcs, each part starting where the one before ends.
    /// </summary>
    public class cPolyShape : cShape
    {
        #region properties
        /// <summary>
        /// Setting the list does not recompute the derived values; call Update afterwards.
        /// </summary>
        private List<cShape> _oShapeList = new List<cShape>();
        public List<cShape> oShapeList
        {
            get { return _oShapeList; }
            set { _oShapeList = value; }
        }
        #endregion

        #region constructors
        public cPolyShape()
        {
            iShape_type = (int)Shape_Type.POLYSHAPE;
        }
        public cPolyShape(List<cShape> shapeList)
        {
            // The caller's list is kept as it is, not copied, and continuity is not checked here.
            oShapeList = shapeList;
            BasicCalc();
        }
        /// <summary>
        /// Lines joining the points in order.
        /// </summary>
        public cPolyShape(List<cPoint> pointList)
        {
            // Index i of the skipped list is the previous point, so [A, B, C] gives A–B and B–C;
            // fewer than two points give no parts.
            oShapeList = pointList.Skip(1).Select((p, i) => (cShape)new cLine(pointList[i], p)).ToList();
            BasicCalc();
        }
        #endregion

        #region basic functions
        /// <summary>
        /// Ends and azimuths from the first and last parts, the length their sum.
        /// </summary>
        public void BasicCalc()
        {
            iShape_type = (int)Shape_Type.POLYSHAPE;
            dLen = oShapeList.Sum(shp => shp.dLen);
            if (oShapeList.Any())
            {
                // The ends are the parts' own point objects, not copies, so moving a part's end
                // moves the chain's end.
                pS = oShapeList.First().pS;
                pE = oShapeList.Last().pE;
                oAzS = oShapeList.First().oAzS;
                oAzE = oShapeList.Last().oAzE;
            }
        }
        public override void Update()
        {
            BasicCalc();
        }
        public override cShape Clone()
        {
            cPolyShape psNew = new cPolyShape(oShapeList.Select(shp => shp.Clone()).ToList());
            CopyAttributesTo(psNew);
            return psNew;
        }
        public override bool IsEqual(cShape myShape)
        {
            return myShape is cPolyShape && ((cPolyShape)myShape).oShapeList.Count == oShapeList.Count
                && oShapeList.Zip(((cPolyShape)myShape).oShapeList, (shp1, shp2) => shp1.IsEqual(shp2)).All(b => b);
        }
        /// <summary>
        /// Keeps the list as oShapeList only when each part starts where the one before ends;
        /// else oShapeList is left empty.
        /// </summary>
        public void CheckForContinuity(List<cShape> shapeList)
        {
            // Part i + 1 is checked against the end of part i; an empty or one-part list passes.
            if (shapeList.Skip(1).Select((shp, i) => shp.pS.IsEqual(shapeList[i].pE)).All(b => b))
                oShapeList = shapeList;
            else
                oShapeList = new List<cShape>();
            BasicCalc();
        }
        public override cPoint GetPoint(double length)
        {
            foreach (cShape shp in oShapeList)
            {
                // Length is used up part by part and the last part takes any remainder: with parts
                // of 4 and 6, length 7 gives 3 along the second, and 12 gives 8 along it, past its
                // end.
                if (length <= shp.dLen || shp == oShapeList.Last())
                    return shp.GetPoint(length);
                length -= shp.dLen;
            }
            return new cPoint();
        }
        private cShape NearestPart(cPoint p)
        {
            return oShapeList.OrderBy(shp => p.GetDistanceTo(shp)).FirstOrDefault();
        }
        public override cAzimuth GetAzimuth(cPoint myPoint)
        {
            return NearestPart(myPoint).GetAzimuth(myPoint);
        }
        public override bool Contains(cPoint pP)
        {
            return pP.BelongTo(this);
        }
        /// <summary>
        /// The projection on the nearest part.
        /// </summary>
        public override bool ProjectionOf(cPoint pSrc, ref cPoint projectionPoint)
        {
            cShape shpNearest = NearestPart(pSrc);
            if (shpNearest == null)
                return base.ProjectionOf(pSrc, ref projectionPoint);
            return shpNearest.ProjectionOf(pSrc, ref projectionPoint);
        }
        internal override cPoint NearestPointTo(cPoint pSrc)
        {
            cShape shpNearest = NearestPart(pSrc);
            // The empty point has NaN coordinates, so distances to an empty chain are NaN and
            // Contains is false.
            return shpNearest == null ? new cPoint() : shpNearest.NearestPointTo(pSrc);
        }
        /// <summary>
        /// The positive area inside the closed outline through the parts' ends.
        /// </summary>
        public double CalculateArea()
        {
            // Arcs count only by their ends, so the area is that of the polygon through the part
            // starts and the chain end.
            List<cPoint> lPoints = oShapeList.Select(shp => shp.pS).ToList();
            double dSum = 0;
            if (lPoints.Any())
                lPoints.Add(pE);
            // This is the shoelace sum, wrapping from the last point to the first: starts (0,0),
            // (2,0), (2,2) and end (0,2) give 0 + 4 + 4 + 0 = 8, so the area is 4.
            for (int i = 0; i < lPoints.Count; i++)
            {
                cPoint pNext = lPoints[(i + 1) % lPoints.Count];
                dSum += lPoints[i].dX * pNext.dY - pNext.dX * lPoints[i].dY;
            }
            return Math.Abs(dSum) / 2;
        }
        public override void Reverse()
        {
            // Both steps are needed: reversing the order alone would leave each part running the
            // old way, breaking the chain of starts and ends.
            oShapeList.Reverse();
            oShapeList.ForEach(shp => shp.Reverse());
            BasicCalc();
        }
        /// <summary>
        /// Two poly shapes, [pS..myPoint] and [myPoint..pE], made of copies of the parts.
        /// </summary>
        public override List<cShape> Break(cPoint myPoint)
        {
            List<cShape> lFirst = new List<cShape>();
            List<cShape> lSecond = new List<cShape>();
            bool bFound = false;
            foreach (cShape shp in oShapeList)
            {
                if (bFound)
                    lSecond.Add(shp.Clone());
                else if (shp.Contains(myPoint))
                {
                    bFound = true;
                    // Only the first part holding the point decides the cut: at its start the part
                    // goes wholly to the second chain, at its end wholly to the first, and
                    // otherwise it is broken in two. At a junction the point is the end of the
                    // earlier part.
                    if (myPoint.IsEqual(shp.pS))
                        lSecond.Add(shp.Clone());
                    else if (myPoint.IsEqual(shp.pE))
                        lFirst.Add(shp.Clone());
                    else
                    {
                        List<cShape> lPieces = shp.Break(myPoint);
                        lFirst.Add(lPieces[0]);
                        lSecond.Add(lPieces[1]);
                    }
                }
                else
                    lFirst.Add(shp.Clone());
            }
            // No part holds the point, so nothing is cut.
            if (!bFound)
                return new List<cShape>();
            return new List<cShape> { new cPolyShape(lFirst), new cPolyShape(lSecond) };
        }
        /// <summary>
        /// Cuts the chain at the points nearest to p1 and p2; with bExtend the first and last parts
        /// first reach out to points beyond the ends.
        /// </summary>
        public override void TrimOrExtend(cPoint p1, cPoint p2, bool bExtend)
        {
            if (!oShapeList.Any())
                return;
            // The first part is stretched toward p1 only with bExtend and a point off the chain,
            // keeping its own end.
            if (bExtend && !p1.BelongTo(this))
                oShapeList.First().TrimOrExtend(p1, oShapeList.First().pE, true);
            if (bExtend && !p2.BelongTo(this))
                oShapeList.Last().TrimOrExtend(oShapeList.Last().pS, p2, true);
            // The ends must be recomputed before NearestPointTo and Break look at the stretched
            // parts.
            BasicCalc();
            // The start is cut first and its second half kept, then the end is cut and its first
            // half kept; where Break finds nothing, the list stays as it is.
            List<cShape> lPieces = Break(NearestPointTo(p1));
            if (lPieces.Any())
                oShapeList = ((cPolyShape)lPieces[1]).oShapeList;
            BasicCalc();
            lPieces = Break(NearestPointTo(p2));
            if (lPieces.Any())
                oShapeList = ((cPolyShape)lPieces[0]).oShapeList;
            BasicCalc();
        }
        #endregion

        #region offset
        /// <summary>
        /// The copy at distance d, d > 0 to the left, consecutive parts joined where they cross.
        /// </summary>
        public cPolyShape Offset(double d)
        {
            return Offset(d, d, true);
        }
        /// <summary>
        /// The copy at a distance going evenly from dStart to dEnd, on the side given by
        /// oStartSide and oEndSide (π/2 left, 3π/2 right). bJoin joins consecutive parts where
        /// they cross. n is not used.
        /// </summary>
        public cPolyShape Offset(double dStart, double dEnd, cAzimuth oStartSide, cAzimuth oEndSide, bool bJoin, int n)
        {
            // The Sin of the side gives the sign: π/2 gives +1 and 3π/2 gives −1, so 2 to the
            // right becomes −2.
            return Offset(dStart * oStartSide.Sin, dEnd * oEndSide.Sin, bJoin);
        }
        private cPolyShape Offset(double dStart, double dEnd, bool bJoin)
        {
            List<cShape> lParts = new List<cShape>();
            double dDone = 0;
            foreach (cShape shp in oShapeList)
            {
                // The offset grows linearly with the length done: with dLen 10, parts of 4 and 6,
                // dStart 0 and dEnd 2, the parts go 0 to 0.8 and 0.8 to 2.
                double dOffS = dStart + (dEnd - dStart) * dDone / dLen;
                dDone += shp.dLen;
                double dOffE = dStart + (dEnd - dStart) * dDone / dLen;
                cPoint pOffS = OffsetPoint(shp, 0, dOffS);
                cPoint pOffE = OffsetPoint(shp, shp.dLen, dOffE);
                // An arc is rebuilt through its offset start, middle and end, so a varying offset
                // still gives an arc; every other part becomes a line between its offset ends.
                if (shp is cArc)
                    lParts.Add(new cArc(pOffS, pOffE, OffsetPoint(shp, shp.dLen / 2, (dOffS + dOffE) / 2)));
                else
                    lParts.Add(new cLine(pOffS, pOffE));
            }
            for (int i = 1; i < lParts.Count && bJoin; i++)
            {
                cShape shpPrev = lParts[i - 1];
                cShape shpNext = lParts[i];
                List<strIntersectionNode> lNodes = shpPrev.IntersectionWith(shpNext);
                if (lNodes.Any())
                {
                    // Parts intersect as whole lines or circles, so a crossing beyond the ends
                    // counts; the one nearest the previous part's end is used, and both parts are
                    // cut or stretched to meet there.
                    cPoint pJoin = lNodes.OrderBy(node => node.intersectionPoint.GetDistanceTo(shpPrev.pE)).First().intersectionPoint;
                    shpPrev.TrimOrExtend(shpPrev.pS, pJoin, true);
                    shpNext.TrimOrExtend(pJoin, shpNext.pE, true);
                }
            }
            return new cPolyShape(lParts);
        }
        private static cPoint OffsetPoint(cShape shp, double length, double dOffset)
        {
            return shp.GetPoint(length).CalcPolarCoords(shp.GetAzimuth(length) + Math.PI / 2, dOffset);
        }
        #endregion

        #region intersections
        /// <summary>
        /// The nodes of the parts that lie on those parts.
        /// </summary>
        public override List<strIntersectionNode> IntersectionWith(cShape shp, bool SinglePointFlag)
        {
            List<strIntersectionNode> lResult = new List<strIntersectionNode>();
            foreach (cShape shpPart in oShapeList)
                foreach (strIntersectionNode node in shpPart.IntersectionWith(shp).Where(n => n.onShapeAFlag))
                    if (!lResult.Any(n => n.intersectionPoint.IsEqual(node.intersectionPoint)))
                        lResult.Add(node);
            if (SinglePointFlag)
                return lResult.Take(1).ToList();
            return lResult;
        }
        #endregion

        #region minimum distance
        private cLine MinDistOverParts(cShape shapeB, out List<cLine> minLines)
        {
            cLine minDist = null;
            foreach (cShape shp in oShapeList)
            {
                cLine lPart = shp.MinDistTo(shapeB);
                // A line of negative length is passed over; of equal lengths, the first part's
                // line is kept.
                if (lPart.dLen >= 0 && (minDist == null || lPart.dLen < minDist.dLen))
                    minDist = lPart;
            }
            if (minDist == null)
                return NoMinDist(out minLines);
            minLines = new List<cLine> { minDist };
            return minDist;
        }
        public override cLine MinDistTo(cLine shapeB, out List<cLine> minLines)
        {
            return MinDistOverParts(shapeB, out minLines);
        }
        public override cLine MinDistTo(cArc shapeB, out List<cLine> minLines)
        {
            return MinDistOverParts(shapeB, out minLines);
        }
        public override cLine MinDistTo(cCircle shapeB, out List<cLine> minLines)
        {
            return MinDistOverParts(shapeB, out minLines);
        }
        public override cLine MinDistTo(cPolyShape shapeB, out List<cLine> minLines)
        {
            return MinDistOverParts(shapeB, out minLines);
        }
        public override cLine MinDistTo(cClothoid shapeB, out List<cLine> minLines)
        {
            return MinDistOverParts(shapeB, out minLines);
        }
        public override cLine MinDistTo(cTransitionCurve shapeB, out List<cLine> minLines)
        {
            return MinDistOverParts(shapeB, out minLines);
        }
        #endregion
    }
}
