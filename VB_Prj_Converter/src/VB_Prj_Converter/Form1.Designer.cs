namespace VB_Prj_Converter
{
    partial class Form1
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
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_FileOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_FileSave = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnu_FileExit = new System.Windows.Forms.ToolStripMenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.inputFile = new System.Windows.Forms.TextBox();
            this.outputFile = new System.Windows.Forms.TextBox();
            this.buttonExit = new System.Windows.Forms.Button();
            this.inputStatus = new System.Windows.Forms.Label();
            this.outputStatus = new System.Windows.Forms.Label();
            this.badInputStatus = new System.Windows.Forms.Label();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(553, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_FileOpen,
            this.mnu_FileSave,
            this.toolStripMenuItem1,
            this.mnu_FileExit});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // mnu_FileOpen
            // 
            this.mnu_FileOpen.Name = "mnu_FileOpen";
            this.mnu_FileOpen.Size = new System.Drawing.Size(103, 22);
            this.mnu_FileOpen.Text = "Open";
            this.mnu_FileOpen.Click += new System.EventHandler(this.Mnu_FileOpen_Click);
            // 
            // mnu_FileSave
            // 
            this.mnu_FileSave.Name = "mnu_FileSave";
            this.mnu_FileSave.Size = new System.Drawing.Size(103, 22);
            this.mnu_FileSave.Text = "Save";
            this.mnu_FileSave.Visible = false;
            this.mnu_FileSave.Click += new System.EventHandler(this.Mnu_FileSave_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(100, 6);
            // 
            // mnu_FileExit
            // 
            this.mnu_FileExit.Name = "mnu_FileExit";
            this.mnu_FileExit.Size = new System.Drawing.Size(103, 22);
            this.mnu_FileExit.Text = "Exit";
            this.mnu_FileExit.Click += new System.EventHandler(this.Mnu_FileExit_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(34, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(39, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "Input:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(24, 93);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(49, 16);
            this.label2.TabIndex = 2;
            this.label2.Text = "Output:";
            // 
            // inputFile
            // 
            this.inputFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.inputFile.Location = new System.Drawing.Point(79, 27);
            this.inputFile.Name = "inputFile";
            this.inputFile.Size = new System.Drawing.Size(462, 22);
            this.inputFile.TabIndex = 3;
            // 
            // outputFile
            // 
            this.outputFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.outputFile.Location = new System.Drawing.Point(79, 90);
            this.outputFile.Name = "outputFile";
            this.outputFile.Size = new System.Drawing.Size(462, 22);
            this.outputFile.TabIndex = 4;
            // 
            // buttonExit
            // 
            this.buttonExit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonExit.Location = new System.Drawing.Point(466, 135);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Size = new System.Drawing.Size(75, 28);
            this.buttonExit.TabIndex = 6;
            this.buttonExit.Text = "Exit";
            this.buttonExit.UseVisualStyleBackColor = true;
            this.buttonExit.Click += new System.EventHandler(this.Button_Exit_Click);
            // 
            // inputStatus
            // 
            this.inputStatus.AutoSize = true;
            this.inputStatus.BackColor = System.Drawing.Color.PaleGreen;
            this.inputStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.inputStatus.Location = new System.Drawing.Point(76, 52);
            this.inputStatus.Name = "inputStatus";
            this.inputStatus.Size = new System.Drawing.Size(255, 16);
            this.inputStatus.TabIndex = 0;
            this.inputStatus.Text = "VB Project Data Acquired and Processed";
            this.inputStatus.Visible = false;
            // 
            // outputStatus
            // 
            this.outputStatus.AutoSize = true;
            this.outputStatus.BackColor = System.Drawing.Color.PaleGreen;
            this.outputStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.outputStatus.Location = new System.Drawing.Point(76, 115);
            this.outputStatus.Name = "outputStatus";
            this.outputStatus.Size = new System.Drawing.Size(190, 16);
            this.outputStatus.TabIndex = 7;
            this.outputStatus.Text = "Converted Project Data Saved";
            this.outputStatus.Visible = false;
            // 
            // badInputStatus
            // 
            this.badInputStatus.AutoSize = true;
            this.badInputStatus.BackColor = System.Drawing.Color.Salmon;
            this.badInputStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.badInputStatus.Location = new System.Drawing.Point(76, 52);
            this.badInputStatus.Name = "badInputStatus";
            this.badInputStatus.Size = new System.Drawing.Size(226, 16);
            this.badInputStatus.TabIndex = 8;
            this.badInputStatus.Text = "Error Reading and Parsing Input File!";
            this.badInputStatus.Visible = false;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(553, 175);
            this.Controls.Add(this.badInputStatus);
            this.Controls.Add(this.outputStatus);
            this.Controls.Add(this.inputStatus);
            this.Controls.Add(this.buttonExit);
            this.Controls.Add(this.outputFile);
            this.Controls.Add(this.inputFile);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form1";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mnu_FileOpen;
        private System.Windows.Forms.ToolStripMenuItem mnu_FileSave;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem mnu_FileExit;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox inputFile;
        private System.Windows.Forms.TextBox outputFile;
        private System.Windows.Forms.Button buttonExit;
        private System.Windows.Forms.Label inputStatus;
        private System.Windows.Forms.Label outputStatus;
        private System.Windows.Forms.Label badInputStatus;
    }
}
