using System;

namespace SegreChart
{
    /// <summary>
    /// String helpers shared by the dialogs and the nuclide library.
    /// </summary>
    public static class StrUtils
    {
        /// <summary>
        /// A string of n spaces, as the list and card layouts pad with.
        /// </summary>
        public static string Space(int n)
        {
            return new string(' ', n);
        }

        /// <summary>
        /// True when a typed key may go into a field that takes only the allowed characters.
        /// Control keys such as backspace always pass, so the text can still be edited.
        /// </summary>
        public static bool VetKeyStroke(string allowed, char key)
        {
            return key < 32 || allowed.IndexOf(key) >= 0;
        }

        /// <summary>
        /// The file name without its folder; both '\' and '/' end a folder.
        /// </summary>
        public static string RemovePath(string fullPath)
        {
            return fullPath.Substring(fullPath.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
        }

    }
}
