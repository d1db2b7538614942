/*
 * Turns numeric data values into short display strings or display units. BarnsToStr picks a format
 * by the size of a cross-section and switches to micro-units with a suffix below 0.001. HlifeToStr
 * and HlifeToGvFormat share the same four thresholds to move a half-life in seconds into years,
 * days, hours or minutes: the first returns text with a unit label, the second a float with a
 * numeric unit code. None of the methods keep state, and each catches its own exceptions and falls
 * back to its unconverted input.
 */
using System;
using System.Linq;

namespace SegreChart
{
    /// <summary>
    /// Helpers for displaying various float values in User friendly Text.
    /// </summary>
    public static class Cvt
    {
        /// <summary>
        /// Converts barns to a text version suitabe for visual display.
        /// </summary>
        /// <param name="Xsection">Returns units of barns or microbarns</param>
        /// <returns></returns>
        public static string BarnsToStr( float Xsection )
            {
            // Suffix for the micro-unit branches, built from a character code rather than a
            // literal.
            string strMicroB = String.Concat ( Convert.ToChar ( 956 ), "b" );
            string sMicroB;                 // holds the result

        
            try
                {
                double d = (double) Xsection;

                // Branches run from largest to smallest, so the first threshold that d reaches
                // decides the format. Worked values: 4000 gives "4E3", 123.4 gives "123", 45.6
                // gives "46", 3.14 gives "3.1", 0.25 gives ".25" with no leading zero, and 0.0123
                // gives ".012". The three top branches share one format.
                if (d >= 100000.0)
                    sMicroB = d.ToString ( "0E0" );
                else if (d >= 10000.0)
                    sMicroB = d.ToString ( "0E0" );
                else if (d >= 1000.0)
                    sMicroB = d.ToString ( "0E0" );
                else if (d >= 100.0)
                    sMicroB = d.ToString ( "000" );
                else if (d >= 10.0)
                    sMicroB = d.ToString ( "00" );
                else if (d >= 1.0)
                    sMicroB = d.ToString ( "0.0" );
                else if (d >= 0.1)
                    {
                    sMicroB = d.ToString ( ".00" );
                    }
                else if (d >= 0.01)
                    {
                    sMicroB = d.ToString ( ".000" );
                    } 
                else if (d >= 0.001)
                    {
                    sMicroB = d.ToString ( ".000" );
                    }

                else if (d >= 0.0001)
                    {
                    // Below 0.001 the value is scaled by a million into micro-units, so 0.00025
                    // becomes 250 and is shown as "250" followed by the suffix.
                    d *= 1.0e6;
                    sMicroB = d.ToString ( "000" ) + strMicroB;
                    }
                else if (d >= 0.00001)
                    {
                    d *= 1.0e6;
                    sMicroB = d.ToString ( "00." ) + strMicroB;
                    }
                else if (d > 0)
                    {
                    // Anything above zero but under 0.00001 lands here, so 0.000003 becomes 3 and
                    // is shown as "3.0" with the suffix.
                    d *= 1.0e6;
                    sMicroB = d.ToString ( "0.0" ) + strMicroB;
                    }
                else if (d == 0)           // == 0.00
                    sMicroB = "";
                else
                    sMicroB = string.Empty;
                // Zero, negative values and NaN all reach the empty-string branches, since for NaN
                // every comparison above is false. Values at or above 0.001 come back as bare
                // numbers with no unit. The decimal separator in every format follows the current
                // culture.
                return sMicroB.Trim();
                }
            catch (Exception e)
                {
                Console.WriteLine ( e.Message );
                return Xsection.ToString ();
                }
            }

