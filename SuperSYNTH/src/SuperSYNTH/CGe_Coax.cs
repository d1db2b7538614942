using System;
using System.Text;

namespace SuperSYNTH
{
    /// <summary>
    /// Builds the Ge coaxial detector's surface, cell, material and tally cards from its settings,
    /// laid out as CRCC_Detector lays out its cylinder: the outer face of the end cap window is at
    /// z = 0, the crystal sits below the window and the gap, and its bore hole opens at the back.
    /// The dead layers cover the front face and the outer wall; bulletizing rounds (Torus) or
    /// bevels (Cone, Cones) the front outer edge, and the cut-off edge is vacuum.
    /// </summary>
    public class CGe_Coax
    {
        private const int MAX_DIA_LEN = 99; // Max crystal diameter and length cm
        private const string szPhotonData = " ";

        private string m_szDiodeType;
        private float m_fCrystalRadius;
        private float m_fCrystalLength;
        private float m_fDeadLayerFaceThickness;
        private float m_fDeadLayerThickness;
        private float m_fInnerHoleRadius;
        private float m_fInnerHoleOffset;
        private string m_szBulletType;
        private float m_fBulletRadius;

        private string m_szEndCapMaterial;
        private CMaterial m_oUserEndCapMaterial;
        private float m_fEndCapThickness;
        private float m_fEndCapSeparation;

        private string m_szEndCapWindowMaterial;
        private CMaterial m_oUserEndCapWindowMaterial;
        private float m_fEndCapWindowThickness;

        private float[] m_fGEBcoeff = new float[3];

        private string CRLF;

        public CGe_Coax()
        {
            m_szDiodeType = "P";
            m_fCrystalRadius = 3.81f;
            m_fCrystalLength = 7.62f;
            m_fDeadLayerFaceThickness = 0.07f;
            m_fDeadLayerThickness = 0.07f;
            m_fInnerHoleRadius = 0.5f;
            m_fInnerHoleOffset = 1.4f;
            m_szBulletType = "Torus";
            m_fBulletRadius = 0.8f;

            m_szEndCapMaterial = "Al";
            m_oUserEndCapMaterial = new CMaterial();
            m_fEndCapThickness = 0.15f;
            m_fEndCapSeparation = 0.3f;

            m_szEndCapWindowMaterial = "Al";
            m_oUserEndCapWindowMaterial = new CMaterial();
            m_fEndCapWindowThickness = 0.1f;

            m_fGEBcoeff[0] = Frm_FWHM.Ge_Default_GEB_Values[0];
            m_fGEBcoeff[1] = Frm_FWHM.Ge_Default_GEB_Values[1];
            m_fGEBcoeff[2] = Frm_FWHM.Ge_Default_GEB_Values[2];

            CRLF = Environment.NewLine;
        }

        /// <summary>
        /// The half-width of the assembly plus a 1 cm margin, as CRCC_Detector gives it.
        /// </summary>
        public float Get_MaxXY()
        {
            return m_fCrystalRadius + m_fEndCapThickness + 1.0f;
        }

        /// <summary>
        /// The lowest z of the assembly, below the window and the gap, plus a 1 cm margin, as
        /// CRCC_Detector gives it.
        /// </summary>
        public float Get_MinZ()
        {
            return -(m_fEndCapSeparation + m_fEndCapWindowThickness + m_fCrystalLength + m_fEndCapThickness + 1.0f);
        }

        /// <summary>
        /// "P" or "N", in any case; anything else gives "P".
        /// </summary>
        public void Set_DiodeType(string arg)
        {
            m_szDiodeType = (arg != null && arg.ToUpper() == "N") ? "N" : "P";
        }

        /// <summary>
        /// Stored as a radius; a value outside 0..MAX_DIA_LEN gives diameter 6.66.
        /// </summary>
        public void Set_CrystalDiameter(float arg)
        {
            m_fCrystalRadius = (arg > 0 && arg < MAX_DIA_LEN) ? arg / 2.0f : 3.33f;
        }

        public void Set_CrystalLength(float arg)
        {
            m_fCrystalLength = (arg > 0 && arg < MAX_DIA_LEN) ? arg : 6.66f;
        }

        /// <summary>
        /// Dead layer thicknesses lie strictly between 0 and 1 cm, else 0.07 (a P type's).
        /// </summary>
        public void Set_DeadLayerFaceThickness(float arg)
        {
            m_fDeadLayerFaceThickness = (arg > 0 && arg < 1) ? arg : 0.07f;
        }

        public void Set_DeadLayerThickness(float arg)
        {
            m_fDeadLayerThickness = (arg > 0 && arg < 1) ? arg : 0.07f;
        }

