/*
 * NONE is zero; the eight enemy stages follow as one through eight.
 */
namespace BoonStriker.Common
{
	/// <summary>
	/// ボス戦の順番を定義する識別子です。
	/// </summary>
	public enum StageId
	{
		NONE = 0,

		CHARGE_ENEMY,
		SPLASH_ENEMY,
		SLASH_ENEMY,
		LASER_ENEMY,
		MIST_ENEMY,
		CRAWL_ENEMY,
		WEIGHT_THROWING_ENEMY,
		TORNADO_ENEMY,
	}
}
