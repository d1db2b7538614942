/*
 * Builds the text blocks that describe a rectangular box detector in a simulation input deck:
 * surface cards, cell cards, material cards, a pulse-height tally with energy-broadening
 * coefficients, and an exclusion region. Setters check dimensions and material names, put in
 * fallback values when input is bad, and add a line to a shared warning string. Choosing a sensor
 * material also reloads the three broadening coefficients from defaults held by Frm_FWHM. Each
 * getter rebuilds its text from the current fields on every call. The cell cards name surface and
 * material numbers that the surface and material generators must produce, so the sensor, window
 * and cap switches in all three must agree.
 */
namespace SuperSYNTH
{
	using System;
	using System.Text;
	using System.Windows.Forms;

	using ElementalData;
  
	/// <summary>
	/// The geometry lies at z &lt;= 0. The window runs from z = -window thickness up to the face
	/// plane at z = 0, a gap follows, and then comes the sensor box, centred in x and y. The end
	/// cap shell encloses the sensor on its sides and bottom.
	/// </summary>
	public class CBox_Detector
	{
		// Private member variables
		//
		private float m_fSensorHalfLength;
		private float m_fSensorHalfWidth;
		private float m_fSensorDepth;
		/// <summary>
		/// Used only by the Si, Ge, CZT and HgI2 sensors, where surface 7 cuts this layer from the
		/// bottom of the sensor.
		/// </summary>
		private float m_fDeadLayerThickness;
		/// <summary>
		/// Material names are kept as the caller spelled them and are upper-cased wherever they are
		/// compared.
		/// </summary>
		private string m_szSensorMaterial;
		/// <summary>
		/// The built-in material objects are rebuilt by Get_Material_List on every call. The
		/// m_oUser objects hold what the caller supplies for the "USER DEFINED" choice and persist
		/// between calls.
		/// </summary>
		private CMaterial m_oSensorMaterial;
		private CMaterial m_oUserSensorMaterial;
			
		private string m_szEndCapMaterial;
		private CMaterial m_oEndCapMaterial;
		private CMaterial m_oUserEndCapMaterial;
		private float m_fEndCapThickness;
		/// <summary>
		/// Gap between the window's inner plane and the sensor top; added to the window thickness,
		/// it gives fZsep in the surface cards.
		/// </summary>
		private float m_fEndCapSeparation;

		private string m_szEndCapWindowMaterial;
		private CMaterial m_oEndCapWindowMaterial;
		private CMaterial m_oUserEndCapWindowMaterial;
		private float m_fEndCapWindowThickness;

		/// <summary>
		/// Broadening coefficients in the order zero, slope, quadratic, as Set_GEBcoefs names them.
		/// Set_SensorMaterial overwrites all three, so a later material change discards
		/// coefficients set earlier.
		/// </summary>
		private float[] m_fGEBcoeff = new float[3];

		/// <summary>
		/// Exclusive upper bound on sensor length, width and depth in their setters.
		/// </summary>
		const int MAX_DIA_LEN = 200;
		//
		// Private member variables
		//
		const string szPhotonData = " ";

		/// <summary>
		/// Cached outputs of the generators. Each matching Get_ call regenerates its string before
		/// returning it.
		/// </summary>
		string m_szSurfaceCardString;
		string m_szCellCardString;
		string m_szMaterialCardString;
		/// <summary>
		/// Setters that reject a value append one line here; nothing in this class clears it.
		/// </summary>
		string m_szWarningString;
		string m_szExclusionString;

		string CRLF;
		
		/// <summary>
		///  CBoxDetector
		/// </summary>
		public CBox_Detector()
		{
			// Initialize private member data
			//
			m_fSensorHalfLength = 20.0f;
			m_fSensorHalfWidth  =  5.0f;
			m_fSensorDepth      = 10.0f;

			m_szSensorMaterial = "NaI";
			// The user material objects start empty, so the name, density and element setters have
			// an object to act on before any Set_User call replaces it.
			m_oSensorMaterial = new CMaterial();
			m_oUserSensorMaterial = new CMaterial();
			m_oUserEndCapMaterial = new CMaterial();
			m_oUserEndCapWindowMaterial = new CMaterial();
			
			m_fDeadLayerThickness = 0.1f;

			m_szEndCapMaterial = "Al";
			m_oEndCapMaterial = new CMaterial();
			m_fEndCapThickness = 0.15f;
			m_fEndCapSeparation = 0.10f;

			m_szEndCapWindowMaterial = "Al";
			m_oEndCapWindowMaterial = new CMaterial();
			m_fEndCapWindowThickness = 0.1f;

			// These defaults match the NaI sensor set just above; a later Set_SensorMaterial
			// replaces them.
			m_fGEBcoeff[0] = Frm_FWHM.NaI_Default_GEB_Values[0];
			m_fGEBcoeff[1] = Frm_FWHM.NaI_Default_GEB_Values[1];
			m_fGEBcoeff[2] = Frm_FWHM.NaI_Default_GEB_Values[2];

			m_szSurfaceCardString = string.Empty;
			m_szCellCardString = string.Empty;
			m_szMaterialCardString = string.Empty;
			m_szWarningString = string.Empty;
			// This is the complement of the cap's outer box (81 -91 85 -84 89 -88): each sense is
			// flipped and the terms are joined by union, giving everything outside the assembly.
			// It names surfaces rather than sizes, so it stays valid when dimensions change.
			m_szExclusionString = "(-81: 91: -85: 84: -89: 88)";

			CRLF = Environment.NewLine;
		}

		/// <summary>
		/// Calculate largest XY extent of objects inside box
		/// </summary>
		/// <returns>Max XY extent</returns>
		public float Get_MaxXY()
		{
			// Adds the diagonal of the sensor's half sizes, the cap wall and a fixed 3.0 margin.
			// Defaults give sqrt(20² + 5²) = 20.616, plus 0.15 plus 3.0, which is 23.766.
			return (float) Math.Sqrt(Math.Pow(m_fSensorHalfLength, 2d) + Math.Pow(m_fSensorHalfWidth, 2d)) + m_fEndCapThickness + 3.0f;
		}

