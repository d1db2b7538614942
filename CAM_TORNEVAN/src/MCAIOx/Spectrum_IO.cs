/*
 * Reads and writes IMS-style text spectrum files and fits their energy and resolution
 * calibrations. IMS2_IO.Read scans the file line by line, dispatches on each section keyword and
 * fills one slot of the shared Spectrum_IO.st_DataArray. Sections whose data runs to the next '#'
 * line hand that line back for another pass. Energy and resolution points are reduced to
 * coefficients with LQFit.DoFit, and efficiency points with POLYFIT.FIT. IMS2_IO.Write produces
 * the same section layout from one ST_DATA, and LQFit computes linear and quadratic least-squares
 * fits with their residuals per degree of freedom.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MCAIOx {
    internal static class IMS2_IO
    {
        // This class handles IMS2 style text spectrum files.

        private static string newLine = Environment.NewLine;

        /// <summary>
        /// Returns true with message empty or holding the no-calibration warning, or false with the
        /// exception text after Err.HandleException. Only a spectrum read allocates st_DataArray,
        /// with one primary slot plus the background and reference slots.
        /// </summary>
        internal static bool Read(string fileName, Spectrum_IO.spectrumType spectrumType, out string message)
        {
            message = string.Empty;

            int currentspec = 0;

            // Set currentspec to the approriate spectrum depending on the spectrum type.
            // if it's anything else, it'll be the primary, so it's already set.
            try {
                if (spectrumType == Spectrum_IO.spectrumType.spectrum)
                {
                   // only ever reading one spectrum from text files, so don't even worry about it as a text field.
                   Spectrum_IO.nPrimarySpectra = 1;
                   Spectrum_IO.st_DataArray = new ST_DATA[Spectrum_IO.nPrimarySpectra + 2];
                   // The +2 is to account for the background and Reference spectra
                   int i = 0;
                   for (; i < Spectrum_IO.nPrimarySpectra + 2; i++)
                   {
                       Spectrum_IO.st_DataArray[i] = new ST_DATA();
                   }
                }
                else if (spectrumType == Spectrum_IO.spectrumType.background)
                {
                   // Background and reference reads only index into the array; they depend on an
                   // earlier spectrum read having created it with the two extra slots.
                   currentspec = Spectrum_IO.BackgroundSpectrumIndex;
                }
                else if (spectrumType == Spectrum_IO.spectrumType.reference)
                {
                   currentspec = Spectrum_IO.ReferenceSpectrumIndex;
                }

                using (StreamReader sr = new StreamReader(fileName))
                {
                    // Read the file section by section
                    while (!sr.EndOfStream)
                    {
                        // Keyword lines are upper-cased and trimmed before matching, so
                        // "#g_Energy" and "#G_ENERGY" match alike; blank lines between sections
                        // are skipped.
                        string line = sr.ReadLine().ToUpper().Trim();
                        if (line.Length == 0) continue;
                        bool stopReading = false;
                        // When a section ends on the next section's line, that line is handled on the next pass.
                        bool reparse;
                        // A continue inside this do-while jumps to the while (reparse) test.
                        // Sections that leave reparse false go back to the outer loop for a fresh
                        // line; sections that set it run the dispatch again on the '#' line they
                        // stopped at.
                        do
                        {
                        reparse = false;
                        string[] items = Spectrum_IO.ParseDelimitedString(line, 0, false);

                        // The break leaves the do-while, and stopReading then ends the outer loop,
                        // so nothing after STOP is read.
                        if (items[0] == "STOP")
                        { // The universal ender of all IMS files.  Stop reading.
                            stopReading = true;
                            break;
                        }
                        else if (items[0] == "#HEADER")
                        {// Header, sample title, line 1 of 1
                            // The title is the next line exactly as read, neither upper-cased nor
                            // trimmed. Anything after #Header on the keyword line is ignored.
                            Spectrum_IO.st_DataArray[currentspec].szSampleTitle = sr.ReadLine();
                            continue; 
                        }
                        else if (items[0] == "#COMMENT")
                        {// Comment lines, the first four are kept as sample descriptions.
                            // Lines up to the next one starting with '#' are comments; only the
                            // first four are kept and later ones are counted and dropped. Reaching
                            // end of file inside this section makes StartsWith throw, which ends
                            // the read with false.
                            int lineCount = 1;
                            string cline = sr.ReadLine();
                            while (!cline.StartsWith("#"))
                            {
                                switch (lineCount)
                                {
                                    case 1:
                                        Spectrum_IO.st_DataArray[currentspec].szSampleDesc1 = cline;
                                        break;
                                    case 2:
                                        Spectrum_IO.st_DataArray[currentspec].szSampleDesc2 = cline;
                                        break;
                                    case 3:
                                        Spectrum_IO.st_DataArray[currentspec].szSampleDesc3 = cline;
                                        break;
                                    case 4:
                                        Spectrum_IO.st_DataArray[currentspec].szSampleDesc4 = cline;
                                        break;
                                    default:
                                        break;
                                }
                                lineCount++;
                                cline = sr.ReadLine();
                            }
                            // The line that ended the comments is the next section keyword, so it
                            // is upper-cased and sent back through the dispatch.
                            line = cline.ToUpper();
                            reparse = true;
                            continue;
                        }
                        else if (items[0] == "#COLLECTION")
                        {// #Collection
                            // A single data line holds the start date and time, the stop date and
                            // time, then the sample quantity. The units are always set to the same
                            // text, and fewer than five items throws and fails the read.
                            items = Spectrum_IO.ParseDelimitedString(sr.ReadLine(), 0, false);
                            string sampStartTime = items[0] + " " + items[1];
                            Spectrum_IO.st_DataArray[currentspec].stSampleStartTime = Spectrum_IO.StringToDate(sampStartTime);
                            string sampStopTime = items[2] + " " + items[3];
                            Spectrum_IO.st_DataArray[currentspec].stSampleStopTime = Spectrum_IO.StringToDate(sampStopTime);
                            Spectrum_IO.st_DataArray[currentspec].fSampleWeight = Convert.ToSingle(items[4]);
                            Spectrum_IO.st_DataArray[currentspec].szSampleUnits = "Standard Cubic Meters";
                            continue;
                        }
                        else if (items[0] == "#SAMPLE")
                        {// #Sample, nothing to read
                            continue;
                        }
                        else if (items[0] == "#ACQUISITION")
                        {// #Acquisition  date time realtime livetime
                            // A single data line holds date, time, real time and live time, in
                            // that order.
                            items = Spectrum_IO.ParseDelimitedString(sr.ReadLine(), 0, false);
                            string acqTime = items[0] + " " + items[1];
                            Spectrum_IO.st_DataArray[currentspec].stAcqStartTime = Spectrum_IO.StringToDate(acqTime);
                            string realTime = items[2];
                            Spectrum_IO.st_DataArray[currentspec].fRealTime = Convert.ToSingle(realTime);
                            string liveTime = items[3];
                            Spectrum_IO.st_DataArray[currentspec].fLiveTime = Convert.ToSingle(liveTime);
                            continue;
                        }
                        else if (items[0] == "#CALIBRATION")
                        {// #Calibration
                            // Only the first two items are used, as one date and time.
                            items = Spectrum_IO.ParseDelimitedString(sr.ReadLine(), 0, false);
                            string calTime = items[0] + " " + items[1];
                            // We don't support multiple calibration times, so set both to the same...
                            Spectrum_IO.st_DataArray[currentspec].stEffCalTime = Spectrum_IO.StringToDate(calTime);
                            Spectrum_IO.st_DataArray[currentspec].stEnergyCalTime = Spectrum_IO.StringToDate(calTime);
                            continue;
                        }
                        // These are the calibration points.
                        else if (items[0] == "#G_ENERGY" || items[0] == "#ENERGY")
                        { // #g_Energy
                            // Each line gives an energy then a channel, read until the next '#'
                            // line, which stays in line for the reparse.
                            List<float> energyCalP = new List<float>();
                            List<float> channelP = new List<float>();
                            line = sr.ReadLine();
                            while (!line.StartsWith("#"))
                            {
                                items = Spectrum_IO.ParseDelimitedString(line, 0, false);
                                energyCalP.Add(Convert.ToSingle(items[0]));
                                channelP.Add(Convert.ToSingle(items[1]));
                                line = sr.ReadLine().ToUpper();
                            }
                            // Calc the energy cal now to avoid confusion
                            float[] chanF = new float[energyCalP.Count];
                            float[] energP = new float[energyCalP.Count];
                            int point = 0;
                            for (; point < energyCalP.Count; point++)
                            {
                                 // Channel needs to go in first, since it will become slope.
                                 chanF[point] = channelP[point];
                                 energP[point] = energyCalP[point];
                             }
                             LQFit.FitResults fr = new LQFit.FitResults();
                             // Channel is x and energy is y, so the fit yields fEZero and fEGain
                             // directly. For example, points (channel 100, 300 keV) and (channel
                             // 200, 600 keV) give slope 3 and zero 0.
                             LQFit.DoFit(chanF, energP, ref fr);
                             // The fit with the smaller residual per degree of freedom wins. For
                             // fewer than three points DoFit sets linearChiSq to -1 and
                             // quadraticChiSq to 999, so those cases take the linear branch; zero
                             // or one point yields zero 0 and gain 1.
                             if (fr.linearChiSq < fr.quadraticChiSq)
                             {// Linear fit better
                                 Spectrum_IO.st_DataArray[currentspec].fEZero = fr.linearZero;
                                 Spectrum_IO.st_DataArray[currentspec].fEGain = fr.linearSlope;
                                 Spectrum_IO.st_DataArray[currentspec].fEQuad = 0.0f;
                             }
                             else
                             {// Quadratic Better
                                 Spectrum_IO.st_DataArray[currentspec].fEZero = fr.quadraticZero;
                                 Spectrum_IO.st_DataArray[currentspec].fEGain = fr.quadraticSlope;
                                 Spectrum_IO.st_DataArray[currentspec].fEQuad = fr.quadraticQuad;
                             }
                             reparse = true;
                        }
                        // These aren't cal points, but the FWHM points are just below the energies, and should be
                        // included in the cal data.
                        // This means they need to be after the g_energy points for this to work.
                        // It also needs the g_Energy points to determine the channel the FWHM occurs at.
                        else if (items[0] == "#G_RESOLUTION" || items[0] == "#RESOLUTION")
                        {// Energy and FWHM columns
                            // Resolution lines give energy then FWHM. This section must follow the
                            // energy section, because each centroid is computed from the energy
                            // calibration already stored in this slot.
                            List<float> energyCalP = new List<float>();
                            List<float> resolutionP = new List<float>();
                            line = sr.ReadLine();
                            while (!line.StartsWith("#"))
                            {
                                items = Spectrum_IO.ParseDelimitedString(line, 0, false);
                                energyCalP.Add(Convert.ToSingle(items[0]));
                                resolutionP.Add(Convert.ToSingle(items[1]));
                                line = sr.ReadLine().ToUpper();
                            }
                            // We'll use the points we got from the Energy Cal to calculate here

                            int point = 0;
                            for (; point < energyCalP.Count; point++)
                            {
                                // Each point is stored with its energy, the channel that energy
                                // maps to and its FWHM, and nFWpts records how many were stored.
                                Spectrum_IO.st_DataArray[currentspec].fEnergy[point] = energyCalP[point];
                                Spectrum_IO.st_DataArray[currentspec].fCentroid[point] = (float) Utils.EnergyToChannel(Spectrum_IO.st_DataArray[currentspec] , energyCalP[point]);
                                Spectrum_IO.st_DataArray[currentspec].fFWHM[point] = resolutionP[point];
                            }
                            Spectrum_IO.st_DataArray[currentspec].nFWpts = energyCalP.Count;                            

                            // need to perform the fit here before we save it.
                            float[] energF = new float[energyCalP.Count];
                            float[] resolF = new float[energyCalP.Count];
                            point = 0;
                            for (; point < energyCalP.Count; point++)
                            {
                                 // FWHM is fitted against the square root of the energy.
                                 energF[point] = (float) Math.Sqrt((double) energyCalP[point]);
                                 resolF[point] = resolutionP[point];
                             }
                             LQFit.FitResults fr = new LQFit.FitResults();
                             // x is the square root of energy and y is the FWHM, so the linear
                             // result is FWHM = C0 + C1·√E and the quadratic one adds C2·E,
                             // matching the equation strings. For example, a 100 keV point enters
                             // the fit as x = 10.
                             LQFit.DoFit(energF, resolF, ref fr);
                             if (fr.linearChiSq < fr.quadraticChiSq)
                             {// Linear fit better
                                 Spectrum_IO.st_DataArray[currentspec].fFWZero = fr.linearZero;
                                 Spectrum_IO.st_DataArray[currentspec].fFWSlope = fr.linearSlope;
                                 Spectrum_IO.st_DataArray[currentspec].fFWQuad = 0.0f;
                                 Spectrum_IO.st_DataArray[currentspec].szFwEqn = "FWHM = C0 + C1*Sqrt(E) [E in keV])";
                             }
                             else
                             {// Quadratic Better
                                 Spectrum_IO.st_DataArray[currentspec].fFWZero = fr.quadraticZero;
                                 Spectrum_IO.st_DataArray[currentspec].fFWSlope = fr.quadraticSlope;
                                 Spectrum_IO.st_DataArray[currentspec].fFWQuad = fr.quadraticQuad;
                                 Spectrum_IO.st_DataArray[currentspec].szFwEqn = "FWHM = C0 + C1*Sqrt(E) + C2*E [E in keV])";
                             }
                             Spectrum_IO.st_DataArray[currentspec].fFWCubic = 0.0f;
                             Spectrum_IO.st_DataArray[currentspec].fFWPower = 1.0f;
                             // Whichever fit wins, the width model type becomes
                             // GenieFwhmType.RadSentries with cubic term 0 and power 1.
                             Spectrum_IO.st_DataArray[currentspec].lFWtype = (int) GenieFwhmType.RadSentries;
                             reparse = true;
                        }
                        // These are the various other calibration values.
                        else if (items[0] == "#G_EFFICIENCY" || items[0] == "#EFFICIENCY")
                        { // #g_Efficiency -- Format = Energy  Efficiency
                            // Efficiency pairs go straight into the slot's arrays as they are
                            // read, and nEffprs is reset here and counts them.
                            int point = 0;
                            Spectrum_IO.st_DataArray[currentspec].nEffprs = 0;
                            line = sr.ReadLine();
                            while (!line.StartsWith("#"))
                            {
                                items = Spectrum_IO.ParseDelimitedString(line, 0, false);
                                Spectrum_IO.st_DataArray[currentspec].fEffEnergy[point] = Convert.ToSingle(items[0]);
                                Spectrum_IO.st_DataArray[currentspec].fEfficiency[point] = Convert.ToSingle(items[1]);
                                Spectrum_IO.st_DataArray[currentspec].nEffprs++; // Increment count
                                point++; // Increment local counter
                                line = sr.ReadLine().ToUpper();
                            }
                            // Perform efficiency fit.
                            int numPoints;
                            double[] x1, y1, sig;
                            int ndeg;
                            int modev;
                            double[] w;
                            double variance;

                            numPoints = Spectrum_IO.st_DataArray[currentspec].nEffprs;

                            x1 = new double[numPoints];
                            y1 = new double[numPoints];
                            sig = new double[numPoints];

                            // Polyfit works in log domain
                            for (int i = 0; i < numPoints; i++)
                            {
                                // Both energy and efficiency are logged, so each must be positive:
                                // Math.Log gives negative infinity for zero and NaN for a negative
                                // value.
                                x1[i] = Math.Log(Spectrum_IO.st_DataArray[currentspec].fEffEnergy[i]);
                                y1[i] = Math.Log(Spectrum_IO.st_DataArray[currentspec].fEfficiency[i]);
                                sig[i] = 1.0;
                            }
                            ndeg = 5;
                            modev = 0;  // deviation equal to 0 because all sigmas are equal
                            w = new double[8]; // length ndeg +3

                                // Fit the polynomial with known points
                            POLYFIT.FIT(x1, y1, sig, numPoints, ndeg, modev, w, out variance);
                                // Store the results
                            Spectrum_IO.st_DataArray[currentspec].lEnergyUnits = (int) EnergyUnitFlag.keV;
                            // Only w[0] through w[4] are copied, into the five high-side
                            // coefficients. The stored degree is Degree4 with a knee of 1 and no
                            // low-side terms.
                            Spectrum_IO.st_DataArray[currentspec].fEff0High = (float)w[0];
                            Spectrum_IO.st_DataArray[currentspec].fEff1High = (float)w[1];
                            Spectrum_IO.st_DataArray[currentspec].fEff2High = (float)w[2];
                            Spectrum_IO.st_DataArray[currentspec].fEff3High = (float)w[3];
                            Spectrum_IO.st_DataArray[currentspec].fEff4High = (float)w[4];
                            Spectrum_IO.st_DataArray[currentspec].lEFFDegreeLow = 0;
                            Spectrum_IO.st_DataArray[currentspec].fEFFknee = 1.0f;
                            Spectrum_IO.st_DataArray[currentspec].lEFFDegreeHigh = (int) TotalEffDegreeType.Degree4;
                            reparse = true;

                        }
                        else if (items[0] == "#TOTALEFF")
                       { // Upper and lower limits.  Not going to support currently, as I don't have a file with it.
                        }
                        else if (items[0] == "#G_SPECTRUM" || items[0] == "#SPECTRUM")
                        {
                            // The first line after the keyword holds the channel count in its
                            // first item; each later line starts with a channel number followed by
                            // counts.
                            int channel = 0;
                            int currChan = -1;
                            line = sr.ReadLine();
                            items = Spectrum_IO.ParseDelimitedString(line, 0, false);
                            Spectrum_IO.st_DataArray[currentspec].nChannels = Convert.ToInt32(items[0]);
                            line = sr.ReadLine();
                            while (!line.StartsWith("#") && !line.StartsWith("STOP"))
                            {// Note, a space exists at the start of a line, so # isn't actually the first character - grr
                                if (line.Length == 0)
                                {
                                    line = sr.ReadLine().Trim().ToUpper();
                                    break;
                                }
                                items = Spectrum_IO.ParseDelimitedString(line, 0, false);
                                // The first data line sets the base channel number, and each later
                                // line must start at that base plus the number of values read so
                                // far. With a first line "1 10 20 30 40 50", the base is 1 and
                                // channel ends at 5, so the next line must start with 6.
                                if (channel == 0)
                                    currChan = Convert.ToInt32(items[0]);

                                // A line whose starting number breaks the sequence ends the
                                // section without being stored; the values read before it are
                                // kept.
                                if (channel + currChan == Convert.ToInt32(items[0]))
                                {// Number consistent.
                                    try
                                    {
                                        int point = 0;
                                        // A value that fails to convert ends this line. channel
                                        // keeps the values counted before it, and the next line's
                                        // starting number is checked against that count.
                                        for (; point < (items.Length - 1); point++)
                                        {// Skip the first value
                                            Spectrum_IO.st_DataArray[currentspec].specData[channel] = Convert.ToSingle(items[point + 1]);
                                            channel++;
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        // A bad value ends this line of channels.
                                    }
                                    // Lines after the first are trimmed, so a following '#'
                                    // keyword or STOP is caught by the loop test. At end of file
                                    // the last data line stays in line and, on reparse, matches no
                                    // keyword.
                                    if (!sr.EndOfStream)
                                        line = sr.ReadLine().Trim().ToUpper();
                                    else
                                        break;
                                }
                                else
                                {
                                    System.Diagnostics.Debug.Print("RMS_IO-F- Invalid starting channel number");
                                    break;
                                }
                            }
                            // However the section ended, the current line goes back through the
                            // dispatch, so a STOP line here ends the read.
                            reparse = true;
                        }
                        } while (reparse);
                        if (stopReading) break;
                    } // End of file read
                } // Closes file stream

                // Populate the unused critical fields if possible:
                if (Spectrum_IO.st_DataArray[currentspec].fEGain == 0.0)
                {
                     // A zero gain after all sections means no energy calibration was set, so 3000
                     // keV is spread linearly over the channels. For example, 1024 channels give a
                     // gain of about 2.93 keV per channel. With nChannels still 0 the float
                     // division gives infinity rather than throwing.
                     Spectrum_IO.st_DataArray[currentspec].fEZero = 0;
                     Spectrum_IO.st_DataArray[currentspec].fEGain = 3000.0f / Spectrum_IO.st_DataArray[currentspec].nChannels;
                     Spectrum_IO.st_DataArray[currentspec].fEQuad = 0.0f;
                     message = "WARNING: NO CALIBRATION FOUND IN FILE!" + newLine + newLine +
                                  "Setting Setting calibration range to 3000 keV";
                }
            }
            catch (Exception ex)
            {
                Err.HandleException("IMS2_IO Read-F- ", ex);
                message = ex.Message;
                return false;
            }
            return true;
        }


        /// <summary>
        /// Writes one ST_DATA in the section order Read handles: header, comments, collection,
        /// acquisition, calibration, energy, resolution and efficiency points, then the spectrum.
        /// Any exception returns false with nothing reported, and whatever was already written
        /// stays in the file.
        /// </summary>
        public static bool Write(string fileName, ref ST_DATA st_Data)
        {
            try
            {
                using (StreamWriter sr = new StreamWriter(fileName))
                {
                    // Write version #3 identifiers, that we're writing out an IMS3 file.
                    string version = "3";  // Seems to crash if we don't have this.
                    // Read takes only the next line as the title. The three placeholder lines
                    // after it match no keyword, so Read passes over them.
                    sr.WriteLine("#Header " + version);
                    sr.WriteLine(st_Data.szSampleTitle);
                    sr.WriteLine("sample reference identification");
                    sr.WriteLine("measurement identification, background measurement identification");
                    sr.WriteLine("transmit date, transmit time ");

                    sr.WriteLine("#Comment");
                    // A null description writes an empty line, which Read keeps as a comment. A
                    // description starting with '#' would end the comment section early when read
                    // back.
                    sr.WriteLine(st_Data.szSampleDesc1);
                    sr.WriteLine(st_Data.szSampleDesc2);
                    sr.WriteLine(st_Data.szSampleDesc3);
                    sr.WriteLine(st_Data.szSampleDesc4);

                    sr.WriteLine("#Collection");
                    // Start and stop each appear as an IMS date string and a long time string,
                    // followed by the quantity right-aligned in ten characters, in the order Read
                    // takes them.
                    string sampleDate = st_Data.stSampleStartTime.ToIMSDateString() + " ";
                    String sampleStart = st_Data.stSampleStartTime.ToLongTimeString() + "   ";
                    String sampleStop = st_Data.stSampleStopTime.ToIMSDateString() + " ";
                    String sampleStopTime = st_Data.stSampleStopTime.ToLongTimeString() + " ";

                    string sampleWeight = st_Data.fSampleWeight.ToString("0.00").PadLeft(10);

                    sr.WriteLine(sampleDate + sampleStart + sampleStop + sampleStopTime + sampleWeight);

                    sr.WriteLine("#Acquisition");
                    string acqDate = st_Data.stAcqStartTime.ToIMSDateString();
                    string acqStart = st_Data.stAcqStartTime.ToLongTimeString();
                    // Real and live time are right-aligned after the acquisition date and time, in
                    // the order Read parses them.
                    string realTime = st_Data.fRealTime.ToString("0.00").PadLeft(11);
                    string liveTime = st_Data.fLiveTime.ToString("0.00").PadLeft(15);

                    sr.WriteLine(acqDate + " " + acqStart + realTime + liveTime);

                    sr.WriteLine("#Calibration");
                    // Only the efficiency calibration time is written; Read assigns it to both
                    // calibration times.
                    string calDate = st_Data.stEffCalTime.ToIMSDateString();
                    string calTime = st_Data.stEffCalTime.ToLongTimeString();

                    sr.WriteLine(calDate + " " + calTime);
                    sr.WriteLine("#g_Energy");
                    // Stored points are written as energy, centroid channel and a zero third
                    // column, which Read takes as energy then channel.
                    for (int i = 0; i < st_Data.nFWpts; i++)
                        sr.WriteLine(st_Data.fEnergy[i].ToString("0.00").PadRight(17) + st_Data.fCentroid[i].ToString("0.00").PadRight(17) + "0.0000");
                    // With no stored points, emit points from the calibration coefficients.
                    if (st_Data.nFWpts == 0 && st_Data.nChannels > 0)
                        for (int i = 1; i <= 4; i++)
                        {
                            // The integer product divided by 4.0 gives channels at each quarter of
                            // the range. With 1024 channels, zero 0, gain 3 and no quadratic term,
                            // the points are channels 256, 512, 768 and 1024 at 768, 1536, 2304
                            // and 3072 keV.
                            double ch = st_Data.nChannels * i / 4.0;
                            double en = st_Data.fEZero + st_Data.fEGain * ch + st_Data.fEQuad * ch * ch;
                            sr.WriteLine(en.ToString("0.00").PadRight(17) + ch.ToString("0.00").PadRight(17) + "0.0000");
                        }
                    sr.WriteLine("#g_Resolution");
                    // Each stored energy is paired with its FWHM; these are the same points the
                    // energy section wrote.
                    for (int i = 0; i < st_Data.nFWpts; i++)
                        sr.WriteLine(st_Data.fEnergy[i].ToString("0.00").PadRight(17) + st_Data.fFWHM[i].ToString("0.0000").PadRight(17) + "0.000000");
                    sr.WriteLine("#g_Efficiency");
                    // Efficiencies are written with ten decimal places. Read takes the log of
                    // each, so a value that rounds to zero here reads back as negative infinity in
                    // the fit.
                    for (int i = 0; i < st_Data.nEffprs; i++)
                        sr.WriteLine(st_Data.fEffEnergy[i].ToString("0.00").PadRight(17) +
                                                     st_Data.fEfficiency[i].ToString("0.0000000000").PadRight(17) +
                                                     "0.000000000000");
                    sr.WriteLine("#g_Spectrum");
                    // The energy at channel nChannels follows the channel count on this line, but
                    // Read uses only the count. For 1024 channels with zero 0, gain 3 and no
                    // quadratic term, the line shows 1024 and 3072.
                    double max_ene = st_Data.fEZero +
                                           st_Data.fEGain * st_Data.nChannels +
                                           st_Data.fEQuad * Math.Pow(st_Data.nChannels, 2);
                    sr.WriteLine(st_Data.nChannels.ToString("0").PadRight(6) + max_ene.ToString("0"));

                    // Loop through the data, but only 5 channels at a time.
                    string specString = "";
                    int spectrum = 0;
                    // Full rows of five values come first, and integer division leaves any
                    // remainder for the block below. For example, 1027 channels give 205 full rows
                    // covering 1025 values.
                    int colwrite = st_Data.nChannels / 5;
                    String [] write = new String[6];
                    for (int i = 1; i <= colwrite; i++)
                    {
                        // Each row starts with the one-based channel number of its first value;
                        // Read only checks that these numbers continue in sequence from the first
                        // row.
                        write[0] = (spectrum+1).ToString().PadRight(6);
                        for (int j = 0; j <= 4;j++)
                        {
                            // Counts below 10e8, one billion, print as whole numbers with any
                            // fraction rounded away; larger counts use exponent notation.
                            if (st_Data.specData[spectrum + j] < 10e8)
                                write[j + 1] = st_Data.specData[spectrum + j].ToString("0").PadRight(11);
                            else
                                write[j + 1] = st_Data.specData[spectrum + j].ToString("0.000E+00").PadRight(11);

                        }
                        specString = write[0] + write[1] + write[2] + write[3] + write[4] + write[5];
                        sr.WriteLine(specString);
                        spectrum = spectrum + 5;
                    }

                    // Take care of remainder
                    if (spectrum <= st_Data.nChannels - 1)
                    {
                        // After the full rows, spectrum equals five times their count. When
                        // nChannels is a multiple of five it equals nChannels and no remainder row
                        // is written; with 1027 channels this row starts at 1026 and holds 2
                        // values.
                        write[0] = (spectrum + 1).ToString().PadRight(6);
                        int remainder = st_Data.nChannels - spectrum;
                        for (int j = 0; j < remainder; j++)
                        {
                            if (st_Data.specData[spectrum + j] < 10e8)
                                write[j + 1] = st_Data.specData[spectrum + j].ToString("0").PadRight(11);
                            else
                                write[j + 1] = st_Data.specData[spectrum + j].ToString("0.000E+00").PadRight(11);

                        }
                        // Slots past the remainder still hold text from the last full row, so they
                        // are blanked before the row is joined.
                        for (int j = remainder; j < 5; j++)
                        {
                            write[j + 1] = "          ";
                        }

                        specString = write[0] + write[1] + write[2] + write[3] + write[4] + write[5];
                        sr.WriteLine(specString);
                    }
                    // Done printing spectrum.


                } // Closes Stream
            }
            catch (Exception)
            {
                return false; // Couldn't open file for writing.
            }
            return true;
        }

    }

    // Least Squares fit for linear and quadratic fitting of X and Y data
    internal class LQFit 
    {
        #region Members
        private const bool DEBUG_INFO = false;
        #endregion

        #region Structures
        /// <summary>
        /// Holds both fits. Each ChiSq is the squared-residual sum divided by the degrees of
        /// freedom, except the marker values -1 and 999 set for fewer than three points.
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

        #region Functions
        /// <summary>
        /// Fits y = zero + slope·x and y = zero + slope·x + quad·x² by least squares and stores
        /// both in fr. Only xData's length is checked, so yData must be at least as long. With
        /// fewer than three points the quadratic coefficients are not written and fr keeps whatever
        /// it held.
        /// </summary>
        internal static void DoFit(float[] xData, float[] yData, ref FitResults fr) 
        {
            int numPoints;
            double xj,yj;
            double SX1 = 0.0, SX2 = 0.0, SX3 = 0.0, SX4 = 0.0;
            double SY1 = 0.0, SXY = 0.0, SXXY = 0.0;
            double AX4, BX4, CX3CX4, CX3CY, CX2CY;
            double DEN = 0.0;
            double A = 0.0, B = 0.0, QDEN = 0.0;
            double C = 0.0, D = 0.0, E = 0.0;


            // With zero or one point, the result is the identity line: zero 0 and slope 1.
            if (xData.Length < 2)
            { // No fit possible, return the defaults
                fr.linearZero = 0.0f;
                fr.linearSlope = 1.0f;
                fr.linearChiSq = -1.0f;
                fr.quadraticChiSq = 999.0f;
            }
            else if (xData.Length == 2)
            { // No fit possible - plot two points
                
                // Two points give the exact line through them; for (100, 300) and (200, 600) the
                // slope is 300 / 100 = 3 and the zero is 600 − 200·3 = 0. Equal x values make the
                // float division give infinity or NaN.
                fr.linearSlope = (yData[1] - yData[0]) / (xData[1] - xData[0]);
                fr.linearZero = yData[1] - (xData[1] * fr.linearSlope);
                fr.linearChiSq = -1.0f;
                fr.quadraticChiSq = 999.0f;
            }
            else
            { // Begin fitting
                // Sum all the fit parameters
                for (int point = 0; point < xData.Length; point++)
                {
                    // Accumulates the power sums of x up to x⁴ and the sums of y, xy and x²y that
                    // the normal equations need.
                    xj = xData[point];
                    yj = yData[point];
                    SX1 = SX1 + xj;
                    SX2 = SX2 + (xj * xj);
                    SX3 = SX3 + (Math.Pow(xj,3.0));
                    SX4 = SX4 + (Math.Pow(xj,4.0));
                    SY1 = SY1 + yj;
                    SXY = SXY + (xj * yj);
                    SXXY = SXXY + (xj * xj * yj);
                }
                // Calculate matrix terms and assign to variables
                // to assist with matrix creation. Also calculate the denominator

                numPoints = xData.Length;

                // These are Cramer's rule terms: DEN solves the linear normal equations, and QDEN
                // solves the quadratic ones after the constant is eliminated. For x = 0, 1, 2 and
                // y = 1, 3, 5, DEN is 6, giving D = 1 and E = 2, and QDEN is 12, giving A = 0, B =
                // 2 and C = 1, the same line.
                AX4 = (numPoints * SX2) - (SX1 * SX1);
                BX4 = (numPoints * SX3) - (SX1 * SX2);
                CX2CY = (numPoints * SXY) - (SX1 * SY1);
                CX3CX4 = (numPoints * SX4) - (SX2 * SX2);
                CX3CY = (numPoints * SXXY) - (SX2 * SY1);
                DEN = (numPoints * SX2) - (Math.Pow(SX1, 2.0));

                // Linear coefficients
                D = ((SX2 * SY1) - (SX1 * SXY)) / DEN;
                E = ((numPoints * SXY) - (SX1 * SY1)) / DEN;

                // matrix QDEN is the denominator array of the quadratic cofficients

                QDEN = ((CX3CX4 * AX4) - (BX4 * BX4));

                // Construct matrices and solve for the quadratic coefficients 

                A = ((AX4 * CX3CY) - (CX2CY * BX4)) / QDEN;
                B = ((CX2CY * CX3CX4) - (BX4 * CX3CY)) / QDEN;
                C = (SY1 - (B * SX1) - (A * SX2)) / numPoints;

                double quadraticChiSq = 0.0;
                double linearChiSq = 0.0;

                for (int point = 0; point < xData.Length; point++)
                {
                    xj = xData[point];
                    yj = yData[point];

                    // Calculate errors for both quadratic and linear fits
                    // The error (residual) is equal to yj - the calculated
                    // y values. These values are calculated using the new coefficients
                    // and the x values (xj).

                    double ylinearcalc, ydiff, yquadraticcalc, yquadraticdiff;

                    // The residual of each fit at every input point is squared and added to that
                    // fit's sum.
                    ylinearcalc = (D + ((xj) * E));
                    ydiff = yj - ylinearcalc;
                    linearChiSq += (Math.Pow(ydiff,2.0));
                    yquadraticcalc = C + ((xj) * B) + ((xj) * (xj) * A);
                    yquadraticdiff = yj - yquadraticcalc;
                    quadraticChiSq += (Math.Pow(yquadraticdiff, 2.0));

                }
                // Error = ChiSq? / DOF (DOF = numPoints - num OF FitParams)
                linearChiSq = linearChiSq / (xData.Length - 2.0);
                // With exactly three points this divisor is zero, so the quadratic value becomes
                // infinity, or NaN when the residual sum is exactly zero. A NaN makes the callers'
                // less-than test false, so they take the quadratic branch.
                quadraticChiSq = quadraticChiSq / (xData.Length - 3.0);

                // D and E are the linear intercept and slope; C, B and A are the quadratic
                // constant, linear and squared coefficients.
                fr.linearZero = (float)D;
                fr.linearSlope = (float)E;
                fr.linearChiSq = (float) linearChiSq;
                fr.quadraticZero = (float)C;
                fr.quadraticSlope = (float)B;
                fr.quadraticQuad = (float)A;
                fr.quadraticChiSq = (float) quadraticChiSq;
            } // End Fitting
        }

        #endregion
    }
}
