/*
 * Holds one material made of up to 99 elements, each with Z, A, a library tag, a number and a
 * comment, plus a name, number, density and thickness. Elements are added from parsed text or from
 * direct values. The setters replace a zero input with a default and append a note to an internal
 * warning string. Three formatters turn the same element list into a padded card with continuation
 * lines, a comma-separated property line and a compact numeric line.
 */
using System;
using ElementalData;
using System.Text;

namespace SuperSYNTH
{
    public class CMaterial
    {
        private string m_szName;		//OBJECTNAME
        private int m_nNumber;				// IDENTIFICATION NUMBER
        private float m_fDensity;			//density property
        private float m_fThickness;		//thickness property
        /// <summary>
        /// Fixed capacity of 99; slots fill from index 0 in add order, and m_nNumberOfElements
        /// marks the first empty one.
        /// </summary>
        private CElement[] m_aoElements = new CElement[99];
        private int m_nNumberOfElements;
        private string m_szWarningString;
        private string CRLF;

        public CMaterial()
        {
            m_nNumber = 0;
            m_nNumberOfElements = 0;
            m_szName = "element";
            m_szWarningString = string.Empty;
            CRLF = System.Environment.NewLine;
        }

        public int AddElement(string elementString)
        {
            // An empty separator array splits on whitespace. The text needs at least five words:
            // Z, A, number and a two-word comment, with the library tag left empty. For example,
            // "26 56 0.5 $ iron" gives Z 26, A 56, number 0.5 and comment "$ iron". Short or
            // non-numeric input throws here.
            string[] words = elementString.Split(new char[] { }, StringSplitOptions.RemoveEmptyEntries);
            AddElement(int.Parse(words[0]), int.Parse(words[1]), "", float.Parse(words[2]), words[3] + " " + words[4]);
            return 0;
        }

        public int AddElement(int Z, int A, string lib, float fNumber, string comment)
        {
            // Only a Z from 0 to 124 with a nonzero number is stored; A is not checked, and a
            // negative number passes. Rejected input only adds a warning line, and the return is 0
            // in both cases.
            if (Z > -1 && Z < 125 && fNumber != 0)
            {
                m_aoElements[m_nNumberOfElements] = new CElement();
                m_aoElements[m_nNumberOfElements].Z = Z;
                m_aoElements[m_nNumberOfElements].A = A;
                m_aoElements[m_nNumberOfElements].Lib = lib;
                m_aoElements[m_nNumberOfElements].Number = fNumber;
                m_aoElements[m_nNumberOfElements].Comment = comment;
                m_nNumberOfElements++;
            }
            else
                m_szWarningString += "Source-W- Invalid source element... not added" + CRLF;

            return 0;
        }


        public string Get_Name()
        {
            return m_szName;
        }
        public void Set_Name(string arg)
        {
            m_szName = arg;
        }

        public int Get_number()
        {
            return m_nNumber;

        }
        public void Set_number(int arg)
        {
            // A nonzero number keeps its magnitude, so -12 is stored as 12; zero becomes 666 with
            // a warning.
            if (arg != 0)
                m_nNumber = Math.Abs(arg);
            else
            {
                m_nNumber = 666;
                m_szWarningString += "Material-W- Invalid material number... set to 666" + CRLF;
            }
        }

        public float Get_Thickness()
        { return m_fThickness; }
        public void Set_Thickness(float arg)
        {
            // Only zero is replaced; a negative thickness is kept as given.
            if (arg != 0)
                m_fThickness = arg;
            else
            {
                m_fThickness = 1;
                m_szWarningString += "Material-W- Invalid material thickness... set to 1" + CRLF;
            }
        }

        public float Get_Density()
        { return m_fDensity; }

        public void Set_Density(float arg)
        {
            if (arg != 0)
                m_fDensity = arg;
            else
            {
                m_fDensity = 1;
                m_szWarningString += "Material-W- Invalid material density... set to 1" + CRLF;
            }
        }

