using MCAIOx;
using System;
using System.Drawing;
using System.IO;
using System.Text;

namespace SuperSYNTH
{
    public class CAbsorber
    {
        private int m_nAbsorberNumber;
        private string m_szAbsorberGeometry;  //DISK, SPHERE or SHELL
        private float m_fAbsorberDistance;
        private float m_fAbsorberOffset;	    //Offset from center of detector...could be used to simulate offset in well shield
        private float m_fAbsorberRadius;
        private float m_fAbsorberThickness;
        private CMaterial m_oAbsorberMaterial;
        private System.Drawing.Color m_lAbsorberColor;
        private string m_szCellCardString;
        private string m_szSurfaceCardString;
        private string m_szWarningString;
        private string m_szExclusionString;
        private bool m_bDiskFlip;
        private string CRLF;

        //Default Constructor
        public CAbsorber()
        {
            m_szAbsorberGeometry        = "DISK";
            m_fAbsorberDistance         = 24;
            m_fAbsorberOffset = 0;
            m_fAbsorberRadius           = 1;
            m_fAbsorberThickness        = 1;
            m_oAbsorberMaterial         = new CMaterial();
            m_szCellCardString          = string.Empty;
            m_szSurfaceCardString       = string.Empty;
            m_szWarningString           = string.Empty;
            m_szExclusionString         = string.Empty;
            m_bDiskFlip = false;
            m_nAbsorberNumber = 0;
            CRLF = System.Environment.NewLine;

        }
        public Color Get_AbsorberColor()
        {
            return m_lAbsorberColor;
        }

        public void Set_AbsorberColor(Color Value)
        {
            m_lAbsorberColor = Value;
        }

        //Model
        public float Get_MaxXY()
        {
            // These bounds pad each extent by 1 unit. A shell is bounded by its outer radius
            // around the centre at the distance, and a disk spans only its thickness above the
            // distance.
            if (m_szAbsorberGeometry.ToUpper() == "DISK")
                return m_fAbsorberRadius + m_fAbsorberOffset + 1.0F;
            else
                return m_fAbsorberRadius + m_fAbsorberThickness + m_fAbsorberOffset + 1.0F;
        }

        public float Get_MaxZ()
        {
            if (m_szAbsorberGeometry.ToUpper() == "DISK")
                return m_fAbsorberDistance + m_fAbsorberThickness + 1.0F;
            else
                return m_fAbsorberDistance + m_fAbsorberRadius + m_fAbsorberThickness + 1.0F;
        }
        public float Get_MinZ()
        {
            if (m_szAbsorberGeometry.ToUpper() == "DISK")
                return m_fAbsorberDistance - 1.0F;
            else
                return m_fAbsorberDistance - m_fAbsorberRadius - m_fAbsorberThickness - 1.0F;
        }

        //Absorber Geometry   
        public string Get_AbsorberGeometry()
        {
            return m_szAbsorberGeometry;
        }

        /// <summary>
        /// Any geometry other than DISK, SPHERE or SHELL falls back to DISK silently. The match
        /// ignores case, and the value is stored in upper case.
        /// </summary>
        public void Set_AbsorberGeometry(string arg)
        {
            string argType = arg.ToUpper();

            if (argType == "DISK" || argType == "SPHERE" || argType == "SHELL")
                m_szAbsorberGeometry = argType;
            else
                m_szAbsorberGeometry = "DISK";
        }

        //Absorber Number...determines the cell and surface numbers,
        // increasing by 10 for each added absorber
        //
        //   Cell number      Surface numbers
        //		700				700, 701, 702
        //		710				710, 711, 712
        //		720				720, 721, 722
        //		etc.
        //

        public int Get_number()
        {
            return m_nAbsorberNumber;
        }

