/*
 * Loads one ADCAM binary spectrum into the shared st_DataArray, and writes one ST_DATA back out in
 * the same layout. Read parses a fixed header, then one 32-bit count per channel, then an optional
 * trailer. The trailer holds the energy and peak-width calibration and two text fields.
 * ParseAdcamDate turns the header's time and date bytes into a C_Time. A primary-spectrum read
 * rebuilds st_DataArray, while background and reference reads fill their slot in the array that is
 * already there, so a primary read has to come first. Write emits the header, counts and trailer
 * in that order, and encodes the time fields the way ParseAdcamDate decodes them.
 */
using System;
using System.IO;

using static MCAIOx.Spectrum_IO;
using static MCAIOx.Utils;

namespace MCAIOx
{
    static class ADCAM_IO
    {
        static string newLine = Environment.NewLine;

        /// <summary>
        /// Returns false, with message set, when the header or the file cannot be read. On success
        /// message stays empty unless the calibration fallback below puts a warning in it. The
        /// trailer is optional: if it is missing or cannot be read, defaults are set and the read
        /// still succeeds.
        /// </summary>
        internal static bool Read(string fileName, SpectrumType spectrumType, out string message)
        {
            message = string.Empty;
            ADCAM_HEADER _ADCAM_HEADER = new ADCAM_HEADER();
            ADCAM_TRAILER _ADCAM_TRAILER = new ADCAM_TRAILER();
            try
            {
                using (BinaryReader adcamFile = new BinaryReader(File.Open(fileName, FileMode.Open, FileAccess.Read)))
                {
                    adcamFile.BaseStream.Seek(0, SeekOrigin.Begin);

                    if (!ADCAM_HEADER.ReadHeader(adcamFile, ref _ADCAM_HEADER))
                    {
                        message = "Unable to read file header";
                        return false;
                    }

                    // Builds the fixed-position string that ParseAdcamDate expects: four time
                    // digits, two seconds digits, a space, then the eight date bytes (day, month
                    // name, two-digit year and a century flag).
                    string dateTime = ByteArrayToString(_ADCAM_HEADER.time, 4) +
                                     ByteArrayToString(_ADCAM_HEADER.secnds, 2) + " " +
                                     ByteArrayToString(_ADCAM_HEADER.date, 8);
                    // i0 is the st_DataArray slot that receives this file; a primary read uses
                    // slot 0.
                    int i0 = 0;
                    if (spectrumType == SpectrumType.spectrum)
                    {
                        nPrimarySpectra = 1;
                        // Two entries are allocated beyond the primary spectrum, matching the
                        // array size used by the other readers.
                        st_DataArray = new ST_DATA[nPrimarySpectra + 2];
                        for (int k = 0; k < nPrimarySpectra + 2; k++)
                        { st_DataArray[k] = new ST_DATA(); }
                    }
                    else if (spectrumType == SpectrumType.background)
                    {
                        // Background and reference reads reuse the existing array, so it must
                        // already hold this index.
                        i0 = BackgroundSpectrumIndex;
                    }
                    else if (spectrumType == SpectrumType.reference)
                    {
                        i0 = ReferenceSpectrumIndex;
                    }

                    // A blank time and date leaves stAcqStartTime as it is, rather than parsing
                    // spaces.
                    if (dateTime.Trim().Length > 0)
                    {
                        st_DataArray[i0].stAcqStartTime = new C_Time();
                        ParseAdcamDate(dateTime.ToUpper(), ref st_DataArray[i0].stAcqStartTime);
                    }
                    st_DataArray[i0].lMCANum = _ADCAM_HEADER.mcbnum;
                    st_DataArray[i0].lSegNum = _ADCAM_HEADER.segnum;
                    st_DataArray[i0].lOffSet = _ADCAM_HEADER.schan;
                    st_DataArray[i0].nChannels = _ADCAM_HEADER.nChan;
                    // Times are stored in units of 1/50 s, so ltime 15000 gives 300 s of live
                    // time. Write multiplies by 50 to reverse this.
                    st_DataArray[i0].fLiveTime = _ADCAM_HEADER.ltime / 50f;
                    st_DataArray[i0].fRealTime = _ADCAM_HEADER.rtime / 50f;

                    #region read actual data into spectrum
                    for (int i = 0; i < _ADCAM_HEADER.nChan; i++)
                    {
                        // Masking drops the sign bit, so a count is never negative; a stored
                        // 0xFFFFFFFF reads as 2147483647.
                        st_DataArray[i0].specData[i] = (float)(adcamFile.ReadInt32() & 0x7FFFFFFF);
                    }
                    #endregion

                    try
                    {

                        FileInfo fileInfo = new FileInfo(fileName);
                        // The trailer is read only when the file is longer than a 32-byte header
                        // plus 4 bytes per channel; for example, 1024 channels need more than 4128
                        // bytes.
                        if (fileInfo.Length > (32 + (_ADCAM_HEADER.nChan * 4)))
                        {
                            ADCAM_TRAILER.ReadTrailer(adcamFile, ref _ADCAM_TRAILER);

                            // ADCAM energy calibration
                            if ((_ADCAM_TRAILER.E_Gain != 0) && (_ADCAM_TRAILER.E_Gain > 0.01))
                            {
                                // Only a gain above 0.01 is taken as a stored calibration. The
                                // quadratic term is used only when neg_101 holds -102, which is
                                // the marker Write always stores.
                                st_DataArray[i0].fEZero = _ADCAM_TRAILER.E_Zero;
                                st_DataArray[i0].fEGain = _ADCAM_TRAILER.E_Gain;
                                if (_ADCAM_TRAILER.neg_101 == -102/*quad*/)
                                {
                                    st_DataArray[i0].fEQuad = _ADCAM_TRAILER.E_Quad;
                                }
                                else
                                {
                                    st_DataArray[i0].fEQuad = 0f;
                                }
                            }
                            else
                            {
                                // The fallback spreads 3000 keV over the channels, so 1024
                                // channels give a gain near 2.93 keV per channel.
                                st_DataArray[i0].fEZero = 0f;
                                st_DataArray[i0].fEGain = 3000f / _ADCAM_HEADER.nChan;
                                st_DataArray[i0].fEQuad = 0f;
                                message = "WARNING: NO CALIBRATION FOUND IN FILE!" + newLine + newLine + "Setting calibration range to 3000 keV";
                            }

                            // generic fit to gamma detector
                            st_DataArray[i0].lFWtype = 1;
                            // The width model is set to type 1, with no cubic term and power 1,
                            // whatever the trailer holds.
                            st_DataArray[i0].fFWCubic = 0f;
                            st_DataArray[i0].fFWPower = 1f;

                            // A zero slope means no width calibration was stored. The fallback is
                            // a constant width of 1 with no energy dependence.
                            if (_ADCAM_TRAILER.Peak_Slope != 0)
                            {
                                st_DataArray[i0].fFWZero = _ADCAM_TRAILER.Peak_Zero;
                                st_DataArray[i0].fFWSlope = _ADCAM_TRAILER.Peak_Slope;
                                st_DataArray[i0].fFWQuad = _ADCAM_TRAILER.Peak_Quad;
                            }
                            else
                            {
                                st_DataArray[i0].fFWZero = 1f;
                                st_DataArray[i0].fFWSlope = 0f;
                                st_DataArray[i0].fFWQuad = 0f;
                            }

                            // Det_Len and Samp_Len give how many bytes of each fixed buffer hold
                            // text.
                            st_DataArray[i0].szDetectorDesc = ByteArrayToString(_ADCAM_TRAILER.DetectorID, _ADCAM_TRAILER.Det_Len);
                            st_DataArray[i0].szSampleTitle = ByteArrayToString(_ADCAM_TRAILER.SampleID, _ADCAM_TRAILER.Samp_Len);
                        }
                        else
                        {
                            // Dividing by a zero variable throws at run time. This sends a file
                            // without a trailer to the catch below, which installs the defaults.
                            int zero = 0;
                            int ccc = 5 / zero;
                        }

                    }
                    catch
                    {
                        // These defaults apply when the trailer is absent or fails to read: gain 1
                        // so that energy equals channel, a constant width of 1, and placeholder
                        // descriptions. Unlike the low-gain path, this path puts no warning into
                        // message.
                        st_DataArray[i0].fEZero = 0f;
                        st_DataArray[i0].fEGain = 1f;
                        st_DataArray[i0].fEQuad = 0f;
                        st_DataArray[i0].lFWtype = 1;
                        st_DataArray[i0].fFWZero = 1f;
                        st_DataArray[i0].fFWSlope = 0f;
                        st_DataArray[i0].fFWQuad = 0f;
                        st_DataArray[i0].fFWCubic = 0f;
                        st_DataArray[i0].fFWPower = 1f;
                        st_DataArray[i0].szDetectorDesc = "No detector description available";
                        st_DataArray[i0].szSampleTitle = "No sample description available";
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure here, including a data section shorter than nChan counts, is
                // reported through Err, and the method returns false with the exception text.
                Err.HandleException("ADCAM_IO.Read", ex);
                message = ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads fixed positions of the string built in Read: hour at 0-1, minute 2-3, seconds 4-5,
        /// day 7-8, month name 9-11, two-digit year 12-13 and a century flag at 14. For example, a
        /// time part of "143025" gives 14:30:25. The time and date halves sit in separate try
        /// blocks, so a bad time still lets the date parse.
        /// </summary>
        private static void ParseAdcamDate(string strTimeDate, ref C_Time tm)
        {
            try
            {
                tm.Hour = Convert.ToInt32(strTimeDate.Substring(0, 2));
                tm.Minute = Convert.ToInt32(strTimeDate.Substring(2, 2));
                // The seconds bytes may be NULs. They are turned into spaces so that a missing
                // seconds field becomes 0 instead of a parse failure.
                string szTmpSec = strTimeDate.Substring(4, 2).Replace('\0', ' ');
                if (szTmpSec.Trim().Length > 0)
                {
                    tm.Second = Convert.ToInt32(szTmpSec);
                }
                else
                {
                    tm.Second = 0;
                }
            }
            catch (Exception ex)
            {
                Err.HandleException("ADCAM_IO.ParseAdcamDate", ex);
            }

            try
            {
                tm.Day = Convert.ToInt32(strTimeDate.Substring(7, 2));
                string szMonth = strTimeDate.Substring(9, 3);
                // A month name with no match in MonthNames.Month leaves tm.Month unchanged.
                for (int i = 0; i < 12; i++)
                {
                    if (szMonth == MonthNames.Month[i])
                    {
                        tm.Month = i + 1;
                    }
                }
                int year = Convert.ToInt32(strTimeDate.Substring(12, 2));
                // Only a 15-character string carries the century flag. A flag of "1" adds 2000 to
                // the year digits; any other flag, or a shorter string, adds 1900.
                if (strTimeDate.Length == 15)
                {
                    if (strTimeDate.Substring(14, 1) == "1")
                    {
                        tm.Year = year + 2000;
                    }
                    else
                    {
                        tm.Year = year + 1900;
                    }
                }
                else
                {
                    tm.Year = year + 1900;
                }
            }
            catch (Exception ex)
            {
                Err.HandleException("ADCAM_IO.ParseAdcamDate", ex);
            }
        }

        /// <summary>
        /// Writes the header, counts and trailer in that order. Each stage reports its own failure
        /// through Err and returns false at once.
        /// </summary>
        public static bool Write(string fileName, ref ST_DATA st_Data)
        {
            ADCAM_HEADER _ADCAM_HEADER = new ADCAM_HEADER();
            ADCAM_TRAILER _ADCAM_TRAILER = new ADCAM_TRAILER();

            FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None);
            BinaryWriter spectrumFile = new BinaryWriter(fs);
            try
            {
                spectrumFile.BaseStream.Seek(0, SeekOrigin.Begin);
                _ADCAM_HEADER.neg1 = -1;
                _ADCAM_HEADER.mcbnum = 1;
                _ADCAM_HEADER.segnum = 1;
                // Each field is right-aligned to width 2 and its spaces become zeros, so hour 9,
                // minute 5 becomes "0905", the digits ParseAdcamDate reads.
                string szHHMM = "" + string.Format("{0,2}", st_Data.stAcqStartTime.Hour) + string.Format("{0,2}", st_Data.stAcqStartTime.Minute);
                int s1 = StringToByteArray(szHHMM.Replace(" ", "0"), ref _ADCAM_HEADER.time);

                string szSS = "" + string.Format("{0,2}", st_Data.stAcqStartTime.Second);
                s1 = StringToByteArray(szSS.Replace(" ", "0"), ref _ADCAM_HEADER.secnds);

                // The month name comes from MonthNames.Month at index Month - 1, so Month must be
                // 1 to 12. The flag after the two-digit year is "0" before 2000 and "1" from 2000
                // on; ParseAdcamDate checks it at position 14.
                string szDDMONYY = "" + string.Format("{0,2}", st_Data.stAcqStartTime.Day) + MonthNames.Month[st_Data.stAcqStartTime.Month - 1];
                if (st_Data.stAcqStartTime.Year < 2000)
                {
                    szDDMONYY = szDDMONYY + string.Format("{0,2}", st_Data.stAcqStartTime.Year - 1900) + "0";
                }
                else
                {
                    szDDMONYY = szDDMONYY + string.Format("{0,2}", st_Data.stAcqStartTime.Year - 2000) + "1";
                }
                s1 = StringToByteArray(szDDMONYY.Replace(" ", "0"), ref _ADCAM_HEADER.date);

                // Seconds are scaled to 1/50 s ticks, the inverse of Read, so 300 s becomes 15000.
                _ADCAM_HEADER.rtime = Convert.ToInt32(st_Data.fRealTime * 50.0);
                _ADCAM_HEADER.ltime = Convert.ToInt32(st_Data.fLiveTime * 50.0);
                _ADCAM_HEADER.schan = 0;
                _ADCAM_HEADER.nChan = (ushort)st_Data.nChannels;

                ADCAM_HEADER.WriteHeader(spectrumFile, _ADCAM_HEADER);
            }
            catch (Exception ex)
            {
                Err.HandleException("ADCAM_IO.Write (header)", ex);
                return false;
            }


            try
            {
                for (int i = 0; i < _ADCAM_HEADER.nChan; i++)
                {
                    // Each count is rounded to the nearest integer and stored as a 32-bit int.
                    spectrumFile.Write((int)(Math.Round(st_Data.specData[i])));
                }
            }
            catch (Exception ex)
            {
                Err.HandleException("ADCAM_IO.Write (data)", ex);
                return false;
            }


            try
            {
                // -102 marks the quadratic energy term as present; Read checks for this value
                // before it uses E_Quad.
                _ADCAM_TRAILER.neg_101 = -102;
                _ADCAM_TRAILER.E_Zero = st_Data.fEZero;
                _ADCAM_TRAILER.E_Gain = st_Data.fEGain;
                _ADCAM_TRAILER.E_Quad = st_Data.fEQuad;

                // Type 1 coefficients are stored directly. Any other width model is refitted into
                // the zero/slope/quad form by sampling it at standard energies.
                if (st_Data.lFWtype == 1)
                {
                    _ADCAM_TRAILER.Peak_Zero = st_Data.fFWZero;
                    _ADCAM_TRAILER.Peak_Slope = st_Data.fFWSlope;
                    _ADCAM_TRAILER.Peak_Quad = st_Data.fFWQuad;
                }
                else
                {
                    StandardEnergies radIsotopes = new StandardEnergies();
                    int nPoints = radIsotopes.Energy.Length;
                    int npts = 0;
                    int order = 3;
                    int nterms = 0;

                    double[] x = new double[nPoints];
                    double[] y = new double[nPoints];
                    double[] weight = new double[nPoints];
                    double[] a = new double[order];
                    double chi2 = 0.0;

                    // fit between 0-3 MeV
                    const double fitMax = 3000;

                    // Sampling runs through StandardEnergies until the first energy above 3000
                    // keV, and npts counts the samples taken. x is the channel of each energy. y
                    // is the width model at that energy, divided by the gain to put it in
                    // channels.
                    for (int i = 0; i < nPoints; i++)
                    {
                        float energy = radIsotopes.Energy[i];
                        if (energy > fitMax) break;
                        x[i] = Utils.EnergyToChannel(st_Data, energy);
                        y[i] = st_Data.fFWZero + st_Data.fFWSlope * Math.Sqrt(energy) + st_Data.fFWQuad * energy;
                        y[i] = y[i] / st_Data.fEGain;
                        weight[i] = 1.0;
                        npts = i + 1;
                    }

                    // Order 3 asks for three coefficients, which are read back from a[0..2] as
                    // zero, slope and quad.
                    POLYFIT.FIT(x, y, weight, npts, order, nterms, a, out chi2);

                    _ADCAM_TRAILER.Peak_Zero = (float)a[0];
                    _ADCAM_TRAILER.Peak_Slope = (float)a[1];
                    _ADCAM_TRAILER.Peak_Quad = (float)a[2];

                }
                // The returned byte counts become the length fields that Read uses to cut the text
                // back out.
                _ADCAM_TRAILER.Det_Len = StringToByteArray(st_Data.szDetectorDesc, ref _ADCAM_TRAILER.DetectorID);
                _ADCAM_TRAILER.Samp_Len = StringToByteArray(st_Data.szSampleTitle, ref _ADCAM_TRAILER.SampleID);

                ADCAM_TRAILER.WriteTrailer(spectrumFile, _ADCAM_TRAILER);
            }
            catch (Exception ex)
            {
                Err.HandleException("ADCAM_IO.Write (trailer)", ex);
                return false;
            }

            spectrumFile.Close();
            fs.Close();
            return true;
        }
    }
}
