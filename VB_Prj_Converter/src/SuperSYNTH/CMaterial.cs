/*
 * Keeps one material, its name, number, density and thickness plus up to 99 elements, and renders
 * it as card text. AddElement checks each element and appends it at the next free slot, and the
 * setters swap zero for a default while adding a line to a warning string. Get_MaterialString
 * writes the card block with the first element on the "m" line beside the name and density,
 * MakePropertiesString and Get_MaterialRaw give comma-separated summaries, and Get_Elements hands
 * out the array with its count.
 */
using ElementalData;
using System;
using System.Text;

namespace SuperSYNTH
  {
  public class CMaterial
    {
    #region Public constructors and destructors

    public CMaterial()
      {
      m_nNumber = 0;
      m_nNumberOfElements = 0;
      m_szName = "element";
      m_szWarningString = string.Empty;
      CRLF = Environment.NewLine;
      }
    #endregion Public constructors and destructors

    #region Public methods

    /// <summary>
    /// Splits on whitespace, so the text needs at least five tokens: Z, A, amount and two words
    /// joined into the comment, e.g. "8 16 2 $ O" gives Z 8, A 16, amount 2 and comment "$ O". The
    /// library is left empty.
    /// </summary>
    public int AddElement(string elementString)
      {
      string[] c = elementString.Split(new char[0], StringSplitOptions.RemoveEmptyEntries);

      this.AddElement(int.Parse(c[0]), int.Parse(c[1]), "", float.Parse(c[2]), c[3] + " " + c[4]);

      return 0;
      }

    /// <summary>
    /// Z must lie from 0 to 124 and the amount must be nonzero; a rejected element only adds a
    /// warning. The element count doubles as the index of the next free slot.
    /// </summary>
    public int AddElement(int Z, int A, string lib, float fNumber, string comment)
      {
      if(Z > -1 && Z < 125 && fNumber != 0.0)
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
        m_szWarningString = m_szWarningString + "Source-W- Invalid source element... not added" + CRLF;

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

    /// <summary>
    /// Negative numbers are stored as their absolute value, so -5 becomes 5; only zero falls back
    /// to 666.
    /// </summary>
    public void Set_number(int arg)
      {
      if(arg != 0)
        m_nNumber = Math.Abs(arg);
      else
        {
        m_nNumber = 666;
        m_szWarningString = m_szWarningString + "Material-W- Invalid material number... set to 666" + CRLF;
        }
      }

    public float Get_Thickness()
      {
      return m_fThickness;
      }

    public void Set_Thickness(float arg)
      {
      if(arg != 0.0)
        m_fThickness = arg;
      else
        {
        m_fThickness = 1f;
        m_szWarningString = m_szWarningString + "Material-W- Invalid material thickness... set to 1" + CRLF;
        }
      }

    public float Get_Density()
      {
      return m_fDensity;
      }

    public void Set_Density(float arg)
      {
      if(arg != 0.0)
        m_fDensity = arg;
      else
        {
        m_fDensity = 1f;
        m_szWarningString = m_szWarningString + "Material-W- Invalid material density... set to 1" + CRLF;
        }
      }

    /// <summary>
    /// Each element is written as Z padded to two columns followed by A in three digits, so Z 8 and
    /// A 16 give " 8016 ", then the library and amount, padded to 18 characters; further elements
    /// go on indented continuation lines.
    /// </summary>
    public string Get_MaterialString()
      {
      StringBuilder stringBuilder = new StringBuilder();
      // With no elements slot 0 is null, the catch takes over, and only the leading "c" line is
      // returned.
      try
        {
        stringBuilder.Append("c" + CRLF);
        stringBuilder.Append("m" + m_nNumber.ToString().PadRight(4) + "  " + (m_aoElements[0].Z.ToString().PadLeft(2) + m_aoElements[0].A.ToString("000 ") + m_aoElements[0].Lib.PadRight(3) + " " + m_aoElements[0].Number.ToString()).PadRight(18));
        // The first comment is dropped when, without its "$" markers, it equals the name, since
        // the name follows on this line.
        if(m_aoElements[0].Comment.Replace("$", "").Trim() != m_szName.Trim())
          {
          if(m_aoElements[0].Comment.StartsWith("$"))
            stringBuilder.Append("   " + m_aoElements[0].Comment.Trim());
          else
            stringBuilder.Append("   $ " + m_aoElements[0].Comment.Trim());
          }
        if(m_szName.StartsWith("$"))
          stringBuilder.Append("   " + m_szName + ", rho = -" + m_fDensity.ToString() + " g/cc" + CRLF);
        else
          stringBuilder.Append("   $ " + m_szName + ", rho = -" + m_fDensity.ToString() + " g/cc" + CRLF);

        for(int i = 1; i < m_nNumberOfElements; i++)
          stringBuilder.Append("       " + (m_aoElements[i].Z.ToString().PadLeft(2) + m_aoElements[i].A.ToString("000 ") + m_aoElements[i].Lib.PadRight(3) + " " + m_aoElements[i].Number.ToString()).PadRight(18) + "   $" + m_aoElements[i].Comment + CRLF);
        }
      catch
        {
        }
      // Comments that already start with "$" become "$$" after the appended marker, and this
      // collapses them to one.
      return stringBuilder.ToString().Replace("$$", "$");
      }

    public string MakePropertiesString()
      {
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append(this.Get_Name() + ", ");
      stringBuilder.Append(this.Get_Density().ToString() + ", ");
      int numberOfElements;
      var elements = this.Get_Elements(out numberOfElements);
      stringBuilder.Append(numberOfElements.ToString() + ", ");
      for(var i = 0; i < numberOfElements; i++)
        {
        var element = elements[i];
        stringBuilder.Append(element.Z.ToString() + " ");
        stringBuilder.Append(element.A.ToString() + " ");
        stringBuilder.Append(element.Number.ToString());
        if(element.Comment.StartsWith("$"))
          stringBuilder.Append(" " + element.Comment + ", ");
        else
          {
          // A null name for Z 0 is taken as the sign that names are not loaded yet, so
          // LoadElementNames runs before the lookup.
          if(Elements.ElementNameFromZ(0) == null)
            Elements.LoadElementNames();
          stringBuilder.Append(" $ " + Elements.ElementNameFromZ(element.Z) + ", ");
          }
        }
      return stringBuilder.ToString();
      }

    /// <summary>
    /// One element with Z 8, A 16 and amount 2 gives "001, 008, 016, 2".
    /// </summary>
    public string Get_MaterialRaw()
      {
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append(m_nNumberOfElements.ToString("000"));
      for(int i = 0; i < m_nNumberOfElements; i++)
        stringBuilder.Append(", " + m_aoElements[i].Z.ToString("000") + ", " + m_aoElements[i].A.ToString("000") + ", " + m_aoElements[i].Number.ToString());
      return stringBuilder.ToString();
      }

    /// <summary>
    /// Returns the backing array itself, so only the first nElements slots hold elements, the rest
    /// are null, and changes made through it affect this material.
    /// </summary>
    public CElement[] Get_Elements(out int nElements)
      {
      nElements = m_nNumberOfElements;
      return m_aoElements;
      }
    #endregion Public methods

    #region Private fields

    private string m_szName;
    private int m_nNumber;
    private float m_fDensity;
    private float m_fThickness;
    private int m_nNumberOfElements;
    private string m_szWarningString;
    private string CRLF;

    private CElement[] m_aoElements = new CElement[99];
    #endregion Private fields
    }
  }
