using System;

namespace MCAIOx
{

    /// <summary>
    /// Spectrum helpers: peak search, fitting, FWHM and the energy/channel calibration.
    /// </summary>
    public class Utils
    {
        //
        // Find the maximum channel containing a value in
        // the range passed..
        //
        // Returns the channel of the maximum value, or -1 on error.
        //
        public static int MaximumValueChannel(int nStart, int nStop, float[] yData)
        {
            try
            {
                nStart = Math.Max(0, nStart);
                // nStop is exclusive. An all-negative or empty range returns 0, not -1.
                nStop = Math.Min(nStop, yData.Length);   // Protect against length error

                int id = 0;
                float yHeight = -1f;

                for (int i = nStart; i < nStop; i++)
                {
                    if (yData[i] > yHeight)
                    {
                        yHeight = yData[i];
                        id = i;
                    }
                }

                return id;

            }
            catch (Exception ex)
            {
                return -1;
            }
        }



        public static float MaximumValue(ST_DATA stData, float energy, float window)
        {
            double dEfwhm = FWHMe(stData, energy);
            int chStart = (int)Math.Max(0, EnergyToChannel(stData, energy - window * dEfwhm));
            int chEnd = (int)Math.Min(stData.nChannels - 1, EnergyToChannel(stData, energy + window * dEfwhm));

            int id = MaximumValueChannel(chStart, chEnd, stData.specData);
            // Channel 0 is treated as "no peak" and returns 0 as well.
            if (id > 0)
            {
                return stData.specData[id];
            }
            else
                return 0f;
        }



        //
        // Gauss peak fit in the range requested. The peak area will
        // have to be obtained by the caller's call to Area Fit().
        //

        public static void GaussFit(int nStart, int nEnd, float[] yData, float[] yFit, out float xZero, out float fFWHM, out float fArea, double[] abc)
        {
            QuadFit(true, nStart, nEnd, yData, yFit, out xZero, out fFWHM, out fArea, abc);
        }



