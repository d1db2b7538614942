namespace SuperSYNTH
{
    partial class Frm_SuperSynth
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mnu_File = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_FileOpenProject = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_FileSaveProject = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_FileSaveMCNP = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnu_FileExit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Setup = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_SetupDetector = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_SetupSource = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_SetupMaterials = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Spectrum = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_SpectrumOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_HelpAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_HelpAcknowledgements = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_File,
            this.mnu_Setup,
            this.mnu_Spectrum,
            this.mnu_Help});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(584, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // mnu_File
            // 
            this.mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_FileOpenProject,
            this.mnu_FileSaveProject,
            this.mnu_FileSaveMCNP,
            this.toolStripMenuItem1,
            this.mnu_FileExit});
            this.mnu_File.Name = "mnu_File";
            this.mnu_File.Size = new System.Drawing.Size(37, 20);
            this.mnu_File.Text = "File";
            // 
            // mnu_FileOpenProject
            // 
            this.mnu_FileOpenProject.Name = "mnu_FileOpenProject";
            this.mnu_FileOpenProject.Size = new System.Drawing.Size(180, 22);
            this.mnu_FileOpenProject.Text = "Open Project...";
            this.mnu_FileOpenProject.Click += new System.EventHandler(this.Mnu_FileOpenProject_Click);
            // 
            // mnu_FileSaveProject
            // 
            this.mnu_FileSaveProject.Name = "mnu_FileSaveProject";
            this.mnu_FileSaveProject.Size = new System.Drawing.Size(180, 22);
            this.mnu_FileSaveProject.Text = "Save Project...";
            this.mnu_FileSaveProject.Click += new System.EventHandler(this.Mnu_FileSaveProject_Click);
            // 
            // mnu_FileSaveMCNP
            // 
            this.mnu_FileSaveMCNP.Name = "mnu_FileSaveMCNP";
            this.mnu_FileSaveMCNP.Size = new System.Drawing.Size(180, 22);
            this.mnu_FileSaveMCNP.Text = "Save MCNP Input...";
            this.mnu_FileSaveMCNP.Click += new System.EventHandler(this.Mnu_FileSaveMCNP_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(177, 6);
            // 
            // mnu_FileExit
            // 
            this.mnu_FileExit.Name = "mnu_FileExit";
            this.mnu_FileExit.Size = new System.Drawing.Size(180, 22);
            this.mnu_FileExit.Text = "Exit";
            this.mnu_FileExit.Click += new System.EventHandler(this.Mnu_FileExit_Click);
            // 
            // mnu_Setup
            // 
            this.mnu_Setup.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_SetupDetector,
            this.mnu_SetupSource,
            this.mnu_SetupMaterials});
            this.mnu_Setup.Name = "mnu_Setup";
            this.mnu_Setup.Size = new System.Drawing.Size(49, 20);
            this.mnu_Setup.Text = "Setup";
            // 
            // mnu_SetupDetector
            // 
            this.mnu_SetupDetector.Name = "mnu_SetupDetector";
            this.mnu_SetupDetector.Size = new System.Drawing.Size(180, 22);
            this.mnu_SetupDetector.Text = "Detector...";
            this.mnu_SetupDetector.Click += new System.EventHandler(this.Mnu_SetupDetector_Click);
            // 
            // mnu_SetupSource
            // 
            this.mnu_SetupSource.Name = "mnu_SetupSource";
            this.mnu_SetupSource.Size = new System.Drawing.Size(180, 22);
            this.mnu_SetupSource.Text = "Source...";
            this.mnu_SetupSource.Click += new System.EventHandler(this.Mnu_SetupSource_Click);
            // 
            // mnu_SetupMaterials
            // 
            this.mnu_SetupMaterials.Name = "mnu_SetupMaterials";
            this.mnu_SetupMaterials.Size = new System.Drawing.Size(180, 22);
            this.mnu_SetupMaterials.Text = "Materials Library...";
            this.mnu_SetupMaterials.Click += new System.EventHandler(this.Mnu_SetupMaterials_Click);
            // 
            // mnu_Spectrum
            // 
            this.mnu_Spectrum.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_SpectrumOpen});
            this.mnu_Spectrum.Name = "mnu_Spectrum";
            this.mnu_Spectrum.Size = new System.Drawing.Size(64, 20);
            this.mnu_Spectrum.Text = "Spectrum";
            // 
            // mnu_SpectrumOpen
            // 
            this.mnu_SpectrumOpen.Name = "mnu_SpectrumOpen";
            this.mnu_SpectrumOpen.Size = new System.Drawing.Size(180, 22);
            this.mnu_SpectrumOpen.Text = "Open...";
            this.mnu_SpectrumOpen.Click += new System.EventHandler(this.Mnu_SpectrumOpen_Click);
            // 
            // mnu_Help
            // 
            this.mnu_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_HelpAbout,
            this.mnu_HelpAcknowledgements});
            this.mnu_Help.Name = "mnu_Help";
            this.mnu_Help.Size = new System.Drawing.Size(44, 20);
            this.mnu_Help.Text = "Help";
            // 
            // mnu_HelpAbout
            // 
            this.mnu_HelpAbout.Name = "mnu_HelpAbout";
            this.mnu_HelpAbout.Size = new System.Drawing.Size(180, 22);
            this.mnu_HelpAbout.Text = "About";
            this.mnu_HelpAbout.Click += new System.EventHandler(this.Mnu_HelpAbout_Click);
            // 
            // mnu_HelpAcknowledgements
            // 
            this.mnu_HelpAcknowledgements.Name = "mnu_HelpAcknowledgements";
            this.mnu_HelpAcknowledgements.Size = new System.Drawing.Size(180, 22);
            this.mnu_HelpAcknowledgements.Text = "Acknowledgements";
            this.mnu_HelpAcknowledgements.Click += new System.EventHandler(this.Mnu_HelpAcknowledgements_Click);
            // 
            // Frm_SuperSynth
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 261);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Frm_SuperSynth";
            this.Text = "SuperSYNTH";
            this.Load += new System.EventHandler(this.Frm_SuperSynth_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mnu_File;
        private System.Windows.Forms.ToolStripMenuItem mnu_FileOpenProject;
        private System.Windows.Forms.ToolStripMenuItem mnu_FileSaveProject;
        private System.Windows.Forms.ToolStripMenuItem mnu_FileSaveMCNP;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem mnu_FileExit;
        private System.Windows.Forms.ToolStripMenuItem mnu_Setup;
        private System.Windows.Forms.ToolStripMenuItem mnu_SetupDetector;
        private System.Windows.Forms.ToolStripMenuItem mnu_SetupSource;
        private System.Windows.Forms.ToolStripMenuItem mnu_SetupMaterials;
        private System.Windows.Forms.ToolStripMenuItem mnu_Spectrum;
        private System.Windows.Forms.ToolStripMenuItem mnu_SpectrumOpen;
        private System.Windows.Forms.ToolStripMenuItem mnu_Help;
        private System.Windows.Forms.ToolStripMenuItem mnu_HelpAbout;
        private System.Windows.Forms.ToolStripMenuItem mnu_HelpAcknowledgements;
    }
}
