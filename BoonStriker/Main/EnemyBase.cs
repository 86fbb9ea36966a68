/*
 * Gives each enemy an attack region carrying its attack power and a damage region carrying its
 * defense power. Both regions start without a shape until a subclass assigns one.
 */
using BoonStriker.Common;
using Symedor.GameEngine.Geometry;
using Symedor.GameEngine.Graphics;
using Symedor.GameEngine.Region;
using Symedor.GameEngine.SimpleAction;

namespace BoonStriker.Main
{
    public abstract class EnemyBase : MainSceneObjectBase
    {
        public EnemyBase(MainScene scene, int maxLife, int attackPower, int defensePower) : base(scene, maxLife)
        {
            AttackRegion = RegionExFactory.CreateEnemyAttackRegion(null, attackPower);
            DamageRegion = RegionExFactory.CreateEnemyDamageRegion(null, defensePower);
        }
    }
}
