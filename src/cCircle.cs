/*
 * Represents a full circle by its centre pCen and radius dR. BasicCalc copies these two values
 * into the inherited start, end, radius and length fields, so code that changes either value calls
 * it afterwards. Length queries, point lookup and trimming split the circle into half arcs and
 * pass the work to the arc class. Circle-to-circle intersection and distance are solved here with
 * plane geometry. Intersections and minimum distances with lines, arcs, clothoids and poly shapes
 * are handed to the other shape's own routine, and transition curves are handled through their
 * poly shape.
 */
#undef DEBUG
using System;
using System.Collections.Generic;
using System.Linq;
namespace MathLib
{
  public class cCircle : cShape
  {
    public cCircle() { }// default c'tor
    public cCircle(cPoint Centerpoint, double radius)
    {
      pCen = Centerpoint;
      dR = radius;
      BasicCalc();
    }

    /// <summary>
    /// Builds the circle of the given radius that is tangent to both lines: each line is offset by
    /// the radius toward the inside of the corner, and the offset lines meet at the centre. If the
    /// tangent lines do not meet, only dR is set and BasicCalc is not run.
    /// </summary>
    public cCircle(cLine tanLine1, cLine tanLine2, double radius)
    {
      dR = Math.Abs(radius);
      List<strIntersectionNode> points = tanLine1.IntersectionWith(tanLine2, true);
      if (points.Any())
      {
        cAzimuth aStart, aBack;
        cPoint pI = points.First().intersectionPoint;
        aStart = tanLine1.pS.GetAzimuth(pI);
        aBack = tanLine2.pE.GetAzimuth(pI);
        // When the start azimuth is numerically below the back azimuth, adding a full turn makes
        // the difference positive, so one comparison with π can pick the turning side.
        if (aStart < aBack)
          aStart.dValue += (2d * Math.PI);
        cLine lStart, lBack;
        // The difference decides which side of each line the centre lies on; the two branches
        // offset the lines by opposite quarter turns.
        if (aStart.dValue - aBack.dValue > Math.PI)
        {
          lStart = tanLine1.CopyTo(dR, aStart + (1.5 * Math.PI)) as cLine;
          lBack = tanLine2.CopyTo(dR, aBack + (0.5 * Math.PI)) as cLine;
        }
        else
        {
          lStart = tanLine1.CopyTo(dR, aStart + (0.5 * Math.PI)) as cLine;
          lBack = tanLine2.CopyTo(dR, aBack + (1.5 * Math.PI)) as cLine;
        }
        points = lStart.IntersectionWith(lBack, true);
        // If the offset lines do not meet, pCen keeps its previous value, yet BasicCalc still
        // runs.
        if (points.Any())
          pCen = points.First().intersectionPoint;
        BasicCalc();
      }
    }
    /// <summary>
    /// Start and end both sit at the centre and both end radii equal dR, which is how the shared
    /// shape fields describe a closed circle. pCen and dR must be set before this is called.
    /// </summary>
    private void BasicCalc()
    {
      pS = pCen;
      pE = pCen;
      dRs = dR;
      dRe = dR;
      GetLength();
      iShape_type = (int)Shape_Type.CIRCLE;
    }