        /// <summary>
        /// Text conversion for display purposes.
        /// </summary>
        /// <param name="hlife">Value in Seconds</param>
        /// <param name="strHlUnits">Returns most appropriate units selected to replace the for "s" (SECONDS)</param>
        /// <returns>A string representing the new numeric value in units returned in "strHlUnits"</returns>
        public static string HlifeToStr( double hlife, out string strHlUnits)
        {
            // Starts as a single space, which is what the caller gets back when the half-life is
            // zero and the method returns an empty string.
            strHlUnits = " ";
            try
                {
                string s;                           // holds the result
                // Thresholds in seconds are two years, 100 hours (360,000), 2.5 hours (9,000) and
                // 200. A value must exceed a threshold to move to the larger unit, so exactly
                // 9,000 s stays in minutes as 150.
                double years_threshold = 2.0 * 365.25 * 24.0 * 3600.0;  // 63,115,200
                double days_threshold = 100.0 * 3600.0;
                double hours_threshold = 2.5 * 3600.0;
                double minutes_threshold = 200.0;

                double d = (double) hlife;

                if (d == 0.0 )                        // Nuclides without a half life value
                    return String.Empty;

                if (d > years_threshold)
                    {
                    // Converts with a fixed year length of 31,556,951.37 s. For example, 1e9 s
                    // gives about 31.69, formatted as "31.69" with units " a".
                    d /= 31556951.3671875;
                    strHlUnits = " a";
                    }
                else if (d > days_threshold)
                    {
                    d /= 86400.0;
                    strHlUnits = " d";
                    }
                else if (d > hours_threshold)
                    {
                    d /= 3600.0;
                    strHlUnits = " h";
                    }
                else if (d > minutes_threshold)
                    {
                    d /= 60.0;
                    strHlUnits = " m";
                    }
                else if (d >= 1)
                    strHlUnits = " s";
                else if (d > 0.001)
                    {
                    // Between 0.001 and 1 s the value moves to milliseconds, so 0.25 becomes 250,
                    // shown as "250.0" with " ms". Values at or below 0.001, and negative ones,
                    // stay in seconds through the final else.
                    d *= 1000.0;
                    strHlUnits = " ms";
                    }
                else
                    strHlUnits = " s";              // This happens for >0
                                                    // and <= 0.001
            
                if (d >= 1.0E10 || d < 1.0E-9)
                    s = d.ToString ( "0.000E+00" );
                else if (d > 999.9 || d < 0.01)
                    s = d.ToString ( "0.000E+0" );
                else if (d > 99.99)
                    s = d.ToString ( "##0.0" );
                else if (d > 9.999)
                    s = d.ToString ( "#0.00" );
                else
                    s = d.ToString ( "0.000" );

                // The format chain picks scientific notation outside 0.01 to 999.9, with two
                // exponent digits outside 1e-9 to 1e10, and fixed decimals inside that range; 5000
                // s becomes 83.33 minutes, shown as "83.33". Removing the plus sign turns 31688.7
                // years, formatted "3.169E+4", into "3.169E4".
                string temp = s.Replace ( "+", String.Empty );

                return temp;
                }
            catch (Exception e)
                {
                Console.WriteLine ( e.Message );
                // This fallback unit has no leading space, unlike the units set in the try block.
                strHlUnits = "s";
                return hlife.ToString();
                }
            }
        /// <summary>
        /// Convert from NuDat units in SECONDS to Gamma Vision half life units.
        /// </summary>
        /// <param name="hlife">Value in SECONDS</param>
        /// <param name="halfLifeUnits">Time units in a numeric code form.</param>
        /// <returns>Value in specified units</returns>
        public static float HlifeToGvFormat( float hlife, out int halfLifeUnits )
            {
            // Unit codes set below are 5 for years, 4 for days, 3 for hours, 2 for minutes and 1
            // for seconds. Code 1 also covers sub-second values, which stay in seconds, and the
            // zero case.
            halfLifeUnits = 1;  // estimate
            try
                {
                double yearsThreshold = 2.0 * 365.25 * 24.0 * 3600.0;  // 63,115,200
                double daysThreshold = 100.0 * 3600.0;
                double hoursThreshold = 2.5 * 3600.0;
                double minutesThreshold = 200.0;

                double d = (double) hlife;

                // Zero returns 0 with the code left at 1.
                if (d == 0.0)                        // Nuclides without a half life value
                    return 0.0f;

                // Uses the same thresholds and divisors as HlifeToStr. For example, 17,280,000 s
                // passes the days threshold but not the years one, giving 200 with code 4.
                if (d > yearsThreshold)
                    {
                    d /= 31556951.3671875;
                    halfLifeUnits = 5;
                    }
                else if (d > daysThreshold)
                    {
                    d /= 86400.0;
                    halfLifeUnits = 4;
                    }
                else if (d > hoursThreshold)
                    {
                    d /= 3600.0;
                    halfLifeUnits = 3;
                    }
                else if (d > minutesThreshold)
                    {
                    d /= 60.0;
                    halfLifeUnits = 2;
                    }
                else if (d >= 1.0)
                    halfLifeUnits = 1;
                else
                    halfLifeUnits = 1;

                // Narrowing to float keeps about seven significant digits of the converted value.
                return (float) d;
                }
            catch (Exception e)
                {
                Console.WriteLine ( e.Message );
                halfLifeUnits = 1;
                return hlife;
                }
            }
    }
}
