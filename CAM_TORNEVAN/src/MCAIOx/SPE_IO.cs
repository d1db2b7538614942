/*
 * Moves one spectrum between the shared Spectrum_IO.st_DataArray and an ASCII SPE text file. The
 * file is a series of $KEYWORD: header lines, each followed by its value lines. Read picks or
 * prepares an array slot for the requested spectrum kind, scans the file line by line, hands each
 * recognised header to a branch that consumes that header's value lines, and finally installs a
 * default energy calibration when the gain is not positive. Write takes one ST_DATA and emits a
 * fixed sequence of sections. Background and reference reads index into st_DataArray without
 * allocating it, so it must already exist, for example from a primary spectrum read.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace MCAIOx
{
    /// <summary>
    /// Writes and reads ASCII SPE  files
    /// </summary>
    static class SPE_IO
    {
        /// <summary>
        /// Line separator used to build the multi-line warning that Read returns.
        /// </summary>
        static string newLine = Environment.NewLine;

        /// <summary>
        /// Reads an SPE Spectrum File (ASCII format disk file)
        /// </summary>
        /// <param name="fileName">Name of file to be read</param>
        /// <param name="spectrumType"> indicate if this is a Spectrum or a Background</param>
        /// <returns>message = changed calibration if needed</returns>
        internal static bool Read(string fileName, Spectrum_IO.spectrumType spectrumType, out string message)
        {
            // Slot in st_DataArray that this read fills. It stays 0 for a primary spectrum and is
            // used again after the try block for the calibration check.
            int arrayIndex = 0;
            try
            {
                // START OF FILE
                if (spectrumType == Spectrum_IO.spectrumType.spectrum)
                {
                    Spectrum_IO.nPrimarySpectra = 1;      // some SPE formats have more than one spectrum in a file. Always use 1st one
                    // The array gets nPrimarySpectra + 2 slots, here three, and every slot is
                    // replaced with a new ST_DATA, so nothing from an earlier file survives a
                    // primary read.
                    Spectrum_IO.st_DataArray = new ST_DATA[Spectrum_IO.nPrimarySpectra + 2];
                    for (int i = 0; i < Spectrum_IO.nPrimarySpectra + 2; i++)
                    { 
                        Spectrum_IO.st_DataArray[i] = new ST_DATA(); 
                    }               
                 }
                else if (spectrumType == Spectrum_IO.spectrumType.background)
                {
                    // A background read reuses the existing array but starts from a fresh slot.
                    // A reference read does not clear its slot, so fields not present in that file
                    // keep values from an earlier load.
                    arrayIndex = Spectrum_IO.BackgroundSpectrumIndex;
                    Spectrum_IO.st_DataArray[arrayIndex] = new ST_DATA();
                }
                else if (spectrumType == Spectrum_IO.spectrumType.reference)
                {
                    arrayIndex = Spectrum_IO.ReferenceSpectrumIndex;
                }
                 // Headers are matched against whole lines, and any line that is not a recognised
                 // header is skipped. This includes the value lines of sections with no branch,
                 // such as $DATA_TYPE:, so the order of sections in the file does not matter.
                 using (System.IO.StreamReader SR = new System.IO.StreamReader(fileName))
                {
                    string header;                            // first line of spectrum
                    
                    string[] values;                            // data items
                    
                    while (!SR.EndOfStream)                      // reach end of file
                    {
                        string s = null;
                        
                        // Each line is trimmed before comparison, so headers with surrounding
                        // spaces still match.
                        if ((s = SR.ReadLine().Trim()) == null) break;                  // line of text
                        
                        header = s;
                        
                        // $SPEC_ID: and $SPEC_REM: share the title field: whichever arrives first
                        // fills szSampleTitle, and a later one goes to szSampleDesc1. For a file
                        // from Write, which puts the title under $SPEC_ID: and szDetectorDesc
                        // under $SPEC_REM:, a non-empty title sends the detector text into
                        // szSampleDesc1.
                        if (header == "$SPEC_ID:")
                        {
                            if (Spectrum_IO.st_DataArray[arrayIndex].szSampleTitle.Trim().Length == 0)
                                Spectrum_IO.st_DataArray[arrayIndex].szSampleTitle = SR.ReadLine().Trim();
                            else
                                Spectrum_IO.st_DataArray[arrayIndex].szSampleDesc1 = SR.ReadLine().Trim();
                        }
                        // szSampleIdent is filled only while it is empty; otherwise the value
                        // overwrites szSampleDesc1, possibly replacing text placed there by
                        // $SPEC_ID: or $SPEC_REM:.
                        if (header == "$SAMPLE_DESCRIPTION:")
                        {
                            if (Spectrum_IO.st_DataArray[arrayIndex].szSampleIdent.Trim().Length == 0)
                                // empty place for sample name field
                                Spectrum_IO.st_DataArray[arrayIndex].szSampleIdent = SR.ReadLine().Trim();
                            else
                                // sample name field has something
                                Spectrum_IO.st_DataArray[arrayIndex].szSampleDesc1 = SR.ReadLine().Trim();
                        }

                        else if (header == "$SPEC_REM:")
                        {
                            if (Spectrum_IO.st_DataArray[arrayIndex].szSampleTitle.Trim().Length == 0)
                                Spectrum_IO.st_DataArray[arrayIndex].szSampleTitle = SR.ReadLine().Trim();
                            else
                                Spectrum_IO.st_DataArray[arrayIndex].szSampleDesc1 = SR.ReadLine().Trim();
                        }
                        else if (header == "$DATE_MEA:")                          // start time
                        {
                            // The trimmed value line goes to StringToDate as is; Write produces
                            // this line with Spectrum_IO.DateToString.
                            Spectrum_IO.st_DataArray[arrayIndex].stAcqStartTime = Spectrum_IO.StringToDate(SR.ReadLine().Trim());
                        }
                        else if (header == "$MEAS_TIM:")                          // Live time, Real time
                        {
                            s = SR.ReadLine();                                  // read the line
                            // The value line holds live time then real time, e.g. "300 305.2"
                            // gives fLiveTime 300 and fRealTime 305.2.
                            values = Spectrum_IO.ParseDelimitedString(s, 2, false);
                            Spectrum_IO.st_DataArray[arrayIndex].fLiveTime = Convert.ToSingle(values[0]);
                            Spectrum_IO.st_DataArray[arrayIndex].fRealTime = Convert.ToSingle(values[1]);
                        }
                        else if (header == "$DATA:")                          // spectrum data
                        {
                            s = SR.ReadLine();                                  // read the line
                            // The line after $DATA: gives the first and last channel, inclusive,
                            // and one count is read from each following line for every channel in
                            // that range.
                            values = Spectrum_IO.ParseDelimitedString(s, 2, false);
                            int stchan = Convert.ToInt32(values[0]);            // usually 0
                            for (int j = stchan; j <= Convert.ToInt32(values[1]); j++)  // values[1] has last channel
                            {
                                Spectrum_IO.st_DataArray[arrayIndex].specData[j] = Convert.ToSingle(SR.ReadLine());
                                // nChannels is updated on every channel, so it ends as last + 1;
                                // for "0 1023" it becomes 1024. If the range starts above 0, the
                                // lower channels keep their earlier values.
                                Spectrum_IO.st_DataArray[arrayIndex].nChannels = j + 1;
                            }
                            
                        }
                        // use ENER_FIT if it is there, but Write does
                        // not put it in the file 
                        else if (header == "$ENER_FIT:")
                        {
                            // Whichever of $ENER_FIT: and $MCA_CAL: comes later in the file sets
                            // the final offset and gain.
                            string line = SR.ReadLine();
                            values = Spectrum_IO.ParseDelimitedString(line, 2, false);
                            Spectrum_IO.st_DataArray[arrayIndex].fEZero = Convert.ToSingle(values[0]);
                            Spectrum_IO.st_DataArray[arrayIndex].fEGain = Convert.ToSingle(values[1]);
                        }
                        else if (header == "$MCA_CAL:")                          // energy calibration
                        {
                            // $MCA_CAL: has a coefficient count on its own line, then that many
                            // coefficients on one line. Only the first three are used, as offset,
                            // gain and quadratic term; Write always emits a count of 3.
                            int npts = Convert.ToInt32(SR.ReadLine());
                            s = SR.ReadLine();                     // read the line
                            values = Spectrum_IO.ParseDelimitedString(s, npts, false); // need npts
                            if (npts > 0) Spectrum_IO.st_DataArray[arrayIndex].fEZero = Convert.ToSingle(values[0]);
                            if (npts > 1) Spectrum_IO.st_DataArray[arrayIndex].fEGain = Convert.ToSingle(values[1]);
                            if (npts > 2) Spectrum_IO.st_DataArray[arrayIndex].fEQuad = Convert.ToSingle(values[2]);
                        }
                        else if (header == "$FWHM_CAL:")                          // FWHM calibration
                        {
                            // Same layout as $MCA_CAL:, with the values mapped to the FWHM offset,
                            // slope and quadratic term.
                            int npts = Convert.ToInt32(SR.ReadLine());
                            s = SR.ReadLine();                     // read the line
                            values = Spectrum_IO.ParseDelimitedString(s, npts, false);
                            if (npts > 0) Spectrum_IO.st_DataArray[arrayIndex].fFWZero = Convert.ToSingle(values[0]);
                            if (npts > 1) Spectrum_IO.st_DataArray[arrayIndex].fFWSlope = Convert.ToSingle(values[1]);
                            if (npts > 2) Spectrum_IO.st_DataArray[arrayIndex].fFWQuad = Convert.ToSingle(values[2]);
                        }
                        else if (header == "$ENER_DATA:")                          // energy calibration (x, y pts) additional
                        {
                            // A count line, then one centroid/energy pair per line. The count is
                            // stored as nFWpts, and the matching FWHM entries are zeroed because
                            // this section carries none. Write puts its pairs under
                            // $MCA_CAL_DATA:, which has no branch here.
                            Spectrum_IO.st_DataArray[arrayIndex].nFWpts = Convert.ToInt32(SR.ReadLine());
                            for (int j = 0; j < Spectrum_IO.st_DataArray[arrayIndex].nFWpts; j++)
                            {
                                s = SR.ReadLine();                     // read the line
                                values = Spectrum_IO.ParseDelimitedString(s, 2, false);
                                Spectrum_IO.st_DataArray[arrayIndex].fCentroid[j] = Convert.ToSingle(values[0]);
                                Spectrum_IO.st_DataArray[arrayIndex].fEnergy[j] = Convert.ToSingle(values[1]);
                                Spectrum_IO.st_DataArray[arrayIndex].fFWHM[j] = 0;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // On failure the slot keeps whatever was stored before the exception, and the
                // exception text is returned as the message.
                Err.HandleException("SPE_IO Read", ex);
                message = ex.Message;
                return false;
            }
            message = string.Empty;
            // A gain of zero or less counts as missing calibration. The calibration then becomes
            // linear over 0 to 3000 keV; for example, 1024 channels give about 2.93 keV per
            // channel. The read still reports success, with the warning as the message.
            if (Spectrum_IO.st_DataArray[arrayIndex].fEGain <= 0)
            {
                Spectrum_IO.st_DataArray[arrayIndex].fEZero = 0;
                Spectrum_IO.st_DataArray[arrayIndex].fEGain = 3000f / (float)Spectrum_IO.st_DataArray[arrayIndex].nChannels;
                Spectrum_IO.st_DataArray[arrayIndex].fEQuad = 0;
                message = "WARNING: NO CALIBRATION FOUND IN FILE!" + newLine + newLine +
                 "Setting calibration range to 3000 keV";
            }
            return true;
        }


        /// <summary>
        /// Write an SPE format Spectrum file
        /// </summary>
        /// <param name="fileName">Path of file to be written</param>
        /// <param name="st_Data">calibrated data to write</param>
        /// <returns>false if error occurred</returns>
        public static bool Write(string fileName, ref ST_DATA st_Data)
        {
            try
            {
                using (StreamWriter w = new StreamWriter(fileName))
                {

                    // Sections are written in a fixed order: title, times, counts, sample
                    // identity, data type, energy calibration, then the optional calibration
                    // pairs, FWHM calibration and pairs, efficiency pairs, and finally the
                    // detector description.
                    w.WriteLine("$SPEC_ID:");
                    w.WriteLine(st_Data.szSampleTitle);
                    w.WriteLine("$MEAS_TIM:");
                    // Live and real time share one line separated by a space, the layout Read
                    // splits with ParseDelimitedString.
                    string measTime = (st_Data.fLiveTime.ToString() + " " + st_Data.fRealTime.ToString());
                    w.WriteLine(measTime);
                    w.WriteLine("$DATE_MEA:");
                    w.WriteLine(Spectrum_IO.DateToString(st_Data.stAcqStartTime));
                    w.WriteLine("$DATA:");
                    // The channel range is written as "0 last", e.g. "0 1023" for 1024 channels,
                    // which Read turns back into nChannels 1024.
                    int channels = Convert.ToInt32(st_Data.nChannels - 1);
                    w.WriteLine("0 " + channels.ToString());
                    for (int chan = 0; chan < st_Data.nChannels; chan++)
                    {
                        // Each count is right-aligned in an 8-character field, one channel per
                        // line.
                        w.WriteLine(st_Data.specData[chan].ToString().PadLeft(8));
                    }
                    w.WriteLine("$SAMPLE_DESCRIPTION:");
                    w.WriteLine(st_Data.szSampleIdent);
                    w.WriteLine("$DATA_TYPE:");
                    w.WriteLine("PHA");
                    w.WriteLine("$MCA_CAL:");
                    // The count 3 tells Read to take offset, gain and quadratic term from the next
                    // line.
                    w.WriteLine("3");
                    measTime = st_Data.fEZero.ToString() + " " + st_Data.fEGain.ToString() + " " + st_Data.fEQuad.ToString();
                    w.WriteLine(measTime);
                    // Calibration pairs are written only when nFWpts is positive, and that same
                    // count drives both the centroid/energy block and the energy/FWHM block below.
                    if (st_Data.nFWpts > 0)
                    {
                        w.WriteLine("$MCA_CAL_DATA:");
                        w.WriteLine(st_Data.nFWpts.ToString());
                        for (int i = 0; i < st_Data.nFWpts; i++)
                        {
                            w.WriteLine(st_Data.fCentroid[i].ToString() + "  " + st_Data.fEnergy[i].ToString());
                        }
                    }
                    // The three-term FWHM calibration is written only when lFWtype is 0. For other
                    // types no $FWHM_CAL: section appears, and Read leaves the slot's FWHM
                    // coefficients as they were.
                    if (st_Data.lFWtype == 0)
                    {
                        w.WriteLine("$FWHM_CAL:");
                        w.WriteLine("3");
                        measTime = st_Data.fFWZero.ToString() + " " + st_Data.fFWSlope.ToString() + " " + st_Data.fFWQuad.ToString();
                        w.WriteLine(measTime);
                    }
                    if (st_Data.nFWpts > 0)
                    {
                        w.WriteLine("$FWHM_CAL_DATA:");
                        w.WriteLine(st_Data.nFWpts.ToString());
                        for (int i = 0; i < st_Data.nFWpts; i++)
                        {
                            w.WriteLine(st_Data.fEnergy[i].ToString() + "  " + st_Data.fFWHM[i].ToString());
                        }
                    }
                    // Efficiency pairs use their own count nEffprs; Read has no branch for this
                    // section, so it skips these lines.
                    if (st_Data.nEffprs > 0)
                    {
                        w.WriteLine("$EFF_CAL_DATA:");
                        w.WriteLine(st_Data.nEffprs.ToString());
                        for (int i = 0; i < st_Data.nEffprs; i++)
                        {
                            w.WriteLine(st_Data.fEffEnergy[i].ToString() + "  " + st_Data.fEfficiency[i].ToString());
                        }
                    }
                    w.WriteLine("$SPEC_REM:");
                    w.WriteLine(st_Data.szDetectorDesc);
                }
            }
            catch (Exception ex)
            {
                // A failure part-way through leaves a partly written file, and false is returned.
                Err.HandleException("SPE_IO Write", ex);
                return false;
            }
            return true;
        }

    }
}