        public void Set_InnerHoleDiameter(float arg)
        {
            m_fInnerHoleRadius = (arg > 0 && arg < MAX_DIA_LEN) ? arg / 2.0f : 0.5f;
        }

        /// <summary>
        /// Distance from the top of the crystal to the top of the hole.
        /// </summary>
        public void Set_InnerHoleOffset(float arg)
        {
            m_fInnerHoleOffset = (arg > 0 && arg < MAX_DIA_LEN) ? arg : 1.4f;
        }

        /// <summary>
        /// None, Torus, Cone or Cones, in any case; anything else gives Torus.
        /// </summary>
        public void Set_BulletType(string arg)
        {
            switch ((arg ?? "").ToUpper())
            {
                case "NONE":
                case "CONE":
                case "CONES":
                    m_szBulletType = arg.ToUpper();
                    break;
                default:
                    m_szBulletType = "TORUS";
                    break;
            }
        }

        public void Set_BulletRadius(float arg)
        {
            m_fBulletRadius = (arg > 0 && arg < MAX_DIA_LEN / 2.0f) ? arg : 0.8f;
        }

        /// <summary>
        /// Al, Mg, SS, Cu or User Defined, in any case; anything else gives Al.
        /// </summary>
        public void Set_EndCapMaterial(string arg)
        {
            switch (arg.ToUpper())
            {
                case "AL":
                case "MG":
                case "SS":
                case "CU":
                case "USER DEFINED":
                    m_szEndCapMaterial = arg.ToUpper();
                    break;
                default:
                    m_szEndCapMaterial = "AL";
                    break;
            }
        }

        /// <summary>
        /// The number is forced to 306, the material number of the user-defined end cap cell.
        /// </summary>
        public void Set_UserEndCapMaterial(CMaterial arg)
        {
            m_oUserEndCapMaterial = arg;
            m_oUserEndCapMaterial.Set_number(306);
        }

        public void Set_EndCapThickness(float arg)
        {
            m_fEndCapThickness = (arg > 0 && arg < 5.0f) ? arg : 0.15f;
        }

        public void Set_EndCapSeparation(float arg)
        {
            m_fEndCapSeparation = (arg > 0 && arg < 5.0f) ? arg : 0.3f;
        }

        /// <summary>
        /// Al, Mg, Be, SS, Cu, CF (or "Carbon Foil", as the dialog offers it) or User Defined, in
        /// any case; anything else gives Al.
        /// </summary>
        public void Set_EndCapWindowMaterial(string arg)
        {
            switch (arg.ToUpper())
            {
                case "AL":
                case "MG":
                case "BE":
                case "SS":
                case "CU":
                case "CF":
                case "USER DEFINED":
                    m_szEndCapWindowMaterial = arg.ToUpper();
                    break;
                case "CARBON FOIL":
                    m_szEndCapWindowMaterial = "CF";
                    break;
                default:
                    m_szEndCapWindowMaterial = "AL";
                    break;
            }
        }

        /// <summary>
        /// The number is forced to 206, the material number of the user-defined window cell.
        /// </summary>
        public void Set_UserEndCapWindowMaterial(CMaterial arg)
        {
            m_oUserEndCapWindowMaterial = arg;
            m_oUserEndCapWindowMaterial.Set_number(206);
        }

        public void Set_EndCapWindowThickness(float arg)
        {
            m_fEndCapWindowThickness = (arg > 0 && arg < 5.0f) ? arg : 0.1f;
        }

        /// <summary>
        /// An all-zero triple is taken as "not set" and replaced with the Ge defaults, unless
        /// Frm_SuperSynth.RS_Kludge is set, in which case the zeros are kept.
        /// </summary>
        public void Set_GEBcoefs(float fGEBzero, float fGEBslope, float fGEBquad)
        {
            if ((fGEBzero == 0) && (fGEBslope == 0) && (fGEBquad == 0) && (!Frm_SuperSynth.RS_Kludge))
            {
                m_fGEBcoeff[0] = Frm_FWHM.Ge_Default_GEB_Values[0];
                m_fGEBcoeff[1] = Frm_FWHM.Ge_Default_GEB_Values[1];
                m_fGEBcoeff[2] = Frm_FWHM.Ge_Default_GEB_Values[2];
            }
            else
            {
                m_fGEBcoeff[0] = fGEBzero;
                m_fGEBcoeff[1] = fGEBslope;
                m_fGEBcoeff[2] = fGEBquad;
            }
        }

