using System;
using System.Windows.Forms;
using SegreChart;

namespace SuperSYNTH
{
    /// <summary>
    /// The box detector dialog. Like Frm_RCCDetector it edits static settings, switches to the
    /// other detector dialogs through Option1/2/3, and on closing stores CBox_Detector's cards in
    /// Frm_SuperSynth.
    /// </summary>
    public partial class Frm_BoxDetector : Form
    {
        public Frm_BoxDetector()
        {
            InitializeComponent();
        }

        public static string Description { get; set; }
        public static string SensorMaterial { get; set; }
        public static float SensorLength { get; set; }
        public static float SensorWidth { get; set; }
        public static float SensorDepth { get; set; }
        public static float DeadLayer { get; set; }
        public static string EndCapMaterial { get; set; }
        public static float EndCapThickness { get; set; }
        public static float EndCapSpacing { get; set; }
        public static string WindowMaterial { get; set; }
        public static float WindowThickness { get; set; }
        public static float GEB_0 { get; set; }
        public static float GEB_1 { get; set; }
        public static float GEB_2 { get; set; }

        /// <summary>
        /// The user-defined materials, read and written with the project; this dialog has no
        /// composition editor of its own.
        /// </summary>
        internal static CMaterial specialSensorMaterial = new CMaterial();
        internal static CMaterial specialEndCapMaterial = new CMaterial();
        internal static CMaterial specialEndCapWindowMaterial = new CMaterial();

        private static string lastSensorMaterial;
        private Timer timer;

        private void Frm_BoxDetector_Load(object sender, EventArgs e)
        {
            // Recorded first, so that setting the combo box keeps the loaded GEB coefficients.
            lastSensorMaterial = SensorMaterial;
            cmbo_SensorMaterial.SelectedItem = SensorMaterial;
            txt_Length.Text = SensorLength.ToString("0.00");
            txt_Width.Text = SensorWidth.ToString("0.00");
            txt_Depth.Text = SensorDepth.ToString("0.00");
            txt_DeadLayerThick.Text = DeadLayer.ToString("0.000");
            cmbo_EndCapMaterial.SelectedItem = EndCapMaterial;
            txt_EndCapThickness.Text = EndCapThickness.ToString("0.00");
            txt_EndCapSpacing.Text = EndCapSpacing.ToString("0.00");
            cmbo_WindowMaterial.SelectedItem = WindowMaterial;
            txt_WindowThickness.Text = WindowThickness.ToString("0.00");

            // In automated runs the dialog closes itself after DwellTime seconds.
            if (Frm_SuperSynth.RoboSYNTH && Frm_SuperSynth.DwellTime > 0.0f)
            {
                timer = new Timer();
                timer.Interval = (int)(Frm_SuperSynth.DwellTime * 1000);
                timer.Tick += Timer_Tick;
                timer.Enabled = true;
            }
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            timer.Enabled = false;
            Close();
        }

        /// <summary>
        /// Parses one field into value; on failure reports it, keeps the old value and keeps the
        /// dialog open.
        /// </summary>
        private float ParseField(TextBox box, string name, float value, FormClosingEventArgs e)
        {
            float parsed;
            if (float.TryParse(box.Text, out parsed))
                return parsed;
            MessageBox.Show("Error parsing " + name, "Invalid data entry");
            e.Cancel = true;
            return value;
        }

        private void Frm_BoxDetector_FormClosing(object sender, FormClosingEventArgs e)
        {
            SensorLength = ParseField(txt_Length, "Length", SensorLength, e);
            SensorWidth = ParseField(txt_Width, "Width", SensorWidth, e);
            SensorDepth = ParseField(txt_Depth, "Depth", SensorDepth, e);
            DeadLayer = ParseField(txt_DeadLayerThick, "Dead Layer Thickness", DeadLayer, e);
            EndCapThickness = ParseField(txt_EndCapThickness, "End Cap Thickness", EndCapThickness, e);
            EndCapSpacing = ParseField(txt_EndCapSpacing, "End Cap Spacing", EndCapSpacing, e);
            WindowThickness = ParseField(txt_WindowThickness, "Window Thickness", WindowThickness, e);
            // The cards are built only when every field parsed.
            if (!e.Cancel)
                BuildCards();
        }

