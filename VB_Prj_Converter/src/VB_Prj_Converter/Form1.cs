/*
 * Reads a project file made of bracketed section headers followed by key=value lines, and can then
 * call SuperSYNTH.INI.Write with a newly chosen file name. Opening a file runs Read_Old_VB_Prj,
 * which scans for headers and hands its StreamReader to one parser per section. Each parser pulls
 * a fixed run of lines through the small ParseInt, ParseLong, ParseFloat, ParseString and
 * ParseBool readers and stores the results in static properties and two static lists. Save only
 * becomes visible after a read succeeds. All project state is static, so values from one file stay
 * in place for the next unless that file overwrites them.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace VB_Prj_Converter
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Builds the controls declared in the designer part. The project values live in static
        /// members and are not touched here.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
        }

        // Global stuff
        #region -- Globals --

        public static float DwellTime { get; set; } = -1;
        public static bool RoboSYNTH { get; set; } = false;

        /// <summary>
        /// Set once in Form1_Load to a folder under the user's application data. Both file dialogs
        /// start there, so it must be set before either menu item is used.
        /// </summary>
        private static string AppDataPath { get; set; }
        /// <summary>
        /// Default only. ParseGeneral replaces it with the first value line of a [GENERAL] section,
        /// taken as written after the '=' with no trimming.
        /// </summary>
        public static string MCNP_PathName { get; set; } = @"C:\MCNP\";
        public static string MCNP_SavedInput { get; set; } = @"D:\";
        public static string MCNP_SpectrumFile { get; set; }

        public static string[] CommandLineArgs { get; set; }

        #endregion

        // General Form 1 Stuff
        #region -- Form 1 General --

        public static int SensorType { get; set; }
        /// <summary>
        /// This is the only value read as a 64-bit integer, through ParseLong. The other counts in
        /// these regions use ParseInt.
        /// </summary>
        public static long TestHistories { get; set; }
        public static float TimeThreshold { get; set; }
        /// <summary>
        /// Read with ParseBool, so only a value equal to true in any letter case gives true.
        /// Anything else, an empty value included, gives false.
        /// </summary>
        public static bool BigIntegers { get; set; }
        public static bool DopplerBroadening { get; set; }
        public static string DetectorCellDefinitionCards { get; set; }
        public static string DetectorSurfaceDefinitionCards { get; set; }
        public static string DetectorExclusionCards { get; set; }
        public static string DetectorMaterialCards { get; set; }
        public static string DetectorTallyCards { get; set; }
        public static float DetectorMaxXY { get; set; }
        public static float DetectorMinZ { get; set; }
        public static bool EvaluationVersion { get; set; }

        #endregion

        // Source Geometry and Source Term
        #region -- Source Geometry and Source Term --

        public static float Geom_Distance { get; set; }
        public static float Geom_Offset { get; set; }
        public static float Geom_Mass { get; set; }
        public static float Geom_Radius { get; set; }
        public static float Geom_Thickness { get; set; }
        /// <summary>
        /// ParseSourceGeometry shapes the source absorber only for codes 0 to 3. Any other value
        /// leaves that absorber with just its number and color.
        /// </summary>
        public static int Geom_Geometry { get; set; }
        public static string MaterialLibrary { get; set; } = null;
        public static SuperSYNTH.CMaterial SelectedMaterial { get; set; } = null;
        /// <summary>
        /// Replaced by a new object on each [SOURCE_GEOMETRY] section. It holds the name, density
        /// and element lines that follow the geometry code.
        /// </summary>
        public static SuperSYNTH.CMaterial Geom_SourceMaterial { get; set; }
        public static bool Geom_DiskFlip { get; set; }
        /// <summary>
        /// From here on, properties wrap explicit static backing fields declared further down. Each
        /// getter and setter passes the value straight through with no checks.
        /// </summary>
        public static string Source_SourceLibrary_FileName
        {
            get { return m_SourceLibraryFileName; }
            set { m_SourceLibraryFileName = value; }
        }
        public static string Source_SourceFileName
        {
            get { return m_SourceFileName; }
            set { m_SourceFileName = value; }
        }
        public static bool Source_ViewDiagnostics
        {
            get { return m_ViewDiagnostics; }
            set { m_ViewDiagnostics = value; }
        }
        public static bool Source_BatemanEquations
        {
            get { return m_BatemanEquations; }
            set { m_BatemanEquations = value; }
        }
        /// <summary>
        /// Set from the fourth value line of [SOURCE TERM], after three lines that are read and
        /// dropped.
        /// </summary>
        public static bool Source_RedundantPeaks
        {
            get { return m_RedundantPeaks; }
            set { m_RedundantPeaks = value; }
        }
        public static float Source_LLD
        {
            get { return m_LLD; }
            set { m_LLD = value; }
        }
        public static float ULD
        {
            get { return m_ULD; }
            set { m_ULD = value; }
        }
        /// <summary>
        /// Holds the count read in ParseSourceTerm, and that many following lines are appended to
        /// sourceTerms. It matches the list size only when one [SOURCE TERM] section is read per
        /// file.
        /// </summary>
        public static int NumberOfSourceTerms
        {
            get { return m_numberOfSourceTerms; }
            set { m_numberOfSourceTerms = value; }
        }

        #endregion

        // Absorbers
        #region -- Absorbers --

        public static int NumberOfAbsorbers
        {
            // Set by ParseGeneral and used by ParseAbsorbers as its loop bound, so [GENERAL] must
            // come before the absorber header in the file. Otherwise the bound is whatever this
            // static already held: 0 at start-up, or the previous file's count.
            get { return m_numberOfAbsorbers; }
            set { m_numberOfAbsorbers = value; }
        }

        #endregion

        // GeCoax Detector Page
        #region -- GeCoax Detector Page --

        public static string GeCoax_Description
        {
            get { return m_GeCoax_Description; }
            set { m_GeCoax_Description = value; }
        }
        public static string GeCoax_DiodeType
        {
            get { return m_DiodeType; }
            set { m_DiodeType = value; }
        }
        public static float GeCoax_SensorDiameter
        {
            get { return m_GeCoax_Diameter; }
            set { m_GeCoax_Diameter = value; }
        }
        public static float GeCoax_SensorLength
        {
            get { return m_GeCoax_Length; }
            set { m_GeCoax_Length = value; }
        }
        public static float GeCoax_DeadLayerWall
        {
            get { return m_DeadLayerWall; }
            set { m_DeadLayerWall = value; }
        }
        public static float GeCoax_DeadLayerFace
        {
            get { return m_DeadLayerFace; }
            set { m_DeadLayerFace = value; }
        }
        public static float GeCoax_HoleDiameter
        {
            get { return m_HoleDiameter; }
            set { m_HoleDiameter = value; }
        }
        public static float GeCoax_HoleOffset
        {
            get { return m_HoleOffset; }
            set { m_HoleOffset = value; }
        }
        /// <summary>
        /// Not read as text. ParseGEC_Detector stores Torus when the file has the integer 1 and ???
        /// for any other integer.
        /// </summary>
        public static string GeCoax_BulletType
        {
            get { return m_BulletType; }
            set { m_BulletType = value; }
        }
        public static float GeCoax_BulletRadius
        {
            get { return m_BulletRadius; }
            set { m_BulletRadius = value; }
        }
        public static string GeCoax_EndCapMaterial
        {
            get { return m_GeCoax_EndCapMaterial; }
            set { m_GeCoax_EndCapMaterial = value; }
        }
        public static float GeCoax_EndCapThickness
        {
            get { return m_GeCoax_EndCapThickness; }
            set { m_GeCoax_EndCapThickness = value; }
        }
        public static float GeCoax_EndCapSpacing
        {
            get { return m_GeCoax_EndCapSpacing; }
            set { m_GeCoax_EndCapSpacing = value; }
        }
        public static string GeCoax_WindowMaterial
        {
            get { return m_GeCoax_WindowMaterial; }
            set { m_GeCoax_WindowMaterial = value; }
        }
        public static float GeCoax_WindowThickness
        {
            get { return m_GeCoax_WindowThickness; }
            set { m_GeCoax_WindowThickness = value; }
        }
        /// <summary>
        /// Each detector kind reads its three GEB values back to back, in the order 0, 1, 2, as the
        /// last numeric lines before any material blocks.
        /// </summary>
        public static float GeCoax_GEB_0
        {
            get { return m_GeCoax_GEB_0; }
            set { m_GeCoax_GEB_0 = value; }
        }
        public static float GeCoax_GEB_1
        {
            get { return m_GeCoax_GEB_1; }
            set { m_GeCoax_GEB_1 = value; }
        }
        public static float GeCoax_GEB_2
        {
            get { return m_GeCoax_GEB_2; }
            set { m_GeCoax_GEB_2 = value; }
        }
        /// <summary>
        /// Assigned only when the end-cap material line reads exactly User Defined. Otherwise it
        /// keeps whatever an earlier file left in it.
        /// </summary>
        public static SuperSYNTH.CMaterial GeCoax_specialEndCapMaterial
        {
            get { return m_GeCoax_specialEndCapMaterial; }
            set { m_GeCoax_specialEndCapMaterial = value; }
        }
        public static SuperSYNTH.CMaterial GeCoax_specialEndCapWindowMaterial
        {
            get { return m_GeCoax_specialEndCapWindowMaterial; }
            set { m_GeCoax_specialEndCapWindowMaterial = value; }
        }

        #endregion

        // RCC_Detector Page
        #region -- RCC Detector Page --

        public static string RCC_Description
        {
            get { return m_RCC_Description; }
            set { m_RCC_Description = value; }
        }
        /// <summary>
        /// Compared against the exact text User Defined to decide whether a sensor material block
        /// follows later in the same section.
        /// </summary>
        public static string RCC_SensorMaterial
        {
            get { return m_RCC_SensorMaterial; }
            set { m_RCC_SensorMaterial = value; }
        }
        public static float RCC_SensorDiameter
        {
            get { return m_RCC_Diameter; }
            set { m_RCC_Diameter = value; }
        }
        public static float RCC_SensorLength
        {
            get { return m_RCC_Length; }
            set { m_RCC_Length = value; }
        }
        public static float RCC_DeadLayer
        {
            get { return m_RCC_DeadLayer; }
            set { m_RCC_DeadLayer = value; }
        }
        public static string RCC_EndCapMaterial
        {
            get { return m_RCC_EndCapMaterial; }
            set { m_RCC_EndCapMaterial = value; }
        }
        public static float RCC_EndCapThickness
        {
            get { return m_RCC_EndCapThickness; }
            set { m_RCC_EndCapThickness = value; }
        }
        public static float RCC_EndCapSpacing
        {
            get { return m_RCC_EndCapSpacing; }
            set { m_RCC_EndCapSpacing = value; }
        }
        public static string RCC_WindowMaterial
        {
            get { return m_RCC_WindowMaterial; }
            set { m_RCC_WindowMaterial = value; }
        }
        public static float RCC_WindowThickness
        {
            get { return m_RCC_WindowThickness; }
            set { m_RCC_WindowThickness = value; }
        }
        public static float RCC_GEB_0
        {
            get { return m_RCC_GEB_0; }
            set { m_RCC_GEB_0 = value; }
        }
        public static float RCC_GEB_1
        {
            get { return m_RCC_GEB_1; }
            set { m_RCC_GEB_1 = value; }
        }
        public static float RCC_GEB_2
        {
            get { return m_RCC_GEB_2; }
            set { m_RCC_GEB_2 = value; }
        }
        public static SuperSYNTH.CMaterial RCC_specialSensorMaterial
        {
            get { return m_RCC_specialSensorMaterial; }
            set { m_RCC_specialSensorMaterial = value; }
        }
        public static SuperSYNTH.CMaterial RCC_specialEndCapMaterial
        {
            get { return m_RCC_specialEndCapMaterial; }
            set { m_RCC_specialEndCapMaterial = value; }
        }
        public static SuperSYNTH.CMaterial RCC_specialEndCapWindowMaterial
        {
            get { return m_RCC_specialEndCapWindowMaterial; }
            set { m_RCC_specialEndCapWindowMaterial = value; }
        }

        #endregion

        // BOX_Detector Page
        #region -- Box Detector Page --

        public static string Box_Description
        {
            get { return m_Box_Description; }
            set { m_Box_Description = value; }
        }
        /// <summary>
        /// The box section has no description line: ParseBOX_Detector never sets Box_Description
        /// and starts with this material line.
        /// </summary>
        public static string Box_SensorMaterial
        {
            get { return m_Box_SensorMaterial; }
            set { m_Box_SensorMaterial = value; }
        }
        /// <summary>
        /// The box dimensions arrive in the order width, length, depth, which differs from the
        /// order of these properties.
        /// </summary>
        public static float Box_SensorDepth
        {
            get { return m_Box_Depth; }
            set { m_Box_Depth = value; }
        }
        public static float Box_SensorLength
        {
            get { return m_Box_Length; }
            set { m_Box_Length = value; }
        }
        public static float Box_SensorWidth
        {
            get { return m_Box_Width; }
            set { m_Box_Width = value; }
        }
        public static float Box_DeadLayer
        {
            get { return m_Box_DeadLayer; }
            set { m_Box_DeadLayer = value; }
        }
        public static string Box_EndCapMaterial
        {
            get { return m_Box_EndCapMaterial; }
            set { m_Box_EndCapMaterial = value; }
        }
        public static float Box_EndCapThickness
        {
            get { return m_Box_EndCapThickness; }
            set { m_Box_EndCapThickness = value; }
        }
        public static float Box_EndCapSpacing
        {
            get { return m_Box_EndCapSpacing; }
            set { m_Box_EndCapSpacing = value; }
        }
        public static string Box_WindowMaterial
        {
            get { return m_Box_WindowMaterial; }
            set { m_Box_WindowMaterial = value; }
        }
        public static float Box_WindowThickness
        {
            get { return m_Box_WindowThickness; }
            set { m_Box_WindowThickness = value; }
        }
        public static float Box_GEB_0
        {
            get { return m_Box_GEB_0; }
            set { m_Box_GEB_0 = value; }
        }
        public static float Box_GEB_1
        {
            get { return m_Box_GEB_1; }
            set { m_Box_GEB_1 = value; }
        }
        public static float Box_GEB_2
        {
            get { return m_Box_GEB_2; }
            set { m_Box_GEB_2 = value; }
        }
        public static SuperSYNTH.CMaterial Box_specialSensorMaterial
        {
            get { return m_Box_specialSensorMaterial; }
            set { m_Box_specialSensorMaterial = value; }
        }
        public static SuperSYNTH.CMaterial Box_specialEndCapMaterial
        {
            get { return m_Box_specialEndCapMaterial; }
            set { m_Box_specialEndCapMaterial = value; }
        }
        public static SuperSYNTH.CMaterial Box_specialEndCapWindowMaterial
        {
            get { return m_Box_specialEndCapWindowMaterial; }
            set { m_Box_specialEndCapWindowMaterial = value; }
        }

        #endregion

        // Count Parameters
        #region -- Count Parameters --

        public static bool CountParam_intrinsicNonLinearity
        {
            get { return m_CountParam_intrinsicNonLinearity; }
            set { m_CountParam_intrinsicNonLinearity = value; }
        }
        /// <summary>
        /// ParseElectronics fills Zero, Gain, Quad, Channels and Count_Time. intrinsicNonLinearity
        /// and FullScaleEnergy are never read from the file, so they keep earlier values.
        /// </summary>
        public static float CountParam_Zero
        {
            get { return m_CountParam_Zero; }
            set { m_CountParam_Zero = value; }
        }
        public static float CountParam_Gain
        {
            get { return m_CountParam_Gain; }
            set { m_CountParam_Gain = value; }
        }
        public static float CountParam_Quad
        {
            get { return m_CountParam_Quad; }
            set { m_CountParam_Quad = value; }
        }
        public static int CountParam_Channels
        {
            get { return m_CountParam_Channels; }
            set { m_CountParam_Channels = value; }
        }
        public static float CountParam_Count_Time
        {
            get { return m_CountParam_CountTime; }
            set { m_CountParam_CountTime = value; }
        }
        public static float CountParam_FullScaleEnergy
        {
            get { return m_CountParam_FullScaleEnergy; }
            set { m_CountParam_FullScaleEnergy = value; }
        }

        #endregion

        // Environment
        #region -- Environment --

        public static SuperSYNTH.CMaterial Environment_InnerCeilingMaterial
        {
            get { return m_Environment_InnerCeilingMaterial; }
            set { m_Environment_InnerCeilingMaterial = value; }
        }
        /// <summary>
        /// Each surface material is a new object built in ParseEnvironment. Its thickness comes
        /// from the first six value lines and its number from materialNumber.
        /// </summary>
        public static SuperSYNTH.CMaterial Environment_InnerWallMaterial
        {
            get { return m_Environment_InnerWallMaterial; }
            set { m_Environment_InnerWallMaterial = value; }
        }
        public static SuperSYNTH.CMaterial Environment_InnerFloorMaterial
        {
            get { return m_Environment_InnerFloorMaterial; }
            set { m_Environment_InnerFloorMaterial = value; }
        }
        public static SuperSYNTH.CMaterial Environment_OuterCeilingMaterial
        {
            get { return m_Environment_OuterCeilingMaterial; }
            set { m_Environment_OuterCeilingMaterial = value; }
        }
        public static SuperSYNTH.CMaterial Environment_OuterWallMaterial
        {
            get { return m_Environment_OuterWallMaterial; }
            set { m_Environment_OuterWallMaterial = value; }
        }
        public static SuperSYNTH.CMaterial Environment_OuterFloorMaterial
        {
            get { return m_Environment_OuterFloorMaterial; }
            set { m_Environment_OuterFloorMaterial = value; }
        }

        #endregion

        // Spectrum
        #region -- Spectrum --

        public static int Spectrum_IO_InputFileFilterIndex
        {
            get { return m_Spectrum_IO_InputFileFilterIndex; }
            set { m_Spectrum_IO_InputFileFilterIndex = value; }
        }
        /// <summary>
        /// Set, together with the input index, from the two lines of a [SPECTRUM] section. Until
        /// then both backing fields hold 1.
        /// </summary>
        public static int Spectrum_IO_OutputFileFilterIndex
        {
            get { return m_Spectrum_IO_OutputFileFilterIndex; }
            set { m_Spectrum_IO_OutputFileFilterIndex = value; }
        }
        public static bool Spectrum_Integer_Data_Option
        {
            get { return m_IntegerDataOption; }
            set { m_IntegerDataOption = value; }
        }
        public static bool Spectrum_AutoSaveSpectra
        {
            get { return m_AutoSaveSpectra; }
            set { m_AutoSaveSpectra = value; }
        }
        public static string Spectrum_SpectrumViewer_Path
        {
            get { return m_SpectrumViewer_Path; }
            set { m_SpectrumViewer_Path = value; }
        }

        #endregion


        /// <summary>
        /// Receives value lines that are read only to keep the reader's place in the file. Its
        /// content is overwritten each time and never used.
        /// </summary>
        private string dummy = "";

        /// <summary>
        /// Holds the single value line of the most recent [TIMESTAMP] section, stored as text and
        /// not parsed as a date.
        /// </summary>
        private static string timeStamp = "";
        private static string m_SourceLibraryFileName;
        private static string m_SourceFileName = "";
        /// <summary>
        /// This list is static; Read_Old_VB_Prj clears it before each file.
        /// </summary>
        internal static List<string> sourceTerms = new List<string>();

        private static bool m_ViewDiagnostics;
        private static bool m_BatemanEquations;
        private static bool m_RedundantPeaks;
        private static float m_LLD;
        private static float m_ULD;
        private static int m_numberOfSourceTerms;
        private static int m_numberOfAbsorbers;
        /// <summary>
        /// This list is static and appended to by both the source geometry and the absorber
        /// sections. Read_Old_VB_Prj clears it before each file.
        /// </summary>
        internal static List<SuperSYNTH.CAbsorber> aoAbsorber = new List<SuperSYNTH.CAbsorber>();
        private static string m_GeCoax_Description;
        private static string m_DiodeType;
        private static float m_GeCoax_Diameter;
        private static float m_GeCoax_Length;
        private static float m_DeadLayerWall;
        private static float m_DeadLayerFace;
        private static float m_HoleDiameter;
        private static float m_HoleOffset;
        private static string m_BulletType;
        private static float m_BulletRadius;
        private static string m_GeCoax_EndCapMaterial;
        private static float m_GeCoax_EndCapThickness;
        private static float m_GeCoax_EndCapSpacing;
        private static string m_GeCoax_WindowMaterial;
        private static float m_GeCoax_WindowThickness;
        private static float m_GeCoax_GEB_0;
        private static float m_GeCoax_GEB_1;
        private static float m_GeCoax_GEB_2;
        private static SuperSYNTH.CMaterial m_GeCoax_specialEndCapMaterial;
        private static SuperSYNTH.CMaterial m_GeCoax_specialEndCapWindowMaterial;

        private static string m_RCC_Description;
        private static string m_RCC_SensorMaterial;
        private static float m_RCC_Diameter;
        private static float m_RCC_Length;
        private static float m_RCC_DeadLayer;
        private static string m_RCC_EndCapMaterial;
        private static float m_RCC_EndCapThickness;
        private static float m_RCC_EndCapSpacing;
        private static string m_RCC_WindowMaterial;
        private static float m_RCC_WindowThickness;
        private static float m_RCC_GEB_0;
        private static float m_RCC_GEB_1;
        private static float m_RCC_GEB_2;
        private static SuperSYNTH.CMaterial m_RCC_specialSensorMaterial;
        private static SuperSYNTH.CMaterial m_RCC_specialEndCapMaterial;
        private static SuperSYNTH.CMaterial m_RCC_specialEndCapWindowMaterial;

        private static string m_Box_Description;
        private static string m_Box_SensorMaterial;
        private static float m_Box_Depth;
        private static float m_Box_Length;
        private static float m_Box_Width;
        private static float m_Box_DeadLayer;
        private static string m_Box_EndCapMaterial;
        private static float m_Box_EndCapThickness;
        private static float m_Box_EndCapSpacing;
        private static string m_Box_WindowMaterial;
        private static float m_Box_WindowThickness;
        private static float m_Box_GEB_0;
        private static float m_Box_GEB_1;
        private static float m_Box_GEB_2;
        private static SuperSYNTH.CMaterial m_Box_specialSensorMaterial;
        private static SuperSYNTH.CMaterial m_Box_specialEndCapMaterial;
        private static SuperSYNTH.CMaterial m_Box_specialEndCapWindowMaterial;

        private static bool m_CountParam_intrinsicNonLinearity;
        private static float m_CountParam_Zero;
        private static float m_CountParam_Gain;
        private static float m_CountParam_Quad;
        private static int m_CountParam_Channels;
        private static float m_CountParam_CountTime;
        private static float m_CountParam_FullScaleEnergy;

        private static SuperSYNTH.CMaterial m_Environment_InnerCeilingMaterial;
        private static SuperSYNTH.CMaterial m_Environment_InnerWallMaterial;
        private static SuperSYNTH.CMaterial m_Environment_InnerFloorMaterial;
        private static SuperSYNTH.CMaterial m_Environment_OuterCeilingMaterial;
        private static SuperSYNTH.CMaterial m_Environment_OuterWallMaterial;
        private static SuperSYNTH.CMaterial m_Environment_OuterFloorMaterial;

        /// <summary>
        /// Both indexes start at 1, the first entry of a file dialog filter list, until
        /// ParseSpectrum overwrites them.
        /// </summary>
        private static int m_Spectrum_IO_InputFileFilterIndex = 1;
        private static int m_Spectrum_IO_OutputFileFilterIndex = 1;
        private static bool m_IntegerDataOption = false;
        private static bool m_AutoSaveSpectra = true;
        private static string m_SpectrumViewer_Path;

        /// <summary>
        /// Scratch count of element lines for the material block being read. Each parser resets it
        /// from the file before its loop.
        /// </summary>
        private int nComponents = 0;
        /// <summary>
        /// Instance counter for the numbers given to environment and user-defined detector
        /// materials, starting at 100. Read_Old_VB_Prj does not reset it, so a second file opened
        /// in the same window continues the sequence: if the first file used 100 to 105, the next
        /// file's first material gets 106.
        /// </summary>
        private int materialNumber = 100;

        /// <summary>
        /// Sets the window title and prepares the per-user data folder that both dialogs open in.
        /// It then points SuperSYNTH.INI at a settings file in that folder and calls its Read
        /// method.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            this.Text = "SuperSYNTH: VB Project Converter";
            string path = System.Environment.GetFolderPath(
                        Environment.SpecialFolder.ApplicationData);
            // The folder path is built from the application data folder, a fixed company folder
            // name and the product name.
            AppDataPath = Path.Combine(
                        path, "Sample Instruments Ltd",
                        Application.ProductName);

            // CreateDirectory also creates any missing parent folders, so the company level need
            // not exist beforehand. The check only skips the call when the folder is already
            // there.
            if (!Directory.Exists(AppDataPath))
            {
                Directory.CreateDirectory(AppDataPath);
            }
            // DefaultPath is assigned, and the folder already exists, before INI.Read is called
            // with a null argument.
            SuperSYNTH.INI.DefaultPath = Path.Combine(
                        AppDataPath, Application.ProductName + ".ini");
            SuperSYNTH.INI.Read(null);
        }
        /// <summary>
        /// Hides all three status labels, asks for a file and runs Read_Old_VB_Prj on it. The
        /// outcome decides which label appears and whether the Save item becomes visible.
        /// </summary>
        private void Mnu_FileOpen_Click(object sender, EventArgs e)
        {
            inputStatus.Visible = false;
            outputStatus.Visible = false;
            badInputStatus.Visible = false;

            OpenFileDialog ofd = new OpenFileDialog()
            {
                Title = "Open an old VB SuperSYNTH Project",
                DefaultExt = ".prj",
                Filter = "Project Files (*.prj)|*.prj|All Files (*.*)|*.*",
                InitialDirectory = AppDataPath,
                CheckFileExists = true
            };
            // The dialog result is not checked. A cancel leaves FileName empty, and the length
            // test below treats that as no file chosen.
            ofd.ShowDialog();
            if (ofd.FileName.Length > 0)
            {
                inputFile.Text = ofd.FileName;
                outputFile.Text = "";

                string ErrorMessage;
                // On success the green label and the Save item appear. On failure the red label
                // shows and Save is hidden, so saving is reachable only after a file was read
                // without an exception.
                if (Read_Old_VB_Prj(ofd.FileName, out ErrorMessage))
                {
                    inputStatus.Visible = true;
                    mnu_FileSave.Visible = true;
                }
                else
                {
                    badInputStatus.Visible = true;
                    mnu_FileSave.Visible = false;
                    MessageBox.Show(ErrorMessage,
                    "Error Reading and Parsing Input File",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                }
            }
            else
            {
                // Cancelling hides Save even when an earlier file was read successfully, although
                // the static values from that file are still held.
                inputStatus.Visible = false;
                mnu_FileSave.Visible = false;
            }
            // Every open attempt, whatever its result, hides the saved notice left by an earlier
            // save.
            outputStatus.Visible = false;
        }

        /// <summary>
        /// Asks for a target path in the application data folder. If a name is chosen, it fills the
        /// output box, calls SuperSYNTH.INI.Write with that path and shows the saved label.
        /// Cancelling changes nothing.
        /// </summary>
        private void Mnu_FileSave_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog()
            {
                Title = "Save a SuperSYNTH Project",
                DefaultExt = ".prj",
                InitialDirectory = Form1.AppDataPath,
                CheckPathExists = true,
                Filter = "Project Files (*.prj)|*.prj|All Files (*.*)|*.*"
            };
            sfd.ShowDialog();

            if (sfd.FileName.Length > 0)
            {
                outputFile.Text = sfd.FileName;

                // This single call with the chosen path is the whole save step. Nothing in this
                // method gathers or checks the parsed values first.
                SuperSYNTH.INI.Write(sfd.FileName);

                outputStatus.Visible = true;
            }

        }

        private void Mnu_FileExit_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// The Exit button and the Exit menu item close the form the same way.
        /// </summary>
        private void Button_Exit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Reads the file line by line and dispatches on section headers. Lines that are not
        /// headers, and headers with no case in the switch, are passed over. Returns true with an
        /// empty message once the whole file has been read, or false with the exception text. A
        /// section that appears twice is parsed twice, and the later values win.
        /// </summary>
        private bool Read_Old_VB_Prj(string fileName, out string message)
        {
            string line = null;

            try
            {
                // Both lists are static and would otherwise carry entries from an earlier file. No
                // other static property is reset, so a section missing from this file leaves the
                // earlier file's values in place.
                sourceTerms.Clear();
                aoAbsorber.Clear();
                using (StreamReader sr = new StreamReader(fileName))
                {
                    while (!sr.EndOfStream)
                    {
                        line = sr.ReadLine();

                        // Any line containing [ABSORBER anywhere, such as a numbered header, is
                        // rewritten to the plain [ABSORBER] key so that one case matches every
                        // variant. This check runs before the bracket test and before Trim.
                        if (line.Contains("[ABSORBER")) line = "[ABSORBER]";

                        // The bracket test runs on the untrimmed line, so a header with leading
                        // spaces is ignored even though the switch below trims.
                        if (line.StartsWith("["))
                        {
                            // Each case hands the same reader to a section parser, which takes a
                            // fixed run of lines right after the header. If a parser reads fewer
                            // lines than the section holds, the rest are skipped here. If it reads
                            // more, it can swallow the next header.
                            switch (line.Trim())
                            {
                                case "[TIMESTAMP]":
                                    ParseTimeStamp(sr);
                                    break;
                                case "[GENERAL]":
                                    ParseGeneral(sr);
                                    break;
                                case "[SOURCE_GEOMETRY]":
                                    ParseSourceGeometry(sr);
                                    break;
                                case "[SOURCE TERM]":
                                    ParseSourceTerm(sr);
                                    break;
                                case "[ABSORBER]":
                                    ParseAbsorbers(sr);
                                    break;
                                case "[ELECTRONICS]":
                                    ParseElectronics(sr);
                                    break;
                                case "[ENVIRONMENT]":
                                    ParseEnvironment(sr);
                                    break;
                                case "[GEC_DETECTOR]":
                                    ParseGEC_Detector(sr);
                                    break;
                                case "[RCC_DETECTOR]":
                                    ParseRCC_Detector(sr);
                                    break;
                                case "[BOX_DETECTOR]":
                                    ParseBOX_Detector(sr);
                                    break;
                                case "[SPECTRUM]":
                                    ParseSpectrum(sr);
                                    break;
                                case "[PREVIEW]": // not used in SuperSYNTH
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the whole read. Causes include opening the file, a value that
                // fails to parse, and a parser reading past the end, where ReadLine returns null.
                // Values assigned before the failure stay assigned.
                message = ex.Message;
                return false;
            }
            message = "";
            return true;
        }

        /// <summary>
        /// Reads the next line and converts the text after the first '='. With no '=', IndexOf
        /// gives -1, so the whole line is converted. Channels=4096 gives 4096. An empty value makes
        /// Convert.ToInt32 throw a FormatException, which ends the read.
        /// </summary>
        private int ParseInt(StreamReader sr)
        {
            string line = sr.ReadLine();
            int idx = line.IndexOf("=") + 1;
            return Convert.ToInt32(line.Substring(idx));
        }
        /// <summary>
        /// Same scheme as ParseInt but 64-bit, so values above 2,147,483,647 still parse.
        /// </summary>
        private long ParseLong(StreamReader sr)
        {
            string line = sr.ReadLine();
            int idx = line.IndexOf("=") + 1;
            return Convert.ToInt64(line.Substring(idx));
        }
        /// <summary>
        /// Unlike the integer readers, an empty value after '=' gives 0 instead of an exception.
        /// float.Parse uses the current culture's number format.
        /// </summary>
        private float ParseFloat(StreamReader sr)
        {
            string line = sr.ReadLine();
            int idx = line.IndexOf("=") + 1;
            string str = line.Substring(idx);
            return str.Length > 0 ? float.Parse(str) : 0;
        }
        /// <summary>
        /// Returns the raw text after the first '=', untrimmed and possibly empty. Every line that
        /// is read and dropped also goes through here.
        /// </summary>
        private string ParseString(StreamReader sr)
        {
            string line = sr.ReadLine();
            int idx = line.IndexOf("=") + 1;
            return line.Substring(idx);
        }
        /// <summary>
        /// Lowercases the value and compares it with true. True and TRUE give true, while False, 1,
        /// an empty value or true followed by a space give false.
        /// </summary>
        private bool ParseBool(StreamReader sr)
        {
            string line = ParseString(sr);
            return (line.ToLower() == "true" ? true : false);
        }
        /// <summary>
        /// Turns one element line into the five-field text passed to AddElement on materials and
        /// absorbers.
        /// </summary>
        private string ParseVB_ElementString(StreamReader sr)
        {
            string line = ParseString(sr);
            // An empty separator array makes Split break on whitespace, and RemoveEmptyEntries
            // drops the empty pieces between repeated spaces. The value therefore needs at least
            // four tokens and a '.' in the first, or an exception is thrown.
            string[] arrStr = line.Split(new char[] { }, StringSplitOptions.RemoveEmptyEntries);

            int idx = arrStr[0].IndexOf(".");
            // The part of the first token before its first '.' is parsed as a float and cast to
            // int. Integer division by 1000 then keeps only the leading digits: 26056.70 gives
            // 26056 and then 26.
            int nameNum = (int)float.Parse(arrStr[0].Substring(0, idx));

            string line2 = arrStr[2] + ' ' + arrStr[3];

            // Joins the quotient, a literal 0, the second token and the third and fourth tokens
            // with single spaces. The value 26056.70 0.55 A B becomes 26 0 0.55 A B, and any
            // tokens after the fourth are dropped.
            return (nameNum / 1000).ToString() + ' ' + 0 + ' ' + arrStr[1] + ' ' + line2;
        }

        private void ParseTimeStamp(StreamReader sr)
        {
            timeStamp = ParseString(sr);
        }
        /// <summary>
        /// Reads exactly eight value lines in a fixed order, and the sixth is dropped. The absorber
        /// count is read last and is what ParseAbsorbers later loops on.
        /// </summary>
        private void ParseGeneral(StreamReader sr)
        {
            MCNP_PathName = ParseString(sr);
            TimeThreshold = ParseFloat(sr);
            TestHistories = ParseLong(sr);
            SensorType = ParseInt(sr);
            BigIntegers = ParseBool(sr);
            dummy = ParseString(sr);
            Source_SourceLibrary_FileName = ParseString(sr);
            NumberOfAbsorbers = ParseInt(sr);
        }
        /// <summary>
        /// Reads six geometry lines and builds the source's own entry for aoAbsorber from them. It
        /// then reads the source material block into Geom_SourceMaterial. The material block is
        /// read whatever the geometry code, and unlike the environment and detector materials it
        /// gets no material number.
        /// </summary>
        private void ParseSourceGeometry(StreamReader sr)
        {
            Geom_Distance = ParseFloat(sr);
            Geom_Offset = ParseFloat(sr);
            Geom_Mass = ParseFloat(sr);
            Geom_Radius = ParseFloat(sr);
            Geom_Thickness = ParseFloat(sr);
            Geom_Geometry = ParseInt(sr);

            // The source itself becomes absorber number 0, drawn in red, so the absorbers read
            // later are numbered from 1.
            SuperSYNTH.CAbsorber absorber = new SuperSYNTH.CAbsorber();
            absorber.Set_number(0);
            absorber.Set_AbsorberColor(Color.Red);
            switch (Geom_Geometry)
            {
                // A point source gets fixed name, density, diameter and thickness values. Only its
                // distance comes from the file.
                case 0:
                    absorber.Set_MaterialName("Point Source");
                    absorber.Set_Density(0.001f);
                    absorber.Set_Distance(Geom_Distance);
                    absorber.Set_Diameter(0.3f);
                    absorber.Set_Thickness(0.1f);
                    absorber.Set_AbsorberGeometry("SHELL");
                    break;
                case 1:
                    absorber.Set_Distance(Geom_Distance);
                    // The diameter is twice the radius: a radius of 2.5 gives 5.
                    absorber.Set_Diameter(2f * Geom_Radius);
                    absorber.Set_Thickness(Geom_Thickness);
                    absorber.Set_AbsorberGeometry("DISK");
                    break;
                case 2:
                    absorber.Set_Distance(Geom_Distance);
                    absorber.Set_Diameter(2f * Geom_Radius);
                    // Same diameter rule as the disk, but with zero thickness.
                    absorber.Set_Thickness(0f);
                    absorber.Set_AbsorberGeometry("SHELL");
                    break;
                case 3:
                    absorber.Set_Distance(Geom_Distance);
                    // Here the diameter reaches the outer edge: a radius of 5 with a thickness of
                    // 1 gives 2 × 6 = 12.
                    absorber.Set_Diameter(2f * (Geom_Radius + Geom_Thickness));
                    absorber.Set_Thickness(Geom_Thickness);
                    absorber.Set_AbsorberGeometry("SHELL");
                    break;
            }


            // One line between the geometry code and the material name is read and dropped.
            dummy = ParseString(sr);
            // The name, density and element lines all describe the source material.
            Geom_SourceMaterial = new SuperSYNTH.CMaterial();
            Geom_SourceMaterial.Set_Name(ParseString(sr));
            Geom_SourceMaterial.Set_Density(ParseFloat(sr));

            nComponents = ParseInt(sr);

            // A count of 0 or less reads no element lines.
            if (nComponents > 0)
            {
                for (int k = 0; k < nComponents; k++)
                {
                    // Each element line is reshaped by ParseVB_ElementString before it is added.
                    Geom_SourceMaterial.AddElement(ParseVB_ElementString(sr));
                }
            }

            // The entry is added only after the material lines are read. If an element line fails
            // to parse, the source entry never reaches aoAbsorber.
            aoAbsorber.Add(absorber);
            absorber = null;
        }
        /// <summary>
        /// Reads six lines, keeping only the fourth and fifth, then a count and that many
        /// source-term lines stored as the raw text after '='. Entries are appended, so two [SOURCE
        /// TERM] sections in one file accumulate.
        /// </summary>
        private void ParseSourceTerm(StreamReader sr)
        {
            dummy = ParseString(sr);
            dummy = ParseString(sr);
            dummy = ParseString(sr);
            Source_RedundantPeaks = ParseBool(sr);
            Source_ViewDiagnostics = ParseBool(sr);
            dummy = ParseString(sr);

            NumberOfSourceTerms = ParseInt(sr);
            for (int k = 0; k < NumberOfSourceTerms; k++)
            {
                sourceTerms.Add(ParseString(sr));
            }
        }
        /// <summary>
        /// Reads all NumberOfAbsorbers blocks in one call. Each block has a geometry name,
        /// distance, offset, radius, thickness, material name, density, element count and element
        /// lines. A count of 0 reads nothing, and the lines that follow are passed over by the
        /// caller.
        /// </summary>
        private void ParseAbsorbers(StreamReader sr)
        {
            for (int k = 0; k < NumberOfAbsorbers; k++)
            {
                SuperSYNTH.CAbsorber absorber = new SuperSYNTH.CAbsorber();
                // Numbering starts at 1 because the source geometry entry uses 0.
                absorber.Set_number(k + 1);
                absorber.Set_AbsorberGeometry(ParseString(sr));
                absorber.Set_Distance(ParseFloat(sr));
                absorber.Set_Offset(ParseFloat(sr));
                // The value read is doubled before it is stored as the diameter, as
                // ParseSourceGeometry does with Geom_Radius: 3 becomes 6.
                absorber.Set_Diameter(2 * ParseFloat(sr));
                absorber.Set_Thickness(ParseFloat(sr));
                absorber.Set_MaterialName(ParseString(sr));
                absorber.Set_Density(ParseFloat(sr));
                nComponents = ParseInt(sr);
                for (int j = 0; j < nComponents; j++)
                {
                    absorber.AddElement(ParseVB_ElementString(sr));
                }

                aoAbsorber.Add(absorber);
                // One line is dropped between consecutive blocks but not after the last. With a
                // count of 3, a line is dropped after the first and second blocks only. A header
                // in that line is consumed here and never reaches the switch.
                if (k + 1 != NumberOfAbsorbers) dummy = ParseString(sr);
            }
        }
        /// <summary>
        /// Only these five lines are read, so the other count parameters keep their previous
        /// values.
        /// </summary>
        private void ParseElectronics(StreamReader sr)
        {
            CountParam_Zero = ParseFloat(sr);
            CountParam_Gain = ParseFloat(sr);
            CountParam_Quad = ParseFloat(sr);
            CountParam_Channels = ParseInt(sr);
            CountParam_Count_Time = ParseFloat(sr);
        }
        /// <summary>
        /// Builds six new materials, one each for the inner and outer ceiling, wall and floor, and
        /// assigns each to its Environment property. The thicknesses are read first as a group,
        /// then the six material blocks, both in the same fixed order.
        /// </summary>
        private void ParseEnvironment(StreamReader sr)
        {
            SuperSYNTH.CMaterial innerCeilingMaterial = new SuperSYNTH.CMaterial();
            SuperSYNTH.CMaterial innerWallMaterial = new SuperSYNTH.CMaterial();
            SuperSYNTH.CMaterial innerFloorMaterial = new SuperSYNTH.CMaterial();
            SuperSYNTH.CMaterial outerCeilingMaterial = new SuperSYNTH.CMaterial();
            SuperSYNTH.CMaterial outerWallMaterial = new SuperSYNTH.CMaterial();
            SuperSYNTH.CMaterial outerFloorMaterial = new SuperSYNTH.CMaterial();

            // Thickness order is inner ceiling, wall and floor, then outer ceiling, wall and
            // floor, matching the order of the material blocks below.
            innerCeilingMaterial.Set_Thickness(ParseFloat(sr));
            innerWallMaterial.Set_Thickness(ParseFloat(sr));
            innerFloorMaterial.Set_Thickness(ParseFloat(sr));
            outerCeilingMaterial.Set_Thickness(ParseFloat(sr));
            outerWallMaterial.Set_Thickness(ParseFloat(sr));
            outerFloorMaterial.Set_Thickness(ParseFloat(sr));

            // Each of the six blocks has the same layout: a dropped line, name, density, element
            // count and element lines.
            dummy = ParseString(sr);
            innerCeilingMaterial.Set_Name(ParseString(sr));
            innerCeilingMaterial.Set_Density(ParseFloat(sr));
            // Numbers are drawn in block order, so with materialNumber at 100 the inner ceiling
            // gets 100 and the outer floor 105.
            innerCeilingMaterial.Set_number(materialNumber++);

            nComponents = ParseInt(sr);
            if (nComponents > 0)
            {
                for (int k = 0; k < nComponents; k++)
                {
                    innerCeilingMaterial.AddElement(ParseVB_ElementString(sr));
                }
            }
            // The property is replaced only after its block has been read in full.
            Environment_InnerCeilingMaterial = innerCeilingMaterial;

            dummy = ParseString(sr);
            innerWallMaterial.Set_Name(ParseString(sr));
            innerWallMaterial.Set_Density(ParseFloat(sr));
            innerWallMaterial.Set_number(materialNumber++);

            nComponents = ParseInt(sr);
            if (nComponents > 0)
            {
                for (int k = 0; k < nComponents; k++)
                {
                    innerWallMaterial.AddElement(ParseVB_ElementString(sr));
                }
            }
            Environment_InnerWallMaterial = innerWallMaterial;

            dummy = ParseString(sr);
            innerFloorMaterial.Set_Name(ParseString(sr));
            innerFloorMaterial.Set_Density(ParseFloat(sr));
            innerFloorMaterial.Set_number(materialNumber++);

            nComponents = ParseInt(sr);
            if (nComponents > 0)
            {
                for (int k = 0; k < nComponents; k++)
                {
                    innerFloorMaterial.AddElement(ParseVB_ElementString(sr));
                }
            }
            Environment_InnerFloorMaterial = innerFloorMaterial;

            dummy = ParseString(sr);
            outerCeilingMaterial.Set_Name(ParseString(sr));
            outerCeilingMaterial.Set_Density(ParseFloat(sr));
            outerCeilingMaterial.Set_number(materialNumber++);

            nComponents = ParseInt(sr);
            if (nComponents > 0)
            {
                for (int k = 0; k < nComponents; k++)
                {
                    outerCeilingMaterial.AddElement(ParseVB_ElementString(sr));
                }
            }
            Environment_OuterCeilingMaterial = outerCeilingMaterial;

            dummy = ParseString(sr);
            outerWallMaterial.Set_Name(ParseString(sr));
            outerWallMaterial.Set_Density(ParseFloat(sr));
            outerWallMaterial.Set_number(materialNumber++);

            nComponents = ParseInt(sr);
            if (nComponents > 0)
            {
                for (int k = 0; k < nComponents; k++)
                {
                    outerWallMaterial.AddElement(ParseVB_ElementString(sr));
                }
            }
            Environment_OuterWallMaterial = outerWallMaterial;

            dummy = ParseString(sr);
            outerFloorMaterial.Set_Name(ParseString(sr));
            outerFloorMaterial.Set_Density(ParseFloat(sr));
            outerFloorMaterial.Set_number(materialNumber++);

            nComponents = ParseInt(sr);
            if (nComponents > 0)
            {
                for (int k = 0; k < nComponents; k++)
                {
                    outerFloorMaterial.AddElement(ParseVB_ElementString(sr));
                }
            }
            Environment_OuterFloorMaterial = outerFloorMaterial;
        }
        /// <summary>
        /// Reads the coaxial detector values in a fixed order, then up to two optional material
        /// blocks. The bullet line is read as an integer and mapped to text, so a non-numeric value
        /// there fails the whole read.
        /// </summary>
        private void ParseGEC_Detector(StreamReader sr)
        {
            GeCoax_Description =  ParseString(sr);
            GeCoax_DiodeType = ParseString(sr); 
            GeCoax_SensorDiameter = ParseFloat(sr);
            GeCoax_SensorLength = ParseFloat(sr);
            GeCoax_DeadLayerWall = ParseFloat(sr);
            GeCoax_DeadLayerFace = ParseFloat(sr);
            GeCoax_HoleDiameter = ParseFloat(sr);
            GeCoax_HoleOffset = ParseFloat(sr);
          
            int i = ParseInt(sr);
            GeCoax_BulletType = (i == 1 ? "Torus" : "???");

            GeCoax_EndCapMaterial = ParseString(sr);
            GeCoax_EndCapThickness = ParseFloat(sr);
            GeCoax_WindowMaterial = ParseString(sr);
            GeCoax_WindowThickness = ParseFloat(sr);
            // The end-cap spacing comes after the window lines, not next to the end-cap thickness.
            GeCoax_EndCapSpacing = ParseFloat(sr);
            GeCoax_GEB_0 = ParseFloat(sr);
            GeCoax_GEB_1 = ParseFloat(sr);
            GeCoax_GEB_2 = ParseFloat(sr);

            // The comparison is exact and case-sensitive on untrimmed text. When it matches, a
            // material block follows, with the end-cap block before the window block. A name that
            // reads User Defined with no block behind it causes the following lines to be misread.
            if (GeCoax_EndCapMaterial == "User Defined")
            {
                dummy = ParseString(sr);
                SuperSYNTH.CMaterial tmpMaterial = new SuperSYNTH.CMaterial();
                tmpMaterial.Set_Name(ParseString(sr));
                tmpMaterial.Set_number(materialNumber++);
                tmpMaterial.Set_Density(ParseFloat(sr));
                nComponents = ParseInt(sr);
                if (nComponents > 0)
                {
                    for (int k = 0; k < nComponents; k++)
                    {
                        tmpMaterial.AddElement(ParseVB_ElementString(sr));
                    }
                }
                GeCoax_specialEndCapMaterial = tmpMaterial;
            }
            if (GeCoax_WindowMaterial == "User Defined")
            {
                dummy = ParseString(sr);
                SuperSYNTH.CMaterial tmpMaterial = new SuperSYNTH.CMaterial();
                tmpMaterial.Set_Name(ParseString(sr));
                tmpMaterial.Set_number(materialNumber++);
                tmpMaterial.Set_Density(ParseFloat(sr));
                nComponents = ParseInt(sr);
                if (nComponents > 0)
                {
                    for (int k = 0; k < nComponents; k++)
                    {
                        tmpMaterial.AddElement(ParseVB_ElementString(sr));
                    }
                }
                GeCoax_specialEndCapWindowMaterial = tmpMaterial;
            }
        }
        /// <summary>
        /// Same layout as the coaxial reader but without the bore and bullet lines, and with a
        /// sensor material name that can also call for its own block.
        /// </summary>
        private void ParseRCC_Detector(StreamReader sr)
        {
            RCC_Description = ParseString(sr);
            RCC_SensorMaterial = ParseString(sr);
            RCC_SensorDiameter = ParseFloat(sr);
            RCC_SensorLength = ParseFloat(sr);
            RCC_DeadLayer = ParseFloat(sr);
            RCC_EndCapMaterial = ParseString(sr);
            RCC_EndCapThickness = ParseFloat(sr);
            RCC_WindowMaterial = ParseString(sr);
            RCC_WindowThickness = ParseFloat(sr);
            RCC_EndCapSpacing = ParseFloat(sr);
            RCC_GEB_0 = ParseFloat(sr);
            RCC_GEB_1 = ParseFloat(sr);
            RCC_GEB_2 = ParseFloat(sr);

            // Up to three blocks follow, in the order sensor, end cap, window. Each is present
            // only when its name line reads User Defined, and each takes the next materialNumber.
            if (RCC_SensorMaterial == "User Defined")
            {
                dummy = ParseString(sr);
                SuperSYNTH.CMaterial tmpMaterial = new SuperSYNTH.CMaterial();
                tmpMaterial.Set_Name(ParseString(sr));
                tmpMaterial.Set_number(materialNumber++);
                tmpMaterial.Set_Density(ParseFloat(sr));
                nComponents = ParseInt(sr);
                if (nComponents > 0)
                {
                    for (int k = 0; k < nComponents; k++)
                    {
                        tmpMaterial.AddElement(ParseVB_ElementString(sr));
                    }
                }
                RCC_specialSensorMaterial = tmpMaterial;
            }
            if (RCC_EndCapMaterial == "User Defined")
            {
                dummy = ParseString(sr);
                SuperSYNTH.CMaterial tmpMaterial = new SuperSYNTH.CMaterial();
                tmpMaterial.Set_Name(ParseString(sr));
                tmpMaterial.Set_number(materialNumber++);
                tmpMaterial.Set_Density(ParseFloat(sr));
                nComponents = ParseInt(sr);
                if (nComponents > 0)
                {
                    for (int k = 0; k < nComponents; k++)
                    {
                        tmpMaterial.AddElement(ParseVB_ElementString(sr));
                    }
                }
                RCC_specialEndCapMaterial = tmpMaterial;
            }
            if (RCC_WindowMaterial == "User Defined")
            {
                dummy = ParseString(sr);
                SuperSYNTH.CMaterial tmpMaterial = new SuperSYNTH.CMaterial();
                tmpMaterial.Set_Name(ParseString(sr));
                tmpMaterial.Set_number(materialNumber++);
                tmpMaterial.Set_Density(ParseFloat(sr));
                nComponents = ParseInt(sr);
                if (nComponents > 0)
                {
                    for (int k = 0; k < nComponents; k++)
                    {
                        tmpMaterial.AddElement(ParseVB_ElementString(sr));
                    }
                }
                RCC_specialEndCapWindowMaterial = tmpMaterial;
            }
        }
        /// <summary>
        /// Reads the box detector lines, starting with the sensor material, then up to three User
        /// Defined material blocks in the order sensor, end cap, window, as in the RCC reader.
        /// </summary>
        private void ParseBOX_Detector(StreamReader sr)
        {
            Box_SensorMaterial = ParseString(sr);
            Box_SensorWidth = ParseFloat(sr);
            Box_SensorLength = ParseFloat(sr);
            Box_SensorDepth = ParseFloat(sr);
            Box_DeadLayer = ParseFloat(sr);
            Box_EndCapMaterial = ParseString(sr);
            Box_EndCapThickness = ParseFloat(sr);
            Box_WindowMaterial = ParseString(sr);
            Box_WindowThickness = ParseFloat(sr);
            Box_EndCapSpacing = ParseFloat(sr);
            Box_GEB_0 = ParseFloat(sr);
            Box_GEB_1 = ParseFloat(sr);
            Box_GEB_2 = ParseFloat(sr);

            if (Box_SensorMaterial == "User Defined")
            {
                dummy = ParseString(sr);
                SuperSYNTH.CMaterial tmpMaterial = new SuperSYNTH.CMaterial();
                tmpMaterial.Set_Name(ParseString(sr));
                tmpMaterial.Set_number(materialNumber++);
                tmpMaterial.Set_Density(ParseFloat(sr));
                nComponents = ParseInt(sr);
                if (nComponents > 0)
                {
                    for (int k = 0; k < nComponents; k++)
                    {
                        tmpMaterial.AddElement(ParseVB_ElementString(sr));
                    }
                }
                Box_specialSensorMaterial = tmpMaterial;
            }
            if (Box_EndCapMaterial == "User Defined")
            {
                dummy = ParseString(sr);
                SuperSYNTH.CMaterial tmpMaterial = new SuperSYNTH.CMaterial();
                tmpMaterial.Set_Name(ParseString(sr));
                tmpMaterial.Set_number(materialNumber++);
                tmpMaterial.Set_Density(ParseFloat(sr));
                nComponents = ParseInt(sr);
                if (nComponents > 0)
                {
                    for (int k = 0; k < nComponents; k++)
                    {
                        tmpMaterial.AddElement(ParseVB_ElementString(sr));
                    }
                }
                Box_specialEndCapMaterial = tmpMaterial;
            }
            if (Box_WindowMaterial == "User Defined")
            {
                dummy = ParseString(sr);
                SuperSYNTH.CMaterial tmpMaterial = new SuperSYNTH.CMaterial();
                tmpMaterial.Set_Name(ParseString(sr));
                tmpMaterial.Set_number(materialNumber++);
                tmpMaterial.Set_Density(ParseFloat(sr));
                nComponents = ParseInt(sr);
                if (nComponents > 0)
                {
                    for (int k = 0; k < nComponents; k++)
                    {
                        tmpMaterial.AddElement(ParseVB_ElementString(sr));
                    }
                }
                Box_specialEndCapWindowMaterial = tmpMaterial;
            }
        }
        /// <summary>
        /// Only two lines are read. Any further lines in the section do not start with a bracket,
        /// so the caller's loop passes over them.
        /// </summary>
        private void ParseSpectrum(StreamReader sr)
        {
            Spectrum_IO_InputFileFilterIndex = ParseInt(sr);
            Spectrum_IO_OutputFileFilterIndex = ParseInt(sr);
        }
    }
}
