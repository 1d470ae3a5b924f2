using System;
using System.Globalization;
using System.Numerics;

namespace BigNumbers
{
	/// <summary>
	/// The game's number for amounts that outgrow long (gold, hp, costs). A fixed-point decimal: the
	/// value times 10^DIGITS is kept in a BigInteger, so rates such as 1.15 stay exact to 18 places.
	/// A struct, so an unset field or array slot is 0. ToString gives the plain decimal text that
	/// the string conversion parses back (the save keeps numbers as that text).
	/// </summary>
	[Serializable]
	public struct BigNumber
	{
		const int DIGITS = 18;
		static readonly BigInteger ONE = BigInteger.Pow(10, DIGITS);

		BigInteger v;	// value * 10^DIGITS

		public BigNumber(int value) { v = value * ONE; }

		static BigNumber Scaled(BigInteger scaled) { BigNumber n = new BigNumber(); n.v = scaled; return n; }

		public static implicit operator BigNumber(int x) { return new BigNumber(x); }
		public static implicit operator BigNumber(long x) { return Scaled(x * ONE); }
		// Floats go through their shortest text, so 1.15f is 1.15 and not 1.1499999761...
		// A float that is not finite (1f / 0 where a splash meets no collider) has no decimal form: 0.
		public static implicit operator BigNumber(float x) { return float.IsFinite(x) ? Parse(x.ToString("R", CultureInfo.InvariantCulture)) : 0; }
		public static implicit operator BigNumber(double x) { return Parse(x.ToString("R", CultureInfo.InvariantCulture)); }
		public static implicit operator BigNumber(string s) { return Parse(s); }

		/// <summary>Reads "123", "-0.5", "1.5E+20"; null or empty is 0. Digits past 18 places are cut.</summary>
		static BigNumber Parse(string s)
		{
			s = s == null ? "" : s.Trim();
			int exp = 0, e = s.IndexOfAny(new char[] { 'e', 'E' });
			if (e >= 0)
			{
				exp = int.Parse(s.Substring(e + 1), CultureInfo.InvariantCulture);
				s = s.Substring(0, e);
			}
			bool neg = s.StartsWith("-");
			if (neg || s.StartsWith("+")) s = s.Substring(1);
			int dot = s.IndexOf('.');
			string digits = dot < 0 ? s : s.Remove(dot, 1);
			int shift = DIGITS + exp - (dot < 0 ? 0 : s.Length - dot - 1);
			BigInteger d = digits.Length == 0 ? BigInteger.Zero : BigInteger.Parse(digits, NumberStyles.None, CultureInfo.InvariantCulture);
			d = shift >= 0 ? d * BigInteger.Pow(10, shift) : d / BigInteger.Pow(10, -shift);
			return Scaled(neg ? -d : d);
		}

		public static BigNumber operator +(BigNumber a, BigNumber b) { return Scaled(a.v + b.v); }
		public static BigNumber operator -(BigNumber a, BigNumber b) { return Scaled(a.v - b.v); }
		public static BigNumber operator *(BigNumber a, BigNumber b) { return Scaled(a.v * b.v / ONE); }
		public static BigNumber operator /(BigNumber a, BigNumber b) { BigInteger r, q = BigInteger.DivRem(a.v * ONE, b.v, out r); return Scaled(BigInteger.Abs(r) * 2 >= BigInteger.Abs(b.v) ? q + a.v.Sign * b.v.Sign : q); }

		public static bool operator ==(BigNumber a, BigNumber b) { return a.v == b.v; }
		public static bool operator !=(BigNumber a, BigNumber b) { return a.v != b.v; }
		public static bool operator <(BigNumber a, BigNumber b) { return a.v < b.v; }
		public static bool operator >(BigNumber a, BigNumber b) { return a.v > b.v; }
		public static bool operator <=(BigNumber a, BigNumber b) { return a.v <= b.v; }
		public static bool operator >=(BigNumber a, BigNumber b) { return a.v >= b.v; }
		public override bool Equals(object o) { return o is BigNumber && ((BigNumber)o).v == v; }
		public override int GetHashCode() { return v.GetHashCode(); }

		/// <summary>Integer powers multiply exactly (to 18 places); a negative power divides.</summary>
		public BigNumber Pow(int n)
		{
			if (n < 0) return 1 / Pow(-n);
			BigNumber r = 1, b = this;
			for (; n > 0; n >>= 1)
			{
				if ((n & 1) != 0) r *= b;
				if (n > 1) b *= b;
			}
			return r;
		}

		public BigNumber Pow(float n) { return Pow((BigNumber)n); }

		/// <summary>A whole exponent is an exact power; a fractional one goes through double, or through
		/// 10^(n * log10 x) with 17 significant digits when the result is past double's range.</summary>
		public BigNumber Pow(BigNumber n)
		{
			if (n.v % ONE == 0 && BigInteger.Abs(n.v / ONE) <= int.MaxValue) return Pow((int)(n.v / ONE));
			double r = Math.Pow(ToDouble(), n.ToDouble());
			if (!double.IsInfinity(r)) return r;
			double l = n.ToDouble() * (BigInteger.Log10(v) - DIGITS);
			int k = (int)Math.Floor(l) - 16;
			return Scaled(new BigInteger(Math.Pow(10, l - k)) * BigInteger.Pow(10, k + DIGITS));
		}

		/// <summary>Rounds to the given decimal places, halves away from zero.</summary>
		public BigNumber Round(int decimals)
		{
			BigInteger unit = BigInteger.Pow(10, DIGITS - decimals), r;
			BigInteger q = BigInteger.DivRem(v, unit, out r);
			if (BigInteger.Abs(r) * 2 >= unit) q += v.Sign;
			return Scaled(q * unit);
		}

		double ToDouble() { return (double)(v / ONE) + (double)(v % ONE) / 1e18; }

		/// <summary>The integer part (cut toward zero) as digits, e.g. "12" for 12.8.</summary>
		public string ToIntString() { return (v / ONE).ToString(CultureInfo.InvariantCulture); }

		public string ToFullString() { return ToString(); }

		/// <summary>Every digit, with the fraction when there is one: "12", "12.8", "-0.5".</summary>
		public override string ToString()
		{
			BigInteger r, q = BigInteger.DivRem(BigInteger.Abs(v), ONE, out r);
			string s = q.ToString(CultureInfo.InvariantCulture);
			if (!r.IsZero) s += "." + r.ToString(CultureInfo.InvariantCulture).PadLeft(DIGITS, '0').TrimEnd('0');
			return v.Sign < 0 ? "-" + s : s;
		}
	}
}
