using System;
using System.Collections.Generic;
using System.Linq;

namespace MathLib
{
  /// <summary>
  /// Vertical curve between two grade lines in an X-Z frame, drawn as a chain of short straight
  /// lines in oPolyshape.
  /// </summary>
  public class cVALarc : cShape
  {
    #region ** variables **
    public cPolyShape oPolyshape = null;

    private double _T1value = 0d;
    public double T1value
    {
      get { return this._T1value; }
      set { this._T1value = value; }
    }
    private double _T2value = 0d;
    public double T2value
    {
      get { return this._T2value; }
      set { this._T2value = value; }
    }
    private double _fvalue = 0d;
    public double fvalue
    {
      get { return this._fvalue; }
      set { this._fvalue = value; }
    }
    private double _dHLen = 0d;
    public double dHLen
    {
      get { return this._dHLen; }
      set { this._dHLen = value; }
    }
    private bool _bReverseFlag = false;
    public bool bReverseFlag
    {
      get { return _bReverseFlag; }
      set { this._bReverseFlag = value; }
    }
    private bool _bSymmetric = false;
    public bool bSymmetric
    {
      get { return this._bSymmetric; }
      set { this._bSymmetric = value; }
    }
    #endregion

    double partLength = cConstants.CloPartLen;
    #region ** functions **
    public cVALarc() { }
    public cVALarc(cPolyShape _oPolyShape)
    {
      this.oPolyshape = _oPolyShape;
    }
    // symmetric vertical alignment parabola
    public cVALarc(double dRad, cLine tanLine1, cLine tanLine2)
    {
      this.pS = new cPoint();
      this.pE = new cPoint();
      this.dR = dRad;
      this.oAzS = tanLine1.oAzS;
      this.oAzE = tanLine2.oAzS;
      this.bSymmetric = true;
      GetPstartPend(tanLine1, tanLine2);
      // dHLen is the horizontal span between the start and end points.
      this.dHLen = Math.Abs(pE.dX - pS.dX);
      BasicCalc();
    }
    public cVALarc(double dRad, cLine tanLine1, cLine tanLine2, double T1, double T2)
    {
      this.pS = new cPoint();
      this.pE = new cPoint();
      this.dR = dRad;
      this.oAzS = tanLine1.oAzS;
      this.oAzE = tanLine2.oAzS;
      this.T1value = T1;
      this.T2value = T2;
      this.bSymmetric = false;
      GetPstartPend(tanLine1, tanLine2);
      this.dHLen = Math.Abs(pE.dX - pS.dX);
      BasicCalc();
    }

    #region ** basic calculations **
    public void BasicCalc()
    {
      // The chain is rebuilt from pS, pE and dHLen, so these must be set first.
      CreatePolyshape();
      iShape_type = (int)Shape_Type.VALARC;
    }
    public void GetPstartPend(cLine tanLine1, cLine tanLine2)
    {
      cPoint pIntersect;
      List<strIntersectionNode> lInters = tanLine1.IntersectionWith(tanLine2);
      if (lInters.Count > 0)
      {
        pIntersect = lInters[0].intersectionPoint;
        //T1 and T2 are given as absolute values
        double dTan1 = Math.Round(Math.Tan(oAzS.dValue), 8);
        double dTan2 = Math.Round(Math.Tan(oAzE.dValue), 8);
        if (bSymmetric)
        {
          // T = |R|·|g1 - g2|/2 and f = T²/(2|R|). Example: R=1000 with grades 0.04 and -0.02
          // gives T = 30 and f = 0.45.
          this.T1value = this.T2value = Math.Abs(dR) * Math.Abs(dTan1 - dTan2) / 2d;
          fvalue = Math.Pow(T1value, 2d) / (2d * Math.Abs(dR));
        }
        //Lines from the intersection point towards the outer ends of the tangent lines
        cLine lt1 = new cLine(pIntersect, tanLine1.pS);
        cLine lt2 = new cLine(pIntersect, tanLine2.pE);
        //Create lines to calculate azimuth of lt1 and lt2
        cLine linex = new cLine(pIntersect, new cAzimuth(0));
        cLine linexm = new cLine(pIntersect, new cAzimuth(Math.PI));
        //Calculate azimuths
        double dAngle1 = lt1.GetIncludedAngleWith(linex);
        double dAngle2 = lt2.GetIncludedAngleWith(linexm);
        //Calculate Pstart and Pend
        pS = lt1.GetPoint(Math.Abs(T1value / Math.Cos(dAngle1)));
        pE = lt2.GetPoint(Math.Abs(T2value / Math.Cos(dAngle2)));
      }
    }
    private void CreatePolyshape()
    {
      oPolyshape = new cPolyShape();
      cPoint lastPt = pS;
      cPoint newPoint = new cPoint();
      double length = partLength;
      cLine newLine;
      cAzimuth oAz = new cAzimuth();
      // Fractionate only the parabolic part and not the end part
      while (length <= dHLen)
      {
        GetParameters(length, ref newPoint, ref oAz);
        newLine = new cLine(lastPt, newPoint);
        oPolyshape.oShapeList.Add(newLine);
        length += partLength;
        lastPt = newPoint;
      }
      // Step back to the last length that fitted, so the remainder can be measured.
      length -= partLength;
      // find length of remaining part
      if (dHLen - length > cConstants.Accuracy)
      {
        GetParameters(dHLen, ref newPoint, ref oAz);
        // The last piece always ends exactly at pE, so the chain closes on the end point.
        newLine = new cLine(lastPt, pE);
        oPolyshape.oShapeList.Add(newLine);
      }
      oPolyshape.BasicCalc();
      this.dLen = this.oPolyshape.dLen;
    }
    #endregion

