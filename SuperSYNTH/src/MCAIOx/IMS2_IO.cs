using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;

namespace MCAIOx
{
    internal static class IMS2_IO
    {
        static readonly string newLine = Environment.NewLine;

        internal static bool Read(string fileName, Spectrum_IO.SpectrumType spectrumType, out string message)
        {
            message = string.Empty;

            try
            {
                int n = 0;

                if (spectrumType == Spectrum_IO.SpectrumType.spectrum)
                {
                    // for spectrum set up second primary entry
                    Spectrum_IO.nPrimarySpectra = 1;					// Add one to existing number of primary entries
                    Spectrum_IO.st_DataArray = new ST_DATA[Spectrum_IO.nPrimarySpectra + 2];
                    // Add two (MDA and Background are actually secondary entries)
                    for (int i = 0; i < (Spectrum_IO.nPrimarySpectra + 2); i++)
                        Spectrum_IO.st_DataArray[i] = new ST_DATA();
                }
                else if (spectrumType == Spectrum_IO.SpectrumType.background)
                    n = Spectrum_IO.BackgroundSpectrumIndex;
                else if (spectrumType == Spectrum_IO.SpectrumType.reference)
                    n = Spectrum_IO.ReferenceSpectrumIndex;

                using (StreamReader sr = new StreamReader(fileName))
                {
                    bool stopFound = false;
                    while (!stopFound && !sr.EndOfStream)
                    {
                        string s = sr.ReadLine().ToUpper().Trim();
                        if (s.Length == 0)
                            continue;

                        string[] parsedString;
                        while (true)
                        {
                            parsedString = Spectrum_IO.ParseDelimitedString(s);

                            if (parsedString[0] == "STOP")
                            {
                                stopFound = true;
                                break;
                            }
                            else if (parsedString[0] == "BEGIN") // === Starting record: BEGIN IMS2.0
                            {
                                s = sr.ReadLine();
                                parsedString = s.Split(new char[0], StringSplitOptions.RemoveEmptyEntries);
                                Spectrum_IO.st_DataArray[n].IMS2MessageType = parsedString[1];
                                s = sr.ReadLine();
                                parsedString = s.Split(new char[0], StringSplitOptions.RemoveEmptyEntries);
                                Spectrum_IO.st_DataArray[n].IMS2MessageID = parsedString[1];
                                s = sr.ReadLine();
                                parsedString = s.Split(new char[0], StringSplitOptions.RemoveEmptyEntries);
                                Spectrum_IO.st_DataArray[n].IMS2DataType = parsedString[1];
                                break;
                            }
                            else if (parsedString[0] == "#HEADER")// === Header records
                            {
                                Spectrum_IO.st_DataArray[n].szSampleTitle = sr.ReadLine();
                                Spectrum_IO.st_DataArray[n].IMS2SampleRefID = sr.ReadLine();
                                Spectrum_IO.st_DataArray[n].IMS2MeasurementIdentifications = sr.ReadLine();
                                Spectrum_IO.st_DataArray[n].IMS2TransmitDatetimes = sr.ReadLine();
                                break;
                            }
                            else if (parsedString[0] == "#COMMENT")
                            {// === Comment records
                                int jm = 1; // Number of comment lines
                                s = sr.ReadLine(); 

                                while (!s.StartsWith("#"))
                                {
                                    switch (jm)
                                    {
                                        case 1: Spectrum_IO.st_DataArray[n].szSampleDesc1 = s; break;
                                        case 2: Spectrum_IO.st_DataArray[n].szSampleDesc2 = s; break;
                                        case 3: Spectrum_IO.st_DataArray[n].szSampleDesc3 = s; break;
                                        case 4: Spectrum_IO.st_DataArray[n].szSampleDesc4 = s; break;
                                    }
                                    jm++;
                                    s = sr.ReadLine();
                                }
                                s = s.ToUpper(); //line already read so use readline for next line
                                continue;
                            }
                            else if (parsedString[0] == "#COLLECTION")
                            {// === Collection records
                                s = sr.ReadLine();
                                parsedString = s.Split(new char[1] {' ' }, StringSplitOptions.RemoveEmptyEntries);
                                Spectrum_IO.st_DataArray[n].stSampleStartTime = ReadTime(parsedString[0], parsedString[1]);
                                Spectrum_IO.st_DataArray[n].stSampleStopTime = ReadTime(parsedString[2], parsedString[3]);
                                Spectrum_IO.st_DataArray[n].fSampleWeight = Convert.ToSingle(parsedString[4]);
                                Spectrum_IO.st_DataArray[n].szSampleUnits = "Standard Cubic Meters";
                                break;
                            }
                            else if (parsedString[0] == "#SAMPLE")// === Sample records
                            {
                                break;
                            }
                            else if (parsedString[0] == "#ACQUISITION")
                            {   // === Acquisition records
                                s = sr.ReadLine();
                                parsedString = s.Split(new char[1] {' ' }, StringSplitOptions.RemoveEmptyEntries);
                                Spectrum_IO.st_DataArray[n].stAcqStartTime = ReadTime(parsedString[0], parsedString[1]);
                                string s1 = parsedString[2];
                                Spectrum_IO.st_DataArray[n].fRealTime = Convert.ToSingle(s1, CultureInfo.InvariantCulture);
                                string s2 = parsedString[3];
                                Spectrum_IO.st_DataArray[n].fLiveTime = Convert.ToSingle(s2, CultureInfo.InvariantCulture);
                                break;
                            }
                            else if (parsedString[0] == "#CALIBRATION")
                            {   // === Calibration coefficients
                                s = sr.ReadLine();
                                parsedString = s.Split(new char[1] {' ' }, StringSplitOptions.RemoveEmptyEntries);
                                Spectrum_IO.st_DataArray[n].stEffCalTime = ReadTime(parsedString[0], parsedString[1]);
                                Spectrum_IO.st_DataArray[n].stEnergyCalTime = ReadTime(parsedString[0], parsedString[1]);
                                break;
                            }
                            else if (parsedString[0] == "#G_ENERGY" || parsedString[0] == "#ENERGY")
                            {   // === Energy records
                                List<float> fList = new List<float>(); 	// Energies
                                List<float> cList = new List<float>(); 	// Centroids

                                s = sr.ReadLine();
                                while (!s.StartsWith("#"))
                                {
                                    parsedString = Spectrum_IO.ParseDelimitedString(s);
                                    fList.Add(Convert.ToSingle(parsedString[0]));
                                    cList.Add(Convert.ToSingle(parsedString[1]));
                                    s = sr.ReadLine().ToUpper();
                                }

                                float[] fx = new float[fList.Count];
                                float[] fy = new float[fList.Count];

                                for (int i = 0; i < fList.Count; i++)
                                {
                                    fx[i] = cList[i];
                                    fy[i] = fList[i];
                                }

                                LQFit.FitResults energyFit = new LQFit.FitResults();
                                LQFit.DoFit(fx, fy, ref energyFit);

                                if (energyFit.linearChiSq < energyFit.quadraticChiSq)
                                {
                                    Spectrum_IO.st_DataArray[n].fEZero = energyFit.linearZero;
                                    Spectrum_IO.st_DataArray[n].fEGain = energyFit.linearSlope;
                                    Spectrum_IO.st_DataArray[n].fEQuad = 0;
                                }
                                else
                                {
                                    Spectrum_IO.st_DataArray[n].fEZero = energyFit.quadraticZero;
                                    Spectrum_IO.st_DataArray[n].fEGain = energyFit.quadraticSlope;
                                    Spectrum_IO.st_DataArray[n].fEQuad = energyFit.quadraticQuad;
                                }
                            }
                            else if (parsedString[0] == "#G_RESOLUTION" || parsedString[0] == "#RESOLUTION")
                            {   // === FWHM records
                                List<float> fList = new List<float>(); 	// Energies
                                List<float> fwList = new List<float>(); // FWHM of the peak

                                s = sr.ReadLine();
                                while (!s.StartsWith("#"))
                                {
                                    parsedString = Spectrum_IO.ParseDelimitedString(s);
                                    fList.Add(Convert.ToSingle(parsedString[0]));
                                    fwList.Add(Convert.ToSingle(parsedString[1]));
                                    s = sr.ReadLine().ToUpper();
                                }
                                // Input is FWHM in units of keV -- convert to FWHM in channels

                                // Tabulate the FWHM calibration record
                                for (int i = 0; i < fList.Count; i++)
                                {
                                    Spectrum_IO.st_DataArray[n].fEnergy[i] = fList[i];
                                    Spectrum_IO.st_DataArray[n].fCentroid[i] = (float)Utils.EnergyToChannel(Spectrum_IO.st_DataArray[n], fList[i]);
                                    Spectrum_IO.st_DataArray[n].fFWHMc[i] = fwList[i] / (fList[i] / Spectrum_IO.st_DataArray[n].fCentroid[i]);	// FWHM in channels
                                }
                                Spectrum_IO.st_DataArray[n].nFWpts = fList.Count;

                                // Perform a fit of the FWHM vs. square root of energy
                                float[] fx = new float[fList.Count];
                                float[] fy = new float[fList.Count];
                                for (int i = 0; i < fList.Count; i++)
                                {
                                    fx[i] = (float)Math.Sqrt(fList[i]);
                                    fy[i] = fwList[i];
                                }

                                LQFit.FitResults fwFit = new LQFit.FitResults();
                                LQFit.DoFit(fx, fy, ref fwFit);

                                if (fwFit.linearChiSq < fwFit.quadraticChiSq)	// Use the linear fit
                                {
                                    Spectrum_IO.st_DataArray[n].fFWZero = fwFit.linearZero;	// FWHM at E=0 keV
                                    Spectrum_IO.st_DataArray[n].fFWSlope = fwFit.linearSlope;	// FWHM slope [keV/sqrt(keV)]
                                    Spectrum_IO.st_DataArray[n].fFWQuad = 0f;

                                    Spectrum_IO.st_DataArray[n].szFwEqn = "FWHM = C0 + C1*Sqrt(E), [E in keV])";
                                }
                                else
                                {
                                    Spectrum_IO.st_DataArray[n].fFWZero = fwFit.quadraticZero; 	// FWHM at E=0 keV
                                    Spectrum_IO.st_DataArray[n].fFWSlope = fwFit.quadraticSlope; 	// FWHM slope [keV/sqrt(keV)]
                                    Spectrum_IO.st_DataArray[n].fFWQuad = fwFit.quadraticQuad;

                                    Spectrum_IO.st_DataArray[n].szFwEqn = "FWHM = C0 + C1*Sqrt(E) + C2*E, [E in keV])";
                                }
                                Spectrum_IO.st_DataArray[n].fFWCubic = 0;
                                Spectrum_IO.st_DataArray[n].fFWPower = 1;
                                Spectrum_IO.st_DataArray[n].lFWtype = 0;
                            }
                            else if (parsedString[0] == "#G_EFFICIENCY" || parsedString[0] == "#EFFICIENCY")
                            {   // === Efficiency records
                                int jm = 0;
                                Spectrum_IO.st_DataArray[n].nEffprs = 0;
                                s = sr.ReadLine().ToUpper();
                                while (!s.StartsWith("#"))
                                {
                                    parsedString = Spectrum_IO.ParseDelimitedString(s);
                                    Spectrum_IO.st_DataArray[n].fEffEnergy[jm] = Convert.ToSingle(parsedString[0]);
                                    Spectrum_IO.st_DataArray[n].fEfficiency[jm] = Convert.ToSingle(parsedString[1]);
                                    Spectrum_IO.st_DataArray[n].nEffprs++;
                                    jm++;
                                    s = sr.ReadLine().ToUpper();
                                }

                                // Perform a polynomial fit of log(efficiency) vs. log(energy)
                                int npts = Spectrum_IO.st_DataArray[n].nEffprs;
                                double[] dy = new double[npts];
                                double[] dx = new double[npts];
                                double[] wt = new double[npts];

                                for (int i = 0; i < npts; i++)
                                {
                                    dx[i] = Math.Log((double)Spectrum_IO.st_DataArray[n].fEffEnergy[i]);
                                    dy[i] = Math.Log((double)Spectrum_IO.st_DataArray[n].fEfficiency[i]);
                                    wt[i] = 1;
                                }
                                int ndegree = 5;
                                int ierr = 0;
                                double[] coef = new double[8];
                                double chisq;
                                POLYFIT.FIT(dx, dy, wt, npts, ndegree, ierr, coef, out chisq);
                                Spectrum_IO.st_DataArray[n].lEnergyUnits = 0;
                                Spectrum_IO.st_DataArray[n].fEff0High = (float)coef[0];
                                Spectrum_IO.st_DataArray[n].fEff1High = (float)coef[1];
                                Spectrum_IO.st_DataArray[n].fEff2High = (float)coef[2];
                                Spectrum_IO.st_DataArray[n].fEff3High = (float)coef[3];
                                Spectrum_IO.st_DataArray[n].fEff4High = (float)coef[4];
                                Spectrum_IO.st_DataArray[n].lEFFDegreeLow = 0;
                                Spectrum_IO.st_DataArray[n].fEFFknee = 1f;
                                Spectrum_IO.st_DataArray[n].lEFFDegreeHigh = 4;
                            }
                            else if (parsedString[0] == "#TOTALEFF")
                            {   // === Total Efficiency records
                                break;
                            }
                            else if (parsedString[0] == "#G_SPECTRUM" || parsedString[0] == "#SPECTRUM")
                            {   // === Spectrum records
                                int jm = 0;
                                int ntot = -1;
                                s = sr.ReadLine();
                                parsedString = Spectrum_IO.ParseDelimitedString(s);
                                Spectrum_IO.st_DataArray[n].nChannels = Convert.ToInt32(parsedString[0]);
                                s = sr.ReadLine();
                                while (!s.StartsWith("#") && !s.StartsWith("STOP"))
                                {
                                    if (s.Length == 0)		// === Within IMS 2.0 files, there may or may not be a space after the last data line.
                                    {
                                        s = sr.ReadLine().Trim().ToUpper();
                                        break;			//  == Break out of while(0) loop ==
                                    }
                                    parsedString = Spectrum_IO.ParseDelimitedString(s);
                                    if (jm == 0)
                                        ntot = Convert.ToInt32(parsedString[0]);

                                    if ((jm + ntot) == Convert.ToInt32(parsedString[0]))
                                    {
                                        try
                                        {
                                            for (int i = 0; i < (parsedString.Length - 1); i++)
                                            {
                                                Spectrum_IO.st_DataArray[n].specData[jm] = Convert.ToSingle(parsedString[i + 1]);
                                                jm++;
                                            }
                                        }
                                        catch (Exception ex)
                                        {   // Resolves problem reading IMS2.0 file with trailing spaces in lines with data
# if DEBUG
                                            Console.WriteLine(ex.Message);
#endif
                                        }

                                        if (!sr.EndOfStream)
                                            s = sr.ReadLine().Trim().ToUpper();
                                        else
                                            break;
                                    }
                                    else
                                    {
                                        System.Diagnostics.Debug.Print("RMS_IO-F- Invalid starting channel number");
                                        break;
                                    }
                                }
                            }
                            else
                                break;
                        }	// == while(true) ==

                        if (parsedString[0] == "#CERTIFICATE")
                        {   // === Certificate records
                        }
                    }
                }

                if (Spectrum_IO.st_DataArray[n].fEGain == 0f)
                {
                    Spectrum_IO.st_DataArray[n].fEZero = 0f;
                    Spectrum_IO.st_DataArray[n].fEGain = 3000f / Spectrum_IO.st_DataArray[n].nChannels;
                    Spectrum_IO.st_DataArray[n].fEQuad = 0.0f;
                    message = "WARNING: NO CALIBRATION FOUND IN FILE!" + newLine + newLine + "Setting Setting calibration range to 3000 keV";
                }
            }
            catch (Exception ex)
            {
                Err.HandleException("IMS2_IO Read-F- ", ex);
                message = ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// A record's time from its date ("yyyy/MM/dd") and time ("HH:mm:ss", maybe with a
        /// fraction). Write gives a time that is not set as 0000/00/00, which reads back as not set.
        /// </summary>
        private static C_Time ReadTime(string date, string time)
        {
            var dt1 = date.Split(new char[] { '/', ' ', ':' }, StringSplitOptions.RemoveEmptyEntries);
            var dt2 = time.Split(new char[] { '/', ' ', ':', '.' }, StringSplitOptions.RemoveEmptyEntries);
            if (Convert.ToInt32(dt1[0]) == 0)
                return new C_Time();
            DateTime n1 = new DateTime(Convert.ToInt32(dt1[0]), Convert.ToInt32(dt1[1]), Convert.ToInt32(dt1[2]), Convert.ToInt32(dt2[0]), Convert.ToInt32(dt2[1]), Convert.ToInt32(dt2[2]));
            return C_Time.DateTimeToC_Time(n1);
        }

        public static bool Write(string fileName, ref ST_DATA st_Data)
        {
                try
                {
                    using (StreamWriter devFile = new StreamWriter(fileName))
                    {
                        devFile.WriteLine("BEGIN IMS2.0");
                        devFile.WriteLine(st_Data.IMS2MessageType.Length > 0 ? "MSG_TYPE " + st_Data.IMS2MessageType : "MSG_TYPE  DATA");
                        devFile.WriteLine(st_Data.IMS2MessageID.Length > 0 ? "MSG_ID " + st_Data.IMS2MessageID : "MSG_ID  ...  ...");
                        devFile.WriteLine(st_Data.IMS2DataType.Length > 0 ? "DATA_TYPE " + st_Data.IMS2DataType : "DATA_TYPE SAMPLEPHD");

                        string n0 = "3";	// Number of header lines following
                        devFile.WriteLine("#Header " + n0);
                        devFile.WriteLine(st_Data.szSampleTitle);
                        devFile.WriteLine(st_Data.IMS2SampleRefID.Length > 0 ? st_Data.IMS2SampleRefID : "... sample reference identification");
                        devFile.WriteLine(st_Data.IMS2MeasurementIdentifications.Length > 0 ? st_Data.IMS2MeasurementIdentifications : "... measurement identification, background measurement identification");
                        devFile.WriteLine(st_Data.IMS2TransmitDatetimes.Length > 0 ? st_Data.IMS2TransmitDatetimes : "... transmit date, transmit time ");

                        devFile.WriteLine("#Comment");
                        if (st_Data.szSampleDesc1.Length > 0)
                            devFile.WriteLine(st_Data.szSampleDesc1);
                        if (st_Data.szSampleDesc2.Length > 0)
                            devFile.WriteLine(st_Data.szSampleDesc2);
                        if (st_Data.szSampleDesc3.Length > 0)
                            devFile.WriteLine(st_Data.szSampleDesc3);
                        if (st_Data.szSampleDesc4.Length > 0)
                            devFile.WriteLine(st_Data.szSampleDesc4);

                        //improve the comment lines on which data is approximate
                        if (!(st_Data.nFWpts > 0))
                            devFile.WriteLine("NOTE: #g_Energy data generated from energy calibration coefficients in the source file");
                        if (!(st_Data.nFWpts > 0))
                            devFile.WriteLine("NOTE: #g_Resolution data generated from FWHM calibration coefficients in the source file");

                        devFile.WriteLine("#Collection");
                        string sd1 = st_Data.stSampleStartTime.ToIMSDateString() + " ";
                        string sd2 = st_Data.stSampleStartTime.ToLongTimeString() + "   ";
                        string sd3 = st_Data.stSampleStopTime.ToIMSDateString() + " ";
                        string sd4 = st_Data.stSampleStopTime.ToLongTimeString() + " ";
                        string sd5 = st_Data.fSampleWeight.ToString("0.00").PadLeft(10);
                        devFile.WriteLine(sd1 + sd2 + sd3 + sd4 + sd5);

                        devFile.WriteLine("#Acquisition");
                        string ad1 = st_Data.stAcqStartTime.ToIMSDateString();
                        string ad2 = st_Data.stAcqStartTime.ToLongTimeString();
                        string ad3 = st_Data.fRealTime.ToString("0.00", CultureInfo.InvariantCulture).PadLeft(11);
                        string ad4 = st_Data.fLiveTime.ToString("0.00", CultureInfo.InvariantCulture).PadLeft(15);
                        devFile.WriteLine(ad1 + " " + ad2 + ad3 + ad4);

                        devFile.WriteLine("#Calibration");
                        string ac1 = st_Data.stEffCalTime.ToIMSDateString();
                        string ac2 = st_Data.stEffCalTime.ToLongTimeString();
                        devFile.WriteLine(ac1 + " " + ac2);

                        devFile.WriteLine("#g_Energy");
                        float fmax = Utils.ChannelToEnergy(st_Data, (int)st_Data.nChannels);
                        if (st_Data.nFWpts > 0)		// === Provided calibration ===
                        {
                            for (int i = 0; i < st_Data.nFWpts; i++)
                            {
                                devFile.WriteLine(st_Data.fEnergy[i].ToString("0.00").PadRight(17) + st_Data.fCentroid[i].ToString("0.00").PadRight(17) + "0.0000");
                            }
                        }
                        else
                        {
                            // No calibration provided -- make one up
                            StandardEnergies stnE = new StandardEnergies();
                            for (int i = 3; i < stnE.Energy.Length; i++)	// Skip Pb X-rays
                            {
                                float fEnergy = stnE.Energy[i];
                                if (fEnergy > fmax)
                                    break;
                                double cEnergy = Utils.EnergyToChannel(st_Data, fEnergy);
                                devFile.WriteLine(fEnergy.ToString("0.00").PadRight(17) + cEnergy.ToString("0.00").PadRight(17) + "1.0000");
                            }
                        }

                        devFile.WriteLine("#g_Resolution");
                        if (st_Data.nFWpts > 0)		// === Provided calibration ===
                        {
                            for (int i = 0; i < st_Data.nFWpts; i++)
                            {
                                devFile.WriteLine(st_Data.fEnergy[i].ToString("0.00").PadRight(17) + (st_Data.fFWHMc[i] * st_Data.fEGain).ToString("0.0000").PadRight(17) + "0.000000");
                            }
                        }
                        else
                        {
                            // No calibration provided -- make one up
                            StandardEnergies stnE = new StandardEnergies();
                            for (int i = 3; i < stnE.Energy.Length; i++)	// Skip Pb X-rays
                            {
                                float fEnergy = stnE.Energy[i];
                                if (fEnergy > fmax)
                                    break;
                                double fwhmE = Utils.FWHMe(st_Data, fEnergy);
                                devFile.WriteLine(fEnergy.ToString("0.00").PadRight(17) + fwhmE.ToString("0.00").PadRight(17) + "1.000000");
                            }
                        }

                        devFile.WriteLine("#g_Efficiency");
                        for (int i = 0; i < st_Data.nEffprs; i++)
                        {
                            devFile.WriteLine(st_Data.fEffEnergy[i].ToString("0.00").PadRight(17) + st_Data.fEfficiency[i].ToString("0.0000000000").PadRight(17) + "0.000000000000");

                        }

                        devFile.WriteLine("#g_Spectrum");

                        double eMax = st_Data.fEZero + st_Data.fEGain * st_Data.nChannels + st_Data.fEQuad * Math.Pow(st_Data.nChannels, 2);
                        devFile.WriteLine(st_Data.nChannels.ToString("0").PadRight(6) + eMax.ToString("0"));

                        string lineX = "";		// === This is a line of 5 numbers = Initialize
                        int j = 0;				//  == Counter of numbers total
                        int n = st_Data.nChannels / 5;	// = Maximum number of lines, each containing 5 numbers
                        string[] n1 = new string[6];
                        for (int i = 1; i <= n; i++)
                        {
                            string s1 = (j + 1).ToString().PadRight(6);
                            for (int k = 0; k < 5; k++)
                            {
                                if (st_Data.specData[j + k] < 1.0E9f)
                                    n1[k] = st_Data.specData[j + k].ToString("0").PadRight(11);
                                else
                                    n1[k] = st_Data.specData[j + k].ToString("0.000E+00").PadRight(11);
                            }

                            lineX = s1 + n1[0] + n1[1] + n1[2] + n1[3] + n1[4];
                            devFile.WriteLine(lineX);
                            j = j + 5;
                        }

                        if (j <= (st_Data.nChannels - 1))		// === If there are non multiples of 5 to display ...
                        {
                            string s1 = (j + 1).ToString().PadRight(6);
                            int r = st_Data.nChannels - j;
                            for (int k = 0; k < r; k++)
                            {
                                if (st_Data.specData[j + k] < 1.0E9f)
                                    n1[k] = st_Data.specData[j + k].ToString("0").PadRight(11);
                                else
                                    n1[k] = st_Data.specData[j + k].ToString("0.000E+00").PadRight(11);
                            }

                            for (int k = r; k < 5; k++)			// === Pad out remaining part of line ===
                            {
                                n1[k] = "          ";
                            }

                            lineX = s1 + n1[0] + n1[1] + n1[2] + n1[3] + n1[4];
                            devFile.WriteLine(lineX);
                        }
                        devFile.WriteLine("STOP");
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    return false;
                }

            return true;
        }
    }
}
