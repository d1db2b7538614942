/*
 * Reads and writes GADRAS spectra in a text form (ASC) and a binary form made of fixed 256-byte
 * blocks (PCF), passing data through the shared st_DataArray and nPrimarySpectra. Reading a
 * primary spectrum counts the records, rebuilds the array with two extra entries and fills entries
 * from 0 onward. A background or reference read fills only its fixed slot in the existing array.
 * The writers emit the first nPrimarySpectra entries in the layout the matching reader parses.
 * Both readers substitute a 3000 keV calibration when the stored gain is zero.
 */
using System;
using System.Diagnostics;
using System.IO;

using static MCAIOx.Utils;
using static MCAIOx.Spectrum_IO;

namespace MCAIOx
{
    static class GADRAS_IO
    {
        static readonly string newLine = Environment.NewLine;

        /// <summary>
        /// Index 0 is a blank, so a 1-based month number selects its name directly.
        /// </summary>
        static readonly string[] SzMonth = { "   ", "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec" };

        /// <summary>
        /// Each record is a fixed run of lines: the record marker, title, detector text, a comment
        /// line, sample type, date, times with channel count, the calibration line, then the
        /// counts. Returns false with the exception text on any parse failure; otherwise message
        /// may carry the calibration warning.
        /// </summary>
        internal static bool ReadASC(string fileName, SpectrumType spectrumType, out string message)
        {
            message = string.Empty;
            try
            {
                using (StreamReader sr = new StreamReader(File.Open(fileName, FileMode.Open, FileAccess.Read)))
                {
                    string tempStr;
                    int startRecordIndex = 0;
                    int endRecordIndex = 0;

                    if (spectrumType == SpectrumType.spectrum)
                    {  // determine number of spectrum records in this file
                        int numberOfRecords = 0;
                        while (!sr.EndOfStream)
                        {     // search for string "Record"
                            // Lines are lower-cased first, so "! Record" in any case counts as a
                            // record start.
                            if (sr.ReadLine().ToLower().Contains("! record"))
                            {
                                numberOfRecords++;
                            }
                        }
                        // rewind to the top of the file
                        sr.BaseStream.Seek(0, SeekOrigin.Begin);

                        nPrimarySpectra = numberOfRecords;  // allows 2 extra records for internal use
                        st_DataArray = new ST_DATA[nPrimarySpectra + 2];
                        for (int k = 0; k < nPrimarySpectra + 2; k++)
                        { st_DataArray[k] = new ST_DATA(); }

                        startRecordIndex = 0;
                        endRecordIndex = nPrimarySpectra;
                    }
                    else if (spectrumType == SpectrumType.background)
                    {
                        // Only one record is read, into the background slot; the array must
                        // already exist from a primary read.
                        startRecordIndex = BackgroundSpectrumIndex;
                        endRecordIndex = 1;
                    }
                    else if (spectrumType == SpectrumType.reference)
                    {
                        startRecordIndex = ReferenceSpectrumIndex;
                        endRecordIndex = 1;
                    }

                    // parse the header 
                    tempStr = sr.ReadLine();

                    // parse (possibly multiple) records
                    for (int j = 0; j < endRecordIndex; j++)
                    {
                        int k = startRecordIndex + j;

                        // The first of these reads is the record marker. The second and third, the
                        // title and the detector text, are joined with " :  " into szSampleTitle.
                        tempStr = sr.ReadLine();
                        tempStr = sr.ReadLine();
                        st_DataArray[k].szSampleTitle = tempStr + " :  " + sr.ReadLine();
                        tempStr = sr.ReadLine();   // comment A
                        tempStr = sr.ReadLine();   // comment B
                        // Only the first character of the line is kept. An empty line throws here
                        // and fails the read, which is why WriteASC pads this field to one
                        // character.
                        st_DataArray[k].szSampleType = Convert.ToString(tempStr.Substring(0, 1));
                        string szDT = sr.ReadLine();
                        // Splitting on '-', ':' and space turns "DD-Mon-YYYY HH:MM:SS" into six
                        // tokens: day, month name, year, hour, minute and second.
                        string[] tempToks = szDT.Split(new char[] { '-', ':', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        int m = MonthNames.Number(tempToks[1]);
                        DateTime dt = new DateTime(Convert.ToInt32(tempToks[2]), m, Convert.ToInt32(tempToks[0]),
                                                   Convert.ToInt32(tempToks[3]), Convert.ToInt32(tempToks[4]), Convert.ToInt32(tempToks[5]));
                        st_DataArray[k].stAcqStartTime = C_Time.DateTimeToC_Time(dt);

                        // The tokens are live time, real time and channel count, in that order.
                        tempToks = Spectrum_IO.ParseDelimitedString(sr.ReadLine(), 3, false);
                        st_DataArray[k].fLiveTime = float.Parse(tempToks[0]);
                        st_DataArray[k].fRealTime = float.Parse(tempToks[1]);
                        st_DataArray[k].nChannels = int.Parse(tempToks[2]);
                        tempToks = Spectrum_IO.ParseDelimitedString(sr.ReadLine(), 0, false);

                        // Positions 3, 4 and 5 hold zero, gain and quad, matching the "0 0 0 zero
                        // gain quad 0 0 0 0" line that WriteASC writes.
                        st_DataArray[k].fEZero = float.Parse(tempToks[3]);
                        st_DataArray[k].fEGain = float.Parse(tempToks[4]);
                        st_DataArray[k].fEQuad = float.Parse(tempToks[5]);


                        // A zero gain is replaced by 3000 keV spread across all channels, about
                        // 2.93 keV per channel for 1024 channels, and the warning is returned in
                        // message.
                        if (st_DataArray[k].fEGain == 0)
                        {
                            st_DataArray[k].fEZero = 0f;
                            st_DataArray[k].fEGain = 3000f / st_DataArray[k].nChannels;
                            st_DataArray[k].fEQuad = 0f;
                            message = "WARNING: NO CALIBRATION FOUND IN FILE!" + newLine + newLine + "Setting calibration range to 3000 keV";
                        }

                        // read the spectrum
                        int colNum = 0, ichan;
                        // Count lines are read whole, whatever number of values each holds, until
                        // at least nChannels values are stored or the file ends. The stream then
                        // sits at the next record.
                        while (!sr.EndOfStream)
                        {
                            tempToks = Spectrum_IO.ParseDelimitedString(sr.ReadLine(), 0, false);
                            for (ichan = 0; ichan < tempToks.Length; ichan++)
                            {
                                st_DataArray[k].specData[colNum++] = float.Parse(tempToks[ichan]);
                            }
                            if (colNum >= st_DataArray[k].nChannels) break;
                        }

                        // special case: if there is more than one background spectrum, use Background A1 ONLY.
                        if (st_DataArray[k].szSampleTitle.Contains("Background A1"))
                        {
                            // The matching record stays in its own slot. A copy also goes to the
                            // background slot, carrying the title, type, time, live and real
                            // times, calibration and counts; fields not listed here keep their new
                            // ST_DATA values.
                            ST_DATA _st_Data = new ST_DATA();
                            _st_Data.szSampleTitle = st_DataArray[k].szSampleTitle;
                            _st_Data.szSampleType = st_DataArray[k].szSampleType;
                            _st_Data.stAcqStartTime = st_DataArray[k].stAcqStartTime;
                            _st_Data.fLiveTime = st_DataArray[k].fLiveTime;
                            _st_Data.fRealTime = st_DataArray[k].fRealTime;
                            _st_Data.nChannels = st_DataArray[k].nChannels;
                            _st_Data.fEZero = st_DataArray[k].fEZero;
                            _st_Data.fEGain = st_DataArray[k].fEGain;
                            _st_Data.fEQuad = st_DataArray[k].fEQuad;
                            for (colNum = 0; colNum < st_DataArray[k].nChannels; colNum++)
                            {
                                _st_Data.specData[colNum] = st_DataArray[k].specData[colNum];
                            }
                            st_DataArray[BackgroundSpectrumIndex] = _st_Data;
                        }
                    }

                }


                return true;
            }
            catch (Exception ex)
            {
                Err.HandleException("GADRAS_IO ReadASC-F- ", ex);
                Debug.Print("GADRAS_IO ReadASC-F- " + ex.Message);
                message = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// The first line is record 0's channel count, and each record follows in the layout
        /// ReadASC parses. integerMode writes counts with no decimals instead of one decimal.
        /// </summary>
        internal static bool WriteASC(string fileName, bool integerMode)
        {
            try
            {
                using (StreamWriter sw = new StreamWriter(fileName))
                {
                    int nCh = st_DataArray[0].nChannels;
                    sw.WriteLine(nCh.ToString());

                    for (int i = 0; i < nPrimarySpectra; i++)
                    {
                        ST_DATA tempST_Data = st_DataArray[i];
                        sw.WriteLine("! Record #" + (i + 1));
                        sw.WriteLine(tempST_Data.szSampleTitle);
                        sw.WriteLine(tempST_Data.szDetectorDesc);
                        sw.WriteLine(" ");
                        // An empty sample type is written as a blank.
                        sw.WriteLine(tempST_Data.szSampleType.PadRight(1).Substring(0, 1));
                        // Day and time parts are zero-padded to two digits and the year to four,
                        // giving the "DD-Mon-YYYY HH:MM:SS" form that ReadASC splits. SzMonth
                        // needs Month to be 1 to 12.
                        string szDT = tempST_Data.stAcqStartTime.Day.ToString("00") + "-"
                                      + SzMonth[tempST_Data.stAcqStartTime.Month] + "-"
                                      + tempST_Data.stAcqStartTime.Year.ToString("0000") + " "
                                      + tempST_Data.stAcqStartTime.Hour.ToString("00") + ":"
                                      + tempST_Data.stAcqStartTime.Minute.ToString("00") + ":"
                                      + tempST_Data.stAcqStartTime.Second.ToString("00");
                        sw.WriteLine(szDT);
                        // The channel count written is this record's own.
                        string temp = tempST_Data.fLiveTime.ToString("0.00") + " " + tempST_Data.fRealTime.ToString("0.00") + " " + tempST_Data.nChannels.ToString();
                        sw.WriteLine(temp);
                        // The "R" round-trip format keeps each coefficient exact when float.Parse
                        // reads it back.
                        temp = "0 0 0 " + tempST_Data.fEZero.ToString("R") + " " + tempST_Data.fEGain.ToString("R") + " " + tempST_Data.fEQuad.ToString("R") + " 0 0 0 0";
                        sw.WriteLine(temp);
                        int j = 0;
                        // Counts go eight to a line, each right-aligned in 12 columns. For
                        // example, 20 channels give two full lines of 8 and a last line of 4.
                        int nLines = tempST_Data.nChannels / 8;
                        var sb = new System.Text.StringBuilder();
                        for (int lineindex = 1; lineindex <= nLines; lineindex++)
                        {
                            sb = new System.Text.StringBuilder();
                            for (int k = 0; k < 8; k++)
                            {
                                // Values of 1e11 and above switch to exponent form so they still
                                // fit the 12-column field.
                                if (tempST_Data.specData[j + k] < 0.1E+12f)
                                {
                                    if (integerMode)
                                        sb.Append(tempST_Data.specData[j + k].ToString("0").PadLeft(12));
                                    else
                                        sb.Append(tempST_Data.specData[j + k].ToString("0.0").PadLeft(12));
                                }
                                else
                                    sb.Append(tempST_Data.specData[j + k].ToString("0.000000E+00").PadLeft(12));
                            }
                            sw.WriteLine(sb.ToString());
                            j += 8;
                        }

                        // Any channels left over after the full lines of eight go on one shorter
                        // final line.
                        if (j < tempST_Data.nChannels)
                        {
                            sb = new System.Text.StringBuilder();
                            for (int k = 0; k < (tempST_Data.nChannels - j); k++)
                            {
                                if (tempST_Data.specData[j + k] < 0.1E+12f)
                                {
                                    if (integerMode)
                                        sb.Append(tempST_Data.specData[j + k].ToString("0").PadLeft(12));
                                    else
                                        sb.Append(tempST_Data.specData[j + k].ToString("0.0").PadLeft(12));
                                }
                                else
                                    sb.Append(tempST_Data.specData[j + k].ToString("0.000000E+00").PadLeft(12));
                            }
                            sw.WriteLine(sb.ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Err.HandleException("GADRAS_IO WriteASC-F- ", ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads a master header, then for each record a PCFheader followed by float counts; each
        /// record spans nrps blocks of 256 bytes. Returns false with the exception text on failure.
        /// </summary>
        internal static bool ReadPCF(string fileName, SpectrumType spectrumType, out string message)
        {
            message = string.Empty;
            try
            {
                using (BinaryReader pcfFile = new BinaryReader(File.Open(fileName, FileMode.Open, FileAccess.Read)))
                {
                    int startRecordIndex = 0;
                    int endRecordIndex = 0;

                    PCFMasterHeader pcfmh = new PCFMasterHeader();
                    PCFMasterHeader.ReadMasterHeader(pcfFile, ref pcfmh);
                    int nrps = pcfmh.nrps;

                    if (spectrumType == SpectrumType.spectrum)
                    {  // determine number of spectrum records in this file
                        // The record count is the bytes after the 256-byte master header divided
                        // by the record size. For example, nrps 17 makes 4352-byte records, so a
                        // 13312-byte file holds 3. The integer division drops any trailing partial
                        // record.
                        nPrimarySpectra = (int)((pcfFile.BaseStream.Length - 256L) / (pcfmh.nrps * 256));

                        st_DataArray = new ST_DATA[nPrimarySpectra + 2];
                        for (int k = 0; k < nPrimarySpectra + 2; k++)
                        { st_DataArray[k] = new ST_DATA(); }

                        startRecordIndex = 0;
                        endRecordIndex = nPrimarySpectra;
                    }
                    else if (spectrumType == SpectrumType.background)
                    {
                        startRecordIndex = BackgroundSpectrumIndex;
                        endRecordIndex = 1;
                    }
                    else if (spectrumType == SpectrumType.reference)
                    {
                        startRecordIndex = ReferenceSpectrumIndex;
                        endRecordIndex = 1;
                    }

                    for (int j = 0; j < endRecordIndex; j++)
                    {
                        int k = startRecordIndex + j;

                        PCFheader _PCFheader = new PCFheader();
                        PCFheader.ReadHeader(pcfFile, ref _PCFheader);

                        st_DataArray[k].nChannels = _PCFheader.nChannels;
                        // Each record is one header block plus (nrps - 1) blocks of 64 four-byte
                        // counts; nrps 17 holds up to 1024 channels.
                        int sp = (nrps - 1) * 64;
                        // This check runs only in debug builds; it confirms that the header's
                        // channel count fits within the record's blocks.
                        Debug.Assert(sp >= st_DataArray[k].nChannels);
                        st_DataArray[k].fLiveTime = _PCFheader.liveTime;
                        st_DataArray[k].fRealTime = _PCFheader.trueTime;
                        st_DataArray[k].fEZero = _PCFheader.energyOffset;
                        // The header stores full-scale energy, so the gain is that value over the
                        // channel count; 3000 over 1024 channels gives about 2.93 keV per channel.
                        // WritePCF multiplies it back.
                        st_DataArray[k].fEGain = _PCFheader.energyFullScale / st_DataArray[k].nChannels;
                        st_DataArray[k].fEQuad = _PCFheader.energyQuad;

                        if (st_DataArray[k].fEGain == 0)
                        {
                            st_DataArray[k].fEZero = 0f;
                            st_DataArray[k].fEGain = 3000f / st_DataArray[k].nChannels;
                            st_DataArray[k].fEQuad = 0f;
                            message = "WARNING: NO CALIBRATION FOUND IN FILE!" + newLine + newLine + "Setting calibration range to 3000 keV";
                        }

                        // The title takes 60 bytes and the time text 23. The time is split on '/'
                        // as well as '-', ':' and space, and its tokens are read as day, month
                        // name, year, hour, minute and second.
                        st_DataArray[k].szSampleTitle = ByteArrayToString(_PCFheader.spectrumTitle, 60);
                        string szDT = ByteArrayToString(_PCFheader.collectionTime, 23);
                        string[] tempToks = szDT.Split(new char[] { '-', '/', ':', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        int m = MonthNames.Number(tempToks[1]);
                        DateTime dt = new DateTime(Convert.ToInt32(tempToks[2]), m, Convert.ToInt32(tempToks[0]),
                                                   Convert.ToInt32(tempToks[3]), Convert.ToInt32(tempToks[4]), Convert.ToInt32(tempToks[5]));
                        st_DataArray[k].stAcqStartTime = C_Time.DateTimeToC_Time(dt);

                        // The one-byte tag becomes the one-character sample type.
                        char tempChar = Convert.ToChar(_PCFheader.characterTag);

                        st_DataArray[k].szSampleType = Convert.ToString(tempChar);

                        // Counts are read right after the header as 4-byte floats; the rest of the
                        // record's blocks is skipped, so the stream sits at the next record. A file
                        // whose counts run past its blocks, as earlier writes made, has none to skip.
                        for (int ichan = 0; ichan < st_DataArray[k].nChannels; ichan++)
                            st_DataArray[k].specData[ichan] = pcfFile.ReadSingle();
                        pcfFile.ReadBytes(Math.Max(sp - st_DataArray[k].nChannels, 0) * 4);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Err.HandleException("GADRAS_IO ReadPCF-F- ", ex);
                Debug.Print("GADRAS_IO ReadPCF-F- " + ex.Message);
                message = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Writes a master header sized from record 0, then each primary record as a PCFheader, its
        /// float counts and zero padding. Returns false after reporting any exception.
        /// </summary>
        internal static bool WritePCF(string fileName)
        {
            try
            {
                FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None);
                using (BinaryWriter pcfFile = new BinaryWriter(fs))
                {
                    PCFMasterHeader pcfmh = new PCFMasterHeader();

                    // write the master header
                    pcfmh.nrps = (short)(1 + (st_DataArray[0].nChannels * 4 + 255) / 256);       // 4 bytes per channel in whole blocks, header is 256 bytes
                    PCFMasterHeader.WriteMasterHeader(pcfFile, ref pcfmh);

                    for (int i = 0; i < nPrimarySpectra; i++)
                    {

                        ST_DATA tempST_Data = st_DataArray[i];

                        // write the DOS header
                        PCFheader _PCFheader = new PCFheader();

                        _PCFheader.nChannels = tempST_Data.nChannels;
                        _PCFheader.liveTime = tempST_Data.fLiveTime;
                        _PCFheader.trueTime = tempST_Data.fRealTime;
                        _PCFheader.energyOffset = tempST_Data.fEZero;
                        // Full-scale energy is gain times channel count, the inverse of the
                        // division in ReadPCF.
                        _PCFheader.energyFullScale = tempST_Data.fEGain * _PCFheader.nChannels;
                        _PCFheader.energyQuad = tempST_Data.fEQuad;
                        StringToByteArray(tempST_Data.szSampleTitle, ref _PCFheader.spectrumTitle);

                        // The date text is "DD-Mon-YYYY", then ToLongTimeString and trailing
                        // spaces; ReadPCF splits it on '-', '/', ':' and space.
                        string timeString = tempST_Data.stAcqStartTime.Day.ToString("00") + "-" + SzMonth[tempST_Data.stAcqStartTime.Month] + "-" +
                                            tempST_Data.stAcqStartTime.Year.ToString() + " " + tempST_Data.stAcqStartTime.ToLongTimeString() + "   ";
                        StringToByteArray(timeString, ref _PCFheader.collectionTime);
                        // An empty sample type is written as a blank.
                        char tempChar = Convert.ToChar(tempST_Data.szSampleType.PadRight(1).Substring(0, 1));
                        // The single character is stored as a byte, and ReadPCF turns it back into
                        // a char with Convert.ToChar.
                        _PCFheader.characterTag = Convert.ToByte(tempChar);
                        PCFheader.WriteHeader(pcfFile, _PCFheader);

                        // write spectrum data
                        for (int j = 0; j < tempST_Data.nChannels; j++)
                            pcfFile.Write(tempST_Data.specData[j]);
                        // zeros fill the record out to its nrps blocks
                        for (int j = tempST_Data.nChannels; j < (pcfmh.nrps - 1) * 64; j++)
                            pcfFile.Write(0f);
                    }
                }
                fs.Close();
            }
            catch (Exception ex)
            {
                Err.HandleException("GADRAS_IO WritePCF-F- ", ex);
                return false;
            }
            return true;
        }
        
    }
}
