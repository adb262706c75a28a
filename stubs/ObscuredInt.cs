// Stand-in for the anti-cheat library's ObscuredInt (CodeStage.AntiCheat.ObscuredTypes): an int
// kept XOR-ed with a random key. Not the library's code.
namespace CodeStage.AntiCheat.ObscuredTypes {
	/// <summary>
	/// An int hidden in memory.
	/// </summary>
	public struct ObscuredInt {
		/// <summary>
		/// Source of keys.
		/// </summary>
		static readonly System.Random KeyRandom = new System.Random ();
		/// <summary>
		/// This value's key.
		/// </summary>
		readonly int Key;
		/// <summary>
		/// The value XOR the key.
		/// </summary>
		readonly int HiddenValue;

		/// <summary>
		/// Hides a value under a new key.
		/// </summary>
		ObscuredInt (int value) {
			Key = KeyRandom.Next ();
			HiddenValue = value ^ Key;
		}

		/// <summary>
		/// Hides an int.
		/// </summary>
		public static implicit operator ObscuredInt (int value) {
			return new ObscuredInt (value);
		}
		/// <summary>
		/// The int hidden.
		/// </summary>
		public static implicit operator int (ObscuredInt value) {
			return value.HiddenValue ^ value.Key;
		}
		/// <summary>
		/// One more.
		/// </summary>
		public static ObscuredInt operator ++ (ObscuredInt value) {
			return (int)value + 1;
		}
		/// <summary>
		/// One less.
		/// </summary>
		public static ObscuredInt operator -- (ObscuredInt value) {
			return (int)value - 1;
		}
		/// <summary>
		/// The int as text.
		/// </summary>
		public override string ToString () {
			return ((int)this).ToString ();
		}
	}
}
