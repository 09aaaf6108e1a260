/*
 * Stand-in for the third-party BigInteger2 library the game keeps its money in. That library
 * cannot be had here, so this class gives the members the game calls on top of
 * System.Numerics.BigInteger: the constructors, conversions from int and long, arithmetic,
 * comparisons and decimal ToString. Values are immutable; every operator returns a new object.
 */
using System;
using Num = System.Numerics.BigInteger;

namespace BigInteger2
{
    public class BigInteger
    {
        private readonly Num value;

        private BigInteger(Num value) { this.value = value; }

        public BigInteger() : this(Num.Zero) { }

        public BigInteger(long value) : this(new Num(value)) { }

        /// <summary>Parses an optionally signed whole number written in the given radix (2 to 36).</summary>
        public BigInteger(string text, int radix) : this(Parse(text, radix)) { }

        private static Num Parse(string text, int radix)
        {
            if (text == null) throw new ArgumentNullException(nameof(text));
            if (radix < 2 || radix > 36) throw new ArgumentOutOfRangeException(nameof(radix));
            string s = text.Trim();
            bool negative = s.StartsWith("-");
            if (negative || s.StartsWith("+")) s = s.Substring(1);
            if (s.Length == 0) throw new FormatException("No digits in \"" + text + "\"");
            Num result = Num.Zero;
            foreach (char c in s)
            {
                int digit = char.IsDigit(c) ? c - '0'
                    : char.IsAsciiLetter(c) ? char.ToLowerInvariant(c) - 'a' + 10 : radix;
                if (digit >= radix) throw new FormatException("Bad digit '" + c + "' for radix " + radix + " in \"" + text + "\"");
                result = result * radix + digit;
            }
            return negative ? -result : result;
        }

        public static implicit operator BigInteger(int v) { return new BigInteger(v); }
        public static implicit operator BigInteger(long v) { return new BigInteger(v); }

        public static BigInteger operator +(BigInteger a, BigInteger b) { return new BigInteger(a.value + b.value); }
        public static BigInteger operator -(BigInteger a, BigInteger b) { return new BigInteger(a.value - b.value); }
        public static BigInteger operator *(BigInteger a, BigInteger b) { return new BigInteger(a.value * b.value); }
        /// <summary>Whole-number division, truncating toward zero.</summary>
        public static BigInteger operator /(BigInteger a, BigInteger b) { return new BigInteger(a.value / b.value); }
        public static BigInteger operator -(BigInteger a) { return new BigInteger(-a.value); }

        public static bool operator <(BigInteger a, BigInteger b) { return a.value < b.value; }
        public static bool operator >(BigInteger a, BigInteger b) { return a.value > b.value; }
        public static bool operator <=(BigInteger a, BigInteger b) { return a.value <= b.value; }
        public static bool operator >=(BigInteger a, BigInteger b) { return a.value >= b.value; }
        public static bool operator ==(BigInteger a, BigInteger b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (a is null || b is null) return false;
            return a.value == b.value;
        }
        public static bool operator !=(BigInteger a, BigInteger b) { return !(a == b); }

        public override bool Equals(object obj) { return obj is BigInteger other && value == other.value; }
        public override int GetHashCode() { return value.GetHashCode(); }

        /// <summary>Plain decimal digits with a leading '-' when negative, no grouping.</summary>
        public override string ToString() { return value.ToString(System.Globalization.CultureInfo.InvariantCulture); }
    }
}
