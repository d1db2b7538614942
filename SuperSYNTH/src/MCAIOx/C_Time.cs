using System;

namespace MCAIOx
{
  /// <summary>
  /// A calendar time held as its parts. A new C_Time is all zero (no time set).
  /// </summary>
  public class C_Time
  {
    public int Year;
    public int Month;
    public int Day;
    public int Hour;
    public int Minute;
    public int Second;

    public static C_Time DateTimeToC_Time(DateTime dt)
    {
      C_Time tm = new C_Time();
      tm.Year = dt.Year;
      tm.Month = dt.Month;
      tm.Day = dt.Day;
      tm.Hour = dt.Hour;
      tm.Minute = dt.Minute;
      tm.Second = dt.Second;
      return tm;
    }

    // "MM/dd/yyyy", as Spectrum_IO.StringToDate reads it back
    public string ToShortDateString()
    {
      return Month.ToString("00") + "/" + Day.ToString("00") + "/" + Year.ToString("0000");
    }

    // "HH:mm:ss"
    public string ToLongTimeString()
    {
      return Hour.ToString("00") + ":" + Minute.ToString("00") + ":" + Second.ToString("00");
    }

    // "yyyy/MM/dd", as IMS2_IO reads it back
    public string ToIMSDateString()
    {
      return Year.ToString("0000") + "/" + Month.ToString("00") + "/" + Day.ToString("00");
    }
  }
}
