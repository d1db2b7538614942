/*
 * Dialog that picks a normalization factor and sign and keeps them in static fields, so other code
 * can read their product through Factor after the form closes. The radio buttons set the factor:
 * 1, count time divided by live time, or a number typed into the text box. The Add and Subtract
 * check boxes set the sign to +1 or -1 and uncheck each other. Each new instance resets both to 1.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

using SegreChart;

namespace SuperSYNTH
{
    /// <summary>
    /// Form for normalization options.
    /// </summary>
    public class Frm_Normalize : Form
    {
        private RadioButton rbtn_AsIs;
        private RadioButton rbtn_LiveTime;
        private RadioButton rbtn_UserDefined;
        private TextBox textBox1;
        private CheckBox chkbx_Add;
        private CheckBox chkbx_Subtract;
        private GroupBox groupBox2;
        private Button cmd_Return;

        /// <summary>
        /// Static, so the last choice made in any instance is what Factor returns.
        /// </summary>
        private static float m_Sign;
        private static float m_Factor;

        public static float Factor
        {
            // For example, a factor of 2.5 with Subtract checked gives -2.5.
            get { return m_Factor * m_Sign; }
        }

        /// <summary>Plain vanilla</summary>
        public Frm_Normalize()
        {
            InitializeComponent();
            m_Sign = 1f;
            m_Factor = 1f;
        }
        /// <summary>Normalization sign = +1.</summary>
        private void Chkbx_Add_Click(System.Object sender, System.EventArgs e)
        {
            m_Sign = 1f;
            chkbx_Subtract.Checked = false;
        }
        /// <summary>Normalization sign = -1.</summary>
        private void Chkbx_Subtract_Click(System.Object sender, System.EventArgs e)
        {
            m_Sign = -1f;
            chkbx_Add.Checked = false;
        }
        /// <summary>Normalization factor = 1</summary>
        private void Rbtn_AsIs_Click(System.Object sender, System.EventArgs e)
        {
            m_Factor = 1f;
            textBox1.Enabled = false;
        }
        /// <summary>Normalize by recorded live time.</summary>
        private void Rbtn_LiveTime_Click(System.Object sender, System.EventArgs e)
        {
            float CountTime = Frm_CountParam.Count_Time;
            // The caller must put a boxed float in Tag before this runs, or the unboxing cast
            // throws. A zero live time gives infinity rather than an exception, because this is
            // float division.
            float LiveTime = (float)this.Tag;

            // For example, a count time of 600 and a live time of 480 give 1.25.
            m_Factor = CountTime / LiveTime;
            textBox1.Enabled = false;
        }
        /// <summary>Use a user defined normalization factor.</summary>
        private void Rbtn_UserDefined_Click(System.Object sender, System.EventArgs e)
        {
            textBox1.Enabled = true;
            // Reapplies text typed earlier, so returning to this option restores that value. With
            // empty text, the factor from the previous option stays.
            if (textBox1.Text.Length > 0)
                TextBox1_TextChanged(sender, e);
        }
        /// <summary>Close this form.</summary>
        private void Cmd_Return_Click(System.Object sender, System.EventArgs e)
        {
            this.Close();
        }
        /// <summary>Read normalization factor. Trap errors, if any.</summary>
        private void TextBox1_TextChanged(System.Object sender, System.EventArgs e)
        {
            try
            {
                // If this throws, the assignment is skipped and m_Factor keeps its earlier value.
                m_Factor = Convert.ToSingle(SegreChart.Utils.Val(textBox1.Text));
            }
            catch (Exception Problem)
            {
                // A lone "." is usually the first keystroke of a number, so it raises no warning.
                if (textBox1.Text != ".")  // avoid unnecessary macth
                    MessageBox.Show(Problem.Message, "Normalization Factor -W-");
            }
        }
        /// <summary>Vet keyboard input.</summary>
        private void TextBox1_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            string sdel = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
            // Setting Handled drops any key outside the digits, signs, exponent letters and the
            // current culture's decimal separator.
            if (!this.VetKeyStroke("0123456789+-eE" + sdel, e.KeyChar))
                e.Handled = true;
        }
        /// <summary>Self explanatory.</summary>
        private bool VetKeyStroke(string VetString, char keyAscii)
        {
            // Control characters such as Backspace always pass, so editing still works.
            if (keyAscii < 32)
                return true;
            else if (VetString.IndexOf(keyAscii.ToString()) >= 0)
                return true;
            else
                return false;
        }
        #region "  Form designer  "
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.rbtn_AsIs = new System.Windows.Forms.RadioButton();
            this.rbtn_LiveTime = new System.Windows.Forms.RadioButton();
            this.rbtn_UserDefined = new System.Windows.Forms.RadioButton();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.chkbx_Add = new System.Windows.Forms.CheckBox();
            this.chkbx_Subtract = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cmd_Return = new System.Windows.Forms.Button();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // rbtn_AsIs
            // 
            this.rbtn_AsIs.AutoSize = true;
            this.rbtn_AsIs.Checked = true;
            this.rbtn_AsIs.Location = new System.Drawing.Point(12, 26);
            this.rbtn_AsIs.Name = "rbtn_AsIs";
            this.rbtn_AsIs.Size = new System.Drawing.Size(68, 17);
            this.rbtn_AsIs.TabIndex = 0;
            this.rbtn_AsIs.TabStop = true;
            this.rbtn_AsIs.Text = "Use as is";
            this.rbtn_AsIs.UseVisualStyleBackColor = true;
            this.rbtn_AsIs.Click += new System.EventHandler(this.Rbtn_AsIs_Click);
            // 
            // rbtn_LiveTime
            // 
            this.rbtn_LiveTime.AutoSize = true;
            this.rbtn_LiveTime.Location = new System.Drawing.Point(12, 60);
            this.rbtn_LiveTime.Name = "rbtn_LiveTime";
            this.rbtn_LiveTime.Size = new System.Drawing.Size(105, 17);
            this.rbtn_LiveTime.TabIndex = 1;
            this.rbtn_LiveTime.Text = "Ratio by live time";
            this.rbtn_LiveTime.UseVisualStyleBackColor = true;
            this.rbtn_LiveTime.Click += new System.EventHandler(this.Rbtn_LiveTime_Click);
            // 
            // rbtn_UserDefined
            // 
            this.rbtn_UserDefined.AutoSize = true;
            this.rbtn_UserDefined.Location = new System.Drawing.Point(12, 92);
            this.rbtn_UserDefined.Name = "rbtn_UserDefined";
            this.rbtn_UserDefined.Size = new System.Drawing.Size(85, 17);
            this.rbtn_UserDefined.TabIndex = 2;
            this.rbtn_UserDefined.Text = "User defined";
            this.rbtn_UserDefined.UseVisualStyleBackColor = true;
            this.rbtn_UserDefined.Click += new System.EventHandler(this.Rbtn_UserDefined_Click);
            // 
            // textBox1
            // 
            this.textBox1.Enabled = false;
            this.textBox1.Location = new System.Drawing.Point(29, 115);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(108, 20);
            this.textBox1.TabIndex = 4;
            this.textBox1.TextChanged += new System.EventHandler(this.TextBox1_TextChanged);
            this.textBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox1_KeyPress);
            // 
            // chkbx_Add
            // 
            this.chkbx_Add.AutoSize = true;
            this.chkbx_Add.Checked = true;
            this.chkbx_Add.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkbx_Add.Location = new System.Drawing.Point(6, 27);
            this.chkbx_Add.Name = "chkbx_Add";
            this.chkbx_Add.Size = new System.Drawing.Size(45, 17);
            this.chkbx_Add.TabIndex = 6;
            this.chkbx_Add.Text = "Add";
            this.chkbx_Add.UseVisualStyleBackColor = true;
            this.chkbx_Add.Click += new System.EventHandler(this.Chkbx_Add_Click);
            // 
            // chkbx_Subtract
            // 
            this.chkbx_Subtract.AutoSize = true;
            this.chkbx_Subtract.Location = new System.Drawing.Point(6, 59);
            this.chkbx_Subtract.Name = "chkbx_Subtract";
            this.chkbx_Subtract.Size = new System.Drawing.Size(66, 17);
            this.chkbx_Subtract.TabIndex = 7;
            this.chkbx_Subtract.Text = "Subtract";
            this.chkbx_Subtract.UseVisualStyleBackColor = true;
            this.chkbx_Subtract.Click += new System.EventHandler(this.Chkbx_Subtract_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.chkbx_Subtract);
            this.groupBox2.Controls.Add(this.chkbx_Add);
            this.groupBox2.Location = new System.Drawing.Point(135, 13);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(76, 86);
            this.groupBox2.TabIndex = 8;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Data Mode";
            // 
            // cmd_Return
            // 
            this.cmd_Return.Location = new System.Drawing.Point(155, 111);
            this.cmd_Return.Name = "cmd_Return";
            this.cmd_Return.Size = new System.Drawing.Size(55, 26);
            this.cmd_Return.TabIndex = 9;
            this.cmd_Return.Text = "Return";
            this.cmd_Return.UseVisualStyleBackColor = true;
            this.cmd_Return.Click += new System.EventHandler(this.Cmd_Return_Click);
            // 
            // Frm_Normalize
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(223, 148);
            this.Controls.Add(this.cmd_Return);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.rbtn_UserDefined);
            this.Controls.Add(this.rbtn_LiveTime);
            this.Controls.Add(this.rbtn_AsIs);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frm_Normalize";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Normalization Factor";
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion "  Form designer  "
    }
}
