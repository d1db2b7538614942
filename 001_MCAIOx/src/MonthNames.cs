using System;

namespace MCAIOx
{
  class MonthNames
  {
    public static String[] Month = { "JAN", "FEB", "MAR", "APR", "MAY", "JUN", "JUL", "AUG", "SEP", "OCT", "NOV", "DEC" };// array of month names

  } // class MonthNames
}
