using System;
using MCAIOx;

namespace CAM_TORNEVAN
{
  /// <summary>
  /// CAM_TORNEVAN input.tornevan output.cnf: Spectrum_IO.WriteSpectrum writes the spectrum as a
  /// .tornevan file and runs this to turn it into a CAM file.
  /// </summary>
  static class Program
  {
    static int Main(string[] args)
    {
      if (args.Length < 2)
      {
        Console.WriteLine("Usage: CAM_TORNEVAN <input.tornevan> <output.cnf>");
        return 1;
      }
      string message;
      if (!TORNEVAN_IO.Read(args[0], Spectrum_IO.SpectrumType.spectrum, out message))
      {
        Console.WriteLine(message);
        return 1;
      }
      Console.Write(CAM_IO.Write_CAM(args[1], ref Spectrum_IO.st_DataArray[0]));
      return 0;
    }
  } // class Program
} // namespace CAM_TORNEVAN
