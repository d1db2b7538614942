/*
 * Reads and writes spectra in a text format made of "$TAG:" lines, each followed by its data
 * lines, and gives a pulse height ratio that depends on gamma energy. Read fills one slot of the
 * shared Spectrum_IO.st_DataArray, chosen by the spectrum type. A primary read rebuilds the whole
 * array, a background read renews only its own slot, and a reference read writes into its slot as
 * it is. Write emits one ST_DATA with its tags in a fixed order that Read maps back to the same
 * fields. When the FWHM type is not 0, Write first refits the FWHM coefficients over the standard
 * energies up to 3000 keV.
 */
using System;
using System.IO;
using System.Text;

namespace MCAIOx
{
    public class NonLinearity
    {
        /// <summary>
        /// Case does not matter. Any type containing "GE-" gets a flat ratio of 1, and every other
        /// type, including one that names neither detector, gets the NaI curve.
        /// </summary>
        public static double PulseHeightRatio(double gammaEnergy, string detectorType)
        {
            if (detectorType.ToUpper().Contains("GE-"))
            {
                return 1.0;
            }
            else if (detectorType.ToUpper().Contains("NAI"))
            {
                return NaIPulseHeightRatio(gammaEnergy);
            }
            else
            {
                return NaIPulseHeightRatio(gammaEnergy);
            }
        }

