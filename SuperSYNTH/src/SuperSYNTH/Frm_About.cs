using System;
using System.Reflection;
using System.Windows.Forms;

namespace SuperSYNTH
{
    /// <summary>
    /// The About box: product name and version, both taken from this assembly.
    /// </summary>
    public partial class Frm_About : Form
    {
        public Frm_About()
        {
            InitializeComponent();
            AssemblyName an = Assembly.GetExecutingAssembly().GetName();
            this.Text = "About " + an.Name;
            lbl_Product.Text = an.Name;
            lbl_Version.Text = "Version " + an.Version.ToString();
        }
    }
}
