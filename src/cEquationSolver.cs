/*
 * Solves a quadratic, and a line together with a general second-degree curve. It substitutes one
 * coordinate from the line into the curve and hands the resulting quadratic to Quadratic.
 */
using System;

namespace MathLib
{
    public class cEquationSolver
    {
        public cEquationSolver()
        {

        }

        /// <summary>
        /// A discriminant down to -Accuracy is treated as zero via Abs, so near-tangent cases still
        /// give two equal roots. For example, A = 1, B = -3, C = 2 gives roots 2 and 1. Below that,
        /// the result is null.
        /// </summary>
        public double[] Quadratic(double dA, double dB, double dC)
        {
            double[] dSols;
            double dDiscr = Math.Pow(dB, 2) - 4 * dA * dC;

            if (dDiscr >= -cConstants.Accuracy)
            {
                dDiscr = Math.Abs(dDiscr);
                dSols = new double[2];
                dSols[0] = (-dB + Math.Sqrt(dDiscr)) / (2 * dA);
                dSols[1] = (-dB - Math.Sqrt(dDiscr)) / (2 * dA);
            }
            else
            {
                dSols = null;
            }

            return dSols;
        }

        /// <summary>
        /// Intersects the line Ax + By + C = 0 with Dx² + Ex + Fy² + Gy + Hxy + K = 0 and builds
        /// each point from (x, y). When A is nonzero, the quadratic is solved for y; otherwise y is
        /// fixed at -C/B and the quadratic is solved for x. If Quadratic returns null, indexing its
        /// result throws.
        /// </summary>
        public cPoint[] QuadraticSystem(double dA, double dB, double dC, double dD, double dE, double dF, double dG, double dH, double dK)
        {
            cPoint[] dSols = new cPoint[2];
            if (dA != 0)
            {
                double[] dxSol = Quadratic(dD * dB * dB / dA / dA + dF - dB * dH / dA, 2 * dB * dC * dD / dA / dA - dE * dB / dA + dG - dH * dC / dA, dD * dC * dC / dA / dA - dE * dC / dA + dK);

                dSols[0] = new cPoint((-dC - dB * dxSol[0]) / dA, dxSol[0]);
                dSols[1] = new cPoint((-dC - dB * dxSol[1]) / dA, dxSol[1]);
            }
            else
            {
                double[] dySol = Quadratic(dD, dE - dH * dC / dB, dF * dC * dC / dB / dB - dG * dC / dB + dK);

                dSols[0] = new cPoint(dySol[0], -dC / dB);
                dSols[1] = new cPoint(dySol[1], -dC / dB);

            }

            return dSols;
        }
    }
}
