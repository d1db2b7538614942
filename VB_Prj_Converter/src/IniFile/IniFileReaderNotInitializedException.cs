using System;

namespace IniFile
{
	#region exceptions
	/// <summary>
	/// Member called / referenced that requires the class to be initialized.
	/// </summary>
	public class IniFileReaderNotInitializedException : System.ApplicationException
	{
		/// <summary>
		/// <see cref="System.ApplicationException.ApplicationException.Message"/>
		/// </summary>
		public override String Message
		{
			// The text is fixed here, so every instance reports the same message however it was
			// constructed.
			get{return "The IniFileReader instance has not been properly initialized.";}
		}
	}
	#endregion
}