    #region ** basic functions **
    /// <summary>
    /// This function projects the given point to the shape
    /// </summary>
    /// <param name="pSrc">Project this point</param>
    /// <param name="projectionPoint">The projection point</param>
    /// <returns>true for successful projection</returns>
    public override bool ProjectionOf(cPoint pSrc, ref cPoint projectionPoint)
    {
      bool bResult = false;
      double length = double.NaN;
      // Failure is shown by a null projection point.
      projectionPoint = this.ProjectionAndLengthOf(pSrc, ref length);
      if (!projectionPoint.IsNull())
          bResult = true;
      return bResult;
    }
    /// <summary>
    /// Calculates the coordinates of a point, a vertical to the horizontal axis intances "length" from its
    /// beginning point. Also the azimuth of the vertical axis is returned.
    /// </summary>
    /// <param name="length">Position of searching point in horizontal length from its beginning</param>
    /// <param name="myPoint">Returned point</param>
    /// <param name="oAz">Returned azimuth</param>
    public void GetParameters(double length, ref cPoint myPoint, ref cAzimuth oAz)
    {
      length = Math.Abs(length);
      oAz = GetAzimuth(length);
      myPoint = GetPoint(length);
    }
    public cPoint ProjectionAndLengthOf(cPoint pSrc, ref double temp_length)
    {
      //Variables
      cPoint ptx = new cPoint();
      cPoint pIntersect1;
      cPoint pIntersect2 = new cPoint();
      cAzimuth az;
      cLine lt;
      double distance = 0;
      // The search stops once the step distance grows past twice the larger distance to an end
      // point.
      double distToStart = 2 * pSrc.GetDistanceTo(pS);
      double distToEnd = 2 * pSrc.GetDistanceTo(pE);
      double max_len_to_loop = distToStart > distToEnd ? distToStart : distToEnd;
      List<strIntersectionNode> lThis;

      cLine lVertInterEnd = new cLine(pE, oAzE + (Math.PI / 2), dR);
      cLine lVertInterStart = new cLine(pS, oAzS + (Math.PI / 2));

      lThis = lVertInterEnd.IntersectionWith(lVertInterStart, false);
      if (lThis.Count > 0)
      {
        pIntersect1 = lThis[0].intersectionPoint;
        lVertInterStart.Update(pIntersect1, pS);
        lVertInterEnd.Update(pIntersect1, pE);
        cAzimuth azTemp = pIntersect1.GetAzimuth(pSrc);
        // The point must lie within the angle between the normals at the two ends; which way round
        // depends on the sign of dR.
        if (!azTemp.IsEqual(lVertInterStart.oAzS) && !azTemp.IsEqual(lVertInterEnd.oAzS))
        {
          if ( ((dR > 0) && azTemp.BelongTo(lVertInterStart.oAzS, lVertInterEnd.oAzS)) ||
               ((dR < 0) && azTemp.BelongTo(lVertInterEnd.oAzS, lVertInterStart.oAzS)))
          {
            // Newton-like search starting at mid-length: each step moves by the distance off the
            // current normal, toward the side the point is on, for at most 100 iterations, with
            // the length clamped to [0, dHLen].
            temp_length = dLen/2;
            distance = 1;
            int i = 0;
            while ((distance > cConstants.Accuracy) && i < 100 &&
                   !(Double.IsInfinity(temp_length)) && (distance < max_len_to_loop))
            {
              az = GetAzimuth(temp_length);
              ptx = GetPoint(temp_length);
              lt = new cLine(ptx, az + (Math.PI / 2));
              pIntersect2 = new cPoint();
              lt.ProjectionOf(pSrc, ref pIntersect2);
              distance = pSrc.GetDistanceTo(pIntersect2);
              if ((distance > cConstants.Accuracy) && i < 99)
              {
                if (lt.GetSide(pSrc) == lt.GetSide(pS))
                  temp_length = temp_length - distance;
                else
                  temp_length = temp_length + distance;
                if (temp_length < 0)
                  temp_length = 0;
                else if (temp_length > this.dHLen)
                  temp_length = this.dHLen;
              }
              i++;
            }
          }
        }
        else
        {
          // A point on an end normal maps straight to that end; bReverseFlag swaps which end is
          // length 0.
          if (azTemp.IsEqual(lVertInterStart.oAzS))
          {
            ptx = pS;
            if (this.bReverseFlag)
              temp_length = this.dLen;
            else
              temp_length = 0;
          }
          else if (azTemp.IsEqual(lVertInterEnd.oAzS))
          {
            ptx = pE;
            if (!this.bReverseFlag)
              temp_length = this.dLen;
            else
              temp_length = 0;
          }
        }
      }
      return ptx;
    }
    /// <summary>
    /// This function calculates the axis azimuth at the point indicated by length required
    /// </summary>
    /// <param name="length">Distance from start of shape</param>
    /// <returns>Az</returns>
    public override cAzimuth GetAzimuth(double length)
    {
      cAzimuth azToReturn = new cAzimuth();
      if (Math.Abs(length - dHLen) < cConstants.Accuracy)
        length = dHLen;
      if (length <= dHLen)
      {
        // The start grade is used before T1 and the end grade after it.
        double aToUse = length < T1value ? oAzS.dValue : oAzE.dValue;
        double dtanAzH = Math.Round(Math.Tan(aToUse), 5);
        // As in the point formula, the slope changes linearly by length/dR from the start, or by
        // (length - dHLen)/dR from the end; X runs westward, so it is added to the slope in X.
        double dTanAz = dtanAzH + ((length < T1value ? length : length - dHLen) / dR);
        azToReturn = new cAzimuth(Math.Atan(dTanAz));
      }
      if (this.bReverseFlag)
        azToReturn += Math.PI;
      return azToReturn;
    }

