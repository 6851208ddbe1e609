/*
 * Holds library-wide tolerances and digit counts as mutable static fields, so changing one affects
 * every caller. It also provides extension methods that compare doubles by rounding their
 * difference, and LoadMath, which runs the key-file check in Load and returns its code.
 */
using System;

namespace MathLib
{
    public static class cConstants
    {
        public static double dVersion = 100100;
        public static double Accuracy = 0.00001;
        public static double AccuracyMild = 0.001;
        public static int DG = 5;
        public static int DGforAzimuth = 4;

        public static double FuzzDistance = 0.0001;
        public static double FuzzDistanceHAL = 0.01; //distance where found parallel and easements 
        public static double FuzzDistanceVAL = 0.00000001;

        public static double MinLenInPolyshape = 0.0007;
        public static int cloDG = 5;
        public static int iCloPar = 20;
        public static double CloPartLen = 0.5;

        public static double dArcStep = 0;

        /// <summary>
        /// Rounds the difference to DG digits, so a result of exactly 0 means equal at that
        /// precision.
        /// </summary>
        public static double dCompare(this double dN1, double dN2)
        {
            return Math.Round(dN1 - dN2, DG, MidpointRounding.ToEven);
        }

        /// <summary>
        /// For example, 1.000004 against 1 gives 0.000004, which rounds to 0 and counts as equal;
        /// 1.00001 against 1 gives 0.00001, which does not.
        /// </summary>
        public static bool IsEqual(this double dN1, double dN2)
        {
            double dResult = dN1.dCompare(dN2);
            bool bSuccess = false;
            if (dResult == 0)
                bSuccess = true;
            return bSuccess;
        }

        public static bool IsEqual(this double dN1, double dN2, int NumOfDigits)
        {
            double dResult = Math.Round(dN1 - dN2, NumOfDigits, MidpointRounding.ToEven);
            bool bSuccess = false;
            if (dResult == 0)
                bSuccess = true;
            return bSuccess;
        }
        /// <summary>
        /// Any exception thrown while building Load is turned into 0, so callers always get an
        /// integer code.
        /// </summary>
        public static int LoadMath()
        {
            try
            {
                Load oraLoading = new Load();
                return oraLoading.Succeed;
            }
            catch
            {
                return 0;
            }
        }
    }
}
