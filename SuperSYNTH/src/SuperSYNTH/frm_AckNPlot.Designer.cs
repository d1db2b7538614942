using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SuperSYNTH
{
    partial class Frm_AckNPlot
    {
        private Container components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm_AckNPlot));
            this.textBoxDescription = new TextBox();
            this.SuspendLayout();
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Dock = DockStyle.Fill;
            this.textBoxDescription.Location = new Point(0, 0);
            this.textBoxDescription.Margin = new Padding(6, 3, 3, 3);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.ReadOnly = true;
            this.textBoxDescription.ScrollBars = ScrollBars.Both;
            this.textBoxDescription.Size = new Size(417, 325);
            this.textBoxDescription.TabIndex = 24;
            this.textBoxDescription.TabStop = false;
            this.textBoxDescription.Text = resources.GetString("textBoxDescription.Text");
            // 
            // frm_AckNPlot
            // 
            this.AutoScaleBaseSize = new Size(5, 13);
            this.ClientSize = new Size(417, 325);
            this.Controls.Add(this.textBoxDescription);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frm_AckNPlot";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Acknowledgements";
            this.Load += new EventHandler(this.Frm_AckNPlot_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        private TextBox textBoxDescription;
    }
}
