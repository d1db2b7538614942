/*
 * Fits calibration points with both a straight line and a quadratic by least squares, and reports
 * coefficients and a residual variance for each. The caller's FitResults struct is filled in by
 * ref. With fewer than three points, only the linear part is computed and sentinel values are
 * stored. This means the quadratic coefficients keep whatever values the caller passed in.
 */
using System;


namespace MCAIOx
{
    class LQFit
    {
        #region PUBLIC CLASSES

        /// <summary>
        /// linearChiSq of -1 and quadraticChiSq of 999 mark fits that were not computed from
        /// residuals.
        /// </summary>
        internal struct FitResults
        {
            internal float linearZero;
            internal float linearSlope;
            internal float linearChiSq;

            internal float quadraticZero;
            internal float quadraticSlope;
            internal float quadraticQuad;
            internal float quadraticChiSq;
        }

        #endregion

        #region PUBLIC METHODS

        #region DoFit

        /// <summary>
        /// xData and yData are paired by index, so yData must be at least as long as xData. Only
        /// xData.Length decides how many points are used.
        /// </summary>
        internal static void DoFit(float[] xData, float[] yData, ref FitResults fr)
        {
            double x, y;

            Double sumX = 0.0;
            Double sumXsquared = 0.0;
            Double sumXcubed = 0.0;
            Double sumXfourth = 0.0;
            Double sumY = 0.0;
            Double sumXY = 0.0;
            Double sumXsqY = 0.0;
            Double denom = 0;
            Double temp = 0;

            Double z0ZZ = 0.0;
            Double m0ZZ = 0.0;

            Double zCUBIC = 0.0;

            Double z0BBB = 0.0;
            Double m0BBB = 0.0;

            // With no usable data, an identity line (zero 0, slope 1) is returned.
            if (xData.Length < 2)
            {
                fr.linearZero = 0;
                fr.linearSlope = 1;
                fr.linearChiSq = -1;
                fr.quadraticChiSq = 999;
            }
            else if (xData.Length == 2)
            {
                fr.linearSlope = (yData[1] - yData[0]) / (xData[1] - xData[0]);
                fr.linearZero = yData[1] - xData[1] * fr.linearSlope;
                fr.linearChiSq = -1;
                fr.quadraticChiSq = 999;
            }
            else
            {
                // Accumulates the power sums needed by the normal equations of both fits in one
                // pass.
                for (int i = 0; i < xData.Length; i++)
                {
                    x = xData[i];
                    y = yData[i];
                    sumX += x;
                    sumXsquared += x * x;
                    sumXcubed += Math.Pow(x, 3);
                    sumXfourth += Math.Pow(x, 4);
                    sumY += y;
                    sumXY += x * y;
                    sumXsqY += x * x * y;
                }

                Double n = xData.Length;
                // delta, r, s, u and v are the quadratic normal equations after eliminating the
                // constant term (each is n times a sum minus a product of sums). This leaves a 2x2
                // system for the x and x-squared coefficients. delta equals temp below.
                Double delta = n * sumXsquared - sumX * sumX;
                Double r = n * sumXcubed - sumX * sumXsquared;
                Double s = n * sumXY - sumX * sumY;

                Double u = n * sumXfourth - sumXsquared * sumXsquared;
                Double v = n * sumXsqY - sumXsquared * sumY;
                temp = n * sumXsquared - Math.Pow(sumX, 2);

                // Standard linear least squares. For points (0,1), (1,3), (2,5): n=3, sumX=3,
                // sumXsquared=5, sumY=9, sumXY=13, temp=6, giving zero (45-39)/6 = 1 and slope
                // (39-27)/6 = 2.
                z0ZZ = (sumXsquared * sumY - sumX * sumXY) / temp;
                m0ZZ = (n * sumXY - sumX * sumY) / temp;

                // Cramer's rule on the 2x2 system. zCUBIC is the x coefficient and m0BBB the
                // x-squared coefficient; the constant term then follows from the first normal
                // equation.
                denom = delta * u - r * r;  // Common term
                zCUBIC = (s * u - r * v) / denom;

                m0BBB = (delta * v - s * r) / denom;
                z0BBB = (sumY - zCUBIC * sumX - m0BBB * sumXsquared) / n;

                Double ssE1 = 0.0;
                Double ssE2 = 0.0;
                // Residuals of each fit are summed as squares and divided by the degrees of
                // freedom, n-2 for the line and n-3 for the quadratic.
                for (int i = 0; i < xData.Length; i++)
                {
                    x = xData[i];
                    y = yData[i];
                    double ef = z0ZZ + m0ZZ * x;
                    Double e1 = y - ef;
                    ssE1 = ssE1 + Math.Pow(e1, 2);

                    Double ef2 = z0BBB + zCUBIC * x + m0BBB * x * x;
                    Double e2 = y - ef2;
                    ssE2 = ssE2 + Math.Pow(e2, 2);
                }
                ssE1 = ssE1 / (xData.Length - 2);
                ssE2 = ssE2 / (xData.Length - 3);


                // Doubles are narrowed to float only when storing results, so the sums keep full
                // precision.
                fr.linearZero = (float)z0ZZ;
                fr.linearSlope = (float)m0ZZ;
                fr.linearChiSq = (float)ssE1;
                fr.quadraticZero = (float)z0BBB;
                fr.quadraticSlope = (float)zCUBIC;
                fr.quadraticQuad = (float)m0BBB;
                fr.quadraticChiSq = (float)ssE2;
            }
        }

        #endregion

        #endregion

        #region PRIVATE DATA

        const bool DEBUG_INFO = false;

        #endregion
    }
}
