using System;
using System.Windows.Forms;

namespace SuperSYNTH
{
    /// <summary>
    /// A small window with a progress bar, shown while a long job such as reading the nuclide
    /// library runs; the caller sets Text, ProgressBar.Maximum and ProgressBar.Value.
    /// </summary>
    public partial class Frm_Progress : Form
    {
        public Frm_Progress()
        {
            InitializeComponent();
        }
    }
}
