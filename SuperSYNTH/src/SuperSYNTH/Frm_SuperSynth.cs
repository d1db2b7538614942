using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using MCAIOx;
using SegreChart;

namespace SuperSYNTH
{
    /// <summary>
    /// The main window. Its static members hold the program-wide settings that INI reads and
    /// writes and that the dialogs share.
    /// </summary>
    public partial class Frm_SuperSynth : Form
    {
        public Frm_SuperSynth()
        {
            InitializeComponent();
        }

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

        /// <summary>
        /// Closes a detector dialog before another one opens; false, with the dialog still shown
        /// and its own kind checked again, when a field that failed to parse refused the close. A
        /// closed modal dialog is hidden at once or has a DialogResult.
        /// </summary>
        public static bool CloseForSwitch(Form dialog, RadioButton ownKind)
        {
            dialog.Close();
            if (dialog.Visible && dialog.DialogResult == DialogResult.None)
            {
                ownKind.Checked = true;
                return false;
            }
            dialog.Visible = false;
            return true;
        }

        /// <summary>
        /// The settings folder is "Sample Instruments Ltd/product" under the user's application
        /// data, made when missing; its product.ini is INI's default file, and reading it sets
        /// every default first.
        /// </summary>
        public static void LoadSettings()
        {
            string path = System.Environment.GetFolderPath(
                        Environment.SpecialFolder.ApplicationData);
            AppDataPath = Path.Combine(path, "Sample Instruments Ltd", Application.ProductName);

            if (!Directory.Exists(AppDataPath))
            {
                Directory.CreateDirectory(AppDataPath);
            }
            INI.defaultPath = Path.Combine(AppDataPath, Application.ProductName + ".ini");
            INI.Read(null);
        }

        /// <summary>
        /// Reads a spectrum into stData and stSourceData, which Frm_Spectrum shows. A reader's
        /// error or warning text is shown; false when the file was not read.
        /// </summary>
        public static bool OpenSpectrum(string fileName)
        {
            string es = Spectrum_IO.ReadSpectrum(fileName, Spectrum_IO.SpectrumType.spectrum);
            if (es.Length > 0) MessageBox.Show(es, "Open Spectrum");
            if (Spectrum_IO.LastSpectrumFileOpened != fileName) return false;

            stData = Spectrum_IO.st_DataArray[Spectrum_IO.PrimarySpectrumIndex];
            stSourceData = stData;
            return true;
        }

        /// <summary>
        /// The MCNP input deck in its three blocks, each ended by a blank line. The cell cards of
        /// the detector, the source and the absorbers are followed by a void cell around them (made
        /// from their exclusion strings) and the outside world; the surface cards end with the
        /// world's box, sized from their extents; the data cards give the mode, the materials, the
        /// source definition, the tallies and the number of histories.
        /// </summary>
        public static string Get_MCNP_InputDeck()
        {
            string CRLF = Environment.NewLine;
            // MCNP reads numbers with a decimal point, whatever the user's locale; the user's
            // culture comes back when the deck is built, or when building it throws.
            using InvariantCultureScope invariant = new InvariantCultureScope();
            // The detector that the settings describe, whether or not its dialog was opened.
            switch (SensorType)
            {
                case 0: Frm_GeCoax.BuildCards(); break;
                case 1: Frm_RCCDetector.BuildCards(); break;
                case 2: Frm_BoxDetector.BuildCards(); break;
            }
            CSource source = Get_Source();
            float maxXY = Math.Max(DetectorMaxXY, Math.Max(AbsorberUtils.AbsorberMaxXY(), source.Get_MaxXY()));
            float minZ = Math.Min(DetectorMinZ, Math.Min(AbsorberUtils.AbsorberMinZ(), source.Get_MinZ()));
            float maxZ = Math.Max(AbsorberUtils.AbsorberMaxZ(), source.Get_MaxZ());

            StringBuilder sb = new StringBuilder();
            sb.Append("SuperSYNTH MCNP input deck" + CRLF);

            sb.Append(DetectorCellDefinitionCards);
            sb.Append(source.Get_CellDefinitionCards());
            sb.Append(AbsorberUtils.AbsorberCellDefinitionCards());
            sb.Append("c" + CRLF + "c Void and Outside World" + CRLF + "c" + CRLF);
            sb.Append(" 9000     0          " + DetectorExclusionCards + " " + source.Get_ExclusionString() + " &" + CRLF);
            sb.Append(AbsorberUtils.AbsorberExclusionString());
            sb.Append(StrUtils.Space(18) + "-9000                         imp:p 1 $ Void" + CRLF);
            sb.Append(" 9001     0          9000                          imp:p 0 $ Outside world" + CRLF);
            sb.Append(CRLF);

            sb.Append(DetectorSurfaceDefinitionCards);
            sb.Append(source.Get_SurfaceDefinitionCards());
            sb.Append(AbsorberUtils.AbsorberSurfaceDefinitionCards());
            sb.Append("c" + CRLF + "c World" + CRLF + "c" + CRLF);
            sb.Append(" 9000  rpp  " + (-maxXY).ToString() + " " + maxXY.ToString() + "  " + (-maxXY).ToString() + " " + maxXY.ToString()
                        + "  " + minZ.ToString() + " " + maxZ.ToString() + "  $ x, y and z bounds" + CRLF);
            sb.Append(CRLF);

            sb.Append("mode p" + CRLF);
            // The transformations that the detector's (1), the source's (2) and the absorbers' (3)
            // surface cards name; none moves or turns its part.
            sb.Append("tr1 0 0 0" + CRLF + "tr2 0 0 0" + CRLF + "tr3 0 0 0" + CRLF);
            sb.Append(DetectorMaterialCards);
            sb.Append(source.Get_Material_List());
            sb.Append(AbsorberUtils.AbsorberMaterial_List());
            sb.Append(source.Get_SDefCards());
            sb.Append(DetectorTallyCards);
            sb.Append(CSource.SourceTallyCards);
            sb.Append("nps " + TestHistories.ToString() + CRLF);
            return sb.ToString();
        }

