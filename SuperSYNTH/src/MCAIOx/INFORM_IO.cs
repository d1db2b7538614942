using System;

using System.Windows.Forms;

namespace MCAIOx
{
	/// <summary>
	/// This class encapsulates the routines that read and write an ISOTOPIC NAA SPC file.
	/// Functions are provided to READ and WRITE an file including spectrum data, calibration
	/// data and other spectrum parameters
	/// </summary>
    static class INFORM_IO
    {

        private const Boolean DEBUG_OUTPUT = false;

        // a constant RECSIZE is defined because many of the internal record pointer are 
        // tracked in record numbers. most of the data is maintained in records
        // of Recsize.
        // all the SPC file data is maintained in an array of RECSIZE byte buffers
        private const int RECSIZE = 128;

        internal static bool Read(string fileName, Spectrum_IO.SpectrumType spectrumType, out string message)
        {
            message = String.Empty;
                      
            //INPUT SPC FILE HEADER
            INFORM_HEADER head_s = new INFORM_HEADER();
        
            INFORM_ACQ acqpar_s = new INFORM_ACQ();

            //INPUT SPC FILE Measurement Operator parameters
            INFORM_SAMP samp_s = new INFORM_SAMP();
            INFORM_CAL1 cal1_s = new INFORM_CAL1();
            INFORM_CAL2 cal2_s = new INFORM_CAL2();
            INFORM_EFF eff_s = new INFORM_EFF();
            INFORM_GE_PARAM geparam_s = new INFORM_GE_PARAM();

            System.IO.FileStream fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Open,
                System.IO.FileAccess.Read, System.IO.FileShare.Read);

            System.IO.BinaryReader binaryReader = new System.IO.BinaryReader(fileStream);

            // Read the SPC file header
            binaryReader.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);
            bool status = INFORM_HEADER.ReadHeaderRecord(binaryReader, ref head_s);
            if (head_s.inftyp != 1)
            {
                MessageBox.Show("Header ID wrong for an SPC file", "INFORM_IO::Read");
                binaryReader.Close();
                return (false);
            }

            int dataArrayIndex = 0;
            if (spectrumType == Spectrum_IO.SpectrumType.spectrum)
            {
                // allocate one data arary since there is the ability to read
                // primary spectra (volumes, projections and 2d)
                // primary spectra are all MONO records 
                // note - there is only one primary spectra
                Spectrum_IO.nPrimarySpectra = 1;
                // Slot 0 holds the primary spectrum, and the two extra slots are indexed by
                // BackgroundSpectrumIndex and ReferenceSpectrumIndex. A background or reference
                // read reuses this array, so a primary spectrum must be read first or st_DataArray
                // may not exist.
                Spectrum_IO.st_DataArray = new ST_DATA[Spectrum_IO.nPrimarySpectra + 2];
                for (int i = 0; i < Spectrum_IO.nPrimarySpectra + 2; i++)
                    Spectrum_IO.st_DataArray[i] = new ST_DATA();
            }
            else if (spectrumType == Spectrum_IO.SpectrumType.background)
            {
                // for NAA type files spectra are stored as record types.
                // for the middle ware, the BACKGROUND spectrum is a record
                // type, while the primary spectrum is a MONO.
                // for the middleware, b and r are used as an offset to the
                // primary spectrum record (position zero in the data array)
                dataArrayIndex = Spectrum_IO.BackgroundSpectrumIndex;
            }
            else if (spectrumType == Spectrum_IO.SpectrumType.reference)
            {
                // for the middleware, the REFERENCE spectrum is a record
                // type, while the primary spectrum is a MONO.
                dataArrayIndex = Spectrum_IO.ReferenceSpectrumIndex;
            }


            // Read the channenl count
            Spectrum_IO.st_DataArray[dataArrayIndex].nChannels = Convert.ToInt32(head_s.spcchn);
            // The header fields are decoded in this order because dataArrayIndex has to be settled
            // before any slot field is written.
            Spectrum_IO.st_DataArray[dataArrayIndex].lOffSet = 0;

            // get the MCA (detector) number (1-based)

            int low = Convert.ToInt32(head_s.mcanum) & Convert.ToInt32(0x00FF);
            int hi = (head_s.mcanum & 0xFF00) / 0x100;
            // When both bytes of mcanum are ASCII digits, the word holds a two-character decimal
            // number, with the low byte first. Otherwise the whole 16-bit value is taken as
            // binary. The MCA number is stored only for the primary spectrum, so background and
            // reference slots keep whatever value they already had.
            if ((low >= 0x30 && low <= 0x39) && (hi >= 0x30 && hi <= 0x39))
            {
                byte[] numbuf = new byte[2];
                numbuf[0] = Convert.ToByte(low);
                numbuf[1] = Convert.ToByte(hi);
                string szChar = Utils.ByteArrayToString(numbuf, 2);
                // number is an ascii 01-99 or 00
                if (spectrumType == Spectrum_IO.SpectrumType.spectrum)
                    Spectrum_IO.st_DataArray[dataArrayIndex].lMCANum = Convert.ToInt32(szChar);  // 2 byte MCA number with ascii {byte1}{byte2} 01-99 range
            }
            else
            {
                // hardware - number is stored binary; legal range of 0-255
                if (spectrumType == Spectrum_IO.SpectrumType.spectrum)
                    Spectrum_IO.st_DataArray[dataArrayIndex].lMCANum = head_s.mcanum; // HW: 1 byte MCA number @{byte2}  0-based range
            }

            // get the segment number (HW: 1 byte MSB at position {byte2}  range 0-15- SW)
            low = head_s.segnum & 0x00FF;
            hi = (head_s.segnum & 0xFF00) / 0x100;
            // The ASCII branch stores low & hi, the bitwise AND of the two digit codes, not a
            // decoded number. As with the MCA number, it is stored only for the primary spectrum.
            if ((low >= 0x30 && low <= 0x39) && (hi >= 0x30 && hi <= 0x39))
            {
                if (spectrumType == Spectrum_IO.SpectrumType.spectrum)
                    Spectrum_IO.st_DataArray[dataArrayIndex].lSegNum = Convert.ToInt32(low & hi); // 1-based range 0-15
            }
            else
            {
                if (spectrumType == Spectrum_IO.SpectrumType.spectrum)
                    Spectrum_IO.st_DataArray[dataArrayIndex].lSegNum = head_s.segnum; // 2 byte (always set to 0)
            }

            // Read spectral data records storing data in an array of 32 4 byte elements per record
            int dataPointer = head_s.spctrp - 1;
            // spctrp is 1-based, so the byte offset is (spctrp - 1) * RECSIZE. For example, spctrp
            // = 17 gives a seek to byte 2048.
            if (!bIsValid(dataPointer, head_s))
            {
                MessageBox.Show("Read_SPC-W- Invalid Spectral Data pointer: " + dataPointer.ToString());
                binaryReader.Close();
                return false;
            }
            binaryReader.BaseStream.Seek(
                dataPointer * RECSIZE, System.IO.SeekOrigin.Begin);
            int nSpecLength = Spectrum_IO.st_DataArray[dataArrayIndex].specData.Length;
            // Only filtyp values 1 and 3 (32-bit integers) and 5 and 7 (32-bit floats) are
            // accepted. Both are read as 32 values per 128-byte record. Any other type aborts the
            // read before any parameter record is touched.
            if (head_s.filtyp == 1 || head_s.filtyp == 3)
            {
                // if the filetype = 1 or 3: integer data
                for (int i = 0; i < head_s.spcrcn; i++)
                {
                    int iOffset = i * 32;
                    // Records are copied only up to the size of the specData buffer already
                    // allocated. A file that holds more channels than the slot can take is
                    // truncated silently rather than overrunning the buffer.
                    if (iOffset >= nSpecLength)
                        break;
                    int[] ispcData = new int[32];

                    INFORM_DATA.Read_Int(binaryReader, ispcData);
                    for (int j = 0; j < 32 && iOffset + j < nSpecLength; j++)
                        Spectrum_IO.st_DataArray[dataArrayIndex].specData[iOffset + j] =
                            Convert.ToSingle(ispcData[j]);
                }
            }
            else if (head_s.filtyp == 5 || head_s.filtyp == 7)
            {
                // if the filetype = 5 or 7: floaing point data
                for (int i = 0; i < head_s.spcrcn; i++)
                {
                    int iOffset = i * 32;
                    if (iOffset >= nSpecLength)
                        break;
                    float[] fspcData = new float[32];
                    INFORM_DATA.Read_Float(binaryReader, fspcData);
                    for (int j = 0; j < 32 && iOffset + j < nSpecLength; j++)
                        Spectrum_IO.st_DataArray[dataArrayIndex].specData[iOffset + j] =
                            fspcData[j];
                }
            }
            else
            {
                MessageBox.Show("Read_SPC-W- Header type not supported");
                binaryReader.Close();
                return false;
            }

