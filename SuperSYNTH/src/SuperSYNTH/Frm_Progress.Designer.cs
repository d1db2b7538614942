using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SuperSYNTH
{
    partial class Frm_Progress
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
            this.ProgressBar = new ProgressBar();
            this.SuspendLayout();
            // 
            // ProgressBar
            // 
            this.ProgressBar.Location = new Point(12, 12);
            this.ProgressBar.Name = "ProgressBar";
            this.ProgressBar.Size = new Size(360, 23);
            this.ProgressBar.TabIndex = 0;
            // 
            // Frm_Progress
            // 
            this.ClientSize = new Size(384, 47);
            this.Controls.Add(this.ProgressBar);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Frm_Progress";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Progress";
            this.ResumeLayout(false);
        }
        #endregion
        public ProgressBar ProgressBar;
    }
}