        public string Get_MaterialString()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                sb.Append("c" + CRLF);
                // The first element shares the line with the m card: Z padded to 2, A as three
                // digits plus a space, the library padded to 3, then the number, all padded to 18
                // together. For Z 26, A 56, an empty library and 0.5, that is "26056     0.5" plus
                // five spaces. With no elements, slot 0 is null, so the exception is swallowed
                // below and only the "c" line is returned.
                sb.Append("m" + m_nNumber.ToString().PadRight(4) + "  " +
                    (m_aoElements[0].Z.ToString().PadLeft(2) +
                     m_aoElements[0].A.ToString("000 ") +
                     m_aoElements[0].Lib.PadRight(3) + " " +
                     m_aoElements[0].Number.ToString()).PadRight(18));
                // The first element's comment is printed only when it still differs from the
                // material name after removing $ and trimming both.
                if (m_aoElements[0].Comment.Replace("$", "").Trim() != m_szName.Trim())
                {
                    if (m_aoElements[0].Comment.StartsWith("$"))
                        sb.Append("   " + m_aoElements[0].Comment.Trim());
                    else
                        sb.Append("   $ " + m_aoElements[0].Comment.Trim());
                }
                if (m_szName.StartsWith("$"))
                    sb.Append("   " + m_szName + ", rho = -" + m_fDensity.ToString() + " g/cc" + CRLF);
                else
                    sb.Append("   $ " + m_szName + ", rho = -" + m_fDensity.ToString() + " g/cc" + CRLF);

                // Remaining elements go on continuation lines indented seven spaces, each followed
                // by its own comment.
                for (int i = 1; i < m_nNumberOfElements; i++)
                    sb.Append("       " +
                      (m_aoElements[i].Z.ToString().PadLeft(2) +
                       m_aoElements[i].A.ToString("000 ") +
                       m_aoElements[i].Lib.PadRight(3) + " " +
                       m_aoElements[i].Number.ToString()).PadRight(18) +
                      "   $" +
                      m_aoElements[i].Comment + CRLF);
            }
            catch
            { }
            // Collapses the doubled $ that appears when a comment already starting with $ follows
            // an added $, so "   $$ iron" becomes "   $ iron".
            return sb.ToString().Replace("$$", "$");
        }

        /// <summary>
        /// Produces "name, density, count, " and then "Z A number comment, " for each element. A
        /// comment without a leading $ is replaced by the element name for Z, and the name table is
        /// loaded first if entry 0 comes back null.
        /// </summary>
        public string MakePropertiesString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(Get_Name() + ", ");
            sb.Append(Get_Density().ToString() + ", ");
            int nb;
            CElement[] els = Get_Elements(out nb);
            sb.Append(nb.ToString() + ", ");
            for (int i = 0; i < nb; i++)
            {
                CElement el2 = els[i];
                sb.Append(el2.Z.ToString() + " ");
                sb.Append(el2.A.ToString() + " ");
                sb.Append(el2.Number.ToString());
                if (el2.Comment.StartsWith("$"))
                    sb.Append(" " + el2.Comment + ", ");
                else
                {
                    if (ElementalData.Elements.ElementNameFromZ(0) == null)
                        ElementalData.Elements.LoadElementNames();
                    sb.Append(" $ " + ElementalData.Elements.ElementNameFromZ(el2.Z) + ", ");
                }
            }
            return sb.ToString();
        }

        public string Get_MaterialRaw()
        {
            StringBuilder sb = new StringBuilder();
            // Writes the count as three digits, then Z and A as three digits and the number for
            // each element. For example, one element 26/56/0.5 gives "001, 026, 056, 0.5".
            sb.Append(m_nNumberOfElements.ToString("000"));
            for (int i = 0; i < m_nNumberOfElements; i++)
                sb.Append(", " + m_aoElements[i].Z.ToString("000") + ", " +
                    m_aoElements[i].A.ToString("000") + ", " +
                    m_aoElements[i].Number.ToString());
            return sb.ToString();
        }

        /// <summary>
        /// A copy with its own number and element list, so numbering one leaves the other as it is.
        /// </summary>
        public CMaterial Copy()
        {
            // MemberwiseClone copies the count and scalar fields. Cloning the array gives the copy
            // its own slots, so adding elements to one does not fill the other's array.
            CMaterial copy = (CMaterial)MemberwiseClone();
            copy.m_aoElements = (CElement[])m_aoElements.Clone();
            return copy;
        }

        /// <summary>
        /// Returns the internal 99-slot array itself, so writes into it change this material.
        /// Callers must stop at nElements, since slots past it are null.
        /// </summary>
        public CElement[] Get_Elements(out int nElements)
        {
            nElements = m_nNumberOfElements;
            return m_aoElements;
        }
    }
}
