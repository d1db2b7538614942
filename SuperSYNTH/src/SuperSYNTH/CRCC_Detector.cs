/*
 * Builds the MCNP input text for a right circular cylinder detector. A sensor cylinder sits behind
 * a window and a gap, inside an end cap whose outer face is at z = 0, and the assembly extends
 * toward negative z. Setters check and store dimensions and material choices; when a value is out
 * of range or unknown they substitute a fallback and append a line to a warning string. Each Get_
 * card method rebuilds its text from the current fields on every call, so all setters should run
 * before the cards are fetched. The surface, cell and material numbers written by the three card
 * generators refer to one another and must stay in step, and the GEB coefficients picked with the
 * sensor material feed the tally text.
 */
using System;

namespace SuperSYNTH
{
    public class CRCC_Detector
    {
	    /// <summary>
	    /// Both the length and diameter setters use this as an exclusive upper bound, so an input
	    /// of exactly 99 is rejected.
	    /// </summary>
	    private const int MAX_DIA_LEN = 99; // Max sensor diameter and length cm
	    /// <summary>
	    /// Passed as the XsFile argument for every built-in element; user-added elements pass their
	    /// own XsFile instead.
	    /// </summary>
	    private const string szPhotonData = " ";
	    /// <summary>
	    /// Stored as a radius because Set_SensorDiameter halves its input; the surface generator
	    /// writes it directly as cz surfaces 3 and 82.
	    /// </summary>
	    private float      m_fSensorRadius;
	    private float      m_fSensorLength;
	    /// <summary>
	    /// Only reaches the output through surface 4, which is written for Si, Ge, CZT and HgI2
	    /// sensors only.
	    /// </summary>
	    private float      m_fDeadLayerThickness;
	    /// <summary>
	    /// Kept in the caller's casing (for example "Ge") and always compared after ToUpper;
	    /// Set_SensorMaterial only ever stores a value that one branch of each generator matches.
	    /// </summary>
	    private string     m_szSensorMaterial;
	    private CMaterial  m_oSensorMaterial;
	    /// <summary>
	    /// Read only when the sensor material is "USER DEFINED"; its material number is forced to
	    /// 123, the number the user sensor cell card writes.
	    /// </summary>
	    private CMaterial  m_oUserSensorMaterial;
	    private string     m_szEndCapMaterial;
	    private CMaterial  m_oEndCapMaterial;
	    private CMaterial  m_oUserEndCapMaterial;
	
	    private float      m_fEndCapThickness;
	    /// <summary>
	    /// Gap between the window's inner face and the sensor top; it is filled by void cell 32 and
	    /// is part of Winset.
	    /// </summary>
	    private float      m_fEndCapSeparation;
	    private string     m_szEndCapWindowMaterial;
	    private CMaterial  m_oEndCapWindowMaterial;
	    private CMaterial  m_oUserEndCapWindowMaterial;
	    private float      m_fEndCapWindowThickness;
	
	    /// <summary>
	    /// Three ft8 geb coefficients, in the order zero, slope, quadratic, as Set_GEBcoefs names
	    /// them; Set_SensorMaterial overwrites all three with that material's defaults.
	    /// </summary>
	    private float[]    m_fGEBcoeff = new float[3];
	
	    private string m_szSurfaceCardString;
	    private string m_szCellCardString;
	    private string m_szMaterialCardString;
	    private string m_szWarningString;
	    private string m_szExclusionString;
	
	    private string CRLF;
	
	    /// <summary>
	    /// The three user CMaterial objects are created empty here, so the name, density and
	    /// element setters work even before any Set_User...Material call.
	    /// </summary>
	    public CRCC_Detector()
	    {
		
	        // Sensor defaults
		    m_fSensorRadius           = 3.81f;
		    m_fSensorLength           = 7.62f;
		    m_szSensorMaterial        = "NaI";
		    m_oSensorMaterial         = new CMaterial();
		    m_oUserSensorMaterial     = new CMaterial();
		    m_oUserEndCapMaterial     = new CMaterial();
		    m_oUserEndCapWindowMaterial = new CMaterial();
		
		    m_fDeadLayerThickness     = 0.100f;
		
		// Endcap defaults
		    m_szEndCapMaterial        = "Al";
		    m_oEndCapMaterial         = new CMaterial();
		    m_fEndCapThickness        = 0.150f;
            m_fEndCapSeparation      = 0.100f;

			m_szEndCapWindowMaterial  = "Al";
		    m_oEndCapWindowMaterial   = new CMaterial();
		    m_fEndCapWindowThickness  = 0.100f;

            //
		    // Set Sensor GEB values
            //
		    m_fGEBcoeff[0] = Frm_FWHM.NaI_Default_GEB_Values[0]; 
		    m_fGEBcoeff[1] = Frm_FWHM.NaI_Default_GEB_Values[1];
		    m_fGEBcoeff[2] = Frm_FWHM.NaI_Default_GEB_Values[2];
            
		    m_szSurfaceCardString    = string.Empty;
		    m_szCellCardString       = string.Empty;
		    m_szMaterialCardString   = string.Empty;
		    m_szWarningString        = string.Empty;
		    // This is the union of the regions below surface 81, outside surface 83 and above
		    // surface 85, which together are everything outside the end cap's outer surfaces.
		    m_szExclusionString      = "(-81: 83: 85)";

            CRLF = Environment.NewLine;

            return;
        }

        public float Get_MaxXY()
        {
            // Outer end cap radius (surface 83) plus a 1 cm margin; with the defaults, 3.81 + 0.15
            // + 1.0 = 4.96.
            return m_fSensorRadius + m_fEndCapThickness + 1.0f;
        }

