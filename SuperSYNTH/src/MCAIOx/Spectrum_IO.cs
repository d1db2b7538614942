/*
 * Picks a format-specific reader or writer for a spectrum file from its file extension, matched
 * without regard to case. It also keeps static state shared with those readers and writers: the
 * loaded spectra array, the last file paths, and the 1-based positions of the open and save dialog
 * filters. Reads and writes report problems by returning message text instead of throwing. Before
 * writing, channels that hold the display offset are set back to zero, and afterwards zero
 * channels get the offset again. Helpers for splitting delimited text lines and for turning date
 * strings into C_Time values sit alongside.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;

namespace MCAIOx
{
  public class Spectrum_IO
  {
    /// <summary>
    /// Joins the first line of each returned error message to the extra detail text from the
    /// reader.
    /// </summary>
    static readonly string newLine = Environment.NewLine;
    /// <summary>
    /// Zero counts are stored as this value so a log-scale plot has something to draw.
    /// WriteSpectrum puts 0 back for the file it writes, then restores the offset.
    /// </summary>
    public const float logDisplayOffset = 0.100123f;      // Show zero's as non-zero values

    /// <summary>
    /// Passed through to every reader. Only spectrum resets PrimarySpectrumIndex after a successful
    /// read.
    /// </summary>
    public enum SpectrumType { spectrum, background, reference };
    public enum fwtype { fwhmvseqn, fwhmbychannel };          // lFWtype: 0 FWHM in energy, 1 FWHM in channels
    public enum energyUnits { energyUnitsKeV, energyUnitsMeV };

    /// <summary>
    /// Slots 0 to nPrimarySpectra-1 hold primary spectra, followed by background and reference at
    /// the indices given by BackgroundSpectrumIndex and ReferenceSpectrumIndex.
    /// </summary>
    public static ST_DATA[] st_DataArray;
    private static string m_BackgroundPath;
    private static string m_ReferencePath;
    private static string m_SpectrumPath;
    private static string m_LastSpectrumFileOpened;

    public static string BackgroundPath { get { return m_BackgroundPath; } set { m_BackgroundPath = value; } }
    public static string ReferencePath { get { return m_ReferencePath; } set { m_ReferencePath = value; } }
    public static string SpectrumPath { get { return m_SpectrumPath; } set { m_SpectrumPath = value; } }
    public static string LastSpectrumFileOpened { get { return m_LastSpectrumFileOpened; } set { m_LastSpectrumFileOpened = value; } }

    private static bool m_Limited = false;
    public static bool LimitedEdition { get { return m_Limited; } set { m_Limited = value; } }
    /// <summary>
    /// 1-based positions in the strings built by InputFileFilter and OutputFileFilter. Both start
    /// on the first entry, .chn.
    /// </summary>
    private static int m_InputFileFilterIndex = 1;
    private static int m_OutputFileFilterIndex = 1;
    private static int m_nPrimarySpectra = 0;
    private static int m_PrimarySpectrumIndex = 0;
    private static int m_ArrayIndex = 0;

    public static int InputFileFilterIndex { get { return m_InputFileFilterIndex; } set { m_InputFileFilterIndex = value; } }
    public static int OutputFileFilterIndex { get { return m_OutputFileFilterIndex; } set { m_OutputFileFilterIndex = value; } }
    public static int nPrimarySpectra { get { return m_nPrimarySpectra; } set { m_nPrimarySpectra = value; } }
    public static int PrimarySpectrumIndex { get { return m_PrimarySpectrumIndex; } set { m_PrimarySpectrumIndex = value; } }
    internal static int ArrayIndex { get { return m_ArrayIndex; } set { m_ArrayIndex = value; } }
    /// <summary>
    /// Background and reference sit right after the primary spectra. With nPrimarySpectra = 3,
    /// background is slot 3 and reference is slot 4.
    /// </summary>
    public static int BackgroundSpectrumIndex { get { return m_nPrimarySpectra; } }
    public static int ReferenceSpectrumIndex { get { return m_nPrimarySpectra + 1; } }

    #region File Helpers

    // Perform some simple checking
    internal static bool CAM_Available(){
      try{
        // A zero return from the environment check, or no Sad.dll under the process's current
        // directory (the path is relative), means CAM support is off.
        int iret=Win32.BG2KEnv();
        if (iret == 0 || !File.Exists("Sad.dll"))
          return false;
        return true;
      }
      catch(Exception e){
        string s = e.Message;
        // Any exception thrown during the check also counts as unavailable, so callers only ever
        // get true or false.
        return false;
      }
    }

    /// <summary>
    /// Returns pipe-separated description and pattern pairs for an open dialog. In limited edition
    /// a short fixed list comes back and the CAM check is skipped. Otherwise the CAM entry goes
    /// just before All Files, and only when CAM_Available is true.
    /// </summary>
    public static string InputFileFilter()
    {
      if (m_Limited == true)
        return "ORTEC ADCAM Files (*.chn)|*.chn|ORTEC INFORM files (*.spc)|*.spc|IAEA ASCII Files (*.spe)|*.spe|"
             + "IEC ASCII Files (*.iec)|*.iec|ASCII txt files (*.txt)|*.txt|All Files (*.*)|*.*";

      string CAMFilter;
      if (CAM_Available() )
      {
        CAMFilter = "Canberra CAM files (*.cnf)|*.cnf|All Files (*.*)|*.*";
      } else
        CAMFilter = "All Files (*.*)|*.*";

      // The order here is what DetermineInputFileFilterIndex counts against: .chn is 1 and .cnf is
      // 13, the last being present only with the CAM entry.
      return    "ORTEC ADCAM Files (*.chn)|*.chn|ORTEC INFORM files (*.spc)|*.spc|IAEA ASCII Files (*.spe)|*.spe|ASCII txt files (*.txt)|*.txt|GADRAS PCF files (*.pcf)|*.pcf|"
              + "GADRAS ASC files (*.asc)|*.asc|GR-135 Binary files (*.dat)|*.dat|IMS Data files (*.phd)|*.phd|AmpTek files (*.mca)|*.mca|IEC ASCII files (*.iec)|*.iec|"
              + "IEEE ASCII files (*.iee)|*.iee|ANSI N42.42 XML files (*.n42)|*.n42|" + CAMFilter;
    }

    /// <summary>
    /// Works like InputFileFilter, but the order differs (.iec is fourth) and there are no .dat or
    /// .mca entries. DetermineOutputFileFilterIndex follows this order.
    /// </summary>
    public static string OutputFileFilter()
    {
      if (m_Limited == true)
        return "ORTEC ADCAM Files (*.chn)|*.chn|ORTEC INFORM files (*.spc)|*.spc|IAEA ASCII Files (*.spe)|*.spe|"
             + "IEC ASCII Files (*.iec)|*.iec|ASCII txt files (*.txt)|*.txt|All Files (*.*)|*.*";

      string CAMFilter;
      if (CAM_Available() )
      {
        CAMFilter = "Canberra CAM files (*.cnf)|*.cnf|All Files (*.*)|*.*";
      } else
        CAMFilter = "All Files (*.*)|*.*";


      return    "ORTEC ADCAM Files (*.chn)|*.chn|ORTEC INFORM files (*.spc)|*.spc|IAEA ASCII Files (*.spe)|*.spe|"
              + "IEC ASCII Files (*.iec)|*.iec|IEEE ASCII Files (*.iee)|*.iee|ASCII txt files (*.txt)|*.txt|"
              + "GADRAS PCF files (*.pcf)|*.pcf|GADRAS ASC files (*.asc)|*.asc|ANSI N42.42 XML files (*.n42)|*.n42|IMS Data files (*.phd)|*.phd|"
              + CAMFilter; 
    }

    /// <summary>
    /// Gives the 1-based position of a file's extension in the full input filter list. For example,
    /// "run.PHD" gives 8, and an extension not listed falls back to 3, the .spe entry.
    /// </summary>
    static int DetermineInputFileFilterIndex(string spectrumFileName)
    {
      if (spectrumFileName.ToLower().EndsWith(".chn")) return 1;
      if (spectrumFileName.ToLower().EndsWith(".spc")) return 2;
      if (spectrumFileName.ToLower().EndsWith(".spe")) return 3;
      if (spectrumFileName.ToLower().EndsWith(".txt")) return 4;
      if (spectrumFileName.ToLower().EndsWith(".pcf")) return 5;
      if (spectrumFileName.ToLower().EndsWith(".asc")) return 6;
      if (spectrumFileName.ToLower().EndsWith(".dat")) return 7;
      if (spectrumFileName.ToLower().EndsWith(".phd")) return 8;
      if (spectrumFileName.ToLower().EndsWith(".mca")) return 9;
      if (spectrumFileName.ToLower().EndsWith(".iec")) return 10;
      if (spectrumFileName.ToLower().EndsWith(".iee")) return 11;
      if (spectrumFileName.ToLower().EndsWith(".n42")) return 12;
      if (spectrumFileName.ToLower().EndsWith(".cnf")) return 13;

      return 3;
    }

    /// <summary>
    /// Same mapping against the full output filter list: "x.iee" gives 5, and anything not listed
    /// gives 3.
    /// </summary>
    static int DetermineOutputFileFilterIndex(string spectrumFileName)
    {
      if (spectrumFileName.ToLower().EndsWith(".chn")) return 1;
      if (spectrumFileName.ToLower().EndsWith(".spc")) return 2;
      if (spectrumFileName.ToLower().EndsWith(".spe")) return 3;
      if (spectrumFileName.ToLower().EndsWith(".iec")) return 4;
      if (spectrumFileName.ToLower().EndsWith(".iee")) return 5;
      if (spectrumFileName.ToLower().EndsWith(".txt")) return 6;
      if (spectrumFileName.ToLower().EndsWith(".pcf")) return 7;
      if (spectrumFileName.ToLower().EndsWith(".asc")) return 8;
      if (spectrumFileName.ToLower().EndsWith(".n42")) return 9;
      if (spectrumFileName.ToLower().EndsWith(".phd")) return 10;
      if (spectrumFileName.ToLower().EndsWith(".cnf")) return 11;

      return 3;
    }

    /// <summary>
    /// Sends the file to the reader for its extension. On failure it returns a format-specific
    /// heading plus the reader's detail text. On success it returns whatever extra text the reader
    /// produced, which may be empty.
    /// </summary>
    public static string ReadSpectrum(string spectrumFileName, SpectrumType spectrumType)
    {
      string strXtraInfo = string.Empty;

      // Each branch lowercases the name first, so "A.TXT" and "a.txt" both reach the ASCII reader.
      if (spectrumFileName.ToLower().EndsWith(".txt"))
      {
        if (!ASCII_IO.Read(spectrumFileName, spectrumType, out strXtraInfo))
          return "Error reading ASCII input file" + newLine + strXtraInfo;
      }

      else if (spectrumFileName.ToLower().EndsWith(".chn"))
      {
        if (!ADCAM_IO.Read(spectrumFileName, spectrumType, out strXtraInfo))
          return "Error reading ORTEC ADCAM input file" + newLine + strXtraInfo;
      }
      else if (spectrumFileName.ToLower().EndsWith(".spc"))
      {
        if (!INFORM_IO.Read(spectrumFileName, spectrumType, out strXtraInfo))
          return "Error reading ORTEC INFORM input file" + newLine + strXtraInfo;
      }
      else if (spectrumFileName.ToLower().EndsWith(".spe"))
      {
        if (!SPE_IO.Read(spectrumFileName, spectrumType, out strXtraInfo))
          return "Error reading IAEA SPE input file" + newLine + strXtraInfo;
      }
      else if (spectrumFileName.ToLower().EndsWith(".pcf"))
      {
        if (!GADRAS_IO.ReadPCF(spectrumFileName, spectrumType, out strXtraInfo))
          return "Error reading GADRAS PCF input file" + newLine + strXtraInfo;
      }
      else if (spectrumFileName.ToLower().EndsWith(".asc"))
      {
        if (!GADRAS_IO.ReadASC(spectrumFileName, spectrumType, out strXtraInfo))
          return "Error reading GADRAS ASC input file" + newLine + strXtraInfo;
      }
      else if (spectrumFileName.ToLower().EndsWith(".mca"))
      {
        if (!AmpTek_IO.Read(spectrumFileName, spectrumType, out strXtraInfo))
          return "Error reading AmpTek MCA input file" + newLine + strXtraInfo;
      }
      else if (spectrumFileName.ToLower().EndsWith(".iec"))
      {
        if (!IEC_IEEE_IO.Read(spectrumFileName, ".iec", spectrumType, out strXtraInfo))
          return "Error reading IEC ASCII input file" + newLine + strXtraInfo;
      }
      else if (spectrumFileName.ToLower().EndsWith(".i3e") || spectrumFileName.ToLower().EndsWith(".iee"))
      {
        // Both the .i3e and .iee extensions are handed to the shared reader with the ".i3e" tag.
        if (!IEC_IEEE_IO.Read(spectrumFileName, ".i3e", spectrumType, out strXtraInfo))
          return "Error reading IEEE ASCII input file" + newLine + strXtraInfo;
      }
      else if (spectrumFileName.ToLower().EndsWith(".n42"))
      {
        if (!ANSI_N42_IO.Read(spectrumFileName, spectrumType, out strXtraInfo))
          return "Error reading ANSI_N42 XML input file" + newLine + strXtraInfo;
      }
        else if (spectrumFileName.ToLower().EndsWith(".cnf") || spectrumFileName.ToLower().EndsWith(".ctf") || spectrumFileName.ToLower().EndsWith(".nlb"))
      {
        // CAM extensions (.cnf, .ctf, .nlb) are read only while CAM_Available is true. Otherwise
        // they get the same message as an unknown extension.
        if(CAM_Available() ){
          if (!CAM_IO.Read_CAMfile(spectrumFileName, spectrumType, out strXtraInfo))
            return "Error reading Canberra CAM input file" + newLine + strXtraInfo;
        } else {
          return "Unsupported File type:" + newLine + newLine + spectrumFileName;
        }

      }
      else if (spectrumFileName.ToLower().EndsWith(".dat"))
      {
        if (!GR135_IO.Read(spectrumFileName, spectrumType, out strXtraInfo))
          return "Error reading GR-135 Binary data file" + newLine + strXtraInfo;
      }
      else if (spectrumFileName.ToLower().EndsWith(".phd"))
      {
        if (!IMS2_IO.Read(spectrumFileName, spectrumType, out strXtraInfo))
          return "Error reading IMS2.0 PHD input file" + newLine + strXtraInfo;
      }
      else
        return "Unsupported File type:" + newLine + newLine + spectrumFileName;

      // Reached only after a successful read, so the dialog index, primary index and last-file
      // name are left as they were when a read fails or the type is unsupported.
      InputFileFilterIndex = DetermineInputFileFilterIndex(spectrumFileName);
      // Background and reference loads leave the current primary selection alone.
      if (spectrumType == SpectrumType.spectrum) { PrimarySpectrumIndex = 0; }
      LastSpectrumFileOpened = spectrumFileName;
      return strXtraInfo;
    }

    // Return String Empty if OK
    public static string WriteSpectrum(string spectrumFileName, ref ST_DATA st_Data)
    {
      // The exact float comparison matches because stored zeros were set from this same constant.
      // For example, 0.100123f is written as 0, while a real count of 0.2 stays 0.2.
      for (int channel = 0; channel < st_Data.nChannels; channel++)
      {
        if (st_Data.specData[channel] == logDisplayOffset)
        {
          st_Data.specData[channel] = 0;
        }
      }
      // Stays empty on success and for the .cnf branch. It becomes the unsupported-type message
      // only in the final else.
      string strResult = string.Empty;
      if (spectrumFileName.ToLower().EndsWith(".txt"))
      {
        if (!ASCII_IO.Write(spectrumFileName, 2, ref st_Data))
          return "Error writing ASCII output file";
      }
      else if (spectrumFileName.ToLower().EndsWith(".chn"))
      {
        if (!ADCAM_IO.Write(spectrumFileName, ref st_Data))
          return "Error writing ORTEC ADCAM output file";
      }
      else if (spectrumFileName.ToLower().EndsWith(".spc"))
      {
        if (!INFORM_IO.Write(spectrumFileName, ref st_Data))
          return "Error writing ORTEC INFORM output file";
      }
      else if (spectrumFileName.ToLower().EndsWith(".spe"))
      {
        if (!SPE_IO.Write(spectrumFileName, ref st_Data))
          return "Error writing IAEA SPE output file";
      }
      else if (spectrumFileName.ToLower().EndsWith(".pcf"))
      {
        // .pcf and .asc files hold several spectra: they take all primary spectra of st_DataArray
        if (!GADRAS_IO.WritePCF(spectrumFileName))
          return "Error writing GADRAS PCF output file";
      }
      else if (spectrumFileName.ToLower().EndsWith(".asc"))
      {
        if (!GADRAS_IO.WriteASC(spectrumFileName, true))
          return "Error writing GADRAS ASC output file";
      }
      else if (spectrumFileName.ToLower().EndsWith(".mca"))
      {
        if (!AmpTek_IO.Write(spectrumFileName, ref st_Data))
          return "Error writing AmpTek MCA output file";
      }
      else if (spectrumFileName.ToLower().EndsWith(".iec"))
      {
        if (!IEC_IEEE_IO.Write(spectrumFileName, ".iec", ref st_Data))
          return "Error writing IEC ASCII output file";
      }
      else if (spectrumFileName.ToLower().EndsWith(".i3e") || spectrumFileName.ToLower().EndsWith(".iee"))
      {
        if (!IEC_IEEE_IO.Write(spectrumFileName, ".i3e", ref st_Data))
          return "Error writing IEEE ASCII output file";
      }
      else if (spectrumFileName.ToLower().EndsWith(".n42"))
      {
        if (!ANSI_N42_IO.Write(spectrumFileName, ref st_Data))
          return "Error writing ANSI_N42 XML output file";
      }
      else if (spectrumFileName.ToLower().EndsWith(".phd"))
      {
        if (!IMS2_IO.Write(spectrumFileName, ref st_Data))
          return "Error writing IMS2.0 ASCII output file";
      }
      else if (spectrumFileName.ToLower().EndsWith(".cnf"))
      {              // Create TORNEVAN File
          // The CAM file is built in two steps: first an intermediate file at the target name plus
          // ".tornevan", which the external converter then turns into the target.
          TORNEVAN_IO.Write((spectrumFileName + ".tornevan"), ref st_Data);


          string camPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);   // x64 not converted to x86 in Environment
          // The converter is looked for under a fixed subfolder of the 32-bit Program Files
          // folder, named after Application.ProductName.
          camPath = Path.Combine(camPath, @"DorteRel", Application.ProductName, "CAM_TORNEVAN.exe");


          if (File.Exists(camPath))
          {
            try
            {
              Process camProcess = new Process();
              camProcess.StartInfo.FileName = camPath;
              // Both paths are quoted so names containing spaces reach the converter as two single
              // arguments: the intermediate file first, the target second.
              camProcess.StartInfo.Arguments = "\"" + spectrumFileName + ".tornevan\"   \"" + spectrumFileName + "\"" ;
              camProcess.Start();
              // Block until the converter exits, so the .tornevan is not deleted while it is still
              // being read.
              camProcess.WaitForExit();
              File.Delete(spectrumFileName + ".tornevan");
            }
            catch (Exception e)
            {
              string s = "Unable to create the CAM_TORNEVAN process!\n" + e.Message;
              MessageBox.Show("Unable to start:\n  " + camPath + "\n\nIs this a valid 'exe' file", e.Message);
            }
          } else {
            string str = "Unable to find:\n  " + camPath + "\n\nIf this is not the correct location and file name\n you can change it by editing the INI file";
            MessageBox.Show(str, "File NOT Found", MessageBoxButtons.OK, MessageBoxIcon.Error);
          }
      }
      else
        strResult = "Unsupported File type:" + newLine + newLine + spectrumFileName;

      // Puts the display offset back after writing. Any channel that is zero at this point gets
      // it, including channels that were zero before the call.
      for (int channel = 0; channel < st_Data.nChannels; channel++)
      {
        if (st_Data.specData[channel] == 0)
        {
          st_Data.specData[channel] = logDisplayOffset;
        }
      }
      // Updated even when the extension was unsupported, in which case the index falls back to 3.
      OutputFileFilterIndex = DetermineOutputFileFilterIndex(spectrumFileName);
      return strResult;
    }

    #endregion

    #region Text Helpers

    /// <summary>
    /// In the default mode, commas and tabs count as spaces, runs of separators collapse, and no
    /// empty tokens survive. Index ends as the token count. Either mode pads the result with nulls
    /// up to minArraySize. For example, " 1,2\t3 " with minArraySize 5 gives "1", "2", "3", null,
    /// null.
    /// </summary>
    public static string[] ParseDelimitedString(string delString, int minArraySize, bool isCommaDelimited)
    {
      delString = delString.Trim();

      if (!isCommaDelimited)
      {
        delString = delString.Replace(',', ' ');
        delString = delString.Replace('\t', ' ');
        string[] strArray = delString.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

        // Pack
        int Index = 0;
        for (int i = 0; i < strArray.Length; i++)
        {
          if (strArray[i] != "") strArray[Index++] = strArray[i];
        }
        string[] strRetArray;
        // The padded slots stay null, so callers reading past the real tokens must allow for null.
        if (Index < minArraySize) strRetArray = new string[minArraySize];
        else strRetArray = new string[Index];
        Array.Copy(strArray, strRetArray, Index);
        return strRetArray;
      }
      else
      {
        // In comma mode, empty fields are kept and trimmed. For example, "a, ,b" gives "a", "",
        // "b", and a trailing comma adds one more empty field.
        string[] strArray = delString.Split(new char[] { ',' });
        for (int i = 0; i < strArray.Length; i++)
        {
          strArray[i] = strArray[i].Trim();
        }
        if (strArray.Length < minArraySize)
        {
          string[] strRetArray = new string[minArraySize];
          Array.Copy(strArray, strRetArray, strArray.Length);
          return strRetArray;
        }
        else return strArray;
      }
    }

    /// <summary>
    /// Whitespace-delimited form, at least one element (null for an empty line).
    /// </summary>
    public static string[] ParseDelimitedString(string delString)
    {
      return ParseDelimitedString(delString, 1, false);
    }

    #endregion

    #region Time Helpers

    public static C_Time StringToDate(string s)
    {
      // Returned from the catch as well, possibly with only some fields filled in.
      C_Time tm = new C_Time();
      // Expects month, day, year, hour, minute, second in that order. For example, "03/15/2020
      // 14:05:09" splits into six parts; a two-digit year gets its century. Fewer than six parts,
      // or values that do not form a valid date, throw before the try block is reached.
      String[] d = s.Split(new char[] { '-', ':', ' ', '/' }, StringSplitOptions.RemoveEmptyEntries);
      // ToFourDigitYear uses the invariant calendar's two-digit-year window. A four-digit year
      // such as 2020 passes through unchanged.
      DateTime dt = new DateTime(System.Globalization.CultureInfo.InvariantCulture.Calendar.ToFourDigitYear(Convert.ToInt32(d[2])), Convert.ToInt32(d[0]), Convert.ToInt32(d[1]), Convert.ToInt32(d[3]), Convert.ToInt32(d[4]), Convert.ToInt32(d[5]));
      try
      {
        tm.Month = dt.Month;
        tm.Day = dt.Day;
        tm.Year = dt.Year;
        tm.Hour = dt.Hour;
        tm.Minute = dt.Minute;
        tm.Second = dt.Second;
        return tm;
      }
      catch (Exception e)
      {
        // Shows the exception in a dialog and returns, so callers never see this exception thrown.
        SegreChart.Err.HandleException("Spectrum_IO StringToDate", e);
        return tm;
      }
    }

    public static string DateToString(C_Time tm)
    {
      return tm.ToShortDateString() + " " + tm.ToLongTimeString();
    }

    #endregion
  }
}