        /// <summary>
        /// Least-squares fit of a quadratic to the points above half maximum around the peak. In
        /// Gaussian mode the quadratic is fitted to ln y, which makes the peak a Gaussian. On
        /// failure or with fewer than 3 points, the outputs stay at -1.
        /// </summary>
        internal static void QuadFit(bool bGaussian, int nStart, int nEnd, float[] yData, float[] yFit, out float fCentroid, out float fFWHM, out float fArea, double[] abc)
        {
            //
            // bGaussian = true for a Gausian peak of the form Y = e ^ ( A + Bx + Cx^2 )
            //
            int nPts = 0;
            int Xmax = -1;
            int Xstart = nStart;
            int Xend = nEnd;
            double xArg, fFW;
            double x2 = 0.0;
            double x3 = 0.0;
            double x4 = 0.0;
            double x5 = 0.0;
            double lnyi = 0.0;
            double xyi = 0.0;
            double xyi2 = 0.0;
            double xyi3 = 0.0;
            double Ymax = -1.0;
            double Yfit = -1.0;
            double D1, D2, D3, D4, D5, D6;
            double B, C;
            bool bTest = false;


            fFWHM = -1f;
            fCentroid = -1f;
            fArea = -1f;


            if (nEnd - nStart + 1 < 3)
            {
            }

            else
            {
                try
                {

                    for (int i = nStart; i <= nEnd; i++)
                    {
                        if (yData[i] > Ymax)
                        {
                            Ymax = yData[i];
                            Xmax = i;
                        }
                    }

                    Xstart = Xmax;
                    while (Xstart > nStart && yData[Xstart] > Ymax / 2)
                        Xstart--;

                    Xend = Xmax;
                    while (Xend < nEnd && yData[Xend] > Ymax / 2)
                        Xend++;



                    for (int i = Xstart; i <= Xend; i++)
                    {
                        xArg = System.Convert.ToDouble(i);
                        if (bGaussian)
                            if (yData[i] <= 0)
                                lnyi = 0.0;
                            else
                                lnyi = Math.Log((double)yData[i]);
                        else
                            lnyi = yData[i];

                        // Despite their names, x2..x5 accumulate sums of x, x^2, x^3 and x^4.
                        x2 = x2 + xArg;
                        x3 = x3 + xArg * xArg;
                        x4 = x4 + Math.Pow(xArg, 3);
                        x5 = x5 + Math.Pow(xArg, 4);
                        xyi = xyi + lnyi;
                        xyi2 = xyi2 + xArg * lnyi;
                        xyi3 = xyi3 + xArg * xArg * lnyi;
                        nPts++;
                    }

                    double dnPts = System.Convert.ToDouble(nPts);

                    //         
                    // A = [nPts nX1  nX1.^2; nX1 nX2  nX2.^2; nX1.^2  nX2.^2  nX2.^3]
                    // B = [nLnY1; nLnY2; nLnY2.*nX2];
                    //
                    // AC=B     X = Inv(A)*B
                    //

                    D1 = dnPts * x3 - x2 * x2;   // D1 = D(A)
                    D2 = dnPts * x4 - x2 * x3;
                    D3 = dnPts * xyi2 - x2 * xyi;
                    D4 = dnPts * x5 - x3 * x3;   // D4 = D(A1)
                    D5 = dnPts * xyi3 - x3 * xyi;
                    D6 = D1 * D4 - D2 * D2;   // D6 = D(A2)

                    abc[1] = C = (D3 * D4 - D2 * D5) / D6;
                    B = C;   // Save before reuse
                    abc[2] = C = (D1 * D5 - D3 * D2) / D6;
                    double C1 = C;
                    abc[0] = C = (xyi - B * x2 - C1 * x3) / dnPts;
                    double C0 = C;

                    if (bTest)
                    {
                        Console.WriteLine("QuadFit-I- " + nPts.ToString() + " - point quadratic fit  Y = A + B*x + C*x^2 ");
                        Console.WriteLine("A= " + C0.ToString() + "  B= " + B.ToString() + "  C= " + C1.ToString());
                        Console.WriteLine(string.Empty);
                    }

                    // The vertex of the parabola is at -B/(2C). C must be negative for a peak.
                    fCentroid = System.Convert.ToSingle(-B / (2.0 * C1));
                    Yfit = C0 + B * fCentroid + C1 * fCentroid * fCentroid;

                    if (bGaussian)
                    {
                        Yfit = Math.Exp(Yfit);
                        for (int i = nStart; i <= nEnd; i++)
                            yFit[i] = System.Convert.ToSingle((Math.Exp(C0 + B * System.Convert.ToDouble(i) + C1 * System.Convert.ToDouble(i * i))));

                        fFWHM = FWxM(Xstart, Xend, yFit, 2);
                        // The Gaussian area is height * FWHM * sqrt(pi/(4 ln2)). For example, a
                        // height of 100 and an FWHM of 3 channels gives about 319.
                        fArea = System.Convert.ToSingle(Yfit * 1.0645 * fFWHM);   // sqrt ( pi /(4ln2) ) * fwhm
                    }


                    else     // Area = Sigma(Yfit)
                    {
                        // In the non-Gaussian branch, the FWHM is left at -1 when C and the
                        // fitted height do not give a positive squared width.
                        fFW = -2.0 * Yfit / C1;           // half max where C*(x-x0)^2 = -Yfit/2, so FWHM^2 = -2*Yfit/C
                        if (fFW > 0)
                            fFWHM = System.Convert.ToSingle(Math.Sqrt(fFW));  // FWHM of the fitted parabola
                        fArea = 0.0f;
                        for (int i = nStart; i <= nEnd; i++)
                        {
                            yFit[i] = System.Convert.ToSingle((C0 + B * System.Convert.ToDouble(i) + C1 * System.Convert.ToDouble(i * i)));
                            fArea += yFit[i];
                        }
                    }
                }
                catch (Exception ex)
                {
                }

                if (bTest)
                {
                    Console.WriteLine("QuadFit-I-");
                    Console.WriteLine("Xmax " + Xmax.ToString("0.0") + "   fCentroid " + fCentroid.ToString("0.0"));
                    Console.WriteLine("Ymax " + Ymax.ToString("0.0") + "   Yfit " + Yfit.ToString("0.0"));
                    Console.WriteLine("Peak Area " + fArea.ToString("0.0"));
                    Console.WriteLine(string.Empty);
                }
            }
        }



