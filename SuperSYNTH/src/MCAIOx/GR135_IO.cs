/*
 * Loads GR-135 spectrum records from a binary file into the shared Spectrum_IO.st_DataArray,
 * either every record in the file or a single record into the background or reference slot. Each
 * record is parsed as a header through GR135header.ReadHeader, then 1024 unsigned 16-bit channel
 * counts, then one trailing byte. Calibration, live time, real time, acquisition date and
 * descriptive strings are then filled in. Read reports failure through its return value and the
 * message out parameter, and a non-empty message on success is a warning.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace MCAIOx
{
    static class GR135_IO
    {
        #region PUBLIC METHODS
        /// <summary>
        /// Used to build the multi-line calibration warning.
        /// </summary>
        static readonly string newLine = Environment.NewLine;

        /// <summary>
        /// Returns false, with the exception text in message, when opening, reading or date
        /// conversion throws; message can also be set on success when a record has no gain
        /// calibration.
        /// </summary>
        internal static bool Read(string fileName, Spectrum_IO.SpectrumType spectrumType, out string message)
        {
            message = String.Empty;

            try
            {
                using (BinaryReader br = new BinaryReader(File.Open(fileName, FileMode.Open, FileAccess.Read)))
                {
                    int startIndex = 0;
                    int endIndex = 0;
                    int index;

                    // The record count comes from the file length divided by the 2124-byte record
                    // size, which holds the 2048 bytes of channel data and the trailing byte. Any
                    // leftover partial record at the end is dropped by the integer division. The
                    // array gets two slots beyond the records and is fully reallocated, so
                    // previously loaded data in it is discarded.
                    if (spectrumType == Spectrum_IO.SpectrumType.spectrum)
                    {
                        Spectrum_IO.nPrimarySpectra = (int)(br.BaseStream.Length / 2124);
                        Spectrum_IO.st_DataArray = new ST_DATA[Spectrum_IO.nPrimarySpectra + 2];
                        for (index = 0; index < Spectrum_IO.nPrimarySpectra + 2; index++)
                        {
                            Spectrum_IO.st_DataArray[index] = new ST_DATA();
                        }
                        startIndex = 0;
                        endIndex = Spectrum_IO.nPrimarySpectra;
                    }

                    else if (spectrumType == Spectrum_IO.SpectrumType.background)
                    {
                        startIndex = Spectrum_IO.BackgroundSpectrumIndex;
                        endIndex = 1;
                    }
                    else if (spectrumType == Spectrum_IO.SpectrumType.reference)
                    {
                        startIndex = Spectrum_IO.ReferenceSpectrumIndex;
                        endIndex = 1;
                    }
                    for (int spectrumCounter = 0; spectrumCounter < endIndex; spectrumCounter++)
                    {
                        index = startIndex + spectrumCounter;
                        GR135header header = new GR135header();

                        GR135header.ReadHeader(br, ref header);
                        Spectrum_IO.st_DataArray[index].nChannels = header.nch;

                        int channelDataLength = 1024;
                        // Only checked in debug builds; the loop below reads whatever channel
                        // count the header gives.
                        Debug.Assert(channelDataLength == Spectrum_IO.st_DataArray[index].nChannels);
                        for (int j = 0; j < Spectrum_IO.st_DataArray[index].nChannels; j++)
                        {
                            Spectrum_IO.st_DataArray[index].specData[j] = br.ReadUInt16();
                        }
                        // Skips the single byte that ends each record so the next header starts at
                        // the right offset.
                        byte dummy = br.ReadByte();

                        // Live time is rebuilt from the first two channels as a 32-bit value
                        // divided by 1000. For example, channels 34464 and 1 give (34464 + 65536)
                        // / 1000 = 100.
                        Spectrum_IO.st_DataArray[index].fLiveTime = (Spectrum_IO.st_DataArray[index].specData[0] + 
                            65536f * Spectrum_IO.st_DataArray[index].specData[1]) / 1000f;

                        Spectrum_IO.st_DataArray[index].fRealTime = (float)(header.Clock_time / 1000);

                        Spectrum_IO.st_DataArray[index].fEZero = header.Ecal0;
                        Spectrum_IO.st_DataArray[index].fEGain = header.Ecal1;
                        Spectrum_IO.st_DataArray[index].fEQuad = header.Ecal2;
                        // A zero gain marks a record without calibration, so fixed zero, gain and
                        // quadratic terms are used instead. The warning text is overwritten by
                        // each such record rather than accumulated.
                        if (Spectrum_IO.st_DataArray[index].fEGain == 0)
                        {
                            Spectrum_IO.st_DataArray[index].fEZero = -1.4298f;
                            Spectrum_IO.st_DataArray[index].fEGain = 3.001109f;
							Spectrum_IO.st_DataArray[index].fEQuad = 0.00031997482f;
							message = "WARNING: NO CALIBRATION FOUND IN FILE!" + newLine + newLine + 
                                "Setting calibration range to 3000 keV";
                        }
                        // The record number shown is the array index plus one, so background and
                        // reference records are numbered by their slot.
                        Spectrum_IO.st_DataArray[index].szSampleTitle = "GR-135 Record # " + (index + 1).ToString();

                        // The peak width shape terms are always set to these fixed values and are
                        // not taken from the header.
                        Spectrum_IO.st_DataArray[index].lFWtype = 0;
                        Spectrum_IO.st_DataArray[index].fFWZero = -7;
                        Spectrum_IO.st_DataArray[index].fFWSlope = 2;
                        Spectrum_IO.st_DataArray[index].fFWQuad = 0;
                        Spectrum_IO.st_DataArray[index].fFWCubic = 0;
                        Spectrum_IO.st_DataArray[index].fFWPower = 1;
                        Spectrum_IO.st_DataArray[index].szSampleDesc1 = header.SerialNumber + ": " + header.SequenceNumber;
                        Spectrum_IO.st_DataArray[index].szDetectorDesc = "GR-135 NaI Detector";

                        // Header date fields are BCD-coded and converted to binary, with the year
                        // taken as an offset from 2000. An impossible date makes the DateTime
                        // constructor throw, which fails the whole read.
                        DateTime dt = new DateTime(
                            Utils.BCDtoBin(header.Year) + 2000,
                            (int)Utils.BCDtoBin(header.Month),
                            (int)Utils.BCDtoBin(header.Day),
                            (int)Utils.BCDtoBin(header.Hour),
                            (int)Utils.BCDtoBin(header.Minute),
                            (int)Utils.BCDtoBin(header.Second));

                        Spectrum_IO.st_DataArray[index].stAcqStartTime = C_Time.DateTimeToC_Time(dt);

                        Spectrum_IO.st_DataArray[index].szSampleType = Convert.ToString(header.RecType);

                    }
                }
            }
            catch (Exception e)
            {
                // Logs the exception before returning false.
                Err.HandleException("GR135_IO ReadGR135-F- ", e);

                message = e.Message;
                return false;
            }
            return true;
        }
        #endregion

    }
}
