using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SuperSYNTH
{
    /// <summary>
    /// The source dialog: source terms, nuclide library and decay.
    /// </summary>
    public partial class Frm_Source : Form
    {
        public static string SourceLibrary_Path { get; set; } = AppDomain.CurrentDomain.BaseDirectory;
        public static string SourceLibrary_FileName { get; set; }
        public static List<string> sourceTerms = new List<string>();
        public static bool ViewDiagnostics { get; set; }
        public static bool BatemanEquations { get; set; }
        public static bool IncludeGammas { get; set; }
        public static bool IncludeBetas { get; set; }
    }
}
