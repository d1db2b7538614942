/*
 * Plain holder of five public fields, set by callers, with no logic of its own.
 */
namespace SuperSYNTH
{
    public class CElement
    {
        public int Z;
        public int A;
        public string Lib;
        public float Number;
        public string Comment;

        public CElement()
        {
        }
    }
}
