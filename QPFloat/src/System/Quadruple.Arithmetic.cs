using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace System
{
	/// <summary>
	/// IEEE 754 binary128 arithmetic, rounded to nearest even. The value lies little-endian in the
	/// 16 bytes: lo holds the low 64 fraction bits, hi the sign, the 15-bit exponent (bias 16383)
	/// and the top 48 fraction bits.
	/// </summary>
	public partial struct Quadruple
	{
		[FieldOffset(0)]
		private ulong lo;

		[FieldOffset(8)]
		private ulong hi;

		private const ulong Sign = 0x8000000000000000UL;
		private const ulong ExpMask = 0x7FFF000000000000UL;
		private const ulong FracMask = 0x0000FFFFFFFFFFFFUL;
		private const ulong Quiet = 0x0000800000000000UL;

		private static readonly Quadruple One = new Quadruple(0x3FFF000000000000UL, 0);
		private static readonly Quadruple DefaultNaN = new Quadruple(0x7FFF800000000000UL, 0);

		public static readonly Quadruple Ln2 = new Quadruple(0x3FFE62E42FEFA39EUL, 0xF35793C7673007E6UL);

		/// <summary>
		/// ln 2 * 2^192 in 32-bit limbs, least significant first: the fixed-point form used by Exp
		/// and the logarithm.
		/// </summary>
		private static readonly uint[] Ln2Fixed = { 0x7298B62E, 0x40F34326, 0x03F2F6AF, 0xC9E3B398, 0xD1CF79AB, 0xB17217F7, 0 };

		private Quadruple(ulong hi, ulong lo) : this()
		{
			this.hi = hi;
			this.lo = lo;
		}

		private bool IsNaN => (hi & ~Sign) > ExpMask || (hi & ~Sign) == ExpMask && lo != 0;

		private bool IsInf => (hi & ~Sign) == ExpMask && lo == 0;

		private bool IsZero => ((hi & ~Sign) | lo) == 0;

		public static void Add(ref Quadruple a, ref Quadruple b, out Quadruple result)
		{
			if (a.IsNaN || b.IsNaN)
			{
				result = Nan(a, b);
				return;
			}
			if (a.IsInf || b.IsInf)
			{
				if (a.IsInf && b.IsInf && a.hi != b.hi)
				{
					Invalid();
					result = DefaultNaN;
				}
				else
				{
					result = a.IsInf ? a : b;
				}
				return;
			}
			if (a.IsZero || b.IsZero)
			{
				// -0 only when both are -0.
				result = a.IsZero ? (b.IsZero ? new Quadruple(a.hi & b.hi, 0) : b) : a;
				return;
			}
			Quadruple x = a, y = b;
			if (MagLess(x, y))
			{
				x = b;
				y = a;
			}
			int ex = Unpack(x, out ulong xh, out ulong xl), ey = Unpack(y, out ulong yh, out ulong yl);
			// One bit of headroom for the carry; exact, as the low 15 bits are zero.
			xl = xl >> 1 | xh << 63;
			xh >>= 1;
			yl = yl >> 1 | yh << 63;
			yh >>= 1;
			ShrJam(ref yh, ref yl, ex - ey);
			ulong l = xl;
			if ((x.hi ^ y.hi) < Sign)
			{
				xl += yl;
				xh += yh + (xl < l ? 1UL : 0);
			}
			else
			{
				xl -= yl;
				xh -= yh + (xl > l ? 1UL : 0);
			}
			result = (xh | xl) == 0 ? default(Quadruple) : RoundPack((long)x.hi < 0, ex + 1, xh, xl, false);
		}

		public static void Sub(ref Quadruple a, ref Quadruple b, out Quadruple result)
		{
			Quadruple nb = -b;
			Add(ref a, ref nb, out result);
		}

		public static void Mul(ref Quadruple a, ref Quadruple b, out Quadruple result)
		{
			ulong s = (a.hi ^ b.hi) & Sign;
			if (a.IsNaN || b.IsNaN)
			{
				result = Nan(a, b);
			}
			else if (a.IsInf || b.IsInf)
			{
				if (a.IsZero || b.IsZero)
				{
					Invalid();
					result = DefaultNaN;
				}
				else
				{
					result = new Quadruple(s | ExpMask, 0);
				}
			}
			else if (a.IsZero || b.IsZero)
			{
				result = new Quadruple(s, 0);
			}
			else
			{
				int e = Unpack(a, out ulong ah, out ulong al) + Unpack(b, out ulong bh, out ulong bl) + 128;
				uint[] p = MulLimbs(Limbs(ah, al), Limbs(bh, bl));
				result = RoundPack(s != 0, e, (ulong)p[7] << 32 | p[6], (ulong)p[5] << 32 | p[4], (p[3] | p[2] | p[1] | p[0]) != 0);
			}
		}

		public static void Div(ref Quadruple a, ref Quadruple b, out Quadruple result)
		{
			ulong s = (a.hi ^ b.hi) & Sign;
			if (a.IsNaN || b.IsNaN)
			{
				result = Nan(a, b);
			}
			else if (a.IsInf && b.IsInf || a.IsZero && b.IsZero)
			{
				Invalid();
				result = DefaultNaN;
			}
			else if (a.IsInf || b.IsZero)
			{
				if (b.IsZero)
				{
					DivideByZero();
				}
				result = new Quadruple(s | ExpMask, 0);
			}
			else if (a.IsZero || b.IsInf)
			{
				result = new Quadruple(s, 0);
			}
			else
			{
				int e = Unpack(a, out ulong ah, out ulong al) - Unpack(b, out ulong bh, out ulong bl);
				al = al >> 1 | ah << 63;
				ah >>= 1;
				bl = bl >> 1 | bh << 63;
				bh >>= 1;
				// 120 quotient bits by restoring division; the remainder gives the sticky bit.
				ulong qh = 0, ql = 0;
				for (int i = 0; i < 120; i++)
				{
					qh = qh << 1 | ql >> 63;
					ql <<= 1;
					if (ah > bh || ah == bh && al >= bl)
					{
						ulong t = al;
						al -= bl;
						ah -= bh + (al > t ? 1UL : 0);
						ql |= 1;
					}
					ah = ah << 1 | al >> 63;
					al <<= 1;
				}
				result = RoundPack(s != 0, e - 119, qh, ql, (ah | al) != 0);
			}
		}

		public static Quadruple operator -(Quadruple v)
		{
			return new Quadruple(v.hi ^ Sign, v.lo);
		}

		public static bool operator ==(Quadruple a, Quadruple b)
		{
			return Compare(a, b) == 0;
		}

		public static bool operator !=(Quadruple a, Quadruple b)
		{
			return Compare(a, b) != 0;
		}

		/// <summary>
		/// &lt; and &gt; are signaling comparisons: a NaN operand raises Invalid.
		/// </summary>
		public static bool operator <(Quadruple a, Quadruple b)
		{
			return Ordered(a, b) < 0;
		}

		public static bool operator >(Quadruple a, Quadruple b)
		{
			return Ordered(a, b) == 1;
		}

		public override bool Equals(object obj)
		{
			return obj is Quadruple q && (this == q || IsNaN && q.IsNaN);
		}

		public override int GetHashCode()
		{
			return IsZero ? 0 : IsNaN ? -1 : (hi ^ lo).GetHashCode();
		}

		public static void Abs(ref Quadruple v, out Quadruple result)
		{
			result = new Quadruple(v.hi & ~Sign, v.lo);
		}

		public static void Max(ref Quadruple a, ref Quadruple b, out Quadruple result)
		{
			int c = Compare(a, b);
			result = c == 2 ? Nan(a, b) : c == 1 || c == 0 && (long)a.hi >= 0 ? a : b;
		}

		public static void Min(ref Quadruple a, ref Quadruple b, out Quadruple result)
		{
			int c = Compare(a, b);
			result = c == 2 ? Nan(a, b) : c == -1 || c == 0 && (long)a.hi < 0 ? a : b;
		}

		public static void Ceiling(ref Quadruple v, out Quadruple result)
		{
			result = Integral(v, 1);
		}

		public static void Floor(ref Quadruple v, out Quadruple result)
		{
			result = Integral(v, -1);
		}

		/// <summary>
		/// Halves go to the even neighbour, as with Math.Round.
		/// </summary>
		public static void Round(ref Quadruple v, out Quadruple result)
		{
			result = Integral(v, 0);
		}

		/// <summary>
		/// The part after the point, with the sign of v.
		/// </summary>
		public static void Fraction(ref Quadruple v, out Quadruple result)
		{
			Quadruple t = Integral(v, 2);
			Sub(ref v, ref t, out result);
		}

		/// <summary>
		/// The integer part; a NaN, or one below 0 or from 2^64 on, raises Invalid and gives 0.
		/// </summary>
		public static void Truncate(ref Quadruple v, out ulong result)
		{
			Quadruple t = Integral(v, 2);
			int e = t.IsNaN || t.IsInf ? 64 : t.IsZero ? -1 : ((int)(t.hi >> 48) & 0x7FFF) - 16383;
			result = 0;
			if (e >= 64 || e >= 0 && (long)t.hi < 0)
			{
				Invalid();
			}
			else if (e >= 0)
			{
				result = ((t.hi & FracMask | 1UL << 48) << 15 | t.lo >> 49) >> (63 - e);
			}
		}

		/// <summary>
		/// Exact.
		/// </summary>
		public static implicit operator Quadruple(double v)
		{
			ulong b = (ulong)BitConverter.DoubleToInt64Bits(v), f = b & 0xFFFFFFFFFFFFFUL;
			int e = (int)(b >> 52) & 0x7FF;
			if (e == 0x7FF)
			{
				Quadruple q = new Quadruple(b & Sign | ExpMask | f >> 4, f << 60);
				return f == 0 ? q : Nan(q, q);
			}
			if ((b << 1) == 0)
			{
				return new Quadruple(b & Sign, 0);
			}
			return RoundPack((long)b < 0, Math.Max(e, 1) - 1075, 0, f | (e != 0 ? 1UL << 52 : 0), false);
		}

		public static explicit operator double(Quadruple v)
		{
			ulong h, l;
			if (v.IsNaN)
			{
				v = Nan(v, v);
				l = 0x7FF0000000000000UL | (v.hi & FracMask) << 4 | v.lo >> 60;
			}
			else if (v.IsInf || v.IsZero)
			{
				l = v.IsInf ? 0x7FF0000000000000UL : 0;
			}
			else
			{
				int e = Unpack(v, out h, out l);
				Round(ref h, ref l, e, false, 52, 0x7FF);
			}
			return BitConverter.Int64BitsToDouble((long)(v.hi & Sign | l));
		}

		/// <summary>
		/// e^x. The argument is reduced to r = x - k ln 2 in 192-bit fixed point, the series for e^r
		/// is summed there, and the result is rounded once.
		/// </summary>
		public static Quadruple Exp(Quadruple x)
		{
			int e = (int)(x.hi >> 48) & 0x7FFF;
			if (x.IsNaN)
			{
				return Nan(x, x);
			}
			if (x.IsInf)
			{
				return (long)x.hi < 0 ? default(Quadruple) : x;
			}
			if (e < 16383 - 120)
			{
				// |x| < 2^-120: e^x rounds to 1.
				if (!x.IsZero)
				{
					Inexact();
				}
				return One;
			}
			int ex = Unpack(x, out ulong h, out ulong l);
			uint[] f = Fixed(Limbs(h, l), ex + 192);
			return ExpFixed((long)x.hi < 0 ? AddLimbs(new uint[7], f, true) : f);
		}

		/// <summary>
		/// e^f for a signed fixed-point f.
		/// </summary>
		private static Quadruple ExpFixed(uint[] f)
		{
			int k = (int)Math.Floor(((int)f[6] + f[5] / 4294967296.0) / 0.69314718055994531);
			uint[] kl = (uint[])Ln2Fixed.Clone();
			MulSmall(kl, (uint)Math.Abs(k));
			uint[] r = AddLimbs(f, kl, k >= 0);
			if ((int)r[6] < 0)
			{
				k--;
				r = AddLimbs(r, Ln2Fixed, false);
			}
			return FromFixed(ExpSeries(r, false), k - 192, false);
		}

		/// <summary>
		/// a^b as e^(b ln a), with b ln a kept in fixed point for a finite positive a and a finite
		/// nonzero b.
		/// </summary>
		public static Quadruple Pow(Quadruple a, Quadruple b)
		{
			if (a.IsNaN || a.IsInf || a.IsZero || (long)a.hi < 0 || b.IsNaN || b.IsInf || b.IsZero)
			{
				return Exp(b * Ln(a));
			}
			uint[] y = LnFixed(a);
			bool neg = (int)y[6] < 0;
			int e = Unpack(b, out ulong h, out ulong l);
			y = Fixed(MulLimbs(neg ? AddLimbs(new uint[7], y, true) : y, Limbs(h, l)), e);
			return ExpFixed(neg != (long)b.hi < 0 ? AddLimbs(new uint[7], y, true) : y);
		}

		private static Quadruple Ln(Quadruple a)
		{
			if (a.IsNaN)
			{
				return Nan(a, a);
			}
			if (a.IsZero)
			{
				DivideByZero();
				return new Quadruple(Sign | ExpMask, 0);
			}
			if ((long)a.hi < 0)
			{
				Invalid();
				return DefaultNaN;
			}
			if (a.IsInf || a == One)
			{
				return a.IsInf ? a : default(Quadruple);
			}
			uint[] y = LnFixed(a);
			bool neg = (int)y[6] < 0;
			return FromFixed(neg ? AddLimbs(new uint[7], y, true) : y, -192, neg);
		}

		/// <summary>
		/// ln a for a finite positive a, signed fixed point: a = m 2^e with m in [1, 2), ln m by
		/// Newton steps y += m e^-y - 1, then e ln 2 + ln m.
		/// </summary>
		private static uint[] LnFixed(Quadruple a)
		{
			int e = Unpack(a, out ulong h, out ulong l) + 127;
			uint[] m = Fixed(Limbs(h, l), 192 - 127), one = Fixed(new uint[] { 1 }, 192);
			uint[] y = Fixed(Limbs(0, (ulong)(Math.Log((h >> 11) / 4503599627370496.0) * 4611686018427387904.0)), 192 - 62);
			for (int i = 0; i < 3; i++)
			{
				y = AddLimbs(AddLimbs(y, MulFixed(m, ExpSeries(y, true)), false), one, true);
			}
			uint[] el = (uint[])Ln2Fixed.Clone();
			MulSmall(el, (uint)Math.Abs(e));
			return AddLimbs(y, el, e < 0);
		}

		/// <summary>
		/// About 34 significant digits, exact before the last one is rounded half to even, in the
		/// style of double's general format.
		/// </summary>
		public override string ToString()
		{
			if (IsNaN)
			{
				return "NaN";
			}
			string sign = (long)hi < 0 ? "-" : "";
			if (IsInf || IsZero)
			{
				return sign + (IsInf ? "Infinity" : "0");
			}
			// The value is the integer n = sig * 2^p * 5^-p / 10^-p for p < 0, else sig * 2^p.
			int e = (int)(hi >> 48) & 0x7FFF, p = Math.Max(e, 1) - 16495;
			ulong h = hi & FracMask | (e != 0 ? 1UL << 48 : 0);
			uint[] n = new uint[(Math.Max(p, 0) + Math.Max(-p, 0) * 7 / 3) / 32 + 6];
			n[0] = (uint)lo;
			n[1] = (uint)(lo >> 32);
			n[2] = (uint)h;
			n[3] = (uint)(h >> 32);
			for (int i = p; i > 0; i -= 31)
			{
				MulSmall(n, 1u << Math.Min(i, 31));
			}
			for (int i = -p; i > 0; i -= 13)
			{
				MulSmall(n, (uint)Math.Pow(5, Math.Min(i, 13)));
			}
			List<string> parts = new List<string>();
			while (!IsZeroLimbs(n))
			{
				parts.Insert(0, DivSmall(n, 1000000000).ToString("D9"));
			}
			string digits = string.Concat(parts).TrimStart('0');
			int x10 = digits.Length - 1 - Math.Max(-p, 0);
			if (digits.Length > 34)
			{
				char[] c = digits.Substring(0, 34).ToCharArray();
				bool up = digits[34] > '5' || digits[34] == '5' && (digits.Substring(35).TrimEnd('0').Length > 0 || (c[33] & 1) == 1);
				for (int i = 33; up && i >= 0; i--)
				{
					up = c[i] == '9';
					c[i] = up ? '0' : (char)(c[i] + 1);
				}
				digits = (up ? "1" : "") + new string(c);
				x10 += up ? 1 : 0;
			}
			digits = digits.Substring(0, Math.Min(digits.Length, 34)).TrimEnd('0');
			if (x10 < -5 || x10 >= 34)
			{
				return sign + digits.Substring(0, 1) + (digits.Length > 1 ? "." + digits.Substring(1) : "") + "E" + (x10 < 0 ? "-" : "+") + Math.Abs(x10).ToString("00");
			}
			if (x10 < 0)
			{
				return sign + "0." + new string('0', -x10 - 1) + digits;
			}
			digits = digits.PadRight(x10 + 1, '0');
			return sign + digits.Substring(0, x10 + 1) + (digits.Length > x10 + 1 ? "." + digits.Substring(x10 + 1) : "");
		}

		/// <summary>
		/// -1 below, 0 equal (+0 == -0), 1 above, 2 unordered (a NaN).
		/// </summary>
		private static int Compare(Quadruple a, Quadruple b)
		{
			if (a.IsNaN || b.IsNaN)
			{
				return 2;
			}
			if (a.IsZero && b.IsZero || a.hi == b.hi && a.lo == b.lo)
			{
				return 0;
			}
			if ((a.hi ^ b.hi) >= Sign)
			{
				return (long)a.hi < 0 ? -1 : 1;
			}
			return MagLess(a, b) != (long)a.hi < 0 ? -1 : 1;
		}

		private static int Ordered(Quadruple a, Quadruple b)
		{
			int c = Compare(a, b);
			if (c == 2)
			{
				Invalid();
			}
			return c;
		}

		private static bool MagLess(Quadruple a, Quadruple b)
		{
			ulong ah = a.hi & ~Sign, bh = b.hi & ~Sign;
			return ah < bh || ah == bh && a.lo < b.lo;
		}

		/// <summary>
		/// A NaN operand gives a quiet NaN, the first one's payload kept; a signaling one raises
		/// Invalid.
		/// </summary>
		private static Quadruple Nan(Quadruple a, Quadruple b)
		{
			if (a.IsNaN && (a.hi & Quiet) == 0 || b.IsNaN && (b.hi & Quiet) == 0)
			{
				Invalid();
			}
			Quadruple n = a.IsNaN ? a : b;
			return new Quadruple(n.hi | Quiet, n.lo);
		}

		/// <summary>
		/// Rounds v to an integer: mode -1 down, 1 up, 0 to nearest even, 2 toward zero.
		/// </summary>
		private static Quadruple Integral(Quadruple v, int mode)
		{
			int e = (int)(v.hi >> 48) & 0x7FFF;
			if (v.IsNaN)
			{
				return Nan(v, v);
			}
			if (e >= 16495 || v.IsZero)
			{
				return v;
			}
			bool neg = (long)v.hi < 0;
			ulong h = (v.hi & FracMask | (e != 0 ? 1UL << 48 : 0)) << 2 | v.lo >> 62, l = v.lo << 2;
			ShrJam(ref h, ref l, 16495 - Math.Max(e, 1));
			ulong rem = l & 3;
			l = l >> 2 | h << 62;
			h >>= 2;
			if ((mode == 0 ? rem > 2 || rem == 2 && (l & 1) != 0 : rem != 0 && mode == (neg ? -1 : 1)) && ++l == 0)
			{
				h++;
			}
			return (h | l) == 0 ? new Quadruple(v.hi & Sign, 0) : RoundPack(neg, 0, h, l, false);
		}

		/// <summary>
		/// The significand of a finite nonzero q with its leading bit at bit 127 of h:l; returns e
		/// with q = h:l * 2^e.
		/// </summary>
		private static int Unpack(Quadruple q, out ulong h, out ulong l)
		{
			int e = (int)(q.hi >> 48) & 0x7FFF;
			h = q.hi & FracMask | (e != 0 ? 1UL << 48 : 0);
			l = q.lo;
			return Normalize(ref h, ref l, Math.Max(e, 1) - 16495);
		}

		private static int Normalize(ref ulong h, ref ulong l, int e)
		{
			if (h == 0)
			{
				h = l;
				l = 0;
				e -= 64;
			}
			for (; (long)h >= 0; e--)
			{
				h = h << 1 | l >> 63;
				l <<= 1;
			}
			return e;
		}

		/// <summary>
		/// Shifts h:l right by n, OR-ing every lost bit into bit 0.
		/// </summary>
		private static void ShrJam(ref ulong h, ref ulong l, int n)
		{
			ulong lost = 0;
			if (n >= 128)
			{
				lost = h | l;
				h = l = 0;
			}
			for (; n > 0 && n < 128; n--)
			{
				lost |= l & 1;
				l = l >> 1 | h << 63;
				h >>= 1;
			}
			if (lost != 0)
			{
				l |= 1;
			}
		}

		/// <summary>
		/// (h:l, plus a bit below it when sticky) * 2^e as a binary128, nonzero.
		/// </summary>
		private static Quadruple RoundPack(bool neg, int e, ulong h, ulong l, bool sticky)
		{
			Round(ref h, ref l, e, sticky, 112, 0x7FFF);
			return new Quadruple(neg ? h | Sign : h, l);
		}

		/// <summary>
		/// Rounds nonzero (h:l, sticky) * 2^e to nearest even in the format with fb fraction bits and
		/// all-ones exponent emax, leaving its bits without the sign in h:l. Tininess is taken before
		/// rounding.
		/// </summary>
		private static void Round(ref ulong h, ref ulong l, int e, bool sticky, int fb, int emax)
		{
			e = Normalize(ref h, ref l, e) + 127 + (emax >> 1);
			if (sticky)
			{
				l |= 1;
			}
			bool tiny = e <= 0;
			ulong rem = 1;
			if (e >= emax)
			{
				h = l = 0;
				e = emax + 1;
			}
			else
			{
				// Keep fb + 1 bits, a half bit and a sticky bit.
				ShrJam(ref h, ref l, 125 - fb + (tiny ? 1 - e : 0));
				e = tiny ? 1 : e;
				rem = l & 3;
				l = l >> 2 | h << 62;
				h >>= 2;
				if ((rem > 2 || rem == 2 && (l & 1) != 0) && ++l == 0)
				{
					h++;
				}
			}
			// The leading bit, or a carry out of rounding, adds itself to the exponent.
			if (fb >= 64)
			{
				h += (ulong)(e - 1) << (fb - 64);
			}
			else
			{
				l += (ulong)(e - 1) << fb;
			}
			if (rem != 0)
			{
				if (tiny)
				{
					Underflow();
				}
				if ((fb >= 64 ? h >> (fb - 64) : l >> fb) == (ulong)emax)
				{
					Overflow();
				}
				Inexact();
			}
		}

		// Fixed point for Exp and Ln: 7 limbs of 32 bits, least significant first, 192 fraction
		// bits, two's complement.

		/// <summary>
		/// The unsigned limbs src * 2^s in fixed point, bits below it dropped; above 2^16, where
		/// e^x overflows or underflows anyway, 2^16.
		/// </summary>
		private static uint[] Fixed(uint[] src, int s)
		{
			uint[] a = new uint[7];
			for (int i = 0; i < src.Length * 32; i++)
			{
				if ((src[i >> 5] >> i & 1) != 0 && i + s >= 0)
				{
					if (i + s > 192 + 16)
					{
						return Fixed(new uint[] { 1 }, 192 + 16);
					}
					a[(i + s) >> 5] |= 1u << (i + s);
				}
			}
			return a;
		}

		private static uint[] Limbs(ulong h, ulong l)
		{
			return new[] { (uint)l, (uint)(l >> 32), (uint)h, (uint)(h >> 32) };
		}

		/// <summary>
		/// Rounds a nonzero unsigned fixed value a * 2^e; the value is never exact, so it is
		/// inexact.
		/// </summary>
		private static Quadruple FromFixed(uint[] a, int e, bool neg)
		{
			a = (uint[])a.Clone();
			for (; (int)a[6] >= 0; e--)
			{
				MulSmall(a, 2);
			}
			return RoundPack(neg, e + 96, (ulong)a[6] << 32 | a[5], (ulong)a[4] << 32 | a[3], true);
		}

		/// <summary>
		/// e^r, or e^-r when neg, for 0 &lt;= r &lt; 1 by its series.
		/// </summary>
		private static uint[] ExpSeries(uint[] r, bool neg)
		{
			uint[] sum = Fixed(new uint[] { 1 }, 192), term = sum;
			for (uint n = 1; ; n++)
			{
				term = MulFixed(term, r);
				DivSmall(term, n);
				if (IsZeroLimbs(term))
				{
					return sum;
				}
				sum = AddLimbs(sum, term, neg && (n & 1) == 1);
			}
		}

		private static uint[] AddLimbs(uint[] a, uint[] b, bool subtract)
		{
			uint[] r = new uint[a.Length];
			long c = 0;
			for (int i = 0; i < a.Length; i++)
			{
				c += (long)a[i] + (subtract ? -(long)b[i] : b[i]);
				r[i] = (uint)c;
				c >>= 32;
			}
			return r;
		}

		private static uint[] MulFixed(uint[] a, uint[] b)
		{
			uint[] r = new uint[7];
			Array.Copy(MulLimbs(a, b), 6, r, 0, 7);
			return r;
		}

		private static uint[] MulLimbs(uint[] a, uint[] b)
		{
			uint[] p = new uint[a.Length + b.Length];
			for (int i = 0; i < a.Length; i++)
			{
				ulong c = 0;
				for (int j = 0; j < b.Length; j++)
				{
					c += (ulong)a[i] * b[j] + p[i + j];
					p[i + j] = (uint)c;
					c >>= 32;
				}
				p[i + b.Length] = (uint)c;
			}
			return p;
		}

		private static void MulSmall(uint[] a, uint k)
		{
			ulong c = 0;
			for (int i = 0; i < a.Length; i++)
			{
				c += (ulong)a[i] * k;
				a[i] = (uint)c;
				c >>= 32;
			}
		}

		/// <summary>
		/// Divides a in place, returning the remainder.
		/// </summary>
		private static uint DivSmall(uint[] a, uint d)
		{
			ulong r = 0;
			for (int i = a.Length - 1; i >= 0; i--)
			{
				r = r << 32 | a[i];
				a[i] = (uint)(r / d);
				r %= d;
			}
			return (uint)r;
		}

		private static bool IsZeroLimbs(uint[] a)
		{
			return Array.TrueForAll(a, w => w == 0);
		}
	}
}

namespace d
{
	/// <summary>
	/// The process-wide switches behind Quadruple's Enable...Exception properties.
	/// </summary>
	internal static class Module1
	{
		internal static bool enableOverflowException;

		internal static bool enableUnderflowException;

		internal static bool enableDivideByZeroException;

		internal static bool enableInvalidException;

		internal static bool enableInexactException;
	}
}
