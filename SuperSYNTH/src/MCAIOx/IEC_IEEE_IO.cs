/*
 * Reads and writes a spectrum in a fixed-column text layout in which every line starts with a
 * four-character tag and each field sits at a set offset. Read fills a slot of the shared
 * Spectrum_IO.st_DataArray. It consumes, in order, header and calibration lines, description
 * lines, three 12-line tables of energy pairs, 12 user lines, and then channel data at five counts
 * per line. Write emits the same sequence from one ST_DATA, padding each line to 68 characters.
 * When the FWHM type is not 1, Write fits polynomial coefficients to a square-root FWHM curve.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace MCAIOx
{
    static class IEC_IEEE_IO
    {
        /// <summary>
        /// Line separator used to build the multi-line warning that Read returns.
        /// </summary>
        static string newLine = Environment.NewLine;
        /// <summary>
        /// Reads a Spectrum File from disk
        /// </summary>
        /// <param name="fileName">name of file to be read</param>
        /// <param name="ext">extension of file to be read </param>
        /// <returns>true = successful read; false= unsuccessful</returns>
        internal static bool Read(string fileName, string ext, Spectrum_IO.SpectrumType spectrumType, out string message)
        {
            // Set up front so that a successful read with a usable calibration returns an empty
            // message.
            message = string.Empty;
            try
            {
                // Slot filled by this read: 0 for a primary spectrum, otherwise the background or
                // reference index. Those two slots are not reset here, and the tables below are
                // stored only for a primary spectrum, so those slots keep their earlier table
                // entries.
                int arrayIndex = 0;
                // START OF FILE
                if (spectrumType == Spectrum_IO.SpectrumType.spectrum)
                {
                    Spectrum_IO.nPrimarySpectra = 1;      // some formats have more than one spectrum in a file. Always use 1st one
                    // A primary read replaces the whole array with nPrimarySpectra + 2 new slots,
                    // here three.
                    Spectrum_IO.st_DataArray = new ST_DATA[Spectrum_IO.nPrimarySpectra + 2];
                    for (int i = 0; i < Spectrum_IO.nPrimarySpectra + 2; i++)
                    {
                        Spectrum_IO.st_DataArray[i] = new ST_DATA();
                    }
                
                }
                else if (spectrumType == Spectrum_IO.SpectrumType.background)
                {
                    arrayIndex = Spectrum_IO.BackgroundSpectrumIndex;
                }
                else if (spectrumType == Spectrum_IO.SpectrumType.reference)
                {
                    arrayIndex = Spectrum_IO.ReferenceSpectrumIndex;
                }
                int k = 0;

                using (System.IO.StreamReader SR = new System.IO.StreamReader(fileName))
                {

                    string s = SR.ReadLine();             // spectrum header

                    // After the four-character tag and the 16-character label that Write puts
                    // first, the MCA number sits at columns 20-23, the segment at 24-27 and the
                    // offset at 28-33.
                    Spectrum_IO.st_DataArray[arrayIndex].lMCANum = Convert.ToInt32(s.Substring(20, 4));
                    Spectrum_IO.st_DataArray[arrayIndex].lSegNum = Convert.ToInt32(s.Substring(24, 4));
                    Spectrum_IO.st_DataArray[arrayIndex].lOffSet = Convert.ToInt32(s.Substring(28, 6));
                    s = SR.ReadLine();                      // spectrum header
                    // Live and real time take 14 characters each from columns 4 and 18, and the
                    // channel count takes 6 characters from column 32, the widths that Write pads
                    // to.
                    Spectrum_IO.st_DataArray[arrayIndex].fLiveTime = Convert.ToSingle(s.Substring(4, 14));
                    Spectrum_IO.st_DataArray[arrayIndex].fRealTime = Convert.ToSingle(s.Substring(18, 14));
                    Spectrum_IO.st_DataArray[arrayIndex].nChannels = Convert.ToInt32(s.Substring(32, 6));
                    s = SR.ReadLine();                      // spectrum header

                    // The file holds dd/mm/yy hh:mm:ss from column 4. This swaps the day and month
                    // fields, so the string passed to StringToDate starts with the month, followed
                    // by "/yy hh:mm:ss" from column 9.
                    string sdt = s.Substring(7, 2) + "/" + s.Substring(4, 2) + s.Substring(9, 12);
                    Spectrum_IO.st_DataArray[arrayIndex].stAcqStartTime = Spectrum_IO.StringToDate(sdt);
                    try
                    {
                        // The stop time uses the same layout from column 22. Write omits it when
                        // its day is not positive; the shorter line then makes Substring throw,
                        // and the stop time is left unchanged.
                        sdt = s.Substring(25, 2) + "/" + s.Substring(22, 2) + s.Substring(27, 12);
                        Spectrum_IO.st_DataArray[arrayIndex].stSampleStopTime = Spectrum_IO.StringToDate(sdt);
                    }
                    catch { }                     // last time may be blank, just eat exception
                    s = SR.ReadLine();                      // ENERGY CALS
                    // Four 14-character coefficients from columns 4, 18, 32 and 46: offset, gain,
                    // quadratic and cubic.
                    float ez = Convert.ToSingle(s.Substring(4, 14));
                    float eg = Convert.ToSingle(s.Substring(18, 14));
                    float eq = Convert.ToSingle(s.Substring(32, 14));
                    float ec = Convert.ToSingle(s.Substring(46, 14));
                    // A non-positive gain is replaced by the marker -1, which the check after the
                    // read turns into the default calibration.
                    if (eg <= 0)
                    { ez = 0f; eg = -1f; eq = 0f; }            // for error reporting later
                    // The cubic coefficient read from the file is always discarded and stored as
                    // 0.
                    ec = 0f;                                 // for the unlikely cubic case 
                    Spectrum_IO.st_DataArray[arrayIndex].fEZero = ez;
                    Spectrum_IO.st_DataArray[arrayIndex].fEGain = eg;
                    Spectrum_IO.st_DataArray[arrayIndex].fEQuad = eq;
                    Spectrum_IO.st_DataArray[arrayIndex].fECubic = ec;
                    s = SR.ReadLine();                      // FWHM fit results
                    // The power defaults to 1 and is replaced only by a positive value from the
                    // file.
                    Spectrum_IO.st_DataArray[arrayIndex].fFWPower = 1;              // default for polynomial calc
                    Spectrum_IO.st_DataArray[arrayIndex].lFWtype = 1;               // polynomial type: FWHM = Z + S*Ch^P + Q*Ch^(2P) + C*Ch^(3P)
                    Spectrum_IO.st_DataArray[arrayIndex].szFwEqn = "FWHM = Z + S*Ch^P + Q*Ch^(2P) + C*Ch^(3P)";
                    // These go through Parse, so a blank or non-numeric field yields 0 instead of
                    // failing the read. The power is a 4-character field at column 60.
                    float fwz = Parse(s.Substring(4, 14));
                    float fws = Parse(s.Substring(18, 14));
                    float fwq = Parse(s.Substring(32, 14));
                    float fwc = Parse(s.Substring(46, 14));
                    float fwp = Parse(s.Substring(60, 4));
                    Spectrum_IO.st_DataArray[arrayIndex].fFWZero = fwz;
                    Spectrum_IO.st_DataArray[arrayIndex].fFWSlope = fws;
                    Spectrum_IO.st_DataArray[arrayIndex].fFWQuad = fwq;
                    Spectrum_IO.st_DataArray[arrayIndex].fFWCubic = fwc;
                    if (fwp > 0)
                    {
                        Spectrum_IO.st_DataArray[arrayIndex].fFWPower = fwp;
                    }


                    s = SR.ReadLine();                      // sample id
                    string s1 = SR.ReadLine();            // detector id
                    // Substring(4) keeps everything after the tag, including the trailing padding
                    // of Write's 68-column lines.
                    Spectrum_IO.st_DataArray[arrayIndex].szSampleTitle = s.Substring(4);
                    Spectrum_IO.st_DataArray[arrayIndex].szDetectorDesc = s1.Substring(4);
                    s = SR.ReadLine();                      // energy cal desc
                    s1 = SR.ReadLine();                   // eff cal desc
                    Spectrum_IO.st_DataArray[arrayIndex].szEnergyCalDesc = s.Substring(4);
                    Spectrum_IO.st_DataArray[arrayIndex].szEffCalDesc = s1.Substring(4);
                    // The spare line is read and ignored.
                    s = SR.ReadLine();                      // reserved
                    k = 0;
                    // Twelve lines, each with two energy/centroid pairs in 16-character fields at
                    // columns 4, 20, 36 and 52, fill table entries 0 to 23. Background and
                    // reference reads still consume these lines to stay in position, but store
                    // nothing.
                    for (int i = 11; i <= 22; i++)
                    {
                        s = SR.ReadLine();
                        if (spectrumType == Spectrum_IO.SpectrumType.spectrum)
                        {
                            Spectrum_IO.st_DataArray[arrayIndex].fEnergy[k] = Convert.ToSingle(s.Substring(4, 16));
                            Spectrum_IO.st_DataArray[arrayIndex].fCentroid[k] = Convert.ToSingle(s.Substring(20, 16));
                            Spectrum_IO.st_DataArray[arrayIndex].fEnergy[k + 1] = Convert.ToSingle(s.Substring(36, 16));
                            Spectrum_IO.st_DataArray[arrayIndex].fCentroid[k + 1] = Convert.ToSingle(s.Substring(52, 16));
                            k = k + 2;
                        }
                    }
                    // The energy/FWHM block stores into fEnergy again, so the energies kept are
                    // those of this block. nFWpts counts entries with positive energy wherever
                    // they fall; it is reset for every read type, so background and reference
                    // slots end with 0.
                    k = 0;
                    Spectrum_IO.st_DataArray[arrayIndex].nFWpts = 0;
                    Spectrum_IO.st_DataArray[arrayIndex].lFWtype = 1;
                    for (int i = 23; i <= 34; i++)
                    {
                        s = SR.ReadLine();
                        if (spectrumType == Spectrum_IO.SpectrumType.spectrum)
                        {
                            Spectrum_IO.st_DataArray[arrayIndex].fEnergy[k] = Convert.ToSingle(s.Substring(4, 16));
                            Spectrum_IO.st_DataArray[arrayIndex].fFWHM[k] = Convert.ToSingle(s.Substring(20, 16));
                            if (Spectrum_IO.st_DataArray[arrayIndex].fEnergy[k] > 0) Spectrum_IO.st_DataArray[arrayIndex].nFWpts++;            // so we can test later
                            Spectrum_IO.st_DataArray[arrayIndex].fEnergy[k + 1] = Convert.ToSingle(s.Substring(36, 16));
                            Spectrum_IO.st_DataArray[arrayIndex].fFWHM[k + 1] = Convert.ToSingle(s.Substring(52, 16));
                            if (Spectrum_IO.st_DataArray[arrayIndex].fEnergy[k + 1] > 0) Spectrum_IO.st_DataArray[arrayIndex].nFWpts++;
                            k = k + 2;
                        }
                    }
                    // Efficiency pairs use the same two-pairs-per-line layout. nEffprs counts
                    // entries with positive energy and stays 0 for background and reference reads.
                    int i3 = 0;
                    Spectrum_IO.st_DataArray[arrayIndex].nEffprs = 0;
                    for (int i = 9; i <= 20; i++)
                    {
                        s = SR.ReadLine();
                        if (spectrumType == Spectrum_IO.SpectrumType.spectrum)
                        {
                            Spectrum_IO.st_DataArray[arrayIndex].fEffEnergy[i3] = Convert.ToSingle(s.Substring(4, 16));
                            Spectrum_IO.st_DataArray[arrayIndex].fEfficiency[i3] = Convert.ToSingle(s.Substring(20, 16));
                            if (Spectrum_IO.st_DataArray[arrayIndex].fEffEnergy[i3] > 0) Spectrum_IO.st_DataArray[arrayIndex].nEffprs++;            // so we can test later
                            Spectrum_IO.st_DataArray[arrayIndex].fEffEnergy[i3 + 1] = Convert.ToSingle(s.Substring(36, 16));
                            Spectrum_IO.st_DataArray[arrayIndex].fEfficiency[i3 + 1] = Convert.ToSingle(s.Substring(52, 16));
                            if (Spectrum_IO.st_DataArray[arrayIndex].fEffEnergy[i3 + 1] > 0) Spectrum_IO.st_DataArray[arrayIndex].nEffprs++;
                            i3 = i3 + 2;
                        }
                    }
                    for (int i = 21; i <= 32; i++)
                    {
                        s = SR.ReadLine();                      // User records , not used for anything 
                    }
                    i3 = 0;
                    // Each data line carries its starting channel in 6 characters at column 4 and
                    // five 10-character counts from column 10. i3 is the channel expected on the
                    // next line and advances by 5 whether or not the line matches; e.g. 1024
                    // channels take 205 lines, the last holding four counts.
                    while (i3 < Spectrum_IO.st_DataArray[arrayIndex].nChannels)
                    {
                        s = SR.ReadLine().Trim();               // line of spectrum data
                        int k2 = Convert.ToInt32(s.Substring(4, 6));
                        // A line whose channel number differs from the expected one is skipped,
                        // leaving those five channels as they were.
                        if (k2 == i3)
                        {
                            // Trim removes the padding, so a short final line makes Substring
                            // throw at its first missing field; the inner catch keeps the counts
                            // stored before that point.
                            try
                            {
                                Spectrum_IO.st_DataArray[arrayIndex].specData[k2] = Convert.ToSingle(s.Substring(10, 10));      // I think this works also for data in engineering notation
                                Spectrum_IO.st_DataArray[arrayIndex].specData[k2 + 1] = Convert.ToSingle(s.Substring(20, 10));
                                Spectrum_IO.st_DataArray[arrayIndex].specData[k2 + 2] = Convert.ToSingle(s.Substring(30, 10));
                                Spectrum_IO.st_DataArray[arrayIndex].specData[k2 + 3] = Convert.ToSingle(s.Substring(40, 10));
                                Spectrum_IO.st_DataArray[arrayIndex].specData[k2 + 4] = Convert.ToSingle(s.Substring(50, 10));
                            }
                            catch { }
                        }

                        i3 = i3 + 5;


                    }
                }
                // Only the -1 marker set above can make the gain negative here. The calibration
                // then becomes linear over 0 to 3000 keV, e.g. 2048 channels give about 1.46 keV
                // per channel, and the warning is returned while the read still succeeds.
                if (Spectrum_IO.st_DataArray[arrayIndex].fEGain < 0)
                {
                    Spectrum_IO.st_DataArray[arrayIndex].fEZero = 0;
                    Spectrum_IO.st_DataArray[arrayIndex].fEGain = 3000f / (float)Spectrum_IO.st_DataArray[arrayIndex].nChannels;
                    Spectrum_IO.st_DataArray[arrayIndex].fEQuad = 0;
                    Spectrum_IO.st_DataArray[arrayIndex].fECubic = 0;
                    message = "WARNING: NO CALIBRATION FOUND IN FILE!" + newLine + newLine +
                    "Setting calibration range to 3000 keV";

                }
            }
            catch (Exception x)
            {
                // Any failure outside the inner catches ends the read with the exception text as
                // the message; the slot keeps what was stored before it.
                Err.HandleException("IEC_IEEE_IO Read-F- ", x);
                message = x.Message;
                return false;
            }

            return true;
        }
        /// <summary>
        /// Error with floats that aren't just numbers..
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private static float Parse(string s)
        {
            // float.TryParse sets result to 0 when parsing fails, so unparseable text yields 0.
            float result = 0;
            float.TryParse(s, out result);
            return result;
        }


        /// <summary>
        /// Writes a file with the specified extension unless there is an error writing the file (like a read-only file).
        /// </summary>
        /// <param name="fileName"> path of files to be written</param>
        /// <param name="ext"> extension of file to be written</param>
        /// <param name="st_Data"> data to be written (st_DataArray[Spectrum_IO.OutputIndex]</param>
        /// <returns> false if an error occurs</returns>
        public static bool Write(string fileName, string ext, ref ST_DATA st_Data)
        {
            
            string szTemp;
            try
            {
                int j;

                // Every line is the tag "A004" plus content, right-padded to 68 characters,
                // matching the column offsets that Read uses.
                using (StreamWriter w = new StreamWriter(fileName)) 
                {
   
                    // The 16-character label places the MCA, segment and offset fields at columns
                    // 20, 24 and 28, where Read extracts them. A value wider than its field shifts
                    // every later column.
                    szTemp = "SYSIDENT SUB-SYS" + st_Data.lMCANum.ToString().PadLeft(4) + st_Data.lSegNum.ToString().PadLeft(4) + st_Data.lOffSet.ToString().PadLeft(6);
                    w.WriteLine(("A004" + szTemp).PadRight(68)); 
                    szTemp = st_Data.fLiveTime.ToString("0.000").PadLeft(14) + st_Data.fRealTime.ToString("0.000").PadLeft(14) +
                        st_Data.nChannels.ToString().PadLeft(6);
                    w.WriteLine(("A004" + szTemp).PadRight(68));            // OWS requires A004 preceding this line
                    // Dates are written as day/month/two-digit year and time. The "00 " format
                    // adds a space after the seconds, so an appended stop time starts at column
                    // 22.
                    szTemp = st_Data.stAcqStartTime.Day.ToString("00") + "/" + st_Data.stAcqStartTime.Month.ToString("00") + "/" +
                        (st_Data.stAcqStartTime.Year % 100).ToString("00") + " " + st_Data.stAcqStartTime.Hour.ToString("00") + ":" +
                        st_Data.stAcqStartTime.Minute.ToString("00") + ":" + st_Data.stAcqStartTime.Second.ToString("00 ");
                    // The stop time is appended only when its day is positive.
                    if (st_Data.stSampleStopTime.Day > 0)
                    {
                        szTemp = szTemp + st_Data.stSampleStopTime.Day.ToString("00") + "/" +
                            st_Data.stSampleStopTime.Month.ToString("00") + "/" +
                            (st_Data.stSampleStopTime.Year % 100).ToString("00") + " " +
                            st_Data.stSampleStopTime.Hour.ToString("00") + ":" +
                           st_Data.stSampleStopTime.Minute.ToString("00") + ":" + st_Data.stSampleStopTime.Second.ToString("00");
                    }
                    w.WriteLine(("A004" + szTemp).PadRight(68));              // energy calibration header
                    string[] sZ = new string[4];
                    // Coefficients go in 14-character scientific fields at columns 4, 18, 32 and
                    // 46, where Read takes them.
                    sZ[0] = st_Data.fEZero.ToString("0.000000E+00").PadLeft(14);          // energy calibration
                    sZ[1] = st_Data.fEGain.ToString("0.000000E+00").PadLeft(14);
                    sZ[2] = st_Data.fEQuad.ToString("0.000000E+00").PadLeft(14);
                    sZ[3] = st_Data.fECubic.ToString("0.000000E+00").PadLeft(14);
                    szTemp = sZ[0] + sZ[1] + sZ[2] + sZ[3];
                    w.WriteLine(("A004" + szTemp).PadRight(68));
                    string[] s = new string[5];
                    // With lFWtype 1 the polynomial coefficients and power are written as stored.
                    // Any other type is treated as a square-root FWHM curve and converted by a
                    // fit.
                    if (st_Data.lFWtype == 1)
                    {
                        s[0] = st_Data.fFWZero.ToString("0.000000E+00").PadLeft(14);          // resolution calibration
                        s[1] = st_Data.fFWSlope.ToString("0.000000E+00").PadLeft(14);
                        s[2] = st_Data.fFWQuad.ToString("0.000000E+00").PadLeft(14);
                        s[3] = st_Data.fFWCubic.ToString("0.000000E+00").PadLeft(14);
                        s[4] = st_Data.fFWPower.ToString("0.00").PadLeft(4);
                    }
                    else        // FWHM data - convert to polynomial curve
                    {
                        // Fit points come from the standard energies below the energy of channel
                        // nChannels. x is each energy's channel, and y is fFWZero + fFWSlope·√E
                        // divided by the gain, which gives the FWHM in channels. All points have
                        // weight 1, and ncoef counts them.
                        StandardEnergies se = new StandardEnergies();       
                        int ne = se.Energy.Length;
                        int ncoef = 0;
                        int nterms = 3;
                        int ip = 0;
                        double[] x = new double[ne];
                        double[] y = new double[ne];
                        double[] w1 = new double[ne];
                        double[] coef = new double[nterms + 1];
                        double chi2 = 0;
                        double maxenergy = Utils.ChannelToEnergy(st_Data, st_Data.nChannels);
                        for (int i =0; i <se.Energy.Length; i++)
                        {
                            double energy = se.Energy[i];
                            // Energies after the first one at or above the limit are never used.
                            if (energy >= maxenergy) {  i--; break; }
                            x[i] = Utils.EnergyToChannel(st_Data, energy);
                            y[i] = st_Data.fFWZero + st_Data.fFWSlope * Math.Sqrt(energy);   // use sqrt equation
                            y[i] = y[i] / st_Data.fEGain;                                    // to channel space
                            w1[i] = 1.0;
                            ncoef++;
                        }
                        // POLYFIT.FIT is given nterms 3 and the first ncoef points. The first
                        // three coefficients become offset, slope and quadratic term; the cubic
                        // term is written as 0 and the power as 1.00.
                        POLYFIT.FIT(x, y, w1, ncoef, nterms, ip, coef, out chi2);
                        s[0] = coef[0].ToString("0.000000E+00").PadLeft(14);
                        s[1] = coef[1].ToString("0.000000E+00").PadLeft(14);
                        s[2] = coef[2].ToString("0.000000E+00").PadLeft(14);
                        s[3] = "0.000000E+00".PadLeft(14);
                        s[4] = "1.00";
                    }
                    szTemp = s[0] + s[1] + s[2] + s[3] + s[4];
                    w.WriteLine(("A004" + szTemp).PadRight(68));
                    // Each description is cut to at most 62 characters of trimmed text, so tag
                    // plus text stays within the 68-column line; testString replaces a null value
                    // with spaces.
                    szTemp = testString(st_Data.szSampleTitle).Substring(0, Math.Min(62, st_Data.szSampleTitle.TrimEnd().Length));
                    w.WriteLine(("A004" + szTemp).PadRight(68));               // sample ID
                    szTemp = testString(st_Data.szDetectorDesc).Substring(0, Math.Min(62, st_Data.szDetectorDesc.TrimEnd().Length));
                    w.WriteLine(("A004" + szTemp).PadRight(68));               // detector ID
                    szTemp = testString(st_Data.szEnergyCalDesc).Substring(0, Math.Min(62, st_Data.szEnergyCalDesc.TrimEnd().Length));
                    w.WriteLine(("A004" + szTemp).PadRight(68));               // energy cal description
                    szTemp = testString(st_Data.szEffCalDesc).Substring(0, Math.Min(62, st_Data.szEffCalDesc.TrimEnd().Length));
                    w.WriteLine(("A004" + szTemp).PadRight(68));               // efficiency cal description
                    szTemp = "SPARE";
                    w.WriteLine(("A004" + szTemp).PadRight(68));               // reserved
                    // With no FWHM pairs but some efficiency pairs, the energy, centroid and FWHM
                    // tables are built from the efficiency energies, with FWHM from Utils.FWHMe
                    // divided by the gain to give channels. These assignments change the caller's
                    // tables too, but nFWpts stays 0.
                    if (st_Data.nFWpts == 0 && st_Data.nEffprs > 0)         // no FW DATA available but efficiency data available
                    {
                        // conversion to FW data

                        for (int i = 0; i < st_Data.nEffprs; i++)
                        {
                            
                            st_Data.fEnergy[i] = st_Data.fEffEnergy[i];
                            st_Data.fCentroid[i] = (float)(Utils.EnergyToChannel(st_Data, st_Data.fEnergy[i]));
			                st_Data.fFWHM[i] = (float)Utils.FWHMe(st_Data, st_Data.fEnergy[i]) / st_Data.fEGain;        // FWHM in channels
                        }
                    }
                    j = 0;
                    string[] facility = new string[4];
                    // All 24 entries are written on 12 lines regardless of nFWpts, two pairs per
                    // line in 16-character fields, matching Read's fixed 12-line loops. Unused
                    // entries are written as whatever the arrays hold.
                    for (int i = 11; i <= 22; i++)         // write energy-centroid pairs to file
                    {
                        facility[0] = st_Data.fEnergy[j].ToString("0.00000000E+00").PadLeft(16);
                        facility[1] = st_Data.fCentroid[j].ToString("0.00000000E+00").PadLeft(16);
                        facility[2] = st_Data.fEnergy[j + 1].ToString("0.00000000E+00").PadLeft(16);
                        facility[3] = st_Data.fCentroid[j + 1].ToString("0.00000000E+00").PadLeft(16);
                        j = j + 2;
                        szTemp = facility[0] + facility[1] + facility[2] + facility[3];
                        w.WriteLine(("A004" + szTemp).PadRight(68));
                    }
                    j = 0;
                    // This block writes fEnergy again, and Read stores these energies into fEnergy
                    // a second time.
                    for (int i = 23; i <= 34; i++)         // write energy-FWHM pairs to file
                    {
                        facility[0] = st_Data.fEnergy[j].ToString("0.00000000E+00").PadLeft(16);
                        facility[1] = st_Data.fFWHM[j].ToString("0.00000000E+00").PadLeft(16);
                        facility[2] = st_Data.fEnergy[j + 1].ToString("0.00000000E+00").PadLeft(16);
                        facility[3] = st_Data.fFWHM[j + 1].ToString("0.00000000E+00").PadLeft(16);
                        j = j + 2;
                        szTemp = facility[0] + facility[1] + facility[2] + facility[3];
                        w.WriteLine(("A004" + szTemp).PadRight(68));
                    }
                    int j2 = 0;
                    // Efficiency pairs likewise write all 24 entries regardless of nEffprs.
                    for (int i = 9; i <= 20; i++)         // write e-efficiency pairs to file
                    {
                        facility[0] = st_Data.fEffEnergy[j2].ToString("0.00000000E+00").PadLeft(16);
                        facility[1] = st_Data.fEfficiency[j2].ToString("0.00000000E+00").PadLeft(16);
                        facility[2] = st_Data.fEffEnergy[j2 + 1].ToString("0.00000000E+00").PadLeft(16);
                        facility[3] = st_Data.fEfficiency[j2 + 1].ToString("0.00000000E+00").PadLeft(16);
                        j2 = j2 + 2;
                        szTemp = facility[0] + facility[1] + facility[2] + facility[3];
                        w.WriteLine(("A004" + szTemp).PadRight(68));
                    }
                    // Twelve filler lines, which Read consumes and discards.
                    szTemp = "USER RECORDS";       // not interpreted by other programs
                    for (int i = 21; i <= 32; i++)         // write reserved area to file
                    {
                        w.WriteLine(("A004" + szTemp).PadRight(68));
                    }
                    int kt = 0;
                    // Each full line holds five counts after a 6-character starting channel. lt is
                    // the number of full lines, e.g. 1024 channels give 204 lines covering
                    // channels 0 to 1019.
                    int lt = st_Data.nChannels / 5;
                    string[] Facility = new string[6];     // 5 channel lot
                    for (int i = 1; i <= lt; i++)         // write 5 channels of data
                    {
                       szTemp = kt.ToString().PadLeft(6);
                        for (int j1 = 0; j1 < 5; j1++)
                        {
                            // Counts below 1e9 are written as whole numbers and larger ones in
                            // scientific form, so each fits a 10-character field.
                            if (st_Data.specData[kt + j1] < 1e9f)
                                Facility[j1] = st_Data.specData[kt + j1].ToString("0").PadLeft(10);
                            else
                                Facility[j1] = st_Data.specData[kt + j1].ToString("0.000E+00").PadLeft(10);
                        }
                        szTemp = szTemp + Facility[0] + Facility[1] + Facility[2] + Facility[3] + Facility[4];
                        w.WriteLine(("A004" + szTemp).PadRight(68));
                        kt = kt + 5;
                    }
                    // Any remaining channels, 1020 to 1023 in that example, go on one last line
                    // with blank fields after them. When nChannels is a multiple of 5, no extra
                    // line is written.
                    if (kt <= (st_Data.nChannels)-1)
                    {                           // write the rest....
                       szTemp = kt.ToString().PadLeft(6);
                        int last = (st_Data.nChannels)- kt;
                        for (int i1 = 0; i1 < last; i1++)
                        {
                            if (st_Data.specData[kt + i1] < 1e9f)
                                Facility[i1] = st_Data.specData[kt + i1].ToString("0").PadLeft(10);
                            else
                                Facility[i1] = st_Data.specData[kt + i1].ToString("0.000E+00").PadLeft(10);
                        }
                        
                        for (int i1 = last; i1 < 5; i1++)
                        {
                            Facility[i1] = "          ";
                        }
                        szTemp = szTemp + Facility[0] + Facility[1] + Facility[2] + Facility[3] + Facility[4];
                        
                        w.WriteLine(("A004" + szTemp).PadRight(68));
                    }
                }

            }
            catch(Exception x)
            {
                Err.HandleException("IEC_IEEE_IO Write-F- ", x);
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// This is to avoid writing a null string in the SPECTRUM file if defaults are missed something but that probably will fail anyway...
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private static string testString(string s)
        {
            // A null description becomes a run of spaces; any other value is returned unchanged.
            if (s == null) s = "                                                                 ";
            return s;
        }

    }

}