        /// <summary>
        /// The lowest z of the assembly plus a 1 cm margin, with the window and gap offset
        /// (Winset) that GenerateSurfaceDefinitionCards adds.
        /// </summary>
        public float Get_MinZ()
        {
            // The terms match surface 81's depth one for one, and the result is negated because
            // the whole assembly lies below z = 0.
            return -(m_fEndCapSeparation + m_fEndCapWindowThickness + m_fSensorLength + m_fEndCapThickness + 1.0f);
        }

        // Sensor Setters
        public void Set_SensorMaterial(string arg)
        {
            // A null arg throws here because ToUpper is called on it. Each accepted branch stores
            // arg in its original casing and replaces any earlier GEB coefficients, so
            // Set_GEBcoefs must come after this call for custom values to survive.
            switch (arg.ToUpper())
            {
                case "GE":
                case "SI":
                    m_szSensorMaterial = arg;
                    m_fGEBcoeff[0] = Frm_FWHM.Ge_Default_GEB_Values[0];
                    m_fGEBcoeff[1] = Frm_FWHM.Ge_Default_GEB_Values[1];
                    m_fGEBcoeff[2] = Frm_FWHM.Ge_Default_GEB_Values[2];
                    break;

                case "CZT":
                case "HGI2":
                    m_szSensorMaterial = arg;
                    m_fGEBcoeff[0] = Frm_FWHM.CZT_Default_GEB_Values[0];
                    m_fGEBcoeff[1] = Frm_FWHM.CZT_Default_GEB_Values[1];
                    m_fGEBcoeff[2] = Frm_FWHM.CZT_Default_GEB_Values[2];
                    break;
		
                case "NAI":
                case "CSI":
                    m_szSensorMaterial = arg;
                    m_fGEBcoeff[0] = Frm_FWHM.NaI_Default_GEB_Values[0];
                    m_fGEBcoeff[1] = Frm_FWHM.NaI_Default_GEB_Values[1];
                    m_fGEBcoeff[2] = Frm_FWHM.NaI_Default_GEB_Values[2];
                    break;

                case "LABR3":
                case "LACL3":
                    m_szSensorMaterial = arg;
                    m_fGEBcoeff[0] = Frm_FWHM.LaBr_Default_GEB_Values[0];
                    m_fGEBcoeff[1] = Frm_FWHM.LaBr_Default_GEB_Values[1];
                    m_fGEBcoeff[2] = Frm_FWHM.LaBr_Default_GEB_Values[2];
                    break;
		
                case "BGO":
                    m_szSensorMaterial = arg;
                    m_fGEBcoeff[0] = Frm_FWHM.BGO_Default_GEB_Values[0];
                    m_fGEBcoeff[1] = Frm_FWHM.BGO_Default_GEB_Values[1];
                    m_fGEBcoeff[2] = Frm_FWHM.BGO_Default_GEB_Values[2];
		            break;
		
                case "PVT":
                    m_szSensorMaterial = arg;
                    m_fGEBcoeff[0] = Frm_FWHM.PVT_Default_GEB_Values[0];
                    m_fGEBcoeff[1] = Frm_FWHM.PVT_Default_GEB_Values[1];
                    m_fGEBcoeff[2] = Frm_FWHM.PVT_Default_GEB_Values[2];
                    break;

		
                // A user-defined sensor starts from the PVT default GEB coefficients.
                case "USER DEFINED":
                    m_szSensorMaterial = arg;
                    m_fGEBcoeff[0] = Frm_FWHM.PVT_Default_GEB_Values[0];
                    m_fGEBcoeff[1] = Frm_FWHM.PVT_Default_GEB_Values[1];
                    m_fGEBcoeff[2] = Frm_FWHM.PVT_Default_GEB_Values[2];
                    break;

                // Any unrecognised name, the empty string included, falls back to NaI with a
                // warning; storing upper-case "NAI" still matches later, because every comparison
                // upper-cases first.
                default:
                    m_szSensorMaterial  = "NAI";
                    m_fGEBcoeff[0] = Frm_FWHM.NaI_Default_GEB_Values[0];
                    m_fGEBcoeff[1] = Frm_FWHM.NaI_Default_GEB_Values[1];
                    m_fGEBcoeff[2] = Frm_FWHM.NaI_Default_GEB_Values[2];
                    m_szWarningString += "RCC-W- Invalid Sensor Material... set to NaI" + CRLF;
                    break;
            }
        }


        public void Set_UserSensorMaterial(CMaterial arg)
        {
            m_oUserSensorMaterial = arg;
            // 123 is the material number the USER DEFINED sensor cell card writes, so this
            // object's m card is the one cell 1 uses.
            m_oUserSensorMaterial.Set_number(123);
        }

        public void Set_SensorMaterialName(string arg)
        {
            // Acts on whichever user sensor object is current: the constructor's empty one, or the
            // one given to Set_UserSensorMaterial.
            m_oUserSensorMaterial.Set_Name(arg);
            m_oUserSensorMaterial.Set_number(123);
        }

        public void Set_SensorLength(float arg)
        {
            // Both bounds are exclusive, and NaN fails arg > 0, so NaN also takes the 6.66
            // fallback.
            if (arg > 0 && arg < MAX_DIA_LEN)
                m_fSensorLength = arg;
            else
            {
                m_fSensorLength = 6.66f;
                m_szWarningString += "RCC-W- Invalid Sensor Length... set to 6.66" + CRLF;
            }
        }

        public void Set_SensorDiameter(float arg)
        {
            // The input is a diameter but the field holds a radius, so 5.0 stores 2.5; the
            // fallback radius 3.33 is the 6.66 diameter that the warning names.
            if (arg > 0 && arg < MAX_DIA_LEN)
                m_fSensorRadius = (arg/2.0f);
            else
            {
                m_fSensorRadius = 3.33f;
                m_szWarningString += "RCC-W- Invalid Sensor Diameter... set to 6.66" + CRLF;
            }
        }

