using System;
using System.Collections.Generic;
using System.Linq;
using DecayCalculator;
using SegreChart;
using Xunit;

namespace SuperSYNTH.Tests
{
    // The shipped library (built from SuperSYNTH/data/NuDat.sql) sits in the output folder.
    public class DecayTests
    {
        public DecayTests()
        {
            Frm_Source.SourceLibrary_Path = AppDomain.CurrentDomain.BaseDirectory;
            Frm_Source.SourceLibrary_FileName = "NuDat 2.6 [10-21-16].db";
            Assert.True(NUCLIDE_DATA.LoadNuclideDataArray());
        }

        static List<DecayChainMember> Chain(string nuclide, double days)
        {
            List<DecayChainMember> chain;
            AmakuMatrixSln.Driver(Utils.TextToiZA(nuclide), days, 1.0e6, out chain);
            return chain;
        }

        static ref NUCLIDE_DATA.Nuclide_Struct Nuclide(int iZA)
        {
            return ref NUCLIDE_DATA.Nuclide[Utils.IndexFromZA(iZA)];
        }

        [Fact]
        public void Mo99GrowsTc99mAsBatemanGives()
        {
            List<DecayChainMember> chain = Chain("Mo99", 1.0);
            Assert.Equal(new[] { "Mo99", "Tc99m", "Tc99" }, chain.Select(m => m.name));
            double l1 = Math.Log(2) / (65.976 / 24), l2 = Math.Log(2) / (6.0067 / 24);   // per day
            Assert.Equal(1, chain[0].activity / (1.0e6 * l1 * Math.Exp(-l1)), 5);
            double tc99m = 0.876 * 1.0e6 * l1 * l2 / (l2 - l1) * (Math.Exp(-l1) - Math.Exp(-l2));
            Assert.Equal(1, chain[1].activity / tc99m, 5);
        }

        // Ga-68 sorts before its parent Ge-68 (same A, lower Z); the parent must still lead.
        [Fact]
        public void PositronEmitterLeadsItsLowerZDaughter()
        {
            List<DecayChainMember> chain = Chain("Ge68", 10.0);
            Assert.Equal(new[] { "Ge68", "Ga68" }, chain.Select(m => m.name));
            double l1 = Math.Log(2) / 270.93, l2 = Math.Log(2) / (67.71 / 1440);
            Assert.Equal(1, chain[0].activity / (1.0e6 * l1 * Math.Exp(-10 * l1)), 5);
            Assert.Equal(l2 / (l2 - l1), chain[1].activity / chain[0].activity, 5);
        }

        [Theory]
        [InlineData("Ni60")]   // stable
        [InlineData("Fe55")]   // not in the library
        public void NuclideWithoutDecaysGivesNoChain(string nuclide)
        {
            List<DecayChainMember> chain;
            Assert.Equal("", AmakuMatrixSln.Driver(Utils.TextToiZA(nuclide), 1.0, 1.0, out chain));
            Assert.Empty(chain);
        }

        // After 100 days Ra-226 is in equilibrium with its short-lived daughters, both Bi-214
        // branches feed Pb-210, and Pb-210 has grown by about lambda(Pb-210) * (t - 5.6 d).
        [Fact]
        public void Ra226ChainReachesEquilibrium()
        {
            List<DecayChainMember> chain = Chain("Ra226", 100.0);
            Assert.Equal(10, chain.Count);
            Func<string, double> rel = n => chain.Single(m => m.name == n).activity / chain[0].activity;
            Assert.Equal(0.9998, rel("Bi214"), 4);              // At-218, 0.02 % of Po-218, is not in the library
            Assert.Equal(0.9998 * 0.99979, rel("Po214"), 4);
            Assert.Equal(0.9998 * 0.00021, rel("Tl210"), 6);
            Assert.Equal(0.00804, rel("Pb210"), 5);
        }

        [Fact]
        public void OddLibraryDataStillGivesAChain()
        {
            Nuclide(430099).iD1 = 0;          // Tc-99 without decay data of its own
            Assert.Equal(3, Chain("Mo99", 1.0).Count);
            Nuclide(430099).iD1 = 420099;     // a loop Mo-99 -> Tc-99m -> Tc-99 -> Mo-99
            Assert.Equal(3, Chain("Mo99", 1.0).Count);
            Nuclide(810210).Hlife = Nuclide(840214).Hlife;   // siblings with one half-life
            Assert.DoesNotContain(Chain("Bi214", 1.0), m => double.IsNaN(m.activity));
            NUCLIDE_DATA.LoadNuclideDataArray();
        }

        [Fact]
        public void NuclideNamesAndHalfLives()
        {
            Assert.Equal(430399, Utils.TextToiZA("Tc99m"));
            Assert.Equal(550137, Utils.TextToiZA("Cs-137"));
            Assert.Equal("Pa- 234m", Utils.ZAtoElementName(910534));
            string units;
            Assert.Equal("5.271", Cvt.HlifeToStr(Nuclide(270060).Hlife, out units));
            Assert.Equal(" a", units);
            Assert.Equal("6.007", Cvt.HlifeToStr(Nuclide(430399).Hlife, out units));
            Assert.Equal(" h", units);
            Assert.Equal("1.643E-4", Cvt.HlifeToStr(Nuclide(840214).Hlife, out units));
            Assert.Equal(" s", units);
        }
    }
}
