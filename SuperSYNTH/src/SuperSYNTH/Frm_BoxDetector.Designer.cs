namespace SuperSYNTH
{
    partial class Frm_BoxDetector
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
            this.Frame1 = new System.Windows.Forms.GroupBox();
            this.Option1 = new System.Windows.Forms.RadioButton();
            this.Option2 = new System.Windows.Forms.RadioButton();
            this.Option3 = new System.Windows.Forms.RadioButton();
            this.Frame_Geometry = new System.Windows.Forms.GroupBox();
            this.lbl_SensorMaterial = new System.Windows.Forms.Label();
            this.cmbo_SensorMaterial = new System.Windows.Forms.ComboBox();
            this.lbl_Length = new System.Windows.Forms.Label();
            this.txt_Length = new System.Windows.Forms.TextBox();
            this.lbl_Width = new System.Windows.Forms.Label();
            this.txt_Width = new System.Windows.Forms.TextBox();
            this.lbl_Depth = new System.Windows.Forms.Label();
            this.txt_Depth = new System.Windows.Forms.TextBox();
            this.lbl_DeadLayerThick = new System.Windows.Forms.Label();
            this.txt_DeadLayerThick = new System.Windows.Forms.TextBox();
            this.lbl_EndCapMaterial = new System.Windows.Forms.Label();
            this.cmbo_EndCapMaterial = new System.Windows.Forms.ComboBox();
            this.lbl_EndCapThickness = new System.Windows.Forms.Label();
            this.txt_EndCapThickness = new System.Windows.Forms.TextBox();
            this.lbl_EndCapSpacing = new System.Windows.Forms.Label();
            this.txt_EndCapSpacing = new System.Windows.Forms.TextBox();
            this.lbl_WindowMaterial = new System.Windows.Forms.Label();
            this.cmbo_WindowMaterial = new System.Windows.Forms.ComboBox();
            this.lbl_WindowThickness = new System.Windows.Forms.Label();
            this.txt_WindowThickness = new System.Windows.Forms.TextBox();
            this.cmd_Return = new System.Windows.Forms.Button();
            this.MainMenu1 = new System.Windows.Forms.MenuStrip();
            this.mnu_FWHM = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Description = new System.Windows.Forms.ToolStripMenuItem();
            this.Frame1.SuspendLayout();
            this.Frame_Geometry.SuspendLayout();
            this.MainMenu1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Frame1
            // 
            this.Frame1.Controls.Add(this.Option1);
            this.Frame1.Controls.Add(this.Option2);
            this.Frame1.Controls.Add(this.Option3);
            this.Frame1.Location = new System.Drawing.Point(12, 27);
            this.Frame1.Name = "Frame1";
            this.Frame1.Size = new System.Drawing.Size(261, 40);
            this.Frame1.TabIndex = 0;
            this.Frame1.TabStop = false;
            this.Frame1.Text = "Detector";
            // 
            // Option1
            // 
            this.Option1.Location = new System.Drawing.Point(16, 16);
            this.Option1.Name = "Option1";
            this.Option1.Size = new System.Drawing.Size(60, 17);
            this.Option1.TabIndex = 0;
            this.Option1.Text = "Gec";
            this.Option1.CheckedChanged += new System.EventHandler(this.Option_CheckedChanged);
            // 
            // Option2
            // 
            this.Option2.Location = new System.Drawing.Point(92, 16);
            this.Option2.Name = "Option2";
            this.Option2.Size = new System.Drawing.Size(60, 17);
            this.Option2.TabIndex = 1;
            this.Option2.Text = "RCC";
            this.Option2.CheckedChanged += new System.EventHandler(this.Option_CheckedChanged);
            // 
            // Option3
            // 
            this.Option3.Checked = true;
            this.Option3.Location = new System.Drawing.Point(168, 16);
            this.Option3.Name = "Option3";
            this.Option3.Size = new System.Drawing.Size(60, 17);
            this.Option3.TabIndex = 2;
            this.Option3.TabStop = true;
            this.Option3.Text = "Box";
            this.Option3.CheckedChanged += new System.EventHandler(this.Option_CheckedChanged);
            // 
            // Frame_Geometry
            // 
            this.Frame_Geometry.Controls.Add(this.lbl_SensorMaterial);
            this.Frame_Geometry.Controls.Add(this.cmbo_SensorMaterial);
            this.Frame_Geometry.Controls.Add(this.lbl_Length);
            this.Frame_Geometry.Controls.Add(this.txt_Length);
            this.Frame_Geometry.Controls.Add(this.lbl_Width);
            this.Frame_Geometry.Controls.Add(this.txt_Width);
            this.Frame_Geometry.Controls.Add(this.lbl_Depth);
            this.Frame_Geometry.Controls.Add(this.txt_Depth);
            this.Frame_Geometry.Controls.Add(this.lbl_DeadLayerThick);
            this.Frame_Geometry.Controls.Add(this.txt_DeadLayerThick);
            this.Frame_Geometry.Controls.Add(this.lbl_EndCapMaterial);
            this.Frame_Geometry.Controls.Add(this.cmbo_EndCapMaterial);
            this.Frame_Geometry.Controls.Add(this.lbl_EndCapThickness);
            this.Frame_Geometry.Controls.Add(this.txt_EndCapThickness);
            this.Frame_Geometry.Controls.Add(this.lbl_EndCapSpacing);
            this.Frame_Geometry.Controls.Add(this.txt_EndCapSpacing);
            this.Frame_Geometry.Controls.Add(this.lbl_WindowMaterial);
            this.Frame_Geometry.Controls.Add(this.cmbo_WindowMaterial);
            this.Frame_Geometry.Controls.Add(this.lbl_WindowThickness);
            this.Frame_Geometry.Controls.Add(this.txt_WindowThickness);
            this.Frame_Geometry.Location = new System.Drawing.Point(12, 73);
            this.Frame_Geometry.Name = "Frame_Geometry";
            this.Frame_Geometry.Size = new System.Drawing.Size(261, 344);
            this.Frame_Geometry.TabIndex = 1;
            this.Frame_Geometry.TabStop = false;
            this.Frame_Geometry.Text = "Detector Materials and Geometry";
            // 
            // lbl_SensorMaterial
            // 
            this.lbl_SensorMaterial.Location = new System.Drawing.Point(12, 27);
            this.lbl_SensorMaterial.Name = "lbl_SensorMaterial";
            this.lbl_SensorMaterial.Size = new System.Drawing.Size(140, 17);
            this.lbl_SensorMaterial.Text = "Material:";
            // 
            // cmbo_SensorMaterial
            // 
            this.cmbo_SensorMaterial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbo_SensorMaterial.Items.AddRange(new object[] {
            "Si",
            "Ge",
            "CZT",
            "HgI2",
            "NaI",
            "CsI",
            "LaBr3",
            "LaCl3",
            "BgO",
            "PVT",
            "User Defined"});
            this.cmbo_SensorMaterial.Location = new System.Drawing.Point(156, 24);
            this.cmbo_SensorMaterial.Name = "cmbo_SensorMaterial";
            this.cmbo_SensorMaterial.Size = new System.Drawing.Size(93, 21);
            this.cmbo_SensorMaterial.TabIndex = 0;
            this.cmbo_SensorMaterial.SelectedIndexChanged += new System.EventHandler(this.Cmbo_SensorMaterial_SelectedIndexChanged);
            // 
            // lbl_Length
            // 
            this.lbl_Length.Location = new System.Drawing.Point(12, 59);
            this.lbl_Length.Name = "lbl_Length";
            this.lbl_Length.Size = new System.Drawing.Size(140, 17);
            this.lbl_Length.Text = "Length (cm):";
            // 
            // txt_Length
            // 
            this.txt_Length.Location = new System.Drawing.Point(156, 56);
            this.txt_Length.MaxLength = 9;
            this.txt_Length.Name = "txt_Length";
            this.txt_Length.Size = new System.Drawing.Size(65, 20);
            this.txt_Length.TabIndex = 1;
            this.txt_Length.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Txt_Number_KeyPress);
            // 
            // lbl_Width
            // 
            this.lbl_Width.Location = new System.Drawing.Point(12, 91);
            this.lbl_Width.Name = "lbl_Width";
            this.lbl_Width.Size = new System.Drawing.Size(140, 17);
            this.lbl_Width.Text = "Width (cm):";
            // 
            // txt_Width
            // 
            this.txt_Width.Location = new System.Drawing.Point(156, 88);
            this.txt_Width.MaxLength = 9;
            this.txt_Width.Name = "txt_Width";
            this.txt_Width.Size = new System.Drawing.Size(65, 20);
            this.txt_Width.TabIndex = 2;
            this.txt_Width.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Txt_Number_KeyPress);
            // 
            // lbl_Depth
            // 
            this.lbl_Depth.Location = new System.Drawing.Point(12, 123);
            this.lbl_Depth.Name = "lbl_Depth";
            this.lbl_Depth.Size = new System.Drawing.Size(140, 17);
            this.lbl_Depth.Text = "Depth (cm):";
            // 
            // txt_Depth
            // 
            this.txt_Depth.Location = new System.Drawing.Point(156, 120);
            this.txt_Depth.MaxLength = 9;
            this.txt_Depth.Name = "txt_Depth";
            this.txt_Depth.Size = new System.Drawing.Size(65, 20);
            this.txt_Depth.TabIndex = 3;
            this.txt_Depth.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Txt_Number_KeyPress);
            // 
            // lbl_DeadLayerThick
            // 
            this.lbl_DeadLayerThick.Location = new System.Drawing.Point(12, 155);
            this.lbl_DeadLayerThick.Name = "lbl_DeadLayerThick";
            this.lbl_DeadLayerThick.Size = new System.Drawing.Size(140, 17);
            this.lbl_DeadLayerThick.Text = "Dead Layer (cm):";
            // 
            // txt_DeadLayerThick
            // 
            this.txt_DeadLayerThick.Location = new System.Drawing.Point(156, 152);
            this.txt_DeadLayerThick.MaxLength = 9;
            this.txt_DeadLayerThick.Name = "txt_DeadLayerThick";
            this.txt_DeadLayerThick.Size = new System.Drawing.Size(65, 20);
            this.txt_DeadLayerThick.TabIndex = 4;
            this.txt_DeadLayerThick.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Txt_Number_KeyPress);
            // 
            // lbl_EndCapMaterial
            // 
            this.lbl_EndCapMaterial.Location = new System.Drawing.Point(12, 187);
            this.lbl_EndCapMaterial.Name = "lbl_EndCapMaterial";
            this.lbl_EndCapMaterial.Size = new System.Drawing.Size(140, 17);
            this.lbl_EndCapMaterial.Text = "EndCap:";
            // 
            // cmbo_EndCapMaterial
            // 
            this.cmbo_EndCapMaterial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbo_EndCapMaterial.Items.AddRange(new object[] {
            "Al",
            "Mg",
            "SS",
            "Cu",
            "User Defined"});
            this.cmbo_EndCapMaterial.Location = new System.Drawing.Point(156, 184);
            this.cmbo_EndCapMaterial.Name = "cmbo_EndCapMaterial";
            this.cmbo_EndCapMaterial.Size = new System.Drawing.Size(93, 21);
            this.cmbo_EndCapMaterial.TabIndex = 5;
            this.cmbo_EndCapMaterial.SelectedIndexChanged += new System.EventHandler(this.Cmbo_EndCapMaterial_SelectedIndexChanged);
            // 
            // lbl_EndCapThickness
            // 
            this.lbl_EndCapThickness.Location = new System.Drawing.Point(12, 219);
            this.lbl_EndCapThickness.Name = "lbl_EndCapThickness";
            this.lbl_EndCapThickness.Size = new System.Drawing.Size(140, 17);
            this.lbl_EndCapThickness.Text = "EndCap Thickness (cm):";
            // 
            // txt_EndCapThickness
            // 
            this.txt_EndCapThickness.Location = new System.Drawing.Point(156, 216);
            this.txt_EndCapThickness.MaxLength = 9;
            this.txt_EndCapThickness.Name = "txt_EndCapThickness";
            this.txt_EndCapThickness.Size = new System.Drawing.Size(65, 20);
            this.txt_EndCapThickness.TabIndex = 6;
            this.txt_EndCapThickness.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Txt_Number_KeyPress);
            // 
            // lbl_EndCapSpacing
            // 
            this.lbl_EndCapSpacing.Location = new System.Drawing.Point(12, 251);
            this.lbl_EndCapSpacing.Name = "lbl_EndCapSpacing";
            this.lbl_EndCapSpacing.Size = new System.Drawing.Size(140, 17);
            this.lbl_EndCapSpacing.Text = "EndCap Spacing (cm):";
            // 
            // txt_EndCapSpacing
            // 
            this.txt_EndCapSpacing.Location = new System.Drawing.Point(156, 248);
            this.txt_EndCapSpacing.MaxLength = 9;
            this.txt_EndCapSpacing.Name = "txt_EndCapSpacing";
            this.txt_EndCapSpacing.Size = new System.Drawing.Size(65, 20);
            this.txt_EndCapSpacing.TabIndex = 7;
            this.txt_EndCapSpacing.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Txt_Number_KeyPress);
            // 
            // lbl_WindowMaterial
            // 
            this.lbl_WindowMaterial.Location = new System.Drawing.Point(12, 283);
            this.lbl_WindowMaterial.Name = "lbl_WindowMaterial";
            this.lbl_WindowMaterial.Size = new System.Drawing.Size(140, 17);
            this.lbl_WindowMaterial.Text = "Window:";
            // 
            // cmbo_WindowMaterial
            // 
            this.cmbo_WindowMaterial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbo_WindowMaterial.Items.AddRange(new object[] {
            "Al",
            "Mg",
            "Be",
            "SS",
            "Cu",
            "Carbon Foil",
            "User Defined"});
            this.cmbo_WindowMaterial.Location = new System.Drawing.Point(156, 280);
            this.cmbo_WindowMaterial.Name = "cmbo_WindowMaterial";
            this.cmbo_WindowMaterial.Size = new System.Drawing.Size(93, 21);
            this.cmbo_WindowMaterial.TabIndex = 8;
            this.cmbo_WindowMaterial.SelectedIndexChanged += new System.EventHandler(this.Cmbo_WindowMaterial_SelectedIndexChanged);
            // 
            // lbl_WindowThickness
            // 
            this.lbl_WindowThickness.Location = new System.Drawing.Point(12, 315);
            this.lbl_WindowThickness.Name = "lbl_WindowThickness";
            this.lbl_WindowThickness.Size = new System.Drawing.Size(140, 17);
            this.lbl_WindowThickness.Text = "Window Thickness (cm):";
            // 
            // txt_WindowThickness
            // 
            this.txt_WindowThickness.Location = new System.Drawing.Point(156, 312);
            this.txt_WindowThickness.MaxLength = 9;
            this.txt_WindowThickness.Name = "txt_WindowThickness";
            this.txt_WindowThickness.Size = new System.Drawing.Size(65, 20);
            this.txt_WindowThickness.TabIndex = 9;
            this.txt_WindowThickness.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Txt_Number_KeyPress);
            // 
            // cmd_Return
            // 
            this.cmd_Return.Location = new System.Drawing.Point(192, 425);
            this.cmd_Return.Name = "cmd_Return";
            this.cmd_Return.Size = new System.Drawing.Size(81, 25);
            this.cmd_Return.TabIndex = 2;
            this.cmd_Return.Text = "Return";
            this.cmd_Return.Click += new System.EventHandler(this.Cmd_Return_Click);
            // 
            // MainMenu1
            // 
            this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_FWHM,
            this.mnu_Description});
            this.MainMenu1.Location = new System.Drawing.Point(0, 0);
            this.MainMenu1.Name = "MainMenu1";
            this.MainMenu1.Size = new System.Drawing.Size(285, 24);
            this.MainMenu1.TabIndex = 3;
            // 
            // mnu_FWHM
            // 
            this.mnu_FWHM.Name = "mnu_FWHM";
            this.mnu_FWHM.Size = new System.Drawing.Size(56, 20);
            this.mnu_FWHM.Text = "FWHM";
            this.mnu_FWHM.Click += new System.EventHandler(this.Mnu_FWHM_Click);
            // 
            // mnu_Description
            // 
            this.mnu_Description.Name = "mnu_Description";
            this.mnu_Description.Size = new System.Drawing.Size(79, 20);
            this.mnu_Description.Text = "Description";
            this.mnu_Description.Click += new System.EventHandler(this.Mnu_Description_Click);
            // 
            // Frm_BoxDetector
            // 
            this.ClientSize = new System.Drawing.Size(285, 462);
            this.Controls.Add(this.Frame1);
            this.Controls.Add(this.Frame_Geometry);
            this.Controls.Add(this.cmd_Return);
            this.Controls.Add(this.MainMenu1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MainMenuStrip = this.MainMenu1;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Frm_BoxDetector";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Box Detector";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Frm_BoxDetector_FormClosing);
            this.Load += new System.EventHandler(this.Frm_BoxDetector_Load);
            this.Frame1.ResumeLayout(false);
            this.Frame_Geometry.ResumeLayout(false);
            this.Frame_Geometry.PerformLayout();
            this.MainMenu1.ResumeLayout(false);
            this.MainMenu1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public System.Windows.Forms.GroupBox Frame1;
        public System.Windows.Forms.RadioButton Option1;
        public System.Windows.Forms.RadioButton Option2;
        public System.Windows.Forms.RadioButton Option3;
        public System.Windows.Forms.GroupBox Frame_Geometry;
        public System.Windows.Forms.Label lbl_SensorMaterial;
        public System.Windows.Forms.ComboBox cmbo_SensorMaterial;
        public System.Windows.Forms.Label lbl_Length;
        public System.Windows.Forms.TextBox txt_Length;
        public System.Windows.Forms.Label lbl_Width;
        public System.Windows.Forms.TextBox txt_Width;
        public System.Windows.Forms.Label lbl_Depth;
        public System.Windows.Forms.TextBox txt_Depth;
        public System.Windows.Forms.Label lbl_DeadLayerThick;
        public System.Windows.Forms.TextBox txt_DeadLayerThick;
        public System.Windows.Forms.Label lbl_EndCapMaterial;
        public System.Windows.Forms.ComboBox cmbo_EndCapMaterial;
        public System.Windows.Forms.Label lbl_EndCapThickness;
        public System.Windows.Forms.TextBox txt_EndCapThickness;
        public System.Windows.Forms.Label lbl_EndCapSpacing;
        public System.Windows.Forms.TextBox txt_EndCapSpacing;
        public System.Windows.Forms.Label lbl_WindowMaterial;
        public System.Windows.Forms.ComboBox cmbo_WindowMaterial;
        public System.Windows.Forms.Label lbl_WindowThickness;
        public System.Windows.Forms.TextBox txt_WindowThickness;
        public System.Windows.Forms.Button cmd_Return;
        public System.Windows.Forms.MenuStrip MainMenu1;
        public System.Windows.Forms.ToolStripMenuItem mnu_FWHM;
        public System.Windows.Forms.ToolStripMenuItem mnu_Description;
    }
}
