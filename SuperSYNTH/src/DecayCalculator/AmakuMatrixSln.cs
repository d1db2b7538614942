using System;
using System.Collections.Generic;
using System.Linq;   // Needed for List ordering
using SegreChart;
using System.Text;  // Needed for StringBuilder
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("SuperSYNTH.Tests")]

namespace DecayCalculator
{
    /// <summary>
    /// Computes decay-chain activities with the Amaku matrix method, N(t) = C * exp(L t) * C^-1 *
    /// N(0). All state is held in static matrices that each call replaces, so two calls running at
    /// once would overwrite each other's results.
    /// </summary>
    class AmakuMatrixSln
    {
        static MatrixClass.Matrix LL;
        static MatrixClass.Matrix CC;
        static MatrixClass.Matrix CCi;
        static MatrixClass.Matrix EL_t;
        static MatrixClass.Matrix NN_t;
        static MatrixClass.Matrix NN_0;
        static string[] nuclides;
        static Stack<int> ancestors = new Stack<int>();   // iZA of the members FindDaughters is inside
        private static bool DEBUG = false;

        public static string Driver(int iZA, double decayDays, double nZero, out List<List<DecayChainMember>> decayChains, int nSteps)
        {
            string sResults = WorkerTask(iZA, decayDays, nZero, out decayChains, nSteps);

            return sResults;
        }

        /// <summary>
        /// Single-time overload. It returns the first chain, or an empty list when the parent has
        /// no decays.
        /// </summary>
        public static string Driver(int iZA, double decayDays, double nZero, out List<DecayChainMember> decayChain)
        {
            List<List<DecayChainMember>> decayChsains;
            string sResults = WorkerTask(iZA, decayDays, nZero, out decayChsains, 1);

            if (decayChsains.Count == 0)
                decayChain = new List<DecayChainMember>();
            else
                decayChain = decayChsains[0];

            return sResults;
        }


        /// <summary>
        /// Solve for the decay chain activities of daughters
        /// using the Amaku algorithm and matrix solutions.
        /// </summary>


