/*
 * Fits an NTERMS-coefficient polynomial to NPTS points by weighted least squares. FIT builds the
 * normal equations from power sums, then solves them by Cramer's rule, taking each determinant
 * with DETERM. Internal arrays are 1-based with index 0 unused, and their fixed sizes cap NTERMS
 * at 10. AA receives the coefficients constant term first, and CHISQR receives the reduced
 * chi-square.
 */
namespace MCAIOx
{
    /// <summary>
    /// Summary description for POLYFIT.
    /// </summary>
    public static class POLYFIT
	{
		public static void FIT(double[] X, double[] Y, double[] SIGMAY, int NPTS, int NTERMS, int MODE, 
               double[] AA, out double CHISQR)
		{
			double t1, t5, t6, uu;
			double[] CHISQ = new double[AA.Length + 1];
			double[] SUMX = new double[20];
			double[] SUMY = new double[11];
			double[,] M = new double[11, 11];

			int i, j, k, l, m;

			m = 2 * NTERMS - 1;
			for (l = 1; l <= m; l++)
			{
				SUMX[l] = 0.0;
			}

			for (j = 1; j <= NTERMS; j++)
			{
				SUMY[j] = 0.0;
			}

			t6 = 0.0;

			for (i = 0; i < NPTS; i++)
			{
				double xx, yy, w, wy;
				# region calculate sums
				xx = X[i];
				yy = Y[i];
				// Positive MODE weights by 1/SIGMAY², zero by 1, negative by 1/|Y| with weight 1
				// when Y is 0.
				if (MODE > 0)
				{
					//  STATISTICAL WEIGHTING
					w = 1 / (SIGMAY[i] * SIGMAY[i]);
				}
				else if (MODE == 0)
				{
					// NO WEIGHTING
					w = 1;
				}
				else
				{
					//  INSTRUMENTAL WEIGHTING
					if (yy == 0.0)
					{
						w = 1;
					}
					else
					{
						if (yy > 0.0)
						{
							w = 1 / yy;
						}
						else
						{
							w = 1 / -yy;
						}
					}
				}

				t1 = w;
				// SUMX[l] gathers Σ w·x^(l-1) for l up to 2·NTERMS-1; with NTERMS = 3 that is Σw
				// through Σw·x⁴.
				for (l = 1; l <= m; l++)
				{
					SUMX[l] += t1;
					t1 *= xx;
				}

				wy = w * yy;
				// SUMY[l] gathers Σ w·y·x^(l-1), the right-hand side of the normal equations.
				for (l = 1; l <= NTERMS; l++)
				{
					SUMY[l] += wy;
					wy *= xx;
				}

				t6 += w * (yy * yy);
				#endregion
				
			}
			// Normal matrix M[j,k] = SUMX[j+k-1]; for NTERMS = 3, M[2,3] = SUMX[4] = Σ w·x³.
			for (j = 1; j <= NTERMS; j++)
			{
				for (k = 1; k <= NTERMS; k++)
				{
					l = j + k - 1;
					M[j, k] = SUMX[l];
				}
			}
			t5 = DETERM(ref M, NTERMS);
			// A zero determinant leaves AA untouched and reports CHISQR = 0.
			if (t5 == 0.0)
			{
				CHISQR = 0.0;
				for (j = 1; j <= NTERMS; j++)
				{
					CHISQ[j] = 0.0;
				}

			}
			else 
			{
				// DETERM overwrites M, so M is rebuilt for each coefficient; column l is then
				// replaced by SUMY, and the determinant ratio gives coefficient l.
				for (l = 1; l <= NTERMS; l++)
				{
					for (j = 1; j <= NTERMS; j++)
					{
						for (k = 1; k <= NTERMS; k++)
						{
							m = j + k - 1;
							M[j, k] = SUMX[m];
						}
						M[j, l] = SUMY[j];
					}

					CHISQ[l] = DETERM(ref M, NTERMS) / t5;
				}
				
				// Expands Σ w·(y - fit)² as Σw·y² - 2Σ a_j·SUMY_j + ΣΣ a_j·a_k·SUMX_{j+k-1}, then
				// divides by the NPTS - NTERMS degrees of freedom.
				for (j = 1; j <= NTERMS; j++)
				{
					t6 = t6 - 2 * CHISQ[j] * SUMY[j];
					for (k = 1; k <= NTERMS; k++)
					{
						m = j + k - 1;
						t6 = t6 + (CHISQ[j] * CHISQ[k]) * SUMX[m];
					}
				}
				uu = NPTS - NTERMS;

				CHISQR = t6 / uu;
				
				
				for (i = 0; i < NTERMS; i++)
				{
					AA[i] = CHISQ[i + 1];
				}
			}
		}

		/// <summary>
		/// Reduces the 1-based NORDER×NORDER matrix to triangular form in place and returns the
		/// product of the pivots, negated once per swap. For [[2,1],[4,3]], the first pivot is 2,
		/// the second becomes 3 - 4·1/2 = 1, and the result is 2.
		/// </summary>
		private static double DETERM(ref double[,] ARRAY, int NORDER)
		{
			int J, L, M;
			double DETERMt1 = 1.0;

			for (M = 1; M <= NORDER; M++)
			{
				//find non-zero entry in the M'th column starting
				//in the M'th row 
				if (ARRAY[M, M] == 0.0)
				{
					// On a zero pivot, scans row M rightward for a nonzero entry and swaps that
					// column with column M over rows M..NORDER; if the last column is reached
					// still zero, the determinant is 0.
					for (L = M; L <= NORDER; L++)
					{
						if (L == NORDER && ARRAY[M, L] == 0.0)
						{
							//sort not made no non-zero entries in remainder 
							//of column M
							DETERMt1 = 0.0;
							// Determinant=0.0
							return 0.0;
						}

						if (ARRAY[M, L] == 0.0)
							continue;

						//  find a non-zero entry
						//
						//  exchange row[L] for row[m]
						for (J = M; J <= NORDER; J++)
						{
							double t2;
							t2 = ARRAY[J, L];
							ARRAY[J, L] = ARRAY[J, M];
							ARRAY[J, M] = t2;
						}

						DETERMt1 = -DETERMt1;
						break;
					}
				}


				//multiply determinant by the m'th diagonal component 
				//of the M'th row 
				DETERMt1 = DETERMt1 * ARRAY[M, M];

				//make triangular matrix by linearly transforming other rows
				if (M - NORDER < 0)
				{
					int K;
					K = M + 1;
					// Subtracts from each later row the multiple of row M that cancels column M,
					// updating only columns after M, since entries at or before column M are not
					// read again.
					for (J = K; J <= NORDER; J++)
					{
						for (L = K; L <= NORDER; L++)
						{
							ARRAY[J, L] = ARRAY[J, L]
								- ARRAY[J, M] * ARRAY[M, L] / ARRAY[M, M];
						}
					}
				}
			}

			return DETERMt1;
		}

	}
}
