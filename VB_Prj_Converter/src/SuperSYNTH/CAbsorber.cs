/*
 * Describes one absorber in a simulation geometry: its shape, size, position and material, and the
 * card text built from them. Setters check their input, put defaults in place of bad values and
 * add warning lines to an accumulated string. Set_number fixes a card-number base of 700 + 10 ×
 * number, which the material number, the exclusion string and both generated card sets all use.
 * The exclusion string is built from the geometry current at that call, so the geometry should be
 * set before the number. Cell and surface cards are rebuilt from the current fields on every Get_
 * call.
 */
using System;

using System.Text;

using System.Drawing;

namespace SuperSYNTH
{
    public class CAbsorber
    {
        #region Constructors

        /// <summary>
        /// Defaults describe a flat disk of radius 1 and thickness 1, centred on the z axis, with
        /// its bottom face at 24. The colour is left at default(Color) until Set_AbsorberColor is
        /// called.
        /// </summary>
        public CAbsorber()
        {
            m_szAbsorberGeometry = "DISK";
            m_fAbsorberDistance = 24.0F;
            m_fAbsorberOffset = 0.0F;
            m_fAbsorberRadius = 1.0F;
            m_fAbsorberThickness = 1.0F;

            m_oAbsorberMaterial = new CMaterial();

            m_szCellCardString = string.Empty;
            m_szSurfaceCardString = string.Empty;
            m_szWarningString = string.Empty;
            m_szExclusionString = string.Empty;

            m_bDiskFlip = false;

            m_nAbsorberNumber = 0;

            CRLF = Environment.NewLine;

        }//endconstructor()
        #endregion

        #region publicFunctions

        public Color Get_AbsorberColor()
        {
            return m_lAbsorberColor;
        }

        public void Set_AbsorberColor(Color Value)
        {
            m_lAbsorberColor = Value;
        }
        #endregion

        #region getset
        /// <summary>
        /// Gives the half-width of a bounding region with a margin of 1. With the defaults (disk,
        /// not flipped, radius 1, offset 0) this is 1 + 0 + 1 = 2. For a flipped disk the extent is
        /// the larger of the radius and the far x face, offset + thickness.
        /// </summary>
        public float Get_MaxXY()
        {
            if (m_szAbsorberGeometry.ToUpper() == "DISK")
                return (m_bDiskFlip ? Math.Max(m_fAbsorberRadius, m_fAbsorberOffset + m_fAbsorberThickness) : m_fAbsorberRadius + m_fAbsorberOffset) + 1.0F;
            else
                return (m_fAbsorberRadius + m_fAbsorberThickness + m_fAbsorberOffset + 1.0F);
        }//end get_maxxy()

        /// <summary>
        /// Upper z bound with a margin of 1. With the defaults it is 24 + 1 + 1 = 26. A flipped
        /// disk stands on edge and spans a full diameter in z, giving 24 + 2 + 1 = 27.
        /// </summary>
        public float Get_MaxZ()
        {
            if (m_szAbsorberGeometry.ToUpper() == "DISK")
                return (m_fAbsorberDistance + (m_bDiskFlip ? m_fAbsorberRadius * 2.0F : m_fAbsorberThickness) + 1.0F);
            else
                return (m_fAbsorberDistance + m_fAbsorberRadius + m_fAbsorberThickness + 1.0F);
        }//end get_maxZ()

        /// <summary>
        /// A disk starts at the distance, so its lower bound is distance − 1, or 23 with the
        /// defaults. A sphere or shell is centred at the distance: 24 − 1 − 1 − 1 = 21.
        /// </summary>
        public float Get_MinZ()
        {
            if (m_szAbsorberGeometry.ToUpper() == "DISK")
                return (m_fAbsorberDistance - 1.0F);
            else
                return (m_fAbsorberDistance - m_fAbsorberRadius - m_fAbsorberThickness - 1.0F);
        }//end get_MinZ()

        public string Get_AbsorberGeometry()
        {
            return m_szAbsorberGeometry;
        }