        public static string WorkerTask(int iZA, double decayDays, double nZero, out List<List<DecayChainMember>> decayChains, int nSteps)
        {
            //
            // Find daughters of iZA and make a decay chain and sorting by A - Z.
            // The descending loop ordering is handled by closure code with
            // Func(Of Member,Integer) to support Select().
            //
            List<DecayChainMember> decayChain = new List<DecayChainMember>();
            // The parent's decay count goes in at index 0. CreateLLMatrix moves the parent there,
            // as it is the one member with no parent in the chain.
            decayChains = new List<List<DecayChainMember>>();
            FindDaughters(0, 1.0, iZA, decayChain);


            if (decayChain.Count == 0)
            {
                // An empty string with an empty decayChains list means the nuclide was not found
                // or has no half-life.
                return ""; // no decays posible
            }

            decayChain = SortDaughters(decayChain);

            int n;
            // After the early return, the count is always at least one here, so the guard never
            // takes effect.
            n = decayChain.Count == 0 ? 1 : decayChain.Count;   // Protect against zero array size

            LL = new MatrixClass.Matrix(n, n);
            CC = new MatrixClass.Matrix(n, n);
            CCi = new MatrixClass.Matrix(n, n);
            EL_t = new MatrixClass.Matrix(n, n);
            NN_t = new MatrixClass.Matrix(n, 1);
            NN_0 = new MatrixClass.Matrix(n, 1);
            nuclides = new string[n];

            string crlf = Environment.NewLine;
            StringBuilder stb = new StringBuilder();

            // Only the parent starts with a nonzero count. Every daughter is zero at t = 0.
            NN_0[0, 0] = (Quadruple)nZero;
            CreateLLMatrix(decayChain);

            if (DEBUG)
            {
                Console.Write("After CreateLLMatrix(decayChain) LL" + crlf + LL.ToString() + crlf);
            }
            CreateCCandCCiMatrix();

            if (DEBUG)
            {
                Console.Write("CC" + crlf + CC.ToString() + crlf);
                Console.Write("CCi" + crlf + CCi.ToString() + crlf);
                Console.Write("CC * CCi" + crlf + (CC * CCi).ToString() + crlf);
            }

            List<DecayChainMember> aDecayChain;

            // With several steps, the times run evenly from 0 to decayDays inclusive. For
            // decayDays = 10 and nSteps = 3 that gives 0, 5 and 10 days. With one step, the
            // single-time branch is used, which also avoids dividing by nSteps - 1 = 0.
            if (nSteps > 1)
            {
                // Calculate decay chain activity over this period
                stb.Append(crlf + "\nAmaku...  Steps: " + nSteps.ToString() + crlf);
                for (int nStep = 0; nStep < nSteps; nStep++)
                {
                    double step = (decayDays * 1.0 / (nSteps - 1)) * nStep;
                    stb.Append("Decay Time: " + step.ToString("0.00 ") + "Days \n");
                    for (int i = 0, loopTo7 = n; i < loopTo7; i++)
                    {
                        // The diagonal of LL holds -lambda, so this fills EL_t with exp(-lambda
                        // t). The off-diagonal entries of EL_t stay zero from construction.
                        Quadruple x = LL[i, i] * (Quadruple)step;
                        EL_t[i, i] = Quadruple.Exp(x);
                    }

                    NN_t = CC * EL_t * CCi * NN_0;
                    aDecayChain = DecayChainMember.copyDC(decayChain);   // Copy in case of future modify
                    for (int i = 0, loopTo8 = n; i < loopTo8; i++)
                    {
                        aDecayChain[i].decay = step;
                        // Activity is lambda * N, and -LL[i,i] is lambda. Small negative values
                        // from rounding are clamped to 0.
                        aDecayChain[i].activity = Math.Max(0.0, (double)(NN_t[i, 0] * -LL[i, i]));
                        stb.Append(aDecayChain[i].name.PadRight(8) + aDecayChain[i].activity.ToString("0.0000E+00") + crlf);
                    }

                    decayChains.Add(aDecayChain);
                    stb.Append(crlf);
                }
            }
            else
            {
                // Calculate decay chain activity at this time
                stb.Append(crlf + "Amaku..." + crlf);
                stb.Append("Decay Time: " + decayDays.ToString("0.00 ") + "Days \n");
                for (int i = 0, loopTo9 = n; i < loopTo9; i++)
                {
                    Quadruple x = LL[i, i] * (Quadruple)decayDays;
                    EL_t[i, i] = Quadruple.Exp(x);
                }

                NN_t = CC * EL_t * CCi * NN_0;

                if (DEBUG)
                {
                    Console.Write("decayDays = " + decayDays.ToString() + crlf);
                    Console.Write("e^-lamda*t, EL_t =" + crlf + EL_t.ToString() + crlf);
                    Console.Write("NN_0 =" + crlf + NN_0.ToString() + crlf);
                    Console.Write("NN_t = CC * EL_t * CCi * NN_0 = " + crlf + NN_t.ToString() + crlf);
                }

                aDecayChain = DecayChainMember.copyDC(decayChain);   // Copy in case of future modify
                for (int i = 0, loopTo10 = n; i < loopTo10; i++)
                {
                    aDecayChain[i].decay = decayDays;
                    aDecayChain[i].activity = Math.Max(0.0, (double)(NN_t[i, 0] * -LL[i, i]));
                    stb.Append(aDecayChain[i].name.PadRight(8) + aDecayChain[i].activity.ToString("0.0000E+00") + crlf);
                }

                decayChains.Add(aDecayChain);
            }

            return stb.ToString();
        }