        /// <summary>
        /// Builds the box model from the static values and stores its cards and extents in
        /// Frm_SuperSynth, for the MCNP input deck.
        /// </summary>
        public static void BuildCards()
        {
            CBox_Detector Det = new CBox_Detector();
            Det.Set_SensorMaterial(SensorMaterial);
            if (SensorMaterial == "User Defined")
                Det.Set_UserSensorMaterial(specialSensorMaterial);
            Det.Set_SensorLength(SensorLength);
            Det.Set_SensorWidth(SensorWidth);
            Det.Set_SensorDepth(SensorDepth);
            Det.Set_DeadLayerThickness(DeadLayer);
            Det.Set_EndCapMaterial(EndCapMaterial);
            if (EndCapMaterial == "User Defined")
                Det.Set_UserEndCapMaterial(specialEndCapMaterial);
            Det.Set_EndCapThickness(EndCapThickness);
            Det.Set_EndCapSeparation(EndCapSpacing);
            Det.Set_EndCapWindowMaterial(WindowMaterial);
            if (WindowMaterial == "User Defined")
                Det.Set_UserEndCapWindowMaterial(specialEndCapWindowMaterial);
            Det.Set_EndCapWindowThickness(WindowThickness);
            Det.Set_GEBcoefs(GEB_0, GEB_1, GEB_2);

            // As in the RCC dialog: a non-zero linear coefficient makes the GEB card live, and the
            // extents only grow.
            string GEB_Str = (GEB_1 == 0) ? "" : "*";
            Frm_SuperSynth.DetectorMaxXY = Math.Max(Frm_SuperSynth.DetectorMaxXY, Det.Get_MaxXY());
            Frm_SuperSynth.DetectorMinZ = Math.Min(Frm_SuperSynth.DetectorMinZ, Det.Get_MinZ());
            Frm_SuperSynth.DetectorCellDefinitionCards = Det.Get_CellDefinitionCards();
            Frm_SuperSynth.DetectorExclusionCards = Det.Get_ExclusionString();
            Frm_SuperSynth.DetectorSurfaceDefinitionCards = Det.Get_SurfaceDefinitionCards();
            Frm_SuperSynth.DetectorMaterialCards = Det.Get_Material_List();
            Frm_SuperSynth.DetectorTallyCards = Det.Get_Tally_String(GEB_Str);
        }

        private void Option_CheckedChanged(object sender, EventArgs e)
        {
            Frm_GeCoax dialog0;
            Frm_RCCDetector dialog1;

            // Option3 is this dialog's own kind. This dialog is closed, which stores its cards,
            // before the other dialog opens; a refused close keeps this dialog and its kind. The
            // button being unchecked fires too; only the checked one acts.
            if (!((RadioButton)sender).Checked)
                return;
            switch (((RadioButton)sender).Name)
            {
                case "Option1":
                    if (!Frm_SuperSynth.CloseForSwitch(this, Option3))
                        break;
                    Frm_SuperSynth.SensorType = 0; // Ge coaxial detector
                    dialog0 = new Frm_GeCoax();
                    dialog0.ShowDialog();
                    dialog0.Dispose();
                    break;

                case "Option2":
                    if (!Frm_SuperSynth.CloseForSwitch(this, Option3))
                        break;
                    Frm_SuperSynth.SensorType = 1; // RCC detector
                    dialog1 = new Frm_RCCDetector();
                    dialog1.ShowDialog();
                    dialog1.Dispose();
                    break;
            }
        }

        private void Cmd_Return_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void Mnu_FWHM_Click(object sender, EventArgs e)
        {
            Frm_FWHM.GEB_0 = GEB_0;
            Frm_FWHM.GEB_1 = GEB_1;
            Frm_FWHM.GEB_2 = GEB_2;

            Frm_FWHM dialog = new Frm_FWHM();
            ScreenUtils.SetScreen(dialog);
            dialog.ShowDialog();

            if (Frm_FWHM.New_GEB_Data)
            {
                GEB_0 = Frm_FWHM.GEB_0;
                GEB_1 = Frm_FWHM.GEB_1;
                GEB_2 = Frm_FWHM.GEB_2;
            }
            dialog.Dispose();
        }

        private void Mnu_Description_Click(object sender, EventArgs e)
        {
            string Def = Description.Trim().Length > 0 ? Description : "Box Detector";
            InputBox dialog = new InputBox("Detector description", "Detector description", Def);
            dialog.ShowDialog();
            if (InputBoxResult.ReturnCode == DialogResult.OK)
                Description = InputBoxResult.Text;
            dialog.Dispose();
        }

        private void Txt_Number_KeyPress(object sender, KeyPressEventArgs e)
        {
            string DecimalPoint = System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
            if (!StrUtils.VetKeyStroke("0123456789" + DecimalPoint + " eE+-", e.KeyChar))
                e.Handled = true;
        }

        private void Cmbo_SensorMaterial_SelectedIndexChanged(object sender, EventArgs e)
        {
            float geb0, geb1, geb2;

            SensorMaterial = (string)cmbo_SensorMaterial.SelectedItem;
            // A real change of sensor brings that sensor's default GEB coefficients.
            if (SensorMaterial != lastSensorMaterial)
            {
                CBox_Detector Det = new CBox_Detector();
                Det.Set_SensorMaterial(SensorMaterial);
                Det.Get_GEBcoefs(out geb0, out geb1, out geb2);
                GEB_0 = geb0;
                GEB_1 = geb1;
                GEB_2 = geb2;
                lastSensorMaterial = SensorMaterial;
            }
        }

        private void Cmbo_EndCapMaterial_SelectedIndexChanged(object sender, EventArgs e)
        {
            EndCapMaterial = (string)cmbo_EndCapMaterial.SelectedItem;
        }

        private void Cmbo_WindowMaterial_SelectedIndexChanged(object sender, EventArgs e)
        {
            WindowMaterial = (string)cmbo_WindowMaterial.SelectedItem;
        }
    }
}