    #region ** shape funcions **
    #region ** basic funcions **
    public override void Update()
    {
      this.BasicCalc();
    }
    /// <summary>
    /// Takes a new point built from the other circle's start point, which BasicCalc made equal to
    /// that circle's centre.
    /// </summary>
    public void Update(cCircle newCrcl)
    {
      this.pCen = new cPoint(newCrcl.pS);
      this.dR = newCrcl.dR;
      this.BasicCalc();
    }
    /// <summary>
    /// Update this circle with a new circle
    /// </summary>
    /// <param name="newCrcl"></param>
    public override void Update(cShape newCrcl)
    {
      // Shapes other than circles are ignored and leave this circle unchanged.
      if (newCrcl is cCircle)
      {
        this.pCen = new cPoint(newCrcl.pS);
        this.dR = newCrcl.dR;
        this.BasicCalc();
      }
    }
    public override double GetLength()
    {
      this.dLen = 2d * Math.PI * this.dR;
      return this.dLen;
    }
    /// <summary>
    /// This function finds the length from the first of the 2 points passed to the second
    /// closed counter - clockwise
    /// </summary>
    /// <param name="p1">First point</param>
    /// <param name="p2">Second point</param>
    /// <returns>Length from p1 CC -to v p2</returns>
    public override double GetLength(cPoint p1, cPoint p2)
    {
      // Returns -1 unless both points lie on the circle.
      double dResult = -1;
      if (this.Contains(p1) && this.Contains(p2))
      {
        cArc lArc;
        cAzimuth aArc;
        // The arc from p1 to p2 starts along the circle's tangent at p1. When that arc is
        // undefined or longer than the whole circle, the length is instead the circumference minus
        // the arc running from p2 back to p1.
        aArc = this.GetAzimuth(p1);
        lArc = new cArc(p1, p2, aArc);
        if (double.IsNaN(lArc.dLen) || lArc.dLen > this.dLen)
        {
          aArc = this.GetAzimuth(p2);
          lArc = new cArc(p2, p1, aArc);
          dResult = this.dLen - lArc.dLen;
        }
        else
          dResult = lArc.dLen;
      }
      return dResult;
    }
    public override double GetLength(cPoint p2)
    {
      double dResult = -1d;
      if (this.Contains(p2))
      {
        // Measures from the fixed reference point pCen.CalcPolarCoords(0, -dR), the same point
        // where GetPoint's first half arc begins.
        cPoint pStart = this.pCen.CalcPolarCoords(0d, -this.dR);
        dResult = this.GetLength(pStart, p2);
      }
      return dResult;
    }

    public override cPoint GetPoint(double length)
    {
      cPoint ptToReturn = new cPoint();
      // Negative lengths clamp to 0. Lengths that exceed the circumference by FuzzDistance or more
      // return an empty default point.
      if (length < 0d)
        length = 0d;
      if (length - dLen < cConstants.FuzzDistance)
      {
        // Wraps a length slightly over the circumference back to the start.
        while (length > dLen)
          length -= dLen;
        cArc arc1, arc2;
        // The circle is walked as two half arcs. For example, with dR = 1 (dLen ≈ 6.283), length 3
        // falls on the first half, and length 4 falls on the second half at 4 − 3.142 ≈ 0.858
        // along it.
        if (length < (dLen/2d))
        {
          arc1 = new cArc(pCen.CalcPolarCoords(0d, -dR), pCen.CalcPolarCoords(0d, dR), pCen.CalcPolarCoords(dR, 0d));
          ptToReturn = arc1.GetPoint(length);
        }
        else
        {
          arc2 = new cArc(pCen.CalcPolarCoords(0d, dR), pCen.CalcPolarCoords(0d, -dR), pCen.CalcPolarCoords(-dR, 0d));
          ptToReturn = arc2.GetPoint(length - (dLen/2d));
        }
      }
      return ptToReturn;
    }
    /// <summary>
    /// this function detects if a point is inside (1) on (0) or 
    /// outside (-1) the region enclosed by this circle
    /// </summary>
    /// <param name="myPoint">Tested point</param>
    /// <returns>position of tested point</returns>
    public override int GetSide(cPoint myPoint)
    {
      int iResult = 0;
      // Points on the circle give 0; otherwise the distance to the centre decides between inside
      // and outside.
      if (!this.Contains(myPoint))
      {
        double tempDistance = this.pCen.GetDistanceTo(myPoint);
        if (tempDistance < this.dR)
          iResult = 1;
        else
          iResult = -1;
      }
      return iResult;
    }
    public override cAzimuth GetAzimuth(cPoint myPoint)
    {
      // The tangent direction is the radial azimuth turned by a quarter turn.
      return this.pCen.GetAzimuth(myPoint) + (Math.PI / 2d);
    }
    public override cAzimuth GetAzimuth(double myLen)
    {
      return GetAzimuth(GetPoint(myLen));
    }
    public bool BelongToTheSameSide(cPoint p1, cPoint p2)
    {
      bool bResult = false;
      double dist1 = p1.GetDistanceTo(pCen);
      double dist2 = p2.GetDistanceTo(pCen);
      // A point exactly on the circle counts as being on both sides, so it matches any other
      // point.
      if ((dist1 >= dR && dist2 >= dR) || (dist1 <= dR && dist2 <= dR))
        bResult = true;
      return bResult;
    }