        // Find daughters of the parent specified and add
        // them, with the parent, to the decay chain list.
        private static void FindDaughters(int parentIZA, double branch, int iZA, List<DecayChainMember> decayChain)
        {
            DecayChainMember dkMember = null;   // Check for null at end

            int indx = Utils.IndexFromZA(iZA);
            if (indx > -1 && NUCLIDE_DATA.Nuclide[indx].Hlife > 0.0)
            {
                // Since we have a value for the parent's halflife, this
                // is a valid parent nuclide and we will add it to the
                // decay chain list after resolving any daughters.

                int z = iZA / 10000;
                // The isomer offset is removed repeatedly so that metastable states keep the
                // ground-state mass number A.
                int a = iZA - (z * 10000);
                while (a > NUCLIDE_DATA.meta_OFFSET)
                    a -= NUCLIDE_DATA.meta_OFFSET;

                DecayChainMember p = new DecayChainMember();
                {
                    p.iZA = iZA;
                    p.Z = z;
                    p.A = a;
                    p.name = Convert.ToString(NUCLIDE_DATA.Nuclide[indx].Isotope);
                    p.pIZA1 = parentIZA;
                    p.pBr1 = branch;
                    // The half-life is converted from seconds to days, so lambda is in days^-1 to
                    // match decayDays.
                    p.halfLife = Convert.ToDouble(NUCLIDE_DATA.Nuclide[indx].Hlife) / 86400.0;
                    p.lamda = Math.Log(2.0) / p.halfLife;
                }
                ancestors.Push(iZA);

                // The fields of p will be moved to dkMember before return.
                if (NUCLIDE_DATA.Nuclide[indx].iD1 > 0 && NUCLIDE_DATA.Nuclide[indx].iD1 != 6660000 && NUCLIDE_DATA.Nuclide[indx].Br1 > 0f)
                {
                    // A daughter equal to its parent, or to an ancestor of it, would recurse
                    // without end, so it is only logged.
                    if (ancestors.Contains(NUCLIDE_DATA.Nuclide[indx].iD1))
                    {
                        Console.WriteLine("Daughter = Parent at iZA = " + iZA.ToString());
                    }
                    else
                    {
                        IncludeNuclide(p, decayChain);
                        FindDaughters(iZA, NUCLIDE_DATA.Nuclide[indx].Br1, NUCLIDE_DATA.Nuclide[indx].iD1, decayChain);
                    }
                }

                if (NUCLIDE_DATA.Nuclide[indx].iD2 > 0 && NUCLIDE_DATA.Nuclide[indx].iD2 != 6660000 && NUCLIDE_DATA.Nuclide[indx].Br2 > 0f)
                {
                    if (ancestors.Contains(NUCLIDE_DATA.Nuclide[indx].iD2))
                    {
                        Console.WriteLine("Daughter = Parent at iZA = " + iZA.ToString());
                    }
                    else
                    {
                        IncludeNuclide(p, decayChain);
                        FindDaughters(iZA, NUCLIDE_DATA.Nuclide[indx].Br2, NUCLIDE_DATA.Nuclide[indx].iD2, decayChain);
                    }
                }

                if (NUCLIDE_DATA.Nuclide[indx].iD3 > 0 && NUCLIDE_DATA.Nuclide[indx].iD3 != 6660000 && NUCLIDE_DATA.Nuclide[indx].Br3 > 0f)
                {
                    if (ancestors.Contains(NUCLIDE_DATA.Nuclide[indx].iD3))
                    {
                        Console.WriteLine("Daughter = Parent at iZA = " + iZA.ToString());
                    }
                    else
                    {
                        IncludeNuclide(p, decayChain);
                        FindDaughters(iZA, NUCLIDE_DATA.Nuclide[indx].Br3, NUCLIDE_DATA.Nuclide[indx].iD3, decayChain);
                    }
                }

                ancestors.Pop();
                dkMember = p;
            }

            // A stable or unknown nuclide never adds itself. A radioactive one is added here
            // when no branch added it; one already in the chain stays as it is.
            if (dkMember != null)
                IncludeNuclide(dkMember, decayChain);
        }



