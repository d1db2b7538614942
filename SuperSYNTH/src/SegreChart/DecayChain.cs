using System;
using System.Collections.Generic;
using System.Linq;

namespace SegreChart
{
    public class DecayChainMember
    {
        public DecayChainMember()
        {
            this.name = "";
            this.iZA = 0;
            this.Z = 0;
            this.A = 0;
            this.activity = 0;
            this.decay = 0;
            this.halfLife = 0;
            this.lamda = 0;
            this.iZAParent = 0;
            this.pIZA1 = 0;
            this.pBr1 = 0;
            this.pIZA2 = 0;
            this.pBr2 = 0;
            this.pIZA3 = 0;
            this.pBr3 = 0;
        }
        internal string name;// Nuclide name (e.g., "U-235")
        internal int iZA;// Z*1000 + A
        internal int Z;
        internal int A;
        internal double activity;// Activity of nuclide
        internal double decay;// Decay rate for nuclide = - (lambda*activity)
        internal double halfLife;// Half-life of nuclide
        internal double lamda;// lambda = 0.693/half life
        internal int iZAParent;// ZA of the parent (if parent in decay chain)

        /// <summary>
        /// Up to three parents, each with its own branching fraction; zero marks an unused slot, as
        /// set in the constructor.
        /// </summary>
        internal int pIZA1;// Z*1000 + A (parent of this nuclide) IZA1
        internal double pBr1; // fraction for branch 1

        internal int pIZA2; // Z*1000 + A (parent of this nuclide) IZA2
        internal double pBr2; // fraction for branch 2 

        internal int pIZA3;// Z*1000 + A (parent of this nuclide) IZA3
        internal double pBr3; // fraction for branch 3 

        /// <summary>
        /// Deep copy: every member is rebuilt through copyDCM, so changing the returned list or its
        /// members leaves the source untouched. An empty list gives an empty list.
        /// </summary>
        public static List<DecayChainMember> copyDC(List<DecayChainMember> from)
        {
            List<DecayChainMember> to = new List<DecayChainMember>();

            for (int i = 0; i < from.Count; i++)
            {
                to.Add(DecayChainMember.copyDCM(from[i]));
            }

            return to;
        }

        /// <summary>
        /// Copies all fields one by one; a field added to DecayChainMember must also be added here
        /// or copies will silently keep its default.
        /// </summary>
        public static DecayChainMember copyDCM(DecayChainMember from)
        {
            DecayChainMember to = new DecayChainMember();

            to.name = from.name;
            to.iZA = from.iZA;
            to.Z = from.Z;
            to.A = from.A;
            to.activity = from.activity;
            to.decay = from.decay;
            to.halfLife = from.halfLife;
            to.lamda = from.lamda;
            to.iZAParent = from.iZAParent;
            to.pIZA1 = from.pIZA1;
            to.pBr1 = from.pBr1;
            to.pIZA2 = from.pIZA2;
            to.pBr2 = from.pBr2;
            to.pIZA3 = from.pIZA3;
            to.pBr3 = from.pBr3;

            return to;
        }

    }

    public class DecayChain
    {
        public DecayChain()
        {
            this.nNuclides = 0;
        }

        public int nNuclides;
        /// <summary>
        /// Fixed capacity of 131 slots, all null until filled; nNuclides counts the slots in use
        /// and must stay at or below 131.
        /// </summary>
        public DecayChainMember[] nuclide = new DecayChainMember[131];

    }
}