		/// <summary>
		/// Calculate lowest Z coord of objects inside box
		/// </summary>
		/// <returns>Min Z</returns>
		public float Get_MinZ()
		{
			// Below the window and the gap, as the surface cards place the sensor. With the
			// defaults, -(0.2 + 10 + 0.15 + 1.0) = -11.35.
			return -(m_fEndCapWindowThickness + m_fEndCapSeparation + m_fSensorDepth + m_fEndCapThickness + 1.0f);
		}
		
		/// <summary>
		/// Set_SensorMaterial
		/// </summary>
		/// <param name="arg"></param>
		public void Set_SensorMaterial(string arg)
		{
			// Matching ignores case, but the caller's spelling is stored and the generators
			// upper-case it again. A null arg throws at ToUpper. Every branch reloads all three
			// broadening coefficients, discarding any values given through Set_GEBcoefs.
			switch (arg.ToUpper())
			{
				// Si takes the Ge broadening defaults, HgI2 the CZT ones, CsI the NaI ones and
				// LaCl3 the LaBr ones.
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
				// A user-defined sensor takes the PVT broadening defaults.
				case "USER DEFINED":
					m_szSensorMaterial = arg;
					m_fGEBcoeff[0] = Frm_FWHM.PVT_Default_GEB_Values[0];
					m_fGEBcoeff[1] = Frm_FWHM.PVT_Default_GEB_Values[1];
					m_fGEBcoeff[2] = Frm_FWHM.PVT_Default_GEB_Values[2];
					break;
				// Unknown names fall back to NaI, stored upper-case as "NAI", and a warning is
				// added.
				default:
					m_szSensorMaterial = "NAI";
					m_fGEBcoeff[0] = Frm_FWHM.NaI_Default_GEB_Values[0];
					m_fGEBcoeff[1] = Frm_FWHM.NaI_Default_GEB_Values[1];
					m_fGEBcoeff[2] = Frm_FWHM.NaI_Default_GEB_Values[2];
					m_szWarningString += "RCC-W- Invalid Sensor Material... set to NaI" + CRLF;
					break;
			}
		}

		/// <summary>
		/// Replaces the user sensor object outright, so call this before Set_SensorMaterialName,
		/// Set_SensorDensity or SensorAddElement; those act on whichever object is current. Number
		/// 123 matches the material number written in the user-defined sensor cell card.
		/// </summary>
		public void Set_UserSensorMaterial(CMaterial arg)
		{
			m_oUserSensorMaterial = arg;
			m_oUserSensorMaterial.Set_number(123);
		}
		/// <summary>
		/// This also assigns 123, so the empty object made in the constructor carries the number
		/// the cell card uses.
		/// </summary>
		public void Set_SensorMaterialName(string arg)
		{
			m_oUserSensorMaterial.Set_Name(arg);
			m_oUserSensorMaterial.Set_number(123);
		}
		/// <summary>
		/// Set_SensorLength
		/// </summary>
		/// <param name="arg"></param>
		public void Set_SensorLength(float arg)
		{
			// Length must lie strictly between 0 and 200 and is stored halved, so 12 becomes a
			// half length of 6. Anything else, including NaN, gives a half length of 3.33, a full
			// length of 6.66.
			if (arg > 0 && arg < MAX_DIA_LEN)
				m_fSensorHalfLength = arg / 2.0f;
			else
			{
				m_fSensorHalfLength = 3.33f;
				m_szWarningString += "BOX-W- Invalid Sensor Length... set to 6.66" + CRLF;
			}
		}
		
		/// <summary>
		/// Set_SensorWidth
		/// </summary>
		/// <param name="arg"></param>
		public void Set_SensorWidth(float arg)
		{
			// Same rule as length: 10 becomes a half width of 5, and an invalid value gives 3.33.
			if (arg > 0 && arg < MAX_DIA_LEN)
				m_fSensorHalfWidth = arg / 2.0f;
			else
			{
				m_fSensorHalfWidth = 3.33f;
				m_szWarningString += "BOX-W- Invalid Sensor Width... set to 6.66" + CRLF;
			}
		}
		
		/// <summary>
		/// Set_SensorDepth
		/// </summary>
		/// <param name="arg"></param>
		public void Set_SensorDepth(float arg)
		{
			// Depth is stored whole, not halved, because the sensor runs downward from its top
			// plane.
			if (arg > 0 && arg < MAX_DIA_LEN)
				m_fSensorDepth = arg;
			else
			{
				m_fSensorDepth = 6.66f;
				m_szWarningString += "BOX-W- Invalid Sensor Depth... set to 6.66" + CRLF;
			}
		}
		
		/// <summary>
		/// Sets only the user sensor object's density; the built-in sensors keep their fixed
		/// densities.
		/// </summary>
		public void Set_SensorDensity(float arg)
		{
			m_oUserSensorMaterial.Set_Density(arg);
		}

		/// <summary>
		/// Set_DeadLayerThickness
		/// </summary>
		/// <param name="arg"></param>
		public void Set_DeadLayerThickness(float arg)
		{
			// Accepted only when strictly between 0 and 1.0; otherwise the constructor default 0.1
			// comes back.
			if (arg > 0 && arg < 1.0f)
				m_fDeadLayerThickness = arg;
			else
			{
				m_fDeadLayerThickness = 0.1f;
				m_szWarningString += "BOX-W- Invalid Sensor Dead Layer... set to 0.1" + CRLF;
			}
		}

		/// <summary>
		/// Set_SensorAddElement
		/// </summary>
		/// <param name="Z"></param>
		/// <param name="N"></param>
		/// <param name="A"></param>
		/// <param name="XsFile"></param>
		public void SensorAddElement(int Z, int N, int A, string XsFile)
		{
			int iRetVal;

			iRetVal = m_oUserSensorMaterial.AddElement(Z, A, XsFile, N, "$ " + ElementalData.Elements.ElementNameFromZ(Z));
		}
		
