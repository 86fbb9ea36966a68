/*
 * Bundles a hit zone with its combat settings: a target-type value matched bitwise against other
 * zones, a power that the damage side divides attacker power by, invincibility, and the post-hit
 * invincibility window it grants to whatever it damages. The constructors chain, so Power is 100
 * unless one is given.
 */
using Symedor.GameEngine.Region;

namespace Symedor.GameEngine.SimpleAction
{
    public class RegionEx<T>
    {
        #region プロパティ
        public IRegion Region { get; set; }

        public int Power { get; set; }

        public bool Invincible { get; set; }

        public T TargetType { get; set; }

        public int AfterDamageInvincibleWindow { get; set; }
        #endregion

        public RegionEx()
        {
            Power = 100;
        }

        public RegionEx(IRegion region, T targetType)
            : this()
        {
            Region = region;
            TargetType = targetType;
        }

        public RegionEx(IRegion region, T targetType, int power, bool invincible = false, int afterDamageInvincibleWindow = 0)
            : this(region, targetType)
        {
            Power = power;
            Invincible = invincible;
            AfterDamageInvincibleWindow = afterDamageInvincibleWindow;
        }
    }
}