        /// <summary>
        /// Any value other than the three accepted shapes, compared without regard to case, falls
        /// back to DISK. No warning is added when this happens.
        /// </summary>
        public void Set_AbsorberGeometry(string arg)
        {
            string szArg = arg.ToUpper();
            if (szArg == "DISK" || szArg == "SPHERE" || szArg == "SHELL")
            {
                m_szAbsorberGeometry = szArg;
            }
            else
            {
                m_szAbsorberGeometry = "DISK";
            }
        }

        public int Get_number()
        {
            return m_nAbsorberNumber;
        }

        /// <summary>
        /// Negative values reset the number to 0, use base 700 and add a warning. For example, 2
        /// gives base 720. A disk then gets "(720: -721: 722)" and any other shape gets "(-720:
        /// 721)". These name the surfaces written by GenerateSurfaceDefinitionCards.
        /// </summary>
        public void Set_number(int Value)
        {
            if (Value >= 0)
            {
                m_nAbsorberNumber = Value;

                int delta = 700 + (Value * 10);

                m_oAbsorberMaterial.Set_number(delta);

                if (m_szAbsorberGeometry == "DISK")
                    m_szExclusionString = "(" + delta + ": -" + (delta + 1) + ": " + (delta + 2) + ")";
                else
                    m_szExclusionString = "(-" + delta + ": " + (delta + 1) + ")";
            }
            else
            {
                m_nAbsorberNumber = 0;
                
                m_oAbsorberMaterial.Set_number(700);

                if (m_szAbsorberGeometry == "DISK")
                    m_szExclusionString = "(700: -701: 702)";
                else
                    m_szExclusionString = "(-700: 701)";

                m_szWarningString += "Absorber-W- Invalid Absorber Number... set to 0" + CRLF;
            }
        }

        public float Get_Distance()
        {
            return m_fAbsorberDistance;
        }

