/*
 * Reads GR-135 binary spectrum files into the shared Spectrum_IO.st_DataArray. Read opens the file
 * and uses spectrumType to pick which array slots to fill. For each record it reads a header
 * through GR135header.ReadHeader, then the 16-bit channel counts and one trailing byte. It then
 * copies header values, constant FWHM coefficients and a parsed acquisition time into the slot.
 * Only a spectrum read allocates the array, so background and reference reads depend on an earlier
 * spectrum read having sized it.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Globalization;

namespace MCAIOx {
    internal static class GR135_IO
    {
        private static string newLine = Environment.NewLine;

        /// <summary>
        /// Returns true with message empty or holding the no-calibration warning. Any exception,
        /// such as a short file or an unparsable date, returns false with message set to the
        /// exception text. Records read before the failure stay in the array.
        /// </summary>
        internal static bool Read(string fileName, Spectrum_IO.spectrumType spectrumType, out string message)
        {
            message = string.Empty;
            try {
                using (BinaryReader br = new BinaryReader(File.Open(fileName, FileMode.Open, FileAccess.Read)))
                {
                    // Determine current file spectrum
                    int currentspec = 0;
                    int spectrumCount = 0;

                    if (spectrumType == Spectrum_IO.spectrumType.spectrum)
                    { // figure out how many spectra there are in the file
                        // The file is treated as a run of 2124-byte records, so integer division
                        // gives the record count and drops any partial tail. A 4248-byte file
                        // gives 2 spectra; a 3000-byte file gives 1.
                        Spectrum_IO.nPrimarySpectra = (int) (br.BaseStream.Length / 2124);
                        Spectrum_IO.st_DataArray = new ST_DATA[Spectrum_IO.nPrimarySpectra + 2];
                        // The +2 is to account for the background and Reference spectra
                        int i = 0;
                        for (; i < Spectrum_IO.nPrimarySpectra + 2; i++)
                        {
                            Spectrum_IO.st_DataArray[i] = new ST_DATA();
                        }
                        currentspec = 0;
                        spectrumCount = Spectrum_IO.nPrimarySpectra;
                    }
                    else if (spectrumType == Spectrum_IO.spectrumType.background)
                    {
                        // Background and reference reads take only the first record of the file.
                        // They write it into their reserved slot of the array that a prior
                        // spectrum read allocated.
                        currentspec = Spectrum_IO.BackgroundSpectrumIndex;
                        spectrumCount = 1; // Only read one record for background spectrum
                    }
                    else if (spectrumType == Spectrum_IO.spectrumType.reference)
                    {
                        currentspec = Spectrum_IO.ReferenceSpectrumIndex;
                        spectrumCount = 1; // Only read one record for reference spectrum
                    }

                    // Begin actual file read

                    for (int j = 0; j < spectrumCount; j++)
                    {
                        // For the primary spectrum calcspec runs from 0 to count-1; for background
                        // or reference it stays at the reserved slot index.
                        int calcspec = currentspec + j;
                        // Fill the header in.
                        GR135header header = new GR135header();
                        GR135header.ReadHeader(br, ref header);

                        // Transfer parameters
                        Spectrum_IO.st_DataArray[calcspec].nChannels = header.nch;
                        int i = 1024;
                        // This is only checked in debug builds. The loop below reads as many
                        // 16-bit values as the header's nch gives, so any other count shifts the
                        // start of every following record.
                        Debug.Assert(i == Spectrum_IO.st_DataArray[calcspec].nChannels);

                        for (int n = 0; n < Spectrum_IO.st_DataArray[calcspec].nChannels; n++)
                        {
                            Spectrum_IO.st_DataArray[calcspec].specData[n] = br.ReadUInt16();
                        }

                        // the <LF> after the spectral data is discarded
                        byte discard = br.ReadByte();

                        // The first two channel words are joined as low and high 16-bit halves and
                        // divided by 1000. For example, 500 and 2 give (500 + 131072) / 1000 =
                        // 131.572. Both words also stay in specData unchanged.
                        Spectrum_IO.st_DataArray[calcspec].fLiveTime = (Spectrum_IO.st_DataArray[calcspec].specData[0] 
                                                              + (65536.0f * Spectrum_IO.st_DataArray[calcspec].specData[1])) / 1000.0f;
                        Spectrum_IO.st_DataArray[calcspec].fRealTime = (float) (header.Clock_time / 1000); // convert to seconds
                        Spectrum_IO.st_DataArray[calcspec].fEZero = (float) header.Ecal0;
                        Spectrum_IO.st_DataArray[calcspec].fEGain = (float) header.Ecal1;
                        Spectrum_IO.st_DataArray[calcspec].fEQuad = (float) header.Ecal2;
                        // A zero gain is taken to mean the record carries no energy calibration,
                        // so all three terms get constant values. The warning goes back through
                        // message and is rewritten for every later record that also lacks one.
                        if (Spectrum_IO.st_DataArray[calcspec].fEGain == 0.0)
                        {
                            Spectrum_IO.st_DataArray[calcspec].fEZero = -1.42980f;
                            Spectrum_IO.st_DataArray[calcspec].fEGain = 3.00110890f;
                            Spectrum_IO.st_DataArray[calcspec].fEQuad = 0.000319974820f;
                            message = "WARNING: NO CALIBRATION FOUND IN FILE!" + newLine + newLine +
                                      "Setting calibration range to 3000 keV";
                        }
                        // Titles number records from 1, so slot 0 becomes "GR-135 Record # 1";
                        // background and reference titles use their slot index plus one.
                        Spectrum_IO.st_DataArray[calcspec].szSampleTitle = "GR-135 Record # " + (calcspec + 1).ToString();

                        // No peak-width data is read from the record, so every record gets the
                        // same constant FWHM coefficients and type 0.
                        Spectrum_IO.st_DataArray[calcspec].lFWtype = 0;
                        Spectrum_IO.st_DataArray[calcspec].fFWZero = -7.0f;
                        Spectrum_IO.st_DataArray[calcspec].fFWSlope = 2.0f;
                        Spectrum_IO.st_DataArray[calcspec].fFWQuad = 0.0f;
                        Spectrum_IO.st_DataArray[calcspec].fFWCubic = 0.0f;
                        Spectrum_IO.st_DataArray[calcspec].fFWPower = 1.0f;

                        Spectrum_IO.st_DataArray[calcspec].szSampleDesc1 = header.SerialNumber + ": " +
                                                                           header.SequenceNumber;

                        Spectrum_IO.st_DataArray[calcspec].szDetectorDesc = "GR-135 NaI Detector";

                        // Each time field passes through Utils.BCDtoBin, and 2000 is added to the
                        // year. The format strings append the separators, so the text reads as
                        // M/D/YYYY H:M:S, which the invariant culture parses month first.
                        string lastReadingTimeString = Utils.BCDtoBin(header.Month).ToString("0/") +
                                                       Utils.BCDtoBin(header.Day).ToString("0/") +
                                                       (Utils.BCDtoBin(header.Year) + 2000).ToString("0 ") +
                                                       Utils.BCDtoBin(header.Hour).ToString("0:") +
                                                       Utils.BCDtoBin(header.Minute).ToString("0:") +
                                                       Utils.BCDtoBin(header.Second).ToString("0");
                        Spectrum_IO.st_DataArray[calcspec].szSampleType = Convert.ToString(header.RecType);
                        
                        // DateTime.Parse uses the invariant culture, which expects the month/day
                        // order built above.
                        DateTime reading = DateTime.Parse(lastReadingTimeString, CultureInfo.InvariantCulture);
                        // The parsed time becomes the acquisition start through
                        // C_Time.DateTimeToC_Time. An invalid field makes DateTime.Parse throw,
                        // which ends the whole read with false.
                        Spectrum_IO.st_DataArray[calcspec].stAcqStartTime = C_Time.DateTimeToC_Time(reading);

                    }
                }
            }
            catch (Exception ex)
            {
                Err.HandleException("GR135_IO ReadGR135-F- ", ex);
                message = ex.Message;
                return false;
            }
            return true;
        }
    }
}
