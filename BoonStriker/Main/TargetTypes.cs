using System;

namespace BoonStriker.Main
{
	/// <summary>
	/// 領域に全身判定を行わせる効果の対象を設定する値です。
	/// </summary>
	[Flags()]
	public enum TargetTypes : int
	{
		/// <summary>
		/// 地形オブジェクトを対象にします。
		/// </summary>
		Terrain = 0x01,

		/// <summary>
		/// プレイヤーを対象にします。
		/// </summary>
		Player = 0x02,

		/// <summary>
		/// 敵を対象にします。
		/// </summary>
		Enemy = 0x04,
	}
}
