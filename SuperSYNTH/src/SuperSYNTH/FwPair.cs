using System;
using SegreChart;

namespace SuperSYNTH
{
  /// <summary>
  /// Summary for class FwPair
  /// </summary>
  public class FwPair : IComparable<FwPair>
  {
    private double energy = 0;
    private double fwhm = 0;
    private double fwhmCalc = 0;

    public double Energy { get { return this.energy; } set { this.energy = value; } }
    public double Fwhm { get { return this.fwhm; } set { this.fwhm = value; } }
    public double FwhmCalc { get { return this.fwhmCalc; } set { this.fwhmCalc = value; } }

    /// <summary>
    /// Compares another FwPair with this instance.
    /// Precondition: compareFwPair is not null
    /// </summary>
    /// <param name="compareFwPair">A FwPair class</param>
    public int CompareTo(FwPair compareFwPair) {
      // Orders pairs by Energy only, so sorting a list of FwPair arranges it by ascending energy
      // whatever the Fwhm values are.
      return this.Energy.CompareTo(compareFwPair.Energy);
    }
  }

}