            //READ ACQUISITION PARAMETERS RECORD
            dataPointer = head_s.acqirp - 1;
            if (!bIsValid(dataPointer, head_s))
            {
                MessageBox.Show("Read_SPC-I- Invalid Acquition Parameters Record Pointer: %s " + newLine);
                Spectrum_IO.st_DataArray[dataArrayIndex].fLiveTime = head_s.lvtmdt;
                // When the acquisition record is missing, real time is derived as live time × 1.1.
                // For example, a live time of 1000 s gives a real time of 1100 s. The three
                // timestamps are all set to a default C_Time.
                Spectrum_IO.st_DataArray[dataArrayIndex].fRealTime = head_s.lvtmdt * 1.1F;
                C_Time time = new C_Time();
                CopyTime(ref Spectrum_IO.st_DataArray[dataArrayIndex].stAcqStartTime, time);
                CopyTime(ref Spectrum_IO.st_DataArray[dataArrayIndex].stSampleStartTime, time);
                CopyTime(ref Spectrum_IO.st_DataArray[dataArrayIndex].stSampleStopTime, time);
            }
            else
            {
                binaryReader.BaseStream.Seek(
                    dataPointer * RECSIZE, System.IO.SeekOrigin.Begin);
                INFORM_ACQ.ReadAcqRecord(binaryReader, ref acqpar_s);
                // The stored real and live times come from the header fields rltmdt and lvtmdt,
                // not from the ASCII strings in the acquisition record.
                Spectrum_IO.st_DataArray[dataArrayIndex].fRealTime = head_s.rltmdt;
                Spectrum_IO.st_DataArray[dataArrayIndex].fLiveTime = head_s.lvtmdt;
                // Each date is parsed before its time because ParseDate replaces the whole C_Time.
                // Calling ParseTime first would lose the hour, minute and second.
                ParseDate(acqpar_s.date, ref Spectrum_IO.st_DataArray[dataArrayIndex].stAcqStartTime);
                ParseTime(acqpar_s.time, ref Spectrum_IO.st_DataArray[dataArrayIndex].stAcqStartTime);
                ParseDate(acqpar_s.startdate, ref Spectrum_IO.st_DataArray[dataArrayIndex].stSampleStartTime);
                ParseTime(acqpar_s.starttime, ref Spectrum_IO.st_DataArray[dataArrayIndex].stSampleStartTime);
                ParseDate(acqpar_s.stopdate, ref Spectrum_IO.st_DataArray[dataArrayIndex].stSampleStopTime);
                ParseTime(acqpar_s.stoptime, ref Spectrum_IO.st_DataArray[dataArrayIndex].stSampleStopTime);
            }

            //READ SAMPLE DESCRIPTION RECORD
            dataPointer = head_s.samdrp - 1;
            if (!bIsValid(dataPointer, head_s))
            {
                Spectrum_IO.st_DataArray[dataArrayIndex].szSampleTitle = "No Sample description";
            }
            else
            {
                byte[] byteArray = new byte[64];
                binaryReader.BaseStream.Seek(
                    dataPointer * RECSIZE, System.IO.SeekOrigin.Begin);
                INFORM_DATA.Read_Byte(binaryReader, byteArray);
                Spectrum_IO.st_DataArray[dataArrayIndex].szSampleTitle = Utils.ByteArrayToString(byteArray, 64);
            }

            //READ DETECTOR DESCRITPTION RECORD
            dataPointer = head_s.detdrp - 1;
            if (!bIsValid(dataPointer, head_s))
            {
                Spectrum_IO.st_DataArray[dataArrayIndex].szDetectorDesc = "No Detector description";
            }
            else
            {
                byte[] byteArray = new byte[64];
                binaryReader.BaseStream.Seek(
                    dataPointer * RECSIZE, System.IO.SeekOrigin.Begin);
                INFORM_DATA.Read_Byte(binaryReader, byteArray);
                Spectrum_IO.st_DataArray[dataArrayIndex].szDetectorDesc = Utils.ByteArrayToString(byteArray, 64);
            }

            //READ CALIBRATION DESCRIPTION RECORD
            dataPointer = head_s.caldes - 1;
            if (!bIsValid(dataPointer, head_s))
            {
                Spectrum_IO.st_DataArray[dataArrayIndex].szEnergyCalDesc = "No Energy Calibration description found";
                Spectrum_IO.st_DataArray[dataArrayIndex].szEffCalDesc = "No Efficiency Calibration description found";
            }
            else
            {
                byte[] byteArray = new byte[64];
                binaryReader.BaseStream.Seek(
                    dataPointer * RECSIZE, System.IO.SeekOrigin.Begin);
                INFORM_DATA.Read_Byte(binaryReader, byteArray);
                Spectrum_IO.st_DataArray[dataArrayIndex].szEnergyCalDesc = Utils.ByteArrayToString(byteArray, 64);
                // The calibration description record holds two 64-byte strings back to back, with
                // energy first and efficiency second. This matches how Write lays them out.
                INFORM_DATA.Read_Byte(binaryReader, byteArray);
                Spectrum_IO.st_DataArray[dataArrayIndex].szEffCalDesc = Utils.ByteArrayToString(byteArray, 64);
            }

            //READ CALIBRATION DATE AND TIME FROM CALIBRATION RECORD #2
            dataPointer = head_s.calrp2 - 1;
            if (!bIsValid(dataPointer, head_s))
            {
                C_Time time = new C_Time();
                CopyTime(ref Spectrum_IO.st_DataArray[dataArrayIndex].stEnergyCalTime, time);
                CopyTime(ref Spectrum_IO.st_DataArray[dataArrayIndex].stEffCalTime, time);
            }
            else
            {
                binaryReader.BaseStream.Seek(
                    dataPointer * RECSIZE, System.IO.SeekOrigin.Begin);
                INFORM_CAL2.ReadCal2Record(binaryReader, ref cal2_s);
                ParseDate(cal2_s.credat, ref Spectrum_IO.st_DataArray[dataArrayIndex].stEnergyCalTime);
                ParseTime(cal2_s.cretim, ref Spectrum_IO.st_DataArray[dataArrayIndex].stEnergyCalTime);
                ParseDate(cal2_s.effdat, ref Spectrum_IO.st_DataArray[dataArrayIndex].stEffCalTime);
                ParseTime(cal2_s.efftim, ref Spectrum_IO.st_DataArray[dataArrayIndex].stEffCalTime);
            }

