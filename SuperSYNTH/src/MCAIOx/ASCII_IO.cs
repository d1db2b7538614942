/*
 * Reads and writes one spectrum as plain text: keyed header lines, then one count per line. Read
 * fills a slot of Spectrum_IO's shared st_DataArray. A primary spectrum rebuilds that array, while
 * background and reference files load into slots that must already exist, so a primary spectrum
 * has to be read first. Write emits the same keys and channel layout, so its output reads back
 * through Read.
 */
using System;
using System.IO;

namespace MCAIOx
{
  /// <summary>
  /// Plain text spectra (.txt): a few "Name: value" header lines, then one line per channel. The
  /// last number on a channel line is its counts; any number before it is the channel.
  /// </summary>
  internal static class ASCII_IO
  {
    static readonly string newLine = Environment.NewLine;

    internal static bool Read(string fileName, Spectrum_IO.SpectrumType spectrumType, out string message)
    {
      message = string.Empty;
      int idx = 0;
      // Any failure, from a missing file to an unparsable number, ends in the catch, which returns
      // false with the exception text in message.
      try
      {
        if (spectrumType == Spectrum_IO.SpectrumType.spectrum)
        {
          // A primary spectrum resets the shared array to itself at index 0 plus two more slots,
          // and idx stays 0.
          Spectrum_IO.nPrimarySpectra = 1;
          Spectrum_IO.st_DataArray = new ST_DATA[Spectrum_IO.nPrimarySpectra + 2];
          for (int i = 0; i < Spectrum_IO.nPrimarySpectra + 2; i++)
            Spectrum_IO.st_DataArray[i] = new ST_DATA();
        }
        else if (spectrumType == Spectrum_IO.SpectrumType.background)
          idx = Spectrum_IO.BackgroundSpectrumIndex;
        else if (spectrumType == Spectrum_IO.SpectrumType.reference)
          idx = Spectrum_IO.ReferenceSpectrumIndex;

        ST_DATA st_Data = Spectrum_IO.st_DataArray[idx];
        int channel = 0;
        using (StreamReader sr = new StreamReader(fileName))
        {
          while (!sr.EndOfStream)
          {
            string line = sr.ReadLine().Trim();
            if (line.Length == 0) continue;
            int colon = line.IndexOf(':');
            // A line needs a key before its first colon to count as a header; every other line is
            // a channel line, and unknown keys are ignored.
            if (colon > 0)
            {
              string value = line.Substring(colon + 1).Trim();
              string[] fields = Spectrum_IO.ParseDelimitedString(value, 3, false);
              switch (line.Substring(0, colon).Trim())
              {
                case "Title": st_Data.szSampleTitle = value; break;
                case "Acquisition start": st_Data.stAcqStartTime = Spectrum_IO.StringToDate(value); break;
                case "Live time": st_Data.fLiveTime = Convert.ToSingle(value); break;
                case "Real time": st_Data.fRealTime = Convert.ToSingle(value); break;
                case "Energy calibration":
                  st_Data.fEZero = Convert.ToSingle(fields[0]);
                  st_Data.fEGain = Convert.ToSingle(fields[1]);
                  st_Data.fEQuad = Convert.ToSingle(fields[2]);
                  break;
              }
            }
            else
            {
              string[] fields = Spectrum_IO.ParseDelimitedString(line, 1, false);
              // Channels are filled in file order, so a line such as "5 120" stores 120 in the
              // next slot and the 5 is ignored.
              st_Data.specData[channel++] = Convert.ToSingle(fields[fields.Length - 1]);
            }
          }
        }
        st_Data.nChannels = channel;

        // A zero gain means no usable calibration was found, so 3000 keV is spread over the
        // channels; for example, 1024 channels gives about 2.93 keV per channel.
        if (st_Data.fEGain == 0)
        {
          st_Data.fEZero = 0f;
          st_Data.fEGain = 3000f / st_Data.nChannels;
          st_Data.fEQuad = 0f;
          message = "WARNING: NO CALIBRATION FOUND IN FILE!" + newLine + newLine + "Setting calibration range to 3000 keV";
        }
      }
      catch (Exception ex)
      {
        Err.HandleException("ASCII_IO Read-F- ", ex);
        message = ex.Message;
        return false;
      }
      return true;
    }

    /// <summary>
    /// nColumns 1 writes the counts alone, 2 (or more) writes channel and counts.
    /// </summary>
    internal static bool Write(string fileName, int nColumns, ref ST_DATA st_Data)
    {
      try
      {
        using (StreamWriter sw = new StreamWriter(fileName))
        {
          sw.WriteLine("Title: " + st_Data.szSampleTitle);
          if (st_Data.stAcqStartTime.Year > 0)
            sw.WriteLine("Acquisition start: " + Spectrum_IO.DateToString(st_Data.stAcqStartTime));
          sw.WriteLine("Live time: " + st_Data.fLiveTime.ToString());
          sw.WriteLine("Real time: " + st_Data.fRealTime.ToString());
          // The round-trip "R" format keeps the coefficients exact when Read converts them back.
          sw.WriteLine("Energy calibration: " + st_Data.fEZero.ToString("R") + " " + st_Data.fEGain.ToString("R") + " " + st_Data.fEQuad.ToString("R"));
          for (int i = 0; i < st_Data.nChannels; i++)
          {
            // Either layout reads back, because Read keeps only the last number on each line.
            if (nColumns > 1)
              sw.WriteLine(i.ToString() + "\t" + st_Data.specData[i].ToString());
            else
              sw.WriteLine(st_Data.specData[i].ToString());
          }
        }
      }
      catch (Exception ex)
      {
        Err.HandleException("ASCII_IO Write-F- ", ex);
        return false;
      }
      return true;
    }
  }
}
