/*
 * Builds RegionEx hit regions for enemies. Attack regions target the player, with an after-attack
 * value that defaults to 20; damage regions target enemies, with 0. In both, the flag after power
 * is true exactly when power is negative.
 */
using Symedor.GameEngine.SimpleAction;
using Symedor.GameEngine.Region;
using BoonStriker.Common;
using Symedor.GameEngine.Geometry;
namespace BoonStriker.Main
{
  public static class RegionExFactory
  {
    public static RegionEx<TargetTypes> CreateEnemyAttackRegion(IRegion region, int power)
    {
      return CreateEnemyAttackRegion(region, power, 20);
    }
    public static RegionEx<TargetTypes> CreateEnemyAttackRegion(IRegion region, int power, int afterAttackInvincibleWindow)
    {
      return new RegionEx<TargetTypes>(region, TargetTypes.Player, power, power < 0, afterAttackInvincibleWindow);
    }
    
    public static RegionEx<TargetTypes> CreateEnemyDamageRegion(IRegion region, int power)
    {
      return new RegionEx<TargetTypes>(region, TargetTypes.Enemy, power, power < 0, 0);
    }
  }
}
