/*
 * Helpers for nuclide numbers and dates. A ZA number is Z*10000 plus the mass number, with excited
 * states added as one to five multiples of NUCLIDE_DATA.meta_OFFSET. The ZA functions convert to
 * and from text, strip states, and find a nuclide's table index through NUCLIDE_DATA.ZnMap and the
 * MetaStablePtr chain. The date functions query a network daytime service, supply a sentinel date
 * and compute a Julian day number. Most helpers send failures to Err.HandleException and return a
 * fallback value instead of throwing.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Windows.Forms;

namespace SegreChart
{
    public static class Utils
    {
        /// <summary>
        /// Placeholder date used when no valid date is available
        /// </summary>
        public static DateTime GetDummyDate()
        {
            // Year 1000 serves as a sentinel; GetNISTDate returns it when no server gives a usable
            // answer, so callers can compare against this value.
            return new DateTime(1000, 1, 1);
        }

        /// <summary>
        /// Ask a NIST daytime server for the current UTC date; returns the dummy date if none answers
        /// </summary>
        public static DateTime GetNISTDate()
        {
            // The server is drawn at random on each attempt, so the same server may be tried more
            // than once.
            Random rnd = new Random(DateTime.Now.Millisecond);
            DateTime date = GetDummyDate();
            string response = string.Empty;
            string[] servers = new string[] { "nist1-ny.ustiming.org", "time-a.nist.gov", "nist1-chi.ustiming.org", "time.nist.gov", "ntp-nist.ldsbc.edu", "nist1-la.ustiming.org" };
            int attempt = 0;
            // Up to five attempts are made. Each opens a TCP connection to the daytime port 13 and
            // reads until the server closes the stream.
            while (attempt < 5)
            {
                try
                {
                    StreamReader reader = new StreamReader(new TcpClient(servers[rnd.Next(0, servers.Length)], 13).GetStream());
                    response = reader.ReadToEnd();
                    reader.Close();
                    // An answer is accepted only when it is longer than 47 characters and
                    // characters 38 to 46 read "UTC(NIST)". The fields then sit at fixed offsets,
                    // with index 0 skipped: the modified Julian day at 1-5, then two-digit year,
                    // month, day, hour, minute and second.
                    if (response.Length > 47 && response.Substring(38, 9).Equals("UTC(NIST)"))
                    {
                        int mjd = int.Parse(response.Substring(1, 5));
                        int year = int.Parse(response.Substring(7, 2));
                        int month = int.Parse(response.Substring(10, 2));
                        int day = int.Parse(response.Substring(13, 2));
                        int hour = int.Parse(response.Substring(16, 2));
                        int minute = int.Parse(response.Substring(19, 2));
                        int second = int.Parse(response.Substring(22, 2));
                        // The MJD decides the century. For example, two-digit year 15 with MJD
                        // 57000 becomes 2015.
                        if (mjd > 51544) year += 2000; else year += 1999;
                        date = new DateTime(year, month, day, hour, minute, second);
                        // The first valid answer ends the loop. Any failure, whether connection,
                        // parse or invalid date, is swallowed and counts as one attempt.
                        break;
                    }
                }
                catch
                {
                }
                attempt++;
            }
            return date;
        }

        /// <summary>
        /// Returns 0 for null or unparsable text, because TryParse sets value to 0 on failure.
        /// Parsing uses the current culture.
        /// </summary>
        public static double Val(string text)
        {
            double value;
            double.TryParse(text, out value);
            return value;
        }

        /// <summary>
        /// Index of the nuclide with the given ZA in the nuclide table, or -1
        /// </summary>
        public static int IndexFromZA(int iZA)
        {
            try
            {
                int z, a, n;
                // All states of a nuclide share Z and N once ParseZA has stripped the state
                // offset, so ZnMap gives one starting entry. A Z or N outside the map lands in the
                // catch as -1.
                ParseZA(iZA, out z, out a, out n);
                int index;
                try
                {
                    index = NUCLIDE_DATA.ZnMap[z, n];
                }
                catch
                {
                    index = -1;
                }
                // The MetaStablePtr links are followed until an entry's full ZA, state included,
                // equals iZA, or the chain ends at -1, which is then returned.
                while (index != -1)
                {
                    int candidateZA = NUCLIDE_DATA.Nuclide[index].iZA;
                    if (iZA == candidateZA) return index;
                    index = NUCLIDE_DATA.Nuclide[index].MetaStablePtr;
                }
                return index;
            }
            catch (Exception ex)
            {
                Err.HandleException(" ", ex);
                return -1;
            }
        }

        public static double Ln(double dArg)
        {
            // Non-positive arguments return 0 instead of NaN or negative infinity.
            if (dArg > 0d) return Math.Log(dArg); else return 0d;
        }

        /// <summary>
        /// ZA of the ground state of a (possibly metastable) nuclide
        /// </summary>
        public static int GroundStateIZA(int iZA)
        {
            // The state is removed in steps of meta_OFFSET, so 270060 plus meta_OFFSET gives
            // 270060. A mass exactly equal to meta_OFFSET is not reduced, because the test is
            // strict.
            int z = iZA / 10000;
            int a = iZA - 10000 * z;
            while (a > NUCLIDE_DATA.meta_OFFSET) a -= NUCLIDE_DATA.meta_OFFSET;
            return z * 10000 + a;
        }

        public static void ParseZA(int iZA, out int iZ, out int iA, out int iN)
        {
            try
            {
                // For example, 270060 gives Z 27, A 60 and N 33. On any exception, the outputs
                // fall back to Z 1, A 1, N 0.
                iZ = iZA / 10000;
                iA = iZA - 10000 * iZ;
                // Excited states are taken off in steps of the library's meta_OFFSET.
                int offset = NUCLIDE_DATA.meta_OFFSET;
                while (iA > offset) iA = iA - offset;
                iN = iA - iZ;
            }
            catch (Exception ex)
            {
                Err.HandleException(" ", ex);
                iZ = 1;
                iA = 1;
                iN = 0;
            }
        }

        /// <summary>
        /// Readable nuclide name such as "Co- 60m"
        /// </summary>
        public static string ZAtoElementName(int iZA)
        {
            // Zero or negative ZA yields two spaces rather than a name.
            if (iZA <= 0) return "  ";
            try
            {
                string state;
                int z = iZA / 10000;
                int a = iZA - z * 10000;
                // The multiples are tested from the highest down: 5 gives "c", 4 "b", 3 "a", 2 "n"
                // and 1 "m". For example, a mass of 60 plus twice meta_OFFSET becomes 60 with
                // suffix "n", and TextToiZA applies the same mapping in reverse.
                if (a >= 5 * NUCLIDE_DATA.meta_OFFSET)
                {
                    state = "c";
                    a -= 5 * NUCLIDE_DATA.meta_OFFSET;
                }
                else if (a >= 4 * NUCLIDE_DATA.meta_OFFSET)
                {
                    state = "b";
                    a -= 4 * NUCLIDE_DATA.meta_OFFSET;
                }
                else if (a >= 3 * NUCLIDE_DATA.meta_OFFSET)
                {
                    state = "a";
                    a -= 3 * NUCLIDE_DATA.meta_OFFSET;
                }
                else if (a >= 2 * NUCLIDE_DATA.meta_OFFSET)
                {
                    state = "n";
                    a -= 2 * NUCLIDE_DATA.meta_OFFSET;
                }
                else if (a >= NUCLIDE_DATA.meta_OFFSET)
                {
                    state = "m";
                    a -= NUCLIDE_DATA.meta_OFFSET;
                }
                else
                {
                    state = "";
                }
                // Z 666 is tested after the state is stripped and has a fixed label; TextToiZA
                // maps that label back to 6660000.
                if (z == 666)
                {
                    return "Sp-Fiss";
                }
                string symbol = ElementalData.Elements.ChemicalSymbolFromZ(z).Trim();
                // The result is the trimmed symbol, a hyphen and a space, the mass, then the state
                // letter.
                return symbol + "- " + a.ToString() + state;
            }
            catch (Exception ex)
            {
                Err.HandleException(" ", ex);
                return "H- 1";
            }
        }

        /// <summary>
        /// Convert text such as "Co60m" to a ZA number; returns -1 if the text is not a valid nuclide
        /// </summary>
        public static int TextToiZA(string inString)
        {
            string text = inString;
            try
            {
                // Empty text returns 0 rather than -1; null text throws inside the try and returns
                // -1.
                if (text.Length <= 0) return 0;
                if (text.ToLower() == "sp-fiss") return 6660000;
                string symbol = "";
                string massText = "";
                string stateText = "";
                // Letters before the first digit form the symbol, letters after it form the state,
                // digits form the mass, and other characters such as '-' are ignored. A leading
                // digit rejects the text. For example, "Co-60m" gives symbol "CO", mass "60" and
                // state "M".
                for (int i = 0; i < text.Length; i++)
                {
                    string ch = text.Substring(i, 1).ToUpper();
                    if (char.IsLetter(ch, 0))
                    {
                        if (massText == "") symbol += ch; else stateText += ch;
                    }
                    else if (char.IsDigit(ch, 0))
                    {
                        if (i == 0)
                        {
                            return -1;
                        }
                        massText += ch;
                    }
                }
                int mass;
                try
                {
                    // With no digits, massText is empty, the conversion throws and mass becomes 0,
                    // which later selects the ACalc estimate.
                    mass = (int)Convert.ToDouble(massText);
                }
                catch
                {
                    mass = 0;
                }
                int enteredMass = mass;
                // More than three letters is rejected with a message box. Two- or three-letter
                // symbols are recased to an initial capital, so "CO" becomes "Co".
                if (symbol.Length > 3)
                {
                    MessageBox.Show(text + lf + lf + "does not contain a valid nuclide symbol.", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return -1;
                }
                if (symbol.Length == 3) symbol = symbol.Substring(0, 1) + symbol.Substring(1, 2).ToLower();
                else if (symbol.Length == 2) symbol = symbol.Substring(0, 1) + symbol.Substring(1, 1).ToLower();
                // A typed mass above meta_OFFSET is rejected without a message.
                if (enteredMass > NUCLIDE_DATA.meta_OFFSET)
                {
                    return -1;
                }
                if (stateText.Length > 0)
                {
                    // each valid letter found adds 0, each missing one adds -1
                    int found = stateText.ToUpper().IndexOf("A");
                    found += stateText.ToUpper().IndexOf("B");
                    found += stateText.ToUpper().IndexOf("C");
                    found += stateText.ToUpper().IndexOf("M");
                    found += stateText.ToUpper().IndexOf("N");
                    // Exactly one state letter from A, B, C, M and N is allowed. For example,
                    // "Co60x" sums to -5 and "Co60mm" has length 2, so both are rejected.
                    if (stateText.Length > 1 || stateText.Length == 1 && found == -5)
                    {
                        MessageBox.Show(text + lf + lf + "is not a valid nuclide.  Only M, N, A, B, and C are allowed as 'state' specifiers.", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return -1;
                    }
                    // Each letter adds the same multiple of meta_OFFSET that ZAtoElementName
                    // decodes.
                    switch (stateText)
                    {
                        case "M":
                            mass += NUCLIDE_DATA.meta_OFFSET;
                            break;
                        case "N":
                            mass += 2 * NUCLIDE_DATA.meta_OFFSET;
                            break;
                        case "A":
                            mass += 3 * NUCLIDE_DATA.meta_OFFSET;
                            break;
                        case "B":
                            mass += 4 * NUCLIDE_DATA.meta_OFFSET;
                            break;
                        case "C":
                            mass += 5 * NUCLIDE_DATA.meta_OFFSET;
                            break;
                    }
                }
                // Symbol "N" with mass 1 is passed to the lookup as lower-case "n".
                if (symbol == "N" && mass == 1) symbol = "n";
                int z = ElementalData.Elements.AtomicNumberFromChemicalSymbol(symbol);
                // With a typed mass, the result keeps any state offset. Without one, the mass
                // comes from ACalc and any state is dropped: "Co" gives 27*10000 + ACalc(27) =
                // 270060.
                if (enteredMass > 0)
                {
                    return z * 10000 + mass;
                }
                return z * 10000 + ACalc(z);
            }
            catch (Exception ex)
            {
                Err.HandleException("Function TextToiZA", ex);
                return -1;
            }
        }

        /// <summary>
        /// Estimate the mass number of a stable isotope from its atomic number
        /// </summary>
        public static int ACalc(int iZ)
        {
            try
            {
                // A quadratic in Z up to 92 and a line above it. Convert.ToInt32 rounds to
                // nearest: Z 27 gives 59.70, hence 60, and Z 100 gives 252.87, hence 253.
                if (iZ <= 92) return Convert.ToInt32(-0.203 + 2.071 * iZ + 0.00547 * iZ * iZ);
                return Convert.ToInt32(23.29 + 2.2958 * iZ);
            }
            catch (Exception ex)
            {
                Err.HandleException(" ", ex);
                return iZ * 2;
            }
        }

        public static int JulianDay(DateTime date)
        {
            int day = date.Day;
            int year = date.Year;
            int month = date.Month;
            int adjYear = year;
            int adjMonth;
            // Year 0 returns 0, and negative years are shifted up by one to account for the
            // missing year zero.
            if (adjYear == 0) return 0;
            if (adjYear < 0) adjYear++;
            // January and February are treated as months 13 and 14 of the previous year, keeping
            // the leap day at the end of the counted year.
            if (month > 2)
            {
                adjMonth = month + 1;
            }
            else
            {
                adjYear--;
                adjMonth = month + 13;
            }
            // The 2000 inside the truncation keeps the argument positive, and the 2000 is taken back
            // out through the constant.
            int julian = 365 * adjYear + (int)(0.25 * adjYear + 2000d) + (int)(30.6001 * adjMonth) + day + 1718995;
            // switch to the Gregorian calendar after 15 Oct 1582
            if (day + 31 * (month + 12 * year) >= 588829)
            {
                // The Gregorian correction adds 2 minus the century plus a quarter of the century.
                // For example, adjYear 1999 gives century 19 and a correction of 2 - 19 + 4 = -13.
                int century = (int)(0.01 * adjYear);
                julian = julian + 2 - century + (int)(0.25 * century);
            }
            return julian;
        }

        /// <summary>
        /// Line break used inside the message-box texts of TextToiZA.
        /// </summary>
        private static string lf = Environment.NewLine;
    }
}
