/*
 * A steppable, positioned scene object whose attack and damage zones are matched by target type to
 * trigger Attacked and Damaged, and whose collision region is tested against terrain.
 */
using Symedor.GameEngine.Geometry;
using Symedor.GameEngine.Graphics;
using Symedor.GameEngine.Region;
using Symedor.GameEngine.Util;

namespace Symedor.GameEngine.SimpleAction
{
    public interface ISceneObject<T> : ISteppable, IPositionable
    {
        void Attacked(ISceneObject<T> target);
        void Damaged(ISceneObject<T> attacker);

        RegionEx<T> AttackRegion { get; }
        RegionEx<T> DamageRegion { get; }

        IRegion CollisionRegion { get; }
    }
}