		/// <summary>
		/// Number 306 matches the number written in the user-defined end cap cell card.
		/// </summary>
		public void Set_UserEndCapMaterial(CMaterial arg)
		{
			m_oUserEndCapMaterial = arg;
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

		/// <summary>
		/// Set_EndCapMaterial
		/// </summary>
		/// <param name="arg"></param>
		public void Set_EndCapMaterial(string arg)
		{
			// Accepted cap names are Al, Mg, SS, Cu and user defined; Be and carbon foil are
			// offered only for the window.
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
					m_szWarningString += "BOX-W- Invalid EndCap Material... set to Al" + CRLF;
					break;
			}
		}

		/// <summary>
		/// Set_EndCapThickness
		/// </summary>
		/// <param name="arg"></param>
		public void Set_EndCapThickness(float arg)
		{
			// Cap wall thickness, accepted when strictly between 0 and 5.0. It thickens the shell
			// outward on the sides and bottom, through surfaces 81, 84, 85, 88 and 89.
			if (arg > 0 && arg < 5.0f)
				m_fEndCapThickness = arg;
			else
			{
				m_fEndCapThickness = 0.15f;
				m_szWarningString += "BOX-W- Invalid EndCap Thickness... set to 0.15" + CRLF;
			}
		}

		/// <summary>
		/// Set_EndCapSeparation
		/// </summary>
		/// <param name="arg"></param>
		public void Set_EndCapSeparation(float arg)
		{
			// Accepted when strictly between 0 and 5.0. The fallback of 0.5 differs from the
			// constructor default of 0.10.
			if (arg > 0 && arg < 5.0f)
				m_fEndCapSeparation = arg;
			else
			{
				m_fEndCapSeparation = 0.5f;
				m_szWarningString += "BOX-W- Invalid EndCap Separation... set to 0.5" + CRLF;
			}
		}

		/// <summary>
		/// EndCapAddElement
		/// </summary>
		/// <param name="Z"></param>
		/// <param name="N"></param>
		/// <param name="A"></param>
		/// <param name="XsFile"></param>
		public void EndCapAddElement(int Z, int N, int A, string XsFile)
		{
			int iRetVal;

			iRetVal = m_oUserEndCapMaterial.AddElement(Z, A, XsFile, N, "$ " + ElementalData.Elements.ElementNameFromZ(Z));
		}
		
		/// <summary>
		/// Number 206 matches the number written in the user-defined window cell card.
		/// </summary>
		public void Set_UserEndCapWindowMaterial(CMaterial arg)
		{
			m_oUserEndCapWindowMaterial = arg;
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
		/// <summary>
		/// Set_EndCapWindowMaterial
		/// </summary>
		/// <param name="arg"></param>
		public void Set_EndCapWindowMaterial(string arg)
		{
			// Window names add Be and CF to the cap names. "CF" is the spelling that every later
			// switch tests for.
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
					m_szWarningString += "BOX-W- Invalid EndCapWindow Material... set to Al" + CRLF;
					break;
			}
		}

		/// <summary>
		/// Set_EndCapWindowThickness
		/// </summary>
		/// <param name="arg"></param>
		public void Set_EndCapWindowThickness(float arg)
		{
			// Accepted when strictly between 0 and 5.0. The fallback of 0.15 differs from the
			// constructor default of 0.1.
			if (arg > 0 && arg < 5.0f)
				m_fEndCapWindowThickness = arg;
			else
			{
				m_fEndCapWindowThickness = 0.15f;
				m_szWarningString += "BOX-W- Invalid EndCapWindow Thickness... set to 0.15" + CRLF;
			}
		}

		/// <summary>
		/// EndCapWindowAddElement
		/// </summary>
		/// <param name="Z"></param>
		/// <param name="N"></param>
		/// <param name="A"></param>
		/// <param name="XsFile"></param>
		public void EndCapWindowAddElement(int Z, int N, int A, string XsFile)
		{
			int iRetVal;

			iRetVal = m_oUserEndCapWindowMaterial.AddElement(Z, A, XsFile, N, "$ " + ElementalData.Elements.ElementNameFromZ(Z));
		}
		
		/// <summary>
		/// Get_CellDefinitionCards
		/// </summary>
		/// <returns>m_szCellCardString</returns>
		public string Get_CellDefinitionCards()
		{
			// Rebuilds the cards from the current fields, so setter calls made after an earlier
			// Get_ are reflected.
			GenerateCellDefinitionCards();
			return m_szCellCardString;
		}
		
