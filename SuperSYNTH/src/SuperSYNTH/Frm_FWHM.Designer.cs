namespace SuperSYNTH
{
    partial class Frm_FWHM
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lbl_Formula = new System.Windows.Forms.Label();
            this.lbl_GEB_0 = new System.Windows.Forms.Label();
            this.lbl_GEB_1 = new System.Windows.Forms.Label();
            this.lbl_GEB_2 = new System.Windows.Forms.Label();
            this.txt_GEB_0 = new System.Windows.Forms.TextBox();
            this.txt_GEB_1 = new System.Windows.Forms.TextBox();
            this.txt_GEB_2 = new System.Windows.Forms.TextBox();
            this.cmd_OK = new System.Windows.Forms.Button();
            this.cmd_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbl_Formula
            // 
            this.lbl_Formula.Location = new System.Drawing.Point(12, 9);
            this.lbl_Formula.Name = "lbl_Formula";
            this.lbl_Formula.Size = new System.Drawing.Size(280, 32);
            this.lbl_Formula.TabIndex = 0;
            this.lbl_Formula.Text = "FWHM = GEB_0 + GEB_1 * sqrt(E + GEB_2 * E^2)\r\nE and FWHM in MeV";
            // 
            // lbl_GEB_0
            // 
            this.lbl_GEB_0.Location = new System.Drawing.Point(12, 51);
            this.lbl_GEB_0.Name = "lbl_GEB_0";
            this.lbl_GEB_0.Size = new System.Drawing.Size(60, 17);
            this.lbl_GEB_0.TabIndex = 1;
            this.lbl_GEB_0.Text = "GEB_0:";
            // 
            // txt_GEB_0
            // 
            this.txt_GEB_0.Location = new System.Drawing.Point(80, 48);
            this.txt_GEB_0.Name = "txt_GEB_0";
            this.txt_GEB_0.Size = new System.Drawing.Size(100, 20);
            this.txt_GEB_0.TabIndex = 2;
            this.txt_GEB_0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Txt_Number_KeyPress);
            // 
            // lbl_GEB_1
            // 
            this.lbl_GEB_1.Location = new System.Drawing.Point(12, 79);
            this.lbl_GEB_1.Name = "lbl_GEB_1";
            this.lbl_GEB_1.Size = new System.Drawing.Size(60, 17);
            this.lbl_GEB_1.TabIndex = 3;
            this.lbl_GEB_1.Text = "GEB_1:";
            // 
            // txt_GEB_1
            // 
            this.txt_GEB_1.Location = new System.Drawing.Point(80, 76);
            this.txt_GEB_1.Name = "txt_GEB_1";
            this.txt_GEB_1.Size = new System.Drawing.Size(100, 20);
            this.txt_GEB_1.TabIndex = 4;
            this.txt_GEB_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Txt_Number_KeyPress);
            // 
            // lbl_GEB_2
            // 
            this.lbl_GEB_2.Location = new System.Drawing.Point(12, 107);
            this.lbl_GEB_2.Name = "lbl_GEB_2";
            this.lbl_GEB_2.Size = new System.Drawing.Size(60, 17);
            this.lbl_GEB_2.TabIndex = 5;
            this.lbl_GEB_2.Text = "GEB_2:";
            // 
            // txt_GEB_2
            // 
            this.txt_GEB_2.Location = new System.Drawing.Point(80, 104);
            this.txt_GEB_2.Name = "txt_GEB_2";
            this.txt_GEB_2.Size = new System.Drawing.Size(100, 20);
            this.txt_GEB_2.TabIndex = 6;
            this.txt_GEB_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Txt_Number_KeyPress);
            // 
            // cmd_OK
            // 
            this.cmd_OK.Location = new System.Drawing.Point(136, 140);
            this.cmd_OK.Name = "cmd_OK";
            this.cmd_OK.Size = new System.Drawing.Size(75, 25);
            this.cmd_OK.TabIndex = 7;
            this.cmd_OK.Text = "OK";
            this.cmd_OK.Click += new System.EventHandler(this.Cmd_OK_Click);
            // 
            // cmd_Cancel
            // 
            this.cmd_Cancel.Location = new System.Drawing.Point(217, 140);
            this.cmd_Cancel.Name = "cmd_Cancel";
            this.cmd_Cancel.Size = new System.Drawing.Size(75, 25);
            this.cmd_Cancel.TabIndex = 8;
            this.cmd_Cancel.Text = "Cancel";
            this.cmd_Cancel.Click += new System.EventHandler(this.Cmd_Cancel_Click);
            // 
            // Frm_FWHM
            // 
            this.AcceptButton = this.cmd_OK;
            this.CancelButton = this.cmd_Cancel;
            this.ClientSize = new System.Drawing.Size(304, 177);
            this.Controls.Add(this.lbl_Formula);
            this.Controls.Add(this.lbl_GEB_0);
            this.Controls.Add(this.txt_GEB_0);
            this.Controls.Add(this.lbl_GEB_1);
            this.Controls.Add(this.txt_GEB_1);
            this.Controls.Add(this.lbl_GEB_2);
            this.Controls.Add(this.txt_GEB_2);
            this.Controls.Add(this.cmd_OK);
            this.Controls.Add(this.cmd_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Frm_FWHM";
            this.Text = "FWHM";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public System.Windows.Forms.Label lbl_Formula;
        public System.Windows.Forms.Label lbl_GEB_0;
        public System.Windows.Forms.Label lbl_GEB_1;
        public System.Windows.Forms.Label lbl_GEB_2;
        public System.Windows.Forms.TextBox txt_GEB_0;
        public System.Windows.Forms.TextBox txt_GEB_1;
        public System.Windows.Forms.TextBox txt_GEB_2;
        public System.Windows.Forms.Button cmd_OK;
        public System.Windows.Forms.Button cmd_Cancel;
    }
}
