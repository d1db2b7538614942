/*
 * Loads a text spectrum file made of "Key:value" lines into one slot of the shared
 * Spectrum_IO.st_DataArray. Read picks the slot from the spectrum type, and reallocates the whole
 * array first when a primary spectrum is loaded. It then fills the header fields, calibration and
 * channel counts as each keyword line appears. After reading, a gain of zero or less is replaced
 * by a default linear 0 to 3000 keV calibration, which is reported through the out message while
 * the call still succeeds.
 */
namespace MCAIOx
{
    #region Using Directives

    using System;
    using System.IO;

    #endregion Using Directives

    internal static class Identifinder
    {
        #region Class Members

        /// <summary>
        /// Cached platform line break, used to lay out the calibration warning text.
        /// </summary>
        private static string newLine = Environment.NewLine;

        #endregion Class Members

        #region I/O Methods

        /// <summary>
        /// Returns false with the exception text in message when opening or parsing fails, and the
        /// slot may then hold a part-filled record. Otherwise returns true, with message either
        /// empty or holding the calibration warning.
        /// </summary>
        internal static bool Read(string fileName, Spectrum_IO.SpectrumType spectrumType, out string message)
        {
            // Slot 0 is used for a primary spectrum and for any type not matched below; for an
            // unmatched type the existing array is written without being reallocated.
            int spectrumIndex = 0;
            try
            {
                if (spectrumType == Spectrum_IO.SpectrumType.spectrum)
                {
                    // First, fix spectrum in memory based on 1 spectrum
                    Spectrum_IO.nPrimarySpectra = 1;
                    // A primary load discards every record in the array, including the background
                    // and reference slots, and builds 1 + 2 = 3 fresh records.
                    Spectrum_IO.st_DataArray = new ST_DATA[Spectrum_IO.nPrimarySpectra + 2];

                    // Instantiate the st_Data array
                    for (int i = 0; i < Spectrum_IO.nPrimarySpectra + 2; i++)
                    {
                        Spectrum_IO.st_DataArray[i] = new ST_DATA();
                    }
                }
                else if (spectrumType == Spectrum_IO.SpectrumType.background)
                {
                    spectrumIndex = Spectrum_IO.BackgroundSpectrumIndex;
                }
                else if (spectrumType == Spectrum_IO.SpectrumType.reference)
                {
                    spectrumIndex = Spectrum_IO.ReferenceSpectrumIndex;
                }

                using (StreamReader sr = new StreamReader(fileName))
                {
                    string tempLine;
                    string[] splitLine;
                    int colonIndex = 0;
                    string value;

                    while (!sr.EndOfStream)
                    {
                        tempLine = sr.ReadLine().Trim();
                        // With no colon, IndexOf gives -1, so value becomes the whole trimmed
                        // line.
                        colonIndex = tempLine.IndexOf(":");
                        value = tempLine.Substring(colonIndex + 1);

                        // Keys are matched by prefix in this order, so a line is handled by the
                        // first keyword it begins with.
                        if (tempLine.StartsWith("SpectrumName"))
                        {
                            Spectrum_IO.st_DataArray[spectrumIndex].szSampleTitle = value;
                        }
                        else if (tempLine.StartsWith("Length"))
                        {
                            Spectrum_IO.st_DataArray[spectrumIndex].nChannels = Convert.ToInt32(value);
                        }
                        else if (tempLine.StartsWith("Comment"))
                        {
                            Spectrum_IO.st_DataArray[spectrumIndex].szSampleDesc1 = value;
                        }
                        else if (tempLine.StartsWith("Realtime"))
                        {
                            Spectrum_IO.st_DataArray[spectrumIndex].fRealTime = Convert.ToSingle(value);
                        }
                        else if (tempLine.StartsWith("Livetime"))
                        {
                            Spectrum_IO.st_DataArray[spectrumIndex].fLiveTime = Convert.ToSingle(value);
                        }
                        else if (tempLine.StartsWith("Starttime"))
                        {
                            Spectrum_IO.st_DataArray[spectrumIndex].stAcqStartTime = Spectrum_IO.StringToDate((value).Trim());
                        }
                        else if (tempLine.StartsWith("CalibCoeff"))
                        {
                            splitLine = Spectrum_IO.ParseDelimitedString(value, 4, false);
                            // Each of the first three tokens has its first two characters dropped
                            // before the number is parsed; a fourth token is not used.
                            Spectrum_IO.st_DataArray[spectrumIndex].fEZero = Convert.ToSingle(splitLine[0].Substring(2));
                            Spectrum_IO.st_DataArray[spectrumIndex].fEGain = Convert.ToSingle(splitLine[1].Substring(2));
                            Spectrum_IO.st_DataArray[spectrumIndex].fEQuad = Convert.ToSingle(splitLine[2].Substring(2));
                        }
                        else if (tempLine.StartsWith("FWHMCCoeff"))
                        {
                            splitLine = Spectrum_IO.ParseDelimitedString(value, 4, false);
                            Spectrum_IO.st_DataArray[spectrumIndex].fFWZero = Convert.ToSingle(splitLine[0].Substring(2));
                            Spectrum_IO.st_DataArray[spectrumIndex].fFWSlope = Convert.ToSingle(splitLine[1].Substring(2));
                            Spectrum_IO.st_DataArray[spectrumIndex].fFWQuad = Convert.ToSingle(splitLine[2].Substring(2));
                            // The file supplies no cubic or power width terms, so they are fixed
                            // at 0 and 1.
                            Spectrum_IO.st_DataArray[spectrumIndex].fFWCubic = 0.0f;
                            Spectrum_IO.st_DataArray[spectrumIndex].fFWPower = 1.0f;
                        }
                        else if (tempLine.StartsWith("SpectrumText"))
                        {
                            // Channel counts follow on separate lines, eight per line, so the
                            // Length line must come before SpectrumText; with 1024 channels this
                            // reads 128 lines. The lines read here are consumed and never checked
                            // for keywords.
                            for (int j = 0; j < Spectrum_IO.st_DataArray[spectrumIndex].nChannels; j += 8)
                            {
                                tempLine = sr.ReadLine();
                                splitLine = Spectrum_IO.ParseDelimitedString(tempLine, 8, true);
                                for (int k = 0; k < 8; k++)
                                {
                                    Spectrum_IO.st_DataArray[spectrumIndex].specData[j + k] = Convert.ToSingle(splitLine[k]);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Err.HandleException("Identifinder Read", ex);
                message = ex.Message;
                return false;
            }

            message = string.Empty;
            // A gain of zero or less gets a linear default that spreads 3000 keV over all
            // channels; for example, 1024 channels gives about 2.93 keV per channel.
            if (Spectrum_IO.st_DataArray[spectrumIndex].fEGain <= 0)
            {
                Spectrum_IO.st_DataArray[spectrumIndex].fEZero = 0.0f;
                Spectrum_IO.st_DataArray[spectrumIndex].fEGain = 3000.0f / Spectrum_IO.st_DataArray[spectrumIndex].nChannels;
                Spectrum_IO.st_DataArray[spectrumIndex].fEQuad = 0.0f;
                message = "WARNING: NO CALIBRATION FOUND IN FILE!" + newLine + newLine + "Setting calibration range to 3000 keV";
            }

            return true;
        }

        #endregion I/O Methods
    }
}
