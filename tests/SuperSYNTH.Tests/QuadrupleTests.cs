/*
 * Checks the Quadruple type against fixed bit patterns. Q builds a value from a high and a low
 * 64-bit word by marshalling a pinned two-element array into the struct. Bits marshals a value
 * back and compares both words as one 32-digit hex string, so a failure shows the whole pattern.
 * The other tests cover conversion to double and to text, rounding to integers, comparisons with
 * NaN and signed zero, and the opt-in divide-by-zero exception.
 */
using System;
using System.Runtime.InteropServices;
using Xunit;

namespace SuperSYNTH.Tests
{
    // Expected bit patterns (high word, low word) were computed once with gcc's __float128 and
    // libquadmath.
    public class QuadrupleTests
    {
        static Quadruple Q(ulong hi, ulong lo)
        {
            // The low word goes first in the array, so it sits at the lower address. The array is
            // pinned so its address stays fixed while the struct is read from it.
            GCHandle h = GCHandle.Alloc(new[] { lo, hi }, GCHandleType.Pinned);
            try { return Marshal.PtrToStructure<Quadruple>(h.AddrOfPinnedObject()); }
            finally { h.Free(); }
        }

        static void Bits(ulong hi, ulong lo, Quadruple q)
        {
            ulong[] w = new ulong[2];
            GCHandle h = GCHandle.Alloc(w, GCHandleType.Pinned);
            try { Marshal.StructureToPtr(q, h.AddrOfPinnedObject(), false); }
            finally { h.Free(); }
            // StructureToPtr writes the words in the same order Q reads them, so w[1] is the high
            // word.
            Assert.Equal(hi.ToString("X16") + lo.ToString("X16"), w[1].ToString("X16") + w[0].ToString("X16"));
        }

        [Fact]
        public void ArithmeticRoundsToNearestEven()
        {
            Quadruple one = 1, third = one / 3;
            Bits(0x3FFD555555555555UL, 0x5555555555555555UL, third);
            Bits(0x3FFD333333333333UL, 0x3800000000000000UL, (Quadruple)0.1 + 0.2);
            Bits(0x3FFA111111111111UL, 0x1555555555555555UL, third * 0.1);
            Bits(0xBFC8000000000000UL, 0, (Quadruple)0.3 - ((Quadruple)0.1 + 0.2));
            // binary128 has a 113-bit significand, so the spacing next to 1 is 2^-112. Adding
            // 2^-113 is an exact half-way case, and ties to even keeps 1 with a low word of 0.
            Bits(0x3FFF000000000000UL, 0, one + Math.Pow(2, -113));   // ties to even
            // 3·2^-113 is one and a half spacings, half-way between 1 + 1 spacing (odd) and 1 + 2
            // spacings (even). Ties to even picks the latter, so the low word is 2.
            Bits(0x3FFF000000000000UL, 2, one + 3 * Math.Pow(2, -113));
            Bits(0x0000555555555555UL, 0x5555555555555555UL, Q(0x0001000000000000UL, 0) / 3);   // subnormal
            // Q(0, 5) is the subnormal with integer significand 5; halving it gives 2.5, which
            // ties to even and becomes 2.
            Bits(0, 2, Q(0, 5) / 2);
        }

        [Fact]
        public void ExpLn2AndPowMatchLibquadmath()
        {
            Bits(0x3FFD78B56362CEF3UL, 0x7C6AEB7B1E0A4154UL, Quadruple.Exp(-1));
            Bits(0x07A408F3E53F28A8UL, 0x59C7DB563D18ED0CUL, Quadruple.Exp(-1e4));
            Bits(0, 0x00009B0B43706715UL, Quadruple.Exp(-11400));
            Bits(0x3FFF000000000000UL, 0, Quadruple.Exp(0));
            Bits(0, 0, Quadruple.Exp(-1e6));
            Bits(0x3FFE62E42FEFA39EUL, 0xF35793C7673007E6UL, Quadruple.Ln2);
            Bits(0x4002000000000000UL, 0, Quadruple.Pow(2, 3));
        }

        [Fact]
        public void ConversionsRound()
        {
            Quadruple third = (Quadruple)1 / 3;
            Assert.Equal(1.0 / 3, (double)third);
            // double's spacing next to 1 is 2^-52, so 2^-53 is half a spacing, a tie that rounds
            // to the even result 1.
            Assert.Equal(1.0, (double)((Quadruple)1 + Math.Pow(2, -53)));   // tie to even
            // 3·2^-53 is one and a half spacings, which rounds to even at 2 spacings, that is 1 +
            // 2^-51.
            Assert.Equal(1 + Math.Pow(2, -51), (double)((Quadruple)1 + 3 * Math.Pow(2, -53)));
            // 1.5 × Epsilon lies half-way between 1 and 2 times Epsilon; the even multiple, 2,
            // wins.
            Assert.Equal(double.Epsilon * 2, (double)((Quadruple)double.Epsilon * 1.5));
            // ToString gives 34 significant digits.
            Assert.Equal("0.3333333333333333333333333333333333", third.ToString());
            Assert.Equal("-1.135483865314736098540938875066248E-4343", (-Quadruple.Exp(-1e4)).ToString());
        }

        [Fact]
        public void RoundingToIntegers()
        {
            // Floor goes toward minus infinity and Ceiling toward plus infinity; Round sends
            // halves to the even neighbour; Fraction keeps the sign; Truncate returns a ulong.
            Assert.True(Quadruple.Floor(-2.5) == -3 && Quadruple.Ceiling(-2.5) == -2);
            Assert.True(Quadruple.Round(2.5) == 2 && Quadruple.Round(3.5) == 4);
            Assert.True(Quadruple.Fraction(-2.75) == -0.75);
            Assert.Equal(7UL, Quadruple.Truncate(7.9));
        }

        [Fact]
        public void ComparisonsTreatNaNAsUnordered()
        {
            Quadruple nan = double.NaN, one = 1;
            // Positive and negative zero compare equal through both == and Equals.
            Assert.True((Quadruple)0.0 == -0.0 && ((Quadruple)0.0).Equals((Quadruple)(-0.0)));
            Assert.True(nan != nan && !(nan == nan) && !(nan < one) && !(nan > one));
            Assert.True((Quadruple)(-2) < -1 && one > -one);
        }

        [Fact]
        public void EnabledFlagThrows()
        {
            Quadruple one = 1, zero = 0;
            // With the flag off, which is the default, dividing by zero gives infinity.
            Assert.True(double.IsPositiveInfinity((double)(one / zero)));
            // The flag is static, so the finally block turns it off again even when the assertion
            // fails.
            Quadruple.EnableDivideByZeroException = true;
            try { Assert.Throws<DivideByZeroException>(() => one / zero); }
            finally { Quadruple.EnableDivideByZeroException = false; }
        }
    }
}
