/*
 * Models one radiation source and turns its settings into text cards for a transport-code input
 * deck: source definition, cell, surface, material and tally cards. The constructor maps an
 * integer from 0 to 3 to a shape. Most setters then validate their value, replacing bad input with
 * a default and appending a line to a warning string. The Get_* methods rebuild their text from
 * the current fields on each call. The surface-card generator also overwrites the static
 * SourceTallyCards, so that property holds the tally of whichever instance last produced surface
 * cards. Surface numbers 600 and 601 tie the exclusion string, cell cards and surface cards
 * together.
 */
using System;
using System.Text;

namespace SuperSYNTH
{
    public class CSource
    {
        /// <summary>
        /// Written as the z coordinate of each source position and of the sphere and shell centres.
        /// </summary>
        private float m_fSourceDistance;
        /// <summary>
        /// X shift of the source; only positive values survive Set_Offset.
        /// </summary>
        private float m_fSourceOffset;
        private string m_szSourceType;
        private float m_fSourceRadius;
        private float m_fSourceThickness;
        private float m_fSourceMass;
        /// <summary>
        /// Owns the density, number, name and element list written into the material and cell
        /// cards.
        /// </summary>
        private CMaterial m_oSourceMaterial;
        private string m_szCellCardString;
        private string m_szSurfaceCardString;
        /// <summary>
        /// Collects each warning line that the setters and generators append; only the constructor
        /// resets it.
        /// </summary>
        private string m_szWarningString;
        /// <summary>
        /// Region text built from surface numbers 600 and 601; empty for a point source.
        /// </summary>
        private string m_szExclusionString;
        private string m_szSourceCardString;
        /// <summary>
        /// True selects the edge-view disk, whose axis runs along x; false selects the face view,
        /// whose axis runs along z.
        /// </summary>
        private bool m_bDiskFlip;
        /// <summary>
        /// Platform newline appended to every card line.
        /// </summary>
        private string CRLF;
        /// <summary>
        /// Static, so one tally text is shared by all instances.
        /// </summary>
        private static string gp;

        /// <summary>
        /// The defaults place a source 25 along z with radius, thickness and mass of 1 and a fresh
        /// material; the setters then adjust them, and their call order matters as noted on each.
        /// </summary>
        public CSource(int sourceGeometry)
        {
            switch (sourceGeometry)
            {
                case 0:
                    m_szSourceType = "POINT";
                    break;
                case 1:
                    m_szSourceType = "SPHERE";
                    break;
                case 2:
                    m_szSourceType = "SHELL";
                    break;
                case 3:
                    m_szSourceType = "DISK";
                    break;
            }

            m_fSourceDistance = 25.0f;
            m_fSourceOffset = 0.0f;
            m_fSourceRadius = 1.0f;
            m_fSourceThickness = 1.0f;
            m_fSourceMass = 1.0f;
            m_oSourceMaterial = new CMaterial();
            m_szCellCardString = string.Empty;
            m_szSurfaceCardString = string.Empty;
            m_szWarningString = string.Empty;
            m_szExclusionString = string.Empty;
            m_szSourceCardString = string.Empty;
            m_bDiskFlip = false;

            CRLF = Environment.NewLine;

            // Runs after the warning and exclusion strings are reset above, so the exclusion it
            // sets is kept.
            Set_Geometry(m_szSourceType);
        }

        /// <summary>
        /// Filled by GenerateSurfaceDefinitionCards, so read it after Get_SurfaceDefinitionCards;
        /// until something sets it, it is null.
        /// </summary>
        public static string SourceTallyCards
        {
            get { return CSource.gp; }
            set { CSource.gp = value; }
        }

        /// <summary>
        /// Transverse reach of the source plus a margin of 1. Example: radius 2 and offset 3 give
        /// 6.
        /// </summary>
        public float Get_MaxXY()
        {
            return m_fSourceRadius + Math.Abs(m_fSourceOffset) + 1;
        }