    public override List<cPoint> GetBounds()
    {
      List<cPoint> lpList = new List<cPoint>();
      // These are the four extreme points left, right, below and above the centre; pS equals the
      // centre after BasicCalc.
      cPoint p1 = new cPoint(pS.dX - dR, pS.dY);
      cPoint p2 = new cPoint(pS.dX + dR, pS.dY);
      cPoint p3 = new cPoint(pS.dX, pS.dY - dR);
      cPoint p4 = new cPoint(pS.dX, pS.dY + dR);
      lpList.Add(p1);
      lpList.Add(p2);
      lpList.Add(p3);
      lpList.Add(p4);
      return lpList;
    }

    public override bool IsEqual(cShape myShape)
    {
      bool bResult = false;
      if (myShape is cCircle)
      {
        cCircle tempCir = (cCircle)myShape;
        // Two circles are equal when their centres and radii match within the library's tolerance.
        if (pS.IsEqual(tempCir.pS) && cConstants.IsEqual(dR, tempCir.dR))
          bResult = true;
      }
      return bResult;
    }

    public override bool ProjectionOf(cPoint pSrc, ref cPoint projectionPoint)
    {
      bool bResult = true;
      // Projects along the ray from the centre through the source point onto the circle, which
      // gives the nearest point on the circle. It always reports success.
      cLine lProj = new cLine(pCen, pSrc);
      projectionPoint = pCen.CalcPolarCoords(lProj.oAzS, dR);
      return bResult;
    }
    /// <summary>
    /// Calculates the intersection nodes with another shape, of all kind.
    /// </summary>
    /// <param name="shp">Other shapr</param>
    /// <returns>List of all intersection nodes</returns>
    public override List<strIntersectionNode> IntersectionWith(cShape shp)
    {
        return this.IntersectionWith(shp, false);
    }
    public override List<strIntersectionNode> IntersectionWith(cShape shp, bool SinglePointFlag)
    {
      List<strIntersectionNode> lResult = new List<strIntersectionNode>();
      // Each other shape type computes the intersection itself. A transition curve is intersected
      // through its poly shape, and a circle goes to the private circle routine.
      if (shp is cLine)
        lResult = ((cLine)shp).IntersectionWith(this, SinglePointFlag);
      else if (shp is cArc)
        lResult = ((cArc)shp).IntersectionWith(this, SinglePointFlag);
      else if (shp is cClothoid)
        lResult = ((cClothoid)shp).IntersectionWith(this, SinglePointFlag);
      else if (shp is cTransitionCurve)
        lResult = this.IntersectionWith(((cTransitionCurve)shp).oPolyshape, SinglePointFlag);
      else if (shp is cPolyShape)
        lResult = ((cPolyShape)shp).IntersectionWith(this, SinglePointFlag);
      else if (shp is cCircle)
        lResult = this.IntersectionWith((cCircle)shp, SinglePointFlag);
      strIntersectionNode node;
      for (int i = 0; i < lResult.Count; i++)
      {
        node = lResult[i];
        // The other shape's routine returns nodes with itself as shape A; swap A and B so this
        // circle comes first. Nodes that already list this circle first stay as they are.
        if (!ReferenceEquals(node.shapeA, this))
          lResult[i] = new strIntersectionNode(node.intersectionPoint,
                                                        node.shapeB,
                                                        node.onShapeBFlag,
                                                        node.shapeA,
                                                        node.onShapeAFlag);
      }
      return lResult;
    }

