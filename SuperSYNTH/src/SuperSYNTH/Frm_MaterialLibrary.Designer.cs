namespace SuperSYNTH
{
    partial class Frm_MaterialLibrary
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
            this.lbl_File = new System.Windows.Forms.Label();
            this.lst_Materials = new System.Windows.Forms.ListBox();
            this.txt_Material = new System.Windows.Forms.TextBox();
            this.cmd_Close = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbl_File
            // 
            this.lbl_File.AutoEllipsis = true;
            this.lbl_File.Location = new System.Drawing.Point(12, 9);
            this.lbl_File.Name = "lbl_File";
            this.lbl_File.Size = new System.Drawing.Size(520, 17);
            this.lbl_File.TabIndex = 0;
            // 
            // lst_Materials
            // 
            this.lst_Materials.Location = new System.Drawing.Point(12, 32);
            this.lst_Materials.Name = "lst_Materials";
            this.lst_Materials.Size = new System.Drawing.Size(160, 238);
            this.lst_Materials.TabIndex = 1;
            this.lst_Materials.SelectedIndexChanged += new System.EventHandler(this.Lst_Materials_SelectedIndexChanged);
            // 
            // txt_Material
            // 
            this.txt_Material.Font = new System.Drawing.Font("Courier New", 8F);
            this.txt_Material.Location = new System.Drawing.Point(180, 32);
            this.txt_Material.Multiline = true;
            this.txt_Material.Name = "txt_Material";
            this.txt_Material.ReadOnly = true;
            this.txt_Material.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txt_Material.Size = new System.Drawing.Size(352, 238);
            this.txt_Material.TabIndex = 2;
            this.txt_Material.WordWrap = false;
            // 
            // cmd_Close
            // 
            this.cmd_Close.Location = new System.Drawing.Point(457, 280);
            this.cmd_Close.Name = "cmd_Close";
            this.cmd_Close.Size = new System.Drawing.Size(75, 25);
            this.cmd_Close.TabIndex = 3;
            this.cmd_Close.Text = "Close";
            this.cmd_Close.Click += new System.EventHandler(this.Cmd_Close_Click);
            // 
            // Frm_MaterialLibrary
            // 
            this.ClientSize = new System.Drawing.Size(544, 317);
            this.Controls.Add(this.lbl_File);
            this.Controls.Add(this.lst_Materials);
            this.Controls.Add(this.txt_Material);
            this.Controls.Add(this.cmd_Close);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Frm_MaterialLibrary";
            this.Text = "Materials Library";
            this.Load += new System.EventHandler(this.Frm_MaterialLibrary_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public System.Windows.Forms.Label lbl_File;
        public System.Windows.Forms.ListBox lst_Materials;
        public System.Windows.Forms.TextBox txt_Material;
        public System.Windows.Forms.Button cmd_Close;
    }
}
