using System;
using System.Drawing;
using System.Windows.Forms;

namespace SegreChart
{
    /// <summary>
    /// Places dialogs on the screen the program was set to start on.
    /// </summary>
    public static class ScreenUtils
    {
        /// <summary>
        /// Centres the form on the screen named by Frm_SuperSynth.SavedDisplayName, or on the
        /// primary screen when no screen has that name; a form larger than the screen keeps its
        /// top left corner on it.
        /// </summary>
        public static void SetScreen(Form form)
        {
            Screen screen = Screen.PrimaryScreen;
            foreach (Screen s in Screen.AllScreens)
                if (s.DeviceName == SuperSYNTH.Frm_SuperSynth.SavedDisplayName)
                    screen = s;

            Rectangle area = screen.WorkingArea;
            form.StartPosition = FormStartPosition.Manual;
            form.Location = new Point(area.Left + Math.Max(0, (area.Width - form.Width) / 2),
                                      area.Top + Math.Max(0, (area.Height - form.Height) / 2));
        }
    }
}