    private List<strIntersectionNode> IntersectionWith(cCircle myCircle, bool SinglePointFlag)
    {
      List<strIntersectionNode> result = new List<strIntersectionNode>();
      double dSagitta, dHalfChord, distc1c2, angle;
      cPoint pChordFoot, pIntersect1, pIntersect2;
      cLine lcts;
      lcts = new cLine(pCen, myCircle.pCen);
      distc1c2 = lcts.dLen;
      // Internal tangency: the centre distance equals the radius difference within Accuracy. For
      // radii 5 and 3 with centres 2 apart, the touch point lies 2 + 3 = 5 from this centre toward
      // the other. Equal concentric circles also pass this test and yield one node.
      if ((Math.Abs(distc1c2 - Math.Abs(dR - myCircle.dR))) < cConstants.Accuracy)
      {
        // the lcts lies between circle centers
        if (dR >= myCircle.dR)
          pIntersect1 = pCen.CalcPolarCoords(lcts.oAzS, distc1c2 + myCircle.dR);
        else
          pIntersect1 = pCen.CalcPolarCoords(lcts.oAzS + Math.PI, dR);
        result.Add(new strIntersectionNode(pIntersect1, this, true, myCircle, true));
      }
      else if (Math.Abs(distc1c2 - (dR + myCircle.dR)) < cConstants.Accuracy)
      {
        // the lcts is parallel with external bound
        pIntersect1 = pCen.CalcPolarCoords(lcts.oAzS, dR);
        result.Add(new strIntersectionNode(pIntersect1, this, true, myCircle, true));
      }
      else if (distc1c2 < (dR + myCircle.dR) && distc1c2 > Math.Abs(dR - myCircle.dR))
      {
        // intersection into 2 points
        if (dR > myCircle.dR)
        {
          // Worked example with this radius 5, other radius 3 and centres 4 apart: cos(angle) =
          // (25 + 16 − 9)/40 = 0.8, sagitta = 5 × 0.2 = 1, chord foot 4 from this centre, half
          // chord 5 × 0.6 = 3, giving crossings 3 either side of the centre line.
          angle = Math.Acos((Math.Pow(dR, 2) + Math.Pow(distc1c2, 2) - Math.Pow(myCircle.dR, 2)) / (2 * dR * distc1c2));
          dSagitta = dR * (1 - Math.Cos(angle));
          pChordFoot = pCen.CalcPolarCoords(lcts.oAzS, dR - dSagitta);
          dHalfChord = dR * Math.Sin(angle);
        }
        else
        {
          angle = Math.Acos((Math.Pow(myCircle.dR, 2) + Math.Pow(distc1c2, 2) - Math.Pow(dR, 2)) / (2 * myCircle.dR * distc1c2));
          dSagitta = myCircle.dR * (1 - Math.Cos(angle));
          // When working from the other circle, the foot is measured back along the reversed
          // centre line.
          pChordFoot = myCircle.pCen.CalcPolarCoords(lcts.oAzS + Math.PI, myCircle.dR - dSagitta);
          dHalfChord = myCircle.dR * Math.Sin(angle);
        }
        // The two crossings lie a half chord away from the foot, perpendicular to the centre line,
        // one on each side.
        pIntersect1 = pChordFoot.CalcPolarCoords(lcts.oAzS + (Math.PI / 2), dHalfChord);
        pIntersect2 = pChordFoot.CalcPolarCoords(lcts.oAzS + (3 * Math.PI / 2), dHalfChord);
        result.Add(new strIntersectionNode(pIntersect1, this, true, myCircle, true));
        result.Add(new strIntersectionNode(pIntersect2, this, true, myCircle, true));
      }
      return result;
    }

