namespace BoonStriker.Common
{
	/// <summary>
	/// クリア時の評価ランクです。
	/// </summary>
	public enum ResultRank
	{
		/// <summary>
		/// S is the best rank and D is the worst.
		/// </summary>
		S = 0,
		A,
		B,
		C,
		D,
	}
}