        /// <summary>
        /// Spheres, shells and edge-view disks extend by their radius beyond the centre distance;
        /// other shapes use the thickness. Example: distance 25 and radius 2 give 28.
        /// </summary>
        public float Get_MaxZ()
        {
            // Set_Geometry keeps the caller's casing, so shape tests uppercase the stored type
            // first.
            if ((m_szSourceType.ToUpper() == "SPHERE") ||
                (m_szSourceType.ToUpper() == "SHELL") ||
                (m_szSourceType.ToUpper() == "DISK" && m_bDiskFlip))
                return m_fSourceDistance + m_fSourceRadius + 1;
            else
                return m_fSourceDistance + m_fSourceThickness + 1;
        }

        /// <summary>
        /// A face-view disk's lower bound uses half its thickness; an edge-view disk uses its
        /// radius. Example: a sphere at 25 with radius 2 gives 22, while a face-view disk at 25
        /// with thickness 2 gives 23.
        /// </summary>
        public float Get_MinZ()
        {
            if (m_szSourceType.ToUpper() == "DISK" && !m_bDiskFlip)
                return m_fSourceDistance - m_fSourceThickness / 2 - 1;
            else
                return m_fSourceDistance - m_fSourceRadius - 1;
        }
        #region SetParameters

        /// <summary>
        /// Once an offset is set, any distance is kept, including zero or negative. With no offset,
        /// a non-positive distance becomes 25 with a warning. Calling Set_Offset first therefore
        /// changes what this method accepts: offset 3 then distance -5 keeps -5, while distance -5
        /// alone gives 25.
        /// </summary>
        public void Set_Distance(float Value)
        {
            if (m_fSourceOffset == 0.0f)
            {
                if (Value > 0)
                    m_fSourceDistance = Value;
                else
                {
                    m_fSourceDistance = 25.0f;
                    m_szWarningString += "Source-W- Invalid source distance... set to 25" + CRLF;
                }
            }
            else m_fSourceDistance = Value;

        }

        /// <summary>
        /// Zero also counts as invalid and adds a warning, and negative offsets become 0.
        /// </summary>
        public void Set_Offset(float Value)
        {
            if (Value > 0)
                m_fSourceOffset = Value;
            else
            {
                m_fSourceOffset = 0.0f;
                m_szWarningString += "Source-W- Invalid source Offset... set to 0" + CRLF;
            }

        }

        public void Set_DiskFlip(bool Value)
        {
            m_bDiskFlip = Value;
        }


        /// <summary>
        /// Matching ignores case, but the stored type keeps the text as passed, for example "disk".
        /// The exclusion text uses surface 600, and for the shell also 601, matching the numbers
        /// GenerateSurfaceDefinitionCards writes.
        /// </summary>
        public void Set_Geometry(string Value)
        {
            switch (Value.ToUpper())
            {
                case "POINT":
                    m_szSourceType = Value;
                    m_szExclusionString = string.Empty;
                    break;

                case "DISK":
                    m_szSourceType = Value;
                    m_szExclusionString = "(600)";
                    break;

                case "SPHERE":
                    m_szSourceType = Value;
                    m_szExclusionString = "(600)";
                    break;

                case "SHELL":
                    m_szSourceType = Value;
                    m_szExclusionString = "(600: -601)";
                    break;

                default:
                    m_szSourceType = "POINT";
                    m_szExclusionString = string.Empty;
                    m_szWarningString += "Source-W- Invalid source geometry... set to POINT" + CRLF;
                    break;
            }
        }
        /// <summary>
        /// Stores half the value as the radius. Example: diameter 4 gives radius 2, while zero or
        /// negative gives radius 0.5.
        /// </summary>
        public void Set_Diameter(float Value)
        {
            if (Value > 0)
                m_fSourceRadius = Value / 2.0f;
            else
            {
                m_fSourceRadius = 0.5f;
                m_szWarningString += "Source-W- Invalid source Diameter... set to 1" + CRLF;
            }
        }

