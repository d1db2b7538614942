using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using SegreChart;
using DecayCalculator;
using ElementalData;

namespace SuperSYNTH
{
    /// <summary>
    /// The source dialog: source terms, nuclide library and decay.
    /// Each source term is one tab-separated line: activity (with its unit letter, "d" by
    /// default), iZA, a flag, a time, then the name and Z ("241 Americium, 95"). The dialog works
    /// on a copy of the terms; OK stores them and the check boxes in the static members.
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

        private List<string> m_Terms;

        public Frm_Source()
        {
            InitializeComponent();
        }

        private void Frm_Source_Load(object sender, EventArgs e)
        {
            txt_Library.Text = System.IO.Path.Combine(SourceLibrary_Path, SourceLibrary_FileName);
            NUCLIDE_DATA.LoadNuclideDataArray();

            m_Terms = new List<string>(sourceTerms);
            chk_IncludeGammas.Checked = IncludeGammas;
            chk_IncludeBetas.Checked = IncludeBetas;
            chk_BatemanEquations.Checked = BatemanEquations;
            chk_ViewDiagnostics.Checked = ViewDiagnostics;
            ShowTerms();
        }

        private void ShowTerms()
        {
            lvw_Terms.Items.Clear();
            foreach (string term in m_Terms)
            {
                string[] f = term.Split('\t');
                int comma = f[4].LastIndexOf(',');
                lvw_Terms.Items.Add(new ListViewItem(new string[] {
                    f[0], f[1], f[2], f[3], f[4].Substring(0, comma).Trim(), f[4].Substring(comma + 1).Trim() }));
            }
        }

        /// <summary>
        /// A new term in the form of INI's defaults, with their flag and time.
        /// </summary>
        private static string MakeTerm(int iZA, double activity, string unit)
        {
            int z = iZA / NUCLIDE_DATA.Z_OFFSET;
            string name = Utils.ZAtoElementName(iZA);
            name = name.Substring(name.IndexOf("- ") + 2) + " " + Elements.ElementNameFromZ(z);
            return activity.ToString("0.000E+00", CultureInfo.InvariantCulture) + unit + "\t" + iZA.ToString()
                + "\tFalse\t1s\t" + name + ", " + z.ToString();
        }

        /// <summary>
        /// The number at the front of the activity field; the unit letters after it go to unit.
        /// </summary>
        private static double ParseActivity(string field, out string unit)
        {
            string number = field.TrimEnd("abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ".ToCharArray());
            unit = field.Substring(number.Length);
            return double.Parse(number, CultureInfo.InvariantCulture);
        }

        private void Cmd_AddTerm_Click(object sender, EventArgs e)
        {
            double activity;
            if (!double.TryParse(txt_Activity.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out activity))
            {
                MessageBox.Show(txt_Activity.Text + " is not a valid activity.", "Source Term", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            int iZA = Utils.TextToiZA(txt_Nuclide.Text.Trim());
            if (iZA <= 0 || Utils.IndexFromZA(iZA) < 0)
            {
                MessageBox.Show(txt_Nuclide.Text + " is not in the nuclide library.", "Source Term", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            m_Terms.Add(MakeTerm(iZA, activity, "d"));
            ShowTerms();
        }

        private void Cmd_DeleteTerm_Click(object sender, EventArgs e)
        {
            for (int i = lvw_Terms.SelectedIndices.Count - 1; i >= 0; i--)
                m_Terms.RemoveAt(lvw_Terms.SelectedIndices[i]);
            ShowTerms();
        }

        /// <summary>
        /// Frm_Calendar gives the days from time zero to the count date. Each term's activity
        /// is decayed by AmakuMatrixSln.Driver, started with the number of atoms A / lambda so
        /// that the chain comes back in the term's activity unit. With Bateman Equations checked
        /// the daughters' activities are added to their terms, or become new terms.
        /// </summary>
        private void Cmd_Decay_Click(object sender, EventArgs e)
        {
            Frm_Calendar frm = new Frm_Calendar();
            frm.ShowDialog(this);
            double days = Convert.ToDouble(frm.Tag);
            frm.Dispose();
            if (days <= 0) return;

            List<int> iZAs = new List<int>();
            List<string> units = new List<string>();
            List<double> decayed = new List<double>();
            foreach (string term in m_Terms)
            {
                string unit;
                decayed.Add(ParseActivity(term.Split('\t')[0], out unit));
                units.Add(unit);
                iZAs.Add(Convert.ToInt32(term.Split('\t')[1]));
            }
            double[] initial = decayed.ToArray();
            txt_Diagnostics.Text = "";

            for (int n = 0; n < m_Terms.Count; n++)
            {
                int indx = Utils.IndexFromZA(iZAs[n]);
                if (indx < 0 || NUCLIDE_DATA.Nuclide[indx].Hlife <= 0) continue;

                double activity = initial[n];
                double lamda = Math.Log(2.0) / (Convert.ToDouble(NUCLIDE_DATA.Nuclide[indx].Hlife) / 86400.0);
                List<DecayChainMember> decayChain;
                string sResults = AmakuMatrixSln.Driver(iZAs[n], days, activity / lamda, out decayChain);
                if (chk_ViewDiagnostics.Checked)
                    txt_Diagnostics.AppendText(sResults.Replace("\r\n", "\n").Replace("\n", Environment.NewLine));

                // The parent's activity at t = 0 leaves its term; the chain puts back what remains.
                decayed[n] -= activity;
                foreach (DecayChainMember m in decayChain)
                {
                    int k = m.iZA == iZAs[n] ? n : iZAs.IndexOf(m.iZA);
                    if (k != n && !chk_BatemanEquations.Checked) continue;
                    if (k < 0)
                    {
                        iZAs.Add(m.iZA);
                        units.Add(units[n]);
                        decayed.Add(0.0);
                        k = iZAs.Count - 1;
                    }
                    decayed[k] += m.activity;
                }
            }

            for (int k = 0; k < iZAs.Count; k++)
            {
                if (k < m_Terms.Count)
                {
                    string[] f = m_Terms[k].Split('\t');
                    f[0] = decayed[k].ToString("0.000E+00", CultureInfo.InvariantCulture) + units[k];
                    m_Terms[k] = String.Join("\t", f);
                }
                else
                    m_Terms.Add(MakeTerm(iZAs[k], decayed[k], units[k]));
            }
            ShowTerms();
        }

        private void Cmd_OK_Click(object sender, EventArgs e)
        {
            sourceTerms.Clear();
            sourceTerms.AddRange(m_Terms);
            IncludeGammas = chk_IncludeGammas.Checked;
            IncludeBetas = chk_IncludeBetas.Checked;
            BatemanEquations = chk_BatemanEquations.Checked;
            ViewDiagnostics = chk_ViewDiagnostics.Checked;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void Cmd_Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