		/// <summary>
		/// GenerateCellDefinitionCards
		/// </summary>
		private void GenerateCellDefinitionCards() 
		{
			StringBuilder sb = new StringBuilder();

			sb.Append("c" + CRLF);
			sb.Append("c Box Detector Assembly" + CRLF);

			sb.Append("c" + CRLF);
			sb.Append("c Sensor Cell Definition Cards" + CRLF);
			sb.Append("c" + CRLF);

			// Cell 1 is the active sensor region, the cell the f8 tally in Get_Tally_String
			// counts. For Si, Ge, CZT and HgI2 the sensor is split at surface 7: cell 1 lies
			// between top plane 1 and plane 7, and cell 2, the dead layer of the same material,
			// lies between 7 and bottom plane 2. The other sensors fill 1 to 2 as one cell and
			// never reference surface 7.
			switch (m_szSensorMaterial.ToUpper())
			{
				// Each card gives the cell number, material number, negated density, region and
				// importance. The material numbers must equal those Get_Material_List assigns, for
				// example Si 14 and CZT 115.
				case "SI":
					sb.Append("    1    14  -2.32 (-1 7 -3 4 -5 6 )           imp:p 1 $ Si Sensor" + CRLF);
					sb.Append("    2    14  -2.32 (-7 2 -3 4 -5 6 )           imp:p 1 $ Dead layer" + CRLF);
					break;
				case "GE":
					sb.Append("    1    32  -5.32 (-1 7 -3 4 -5 6 )           imp:p 1 $ Ge Sensor" + CRLF);
					sb.Append("    2    32  -5.32 (-7 2 -3 4 -5 6 )           imp:p 1 $ Dead layer" + CRLF);
					break;
				case "CZT":
					sb.Append("    1   115  -6.06 (-1 7 -3 4 -5 6 )           imp:p 1 $ CZT Sensor" + CRLF);
					sb.Append("    2   115  -6.06 (-7 2 -3 4 -5 6 )           imp:p 1 $ Dead layer" + CRLF);
					break;
				case "HGI2":
					sb.Append("    1   116  -6.40 (-1 7 -3 4 -5 6 )           imp:p 1 $ HgI2 Sensor" + CRLF);
					sb.Append("    2   116  -6.40 (-7 2 -3 4 -5 6 )           imp:p 1 $ Dead layer" + CRLF);
					break;
				case "NAI":
					sb.Append("    1   117  -3.67 (-1 2 -3 4 -5 6 )           imp:p 1 $ NaI Sensor" + CRLF);
					break;
				case "CSI":
					sb.Append("    1   118  -4.51 (-1 2 -3 4 -5 6 )           imp:p 1 $ CsI Sensor" + CRLF);
					break;
				case "LABR3":
					sb.Append("    1   119  -5.29 (-1 2 -3 4 -5 6 )           imp:p 1 $ LaBr3 Sensor" + CRLF);
					break;
				case "LACL3":
					sb.Append("    1   120  -3.79 (-1 2 -3 4 -5 6 )           imp:p 1 $ LaCl3 Sensor" + CRLF);
					break;
				case "BGO":
					sb.Append("    1   121  -7.13 (-1 2 -3 4 -5 6 )           imp:p 1 $ BGO Sensor" + CRLF);
					break;
				case "PVT":
					sb.Append("    1   122  -1.03 (-1 2 -3 4 -5 6 )           imp:p 1 $ PVT Sensor" + CRLF);
					break;
				case "USER DEFINED":
					// The density is negated and formatted to two places, so a user density of 3.2
					// is written as -3.20, the same sign the fixed cards use. Material 123 matches
					// Set_UserSensorMaterial.
					sb.Append("    1   123  " + (-m_oUserSensorMaterial.Get_Density()).ToString("0.00") +
						" (-1 2 -3 4 -5 6) imp:p 1 $ " +
						m_oUserSensorMaterial.Get_Name() + " Sensor" + CRLF);
					break;				
			}

			sb.Append("c" + CRLF);
			sb.Append("c  End Cap" + CRLF);
			sb.Append("c" + CRLF);
 
			// Window cell 20 is the slab between plane 90 (z = -window thickness) and face plane
			// 91 (z = 0). It is bounded in x by 83 and 82 and in y by 87 and 86, which is exactly
			// the sensor's footprint.
			switch (m_szEndCapWindowMaterial.ToUpper())
			{
				// Window material numbers (4, 6, 212, 213, 229, 445, 206) differ from the cap's
				// (12, 13, 29, 444, 306). A cap and window of the same metal therefore still get
				// two distinct material numbers, matching the cards Get_Material_List writes.
				case "BE":
					sb.Append("   20     4  -1.85 (90 -91 83 -82 87 -86)      imp:p 1 $ Be EndCap Window" + CRLF);
					break;
				case "CF":
					sb.Append("   20     6  -1.01 (90 -91 83 -82 87 -86)      imp:p 1 $ CF EndCap Window" + CRLF);
					break;
				case "MG":
					sb.Append("   20   212  -1.74 (90 -91 83 -82 87 -86)      imp:p 1 $ Mg EndCap Window" + CRLF);
					break;
				case "AL":
					sb.Append("   20   213  -2.70 (90 -91 83 -82 87 -86)      imp:p 1 $ Al EndCap Window" + CRLF);
					break;
				case "CU":
					sb.Append("   20   229  -8.96 (90 -91 83 -82 87 -86)      imp:p 1 $ Cu EndCap Window" + CRLF);
					break;
				case "SS":
					sb.Append("   20   445  -8.00 (90 -91 83 -82 87 -86)      imp:p 1 $ SS EndCap Window" + CRLF);
					break;
				case "USER DEFINED":
					sb.Append("   20   206  " + (-m_oUserEndCapWindowMaterial.Get_Density()).ToString("0.00") +
						"   (90 -91 83 -82 87 -86)      imp:p 1 $ " + m_oUserEndCapWindowMaterial.Get_Name() +
						" EndCap Window" + CRLF);
					break;
				default:
					sb.Append("   20    13  -2.70 (90 -91 83 -82 87 -86)      imp:p 1 $ DEFAULT EndCap Window" + CRLF);
					break;
			}

			// Cap cell 21 is the outer box (81 -91 85 -84 89 -88) minus the inner box; the union
			// (91: -80: -83: 82: -87: 86) is everything outside the inner bounds. With defaults
			// the shell runs from x = ±20 to ±20.15, from y = ±5 to ±5.15, and at the bottom from
			// z = -10.2 to -10.35. It is open at the top, where the window sits.
			switch (m_szEndCapMaterial.ToUpper())
			{
				case "MG":
					sb.Append("   21    12  -1.74 (81 -91 85 -84 89 -88)(91: -80: -83: 82: -87: 86) imp:p 1 $ Mg EndCap" + CRLF);
					break;
				case "AL":
					sb.Append("   21    13  -2.70 (81 -91 85 -84 89 -88)(91: -80: -83: 82: -87: 86) imp:p 1 $ Al EndCap" + CRLF);
					break;
				case "CU":
					sb.Append("   21    29  -8.96 (81 -91 85 -84 89 -88)(91: -80: -83: 82: -87: 86) imp:p 1 $ Cu EndCap" + CRLF);
					break;
				case "SS":
					sb.Append("   21   444  -8.00 (81 -91 85 -84 89 -88)(91: -80: -83: 82: -87: 86) imp:p 1 $ SS EndCap" + CRLF);
					break;
				case "USER DEFINED":
					sb.Append("   21   306  " + (-m_oUserEndCapMaterial.Get_Density()).ToString("0.00") +
						" (81 -91 85 -84 89 -88)(91: -80: -83: 82: -87: 86) imp:p 1 $ " +
						m_oUserEndCapMaterial.Get_Name() + " EndCap" + CRLF);
					break;
				default:
					sb.Append("   21    13  -2.70 (81 -91 85 -84 89 -88)(91: -80: -83: 82: -87: 86) imp:p 1 $ DEFAULT EndCap" + CRLF);
					break;
			}

			sb.Append("c" + CRLF);
			sb.Append("c  Vacuum" + CRLF);
			sb.Append("c" + CRLF);

			// Gap cell between the sensor top (surface 1, z = -fZsep) and the window's inner plane
			// (90), over the sensor footprint. With defaults it runs from z = -0.2 to -0.1.
			// Material 0 with no density leaves it empty.
			sb.Append("   32     0        (1 -90 4 -3 6 -5)           imp:p 1 $ Vacuum" + CRLF);
		
			m_szCellCardString = sb.ToString();
		}

