using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace SuperSYNTH
{
    /// <summary>
    /// The main window. Its static members hold the program-wide settings that INI reads and
    /// writes and that the dialogs share.
    /// </summary>
    public partial class Frm_SuperSynth : Form
    {
        public static string AppDataPath { get; set; }
        public static string MCNP_PathName { get; set; }
        public static string MCNP_SpectrumFile { get; set; }
        public static string SavedDisplayName { get; set; }
        public static int SensorType { get; set; }
        public static long TestHistories { get; set; }
        public static float TimeThreshold { get; set; }
        public static bool BigIntegers { get; set; }
        public static bool DopplerBroadening { get; set; }
        public static float DwellTime { get; set; } = -1;
        public static bool RoboSYNTH { get; set; } = false;
        public static bool RS_Kludge { get; set; } = false;
        // No part of the program can establish a licensed copy.
        public static bool EvaluationVersion { get; } = true;

        public static string DetectorCellDefinitionCards { get; set; }
        public static string DetectorSurfaceDefinitionCards { get; set; }
        public static string DetectorExclusionCards { get; set; }
        public static string DetectorMaterialCards { get; set; }
        public static string DetectorTallyCards { get; set; }
        public static float DetectorMaxXY { get; set; }
        public static float DetectorMinZ { get; set; }

        public static MCAIOx.ST_DATA stData { get; set; }
        public static MCAIOx.ST_DATA stSourceData { get; set; }

        /// <summary>
        /// Starts a program, and waits for it to end when asked; false when it could not start.
        /// </summary>
        public static bool Execute(string exe, string args, bool wait)
        {
            try
            {
                Process p = Process.Start(exe, args);
                if (wait) p.WaitForExit();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
