namespace SuperSYNTH
{
    partial class InputBox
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
            this.lbl_Prompt = new System.Windows.Forms.Label();
            this.txt_Input = new System.Windows.Forms.TextBox();
            this.cmd_OK = new System.Windows.Forms.Button();
            this.cmd_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbl_Prompt
            // 
            this.lbl_Prompt.Location = new System.Drawing.Point(12, 9);
            this.lbl_Prompt.Name = "lbl_Prompt";
            this.lbl_Prompt.Size = new System.Drawing.Size(360, 20);
            this.lbl_Prompt.TabIndex = 0;
            // 
            // txt_Input
            // 
            this.txt_Input.Location = new System.Drawing.Point(12, 32);
            this.txt_Input.Name = "txt_Input";
            this.txt_Input.Size = new System.Drawing.Size(360, 20);
            this.txt_Input.TabIndex = 1;
            // 
            // cmd_OK
            // 
            this.cmd_OK.Location = new System.Drawing.Point(216, 64);
            this.cmd_OK.Name = "cmd_OK";
            this.cmd_OK.Size = new System.Drawing.Size(75, 25);
            this.cmd_OK.TabIndex = 2;
            this.cmd_OK.Text = "OK";
            this.cmd_OK.Click += new System.EventHandler(this.Cmd_OK_Click);
            // 
            // cmd_Cancel
            // 
            this.cmd_Cancel.Location = new System.Drawing.Point(297, 64);
            this.cmd_Cancel.Name = "cmd_Cancel";
            this.cmd_Cancel.Size = new System.Drawing.Size(75, 25);
            this.cmd_Cancel.TabIndex = 3;
            this.cmd_Cancel.Text = "Cancel";
            this.cmd_Cancel.Click += new System.EventHandler(this.Cmd_Cancel_Click);
            // 
            // InputBox
            // 
            this.AcceptButton = this.cmd_OK;
            this.CancelButton = this.cmd_Cancel;
            this.ClientSize = new System.Drawing.Size(384, 101);
            this.Controls.Add(this.lbl_Prompt);
            this.Controls.Add(this.txt_Input);
            this.Controls.Add(this.cmd_OK);
            this.Controls.Add(this.cmd_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InputBox";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public System.Windows.Forms.Label lbl_Prompt;
        public System.Windows.Forms.TextBox txt_Input;
        public System.Windows.Forms.Button cmd_OK;
        public System.Windows.Forms.Button cmd_Cancel;
    }
}
