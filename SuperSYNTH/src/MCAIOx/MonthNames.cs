using System;

namespace MCAIOx
{
  class MonthNames
  {
    public static String[] Month = { "JAN", "FEB", "MAR", "APR", "MAY", "JUN", "JUL", "AUG", "SEP", "OCT", "NOV", "DEC" };// array of month names

    // 1-based month number of a name such as "Mar"; 0 if none matches
    public static int Number(string name)
    {
      return Array.IndexOf(Month, name.ToUpper()) + 1;
    }

  } // class MonthNames
}