        //
        //  Calculate the FWHM in energy, given the specData struct
        //
        public static double FWHMe(ST_DATA stData, double energy)
        {
            if (energy > 0.0)
            {
                // Type 0 gives the FWHM in energy, as a + b*sqrt(E) + c*E. The other type is
                // evaluated in channels and converted to energy through the gain.
                if (stData.lFWtype == 0)
                {
                    return stData.fFWZero + stData.fFWSlope * Math.Sqrt(energy) + stData.fFWQuad * energy;
                }
                else    // Transfer SP200 type 1 detector FWHM equation
                {
                    var nChannel = (float)EnergyToChannel(stData, energy);
                    var fPower = stData.fFWPower;
                    var fChanFWHM = stData.fFWZero + stData.fFWSlope * (float)Math.Pow(nChannel, fPower) + stData.fFWQuad * (float)Math.Pow(nChannel, 2f * fPower) + stData.fFWCubic * (float)Math.Pow(nChannel, 3f * fPower);

                    return fChanFWHM * stData.fEGain;
                }
            }
            else
            {
                // Energies of 0 or below return a width of 1.0, not an error.
                return 1.0;
            }
        }

        private static float Efwhm(ST_DATA stData, int iChan)
        {

            double dEnergy = ChannelToEnergy(stData, iChan);
            double dEfwhm = FWHMe(stData, dEnergy);
            if (dEfwhm <= 0.0)
            {
                return 1f;
            }
            else
            {
                return System.Convert.ToSingle(dEfwhm);
            }

        }

        internal static float Cfwhm(ST_DATA stData, int iChan)
        {
            return Efwhm(stData, iChan) / stData.fEGain;
        }



        //
        //  Calculate the Full Width at 1/n Max for the specified matrix
        //
        //  Now only doing it for the HalfMax (X = 2.0)
        //
        internal static float FWxM(int nStart, int nEnd, float[] yData, int nX)
        {
            int xMax, xL, xR;
            float fHalfMax, d;
            float xLc = 0f;
            float xRc = 0f;



            //  Find Maximum Value, then search for the half-max.
            //  Indent left and right (xL & xR) until yData(xL or xR) > yHalfMax
            //  assuming data points are always increasing toward peak

            xMax = MaximumValueChannel(nStart, nEnd, yData);

            xL = xR = xMax;
            fHalfMax = yData[xMax] / System.Convert.ToSingle(nX);

            while (yData[xL] > fHalfMax && xL > nStart && yData[xL] > yData[xL - 1])
                xL -= 1;

            while (yData[xR] > fHalfMax && xR < nEnd && yData[xR] > yData[xR + 1])
                xR += 1;


            //  Indent crudely now, fix with interpolation
            //  Simple linear-fit interpolation to find channel location
            //  of intercept below specified peak height

            if (yData[xL] < fHalfMax)              // Find crude error from y = mx + b
            {
                d = yData[xL + 1] - yData[xL];
                xLc = (fHalfMax - yData[xL]) / d;
            }


            // Simple linear-fit interpolation to find channel location
            // of intercept above specified peak height

            if (yData[xR] < fHalfMax)              // Find crude error from y = mx + b
            {
                d = yData[xR - 1] - yData[xR];
                xRc = (fHalfMax - yData[xR]) / d;
            }

            return (xR - xRc) - (xL + xLc);
        }




