/*
 * Shows a fixed-size acknowledgements dialog whose read-only text box holds resource text with the
 * nuclear data source notice appended on load.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace SuperSYNTH
{
    public partial class Frm_AckNPlot : Form
    {
        /// <summary>
        /// InitializeComponent sets the text box from resources and wires the Load handler below.
        /// </summary>
        public Frm_AckNPlot()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the acknowledgement text with platform line breaks so the multi-line box wraps
        /// where intended.
        /// </summary>
        private void Frm_AckNPlot_Load(object sender, System.EventArgs e)
        {
            String newLine = System.Environment.NewLine;
            StringBuilder sb = new StringBuilder();
            sb.Append(newLine);
            sb.Append(newLine);
            sb.Append("                         -------------------------- Nuclear Data --------------------------" +
                newLine);
            sb.Append(newLine);
            sb.Append("The NNDC database was derived from the PCNUDAT Nuclear data file produced" + newLine);
            sb.Append("by the National Nuclear Data Center located at the Brookhaven National" + newLine);
            sb.Append("Laboratory, Upton, N.Y., USA, with funding from the U.S. Department of Energy." + newLine);
            sb.Append("Neither the BNL nor the US DOE make any warranty or assume any legal" + newLine);
            sb.Append("responsibility for the contents of the database." + newLine);
            sb.Append(newLine);
            sb.Append("The TORI database was derived from the TORI Database file produced by the" + newLine);
            sb.Append("LBNL Isotopes Project located at the Ernest Orlando Lawrence Berkeley National" + newLine);
            sb.Append("Laboratory, Berkeley, CA., USA, with funding from the U.S. Department of Energy." + newLine);
            sb.Append("Neither the LBNL nor the US DOE make any warranty or assume any legal" + newLine);
            sb.Append("responsibility for the contents of the database.");

            // Appends rather than replaces, so the text loaded from resources in
            // InitializeComponent stays first.
            textBoxDescription.Text += sb.ToString();


        }

    }
}