        /// <summary>
        /// Merges duplicates reached through different parents. Up to three distinct parents and
        /// their branch ratios are kept. A fourth parent overwrites the third.
        /// </summary>
        private static void IncludeNuclide(DecayChainMember dkMember, List<DecayChainMember> decayChain)
        {
            if (decayChain.Count == 0)
            {
                decayChain.Add(dkMember);
                return;
            }

            // If the daughter is already in the list, add
            // the Brancing ratio to the parent.
            for (int i = 0; i < decayChain.Count; i++)
            {
                DecayChainMember m = decayChain[i];
                if (m.iZA == dkMember.iZA)
                {
                    if (m.pIZA2 == 0)
                    {
                        if (m.pIZA1 != dkMember.pIZA1)
                        {
                            m.pIZA2 = dkMember.pIZA1;
                            m.pBr2 = dkMember.pBr1;
                        }
                        else
                        {
                            // Both parents are the same
                        }
                    }
                    else
                    {
                        if (m.pIZA1 != dkMember.pIZA1 & m.pIZA2 != dkMember.pIZA1)
                        {
                            m.pIZA3 = dkMember.pIZA1;
                            m.pBr3 = dkMember.pBr1;
                        }
                        else
                        {
                            // Both parents are the same
                        }
                    }

                    return;
                }
            }

            decayChain.Add(dkMember);
        }



        private static List<DecayChainMember> SortDaughters(List<DecayChainMember> decayChain)
        {
            //
            // Descending loop ordering is handled by
            // Func(Of Member,Integer) to support Select()
            //
            Func<DecayChainMember, int> gj = o => o.A;
            Func<DecayChainMember, int> gk = o => o.Z;
            Func<DecayChainMember, int> gl = o => o.iZA;

            // Sort order: A descending, then Z ascending, then iZA descending. Heavier members
            // therefore come first, as a decay chain requires.
            List<DecayChainMember> orderedDaughters = (from o in decayChain orderby gj(o) descending, gk(o), gl(o) descending select o).ToList<DecayChainMember>();

            return orderedDaughters;
        }




        private static void CreateLLMatrix(List<DecayChainMember> decayChain)
        {
            string sFmt = "             ";

            // First set LL[i,i] to Lamda of daughter n
            for (int n = 0; n < decayChain.Count; n++)
            {
                DecayChainMember dp = decayChain[n];
                // The diagonal is -ln2 / halfLife = -lambda. Off-diagonal entry [n,m] first holds
                // the branch ratio from parent m to daughter n.
                LL[n, n] = Quadruple.Ln2 / (Quadruple)(-dp.halfLife);

                for (int m = 0; m < decayChain.Count; m++)
                {
                    DecayChainMember pc = decayChain[m];
                    if (dp.pIZA1 == pc.iZA)
                    {
                        LL[n, m] = (Quadruple)dp.pBr1;
                    }
                    if (dp.pIZA2 == pc.iZA)
                    {
                        LL[n, m] = (Quadruple)dp.pBr2;
                    }
                    if (dp.pIZA3 == pc.iZA)
                    {
                        LL[n, m] = (Quadruple)dp.pBr3;
                    }
                }
            }


            if (DEBUG)
            {
                Console.Write("\nLambda as (days^-1), and yields Before Shifting LL =\n");
                foreach (DecayChainMember dc in decayChain)
                {
                    sFmt += dc.name.Replace("  ", "-").PadRight(10);
                }

                Console.Write(sFmt + "\n");
                Console.Write(LL.ToString() + "\n");
            }

            // Repeats until the matrix is lower triangular, meaning every parent sits before its
            // daughters. The CC recursion depends on this ordering.
            bool unsorted = false;
            // Shift the LL matrix elements to the
            // left if the daughter activity is required
            // to complete the decay chain.

            do
            {
                unsorted = false;

                for (int n = 0, loopTo = decayChain.Count; n < loopTo; n++)
                {
                    for (int m = decayChain.Count - 1, loopTo1 = n + 1; m >= loopTo1; m += -1)
                    {
                        if (LL[n, m] > (Quadruple)0)
                        {
                            {
                                // Swapping m with m-1 changes the order of decayChain too, so the
                                // rows of LL and the chain members stay aligned.
                                Shift(m, decayChain);
                                unsorted = true;
                            }
                        }
                    }
                }
            }
            while (unsorted);

            if (DEBUG)
            {
                Console.Write("Lambda as (days^-1), and yields After Shifting LL =\n");
                sFmt = "             ";
                foreach (DecayChainMember dc in decayChain)
                {
                    sFmt += dc.name.Replace("  ", "-").PadRight(10);
                }

                Console.Write(sFmt + "\n");
                Console.Write(LL.ToString() + "\n");
            }


            // Create the L"(i-1)" elements in the LL
            // matrix, the "partial lamdas"
            for (int j = 0; j < decayChain.Count; j++)
            {
                Quadruple tmpVal = -LL[j, j];
                for (int i = j + 1, loopTo3 = decayChain.Count; i < loopTo3; i++)
                {
                    if (LL[i, j] != (Quadruple)0)
                    {
                        {
                            LL[i, j] *= tmpVal;
                        }
                    }
                }
            }


            if (DEBUG)
            {
                Console.Write("Lambda as (days^-1) and partial lamdas at the End of Create LLMatrix LL =\n");
                sFmt = "             ";
                foreach (DecayChainMember dc in decayChain)
                {
                    sFmt += dc.name.Replace("  ", "-").PadRight(10);
                }

                Console.Write(sFmt + "\n");
                Console.Write(LL.ToString() + "\n");
            }

        }




