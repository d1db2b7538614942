/*
 * Reads and writes a line-based spectrum text format in which each "$TAG:" line is followed by its
 * value lines. Read fills one slot of the shared Spectrum_IO.st_DataArray, chosen by spectrum
 * type, and reports progress or errors through its message string. Write emits the same tags from
 * a single ST_DATA, so Read can load the file back. Both methods pass exceptions to
 * Err.HandleException and return false rather than throwing. Dates and delimited fields go through
 * Spectrum_IO helpers, so Read and Write depend on those parsers and formatters agreeing.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace MCAIOx
{
    /// <summary>
    /// Keeps no state of its own beyond the newline string. All loaded data lives in the static
    /// fields of Spectrum_IO, so each call changes what later calls find.
    /// </summary>
    internal static class TORNEVAN_IO
    {   
        /// <summary>
        /// The platform line break, used only to build the multi-line calibration warning that Read
        /// returns.
        /// </summary>
        private static string newLine = Environment.NewLine;

        /// <summary>
        /// Returns true when the file was parsed and false after any exception. message is set to
        /// each tag just before its value is read, so on failure it names the section being parsed
        /// followed by the exception text, e.g. "$ENERGY_CAL:Input string was not in a correct
        /// format." On success it is empty after a $CHANNEL_DATA section. It still holds the last
        /// tag if the file has no such section, or it holds the calibration warning.
        /// </summary>
        internal static bool Read(string fileName, Spectrum_IO.spectrumType spectrumType, out string message )
        {
            // Cleared first so that a file with no recognized tags returns an empty message.
            message = string.Empty;
            try
            {
                //  ST_DATAArray returned as global external array

                //  currently do not have a mechanism to load multiple spectra per tornevan
                //  assume one TORNEVAN per file
                int i = 0;

                // Each file holds one spectrum. A spectrum read replaces st_DataArray, even if the
                // read later fails; background and reference reads go into their own slots.
                if (spectrumType == Spectrum_IO.spectrumType.spectrum)
                {
                    Spectrum_IO.nPrimarySpectra = 1;
                    // Sized nPrimarySpectra + 2, which is 3 entries for the single spectrum. Every
                    // entry is created here, so later background or reference reads find an
                    // allocated array.
                    Spectrum_IO.st_DataArray = new ST_DATA[Spectrum_IO.nPrimarySpectra + 2];
                    for (int k = 0; k < Spectrum_IO.nPrimarySpectra + 2; k++)
                        Spectrum_IO.st_DataArray[k] = new ST_DATA();
                }
                else if (spectrumType == Spectrum_IO.spectrumType.background)
                    i = Spectrum_IO.BackgroundSpectrumIndex;
                else if (spectrumType == Spectrum_IO.spectrumType.reference)
                    i = Spectrum_IO.ReferenceSpectrumIndex;
                // Clears the target slot before parsing, so tags missing from the file keep
                // ST_DATA defaults instead of values from an earlier load. For background or
                // reference reads, st_DataArray must already exist from an earlier spectrum read;
                // otherwise this line throws and Read returns false.
                Spectrum_IO.st_DataArray[i] = new ST_DATA();

                string[] strField;

                // open the file associated with this path
                using (StreamReader sr = new StreamReader(fileName))
                {
                    // Scans the file line by line. Each recognized tag reads its own value lines
                    // with further ReadLine calls, so the loop resumes at the line after that
                    // section. Unrecognized lines, including stray value lines, are skipped. A tag
                    // matches only when the trimmed line equals it exactly, including case.
                    while (!sr.EndOfStream)
                    {
                        // read the next line
                        string s = sr.ReadLine().Trim();
                        // end of file?
                        if (s == null)
                            break;
                        // blank line?
                        if (s.Length == 0)
                            continue;

                        if (s == "$SAMPLE_TITLE:")
                        {
                            message = "$SAMPLE_TITLE:";
                            // Each single-line text field takes the next line, trimmed, so leading
                            // and trailing spaces in the value are lost. If the tag is the last
                            // line of the file, ReadLine returns null, the Trim throws, and the
                            // whole read fails.
                            Spectrum_IO.st_DataArray[i].szSampleTitle = sr.ReadLine().Trim();
                            continue;
                        }
                        else if (s == "$SAMPLE_DESC1:")
                        {
                            message = "$SAMPLE_DESC1:";
                            Spectrum_IO.st_DataArray[i].szSampleDesc1 = sr.ReadLine().Trim();
                            continue;
                        }
                        else if (s == "$SAMPLE_DESC2:")
                        {
                            message = "$SAMPLE_DESC2:";
                            Spectrum_IO.st_DataArray[i].szSampleDesc2 = sr.ReadLine().Trim();
                            continue;
                        }
                        else if (s == "$SAMPLE_DESC3:")
                        {
                            message = "$SAMPLE_DESC3:";
                            Spectrum_IO.st_DataArray[i].szSampleDesc3 = sr.ReadLine().Trim();
                            continue;
                        }
                        else if (s == "$SAMPLE_DESC4:")
                        {
                            message = "$SAMPLE_DESC4:";
                            Spectrum_IO.st_DataArray[i].szSampleDesc4 = sr.ReadLine().Trim();
                            continue;
                        }
                        else if (s == "$SAMPLE_IDENT:")
                        {
                            message = "$SAMPLE_IDENT:";
                            Spectrum_IO.st_DataArray[i].szSampleIdent = sr.ReadLine().Trim();
                            continue;
                        }
                        else if (s == "$SAMPLE_TYPE:")
                        {
                            message = "$SAMPLE_TYPE:";
                            Spectrum_IO.st_DataArray[i].szSampleType = sr.ReadLine().Trim();
                            continue;
                        }
                        else if (s == "$SAMPLE_GEOMETRY:")
                        {
                            message = "$SAMPLE_GEOMETRY:";
                            Spectrum_IO.st_DataArray[i].szSampleGeometry = sr.ReadLine().Trim();
                            continue;
                        }
                        else if (s == "$SAMPLE_WEIGHT:")
                        {
                            message = "$SAMPLE_WEIGHT:";
                            // Converted with the current culture, which is also the culture
                            // Write's ToString uses.
                            Spectrum_IO.st_DataArray[i].fSampleWeight = Convert.ToSingle(sr.ReadLine().Trim());
                            continue;
                        }
                        else if (s == "$SAMPLE_UNITS:")
                        {
                            message = "$SAMPLE_UNITS:";
                            Spectrum_IO.st_DataArray[i].szSampleUnits = sr.ReadLine().Trim();
                            continue;
                        }
                        else if (s == "$SAMPLE_START:")
                        {
                            // A malformed start time is swallowed and the field keeps its default.
                            // By contrast, a parse failure under $COUNT_DATE aborts the read.
                            try
                            {
                                message = "$SAMPLE_START:";
                                Spectrum_IO.st_DataArray[i].stSampleStartTime = Spectrum_IO.StringToDate(sr.ReadLine().Trim());
                            }
                            catch
                            {
                            }
                            continue;
                        }
                        else if (s == "$SAMPLE_STOP:")
                        {
                            try
                            {
                                // Same tolerance as $SAMPLE_START: a bad stop time leaves the
                                // default value in place.
                                message = "$SAMPLE_STOP:";
                                Spectrum_IO.st_DataArray[i].stSampleStopTime = Spectrum_IO.StringToDate(sr.ReadLine().Trim());
                            }
                            catch
                            {
                            }
                            continue;
                        }
                        else if (s == "$COUNT_DATE:")
                            {
                            message = "$COUNT_DATE:";
                            // Not wrapped in its own try, so an acquisition date that cannot be
                            // parsed reaches the outer catch and Read returns false.
                            Spectrum_IO.st_DataArray[i].stAcqStartTime = Spectrum_IO.StringToDate(sr.ReadLine().Trim());
                            continue;
                        }
                        else if (s == "$COUNT_TIMES:")
                        {
                            message = "$COUNT_TIMES:";
                            // The value line is parsed without trimming. Field 0 is live time and
                            // field 1 is real time, the same order in which Write emits them.
                            s = sr.ReadLine();
                            strField = Spectrum_IO.ParseDelimitedString(s, 2, false);
                            Spectrum_IO.st_DataArray[i].fLiveTime = Convert.ToSingle(strField[0]);
                            Spectrum_IO.st_DataArray[i].fRealTime = Convert.ToSingle(strField[1]);
                            continue;
                        }
                        else if (s == "$ENERGY_CAL_DESCRIPTION:")
                        {
                            message = "$ENERGY_CAL_DESCRIPTION:";
                            Spectrum_IO.st_DataArray[i].szEnergyCalDesc = sr.ReadLine().Trim();
                            continue;
                        }
                        else if (s == "$ENERGY_CAL:")
                        {
                            message = "$ENERGY_CAL:";

                            s = sr.ReadLine();
                            // Three coefficients, in the order zero, gain, quadratic. The gain is
                            // checked after parsing to detect a missing calibration.
                            strField = Spectrum_IO.ParseDelimitedString(s, 3, false);
                            Spectrum_IO.st_DataArray[i].fEZero = Convert.ToSingle(strField[0]);
                            Spectrum_IO.st_DataArray[i].fEGain = Convert.ToSingle(strField[1]);
                            Spectrum_IO.st_DataArray[i].fEQuad = Convert.ToSingle(strField[2]);
                            continue;
                        }
                        else if (s == "$CHANNEL_ENERGY_FWch_DATA:")
                        {
                            message = "$CHANNEL_ENERGY_FWch_DATA:";
                            // A count line is followed by that many rows of centroid, energy and
                            // FWHM. The count must fit the fCentroid, fEnergy and fFWHM arrays of
                            // ST_DATA; otherwise the indexing throws and the read fails.
                            Spectrum_IO.st_DataArray[i].nFWpts = Convert.ToInt32(sr.ReadLine());
                            for (int j = 0; j < Spectrum_IO.st_DataArray[i].nFWpts; j++)
                            {
                                s = sr.ReadLine();
                                strField = Spectrum_IO.ParseDelimitedString(s,3 , false);
                                Spectrum_IO.st_DataArray[i].fCentroid[j] = Convert.ToSingle(strField[0]);
                                Spectrum_IO.st_DataArray[i].fEnergy[j] = Convert.ToSingle(strField[1]);
                                Spectrum_IO.st_DataArray[i].fFWHM[j] = Convert.ToSingle(strField[2]);
                            }
                            continue;
                        }
                        else if (s == "$DETECTOR_DESCRIPTION:")
                        {
                            message = "$DETECTOR_DESCRIPTION:";
                            Spectrum_IO.st_DataArray[i].szDetectorDesc = sr.ReadLine().Trim();
                            continue;
                        }
                        else if (s == "$FWHM_CAL:")
                        {
                            message = "$FWHM_CAL:";
                            // Two value lines follow: an integer FWHM type, then the zero, slope
                            // and quadratic terms on one line.
                            Spectrum_IO.st_DataArray[i].lFWtype = Convert.ToInt32(sr.ReadLine());
                            
                            s = sr.ReadLine();
                            strField = Spectrum_IO.ParseDelimitedString(s, 3, false);
                            Spectrum_IO.st_DataArray[i].fFWZero = Convert.ToSingle(strField[0]);
                            Spectrum_IO.st_DataArray[i].fFWSlope = Convert.ToSingle(strField[1]);
                            Spectrum_IO.st_DataArray[i].fFWQuad = Convert.ToSingle(strField[2]); 
                            continue;
                        }
                        else if (s == "$GEOMETRY_DESCRIPTION:")
                        {
                            message = "$GEOMETRY_DESCRIPTION:";
                            Spectrum_IO.st_DataArray[i].szGeometryDesc = sr.ReadLine().Trim();
                            continue;
                        }
                        else if (s == "$EFFICIENCY_CAL_DESCRIPTION:")
                        {
                            message = "$EFFICIENCY_CAL_DESCRIPTION:";
                            Spectrum_IO.st_DataArray[i].szEffCalDesc = sr.ReadLine().Trim();
                            continue;
                        }
                        else if (s == "$EFF_CAL_DATA:")
                        {
                            message = "$EFF_CAL_DATA:";
                            // Same layout as the FWHM points: a count, then that many
                            // energy/efficiency rows. Each row is stored at the same index in two
                            // parallel arrays.
                            Spectrum_IO.st_DataArray[i].nEffprs = Convert.ToInt32(sr.ReadLine());
                            for (int j = 0; j < Spectrum_IO.st_DataArray[i].nEffprs; j++)
                            {
                                s = sr.ReadLine();
                                strField = Spectrum_IO.ParseDelimitedString(s, 2, false);
                                Spectrum_IO.st_DataArray[i].fEffEnergy[j] = Convert.ToSingle(strField[0]);
                                Spectrum_IO.st_DataArray[i].fEfficiency[j] = Convert.ToSingle(strField[1]);
                            }
                            continue;
                        }
                        else if (s == "$CHANNEL_DATA:")
                        {
                            message = "$CHANNEL_DATA:";
                            // Counts are stored eight per row after a leading channel-number
                            // field, which is why each row parses to 9 fields and values come from
                            // strField[k + 1]. The row count is nChannels / 8 by integer division.
                            // For example, 4096 channels gives 512 rows, and row j = 2 fills
                            // channels 16 to 23. Channels past the last full group of eight are
                            // not read.
                            Spectrum_IO.st_DataArray[i].nChannels = Convert.ToInt32(sr.ReadLine());
                            int loopCount = Spectrum_IO.st_DataArray[i].nChannels / 8;
                            for (int j = 0; j < loopCount; j++)
                            {
                                s = sr.ReadLine();
                                            
                                strField = Spectrum_IO.ParseDelimitedString (s, 9, false);
                                for (int k = 0; k < 8; k++)
                                {
                                    int nChan = j * 8 + k;
                                    Spectrum_IO.st_DataArray[i].specData[nChan] = Convert.ToSingle(strField[k + 1]);
                                }
                            }
                            // Cleared after the channel block so that a successful read ending
                            // here reports no message.
                            message = "";
                            continue;

                        }
                    }
                }

            }
            catch (Exception e)
            {
                // The handler receives the fixed label "STD_IO Read". The caller still gets false,
                // plus a message holding the last tag and the error text.
                Err.HandleException("STD_IO Read", e);
                message += e.Message;
                return (false);
            }

            // Runs only after a successful parse, and checks slot 0 whatever spectrumType was
            // requested. A gain of zero or less is taken to mean that no energy calibration was
            // read.
            if (Spectrum_IO.st_DataArray[0].fEGain <= 0.0F)
            {
            // no energy calibration in file
                Spectrum_IO.st_DataArray[0].fEZero = 0.0F;
                // The default spreads 3000 keV linearly across all channels. For example, 4096
                // channels gives 3000 / 4096 ≈ 0.732 keV per channel.
                Spectrum_IO.st_DataArray[0].fEGain = 3000.0F / Spectrum_IO.st_DataArray[0].nChannels;
                Spectrum_IO.st_DataArray[0].fEQuad = 0.0F;
                // Replaces any message left by parsing, and the method still returns true.
                message = "WARNING: NO CALIBRATION FOUND IN FILE!" + newLine + newLine + "Setting calibration range to 3000 keV";

            }

            return (true);
        }

        /// <summary>
        /// Writes st_Data in the tag order that Read understands. Returns true, or false after
        /// passing any exception to Err.HandleException. Creating the StreamWriter overwrites any
        /// existing file at that path.
        /// </summary>
        public static bool Write(string fileName, ref ST_DATA st_Data)
        {
            try
            {
                // Open file
                using (StreamWriter strfile = new StreamWriter(fileName))
                {
                    // Each tag is prefixed with "\n", which puts a blank line before it. Read
                    // skips blank lines and trims the tag, so this spacing does not affect
                    // parsing. A null text field is written as an empty line.
                    strfile.WriteLine("\n$SAMPLE_TITLE:");
                    strfile.WriteLine(st_Data.szSampleTitle);

                    strfile.WriteLine("\n$SAMPLE_DESC1:");
                    strfile.WriteLine(st_Data.szSampleDesc1);

                    strfile.WriteLine("\n$SAMPLE_DESC2:");
                    strfile.WriteLine(st_Data.szSampleDesc2);

                    strfile.WriteLine("\n$SAMPLE_DESC3:");
                    strfile.WriteLine(st_Data.szSampleDesc3);

                    strfile.WriteLine("\n$SAMPLE_DESC4:");
                    strfile.WriteLine(st_Data.szSampleDesc4);
                    
                    strfile.WriteLine("\n$SAMPLE_IDENT:");
                    strfile.WriteLine(st_Data.szSampleIdent);

                    strfile.WriteLine("\n$SAMPLE_TYPE:");
                    strfile.WriteLine(st_Data.szSampleType);

                    strfile.WriteLine("\n$SAMPLE_GEOMETRY:");
                    strfile.WriteLine(st_Data.szSampleGeometry);

                    strfile.WriteLine("\n$SAMPLE_WEIGHT:");
                    // Numbers use the current culture's default formatting, matching
                    // Convert.ToSingle in Read.
                    strfile.WriteLine(st_Data.fSampleWeight.ToString());

                    strfile.WriteLine("\n$SAMPLE_UNITS:");
                    strfile.WriteLine(st_Data.szSampleUnits);

                    strfile.WriteLine("\n$SAMPLE_START:");
                    // Dates go through DateToString, the counterpart of the StringToDate call that
                    // Read uses.
                    strfile.WriteLine(Spectrum_IO.DateToString(st_Data.stSampleStartTime));

                    strfile.WriteLine("\n$SAMPLE_STOP:");
                    strfile.WriteLine(Spectrum_IO.DateToString(st_Data.stSampleStopTime));

                    strfile.WriteLine("\n$COUNT_DATE:");
                    strfile.WriteLine(Spectrum_IO.DateToString(st_Data.stAcqStartTime));
                  
                    strfile.WriteLine("\n$COUNT_TIMES:");
                    // Live and real time share one line, separated by a space, in the order Read
                    // assigns them.
                    string s = st_Data.fLiveTime.ToString() + " " + st_Data.fRealTime.ToString();
                    strfile.WriteLine(s);

                    strfile.WriteLine("\n$ENERGY_CAL_DESCRIPTION:");
                    strfile.WriteLine(st_Data.szEnergyCalDesc);

                    strfile.WriteLine("\n$ENERGY_CAL:");
                    s = st_Data.fEZero.ToString() + "  " + st_Data.fEGain.ToString() + "  " + st_Data.fEQuad.ToString();
                    strfile.WriteLine(s);

                    // Omitted when there are no points, so Read leaves nFWpts and its arrays at
                    // their defaults. Each value is rounded to two decimals.
                    if (st_Data.nFWpts > 0)
                    {
                        strfile.WriteLine("\n$CHANNEL_ENERGY_FWch_DATA:");
                        strfile.WriteLine(st_Data.nFWpts.ToString());
                        for (int i = 0; i < st_Data.nFWpts; i++)
                        {
                            strfile.WriteLine(st_Data.fCentroid[i].ToString("0.00") + "  " + st_Data.fEnergy[i].ToString("0.00") + "  " +
                                st_Data.fFWHM[i].ToString("0.00"));
                        }
                    }

                    strfile.WriteLine("\n$DETECTOR_DESCRIPTION:");
                    strfile.WriteLine(st_Data.szDetectorDesc);

                    strfile.WriteLine("\n$FWHM_CAL:");
                    strfile.WriteLine(st_Data.lFWtype.ToString());
                    s = st_Data.fFWZero.ToString() + " " + st_Data.fFWSlope.ToString() + " " + st_Data.fFWQuad.ToString();
                    strfile.WriteLine(s);

                    strfile.WriteLine("\n$GEOMETRY_DESCRIPTION:");
                    strfile.WriteLine(st_Data.szGeometryDesc);

                    strfile.WriteLine("\n$EFFICIENCY_CAL_DESCRIPTION:");
                    strfile.WriteLine(st_Data.szEffCalDesc);
                    #region EFFICIENCY

                    // Like the FWHM points, this section is written only when there are pairs.
                    // Values use default float formatting rather than a fixed precision.
                    if (st_Data.nEffprs > 0)
                    {
                        strfile.WriteLine("\n$EFF_CAL_DATA:");
                        strfile.WriteLine(st_Data.nEffprs.ToString());
                        for (int i = 0; i < st_Data.nEffprs; i++)
                        {
                            strfile.WriteLine (st_Data.fEffEnergy[i].ToString() + "  " +
                                st_Data.fEfficiency[i].ToString());
                        }
                    }
                    #endregion EFFICIENCY


                    #region SPECTRAL Data

                    strfile.WriteLine("\n$CHANNEL_DATA:");
                    strfile.WriteLine(System.Convert.ToInt32(st_Data.nChannels).ToString());

                    string nameBuffer = "";
                    int nChan = 0;
                    // Only full groups of eight are written, matching Read. The remaining
                    // nChannels % 8 channels are dropped.
                    int numToWrite = st_Data.nChannels / 8;
                    string[] tempStr = new string[8];

                    for (int i = 0; i < numToWrite; i++)
                    {
                        // Each row starts with its first channel number padded to 6 characters.
                        // Read treats this as field 0 and ignores it.
                        string channelNumberString = nChan.ToString().PadRight(6);
                        for (int j = 0; j < 8; j++)
                        {
                            // Counts below 1e9 are rounded to whole numbers, so 12.6 is written as
                            // 13. Larger counts use three-decimal scientific notation, so
                            // 1234567890 becomes 1.235E+09. Every value is padded to 11 characters
                            // so the columns line up.
                            if (st_Data.specData[nChan + j] < 1000000000)
                                tempStr[j] = st_Data.specData[nChan + j].ToString("0").PadRight(11);
                            else
                                tempStr[j] = st_Data.specData[nChan + j].ToString("0.000E+00").PadRight(11);


                        }
                        nameBuffer = channelNumberString + tempStr[0] + tempStr[1] + tempStr[2] + tempStr[3] + tempStr[4] + tempStr[5] + tempStr[6] + tempStr[7];
                        strfile.WriteLine(nameBuffer);
                        // Advances to the first channel of the next row.
                        nChan = nChan + 8;
                    }
                    #endregion SPEC DATA
                
                }
    
            }
            catch (Exception exception)
            {
                // By the time this runs, the using block has already closed the file, which may
                // hold only part of the output.
                Err.HandleException ("STD_IO Write", exception);
                return false;
            }

            return true;
        }


    }
    /// <summary>
    /// Pairs one energy with one efficiency. Read and Write keep these values in the separate
    /// fEffEnergy and fEfficiency arrays instead.
    /// </summary>
    internal struct EFF_PAIR
    {
        public float Energy;
        public float Efficiency;
    }
}
