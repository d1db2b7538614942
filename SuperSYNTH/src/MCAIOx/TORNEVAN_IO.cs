/*
 * Reads and writes TORNEVAN spectra. Read clears one slot of Spectrum_IO.st_DataArray, picked by
 * the spectrum type. It then dispatches on each trimmed key line, and each branch consumes exactly
 * the value lines its key needs. While parsing, message holds the last key reached, so a failure
 * reports where parsing stopped. After a successful parse, a missing or non-positive gain is
 * replaced by a 3000 keV default. Write emits the same keys from one ST_DATA in a fixed order,
 * with counts eight per row after a channel label.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;

// CAM_TORNEVAN.exe reads the .tornevan file with TORNEVAN_IO and writes the CAM file with CAM_IO.
[assembly: InternalsVisibleTo("CAM_TORNEVAN")]
namespace MCAIOx
{
    /// <summary>
    /// Reader and writer for the TORNEVAN text format, where each "$KEY:" line is followed by its value
    /// lines.
    /// </summary>
    static internal class TORNEVAN_IO
    {
        #region TORNEVAN Methods
        /// <summary>
        /// Attempt to open and read an TORNEVAN (standard format) datafile
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="spectrumType"></param>
        static internal bool Read(string fileName, Spectrum_IO.SpectrumType spectrumType, out string message)
        {
            // Slot 0 is the analysis spectrum; background and reference reads switch to their
            // Spectrum_IO indices below.
            int acqSpec = 0;    //set default position to Analysis Spectrum
            // message starts empty, so a read that ends with no warning returns an empty string.
            message = string.Empty;
            try
            {
                // A spectrum read rebuilds the array with the two slots that background and
                // reference spectra are read into; those reads keep the spectrum.
                if (spectrumType == Spectrum_IO.SpectrumType.spectrum)
                {
                    Spectrum_IO.nPrimarySpectra = 1;
                    Spectrum_IO.st_DataArray = new ST_DATA[Spectrum_IO.nPrimarySpectra + 2];
                    for (int i = 0; i < Spectrum_IO.nPrimarySpectra + 2; i++)
                        Spectrum_IO.st_DataArray[i] = new ST_DATA();
                }
                else if (spectrumType == Spectrum_IO.SpectrumType.background)
                    acqSpec = Spectrum_IO.BackgroundSpectrumIndex;
                else if (spectrumType == Spectrum_IO.SpectrumType.reference)
                    acqSpec = Spectrum_IO.ReferenceSpectrumIndex;
                // The target slot is always replaced with a fresh ST_DATA, so no field from an
                // earlier file survives. For a primary read, this replaces the instance just
                // created.
                Spectrum_IO.st_DataArray[acqSpec] = new ST_DATA();

                using (StreamReader sr = new StreamReader(fileName))
                {
                    while (!sr.EndOfStream)
                    {
                        string currentLine;
                        if ((currentLine = sr.ReadLine().Trim()) == null) 
                            break;
                        // Blank lines, one of which Write puts before every key, are skipped.
                        if (currentLine.Length == 0)
                        { }
                        else if (currentLine == "$SAMPLE_TITLE:")
                        {
                            // Every branch records its key in message before reading the value
                            // line. If a conversion then throws, the catch prefixes the exception
                            // text with this key.
                            message = "$SAMPLE_TITLE:";
                            // Text values are trimmed but otherwise kept as written, unlike the
                            // AmpTek reader, which upper-cases them.
                            Spectrum_IO.st_DataArray[acqSpec].szSampleTitle = sr.ReadLine().Trim();
                        }
                        else if (currentLine == "$SAMPLE_DESC1:")
                        {
                            message = "$SAMPLE_DESC1:";
                            Spectrum_IO.st_DataArray[acqSpec].szSampleDesc1 = sr.ReadLine().Trim();
                        }
                        else if (currentLine == "$SAMPLE_DESC2:")
                        {
                            message = "$SAMPLE_DESC2:";
                            Spectrum_IO.st_DataArray[acqSpec].szSampleDesc2 = sr.ReadLine().Trim();
                        }
                        else if (currentLine == "$SAMPLE_DESC3:")
                        {
                            message = "$SAMPLE_DESC3:";
                            Spectrum_IO.st_DataArray[acqSpec].szSampleDesc3 = sr.ReadLine().Trim();
                        }
                        else if (currentLine == "$SAMPLE_DESC4:")
                        {
                            message = "$SAMPLE_DESC4:";
                            Spectrum_IO.st_DataArray[acqSpec].szSampleDesc4 = sr.ReadLine().Trim();
                        }
                        else if (currentLine == "$SAMPLE_IDENT:")
                        {
                            message = "$SAMPLE_IDENT:";
                            Spectrum_IO.st_DataArray[acqSpec].szSampleIdent = sr.ReadLine().Trim();
                        }
                        else if (currentLine == "$SAMPLE_TYPE:")
                        {
                            message = "$SAMPLE_TYPE:";
                            Spectrum_IO.st_DataArray[acqSpec].szSampleType = sr.ReadLine().Trim();
                        }
                        else if (currentLine == "$SAMPLE_GEOMETRY:")
                        {
                            message = "$SAMPLE_GEOMETRY:";
                            Spectrum_IO.st_DataArray[acqSpec].szSampleGeometry = sr.ReadLine().Trim();
                        }
                        else if (currentLine == "$SAMPLE_WEIGHT:")
                        {
                            message = "$SAMPLE_WEIGHT:";
                            // Convert.ToSingle parses in the current culture, and a bad number
                            // here aborts the whole read.
                            Spectrum_IO.st_DataArray[acqSpec].fSampleWeight = Convert.ToSingle(sr.ReadLine().Trim());
                        }
                        else if (currentLine == "$SAMPLE_UNITS:")
                        {
                            message = "$SAMPLE_UNITS:";
                            Spectrum_IO.st_DataArray[acqSpec].szSampleUnits = sr.ReadLine().Trim();
                        }
                        else if (currentLine == "$SAMPLE_START:")
                        {
                            // The start and stop dates have their own empty catch, so an
                            // unparsable date leaves the field at its fresh default and reading
                            // continues. The value line has already been consumed by then.
                            try
                            {
                                message = "$SAMPLE_START:";
                                Spectrum_IO.st_DataArray[acqSpec].stSampleStartTime = Spectrum_IO.StringToDate(sr.ReadLine().Trim());
                            }
                            catch { }
                        }
                        else if (currentLine == "$SAMPLE_STOP:")
                        {
                            try
                            {
                                message = "$SAMPLE_STOP:";
                                Spectrum_IO.st_DataArray[acqSpec].stSampleStopTime = Spectrum_IO.StringToDate(sr.ReadLine().Trim());
                            }
                            catch { }
                        }
                        else if (currentLine == "$COUNT_DATE:")
                        {
                            message = "$COUNT_DATE:";
                            // The count date has no local catch, so an unparsable date makes the
                            // whole read fail.
                            Spectrum_IO.st_DataArray[acqSpec].stAcqStartTime = Spectrum_IO.StringToDate(sr.ReadLine().Trim());
                        }
                        else if (currentLine == "$COUNT_TIMES:")
                        {
                            message = "$COUNT_TIMES:";
                            // This value line is split without a prior Trim. Live time comes first
                            // and real time second, the order Write uses.
                            currentLine = sr.ReadLine();
                            string[] tmpStr = Spectrum_IO.ParseDelimitedString(currentLine, 2, false);
                            Spectrum_IO.st_DataArray[acqSpec].fLiveTime = Convert.ToSingle(tmpStr[0]);
                            Spectrum_IO.st_DataArray[acqSpec].fRealTime = Convert.ToSingle(tmpStr[1]);
                        }
                        else if (currentLine == "$ENERGY_CAL_DESCRIPTION:")
                        {
                            message = "$ENERGY_CAL_DESCRIPTION:";
                            Spectrum_IO.st_DataArray[acqSpec].szEnergyCalDesc = sr.ReadLine().Trim();
                        }
                        else if (currentLine == "$ENERGY_CAL:")
                        {
                            message = "$ENERGY_CAL:";
                            currentLine = sr.ReadLine();
                            // The three coefficients are read as offset, gain and quadratic term,
                            // the order Write writes them in.
                            string[] tmpStr = Spectrum_IO.ParseDelimitedString(currentLine, 3, false);
                            Spectrum_IO.st_DataArray[acqSpec].fEZero = Convert.ToSingle(tmpStr[0]);
                            Spectrum_IO.st_DataArray[acqSpec].fEGain = Convert.ToSingle(tmpStr[1]);
                            Spectrum_IO.st_DataArray[acqSpec].fEQuad = Convert.ToSingle(tmpStr[2]);
                        }
                        else if (currentLine == "$CHANNEL_ENERGY_FWch_DATA:")
                        {
                            message = "$CHANNEL_ENERGY_FWch_DATA:";
                            // A count line comes first, followed by that many rows of centroid,
                            // energy and FWHM. Row i fills index i of all three arrays.
                            Spectrum_IO.st_DataArray[acqSpec].nFWpts = Convert.ToInt32(sr.ReadLine());
                            for (int i = 0; i < Spectrum_IO.st_DataArray[acqSpec].nFWpts; i++)
                            {
                                currentLine = sr.ReadLine();
                                string[] tmpStr = Spectrum_IO.ParseDelimitedString(currentLine, 3, false);
                                Spectrum_IO.st_DataArray[acqSpec].fCentroid[i] = Convert.ToSingle(tmpStr[0]);
                                Spectrum_IO.st_DataArray[acqSpec].fEnergy[i] = Convert.ToSingle(tmpStr[1]);
                                Spectrum_IO.st_DataArray[acqSpec].fFWHMc[i] = Convert.ToSingle(tmpStr[2]);
                            }
                        }
                        else if (currentLine == "$DETECTOR_DESCRIPTION:")
                        {
                            message = "$DETECTOR_DESCRIPTION:";
                            Spectrum_IO.st_DataArray[acqSpec].szDetectorDesc = sr.ReadLine().Trim();
                        }
                        else if (currentLine == "$FWHM_CAL:")
                        {
                            message = "$FWHM_CAL:";
                            // The FWHM type sits on its own integer line, and the next line holds
                            // the zero, slope and quadratic coefficients.
                            Spectrum_IO.st_DataArray[acqSpec].lFWtype = Convert.ToInt32(sr.ReadLine());
                            currentLine = sr.ReadLine();
                            string[] tmpStr = Spectrum_IO.ParseDelimitedString(currentLine, 3, false);
                            Spectrum_IO.st_DataArray[acqSpec].fFWZero = Convert.ToSingle(tmpStr[0]);
                            Spectrum_IO.st_DataArray[acqSpec].fFWSlope = Convert.ToSingle(tmpStr[1]);
                            Spectrum_IO.st_DataArray[acqSpec].fFWQuad = Convert.ToSingle(tmpStr[2]);
                        }
                        else if (currentLine == "$GEOMETRY_DESCRIPTION:")
                        {
                            message = "$GEOMETRY_DESCRIPTION:";
                            Spectrum_IO.st_DataArray[acqSpec].szGeometryDesc = sr.ReadLine().Trim();
                        }
                        else if (currentLine == "$EFFICIENCY_CAL_DESCRIPTION:")
                        {
                            message = "$EFFICIENCY_CAL_DESCRIPTION:";
                            Spectrum_IO.st_DataArray[acqSpec].szEffCalDesc = sr.ReadLine().Trim();
                        }
                        else if (currentLine == "$EFF_CAL_DATA:")
                        {
                            message = "$EFF_CAL_DATA:";
                            // A count line is followed by that many rows of energy then
                            // efficiency, stored at the same index of both arrays.
                            Spectrum_IO.st_DataArray[acqSpec].nEffprs = Convert.ToInt32(sr.ReadLine());
                            for (int i = 0; i < Spectrum_IO.st_DataArray[acqSpec].nEffprs; i++)
                            {
                                currentLine = sr.ReadLine();
                                string[] tmpStr = Spectrum_IO.ParseDelimitedString(currentLine, 2, false);
                                Spectrum_IO.st_DataArray[acqSpec].fEffEnergy[i] = Convert.ToSingle(tmpStr[0]);
                                Spectrum_IO.st_DataArray[acqSpec].fEfficiency[i] = Convert.ToSingle(tmpStr[1]);
                            }
                        }
                        else if (currentLine == "$CHANNEL_DATA:")
                        {
                            message = "$CHANNEL_DATA:";
                            // The channel count is followed by nChannels / 8 rows, and only whole
                            // rows are read, as Write writes only whole rows. For example, 4096
                            // channels give 512 rows, and row i, column j lands at channel i*8+j.
                            Spectrum_IO.st_DataArray[acqSpec].nChannels = Convert.ToInt32(sr.ReadLine());
                            int numberOfLinesWithEightChannelsPerLine = Spectrum_IO.st_DataArray[acqSpec].nChannels / 8;
                            for (int i = 0; i < numberOfLinesWithEightChannelsPerLine; i++)
                            {
                                currentLine = sr.ReadLine();
                                string[] tmpStr = Spectrum_IO.ParseDelimitedString(currentLine, 9, false);
                                for (int j = 0; j < 8; j++)
                                {
                                    int currentChannel = i * 8 + j;
                                    // Token 0 of each row is the channel label Write puts first,
                                    // so the counts start at token 1.
                                    Spectrum_IO.st_DataArray[acqSpec].specData[currentChannel] = Convert.ToSingle(tmpStr[j + 1]);
                                }
                            }

                            // Clearing message here keeps the key name out of the result of a
                            // successful read, since Write puts this block last.
                            message  = "";
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // message becomes the last key reached followed by the exception text, and the
                // calibration default below is skipped, leaving the slot partly filled.
                Err.HandleException("STD_IO Read", ex);
                message = message + ex.Message;
                return false;
            }
            // A zero or negative gain counts as no calibration. For example, 2048 channels give a
            // default gain of about 1.465 keV per channel from offset 0.
            if (Spectrum_IO.st_DataArray[acqSpec].fEGain <= 0)
            {
                Spectrum_IO.st_DataArray[acqSpec].fEZero = 00.0f;          //set offset to 0
                Spectrum_IO.st_DataArray[acqSpec].fEGain = 3000.0f / Spectrum_IO.st_DataArray[acqSpec].nChannels;  //spread channels over 3000 keV
                Spectrum_IO.st_DataArray[acqSpec].fEQuad = 0.0F;
                // The warning replaces message, and the read still returns true.
                message = "WARNING: NO CALIBRATION FOUND IN FILE!" + newLine + newLine + "Setting calibration range to 3000 keV";
            }
            return true;
        }

        /// <summary>
        /// Write TORNEVAN (standard format) file
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="st_Data"></param>
        /// <returns></returns>
        public static bool Write(string fileName, ref ST_DATA st_Data)
        {
            try
            {
                // The writer replaces any existing file of this name.
                using (StreamWriter sw = new StreamWriter(fileName))
                {
                    // The leading "\n" puts a blank line before each key, which Read skips. Note
                    // that it is a bare line feed, while WriteLine ends lines with
                    // Environment.NewLine.
                    sw.WriteLine("\n$SAMPLE_TITLE:");
                    sw.WriteLine(st_Data.szSampleTitle);
                    sw.WriteLine("\n$SAMPLE_DESC1:");
                    sw.WriteLine(st_Data.szSampleDesc1);
                    sw.WriteLine("\n$SAMPLE_DESC2:");
                    sw.WriteLine(st_Data.szSampleDesc2);
                    sw.WriteLine("\n$SAMPLE_DESC3:");
                    sw.WriteLine(st_Data.szSampleDesc3);
                    sw.WriteLine("\n$SAMPLE_DESC4:");
                    sw.WriteLine(st_Data.szSampleDesc4);
                    sw.WriteLine("\n$SAMPLE_IDENT:");
                    sw.WriteLine(st_Data.szSampleIdent);
                    sw.WriteLine("\n$SAMPLE_TYPE:");
                    sw.WriteLine(st_Data.szSampleType);
                    sw.WriteLine("\n$SAMPLE_GEOMETRY:");
                    sw.WriteLine(st_Data.szSampleGeometry);
                    sw.WriteLine("\n$SAMPLE_WEIGHT:");
                    // Numbers use default ToString in the current culture, which Convert.ToSingle
                    // on reading expects.
                    sw.WriteLine(st_Data.fSampleWeight.ToString());
                    sw.WriteLine("\n$SAMPLE_UNITS:");
                    sw.WriteLine(st_Data.szSampleUnits);

                    sw.WriteLine("\n$SAMPLE_START:");
                    // Dates go through Spectrum_IO.DateToString. On reading, only the start and
                    // stop dates tolerate a value that does not parse.
                    sw.WriteLine(Spectrum_IO.DateToString(st_Data.stSampleStartTime));
                    sw.WriteLine("\n$SAMPLE_STOP:");
                    sw.WriteLine(Spectrum_IO.DateToString(st_Data.stSampleStopTime));
                    sw.WriteLine("\n$COUNT_DATE:");
                    sw.WriteLine(Spectrum_IO.DateToString(st_Data.stAcqStartTime));
                    sw.WriteLine("\n$COUNT_TIMES:");
                    // Live time and real time share one line, separated by a space, in the order
                    // Read splits them.
                    string s = st_Data.fLiveTime.ToString() + " " + st_Data.fRealTime.ToString();
                    sw.WriteLine(s);

                    sw.WriteLine("\n$ENERGY_CAL_DESCRIPTION:");
                    sw.WriteLine(st_Data.szEnergyCalDesc);
                    sw.WriteLine("\n$ENERGY_CAL:");
                    // The offset, gain and quadratic term are separated by two spaces and kept in
                    // the order Read assigns them.
                    s = st_Data.fEZero.ToString() + "  " + st_Data.fEGain.ToString() + "  " + st_Data.fEQuad.ToString();
                    sw.WriteLine(s);
                    // The block is written only when there are points, so a spectrum without FWHM
                    // points has no such key in the file.
                    if (st_Data.nFWpts > 0)
                    {
                        sw.WriteLine("\n$CHANNEL_ENERGY_FWch_DATA:");
                        sw.WriteLine(st_Data.nFWpts.ToString());
                        for (int i = 0; i < st_Data.nFWpts; i++)
                        {
                            // Two decimals are written, so these values come back rounded to 0.01.
                            sw.WriteLine(st_Data.fCentroid[i].ToString("0.00") + "  " + st_Data.fEnergy[i].ToString("0.00") + "  " + st_Data.fFWHMc[i].ToString("0.00"));
                        }
                    }
                    sw.WriteLine("\n$DETECTOR_DESCRIPTION:");
                    sw.WriteLine(st_Data.szDetectorDesc);
                    sw.WriteLine("\n$FWHM_CAL:");
                    // The type line precedes the coefficient line, the order the $FWHM_CAL: branch
                    // of Read consumes them.
                    sw.WriteLine(st_Data.lFWtype.ToString());
                    s = st_Data.fFWZero.ToString() + " " + st_Data.fFWSlope.ToString() + " " + st_Data.fFWQuad.ToString();
                    sw.WriteLine(s);
                    sw.WriteLine("\n$GEOMETRY_DESCRIPTION:");
                    sw.WriteLine(st_Data.szGeometryDesc);
                    sw.WriteLine("\n$EFFICIENCY_CAL_DESCRIPTION:");
                    sw.WriteLine(st_Data.szEffCalDesc);
                    // As with the FWHM points, the efficiency block appears only when at least one
                    // pair exists.
                    if (st_Data.nEffprs > 0)
                    {
                        sw.WriteLine("\n$EFF_CAL_DATA:");
                        sw.WriteLine(st_Data.nEffprs.ToString());
                        for (int i = 0; i < st_Data.nEffprs; i++)
                        {
                            sw.WriteLine(st_Data.fEffEnergy[i].ToString() + "  " + st_Data.fEfficiency[i].ToString());
                        }
                    }
                    sw.WriteLine("\n$CHANNEL_DATA:");
                    sw.WriteLine(Convert.ToInt32(st_Data.nChannels).ToString());
                    string transmitBuffer = "";
                    int chan = 0;
                    // Only whole rows of eight counts are written, the same number of rows Read
                    // reads back.
                    int numberOfLinesWithEightChannelsPerLine = st_Data.nChannels / 8;
                    string[] tempBufNew = new string[8];
                    for (int i = 0; i < numberOfLinesWithEightChannelsPerLine; i++)
                    {
                        //create line of eight channels for file
                        string lineNumberStr = chan.ToString().PadRight(6);
                        // Each row starts with its first channel number padded to 6 characters,
                        // followed by eight counts padded to 11 characters each.
                        for (int counter = 0; counter < 8; counter++)
                        {
                            // Counts below 1e9 are rounded to whole numbers, so 12.6 becomes "13".
                            // Larger counts use three-decimal scientific notation, so 2.5e9
                            // becomes "2.500E+09". Both forms parse back with Convert.ToSingle.
                            if (st_Data.specData[chan + counter] < 1000000000.0f)
                            {
                                tempBufNew[counter] = st_Data.specData[chan + counter].ToString("0").PadRight(11);
                            }
                            else
                            {
                                tempBufNew[counter] = st_Data.specData[chan + counter].ToString("0.000E+00").PadRight(11);
                            }
                        }
                        transmitBuffer = lineNumberStr + tempBufNew[0] + tempBufNew[1] + tempBufNew[2] + tempBufNew[3] + tempBufNew[4] + tempBufNew[5]
                                    + tempBufNew[6] + tempBufNew[7];
                        sw.WriteLine(transmitBuffer);
                        // chan advances by one row, so it always names the first channel of the
                        // next row.
                        chan = chan + 8;
                    }
                }
            }
            catch (Exception ex)
            {
                // Lines written before the failure remain, because the using block still closes
                // the writer.
                Err.HandleException("STD_IO Write", ex);
                return false;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Used only for the no-calibration warning in Read.
        /// </summary>
        static private string newLine = System.Environment.NewLine;
    }
}
