/*
 * Represents a direction as an angle in radians that is kept normalised to the range 0 up to but
 * not including 2π. FixAzimuth does the wrapping, and every arithmetic operator, the double
 * constructor and most queries call it. Equality compares within 10^-DGforAzimuth of cConstants
 * (0.0001 with the shown values) and treats angles just below 2π as equal to 0. Ordering and range
 * tests compare raw radian values. Several methods normalise the azimuths passed to them in place.
 */
using System;

namespace MathLib
{
    public class cAzimuth
    {
        /// <summary>
        /// The dValue setter stores values as given; only FixAzimuth and the paths that call it
        /// wrap them into range.
        /// </summary>
        private double _dValue;

        public double dValue
        {
            get
            {
                return _dValue;
            }
            set
            {
                _dValue = value;
            }
        }

        public double Cos
        {
            get
            {

                return Math.Cos(_dValue);
            }
            // Acos returns 0..π, so setting a cosine can never produce an angle in the lower
            // half-turn; for example, Cos = 0 gives π/2.
            set
            {
                _dValue = Math.Acos(value);
            }
        }
        public double Sin
        {
            get
            {
                return Math.Sin(_dValue);
            }
            // Asin returns -π/2..π/2 and is not normalised here, so Sin = -1 stores -π/2 until
            // FixAzimuth runs.
            set
            {
                _dValue = Math.Asin(value);
            }
        }
        public double Tan
        {
            get
            {
                return Math.Tan(_dValue);
            }
            // Atan returns -π/2..π/2 and is also not normalised, so Tan = -1 stores -π/4.
            set
            {
                _dValue = Math.Atan(value);
            }
        }

        public cAzimuth()
        {
            dValue = 0;
        }
        /// <summary>
        /// Wraps the given angle into range, so 7 becomes 7 - 2π ≈ 0.717 and -1 becomes ≈ 5.283.
        /// </summary>
        public cAzimuth(double Az)
        {
            dValue = Az;

            FixAzimuth();
        }

        public cAzimuth(cPoint p1, cPoint p2)
        {
            cLine lin = new cLine(p1, p2);
            dValue = lin.oAzS.dValue;
        }

        public void Update(cPoint pS, cPoint pE)
        {
            cLine lin = new cLine(pS, pE);
            dValue = lin.oAzS.dValue;
        }

        public void Update(double dSX, double dSY, double dEX, double dEY)
        {
            cLine lin = new cLine(dSX, dSY, dEX, dEY);
            dValue = lin.oAzS.dValue;
        }

        public cAzimuth Clone()
        {
            return new cAzimuth(dValue);
        }

        /// <summary>
        /// Returning the same value for every instance keeps azimuths that Equals treats as equal
        /// (within tolerance, or 0 versus a value just under 2π) in the same hash bucket.
        /// </summary>
        public override int GetHashCode()
        {
            return 0;
        }

        /// <summary>
        /// Two nulls are equal and one null is not. Otherwise the values must differ by less than
        /// 10^-4; no wrapping is applied, so 0 and 6.28318 compare unequal here.
        /// </summary>
        public static bool operator ==(cAzimuth Az1, cAzimuth Az2)
        {
            if ((object)Az1 == (object)Az2)
                return true;

            if (((object)Az1 == null) || ((object)Az2 == null))
                return false;

            return (Math.Abs(Az1.dValue - Az2.dValue) < Math.Pow(10, -cConstants.DGforAzimuth));
        }
        public static bool operator ==(cAzimuth Az1, double Az2)
        {
            if ((object)Az1 == (object)Az2)
                return true;

            if (((object)Az1 == null) || ((object)Az2 == null))
                return false;

            return (Math.Abs(Az1.dValue - Az2) < Math.Pow(10, -cConstants.DGforAzimuth));
        }
        /// <summary>
        /// Uses a strict &gt; against the same tolerance that == uses with &lt;.
        /// </summary>
        public static bool operator !=(cAzimuth Az1, cAzimuth Az2)
        {
            // When either side is null, they are unequal unless both are null.
            if ((Az1 == null) || (Az2 == null))
                return (object)Az1 != (object)Az2;

            return (Math.Abs(Az1.dValue - Az2.dValue) > Math.Pow(10, -cConstants.DGforAzimuth));
        }

        public static bool operator !=(cAzimuth Az1, double Az2)
        {
            if ((Az1 == null) || (Az2 == null))
                return false;

            return (Math.Abs(Az1.dValue - Az2) > Math.Pow(10, -cConstants.DGforAzimuth));
        }

