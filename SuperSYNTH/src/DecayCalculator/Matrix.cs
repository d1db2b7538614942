using System;
using System.Text;

namespace MatrixClass
{
    /// <summary>
    /// A rows x cols matrix of Quadruple values, zero-filled when made, for the decay-chain
    /// solution in AmakuMatrixSln.
    /// </summary>
    public class Matrix
    {
        public int rows;
        public int cols;
        private Quadruple[,] m_data;

        public Matrix(int rows, int cols)
        {
            this.rows = rows;
            this.cols = cols;
            m_data = new Quadruple[rows, cols];   // default(Quadruple) is 0
        }

        public Quadruple this[int r, int c]
        {
            get { return m_data[r, c]; }
            set { m_data[r, c] = value; }
        }

        /// <summary>
        /// The matrix product; a.cols must equal b.rows (n x n by n x 1 gives n x 1).
        /// </summary>
        public static Matrix operator *(Matrix a, Matrix b)
        {
            Matrix product = new Matrix(a.rows, b.cols);
            for (int i = 0; i < a.rows; i++)
                for (int j = 0; j < b.cols; j++)
                    for (int k = 0; k < a.cols; k++)
                        product[i, j] += a[i, k] * b[k, j];
            return product;
        }

        /// <summary>
        /// One line per row, each value in a column of 12.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                    sb.Append(((double)m_data[i, j]).ToString("0.0000E+00").PadLeft(12));
                sb.Append(Environment.NewLine);
            }
            return sb.ToString();
        }
    }
}
