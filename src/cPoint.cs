using System;
using System.Collections.Generic;

namespace MathLib
{
    /// <summary>
    /// A point in X, Y and Z. new cPoint() is the empty point, told apart from the origin by
    /// IsNull.
    /// </summary>
    public class cPoint
    {
        #region properties
        private double _dX = double.NaN;
        public double dX
        {
            get { return _dX; }
            set { _dX = value; }
        }

        private double _dY = double.NaN;
        public double dY
        {
            get { return _dY; }
            set { _dY = value; }
        }

        private double _dZ = 0;
        public double dZ
        {
            get { return _dZ; }
            set { _dZ = value; }
        }
        #endregion

        #region constructors
        public cPoint()
        {
        }
        public cPoint(double x, double y)
        {
            dX = x;
            dY = y;
        }
        public cPoint(double x, double y, double z)
        {
            dX = x;
            dY = y;
            dZ = z;
        }
        public cPoint(cPoint p)
        {
            dX = p.dX;
            dY = p.dY;
            dZ = p.dZ;
        }
        #endregion

        #region functions
        public cPoint Clone()
        {
            return new cPoint(this);
        }

        /// <summary>
        /// The empty point has no X or Y.
        /// </summary>
        public bool IsNull()
        {
            return double.IsNaN(dX) || double.IsNaN(dY);
        }

        public bool IsEqual(cPoint p)
        {
            return p != null && dX.IsEqual(p.dX) && dY.IsEqual(p.dY) && dZ.IsEqual(p.dZ);
        }

        public double GetDistanceTo(cPoint p)
        {
            return Math.Sqrt(Math.Pow(p.dX - dX, 2) + Math.Pow(p.dY - dY, 2) + Math.Pow(p.dZ - dZ, 2));
        }

        /// <summary>
        /// Shortest distance to the shape.
        /// </summary>
        public double GetDistanceTo(cShape shp)
        {
            return GetDistanceTo(shp.NearestPointTo(this));
        }

        public cAzimuth GetAzimuth(cPoint p)
        {
            return new cAzimuth(Math.Atan2(p.dY - dY, p.dX - dX));
        }

        /// <summary>
        /// The point at distance d along the azimuth; Z is kept.
        /// </summary>
        public cPoint CalcPolarCoords(cAzimuth az, double d)
        {
            return new cPoint(dX + d * az.Cos, dY + d * az.Sin, dZ);
        }

        /// <summary>
        /// The point offset by dx and dy; Z is kept.
        /// </summary>
        public cPoint CalcPolarCoords(double dx, double dy)
        {
            return new cPoint(dX + dx, dY + dy, dZ);
        }

        public void MoveTo(double dx, double dy)
        {
            dX += dx;
            dY += dy;
        }

        /// <summary>
        /// Moves this point by the step from pFrom to pTo. pFrom may be this point itself.
        /// </summary>
        public void MoveTo(cPoint pFrom, cPoint pTo)
        {
            MoveTo(pTo.dX - pFrom.dX, pTo.dY - pFrom.dY);
        }

        /// <summary>
        /// On the shape within Accuracy.
        /// </summary>
        public bool BelongTo(cShape shp)
        {
            return GetDistanceTo(shp) < cConstants.Accuracy;
        }

        public void Flatten()
        {
            dZ = 0;
        }

        /// <summary>
        /// Shortest distance to the shapes of the list, and the nearest of them.
        /// </summary>
        public double MinDistTo(List<cShape> shpList, out cShape nearestShape)
        {
            double dMin = double.PositiveInfinity;
            nearestShape = null;
            foreach (cShape shp in shpList)
            {
                double dDist = GetDistanceTo(shp);
                if (dDist < dMin)
                {
                    dMin = dDist;
                    nearestShape = shp;
                }
            }
            return dMin;
        }
        #endregion
    }
}
