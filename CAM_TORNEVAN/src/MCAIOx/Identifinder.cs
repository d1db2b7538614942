/*
 * Loads a text spectrum file, where each line is a keyword followed by a colon and a value, into
 * one slot of the shared Spectrum_IO.st_DataArray. The spectrum type chooses the slot: a primary
 * spectrum resets the array and uses slot 0, while background and reference use their own fixed
 * indexes. After a SpectrumText line the following lines are read directly as channel counts,
 * eight per line. On an exception the error is reported and Read returns false; on success a
 * missing or non-positive energy gain is replaced by a default 3000 keV linear calibration with a
 * warning.
 */
using System;
using System.IO;

namespace MCAIOx
{
    internal static class Identifinder
    {
        private static string newLine = Environment.NewLine;

        #region Public Methods

        /// <summary>
        /// Returns true when the file was parsed; message is then either empty or the calibration
        /// warning, and on failure it holds the exception text.
        /// </summary>
        internal static bool Read(string fileName, Spectrum_IO.spectrumType spectrumType, out string message)
        {
            // Slot 0 is used for the primary spectrum, since only the background and reference
            // branches change it.
            int index = 0;

            try
            {
                if (spectrumType == Spectrum_IO.spectrumType.spectrum)
                {
                    // Clear the spectra array.
                    Spectrum_IO.nPrimarySpectra = 1;
                    // The array gets two slots beyond the primary count, three in all here, and
                    // each slot receives a new ST_DATA before any field is written.
                    Spectrum_IO.st_DataArray = new ST_DATA[Spectrum_IO.nPrimarySpectra + 2];
                    for (int i = 0; i < Spectrum_IO.nPrimarySpectra + 2; i++)
                        Spectrum_IO.st_DataArray[i] = new ST_DATA();
                }
                else if (spectrumType == Spectrum_IO.spectrumType.background)
                    index = Spectrum_IO.BackgroundSpectrumIndex;
                else if (spectrumType == Spectrum_IO.spectrumType.reference)
                    index = Spectrum_IO.ReferenceSpectrumIndex;

                // Open the file
                using (StreamReader inputFile = new StreamReader(fileName))
                {
                    string line;
                    int location;
                    string value;
                    string[] data;

                    // Lines whose keyword matches none of the branches are skipped.
                    while (!inputFile.EndOfStream)
                    {
                        if ((line = inputFile.ReadLine().Trim()) == null)
                        {
                            break;
                        }

                        // Look for the delimiter.
                        location = line.IndexOf(":");

                        // Get the value.
                        value = line.Substring(location + 1);

                        // SpectrumName
                        if (line.StartsWith("SpectrumName"))
                            Spectrum_IO.st_DataArray[index].szSampleTitle = value;

                        // Length
                        else if (line.StartsWith("Length"))
                            Spectrum_IO.st_DataArray[index].nChannels = Convert.ToInt32(value);

                        // Comment
                        else if (line.StartsWith("Comment"))
                            Spectrum_IO.st_DataArray[index].szSampleDesc1 = value;

                        // Real Time
                        else if (line.StartsWith("Realtime"))
                            Spectrum_IO.st_DataArray[index].fRealTime = Convert.ToSingle(value);

                        // Live Time
                        else if (line.StartsWith("Livetime"))
                            Spectrum_IO.st_DataArray[index].fLiveTime = Convert.ToSingle(value);

                        // Start Time
                        else if (line.StartsWith("Starttime"))
                        {
                            Spectrum_IO.st_DataArray[index].stAcqStartTime = Spectrum_IO.StringToDate(value.Trim());
                        }

                        // CalibCoeff
                        else if (line.StartsWith("CalibCoeff"))
                        {
                            // Only the first three of the four fields are used, and Substring(2)
                            // drops each field's first two characters before parsing, so a field
                            // like "A=0.5" would give 0.5.
                            data = Spectrum_IO.ParseDelimitedString(value, 4, false);
                            Spectrum_IO.st_DataArray[index].fEZero = Convert.ToSingle(data[0].Substring(2));
                            Spectrum_IO.st_DataArray[index].fEGain = Convert.ToSingle(data[1].Substring(2));
                            Spectrum_IO.st_DataArray[index].fEQuad = Convert.ToSingle(data[2].Substring(2));
                        }

                        // FWHMCCoeff
                        else if (line.StartsWith("FWHMCCoeff"))
                        {
                            data = Spectrum_IO.ParseDelimitedString(value, 4, false);
                            Spectrum_IO.st_DataArray[index].fFWZero = Convert.ToSingle(data[0].Substring(2));
                            Spectrum_IO.st_DataArray[index].fFWSlope = Convert.ToSingle(data[1].Substring(2));
                            Spectrum_IO.st_DataArray[index].fFWQuad = Convert.ToSingle(data[2].Substring(2));
                            // The file gives three FWHM terms, so the cubic term is fixed at zero
                            // and the power at one.
                            Spectrum_IO.st_DataArray[index].fFWCubic = 0;
                            Spectrum_IO.st_DataArray[index].fFWPower = 1;
                        }

                        // SpectrumText
                        else if (line.StartsWith("SpectrumText"))
                        {
                            // One line is read per step of eight channels, so 1024 channels take
                            // 128 lines; a Length line must come earlier or nChannels may be zero
                            // and no counts are read.
                            for (int i = 0; i < Spectrum_IO.st_DataArray[index].nChannels; i += 8)
                            {
                                line = inputFile.ReadLine();
                                data = Spectrum_IO.ParseDelimitedString(line, 8, true);

                                for (int j = 0; j < 8; j++)
                                    Spectrum_IO.st_DataArray[index].specData[i + j] = Convert.ToSingle(data[j]);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Every parse or I/O failure inside the loop lands here, and fields already filled
                // stay in the array.
                Err.HandleException("Identifinder Read", ex);

                message = ex.Message;

                return false;
            }

            // A gain of zero also covers files with no CalibCoeff line, because the gain is never
            // set in that case. For example, 1024 channels give 3000 / 1024, about 2.93 keV per
            // channel.
            if (Spectrum_IO.st_DataArray[index].fEGain <= 0)
            {
                Spectrum_IO.st_DataArray[index].fEZero = 0;
                Spectrum_IO.st_DataArray[index].fEGain = 3000f / Spectrum_IO.st_DataArray[index].nChannels;
                Spectrum_IO.st_DataArray[index].fEQuad = 0;
                message = "WARNING: NO CALIBRATION FOUND IN FILE!" + newLine +
                    newLine + "Setting calibration range to 3000 keV";
            }
            else
                message = string.Empty;

            return true;
        }

        #endregion Public Methods
    }
}
