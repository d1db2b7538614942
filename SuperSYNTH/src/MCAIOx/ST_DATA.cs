using System;

namespace MCAIOx
{
  /// <summary>
  /// One spectrum as every reader fills it and every writer reads it. The members are fields, so
  /// they can be passed by ref/out. After new ST_DATA() the arrays, strings and times exist.
  /// </summary>
  public class ST_DATA
  {
    public const int MaxChannels = 32768;
    public const int MaxPoints = 100;       // calibration points (INFORM writes 96)

    // Spectrum
    public float[] specData = new float[MaxChannels];
    public int nChannels;
    public float fLiveTime;
    public float fRealTime;
    public int lMCANum;
    public int lSegNum;
    public int lOffSet;

    // Energy calibration: E = fEZero + fEGain*Ch + fEQuad*Ch^2 (+ fECubic*Ch^3)
    public float fEZero;
    public float fEGain;
    public float fEQuad;
    public float fECubic;
    public int lEnergyUnits;                // Spectrum_IO.energyUnits
    public string szEnergyCalDesc = "";
    public C_Time stEnergyCalTime = new C_Time();

    // FWHM model (lFWtype is a Spectrum_IO.fwtype) and points
    public int lFWtype;
    public string szFwEqn = "";
    public float fFWZero;
    public float fFWSlope;
    public float fFWQuad;
    public float fFWCubic;
    public float fFWPower;
    public C_Time stShapeCalTime = new C_Time();
    public int nFWpts;
    public float[] fEnergy = new float[MaxPoints];
    public float[] fCentroid = new float[MaxPoints];
    public float[] fFWHMc = new float[MaxPoints];
    /// <summary>The same array as fFWHMc, under the name 001 code uses.</summary>
    public float[] fFWHM { get { return fFWHMc; } }

    // Efficiency pairs and curves (below and above the knee)
    public int nEffprs;
    public float[] fEffEnergy = new float[MaxPoints];
    public float[] fEfficiency = new float[MaxPoints];
    public string szEffCalDesc = "";
    public C_Time stEffCalTime = new C_Time();
    public float fEFFknee;
    public int aboveFitType;
    public int belowFitType;
    public int lEFFDegreeLow;
    public int lEFFDegreeHigh;
    public string szFffLowEqn = "";
    public string szFffHighEqn = "";
    public float fEff0Low, fEff1Low, fEff2Low, fEff3Low, fEff4Low, fEff5Low;
    public float fEff0High, fEff1High, fEff2High, fEff3High, fEff4High;
    public float fEff5High, fEff6High, fEff7High, fEff8High, fEff9High;

    // Regions of interest
    public int nRoIs;
    public int[] RoIstart = new int[MaxPoints];
    public int[] RoIend = new int[MaxPoints];

    // Sample and detector
    public string szSampleTitle = "";
    public string szSampleIdent = "";
    public string szSampleType = "";
    public string szSampleDesc1 = "";
    public string szSampleDesc2 = "";
    public string szSampleDesc3 = "";
    public string szSampleDesc4 = "";
    public string szSampleGeometry = "";
    public string szSampleUnits = "";
    public float fSampleWeight;
    public string szGeometryDesc = "";
    public string szDetectorDesc = "";
    public string szThreatDescription = "";
    public string szActivityUnits = "";

    // Times
    public C_Time stAcqStartTime = new C_Time();
    public C_Time stSampleStartTime = new C_Time();
    public C_Time stSampleStopTime = new C_Time();

    // IMS2.0 header lines
    public string IMS2MessageType = "";
    public string IMS2MessageID = "";
    public string IMS2DataType = "";
    public string IMS2SampleRefID = "";
    public string IMS2MeasurementIdentifications = "";
    public string IMS2TransmitDatetimes = "";

    // Location and analysis results
    public Location location = new Location();
    public int nAnalysisResults;
    public AnalysisResult[] stAnalysisResults = new AnalysisResult[MaxPoints];
  }
}