            //READ ENERGY CALIBRATION RECORD
            dataPointer = head_s.calrp1 - 1;
            if (!bIsValid(dataPointer, head_s))
            {
                Spectrum_IO.st_DataArray[dataArrayIndex].fEZero = 0.0f;
                // With no calibration record, a linear 0–3000 keV scale is assumed. For example,
                // 4096 channels gives a gain of about 0.732 keV per channel. A channel count of
                // zero makes the gain infinity.
                Spectrum_IO.st_DataArray[dataArrayIndex].fEGain = (float)3000.0 / Spectrum_IO.st_DataArray[dataArrayIndex].nChannels;
                Spectrum_IO.st_DataArray[dataArrayIndex].fEQuad = 0.0F;
                message = "WARNING: NO CALIBRATION FOUND IN FILE!" + newLine + newLine + "Setting calibration range to 3000 keV";

                Spectrum_IO.st_DataArray[dataArrayIndex].lFWtype = (int)Spectrum_IO.fwtype.fwhmbychannel; // For SPC - FWHM by Channel
                Spectrum_IO.st_DataArray[dataArrayIndex].szFwEqn = "";
                Spectrum_IO.st_DataArray[dataArrayIndex].fFWZero = 1.0F;
                Spectrum_IO.st_DataArray[dataArrayIndex].fFWSlope = (float)0.0;
                Spectrum_IO.st_DataArray[dataArrayIndex].fFWQuad = (float)0.0;
                Spectrum_IO.st_DataArray[dataArrayIndex].fFWCubic = (float)0.0;
                Spectrum_IO.st_DataArray[dataArrayIndex].fFWPower = 1.0F;
            }
            else
            {
                binaryReader.BaseStream.Seek(
                    dataPointer * RECSIZE, System.IO.SeekOrigin.Begin);
                INFORM_CAL1.ReadCal1Record(binaryReader, ref cal1_s);

                Spectrum_IO.st_DataArray[dataArrayIndex].fEZero = cal1_s.ec_1;
                Spectrum_IO.st_DataArray[dataArrayIndex].fEGain = cal1_s.ec_2;
                Spectrum_IO.st_DataArray[dataArrayIndex].fEQuad = cal1_s.ec_3;

                Spectrum_IO.st_DataArray[dataArrayIndex].lFWtype = (int)Spectrum_IO.fwtype.fwhmbychannel; // For SPC - FWHM by Channel
                Spectrum_IO.st_DataArray[dataArrayIndex].szFwEqn = "FWHM = C0 + C1*Channel + C2*Channel^2";
                Spectrum_IO.st_DataArray[dataArrayIndex].fFWZero = cal1_s.fc_1;
                Spectrum_IO.st_DataArray[dataArrayIndex].fFWSlope = cal1_s.fc_2;
                Spectrum_IO.st_DataArray[dataArrayIndex].fFWQuad = cal1_s.fc_3;
                Spectrum_IO.st_DataArray[dataArrayIndex].fFWCubic = (float)0.0;
                Spectrum_IO.st_DataArray[dataArrayIndex].fFWPower = 1.0F;
                Spectrum_IO.st_DataArray[dataArrayIndex].fEFFknee = cal1_s.knee;
                Spectrum_IO.st_DataArray[dataArrayIndex].aboveFitType = cal1_s.afit;
                Spectrum_IO.st_DataArray[dataArrayIndex].belowFitType = cal1_s.bfit;
                // An afit value of 6 marks the MeV inverse-power efficiency form, which uses up to
                // ten high-side coefficients taken from pe, se and r. Any other afit value is a
                // keV log-polynomial, whose degree is afit - 1 clamped at 0.
                if (cal1_s.afit == 6)
                {
                    Spectrum_IO.st_DataArray[dataArrayIndex].lEnergyUnits = (int)Spectrum_IO.energyUnits.energyUnitsMeV;
                    Spectrum_IO.st_DataArray[dataArrayIndex].szFffLowEqn = "";
                    Spectrum_IO.st_DataArray[dataArrayIndex].szFffHighEqn = "Ln(Eff) = C0*E^1 + C1*E^0 + C2*E^-1 + C3*E^-2 + C4*E^-3 + C5*E^-4 [E in MeV]";
                    Spectrum_IO.st_DataArray[dataArrayIndex].lEFFDegreeHigh = 5;
                    Spectrum_IO.st_DataArray[dataArrayIndex].lEFFDegreeLow = 0;
                    Spectrum_IO.st_DataArray[dataArrayIndex].fEff0High = cal1_s.pe_1;
                    Spectrum_IO.st_DataArray[dataArrayIndex].fEff1High = cal1_s.pe_2;
                    Spectrum_IO.st_DataArray[dataArrayIndex].fEff2High = cal1_s.pe_3;
                    Spectrum_IO.st_DataArray[dataArrayIndex].fEff3High = cal1_s.se_1;
                    Spectrum_IO.st_DataArray[dataArrayIndex].fEff4High = cal1_s.se_2;
                    Spectrum_IO.st_DataArray[dataArrayIndex].fEff5High = cal1_s.se_3;
                    Spectrum_IO.st_DataArray[dataArrayIndex].fEff6High = cal1_s.r_7;
                    Spectrum_IO.st_DataArray[dataArrayIndex].fEff7High = cal1_s.r_8;
                    Spectrum_IO.st_DataArray[dataArrayIndex].fEff8High = cal1_s.r_9;
                    Spectrum_IO.st_DataArray[dataArrayIndex].fEff9High = cal1_s.r_10;
                }
                else
                {
                    Spectrum_IO.st_DataArray[dataArrayIndex].lEnergyUnits = (int)Spectrum_IO.energyUnits.energyUnitsKeV;
                    Spectrum_IO.st_DataArray[dataArrayIndex].lEFFDegreeHigh = Math.Max(cal1_s.afit - 1, 0);
                    Spectrum_IO.st_DataArray[dataArrayIndex].szFffHighEqn = "Ln(Eff) = C0 + C1*Ln(E) + C2*Ln(E)^2 [E in keV]";
                    Spectrum_IO.st_DataArray[dataArrayIndex].fEff0High = cal1_s.pe_1;
                    Spectrum_IO.st_DataArray[dataArrayIndex].fEff1High = cal1_s.pe_2;
                    Spectrum_IO.st_DataArray[dataArrayIndex].fEff2High = cal1_s.pe_3;
                    Spectrum_IO.st_DataArray[dataArrayIndex].lEFFDegreeLow = Math.Max(cal1_s.bfit - 1, 0);
                    Spectrum_IO.st_DataArray[dataArrayIndex].szFffLowEqn = "Ln(Eff) = C0 + C1*Ln(E) + C2*Ln(E)^2  [E in keV]";
                    // When there is no below-knee fit (bfit ≤ 1), the se and r slots continue the
                    // above-knee coefficient list instead of holding low-side coefficients.
                    if (Spectrum_IO.st_DataArray[dataArrayIndex].lEFFDegreeLow > 0)
                    {
                        Spectrum_IO.st_DataArray[dataArrayIndex].fEff0Low = cal1_s.se_1;
                        Spectrum_IO.st_DataArray[dataArrayIndex].fEff1Low = cal1_s.se_2;
                        Spectrum_IO.st_DataArray[dataArrayIndex].fEff2Low = cal1_s.se_3;
                    }
                    else
                    {
                        Spectrum_IO.st_DataArray[dataArrayIndex].fEff3High = cal1_s.se_1;
                        Spectrum_IO.st_DataArray[dataArrayIndex].fEff4High = cal1_s.se_2;
                        Spectrum_IO.st_DataArray[dataArrayIndex].fEff5High = cal1_s.se_3;
                        Spectrum_IO.st_DataArray[dataArrayIndex].fEff6High = cal1_s.r_7;
                        Spectrum_IO.st_DataArray[dataArrayIndex].fEff7High = cal1_s.r_8;
                        Spectrum_IO.st_DataArray[dataArrayIndex].fEff8High = cal1_s.r_9;
                        Spectrum_IO.st_DataArray[dataArrayIndex].fEff9High = cal1_s.r_10;
                    }
                }
            }

