/*
 * Describes a photon source at a distance along z and an offset along x, as a point, solid sphere,
 * hollow shell or disk, and writes its input cards as text. Setters check their value, fall back
 * to a default and append to a warning string on bad input, and the disk flag picks edge or face
 * view. Each generator switches on the upper-cased type: Get_SDefCards for the source definition,
 * Get_CellDefinitionCards and Get_SurfaceDefinitionCards for cell 660 and surfaces 600 and 601,
 * and Get_Material_List for the material held in a CMaterial. Set_Diameter should precede
 * Set_Thickness and Set_Offset precede Set_Distance, and the static tally text is filled only by
 * the surface generator.
 */
using System;
using System.Text;

namespace SuperSYNTH
  {
  public class CSource
    {
    #region Public constructors and destructors

    /// <summary>
    /// Maps codes 0 to 3 to POINT, SPHERE, SHELL and DISK, and Set_Geometry then picks the matching
    /// exclusion text. Defaults are distance 25, no offset, radius 1, thickness 1 and mass 1.
    /// </summary>
    public CSource(int sourceGeometry)
      {
      switch(sourceGeometry)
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
      Set_Geometry(m_szSourceType);
      m_fSourceDistance = 25f;
      m_fSourceOffset = 0f;
      m_fSourceRadius = 1f;
      m_fSourceThickness = 1f;
      m_fSourceMass = 1f;
      m_oSourceMaterial = new CMaterial();
      m_szCellCardString = string.Empty;
      m_szSurfaceCardString = string.Empty;
      m_szWarningString = string.Empty;
      m_szExclusionString = string.Empty;
      m_szSourceCardString = string.Empty;
      m_bDiskFlip = false;
      CRLF = Environment.NewLine;
      }
    #endregion Public constructors and destructors

    #region Public properties

    /// <summary>
    /// Static, so shared by every CSource: it holds whatever tally text the last surface generation
    /// wrote, and is null before the first one.
    /// </summary>
    public static string SourceTallyCards { get; set; }
    #endregion Public properties

    #region Public methods

    /// <summary>
    /// Radius plus the size of the offset plus a margin of 1; the defaults give 1 + 0 + 1 = 2.
    /// </summary>
    public float Get_MaxXY()
      {
      return m_fSourceRadius + Math.Abs(m_fSourceOffset) + 1f;
      }

    public float Get_MaxZ()
      {
      // Spheres, shells and edge-view disks extend by their radius above the centre, and other
      // types extend by their thickness. For a point source, that is the default thickness of 1, so
      // the maximum is distance + 2.
      if(m_szSourceType.ToUpper() == "SPHERE" || m_szSourceType.ToUpper() == "SHELL" || (m_szSourceType.ToUpper() == "DISK" && m_bDiskFlip))
        return m_fSourceDistance + m_fSourceRadius + 1f;
      else
        return m_fSourceDistance + m_fSourceThickness + 1f;
      }

    /// <summary>
    /// With distance 25, radius 1 and thickness 1, a sphere gives 25 - 1 - 1 = 23 and a face-view
    /// disk gives 25 - 0.5 - 1 = 23.5.
    /// </summary>
    public float Get_MinZ()
      {
      // Face-view cards centre the disk on the distance, so its bottom is at
      // distance - thickness/2. Edge-view disks extend by their radius below the centre.
      if(m_szSourceType.ToUpper() == "DISK" && !m_bDiskFlip)
        return m_fSourceDistance - m_fSourceThickness / 2f - 1f;
      else
        return m_fSourceDistance - m_fSourceRadius - 1f;
      }

    /// <summary>
    /// The positive check applies only while the offset is zero; once Set_Offset has stored a
    /// positive offset, any distance is taken, including zero or negative ones, so calling order
    /// changes the result.
    /// </summary>
    public void Set_Distance(float Value)
      {
      if(m_fSourceOffset == 0.0)
        {
        if(Value > 0.0)
          m_fSourceDistance = Value;
        else
          {
          m_fSourceDistance = 25f;
          m_szWarningString = m_szWarningString + "Source-W- Invalid source distance... set to 25" + CRLF;
          }
        }
      else
        m_fSourceDistance = Value;
      }

    /// <summary>
    /// Only positive offsets are kept; zero also resets to 0 and adds a warning.
    /// </summary>
    public void Set_Offset(float Value)
      {
      if(Value > 0.0)
        m_fSourceOffset = Value;
      else
        {
        m_fSourceOffset = 0f;
        m_szWarningString = m_szWarningString + "Source-W- Invalid source Offset... set to 0" + CRLF;
        }
      }

    public void Set_DiskFlip(bool Value)
      {
      m_bDiskFlip = Value;
      }

    /// <summary>
    /// Matches case-insensitively but stores the value as passed. The exclusion text names the
    /// source surfaces: inside 600 for disks and spheres, and inside 600 but outside 601 for
    /// shells; a point source has none.
    /// </summary>
    public void Set_Geometry(string Value)
      {
      switch(Value.ToUpper())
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
          m_szWarningString = m_szWarningString + "Source-W- Invalid source geometry... set to POINT" + CRLF;
          break;
        }
      }

    /// <summary>
    /// Stores half the diameter as radius, so 4 gives 2; the fallback radius of 0.5 matches the
    /// diameter of 1 named in the warning.
    /// </summary>
    public void Set_Diameter(float Value)
      {
      if(Value > 0.0)
        m_fSourceRadius = Value / 2f;
      else
        {
        m_fSourceRadius = 0.5f;
        m_szWarningString = m_szWarningString + "Source-W- Invalid source Diameter... set to 1" + CRLF;
        }
      }

    /// <summary>
    /// For shells this must follow Set_Diameter, because the clamp below compares against the
    /// radius stored at that moment.
    /// </summary>
    public void Set_Thickness(float Value)
      {
      if(Value > 0.0)
        m_fSourceThickness = Value;
      else
        {
        m_fSourceThickness = 1f;
        m_szWarningString = m_szWarningString + "Source-W- Invalid source Thickness... set to 1" + CRLF;
        }
      // A shell's inner radius is its radius less its thickness, so the thickness must stay below
      // the radius that Set_Diameter gave.
      if(m_szSourceType.ToUpper() == "SHELL" && m_fSourceThickness >= m_fSourceRadius)
        {
        // Radius 2 with thickness 3 ends as thickness 1, giving an inner radius of 1.
        m_fSourceThickness = m_fSourceRadius / 2f;
        m_szWarningString = m_szWarningString + "Source-W- Invalid shell Thickness... set to half the radius" + CRLF;
        }
      }

    public void Set_mass(float Value)
      {
      if(Value > 0.0)
        m_fSourceMass = Value;
      else
        {
        m_fSourceMass = 1f;
        m_szWarningString = m_szWarningString + "Source-W- Invalid source mass ... set to 1" + CRLF;
        }
      }

    /// <summary>
    /// Values at or below zero are replaced here, since CMaterial.Set_Density replaces only zero.
    /// </summary>
    public void Set_Density(float Value)
      {
      if(Value > 0.0)
        m_oSourceMaterial.Set_Density(Value);
      else
        {
        m_oSourceMaterial.Set_Density(1f);
        m_szWarningString = m_szWarningString + "Source-W- Invalid source Density... set to 1" + CRLF;
        }
      }

    /// <summary>
    /// Non-positive numbers become 666 here, so the material's own sign handling never sees them.
    /// </summary>
    public void Set_MaterialNumber(int Value)
      {
      if(Value > 0)
        m_oSourceMaterial.Set_number(Value);
      else
        {
        m_oSourceMaterial.Set_number(666);
        m_szWarningString = m_szWarningString + "Source-W- Invalid source Number... set to 666" + CRLF;
        }
      }

    public void Set_MaterialName(string Value)
      {
      m_oSourceMaterial.Set_Name(Value);
      }

    public string Get_ExclusionString()
      {
      return m_szExclusionString;
      }

    /// <summary>
    /// Position is (offset, 0, distance) and energy comes from distribution 5; spheres sample
    /// radius from 0 to R and shells from R - thickness to R. Disks also sample extent over the
    /// thickness: edge view shifts x back by half the thickness along the x axis, face view shifts
    /// z along the z axis, so distance 25 and thickness 2 give z 24.
    /// </summary>
    public string Get_SDefCards()
      {
      StringBuilder sb = new StringBuilder();
      sb.Append("c" + CRLF);
      sb.Append("c Source definition cards" + CRLF);
      sb.Append("c" + CRLF);
      switch(m_szSourceType.ToUpper())
        {
        case "POINT":
          sb.Append("c Point Source" + CRLF);
          sb.Append("c" + CRLF);
          sb.Append("sdef  pos= " + m_fSourceOffset.ToString() + "  0  " + m_fSourceDistance.ToString() + "  erg=d5" + CRLF);
          break;

        case "SPHERE":
          sb.Append("c Spherical Source" + CRLF);
          sb.Append("c" + CRLF);
          sb.Append("sdef rad=d1  pos= " + m_fSourceOffset.ToString() + "  0  " + m_fSourceDistance.ToString() + "  erg=d5" + CRLF);
          sb.Append("si1  0  " + m_fSourceRadius.ToString() + "  $ Sphere radius " + CRLF);
          break;

        case "SHELL":
          sb.Append("c Shell Source" + CRLF);
          sb.Append("c" + CRLF);
          sb.Append("sdef rad=d1  pos= " + m_fSourceOffset.ToString() + "  0  " + m_fSourceDistance.ToString() + "  erg=d5" + CRLF);
          sb.Append("si1  " + (m_fSourceRadius - m_fSourceThickness).ToString() + "   " + m_fSourceRadius.ToString() + "  $ Shell radius " + CRLF);
          break;

        case "DISK":
          if(m_bDiskFlip)
            {
            sb.Append("c Disk Source: Edge View" + CRLF);
            sb.Append("c" + CRLF);
            sb.Append("sdef rad=d1 ext=d2 pos= " + (m_fSourceOffset - m_fSourceThickness / 2f).ToString() + "  0  " + m_fSourceDistance.ToString() + "  axs 1 0 0 erg=d5" + CRLF);
            sb.Append("si1  0  " + m_fSourceRadius.ToString() + "  $ Disk radius " + CRLF);
            sb.Append("si2  0  " + m_fSourceThickness.ToString() + "  $ Disk thickness " + CRLF);
            break;
            }
          else
            {
            sb.Append("c Disk Source: Face View" + CRLF);
            sb.Append("c" + CRLF);
            sb.Append("sdef rad=d1 ext=d2 pos= " + m_fSourceOffset.ToString() + "  0  " + (m_fSourceDistance - m_fSourceThickness / 2f).ToString() + "  axs 0 0 1 erg=d5" + CRLF);
            sb.Append("si1  0  " + m_fSourceRadius.ToString() + "  $ Disk radius " + CRLF);
            sb.Append("si2  0  " + m_fSourceThickness.ToString() + "  $ Disk thickness " + CRLF);
            break;
            }

        default:
          sb.Append("c Point Source" + CRLF);
          sb.Append("c" + CRLF);
          sb.Append("sdef  pos= " + m_fSourceOffset.ToString() + "  0  " + m_fSourceDistance.ToString() + "  axs 0 0 1 erg=d5" + CRLF);
          m_szWarningString = m_szWarningString + "Source-W- Invalid source geometry... set to POINT" + CRLF;
          break;
        }
      sb.Append("c" + CRLF);
      sb.Append("c Remember! The calculated efficiency is per photon emitted, so if you have more" + CRLF);
      sb.Append("c than one photon energy, and they are all equally probable, multiply by N" + CRLF);
      sb.Append("c" + CRLF);
      // Closes with the column header for distribution 5, which erg=d5 refers to; no energy rows
      // are written here.
      sb.Append(" #   si5    sp5" + CRLF);
      sb.Append("     L       D" + CRLF);
      return sb.ToString();
      }

    public CMaterial Get_Material()
      {
      return m_oSourceMaterial;
      }

    /// <summary>
    /// Point sources have no material, so they yield empty text.
    /// </summary>
    public string Get_Material_List()
      {
      if(m_szSourceType != "POINT")
        {
        var szMaterial = "c" + CRLF + "c Volume Source Material Cards" + CRLF;
        return szMaterial + m_oSourceMaterial.Get_MaterialString();
        }
      else
        return string.Empty;
      }

    /// <summary>
    /// Rebuilds the text from the current state on every call, so later setter changes show up.
    /// </summary>
    public string Get_CellDefinitionCards()
      {
      GenerateCellDefinitionCards();
      return m_szCellCardString;
      }

    /// <summary>
    /// Cell 660 fills the inside of surface 600 with the source material at its negative density,
    /// and for shells also lies outside 601, leaving the hollow core. A point source gets no cell,
    /// and every result ends with a "c" line.
    /// </summary>
    private void GenerateCellDefinitionCards()
      {
      StringBuilder sb = new StringBuilder();
      switch(m_szSourceType.ToUpper())
        {
        case "POINT":
          break;

        case "SPHERE":
          sb.Append("c" + CRLF);
          sb.Append("c Sphere Source Cell Definition Cards" + CRLF);
          sb.Append("c" + CRLF);
          sb.Append("  660   606  -" + m_oSourceMaterial.Get_Density().ToString() + " (-600 )                     imp:p 1 $ " + m_oSourceMaterial.Get_Name() + " Source-sphere" + CRLF);
          break;

        case "SHELL":
          sb.Append("c" + CRLF);
          sb.Append("c Shell Source Cell Definition Cards" + CRLF);
          sb.Append("c" + CRLF);
          sb.Append("  660   606  -" + m_oSourceMaterial.Get_Density().ToString() + " (-600 601 )                 imp:p 1 $ " + m_oSourceMaterial.Get_Name() + " Source-shell" + CRLF);
          break;

        case "DISK":
          sb.Append("c" + CRLF);
          sb.Append("c Disk Source Cell Definition Cards" + CRLF);
          sb.Append("c" + CRLF);
          sb.Append("  660   606  -" + m_oSourceMaterial.Get_Density().ToString() + " (-600 )            imp:p 1 $ " + m_oSourceMaterial.Get_Name() + " Source-disk" + CRLF);
          break;

        default:
          sb.Append("c" + CRLF);
          m_szExclusionString = string.Empty;
          m_szWarningString = m_szWarningString + "Source-W- Invalid source geometry... set to POINT" + CRLF;
          break;
        }
      m_szCellCardString = sb.ToString() + "c" + CRLF;
      }

    /// <summary>
    /// Also replaces the static SourceTallyCards, so call this before reading that property.
    /// </summary>
    public string Get_SurfaceDefinitionCards()
      {
      GenerateSurfaceDefinitionCards();
      return m_szSurfaceCardString;
      }

    /// <summary>
    /// Surfaces are spheres centred at (offset, 0, distance): 600 with the source radius and, for
    /// shells, 601 with radius minus thickness. A point source gets a 0.05 sphere so the f1 current
    /// tally has a surface to cross.
    /// </summary>
    private void GenerateSurfaceDefinitionCards()
      {
      StringBuilder sb = new StringBuilder();
      switch(m_szSourceType.ToUpper())
        {
        case "POINT":
          sb.Append("c" + CRLF);
          sb.Append("c Point Source Surface Definition Cards" + CRLF);
          sb.Append("c" + CRLF);
          sb.Append("  600  2  s    " + m_fSourceOffset.ToString() + "  0.0  " + m_fSourceDistance.ToString() + "  0.05  $ Sphere x, y, z, radius" + CRLF);
          SourceTallyCards = "c " + CRLF + "c Tally definition cards" + CRLF + "c " + CRLF + "fc1 Photon currents through a spherical surface" + CRLF + "f1:p  600     $ Point Source \"surface\" tally" + CRLF + "c1 0.0  1.0   $ Cosine Bins for f1 tally" + CRLF + "c " + CRLF;
          break;

        case "SPHERE":
          sb.Append("c" + CRLF);
          sb.Append("c Spherical Source Surface Definition Cards" + CRLF);
          sb.Append("c" + CRLF);
          sb.Append("  600  2  s    " + m_fSourceOffset.ToString() + "  0.0  " + m_fSourceDistance.ToString() + "  " + m_fSourceRadius.ToString() + "  $ Sphere x, y, z, radius" + CRLF);
          SourceTallyCards = "c " + CRLF + "c Tally definition cards" + CRLF + "c " + CRLF + "fc1 Photon currents through a spherical surface" + CRLF + "f1:p  600     $ Spherical Source surface tally" + CRLF + "c1 0.0  1.0   $ Cosine Bins for f1 tally" + CRLF + "c " + CRLF;
          break;

        case "SHELL":
          sb.Append("c" + CRLF);
          sb.Append("c Shell Source Surface Definition Cards" + CRLF);
          sb.Append("c" + CRLF);
          sb.Append("  600  2  s    " + m_fSourceOffset.ToString() + "  0.0  " + m_fSourceDistance.ToString() + "  " + m_fSourceRadius.ToString() + "  $ Shell x, y, z, outer radius" + CRLF);
          sb.Append("  601  2  s    " + m_fSourceOffset.ToString() + "  0.0  " + m_fSourceDistance.ToString() + "  " + (m_fSourceRadius - m_fSourceThickness).ToString() + "  $ Shell x, y, z, inner radius " + CRLF);
          SourceTallyCards = "c " + CRLF + "c Tally definition cards" + CRLF + "c " + CRLF + "fc1 Photon currents through a spherical surface" + CRLF + "f1:p  600     $ Shell Source surface tally" + CRLF + "c1 0.0  1.0   $ Cosine Bins for f1 tally" + CRLF + "c " + CRLF;
          break;

        case "DISK":
          if(m_bDiskFlip)
            {
            sb.Append("c" + CRLF);
            sb.Append("c Disk Source (Edge View) Surface Definition Cards" + CRLF);
            sb.Append("c" + CRLF);
            // The rcc body takes a base point, an axis vector whose length is the thickness, and a
            // radius; edge view lays the axis along x, starting half a thickness before the
            // offset. Values use two decimals.
            sb.Append("  600  2  rcc  " + (m_fSourceOffset - m_fSourceThickness / 2f).ToString("0.00  ") + "0.00  " + m_fSourceDistance.ToString("0.00  ") + m_fSourceThickness.ToString("0.00  ") + "0.00  0.00  " + m_fSourceRadius.ToString("0.00") + "  $ Disk Vx, Vy, Vz  Hx, Hy, Hz, radius " + CRLF);
            // The tally lists the three facets of surface 600; the disk tally strings start
            // without the leading "c " line the other types write.
            SourceTallyCards = "c Tally definition cards" + CRLF + "c " + CRLF + "fc1 Photon currents from a disk" + CRLF + "f1:p  (600.1 600.2 600.3)     $ Disk Source surface tally" + CRLF + "c1 0.0  1.0   $ Cosine Bins for f1 tally" + CRLF + "c " + CRLF;
            break;
            }
          else
            {
            sb.Append("c" + CRLF);
            sb.Append("c Disk Source Surface Definition Cards" + CRLF);
            sb.Append("c" + CRLF);
            // Face view puts the base half a thickness below the distance with the axis along z,
            // so distance 25 and thickness 2 give a base at z 24.00.
            sb.Append("  600  2  rcc  " + m_fSourceOffset.ToString("0.00  ") + "0.00  " + (m_fSourceDistance - m_fSourceThickness / 2f).ToString("0.00  ") + "0.00  0.00  " + m_fSourceThickness.ToString("0.00  ") + m_fSourceRadius.ToString("0.00") + "  $ Disk Vx, Vy, Vz  Hx, Hy, Hz, radius " + CRLF);
            SourceTallyCards = "c Tally definition cards" + CRLF + "c " + CRLF + "fc1 Photon currents from a disk" + CRLF + "f1:p  (600.1 600.2 600.3)     $ Disk Source surface tally" + CRLF + "c1 0.0  1.0   $ Cosine Bins for f1 tally" + CRLF + "c " + CRLF;
            break;
            }

        default:
          sb.Append("c" + CRLF);
          m_szWarningString = m_szWarningString + "Source-W- Invalid source geometry... set to POINT" + CRLF;
          break;
        }
      m_szSurfaceCardString = sb.ToString() + "c" + CRLF;
      }

    /// <summary>
    /// Same five-token format as CMaterial.AddElement, e.g. "8 16 2 $ O".
    /// </summary>
    public void AddElement(string elementString)
      {
      string[] c = elementString.Split(new char[0], StringSplitOptions.RemoveEmptyEntries);
      this.AddElement(int.Parse(c[0]), int.Parse(c[1]), "", float.Parse(c[2]), c[3] + " " + c[4]);
      }

    /// <summary>
    /// Requires Z of at least 1, stricter than CMaterial, which also accepts 0.
    /// </summary>
    public void AddElement(int Z, int A, string lib, float fNumber, string comment)
      {
      int tempInt = 0;
      if(Z > 0 && Z < 125 && fNumber != 0.0)
        tempInt = m_oSourceMaterial.AddElement(Z, A, lib, fNumber, comment);
      else
        m_szWarningString = m_szWarningString + "Source-W- Invalid source material... not added" + CRLF;
      }
    #endregion Public methods

    #region Private fields

    private float m_fSourceDistance;
    private float m_fSourceOffset;
    /// <summary>
    /// Keeps the casing given to Set_Geometry; the generators compare its upper-cased form.
    /// </summary>
    private string m_szSourceType;
    private float m_fSourceRadius;
    private float m_fSourceThickness;
    private float m_fSourceMass;
    private CMaterial m_oSourceMaterial;
    private string m_szCellCardString;
    private string m_szSurfaceCardString;
    private string m_szWarningString;
    private string m_szExclusionString;
    private string m_szSourceCardString;
    /// <summary>
    /// True selects the edge-view disk, with its axis along x, instead of the face view along z.
    /// </summary>
    private bool m_bDiskFlip;
    private string CRLF;
    #endregion Private fields
    }
  }
