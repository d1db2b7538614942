/*
 * Holds an input dialog's button result and entered text in static fields that any caller can read
 * after the dialog closes.
 */
using System.Windows.Forms;

namespace SuperSYNTH
{
	static class InputBoxResult
	{
		private static System.Windows.Forms.DialogResult returnCode;
		private static string textResult;
		public static System.Windows.Forms.DialogResult ReturnCode
		{
			get { return returnCode; }
			set { returnCode = value; }
		}
		public static string Text
		{
			get { return textResult; }
			set { textResult = value; }
		}
	}
}