            //READ EFFICENCY RECORDS
            dataPointer = head_s.effprp - 1;
            if (!bIsValid(dataPointer, head_s))
            {
                Spectrum_IO.st_DataArray[dataArrayIndex].nEffprs = 0;
            }
            else
            {
                binaryReader.BaseStream.Seek(
                    dataPointer * RECSIZE, System.IO.SeekOrigin.Begin);
                for (int j = 0; j < head_s.effpnm; j++)
                {
                    INFORM_EFF.ReadEffPairs(binaryReader, ref eff_s);
                    for (int i = 0; i < 16; i++)
                    {
                        int iIndex = i + j * 16;
                        if (iIndex >= Spectrum_IO.st_DataArray[dataArrayIndex].fEffEnergy.Length ||
                            iIndex >= Spectrum_IO.st_DataArray[dataArrayIndex].fEfficiency.Length)
                            break;
                        Spectrum_IO.st_DataArray[dataArrayIndex].fEffEnergy[iIndex] = eff_s.effPair[i].Energy;
                        Spectrum_IO.st_DataArray[dataArrayIndex].fEfficiency[iIndex] = eff_s.effPair[i].Efficiency;
                    }
                }
                // The pair count is taken from the calibration record, not from effpnm. If the
                // energy calibration record was missing, cal1_s is still at its defaults.
                Spectrum_IO.st_DataArray[dataArrayIndex].nEffprs = cal1_s.effprs;
            }

            //READ ENERGY, CENTROID, FWHM PAIR RECORDS
            dataPointer = head_s.epairs - 1;
            if (!bIsValid(dataPointer, head_s))
            {
                Spectrum_IO.st_DataArray[dataArrayIndex].nFWpts = 0;
            }
            else
            {
                binaryReader.BaseStream.Seek(
                    dataPointer * RECSIZE, System.IO.SeekOrigin.Begin);
                // Each nepairs group is three consecutive 32-float records, in the order centroid,
                // energy, FWHM. The record order here has to match the order Write uses.
                for (int j = 0; j < head_s.nepairs; j++)
                {
                    int iOffset = j * 32;
                    float[] fdata = new float[32];
                    INFORM_DATA.Read_Float(binaryReader, fdata);
                    for (int i = 0; i < 32 && i + iOffset < Spectrum_IO.st_DataArray[dataArrayIndex].fCentroid.Length; i++)
                        Spectrum_IO.st_DataArray[dataArrayIndex].fCentroid[i + iOffset] = fdata[i];
                    fdata = new float[32];
                    INFORM_DATA.Read_Float(binaryReader, fdata);
                    for (int i = 0; i < 32 && i + iOffset < Spectrum_IO.st_DataArray[dataArrayIndex].fEnergy.Length; i++)
                        Spectrum_IO.st_DataArray[dataArrayIndex].fEnergy[i + iOffset] = fdata[i];
                    fdata = new float[32];
                    INFORM_DATA.Read_Float(binaryReader, fdata);
                    for (int i = 0; i < 32 && i + iOffset < Spectrum_IO.st_DataArray[dataArrayIndex].fFWHM.Length; i++)
                        Spectrum_IO.st_DataArray[dataArrayIndex].fFWHM[i + iOffset] = fdata[i];
                }
                // As with the efficiency pairs, the point count comes from the calibration record.
                Spectrum_IO.st_DataArray[dataArrayIndex].nFWpts = cal1_s.engprs;
            }

            //READ GAMMA CONTINUUM PARAMETER RECORD
            dataPointer = head_s.anarp1 - 1;
            if (!bIsValid(dataPointer, head_s))
            {
                Spectrum_IO.st_DataArray[dataArrayIndex].fSampleWeight = 1.0F;
                Spectrum_IO.st_DataArray[dataArrayIndex].szSampleUnits = "Unit";
            }
            else
            {
                binaryReader.BaseStream.Seek(
                    dataPointer * RECSIZE, System.IO.SeekOrigin.Begin);
                INFORM_GE_PARAM.ReadGeParams(binaryReader, ref geparam_s);
                Spectrum_IO.st_DataArray[dataArrayIndex].fSampleWeight = geparam_s.samwgh;
                Spectrum_IO.st_DataArray[dataArrayIndex].szSampleUnits = Utils.ByteArrayToString(geparam_s.units, 14);
            }

            
            // The record at expHdr_ptr is only seeked to and never read.
            dataPointer = head_s.expHdr_ptr - 1;
            if (bIsValid(dataPointer, head_s) && spectrumType == Spectrum_IO.SpectrumType.spectrum)
            {
                binaryReader.BaseStream.Seek(
                    dataPointer * RECSIZE, System.IO.SeekOrigin.Begin);
            }

            //CLOSE INPUT FILE
            binaryReader.Close();
            fileStream.Close();

