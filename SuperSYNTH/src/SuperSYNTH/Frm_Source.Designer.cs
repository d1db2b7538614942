using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace SuperSYNTH
{
	partial class Frm_Source : System.Windows.Forms.Form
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
		private System.ComponentModel.IContainer components = null;

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough()]private void InitializeComponent()
		{
            this.Frame_Library = new System.Windows.Forms.GroupBox();
            this.txt_Library = new System.Windows.Forms.TextBox();
            this.Frame_Terms = new System.Windows.Forms.GroupBox();
            this.lvw_Terms = new System.Windows.Forms.ListView();
            this.col_Activity = new System.Windows.Forms.ColumnHeader();
            this.col_iZA = new System.Windows.Forms.ColumnHeader();
            this.col_Flag = new System.Windows.Forms.ColumnHeader();
            this.col_Time = new System.Windows.Forms.ColumnHeader();
            this.col_Name = new System.Windows.Forms.ColumnHeader();
            this.col_Z = new System.Windows.Forms.ColumnHeader();
            this._Label1_0 = new System.Windows.Forms.Label();
            this.txt_Nuclide = new System.Windows.Forms.TextBox();
            this._Label1_1 = new System.Windows.Forms.Label();
            this.txt_Activity = new System.Windows.Forms.TextBox();
            this.cmd_AddTerm = new System.Windows.Forms.Button();
            this.cmd_DeleteTerm = new System.Windows.Forms.Button();
            this.cmd_Decay = new System.Windows.Forms.Button();
            this.Frame_Options = new System.Windows.Forms.GroupBox();
            this.chk_IncludeGammas = new System.Windows.Forms.CheckBox();
            this.chk_IncludeBetas = new System.Windows.Forms.CheckBox();
            this.chk_BatemanEquations = new System.Windows.Forms.CheckBox();
            this.chk_ViewDiagnostics = new System.Windows.Forms.CheckBox();
            this.txt_Diagnostics = new System.Windows.Forms.TextBox();
            this.cmd_OK = new System.Windows.Forms.Button();
            this.cmd_Cancel = new System.Windows.Forms.Button();
            this.Frame_Library.SuspendLayout();
            this.Frame_Terms.SuspendLayout();
            this.Frame_Options.SuspendLayout();
            this.SuspendLayout();
            // 
            // Frame_Library
            // 
            this.Frame_Library.Controls.Add(this.txt_Library);
            this.Frame_Library.Location = new System.Drawing.Point(8, 8);
            this.Frame_Library.Name = "Frame_Library";
            this.Frame_Library.Size = new System.Drawing.Size(544, 48);
            this.Frame_Library.TabIndex = 0;
            this.Frame_Library.TabStop = false;
            this.Frame_Library.Text = "Nuclide Library";
            // 
            // txt_Library
            // 
            this.txt_Library.Location = new System.Drawing.Point(8, 18);
            this.txt_Library.Name = "txt_Library";
            this.txt_Library.ReadOnly = true;
            this.txt_Library.Size = new System.Drawing.Size(528, 20);
            this.txt_Library.TabIndex = 0;
            this.txt_Library.TabStop = false;
            // 
            // Frame_Terms
            // 
            this.Frame_Terms.Controls.Add(this.lvw_Terms);
            this.Frame_Terms.Controls.Add(this._Label1_0);
            this.Frame_Terms.Controls.Add(this.txt_Nuclide);
            this.Frame_Terms.Controls.Add(this._Label1_1);
            this.Frame_Terms.Controls.Add(this.txt_Activity);
            this.Frame_Terms.Controls.Add(this.cmd_AddTerm);
            this.Frame_Terms.Controls.Add(this.cmd_DeleteTerm);
            this.Frame_Terms.Controls.Add(this.cmd_Decay);
            this.Frame_Terms.Location = new System.Drawing.Point(8, 62);
            this.Frame_Terms.Name = "Frame_Terms";
            this.Frame_Terms.Size = new System.Drawing.Size(544, 208);
            this.Frame_Terms.TabIndex = 1;
            this.Frame_Terms.TabStop = false;
            this.Frame_Terms.Text = "Source Terms";
            // 
            // lvw_Terms
            // 
            this.lvw_Terms.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.col_Activity,
            this.col_iZA,
            this.col_Flag,
            this.col_Time,
            this.col_Name,
            this.col_Z});
            this.lvw_Terms.FullRowSelect = true;
            this.lvw_Terms.HideSelection = false;
            this.lvw_Terms.Location = new System.Drawing.Point(8, 18);
            this.lvw_Terms.Name = "lvw_Terms";
            this.lvw_Terms.Size = new System.Drawing.Size(528, 150);
            this.lvw_Terms.TabIndex = 0;
            this.lvw_Terms.UseCompatibleStateImageBehavior = false;
            this.lvw_Terms.View = System.Windows.Forms.View.Details;
            // 
            // col_Activity
            // 
            this.col_Activity.Text = "Activity";
            this.col_Activity.Width = 90;
            // 
            // col_iZA
            // 
            this.col_iZA.Text = "iZA";
            this.col_iZA.Width = 60;
            // 
            // col_Flag
            // 
            this.col_Flag.Text = "Flag";
            this.col_Flag.Width = 50;
            // 
            // col_Time
            // 
            this.col_Time.Text = "Time";
            this.col_Time.Width = 50;
            // 
            // col_Name
            // 
            this.col_Name.Text = "Nuclide";
            this.col_Name.Width = 180;
            // 
            // col_Z
            // 
            this.col_Z.Text = "Z";
            this.col_Z.Width = 50;
            // 
            // _Label1_0
            // 
            this._Label1_0.Location = new System.Drawing.Point(8, 180);
            this._Label1_0.Name = "_Label1_0";
            this._Label1_0.Size = new System.Drawing.Size(48, 16);
            this._Label1_0.TabIndex = 1;
            this._Label1_0.Text = "Nuclide";
            // 
            // txt_Nuclide
            // 
            this.txt_Nuclide.Location = new System.Drawing.Point(58, 177);
            this.txt_Nuclide.Name = "txt_Nuclide";
            this.txt_Nuclide.Size = new System.Drawing.Size(72, 20);
            this.txt_Nuclide.TabIndex = 2;
            // 
            // _Label1_1
            // 
            this._Label1_1.Location = new System.Drawing.Point(140, 180);
            this._Label1_1.Name = "_Label1_1";
            this._Label1_1.Size = new System.Drawing.Size(48, 16);
            this._Label1_1.TabIndex = 3;
            this._Label1_1.Text = "Activity";
            // 
            // txt_Activity
            // 
            this.txt_Activity.Location = new System.Drawing.Point(190, 177);
            this.txt_Activity.Name = "txt_Activity";
            this.txt_Activity.Size = new System.Drawing.Size(88, 20);
            this.txt_Activity.TabIndex = 4;
            this.txt_Activity.Text = "3.700E+05";
            // 
            // cmd_AddTerm
            // 
            this.cmd_AddTerm.Location = new System.Drawing.Point(300, 174);
            this.cmd_AddTerm.Name = "cmd_AddTerm";
            this.cmd_AddTerm.Size = new System.Drawing.Size(72, 26);
            this.cmd_AddTerm.TabIndex = 5;
            this.cmd_AddTerm.Text = "Add";
            this.cmd_AddTerm.Click += new System.EventHandler(this.Cmd_AddTerm_Click);
            // 
            // cmd_DeleteTerm
            // 
            this.cmd_DeleteTerm.Location = new System.Drawing.Point(380, 174);
            this.cmd_DeleteTerm.Name = "cmd_DeleteTerm";
            this.cmd_DeleteTerm.Size = new System.Drawing.Size(72, 26);
            this.cmd_DeleteTerm.TabIndex = 6;
            this.cmd_DeleteTerm.Text = "Delete";
            this.cmd_DeleteTerm.Click += new System.EventHandler(this.Cmd_DeleteTerm_Click);
            // 
            // cmd_Decay
            // 
            this.cmd_Decay.Location = new System.Drawing.Point(460, 174);
            this.cmd_Decay.Name = "cmd_Decay";
            this.cmd_Decay.Size = new System.Drawing.Size(76, 26);
            this.cmd_Decay.TabIndex = 7;
            this.cmd_Decay.Text = "Decay...";
            this.cmd_Decay.Click += new System.EventHandler(this.Cmd_Decay_Click);
            // 
            // Frame_Options
            // 
            this.Frame_Options.Controls.Add(this.chk_IncludeGammas);
            this.Frame_Options.Controls.Add(this.chk_IncludeBetas);
            this.Frame_Options.Controls.Add(this.chk_BatemanEquations);
            this.Frame_Options.Controls.Add(this.chk_ViewDiagnostics);
            this.Frame_Options.Location = new System.Drawing.Point(8, 276);
            this.Frame_Options.Name = "Frame_Options";
            this.Frame_Options.Size = new System.Drawing.Size(544, 48);
            this.Frame_Options.TabIndex = 2;
            this.Frame_Options.TabStop = false;
            this.Frame_Options.Text = "Options";
            // 
            // chk_IncludeGammas
            // 
            this.chk_IncludeGammas.Location = new System.Drawing.Point(8, 20);
            this.chk_IncludeGammas.Name = "chk_IncludeGammas";
            this.chk_IncludeGammas.Size = new System.Drawing.Size(128, 20);
            this.chk_IncludeGammas.TabIndex = 0;
            this.chk_IncludeGammas.Text = "Include Gammas";
            // 
            // chk_IncludeBetas
            // 
            this.chk_IncludeBetas.Location = new System.Drawing.Point(140, 20);
            this.chk_IncludeBetas.Name = "chk_IncludeBetas";
            this.chk_IncludeBetas.Size = new System.Drawing.Size(128, 20);
            this.chk_IncludeBetas.TabIndex = 1;
            this.chk_IncludeBetas.Text = "Include Betas";
            // 
            // chk_BatemanEquations
            // 
            this.chk_BatemanEquations.Location = new System.Drawing.Point(272, 20);
            this.chk_BatemanEquations.Name = "chk_BatemanEquations";
            this.chk_BatemanEquations.Size = new System.Drawing.Size(132, 20);
            this.chk_BatemanEquations.TabIndex = 2;
            this.chk_BatemanEquations.Text = "Bateman Equations";
            // 
            // chk_ViewDiagnostics
            // 
            this.chk_ViewDiagnostics.Location = new System.Drawing.Point(408, 20);
            this.chk_ViewDiagnostics.Name = "chk_ViewDiagnostics";
            this.chk_ViewDiagnostics.Size = new System.Drawing.Size(128, 20);
            this.chk_ViewDiagnostics.TabIndex = 3;
            this.chk_ViewDiagnostics.Text = "View Diagnostics";
            // 
            // txt_Diagnostics
            // 
            this.txt_Diagnostics.Font = new System.Drawing.Font("Courier New", 8.25F);
            this.txt_Diagnostics.Location = new System.Drawing.Point(8, 332);
            this.txt_Diagnostics.Multiline = true;
            this.txt_Diagnostics.Name = "txt_Diagnostics";
            this.txt_Diagnostics.ReadOnly = true;
            this.txt_Diagnostics.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txt_Diagnostics.Size = new System.Drawing.Size(544, 136);
            this.txt_Diagnostics.TabIndex = 3;
            this.txt_Diagnostics.WordWrap = false;
            // 
            // cmd_OK
            // 
            this.cmd_OK.Location = new System.Drawing.Point(396, 476);
            this.cmd_OK.Name = "cmd_OK";
            this.cmd_OK.Size = new System.Drawing.Size(75, 26);
            this.cmd_OK.TabIndex = 4;
            this.cmd_OK.Text = "OK";
            this.cmd_OK.Click += new System.EventHandler(this.Cmd_OK_Click);
            // 
            // cmd_Cancel
            // 
            this.cmd_Cancel.Location = new System.Drawing.Point(477, 476);
            this.cmd_Cancel.Name = "cmd_Cancel";
            this.cmd_Cancel.Size = new System.Drawing.Size(75, 26);
            this.cmd_Cancel.TabIndex = 5;
            this.cmd_Cancel.Text = "Cancel";
            this.cmd_Cancel.Click += new System.EventHandler(this.Cmd_Cancel_Click);
            // 
            // Frm_Source
            // 
            this.AcceptButton = this.cmd_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmd_Cancel;
            this.ClientSize = new System.Drawing.Size(560, 510);
            this.Controls.Add(this.Frame_Library);
            this.Controls.Add(this.Frame_Terms);
            this.Controls.Add(this.Frame_Options);
            this.Controls.Add(this.txt_Diagnostics);
            this.Controls.Add(this.cmd_OK);
            this.Controls.Add(this.cmd_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frm_Source";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Source";
            this.Load += new System.EventHandler(this.Frm_Source_Load);
            this.Frame_Library.ResumeLayout(false);
            this.Frame_Library.PerformLayout();
            this.Frame_Terms.ResumeLayout(false);
            this.Frame_Terms.PerformLayout();
            this.Frame_Options.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		public GroupBox Frame_Library;
		public TextBox txt_Library;
		public GroupBox Frame_Terms;
		public ListView lvw_Terms;
		public ColumnHeader col_Activity;
		public ColumnHeader col_iZA;
		public ColumnHeader col_Flag;
		public ColumnHeader col_Time;
		public ColumnHeader col_Name;
		public ColumnHeader col_Z;
		public Label _Label1_0;
		public TextBox txt_Nuclide;
		public Label _Label1_1;
		public TextBox txt_Activity;
		public Button cmd_AddTerm;
		public Button cmd_DeleteTerm;
		public Button cmd_Decay;
		public GroupBox Frame_Options;
		public CheckBox chk_IncludeGammas;
		public CheckBox chk_IncludeBetas;
		public CheckBox chk_BatemanEquations;
		public CheckBox chk_ViewDiagnostics;
		public TextBox txt_Diagnostics;
		public Button cmd_OK;
		public Button cmd_Cancel;
		//End of the Windows Form Designer generated code
	}
}
