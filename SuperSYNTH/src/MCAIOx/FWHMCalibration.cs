/*
 * Holds one FWHM calibration as text lists of energies and widths, and turns them into three fit
 * coefficients. MakeCoefficients reads paired entries from Energies and FWHMs through
 * ANSI_N42_IO.SGetEnt, using the square root of each energy as x. It passes the points to
 * POLYFIT.FIT and stores the first three coefficients in Zero, Slope and Quad.
 */
namespace MCAIOx {
using System;

// ========================
// FWHM Calibration Data
// ========================
    public class FWHMCalibration {
        public string ID;
        public string Energies;
        public string FWHMs;
        public int Type;
        public string Equation;

        public double Zero;
        public double Slope;
        public double Quad;

        public void MakeCoefficients() {
            int i = 0;
            int Nc = 3;
            int Iex = 0;
            double[] xd = new double[100];
            double[] yd = new double[100];
            double[] zd = new double[100];
            double[] coefs = new double[Nc + 1];
            double RMS = 0;
          
            string e = Energies;
            string f = FWHMs;
            // Loops until SGetEnt has consumed the energy string, reading one FWHMs entry per
            // energy.
            while (e.Length > 0) {
                xd[i] = Math.Sqrt(Convert.ToDouble(ANSI_N42_IO.SGetEnt(ref e)));
                yd[i] = Convert.ToDouble(ANSI_N42_IO.SGetEnt(ref f));
                // The third array is set to 1 for every point.
                zd[i] = 1;
                i++;
            }

            Type = 0;
            Equation = "FW_Energy = C0 + C1*Sqrt(E) + C2*E";
            POLYFIT.FIT(xd, yd, zd, i, Nc, Iex, coefs, out RMS);
            Zero = coefs[0];
            Slope = coefs[1];
            Quad = coefs[2];
        }
    }

}
