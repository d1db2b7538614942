/*
 * Shows a caught exception to the user as a modal warning box. HandleException builds the message
 * from the exception text, the caller's module name, the failing method and the stack trace. The
 * box title carries the running assembly's major, minor and revision numbers.
 */
using System;
using System.Reflection;

using System.Windows.Forms;
using System.Drawing.Imaging;
using Mono.Data.Sqlite;

namespace MCAIOx {
    public class Err {
        /// <summary>
        /// The constructor is private because the class is only used through its static method.
        /// </summary>
        private Err() {
        }
        public static void HandleException(string Module, Exception e) {
            try {
                // TargetSite can be null, and then the Method line is left blank.
                String ErrMsg = "Exception " + e.Message + newLine + newLine +
                                "Module: " + Module + newLine + "Method: " + (e.TargetSite != null ? e.TargetSite.Name : "") + newLine +
                                "StackTrace: " + e.StackTrace + newLine + newLine;
                string ps1 = "Unexpected Exception! Version: " + Assembly.GetExecutingAssembly().GetName().Version.Major
                           + "." + Assembly.GetExecutingAssembly().GetName().Version.Minor
                           + "." + String.Format("{0:####}", Assembly.GetExecutingAssembly().GetName().Version.Revision);
                MessageBoxButtons ps2 = MessageBoxButtons.OK;
                DialogResult Display = MessageBox.Show(ErrMsg, ps1, ps2, MessageBoxIcon.Exclamation);
            } finally {
            }
        }
        private static string newLine = System.Environment.NewLine;
    }
}
