using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Windows.Forms;
using System.Text;

namespace MCAIOx
{
  /// <summary>
  /// Spectrum helpers: peak search, curve fitting, peak widths and the energy calibration.
  /// </summary>
  public class  Utils
  {
    /// <summary>
    /// nStop is exclusive and clamped to the array length. Returns 0 when the range is empty or no
    /// value exceeds -1, and returns -1 when yData is null.
    /// </summary>
    public static int MaximumValueChannel(int nStart, int nStop, float[] yData)
    {
      try
      {
        nStart = Math.Max(0, nStart);
        nStop = Math.Min(nStop, yData.Length); //Note: nStop index  = yData.Length
        int nMaxChannel = 0;
        float fMaxCounts = (float)-1.0;
        for (int i = nStart; i < nStop; i++)
        {
          if (yData[i] > fMaxCounts)
          {
            fMaxCounts = yData[i];
            nMaxChannel = i;
          }
        }
        return nMaxChannel;
      }
      catch (System.Exception)
      {
        return -1;
      }
    }
    
    /// <summary>
    /// The search window is window multiples of the FWHM at that energy on each side. For example,
    /// energy 662, FWHM 1.5 and window 3 search 657.5 to 666.5, converted to channels.
    /// </summary>
    public static float MaximumValue(ST_DATA stData, float energy, float window)
    {
      double dMyFWHM = FwHm(stData, energy);
      double lowWindow = Math.Max(0, EnergyToChannel(stData, (energy - window * dMyFWHM)));
      double highWindow = Math.Min(stData.nChannels-1, EnergyToChannel(stData, (energy + window * dMyFWHM)));
      int iPosition = MaximumValueChannel((int)lowWindow, (int)highWindow, stData.specData);
      // A result of 0 (nothing found, or the peak in channel 0) and -1 (error) both return 0
      // counts.
      if (iPosition > 0){return stData.specData[iPosition];}
      else {return 0;}
    }

    public static void GaussFit(int nStart, int nEnd, float[] yData, float[] yFit, out float xZero, out float fFWHM, out float fArea, double[] abc)
    {
      QuadFit(true, nStart, nEnd, yData, yFit, out xZero, out fFWHM, out fArea, abc);
    }
    