        public void Set_SensorDensity(float arg)
        {
            // This density reaches the output only through the USER DEFINED cell card, which
            // writes it negated with two decimals; for example, 3.5 becomes -3.50.
            m_oUserSensorMaterial.Set_Density(arg);
        }

        public void Set_DeadLayerThickness(float arg)
        {
            // The open range (0, 1) applies, and NaN falls back; the value sets how far surface 4
            // sits above the sensor bottom.
            if (arg > 0 && arg < 1)
                m_fDeadLayerThickness = arg;
            else
            {
                m_fDeadLayerThickness = 0.1f;
                m_szWarningString += "RCC-W- Invalid Sensor Dead Layer... set to 0.1" + CRLF;
            }
        }

        public void SensorAddElement(int Z, int N, int A, string XsFile)
        {
            // AddElement receives Z, A, XsFile, then N in the slot where built-in materials pass
            // their fraction, followed by a "$ " comment naming the element looked up from Z.
            m_oUserSensorMaterial.AddElement(Z, A, XsFile, N, "$ " + ElementalData.Elements.ElementNameFromZ(Z));
        }

        // EndCap Setters
        public void Set_UserEndCapMaterial(CMaterial arg)
        {
            m_oUserEndCapMaterial = arg;
            // 306 is the material number written by the USER DEFINED end cap cell 21.
            m_oUserEndCapMaterial.Set_number(306);
        }

        public void Set_EndCapMaterialName(string arg)
        {
            m_oUserEndCapMaterial.Set_Name(arg);
            m_oUserEndCapMaterial.Set_number(306);
        }

        public void Set_EndCapDensity(float arg)
        {
            m_oUserEndCapMaterial.Set_Density(arg);
        }

        public void Set_EndCapMaterial(string arg)
        {
            // The end cap offers fewer choices than the window (no BE or CF); an accepted string
            // is stored as given.
            switch (arg.ToUpper())
            {
                case "AL":
                case "MG":
                case "SS":
                case "CU":
                case "USER DEFINED":
                    m_szEndCapMaterial = arg;
                    break;

                default:
                    m_szEndCapMaterial = "Al";
                    m_szWarningString += "RCC-W- Invalid EndCap Material... set to Al" + CRLF;
                    break;
            }
        }

        public void Set_EndCapThickness(float arg)
        {
            // Open range (0, 5.0). This one thickness sets both the side wall (surface 83 minus
            // 82) and the bottom plate (surface 81 minus 80).
            if (arg > 0 && arg < 5.0)
                m_fEndCapThickness = arg;
            else
            {
                m_fEndCapThickness = 0.15f;
                m_szWarningString += "RCC-W- Invalid EndCap Thickness... set to 0.15" + CRLF;
            }
        }
	
	    public void Set_EndCapSeparation(float arg)
	    {
		    if (arg > 0 && arg < 5.0)
			    m_fEndCapSeparation = arg;
		    else
		    {
			    // This fallback of 0.50 differs from the constructor's default of 0.100.
			    m_fEndCapSeparation   = 0.50f;
			    m_szWarningString += "RCC-W- Invalid EndCap Separation... set to 0.5" + CRLF;
		    }
	    }
	    public void EndCapAddElement(int Z, int N, int A, string XsFile)
        {
            m_oUserEndCapMaterial.AddElement(Z, A, XsFile, N, "$ " + ElementalData.Elements.ElementNameFromZ(Z));
        }

        // EndCapWindow Setters
        public void Set_UserEndCapWindowMaterial(CMaterial arg)
        {
            m_oUserEndCapWindowMaterial = arg;
            // 206 matches the material number on the USER DEFINED window cell 20.
            m_oUserEndCapWindowMaterial.Set_number(206);
        }

        public void Set_EndCapWindowMaterialName(string arg)
        {
            m_oUserEndCapWindowMaterial.Set_Name(arg);
            m_oUserEndCapWindowMaterial.Set_number(206);
        }

        public void Set_EndCapWindowDensity(float arg)
        {
            m_oUserEndCapWindowMaterial.Set_Density(arg);
        }

        public void Set_EndCapWindowMaterial(string arg)
        {
            // The window accepts BE and CF beyond the end cap's list; the stored string must
            // upper-case to one of the names the cell and material generators test.
            switch (arg.ToUpper())
            {
                case "AL":
                case "MG":
                case "BE":
                case "SS":
                case "CU":
                case "CF":
                case "USER DEFINED":
                    m_szEndCapWindowMaterial = arg;
                    break;

                // The dialogs offer carbon foil by its full name.
                case "CARBON FOIL":
                    m_szEndCapWindowMaterial = "CF";
                    break;

                default:
                    m_szEndCapWindowMaterial = "Al";
                    m_szWarningString += "RCC-W- Invalid EndCapWindow Material... set to Al" + CRLF;
                    break;
            }
        }

        public void Set_EndCapWindowThickness(float arg)
        {
            // The fallback 0.15 differs from the constructor's 0.100; this value also places
            // surface 84.
            if (arg > 0 && arg < 5.0)
                m_fEndCapWindowThickness = arg;
            else
            {
                m_fEndCapWindowThickness = 0.15f;
                m_szWarningString += "RCC-W- Invalid EndCapWindow Thickness... set to 0.15" + CRLF;
            }
        }

        public void EndCapWindowAddElement(int Z, int N, int A, string XsFile)
        {
            m_oUserEndCapWindowMaterial.AddElement(Z, A, XsFile, N, "$ " + ElementalData.Elements.ElementNameFromZ(Z));
        }

        //
        // MCNP Cell Card Header 
        //
        // 1234567890123456789012345678901234567890123456789012345678901234567890
        //    1    14  -2.4   (-1   )                     imp:p 1 $ Comment
        public string Get_CellDefinitionCards()
        {
            // Rebuilt on every call, so it reflects the materials current at the time of the call;
            // the text is also kept in m_szCellCardString.
            GenerateCellDefinitionCards();
            return m_szCellCardString;                            
        }
	
