using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace MathLib
{
    /// <summary>
    /// Base of every shape. The virtual members give plain "nothing found" answers (an empty list,
    /// false, NaN, the empty point, -1 for a length); the shapes override what they can answer.
    /// </summary>
    public class cShape
    {
        #region properties
        private cPoint _pS;
        public cPoint pS
        {
            get { return _pS; }
            set { _pS = value; }
        }

        private cPoint _pE;
        public cPoint pE
        {
            get { return _pE; }
            set { _pE = value; }
        }

        private cPoint _pMid;
        public cPoint pMid
        {
            get { return _pMid; }
            set { _pMid = value; }
        }

        private cPoint _pCen;
        public cPoint pCen
        {
            get { return _pCen; }
            set { _pCen = value; }
        }

        private double _dR = 0;
        public double dR //signed for arcs: > 0 counter-clockwise, < 0 clockwise
        {
            get { return _dR; }
            set { _dR = value; }
        }

        private double _dRs = 0;
        public double dRs
        {
            get { return _dRs; }
            set { _dRs = value; }
        }

        private double _dRe = 0;
        public double dRe
        {
            get { return _dRe; }
            set { _dRe = value; }
        }

        private double _dLen = 0;
        public double dLen
        {
            get { return _dLen; }
            set { _dLen = value; }
        }

        private cAzimuth _oAzS;
        public cAzimuth oAzS
        {
            get { return _oAzS; }
            set { _oAzS = value; }
        }

        private cAzimuth _oAzE;
        public cAzimuth oAzE
        {
            get { return _oAzE; }
            set { _oAzE = value; }
        }

        private int _iShape_type = 0;
        public int iShape_type
        {
            get { return _iShape_type; }
            set { _iShape_type = value; }
        }

        private int _iID = 0;
        public int iID
        {
            get { return _iID; }
            set { _iID = value; }
        }

        private string _sZone = "";
        public string sZone
        {
            get { return _sZone; }
            set { _sZone = value; }
        }

        private string _sText = "";
        public string sText
        {
            get { return _sText; }
            set { _sText = value; }
        }

        private Color _oColor = Color.Empty;
        public Color oColor
        {
            get { return _oColor; }
            set { _oColor = value; }
        }

        private string _oLinetype = "";
        public string oLinetype
        {
            get { return _oLinetype; }
            set { _oLinetype = value; }
        }
        #endregion

        #region basic functions
        public virtual cShape Clone()
        {
            return (cShape)MemberwiseClone();
        }
        public virtual void Update()
        {
        }
        public virtual void Update(cShape newShape)
        {
        }
        public virtual double GetLength()
        {
            return dLen;
        }
        public virtual double GetLength(cPoint p2)
        {
            return -1;
        }
        public virtual double GetLength(cPoint p1, cPoint p2)
        {
            return -1;
        }
        public virtual cPoint GetPoint(double length)
        {
            return new cPoint();
        }
        public virtual int GetSide(cPoint myPoint)
        {
            return 0;
        }
        public virtual cAzimuth GetAzimuth(cPoint myPoint)
        {
            return new cAzimuth(double.NaN);
        }
        public virtual cAzimuth GetAzimuth(double myLen)
        {
            return new cAzimuth(double.NaN);
        }
        public virtual List<cPoint> GetBounds()
        {
            return new List<cPoint>();
        }
        public virtual bool IsEqual(cShape myShape)
        {
            return false;
        }
        /// <summary>
        /// A shape with no start point, or an empty one, is null.
        /// </summary>
        public bool IsNull()
        {
            return pS == null || pS.IsNull();
        }
        public virtual bool ProjectionOf(cPoint pSrc, ref cPoint projectionPoint)
        {
            projectionPoint = new cPoint();
            return false;
        }
        public virtual List<strIntersectionNode> IntersectionWith(cShape shp)
        {
            return IntersectionWith(shp, false);
        }
        public virtual List<strIntersectionNode> IntersectionWith(cShape shp, bool SinglePointFlag)
        {
            return new List<strIntersectionNode>();
        }
        public virtual void MoveTo(double dist, cAzimuth directionAz)
        {
        }
        public virtual void MoveTo(double distX, double distY)
        {
        }
        public virtual cShape CopyTo(double dist, cAzimuth myAz)
        {
            return null;
        }
        public virtual cShape CopyTo(double distX, double distY)
        {
            return null;
        }
        public virtual cShape Scale(double scaleX, double scaleY, int n)
        {
            return null;
        }
        public virtual bool Contains(cPoint pP)
        {
            return false;
        }
        public virtual bool IsParallelTo(cArc arcB)
        {
            return false;
        }
        public virtual bool IsParallelTo(cCircle shapeB)
        {
            return false;
        }
        /// <summary>
        /// The pieces in order from pS: [pS..myPoint, myPoint..pE], each a new shape.
        /// </summary>
        public virtual List<cShape> Break(cPoint myPoint)
        {
            return new List<cShape>();
        }
        public virtual void Reverse()
        {
        }
        /// <summary>
        /// Cuts the shape to run between two points on it, and lets an end reach past itself.
        /// </summary>
        public virtual void TrimOrExtend(cPoint p1, cPoint p2)
        {
            TrimOrExtend(p1, p2, true);
        }
        /// <summary>
        /// Cuts the shape to run between two points on it; bExtend says whether an end may also be
        /// extended to reach a point beyond it.
        /// </summary>
        public virtual void TrimOrExtend(cPoint p1, cPoint p2, bool bExtend)
        {
        }
        public virtual void Flatten()
        {
            foreach (cPoint p in new List<cPoint> { pS, pE, pMid, pCen }.Where(p => p != null))
                p.Flatten();
        }
        /// <summary>
        /// Y of the shape at the given X, NaN where there is none.
        /// </summary>
        public virtual double GetYo(double Xo)
        {
            return double.NaN;
        }
        #endregion

        #region minimum distance
        /// <summary>
        /// Hands on by the other shape's run-time type. A shape that no pair handles gives a line
        /// of negative length.
        /// </summary>
        public cLine MinDistTo(cShape shapeB)
        {
            if (shapeB is cLine)
                return MinDistTo((cLine)shapeB);
            if (shapeB is cArc)
                return MinDistTo((cArc)shapeB);
            if (shapeB is cCircle)
                return MinDistTo((cCircle)shapeB);
            if (shapeB is cPolyShape)
                return MinDistTo((cPolyShape)shapeB);
            if (shapeB is cClothoid)
                return MinDistTo((cClothoid)shapeB);
            if (shapeB is cTransitionCurve)
                return MinDistTo((cTransitionCurve)shapeB);
            List<cLine> lDummy;
            return NoMinDist(out lDummy);
        }
        public virtual cLine MinDistTo(cLine shapeB)
        {
            List<cLine> lDummy;
            return MinDistTo(shapeB, out lDummy);
        }
        public virtual cLine MinDistTo(cLine shapeB, out List<cLine> minLines)
        {
            return NoMinDist(out minLines);
        }
        public virtual cLine MinDistTo(cArc shapeB)
        {
            List<cLine> lDummy;
            return MinDistTo(shapeB, out lDummy);
        }
        public virtual cLine MinDistTo(cArc shapeB, out List<cLine> minLines)
        {
            return NoMinDist(out minLines);
        }
        public virtual cLine MinDistTo(cCircle shapeB)
        {
            List<cLine> lDummy;
            return MinDistTo(shapeB, out lDummy);
        }
        public virtual cLine MinDistTo(cCircle shapeB, out List<cLine> minLines)
        {
            return NoMinDist(out minLines);
        }
        public virtual cLine MinDistTo(cPolyShape shapeB)
        {
            List<cLine> lDummy;
            return MinDistTo(shapeB, out lDummy);
        }
        public virtual cLine MinDistTo(cPolyShape shapeB, out List<cLine> minLines)
        {
            return NoMinDist(out minLines);
        }
        public virtual cLine MinDistTo(cClothoid shapeB)
        {
            List<cLine> lDummy;
            return MinDistTo(shapeB, out lDummy);
        }
        public virtual cLine MinDistTo(cClothoid shapeB, out List<cLine> minLines)
        {
            return NoMinDist(out minLines);
        }
        public virtual cLine MinDistTo(cTransitionCurve shapeB)
        {
            List<cLine> lDummy;
            return MinDistTo(shapeB, out lDummy);
        }
        public virtual cLine MinDistTo(cTransitionCurve shapeB, out List<cLine> minLines)
        {
            return NoMinDist(out minLines);
        }
        #endregion

        #region helpers
        protected static cLine NoMinDist(out List<cLine> minLines)
        {
            minLines = new List<cLine>();
            cLine lNone = new cLine();
            lNone.dLen = -1;
            return lNone;
        }

        /// <summary>
        /// The point of the shape nearest to pSrc: its projection where that lies on the shape,
        /// else the nearer end.
        /// </summary>
        internal virtual cPoint NearestPointTo(cPoint pSrc)
        {
            cPoint pProj = new cPoint();
            if (ProjectionOf(pSrc, ref pProj) || IsNull())
                return pProj;
            return pSrc.GetDistanceTo(pS) <= pSrc.GetDistanceTo(pE) ? new cPoint(pS) : new cPoint(pE);
        }

        /// <summary>
        /// The shortest line from shpA to shpB, where each is a line, an arc or a circle: a point
        /// where they cross, else the least of the lines from each end to the other shape and of
        /// those across the centres.
        /// </summary>
        internal static cLine MinDistBetween(cShape shpA, cShape shpB, out List<cLine> minLines)
        {
            List<cLine> lCandidates = shpA.IntersectionWith(shpB).Where(n => n.onShapeAFlag && n.onShapeBFlag)
                .Select(n => new cLine(n.intersectionPoint, n.intersectionPoint)).ToList();
            if (!lCandidates.Any())
            {
                if (!(shpA is cCircle))
                    lCandidates.AddRange(new List<cPoint> { shpA.pS, shpA.pE }.Select(p => new cLine(p, shpB.NearestPointTo(p))));
                if (!(shpB is cCircle))
                    lCandidates.AddRange(new List<cPoint> { shpB.pS, shpB.pE }.Select(p => new cLine(shpA.NearestPointTo(p), p)));
                if (shpA.pCen != null && shpB.pCen != null && !shpA.pCen.IsEqual(shpB.pCen))
                {
                    // Two curves come closest on the line through their centres.
                    cAzimuth azCentres = shpA.pCen.GetAzimuth(shpB.pCen);
                    foreach (double dSideA in new double[] { 1, -1 })
                        foreach (double dSideB in new double[] { 1, -1 })
                        {
                            cPoint pA = shpA.pCen.CalcPolarCoords(azCentres, dSideA * Math.Abs(shpA.dR));
                            cPoint pB = shpB.pCen.CalcPolarCoords(azCentres, dSideB * Math.Abs(shpB.dR));
                            if (shpA.Contains(pA) && shpB.Contains(pB))
                                lCandidates.Add(new cLine(pA, pB));
                        }
                }
                else if (shpA.pCen != null || shpB.pCen != null)
                {
                    // A line comes closest to a curve at its point nearest to the centre.
                    cShape shpLine = shpA.pCen == null ? shpA : shpB;
                    cShape shpCurve = shpA.pCen == null ? shpB : shpA;
                    cPoint pOnLine = shpLine.NearestPointTo(shpCurve.pCen);
                    cPoint pOnCurve = new cPoint();
                    if (shpCurve.ProjectionOf(pOnLine, ref pOnCurve))
                        lCandidates.Add(shpA == shpLine ? new cLine(pOnLine, pOnCurve) : new cLine(pOnCurve, pOnLine));
                }
            }
            cLine minDist = lCandidates.OrderBy(l => l.dLen).First();
            minLines = new List<cLine> { minDist };
            return minDist;
        }

        /// <summary>
        /// Turns the nodes that another shape gave round, so this shape comes first.
        /// </summary>
        protected static List<strIntersectionNode> SwapNodes(List<strIntersectionNode> lNodes)
        {
            return lNodes.Select(n => new strIntersectionNode(n.intersectionPoint, n.shapeB, n.onShapeBFlag, n.shapeA, n.onShapeAFlag)).ToList();
        }

        /// <summary>
        /// Where TrimOrExtend puts an end: the projection of p, or the nearer end when the projection
        /// lies past the shape and bExtend is false.
        /// </summary>
        protected cPoint TrimPoint(cPoint p, bool bExtend)
        {
            if (!bExtend)
                return NearestPointTo(p);
            cPoint pProj = new cPoint();
            ProjectionOf(p, ref pProj);
            return pProj;
        }

        protected void CopyAttributesTo(cShape shpNew)
        {
            shpNew.iID = iID;
            shpNew.sZone = sZone;
            shpNew.sText = sText;
            shpNew.oColor = oColor;
            shpNew.oLinetype = oLinetype;
        }
        #endregion
    }
}
