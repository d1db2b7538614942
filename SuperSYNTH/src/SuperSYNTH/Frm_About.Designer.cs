using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SuperSYNTH
{
    partial class Frm_About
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
            this.lbl_Product = new Label();
            this.lbl_Version = new Label();
            this.cmd_OK = new Button();
            this.SuspendLayout();
            // 
            // lbl_Product
            // 
            this.lbl_Product.Font = new Font("Arial", 14F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Product.Location = new Point(12, 12);
            this.lbl_Product.Name = "lbl_Product";
            this.lbl_Product.Size = new Size(260, 28);
            this.lbl_Product.TabIndex = 0;
            this.lbl_Product.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lbl_Version
            // 
            this.lbl_Version.Location = new Point(12, 44);
            this.lbl_Version.Name = "lbl_Version";
            this.lbl_Version.Size = new Size(260, 20);
            this.lbl_Version.TabIndex = 1;
            this.lbl_Version.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // cmd_OK
            // 
            this.cmd_OK.DialogResult = DialogResult.OK;
            this.cmd_OK.Location = new Point(104, 76);
            this.cmd_OK.Name = "cmd_OK";
            this.cmd_OK.Size = new Size(75, 26);
            this.cmd_OK.TabIndex = 2;
            this.cmd_OK.Text = "OK";
            // 
            // Frm_About
            // 
            this.AcceptButton = this.cmd_OK;
            this.CancelButton = this.cmd_OK;
            this.ClientSize = new Size(284, 114);
            this.Controls.Add(this.cmd_OK);
            this.Controls.Add(this.lbl_Version);
            this.Controls.Add(this.lbl_Product);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Frm_About";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
        #endregion
        private Label lbl_Product;
        private Label lbl_Version;
        private Button cmd_OK;
    }
}