        /// <summary>
        /// The crystal's cut-off front edge as a region, or "" when it is not bulletized; its
        /// surfaces 8 to 11 are written by Get_SurfaceDefinitionCards.
        /// </summary>
        private string BulletRegion()
        {
            switch (m_szBulletType)
            {
                case "TORUS": return "(-1 9 10 -3 8)";
                case "CONE": return "(-1 9 -3 8)";
                case "CONES": return "(-1 10 -3 8):(-10 9 -3 11)";
                default: return "";
            }
        }

        /// <summary>
        /// One cell card; a card too long for 80 columns carries its importance and comment on a
        /// continuation line.
        /// </summary>
        private string CellCard(int cell, int material, float density, string geometry, string comment)
        {
            string card = cell.ToString().PadLeft(5) + material.ToString().PadLeft(6) + "  " +
                (material == 0 ? "      " : (-density).ToString("0.00").PadRight(6)) + "  " + geometry;
            string tail = " imp:p 1 $ " + comment;
            if (card.Length + tail.Length > 80)
                return card + CRLF + "     " + tail + CRLF;
            return card + tail + CRLF;
        }

        /// <summary>
        /// Cell 1 is the active crystal, which the pulse height tally counts; cell 2 the dead
        /// layers. Cells 20, 21 and 32 and their surfaces 80 to 85 are those of CRCC_Detector.
        /// </summary>
        public string Get_CellDefinitionCards()
        {
            StringBuilder sb = new StringBuilder();
            string bullet = BulletRegion();
            string notBullet = (bullet.Length > 0) ? " #(" + bullet + ")" : "";

            sb.Append("c" + CRLF);
            sb.Append("c Ge Coaxial Detector Assembly, " + m_szDiodeType + " type" + CRLF);
            sb.Append("c" + CRLF);
            sb.Append("c Sensor Cell Definition Cards" + CRLF);
            sb.Append("c" + CRLF);
            // The hole (-6 -7 2) is left out of both crystal cells by (6:7).
            sb.Append(CellCard(1, 32, 5.32f, "-5 -4 2 (6:7)" + notBullet, "Ge Sensor"));
            sb.Append(CellCard(2, 32, 5.32f, "-1 2 -3 (5:4) (6:7)" + notBullet, "Dead layer"));

            sb.Append("c" + CRLF);
            sb.Append("c  End Cap" + CRLF);
            sb.Append("c" + CRLF);
            sb.Append(CellCard(20, WindowMaterialNumber(), WindowDensity(), "(84 -85 -82)", m_szEndCapWindowMaterial + " EndCap Window"));
            sb.Append(CellCard(21, EndCapMaterialNumber(), EndCapDensity(), "(82 -83 -85 81):(-80 81 -82)", m_szEndCapMaterial + " EndCap"));

            sb.Append("c" + CRLF);
            sb.Append("c  Vacuum" + CRLF);
            sb.Append("c" + CRLF);
            // The gap below the window, the bore hole and the cut-off edge.
            sb.Append(CellCard(32, 0, 0, "(-84 1 -82):(-6 -7 2)" + (bullet.Length > 0 ? ":" + bullet : ""), "Vacuum"));

            return sb.ToString();
        }

        /// <summary>
        /// A surface card; z values and radii in cm with three decimals.
        /// </summary>
        private string SurfaceCard(int surface, string type, string values, string comment)
        {
            return surface.ToString().PadLeft(5) + "  1  " + type.PadRight(4) + " " + values + " $ " + comment + CRLF;
        }

        /// <summary>
        /// One-sheet cone (below its apex) through two points of the edge, given as radius and z,
        /// the first above the second and nearer the axis.
        /// </summary>
        private string ConeCard(int surface, float r1, float z1, float r2, float z2, string comment)
        {
            float t = (r2 - r1) / (z1 - z2);
            float apex = z1 + r1 / t;
            return SurfaceCard(surface, "kz", apex.ToString("0.000") + " " + (t * t).ToString("0.000000") + " -1", comment);
        }