        public void Set_number(int Value)
        {
            if (Value >= 0)
            {
                m_nAbsorberNumber = Value;
                int numberStart = 700 + (Value * 10);

                m_oAbsorberMaterial.Set_number(numberStart);
                // The exclusion string is the complement of the cell region. The geometry must be
                // set before the number, because the form of the string depends on the geometry
                // and is built only here.
                if (m_szAbsorberGeometry == "DISK")
                    m_szExclusionString = "(" + numberStart.ToString() + ": -" + (numberStart + 1).ToString()
                                            + ": " + (numberStart + 2).ToString() + ")";
                else
                    m_szExclusionString = "(-" + numberStart.ToString() + ": " + (numberStart + 1).ToString() + ")";


            }
            else
            {
                // A negative number falls back to absorber 0, with surfaces 700 to 702, and adds a
                // warning.
                m_nAbsorberNumber = 0;
                m_oAbsorberMaterial.Set_number(700);

                if (m_szAbsorberGeometry == "DISK")
                    m_szExclusionString = "(700: -701: 702)";
                else
                    m_szExclusionString = "(-700: 701)";

                m_szWarningString += "Absorber-W- Invalid Absorber Number... set to 0" + CRLF;

            }
        }

        //Absorber Distance - measured from the top of the detector to the bottom of the absorber
        //Well counter absorber distances are modeled from the top of the shield to the bottom of the absorber so normally the 
        // distance would be zero...in this case set the offset seperately.
        public float Get_Distance()
        {
            return m_fAbsorberDistance;
        }

        public void Set_Distance(float Value)
        {
            // A non-positive distance is accepted only when the offset is zero, and even then the
            // value is still stored along with a warning. When an offset is set, any distance is
            // accepted, which allows the zero distance used for well counters. Set the offset
            // before the distance.
            if (m_fAbsorberOffset == 0)
            {
                if (Value > 0)
                    m_fAbsorberDistance = Value;
                else
                {
                    m_fAbsorberDistance = Value;
                    m_szWarningString = m_szWarningString + "Absorber-W- Invalid Absorber distance...Absorber not added" + CRLF;
                }
            }
            else
                m_fAbsorberDistance = Value;
        }

        //Absorber Offset          
        public float Get_Offset()
        {
            return m_fAbsorberOffset;
        }

        public void Set_Offset(float Value)
        {
            // Setting a zero offset adds a warning even though zero is the default.
            if (Value != 0)
                m_fAbsorberOffset = Value;
            else
            {
                m_fAbsorberOffset = 0;
                m_szWarningString = m_szWarningString + "Absorber-W- Invalid Absorber distance...Absorber not added" + CRLF;
            }

        }

        //Disk Flip
        public bool Get_DiskFlip()
        {
            return m_bDiskFlip;
        }

        public void Set_DiskFlip(bool Value)
        {
            m_bDiskFlip = Value;
        }

        //Diameter
        public float Get_Diameter()
        {
            return m_fAbsorberRadius * 2;
        }

        public void Set_Diameter(float Value)
        {
            if(Value>0)
                m_fAbsorberRadius = Value/2;
            else
            {
                m_fAbsorberRadius = 0.5F;
                m_szWarningString = m_szWarningString + "Absorber-W- Invalid Absorber Diameter... set to 1" + CRLF;
            }
        }

        //Thickness
        public float Get_Thickness()
        {
            return m_fAbsorberThickness;
        }

        public void Set_Thickness(float Value)
        {
            // A thickness of zero is accepted.
            if(Value>=0)
                m_fAbsorberThickness = Value;
            else
            {
                m_fAbsorberThickness = 1;
                m_szWarningString = m_szWarningString + "Absorber-W- Invalid Absorber Thickness... set to 1" + CRLF;
            }
        }

        public float Get_Density()
        {
            return m_oAbsorberMaterial.Get_Density();
        }

        public void Set_Density(float Value)
        {
            if (Value > 0)
                m_oAbsorberMaterial.Set_Density(Value);
            else
            {
                m_oAbsorberMaterial.Set_Density(1);
                m_szWarningString = m_szWarningString + "Absorber-W- Invalid Absorber Density... set to 1" + CRLF;
            }
        }

        public string Get_MaterialName()
        {
            return m_oAbsorberMaterial.Get_Name();
        }
        public void Set_MaterialName(string Value)
        {
            m_oAbsorberMaterial.Set_Name(Value);
        }

        public string Get_ExclusionString()
        {
            return m_szExclusionString;
        }

        public string Get_Material_List()
        {
            return m_oAbsorberMaterial.Get_MaterialString();
        }

        /// <summary>
        /// The cards are rebuilt on every call, so changes made through the setters are reflected.
        /// </summary>
        public string Get_CellDefinitionCards()
        {
            GenerateCellDefinitionCards();
            return m_szCellCardString;
        }