	    /// <summary>
	    /// Each card gives the cell number, the material number, the negative mass density, the
	    /// surface expression, the photon importance and a $ comment. The material numbers must
	    /// equal those Get_Material_List assigns for the same choice.
	    /// </summary>
	    private void GenerateCellDefinitionCards()
	    {
		    System.Text.StringBuilder sb = new System.Text.StringBuilder();
        
		    sb.Append("c" + CRLF);
		    sb.Append("c RightCircularCylinder Detector Assembly" + CRLF);
		    sb.Append("c" + CRLF);
		    sb.Append("c Sensor Cell Definition Cards" + CRLF);
		    sb.Append("c" + CRLF);

            string upper_material = m_szSensorMaterial.ToUpper();

            // Semiconductor sensors are split at surface 4. Cell 1 is the active part above it and
            // cell 2 is the dead layer below, so the f8 tally on cell 1 leaves out the dead layer.
            if (upper_material == "SI")
            {
                sb.Append("    1    14  -2.32   (-1 4 -3 )                     imp:p 1 $ Si Sensor" + CRLF);
                sb.Append("    2    14  -2.32   (-4 2 -3 )                     imp:p 1 $ Dead layer" + CRLF);
            }
            else if (upper_material == "GE")
            {
                sb.Append("    1    32  -5.32   (-1 4 -3 )                     imp:p 1 $ Ge Sensor" + CRLF);
                sb.Append("    2    32  -5.32   (-4 2 -3 )                     imp:p 1 $ Dead layer" + CRLF);
            }
            else if (upper_material == "CZT")
            {
                sb.Append("    1   115  -6.06   (-1 4 -3 )                     imp:p 1 $ CZT Sensor" + CRLF);
                sb.Append("    2   115  -6.06   (-4 2 -3 )                     imp:p 1 $ Dead layer" + CRLF);
            }

            else if (upper_material == "HGI2")
            {
                sb.Append("    1   116  -6.40   (-1 4 -3 )                     imp:p 1 $ HgI2 Sensor" + CRLF);
                sb.Append("    2   116  -6.40   (-4 2 -3 )                     imp:p 1 $ Dead layer" + CRLF);
            }
            else if (upper_material == "NAI")
            {
                // Scintillators use one cell bounded by surfaces 1 and 2 and need no surface 4.
                sb.Append("    1   117  -3.67   (-1 2 -3 )                     imp:p 1 $ NaI Sensor" + CRLF);
            }
            else if (upper_material == "CSI")
            {
                sb.Append("    1   118  -4.51   (-1 2 -3 )                     imp:p 1 $ CsI Sensor" + CRLF);
            }

            else if (upper_material == "LABR3")
            {
                sb.Append("    1   119  -5.29   (-1 2 -3 )                     imp:p 1 $ LaBr3 Sensor" + CRLF);
            }

            else if (upper_material == "LACL3")
            {
                sb.Append("    1   120  -3.79   (-1 2 -3 )                     imp:p 1 $ LaCl3 Sensor" + CRLF);
            }

            else if (upper_material == "BGO")
            {
                sb.Append("    1   121  -7.13   (-1 2 -3 )                     imp:p 1 $ BGO Sensor" + CRLF);
            }
            else if (upper_material == "PVT")
            {
                sb.Append("    1   122  -1.03   (-1 2 -3 )                     imp:p 1 $ PVT Sensor" + CRLF);
            }
            else if (upper_material == "USER DEFINED")
            {
                // The density comes from the user object at call time, so Set_SensorDensity must
                // be called before the cards are fetched.
                sb.Append("    1   123  " + (-1.0f * m_oUserSensorMaterial.Get_Density()).ToString("0.00") + " (-1 2 -3 ) imp:p 1 $ " + m_oUserSensorMaterial.Get_Name() + " Sensor" + CRLF);
            }

            sb.Append("c" + CRLF);
            sb.Append("c  End Cap" + CRLF);
            sb.Append("c" + CRLF);

            upper_material = m_szEndCapWindowMaterial.ToUpper();
            // Cell 20 lies between surfaces 84 and 85 (from z = -window thickness to 0), inside
            // radius 82. Window material numbers (4, 6, 212, 213, 229, 445, 206) differ from end
            // cap numbers, so both parts can use the same metal without two m cards sharing a
            // number.
            if (upper_material == "BE")
                sb.Append("   20     4  -1.85   (84 -85 -82)                   imp:p 1 $ Be EndCap Window" + CRLF);
            else if (upper_material == "CF")
                sb.Append("   20     6  -1.01   (84 -85 -82)                   imp:p 1 $ CF EndCap Window" + CRLF);
            else if (upper_material == "MG")
                sb.Append("   20   212  -1.74   (84 -85 -82)                   imp:p 1 $ Mg EndCap Window" + CRLF);
            else if (upper_material == "AL")
                sb.Append("   20   213  -2.70   (84 -85 -82)                   imp:p 1 $ Al EndCap Window" + CRLF);
            else if (upper_material == "CU")
                sb.Append("   20   229  -8.96   (84 -85 -82)                   imp:p 1 $ Cu EndCap Window" + CRLF);
            else if (upper_material == "SS")
                sb.Append("   20   445  -8.00   (84 -85 -82)                   imp:p 1 $ SS EndCap Window" + CRLF);
            else if (upper_material == "USER DEFINED")
                sb.Append("   20   206  " + (-1.0f * m_oUserEndCapWindowMaterial.Get_Density()).ToString("0.00") + "   (84 -85 -82)                   imp:p 1 $ " + m_oUserEndCapWindowMaterial.Get_Name() + " EndCap Window" + CRLF);
            else
                sb.Append("   20    13  -2.70   (84 -85 -82)                   imp:p 1 $ DEFAULT EndCap Window" + CRLF);

            upper_material = m_szEndCapMaterial.ToUpper();
            // The first part of the union is the side wall between radii 82 and 83, from surface
            // 81 up to 85. The second part is the bottom plate between surfaces 81 and 80, inside
            // radius 82.
            if (upper_material == "MG")
                sb.Append("   21    12  -1.74   (82 -83 -85 81 ):(-80 81 -82 ) imp:p 1 $ Mg EndCap" + CRLF);
            else if (upper_material == "AL")
                sb.Append("   21    13  -2.70   (82 -83 -85 81 ):(-80 81 -82 ) imp:p 1 $ Al EndCap" + CRLF);
            else if (upper_material == "CU")
                sb.Append("   21    29  -8.96   (82 -83 -85 81 ):(-80 81 -82 ) imp:p 1 $ Cu EndCap" + CRLF);
            else if (upper_material == "SS")
                sb.Append("   21   444  -8.00   (82 -83 -85 81 ):(-80 81 -82 ) imp:p 1 $ SS EndCap" + CRLF);
            else if (upper_material == "USER DEFINED")
                sb.Append("   21   306  " + (-1.0f * m_oUserEndCapMaterial.Get_Density()).ToString("0.00") + "   (82 -83 -85 81 ):(-80 81 -82 ) imp:p 1 $ " + m_oUserEndCapMaterial.Get_Name() + " EndCap" + CRLF);
            else
                sb.Append("   21    13  -2.70   (82 -83 -85 81 ):(-80 81 -82 ) imp:p 1 $ DEFAULT EndCap" + CRLF);

            sb.Append("c" + CRLF);
            sb.Append("c  Vacuum" + CRLF);
            sb.Append("c" + CRLF);
            // Material 0 makes cell 32 void; it fills the separation gap from the window's inner
            // face (84) down to the sensor top (1), inside radius 82.
            sb.Append("   32     0          (-84 1 -82)                    imp:p 1 $ Vacuum" + CRLF);

            m_szCellCardString = sb.ToString();

            return;
        }


