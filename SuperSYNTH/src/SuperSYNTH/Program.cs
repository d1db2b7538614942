using System;
using System.Windows.Forms;

namespace SuperSYNTH
{
    static class Program
    {
        /// <summary>
        /// With no arguments the main window runs. With three (the spectrum to show, the spectrum
        /// file to write and the dwell time in seconds) the run is unattended: the spectrum window
        /// shows the first, writes the second and closes after the dwell time.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (args.Length == 3)
            {
                Frm_SuperSynth.RoboSYNTH = true;
                Frm_SuperSynth.MCNP_SpectrumFile = args[1];
                Frm_SuperSynth.DwellTime = Convert.ToSingle(args[2]);
                Frm_SuperSynth.LoadSettings();
                if (Frm_SuperSynth.OpenSpectrum(args[0]))
                    Application.Run(new Frm_Spectrum());
            }
            else
                Application.Run(new Frm_SuperSynth());
        }
    }
}
