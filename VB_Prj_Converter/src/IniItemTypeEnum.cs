using System.Runtime.CompilerServices;
using System.Windows.Forms;

/// <summary>
/// Selects what a settings-file read returns; the explicit values 0, 1 and 2 keep the choices
/// distinct when stored or compared as integers.
/// </summary>
internal enum IniItemTypeEnum
{
    // return only key names
    GetKeys = 0,

    // return only key values
    GetValues = 1,

    // return both keys and values
    GetKeysAndValues = 2
}