		/// <summary>
		/// Get_SurfaceDefinitionCards
		/// </summary>
		/// <returns>m_szSurfaceCardString</returns>
		public string Get_SurfaceDefinitionCards()
		{
			GenerateSurfaceDefinitionCards();
			return m_szSurfaceCardString;
		}
		
		/// <summary>
		///  Generate sensor surface definition cards
		/// </summary>
		private void GenerateSurfaceDefinitionCards() 
		{
			StringBuilder sb = new StringBuilder();
			float fZsep;

			// fZsep is how far the sensor top sits below the face plane: window thickness plus
			// gap, 0.1 + 0.1 = 0.2 by default.
			fZsep = m_fEndCapWindowThickness + m_fEndCapSeparation;

			sb.Append("c" + CRLF);
			sb.Append("c Sensor Surface Definition Cards" + CRLF);
			sb.Append("c" + CRLF);

			// Planes below the face are written as a literal '-' followed by a positive magnitude.
			// Defaults put surface 1 at -0.200, surface 2 at -10.200, surfaces 3 and 4 at ±20.000,
			// and surfaces 5 and 6 at ±5.000.
			sb.Append("    1  1  pz     -" + fZsep.ToString("0.000") + " $ Top Face of sensor" + CRLF);
			sb.Append("    2  1  pz     -" + (fZsep + m_fSensorDepth).ToString("0.000") + " $ Bottom Face of sensor" + CRLF);
			sb.Append("    3  1  px      " + m_fSensorHalfLength.ToString("0.000") + " $ Half Length of sensor" + CRLF);
			sb.Append("    4  1  px     -" + m_fSensorHalfLength.ToString("0.000") + " $ Half Length of sensor" + CRLF);
			sb.Append("    5  1  py      " + m_fSensorHalfWidth.ToString("0.000") + " $ Half Width of sensor" + CRLF);
			sb.Append("    6  1  py     -" + m_fSensorHalfWidth.ToString("0.000") + " $ Half Width of sensor" + CRLF);

			// Surface 7 is written only for the four dead-layer sensors, the same set whose cell
			// cards use it. The default depth with a 0.1 layer puts it at -(0.2 + 10 - 0.1), which
			// is -10.100.
			switch (m_szSensorMaterial.ToUpper())
			{
				case "SI":
				case "GE":
				case "CZT":
				case "HGI2":
					sb.Append("    7  1  pz     -" + (fZsep + m_fSensorDepth - m_fDeadLayerThickness).ToString("0.000") +
						" $ Bottom of active sensor" + CRLF);
					break;
			}

			sb.Append("c" + CRLF);
			sb.Append("c End Cap and End Cap Window" + CRLF);
			sb.Append("c" + CRLF);

			// Surface 80 coincides with sensor bottom 2. Each cap outer plane adds the cap
			// thickness to its inner plane, giving 81 at -10.350 and 84 at 20.150 with defaults.
			// The inner x and y cap planes equal the sensor's sides, so the cap wall touches the
			// sensor.
			sb.Append("   80  1  pz    -" + (fZsep + m_fSensorDepth).ToString("0.000") + " $ Inside Lower bound of detector end cap" + CRLF);
			sb.Append("   81  1  pz    -" + (fZsep + m_fSensorDepth + m_fEndCapThickness).ToString("0.000") + " $ Outside Lower bound of detector end cap" + CRLF);
			sb.Append("   82  1  px     " + m_fSensorHalfLength.ToString("0.000") + " $ Inside of end cap" + CRLF);
			sb.Append("   83  1  px    -" + m_fSensorHalfLength.ToString("0.000") + " $ Inside of end cap" + CRLF);
			sb.Append("   84  1  px     " + (m_fSensorHalfLength + m_fEndCapThickness).ToString("0.000") + " $ Outside of end cap" + CRLF);
			sb.Append("   85  1  px    -" + (m_fSensorHalfLength + m_fEndCapThickness).ToString("0.000") + " $ Outside of end cap" + CRLF);
			sb.Append("   86  1  py     " + m_fSensorHalfWidth.ToString("0.000") + " $ Inside of end cap" + CRLF);
			sb.Append("   87  1  py    -" + m_fSensorHalfWidth.ToString("0.000") + " $ Inside of end cap" + CRLF);
			sb.Append("   88  1  py     " + (m_fSensorHalfWidth + m_fEndCapThickness).ToString("0.000") + " $ Outside of end cap" + CRLF);
			sb.Append("   89  1  py    -" + (m_fSensorHalfWidth + m_fEndCapThickness).ToString("0.000") + " $ Outside of end cap" + CRLF);
			// Surface 90 is the window's inner face, and 91 is its outer face at z = 0, the top of
			// the whole assembly.
			sb.Append("   90  1  pz    -" + (m_fEndCapWindowThickness).ToString("0.000") + " $ Inside detector Face" + CRLF);
			sb.Append("   91  1  pz     0.000 $ Outside detector face" + CRLF);
			sb.Append("c" + CRLF);
	
			m_szSurfaceCardString = sb.ToString();
		}
		public string Get_ExclusionString()
		{
			return m_szExclusionString;
		}

