/*
 * Holds the size, position, material and colour of one absorber placed above a detector, and turns
 * them into text cards for a geometry input. The absorber number fixes a base of 700 + 10 ×
 * number. That base is the cell number, the first of three surface numbers and the material
 * number, and it also builds the exclusion string that other cells can use to leave the absorber
 * out. Setters replace bad values with defaults and append a line to a warning string rather than
 * throwing. Set_number reads the geometry to choose the exclusion form, so the geometry must be
 * set first. The card getters rebuild their text from the current state on every call.
 */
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
        /// <summary>
        /// Stored upper-case by Set_AbsorberGeometry. Only "DISK" is tested when building cards, so
        /// SPHERE and SHELL both produce the two-sphere shell output.
        /// </summary>
        private string m_szAbsorberGeometry;  //DISK, SPHERE or SHELL
        /// <summary>
        /// For a disk, the z of its bottom plane (or of its lowest edge when flipped). For a shell,
        /// the z of the sphere centre.
        /// </summary>
        private float m_fAbsorberDistance;
        /// <summary>
        /// Becomes the x coordinate of the disk axis, of the flipped disk's left plane, or of the
        /// shell centre.
        /// </summary>
        private float m_fAbsorberOffset;	    //Offset from center of detector...could be used to simulate offset in well shield
        /// <summary>
        /// Disk radius, or inner radius of the shell.
        /// </summary>
        private float m_fAbsorberRadius;
        /// <summary>
        /// Disk height along z (along x when flipped), or radial wall of the shell. Zero is
        /// accepted.
        /// </summary>
        private float m_fAbsorberThickness;
        /// <summary>
        /// Its number is assigned only by Set_number, and its density and name are written into the
        /// cell card.
        /// </summary>
        private CMaterial m_oAbsorberMaterial;
        /// <summary>
        /// Not set by the constructor, so it keeps the default Color value until Set_AbsorberColor
        /// is called.
        /// </summary>
        private System.Drawing.Color m_lAbsorberColor;
        /// <summary>
        /// Cached output, overwritten by each Get_CellDefinitionCards call.
        /// </summary>
        private string m_szCellCardString;
        private string m_szSurfaceCardString;
        private string m_szWarningString;
        /// <summary>
        /// Empty until Set_number runs.
        /// </summary>
        private string m_szExclusionString;
        /// <summary>
        /// When true, the disk's axis lies along x instead of z, so the disk stands on its edge.
        /// </summary>
        private bool m_bDiskFlip;
        /// <summary>
        /// Holds Environment.NewLine, which is a bare line feed on non-Windows systems despite the
        /// field name.
        /// </summary>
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
            // The number is 0 here, but Set_number is not called, so the material number and
            // exclusion string stay unset until it is.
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
            // distance, or its diameter when flipped.
            if (m_szAbsorberGeometry.ToUpper() == "DISK" && m_bDiskFlip)
                return Math.Max(m_fAbsorberRadius, m_fAbsorberOffset + m_fAbsorberThickness) + 1.0F;
            else if (m_szAbsorberGeometry.ToUpper() == "DISK")
                return m_fAbsorberRadius + m_fAbsorberOffset + 1.0F;
            else
                return m_fAbsorberRadius + m_fAbsorberThickness + m_fAbsorberOffset + 1.0F;
        }

        /// <summary>
        /// Worked example with the defaults (distance 24, thickness 1, radius 1): a disk gives 24 +
        /// 1 + 1 = 26; flipped, it gives 24 + 2 + 1 = 27, since the edge-on disk rises a full
        /// diameter; a shell gives 24 + 1 + 1 + 1 = 27.
        /// </summary>
        public float Get_MaxZ()
        {
            if (m_szAbsorberGeometry.ToUpper() == "DISK" && m_bDiskFlip)
                return m_fAbsorberDistance + 2.0F * m_fAbsorberRadius + 1.0F;
            else if (m_szAbsorberGeometry.ToUpper() == "DISK")
                return m_fAbsorberDistance + m_fAbsorberThickness + 1.0F;
            else
                return m_fAbsorberDistance + m_fAbsorberRadius + m_fAbsorberThickness + 1.0F;
        }
        public float Get_MinZ()
        {
            // A disk starts at the distance in both orientations. A shell reaches down by its
            // outer radius from its centre, e.g. 24 − 1 − 1 − 1 = 21.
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

        public void Set_AbsorberGeometry(string arg)
        {
            // Any other value, including a lower-case typo, silently falls back to DISK with no
            // warning. A null argument throws on ToUpper.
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
                // Example: Value 2 gives base 720, material 720 and surfaces 720–722. For a disk
                // the exclusion is "(720: -721: 722)", which is the cell region (-720 721 -722)
                // with signs flipped and the terms joined by colons.
                int numberStart = 700 + (Value * 10);

                m_oAbsorberMaterial.Set_number(numberStart);
                // Compares against the stored geometry, so changing the geometry after this call
                // leaves an exclusion string of the old form.
                if (m_szAbsorberGeometry == "DISK")
                    m_szExclusionString = "(" + numberStart.ToString() + ": -" + (numberStart + 1).ToString()
                                            + ": " + (numberStart + 2).ToString() + ")";
                else
                    m_szExclusionString = "(-" + numberStart.ToString() + ": " + (numberStart + 1).ToString() + ")";


            }
            else
            {
                // A negative number falls back to absorber 0, base 700, and a warning is recorded.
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
            // The distance check applies only while the offset is zero. A well-counter setup
            // should therefore call Set_Offset first, so that a zero distance is accepted without
            // a warning.
            if (m_fAbsorberOffset == 0)
            {
                if (Value > 0)
                    m_fAbsorberDistance = Value;
                else
                {
                    // A non-positive distance is still stored. Only the warning marks it.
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
            // Any non-zero offset, negative included, is accepted. Zero is stored but still
            // appends a warning.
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
            // Only the radius is stored. A non-positive diameter becomes radius 0.5, i.e. diameter
            // 1.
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
            // Zero is allowed here, unlike diameter and density. A negative value becomes 1.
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
            // A non-positive density is replaced by 1 on the material.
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

        public string Get_CellDefinitionCards()
        {
            // Rebuilt on each call, so the card reflects the number, density and name as they are
            // now.
            GenerateCellDefinitionCards();
            return m_szCellCardString;
        }

        private void GenerateCellDefinitionCards()
        {
            StringBuilder cellString = new StringBuilder();

            // Recomputed from the stored number, so the card carries base 700 even if Set_number
            // was never called.
            int numberStart = 700 + (m_nAbsorberNumber * 10);

            if (m_szAbsorberGeometry == "DISK")
            {
                // Example with number 0 and density 11.35: "  700   700  -11.35  (-700 701 -702 )"
                // followed by the importance and a "$" note naming the material. The cell is
                // inside the cylinder, above the bottom plane and below the top plane.
                cellString.Append("  " + numberStart.ToString() + "   " + numberStart.ToString() + "  -" + m_oAbsorberMaterial.Get_Density().ToString()
                        + "  (-" + numberStart.ToString() + " " + (numberStart + 1).ToString() + " -" + (numberStart + 2).ToString() + " )"
                        + "            imp:p 1 $ " + m_oAbsorberMaterial.Get_Name()+ " disk" + CRLF);
            }
            else //shell
            {									
                // Outside the inner sphere and inside the outer one. A SPHERE geometry takes this
                // branch too.
                cellString.Append("  " + numberStart.ToString() + "   " + numberStart.ToString() + "  -" + m_oAbsorberMaterial.Get_Density().ToString()
                        + "  (" + numberStart.ToString() + " -" + (numberStart + 1).ToString() 
                        + " )            imp:p 1 $ " + m_oAbsorberMaterial.Get_Name() + " shell" +  CRLF);
            }
            

            // A lone "c" line follows each block.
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

            if (m_szAbsorberGeometry == "DISK")
            {
                //disk defined by a cylinder and two planes
                if (m_bDiskFlip == true)
                {
                    // The cylinder runs along x and is centred at y 0, z = distance + radius, so
                    // its lowest edge touches the distance. With distance 24, radius 1, offset 0
                    // and thickness 1, this gives c/x 0.0 25 1 and planes at x 0 and x 1.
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

                    // Upright disk: the cylinder sits at x = offset, y 0, with planes at z =
                    // distance and z = distance + thickness, e.g. 24 and 25 with the defaults.
                    surfaceString.Append("  " + numberStart.ToString() + "  3  c/z  " + m_fAbsorberOffset.ToString() + "  0.0  " + m_fAbsorberRadius.ToString() + "  $ Disk x, y, radius" + CRLF);
                    surfaceString.Append("  " + (numberStart + 1).ToString() + "  3  pz   " + m_fAbsorberDistance.ToString() + "  $ Disk bottom" + CRLF);
                    surfaceString.Append("  " + (numberStart + 2).ToString() + "  3  pz   " + (m_fAbsorberDistance + m_fAbsorberThickness).ToString() + "  $ Disk top " + CRLF);
                }
            }
            else //shell
            {   
                // Both spheres are centred at (offset, 0, distance). The inner one uses the radius
                // and the outer one radius + thickness, e.g. 1 and 2 with the defaults.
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
            // An empty separator array splits on whitespace. Five tokens are expected: Z, A,
            // fraction and two words joined into the comment, with the library left empty.
            // Example: "6 12 0.25 a b" gives Z 6, A 12, fraction 0.25, comment "a b". Fewer tokens
            // throw IndexOutOfRangeException, and non-numeric fields throw FormatException.
            string[] sArray;
            sArray = elementString.Split(new Char [0], StringSplitOptions.RemoveEmptyEntries);

            AddElement(int.Parse(sArray[0]), int.Parse(sArray[1]), "", float.Parse(sArray[2]), sArray[3] + " " + sArray[4]);
        }

        public void AddElement(int Z, int A, string lib, float fN, string comment)
        {
            // Z must lie in 1–124 and the fraction must be non-zero (negative values pass).
            // Anything else only records a warning.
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