        public string Get_SurfaceDefinitionCards()
        {
            StringBuilder sb = new StringBuilder();
            float R = m_fCrystalRadius;
            float r = m_fBulletRadius;
            // The crystal's top face lies below the window and the gap.
            float top = -(m_fEndCapSeparation + m_fEndCapWindowThickness);
            float bottom = top - m_fCrystalLength;

            sb.Append("c" + CRLF);
            sb.Append("c Sensor Surface Definition Cards" + CRLF);
            sb.Append("c" + CRLF);
            sb.Append(SurfaceCard(1, "pz", top.ToString("0.000"), "Top Face of sensor"));
            sb.Append(SurfaceCard(2, "pz", bottom.ToString("0.000"), "Bottom Face of sensor"));
            sb.Append(SurfaceCard(3, "cz", R.ToString("0.000"), "Outer Radius of sensor"));
            sb.Append(SurfaceCard(4, "pz", (top - m_fDeadLayerFaceThickness).ToString("0.000"), "Bottom of face dead layer"));
            sb.Append(SurfaceCard(5, "cz", (R - m_fDeadLayerThickness).ToString("0.000"), "Inside of wall dead layer"));
            sb.Append(SurfaceCard(6, "cz", m_fInnerHoleRadius.ToString("0.000"), "Radius of hole"));
            sb.Append(SurfaceCard(7, "pz", (top - m_fInnerHoleOffset).ToString("0.000"), "Top of hole"));

            // The edge is cut within r of the top face and of the outer radius.
            switch (m_szBulletType)
            {
                case "TORUS":
                    sb.Append(SurfaceCard(8, "tz", "0 0 " + (top - r).ToString("0.000") + " " + (R - r).ToString("0.000") +
                        " " + r.ToString("0.000") + " " + r.ToString("0.000"), "Bulletized edge"));
                    sb.Append(SurfaceCard(9, "pz", (top - r).ToString("0.000"), "Bottom of bulletized edge"));
                    sb.Append(SurfaceCard(10, "cz", (R - r).ToString("0.000"), "Inside of bulletized edge"));
                    break;
                case "CONE":
                    sb.Append(ConeCard(8, R - r, top, R, top - r, "Bevelled edge"));
                    sb.Append(SurfaceCard(9, "pz", (top - r).ToString("0.000"), "Bottom of bevelled edge"));
                    break;
                case "CONES":
                    // Two bevels meeting on the rounded edge's 45 degree point.
                    float rMid = R - r + r * 0.70711f;
                    float zMid = top - r + r * 0.70711f;
                    sb.Append(ConeCard(8, R - r, top, rMid, zMid, "Upper bevel"));
                    sb.Append(SurfaceCard(9, "pz", (top - r).ToString("0.000"), "Bottom of bevelled edge"));
                    sb.Append(SurfaceCard(10, "pz", zMid.ToString("0.000"), "Between the bevels"));
                    sb.Append(ConeCard(11, rMid, zMid, R, top - r, "Lower bevel"));
                    break;
            }

            sb.Append("c" + CRLF);
            sb.Append("c End Cap and End Cap Window" + CRLF);
            sb.Append("c" + CRLF);
            sb.Append(SurfaceCard(80, "pz", bottom.ToString("0.000"), "Inside Lower bound of detector end cap"));
            sb.Append(SurfaceCard(81, "pz", (bottom - m_fEndCapThickness).ToString("0.000"), "Outside Lower bound of detector end cap"));
            sb.Append(SurfaceCard(82, "cz", R.ToString("0.000"), "Inside radius of end cap"));
            sb.Append(SurfaceCard(83, "cz", (R + m_fEndCapThickness).ToString("0.000"), "Outside radius of end cap"));
            sb.Append(SurfaceCard(84, "pz", (-m_fEndCapWindowThickness).ToString("0.000"), "Inside detector Face"));
            sb.Append(SurfaceCard(85, "pz", "0.000", "Outside detector face"));
            sb.Append("c" + CRLF);

            return sb.ToString();
        }

        /// <summary>
        /// Surfaces 81, 83 and 85 are the outer bottom, side and face of the end cap, so this is
        /// the region outside the whole assembly.
        /// </summary>
        public string Get_ExclusionString()
        {
            return "(-81: 83: 85)";
        }

        // Material numbers and densities of the end cap and window, as CRCC_Detector gives them.
        // The window's own numbers (4, 6, 212, 213, 229, 445) keep its m card apart from the end
        // cap's when both are of one metal.
        private int EndCapMaterialNumber()
        {
            switch (m_szEndCapMaterial)
            {
                case "MG": return 12;
                case "CU": return 29;
                case "SS": return 444;
                case "USER DEFINED": return 306;
                default: return 13;
            }
        }

        private float EndCapDensity()
        {
            switch (m_szEndCapMaterial)
            {
                case "MG": return 1.74f;
                case "CU": return 8.96f;
                case "SS": return 8.00f;
                case "USER DEFINED": return m_oUserEndCapMaterial.Get_Density();
                default: return 2.70f;
            }
        }

        private int WindowMaterialNumber()
        {
            switch (m_szEndCapWindowMaterial)
            {
                case "BE": return 4;
                case "CF": return 6;
                case "MG": return 212;
                case "CU": return 229;
                case "SS": return 445;
                case "USER DEFINED": return 206;
                default: return 213;
            }
        }

