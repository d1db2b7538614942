using System;

namespace SegreChart
{
    /// <summary>
    /// String helpers shared by the dialogs and the nuclide library.
    /// </summary>
    public static class StrUtils
    {
    }
}