            return true;
        }
     

		/// <summary>
		/// This routine creates a new NAA format SPC file and writes the spectrum and associated parameter data 
		/// to the file
		/// </summary>
		/// <param name="fileName"> String containing the fully qualified file name to save the data. 
        /// All other parameters are determined by existing data and internal algorithms</param>
		/// <param name="st_Data"> The st_Data structure conains parameters that will be written to the output file</param>
		/// <returns></returns>
		public static bool Write(string fileName, ref ST_DATA st_Data)
		{
            INFORM_HEADER head_s = new INFORM_HEADER();
            INFORM_ACQ acqpar_s = new INFORM_ACQ();
            INFORM_SAMP samp_s = new INFORM_SAMP();
            INFORM_CAL1 cal1_s = new INFORM_CAL1();
            INFORM_CAL2 cal2_s = new INFORM_CAL2();
            INFORM_EFF eff_s = new INFORM_EFF();
            INFORM_GE_PARAM geparam_s = new INFORM_GE_PARAM();

            System.IO.FileStream fileStream = new System.IO.FileStream(fileName,
                System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None );

            System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter(fileStream);

            head_s.inftyp = 1; // this means a PC-MCA data file (SPC file)
            head_s.mcanum = 1; // The default MCA number for translated files 
            head_s.segnum = 1; // The default segment number for translated files 
            head_s.lvtmdt = st_Data.fLiveTime;
            head_s.rltmdt = st_Data.fRealTime;

            // Records are counted from 1. recnum always names the record about to be written, so
            // each pointer stored in the header equals its record index + 1. Read depends on this
            // when it subtracts 1.
            short recnum = 1; // recors are 1-based
            // Write Spectrum file header
            bool status = INFORM_HEADER.WriteHeaderRecord(binaryWriter, head_s);
            // The header is written once here to reserve record 0, then rewritten at the end once
            // every pointer is known.
            recnum++;       

            // get the first 16 characters of the name
            int pos = fileName.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
            string szData = fileName.Substring(pos + 1);
            int MaxDefFileLength = Math.Min(16, szData.Length);
            int dataOutStatus = Utils.StringToByteArray(szData, ref acqpar_s.def_fname);
            // The defining filename field is kept at 16 bytes. Any bytes past what
            // StringToByteArray filled are zeroed.
            if (dataOutStatus < 16)
            {
                for (int i = dataOutStatus; i < 16; i++)
                    acqpar_s.def_fname[i] = Convert.ToByte(0);
            }

            // TTTTTTTT
            szData = st_Data.stAcqStartTime.Hour.ToString("00") + ":" + 
                st_Data.stAcqStartTime.Minute.ToString("00") + ":" + st_Data.stAcqStartTime.Second.ToString("00");
            dataOutStatus = Utils.StringToByteArray(szData, ref acqpar_s.time);

            // DD-MMM-YYY
            string month;
            if (st_Data.stAcqStartTime.Month > 0)
                month = MonthNames.Month[st_Data.stAcqStartTime.Month - 1];
            else
                month = "JAN";
            szData = st_Data.stAcqStartTime.Day.ToString("00") + "-" + month + "-";
            string year;
            // Dates are written as DD-MMM-YY plus a century flag, with 0 for the 1900s and 1 for
            // the 2000s. For example, 05-MAR-2014 becomes "05-MAR-141". ParseDate reads the flag
            // back at offset 9. Years of 45 or below, such as an unset 0, become "00" with flag 0.
            if (st_Data.stAcqStartTime.Year > 45)
                year = st_Data.stAcqStartTime.Year.ToString().Substring(2);
            else
                year = "00";
            if (st_Data.stAcqStartTime.Year < 2000)
            {
                szData += year + "0";
            }
            else
            {
                szData += year + "1";
            }
            
            dataOutStatus = Utils.StringToByteArray(szData, ref acqpar_s.date);

            // SAMPLE START TIME
            szData = st_Data.stSampleStartTime.Hour.ToString("00") + ":" +
                st_Data.stSampleStartTime.Minute.ToString("00") + ":" + 
                st_Data.stSampleStartTime.Second.ToString("00");
            dataOutStatus = Utils.StringToByteArray(szData, ref acqpar_s.starttime);

            // SAMPLE START DATE
            if (st_Data.stSampleStartTime.Month > 0)
                month = MonthNames.Month[st_Data.stSampleStartTime.Month - 1];
            else
                month = "JAN";

            szData = st_Data.stSampleStartTime.Day.ToString("00") + "-" + month + "-";
            
            if (st_Data.stSampleStartTime.Year > 45)
                year = st_Data.stSampleStartTime.Year.ToString().Substring(2);
            else
                year = "00";

            if (st_Data.stSampleStartTime.Year < 2000)
            {
                szData += year + "0";
            }
            else
            {
                szData += year + "1";
            }
            
            dataOutStatus = Utils.StringToByteArray(szData, ref acqpar_s.startdate);

            szData = st_Data.stSampleStopTime.Hour.ToString("00") + ":" + 
                st_Data.stSampleStopTime.Minute.ToString("00") + ":" + st_Data.stSampleStopTime.Second.ToString("00");
            dataOutStatus = Utils.StringToByteArray(szData, ref acqpar_s.stoptime);

            // STOP DATE
            if (st_Data.stSampleStopTime.Month > 0)
                month = MonthNames.Month[st_Data.stSampleStopTime.Month - 1];
            else
                month = "JAN";

            szData = st_Data.stSampleStopTime.Day.ToString("00") + "-" + month + "-";

            if (st_Data.stSampleStopTime.Year > 45)
                year = st_Data.stSampleStopTime.Year.ToString().Substring(2);
            else
                year = "00";

            if (st_Data.stSampleStopTime.Year < 2000)
            {
                szData += year + "0";
            }
            else
            {
                szData += year + "1";
            }
            
            dataOutStatus = Utils.StringToByteArray(szData, ref acqpar_s.stopdate);

            // SAMPLE TIMES (
            int iLiveTime = Convert.ToInt32(st_Data.fLiveTime);
            // Live and real times are rounded to whole seconds and left-justified in a
            // 10-character ASCII field. Read parses these fields with Convert.ToInt32.
            szData = iLiveTime.ToString().PadRight(10);
            dataOutStatus = Utils.StringToByteArray(szData, ref acqpar_s.ltime);

            int iRealTime = Convert.ToInt32(st_Data.fRealTime);
            szData = iRealTime.ToString().PadRight(10);
            dataOutStatus = Utils.StringToByteArray(szData, ref acqpar_s.rtime);
                    
            head_s.acqirp = recnum;
            status = INFORM_ACQ.WriteAcqRecord(binaryWriter, acqpar_s);
            recnum++;

         
            
            // Sample info
            byte[] byteArray = new byte[RECSIZE];
            // The sample and detector descriptions each fill one complete 128-byte record, padded
            // with spaces. Read takes only the first 64 bytes of each.
            szData = st_Data.szSampleTitle.PadRight(RECSIZE);
            dataOutStatus = Utils.StringToByteArray(szData, ref byteArray);
            head_s.samdrp = recnum; // sample information record pointer
            binaryWriter.Write(byteArray);   // write sample data
            recnum++;


            // Detector Information
            byte[] byteArray2 = new byte[RECSIZE];
            szData = st_Data.szDetectorDesc.PadRight(RECSIZE);
            dataOutStatus = Utils.StringToByteArray(szData, ref byteArray2);
            head_s.detdrp = recnum; // detector sample information record
            binaryWriter.Write(byteArray2);   // write detctor info
            recnum++;



            // Energy and FWHM Calibration records - these are out of order since the 
            // sizeof the Cal1 is determined at the time the records are constructed
            head_s.calrp1 = recnum;   // Calibration record
            cal1_s.chn = Convert.ToInt16(st_Data.nChannels);
            cal1_s.engprs = Convert.ToInt16(st_Data.nFWpts);
            cal1_s.effprs = Convert.ToInt16(st_Data.nEffprs);
            cal1_s.ec_1 = st_Data.fEZero;
            cal1_s.ec_2 = st_Data.fEGain;
            cal1_s.ec_3 = st_Data.fEQuad;

            /*
            FWHM ranges:
            "Gamma Vision 5", "Equation Energy/Power", FWHM=A+B*sqrt(Energy)+C*Energy, Energy [keV], FWHM [keV]
            "Gamma Vision 5", "Equation Channel/Power", FWHM=A+B*sqrt(Channel)+C*Channel, Channel [], FWHM [channel]
            "Gamma Vision 5", "FWHM by channel", 

            "emf/gvr", 1, "FWHM=a+b*eSQRT(E)+c*E [keV]" 
            "emf/gvr", 2, "FWHM=a+b*cSQRT(C)+c*C [chans]" 
             */
            if (st_Data.lFWtype == 1)
            {
                cal1_s.fc_1 = st_Data.fFWZero;
                cal1_s.fc_2 = st_Data.fFWSlope;
                cal1_s.fc_3 = st_Data.fFWQuad;
            }
            else
            {
                // we have to straighten out the FWHM values because
                // the SPC format only supports FWHM in channels,
                // but we get a front end in KEV (e.g. linear with squareroot)
                StandardEnergies stdEnergies = new StandardEnergies();
                int nStdElements = stdEnergies.Energy.Length;
                int iPoints = 0;
                int degreeOfFit = 3; // linear fit with squareroot
                int testFlag = 0;
                double[] xData = new double[nStdElements];
                double[] yData = new double[nStdElements];
                double[] weightData = new double[nStdElements];
                double[] coefs = new double[degreeOfFit];
                double redCSQ = 0.0;
                double maxEnergy = 3000.0;
                for (int i = 0; i < nStdElements; i++)
                {
                    float refEnergy = stdEnergies.Energy[i];
                    if(refEnergy > maxEnergy)
                        break;     // only fit to max KEV 

                    // For each standard energy up to 3000 keV, the FWHM in keV is taken as zero +
                    // slope·√E and divided by the keV-per-channel gain to get channels. It is then
                    // fitted against that energy's channel to give three coefficients. The loop
                    // assumes the standard energies are in ascending order, because it stops at
                    // the first one above 3000 keV.
                    xData[i] = Utils.EnergyToChannel(st_Data, refEnergy);
                    yData[i] =  st_Data.fFWZero + st_Data.fFWSlope * Math.Sqrt(refEnergy);
                    // A zero fEGain here makes every y value infinite or NaN before the fit.
                    yData[i] = yData[i] / st_Data.fEGain;
                    weightData[i] = 1.0;
                    iPoints = i + 1;
                }
                POLYFIT.FIT(xData, yData, weightData, iPoints, degreeOfFit, testFlag, coefs, out redCSQ);
                cal1_s.fc_1 = (float)coefs[0];
                cal1_s.fc_2 = (float)coefs[1];
                cal1_s.fc_3 = (float)coefs[2];
            }

            // Efficiency

            // this is the first time the middle ware supported these parameters
            cal1_s.knee = st_Data.fEFFknee;
            // here are  the rules for the spc format of the efficiency:
            // the aboveFitType is one of 2,3,6: quadratic, cubic, 4th order 
            // the belowFitType is one of 0,2,3: not fit, quadratic or cubic
            // the efficiency fit can be fits the energies above the knee value,
            // and a separate fit for energies below the knee value.
            // calibrations done by the middle ware support the SPC standard.
            // the greatest deviation from SPC standards comes from the support for
            // 4th order energies only being support in above-the-knee values
            if (st_Data.lEFFDegreeHigh == 5 && st_Data.lEnergyUnits == 1) // treat this as a MeV fit of the form
            {
                // Ln(Eff) = C0*E^1 + C1*E^0 + C2*E^-1 + C3*E^-2 + C4*E^-3 + C5*E^-4 
                cal1_s.afit = 6;
                cal1_s.bfit = 0;
                cal1_s.pe_1 = st_Data.fEff0High;  // E1  stored in Energy^1 location
                cal1_s.pe_2 = st_Data.fEff1High;  // E0  stored in Energy^0 location
                cal1_s.pe_3 = st_Data.fEff2High;  // E-1 stored in Energy^-1 location
                cal1_s.se_1 = st_Data.fEff3High;  // E-2 stored in Energy^-2 location
                cal1_s.se_2 = st_Data.fEff4High;  // E-3 stored in Energy^-3 location
                cal1_s.se_3 = st_Data.fEff5High;  // E-4 stored in Energy^-4 location
                cal1_s.r_7 = st_Data.fEff6High;   // E-5 stored in Energy^-5 location
                cal1_s.r_8 = st_Data.fEff7High;   // E1  stored in Energy^6 location
                cal1_s.r_9 = st_Data.fEff8High;   // E0  stored in Energy^7 location
                cal1_s.r_10 = st_Data.fEff9High;  // E-1 stored in Energy^8 location
            }
            else if (st_Data.lEFFDegreeLow == 2 && st_Data.lEFFDegreeHigh == 2 && st_Data.lEnergyUnits == 0) // treat as quadratics above and below knee values
            {
                // above the knee quadratic fit
                cal1_s.bfit = 3;
                cal1_s.afit = 3;
                cal1_s.pe_1 = st_Data.fEff0High;  // Ln(Eff)^0
                cal1_s.pe_2 = st_Data.fEff1High;  // Ln(Eff)^1
                cal1_s.pe_3 = st_Data.fEff2High;  // Ln(Eff)^2

                // below the knee quadratic fit
                cal1_s.se_1 = st_Data.fEff0Low;   // Ln(Eff)^0
                cal1_s.se_2 = st_Data.fEff1Low;   // Ln(Eff)^1
                cal1_s.se_3 = st_Data.fEff2Low;   // Ln(Eff)^2
            }
            else if (st_Data.lEFFDegreeHigh > 2 && st_Data.lEnergyUnits == 0) // need to break up efficiency in to below and above knee 
            {
                StandardEnergies stdEnergies = new StandardEnergies();
                int nStdElements = stdEnergies.Energy.Length;
                int degreeOfFit = 3; // cubic fit
                int testFlag = 0;
                int iPoints = 0;
                double[] xData = new double[nStdElements];
                double[] yData = new double[nStdElements];
                double[] weightData = new double[nStdElements];
                double[] coefs = new double[degreeOfFit + 1];
                double redCSQ = 0.0;

                // A high-degree keV fit is resampled at the standard energies. The knee is forced
                // to 130 keV and a cubic is fitted to each side, but only the first three
                // coefficients of each fit are kept.
                cal1_s.knee = 130.0F;
                cal1_s.afit = 3;
                cal1_s.bfit = 3;
                // below the knee 
                iPoints = 0;
                // The below-knee loop fills from index 0 and stops at the first energy above the
                // knee, so it depends on the standard energies being sorted ascending.
                for (int i = 0; i < nStdElements; i++)
                {
                    if (stdEnergies.Energy[i] > cal1_s.knee)
                        break;

                    // create a set that will be fitted to the middle ware
                    xData[i] = Math.Log(stdEnergies.Energy[i]);
                    yData[i] = st_Data.fEff0High +
                        st_Data.fEff1High * Math.Pow(xData[i], 1) +
                        st_Data.fEff2High * Math.Pow(xData[i], 2) +
                        st_Data.fEff3High * Math.Pow(xData[i], 3) +
                        st_Data.fEff4High * Math.Pow(xData[i], 4) +
                        st_Data.fEff5High * Math.Pow(xData[i], 5) +
                        st_Data.fEff6High * Math.Pow(xData[i], 6) +
                        st_Data.fEff7High * Math.Pow(xData[i], 7) +
                        st_Data.fEff8High * Math.Pow(xData[i], 8) +
                        st_Data.fEff9High * Math.Pow(xData[i], 9);
                    
                    weightData[i] = 1.0;
                    iPoints = i + 1;
                }
                POLYFIT.FIT(xData, yData, weightData, iPoints, degreeOfFit, testFlag, coefs, out redCSQ);
                cal1_s.se_1 = (float)coefs[0];
                cal1_s.se_2 = (float)coefs[1];
                cal1_s.se_3 = (float)coefs[2];

                // above the knee
                iPoints = 0;
                // The above-knee loop packs its points from index 0 again and overwrites the
                // below-knee data. An energy exactly at the knee is included in both fits.
                for (int i = 0; i < nStdElements; i++)
                {
                    if (stdEnergies.Energy[i] < cal1_s.knee)
                        continue;

                    // create a set that will be fitted to the middle ware
                    xData[iPoints] = Math.Log(stdEnergies.Energy[i]);
                    yData[iPoints] = st_Data.fEff0High +
                        st_Data.fEff1High * Math.Pow(xData[iPoints], 1) +
                        st_Data.fEff2High * Math.Pow(xData[iPoints], 2) +
                        st_Data.fEff3High * Math.Pow(xData[iPoints], 3) +
                        st_Data.fEff4High * Math.Pow(xData[iPoints], 4) +
                        st_Data.fEff5High * Math.Pow(xData[iPoints], 5) +
                        st_Data.fEff6High * Math.Pow(xData[iPoints], 6) +
                        st_Data.fEff7High * Math.Pow(xData[iPoints], 7) +
                        st_Data.fEff8High * Math.Pow(xData[iPoints], 8) +
                        st_Data.fEff9High * Math.Pow(xData[iPoints], 9);
                    
                    weightData[iPoints] = 1.0;
                    iPoints++;
                }
                POLYFIT.FIT(xData, yData, weightData, iPoints, degreeOfFit, testFlag, coefs, out redCSQ);
                cal1_s.pe_1 = (float)coefs[0];
                cal1_s.pe_2 = (float)coefs[1];
                cal1_s.pe_3 = (float)coefs[2];
            }
            else if (st_Data.nEffprs > 5) // need to break up efficiency in to below and above knee values, from efficiency arrays
            {
                int degreeOfFit = 3; // cubic fit
                int testFlag = 0;
                int iPoints = st_Data.nEffprs;
                int iPoints2 = 0;
                double[] xData = new double[iPoints];
                double[] yData = new double[iPoints];
                double[] weightData = new double[iPoints];
                double[] coefs = new double[degreeOfFit + 1];
                double redCSQ = 0.0;


                cal1_s.knee = 130.0F;
                cal1_s.afit = 3;
                cal1_s.bfit = 3;
                // below the knee 
                iPoints2 = 0;
                // As in the resampled case, the pairs have to be in ascending energy order,
                // because the below-knee loop breaks at the first energy past the knee.
                for (int i = 0; i < iPoints; i++)
                {
                    if (st_Data.fEffEnergy[i] > cal1_s.knee)
                        break;

                    // create a set that will be fitted to the middle ware
                    xData[i] = Math.Log(st_Data.fEffEnergy[i]);
                    yData[i] = Math.Log(st_Data.fEfficiency[i]);

                    weightData[i] = 1.0;
                    iPoints2 = i + 1;
                }
                POLYFIT.FIT(xData, yData, weightData, iPoints2, degreeOfFit, testFlag, coefs, out redCSQ);
                cal1_s.se_1 = (float)coefs[0];
                cal1_s.se_2 = (float)coefs[1];
                cal1_s.se_3 = (float)coefs[2];

                // above the knee
                iPoints2 = 0;
                for (int i = 0; i < iPoints; i++)
                {
                    if (st_Data.fEffEnergy[i] < cal1_s.knee)
                        continue;

                    // create a set that will be fitted to the middle ware
                    xData[iPoints2] = Math.Log(st_Data.fEffEnergy[i]);
                    yData[iPoints2] = Math.Log(st_Data.fEfficiency[i]);

                    weightData[iPoints2] = 1.0;
                    iPoints2++;
                }
                POLYFIT.FIT(xData, yData, weightData, iPoints2, degreeOfFit, testFlag, coefs, out redCSQ);
                cal1_s.pe_1 = (float)coefs[0];
                cal1_s.pe_2 = (float)coefs[1];
                cal1_s.pe_3 = (float)coefs[2];
            }
            else
            {
                // dont support the above scenarios, default to no efficiency
            }

            // The calibration record is written at this point. Its size is fixed only after the
            // fitting branches above, so the header pointer was recorded before the fields were
            // filled.
            INFORM_CAL1.WriteCal1Record(binaryWriter, cal1_s);
            recnum++;




            //WRITE CALIBRATION DATE AND TIME TO CALIBRATION RECORD #2
            szData = st_Data.stEnergyCalTime.Hour.ToString("00") + ":" +
                st_Data.stEnergyCalTime.Minute.ToString("00") + ":" +
                st_Data.stEnergyCalTime.Second.ToString("00");
            dataOutStatus = Utils.StringToByteArray(szData, ref cal2_s.cretim);

            if (st_Data.stEnergyCalTime.Month > 0)
                month = MonthNames.Month[st_Data.stEnergyCalTime.Month - 1];
            else
                month = "JAN";

            szData = st_Data.stEnergyCalTime.Day.ToString("00") + "-" + month + "-";

            // Unlike the other dates, this one uses a Year > 0 test, so a year between 1 and 999
            // reaches Substring(2) with a short string.
            if (st_Data.stEnergyCalTime.Year > 0)
            {
                year = st_Data.stEnergyCalTime.Year.ToString().Substring(2);
            }
            else
            {
                year = "00";
            }
            if (st_Data.stEnergyCalTime.Year < 2000)
            {
                szData += year + "0";
            }
            else
            {
                szData += year + "1";
            }
            dataOutStatus = Utils.StringToByteArray(szData, ref cal2_s.credat);
            szData = st_Data.stEffCalTime.Hour.ToString("00") + ":" +
                st_Data.stEffCalTime.Minute.ToString("00") + ":" +
                st_Data.stEffCalTime.Second.ToString("00");
            dataOutStatus = Utils.StringToByteArray(szData, ref cal2_s.efftim);

            if (st_Data.stEffCalTime.Month > 0)
                month = MonthNames.Month[st_Data.stEffCalTime.Month - 1];
            else
                month = "JAN";

            szData = st_Data.stEffCalTime.Day.ToString("00") + "-" + month + "-";

            if (st_Data.stEffCalTime.Year > 45)
                year = st_Data.stEffCalTime.Year.ToString().Substring(2);
            else
                year = "00";

            if (st_Data.stEffCalTime.Year < 2000)
            {
                szData += year + "0";
            }
            else
            {
                szData += year + "1";
            }
            dataOutStatus = Utils.StringToByteArray(szData, ref cal2_s.effdat);

            head_s.calrp2 = recnum;
            INFORM_CAL2.WriteCal2Record(binaryWriter, cal2_s);
            recnum++;



            // energy and efficiency comments
            head_s.caldes = recnum;
            // Two 64-byte descriptions make up exactly one 128-byte record, so recnum advances
            // only once.
            byte[] calDesc1 = new byte[64];
            szData = st_Data.szEnergyCalDesc.PadRight(64);
            dataOutStatus = Utils.StringToByteArray(szData, ref calDesc1);
            binaryWriter.Write(calDesc1);

            byte[] calDesc2 = new byte[64];
            szData = st_Data.szEffCalDesc.PadRight(64);
            dataOutStatus = Utils.StringToByteArray(szData, ref calDesc2);
            binaryWriter.Write(calDesc2);
            recnum++;

            // Write the Efficiency records
            head_s.effprp = recnum;
            cal1_s.effprs = Convert.ToInt16(st_Data.nEffprs);
            int iEffRecs = cal1_s.effprs / 16;
            // The record count is effprs / 16 + 1, so there is always at least one record. For
            // example, 16 pairs gives 2 records, the second filled entirely with zeros. Unused
            // slots are written as zero pairs.
            head_s.effpnm = Convert.ToInt16(iEffRecs + 1);
            // Writer out the list of Eff Records
            for (int j = 0; j < head_s.effpnm; j++)
            {
                for (int i = 0; i < 16; i++)
                {
                    int iIndex = i + j * 16;
                    if (iIndex < st_Data.nEffprs)
                    {
                        eff_s.effPair[i].Energy = st_Data.fEffEnergy[iIndex];
                        eff_s.effPair[i].Efficiency = st_Data.fEfficiency[iIndex];
                    }
                    else
                    {
                        eff_s.effPair[i].Energy = 0.0F;
                        eff_s.effPair[i].Efficiency = 0.0F;
                    }
                }
                INFORM_EFF.WriteEffPairs(binaryWriter, eff_s);
                recnum++;
            }




            //WRITE ENERGY, CENTROID, FWHM PAIR RECORDS
            head_s.epairs = recnum;
            // Exactly three groups of 32 centroid/energy/FWHM values are always written, 96 points
            // in all. fCentroid, fEnergy and fFWHM must each hold at least 96 entries.
            head_s.nepairs = 3;
            for (int j = 0; j < head_s.nepairs; j++)
            {
                int iOffSet = j * 32;
                float[] fdata = new float[32];
                for (int i = 0; i < 32; i++)
                    fdata[i] = st_Data.fCentroid[i + iOffSet];
                INFORM_DATA.Write_Float(binaryWriter, fdata);
                recnum++;
                for (int i = 0; i < 32; i++)
                    fdata[i] = st_Data.fEnergy[i + iOffSet];
                INFORM_DATA.Write_Float(binaryWriter, fdata);
                recnum++;
                for (int i = 0; i < 32; i++)
                {
                    // FWHM values stored in keV under the equation type are divided by the gain so
                    // that the file holds channels, the same as the calibration coefficients.
                    if (st_Data.lFWtype == (int)Spectrum_IO.fwtype.fwhmvseqn)
                        fdata[i] = st_Data.fFWHM[i + iOffSet] / st_Data.fEGain;
                    else
                        fdata[i] = st_Data.fFWHM[i + iOffSet];
                }
                INFORM_DATA.Write_Float(binaryWriter, fdata);
                recnum++;
            }

            // Write spectral data records storing data in an array of 32 elements of float
            head_s.filtyp = 1;
            head_s.spctrp = recnum;
            head_s.spcchn = Convert.ToUInt16(st_Data.nChannels);
            // Only whole 32-channel records are written. For example, 4100 channels gives 128
            // records, and the last 4 channels are dropped even though spcchn still says 4100.
            // Counts are rounded to int with Convert.ToInt32.
            head_s.spcrcn = Convert.ToInt16(st_Data.nChannels / 32); ;
            // if the filetype = 1 or 3: integer data; = 5 or 7: floaing point data
            for (int i = 0; i < head_s.spcrcn; i++)
            {
                int[] ispcData = new int[32];
                int iOffSet = i * 32;
                for (int j = 0; j < 32; j++)
                    ispcData[j] = Convert.ToInt32(st_Data.specData[iOffSet + j]);

                INFORM_DATA.Write_Int(binaryWriter, ispcData);
                recnum++;
            }

            // Gamma Continuum Parameters - this is perhaps an artifact of the aacts <tm>
            {
                geparam_s.geli = 1;
                geparam_s.fchan = 1;
                geparam_s.lchan = Convert.ToUInt16(st_Data.nChannels);
                geparam_s.sigma = 1; // no idea how sigma is determined for aacts 
                geparam_s.samwgh = st_Data.fSampleWeight;

                // the write routine will truncate the data at 16 characters 
                // which is one too many for the allocation if units are in MBq - which 
                // is 17
                byte Msize = Convert.ToByte(st_Data.szSampleUnits.Length);
                // The units field holds 14 bytes, so longer unit strings are cut to 14 characters
                // and shorter ones are padded with spaces. Convert.ToByte throws if the string is
                // longer than 255 characters.
                if (Msize > 14)
                {
                    szData = st_Data.szSampleUnits.Substring(0, 14);
                }
                else
                {   // needs to be padded
                    szData = st_Data.szSampleUnits.PadRight(14);
                }
                dataOutStatus = Utils.StringToByteArray(szData, ref geparam_s.units);

                head_s.anarp1 = recnum;
                INFORM_GE_PARAM.WriteGeParams(binaryWriter, geparam_s);
                recnum++;
            }
                       

            // lstrec is set to the last record actually written. Read's bIsValid compares each
            // index against it with a strict less-than.
            head_s.lstrec = Convert.ToInt16(recnum - 1);
            head_s.maxrcs = head_s.lstrec;

            //WRITE HEADER RECORD
            binaryWriter.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);
            status = INFORM_HEADER.WriteHeaderRecord(binaryWriter, head_s);

            //Close FILE 
            binaryWriter.Close();
            fileStream.Close();

            return (true);
        }

     
        /// <summary>
        /// This routine takes a 8 character array that is assumed to contains a time string as HH:MM:SS
        /// and sets the time fields of stTime; they are set to zero if the string is a bogus string
        /// </summary>
        /// <param name="time"></param>
        /// <param name="stTime"></param>
        private static void ParseTime(byte[] time, ref C_Time stTime)
        {
            // get the time
            string szTime = Utils.ByteArrayToString(time, 8);
            string szConvertedTime = szTime.Replace('\0', ' ');
            // Nulls are turned into spaces, and the string must be exactly 8 characters after
            // trimming, as in HH:MM:SS. Any other length gives a time of 00:00:00 and no error. A
            // parse failure leaves the fields that were already set and reports the error through
            // Err.
            if (szConvertedTime.Trim().Length != 8)
            {
                stTime.Hour = 0;
                stTime.Minute = 0;
                stTime.Second = 0;
                return;
            }
            string[] szTokens = szConvertedTime.Split(new Char[] { ':' });
            try
            {
                stTime.Hour = Convert.ToInt32(szTokens[0]);
                stTime.Minute = Convert.ToInt32(szTokens[1]);
                stTime.Second = Convert.ToInt32(szTokens[2]);
            }
            catch (Exception exc)
            {
                Err.HandleException("INFORM_IO ParseTime", exc);
            }
        }

        private static void ParseDate(byte[] date, ref C_Time stDate)
        {
            // our year in stored as 20 or 19 in this string, but the
            // AACTS year is 94 or 97 
            int iYear = 0;
            // The target is replaced first, so any time fields that were set earlier are cleared.
            // Callers must parse the date before the time.
            stDate = new C_Time();
            string szDate = Utils.ByteArrayToString(date, date.Length);
            int iLen = szDate.Length;
            // Fewer than 10 characters means the century flag is missing, and the date is returned
            // as zero.
            if (iLen < 10)
            {
                // if the len is less than 10 we dont have valid date
                stDate.Day = 0;
                stDate.Month = 0;
                stDate.Year = 0;
                return;
            }

            string szToken;
            int i;
            try
            {
                // DD-MMM-YY[12]
                // DD
                szToken = szDate.Substring(0, 2);
                stDate.Day = Convert.ToInt32(szToken);
                // MMM
                szToken = szDate.Substring(3, 3).ToUpper();
                // A month abbreviation that does not match any entry leaves Month at the value the
                // C_Time constructor gave it.
                for (i = 0; i < 12; i++)
                {
                    if (szToken == MonthNames.Month[i])
                    {
                        stDate.Month = i + 1;
                        break;
                    }
                }
                
                // YY
                szToken = szDate.Substring(7, 2);
                iYear = Convert.ToInt32(szToken);
            }
            catch (Exception)
            {
                // An unparseable day or two-digit year results in day 0, month 0 and year 1900.
                stDate.Day = 0;
                stDate.Month = 0;
                stDate.Year = 1900;
                return;
            }

            try
            {
                // [12]
                szToken = szDate.Substring(9, 1);
                // The character at offset 9 is the century flag written by Write: "1" means the
                // 2000s and anything else means the 1900s. For example, "05-MAR-141" gives 2014.
                if (szToken == "1")
                {
                    iYear += 2000;
                }
                else
                {
                    iYear += 1900;
                }
            }
            catch (Exception exc)
            {
                Err.HandleException("INFORM_IO ParseDate", exc);
                iYear += 1900;
            }

            stDate.Year = Convert.ToInt32(iYear);
            return;

        }


        private static bool bIsValid(int lRecnum, INFORM_HEADER header)
        {
            // Record pointers are stored 1-based and callers subtract one first, so a stored
            // pointer of 0 or 1 gives an index of -1 or 0 and is treated as absent. Record 0 is
            // the header and can never hold a data block. The upper bound is strict, so an index
            // equal to lstrec is also rejected.
            if (lRecnum > 0 && lRecnum < header.lstrec)
                return true;
            else
                return false;
        }


        /// <summary>
        /// Returns true is the integer 'year' is a leap year
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        public static bool bIsLeapYear(int year)
        {
            // Gregorian rule: a year must be divisible by 4. Century years are leap years only
            // when divisible by 400, so 2000 is a leap year and 1900 is not.
            if ((year % 4) != 0)
            {
                return false;
            }
            else if ((year % 400) == 0)
            {
                return true;
            }
            else if ((year % 100) == 0)
            {
                return false;
            }
            return true;
        }



        //Sets the st_Data time to the time given by the "newtime" structure
        public static void CopyTime(ref C_Time stData, C_Time newtime)
        {
            // C_Time is assigned as it stands, with no field-by-field copy.
            stData = newtime;
        }

        // define Environment.Newline
        static string newLine = System.Environment.NewLine;
       

    }
}