        private float WindowDensity()
        {
            switch (m_szEndCapWindowMaterial)
            {
                case "BE": return 1.85f;
                case "CF": return 1.01f;
                case "MG": return 1.74f;
                case "CU": return 8.96f;
                case "SS": return 8.00f;
                case "USER DEFINED": return m_oUserEndCapWindowMaterial.Get_Density();
                default: return 2.70f;
            }
        }

        /// <summary>
        /// The m card of a built-in end cap or window material; stainless steel in weight
        /// fractions (negative), the others one element.
        /// </summary>
        private string MaterialCard(string material, int number, float density)
        {
            CMaterial mat = new CMaterial();
            mat.Set_number(number);
            mat.Set_Density(density);
            switch (material)
            {
                case "BE": mat.Set_Name("Beryllium"); mat.AddElement(4, 0, szPhotonData, 1.0f, "Be"); break;
                case "CF": mat.Set_Name("Carbon"); mat.AddElement(6, 0, szPhotonData, 1.0f, "C"); break;
                case "MG": mat.Set_Name("Magnesium"); mat.AddElement(12, 0, szPhotonData, 1.0f, "Mg"); break;
                case "CU": mat.Set_Name("Copper"); mat.AddElement(29, 0, szPhotonData, 1.0f, "Cu"); break;
                case "SS":
                    mat.Set_Name("Stainless Steel");
                    mat.AddElement(6, 0, szPhotonData, -0.0024f, "C");
                    mat.AddElement(14, 0, szPhotonData, -0.0640f, "Si");
                    mat.AddElement(15, 0, szPhotonData, -0.0028f, "P");
                    mat.AddElement(16, 0, szPhotonData, -0.0016f, "S");
                    mat.AddElement(22, 0, szPhotonData, -0.0320f, "Ti");
                    mat.AddElement(24, 0, szPhotonData, -1.4400f, "Cr");
                    mat.AddElement(25, 0, szPhotonData, -0.1600f, "Mn");
                    mat.AddElement(26, 0, szPhotonData, -5.5000f, "Fe");
                    mat.AddElement(27, 0, szPhotonData, -0.0020f, "Co");
                    mat.AddElement(28, 0, szPhotonData, -0.8000f, "Ni");
                    break;
                default: mat.Set_Name("Aluminum"); mat.AddElement(13, 0, szPhotonData, 1.0f, "Al"); break;
            }
            return mat.Get_MaterialString();
        }

        /// <summary>
        /// Air (m220), the Ge crystal (m32), the end cap and the window; material numbers match
        /// the cell cards.
        /// </summary>
        public string Get_Material_List()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("c" + CRLF + "c Material Cards" + CRLF + "c" + CRLF +
                "m220   6000     -0.000124 $ C   Air, rho = -0.001205 g/cc" + CRLF +
                "       7000     -0.755267 $ N" + CRLF +
                "       8000     -0.231781 $ O" + CRLF +
                "      18000     -0.012827 $ Ar" + CRLF);

            CMaterial ge = new CMaterial();
            ge.Set_Name("Ge");
            ge.Set_number(32);
            ge.Set_Density(5.32f);
            ge.AddElement(32, 0, szPhotonData, 1.0f, "Ge");
            sb.Append(ge.Get_MaterialString());

            if (m_szEndCapMaterial == "USER DEFINED")
                sb.Append(m_oUserEndCapMaterial.Get_MaterialString());
            else
                sb.Append(MaterialCard(m_szEndCapMaterial, EndCapMaterialNumber(), EndCapDensity()));

            if (m_szEndCapWindowMaterial == "USER DEFINED")
                sb.Append(m_oUserEndCapWindowMaterial.Get_MaterialString());
            else
                sb.Append(MaterialCard(m_szEndCapWindowMaterial, WindowMaterialNumber(), WindowDensity()));

            return sb.ToString();
        }

        /// <summary>
        /// Pulse-height tally F8 on the active crystal, cell 1. With szGEB empty the FT8 GEB card
        /// is written as a comment, as CRCC_Detector writes it.
        /// </summary>
        public string Get_Tally_String(string szGEB)
        {
            string szTally = "c" + CRLF;
            szTally += "f8:p  (1) $ Pulse Height tally on cell 1" + CRLF;
            szTally += "c " + CRLF;
            szTally += "c  Gaussian Energy Broadening Term" + CRLF + (szGEB == string.Empty ? "c " : "") +
                "ft8 geb " + m_fGEBcoeff[0] + "  " + m_fGEBcoeff[1] + "  " + m_fGEBcoeff[2] + "  $ for Ge" + CRLF;
            return szTally;
        }
    }
}