        /// <summary>
        /// The value is stored in every case. A warning is added only when the offset is zero and
        /// the value is not positive.
        /// </summary>
        public void Set_Distance(float Value)
        {
            if (m_fAbsorberOffset == 0.0F)
            {
                if (Value > 0.0F)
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

        public float Get_Offset()
        {
            return m_fAbsorberOffset;
        }

        /// <summary>
        /// A zero offset is stored as 0 and adds a warning line.
        /// </summary>
        public void Set_Offset(float Value)
        {
            if (Value != 0.0F)
                m_fAbsorberOffset = Value;
            else
            {
                m_fAbsorberOffset = 0.0F;
                m_szWarningString = m_szWarningString + "Absorber-W- Invalid Absorber distance...Absorber not added" + CRLF;
            }

        }

        public bool Get_DiskFlip()
        {
            return m_bDiskFlip;
        }

        public void Set_DiskFlip(bool Value)
        {
            m_bDiskFlip = Value;
        }

        public float Get_Diameter()
        {
            return (m_fAbsorberRadius * 2.0F);
        }

        /// <summary>
        /// Only the radius is kept. A non-positive diameter sets the radius to 0.5, which is a
        /// diameter of 1.
        /// </summary>
        public void Set_Diameter(float Value)
        {
            if (Value > 0.0F)
                m_fAbsorberRadius = Value / 2.0F;
            else
            {
                m_fAbsorberRadius = 0.5F;

                m_szWarningString = m_szWarningString + "Absorber-W- Invalid Absorber Diameter... set to 1" + CRLF;
            }
        }

        public float Get_Thickness()
        {
            return m_fAbsorberThickness;
        }

        /// <summary>
        /// Zero is accepted; only a negative thickness is replaced by 1.
        /// </summary>
        public void Set_Thickness(float Value)
        {
            if (Value >= 0.0F)
                m_fAbsorberThickness = Value;
            else
            {
                m_fAbsorberThickness = 1.0F;

                m_szWarningString = m_szWarningString + "Absorber-W- Invalid Absorber Thickness... set to 1" + CRLF;
            }
        }

        public float Get_Density()
        {
            return m_oAbsorberMaterial.Get_Density();
        }

        /// <summary>
        /// The density is held by the material object, not by the absorber.
        /// </summary>
        public void Set_Density(float Value)
        {
            if (Value > 0.0F)
                m_oAbsorberMaterial.Set_Density(Value);
            else
            {
                m_oAbsorberMaterial.Set_Density(1.0F);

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
        #endregion

        public string Get_Material_List()
        {
            return m_oAbsorberMaterial.Get_MaterialString();
        }

        public string Get_CellDefinitionCards()
        {
            GenerateCellDefinitionCards();
            return m_szCellCardString;
        }

        /// <summary>
        /// Writes one cell line whose number and material number are both the base. The density is
        /// written with a leading minus. A disk cell is bounded by its cylinder and its two planes;
        /// any other shape lies between its two spheres. A "c" line ends the block.
        /// </summary>
        private void GenerateCellDefinitionCards()
        {
            StringBuilder sb = new StringBuilder();

            // This base must match the one used in Set_number and GenerateSurfaceDefinitionCards,
            // or the cell would refer to surfaces that don't exist.
            int delta = 700 + (m_nAbsorberNumber * 10);

            if (m_szAbsorberGeometry == "DISK")
                sb.Append("  " + delta + "   " + delta + "  -" +
                                m_oAbsorberMaterial.Get_Density().ToString() +
                                "  (-" + delta + " " + (delta + 1) + " -" +
                                (delta + 2) + " )            imp:p 1 $ " +
                                m_oAbsorberMaterial.Get_Name() + " disk" + CRLF);
            else
                sb.Append("  " + delta + "   " + delta + "  -" +
                                m_oAbsorberMaterial.Get_Density().ToString() +
                                "  (" + delta + " -" + (delta + 1) + " )            imp:p 1 $ " +
                                m_oAbsorberMaterial.Get_Name() + " shell" + CRLF);

            m_szCellCardString = sb.ToString() + "c" + CRLF;

        }//end GenerateCellCards()

        public string Get_SurfaceDefinitionCards()
        {
            GenerateSurfaceDefinitionCards();
            return m_szSurfaceCardString;
        }

        /// <summary>
        /// A DISK gets three surfaces: base, base + 1 and base + 2. Every other shape, SPHERE
        /// included, gets two concentric spheres.
        /// </summary>
        private void GenerateSurfaceDefinitionCards()
        {
            StringBuilder sb = new StringBuilder();

            int delta = 700 + (m_nAbsorberNumber * 10);
            if (m_szAbsorberGeometry == "DISK")
            {
                // Flipped: the cylinder runs along x, centred at y = 0 and z = distance + radius,
                // so the disk spans z from the distance to distance + 2r, matching Get_MaxZ. The
                // two x planes sit at offset and offset + thickness.
                if (m_bDiskFlip)
                {
                    sb.Append("c Disk (Edge View) " + CRLF);
                    sb.Append("c" + CRLF);
                    sb.Append("  " + delta + "  3  c/x   0.0  " +
                                    (m_fAbsorberDistance + m_fAbsorberRadius) +
                                    "    " + m_fAbsorberRadius + "  $ Disk y, z, radius" + CRLF);
                    sb.Append("  " + (delta + 1) + "  3  px   " + m_fAbsorberOffset + "  $ Disk left" + CRLF);
                    sb.Append("  " + (delta + 2) + "  3  px   " + (m_fAbsorberOffset + m_fAbsorberThickness) + "  $ Disk right " + CRLF);

                }
                else
                {
                    // Not flipped: the cylinder runs along z and is centred at x = offset. The two
                    // z planes lie at distance and distance + thickness.
                    sb.Append("c Disk " + CRLF);
                    sb.Append("c" + CRLF);
                    sb.Append("  " + delta + "  3  c/z  " + m_fAbsorberOffset + "  0.0  " +
                                m_fAbsorberRadius + "  $ Disk x, y, radius" + CRLF);
                    sb.Append("  " + (delta + 1) + "  3  pz   " + m_fAbsorberDistance + "  $ Disk bottom" + CRLF);
                    sb.Append("  " + (delta + 2) + "  3  pz   " + (m_fAbsorberDistance + m_fAbsorberThickness) + "  $ Disk top " + CRLF);
                }

            }
            else
            {
                // Both spheres are centred at (offset, 0, distance). Their radii are r and r +
                // thickness.
                sb.Append("c Shell " + CRLF);
                sb.Append("c" + CRLF);
                sb.Append("  " + delta + "  3  s    " + m_fAbsorberOffset + "  0.0  " +
                            m_fAbsorberDistance + "    " + m_fAbsorberRadius + "  $ Shell x, y, z, inner radius" + CRLF);
                sb.Append("  " + (delta + 1) + "  3  s    " + m_fAbsorberOffset + "  0.0  " +
                            m_fAbsorberDistance + "    " + (m_fAbsorberRadius + m_fAbsorberThickness) +
                            "  $ Shell x, y, z, outer radius " + CRLF);
            }

            m_szSurfaceCardString = sb.ToString() + "c" + CRLF;
        }//end GenerateSurfaceDefinitionCards()

        /// <summary>
        /// Splitting on an empty char array splits on whitespace. At least five tokens are needed:
        /// Z, A, number density and two comment words. For example, "26 56 0.5 iron natural" gives
        /// Z 26, A 56, density 0.5 and comment "iron natural", with an empty library. Too few
        /// tokens or unparsable numbers throw.
        /// </summary>
        public void AddElement(string elementString)
        {
            string[] tokens = elementString.Split(new char[0], StringSplitOptions.RemoveEmptyEntries);

            AddElement(int.Parse(tokens[0]), int.Parse(tokens[1]), "",
                       float.Parse(tokens[2]), tokens[3] + " " + tokens[4]);
        }

        /// <summary>
        /// The element is passed to the material only when Z is from 1 to 124 and the number
        /// density is nonzero. Otherwise a warning is added and nothing else changes.
        /// </summary>
        public void AddElement(int Z, int A, string lib, float fN, string comment)
        {
            int error_code = 0;

            if ((Z > 0 && Z < 125) && fN != 0.0F)
                error_code = m_oAbsorberMaterial.AddElement(Z, A, lib, fN, comment);
            else
                m_szWarningString = m_szWarningString + "Absorber-W- Invalid Absorber material... not added" + CRLF;
        }

        /// <summary>
        /// Returns the absorber's own material object, so changes made through it affect later
        /// cards.
        /// </summary>
        public CMaterial Get_Material()
        {
            return m_oAbsorberMaterial;
        }

        #region private variables

        private int m_nAbsorberNumber;                          // Absorber instance #.  0 - N;
        private string m_szAbsorberGeometry;                    // Absorber type: Disk, Sphere, Shell.
        private float m_fAbsorberDistance;                      // Disk/Hemisphere center distance
        private float m_fAbsorberOffset;                        // Offset x or y
        private float m_fAbsorberRadius;                        // Disk/Hemisphere Radius (cm)
        private float m_fAbsorberThickness;                     // Disk Thickness(cm)
        private CMaterial m_oAbsorberMaterial;                  // Absorber Material
        private Color m_lAbsorberColor;                     // Color of Absorber
        private string m_szCellCardString;                      // String capturing typeinput for Cell cards
        private string m_szSurfaceCardString;                   // String capturing typeinput for surface cards
        /// <summary>
        /// Each setter that rejects a value adds one line here.
        /// </summary>
        private string m_szWarningString;                       // String capturing warning
        private string m_szExclusionString;                     // String capturing exlusion region
        private bool m_bDiskFlip;                               // True if disk is to be rotated about x-axis instead of z axis
        /// <summary>
        /// Set in the constructor to Environment.NewLine. It ends every warning line and every card
        /// line.
        /// </summary>
        private string CRLF;
        #endregion
    }//end of class CAbsorber
}
