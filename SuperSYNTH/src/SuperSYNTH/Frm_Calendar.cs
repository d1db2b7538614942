/*
 * Dialog that shows the whole number of days between a time-zero date and a count date. It
 * recalculates whenever either picker changes and hands the result to its caller through Tag when
 * it closes.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace SuperSYNTH
{
    public class Frm_Calendar : Form
    {
        #region Class Members

        private Container components = null;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private DateTimePicker calendar_Tzero;
        private DateTimePicker calendar_Tcount;
        private Label lbl_DecayTime;

        #endregion Class Members

        #region Constructor, Destructor

        public Frm_Calendar()
        {
            InitializeComponent();
        }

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

        #endregion Constructor, Destructor

        #region DESIGNER Generated Code

        private void InitializeComponent()
        {
            this.calendar_Tzero = new System.Windows.Forms.DateTimePicker();
            this.calendar_Tcount = new System.Windows.Forms.DateTimePicker();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lbl_DecayTime = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            //
            // calendar_Tzero
            //
            this.calendar_Tzero.Location = new System.Drawing.Point(16, 24);
            this.calendar_Tzero.Name = "calendar_Tzero";
            this.calendar_Tzero.Size = new System.Drawing.Size(200, 20);
            this.calendar_Tzero.TabIndex = 0;
            this.calendar_Tzero.ValueChanged += new System.EventHandler(this.DateTimePicker_ValueChanged);
            //
            // calendar_Tcount
            //
            this.calendar_Tcount.Location = new System.Drawing.Point(24, 24);
            this.calendar_Tcount.Name = "calendar_Tcount";
            this.calendar_Tcount.Size = new System.Drawing.Size(200, 20);
            this.calendar_Tcount.TabIndex = 1;
            this.calendar_Tcount.ValueChanged += new System.EventHandler(this.DateTimePicker_ValueChanged);
            //
            // groupBox1
            //
            this.groupBox1.Controls.Add(this.calendar_Tzero);
            this.groupBox1.Location = new System.Drawing.Point(8, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(232, 64);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Time Zero";
            //
            // groupBox2
            //
            this.groupBox2.Controls.Add(this.calendar_Tcount);
            this.groupBox2.Location = new System.Drawing.Point(8, 88);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(232, 64);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Count Date";
            //
            // lbl_DecayTime
            //
            this.lbl_DecayTime.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lbl_DecayTime.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbl_DecayTime.Location = new System.Drawing.Point(64, 24);
            this.lbl_DecayTime.Name = "lbl_DecayTime";
            this.lbl_DecayTime.Size = new System.Drawing.Size(88, 24);
            this.lbl_DecayTime.TabIndex = 4;
            this.lbl_DecayTime.Text = "0";
            //
            // groupBox3
            //
            this.groupBox3.Controls.Add(this.lbl_DecayTime);
            this.groupBox3.Location = new System.Drawing.Point(8, 168);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(232, 64);
            this.groupBox3.TabIndex = 5;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Decay Time (days)";
            //
            // Frm_Calendar
            //
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(248, 246);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frm_Calendar";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Decay Time Calculator";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Frm_Calender_Closing);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion DESIGNER Generated Code

        #region Class Methods

        /// <summary>
        /// Both pickers share this handler. TimeSpan.Days truncates toward zero, so 10 days 20
        /// hours shows 10, and a count date before time zero gives a negative value.
        /// </summary>
        private void DateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            DateTime Tzero = calendar_Tzero.Value;
            DateTime Tcount = calendar_Tcount.Value;
            TimeSpan dtDecayTime = Tcount - Tzero;

            lbl_DecayTime.Text = dtDecayTime.Days.ToString();
        }

        /// <summary>
        /// The caller reads Tag as text after closing; if no date was changed, it holds the initial
        /// "0".
        /// </summary>
        private void Frm_Calender_Closing(object sender, CancelEventArgs e)
        {
            Tag = lbl_DecayTime.Text;
        }

        #endregion Class Methods
    }
}
