/*
 * Reads and writes one spectrum in a binary layout made of a fixed header, one 32-bit count per
 * channel, and a trailer holding energy and peak-width calibration plus detector and sample text.
 * Read fills one slot of the shared Spectrum_IO.st_DataArray, chosen by the spectrum type.
 * ParseAdcamDate turns the header's packed time and date text into the C_Time on that slot. Write
 * does the inverse from one ST_DATA. When the width calibration is not of type 1, Write refits
 * zero, slope and quadratic width terms through POLYFIT before writing the trailer. Both methods
 * report failure by returning false, and Read also hands back a message.
 */
namespace MCAIOx
{
    using System;
    using System.IO;
    using System.Windows.Forms;

    internal static class ADCAM_IO
    {
        private static string newLine = Environment.NewLine;
        
        /// <summary>
        /// Returns true once the header and channel data are read, even if the trailer is missing
        /// or unreadable; in that case default calibrations are stored. On success, message stays
        /// empty unless a calibration warning is set. On failure it holds the exception text.
        /// </summary>
        internal static bool Read(string fileName, Spectrum_IO.spectrumType spectrumType, out string message)
        {
            message = string.Empty;
            ADCAM_HEADER aH = new ADCAM_HEADER();
            ADCAM_TRAILER aT = new ADCAM_TRAILER();
            try
            {
                using (BinaryReader br = new BinaryReader(File.Open(fileName, FileMode.Open, FileAccess.Read)))
                {
                    br.BaseStream.Seek(0, SeekOrigin.Begin);
                    if (!ADCAM_HEADER.ReadHeader(br, ref aH))
                    {
                        message = "Unable to read file header";
                        return false;
                    }
                    // Joins time digits, seconds, a space and the date text so that, at full field
                    // widths, the date starts at index 7, the layout ParseAdcamDate expects.
                    string sTemp = Utils.ByteArrayToString(aH.time, 4) + Utils.ByteArrayToString(aH.secnds, 2) + " " + Utils.ByteArrayToString(aH.date, 8);
                    int recordIndex = 0;
                    // A primary spectrum replaces the whole shared array with one spectrum plus
                    // two extra slots and uses slot 0. Background and reference reads write into
                    // their fixed slots of the existing array, so one must already be allocated.
                    // Any other type falls through to slot 0.
                    if (spectrumType == Spectrum_IO.spectrumType.spectrum)
                    {
                        Spectrum_IO.nPrimarySpectra = 1;
                        Spectrum_IO.st_DataArray = new ST_DATA[Spectrum_IO.nPrimarySpectra + 2];
                        for (int i = 0; i < Spectrum_IO.nPrimarySpectra + 2; i++)
                            Spectrum_IO.st_DataArray[i] = new ST_DATA();
                    }
                    else if (spectrumType == Spectrum_IO.spectrumType.background)
                    {
                        recordIndex = Spectrum_IO.BackgroundSpectrumIndex;
                    }
                    else if (spectrumType == Spectrum_IO.spectrumType.reference)
                    {
                        recordIndex = Spectrum_IO.ReferenceSpectrumIndex;
                    }
                    // A fresh C_Time is made first because ParseAdcamDate only sets fields by ref
                    // and leaves any field it fails to parse untouched.
                    Spectrum_IO.st_DataArray[recordIndex].stAcqStartTime = new C_Time();
                    ParseAdcamDate(sTemp.ToUpper(), ref Spectrum_IO.st_DataArray[recordIndex].stAcqStartTime);
                    Spectrum_IO.st_DataArray[recordIndex].lMCANum = aH.mcbnum;
                    Spectrum_IO.st_DataArray[recordIndex].lSegNum = aH.segnum;
                    Spectrum_IO.st_DataArray[recordIndex].lOffSet = aH.schan;
                    Spectrum_IO.st_DataArray[recordIndex].nChannels = aH.nChan;
                    // Header times are stored in fiftieths, so a stored live time of 6000 becomes
                    // 120.
                    Spectrum_IO.st_DataArray[recordIndex].fLiveTime = (float)aH.ltime / 50;
                    Spectrum_IO.st_DataArray[recordIndex].fRealTime = (float)aH.rtime / 50;
                    // Reads nChan 32-bit counts directly after the header and clears the top bit
                    // of each, so every stored count is non-negative; for example, 0x80000005
                    // becomes 5. The reader then sits at the start of the trailer.
                    for (int i = 0; i < aH.nChan; i++)
                        Spectrum_IO.st_DataArray[recordIndex].specData[i] = br.ReadInt32() & 0x7FFFFFFF;
                    // Failures here are caught separately, so a file without a usable trailer
                    // still loads, with gain 1, a constant width and placeholder texts.
                    try
                    {
                        ADCAM_TRAILER.ReadTrailer(br, ref aT);
                        // A zero gain marks a missing energy calibration. The quadratic term is
                        // taken only when neg_101 holds -102, the value Write stores; otherwise it
                        // is forced to 0.
                        if (aT.E_Gain != 0)
                        {
                            Spectrum_IO.st_DataArray[recordIndex].fEZero = aT.E_Zero;
                            Spectrum_IO.st_DataArray[recordIndex].fEGain = aT.E_Gain;
                            if (aT.neg_101 == -102)
                                Spectrum_IO.st_DataArray[recordIndex].fEQuad = aT.E_Quad;
                            else
                                Spectrum_IO.st_DataArray[recordIndex].fEQuad = 0;
                        }
                        else
                        {
                            Spectrum_IO.st_DataArray[recordIndex].fEZero = 0;
                            // The fallback spreads 3000 evenly over the channels; for example,
                            // 1024 channels give about 2.93 per channel, so the last channel sits
                            // near 3000.
                            Spectrum_IO.st_DataArray[recordIndex].fEGain = 3000f / aH.nChan;
                            Spectrum_IO.st_DataArray[recordIndex].fEQuad = 0;
                            message = "WARNING: NO CALIBRATION FOUND IN FILE!" + newLine + newLine + "Setting calibration range to 3000 keV";
                        }
                        // The reader stores width type 1 with power 1 and no cubic term. That is
                        // the zero, slope and quadratic form Write copies straight into the
                        // trailer for type 1.
                        Spectrum_IO.st_DataArray[recordIndex].lFWtype = 1;
                        Spectrum_IO.st_DataArray[recordIndex].fFWCubic = 0;
                        Spectrum_IO.st_DataArray[recordIndex].fFWPower = 1;
                        // A zero peak slope means no width calibration is present, so a constant
                        // width of 1 is used.
                        if (aT.Peak_Slope != 0)
                        {
                            Spectrum_IO.st_DataArray[recordIndex].fFWZero = aT.Peak_Zero;
                            Spectrum_IO.st_DataArray[recordIndex].fFWSlope = aT.Peak_Slope;
                            Spectrum_IO.st_DataArray[recordIndex].fFWQuad = aT.Peak_Quad;
                        }
                        else
                        {
                            Spectrum_IO.st_DataArray[recordIndex].fFWZero = 1;
                            Spectrum_IO.st_DataArray[recordIndex].fFWSlope = 0;
                            Spectrum_IO.st_DataArray[recordIndex].fFWQuad = 0;
                        }
                        // The stored lengths limit how many bytes of each text field become the
                        // string.
                        Spectrum_IO.st_DataArray[recordIndex].szDetectorDesc = Utils.ByteArrayToString(aT.DetectorID, aT.Det_Len);
                        Spectrum_IO.st_DataArray[recordIndex].szSampleTitle = Utils.ByteArrayToString(aT.SampleID, aT.Samp_Len);
                    }
                    catch
                    {
                        Spectrum_IO.st_DataArray[recordIndex].fEZero = 0;
                        Spectrum_IO.st_DataArray[recordIndex].fEGain = 1;
                        Spectrum_IO.st_DataArray[recordIndex].fEQuad = 0;
                        Spectrum_IO.st_DataArray[recordIndex].lFWtype = 1;
                        Spectrum_IO.st_DataArray[recordIndex].fFWZero = 1;
                        Spectrum_IO.st_DataArray[recordIndex].fFWSlope = 0;
                        Spectrum_IO.st_DataArray[recordIndex].fFWQuad = 0;
                        Spectrum_IO.st_DataArray[recordIndex].fFWCubic = 0;
                        Spectrum_IO.st_DataArray[recordIndex].fFWPower = 1;
                        Spectrum_IO.st_DataArray[recordIndex].szDetectorDesc = "No detector description available";
                        Spectrum_IO.st_DataArray[recordIndex].szSampleTitle = "No sample description available";
                    }
                }
            }
            catch (Exception e)
            {
                Err.HandleException("ADCAM_IO.Read", e);
                message = e.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Expects the layout built in Read: hhmm at 0, seconds at 4, day at 7, a month name at 9,
        /// a two-digit year at 12 and an optional century flag at 14. Time and date are parsed in
        /// separate try blocks, so a bad time still lets the date be set. Errors are reported
        /// through Err.HandleException rather than thrown to the caller.
        /// </summary>
        private static void ParseAdcamDate(string strTimeDate, ref C_Time tm)
        {
            int yy;
            string s;
            try
            {
                tm.Hour = Convert.ToInt32(strTimeDate.Substring(0, 2));
                tm.Minute = Convert.ToInt32(strTimeDate.Substring(2, 2));
                // Seconds may be NUL bytes or blanks, and either counts as 0 seconds.
                s = strTimeDate.Substring(4, 2).Replace('\0', ' ');
                if (s.Trim().Length > 0)
                    tm.Second = Convert.ToInt32(s);
                else
                    tm.Second = 0;
            }
            catch (Exception exp)
            {
                Err.HandleException("ADCAM_IO.ParseAdcamDate", exp);
            }
            try
            {
                tm.Day = Convert.ToInt32(strTimeDate.Substring(7, 2));
                string a = strTimeDate.Substring(9, 3);
                // The month is left unchanged when no entry of MonthNames.Month matches. The
                // comparison is exact and case-sensitive, which is why Read upper-cases the text
                // first.
                for (int i = 0; i < 12; i++)
                {
                    if (a == MonthNames.Month[i])
                        tm.Month = i + 1;
                }
                yy = Convert.ToInt32(strTimeDate.Substring(12, 2));
                // A fifteenth character of "1" puts the year in the 2000s; any other flag, or no
                // flag at all, puts it in the 1900s. So "23" becomes either 2023 or 1923.
                if (strTimeDate.Length == 15)
                {
                    if (strTimeDate.Substring(14, 1) == "1")
                        tm.Year = yy + 2000;
                    else
                        tm.Year = yy + 1900;
                }
                else
                    tm.Year = yy + 1900;
            }
            catch (Exception exp)
            {
                Err.HandleException("ADCAM_IO.ParseAdcamDate", exp);
            }
        }

        /// <summary>
        /// Creates or overwrites the file, then writes the header, the channel data and the trailer
        /// in that order. Each stage has its own try block, so the logged text names the stage that
        /// failed.
        /// </summary>
        public static bool Write(string fileName, ref ST_DATA st_Data)
        {
            ADCAM_HEADER aH = new ADCAM_HEADER();
            ADCAM_TRAILER aT = new ADCAM_TRAILER();
            FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None);
            BinaryWriter bw = new BinaryWriter(fs);
            try
            {
                bw.BaseStream.Seek(0, SeekOrigin.Begin);
                aH.neg1 = -1;
                aH.mcbnum = 1;
                aH.segnum = 1;
                // Two-character right-aligned fields, with spaces turned into zeros, give
                // fixed-width digits; for example, 7:05 becomes "0705".
                string temp = string.Format("{0,2}", st_Data.stAcqStartTime.Hour) + string.Format("{0,2}", st_Data.stAcqStartTime.Minute);
                int nCharWritten = Utils.StringToByteArray(temp.Replace(" ", "0"), ref aH.time);
                string s = string.Format("{0,2}", st_Data.stAcqStartTime.Second);
                nCharWritten = Utils.StringToByteArray(s.Replace(" ", "0"), ref aH.secnds);
                // The date text is the day, the month name, a two-digit year and a century flag,
                // the layout ParseAdcamDate reads back; for example, 3 March 2021 gives "03", the
                // month name, "21" and "1".
                string d = string.Format("{0,2}", st_Data.stAcqStartTime.Day) + MonthNames.Month[st_Data.stAcqStartTime.Month - 1];
                if (st_Data.stAcqStartTime.Year >= 2000)
                    d += string.Format("{0,2}", st_Data.stAcqStartTime.Year - 2000) + "1";
                else
                    d += string.Format("{0,2}", st_Data.stAcqStartTime.Year - 1900) + "0";
                nCharWritten = Utils.StringToByteArray(d.Replace(" ", "0"), ref aH.date);
                // Inverse of the read scaling: 120.0 becomes 6000. Convert.ToInt32 rounds to the
                // nearest integer rather than truncating.
                aH.rtime = Convert.ToInt32(st_Data.fRealTime * 50.0);
                aH.ltime = Convert.ToInt32(st_Data.fLiveTime * 50.0);
                aH.schan = 0;
                aH.nChan = (UInt16)st_Data.nChannels;
                ADCAM_HEADER.WriteHeader(bw, aH);
            }
            catch (Exception e)
            {
                Err.HandleException("ADCAM_IO.Write (header)", e);
                return false;
            }
            try
            {
                for (int i = 0; i < aH.nChan; i++)
                {
                    // Counts are written as 32-bit integers, and the cast drops any fractional
                    // part.
                    bw.Write((Int32)st_Data.specData[i]);
                }
            }
            catch (Exception e)
            {
                Err.HandleException("ADCAM_IO.Write (data)", e);
                return false;
            }
            try
            {
                // The value -102 tells Read that E_Quad holds a valid quadratic term.
                aT.neg_101 = -102;
                aT.E_Zero = st_Data.fEZero;
                aT.E_Gain = st_Data.fEGain;
                aT.E_Quad = st_Data.fEQuad;
                if (st_Data.lFWtype == 1)
                {
                    aT.Peak_Zero = st_Data.fFWZero;
                    aT.Peak_Slope = st_Data.fFWSlope;
                    aT.Peak_Quad = st_Data.fFWQuad;
                }
                else
                {
                    // For other width types, the width is sampled at each standard energy up to
                    // 3000 and divided by the gain to give it in channels. POLYFIT.FIT then fits
                    // three parameters against the channel of each energy, with every point
                    // weighted 1.
                    StandardEnergies cStdE = new StandardEnergies();
                    int nMaxEnergies = cStdE.Energy.Length;
                    int nmes = 0;
                    int nfep = 3;
                    int ws = 0;
                    double[] Yd = new double[nMaxEnergies];
                    double[] fit = new double[nMaxEnergies];
                    double[] sd = new double[nMaxEnergies];
                    double[] parm = new double[nfep];
                    double chiSqr = 0;
                    double eMax = 3000;
                    for (int i = 0; i < nMaxEnergies; i++)
                    {
                        float e = cStdE.Energy[i];
                        // Stops at the first energy above 3000, so nmes counts only the entries
                        // before it.
                        if (e > eMax)
                            break;
                        Yd[i] = Utils.EnergyToChannel(st_Data, e);
                        fit[i] = st_Data.fFWZero + (st_Data.fFWSlope * Math.Sqrt(e));
                        fit[i] = fit[i] / st_Data.fEGain;
                        sd[i] = 1;
                        nmes = i + 1;
                    }
                    POLYFIT.FIT(Yd, fit, sd, nmes, nfep, ws, parm, out chiSqr);
                    aT.Peak_Zero = (float)parm[0];
                    aT.Peak_Slope = (float)parm[1];
                    aT.Peak_Quad = (float)parm[2];
                }
                // The returned byte counts are stored as the lengths Read later uses to cut each
                // text field.
                aT.Det_Len = Utils.StringToByteArray(st_Data.szDetectorDesc, ref aT.DetectorID);
                aT.Samp_Len = Utils.StringToByteArray(st_Data.szSampleTitle, ref aT.SampleID);
                ADCAM_TRAILER.WriteTrailer(bw, aT);
            }
            catch (Exception e)
            {
                Err.HandleException("ADCAM_IO.Write (trailer)", e);
                return false;
            }
            bw.Close();
            fs.Close();
            return true;
        }
    }
}