        /// <summary>
        /// All ordering operators return false whenever a cAzimuth operand is null, so for a null
        /// operand both a &gt; b and a &lt;= b are false.
        /// </summary>
        public static bool operator >(cAzimuth Az1, cAzimuth Az2)
        {
            if ((Az1 == null) || (Az2 == null))
                return false;

            return Az1.dValue > Az2.dValue;
        }

        public static bool operator >(cAzimuth Az1, double Az2)
        {
            if ((Az1 == null) || (Az2 == null))
                return false;

            return Az1.dValue > Az2;
        }

        public static bool operator >(double Az1, cAzimuth Az2)
        {
            if ((Az1 == null) || (Az2 == null))
                return false;

            return Az1 > Az2.dValue;
        }

        public static bool operator <(cAzimuth Az1, cAzimuth Az2)
        {
            if ((Az1 == null) || (Az2 == null))
                return false;

            return Az1.dValue < Az2.dValue;
        }

        public static bool operator <(double Az1, cAzimuth Az2)
        {
            if ((Az1 == null) || (Az2 == null))
                return false;

            return Az1 < Az2.dValue;
        }

        public static bool operator <(cAzimuth Az1, double Az2)
        {
            if ((Az1 == null) || (Az2 == null))
                return false;

            return Az1.dValue < Az2;
        }

        public static bool operator >=(cAzimuth Az1, cAzimuth Az2)
        {
            if ((Az1 == null) || (Az2 == null))
                return false;

            return Az1.dValue >= Az2.dValue;
        }

        public static bool operator >=(double Az1, cAzimuth Az2)
        {
            if ((Az1 == null) || (Az2 == null))
                return false;

            return Az1 >= Az2.dValue;
        }

        public static bool operator >=(cAzimuth Az1, double Az2)
        {
            if ((Az1 == null) || (Az2 == null))
                return false;

            return Az1.dValue >= Az2;
        }

        public static bool operator <=(cAzimuth Az1, cAzimuth Az2)
        {
            if ((Az1 == null) || (Az2 == null))
                return false;

            return Az1.dValue <= Az2.dValue;
        }

        public static bool operator <=(double Az1, cAzimuth Az2)
        {
            if ((Az1 == null) || (Az2 == null))
                return false;

            return Az1 <= Az2.dValue;
        }

        public static bool operator <=(cAzimuth Az1, double Az2)
        {
            if ((Az1 == null) || (Az2 == null))
                return false;

            return Az1.dValue <= Az2;
        }

        /// <summary>
        /// Null operands give a fresh zero azimuth rather than null. The sum is wrapped, so 5 + 2
        /// gives 7 - 2π ≈ 0.717.
        /// </summary>
        public static cAzimuth operator +(cAzimuth Az1, cAzimuth Az2)
        {
            cAzimuth AzOut = new cAzimuth(0);

            if ((Az1 == null) || (Az2 == null))
                return AzOut;

            AzOut.dValue = Az1.dValue + Az2.dValue;
            AzOut.FixAzimuth();
            return AzOut;
        }

        public static cAzimuth operator +(cAzimuth Az1, double dV)
        {
            cAzimuth AzOut = new cAzimuth(0);

            if ((Az1 == null))
                return AzOut;

            AzOut.dValue = Az1.dValue + dV;
            AzOut.FixAzimuth();
            return AzOut;
        }

        public static cAzimuth operator +(double dV, cAzimuth Az1)
        {
            cAzimuth AzOut = new cAzimuth(0);

            if ((Az1 == null))
                return AzOut;

            AzOut.dValue = dV + Az1.dValue;
            AzOut.FixAzimuth();
            return AzOut;
        }

        /// <summary>
        /// Differences are wrapped as well, so 0.5 - 5.5 gives -5 + 2π ≈ 1.283, the
        /// counter-clockwise gap from the second angle to the first.
        /// </summary>
        public static cAzimuth operator -(cAzimuth Az1, cAzimuth Az2)
        {
            cAzimuth AzOut = new cAzimuth(0);


            if ((Az1 == null) || (Az2 == null))
                return AzOut;

            AzOut.dValue = Az1.dValue - Az2.dValue;
            AzOut.FixAzimuth();
            return AzOut;
        }

        public static cAzimuth operator -(cAzimuth Az1, double dV)
        {
            cAzimuth AzOut = new cAzimuth(0);

            if ((Az1 == null))
                return AzOut;

            AzOut.dValue = Az1.dValue - dV;
            AzOut.FixAzimuth();
            return AzOut;
        }

        public static cAzimuth operator -(double dV, cAzimuth Az1)
        {
            cAzimuth AzOut = new cAzimuth(0);

            if ((Az1 == null))
                return AzOut;

            AzOut.dValue = dV - Az1.dValue;
            AzOut.FixAzimuth();
            return AzOut;
        }