        private void GenerateCellDefinitionCards()
        {
            StringBuilder cellString = new StringBuilder();

            // Cell and surface numbers follow the 700 + 10*n scheme. Absorber 2, for example, uses
            // cell 720 and surfaces 720, 721 and 722.
            int numberStart = 700 + (m_nAbsorberNumber * 10);

            // SPHERE and SHELL both take the shell path. The density is written negated on the
            // card.
            if (m_szAbsorberGeometry == "DISK")
            {
                cellString.Append("  " + numberStart.ToString() + "   " + numberStart.ToString() + "  -" + m_oAbsorberMaterial.Get_Density().ToString()
                        + "  (-" + numberStart.ToString() + " " + (numberStart + 1).ToString() + " -" + (numberStart + 2).ToString() + " )"
                        + "            imp:p 1 $ " + m_oAbsorberMaterial.Get_Name()+ " disk" + CRLF);
            }
            else //shell
            {									
                cellString.Append("  " + numberStart.ToString() + "   " + numberStart.ToString() + "  -" + m_oAbsorberMaterial.Get_Density().ToString()
                        + "  (" + numberStart.ToString() + " -" + (numberStart + 1).ToString() 
                        + " )            imp:p 1 $ " + m_oAbsorberMaterial.Get_Name() + " shell" +  CRLF);
            }
            

            m_szCellCardString = cellString.ToString() + "c" + CRLF;
        }

        public string Get_SurfaceDefinitionCards()
        {
            GenerateSurfaceDefinitionCards();
            return m_szSurfaceCardString;
        }

        private void GenerateSurfaceDefinitionCards()
        {
            StringBuilder surfaceString = new StringBuilder();

            int numberStart = 700 + (m_nAbsorberNumber * 10);

            // A disk is the inside of a cylinder between two planes. The shell is the space
            // between two concentric spheres at (offset, 0, distance).
            if (m_szAbsorberGeometry == "DISK")
            {
                //disk defined by a cylinder and two planes
                if (m_bDiskFlip == true)
                {
                    surfaceString.Append("c Disk (Edge View) " +  CRLF);
                    surfaceString.Append("c" + CRLF);

                    surfaceString.Append("  " + numberStart.ToString() + "  3  c/x   0.0  " + (m_fAbsorberDistance + m_fAbsorberRadius).ToString() + "    " + m_fAbsorberRadius.ToString() + "  $ Disk y, z, radius" + CRLF);
                    surfaceString.Append("  " + (numberStart + 1).ToString() + "  3  px   " + m_fAbsorberOffset.ToString() + "  $ Disk left" + CRLF);
                    surfaceString.Append("  " + (numberStart + 2).ToString() + "  3  px   " + (m_fAbsorberOffset + m_fAbsorberThickness).ToString() + "  $ Disk right " + CRLF);
                }
                else
                {
                    surfaceString.Append("c Disk " + CRLF);
                    surfaceString.Append("c" + CRLF);

                    surfaceString.Append("  " + numberStart.ToString() + "  3  c/z  " + m_fAbsorberOffset.ToString() + "  0.0  " + m_fAbsorberRadius.ToString() + "  $ Disk x, y, radius" + CRLF);
                    surfaceString.Append("  " + (numberStart + 1).ToString() + "  3  pz   " + m_fAbsorberDistance.ToString() + "  $ Disk bottom" + CRLF);
                    surfaceString.Append("  " + (numberStart + 2).ToString() + "  3  pz   " + (m_fAbsorberDistance + m_fAbsorberThickness).ToString() + "  $ Disk top " + CRLF);
                }
            }
            else //shell
            {   
                surfaceString.Append("c Shell " + CRLF);	
                surfaceString.Append("c" + CRLF);

                //Inner and outer spheres
                surfaceString.Append("  " + numberStart.ToString() + "  3  s    " + m_fAbsorberOffset.ToString() + "  0.0  " + m_fAbsorberDistance.ToString() + "    " + m_fAbsorberRadius.ToString() + "  $ Shell x, y, z, inner radius" + CRLF);
                surfaceString.Append("  " + (numberStart + 1).ToString() + "  3  s    " + m_fAbsorberOffset.ToString() + "  0.0  " + m_fAbsorberDistance.ToString() + "    " + (m_fAbsorberRadius + m_fAbsorberThickness).ToString() + "  $ Shell x, y, z, outer radius " + CRLF);

            }

            m_szSurfaceCardString = surfaceString.ToString() + "c" + CRLF;
        }