        /// <summary>
        /// A bump over a floor of 0.9414 that peaks at 1.2202 at energy 10, where the log term is
        /// 0. The bump is wider above 10 than below. Example: at 100, ln(10)^2 = 5.302, divided by
        /// 10.61 gives 0.4997, exp(-0.4997) = 0.6067, times 0.2788 is 0.1691, so the ratio is
        /// 1.1105. At or below 1 the ratio stays 1.
        /// </summary>
        public static double NaIPulseHeightRatio(double gammaEnergy)
        {
            double ratio = 1.0;

            if (gammaEnergy > 10)
            {
                ratio = 0.9414 + 0.2788 * Math.Exp(-1 * Math.Pow(Math.Log(gammaEnergy / 10), 2) / 10.61);
            }
            else if (gammaEnergy > 1)
            {
                ratio = 0.9414 + 0.2788 * Math.Exp(-1 * Math.Pow(Math.Log(gammaEnergy / 10), 2) / 5.1946);
            }
            return ratio;
        }
    }
    internal static class SPE_IO
    {
        static string newLine = Environment.NewLine;
        //-------------------------------------------------------
        internal static bool Read(string fileName, Spectrum_IO.SpectrumType spectrumType, out string message)
        {
            // Slot that this read fills. It stays 0 for a primary spectrum and for any type the
            // branches below do not name.
            int idx = 0;

            try
            {
                if (spectrumType == Spectrum_IO.SpectrumType.spectrum)
                {
                    // A primary read throws away every earlier slot, background and reference
                    // included, and makes nPrimarySpectra + 2 = 3 fresh entries.
                    Spectrum_IO.nPrimarySpectra = 1;
                    Spectrum_IO.st_DataArray = new ST_DATA[Spectrum_IO.nPrimarySpectra + 2];
                    for (int i = 0; i < Spectrum_IO.nPrimarySpectra + 2; i++)
                        Spectrum_IO.st_DataArray[i] = new ST_DATA();
                }
                else if (spectrumType == Spectrum_IO.SpectrumType.background)
                {
                    // A background read starts from a fresh slot, so nothing of an earlier
                    // background stays.
                    idx = Spectrum_IO.BackgroundSpectrumIndex;
                    Spectrum_IO.st_DataArray[idx] = new ST_DATA();
                }
                else if (spectrumType == Spectrum_IO.SpectrumType.reference)
                    idx = Spectrum_IO.ReferenceSpectrumIndex;

                // A reference slot is not reset first, so its earlier values stay unless the file
                // carries their tags.
                using (StreamReader sr = new StreamReader(fileName))
                {

                    string Token;
                    // Number of FWHM coefficients named by a $FWHM_CAL section.
                    int FWvariables=0;

                    while (!sr.EndOfStream)
                    {
                        // Each line is trimmed and compared whole against the tags. A line that
                        // matches no tag, such as "$DATA_TYPE:" and its "PHA" line, is passed over
                        // one line at a time.
                        Token = sr.ReadLine().Trim();

                        if (Token == null)
                            break;


                        // The first non-empty $SPEC_ID text becomes the title, and any later one
                        // goes to szSampleDesc1.
                        if (Token == "$SPEC_ID:")	//Produced by my Ge program - contains title string for the spectrum 
                        {
                            if (Spectrum_IO.st_DataArray[idx].szSampleTitle.Trim().Length == 0)
                            {
                                Spectrum_IO.st_DataArray[idx].szSampleTitle = sr.ReadLine().Trim();
                            }
                            else
                            {
                                Spectrum_IO.st_DataArray[idx].szSampleDesc1 = sr.ReadLine().Trim();
                            }
                        }
                        // The first $SAMPLE_DESCRIPTION text becomes the sample ident. A later one
                        // overwrites szSampleDesc1, so the last of these tags and $SPEC_ID wins
                        // there.
                        if (Token == "$SAMPLE_DESCRIPTION:")	//Produced by my Ge program - contains sample ID
                        {
                            if (Spectrum_IO.st_DataArray[idx].szSampleIdent.Trim().Length == 0)
                            {
                                Spectrum_IO.st_DataArray[idx].szSampleIdent = sr.ReadLine().Trim();
                            }
                            else
                            {
                                Spectrum_IO.st_DataArray[idx].szSampleDesc1 = sr.ReadLine().Trim();
                            }
                        }
                        else if (Token == "$SPEC_REM:")		//Entered by my Ge program - contains comments string for the spectrum 
                        {
                            // The title is used only while still empty. Because Write puts
                            // $SPEC_ID first and $SPEC_REM last, a saved file gives its remark
                            // back as the detector description; but when the saved title is blank,
                            // the remark becomes the title instead.
                            if (Spectrum_IO.st_DataArray[idx].szSampleTitle.Trim().Length == 0)
                            {
                                Spectrum_IO.st_DataArray[idx].szSampleTitle = sr.ReadLine().Trim();
                            }
                            else
                            {
                                Spectrum_IO.st_DataArray[idx].szDetectorDesc = sr.ReadLine().Trim();
                            }
                        }
                        else if (Token == "$DATE_MEA:")		//acquisition start date/time 
                        {
                            Spectrum_IO.st_DataArray[idx].stAcqStartTime = Spectrum_IO.StringToDate(sr.ReadLine().Trim());
                        }
                        else if (Token == "$MEAS_TIM:")		//live time, real time  
                        {
                            string zacks = sr.ReadLine();
                            // One line holding live time, then real time, in the order Write emits
                            // them.
                            string[] fields = Spectrum_IO.ParseDelimitedString(zacks, 2, false);
                            Spectrum_IO.st_DataArray[idx].fLiveTime = Convert.ToSingle(fields[0]);
                            Spectrum_IO.st_DataArray[idx].fRealTime = Convert.ToSingle(fields[1]);

                        }
                        else if (Token == "$DATA:")		//Channel data
                        {
                            string zacks = sr.ReadLine();
                            string[] fields = Spectrum_IO.ParseDelimitedString(zacks, 2, false);

                            // The header gives the first and last channel, both included, and one
                            // count follows on each line. For example, "0 4095" reads 4096 lines
                            // and leaves nChannels at 4096. A channel at or past
                            // ST_DATA.MaxChannels throws, and the read then fails.
                            for (int i = Convert.ToInt32(fields[0]); i <= Convert.ToInt32(fields[1]); i++)
                            {
                                Spectrum_IO.st_DataArray[idx].specData[i] = Convert.ToSingle(sr.ReadLine());
                                Spectrum_IO.st_DataArray[idx].nChannels = i + 1;

                            }
                        }
                        //Old format - energy offset and gain
                        else if (Token == "$ENER_FIT:")
                        {
                            string zacks = sr.ReadLine();
                            string[] fields = Spectrum_IO.ParseDelimitedString(zacks, 2, false);

                            // Offset and gain only; fEQuad keeps its earlier value.
                            Spectrum_IO.st_DataArray[idx].fEZero = Convert.ToSingle(fields[0]);
                            Spectrum_IO.st_DataArray[idx].fEGain = Convert.ToSingle(fields[1]);

                        }
                        else if (Token == "$MCA_CAL:")
                        {
                            // A coefficient count line comes first. Coefficients past the third
                            // are read but not kept.
                            int CoefCnt = Convert.ToInt32(sr.ReadLine());
                            string zacks = sr.ReadLine();
                            string[] fields = Spectrum_IO.ParseDelimitedString(zacks, CoefCnt, false);

                            if (CoefCnt > 0)
                                Spectrum_IO.st_DataArray[idx].fEZero = Convert.ToSingle(fields[0]);
                            if (CoefCnt > 1)
                                Spectrum_IO.st_DataArray[idx].fEGain = Convert.ToSingle(fields[1]);
                            if (CoefCnt > 2)
                                Spectrum_IO.st_DataArray[idx].fEQuad = Convert.ToSingle(fields[2]);
                        }
                        else if (Token == "$MCA_CAL_DATA:")		//FWHM points if available - added by my Ge program
                        {
                            // Centroid and energy pairs, which set the point count. More than
                            // ST_DATA.MaxPoints pairs throw, and the read fails.
                            int dataCnt = Convert.ToInt32(sr.ReadLine());
                            Spectrum_IO.st_DataArray[idx].nFWpts = dataCnt;
                            for (int i = 0; i < dataCnt; i++)
                            {
                                string zacks = sr.ReadLine();
                                string[] fields = Spectrum_IO.ParseDelimitedString(zacks, 2, false);
                                Spectrum_IO.st_DataArray[idx].fCentroid[i] = Convert.ToSingle(fields[0]);
                                Spectrum_IO.st_DataArray[idx].fEnergy[i] = Convert.ToSingle(fields[1]);
                            }
                        }
                        else if (Token == "$FWHM_CAL:")	//Don't EVER overwrite the array...could interfere with old-style FWHM input
                        {
                            // Same layout as $MCA_CAL, applied to the FWHM polynomial
                            // coefficients.
                            FWvariables = Convert.ToInt32(sr.ReadLine());
                            string zacks = sr.ReadLine();
                            string[] fields = Spectrum_IO.ParseDelimitedString(zacks, FWvariables, false);
                            if (FWvariables > 0)
                                Spectrum_IO.st_DataArray[idx].fFWZero = Convert.ToSingle(fields[0]);
                            if (FWvariables > 1)
                                Spectrum_IO.st_DataArray[idx].fFWSlope = Convert.ToSingle(fields[1]);
                            if (FWvariables > 2)
                                Spectrum_IO.st_DataArray[idx].fFWQuad = Convert.ToSingle(fields[2]);

                        }
                        else if (Token == "$FWHM_CAL_DATA:")
                        {
                            int calPairs = Convert.ToInt32(sr.ReadLine());
                            // The point count is only lowered, never raised. With 5 centroid pairs
                            // followed by 8 FWHM pairs, nFWpts stays 5; with 8 followed by 5, it
                            // becomes 5. The energies here overwrite those read from
                            // $MCA_CAL_DATA.
                            if (Spectrum_IO.st_DataArray[idx].nFWpts > calPairs)
                                Spectrum_IO.st_DataArray[idx].nFWpts = calPairs;
                            for (int i= 0; i < calPairs; i++)
                            {
                                string zacks = sr.ReadLine();
                                string[] fields = Spectrum_IO.ParseDelimitedString(zacks, 2, false);
 
                                Spectrum_IO.st_DataArray[idx].fEnergy[i] = Convert.ToSingle(fields[0]);
                                Spectrum_IO.st_DataArray[idx].fFWHMc[i] = Convert.ToSingle(fields[1]);
                            }

                        }
                        //Channel and energy pairs of the calibration peaks
                        else if (Token == "$ENER_DATA:")
                        {
                            // The count is set here, and each point's FWHM is cleared to 0.
                            Spectrum_IO.st_DataArray[idx].nFWpts = Convert.ToInt32(sr.ReadLine());
                            for (int i=0; i<Spectrum_IO.st_DataArray[idx].nFWpts; i++)
                            {
                                string zacks = sr.ReadLine();
                                string[] fields = Spectrum_IO.ParseDelimitedString(zacks, 2, false);
                                
                                Spectrum_IO.st_DataArray[idx].fCentroid[i] = Convert.ToSingle(fields[0]);
                                Spectrum_IO.st_DataArray[idx].fEnergy[i] = Convert.ToSingle(fields[1]);
                                Spectrum_IO.st_DataArray[idx].fFWHMc[i] = 0.0F;
                            }
                        }
                        else if (Token == "$EFF_CAL_DATA:")
                        {
                            int numPairs = Convert.ToInt32(sr.ReadLine());
                            // Energy and efficiency pairs; the count becomes nEffprs.
                            Spectrum_IO.st_DataArray[idx].nEffprs = numPairs;
                            for (int i = 0; i < numPairs; i++)
                            {
                                string zacks = sr.ReadLine();
                                string[] fields = Spectrum_IO.ParseDelimitedString(zacks, 2, false);
                                Spectrum_IO.st_DataArray[idx].fEffEnergy[i] = Convert.ToSingle(fields[0]);
                                Spectrum_IO.st_DataArray[idx].fEfficiency[i] = Convert.ToSingle(fields[1]);
                            }

                        }
                        else if (Token == "$ROI:")					//regions of interest...not in ORTEC SPE files
                        {
                            // Only the first two integers of each line are kept, as the start and
                            // end channels of one region.
                            int lines = Convert.ToInt32(sr.ReadLine());
                            Spectrum_IO.st_DataArray[idx].nRoIs = lines;
                            for (int i = 0; i < lines; i++)
                            {
                                //This is a strange bunch of strings - can have 1, 2 or 3 but we just want to use the first 2
                                string zacks = sr.ReadLine();
                                string[] fields = Spectrum_IO.ParseDelimitedString(zacks, 2, false);
                                Spectrum_IO.st_DataArray[idx].RoIstart[i] = Convert.ToInt32(fields[0]);
                                Spectrum_IO.st_DataArray[idx].RoIend[i] = Convert.ToInt32(fields[1]);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing file, a bad number or too many entries, is
                // reported and returns false. The slot may be left partly filled, and after a
                // primary read the earlier slots are already gone.
                Err.HandleException("SPE_IO Read", ex);
                message = ex.Message;
                return false;
            }
            message = string.Empty;
            // A missing or non-positive gain gets a linear calibration that spans 3000 keV across
            // the channels read. For example, 1024 channels give a gain of 2.9297 keV per channel.
            // The read still succeeds, and the warning comes back in message.
            if (Spectrum_IO.st_DataArray[idx].fEGain <= 0.0F)
            {
                Spectrum_IO.st_DataArray[idx].fEZero = 0.0F;
                Spectrum_IO.st_DataArray[idx].fEGain = (float)(3000.0F / Spectrum_IO.st_DataArray[idx].nChannels);
                Spectrum_IO.st_DataArray[idx].fEQuad = 0.0F;
                message = "WARNING: NO CALIBRATION FOUND IN FILE!" + newLine +  newLine + "Setting calibration range to 3000 keV";
            }

            return true;
        }
        //--------------------------------------------------------------
        public static bool Write(string fileName, ref ST_DATA st_Data)
        {

            try
            {
                using (StreamWriter sw = new StreamWriter(fileName))
                {
                    sw.WriteLine("$SPEC_ID:");				//string
                    sw.WriteLine(st_Data.szSampleTitle);
                    sw.WriteLine("$MEAS_TIM:");					//secs
                    string zacks = st_Data.fLiveTime.ToString() + " " + st_Data.fRealTime.ToString();
                    sw.WriteLine(zacks);
                    sw.WriteLine("$DATE_MEA:");					//string								
                    sw.WriteLine(Spectrum_IO.DateToString(st_Data.stAcqStartTime));
                    sw.WriteLine("$DATA:");
                    // The range written is 0 to nChannels - 1, which Read's loop takes as
                    // inclusive, so the channel count survives a round trip.
                    int ub = Convert.ToInt32(st_Data.nChannels - 1);
                    sw.WriteLine("0 " + ub.ToString());

                    for (int i = 0; i < st_Data.nChannels; i++)
                    {
                        sw.WriteLine(st_Data.specData[i].ToString().PadLeft(8));
                    }

                    sw.WriteLine("$SAMPLE_DESCRIPTION:");			//string
                    sw.WriteLine(st_Data.szSampleIdent);
                    sw.WriteLine("$DATA_TYPE:");
                    sw.WriteLine("PHA");

                    sw.WriteLine("$MCA_CAL:");
                    // Three coefficients are always written, so Read restores offset, gain and
                    // quadratic term alike.
                    sw.WriteLine("3");
                    zacks = st_Data.fEZero.ToString() + " " + st_Data.fEGain.ToString() + " " + st_Data.fEQuad.ToString();
                    sw.WriteLine(zacks);
                    if (st_Data.nFWpts > 0)
                    {
                        sw.WriteLine("$MCA_CAL_DATA:");
                        sw.WriteLine(st_Data.nFWpts.ToString());
                        for (int i = 0; i < st_Data.nFWpts; i++)
                        {
                            sw.WriteLine(st_Data.fCentroid[i].ToString() + "  " + st_Data.fEnergy[i].ToString());
                        }
                    }

                    // FWHM type 0 writes the stored coefficients unchanged.
                    if (st_Data.lFWtype == 0)
                    {
                        //Write out old-style FWHM data (final value of $FWHM_CAL section in the (m).spe file)
                        sw.WriteLine("$FWHM_CAL:");
                        sw.WriteLine("3");
                        zacks = st_Data.fFWZero.ToString() + " " + st_Data.fFWSlope.ToString() + " " + st_Data.fFWQuad.ToString();
                        sw.WriteLine(zacks);
                    }
                    else
                    {
                        //Fit out new style FWHM calibration to get values up to 3 MeV
                        StandardEnergies stdEnergies = new StandardEnergies();  //get the standard energy array
                        int N = stdEnergies.Energy.Length;  //get number of standard energies
                        int  Npts = 0;
                        int M = 3;  //get number of terms in FWHM calibration
                        int ntrms = 0;
                        double[] xx = new double[N];
                        double[] yy = new double[N];
                        double[] sig = new double[N];
                        double[] coef = new double[M];
                        double x = 0;
                        double maxEnergy = 3000;

                        // The stored FWHM polynomial is evaluated at the channel of each standard
                        // energy up to 3000 keV and scaled by the gain. Each value is paired with
                        // the square root of its energy, with equal weights. With the current
                        // table that is 19 energies, 40 through 3000, and the loop stops at 4000.
                        for (int i = 0; i < N; i++)
                        {
                            double energy = stdEnergies.Energy[i];
                            double channel = Utils.EnergyToChannel(st_Data, energy);
                            if (energy > maxEnergy)
                                break;
                            xx[i] = Math.Sqrt(energy);
                            yy[i] = st_Data.fFWZero + (st_Data.fFWSlope * channel) + (st_Data.fFWQuad * Math.Pow(channel, 2.0));
                            yy[i] = yy[i] * st_Data.fEGain;
                            sig[i] = 1;
                            Npts = i + 1;
                        }
                        // A three-term POLYFIT fit over those Npts points; the three coef values
                        // become the written $FWHM_CAL.
                        POLYFIT.FIT(xx, yy, sig, Npts, M, ntrms, coef, out x);

                        sw.WriteLine("$FWHM_CAL:");
                        //Write out new-style FWHM data (final value of $FWHM_CAL section in the (m).spe file)
                        sw.WriteLine("3");
                        zacks = coef[0].ToString() + " " + coef[1].ToString() + " " + coef[2].ToString();
                        sw.WriteLine(zacks);
                   }

                    //Let's add the calibrated peaks - not normally present in ORTEC files
                    if (st_Data.nFWpts > 0)
                    {
                        //Write out FWHMs at the calibration peaks so spectral analysis can
                        //generate a valid FWHM calibration for the simulated detector
                        sw.WriteLine("$FWHM_CAL_DATA:");
                        // Energy and FWHM pairs with the same count as $MCA_CAL_DATA, so Read's
                        // lowering of nFWpts keeps the count it read.
                        sw.WriteLine(st_Data.nFWpts.ToString());
                        for (int i = 0; i < st_Data.nFWpts; i++)
                        {
                            sw.WriteLine(st_Data.fEnergy[i].ToString() + "  " + st_Data.fFWHMc[i].ToString());
                        }
                    }

                    // Efficiency pairs and regions are written only when present, and Read leaves
                    // their counts unchanged when the tags are absent.
                    if (st_Data.nEffprs > 0)
                    {
                        sw.WriteLine("$EFF_CAL_DATA:");
                        sw.WriteLine(st_Data.nEffprs.ToString());
                        for (int i = 0; i < st_Data.nEffprs; i++)
                        {
                            sw.WriteLine(st_Data.fEffEnergy[i].ToString() + "  " + st_Data.fEfficiency[i].ToString());
                        }
                    }
                    if (st_Data.nRoIs > 0)
                    {
                        sw.WriteLine("$ROI:");
                        sw.WriteLine(st_Data.nRoIs.ToString());
                        for (int i = 0; i < st_Data.nRoIs; i++)
                        {
                            sw.WriteLine(st_Data.RoIstart[i].ToString() + " " + st_Data.RoIend[i].ToString());
                        }
                    }
                    // Written last so that Read, having already set the title from $SPEC_ID,
                    // stores this as the detector description.
                    sw.WriteLine("$SPEC_REM:");
                    sw.WriteLine(st_Data.szDetectorDesc);
                }
            }
            catch (Exception ex)
            {
                // The file may be left partly written.
                Err.HandleException("SPE_IO Write", ex);
                return false;
            }
            return true;
        }
    }
}
