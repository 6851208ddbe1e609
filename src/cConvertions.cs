/*
 * Provides extension methods that convert strings and objects to numbers, booleans, dates and
 * text. They fall back to 0, false, "" or the default date on null or empty input. Decimal numbers
 * are parsed under the Greek culture after dots are turned into commas, so both separators are
 * accepted.
 */
using System;
using System.Globalization;
using System.Linq;

namespace MathLib
{
    public static class cConvertions
    {
        public static double StringToDouble(this string str)
        {
            double dResult;

            if (str == "")
                dResult = 0;
            else
            {
                if (str.Contains("."))
                    str = str.Replace(".", ",");

                dResult = Convert.ToDouble(str, new CultureInfo("el-GR"));
            }

            return dResult;
        }
        /// <summary>
        /// TryParse sets result to 0 on failure, so text that is not a number returns 0 instead of
        /// throwing.
        /// </summary>
        public static int StringToInt(this string str)
        {
            int result = 0;

            if (str == "")
                result = 0;
            else
                Int32.TryParse(str, out result);

            return result;
        }

        /// <summary>
        /// Unlike StringToInt, invalid text throws from Convert.ToInt64.
        /// </summary>
        public static long StringToLong(this string str)
        {
            long result;

            if (str == "")
                result = 0;
            else
                result = Convert.ToInt64(str);

            return result;
        }

        /// <summary>
        /// Formats with the current culture, then swaps a comma decimal separator for a dot, so 3.5
        /// is written as "3.5" whatever the culture.
        /// </summary>
        public static string DoubleToString(this double d)
        {
            string str = Convert.ToString(d);

            if (str.Contains(","))
                str = str.Replace(",", ".");

            return str;
        }

        public static int ObjToInt(this object obj)
        {
            int iRes;
            if (obj == null)
                iRes = 0;
            else
                iRes = StringToInt(obj.ToString());

            return iRes;
        }
        public static double ObjToDouble(this object obj)
        {
            double  dRes;
            if (obj == null)
                dRes = 0.0;
            else
                dRes = StringToDouble(obj.ToString());

            return dRes;
        }
        public static string ObjToString(this object obj)
        {
            string strRes;
            if (obj == null)
                strRes = "";
            else
                strRes = obj.ToString();

            return strRes;
        }
        public static long ObjToLong(this object obj)
        {
            long lRes = 0;

            if (obj == null)
                lRes = 0;
            else
                lRes = StringToLong(obj.ToString());

            return lRes;
        }
        /// <summary>
        /// Accepts "TRUE" or "1" in any letter case; every other value, including null, gives
        /// false.
        /// </summary>
        public static bool ObjToBoolean(this object obj)
        {
            bool bRes;

            if (obj == null)
                bRes = false;
            else
            {
                string str = obj.ToString();
                str = str.ToUpper();
                switch (str)
                {
                    case "TRUE":
                    case "1":
                        bRes = true;
                        break;
                    case "FALSE":
                    case "0":
                        bRes = false;
                        break;
                    default:
                        bRes = false;
                        break;
                }
            }

            return bRes;
        }
        /// <summary>
        /// TryParse leaves dtRes at the default DateTime on failure, so null, empty and unparsable
        /// inputs all return the same value.
        /// </summary>
        public static DateTime ObjToDate(this object obj)
        {
            DateTime dtRes = new DateTime();
            if (obj != null && obj.ToString() != "")
            {
                string str = obj.ToString();
                DateTimeStyles styles = DateTimeStyles.None;
                DateTime.TryParse(str, CultureInfo.CurrentCulture, styles, out dtRes);
            }

            return dtRes;
        }
    }
}
