using System;
using System.Windows.Forms;

namespace SuperSYNTH
{
    /// <summary>
    /// Asks for one line of text; the outcome goes to InputBoxResult.
    /// </summary>
    public partial class InputBox : Form
    {
        public InputBox(string prompt, string title, string defaultText)
        {
            InitializeComponent();

            lbl_Prompt.Text = prompt;
            Text = title;
            txt_Input.Text = defaultText;
            // Closing the window any other way than OK counts as Cancel.
            InputBoxResult.ReturnCode = DialogResult.Cancel;
            InputBoxResult.Text = string.Empty;
        }

        private void Cmd_OK_Click(object sender, EventArgs e)
        {
            InputBoxResult.ReturnCode = DialogResult.OK;
            InputBoxResult.Text = txt_Input.Text;
            Close();
        }

        private void Cmd_Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
