/*
 * Reports an unexpected exception in a warning dialog showing its message, the caller's module
 * label, the failing method and the stack trace. The caption carries the running assembly's
 * version. Any error while building or showing the dialog is swallowed.
 */
using System;
using System.Windows.Forms;
using System.Reflection;

namespace SegreChart
{
  public static class Err
  {
    static public void HandleException(string Module, Exception e)
    {
      string strLineFeed = Environment.NewLine;

      try
      {
        // TargetSite can be null. Then this line throws, the empty catch swallows it, and no
        // dialog appears.
        String sMsg = "Exception " + e.Message + strLineFeed + strLineFeed
                    + "Module: " + Module + strLineFeed
                    + "Method: " + e.TargetSite.Name + strLineFeed
                    + "StackTrace: " + e.StackTrace + strLineFeed + strLineFeed;

        string sCaption    = "Unexpected Exception! Version: " 
                           + Assembly.GetExecutingAssembly().GetName().Version.Major + "." 
                           + Assembly.GetExecutingAssembly().GetName().Version.Minor + "." 
                           + String.Format("{0:####}", Assembly.GetExecutingAssembly().GetName().Version.Revision);
        MessageBoxButtons msgBoxButtons = MessageBoxButtons.OK;
        MessageBox.Show(sMsg, sCaption, msgBoxButtons, MessageBoxIcon.Warning);
      }
      catch { }
      finally { }
    }
  }
}