    public override void MoveTo(double dist, cAzimuth directionAz)
    {
      // Moves only the centre; BasicCalc then realigns start and end with it.
      pCen = pCen.CalcPolarCoords(directionAz, dist);
      BasicCalc();
    }
    public override void MoveTo(double distX, double distY)
    {
      pCen.MoveTo(distX, distY);
      BasicCalc();
    }
    /// <summary>
    /// Creates a copy of this shape at the specified azimuth. 
    /// </summary>
    /// <param name="dist">Distance of new shape from this shape</param>
    /// <param name="myAz">Azimuth of direction for new shape</param>
    /// <returns></returns>
    public override cShape CopyTo(double dist, cAzimuth myAz)
    {
      myAz.FixAzimuth();
      // The direction comes only from the azimuth, so a negative distance is taken as its absolute
      // value. The copy keeps zone, ID and colour but not the line type.
      dist = Math.Abs(dist);
      cCircle cNew = new cCircle(pCen.CalcPolarCoords(myAz, dist), dR);
      cNew.sZone = sZone;
      cNew.iID = iID;
      cNew.oColor = oColor;
      return cNew;
    }
    /// <summary>
    /// Creates a copy of this shape at the specified distances. 
    /// </summary>
    /// <param name="distX">Distance of new shape from this shape in X heading</param>
    /// <param name="distY">Distance of new shape from this shape in Y heading</param>
    /// <returns></returns>
    public override cShape CopyTo(double distX, double distY)
    {
      // The copy keeps ID, zone and colour. Its centre is computed from the current start point,
      // which equals the centre.
      cCircle cNew = new cCircle(pS.CalcPolarCoords(distX, distY), dR);
      cNew.iID = iID;
      cNew.sZone = sZone;
      cNew.oColor = oColor;
      return cNew;
    }
    /// <summary>
    /// Method that returns a new copy of this circle in scale
    /// </summary>
    /// <param name="scaleX">Scale factor for X coordinates</param>
    /// <param name="scaleY">ScaleFactor for Y coordinates</param>
    /// <returns>The scaled circle</returns>
    public override cShape Scale(double scaleX, double scaleY, int n)
    {
      cCircle cNew;
      // Unequal scale factors would give an ellipse, so the larger factor is used for the radius.
      // The centre is not scaled; the copy gets its own centre point.
      double newRadius = dR * Math.Max(scaleX, scaleY);
      cNew = new cCircle(pS.Clone(), newRadius);
      cNew.oColor = oColor;
      cNew.oLinetype = oLinetype;
      return cNew;
    }

    public override bool Contains(cPoint pP)
    {
      bool bResult = false;
      // A null point is never contained.
      if (!(pP == null))
        bResult = pP.BelongTo(this);
      return bResult;
    }

    public override bool IsParallelTo(cArc arcB)
    {
      return (arcB.IsParallelTo(this));
    }
    public override bool IsParallelTo(cCircle shapeB)
    {
      bool bResult = false;
      // Circles count as parallel when they are concentric, whatever their radii.
      if (pCen.IsEqual(shapeB.pCen))
        bResult = true;
      return bResult;
    }

    /// <summary>
    /// Break this Circle into 2 parts exactly on the intersection point of a line through the the
    /// first given point.
    /// </summary>
    /// <param name="myPoint">Point in the Circle defines where the Circle is broke up</param>
    /// <returns>List that contains every new shape as a result of the ale breakage of shape</returns>
    public override List<cShape> Break(cPoint myPoint)
    {
      List<cShape> lToReturn = new List<cShape>();
      // Points not on the circle give an empty list.
      if (myPoint.BelongTo(this))
      {
        cPoint pOpposite;
        cAzimuth aToCentre = myPoint.GetAzimuth(pCen);
        // Going twice the radius toward the centre reaches the diametrically opposite point.
        pOpposite = myPoint.CalcPolarCoords(aToCentre, 2 * dR);
          // Both half arcs join the same two points and start perpendicular to the diameter, one
          // turned each way, so together they cover the whole circle.
          lToReturn.Add(new cArc(myPoint, pOpposite, aToCentre + (Math.PI / 2d)));
          lToReturn.Add(new cArc(myPoint, pOpposite, aToCentre - (Math.PI / 2d)));
      }
      return lToReturn;
    }

    public cArc TrimToArc(cPoint p1, cPoint p2)
    {
      // Returns null when either point is off the circle.
      cArc cOut = null;
      if (this.Contains(p1) && this.Contains(p2))
      {
        // Breaking at p1 gives two half arcs from p1. Whichever half holds p2 is broken again at
        // p2, and the piece between the two points is returned.
        List<cShape> lBreak = this.Break(p1);
        if (lBreak[0].Contains(p2))
        {
          lBreak = lBreak[0].Break(p2);
          cOut = (cArc)lBreak.First();
        }
        else if (lBreak[1].Contains(p2))
        {
          lBreak = lBreak[1].Break(p2);
          // On the second half, the piece that still contains p1 is chosen.
          if (lBreak[0].Contains(p1))
            cOut = (cArc)lBreak[0];
          else if (lBreak[1].Contains(p1))
            cOut = (cArc)lBreak[1];
        }
      }
      return cOut;
    }