        //1234567890123456789012345678901234567890123456789012345678901234567890
    
        public string Get_SurfaceDefinitionCards()
        {
            GenerateSurfaceDefinitionCards();
            return m_szSurfaceCardString;
        }
	
	    private void GenerateSurfaceDefinitionCards()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
        
            // Depth of the sensor top face below z = 0; with the defaults, 0.100 + 0.100 = 0.200.
            float Winset	= m_fEndCapSeparation + m_fEndCapWindowThickness;

    		
            sb.Append("c" + CRLF);
            sb.Append("c Sensor Surface Definition Cards" + CRLF);
            sb.Append("c" + CRLF);
            // Each pz line writes a minus sign before a positive value formatted to three
            // decimals, so every value here is a depth below z = 0.
            sb.Append("    1  1  pz     -" + Winset.ToString("0.000") + " $ Top Face of sensor" + CRLF);
            sb.Append("    2  1  pz     -" + (Winset + m_fSensorLength).ToString("0.000") + " $ Bottom Face of sensor" + CRLF);
            sb.Append("    3  1  cz      " + m_fSensorRadius.ToString("0.000") + " $ Outer Radius of sensor" + CRLF);
            switch (m_szSensorMaterial.ToUpper())
            {
                case "SI":
                case "GE":
                case "CZT":
                case "HGI2":
                    // Surface 4 sits one dead-layer thickness above the bottom face; with the
                    // defaults, 0.200 + 7.62 - 0.100 = 7.720.
                    sb.Append("    4  1  pz     -" + (Winset + m_fSensorLength - m_fDeadLayerThickness).ToString("0.000") + " $ Bottom of active sensor" + CRLF);
                    break;
            }

            sb.Append("c" + CRLF);
            sb.Append("c End Cap and End Cap Window" + CRLF);
            sb.Append("c" + CRLF);
            // Surface 80 has the same z as surface 2, and 82 the same radius as surface 3, so the
            // end cap touches the sensor's bottom and side with no gap.
            sb.Append("   80  1  pz    -" + (Winset + m_fSensorLength).ToString("0.000") + " $ Inside Lower bound of detector end cap" + CRLF);
            // Example with the defaults: 0.200 + 7.62 + 0.150 = 7.970; Get_MinZ lies 1 cm below.
            sb.Append("   81  1  pz    -" + (Winset + m_fSensorLength + m_fEndCapThickness).ToString("0.000") + " $ Outside Lower bound of detector end cap" + CRLF);
            sb.Append("   82  1  cz     " + m_fSensorRadius.ToString("0.000") + " $ Inside radius of end cap" + CRLF);
            sb.Append("   83  1  cz     " + (m_fSensorRadius + m_fEndCapThickness).ToString("0.000") + " $ Outside radius of end cap" + CRLF);
            // Inner face of the window; the region between it and surface 1 is the separation gap.
            sb.Append("   84  1  pz    -" + m_fEndCapWindowThickness.ToString("0.000") + " $ Inside detector Face" + CRLF);
            sb.Append("   85  1  pz     0.000 $ Outside detector face" + CRLF);

            sb.Append("c" + CRLF);
            
            m_szSurfaceCardString = sb.ToString();

            return;
        }

        public string Get_ExclusionString()
        {
            // The string never changes after the constructor, because the outer surfaces always
            // keep their numbers 81, 83 and 85.
            return m_szExclusionString;
        }

