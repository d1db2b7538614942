/*
 * Reads and writes spectra in two GADRAS layouts: a line-based text form and a PCF binary form
 * built from 256-byte blocks. Both readers fill the shared Spectrum_IO.st_DataArray. A primary
 * read resizes the array for the records found plus two extra slots and loads from slot 0, while a
 * background or reference read loads one record into its fixed slot of the array already in place.
 * Both writers emit records 0 through nPrimarySpectra - 1 of that array. When a record's energy
 * gain is 0, the readers substitute a linear calibration spanning 3000 and return a warning
 * message.
 */
namespace MCAIOx
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Windows.Forms;

    internal static class GADRAS_IO
    {
        // Can be used to prepare optimized data for GADRAS TM code.
        private const bool INTEGER_MODE = false;
        private static string newLine = Environment.NewLine;

        /// <summary>
        /// Returns false, with the exception text in message, on any parse or I/O failure. Records
        /// read before the failure stay in the shared array.
        /// </summary>
        internal static bool ReadASC(string fileName, Spectrum_IO.spectrumType spectrumType, out string message)
        {
            message = string.Empty;
            try
            {
                using (StreamReader sr = new StreamReader(File.Open(fileName, FileMode.Open, FileAccess.Read)))
                {
                    string stringIn;

                    int recordIndex = 0;
                    int recordCount = 0;
                    if (spectrumType == Spectrum_IO.spectrumType.spectrum)
                    {
                        // A first pass counts lines containing "! record", in any letter case, to
                        // size the array. The stream is then rewound for the real read.
                        int nRecordMarks = 0;
                        // read the entire file and count the number of records
                        while (!sr.EndOfStream)
                            if (sr.ReadLine().ToLower().Contains("! record")) nRecordMarks++;
                        sr.BaseStream.Seek(0, SeekOrigin.Begin);

                        Spectrum_IO.nPrimarySpectra = nRecordMarks;
                        Spectrum_IO.st_DataArray = new ST_DATA[Spectrum_IO.nPrimarySpectra + 2];
                        int iLoop;
                        for (iLoop = 0; iLoop < Spectrum_IO.nPrimarySpectra + 2; iLoop++)
                            Spectrum_IO.st_DataArray[iLoop] = new ST_DATA();
                        recordIndex = 0;
                        // Background and reference reads take one record only, the first one after
                        // the skipped opening line.
                        recordCount = Spectrum_IO.nPrimarySpectra;
                    }
                    else if (spectrumType == Spectrum_IO.spectrumType.background)
                    {
                        recordIndex = Spectrum_IO.BackgroundSpectrumIndex;
                        recordCount = 1;
                    }
                    else if (spectrumType == Spectrum_IO.spectrumType.reference)
                    {
                        recordIndex = Spectrum_IO.ReferenceSpectrumIndex;
                        recordCount = 1;
                    }
                    stringIn = sr.ReadLine(); // "! Records follow"
                    for (int j = 0; j < recordCount; j++)
                    {
                        int iLoop = recordIndex + j;
                        stringIn = sr.ReadLine(); // "! Record number 1"
                        stringIn = sr.ReadLine(); // "s1.spe - MUX directory..."
                        // The sample title is the title line joined to the line after it with " :
                        // ". WriteASC puts the detector description on that second line.
                        Spectrum_IO.st_DataArray[iLoop].szSampleTitle = stringIn + " :  " + sr.ReadLine();
                        stringIn = sr.ReadLine(); // []
                        stringIn = sr.ReadLine(); // [1 1 1 1 1 1 0.175001 N]
                        // Only the first character of this line is kept as the sample type.
                        Spectrum_IO.st_DataArray[iLoop].szSampleType = Convert.ToString(stringIn.Substring(0, 1));
                        // The start time line is parsed with DateTime.Parse under the current
                        // culture. WriteASC writes it as day-month-year plus time, for example
                        // "05-MAR-2021 14:02:09.00".
                        DateTime collectionTime = DateTime.Parse(sr.ReadLine());
                        Spectrum_IO.st_DataArray[iLoop].stAcqStartTime = C_Time.DateTimeToC_Time(collectionTime);
                        // Live time, real time and channel count, in that order.
                        string[] param = Spectrum_IO.ParseDelimitedString(sr.ReadLine(), 3, false);
                        Spectrum_IO.st_DataArray[iLoop].fLiveTime = float.Parse(param[0]);
                        Spectrum_IO.st_DataArray[iLoop].fRealTime = float.Parse(param[1]);
                        Spectrum_IO.st_DataArray[iLoop].nChannels = int.Parse(param[2]);
                        // The offset, gain and quadratic terms are fields 3 to 5. WriteASC writes
                        // three zeros before them and four after.
                        param = Spectrum_IO.ParseDelimitedString(sr.ReadLine(), 0, false);
                        Spectrum_IO.st_DataArray[iLoop].fEZero = float.Parse(param[3]);
                        Spectrum_IO.st_DataArray[iLoop].fEGain = float.Parse(param[4]);
                        Spectrum_IO.st_DataArray[iLoop].fEQuad = float.Parse(param[5]);
                        // A zero gain means no calibration; for example, 4096 channels then get
                        // about 0.73 per channel, and a warning is returned through message.
                        if (Spectrum_IO.st_DataArray[iLoop].fEGain == 0)
                        {
                            Spectrum_IO.st_DataArray[iLoop].fEZero = 0;
                            Spectrum_IO.st_DataArray[iLoop].fEGain = 3000f / Spectrum_IO.st_DataArray[iLoop].nChannels;
                            Spectrum_IO.st_DataArray[iLoop].fEQuad = 0;
                            message = "WARNING: NO CALIBRATION FOUND IN FILE!" + newLine + newLine + "Setting calibration range to 3000 keV";
                        }
                        int m = 0;
                        // Values are taken a whole line at a time until at least nChannels have
                        // been read or the file ends. The count is checked after each line, not
                        // after each value.
                        while (!sr.EndOfStream)
                        {
                            param = Spectrum_IO.ParseDelimitedString(sr.ReadLine(), 0, false);
                            int n;
                            for (n = 0; n < param.Length; n++)
                                Spectrum_IO.st_DataArray[iLoop].specData[m++] = float.Parse(param[n]);
                            if (m >= Spectrum_IO.st_DataArray[iLoop].nChannels)
                                break;
                        }
                        // A record whose title contains "Background A1" is also copied, as a new
                        // ST_DATA, into the background slot. Only the fields listed below and the
                        // counts are copied, so other fields keep their new-object values. If
                        // several records match, the last one wins.
                        if (Spectrum_IO.st_DataArray[iLoop].szSampleTitle.Contains("Background A1"))
                        {
                            ST_DATA tempST_DATA = new ST_DATA();
                            tempST_DATA.szSampleTitle = Spectrum_IO.st_DataArray[iLoop].szSampleTitle;
                            tempST_DATA.szSampleType =  Spectrum_IO.st_DataArray[iLoop].szSampleType;
                            tempST_DATA.stAcqStartTime = Spectrum_IO.st_DataArray[iLoop].stAcqStartTime;
                            tempST_DATA.fLiveTime = Spectrum_IO.st_DataArray[iLoop].fLiveTime;
                            tempST_DATA.fRealTime = Spectrum_IO.st_DataArray[iLoop].fRealTime;
                            tempST_DATA.nChannels = Spectrum_IO.st_DataArray[iLoop].nChannels;
                            tempST_DATA.fEZero = Spectrum_IO.st_DataArray[iLoop].fEZero;
                            tempST_DATA.fEGain = Spectrum_IO.st_DataArray[iLoop].fEGain;
                            tempST_DATA.fEQuad = Spectrum_IO.st_DataArray[iLoop].fEQuad;
                            for (int n = 0; n < Spectrum_IO.st_DataArray[iLoop].nChannels; n++)
                                tempST_DATA.specData[n] = Spectrum_IO.st_DataArray[iLoop].specData[n];
                            Spectrum_IO.st_DataArray[Spectrum_IO.BackgroundSpectrumIndex] = tempST_DATA;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Err.HandleException("GADRAS_IO ReadASC-F- ", e);
                Debug.Print("GADRAS_IO ReadASC-F- " + e.Message);
                message = e.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// The channel count in the first line comes from record 0, while each record's time line
        /// and data length come from its own nChannels.
        /// </summary>
        internal static bool WriteASC(string fileName)
        {
            try
            {
                using (StreamWriter sw = new StreamWriter(fileName))
                {
                    // Index 0 is blank so that a month of 1 to 12 indexes its name directly.
                    string[] MonthNames = { "   ", "JAN", "FEB", "MAR", "APR", "MAY", "JUN", "JUL", "AUG", "SEP", "OCT", "NOV", "DEC" };

                    int nChansToWrite = Spectrum_IO.st_DataArray[0].nChannels;
                    sw.WriteLine(nChansToWrite.ToString());
                    for (int i = 0; i < Spectrum_IO.nPrimarySpectra; i++)
                    {
                        ST_DATA st_tmp = Spectrum_IO.st_DataArray[i];
                        sw.WriteLine("! Record #" + (i + 1).ToString());
                        sw.WriteLine(st_tmp.szSampleTitle);
                        sw.WriteLine(st_tmp.szDetectorDesc);
                        sw.WriteLine(" ");
                        // Substring throws for an empty sample type, which ends the write with
                        // false.
                        sw.WriteLine(st_tmp.szSampleType.Substring(0, 1));
                        string szTmp = st_tmp.stAcqStartTime.Day.ToString("00") + "-" + MonthNames[st_tmp.stAcqStartTime.Month] + "-" +
                            st_tmp.stAcqStartTime.Year.ToString("0000") + " " + st_tmp.stAcqStartTime.Hour.ToString("00") + ":" +
                            st_tmp.stAcqStartTime.Minute.ToString("00") + ":" + st_tmp.stAcqStartTime.Second.ToString("00") + ".00";
                        sw.WriteLine(szTmp);
                        // Times are rounded to two decimals in this line, so finer precision is
                        // not kept.
                        szTmp = st_tmp.fLiveTime.ToString("0.00") + " " + st_tmp.fRealTime.ToString("0.00") + " " + st_tmp.nChannels.ToString();
                        sw.WriteLine(szTmp);
                        // The "R" format writes each calibration float so that it parses back to
                        // the same value.
                        szTmp = "0 0 0 " + st_tmp.fEZero.ToString("R") + " " + st_tmp.fEGain.ToString("R") + " " + st_tmp.fEQuad.ToString("R") + " 0 0 0 0";
                        sw.WriteLine(szTmp);

                        int ii = 0;
                        // Counts go eight per line, each right-aligned in 12 characters; for
                        // example, 1020 channels give 127 full lines and a last line of 4 values.
                        int nLines = st_tmp.nChannels / 8;
                        System.Text.StringBuilder valString = new System.Text.StringBuilder();
                        for (int k = 1; k <= nLines; k++)
                        {
                            valString = new System.Text.StringBuilder();
                            for (int j = 0; j < 8; j++)
                            {
                                // Values below 1e11 use one decimal place; larger values switch to
                                // scientific notation with six decimals.
                                if (st_tmp.specData[ii + j] < 1e11f)
                                    valString.Append(st_tmp.specData[ii + j].ToString("0.0").PadLeft(12));
                                else
                                    valString.Append(st_tmp.specData[ii + j].ToString("0.000000E+00").PadLeft(12));
                            }
                            sw.WriteLine(valString.ToString());
                            ii += 8;
                        }
                        if (ii < st_tmp.nChannels)
                        {
                            valString = new System.Text.StringBuilder();
                            for (int j = 0; j < st_tmp.nChannels - ii; j++)
                            {
                                if (st_tmp.specData[ii + j] < 1e11f)
                                    valString.Append(st_tmp.specData[ii + j].ToString("0.0").PadLeft(12));
                                else
                                    valString.Append(st_tmp.specData[ii + j].ToString("0.000000E+00").PadLeft(12));
                            }
                            sw.WriteLine(valString.ToString());
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Err.HandleException("GADRAS_IO WriteASC-F- ", e);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Records are read in order from just after the master header. Each record takes nrps
        /// blocks of 256 bytes: one header block followed by data blocks. A background or reference
        /// read takes only the first record.
        /// </summary>
        internal static bool ReadPCF(string fileName, Spectrum_IO.spectrumType spectrumType, out string message)
        {
            message = string.Empty;
            try
            {
                using (BinaryReader br = new BinaryReader(File.Open(fileName, FileMode.Open, FileAccess.Read)))
                {
                    int recordIndex = 0;
                    int recordCount = 0;
                    PCFMasterHeader mh = new PCFMasterHeader();
                    PCFMasterHeader.ReadMasterHeader(br, ref mh);
                    int blocksPerRecord = mh.nrps;
                    if (spectrumType == Spectrum_IO.spectrumType.spectrum)
                    {
                        // The record count is the file length after the 256-byte master header,
                        // divided by the record size and rounded down. For example, 256 + 3 × 17 ×
                        // 256 = 13312 bytes with nrps 17 gives 3, and a partial trailing record is
                        // not counted.
                        Spectrum_IO.nPrimarySpectra = (int)((br.BaseStream.Length - 256) / (mh.nrps * 256));
                        Spectrum_IO.st_DataArray = new ST_DATA[Spectrum_IO.nPrimarySpectra + 2];
                        int iLoop;
                        for (iLoop = 0; iLoop < Spectrum_IO.nPrimarySpectra + 2; iLoop++)
                            Spectrum_IO.st_DataArray[iLoop] = new ST_DATA();
                        recordIndex = 0;
                        recordCount = Spectrum_IO.nPrimarySpectra;
                    }
                    else if (spectrumType == Spectrum_IO.spectrumType.background)
                    {
                        recordIndex = Spectrum_IO.BackgroundSpectrumIndex;
                        recordCount = 1;
                    }
                    else if (spectrumType == Spectrum_IO.spectrumType.reference)
                    {
                        recordIndex = Spectrum_IO.ReferenceSpectrumIndex;
                        recordCount = 1;
                    }
                    for (int j = 0; j < recordCount; j++)
                    {
                        int iLoop = recordIndex + j;
                        PCFheader hd = new PCFheader();
                        PCFheader.ReadHeader(br, ref hd);
                        Spectrum_IO.st_DataArray[iLoop].nChannels = hd.nChannels;
                        // One block per record is header, and each remaining 256-byte block holds
                        // 64 four-byte floats. Only debug builds check that these hold the
                        // header's channel count.
                        int n = (blocksPerRecord - 1) * 64;
                        Debug.Assert(n >= Spectrum_IO.st_DataArray[iLoop].nChannels);
                        Spectrum_IO.st_DataArray[iLoop].fLiveTime = (float)hd.liveTime;
                        Spectrum_IO.st_DataArray[iLoop].fRealTime = (float)hd.trueTime;
                        Spectrum_IO.st_DataArray[iLoop].fEZero = (float)hd.energyOffset;
                        Spectrum_IO.st_DataArray[iLoop].fEGain = (float)hd.energyGain;
                        Spectrum_IO.st_DataArray[iLoop].fEQuad = (float)hd.energyQuad;
                        // Same fallback as ReadASC: 3000 is spread evenly over the channels and a
                        // warning is returned.
                        if (Spectrum_IO.st_DataArray[iLoop].fEGain == 0)
                        {
                            Spectrum_IO.st_DataArray[iLoop].fEZero = 0;
                            Spectrum_IO.st_DataArray[iLoop].fEGain = 3000f / Spectrum_IO.st_DataArray[iLoop].nChannels;
                            Spectrum_IO.st_DataArray[iLoop].fEQuad = 0;
                            message = "WARNING: NO CALIBRATION FOUND IN FILE!" + newLine + newLine + "Setting calibration range to 3000 keV";
                        }
                        // The title is taken from at most 60 bytes, and the start time is parsed
                        // with DateTime.Parse from 23 bytes of collection time text.
                        Spectrum_IO.st_DataArray[iLoop].szSampleTitle = Utils.ByteArrayToString(hd.spectrumTitle, 60);
                        DateTime tmpDateTime = System.DateTime.Parse(Utils.ByteArrayToString(hd.collectionTime, 23));
                        Spectrum_IO.st_DataArray[iLoop].stAcqStartTime = C_Time.DateTimeToC_Time(tmpDateTime);
                        // The one-byte character tag becomes a one-character sample type.
                        char ChTemp = Convert.ToChar(hd.characterTag);
                        Spectrum_IO.st_DataArray[iLoop].szSampleType = Convert.ToString(ChTemp);
                        // This reads nChannels floats and skips the rest of the record, if any, so
                        // the next record starts at its boundary.
                        for (int k = 0; k < Spectrum_IO.st_DataArray[iLoop].nChannels; k++)
                            Spectrum_IO.st_DataArray[iLoop].specData[k] = br.ReadSingle();
                        br.ReadBytes(Math.Max(n - Spectrum_IO.st_DataArray[iLoop].nChannels, 0) * 4);
                    }
                }
            }
            catch (Exception e)
            {
                Err.HandleException("GADRAS_IO ReadPCF-F- ", e);
                Debug.Print("GADRAS_IO ReadPCF-F- " + e.Message);
                message = e.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes a master header, then, for each primary record, a header followed by its counts,
        /// padded with zeros to the record size derived from record 0.
        /// </summary>
        internal static bool WritePCF(string fileName)
        {
            try
            {
                FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None);
                using (BinaryWriter bw = new BinaryWriter(fs))
                {
                    PCFMasterHeader mh = new PCFMasterHeader();
                    // Blocks per record are one header block plus nChannels × 4 / 256 data blocks,
                    // rounded up, taken from record 0. For example, 1024 channels give 1 + 16 = 17,
                    // and 1000 channels give 1 + 16 too, with the last block filled out by zeros.
                    mh.nrps = (Int16)(1 + (Spectrum_IO.st_DataArray[0].nChannels * 4 + 255) / 256);
                    PCFMasterHeader.WriteMasterHeader(bw, ref mh);
                    for (int i = 0; i < Spectrum_IO.nPrimarySpectra; i++)
                    {
                        ST_DATA tmp = Spectrum_IO.st_DataArray[i];
                        PCFheader hd = new PCFheader();
                        hd.nChannels = tmp.nChannels;
                        hd.liveTime = tmp.fLiveTime;
                        hd.trueTime = tmp.fRealTime;
                        hd.energyOffset = tmp.fEZero;
                        hd.energyGain = tmp.fEGain;
                        hd.energyQuad = tmp.fEQuad;
                        // The title and start-time text go into the header's fixed byte arrays
                        // through Utils.StringToByteArray. The time text comes from
                        // Spectrum_IO.DateToString.
                        Utils.StringToByteArray(tmp.szSampleTitle, ref hd.spectrumTitle);
                        string TmpString = Spectrum_IO.DateToString(tmp.stAcqStartTime);
                        Utils.StringToByteArray(TmpString, ref hd.collectionTime);
                        // The sample type's first character must fit in one byte, since
                        // Convert.ToByte throws otherwise; an empty type throws in Substring. Both
                        // cases end the write with false.
                        char ch = Convert.ToChar(tmp.szSampleType.Substring(0, 1));
                        hd.characterTag = Convert.ToByte(ch);
                        PCFheader.WriteHeader(bw, hd);
                        for (int j = 0; j < tmp.nChannels; j++)
                            bw.Write(tmp.specData[j]);
                        // Pads with zero floats up to (nrps - 1) × 64 values so each record fills
                        // its data blocks; for example, 1000 channels get 24 zeros to reach 1024.
                        for (int j = tmp.nChannels; j < (mh.nrps - 1) * 64; j++)
                            bw.Write(0f);
                    }
                }
                fs.Close();
            }
            catch (Exception e)
            {
                Err.HandleException("GADRAS_IO WritePCF-F- ", e);
                return false;
            }
            return true;
        }
    }
}
