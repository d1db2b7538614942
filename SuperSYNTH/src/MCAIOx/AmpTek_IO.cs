/*
 * Reads and writes an AmpTek text spectrum made of "KEY - value" header lines, a <<CALIBRATION>>
 * block of channel and energy pairs, and a <<DATA>> block of one count per line. Read fills one
 * slot of the shared Spectrum_IO.st_DataArray, chosen by the spectrum type. It fits the
 * calibration pairs with LQFit and falls back to a flat 3000 keV scale when no gain was set.
 * Background and reference reads write into the array that a primary read allocated. Write takes
 * one ST_DATA and emits the same sections, building calibration pairs from StandardEnergies
 * through Utils.EnergyToChannel.
 */
using System;
using System.Collections.Generic;
using System.IO;
namespace MCAIOx
{
    /// <summary>
    /// Holds no spectrum state of its own; every result of Read lands in Spectrum_IO's shared
    /// array.
    /// </summary>
    static internal class AmpTek_IO
    {
        #region AmpTek Methods

        /// <summary>
        /// Attempt to open and read a AmpTek datafile
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="spectrumType"></param>
        /// <param name="message">If the file is read successfully, message contains any warning that may have occurred, eg, if no energy calibration was found in the file</param>
        /// <returns></returns>
        static internal bool Read(string fileName, Spectrum_IO.SpectrumType spectrumType, out string message)
        {
            // message starts empty, so a read whose file carries a usable calibration reports
            // nothing.
            message = string.Empty;
            try
            {
                // Slot 0 takes the analysis spectrum; background and reference reads use the
                // indices Spectrum_IO defines instead.
                int acqSpec = 0;    //set default position to Analysis Spectrum

                if (spectrumType == Spectrum_IO.SpectrumType.spectrum)
                {
                    // A primary read replaces the whole array with one primary slot plus two more,
                    // dropping whatever the previous array held.
                    Spectrum_IO.nPrimarySpectra = 1;
                    //allocate array for ST_DATA structures
                    Spectrum_IO.st_DataArray = new ST_DATA[Spectrum_IO.nPrimarySpectra + 2];
                    //allocate memory for each structure
                    for (int i = 0; i < Spectrum_IO.nPrimarySpectra + 2; i++)
                    {
                        Spectrum_IO.st_DataArray[i] = new ST_DATA();
                    }
                }
                else if (spectrumType == Spectrum_IO.SpectrumType.background)
                {
                    // The existing slot is not cleared here, so any field the file lacks keeps the
                    // value it had before this read.
                    acqSpec = Spectrum_IO.BackgroundSpectrumIndex;
                    
                }
                else if (spectrumType == Spectrum_IO.SpectrumType.reference)
                {
                    acqSpec = Spectrum_IO.ReferenceSpectrumIndex;
                }

                // The header is scanned line by line; the calibration and data branches read
                // further lines themselves before the loop resumes.
                using (StreamReader sr = new StreamReader(fileName))
                {
                    while (!sr.EndOfStream)
                    {
                        // Each header line is upper-cased and trimmed before splitting, so keys
                        // match in any case but text values such as the title are stored
                        // upper-case. Token 0 is the key and the code takes token 2 as the value,
                        // skipping the dash between them.
                        string[] parsedLines = Spectrum_IO.ParseDelimitedString((sr.ReadLine()).ToUpper().Trim(), 0, false);
                        if (parsedLines[0] == "DESCRIPTION")
                        {
                            // A DESCRIPTION line with fewer than three tokens leaves the title
                            // unchanged.
                            if (parsedLines.Length >= 3)
                            { Spectrum_IO.st_DataArray[acqSpec].szSampleTitle = parsedLines[2]; }
                            // DESCRIPTION - c:\ampte  56
                        }
                        else if (parsedLines[0] == "LIVE_TIME")
                        { Spectrum_IO.st_DataArray[acqSpec].fLiveTime = Convert.ToSingle(parsedLines[2]); //LIVE_TIME - 0.0
                        }
                        else if (parsedLines[0] == "REAL_TIME")
                        { Spectrum_IO.st_DataArray[acqSpec].fRealTime = Convert.ToSingle(parsedLines[2]); } // REAL_TIME - 0.0
                        else if (parsedLines[0] == "START_TIME")
                        {
                            // The two tokens after the dash are joined with a space and handed to
                            // Spectrum_IO.StringToDate.
                            string s = parsedLines[2] + " " + parsedLines[3];
                            //START_TIME - 2010 JUL 14 14:23
                            Spectrum_IO.st_DataArray[acqSpec].stAcqStartTime = Spectrum_IO.StringToDate(s);
                        }
                        
                        else if (parsedLines[0] == "<<CALIBRATION>>") //look for emissions and energy lines
                        {
                            //<<CALIBRATION>>
                            //LABEL - Channel Energy
                            string s = sr.ReadLine();
                            
                            // The LABEL line after the marker has just been read and discarded.
                            // Lines are then collected until the next one starting with '<' (Peek
                            // returns the next character's code, 60 here), which in files from
                            // Write is <<DATA>>.
                            List<string> calibLine = new List<string>();
                            while (sr.Peek() != Convert.ToByte('<'))
                                calibLine.Add(sr.ReadLine().Trim());
                            // The two arrays are parallel: index i in both comes from calibration
                            // line i.
                            float[] EnPeakEnergy = new float[calibLine.Count];
                            float[] EnPeakChannel = new float[calibLine.Count];
                            for (int i = 0; i < calibLine.Count; i++)
                            {
                                parsedLines = Spectrum_IO.ParseDelimitedString(calibLine[i], 2, false);

                                // Channel comes first and energy second, the same order Write
                                // emits them in.
                                EnPeakChannel[i] = Convert.ToSingle(parsedLines[0]);
                                EnPeakEnergy[i] = Convert.ToSingle(parsedLines[1]);
                            }
                            // Linear and quadratic fit
                            LQFit.FitResults fr = new LQFit.FitResults();
                            // DoFit fills fr with both a linear and a quadratic fit of energy
                            // against channel.
                            LQFit.DoFit(EnPeakChannel, EnPeakEnergy, ref fr);
                            // set up quad or linear
                            if (fr.linearChiSq < fr.quadraticChiSq)
                            {
                                // The fit with the smaller chi-squared wins, and a tie goes to the
                                // quadratic fit. For example, linear 0.8 against quadratic 0.3
                                // copies the quadratic coefficients. The linear branch zeroes the
                                // quadratic term so that no older value survives.
                                Spectrum_IO.st_DataArray[acqSpec].fEZero = fr.linearZero;
                                Spectrum_IO.st_DataArray[acqSpec].fEGain = fr.linearSlope;
                                Spectrum_IO.st_DataArray[acqSpec].fEQuad = 0.0F;
                            }
                            else
                            {
                                // The quadratic coefficients are copied as offset, slope and
                                // quadratic term into the same three calibration fields.
                                Spectrum_IO.st_DataArray[acqSpec].fEZero = fr.quadraticZero;
                                Spectrum_IO.st_DataArray[acqSpec].fEGain = fr.quadraticSlope;
                                Spectrum_IO.st_DataArray[acqSpec].fEQuad = fr.quadraticQuad;
                            }
                            
                        }
                        else if (parsedLines[0] == "<<DATA>>")
                        {
                            // read data till <<END>>
                            int channels = 0;
                            // Data lines are read raw, neither upper-cased nor trimmed, so the end
                            // marker must match exactly. Each line is one count stored at the next
                            // channel index.
                            string s = sr.ReadLine();
                            // Counts are read until a line equal to "<<END>>".
                            while (s != "<<END>>")
                            { Spectrum_IO.st_DataArray[acqSpec].specData[channels++] = Convert.ToSingle(s); s = sr.ReadLine(); }
                            // The channel count is the number of count lines read; for example,
                            // 1024 lines give nChannels 1024.
                            Spectrum_IO.st_DataArray[acqSpec].nChannels = channels;
                        }
                        
                    }
                }
                // A zero gain after reading means no calibration was set. The default spreads the
                // channels linearly from 0 keV; for example, 1024 channels give a gain of about
                // 2.93 keV per channel.
                if (Spectrum_IO.st_DataArray[acqSpec].fEGain == 0)
                {
                    Spectrum_IO.st_DataArray[acqSpec].fEZero = 00.0f;          //set offset to 0
                    Spectrum_IO.st_DataArray[acqSpec].fEGain = 3000.0f / Spectrum_IO.st_DataArray[acqSpec].nChannels;  //spread channels over 3000 keV
                    Spectrum_IO.st_DataArray[acqSpec].fEQuad = 0.0F;
                    // The read still returns true, so the caller has to inspect message to see
                    // this warning.
                    message = "WARNING: NO CALIBRATION FOUND IN FILE!" + newLine + newLine + "Setting Setting calibration range to 3000 keV";
                }
               
            }
            catch (Exception ex)
            {
                // Any exception, such as a missing file, an unparsable number or a key line with
                // too few tokens, is passed to Err.HandleException, and message carries its text.
                // Fields set before the failure stay in the slot.
                Err.HandleException("Amptek_IO Read-F- ", ex);
                System.Diagnostics.Debug.Print("Amptek_IO.Read-F- " + ex.Message);
                message = ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Attempt to write AmpTek datafile
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="st_Data"></param>
        /// <returns></returns>
        static internal bool Write(string fileName, ref ST_DATA st_Data)
        {

            try
            {
                // Opening the writer this way replaces an existing file of the same name.
                using (StreamWriter sw = new StreamWriter(fileName))
                {
                    sw.WriteLine("<<PMCA SPECTRUM>>");
                    sw.WriteLine("TAG - " + st_Data.szSampleDesc1);
                    sw.WriteLine("DESCRIPTION - " + st_Data.szSampleTitle);
                    // GAIN, THRESHOLD, LIVE_MODE and SERIAL_NUMBER are fixed values, not taken
                    // from st_Data. PRESET_TIME repeats the live time.
                    sw.WriteLine("GAIN - 2");
                    sw.WriteLine("THRESHOLD - 15");
                    sw.WriteLine("LIVE_MODE - 0");
                    sw.WriteLine("PRESET_TIME - " + st_Data.fLiveTime.ToString("0.0"));
                    sw.WriteLine("LIVE_TIME - " + st_Data.fLiveTime.ToString("0.0"));
                    sw.WriteLine("REAL_TIME - " + st_Data.fRealTime.ToString("0.0"));
                    // The start time is formatted by Spectrum_IO.DateToString, the counterpart of
                    // the StringToDate used on reading.
                    sw.WriteLine("START_TIME - " + Spectrum_IO.DateToString(st_Data.stAcqStartTime));
                    sw.WriteLine("SERIAL_NUMBER - 1234");
                    sw.WriteLine("<<CALIBRATION>>");
                    // This LABEL line is the one Read skips right after the <<CALIBRATION>>
                    // marker.
                    sw.WriteLine("LABEL - Channel");
                        StandardEnergies  Stds = new StandardEnergies();
                        // beware one chan might have different energies for calib
                        for (int i = 0; i < Stds.Energy.GetLength(0); i++)
                        {
                            // The loop stops at the first standard energy above fEGain times
                            // nChannels, an estimate of the top of the range that ignores offset
                            // and quadratic term. For example, a gain of 0.5 keV with 4096
                            // channels gives a 2048 keV limit. Entries after the stopping point
                            // are not written, even if they are smaller.
                            if (Stds.Energy[i] > st_Data.fEGain * st_Data.nChannels) { break;  }
                            // The "0 " format rounds to a whole channel and appends the space that
                            // separates it from the energy.
                            string s = Utils.EnergyToChannel(st_Data, Stds.Energy[i]).ToString("0 ");
                            string e = Stds.Energy[i].ToString("0");

                            sw.WriteLine(s + e);
                        }
                    sw.WriteLine("<<DATA>>");
                    // Counts are written one per line with the default float formatting, matching
                    // the one-count-per-line layout Read expects.
                    for (int i = 0; i < st_Data.nChannels; i++)
                    { sw.WriteLine(st_Data.specData[i].ToString()); }
                    // Read stops collecting counts at this exact line.
                    sw.WriteLine("<<END>>");
                }
            }
            catch (Exception ex)
            {
                // Lines written before the failure stay in the file, because the using block still
                // closes the writer.
                Err.HandleException("AmpTek_IO Write-F- ", ex);
                return false;
            }
            return true;

        }
        /// <summary>
        /// Used only to build the warning text in Read.
        /// </summary>
        private static readonly string newLine = System.Environment.NewLine;
        #endregion
    }
}