        /// <summary>
        /// Call after Set_Geometry and Set_Diameter, since the shell check below reads both the
        /// type and the radius.
        /// </summary>
        public void Set_Thickness(float Value)
        {
            if (Value > 0)
                m_fSourceThickness = Value;
            else
            {
                m_fSourceThickness = 1.0f;
                m_szWarningString += "Source-W- Invalid source Thickness... set to 1" + CRLF;
            }
            // A shell's inner radius is its radius less its thickness, so the thickness must stay
            // below the radius that Set_Diameter gave.
            if (m_szSourceType.ToUpper() == "SHELL" && m_fSourceThickness >= m_fSourceRadius)
            {
                // Example: radius 2 with thickness 3 becomes thickness 1, leaving an inner radius
                // of 1.
                m_fSourceThickness = m_fSourceRadius / 2.0f;
                m_szWarningString += "Source-W- Invalid shell Thickness... set to half the radius" + CRLF;
            }
        }

        public void Set_mass(float Value)
        {
            if (Value > 0)
                m_fSourceMass = Value;
            else
            {
                m_fSourceMass = 1.0f;
                m_szWarningString += "Source-W- Invalid source mass ... set to 1" + CRLF;
            }
        }

        /// <summary>
        /// Positive densities go to the material; anything else stores 1 and adds a warning.
        /// </summary>
        public void Set_Density(float Value)
        {
            if (Value > 0)
                m_oSourceMaterial.Set_Density(Value);
            else
            {
                m_oSourceMaterial.Set_Density(1.0f);
                m_szWarningString += "Source-W- Invalid source Density... set to 1" + CRLF;
            }
        }

        /// <summary>
        /// Non-positive numbers are replaced by 666 and a warning is added.
        /// </summary>
        public void Set_MaterialNumber(int Value)
        {
            if (Value > 0)
                m_oSourceMaterial.Set_number(Value);
            else
            {
                m_oSourceMaterial.Set_number(666);
                m_szWarningString += "Source-W- Invalid source Number... set to 666" + CRLF;
            }
        }

        public void Set_MaterialName(string Value)
        {
            m_oSourceMaterial.Set_Name(Value);
        }
        #endregion

        public string Get_ExclusionString()
        {
            return m_szExclusionString;
        }

        /// <summary>
        /// Each variant sets the energy to distribution 5, and the block ends with a header line
        /// for that distribution but no energy rows. Positions are written as offset, 0, distance.
        /// </summary>
        public string Get_SDefCards()
        {
            StringBuilder oCards = new StringBuilder();

            oCards.Append("c" + CRLF);
            oCards.Append("c Source definition cards" + CRLF);
            oCards.Append("c" + CRLF);

            switch (m_szSourceType.ToUpper())
            {
                case "POINT":
                    oCards.Append("c Point Source" + CRLF);
                    oCards.Append("c" + CRLF);
                    oCards.Append("sdef  pos= " + m_fSourceOffset.ToString() + "  0  " + m_fSourceDistance.ToString() + "  erg=d5" + CRLF);

                    break;

                case "SPHERE":
                    oCards.Append("c Spherical Source" + CRLF);
                    oCards.Append("c" + CRLF);
                    oCards.Append("sdef rad=d1  pos= " + m_fSourceOffset.ToString() + "  0  " + m_fSourceDistance.ToString() + "  erg=d5" + CRLF);
                    oCards.Append("si1  0  " + m_fSourceRadius.ToString() + "  $ Sphere radius " + CRLF);
                    break;

                case "SHELL":
                    oCards.Append("c Shell Source" + CRLF);
                    oCards.Append("c" + CRLF);
                    oCards.Append("sdef rad=d1  pos= " + m_fSourceOffset.ToString() + "  0  " + m_fSourceDistance.ToString() + "  erg=d5" + CRLF);
                    // Inner radius is outer radius minus thickness. Example: radius 5 and
                    // thickness 1 sample between 4 and 5. Set_Thickness keeps it above zero.
                    oCards.Append("si1  " + (m_fSourceRadius - m_fSourceThickness).ToString() + "   " + m_fSourceRadius.ToString() + "  $ Shell radius " + CRLF);
                    break;

                case "DISK":
                    // Edge view: the start point moves back half the thickness along x, and the
                    // extent runs along x. Example: offset 0 and thickness 2 start at x = -1 and
                    // cover -1 to 1.
                    if (m_bDiskFlip)
                    {
                        oCards.Append("c Disk Source: Edge View" + CRLF);
                        oCards.Append("c" + CRLF);
                        oCards.Append("sdef rad=d1 ext=d2 pos= " + (m_fSourceOffset - m_fSourceThickness / 2).ToString() + "  0  " + m_fSourceDistance.ToString() + "  axs 1 0 0 erg=d5" + CRLF);
                        oCards.Append("si1  0  " + m_fSourceRadius.ToString() + "  $ Disk radius " + CRLF);
                        oCards.Append("si2  0  " + m_fSourceThickness.ToString() + "  $ Disk thickness " + CRLF);
                    }
                    else
                    {
                        oCards.Append("c Disk Source: Face View" + CRLF);
                        oCards.Append("c" + CRLF);
                        // Face view: the start point moves back half the thickness along z.
                        // Example: distance 25 and thickness 2 start at 24 and sample z from 24 to
                        // 26, centred on 25.
                        oCards.Append("sdef rad=d1 ext=d2 pos= " + m_fSourceOffset.ToString() + "  0  " + (m_fSourceDistance - m_fSourceThickness / 2).ToString() + "  axs 0 0 1 erg=d5" + CRLF);
                        oCards.Append("si1  0  " + m_fSourceRadius.ToString() + "  $ Disk radius " + CRLF);
                        oCards.Append("si2  0  " + m_fSourceThickness.ToString() + "  $ Disk thickness " + CRLF);
                    }

                    break;

                default:
                    oCards.Append("c Point Source" + CRLF);
                    oCards.Append("c" + CRLF);
                    oCards.Append("sdef  pos= " + m_fSourceOffset.ToString() + "  0  " + m_fSourceDistance.ToString() + "  axs 0 0 1 erg=d5" + CRLF);
                    m_szWarningString += "Source-W- Invalid source geometry... set to POINT" + CRLF;
                    break;
            }

            oCards.Append("c" + CRLF);
            oCards.Append("c Remember! The calculated efficiency is per photon emitted, so if you have more" + CRLF);
            oCards.Append("c than one photon energy, and they are all equally probable, multiply by N" + CRLF);
            oCards.Append("c" + CRLF);
            oCards.Append(" #   si5    sp5" + CRLF);
            oCards.Append("     L       D" + CRLF);

            return oCards.ToString();
        }