        //
        //       Convert between channel and nominal energy
        //

        public static float ChannelToEnergy(ST_DATA stData, float channel)
        {
            return stData.fEZero + stData.fEGain * channel + stData.fEQuad * channel * channel;
        }



        /// <summary>
        /// Transform an energy value of an MCA intensity peak to
        /// a channel number.
        /// 
        /// For a quadratic energy fit E = A + B * C + D * C ^ 2
        /// Solve for the roots of:
        /// D * C ^ 2 + B * C + (A - E) = 0
        /// according to:
        /// C = (-B +/- (B^2 - 4*D*(A-E))^1/2)/(2*D)
        /// 
        /// </summary>

        public static double EnergyToChannel(ST_DATA stData, double energy)
        {
            int nChan = stData.nChannels;
            double a = stData.fEZero;
            double b = stData.fEGain;
            double d = stData.fEQuad;
            double dChan = 0.0;


            if (d == 0.0)
            {
                // Linear calibration. The cast to float drops the precision of the double.
                return (float)((energy - a) / b);
            }


            // A negative discriminant gives NaN. NaN fails every range test, so the linear
            // fallback is used.
            double rad = Math.Sqrt(Math.Pow(b, 2.0) - 4.0 * d * (a - energy));
            double dChan1 = ((-1.0 * b) + rad) / (2.0 * d);
            double dChan2 = ((-1.0 * b) - rad) / (2.0 * d);



            if (dChan1 >= 0.0 && dChan1 < nChan && (dChan2 < 0.0 || dChan2 >= nChan))
            {
                dChan = dChan1;
            }
            else if (dChan2 >= 0.0 && dChan2 < nChan && (dChan1 < 0.0 || dChan1 >= nChan))
            {
                dChan = dChan2;
            }
            else if (dChan1 >= 0.0 && dChan1 < nChan && dChan2 >= 0.0 && dChan2 < nChan)
            {     // Both are within range, take the one nearest the linear estimate

                double dChan0 = (energy - a) / b;
                double del1 = Math.Abs(dChan0 - dChan1);
                double del2 = Math.Abs(dChan0 - dChan2);
                if (del1 < del2)
                {
                    dChan = dChan1;
                }
                else
                {
                    dChan = dChan2;
                }
            }
            else
            {

                if (b > 0.0)
                {
                    dChan = (energy - a) / b;
                }
                else
                {
                    return 1.0;
                }
            }

            return dChan;
        }




        //
        //  Copy string to byte array
        //
        //  Returns: the byte count of array filled
        //

        public static byte StringToByteArray(string inpString, ref byte[] byteArray)
        {
            try
            {
                int n = Math.Min(inpString.Length, byteArray.Length);
                int bytesReturned = System.Text.Encoding.ASCII.GetBytes(inpString, 0, n, byteArray, 0);

                // The count returned is the number of characters copied. Convert.ToByte throws for
                // counts over 255, and that error is caught and returned as 0.
                return System.Convert.ToByte(n);
            }
            catch (Exception ex)
            {
                Err.HandleException("Utils.StringToByteArray", ex);
                return 0;      // Error indicator
            }
        }



        //
        //  Convert a byte array to string
        //
        //
        public static string ByteArrayToString(byte[] byteArray, int nBytes)
        {
            string value = null;

            try
            {
                value = System.Text.Encoding.ASCII.GetString(byteArray, 0, nBytes);
            }

            catch (ArgumentNullException e)
            {
                Console.WriteLine("Binary data array is null.");
                return "";
            }

            catch (Exception ex)
            {
                Err.HandleException("Utils.ByteArrayToString", ex);
                return "";
            }

            return value;
        }



        public static short BCDtoBin(byte bArg)
        {
            // Packed BCD: the high nibble is tens and the low nibble is units. For example, 0x42
            // gives 42.
            return (short)((bArg & 0x0F) + (((bArg & 0xF0) / 0x10) * 10));
        }
    }

}  // namespace MCAIOx
