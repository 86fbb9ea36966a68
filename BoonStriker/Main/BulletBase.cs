/*
 * Shared base for bullets. It turns a region attached to the bullet into an attack area aimed at
 * one target type, and ends the bullet on its first hit.
 */
using Symedor.GameEngine.Geometry;
using Symedor.GameEngine.DxLib;
using DxLibDLL;
using Symedor.GameEngine.SimpleAction;
using DxDrawParameter = Symedor.GameEngine.DxLib.Graphics.DxDrawParameter;
using Symedor.GameEngine.DxLib.Graphics;
using Symedor.GameEngine.Region;

namespace BoonStriker.Main
{
    public abstract class BulletBase : MainSceneObjectBase
    {
        /// <summary>
        /// Builds a centred square. Size 4 spans -2 to 2, and an odd size leans right and down.
        /// </summary>
        public BulletBase( MainScene scene, int size, TargetTypes targetType ) 
            :this(scene, new RectangleRegion(-size / 2, -size / 2, size, size), targetType )
        {
        }

        public BulletBase(MainScene scene, RegionBase region, TargetTypes targetType) : base(scene)
        {
            region.Parent = this;
            AttackRegion = new RegionEx<TargetTypes>(region, targetType, 100, false, 4);
        }

        public override void Attacked( ISceneObject<TargetTypes> target )
        {
            base.Attacked(target);
            Life = 0;
        }
    }
}