		/// <summary>
		/// Get_Material_List
		/// </summary>
		/// <returns></returns>
		public string Get_Material_List()
		{
			int   iRetVal = 0;
			StringBuilder sb = new StringBuilder();
			// New objects are made on every call, so the built-in materials are assembled from
			// scratch each time instead of reusing objects from a previous call.
			m_oSensorMaterial = new CMaterial();
			m_oEndCapMaterial = new CMaterial();
			m_oEndCapWindowMaterial = new CMaterial();

			// The air card m220 is written first on every call; its negative fractions add to
			// 0.999999.
			sb.Append("c" + CRLF +
				"c Material Cards" + CRLF +
				"c" + CRLF +
				"m220   6000     -0.000124 $ C   Air, rho = -0.001205 g/cc" + CRLF +
				"       7000     -0.755267 $ N" + CRLF +
				"       8000     -0.231781 $ O" + CRLF +
				"      18000     -0.012827 $ Ar" + CRLF);

			// Get the sensor material
			//
			switch (m_szSensorMaterial.ToUpper())
			{
				// Each built-in sensor gets the number its cell card uses, plus element entries of
				// the form (Z, 0, " ", amount, symbol). The amounts follow the chemical formula,
				// such as Na 1 : I 1, La 1 : Br 3, or Bi 4 : Ge 3 : O 12.
				case "SI":
					m_oSensorMaterial.Set_Name("Si");
					m_oSensorMaterial.Set_number(14);
					m_oSensorMaterial.Set_Density(2.32f);
					iRetVal = m_oSensorMaterial.AddElement(14, 0, " ", 1, "Si");
					sb.Append(m_oSensorMaterial.Get_MaterialString());
					break;
				case "GE":
					m_oSensorMaterial.Set_Name("Ge");
					m_oSensorMaterial.Set_number(32);
					m_oSensorMaterial.Set_Density(5.32f);
					iRetVal = m_oSensorMaterial.AddElement( 32, 0, " ", 1, "Ge");
					sb.Append(m_oSensorMaterial.Get_MaterialString());
					break;
				case "CZT":
					m_oSensorMaterial.Set_Name("CZT");
					m_oSensorMaterial.Set_number(115);
					m_oSensorMaterial.Set_Density(6.06f);
					iRetVal = m_oSensorMaterial.AddElement( 48, 0, " ", 0.9f, "Cd");
					iRetVal = m_oSensorMaterial.AddElement( 30, 0, " ", 0.1f, "Zn");
					iRetVal = m_oSensorMaterial.AddElement( 52, 0, " ", 1.0f, "Te");
					sb.Append(m_oSensorMaterial.Get_MaterialString());
					break;
				case "HGI2":
					m_oSensorMaterial.Set_Name("HgI2");
					m_oSensorMaterial.Set_number(116);
					m_oSensorMaterial.Set_Density(6.4f);
					iRetVal = m_oSensorMaterial.AddElement(80, 0, " ", 1, "Hg");
					iRetVal = m_oSensorMaterial.AddElement(53, 0, " ", 2, "I");
					sb.Append(m_oSensorMaterial.Get_MaterialString());
					break;
				case "NAI":
					m_oSensorMaterial.Set_Name("NaI");
					m_oSensorMaterial.Set_number(117);
					m_oSensorMaterial.Set_Density(3.67f);
					iRetVal = m_oSensorMaterial.AddElement( 11, 0, " ", 1, "Na");
					iRetVal = m_oSensorMaterial.AddElement( 53, 0, " ", 1, "I");
					sb.Append(m_oSensorMaterial.Get_MaterialString());
					break;
				case "CSI":
					m_oSensorMaterial.Set_Name("CsI");
					m_oSensorMaterial.Set_number(118);
					m_oSensorMaterial.Set_Density(4.51f);
					iRetVal = m_oSensorMaterial.AddElement( 55, 0, " ", 1, "Cs");
					iRetVal = m_oSensorMaterial.AddElement( 53, 0, " ", 1, "I");
					sb.Append(m_oSensorMaterial.Get_MaterialString());
					break;
				case "LABR3":
					m_oSensorMaterial.Set_Name("LaBr3");
					m_oSensorMaterial.Set_number(119);
					m_oSensorMaterial.Set_Density(5.29f);
					iRetVal = m_oSensorMaterial.AddElement( 57, 0, " ", 1, "La");
					iRetVal = m_oSensorMaterial.AddElement( 35, 0, " ", 3, "Br");
					sb.Append(m_oSensorMaterial.Get_MaterialString());
					break;
				case "LACL3":
					m_oSensorMaterial.Set_Name("LaCl3");
					m_oSensorMaterial.Set_number(120);
					m_oSensorMaterial.Set_Density(3.79f);
					iRetVal = m_oSensorMaterial.AddElement( 57, 0, " ", 1, "La");
					iRetVal = m_oSensorMaterial.AddElement( 17, 0, " ", 3, "Cl");
					sb.Append(m_oSensorMaterial.Get_MaterialString());
					break;
				case "BGO":
					m_oSensorMaterial.Set_Name("BGO");
					m_oSensorMaterial.Set_number(121);
					m_oSensorMaterial.Set_Density(7.13f);
					iRetVal = m_oSensorMaterial.AddElement( 83, 0, " ", 4, "Bi");
					iRetVal = m_oSensorMaterial.AddElement( 32, 0, " ", 3, "Ge");
					iRetVal = m_oSensorMaterial.AddElement(  8, 0, " ", 12,"O");
					sb.Append(m_oSensorMaterial.Get_MaterialString());
					break;
				case "PVT":
					m_oSensorMaterial.Set_Name("PVT");
					m_oSensorMaterial.Set_number(122);
					m_oSensorMaterial.Set_Density(1.032f);
					iRetVal = m_oSensorMaterial.AddElement(  1, 0, " ", 0.5245f, "H");
					iRetVal = m_oSensorMaterial.AddElement(  6, 0, " ", 0.4755f, "C");
					sb.Append(m_oSensorMaterial.Get_MaterialString());
					break;
				// The user-defined sensor is written as the caller built it, without rebuilding.
				// Its number is 123, set by Set_UserSensorMaterial or Set_SensorMaterialName.
				case "USER DEFINED":
					sb.Append(m_oUserSensorMaterial.Get_MaterialString());
					break;
			}

			// Add Endcap material
			//
			if (m_szEndCapMaterial.ToUpper() == "MG")
			{
				m_oEndCapMaterial.Set_Name("Magnesium");
				m_oEndCapMaterial.Set_number(12);
				m_oEndCapMaterial.Set_Density(1.74f);
				iRetVal = m_oEndCapMaterial.AddElement(12, 0, " ", 1, "Mg");
				sb.Append(m_oEndCapMaterial.Get_MaterialString());
			}
			else if (m_szEndCapMaterial.ToUpper() == "AL")
			{
				m_oEndCapMaterial.Set_Name("Aluminum");
				m_oEndCapMaterial.Set_number(13);
				m_oEndCapMaterial.Set_Density(2.7f);
				iRetVal = m_oEndCapMaterial.AddElement(13, 0, " ", 1, "Al");
				sb.Append(m_oEndCapMaterial.Get_MaterialString());
			}
			else if (m_szEndCapMaterial.ToUpper() == "CU")
			{
				m_oEndCapMaterial.Set_Name("Copper");
				m_oEndCapMaterial.Set_number(29);
				m_oEndCapMaterial.Set_Density(8.96f);
				iRetVal = m_oEndCapMaterial.AddElement(29, 0, " ", 1, "Cu");
				sb.Append(m_oEndCapMaterial.Get_MaterialString());
			} 
			else if (m_szEndCapMaterial.ToUpper() == "SS")
			{
				m_oEndCapMaterial.Set_Name("Stainless Steel");
				m_oEndCapMaterial.Set_number(444);
				m_oEndCapMaterial.Set_Density(8.00f);
				// Steel amounts are negative, the same sign the air card uses for its fractions,
				// whereas the sensor formulas above use positive counts.
				iRetVal = m_oEndCapMaterial.AddElement( 6, 0, " ", -0.0024f, "C");
				iRetVal = m_oEndCapMaterial.AddElement(14, 0, " ", -0.064f , "Si");
				iRetVal = m_oEndCapMaterial.AddElement(15, 0, " ", -0.0028f, "P");
				iRetVal = m_oEndCapMaterial.AddElement(16, 0, " ", -0.0016f, "S");
				iRetVal = m_oEndCapMaterial.AddElement(22, 0, " ", -0.032f , "Ti");
				iRetVal = m_oEndCapMaterial.AddElement(24, 0, " ", -1.44f  , "Cr");
				iRetVal = m_oEndCapMaterial.AddElement(25, 0, " ", -0.16f  , "Mn");
				iRetVal = m_oEndCapMaterial.AddElement(26, 0, " ", -5.5f   , "Fe");
				iRetVal = m_oEndCapMaterial.AddElement(27, 0, " ", -0.002f , "Co");
				iRetVal = m_oEndCapMaterial.AddElement(28, 0, " ", -0.8f   , "Ni");
				sb.Append(m_oEndCapMaterial.Get_MaterialString());
			} 
			else if (m_szEndCapMaterial.ToUpper() == "USER DEFINED")
				sb.Append(m_oUserEndCapMaterial.Get_MaterialString());

			// Add Endcap Window material
			//
			if (m_szEndCapWindowMaterial.ToUpper() == "BE")
			{
				m_oEndCapWindowMaterial.Set_Name("Beryllium");
				m_oEndCapWindowMaterial.Set_number(4);
				m_oEndCapWindowMaterial.Set_Density(1.85f);
				iRetVal = m_oEndCapWindowMaterial.AddElement(4, 0, " ", 1, "Be");
				sb.Append(m_oEndCapWindowMaterial.Get_MaterialString());
			}
			else if (m_szEndCapWindowMaterial.ToUpper() == "CF")
			{
				m_oEndCapWindowMaterial.Set_Name("Carbon");
				m_oEndCapWindowMaterial.Set_number(6);
				m_oEndCapWindowMaterial.Set_Density(1.01f);
				iRetVal = m_oEndCapWindowMaterial.AddElement(6, 0, " ", 1, "C");
				sb.Append(m_oEndCapWindowMaterial.Get_MaterialString());
			}
			else if (m_szEndCapWindowMaterial.ToUpper() == "MG")
			{
				m_oEndCapWindowMaterial.Set_Name("Magnesium");
				// Window Mg and Al take numbers 212 and 213 rather than the cap's 12 and 13,
				// matching window cell 20, so both cards can appear together.
				m_oEndCapWindowMaterial.Set_number(212);
				m_oEndCapWindowMaterial.Set_Density(1.74f);
				iRetVal = m_oEndCapWindowMaterial.AddElement(12, 0, " ", 1, "Mg");
				sb.Append(m_oEndCapWindowMaterial.Get_MaterialString());
			}
			else if (m_szEndCapWindowMaterial.ToUpper() == "AL")
			{
				m_oEndCapWindowMaterial.Set_Name("Aluminum");
				m_oEndCapWindowMaterial.Set_number(213);
				m_oEndCapWindowMaterial.Set_Density(2.70f);
				iRetVal = m_oEndCapWindowMaterial.AddElement(13, 0, " ", 1, "Al");
				sb.Append(m_oEndCapWindowMaterial.Get_MaterialString());
			}
			else if (m_szEndCapWindowMaterial.ToUpper() == "CU")
			{
				m_oEndCapWindowMaterial.Set_Name("Copper");
				m_oEndCapWindowMaterial.Set_number(229);
				m_oEndCapWindowMaterial.Set_Density(8.96f);
				iRetVal = m_oEndCapWindowMaterial.AddElement(29, 0, " ", 1, "Cu");
				sb.Append(m_oEndCapWindowMaterial.Get_MaterialString());
			}
			else if (m_szEndCapWindowMaterial.ToUpper() == "SS")
			{
				m_oEndCapWindowMaterial.Set_Name("Stainless Steel");
				m_oEndCapWindowMaterial.Set_number(445);
				m_oEndCapWindowMaterial.Set_Density(8.00f);
				iRetVal = m_oEndCapWindowMaterial.AddElement( 6, 0, " ", -0.0024f, "C");
				iRetVal = m_oEndCapWindowMaterial.AddElement(14, 0, " ", -0.064f , "Si");
				iRetVal = m_oEndCapWindowMaterial.AddElement(15, 0, " ", -0.0028f, "P");
				iRetVal = m_oEndCapWindowMaterial.AddElement(16, 0, " ", -0.0016f, "S");
				iRetVal = m_oEndCapWindowMaterial.AddElement(22, 0, " ", -0.032f , "Ti");
				iRetVal = m_oEndCapWindowMaterial.AddElement(24, 0, " ", -1.44f  , "Cr");
				iRetVal = m_oEndCapWindowMaterial.AddElement(25, 0, " ", -0.16f  , "Mn");
				iRetVal = m_oEndCapWindowMaterial.AddElement(26, 0, " ", -5.5f   , "Fe");
				iRetVal = m_oEndCapWindowMaterial.AddElement(27, 0, " ", -0.002f , "Co");
				iRetVal = m_oEndCapWindowMaterial.AddElement(28, 0, " ", -0.8f   , "Ni");
				sb.Append(m_oEndCapWindowMaterial.Get_MaterialString());
			}
			else if (m_szEndCapWindowMaterial.ToUpper() == "USER DEFINED")
				sb.Append(m_oUserEndCapWindowMaterial.Get_MaterialString());

			m_szMaterialCardString = sb.ToString();
			return sb.ToString();
		}
		