    /// <summary>
    /// Least-squares fit of y = a + b*x + c*x^2 over the channels between the half-maximum points
    /// around the largest value. In Gaussian mode y is ln(counts), so the parabola becomes a
    /// Gaussian. abc must hold at least 3 elements and receives a, b, c.
    /// </summary>
    internal static void QuadFit(bool bGaussian, int nStart, int nEnd, float[] yData, float[] yFit, out float fCentroid, out float fFWHM, out float fArea, double[] abc)
    {
      //<<<< Note that nEnd is measured in CHANNEL Numbers >>>>
      //	XYSum = Sum( (X - XSum)(Y - YSum)); Same for other terms
      int nTerms = 0;
      int nMaximumChannel = -1;
      int nLeft = nStart;
      int nRight = nEnd;
      double xdata;
      double ydata;
      double SumXi = 0;
      double SumXi2 = 0;
      double SumXi3 = 0;
      double SumXi4 = 0;
      double SumYi = 0;
      double SumXiYi = 0;
      double SumXi2Yi = 0;
      double bdenom;
      double xmid;
      double ynew;
      double Bc, Cc, Ac, XYSum, X3XSum, X2YSum, XYXSum, TermsSum, A, B, Dc;
      double dMax = -1;
      double fallback = -1;
      // Outputs start at -1, so a range under 3 channels, or an exception that is swallowed below,
      // leaves -1 (or the values reached so far).
      fFWHM = -1;
      fCentroid = -1;
      fArea = -1;
      if ((nEnd - nStart + 1) < 3)
      {
        return;
      }
      try
      {
        for (int i = nStart; i <= nEnd; i++)
        {
          if (yData[i] > dMax)
          {
            dMax = yData[i];
            nMaximumChannel = i;
          }
        }
        nLeft = nMaximumChannel;
        // The walk stops at nStart or nEnd even if counts never fall to half the maximum, so the
        // fit can span the whole range.
        while (nLeft > nStart && yData[nLeft] > dMax / 2) { nLeft--; } //find FWHM
        nRight = nMaximumChannel;
        while (nRight < nEnd && yData[nRight] > dMax / 2) { nRight++; }
        for (int i = nLeft; i <= nRight; i++)
        {
          if (bGaussian)
          {
            if (yData[i] > 0)
            {
              ydata = Math.Log(yData[i]);
            }
            else
            {
              // The log is undefined for zero or negative counts, so such channels enter the fit
              // as 0.
              ydata = 0;
            }
          }
          else
          {
            ydata = yData[i];	//If NOT Gaussian foget the log part
          }
          xdata = Convert.ToDouble(i);
          SumXi = SumXi + xdata;
          SumXi2 = SumXi2 + xdata * xdata;
          SumXi3 = SumXi3 + Math.Pow(xdata, 3);
          SumXi4 = SumXi4 + Math.Pow(xdata, 4);
          SumYi = SumYi + ydata;
          SumXiYi = SumXiYi + xdata * ydata;
          SumXi2Yi = SumXi2Yi + xdata * xdata * ydata;
          nTerms = nTerms + 1;
        }
        // The sums hold nTerms points, which is the number of channels between nLeft and nRight,
        // not nEnd - nStart + 1.
        bdenom = Convert.ToDouble(nTerms); // needed for calc - this conversion cannot be done ant earlier else, 
                                           // since nTerms is subject to continuous change
        XYSum = bdenom * SumXiYi - SumXi * SumYi;
        X3XSum = bdenom * SumXi3 - SumXi * SumXi2;
        X2YSum = bdenom * SumXi2Yi - SumXi2 * SumYi;
        XYXSum = bdenom * SumXi4 - SumXi2 * SumXi2;
        TermsSum = bdenom * SumXi2 - SumXi * SumXi;
        A = TermsSum * XYXSum - X3XSum * X3XSum;
        abc[1] = Bc = (XYSum * XYXSum - X3XSum * X2YSum) / A;
        xmid = Bc;
        abc[2] = Cc = (TermsSum * X2YSum - XYSum * X3XSum) / A;
        Dc = Cc;
        abc[0] = Ac = (SumYi - xmid * SumXi - Dc * SumXi2) / bdenom;
        B = Ac;
        // The vertex of the parabola, -b/(2c), is the peak centroid in channels. With c = 0 this
        // becomes infinite or NaN.
        fCentroid = Convert.ToSingle(-1.0 * xmid / (2.0 * Dc));
        ynew = B + xmid * fCentroid + Dc * fCentroid * fCentroid;
        if (bGaussian)
        {
          ynew = Math.Exp(ynew);
          // The fit is evaluated over the full nStart..nEnd range, although it was computed only
          // from nLeft..nRight.
          for (int i = nStart; i <= nEnd; i++)
          {
            // i*i is int arithmetic. It stays within range for channel numbers up to
            // Maximum.Channels (32768 squared is about 1.07e9).
            yFit[i] = (Convert.ToSingle(Math.Exp(B + xmid * Convert.ToDouble(i) + Dc * Convert.ToDouble(i * i))));
          }
          fFWHM = FWxM(nLeft, nRight, yFit, 2);
          // Gaussian area is height * FWHM * sqrt(pi / (4 ln 2)), about 1.0645 * height * FWHM.
          fArea = Convert.ToSingle(ynew * 1.0645 * fFWHM);
        }
        else
        {
          fallback = -1.0 * 5.541316 / (2.0 * Dc);
          // When fallback is not positive the square root is skipped, so fFWHM stays -1.
          if (fallback > 0) fFWHM = Convert.ToSingle(Math.Sqrt(fallback));
          fArea = 0;
          for (int i = nStart; i <= nEnd; i++)
          {
            yFit[i] = Convert.ToSingle(B + xmid * Convert.ToDouble(i) + Dc * Convert.ToDouble(i * i));
            fArea = fArea + yFit[i];
          }
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Returns the FWHM in energy units. lFWtype 0 uses a sqrt(E) model in energy. Any other type
    /// uses a power model in channels, scaled by fEGain. Energies of 0 or less return 1.
    /// </summary>
    public static double FwHm(ST_DATA stData, double energy)
    {
      //  DE      FWHM(E)
      //-----  = ---------
      //2.355     E * Gain
      //by definition when channel = 0 energy = 0
      if (energy > 0)
      {
        if (stData.lFWtype == 0)
        {
          return stData.fFWZero + stData.fFWSlope * Math.Sqrt(energy) + stData.fFWQuad * energy;
        }
        else
        {//FWHM = Zero + Slope * E^p + Quad * E^2p + Cubic * E^3p
          float channel = (float)EnergyToChannel(stData, energy);
          float env = stData.fFWPower;
          float tmp = stData.fFWZero + stData.fFWSlope * (float)Math.Pow((double)channel, (double)env) + stData.fFWQuad * (float)Math.Pow((double)channel, (double)(2 * env)) + stData.fFWCubic * (float)Math.Pow((double)channel, (double)(3 * env));
          //Added fGain factor to obtain FWHM in e space
          return tmp * stData.fEGain;
        }
      }
      else
      {
        return 1.0;
      }
    }

    /// <summary>
    /// Clamps a non-positive width to 1 so callers always get a usable width.
    /// </summary>
    private static float Efwhm(ST_DATA stData, int iChan)
    {
      double dEnergy = ChannelToEnergy(stData, iChan);
      double dFWHM = FwHm(stData, dEnergy);

      if (dFWHM <= 0)
      {
        return (float)1.0;
      }
      else
      {
        return Convert.ToSingle(dFWHM);
      }
    }

    /// <summary>
    /// Converts the energy width to channels using only the linear gain. fEGain of 0 gives
    /// infinity.
    /// </summary>
    internal static float Cfwhm(ST_DATA stData, int iChan)
    {
      return (Efwhm(stData, iChan) / stData.fEGain);
    }

    /// <summary>
    /// Width of the peak at 1/nX of its maximum (nX = 2 gives the FWHM), with linear interpolation
    /// at both edges. Example: max 100 and nX 2 give a level of 50. A left point of 40 next to 80
    /// gives slope 40 and a shift of (50-40)/40 = 0.25 channel.
    /// </summary>
    internal static float FWxM(int nStart, int nEnd, float[] yData, int nX)
    {
      int nChannel, nLeft, nRight;
      float fLeftShift = 0;
      float fRightShift = 0;
      //nX is the fraction of max heigth to calculate width for
      float fMax;
      float fSlope;

      // A -1 result from MaximumValueChannel (null data) makes the next index throw.
      nChannel = MaximumValueChannel(nStart, nEnd, yData);
      nLeft = nRight = nChannel; // start at max channel

      fMax = (float)yData[nChannel] / (float)nX;
      //Scan left to find max returning to the pont just below fMax
      while (yData[nLeft] > fMax && nLeft > nStart && yData[nLeft] > yData[nLeft - 1]) nLeft--;
      //Scan right to find max decreasing to the point just below fMax
      while (yData[nRight] > fMax && nRight < nEnd && yData[nRight] > yData[nRight + 1]) nRight++;

      // When the edge point is still above the level, no shift is applied and the width ends on
      // that channel.
      if (yData[nLeft] < fMax)
      { //reset nLeft so that it interpolates between the two points
        fSlope = (float)(yData[nLeft + 1] - yData[nLeft]);
        fLeftShift = (fMax - (float)yData[nLeft]) / fSlope;
      }
      if (yData[nRight] < fMax)
      { //reset nRight so that it interpolates between the two points
        fSlope = (float)(yData[nRight - 1] - yData[nRight]);
        fRightShift = (fMax - (float)yData[nRight]) / fSlope;
      }
      return (nRight - fRightShift - (nLeft + fLeftShift));
    }

    public static float ChannelToEnergy(ST_DATA stData, float channel)
    {
      return (stData.fEZero + stData.fEGain * channel + stData.fEQuad * channel * channel);
    }

    /// <summary>
    /// Inverts E = zero + gain*ch + quad*ch^2. It prefers the root inside 0..nChannels-1. If both
    /// roots are inside, it takes the one nearer the linear estimate. Otherwise it falls back to
    /// the linear estimate.
    /// </summary>
    public static double EnergyToChannel(ST_DATA stData, double energy)
    {
      //	Energy = Gain0 + Gain1(Channel)	+ Gain2(Channel^2)
      //	remember that MED1 Eres = Gain0 + Gain1 			+ Gain 4 for Pulser E = Gain0 + Gain1 + Gain4  
      //	Gain2 Quad comes from "true" Peak widths
      //	Gain4 is Peak from Pulser
      //	Channel = -(-Gain1 + sqrt( power(Gain1,2) - 4. * Gain2 * (Gain0 - Energy)))/(2. *  Gain2);
      int nChannels = stData.nChannels;
      double fZero = stData.fEZero;
      double fGain = stData.fEGain;
      double fQuad = stData.fEQuad;
      double fChannel = 0.0;
      // The linear result passes through float before being returned as double, so it keeps only
      // float precision.
      if (fQuad == 0)
      {
        return (float)((energy - fZero) / fGain);
      }
      else
      {
        // A negative discriminant makes both roots NaN. Every comparison with NaN is false, so
        // this case reaches the final linear branch.
        double tSqrt = Math.Sqrt(Math.Pow(fGain, 2) -  4.0 * fQuad * (fZero - energy));
        double p = ((-1.0 * fGain + tSqrt)/(2.0*fQuad));
        double n = ((-1.0 * fGain - tSqrt)/(2.0*fQuad));
        if (p >= 0.0 && p < nChannels  && ((n < 0.0) || (n >= nChannels)))
        {
          fChannel = p;
        }
        else if (n >= 0.0 && n < nChannels && ((p < 0.0) || (p >= nChannels)))
        {
          fChannel = n;
        }
        else if (p >= 0.0 && p < nChannels && (n >= 0.0 && n < nChannels))
        {
          // both p and n are within channel range; choose one +CAL
          double MedChannel = (energy - fZero) / fGain; // med1 answer
          // fSquish is the distance linearly calculated from Med1
          // answer to the quadratic shifted answer
          double fp = Math.Abs(MedChannel - p);
          double fn = Math.Abs(MedChannel - n);
          if (fp < fn)
          {
            fChannel = p;
          }
          else
          {
            fChannel = n;
          }
        }
        else
        {
          // A gain of 0 or less returns channel 1 instead of dividing by it.
          if (fGain > 0)
          {
            fChannel = (energy - fZero) / fGain;
          }
          else
          {
            return 1.0; //for getEnergies; avoids division by zero later on, specialData.fGain was zero for school data
          }
        }
        return fChannel;
      }
    }

    /// <summary>
    /// Copies at most byteArray.Length ASCII bytes with no terminator. Bytes past the string keep
    /// their old contents, and non-ASCII characters become '?'. A copied length over 255 makes
    /// Convert.ToByte throw, which returns 0.
    /// </summary>
    public static byte StringToByteArray(string inpString, ref byte[] byteArray)
    {
      // copies string ptsName to byte array bptsName, not null terminated
      try
      {
        int MaxBytes = Math.Min(inpString.Length, byteArray.Length);
        int nWrittenBytes = Encoding.ASCII.GetBytes(inpString, 0, MaxBytes, byteArray, 0);
        return Convert.ToByte(MaxBytes); //not used
      }
      catch (Exception e)
      {
        Err.HandleException("Utils.StringToByteArray", e);
        return 0;
      }
    } // StringToByteArray

    /// <summary>
    /// Decodes the first nBytes as ASCII. Trailing zero bytes inside nBytes stay in the string as
    /// '\0' characters.
    /// </summary>
    public static string ByteArrayToString(byte[] byteArray, int nBytes)
    {
      // copies byterray to string 
      try
      {
        return Encoding.ASCII.GetString(byteArray, 0, nBytes);

      }
      catch (ArgumentNullException)
      {
        Console.WriteLine("Binary data array is null.");
        return "";
      }
      catch (Exception e)
      {
        Err.HandleException("Utils.ByteArrayToString", e);
        return "";
      }
    } //ByteArrayToString

    /// <summary>
    /// Packed BCD: high nibble is tens, low nibble is units, so 0x59 becomes 59. Nibbles above 9
    /// are not rejected.
    /// </summary>
    public static short BCDtoBin(byte bArg)
    {
      return (short)(((bArg & 0x0F)) + (((bArg & 0xF0) / 0x10) * 10));
    } // BCDtoBin
  } // class Utils

  /// <summary>
  /// Detector record of 128 bytes: 2+2+8+2+40+2+2+42+2+26. Read and write order must match.
  /// </summary>
  internal class INFORM_DET
  {
    public byte[] res1;
    public Int16 desptr;
    public byte[] res2;
    public Int16 maxever;
    public Int16 maxrec;
    public byte[] res3;
    public Int16 detid;
    public byte[] res4;
    /// <summary>
    /// one and sixteen are written first in the record. New records carry these defaults unless
    /// changed.
    /// </summary>
    public Int16 one = 1;
    public Int16 sixteen = 16;

		/// <summary>
		/// The reserved arrays are sized to the record layout. Changing a length changes the record
		/// size.
		/// </summary>
		public INFORM_DET()
		{
      res1 = new byte[8];

			res2 = new byte[40];

			res3 = new byte[42];

			res4 = new byte[26];

    } // constructor()

    public static bool ReadDetRecord(BinaryReader br, ref INFORM_DET det)
    {
      try
      {
        det.one = br.ReadInt16();
        det.sixteen = br.ReadInt16();
        det.res1 = br.ReadBytes(8);
        det.desptr = br.ReadInt16();
        det.res2 = br.ReadBytes(40);
        det.maxever = br.ReadInt16();
        det.maxrec = br.ReadInt16();
        det.res3 = br.ReadBytes(42);
        det.detid = br.ReadInt16();
        det.res4 = br.ReadBytes(26);
      }
      catch (System.Exception e)
      {
        Err.HandleException("INFORM_DET ReadDetRecord", e);
        return false;
      }
      return true;
    } // ReadDetRecord()

    public static bool WriteDetRecord(BinaryWriter bw, INFORM_DET det)
    {
      try
      {
        // the following writes are in the order they must be written  
        bw.Write(det.one);
        bw.Write(det.sixteen);
        bw.Write(det.res1);
        bw.Write(det.desptr);
        bw.Write(det.res2);
        bw.Write(det.maxever);
        bw.Write(det.maxrec);
        bw.Write(det.res3);
        bw.Write(det.detid);
        bw.Write(det.res4);
      }
      catch (System.Exception e)
      {
        Err.HandleException("INFORM_DET WriteDetRecord", e);
        return false;
      }
      return true;
    } // WriteDetRecord()

  } // class INFORM_DET

  /// <summary>
  /// Windows32 wrappers for .dll procedures
  /// </summary>
  internal class Win32
  {
    // A few additional VB-specific wrappers
    [DllImport("G2K_VB.dll")]
    public static extern Int16 bG2KEnv();

    [DllImport("SadVB.dll")]
    public static extern Int16 VBSadCreateDSC2(Int32 stConfig,
                                                 ref Int32 hDSC,
                                                 Int16 fAdv,
                                                 Int32 hWin);
    [DllImport("SadVB.dll")]
    public static extern Int16 VBfUtlStrToCAM(Byte[] szDate, Byte[] szTime, out Double dCAMTime,
                                                Byte[] szFmt);
    [DllImport("SadVB.dll")]
    public static extern Int16 VBfUtlCAMToStr(Double dCAMTime, Byte[] szDate, Byte[] szTime);

    // SAD wrappers

    [DllImport("Sad.dll")]
    public static extern Int16 SadGetStatus(Int32 hDSC, out UInt32 pulRC, out Int16 psCli, out UInt16 pusAct);

    [DllImport("Sad.dll")]
    public static extern Int16 SadOpenDataSource(Int32 hDSC, IntPtr pszName, UInt16 usType,
                                                 Int16 fsAccess, Int16 fVerify, IntPtr pszShellID);

    [DllImport("Sad.dll")]
    public static extern Int16 SadCreateFile(Int32 hDSC, IntPtr szFile, UInt16 fEvenIf, UInt16 usFTy, UInt16 usApp, UInt16 usChans);

    [DllImport("Sad.dll")]
    public static extern Int16 SadFlush(Int32 hDSC);

    [DllImport("Sad.dll")]
    public static extern Int16 SadCloseDataSource(Int32 hDSC);

    [DllImport("Sad.dll")]
    public static extern Int16 SadDeleteDSC(Int32 hDSC);

    // Spectrum access

    [DllImport("Sad.dll", EntryPoint = "SadGetSpectrum")]
    public static extern Int16 SadGetIntegerSpectrum(Int32 hDSC,     /* I SAD handle */
                                UInt16 usStart,  /* I first spectrum byte */
                                UInt16 usCount,  /* I count of spectrum bytes */
                                Int16 bFloat,    /* I if data is floats */
                                Int32[] pvData);    /* O place to put bytes */

    [DllImport("Sad.dll", EntryPoint = "SadGetSpectrum")]
    public static extern Int16 SadGetRealSpectrum(Int32 hDSC,      /* I SAD handle */
                                UInt16 usStart,  /* I first spectrum byte */
                                UInt16 usCount,  /* I count of spectrum bytes */
                                Int16 bFloat,    /* I if data is floats */
                                Single[] pvData);    /* O place to put bytes */

    [DllImport("Sad.dll")]
    public static extern Int16 SadPutSpectrum(Int32 hDSC,     /* I SAD handle */
                                UInt16 usStart,  /* I first spectrum byte */
                                UInt16 usCount,  /* I count of spectrum bytes */
                                Int32[] pvData);    /* I data to put */

    // Parameter access

    [DllImport("Sad.dll", EntryPoint = "SadGetParam")]
    public static extern Int16 SadGetParamInt32(Int32 hDSC,   /* I */
                              UInt32 ulParam,   /* I */
                              UInt16 usRecord,  /* I */
                              UInt16 usEntry,   /* I */
                              out Int32 pvData, /* O */
                              UInt16 usExpect); /* I */

    [DllImport("Sad.dll", EntryPoint = "SadGetParam")]
    public static extern Int16 SadGetParamSingle(Int32 hDSC,   /* I SAD handle */
                               UInt32 ulParam,   /* I parameter id */
                               UInt16 usRecord,  /* I which record */
                               UInt16 usEntry,   /* I which entry */
                               out Single pvData, /* O place to write data */
                               UInt16 usExpect); /* I expected entry size */

    [DllImport("Sad.dll", EntryPoint = "SadGetParam")]
    public static extern Int16 SadGetParamDouble(Int32 hDSC,   /* I SAD handle */
                               UInt32 ulParam,   /* I parameter id */
                               UInt16 usRecord,  /* I which record */
                               UInt16 usEntry,   /* I which entry */
                               out Double pvData, /* O place to write data */
                               UInt16 usExpect); /* I expected entry size */

    [DllImport("Sad.dll", EntryPoint = "SadGetParam")]
    public static extern Int16 SadGetParamString(Int32 hDSC,     /* I SAD handle */
                               UInt32 ulParam,     /* I param id */
                               UInt16 usRecord,    /* I which record */
                               UInt16 usEntry,     /* I which entry */
                               IntPtr pvData,      /* O place to write data */
                               UInt16 usExpect);   /* I expected size or zero */

    [DllImport("Sad.dll", EntryPoint = "SadGetParam")]
    public static extern Int16 SadGetParamBytes(Int32 hDSC,     /* I SAD handle */
                              UInt32 ulParam,     /* I param id */
                              UInt16 usRecord,    /* I which record */
                              UInt16 usEntry,     /* I which entry */
                              Byte[] pvData,      /* O place to write data */
                              UInt16 usExpect);   /* I expected size or zero */

    [DllImport("Sad.dll", EntryPoint = "SadPutParam")]
    public static extern Int16 SadPutParamInt32(Int32 hDSC,  /* I SAD handle */
                              UInt32 ulParam,  /* I parameter id */
                              UInt16 usRecord, /* I which record */
                              UInt16 usEntry,  /* I which entry */
                              ref Int32 pvData,/* I data to write */
                              UInt16 usSize);  /* I entry size */

    [DllImport("Sad.dll", EntryPoint = "SadPutParam")]
    public static extern Int16 SadPutParamSingle(Int32 hDSC,  /* I SAD handle */
                               UInt32 ulParam,  /* I parameter id */
                               UInt16 usRecord, /* I which record */
                               UInt16 usEntry,  /* I which entry */
                               ref Single pvData,/* I data to write */
                               UInt16 usSize);  /* I entry size */

    [DllImport("Sad.dll", EntryPoint = "SadPutParam")]
    public static extern Int16 SadPutParamDouble(Int32 hDSC,  /* I SAD handle */
                               UInt32 ulParam,  /* I parameter id */
                               UInt16 usRecord, /* I which record */
                               UInt16 usEntry,  /* I which entry */
                               ref Double pvData,/* I data to write */
                               UInt16 usSize);  /* I entry size */

    [DllImport("Sad.dll", EntryPoint = "SadPutParam")]
    public static extern Int16 SadPutParamString(Int32 hDSC,    /* I SAD handle */
                               UInt32 ulParam,    /* I parameter id */
                               UInt16 usRecord,   /* I which record */
                               UInt16 usEntry,    /* I which entry */
                               IntPtr pvData,    /* I data to write */
                               UInt16 usSize); /* I entry size or zero */

    [DllImport("Sad.dll", EntryPoint = "SadPutParam")]
    public static extern Int16 SadPutParamBytes(Int32 hDSC,    /* I SAD handle */
                              UInt32 ulParam,    /* I parameter id */
                              UInt16 usRecord,   /* I which record */
                              UInt16 usEntry,    /* I which entry */
                              Byte[] pvData,    /* I data to write */
                              UInt16 usSize); /* I entry size or zero */

    // Structure access

    [DllImport("Sad.dll")]
    public static extern Int16 SadGetStruct(Int32 hDSC,     /* I SAD structure handle */
                          UInt16 usWhich, /* I structure kind */
                          UInt16 usRecord,/* I which record */
                          UInt16 usEntry, /* I which entry */
                          Single[] pvData,   /* O structure data */
                          UInt16 usSize); /* I structure size */

    [DllImport("Sad.dll")]
    public static extern Int16 SadPutStruct(Int32 hDSC,   /* I SAD structure handle */
                          UInt16 usWhich, /* I structure kind */
                          UInt16 usRecord,/* I which record */
                          UInt16 usEntry, /* I which entry */
                          Single[] pvData,  /* I structure data */
                          UInt16 usSize); /* I structure size */

    [DllImport("Sad.dll")]
    public static extern Int16 SadClassCount(Int32 hDSC,       /* I SAD handle */
                              UInt16 usClass,   /* I param class */
                              out UInt16 pusCount);  /* O entry count */

    [DllImport("Sad.dll")]
    public static extern Int16 SadEntryCount(Int32 hDSC,       /* I SAD handle */
                              UInt32 ulParam,   /* I parameter id */
                              UInt16 usRecord,  /* I which record */
                              out UInt16 pusCount);  /* O entry count */

  } // Win32

  /// <summary>
  /// Reads or writes whole arrays of fixed-size values. The array length decides how much is read,
  /// and a short stream throws EndOfStreamException.
  /// </summary>
  class INFORM_DATA
  {

    /*
     *   read/write information files > gain, id einfo,mcainfo,peakinfo2,salvage ...>verification
     *
     */

    private INFORM_DATA()
    {
    }

    public static void Read_Int(BinaryReader br, Int32[] Idata)
    {
      for (int i = 0; i < Idata.Length; i++)
        Idata[i] = br.ReadInt32();
    } // Read_Int()

    public static void Write_Int(BinaryWriter bw, Int32[] Idata)
    {
      for (int i = 0; i < Idata.Length; i++)
        bw.Write(Idata[i]);
    } // Write_Int()

    public static void Read_Float(BinaryReader br, float[] Fdata)
    {
      for (int i = 0; i < Fdata.Length; i++)
        Fdata[i] = br.ReadSingle();
    } // Read_Float()

    public static void Write_Float(BinaryWriter bw, float[] Fdata)
    {
      for (int i = 0; i < Fdata.Length; i++)
        bw.Write(Fdata[i]);
    } // Write_Float()

    public static void Read_Byte(BinaryReader br, Byte[] Bdata)
    {
      for (int i = 0; i < Bdata.Length; i++)
        Bdata[i] = br.ReadByte();
    } // Read_Byte()

    public static void Write_Byte(BinaryWriter bw, byte[] Bdata)
    {
      for (int i = 0; i < Bdata.Length; i++)
        bw.Write(Bdata[i]);
    } // Write_Byte()

  } // class INFORM_DATA

  public class Err
  {
    private static string newLine = Environment.NewLine;

    private Err()
    {
    }

    /// <summary>
    /// Shows a modal message box and blocks until it is closed. The caption shows major.minor and
    /// the revision number.
    /// </summary>
    public static void HandleException(string Module, Exception e)
    {
      string sMessage = "Exception " + e.Message + newLine + newLine +
                        "Module: " + Module + newLine +
                        "Method: " + e.TargetSite.Name + newLine +
                        "StackTrace: " + e.StackTrace + newLine + newLine;
      Version version = Assembly.GetExecutingAssembly().GetName().Version;
      string sCaption = "Unexpected Exception! Version: " + version.Major + "." + version.Minor + "." +
                        string.Format("{0:####}", version.Revision);
      MessageBox.Show(sMessage, sCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
    } // HandleException()

  } // class Err
} // Namespace MCAIOx

namespace CAM_TORNEVAN.Properties
{
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
  internal class Resources
  {
    private static global::System.Resources.ResourceManager resourceMan;
    private static global::System.Globalization.CultureInfo resourceCulture;
    internal Resources()
    {
    }
    
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Resources.ResourceManager ResourceManager
    {
      get {
          // The ResourceManager is created on first access and reused afterwards.
          if (object.ReferenceEquals(resourceMan, null))
          {
            global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CAM_TORNEVAN.Properties.Resources", typeof(Resources).Assembly);
            resourceMan = temp;
          }

        return resourceMan;
      }
    }
    
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Globalization.CultureInfo Culture
    {
      get {
        return resourceCulture;
      }
      set {
        resourceCulture = value;
      }
    }
  }
}

namespace MCAIOx
{
  public class Maximum
  {
    /// <summary>
    /// Upper limit on spectrum channels. It also keeps the i*i products in QuadFit within int
    /// range.
    /// </summary>
    public const int Channels = 32768;
    
  } // class Maximum
  


} // MCAIOx
// end of file
