using System;
using System.Windows.Forms;
using SegreChart;

namespace SuperSYNTH
{
    /// <summary>
    /// Edits the Gaussian energy broadening coefficients of the pulse height tally,
    /// FWHM = GEB_0 + GEB_1 * sqrt(E + GEB_2 * E^2), E and FWHM in MeV. The detector dialogs
    /// pass the coefficients in and take them back through the static members.
    /// </summary>
    public partial class Frm_FWHM : Form
    {
        // Default coefficients of each sensor kind, in the order GEB_0, GEB_1, GEB_2. Ge and LaBr3
        // are those the settings file starts with; the others give a typical resolution at
        // 662 keV (CZT 2.5 %, NaI 7 %, BGO 10 %, PVT 20 %) through GEB_1 alone.
        public static readonly float[] Ge_Default_GEB_Values = { 0.0001f, 0.0018f, 0.0f };
        public static readonly float[] CZT_Default_GEB_Values = { 0.0f, 0.0203f, 0.0f };
        public static readonly float[] NaI_Default_GEB_Values = { 0.0f, 0.0570f, 0.0f };
        public static readonly float[] LaBr_Default_GEB_Values = { 0.0f, 0.05086f, 0.30486f };
        public static readonly float[] BGO_Default_GEB_Values = { 0.0f, 0.0814f, 0.0f };
        public static readonly float[] PVT_Default_GEB_Values = { 0.0f, 0.1627f, 0.0f };

        public static float GEB_0 { get; set; }
        public static float GEB_1 { get; set; }
        public static float GEB_2 { get; set; }

        /// <summary>
        /// True only when the dialog was left with OK and all three values parsed.
        /// </summary>
        public static bool New_GEB_Data { get; set; }

        public Frm_FWHM()
        {
            InitializeComponent();

            New_GEB_Data = false;
            txt_GEB_0.Text = GEB_0.ToString();
            txt_GEB_1.Text = GEB_1.ToString();
            txt_GEB_2.Text = GEB_2.ToString();
        }

        private void Cmd_OK_Click(object sender, EventArgs e)
        {
            float geb0, geb1, geb2;

            if (!float.TryParse(txt_GEB_0.Text, out geb0) || !float.TryParse(txt_GEB_1.Text, out geb1) ||
                !float.TryParse(txt_GEB_2.Text, out geb2))
            {
                MessageBox.Show("Error parsing the GEB coefficients", "Invalid data entry");
                return;
            }

            GEB_0 = geb0;
            GEB_1 = geb1;
            GEB_2 = geb2;
            New_GEB_Data = true;
            Close();
        }

        private void Cmd_Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void Txt_Number_KeyPress(object sender, KeyPressEventArgs e)
        {
            string sep = System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
            if (!StrUtils.VetKeyStroke("0123456789" + sep + " eE+-", e.KeyChar))
                e.Handled = true;
        }
    }
}