        /// <summary>
        /// Material numbers written here must match those used on the cell cards. The built-in
        /// sensor case always creates a new CMaterial, so elements never pile up across calls. The
        /// built-in end-cap and window objects are also created anew on each call. An
        /// unmatched sensor string adds no sensor m card.
        /// </summary>
        public string Get_Material_List()
        {
            int nRC = 0;

            m_oSensorMaterial = new CMaterial();
            m_oEndCapMaterial = new CMaterial();
            m_oEndCapWindowMaterial = new CMaterial();

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // The air card m220 is written on every call, whatever the selections; its weight
            // fractions add to 0.999999.
            sb.Append("c" + CRLF + "c Material Cards" + CRLF + "c" + CRLF + 
                "m220   6000     -0.000124 $ C   Air, rho = -0.001205 g/cc" + CRLF + 
                "       7000     -0.755267 $ N" + CRLF + 
                "       8000     -0.231781 $ O" + CRLF + 
                "      18000     -0.012827 $ Ar" + CRLF);

            // For built-in sensors, density here is only stored on the object. The density
            // actually written is the literal value on the cell card, which must match this one.
            switch (m_szSensorMaterial.ToUpper()) //Material code below based on MCNP5 Volume 2, p.3.51-3.55
            {
                case "SI":
                    m_oSensorMaterial.Set_Name("Si");
                    m_oSensorMaterial.Set_number(14);
                    m_oSensorMaterial.Set_Density(2.32f);
                    nRC = m_oSensorMaterial.AddElement(14, 0, szPhotonData, 1.0f, "Si"); // si
                    sb.Append(m_oSensorMaterial.Get_MaterialString());
                    break;
                case "GE":
                    m_oSensorMaterial.Set_Name("Ge");
                    m_oSensorMaterial.Set_number(32);
                    m_oSensorMaterial.Set_Density(5.32f);
                    nRC = m_oSensorMaterial.AddElement(32, 0, szPhotonData, 1.0f, "Ge"); // Ge
                    sb.Append(m_oSensorMaterial.Get_MaterialString());
                    break;

                case "CZT":
                    m_oSensorMaterial.Set_Name("CZT");
                    m_oSensorMaterial.Set_number(115);
                    m_oSensorMaterial.Set_Density(6.06f);
                    // Positive entries are atom ratios, so this gives Cd0.9 Zn0.1 Te1.
                    nRC = m_oSensorMaterial.AddElement(48, 0, szPhotonData, 0.9f, "Cd");  // Cd
                    nRC = m_oSensorMaterial.AddElement(30, 0, szPhotonData, 0.1f, "Zn");  // Zn
                    nRC = m_oSensorMaterial.AddElement(52, 0, szPhotonData, 1.0f, "Te");  // Te
                    sb.Append(m_oSensorMaterial.Get_MaterialString());
                    break;

                case "HGI2":
                    m_oSensorMaterial.Set_Name("HgI2");
                    m_oSensorMaterial.Set_number(116);
                    m_oSensorMaterial.Set_Density(6.4f);
                    nRC = m_oSensorMaterial.AddElement(80, 0, szPhotonData, 1.0f, "Hg"); // Hg
                    // Ratio 1:2, one mercury atom to two iodine atoms.
                    nRC = m_oSensorMaterial.AddElement(53, 0, szPhotonData, 2.0f, "I");  // I
                    sb.Append(m_oSensorMaterial.Get_MaterialString());
                    break;

                case "NAI":
                    m_oSensorMaterial.Set_Name("NaI");
                    m_oSensorMaterial.Set_number(117);
                    m_oSensorMaterial.Set_Density(3.67f);
                    nRC = m_oSensorMaterial.AddElement(11, 0, szPhotonData, 1.0f, "Na"); // Na
                    nRC = m_oSensorMaterial.AddElement(53, 0, szPhotonData, 1.0f, "I");  // I
                    sb.Append(m_oSensorMaterial.Get_MaterialString());
                    break;

                case "CSI":
                    m_oSensorMaterial.Set_Name("CsI");
                    m_oSensorMaterial.Set_number(118);
                    m_oSensorMaterial.Set_Density(4.51f);
                    nRC = m_oSensorMaterial.AddElement(55, 0, szPhotonData, 1.0f, "Cs"); // Cs
                    nRC = m_oSensorMaterial.AddElement(53, 0, szPhotonData, 1.0f, "I");  // I
                    sb.Append(m_oSensorMaterial.Get_MaterialString());
                    break;

                case "LABR3":
                    m_oSensorMaterial.Set_Name("LaBr3");
                    m_oSensorMaterial.Set_number(119);
                    m_oSensorMaterial.Set_Density(5.29f);
                    nRC = m_oSensorMaterial.AddElement(57, 0, szPhotonData, 1.0f, "La"); // La
                    // Ratio 1:3, one lanthanum atom to three bromine atoms.
                    nRC = m_oSensorMaterial.AddElement(35, 0, szPhotonData, 3.0f, "Br");  // Br
                    sb.Append(m_oSensorMaterial.Get_MaterialString());
                    break;

                case "LACL3":
                    m_oSensorMaterial.Set_Name("LaCl3");
                    m_oSensorMaterial.Set_number(120);
                    m_oSensorMaterial.Set_Density(3.79f);
                    nRC = m_oSensorMaterial.AddElement(57, 0, szPhotonData, 1.0f, "La"); // La
                    nRC = m_oSensorMaterial.AddElement(17, 0, szPhotonData, 3.0f, "Cl");  // Cl
                    sb.Append(m_oSensorMaterial.Get_MaterialString());
                    break;

                case "BGO":
                    m_oSensorMaterial.Set_Name("BGO");
                    m_oSensorMaterial.Set_number(121);
                    m_oSensorMaterial.Set_Density(7.13f);
                    // Atom ratios 4:3:12 of Bi, Ge and O.
                    nRC = m_oSensorMaterial.AddElement(83, 0, szPhotonData, 4.0f, "Bi"); // Bi
                    nRC = m_oSensorMaterial.AddElement(32, 0, szPhotonData, 3.0f, "Ge"); // Ge
                    nRC = m_oSensorMaterial.AddElement(8, 0, szPhotonData, 12.0f, "O"); // O
                    sb.Append(m_oSensorMaterial.Get_MaterialString());
                    break;

                case "PVT":
                    m_oSensorMaterial.Set_Name("PVT");
                    m_oSensorMaterial.Set_number(122);
                    m_oSensorMaterial.Set_Density(1.032f);
                    // These two atom fractions add to exactly 1.0.
                    nRC = m_oSensorMaterial.AddElement(1, 0, szPhotonData, 0.5245f, "H");  // H
                    nRC = m_oSensorMaterial.AddElement(6, 0, szPhotonData, 0.4755f, "C");  // C
                    sb.Append(m_oSensorMaterial.Get_MaterialString());
                    break;
            
                case "USER DEFINED":
                    // The user object is written as the user setters built it and is not rebuilt
                    // here, so every element added to it earlier stays on its card.
                    sb.Append(m_oUserSensorMaterial.Get_MaterialString());
                    break;
            }

            // End Cap Material
            if (m_szEndCapMaterial.ToUpper() == "MG")
            {
                m_oEndCapMaterial.Set_Name("Magnesium");
                m_oEndCapMaterial.Set_number(12);
                m_oEndCapMaterial.Set_Density(1.74f);
                nRC = m_oEndCapMaterial.AddElement(12, 0, szPhotonData, 1.0f, "Mg"); // Mg
                sb.Append(m_oEndCapMaterial.Get_MaterialString());
            }
            else if (m_szEndCapMaterial.ToUpper() == "AL")
            {
                m_oEndCapMaterial.Set_Name("Aluminum");
                m_oEndCapMaterial.Set_number(13);
                m_oEndCapMaterial.Set_Density(2.70f);
                nRC = m_oEndCapMaterial.AddElement(13, 0, szPhotonData, 1.0f, "Al"); // Al
                sb.Append(m_oEndCapMaterial.Get_MaterialString());
            }
            else if (m_szEndCapMaterial.ToUpper() == "CU")
            {
                m_oEndCapMaterial.Set_Name("Copper");
                m_oEndCapMaterial.Set_number(29);
                m_oEndCapMaterial.Set_Density(8.96f);
                nRC = m_oEndCapMaterial.AddElement(29, 0, szPhotonData, 1.0f, "Cu"); // Cu
                sb.Append(m_oEndCapMaterial.Get_MaterialString());

            }
            else if (m_szEndCapMaterial.ToUpper() == "SS")  // Stainless steel
            {
                m_oEndCapMaterial.Set_Name("Stainless Steel");
                m_oEndCapMaterial.Set_number(444);
                m_oEndCapMaterial.Set_Density(8.00f);
                // Negative entries are weight fractions on an MCNP m card. Their magnitudes add to
                // 8.0048, close to the 8.00 density, and act as relative weights.
                nRC = m_oEndCapMaterial.AddElement(6, 0, szPhotonData, -0.0024f, "C"); // C
                nRC = m_oEndCapMaterial.AddElement(14, 0, szPhotonData, -0.0640f, "Si"); // Si
                nRC = m_oEndCapMaterial.AddElement(15, 0, szPhotonData, -0.0028f, "P"); // P
                nRC = m_oEndCapMaterial.AddElement(16, 0, szPhotonData, -0.0016f, "S"); // S
                nRC = m_oEndCapMaterial.AddElement(22, 0, szPhotonData, -0.0320f, "Ti"); // Ti
                nRC = m_oEndCapMaterial.AddElement(24, 0, szPhotonData, -1.4400f, "Cr"); // Cr
                nRC = m_oEndCapMaterial.AddElement(25, 0, szPhotonData, -0.1600f, "Mn"); // Mn
                nRC = m_oEndCapMaterial.AddElement(26, 0, szPhotonData, -5.5000f, "Fe"); // Fe
                nRC = m_oEndCapMaterial.AddElement(27, 0, szPhotonData, -0.0020f, "Co"); // Co
                nRC = m_oEndCapMaterial.AddElement(28, 0, szPhotonData, -0.8000f, "Ni"); // Ni
                sb.Append(m_oEndCapMaterial.Get_MaterialString());

            }
            else if (m_szEndCapMaterial.ToUpper() == "USER DEFINED") // Allow user to define their own materials
            {
                sb.Append(m_oUserEndCapMaterial.Get_MaterialString());
            }

            // End Cap Window material
            if (m_szEndCapWindowMaterial.ToUpper() == "BE")
            {
                m_oEndCapWindowMaterial.Set_Name("Beryllium");
                m_oEndCapWindowMaterial.Set_number(4);
                m_oEndCapWindowMaterial.Set_Density(1.85f);
                nRC = m_oEndCapWindowMaterial.AddElement(4, 0, szPhotonData, 1.0f, "Be"); // Be
                sb.Append(m_oEndCapWindowMaterial.Get_MaterialString());
            }
            else if (m_szEndCapWindowMaterial.ToUpper() == "CF")
            {
                m_oEndCapWindowMaterial.Set_Name("Carbon");
                m_oEndCapWindowMaterial.Set_number(6);
                m_oEndCapWindowMaterial.Set_Density(1.01f);
                nRC = m_oEndCapWindowMaterial.AddElement(6, 0, szPhotonData, 1.0f, "C"); // C
                sb.Append(m_oEndCapWindowMaterial.Get_MaterialString());

            }
            else if (m_szEndCapWindowMaterial.ToUpper() == "MG")
            {
                m_oEndCapWindowMaterial.Set_Name("Magnesium");
                m_oEndCapWindowMaterial.Set_number(212);
                m_oEndCapWindowMaterial.Set_Density(1.74f);
                nRC = m_oEndCapWindowMaterial.AddElement(12, 0, szPhotonData, 1.0f, "Mg"); // Mg
                sb.Append(m_oEndCapWindowMaterial.Get_MaterialString());
            }
            else if (m_szEndCapWindowMaterial.ToUpper() == "AL")
            {
                m_oEndCapWindowMaterial.Set_Name("Aluminum");
                m_oEndCapWindowMaterial.Set_number(213);
                m_oEndCapWindowMaterial.Set_Density(2.70f);
                nRC = m_oEndCapWindowMaterial.AddElement(13, 0, szPhotonData, 1.0f, "Al"); // Al
                sb.Append(m_oEndCapWindowMaterial.Get_MaterialString());
            }
            else if (m_szEndCapWindowMaterial.ToUpper() == "CU")
            {
                m_oEndCapWindowMaterial.Set_Name("Copper");
                m_oEndCapWindowMaterial.Set_number(229);
                m_oEndCapWindowMaterial.Set_Density(8.96f);
                nRC = m_oEndCapWindowMaterial.AddElement(29, 0, szPhotonData, 1.0f, "Cu"); // Cu
                sb.Append(m_oEndCapWindowMaterial.Get_MaterialString());
            }
            else if (m_szEndCapWindowMaterial.ToUpper() == "SS")  // Stainless steel
            {
                m_oEndCapWindowMaterial.Set_Name("Stainless Steel");
                // Using 445 rather than 444 stops the window's stainless m card from sharing the
                // end cap's number when both are SS.
                m_oEndCapWindowMaterial.Set_number(445);
                m_oEndCapWindowMaterial.Set_Density(8.00f);
                nRC = m_oEndCapWindowMaterial.AddElement(6, 0, szPhotonData, -0.0024f, "C"); // C
                nRC = m_oEndCapWindowMaterial.AddElement(14, 0, szPhotonData, -0.0640f, "Si"); // Si
                nRC = m_oEndCapWindowMaterial.AddElement(15, 0, szPhotonData, -0.0028f, "P"); // P
                nRC = m_oEndCapWindowMaterial.AddElement(16, 0, szPhotonData, -0.0016f, "S"); // S
                nRC = m_oEndCapWindowMaterial.AddElement(22, 0, szPhotonData, -0.0320f, "Ti"); // Ti
                nRC = m_oEndCapWindowMaterial.AddElement(24, 0, szPhotonData, -1.4400f, "Cr"); // Cr
                nRC = m_oEndCapWindowMaterial.AddElement(25, 0, szPhotonData, -0.1600f, "Mn"); // Mn
                nRC = m_oEndCapWindowMaterial.AddElement(26, 0, szPhotonData, -5.5000f, "Fe"); // Fe
                nRC = m_oEndCapWindowMaterial.AddElement(27, 0, szPhotonData, -0.0020f, "Co"); // Co
                nRC = m_oEndCapWindowMaterial.AddElement(28, 0, szPhotonData, -0.8000f, "Ni"); // Ni
                sb.Append(m_oEndCapWindowMaterial.Get_MaterialString());
            }
            else if (m_szEndCapWindowMaterial.ToUpper() == "USER DEFINED") // Allow user to define their own materials
            {
                sb.Append(m_oUserEndCapWindowMaterial.Get_MaterialString());
            }


            // The same text is stored in the field and returned.
            m_szMaterialCardString = sb.ToString();
            return sb.ToString();
        }