        //WARNING.   For this to work the absorber number must have previously been set
        public void AddElement(string elementString)
        {
            string[] sArray;
            // Splits on whitespace. The line needs at least five fields: Z, A, fraction and two
            // comment words. Parse errors are not caught here.
            sArray = elementString.Split(new Char [0], StringSplitOptions.RemoveEmptyEntries);

            AddElement(int.Parse(sArray[0]), int.Parse(sArray[1]), "", float.Parse(sArray[2]), sArray[3] + " " + sArray[4]);
        }

        public void AddElement(int Z, int A, string lib, float fN, string comment)
        {
            // Elements with Z outside 1..124 or a zero fraction are dropped, and a warning is
            // added instead.
            if (Z > 0 && Z < 125 && fN != 0)
                m_oAbsorberMaterial.AddElement(Z, A, lib, fN, comment);
            else
                m_szWarningString = m_szWarningString + "Absorber-W- Invalid Absorber material... not added" + CRLF;
        }
        public CMaterial Get_Material()
        {
            return m_oAbsorberMaterial;
        }
    }
}
namespace MCAIOx
{
    public class NonLinearity
    {
        /// <summary>
        /// Names containing "GE-" are treated as linear. Every other detector type, not only NaI,
        /// gets the NaI correction.
        /// </summary>
        public static double PulseHeightRatio(double gammaEnergy, string detectorType)
        {
            if (detectorType.ToUpper().Contains("GE-"))
            {
                return 1.0;
            }
            else if (detectorType.ToUpper().Contains("NAI"))
            {
                return NaIPulseHeightRatio(gammaEnergy);
            }
            else
            {
                return NaIPulseHeightRatio(gammaEnergy);
            }
        }