        /// <summary>
        /// Swaps both the row and the column so the matrix stays a permutation of the same system.
        /// The caller must pass an index of 1 or more.
        /// </summary>
        private static void Shift(int index, List<DecayChainMember> decayChain)
        {
            // Move the activities in a decay chain to the
            // left in the L matrix by swapping the row and
            // column of the member with its predecessor.

            Quadruple d = (Quadruple)0;
            for (int j = 0, loopTo = LL.cols; j < loopTo; j++)
            {
                d = LL[index - 1, j];
                LL[index - 1, j] = LL[index, j];
                LL[index, j] = d;
            }

            for (int i = 0, loopTo1 = LL.rows; i < loopTo1; i++)
            {
                d = LL[i, index - 1];
                LL[i, index - 1] = LL[i, index];
                LL[i, index] = d;
            }

            DecayChainMember s = decayChain[index - 1];
            decayChain[index - 1] = decayChain[index];
            decayChain[index] = s;

            Console.WriteLine("shifted " + decayChain[index - 1].name);
        }




        /// <summary>
        /// Builds the eigenvector matrix CC (unit lower triangular) and its inverse CCi by forward
        /// recursion. An entry whose sum is 0 (member i not fed from member j) stays 0 without the
        /// division, so two such members with equal half-lives give no 0/0. A member fed from
        /// one with its own half-life still divides by zero.
        /// </summary>
        private static void CreateCCandCCiMatrix()
        {
            int rows = LL.rows;

            CC = new MatrixClass.Matrix(rows, rows);
            CCi = new MatrixClass.Matrix(rows, rows);

            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < rows; j++)
                {
                    if (i == j)
                        CC[i, j] = (Quadruple)1.0;
                    else
                    {
                        for (int k = j; k < i; k++)
                            CC[i, j] = CC[i, j] + LL[i, k] * CC[k, j];

                        if (CC[i, j] != (Quadruple)0)
                            CC[i, j] = CC[i, j] / (LL[j, j] - LL[i, i]);
                    }
                }

                for (int j = 0; j < rows; j++)
                {
                    if (i == j)
                        CCi[i, j] = (Quadruple)1.0;
                    else
                    {
                        for (int k = j; k < i; k++)
                            CCi[i, j] = CCi[i, j] - CC[i, k] * CCi[k, j];
                    }
                }
            }

        }



    }    //   Class AmakuMatrixSln

}  // namespace DecayCalculator
