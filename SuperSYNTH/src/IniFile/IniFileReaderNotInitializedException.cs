/*
 * Exception whose Message is a fixed text saying an IniFileReader instance was not properly
 * initialized.
 */
using System;

namespace IniFile
{
    #region Exception Classes

    public class IniFileReaderNotInitializedException : System.ApplicationException
    {
        public override string Message
        {
            get { return ("The IniFileReader instance has not been properly initialized."); }
        }
    }
    #endregion
}