    public override cLine MinDistTo(cCircle myCircle)
    {
      List<cLine> lDummy;
      return MinDistTo(myCircle, out lDummy);
    }
    public override cLine MinDistTo(cCircle myCircle, out List<cLine> minLines)
    {
      minLines = new List<cLine>();
      cLine minDist;
      cLine lcc;
      //If the 2 circles intersect, the shortest line connecting them is a point
      List<strIntersectionNode> intPoints = this.IntersectionWith(myCircle, false);
      // When the circles cross or touch, the result is a zero-length line at the first
      // intersection point.
      if (intPoints.Count > 0)
      {
        minDist = new cLine(intPoints[0].intersectionPoint,
                                  intPoints[0].intersectionPoint);
      }
      else
      {
        // For concentric circles that do not intersect, the line joins the two circles along the
        // same fixed polar offset from the shared centre.
        if (pCen.IsEqual(myCircle.pCen))
          minDist = new cLine(pCen.CalcPolarCoords(0d, dR),
                                    pCen.CalcPolarCoords(0d, myCircle.dR));
        else
        {
          // With equal radii, the other circle is taken as the outer one.
          cCircle outerCircle = dR > myCircle.dR ? this : myCircle;
          cCircle innerCircle = dR > myCircle.dR ? myCircle : this;
          lcc = new cLine(outerCircle.pCen, innerCircle.pCen);
          // If the inner circle lies wholly inside the outer one, both end points are taken on the
          // same side, along the direction from the outer centre to the inner centre. Otherwise
          // the circles are apart, and the inner point faces back toward the outer circle.
          if ((lcc.dLen + innerCircle.dR) < outerCircle.dR)
            minDist = new cLine(outerCircle.pCen.CalcPolarCoords(lcc.oAzS, outerCircle.dR),
                                    innerCircle.pCen.CalcPolarCoords(lcc.oAzS, innerCircle.dR));
          else
            minDist = new cLine(outerCircle.pCen.CalcPolarCoords(lcc.oAzS, outerCircle.dR),
                                    innerCircle.pCen.CalcPolarCoords(lcc.oAzS.Reverse(), innerCircle.dR));
        }
      }
      minLines.Add(minDist);
      return minDist;
    }
    public override cLine MinDistTo(cLine shapeB)
    {
      List<cLine> lDummy;
      return MinDistTo(shapeB, out lDummy);
    }
    /// <summary>
    /// Distances to other shape types are handed to that shape, with transition curves and
    /// clothoids going through their poly shapes.
    /// </summary>
    public override cLine MinDistTo(cLine shapeB, out List<cLine> minLines)
    {
      return shapeB.MinDistTo(this, out minLines);
    }
    public override cLine MinDistTo(cArc shapeB)
    {
      List<cLine> lDummy;

      return MinDistTo(shapeB, out lDummy);
    }
    public override cLine MinDistTo(cArc shapeB, out List<cLine> minLines)
    {
      return shapeB.MinDistTo(this, out minLines);
    }
    public override cLine MinDistTo(cTransitionCurve shapeB)
    {
      List<cLine> lDummy;
      return MinDistTo(shapeB, out lDummy);
    }
    public override cLine MinDistTo(cTransitionCurve shapeB, out List<cLine> minLines)
    {
      return shapeB.oPolyshape.MinDistTo(this, out minLines);
    }
    public override cLine MinDistTo(cPolyShape shapeB)
    {
      List<cLine> lDummy;
      return MinDistTo(shapeB, out lDummy);
    }
    public override cLine MinDistTo(cPolyShape shapeB, out List<cLine> minLines)
    {
      return shapeB.MinDistTo(this, out minLines);
    }
    public override cLine MinDistTo(cClothoid shapeB)
    {
      List<cLine> lDummy;
      return MinDistTo(shapeB, out lDummy);
    }
    public override cLine MinDistTo(cClothoid shapeB, out List<cLine> minLines)
    {
      return shapeB.oPolyshape.MinDistTo(this, out minLines);
    }
    #endregion
    #endregion

    public override void Flatten()
    {
      this.pS.Flatten();
      this.pE.Flatten();
      this.pCen.Flatten();
      // Update reruns BasicCalc so the start, end and length follow the flattened centre.
      this.Update();
    }
  }
}
