namespace SuperSYNTH
{
    #region element data
    //CElement holds element data
    public class CElement
    {
        /// <summary>
        /// Plain public fields; this class does no validation of its values.
        /// </summary>
        public int Z;          // Z -Atomic number
        public int A;          // A-Mass number
        public string Lib;     // Default Library
        public float Number;   // Number Density
        public string Comment; // Comment

        public CElement()
        { } // end constructor
    }
    #endregion
}
