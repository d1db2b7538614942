using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace SuperSYNTH
{
	partial class Frm_GeCoax : System.Windows.Forms.Form
	{
		
		//Form overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;
		
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough()]private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm_GeCoax));
            this.Frame1 = new System.Windows.Forms.GroupBox();
            this.Option1 = new System.Windows.Forms.RadioButton();
            this.Option2 = new System.Windows.Forms.RadioButton();
            this.Option3 = new System.Windows.Forms.RadioButton();
            this.cmd_Cancel = new System.Windows.Forms.Button();
            this.Frame_Geometry = new System.Windows.Forms.GroupBox();
            this.label_Bullitize = new System.Windows.Forms.Label();
            this.comboBulletize = new System.Windows.Forms.ComboBox();
            this.txt_DeadLayerFace = new System.Windows.Forms.TextBox();
            this.txt_EndCapSpacing = new System.Windows.Forms.TextBox();
            this.txt_WindowThickness = new System.Windows.Forms.TextBox();
            this.cmbo_WindowMaterial = new System.Windows.Forms.ComboBox();
            this.txt_EndCapThickness = new System.Windows.Forms.TextBox();
            this.cmbo_EndCapMaterial = new System.Windows.Forms.ComboBox();
            this.cmbo_DetectorType = new System.Windows.Forms.ComboBox();
            this.txt_DeadLayerThick = new System.Windows.Forms.TextBox();
            this.txt_HoleOffset = new System.Windows.Forms.TextBox();
            this.txt_HoleDiameter = new System.Windows.Forms.TextBox();
            this.txt_Diameter = new System.Windows.Forms.TextBox();
            this.txt_Length = new System.Windows.Forms.TextBox();
            this._Label1_27 = new System.Windows.Forms.Label();
            this._Label1_26 = new System.Windows.Forms.Label();
            this._Label1_12 = new System.Windows.Forms.Label();
            this._Line1_7 = new System.Windows.Forms.Label();
            this._Line1_6 = new System.Windows.Forms.Label();
            this._Line1_3 = new System.Windows.Forms.Label();
            this._Label1_25 = new System.Windows.Forms.Label();
            this._Label1_24 = new System.Windows.Forms.Label();
            this._Label1_23 = new System.Windows.Forms.Label();
            this._Label1_22 = new System.Windows.Forms.Label();
            this._Label1_21 = new System.Windows.Forms.Label();
            this._Line1_2 = new System.Windows.Forms.Label();
            this._Label1_20 = new System.Windows.Forms.Label();
            this._Label1_19 = new System.Windows.Forms.Label();
            this._Label1_18 = new System.Windows.Forms.Label();
            this._Label1_17 = new System.Windows.Forms.Label();
            this._Label1_16 = new System.Windows.Forms.Label();
            this._Label1_15 = new System.Windows.Forms.Label();
            this._Label1_14 = new System.Windows.Forms.Label();
            this._Label1_13 = new System.Windows.Forms.Label();
            this._Label1_3 = new System.Windows.Forms.Label();
            this._Label1_2 = new System.Windows.Forms.Label();
            this._Label1_0 = new System.Windows.Forms.Label();
            this._Label1_1 = new System.Windows.Forms.Label();
            this._Label1_4 = new System.Windows.Forms.Label();
            this._Label1_5 = new System.Windows.Forms.Label();
            this._Line1_0 = new System.Windows.Forms.Label();
            this._Line1_1 = new System.Windows.Forms.Label();
            this.Frame_Composition = new System.Windows.Forms.GroupBox();
            this.txt_A = new System.Windows.Forms.TextBox();
            this.cmd_RegisterMaterial = new System.Windows.Forms.Button();
            this.btn_EndCapWindow = new System.Windows.Forms.RadioButton();
            this.btn_EndCap = new System.Windows.Forms.RadioButton();
            this.txt_Density = new System.Windows.Forms.TextBox();
            this.List1 = new System.Windows.Forms.ListBox();
            this.lst_Element = new System.Windows.Forms.ComboBox();
            this.txt_N = new System.Windows.Forms.TextBox();
            this.cmd_AddElement = new System.Windows.Forms.Button();
            this.cmd_DeleteElement = new System.Windows.Forms.Button();
            this.txt_Material = new System.Windows.Forms.TextBox();
            this._Label1_11 = new System.Windows.Forms.Label();
            this._Line1_5 = new System.Windows.Forms.Label();
            this._Line1_4 = new System.Windows.Forms.Label();
            this._Label1_6 = new System.Windows.Forms.Label();
            this._Label1_7 = new System.Windows.Forms.Label();
            this._Label1_8 = new System.Windows.Forms.Label();
            this._Label1_9 = new System.Windows.Forms.Label();
            this._Label1_10 = new System.Windows.Forms.Label();
            this.cmd_Return = new System.Windows.Forms.Button();
            this.MainMenu1 = new System.Windows.Forms.MenuStrip();
            this.mnu_File = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_FileOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_FileSave = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Bar1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnu_FileOpenMaterial = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_FileSaveMaterial = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Bar2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnu_Material_Library = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Bar3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnu_FileReturn = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_EditPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_FWHM = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Description = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.Frame1.SuspendLayout();
            this.Frame_Geometry.SuspendLayout();
            this.Frame_Composition.SuspendLayout();
            this.MainMenu1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Frame1
            // 
            this.Frame1.BackColor = System.Drawing.SystemColors.Control;
            this.Frame1.Controls.Add(this.Option1);
            this.Frame1.Controls.Add(this.Option2);
            this.Frame1.Controls.Add(this.Option3);
            this.Frame1.Font = new System.Drawing.Font("Arial", 8F);
            this.Frame1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Frame1.Location = new System.Drawing.Point(12, 27);
            this.Frame1.Name = "Frame1";
            this.Frame1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Frame1.Size = new System.Drawing.Size(209, 33);
            this.Frame1.TabIndex = 58;
            this.Frame1.TabStop = false;
            this.Frame1.Text = "Detector";
            // 
            // Option1
            // 
            this.Option1.BackColor = System.Drawing.SystemColors.Control;
            this.Option1.Checked = true;
            this.Option1.Cursor = System.Windows.Forms.Cursors.Default;
            this.Option1.Font = new System.Drawing.Font("Arial", 8F);
            this.Option1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Option1.Location = new System.Drawing.Point(53, 8);
            this.Option1.Name = "Option1";
            this.Option1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Option1.Size = new System.Drawing.Size(49, 17);
            this.Option1.TabIndex = 55;
            this.Option1.TabStop = true;
            this.Option1.Text = "Gec ";
            this.Option1.UseVisualStyleBackColor = false;
            this.Option1.CheckedChanged += new System.EventHandler(this.Option_CheckedChanged);
            // 
            // Option2
            // 
            this.Option2.BackColor = System.Drawing.SystemColors.Control;
            this.Option2.Cursor = System.Windows.Forms.Cursors.Default;
            this.Option2.Font = new System.Drawing.Font("Arial", 8F);
            this.Option2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Option2.Location = new System.Drawing.Point(104, 8);
            this.Option2.Name = "Option2";
            this.Option2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Option2.Size = new System.Drawing.Size(49, 17);
            this.Option2.TabIndex = 54;
            this.Option2.Text = "RCC";
            this.Option2.UseVisualStyleBackColor = false;
            this.Option2.CheckedChanged += new System.EventHandler(this.Option_CheckedChanged);
            // 
            // Option3
            // 
            this.Option3.BackColor = System.Drawing.SystemColors.Control;
            this.Option3.Cursor = System.Windows.Forms.Cursors.Default;
            this.Option3.Font = new System.Drawing.Font("Arial", 8F);
            this.Option3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Option3.Location = new System.Drawing.Point(156, 8);
            this.Option3.Name = "Option3";
            this.Option3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Option3.Size = new System.Drawing.Size(49, 17);
            this.Option3.TabIndex = 53;
            this.Option3.Text = "Box";
            this.Option3.UseVisualStyleBackColor = false;
            this.Option3.CheckedChanged += new System.EventHandler(this.Option_CheckedChanged);
            // 
            // cmd_Cancel
            // 
            this.cmd_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.cmd_Cancel.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmd_Cancel.Font = new System.Drawing.Font("Arial", 8F);
            this.cmd_Cancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmd_Cancel.Location = new System.Drawing.Point(244, 464);
            this.cmd_Cancel.Name = "cmd_Cancel";
            this.cmd_Cancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmd_Cancel.Size = new System.Drawing.Size(81, 25);
            this.cmd_Cancel.TabIndex = 54;
            this.cmd_Cancel.Text = "Cancel";
            this.cmd_Cancel.UseVisualStyleBackColor = false;
            this.cmd_Cancel.Click += new System.EventHandler(this.Cmd_Cancel_Click);
            // 
            // Frame_Geometry
            // 
            this.Frame_Geometry.BackColor = System.Drawing.SystemColors.Control;
            this.Frame_Geometry.Controls.Add(this.label_Bullitize);
            this.Frame_Geometry.Controls.Add(this.comboBulletize);
            this.Frame_Geometry.Controls.Add(this.txt_DeadLayerFace);
            this.Frame_Geometry.Controls.Add(this.txt_EndCapSpacing);
            this.Frame_Geometry.Controls.Add(this.txt_WindowThickness);
            this.Frame_Geometry.Controls.Add(this.cmbo_WindowMaterial);
            this.Frame_Geometry.Controls.Add(this.txt_EndCapThickness);
            this.Frame_Geometry.Controls.Add(this.cmbo_EndCapMaterial);
            this.Frame_Geometry.Controls.Add(this.cmbo_DetectorType);
            this.Frame_Geometry.Controls.Add(this.txt_DeadLayerThick);
            this.Frame_Geometry.Controls.Add(this.txt_HoleOffset);
            this.Frame_Geometry.Controls.Add(this.txt_HoleDiameter);
            this.Frame_Geometry.Controls.Add(this.txt_Diameter);
            this.Frame_Geometry.Controls.Add(this.txt_Length);
            this.Frame_Geometry.Controls.Add(this._Label1_27);
            this.Frame_Geometry.Controls.Add(this._Label1_26);
            this.Frame_Geometry.Controls.Add(this._Label1_12);
            this.Frame_Geometry.Controls.Add(this._Line1_7);
            this.Frame_Geometry.Controls.Add(this._Line1_6);
            this.Frame_Geometry.Controls.Add(this._Line1_3);
            this.Frame_Geometry.Controls.Add(this._Label1_25);
            this.Frame_Geometry.Controls.Add(this._Label1_24);
            this.Frame_Geometry.Controls.Add(this._Label1_23);
            this.Frame_Geometry.Controls.Add(this._Label1_22);
            this.Frame_Geometry.Controls.Add(this._Label1_21);
            this.Frame_Geometry.Controls.Add(this._Line1_2);
            this.Frame_Geometry.Controls.Add(this._Label1_20);
            this.Frame_Geometry.Controls.Add(this._Label1_19);
            this.Frame_Geometry.Controls.Add(this._Label1_18);
            this.Frame_Geometry.Controls.Add(this._Label1_17);
            this.Frame_Geometry.Controls.Add(this._Label1_16);
            this.Frame_Geometry.Controls.Add(this._Label1_15);
            this.Frame_Geometry.Controls.Add(this._Label1_14);
            this.Frame_Geometry.Controls.Add(this._Label1_13);
            this.Frame_Geometry.Controls.Add(this._Label1_3);
            this.Frame_Geometry.Controls.Add(this._Label1_2);
            this.Frame_Geometry.Controls.Add(this._Label1_0);
            this.Frame_Geometry.Controls.Add(this._Label1_1);
            this.Frame_Geometry.Controls.Add(this._Label1_4);
            this.Frame_Geometry.Controls.Add(this._Label1_5);
            this.Frame_Geometry.Controls.Add(this._Line1_0);
            this.Frame_Geometry.Controls.Add(this._Line1_1);
            this.Frame_Geometry.Font = new System.Drawing.Font("Arial", 8F);
            this.Frame_Geometry.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Frame_Geometry.Location = new System.Drawing.Point(12, 59);
            this.Frame_Geometry.Name = "Frame_Geometry";
            this.Frame_Geometry.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Frame_Geometry.Size = new System.Drawing.Size(209, 433);
            this.Frame_Geometry.TabIndex = 57;
            this.Frame_Geometry.TabStop = false;
            this.Frame_Geometry.Text = "Detector Materials and Geometry ";
            // 
            // label_Bullitize
            // 
            this.label_Bullitize.BackColor = System.Drawing.SystemColors.Control;
            this.label_Bullitize.Cursor = System.Windows.Forms.Cursors.Default;
            this.label_Bullitize.Font = new System.Drawing.Font("Arial", 8F);
            this.label_Bullitize.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label_Bullitize.Location = new System.Drawing.Point(16, 112);
            this.label_Bullitize.Name = "label_Bullitize";
            this.label_Bullitize.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label_Bullitize.Size = new System.Drawing.Size(73, 17);
            this.label_Bullitize.TabIndex = 67;
            this.label_Bullitize.Text = "Bulletize: ";
            // 
            // comboBulletize
            // 
            this.comboBulletize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBulletize.FormattingEnabled = true;
            this.comboBulletize.Items.AddRange(new object[] {
            "None",
            "Torus",
            "Cones",
            "Cone"});
            this.comboBulletize.Location = new System.Drawing.Point(108, 110);
            this.comboBulletize.Name = "comboBulletize";
            this.comboBulletize.Size = new System.Drawing.Size(77, 22);
            this.comboBulletize.TabIndex = 66;
            this.comboBulletize.SelectedIndexChanged += new System.EventHandler(this.ComboBulletize_SelectedIndexChanged);
            // 
            // txt_DeadLayerFace
            // 
            this.txt_DeadLayerFace.AcceptsReturn = true;
            this.txt_DeadLayerFace.BackColor = System.Drawing.SystemColors.Window;
            this.txt_DeadLayerFace.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txt_DeadLayerFace.Font = new System.Drawing.Font("Arial", 8F);
            this.txt_DeadLayerFace.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txt_DeadLayerFace.Location = new System.Drawing.Point(108, 144);
            this.txt_DeadLayerFace.MaxLength = 9;
            this.txt_DeadLayerFace.Name = "txt_DeadLayerFace";
            this.txt_DeadLayerFace.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txt_DeadLayerFace.Size = new System.Drawing.Size(59, 20);
            this.txt_DeadLayerFace.TabIndex = 56;
            this.txt_DeadLayerFace.Text = "0.0700";
            this.toolTip1.SetToolTip(this.txt_DeadLayerFace, "In some detectors, this can be thinner than the dead layer on the walls");
            this.txt_DeadLayerFace.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Txt_Number_KeyPress);
            // 
            // txt_EndCapSpacing
            // 
            this.txt_EndCapSpacing.AcceptsReturn = true;
            this.txt_EndCapSpacing.BackColor = System.Drawing.SystemColors.Window;
            this.txt_EndCapSpacing.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txt_EndCapSpacing.Font = new System.Drawing.Font("Arial", 8F);
            this.txt_EndCapSpacing.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txt_EndCapSpacing.Location = new System.Drawing.Point(112, 408);
            this.txt_EndCapSpacing.MaxLength = 8;
            this.txt_EndCapSpacing.Name = "txt_EndCapSpacing";
            this.txt_EndCapSpacing.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txt_EndCapSpacing.Size = new System.Drawing.Size(49, 20);
            this.txt_EndCapSpacing.TabIndex = 11;
            this.txt_EndCapSpacing.Text = "0.3";
            this.toolTip1.SetToolTip(this.txt_EndCapSpacing, "Typically ~ 0.3cm");
            this.txt_EndCapSpacing.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Txt_Number_KeyPress);
            // 
            // txt_WindowThickness
            // 
            this.txt_WindowThickness.AcceptsReturn = true;
            this.txt_WindowThickness.BackColor = System.Drawing.SystemColors.Window;
            this.txt_WindowThickness.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txt_WindowThickness.Font = new System.Drawing.Font("Arial", 8F);
            this.txt_WindowThickness.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txt_WindowThickness.Location = new System.Drawing.Point(107, 366);
            this.txt_WindowThickness.MaxLength = 9;
            this.txt_WindowThickness.Name = "txt_WindowThickness";
            this.txt_WindowThickness.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txt_WindowThickness.Size = new System.Drawing.Size(60, 20);
            this.txt_WindowThickness.TabIndex = 10;
            this.txt_WindowThickness.Text = "0.05";
            this.toolTip1.SetToolTip(this.txt_WindowThickness, "Typically ~ 0.05cm");
            this.txt_WindowThickness.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Txt_Number_KeyPress);
            // 
            // cmbo_WindowMaterial
            // 
            this.cmbo_WindowMaterial.BackColor = System.Drawing.SystemColors.Window;
            this.cmbo_WindowMaterial.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmbo_WindowMaterial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbo_WindowMaterial.Font = new System.Drawing.Font("Arial", 8F);
            this.cmbo_WindowMaterial.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbo_WindowMaterial.Items.AddRange(new object[] {
            "Al",
            "Mg",
            "Be",
            "SS",
            "Cu",
            "Carbon Foil",
            "User Defined"});
            this.cmbo_WindowMaterial.Location = new System.Drawing.Point(104, 336);
            this.cmbo_WindowMaterial.Name = "cmbo_WindowMaterial";
            this.cmbo_WindowMaterial.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmbo_WindowMaterial.Size = new System.Drawing.Size(89, 22);
            this.cmbo_WindowMaterial.TabIndex = 9;
            this.cmbo_WindowMaterial.SelectedIndexChanged += new System.EventHandler(this.Cmbo_WindowMaterial_SelectedIndexChanged);
            // 
            // txt_EndCapThickness
            // 
            this.txt_EndCapThickness.AcceptsReturn = true;
            this.txt_EndCapThickness.BackColor = System.Drawing.SystemColors.Window;
            this.txt_EndCapThickness.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txt_EndCapThickness.Font = new System.Drawing.Font("Arial", 8F);
            this.txt_EndCapThickness.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txt_EndCapThickness.Location = new System.Drawing.Point(107, 294);
            this.txt_EndCapThickness.MaxLength = 9;
            this.txt_EndCapThickness.Name = "txt_EndCapThickness";
            this.txt_EndCapThickness.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txt_EndCapThickness.Size = new System.Drawing.Size(60, 20);
            this.txt_EndCapThickness.TabIndex = 8;
            this.txt_EndCapThickness.Text = "0.05";
            this.toolTip1.SetToolTip(this.txt_EndCapThickness, "Typically ~ 0.05cm");
            this.txt_EndCapThickness.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Txt_Number_KeyPress);
            // 
            // cmbo_EndCapMaterial
            // 
            this.cmbo_EndCapMaterial.BackColor = System.Drawing.SystemColors.Window;
            this.cmbo_EndCapMaterial.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmbo_EndCapMaterial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbo_EndCapMaterial.Font = new System.Drawing.Font("Arial", 8F);
            this.cmbo_EndCapMaterial.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbo_EndCapMaterial.Items.AddRange(new object[] {
            "Al",
            "Mg",
            "SS",
            "Cu",
            "User Defined"});
            this.cmbo_EndCapMaterial.Location = new System.Drawing.Point(104, 264);
            this.cmbo_EndCapMaterial.Name = "cmbo_EndCapMaterial";
            this.cmbo_EndCapMaterial.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmbo_EndCapMaterial.Size = new System.Drawing.Size(89, 22);
            this.cmbo_EndCapMaterial.TabIndex = 7;
            this.cmbo_EndCapMaterial.SelectedIndexChanged += new System.EventHandler(this.Cmbo_EndCapMaterial_SelectedIndexChanged);
            // 
            // cmbo_DetectorType
            // 
            this.cmbo_DetectorType.BackColor = System.Drawing.SystemColors.Window;
            this.cmbo_DetectorType.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmbo_DetectorType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbo_DetectorType.Font = new System.Drawing.Font("Arial", 8F);
            this.cmbo_DetectorType.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbo_DetectorType.Items.AddRange(new object[] {
            "P",
            "N"});
            this.cmbo_DetectorType.Location = new System.Drawing.Point(120, 24);
            this.cmbo_DetectorType.Name = "cmbo_DetectorType";
            this.cmbo_DetectorType.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmbo_DetectorType.Size = new System.Drawing.Size(73, 22);
            this.cmbo_DetectorType.TabIndex = 0;
            this.cmbo_DetectorType.SelectedIndexChanged += new System.EventHandler(this.Cmbo_DetectorType_SelectedIndexChanged);
            // 
            // txt_DeadLayerThick
            // 
            this.txt_DeadLayerThick.AcceptsReturn = true;
            this.txt_DeadLayerThick.BackColor = System.Drawing.SystemColors.Window;
            this.txt_DeadLayerThick.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txt_DeadLayerThick.Font = new System.Drawing.Font("Arial", 8F);
            this.txt_DeadLayerThick.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txt_DeadLayerThick.Location = new System.Drawing.Point(108, 172);
            this.txt_DeadLayerThick.MaxLength = 9;
            this.txt_DeadLayerThick.Name = "txt_DeadLayerThick";
            this.txt_DeadLayerThick.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txt_DeadLayerThick.Size = new System.Drawing.Size(59, 20);
            this.txt_DeadLayerThick.TabIndex = 3;
            this.txt_DeadLayerThick.Text = "0.0700";
            this.toolTip1.SetToolTip(this.txt_DeadLayerThick, "Typically 0.0700 for a P type and 0.00003 for an N type detector");
            this.txt_DeadLayerThick.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Txt_Number_KeyPress);
            // 
            // txt_HoleOffset
            // 
            this.txt_HoleOffset.AcceptsReturn = true;
            this.txt_HoleOffset.BackColor = System.Drawing.SystemColors.Window;
            this.txt_HoleOffset.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txt_HoleOffset.Font = new System.Drawing.Font("Arial", 8F);
            this.txt_HoleOffset.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txt_HoleOffset.Location = new System.Drawing.Point(108, 229);
            this.txt_HoleOffset.MaxLength = 9;
            this.txt_HoleOffset.Name = "txt_HoleOffset";
            this.txt_HoleOffset.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txt_HoleOffset.Size = new System.Drawing.Size(59, 20);
            this.txt_HoleOffset.TabIndex = 5;
            this.txt_HoleOffset.Text = "1.4";
            this.toolTip1.SetToolTip(this.txt_HoleOffset, "Distance from the top of the crystal to the top of the hole");
            this.txt_HoleOffset.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Txt_Number_KeyPress);
            // 
            // txt_HoleDiameter
            // 
            this.txt_HoleDiameter.AcceptsReturn = true;
            this.txt_HoleDiameter.BackColor = System.Drawing.SystemColors.Window;
            this.txt_HoleDiameter.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txt_HoleDiameter.Font = new System.Drawing.Font("Arial", 8F);
            this.txt_HoleDiameter.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txt_HoleDiameter.Location = new System.Drawing.Point(108, 205);
            this.txt_HoleDiameter.MaxLength = 9;
            this.txt_HoleDiameter.Name = "txt_HoleDiameter";
            this.txt_HoleDiameter.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txt_HoleDiameter.Size = new System.Drawing.Size(59, 20);
            this.txt_HoleDiameter.TabIndex = 4;
            this.txt_HoleDiameter.Text = "1.0";
            this.txt_HoleDiameter.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Txt_Number_KeyPress);
            // 
            // txt_Diameter
            // 
            this.txt_Diameter.AcceptsReturn = true;
            this.txt_Diameter.BackColor = System.Drawing.SystemColors.Window;
            this.txt_Diameter.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txt_Diameter.Font = new System.Drawing.Font("Arial", 8F);
            this.txt_Diameter.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txt_Diameter.Location = new System.Drawing.Point(108, 61);
            this.txt_Diameter.MaxLength = 9;
            this.txt_Diameter.Name = "txt_Diameter";
            this.txt_Diameter.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txt_Diameter.Size = new System.Drawing.Size(59, 20);
            this.txt_Diameter.TabIndex = 1;
            this.txt_Diameter.Text = "8.0";
            this.txt_Diameter.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Txt_Number_KeyPress);
            // 
            // txt_Length
            // 
            this.txt_Length.AcceptsReturn = true;
            this.txt_Length.BackColor = System.Drawing.SystemColors.Window;
            this.txt_Length.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txt_Length.Font = new System.Drawing.Font("Arial", 8F);
            this.txt_Length.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txt_Length.Location = new System.Drawing.Point(108, 86);
            this.txt_Length.MaxLength = 9;
            this.txt_Length.Name = "txt_Length";
            this.txt_Length.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txt_Length.Size = new System.Drawing.Size(59, 20);
            this.txt_Length.TabIndex = 2;
            this.txt_Length.Text = "8.0";
            this.txt_Length.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Txt_Number_KeyPress);
            // 
            // _Label1_27
            // 
            this._Label1_27.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_27.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_27.Font = new System.Drawing.Font("Arial", 8F);
            this._Label1_27.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Label1_27.Location = new System.Drawing.Point(173, 297);
            this._Label1_27.Name = "_Label1_27";
            this._Label1_27.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_27.Size = new System.Drawing.Size(26, 18);
            this._Label1_27.TabIndex = 59;
            this._Label1_27.Text = "cm";
            // 
            // _Label1_26
            // 
            this._Label1_26.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_26.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_26.Font = new System.Drawing.Font("Arial", 8F);
            this._Label1_26.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Label1_26.Location = new System.Drawing.Point(16, 175);
            this._Label1_26.Name = "_Label1_26";
            this._Label1_26.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_26.Size = new System.Drawing.Size(73, 18);
            this._Label1_26.TabIndex = 58;
            this._Label1_26.Text = "Walls:";
            // 
            // _Label1_12
            // 
            this._Label1_12.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_12.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_12.Font = new System.Drawing.Font("Arial", 8F);
            this._Label1_12.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Label1_12.Location = new System.Drawing.Point(173, 175);
            this._Label1_12.Name = "_Label1_12";
            this._Label1_12.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_12.Size = new System.Drawing.Size(26, 18);
            this._Label1_12.TabIndex = 57;
            this._Label1_12.Text = "cm";
            // 
            // _Line1_7
            // 
            this._Line1_7.BackColor = System.Drawing.SystemColors.WindowText;
            this._Line1_7.Location = new System.Drawing.Point(16, 197);
            this._Line1_7.Name = "_Line1_7";
            this._Line1_7.Size = new System.Drawing.Size(176, 1);
            this._Line1_7.TabIndex = 60;
            // 
            // _Line1_6
            // 
            this._Line1_6.BackColor = System.Drawing.SystemColors.WindowText;
            this._Line1_6.Location = new System.Drawing.Point(16, 136);
            this._Line1_6.Name = "_Line1_6";
            this._Line1_6.Size = new System.Drawing.Size(176, 1);
            this._Line1_6.TabIndex = 61;
            // 
            // _Line1_3
            // 
            this._Line1_3.BackColor = System.Drawing.SystemColors.WindowText;
            this._Line1_3.Location = new System.Drawing.Point(16, 400);
            this._Line1_3.Name = "_Line1_3";
            this._Line1_3.Size = new System.Drawing.Size(176, 1);
            this._Line1_3.TabIndex = 62;
            // 
            // _Label1_25
            // 
            this._Label1_25.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_25.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_25.Font = new System.Drawing.Font("Arial", 8F);
            this._Label1_25.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Label1_25.Location = new System.Drawing.Point(16, 410);
            this._Label1_25.Name = "_Label1_25";
            this._Label1_25.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_25.Size = new System.Drawing.Size(90, 18);
            this._Label1_25.TabIndex = 50;
            this._Label1_25.Text = "EndCap Spacing:";
            // 
            // _Label1_24
            // 
            this._Label1_24.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_24.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_24.Font = new System.Drawing.Font("Arial", 8F);
            this._Label1_24.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Label1_24.Location = new System.Drawing.Point(173, 410);
            this._Label1_24.Name = "_Label1_24";
            this._Label1_24.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_24.Size = new System.Drawing.Size(26, 18);
            this._Label1_24.TabIndex = 49;
            this._Label1_24.Text = "cm";
            // 
            // _Label1_23
            // 
            this._Label1_23.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_23.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_23.Font = new System.Drawing.Font("Arial", 8F);
            this._Label1_23.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Label1_23.Location = new System.Drawing.Point(16, 366);
            this._Label1_23.Name = "_Label1_23";
            this._Label1_23.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_23.Size = new System.Drawing.Size(97, 31);
            this._Label1_23.TabIndex = 48;
            this._Label1_23.Text = "Window Thickness:";
            // 
            // _Label1_22
            // 
            this._Label1_22.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_22.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_22.Font = new System.Drawing.Font("Arial", 8F);
            this._Label1_22.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Label1_22.Location = new System.Drawing.Point(173, 369);
            this._Label1_22.Name = "_Label1_22";
            this._Label1_22.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_22.Size = new System.Drawing.Size(26, 18);
            this._Label1_22.TabIndex = 47;
            this._Label1_22.Text = "cm";
            // 
            // _Label1_21
            // 
            this._Label1_21.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_21.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_21.Font = new System.Drawing.Font("Arial", 8F);
            this._Label1_21.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Label1_21.Location = new System.Drawing.Point(13, 339);
            this._Label1_21.Name = "_Label1_21";
            this._Label1_21.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_21.Size = new System.Drawing.Size(81, 18);
            this._Label1_21.TabIndex = 46;
            this._Label1_21.Text = "Window:";
            // 
            // _Line1_2
            // 
            this._Line1_2.BackColor = System.Drawing.SystemColors.WindowText;
            this._Line1_2.Location = new System.Drawing.Point(16, 328);
            this._Line1_2.Name = "_Line1_2";
            this._Line1_2.Size = new System.Drawing.Size(176, 1);
            this._Line1_2.TabIndex = 63;
            // 
            // _Label1_20
            // 
            this._Label1_20.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_20.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_20.Font = new System.Drawing.Font("Arial", 8F);
            this._Label1_20.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Label1_20.Location = new System.Drawing.Point(16, 294);
            this._Label1_20.Name = "_Label1_20";
            this._Label1_20.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_20.Size = new System.Drawing.Size(81, 34);
            this._Label1_20.TabIndex = 45;
            this._Label1_20.Text = "EndCap Thickness:";
            // 
            // _Label1_19
            // 
            this._Label1_19.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_19.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_19.Font = new System.Drawing.Font("Arial", 8F);
            this._Label1_19.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Label1_19.Location = new System.Drawing.Point(168, 264);
            this._Label1_19.Name = "_Label1_19";
            this._Label1_19.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_19.Size = new System.Drawing.Size(25, 17);
            this._Label1_19.TabIndex = 44;
            this._Label1_19.Text = "cm";
            // 
            // _Label1_18
            // 
            this._Label1_18.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_18.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_18.Font = new System.Drawing.Font("Arial", 8F);
            this._Label1_18.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Label1_18.Location = new System.Drawing.Point(16, 267);
            this._Label1_18.Name = "_Label1_18";
            this._Label1_18.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_18.Size = new System.Drawing.Size(81, 18);
            this._Label1_18.TabIndex = 43;
            this._Label1_18.Text = "EndCap:";
            // 
            // _Label1_17
            // 
            this._Label1_17.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_17.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_17.Font = new System.Drawing.Font("Arial", 8F);
            this._Label1_17.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Label1_17.Location = new System.Drawing.Point(16, 27);
            this._Label1_17.Name = "_Label1_17";
            this._Label1_17.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_17.Size = new System.Drawing.Size(81, 17);
            this._Label1_17.TabIndex = 42;
            this._Label1_17.Text = "Diode \"Type\" :";
            // 
            // _Label1_16
            // 
            this._Label1_16.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_16.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_16.Font = new System.Drawing.Font("Arial", 8F);
            this._Label1_16.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Label1_16.Location = new System.Drawing.Point(16, 141);
            this._Label1_16.Name = "_Label1_16";
            this._Label1_16.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_16.Size = new System.Drawing.Size(81, 35);
            this._Label1_16.TabIndex = 41;
            this._Label1_16.Text = "Dead Layer... Face:";
            // 
            // _Label1_15
            // 
            this._Label1_15.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_15.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_15.Font = new System.Drawing.Font("Arial", 8F);
            this._Label1_15.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Label1_15.Location = new System.Drawing.Point(173, 147);
            this._Label1_15.Name = "_Label1_15";
            this._Label1_15.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_15.Size = new System.Drawing.Size(26, 18);
            this._Label1_15.TabIndex = 40;
            this._Label1_15.Text = "cm";
            // 
            // _Label1_14
            // 
            this._Label1_14.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_14.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_14.Font = new System.Drawing.Font("Arial", 8F);
            this._Label1_14.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Label1_14.Location = new System.Drawing.Point(16, 232);
            this._Label1_14.Name = "_Label1_14";
            this._Label1_14.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_14.Size = new System.Drawing.Size(73, 18);
            this._Label1_14.TabIndex = 39;
            this._Label1_14.Text = "Hole Offset:";
            // 
            // _Label1_13
            // 
            this._Label1_13.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_13.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_13.Font = new System.Drawing.Font("Arial", 8F);
            this._Label1_13.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Label1_13.Location = new System.Drawing.Point(173, 232);
            this._Label1_13.Name = "_Label1_13";
            this._Label1_13.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_13.Size = new System.Drawing.Size(26, 18);
            this._Label1_13.TabIndex = 38;
            this._Label1_13.Text = "cm";
            // 
            // _Label1_3
            // 
            this._Label1_3.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_3.Font = new System.Drawing.Font("Arial", 8F);
            this._Label1_3.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Label1_3.Location = new System.Drawing.Point(16, 208);
            this._Label1_3.Name = "_Label1_3";
            this._Label1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_3.Size = new System.Drawing.Size(86, 18);
            this._Label1_3.TabIndex = 37;
            this._Label1_3.Text = "Hole Diameter:";
            // 
            // _Label1_2
            // 
            this._Label1_2.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_2.Font = new System.Drawing.Font("Arial", 8F);
            this._Label1_2.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Label1_2.Location = new System.Drawing.Point(173, 208);
            this._Label1_2.Name = "_Label1_2";
            this._Label1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_2.Size = new System.Drawing.Size(26, 18);
            this._Label1_2.TabIndex = 36;
            this._Label1_2.Text = "cm";
            // 
            // _Label1_0
            // 
            this._Label1_0.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_0.Font = new System.Drawing.Font("Arial", 8F);
            this._Label1_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Label1_0.Location = new System.Drawing.Point(16, 64);
            this._Label1_0.Name = "_Label1_0";
            this._Label1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_0.Size = new System.Drawing.Size(73, 17);
            this._Label1_0.TabIndex = 33;
            this._Label1_0.Text = "Diameter: ";
            // 
            // _Label1_1
            // 
            this._Label1_1.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_1.Font = new System.Drawing.Font("Arial", 8F);
            this._Label1_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Label1_1.Location = new System.Drawing.Point(16, 89);
            this._Label1_1.Name = "_Label1_1";
            this._Label1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_1.Size = new System.Drawing.Size(73, 17);
            this._Label1_1.TabIndex = 32;
            this._Label1_1.Text = "Length: ";
            // 
            // _Label1_4
            // 
            this._Label1_4.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_4.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_4.Font = new System.Drawing.Font("Arial", 8F);
            this._Label1_4.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Label1_4.Location = new System.Drawing.Point(173, 64);
            this._Label1_4.Name = "_Label1_4";
            this._Label1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_4.Size = new System.Drawing.Size(26, 18);
            this._Label1_4.TabIndex = 31;
            this._Label1_4.Text = "cm";
            // 
            // _Label1_5
            // 
            this._Label1_5.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_5.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_5.Font = new System.Drawing.Font("Arial", 8F);
            this._Label1_5.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Label1_5.Location = new System.Drawing.Point(173, 89);
            this._Label1_5.Name = "_Label1_5";
            this._Label1_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_5.Size = new System.Drawing.Size(26, 18);
            this._Label1_5.TabIndex = 30;
            this._Label1_5.Text = "cm";
            // 
            // _Line1_0
            // 
            this._Line1_0.BackColor = System.Drawing.SystemColors.WindowText;
            this._Line1_0.Location = new System.Drawing.Point(16, 55);
            this._Line1_0.Name = "_Line1_0";
            this._Line1_0.Size = new System.Drawing.Size(176, 1);
            this._Line1_0.TabIndex = 64;
            // 
            // _Line1_1
            // 
            this._Line1_1.BackColor = System.Drawing.SystemColors.WindowText;
            this._Line1_1.Location = new System.Drawing.Point(16, 255);
            this._Line1_1.Name = "_Line1_1";
            this._Line1_1.Size = new System.Drawing.Size(176, 1);
            this._Line1_1.TabIndex = 65;
            // 
            // Frame_Composition
            // 
            this.Frame_Composition.BackColor = System.Drawing.SystemColors.Control;
            this.Frame_Composition.Controls.Add(this.txt_A);
            this.Frame_Composition.Controls.Add(this.cmd_RegisterMaterial);
            this.Frame_Composition.Controls.Add(this.btn_EndCapWindow);
            this.Frame_Composition.Controls.Add(this.btn_EndCap);
            this.Frame_Composition.Controls.Add(this.txt_Density);
            this.Frame_Composition.Controls.Add(this.List1);
            this.Frame_Composition.Controls.Add(this.lst_Element);
            this.Frame_Composition.Controls.Add(this.txt_N);
            this.Frame_Composition.Controls.Add(this.cmd_AddElement);
            this.Frame_Composition.Controls.Add(this.cmd_DeleteElement);
            this.Frame_Composition.Controls.Add(this.txt_Material);
            this.Frame_Composition.Controls.Add(this._Label1_11);
            this.Frame_Composition.Controls.Add(this._Line1_5);
            this.Frame_Composition.Controls.Add(this._Line1_4);
            this.Frame_Composition.Controls.Add(this._Label1_6);
            this.Frame_Composition.Controls.Add(this._Label1_7);
            this.Frame_Composition.Controls.Add(this._Label1_8);
            this.Frame_Composition.Controls.Add(this._Label1_9);
            this.Frame_Composition.Controls.Add(this._Label1_10);
            this.Frame_Composition.Enabled = false;
            this.Frame_Composition.Font = new System.Drawing.Font("Arial", 8F);
            this.Frame_Composition.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Frame_Composition.Location = new System.Drawing.Point(244, 27);
            this.Frame_Composition.Name = "Frame_Composition";
            this.Frame_Composition.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Frame_Composition.Size = new System.Drawing.Size(217, 430);
            this.Frame_Composition.TabIndex = 56;
            this.Frame_Composition.TabStop = false;
            this.Frame_Composition.Text = "Composition ";
            // 
            // txt_A
            // 
            this.txt_A.AcceptsReturn = true;
            this.txt_A.BackColor = System.Drawing.SystemColors.Window;
            this.txt_A.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txt_A.Enabled = false;
            this.txt_A.Font = new System.Drawing.Font("Arial", 8F);
            this.txt_A.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txt_A.Location = new System.Drawing.Point(120, 168);
            this.txt_A.MaxLength = 3;
            this.txt_A.Name = "txt_A";
            this.txt_A.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txt_A.Size = new System.Drawing.Size(33, 20);
            this.txt_A.TabIndex = 17;
            this.txt_A.Text = "0";
            this.txt_A.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txt_A.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Txt_Integer_KeyPress);
            // 
            // cmd_RegisterMaterial
            // 
            this.cmd_RegisterMaterial.BackColor = System.Drawing.SystemColors.Control;
            this.cmd_RegisterMaterial.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmd_RegisterMaterial.Font = new System.Drawing.Font("Arial", 8F);
            this.cmd_RegisterMaterial.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmd_RegisterMaterial.Location = new System.Drawing.Point(55, 398);
            this.cmd_RegisterMaterial.Name = "cmd_RegisterMaterial";
            this.cmd_RegisterMaterial.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmd_RegisterMaterial.Size = new System.Drawing.Size(97, 25);
            this.cmd_RegisterMaterial.TabIndex = 21;
            this.cmd_RegisterMaterial.Text = "Register Material";
            this.cmd_RegisterMaterial.UseVisualStyleBackColor = false;
            this.cmd_RegisterMaterial.Click += new System.EventHandler(this.Cmd_RegisterMaterial_Click);
            // 
            // btn_EndCapWindow
            // 
            this.btn_EndCapWindow.BackColor = System.Drawing.SystemColors.Control;
            this.btn_EndCapWindow.Cursor = System.Windows.Forms.Cursors.Default;
            this.btn_EndCapWindow.Font = new System.Drawing.Font("Arial", 8F);
            this.btn_EndCapWindow.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btn_EndCapWindow.Location = new System.Drawing.Point(64, 40);
            this.btn_EndCapWindow.Name = "btn_EndCapWindow";
            this.btn_EndCapWindow.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btn_EndCapWindow.Size = new System.Drawing.Size(113, 17);
            this.btn_EndCapWindow.TabIndex = 13;
            this.btn_EndCapWindow.TabStop = true;
            this.btn_EndCapWindow.Text = "EndCapWindow";
            this.btn_EndCapWindow.UseVisualStyleBackColor = false;
            // 
            // btn_EndCap
            // 
            this.btn_EndCap.BackColor = System.Drawing.SystemColors.Control;
            this.btn_EndCap.Checked = true;
            this.btn_EndCap.Cursor = System.Windows.Forms.Cursors.Default;
            this.btn_EndCap.Font = new System.Drawing.Font("Arial", 8F);
            this.btn_EndCap.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btn_EndCap.Location = new System.Drawing.Point(64, 24);
            this.btn_EndCap.Name = "btn_EndCap";
            this.btn_EndCap.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btn_EndCap.Size = new System.Drawing.Size(113, 17);
            this.btn_EndCap.TabIndex = 12;
            this.btn_EndCap.TabStop = true;
            this.btn_EndCap.Text = "End Cap";
            this.btn_EndCap.UseVisualStyleBackColor = false;
            this.btn_EndCap.CheckedChanged += new System.EventHandler(this.Btn_CheckedChanged);
            // 
            // txt_Density
            // 
            this.txt_Density.AcceptsReturn = true;
            this.txt_Density.BackColor = System.Drawing.SystemColors.Window;
            this.txt_Density.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txt_Density.Font = new System.Drawing.Font("Arial", 8F);
            this.txt_Density.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txt_Density.Location = new System.Drawing.Point(80, 104);
            this.txt_Density.MaxLength = 10;
            this.txt_Density.Name = "txt_Density";
            this.txt_Density.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txt_Density.Size = new System.Drawing.Size(65, 20);
            this.txt_Density.TabIndex = 15;
            this.txt_Density.Text = "1.0";
            this.txt_Density.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Txt_Number_KeyPress);
            // 
            // List1
            // 
            this.List1.BackColor = System.Drawing.SystemColors.Window;
            this.List1.Cursor = System.Windows.Forms.Cursors.Default;
            this.List1.Font = new System.Drawing.Font("Arial", 8F);
            this.List1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.List1.ItemHeight = 14;
            this.List1.Location = new System.Drawing.Point(8, 224);
            this.List1.Name = "List1";
            this.List1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.List1.Size = new System.Drawing.Size(193, 158);
            this.List1.TabIndex = 25;
            this.List1.TabStop = false;
            // 
            // lst_Element
            // 
            this.lst_Element.BackColor = System.Drawing.SystemColors.Window;
            this.lst_Element.Cursor = System.Windows.Forms.Cursors.Default;
            this.lst_Element.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lst_Element.Font = new System.Drawing.Font("Arial", 8F);
            this.lst_Element.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lst_Element.Location = new System.Drawing.Point(16, 168);
            this.lst_Element.Name = "lst_Element";
            this.lst_Element.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lst_Element.Size = new System.Drawing.Size(97, 22);
            this.lst_Element.Sorted = true;
            this.lst_Element.TabIndex = 16;
            // 
            // txt_N
            // 
            this.txt_N.AcceptsReturn = true;
            this.txt_N.BackColor = System.Drawing.SystemColors.Window;
            this.txt_N.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txt_N.Font = new System.Drawing.Font("Arial", 8F);
            this.txt_N.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txt_N.Location = new System.Drawing.Point(160, 168);
            this.txt_N.MaxLength = 10;
            this.txt_N.Name = "txt_N";
            this.txt_N.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txt_N.Size = new System.Drawing.Size(41, 20);
            this.txt_N.TabIndex = 18;
            this.txt_N.Text = "1";
            this.txt_N.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.toolTip1.SetToolTip(this.txt_N, "Number of atoms of the selected element in the unit molecule");
            this.txt_N.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Txt_Integer_KeyPress);
            // 
            // cmd_AddElement
            // 
            this.cmd_AddElement.BackColor = System.Drawing.SystemColors.Control;
            this.cmd_AddElement.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmd_AddElement.Font = new System.Drawing.Font("Arial", 8F);
            this.cmd_AddElement.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmd_AddElement.Location = new System.Drawing.Point(16, 196);
            this.cmd_AddElement.Name = "cmd_AddElement";
            this.cmd_AddElement.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmd_AddElement.Size = new System.Drawing.Size(81, 21);
            this.cmd_AddElement.TabIndex = 19;
            this.cmd_AddElement.Text = "Add Element";
            this.cmd_AddElement.UseVisualStyleBackColor = false;
            this.cmd_AddElement.Click += new System.EventHandler(this.Cmd_AddElement_Click);
            // 
            // cmd_DeleteElement
            // 
            this.cmd_DeleteElement.BackColor = System.Drawing.SystemColors.Control;
            this.cmd_DeleteElement.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmd_DeleteElement.Font = new System.Drawing.Font("Arial", 8F);
            this.cmd_DeleteElement.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmd_DeleteElement.Location = new System.Drawing.Point(104, 196);
            this.cmd_DeleteElement.Name = "cmd_DeleteElement";
            this.cmd_DeleteElement.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmd_DeleteElement.Size = new System.Drawing.Size(97, 21);
            this.cmd_DeleteElement.TabIndex = 20;
            this.cmd_DeleteElement.Text = "Delete Element";
            this.cmd_DeleteElement.UseVisualStyleBackColor = false;
            this.cmd_DeleteElement.Click += new System.EventHandler(this.Cmd_DeleteElement_Click);
            // 
            // txt_Material
            // 
            this.txt_Material.AcceptsReturn = true;
            this.txt_Material.BackColor = System.Drawing.SystemColors.Window;
            this.txt_Material.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txt_Material.Font = new System.Drawing.Font("Arial", 8F);
            this.txt_Material.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txt_Material.Location = new System.Drawing.Point(64, 72);
            this.txt_Material.MaxLength = 60;
            this.txt_Material.Name = "txt_Material";
            this.txt_Material.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txt_Material.Size = new System.Drawing.Size(137, 20);
            this.txt_Material.TabIndex = 14;
            // 
            // _Label1_11
            // 
            this._Label1_11.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_11.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_11.Font = new System.Drawing.Font("Arial", 8F);
            this._Label1_11.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Label1_11.Location = new System.Drawing.Point(128, 152);
            this._Label1_11.Name = "_Label1_11";
            this._Label1_11.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_11.Size = new System.Drawing.Size(25, 17);
            this._Label1_11.TabIndex = 51;
            this._Label1_11.Text = "A";
            // 
            // _Line1_5
            // 
            this._Line1_5.BackColor = System.Drawing.SystemColors.WindowText;
            this._Line1_5.Location = new System.Drawing.Point(16, 64);
            this._Line1_5.Name = "_Line1_5";
            this._Line1_5.Size = new System.Drawing.Size(176, 1);
            this._Line1_5.TabIndex = 52;
            // 
            // _Line1_4
            // 
            this._Line1_4.BackColor = System.Drawing.SystemColors.WindowText;
            this._Line1_4.Location = new System.Drawing.Point(16, 136);
            this._Line1_4.Name = "_Line1_4";
            this._Line1_4.Size = new System.Drawing.Size(176, 1);
            this._Line1_4.TabIndex = 53;
            // 
            // _Label1_6
            // 
            this._Label1_6.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_6.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_6.Font = new System.Drawing.Font("Arial", 8F);
            this._Label1_6.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Label1_6.Location = new System.Drawing.Point(152, 104);
            this._Label1_6.Name = "_Label1_6";
            this._Label1_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_6.Size = new System.Drawing.Size(41, 17);
            this._Label1_6.TabIndex = 35;
            this._Label1_6.Text = "g/cm^3";
            // 
            // _Label1_7
            // 
            this._Label1_7.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_7.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_7.Font = new System.Drawing.Font("Arial", 8F);
            this._Label1_7.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Label1_7.Location = new System.Drawing.Point(16, 104);
            this._Label1_7.Name = "_Label1_7";
            this._Label1_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_7.Size = new System.Drawing.Size(73, 17);
            this._Label1_7.TabIndex = 34;
            this._Label1_7.Text = "Density:";
            // 
            // _Label1_8
            // 
            this._Label1_8.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_8.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_8.Font = new System.Drawing.Font("Arial", 8F);
            this._Label1_8.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Label1_8.Location = new System.Drawing.Point(16, 152);
            this._Label1_8.Name = "_Label1_8";
            this._Label1_8.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_8.Size = new System.Drawing.Size(73, 17);
            this._Label1_8.TabIndex = 28;
            this._Label1_8.Text = "Element";
            // 
            // _Label1_9
            // 
            this._Label1_9.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_9.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_9.Font = new System.Drawing.Font("Arial", 8F);
            this._Label1_9.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Label1_9.Location = new System.Drawing.Point(160, 152);
            this._Label1_9.Name = "_Label1_9";
            this._Label1_9.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_9.Size = new System.Drawing.Size(41, 17);
            this._Label1_9.TabIndex = 27;
            this._Label1_9.Text = "Atoms";
            // 
            // _Label1_10
            // 
            this._Label1_10.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_10.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_10.Font = new System.Drawing.Font("Arial", 8F);
            this._Label1_10.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Label1_10.Location = new System.Drawing.Point(16, 72);
            this._Label1_10.Name = "_Label1_10";
            this._Label1_10.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_10.Size = new System.Drawing.Size(49, 17);
            this._Label1_10.TabIndex = 26;
            this._Label1_10.Text = "Material:";
            // 
            // cmd_Return
            // 
            this.cmd_Return.BackColor = System.Drawing.SystemColors.Control;
            this.cmd_Return.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmd_Return.Font = new System.Drawing.Font("Arial", 8F);
            this.cmd_Return.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmd_Return.Location = new System.Drawing.Point(379, 464);
            this.cmd_Return.Name = "cmd_Return";
            this.cmd_Return.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmd_Return.Size = new System.Drawing.Size(81, 25);
            this.cmd_Return.TabIndex = 55;
            this.cmd_Return.Text = "   Return";
            this.cmd_Return.UseVisualStyleBackColor = false;
            this.cmd_Return.Click += new System.EventHandler(this.Cmd_Return_Click);
            // 
            // MainMenu1
            // 
            this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_File,
            this.mnu_Edit,
            this.mnu_FWHM,
            this.mnu_Description});
            this.MainMenu1.Location = new System.Drawing.Point(0, 0);
            this.MainMenu1.Name = "MainMenu1";
            this.MainMenu1.Size = new System.Drawing.Size(475, 24);
            this.MainMenu1.TabIndex = 59;
            // 
            // mnu_File
            // 
            this.mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_FileOpen,
            this.mnu_FileSave,
            this.mnu_Bar1,
            this.mnu_FileOpenMaterial,
            this.mnu_FileSaveMaterial,
            this.mnu_Bar2,
            this.mnu_Material_Library,
            this.mnu_Bar3,
            this.mnu_FileReturn});
            this.mnu_File.Name = "mnu_File";
            this.mnu_File.Size = new System.Drawing.Size(37, 20);
            this.mnu_File.Text = "&File";
            // 
            // mnu_FileOpen
            // 
            this.mnu_FileOpen.Name = "mnu_FileOpen";
            this.mnu_FileOpen.Size = new System.Drawing.Size(202, 22);
            this.mnu_FileOpen.Text = "&Open...";
            this.mnu_FileOpen.Click += new System.EventHandler(this.Mnu_FileOpen_Click);
            // 
            // mnu_FileSave
            // 
            this.mnu_FileSave.Name = "mnu_FileSave";
            this.mnu_FileSave.Size = new System.Drawing.Size(202, 22);
            this.mnu_FileSave.Text = "&Save...";
            this.mnu_FileSave.Click += new System.EventHandler(this.Mnu_FileSave_Click);
            // 
            // mnu_Bar1
            // 
            this.mnu_Bar1.Name = "mnu_Bar1";
            this.mnu_Bar1.Size = new System.Drawing.Size(199, 6);
            // 
            // mnu_FileOpenMaterial
            // 
            this.mnu_FileOpenMaterial.Name = "mnu_FileOpenMaterial";
            this.mnu_FileOpenMaterial.Size = new System.Drawing.Size(202, 22);
            this.mnu_FileOpenMaterial.Text = "Open Material...";
            this.mnu_FileOpenMaterial.Click += new System.EventHandler(this.Mnu_FileOpenMaterial_Click);
            // 
            // mnu_FileSaveMaterial
            // 
            this.mnu_FileSaveMaterial.Name = "mnu_FileSaveMaterial";
            this.mnu_FileSaveMaterial.Size = new System.Drawing.Size(202, 22);
            this.mnu_FileSaveMaterial.Text = "Save Material...";
            this.mnu_FileSaveMaterial.Click += new System.EventHandler(this.Mnu_FileSaveMaterial_Click);
            // 
            // mnu_Bar2
            // 
            this.mnu_Bar2.Name = "mnu_Bar2";
            this.mnu_Bar2.Size = new System.Drawing.Size(199, 6);
            // 
            // mnu_Material_Library
            // 
            this.mnu_Material_Library.Name = "mnu_Material_Library";
            this.mnu_Material_Library.Size = new System.Drawing.Size(202, 22);
            this.mnu_Material_Library.Text = "Open Materials Library...";
            this.mnu_Material_Library.Click += new System.EventHandler(this.Mnu_Material_Library_Click);
            // 
            // mnu_Bar3
            // 
            this.mnu_Bar3.Name = "mnu_Bar3";
            this.mnu_Bar3.Size = new System.Drawing.Size(199, 6);
            this.mnu_Bar3.Visible = false;
            // 
            // mnu_FileReturn
            // 
            this.mnu_FileReturn.Name = "mnu_FileReturn";
            this.mnu_FileReturn.Size = new System.Drawing.Size(202, 22);
            this.mnu_FileReturn.Text = "&Return";
            this.mnu_FileReturn.Click += new System.EventHandler(this.Mnu_FileReturn_Click);
            // 
            // mnu_Edit
            // 
            this.mnu_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_EditPaste});
            this.mnu_Edit.Name = "mnu_Edit";
            this.mnu_Edit.Size = new System.Drawing.Size(39, 20);
            this.mnu_Edit.Text = "Edit";
            // 
            // mnu_EditPaste
            // 
            this.mnu_EditPaste.Name = "mnu_EditPaste";
            this.mnu_EditPaste.Size = new System.Drawing.Size(148, 22);
            this.mnu_EditPaste.Text = "Paste Material";
            this.mnu_EditPaste.Click += new System.EventHandler(this.Mnu_EditPaste_Click);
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
            // Frm_GeCoax
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(475, 501);
            this.Controls.Add(this.Frame1);
            this.Controls.Add(this.cmd_Cancel);
            this.Controls.Add(this.Frame_Geometry);
            this.Controls.Add(this.Frame_Composition);
            this.Controls.Add(this.cmd_Return);
            this.Controls.Add(this.MainMenu1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frm_GeCoax";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Frm_GeCoax";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Frm_GeCoax_FormClosing);
            this.Load += new System.EventHandler(this.Frm_GeCoax_Load);
            this.Frame1.ResumeLayout(false);
            this.Frame_Geometry.ResumeLayout(false);
            this.Frame_Geometry.PerformLayout();
            this.Frame_Composition.ResumeLayout(false);
            this.Frame_Composition.PerformLayout();
            this.MainMenu1.ResumeLayout(false);
            this.MainMenu1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		public GroupBox Frame1;
		public RadioButton Option1;
		public RadioButton Option2;
		public RadioButton Option3;
		public Button cmd_Cancel;
		public GroupBox Frame_Geometry;
		public TextBox txt_DeadLayerFace;
		public TextBox txt_EndCapSpacing;
		public TextBox txt_WindowThickness;
		public ComboBox cmbo_WindowMaterial;
		public TextBox txt_EndCapThickness;
		public ComboBox cmbo_EndCapMaterial;
		public ComboBox cmbo_DetectorType;
		public TextBox txt_DeadLayerThick;
		public TextBox txt_HoleOffset;
		public TextBox txt_HoleDiameter;
		public TextBox txt_Diameter;
		public TextBox txt_Length;
		public Label _Label1_27;
		public Label _Label1_26;
		public Label _Label1_12;
		public Label _Line1_7;
		public Label _Line1_6;
		public Label _Line1_3;
		public Label _Label1_25;
		public Label _Label1_24;
		public Label _Label1_23;
		public Label _Label1_22;
		public Label _Label1_21;
		public Label _Line1_2;
		public Label _Label1_20;
		public Label _Label1_19;
		public Label _Label1_18;
		public Label _Label1_17;
		public Label _Label1_16;
		public Label _Label1_15;
		public Label _Label1_14;
		public Label _Label1_13;
		public Label _Label1_3;
		public Label _Label1_2;
		public Label _Label1_0;
		public Label _Label1_1;
		public Label _Label1_4;
		public Label _Label1_5;
		public Label _Line1_0;
		public Label _Line1_1;
		public GroupBox Frame_Composition;
		public TextBox txt_A;
		public Button cmd_RegisterMaterial;
		public RadioButton btn_EndCapWindow;
		public RadioButton btn_EndCap;
		public TextBox txt_Density;
		public ListBox List1;
		public ComboBox lst_Element;
		public TextBox txt_N;
		public Button cmd_AddElement;
		public Button cmd_DeleteElement;
		public TextBox txt_Material;
		public Label _Label1_11;
		public Label _Line1_5;
		public Label _Line1_4;
		public Label _Label1_6;
		public Label _Label1_7;
		public Label _Label1_8;
		public Label _Label1_9;
		public Label _Label1_10;
		public Button cmd_Return;
		public MenuStrip MainMenu1;
		public ToolStripMenuItem mnu_File;
		public ToolStripMenuItem mnu_FileOpen;
		public ToolStripMenuItem mnu_FileSave;
		public ToolStripSeparator mnu_Bar1;
		public ToolStripMenuItem mnu_FileOpenMaterial;
		public ToolStripMenuItem mnu_FileSaveMaterial;
		public ToolStripSeparator mnu_Bar2;
		public ToolStripMenuItem mnu_Material_Library;
		public ToolStripSeparator mnu_Bar3;
		public ToolStripMenuItem mnu_FileReturn;
		public ToolStripMenuItem mnu_Edit;
		public ToolStripMenuItem mnu_EditPaste;
		public ToolStripMenuItem mnu_FWHM;
		public ToolStripMenuItem mnu_Description;
		private ToolTip toolTip1;
        public Label label_Bullitize;
        private ComboBox comboBulletize;
        private Timer timer;
		//End of the Windows Form Designer generated code
	}
}
