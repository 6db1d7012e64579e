// Stand-in for ScottGarland.BigInteger (an arbitrary-size integer class), handing on to System.Numerics.BigInteger.
using System.Globalization;
using N = System.Numerics.BigInteger;

namespace ScottGarland
{
	// A class, as the scripts use it: arrays of it start as null and it is compared with null.
	public sealed class BigInteger
	{
		readonly N v;

		public BigInteger() { }
		public BigInteger(long value) { v = value; }
		public BigInteger(string digits) { v = N.Parse(digits, NumberStyles.AllowLeadingSign | NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite, CultureInfo.InvariantCulture); }
		BigInteger(N value) { v = value; }

		public static implicit operator BigInteger(long value) => new BigInteger(value);

		public static BigInteger operator +(BigInteger a, BigInteger b) => new BigInteger(a.v + b.v);
		public static BigInteger operator -(BigInteger a, BigInteger b) => new BigInteger(a.v - b.v);
		public static BigInteger operator *(BigInteger a, BigInteger b) => new BigInteger(a.v * b.v);
		public static BigInteger operator /(BigInteger a, BigInteger b) => new BigInteger(a.v / b.v);
		public static BigInteger operator %(BigInteger a, BigInteger b) => new BigInteger(a.v % b.v);

		public static bool operator ==(BigInteger a, BigInteger b) => a is null ? b is null : b is not null && a.v == b.v;
		public static bool operator !=(BigInteger a, BigInteger b) => !(a == b);
		public static bool operator <(BigInteger a, BigInteger b) => a.v < b.v;
		public static bool operator >(BigInteger a, BigInteger b) => a.v > b.v;
		public static bool operator <=(BigInteger a, BigInteger b) => a.v <= b.v;
		public static bool operator >=(BigInteger a, BigInteger b) => a.v >= b.v;

		public int CompareTo(BigInteger other) => v.CompareTo(other.v);
		public static int ToInt32(BigInteger value) => (int)value.v;
		public override bool Equals(object obj) => obj is BigInteger b && b.v == v;
		public override int GetHashCode() => v.GetHashCode();
		public override string ToString() => v.ToString(CultureInfo.InvariantCulture);
	}
}