		/// <summary>
		/// Get_Tally_String
		/// </summary>
		/// <param name="szGEB"></param>
		/// <returns></returns>
		public string Get_Tally_String(string szGEB)
		{
			string szStr;

			szStr  = "c" + CRLF;
			szStr += "f8:p  (1)  $ Pulse Height tally on cell 1" + CRLF;
			szStr += "c " + CRLF;
			// The tally counts pulses in cell 1, the active sensor. With an empty szGEB the
			// broadening line is written after "c ", so it is present but commented out; any other
			// value, including null, makes it live. Only whether szGEB is empty matters, not its
			// content. Coefficients print with default float formatting, for example "ft8 geb 0.1
			// 0.2  0.3  $ for NaI".
			if (szGEB == string.Empty)
				szStr += "c  Gaussian Energy Broadening Term" + CRLF + "c ft8 geb " +
					m_fGEBcoeff[0] + "  " + m_fGEBcoeff[1] + "  " + m_fGEBcoeff[2] + "  $ for " +
					m_szSensorMaterial + CRLF;
			else
				szStr += "c  Gaussian Energy Broadening Term" + CRLF + "ft8 geb " +
					m_fGEBcoeff[0] + "  " + m_fGEBcoeff[1] + "  " + m_fGEBcoeff[2] + "  $ for " +
					m_szSensorMaterial + CRLF;

			return szStr;
		}