        public string Get_Tally_String(string szGEB)
        {
            string szTally = "c" + CRLF;
            szTally += "f8:p  (1) $ Pulse Height tally on cell 1" + CRLF; // Add the pulse height tally to it.
            szTally += "c " + CRLF;
            // Only whether szGEB is empty matters. An empty string gives a geb line prefixed "c ",
            // so it is commented out; any other value, null included, gives an active ft8 card.
            if (szGEB == string.Empty) // no GEB card, so add the GEB card as a comment
                szTally += "c  Gaussian Energy Broadening Term" + CRLF + "c ft8 geb " + m_fGEBcoeff[0] + "  " + m_fGEBcoeff[1] + "  " + m_fGEBcoeff[2] + "  $ for " + m_szSensorMaterial + CRLF;
            else
                szTally += "c  Gaussian Energy Broadening Term" + CRLF + "ft8 geb " + m_fGEBcoeff[0] + "  " + m_fGEBcoeff[1] + "  " + m_fGEBcoeff[2] + "  $ for " + m_szSensorMaterial + CRLF;

            return szTally;
        }

        public void Set_GEBcoefs(float fGEBzero, float fGEBslope, float fGEBquad)
        {
            // All three zero is treated as unset and replaced by the Ge defaults whatever the
            // sensor material, unless Frm_SuperSynth.RS_Kludge is set, in which case the zeros are
            // stored.
            if ((fGEBzero == 0) && (fGEBslope == 0) && (fGEBquad == 0) && (!Frm_SuperSynth.RS_Kludge))
            {
                m_fGEBcoeff[0] = Frm_FWHM.Ge_Default_GEB_Values[0];
                m_fGEBcoeff[1] = Frm_FWHM.Ge_Default_GEB_Values[1];
                m_fGEBcoeff[2] = Frm_FWHM.Ge_Default_GEB_Values[2];
                m_szWarningString += "RCC-W- Invalid GEB values... set to default values" + CRLF;
            }
            else
            {
                m_fGEBcoeff[0] = fGEBzero;
                m_fGEBcoeff[1] = fGEBslope;
                m_fGEBcoeff[2] = fGEBquad;
            }
        }
	
	    /// <summary>
	    /// Returns whichever of Set_SensorMaterial or Set_GEBcoefs last wrote the coefficients.
	    /// </summary>
	    public void Get_GEBcoefs(out float fGEBzero, out float fGEBslope, out float fGEBquad)
	    {
		    fGEBzero  = m_fGEBcoeff[0];
		    fGEBslope = m_fGEBcoeff[1];
		    fGEBquad  = m_fGEBcoeff[2];
	    }
    }//End class
}//End namespace