        public static cAzimuth operator *(cAzimuth Az1, cAzimuth Az2)
        {
            cAzimuth AzOut = new cAzimuth(0);

            AzOut.dValue = Az1.dValue * Az2.dValue;
            AzOut.FixAzimuth();
            return AzOut;
        }

        public static cAzimuth operator *(cAzimuth Az1, double dV)
        {
            cAzimuth AzOut = new cAzimuth(0);

            if ((Az1 == null))
                return AzOut;

            AzOut.dValue = Az1.dValue * dV;
            AzOut.FixAzimuth();
            return AzOut;
        }
        public static cAzimuth operator *(double dV, cAzimuth Az1)
        {
            cAzimuth AzOut = new cAzimuth(0);

            if ((Az1 == null))
                return AzOut;

            AzOut.dValue = dV * Az1.dValue;
            AzOut.FixAzimuth();
            return AzOut;
        }
        /// <summary>
        /// Dividing by a value that rounds to 0 at five digits returns a zero azimuth instead of
        /// infinity.
        /// </summary>
        public static cAzimuth operator /(cAzimuth Az1, cAzimuth Az2)
        {
            cAzimuth AzOut = new cAzimuth(0);

            if (cConstants.IsEqual(Az2.dValue, 0))
                return AzOut;

            AzOut.dValue = Az1.dValue / Az2.dValue;
            AzOut.FixAzimuth();
            return AzOut;
        }

        public static cAzimuth operator /(cAzimuth Az1, double dV)
        {
            cAzimuth AzOut = new cAzimuth(0);

            if ((Az1 == null))
                return AzOut;

            if (cConstants.IsEqual(dV, 0))
                return AzOut;

            AzOut.dValue = Az1.dValue / dV;
            AzOut.FixAzimuth();
            return AzOut;
        }

        public static cAzimuth operator /(double dV, cAzimuth Az1)
        {
            cAzimuth AzOut = new cAzimuth(0);

            if ((Az1 == null))
                return AzOut;

            if (cConstants.IsEqual(Az1._dValue, 0))
                return AzOut;

            AzOut.dValue = dV / Az1.dValue;
            AzOut.FixAzimuth();
            return AzOut;
        }

        /// <summary>
        /// Wraps this azimuth and the number, then applies the wrap-aware comparison below.
        /// </summary>
        public bool IsEqual(double Az2)
        {
            FixAzimuth();
            cAzimuth az2 = new cAzimuth(Az2);
            return IsEqual(az2);
        }

        /// <summary>
        /// Normalises both azimuths in place. When one side is within tolerance of 0, the other may
        /// match either 0 or 2π at four digits. For example, 6.28318 against 0 differs from 2π by
        /// about 0.000005, which rounds to 0.0000, so they are equal.
        /// </summary>
        public bool IsEqual(cAzimuth Az2)
        {
            bool bSuccess = false;
            FixAzimuth();

            if (Az2 == null)
                return bSuccess;

            Az2.FixAzimuth();

            if (Az2 == 0)
            {
                bSuccess = (cConstants.IsEqual(dValue, Az2.dValue, cConstants.DGforAzimuth)
                    || cConstants.IsEqual(dValue, 2 * Math.PI, cConstants.DGforAzimuth));
            }
            else if (this == 0)
            {
                bSuccess = (cConstants.IsEqual(Az2.dValue, dValue, cConstants.DGforAzimuth)
                    || cConstants.IsEqual(Az2.dValue, 2 * Math.PI, cConstants.DGforAzimuth));
            }
            else
            {
                bSuccess = (cConstants.IsEqual(dValue, Az2.dValue, cConstants.DGforAzimuth));
            }

            return bSuccess;
        }

        /// <summary>
        /// IEEERemainder by π/2 is near zero whenever the difference is any multiple of π/2. So
        /// differences of 0, π/2, π and 3π/2 all return true, within Accuracy.
        /// </summary>
        public bool IsPerpedicular(cAzimuth Az2)
        {
            bool bSuccess = false;
            FixAzimuth();
            Az2.FixAzimuth();

            double a = dValue - Az2.dValue;
            if (Math.Abs(Math.IEEERemainder(a, Math.PI / 2)) < cConstants.Accuracy)
                bSuccess = true;

            return bSuccess;
        }

        public override bool Equals(Object myObject)
        {
            bool bSuccess = false;

            if (myObject is cAzimuth)
                bSuccess = IsEqual((cAzimuth)myObject);

            return bSuccess;
        }