        public CMaterial Get_Material()
        {
            return m_oSourceMaterial;
        }

        /// <summary>
        /// Point sources have no volume, so they write no material cards.
        /// </summary>
        public string Get_Material_List()
        {
            string szList;

            if (m_szSourceType != "POINT")
            {
                szList = "c" + CRLF + "c Volume Source Material Cards" + CRLF;
                szList += m_oSourceMaterial.Get_MaterialString();
                return szList;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Regenerates the text on each call, so the result reflects the current fields.
        /// </summary>
        public string Get_CellDefinitionCards()
        {
            GenerateCellDefinitionCards();
            return m_szCellCardString;
        }

        private void GenerateCellDefinitionCards()
        {
            StringBuilder szCards = new StringBuilder();

            switch (m_szSourceType.ToUpper())
            {
                case "POINT":
                    break;

                case "SPHERE":
                    szCards.Append("c" + CRLF);
                    szCards.Append("c Sphere Source Cell Definition Cards" + CRLF);
                    szCards.Append("c" + CRLF);
                    // The density is written after a minus sign, and the region -600 is the inside
                    // of surface 600 from the surface cards.
                    szCards.Append("  660   606  -" + m_oSourceMaterial.Get_Density().ToString() + " (-600 )                     imp:p 1 $ " + m_oSourceMaterial.Get_Name() + " Source-sphere" + CRLF);
                    break;

                case "SHELL":
                    szCards.Append("c" + CRLF);
                    szCards.Append("c Shell Source Cell Definition Cards" + CRLF);
                    szCards.Append("c" + CRLF);
                    // The region -600 601 lies inside the outer sphere 600 and outside the inner
                    // sphere 601.
                    szCards.Append("  660   606  -" + m_oSourceMaterial.Get_Density().ToString() + " (-600 601 )                 imp:p 1 $ " + m_oSourceMaterial.Get_Name() + " Source-shell" + CRLF);
                    break;

                case "DISK":
                    szCards.Append("c" + CRLF);
                    szCards.Append("c Disk Source Cell Definition Cards" + CRLF);
                    szCards.Append("c" + CRLF);
                    szCards.Append("  660   606  -" + m_oSourceMaterial.Get_Density().ToString() + " (-600 )            imp:p 1 $ " + m_oSourceMaterial.Get_Name() + " Source-disk" + CRLF);
                    break;

                default:
                    szCards.Append("c" + CRLF);
                    m_szExclusionString = string.Empty;
                    m_szWarningString += "Source-W- Invalid source geometry... set to POINT" + CRLF;
                    break;
            }

            // A point source contributes only this closing comment line.
            m_szCellCardString = szCards.ToString() + "c" + CRLF;
        }

        public string Get_SurfaceDefinitionCards()
        {
            GenerateSurfaceDefinitionCards();
            return m_szSurfaceCardString;
        }

        /// <summary>
        /// Writes surface 600, plus 601 for a shell, and replaces the shared SourceTallyCards with
        /// a tally over those surfaces.
        /// </summary>
        private void GenerateSurfaceDefinitionCards()
        {
            StringBuilder szCards = new StringBuilder();

            switch (m_szSourceType.ToUpper())
            {
                case "POINT":
                    szCards.Append("c" + CRLF);
                    szCards.Append("c Point Source Surface Definition Cards" + CRLF);
                    szCards.Append("c" + CRLF);
                    // A point has no surface of its own, so it gets a sphere of radius 0.05 around
                    // it for the tally on surface 600 to count through.
                    szCards.Append("  600  2  s    " + m_fSourceOffset.ToString() + "  0.0  " + m_fSourceDistance.ToString() + "  0.05  $ Sphere x, y, z, radius" + CRLF);
                    SourceTallyCards = "c " + CRLF + "c Tally definition cards" + CRLF + "c " + CRLF + "fc1 Photon currents through a spherical surface" + CRLF + "f1:p  600     $ Point Source \"surface\" tally" + CRLF + "c1 0.0  1.0   $ Cosine Bins for f1 tally" + CRLF + "c " + CRLF;
                    break;

                case "SPHERE":
                    szCards.Append("c" + CRLF);
                    szCards.Append("c Spherical Source Surface Definition Cards" + CRLF);
                    szCards.Append("c" + CRLF);
                    szCards.Append("  600  2  s    " + m_fSourceOffset.ToString() + "  0.0  " + m_fSourceDistance.ToString() + "  " + m_fSourceRadius.ToString() + "  $ Sphere x, y, z, radius" + CRLF);
                    SourceTallyCards = "c " + CRLF + "c Tally definition cards" + CRLF + "c " + CRLF + "fc1 Photon currents through a spherical surface" + CRLF + "f1:p  600     $ Spherical Source surface tally" + CRLF + "c1 0.0  1.0   $ Cosine Bins for f1 tally" + CRLF + "c " + CRLF;

                    break;

                case "SHELL":
                    szCards.Append("c" + CRLF);
                    szCards.Append("c Shell Source Surface Definition Cards" + CRLF);
                    szCards.Append("c" + CRLF);
                    szCards.Append("  600  2  s    " + m_fSourceOffset.ToString() + "  0.0  " + m_fSourceDistance.ToString() + "  " + m_fSourceRadius.ToString() + "  $ Shell x, y, z, outer radius" + CRLF);
                    // The inner radius is the radius minus the thickness, matching the si1 range
                    // that Get_SDefCards writes for a shell.
                    szCards.Append("  601  2  s    " + m_fSourceOffset.ToString() + "  0.0  " + m_fSourceDistance.ToString() + "  " + (m_fSourceRadius - m_fSourceThickness).ToString() + "  $ Shell x, y, z, inner radius " + CRLF);
                    SourceTallyCards = "c " + CRLF + "c Tally definition cards" + CRLF + "c " + CRLF + "fc1 Photon currents through a spherical surface" + CRLF + "f1:p  600     $ Shell Source surface tally" + CRLF + "c1 0.0  1.0   $ Cosine Bins for f1 tally" + CRLF + "c " + CRLF;

                    break;

                case "DISK":
                    if (m_bDiskFlip)
                    {
                        szCards.Append("c" + CRLF);
                        szCards.Append("c Disk Source (Edge View) Surface Definition Cards" + CRLF);
                        szCards.Append("c" + CRLF);
                        // The format "0.00  " prints two decimals, and its two spaces are copied
                        // literally, so 24 becomes "24.00  ". This rcc starts at x = offset -
                        // thickness/2 with height vector (thickness, 0, 0), the same extent as the
                        // edge-view sdef.
                        szCards.Append("  600  2  rcc  " + (m_fSourceOffset - m_fSourceThickness / 2).ToString("0.00  ")  +
                                                    "0.00  " + m_fSourceDistance.ToString("0.00  ")  +
                                                    m_fSourceThickness.ToString("0.00  ")  +
                                                    "0.00  0.00  " + m_fSourceRadius.ToString("0.00")  +
                                                    "  $ Disk Vx, Vy, Vz  Hx, Hy, Hz, radius " + CRLF);
                        // The tally covers facets 600.1, 600.2 and 600.3 of the cylinder.
                        SourceTallyCards = "c Tally definition cards" + CRLF + "c " + CRLF + "fc1 Photon currents from a disk" + CRLF + "f1:p  (600.1 600.2 600.3)     $ Disk Source surface tally" + CRLF + "c1 0.0  1.0   $ Cosine Bins for f1 tally" + CRLF + "c " + CRLF;
                    }
                    else
                    {
                        szCards.Append("c" + CRLF);
                        szCards.Append("c Disk Source Surface Definition Cards" + CRLF);
                        szCards.Append("c" + CRLF);
                        // Example: offset 0, distance 25, thickness 2 and radius 3 write 0.00 0.00
                        // 24.00 for the base, 0.00 0.00 2.00 for the height, then 3.00.
                        szCards.Append("  600  2  rcc  " + m_fSourceOffset.ToString("0.00  ") + "0.00  " + (m_fSourceDistance - m_fSourceThickness / 2).ToString("0.00  ") + "0.00  0.00  " + m_fSourceThickness.ToString("0.00  ") + m_fSourceRadius.ToString("0.00")  + "  $ Disk Vx, Vy, Vz  Hx, Hy, Hz, radius " + CRLF);
                        SourceTallyCards = "c Tally definition cards" + CRLF + "c " + CRLF + "fc1 Photon currents from a disk" + CRLF + "f1:p  (600.1 600.2 600.3)     $ Disk Source surface tally" + CRLF + "c1 0.0  1.0   $ Cosine Bins for f1 tally" + CRLF + "c " + CRLF;
                    }
                    break;

                default:
                    szCards.Append("c" + CRLF);
                    m_szWarningString += "Source-W- Invalid source geometry... set to POINT" + CRLF;
                    break;
            }

            m_szSurfaceCardString = szCards.ToString() + "c" + CRLF;
        }

        /// <summary>
        /// Splitting with an empty separator array splits on whitespace. Example: "26 56 0.5 Fe
        /// iron" adds Z 26, A 56, number 0.5 and comment "Fe iron" with an empty library. Fewer
        /// than five tokens throws IndexOutOfRangeException, non-numeric fields throw
        /// FormatException, and numbers are parsed with the current culture.
        /// </summary>
        public void AddElement(string elementString)
        {
            //passes in the format from component data table (ZZZ AAA NNNNNNN.NN All other info about the element)
            string[] elementData = elementString.Split(new char[0], StringSplitOptions.RemoveEmptyEntries);
            AddElement(int.Parse(elementData[0]), int.Parse(elementData[1]), "", float.Parse(elementData[2]), elementData[3] + " " + elementData[4] );
        }

        /// <summary>
        /// Accepts Z from 1 to 124 and any nonzero number, negative included; otherwise nothing is
        /// added and a warning is appended.
        /// </summary>
        public void AddElement(int Z, int A, string lib, float fNumber, string comment)
        {
            int i = 0;
            if ((Z > 0) && (Z < 125) && (fNumber != 0))
                i = m_oSourceMaterial.AddElement(Z, A, lib, fNumber, comment);
            else m_szWarningString += "Source-W- Invalid source material... not added" + CRLF;
        }
    }
}