    /// <summary>
    /// This function calculates the coordinates of a Vertical Alignment Arc with orientation
    /// to WEST in an X-Z axis system
    /// </summary>
    /// <param name="dL">x</param>
    /// <returns>The coordinates of point on the parabola string</returns>
    public override cPoint GetPoint(double dL)
    {
      cPoint ptr;
      if (dL < 0)
        dL = 0;
      // Past the horizontal span, the point is the end point.
      if (dL > dHLen)
        ptr = pE;
      else
      {
        ptr = BasicValArcPoint(dL, this.dR);
      }
      return ptr;
    }
    public cPoint BasicValArcPoint(double dL, double dRad)
    {
      double azT, Xr, Yz;
      cPoint ptr;
      // A zero radius returns the origin; a zero length gives the start point.
      if (Math.Abs(dRad) > cConstants.Accuracy)
      {
        if (dL < T1value)
        {
          azT = -oAzS.dValue;
          // Parabola y = y0 + g·x - x²/(2R), with X measured westward from pS; the second branch
          // is measured back from the end, where dL - dHLen ≤ 0.
          Yz = pS.dY + ((Math.Round(Math.Tan(azT), 8) * dL) - (Math.Pow(dL, 2) / (2 * dRad)));
          Xr = pS.dX - dL;
          ptr = new cPoint(Xr, Yz);
        }
        else
        {
          azT = -oAzE.dValue;
          Yz = pE.dY + ((Math.Round(Math.Tan(azT), 8) * (dL - dHLen)) - (Math.Pow(dL - dHLen, 2) / (2 * dRad)));
          Xr = pS.dX - dL;
          ptr = new cPoint(Xr, Yz);
        }
      }
      else
        ptr = new cPoint(0, 0);
      return ptr;
    }

    public override double GetYo(double Xo)
    {
      double toRet = double.NaN;
      if (oPolyshape.oShapeList.Any())
      {
        for (int i = 0; i < oPolyshape.oShapeList.Count; i++)
        {
          toRet = oPolyshape.oShapeList[i].GetYo(Xo);
          // Stop at the first segment that gives a Y value whose point lies on that segment.
          if (!double.IsNaN(toRet) && oPolyshape.oShapeList[i].Contains(new cPoint(Xo, toRet)))
            i = oPolyshape.oShapeList.Count;
        }
      }
      return toRet;
    }
    #endregion
    #endregion
  }
}