		/// <summary>
		/// Set_GEBcoefs
		/// </summary>
		/// <param name="fGEBzero"></param>
		/// <param name="fGEBslope"></param>
		/// <param name="fGEBquad"></param>
		public void Set_GEBcoefs(float fGEBzero, float fGEBslope, float fGEBquad)
		{
			// All-zero coefficients count as invalid and are replaced by the Ge defaults whatever
			// the sensor material, with a warning. When Frm_SuperSynth.RS_Kludge is set, the zeros
			// are stored instead. Any other combination, negatives included, is stored as given
			// until a later Set_SensorMaterial overwrites it.
			if (fGEBzero ==    0.0f && fGEBslope == 0.0f &&
				fGEBquad == 0.0f && Frm_SuperSynth.RS_Kludge == false)
			{
				m_fGEBcoeff[0] = Frm_FWHM.Ge_Default_GEB_Values[0];
				m_fGEBcoeff[1] = Frm_FWHM.Ge_Default_GEB_Values[1];
				m_fGEBcoeff[2] = Frm_FWHM.Ge_Default_GEB_Values[2];
				m_szWarningString += "BOX-W- Invalid GEB values... set to default values" + CRLF;
			}
			else
			{
				m_fGEBcoeff[0] = fGEBzero;
				m_fGEBcoeff[1] = fGEBslope;
				m_fGEBcoeff[2] = fGEBquad;
			}
		}

		/// <summary>
		/// Get_GEBcoefs
		/// </summary>
		/// <param name="fGEBzero"></param>
		/// <param name="fGEBslope"></param>
		/// <param name="fGEBquad"></param>
		public void Get_GEBcoefs(out float fGEBzero, out float fGEBslope, out float fGEBquad)
		{
			// Returns whatever is current: the last values given to Set_GEBcoefs, or the defaults
			// loaded by the constructor or by Set_SensorMaterial, whichever ran last.
			fGEBzero  = m_fGEBcoeff[0];
			fGEBslope = m_fGEBcoeff[1];
			fGEBquad  = m_fGEBcoeff[2];
		}
}
} 