        /// <summary>
        /// The ratio is 1.0 at or below 1 keV. Above that it is a log-normal bump centred at 10
        /// keV, with a narrower width below 10 keV than above. At 10 keV the ratio is 0.9414 +
        /// 0.2788 = 1.2202. Both branches meet there, so the curve is continuous.
        /// </summary>
        public static double NaIPulseHeightRatio(double gammaEnergy)
        {
            double ratio = 1.0;

            if (gammaEnergy > 10)
            {
                ratio = 0.9414 + 0.2788 * Math.Exp(-1 * Math.Pow(Math.Log(gammaEnergy / 10), 2) / 10.61);
            }
            else if (gammaEnergy > 1)
            {
                ratio = 0.9414 + 0.2788 * Math.Exp(-1 * Math.Pow(Math.Log(gammaEnergy / 10), 2) / 5.1946);
            }
            return ratio;
        }
    }
    internal static class SPE_IO
    {
        static string newLine = Environment.NewLine;
        //-------------------------------------------------------
        internal static bool Read(string fileName, Spectrum_IO.SpectrumType spectrumType, out string message)
        {
            int idx = 0;

            try
            {
                if (spectrumType == Spectrum_IO.SpectrumType.spectrum)
                {
                    Spectrum_IO.nPrimarySpectra = 1;
                    // Allocates the primary slot plus two extra slots. Background and reference
                    // spectra are read into the extra slots through their indices, and this
                    // allocation happens only when a primary spectrum is loaded.
                    Spectrum_IO.st_DataArray = new ST_DATA[Spectrum_IO.nPrimarySpectra + 2];
                    for (int i = 0; i < Spectrum_IO.nPrimarySpectra + 2; i++)
                        Spectrum_IO.st_DataArray[i] = new ST_DATA();
                }
                else if (spectrumType == Spectrum_IO.SpectrumType.background)
                    idx = Spectrum_IO.BackgroundSpectrumIndex;
                else if (spectrumType == Spectrum_IO.SpectrumType.reference)
                    idx = Spectrum_IO.ReferenceSpectrumIndex;

                using (StreamReader sr = new StreamReader(fileName))
                {

                    string Token;
                    int FWvariables=0;

                    while (!sr.EndOfStream)
                    {
                        Token = sr.ReadLine().Trim();

                        // ReadLine has already been trimmed, so this null test never stops the
                        // loop. EndOfStream ends it instead.
                        if (Token == null)
                            break;


                        // The first $SPEC_ID: fills the title and any later one goes to
                        // szSampleDesc1. $SPEC_REM: also fills the title when it is still empty,
                        // so the order of these sections in the file decides which text becomes
                        // the title.
                        if (Token == "$SPEC_ID:")	//Produced by my Ge program - contains title string for the spectrum 
                        {
                            if (Spectrum_IO.st_DataArray[idx].szSampleTitle.Trim().Length == 0)
                            {
                                Spectrum_IO.st_DataArray[idx].szSampleTitle = sr.ReadLine().Trim();
                            }
                            else
                            {
                                Spectrum_IO.st_DataArray[idx].szSampleDesc1 = sr.ReadLine().Trim();
                            }
                        }
                        // This is a plain "if", not "else if", so a $SPEC_ID: token is also tested
                        // here. The chains are independent, so each token still matches at most
                        // one branch.
                        if (Token == "$SAMPLE_DESCRIPTION:")	//Produced by my Ge program - contains sample ID
                        {
                            if (Spectrum_IO.st_DataArray[idx].szSampleIdent.Trim().Length == 0)
                            {
                                Spectrum_IO.st_DataArray[idx].szSampleIdent = sr.ReadLine().Trim();
                            }
                            else
                            {
                                Spectrum_IO.st_DataArray[idx].szSampleDesc1 = sr.ReadLine().Trim();
                            }
                        }
                        else if (Token == "$SPEC_REM:")		//Entered by my Ge program - contains comments string for the spectrum 
                        {
                            if (Spectrum_IO.st_DataArray[idx].szSampleTitle.Trim().Length == 0)
                            {
                                Spectrum_IO.st_DataArray[idx].szSampleTitle = sr.ReadLine().Trim();
                            }
                            else
                            {
                                Spectrum_IO.st_DataArray[idx].szDetectorDesc = sr.ReadLine().Trim();
                            }
                        }
                        else if (Token == "$DATE_MEA:")		//acquisition start date/time 
                        {
                            Spectrum_IO.st_DataArray[idx].stAcqStartTime = Spectrum_IO.StringToDate(sr.ReadLine().Trim());
                        }
                        else if (Token == "$MEAS_TIM:")		//live time, real time  
                        {
                            string zacks = sr.ReadLine();
                            string[] fields = Spectrum_IO.ParseDelimitedString(zacks, 2, false);
                            Spectrum_IO.st_DataArray[idx].fLiveTime = Convert.ToSingle(fields[0]);
                            Spectrum_IO.st_DataArray[idx].fRealTime = Convert.ToSingle(fields[1]);

                        }
                        else if (Token == "$DATA:")		//Channel data
                        {
                            string zacks = sr.ReadLine();
                            string[] fields = Spectrum_IO.ParseDelimitedString(zacks, 2, false);

                            // The first and last channel are both inclusive. nChannels ends as the
                            // last index plus one, so a range that starts above zero still counts
                            // the leading channels. Indices beyond specData's length throw and the
                            // read fails.
                            for (int i = Convert.ToInt32(fields[0]); i <= Convert.ToInt32(fields[1]); i++)
                            {
                                Spectrum_IO.st_DataArray[idx].specData[i] = Convert.ToSingle(sr.ReadLine());
                                Spectrum_IO.st_DataArray[idx].nChannels = i + 1;

                            }
                        }
                        //Old format - energy offset and gain
                        else if (Token == "$ENER_FIT:")
                        {
                            string zacks = sr.ReadLine();
                            string[] fields = Spectrum_IO.ParseDelimitedString(zacks, 2, false);

                            Spectrum_IO.st_DataArray[idx].fEZero = Convert.ToSingle(fields[0]);
                            Spectrum_IO.st_DataArray[idx].fEGain = Convert.ToSingle(fields[1]);

                        }
                        else if (Token == "$MCA_CAL:")
                        {
                            // The coefficient count comes first, on its own line. Coefficients
                            // beyond the third are parsed but ignored.
                            int CoefCnt = Convert.ToInt32(sr.ReadLine());
                            string zacks = sr.ReadLine();
                            string[] fields = Spectrum_IO.ParseDelimitedString(zacks, CoefCnt, false);

                            if (CoefCnt > 0)
                                Spectrum_IO.st_DataArray[idx].fEZero = Convert.ToSingle(fields[0]);
                            if (CoefCnt > 1)
                                Spectrum_IO.st_DataArray[idx].fEGain = Convert.ToSingle(fields[1]);
                            if (CoefCnt > 2)
                                Spectrum_IO.st_DataArray[idx].fEQuad = Convert.ToSingle(fields[2]);
                        }
                        else if (Token == "$MCA_CAL_DATA:")		//FWHM points if available - added by my Ge program
                        {
                            int dataCnt = Convert.ToInt32(sr.ReadLine());
                            Spectrum_IO.st_DataArray[idx].nFWpts = dataCnt;
                            for (int i = 0; i < dataCnt; i++)
                            {
                                string zacks = sr.ReadLine();
                                string[] fields = Spectrum_IO.ParseDelimitedString(zacks, 2, false);
                                Spectrum_IO.st_DataArray[idx].fCentroid[i] = Convert.ToSingle(fields[0]);
                                Spectrum_IO.st_DataArray[idx].fEnergy[i] = Convert.ToSingle(fields[1]);
                            }
                        }
                        else if (Token == "$FWHM_CAL:")	//Don't EVER overwrite the array...could interfere with old-style FWHM input
                        {
                            FWvariables = Convert.ToInt32(sr.ReadLine());
                            string zacks = sr.ReadLine();
                            string[] fields = Spectrum_IO.ParseDelimitedString(zacks, FWvariables, false);
                            if (FWvariables > 0)
                                Spectrum_IO.st_DataArray[idx].fFWZero = Convert.ToSingle(fields[0]);
                            if (FWvariables > 1)
                                Spectrum_IO.st_DataArray[idx].fFWSlope = Convert.ToSingle(fields[1]);
                            if (FWvariables > 2)
                                Spectrum_IO.st_DataArray[idx].fFWQuad = Convert.ToSingle(fields[2]);

                        }
                        else if (Token == "$FWHM_CAL_DATA:")
                        {
                            int calPairs = Convert.ToInt32(sr.ReadLine());
                            // Only ever lowers nFWpts, so centroid/energy pairs read earlier from
                            // $MCA_CAL_DATA: are not counted past the FWHM points that exist.
                            // fEnergy is overwritten with the FWHM energies in file order.
                            if (Spectrum_IO.st_DataArray[idx].nFWpts > calPairs)
                                Spectrum_IO.st_DataArray[idx].nFWpts = calPairs;
                            for (int i= 0; i < calPairs; i++)
                            {
                                string zacks = sr.ReadLine();
                                string[] fields = Spectrum_IO.ParseDelimitedString(zacks, 2, false);
 
                                Spectrum_IO.st_DataArray[idx].fEnergy[i] = Convert.ToSingle(fields[0]);
                                Spectrum_IO.st_DataArray[idx].fFWHMc[i] = Convert.ToSingle(fields[1]);
                            }

                        }
                        //Channel and energy pairs of the calibration peaks
                        else if (Token == "$ENER_DATA:")
                        {
                            // $ENER_DATA: sets the point count and zeroes fFWHMc, so a later
                            // $FWHM_CAL_DATA: is needed to give those points widths.
                            Spectrum_IO.st_DataArray[idx].nFWpts = Convert.ToInt32(sr.ReadLine());
                            for (int i=0; i<Spectrum_IO.st_DataArray[idx].nFWpts; i++)
                            {
                                string zacks = sr.ReadLine();
                                string[] fields = Spectrum_IO.ParseDelimitedString(zacks, 2, false);
                                
                                Spectrum_IO.st_DataArray[idx].fCentroid[i] = Convert.ToSingle(fields[0]);
                                Spectrum_IO.st_DataArray[idx].fEnergy[i] = Convert.ToSingle(fields[1]);
                                Spectrum_IO.st_DataArray[idx].fFWHMc[i] = 0.0F;
                            }
                        }
                        else if (Token == "$EFF_CAL_DATA:")
                        {
                            int numPairs = Convert.ToInt32(sr.ReadLine());
                            Spectrum_IO.st_DataArray[idx].nEffprs = numPairs;
                            for (int i = 0; i < numPairs; i++)
                            {
                                string zacks = sr.ReadLine();
                                string[] fields = Spectrum_IO.ParseDelimitedString(zacks, 2, false);
                                Spectrum_IO.st_DataArray[idx].fEffEnergy[i] = Convert.ToSingle(fields[0]);
                                Spectrum_IO.st_DataArray[idx].fEfficiency[i] = Convert.ToSingle(fields[1]);
                            }

                        }
                        else if (Token == "$ROI:")					//regions of interest...not in ORTEC SPE files
                        {
                            int lines = Convert.ToInt32(sr.ReadLine());
                            Spectrum_IO.st_DataArray[idx].nRoIs = lines;
                            for (int i = 0; i < lines; i++)
                            {
                                //This is a strange bunch of strings - can have 1, 2 or 3 but we just want to use the first 2
                                string zacks = sr.ReadLine();
                                // Only the first two fields of each ROI line are kept, even when
                                // the line has three.
                                string[] fields = Spectrum_IO.ParseDelimitedString(zacks, 2, false);
                                Spectrum_IO.st_DataArray[idx].RoIstart[i] = Convert.ToInt32(fields[0]);
                                Spectrum_IO.st_DataArray[idx].RoIend[i] = Convert.ToInt32(fields[1]);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Err.HandleException("SPE_IO Read", ex);
                message = ex.Message;
                return false;
            }
            message = string.Empty;
            // Runs only when Read succeeds. A missing or non-positive gain is replaced by a linear
            // scale that puts 3000 keV at the last channel. For example, 1024 channels gives a
            // gain of about 2.93 keV per channel. If no $DATA: section was read, nChannels is
            // whatever ST_DATA starts with, and that value becomes the divisor.
            if (Spectrum_IO.st_DataArray[idx].fEGain <= 0.0F)
            {
                Spectrum_IO.st_DataArray[idx].fEZero = 0.0F;
                Spectrum_IO.st_DataArray[idx].fEGain = (float)(3000.0F / Spectrum_IO.st_DataArray[idx].nChannels);
                Spectrum_IO.st_DataArray[idx].fEQuad = 0.0F;
                message = "WARNING: NO CALIBRATION FOUND IN FILE!" + newLine +  newLine + "Setting calibration range to 3000 keV";
            }

            return true;
        }
        //--------------------------------------------------------------
        public static bool Write(string fileName, ref ST_DATA st_Data)
        {

            try
            {
                using (StreamWriter sw = new StreamWriter(fileName))
                {
                    sw.WriteLine("$SPEC_ID:");				//string
                    sw.WriteLine(st_Data.szSampleTitle);
                    sw.WriteLine("$MEAS_TIM:");					//secs
                    string zacks = st_Data.fLiveTime.ToString() + " " + st_Data.fRealTime.ToString();
                    sw.WriteLine(zacks);
                    sw.WriteLine("$DATE_MEA:");					//string								
                    sw.WriteLine(Spectrum_IO.DateToString(st_Data.stAcqStartTime));
                    sw.WriteLine("$DATA:");
                    // Writes the range as inclusive 0..nChannels-1, which Read turns back into the
                    // same nChannels.
                    int ub = Convert.ToInt32(st_Data.nChannels - 1);
                    sw.WriteLine("0 " + ub.ToString());

                    for (int i = 0; i < st_Data.nChannels; i++)
                    {
                        sw.WriteLine(st_Data.specData[i].ToString().PadLeft(8));
                    }

                    sw.WriteLine("$SAMPLE_DESCRIPTION:");			//string
                    sw.WriteLine(st_Data.szSampleIdent);
                    sw.WriteLine("$DATA_TYPE:");
                    sw.WriteLine("PHA");

                    sw.WriteLine("$MCA_CAL:");
                    // Always writes three coefficients, even when fEQuad is zero.
                    sw.WriteLine("3");
                    zacks = st_Data.fEZero.ToString() + " " + st_Data.fEGain.ToString() + " " + st_Data.fEQuad.ToString();
                    sw.WriteLine(zacks);
                    // Centroid/energy pairs are written before $FWHM_CAL: and $FWHM_CAL_DATA:. On
                    // read, $FWHM_CAL_DATA: can cap nFWpts and overwrite fEnergy, so this order
                    // keeps a write followed by a read consistent.
                    if (st_Data.nFWpts > 0)
                    {
                        sw.WriteLine("$MCA_CAL_DATA:");
                        sw.WriteLine(st_Data.nFWpts.ToString());
                        for (int i = 0; i < st_Data.nFWpts; i++)
                        {
                            sw.WriteLine(st_Data.fCentroid[i].ToString() + "  " + st_Data.fEnergy[i].ToString());
                        }
                    }

                    // lFWtype 0 writes the stored channel-based FWHM coefficients unchanged. Any
                    // other value refits them against the square root of energy.
                    if (st_Data.lFWtype == 0)
                    {
                        //Write out old-style FWHM data (final value of $FWHM_CAL section in the (m).spe file)
                        sw.WriteLine("$FWHM_CAL:");
                        sw.WriteLine("3");
                        zacks = st_Data.fFWZero.ToString() + " " + st_Data.fFWSlope.ToString() + " " + st_Data.fFWQuad.ToString();
                        sw.WriteLine(zacks);
                    }
                    else
                    {
                        //Fit out new style FWHM calibration to get values up to 3 MeV
                        StandardEnergies stdEnergies = new StandardEnergies();  //get the standard energy array
                        int N = stdEnergies.Energy.Length;  //get number of standard energies
                        int  Npts = 0;
                        int M = 3;  //get number of terms in FWHM calibration
                        int ntrms = 0;
                        double[] xx = new double[N];
                        double[] yy = new double[N];
                        double[] sig = new double[N];
                        double[] coef = new double[M];
                        double x = 0;
                        double maxEnergy = 3000;

                        // Samples the channel-based FWHM curve at each standard energy up to 3000
                        // keV and converts it from channels to keV with fEGain. The break assumes
                        // the energies are in ascending order, so Npts counts only the leading
                        // energies within range.
                        for (int i = 0; i < N; i++)
                        {
                            double energy = stdEnergies.Energy[i];
                            double channel = Utils.EnergyToChannel(st_Data, energy);
                            if (energy > maxEnergy)
                                break;
                            xx[i] = Math.Sqrt(energy);
                            yy[i] = st_Data.fFWZero + (st_Data.fFWSlope * channel) + (st_Data.fFWQuad * Math.Pow(channel, 2.0));
                            yy[i] = yy[i] * st_Data.fEGain;
                            sig[i] = 1;
                            Npts = i + 1;
                        }
                        // Fits FWHM in keV as a 3-term polynomial in sqrt(E), using unit weights,
                        // over the first Npts points.
                        POLYFIT.FIT(xx, yy, sig, Npts, M, ntrms, coef, out x);

                        sw.WriteLine("$FWHM_CAL:");
                        //Write out new-style FWHM data (final value of $FWHM_CAL section in the (m).spe file)
                        sw.WriteLine("3");
                        zacks = coef[0].ToString() + " " + coef[1].ToString() + " " + coef[2].ToString();
                        sw.WriteLine(zacks);
                   }

                    //Let's add the calibrated peaks - not normally present in ORTEC files
                    if (st_Data.nFWpts > 0)
                    {
                        //Write out FWHMs at the calibration peaks so spectral analysis can
                        //generate a valid FWHM calibration for the simulated detector
                        sw.WriteLine("$FWHM_CAL_DATA:");
                        sw.WriteLine(st_Data.nFWpts.ToString());
                        for (int i = 0; i < st_Data.nFWpts; i++)
                        {
                            sw.WriteLine(st_Data.fEnergy[i].ToString() + "  " + st_Data.fFWHMc[i].ToString());
                        }
                    }

                    if (st_Data.nEffprs > 0)
                    {
                        sw.WriteLine("$EFF_CAL_DATA:");
                        sw.WriteLine(st_Data.nEffprs.ToString());
                        for (int i = 0; i < st_Data.nEffprs; i++)
                        {
                            sw.WriteLine(st_Data.fEffEnergy[i].ToString() + "  " + st_Data.fEfficiency[i].ToString());
                        }
                    }
                    if (st_Data.nRoIs > 0)
                    {
                        sw.WriteLine("$ROI:");
                        sw.WriteLine(st_Data.nRoIs.ToString());
                        for (int i = 0; i < st_Data.nRoIs; i++)
                        {
                            sw.WriteLine(st_Data.RoIstart[i].ToString() + " " + st_Data.RoIend[i].ToString());
                        }
                    }
                    // $SPEC_REM: is written last. When the file is read back, the title is already
                    // filled by $SPEC_ID:, so this line returns to szDetectorDesc.
                    sw.WriteLine("$SPEC_REM:");
                    sw.WriteLine(st_Data.szDetectorDesc);
                }
            }
            catch (Exception ex)
            {
                Err.HandleException("SPE_IO Write", ex);
                return false;
            }
            return true;
        }
    }
}
