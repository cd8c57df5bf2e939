// Stand-in for Anti-Cheat Toolkit's ObscuredFloat: a float whose bits are kept XOR-ed with a random key, used like a float.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredFloat : IEquatable<ObscuredFloat>
	{
		static readonly Random keys = new Random();

		int key;
		int hidden;

		ObscuredFloat(float value)
		{
			lock (keys)
				key = keys.Next();
			hidden = BitConverter.SingleToInt32Bits(value) ^ key;
		}

		float Value
		{
			get { return BitConverter.Int32BitsToSingle(hidden ^ key); }
		}

		public static implicit operator ObscuredFloat(float value)
		{
			return new ObscuredFloat(value);
		}

		public static implicit operator float(ObscuredFloat value)
		{
			return value.Value;
		}

		public bool Equals(ObscuredFloat other)
		{
			return Value.Equals(other.Value);
		}

		public override bool Equals(object obj)
		{
			return obj is ObscuredFloat && Equals((ObscuredFloat)obj);
		}

		public override int GetHashCode()
		{
			return Value.GetHashCode();
		}

		public override string ToString()
		{
			return Value.ToString();
		}
	}
}