        /// <summary>
        /// The source as Frm_SourceGeometry describes it. Its cell card names material 606.
        /// </summary>
        private static CSource Get_Source()
        {
            CSource source = new CSource(Frm_SourceGeometry.Geometry);
            // The offset goes first, as Set_Distance checks the distance only while it is zero.
            source.Set_Offset(Frm_SourceGeometry.Offset);
            source.Set_Distance(Frm_SourceGeometry.Distance);
            source.Set_Diameter(Frm_SourceGeometry.Radius * 2.0f);
            source.Set_Thickness(Frm_SourceGeometry.Thickness);
            source.Set_DiskFlip(Frm_SourceGeometry.DiskFlip);
            source.Set_MaterialNumber(606);
            source.Set_MaterialName(Frm_SourceGeometry.SourceMaterial.Get_Name().Trim());
            source.Set_Density(Frm_SourceGeometry.SourceMaterial.Get_Density());

            int nElements;
            CElement[] aElements = Frm_SourceGeometry.SourceMaterial.Get_Elements(out nElements);
            for (int i = 0; i < nElements; i++)
                source.AddElement(aElements[i].Z, aElements[i].A, aElements[i].Lib, aElements[i].Number, aElements[i].Comment);
            return source;
        }

        private void Frm_SuperSynth_Load(object sender, EventArgs e)
        {
            LoadSettings();
        }

        // FILE

        private void Mnu_FileOpenProject_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog()
            {
                Title = "Open a SuperSYNTH Project",
                DefaultExt = ".prj",
                Filter = "Project Files (*.prj)|*.prj|All Files (*.*)|*.*",
                InitialDirectory = AppDataPath,
                CheckFileExists = true
            };
            if (ofd.ShowDialog() == DialogResult.OK)
                INI.Read(ofd.FileName);
            ofd.Dispose();
        }

        private void Mnu_FileSaveProject_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog()
            {
                Title = "Save a SuperSYNTH Project",
                DefaultExt = ".prj",
                Filter = "Project Files (*.prj)|*.prj|All Files (*.*)|*.*",
                InitialDirectory = AppDataPath
            };
            if (sfd.ShowDialog() == DialogResult.OK)
                INI.Write(sfd.FileName);
            sfd.Dispose();
        }

        private void Mnu_FileSaveMCNP_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog()
            {
                Title = "Save the MCNP Input Deck",
                DefaultExt = ".inp",
                Filter = "MCNP Input Files (*.inp)|*.inp|All Files (*.*)|*.*",
                InitialDirectory = MCNP_PathName
            };
            if (sfd.ShowDialog() == DialogResult.OK)
                File.WriteAllText(sfd.FileName, Get_MCNP_InputDeck());
            sfd.Dispose();
        }

        private void Mnu_FileExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        // SETUP

        private void Mnu_SetupDetector_Click(object sender, EventArgs e)
        {
            Form frm = null;
            switch (SensorType)
            {
                case 0:
                    frm = new Frm_GeCoax();
                    break;
                case 1:
                    frm = new Frm_RCCDetector();
                    break;
                case 2:
                    frm = new Frm_BoxDetector();
                    break;
            }
            if (frm == null) return;
            ScreenUtils.SetScreen(frm);
            frm.ShowDialog();
            frm.Dispose();
        }

        private void Mnu_SetupSource_Click(object sender, EventArgs e)
        {
            Frm_Source frm = new Frm_Source();
            ScreenUtils.SetScreen(frm);
            frm.ShowDialog();
            frm.Dispose();
        }

        private void Mnu_SetupMaterials_Click(object sender, EventArgs e)
        {
            Frm_MaterialLibrary frm = new Frm_MaterialLibrary();
            ScreenUtils.SetScreen(frm);
            frm.Show();
        }

        // SPECTRUM

        private void Mnu_SpectrumOpen_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog()
            {
                Title = "Open a Spectrum",
                Filter = Spectrum_IO.InputFileFilter(),
                FilterIndex = Spectrum_IO.InputFileFilterIndex,
                InitialDirectory = Spectrum_IO.SpectrumPath,
                CheckFileExists = true
            };
            if (ofd.ShowDialog() == DialogResult.OK && OpenSpectrum(ofd.FileName))
            {
                Frm_Spectrum frm = new Frm_Spectrum();
                frm.ShowDialog();
                frm.Dispose();
            }
            ofd.Dispose();
        }

        // HELP

        private void Mnu_HelpAbout_Click(object sender, EventArgs e)
        {
            Frm_About frm = new Frm_About();
            ScreenUtils.SetScreen(frm);
            frm.ShowDialog();
            frm.Dispose();
        }

        private void Mnu_HelpAcknowledgements_Click(object sender, EventArgs e)
        {
            Frm_AckNPlot frm = new Frm_AckNPlot();
            ScreenUtils.SetScreen(frm);
            frm.ShowDialog();
            frm.Dispose();
        }
    }
}