        /// <summary>
        /// Adds or subtracts whole turns until the value lies in [0, 2π); for example, -7 becomes
        /// about 5.566 after two additions.
        /// </summary>
        public cAzimuth FixAzimuth()
        {
            while (dValue < 0)
                dValue = 2 * Math.PI + dValue;

            while (dValue >= 2 * Math.PI)
                dValue -= 2 * Math.PI;

            return this;
        }

        /// <summary>
        /// Folds an angle above π onto its mirror below π, so 4 becomes 2π - 4 ≈ 2.283. It does not
        /// normalise first.
        /// </summary>
        public void FixSupplimentary()
        {
            if (dValue > Math.PI)
                dValue = 2 * Math.PI - dValue;
        }

        /// <summary>
        /// Turns a quarter turn in the direction given by the sign of dR; a dR of 0 only
        /// normalises.
        /// </summary>
        public void TurnAzimuth(double dR)
        {
            dValue = dValue + Math.Sign(dR) * Math.PI / 2;
            FixAzimuth();
        }

        /// <summary>
        /// Tests whether this angle lies on the arc from firstAz to secondAz taken with increasing
        /// angle, and normalises both bounds in place. If firstAz is larger, the arc crosses 0:
        /// with bounds 5.5 and 0.5, the angles 6.0 and 0.2 belong but 3 does not.
        /// </summary>
        public bool BelongTo(cAzimuth firstAz, cAzimuth secondAz)
        {
            firstAz.FixAzimuth();
            secondAz.FixAzimuth();

            if (firstAz <= secondAz)
                return ((this >= firstAz) && (this <= secondAz));
            else
                return ((this >= firstAz) || (this <= secondAz));
        }
        public bool BelongTo(double d1, double d2)
        {
            cAzimuth az1 = new cAzimuth(d1);
            cAzimuth az2 = new cAzimuth(d2);

            return BelongTo(az1, az2);
        }

        /// <summary>
        /// When Az2 is not greater, the arc crosses 0. Because cAzimuth + double wraps, Az2 + 2π is
        /// Az2 again, and the wrapped differences do the work. For 5.5 and 0.5: (0.5 - 5.5) wraps
        /// to 1.283, half is 0.642, and 0.5 - 0.642 wraps to 6.142, which is the midpoint through
        /// 0.
        /// </summary>
        public cAzimuth GetMidWith(cAzimuth Az2)
        {
            cAzimuth AzOut;
            if (Az2 > this)
                AzOut = this + (Az2 - this) / 2;
            else
                AzOut = Az2 + 2 * Math.PI - (Az2 + 2 * Math.PI - this) / 2;
            return AzOut;
        }

        public cAzimuth TransversalAtDirection(double direction)
        {
            // direction / |direction| is ±1, so the result is a quarter turn to that side. A
            // direction of 0 gives 0/0, which is NaN.
            cAzimuth AzOut = this + Math.PI / 2 * (direction / Math.Abs(direction));
            AzOut.FixAzimuth();
            return AzOut;
        }

        public cAzimuth Reverse()
        {
            cAzimuth Az = new cAzimuth();
            Az.dValue = this.dValue + Math.PI;
            Az.FixAzimuth();
            return Az;
        }

        /// <summary>
        /// Returns the quarter turn 0 to 3 that holds the angle. -1 is reached only by a value that
        /// fails every range test, such as NaN.
        /// </summary>
        public int GetQuadrant()
        {
            FixAzimuth();

            if (dValue >= 0 && dValue < Math.PI / 2)
                return 0;
            else if (dValue >= Math.PI / 2 && dValue < Math.PI)
                return 1;
            else if (dValue >= Math.PI && dValue < 3 * Math.PI / 2)
                return 2;
            else if (dValue >= 3 * Math.PI / 2 && dValue < 2 * Math.PI)
                return 3;
            else return -1;
        }
        public double ToDegrees()
        {
            return 180 / Math.PI * dValue;
        }
        public double ToGrad()
        {
            // Measures from a quarter turn and in the opposite sense, then scales by 400 units per
            // circle: 0 maps to π/2, which gives 100, and π/2 maps to 2π, which wraps to 0.
            cAzimuth Az = new cAzimuth((Math.PI / 2 + 2 * Math.PI) - dValue);
            return Az.dValue * 200 / Math.PI;
        }

        /// <summary>
        /// Uses the arctangent of the magnitude and reflects negative inputs below 2π, so -1 gives
        /// 2π - π/4 ≈ 5.498 and never a negative angle.
        /// </summary>
        public void Atan(double value)
        {
            this.dValue = Math.Atan(Math.Abs(value));
            if (value < 0)
                this.dValue = 2 * Math.PI - this.dValue;
            FixAzimuth();
        }
    }
}
