// Stand-in for ScottGarland's BigInteger: every operation is handed on to
// System.Numerics.BigInteger.
using System.Globalization;

namespace ScottGarland
{
	public struct BigInteger
	{
		readonly System.Numerics.BigInteger value;

		BigInteger(System.Numerics.BigInteger value)
		{
			this.value = value;
		}

		public BigInteger(string digits)
		{
			value = System.Numerics.BigInteger.Parse(digits, CultureInfo.InvariantCulture);
		}

		public BigInteger(long number)
		{
			value = number;
		}

		public static implicit operator BigInteger(long number) { return new BigInteger(number); }

		public static BigInteger operator +(BigInteger a, BigInteger b) { return new BigInteger(a.value + b.value); }
		public static BigInteger operator -(BigInteger a, BigInteger b) { return new BigInteger(a.value - b.value); }
		public static BigInteger operator *(BigInteger a, BigInteger b) { return new BigInteger(a.value * b.value); }
		public static BigInteger operator /(BigInteger a, BigInteger b) { return new BigInteger(a.value / b.value); }

		public static bool operator <(BigInteger a, BigInteger b) { return a.value < b.value; }
		public static bool operator >(BigInteger a, BigInteger b) { return a.value > b.value; }
		public static bool operator <=(BigInteger a, BigInteger b) { return a.value <= b.value; }
		public static bool operator >=(BigInteger a, BigInteger b) { return a.value >= b.value; }
		public static bool operator ==(BigInteger a, BigInteger b) { return a.value == b.value; }
		public static bool operator !=(BigInteger a, BigInteger b) { return a.value != b.value; }

		public override bool Equals(object other) { return other is BigInteger number && number.value == value; }
		public override int GetHashCode() { return value.GetHashCode(); }
		public override string ToString() { return value.ToString(CultureInfo.InvariantCulture); }
	}
}
