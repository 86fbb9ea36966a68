/*
 * Base for main-scene objects. It sets 8 fractional position bits, sets life from the constructor,
 * plays a hit sound on non-fatal damage, and offers two explosion death sequences.
 * AvoidMovingObject shifts this object by the displacement a touching object made over its last
 * step. If the shift frees it from that object, a halving search runs between the old and shifted
 * positions against terrain.
 */
using System;
using System.Collections.Generic;
using BoonStriker.Common;
using DxLibDLL;
using Symedor.GameEngine.DxLib.Graphics;
using Symedor.GameEngine.Geometry;
using Symedor.GameEngine.Graphics;
using Symedor.GameEngine.Region;
using Symedor.GameEngine.SimpleAction;

namespace BoonStriker.Main
{
    public abstract class MainSceneObjectBase : CommonSceneObjectBase<TargetTypes, MainScene>
    {
        public MainSceneObjectBase(MainScene scene) : this(scene, 1)
        {
        }

        public MainSceneObjectBase(MainScene scene, int maxLife) : base(scene)
        {
            PositionFractionalBitCount = 8;
            MaxLife = maxLife;
            Life = maxLife;
        }

        public override void Damaged(ISceneObject<TargetTypes> attacker)
        {
            var tmpLifeOld = Life;
            base.Damaged(attacker);
            // Only a life drop that leaves life above zero plays the sound; killing blows and hits
            // that cost no life stay silent.
            if (Life < tmpLifeOld && Life > 0) SceneContext.Sound.hit.Play();
        }

        /// <summary>
        /// Eight steps, each drawing the next explosion image at the object's position.
        /// </summary>
        protected IEnumerator<object> GetSmallExplodeDeathEnumerator()
        {
            for (var i = 0; i < 8; ++i)
            {
                AddDrawable(SceneContext.Image.explosion[i], SceneBase.ZOrder.EXPLOSION, null);
                yield return null;
            }
        }

        protected IEnumerator<object> GetExplodeDeathEnumerator()
        {
            SceneContext.Sound.tiun.Play();

            var tmpWeights = new double[8];
            // The weights are sines at 45-degree steps; pairing index j with j+2 (90 degrees
            // ahead) yields the cosine, so the 8 copies form a ring.
            for (var i = 0; i < 8; ++i) tmpWeights[i] = Math.Sin(i * Math.PI / 4);

            for (var i = 0; i < 128; ++i)
            {
                var tmpImage = SceneContext.Image.explosion[i % 8];
                // On each of the 128 steps, 8 copies sit on a ring of radius 4*i; for example, the
                // radius is 200 at step 50.
                for (var j = 0; j < 8; ++j)
                    AddDrawable(tmpImage, (int) (i * 4 * tmpWeights[j]), (int) (i * 4 * tmpWeights[(j + 2) % 8]),
                        SceneBase.ZOrder.EXPLOSION, null);
                yield return null;
            }
        }

        public void AvoidMovingObject(MainSceneObjectBase other)
        {
            // The other object's previous position is entry 1 of its history, so fewer than two
            // entries give no displacement to follow.
            if (other.PositionHistoryCount == 0 || other.PositionHistoryList.Count < 2) return;
            if (!CollisionRegion.Collides(other.CollisionRegion)) return;

            var tmpOldFpX = FixedPointX;
            var tmpOldFpY = FixedPointY;

            // The whole-unit displacement is shifted into fixed point by the other's fractional
            // bit count; for example, a 3-unit move with 8 bits adds 768.
            FixedPointX += (other.X - other.PositionHistoryList[1].X) << other.PositionFractionalBitCount;
            FixedPointY += (other.Y - other.PositionHistoryList[1].Y) << other.PositionFractionalBitCount;

            // If the objects still touch after the shift, the object stays at the shifted position
            // and its newest history entry is replaced with it.
            if (CollisionRegion.Collides(other.CollisionRegion))
            {
                if (PositionHistoryList != null && PositionHistoryList.Count > 0)
                    PositionHistoryList[0] = new SimplePositionable(X, Y);
                return;
            }

            AvoidMovingObjectSub(tmpOldFpX, tmpOldFpY, FixedPointX, FixedPointY, other.CollisionRegion);
        }

        private void AvoidMovingObjectSub(int oldFpX, int oldFpY, int fpX, int fpY, IRegion otherCollisionRegion)
        {
            // When the midpoint hits terrain, the old end moves to the midpoint; otherwise the
            // shifted end does. The loop stops once both ends are within one fixed-point unit on
            // each axis.
            while (Math.Abs(oldFpX - fpX) > 1 || Math.Abs(oldFpY - fpY) > 1)
            {
                var tmpFpX = (oldFpX + fpX) / 2;
                var tmpFpY = (oldFpY + fpY) / 2;
                FixedPointX = tmpFpX;
                FixedPointY = tmpFpY;
                // Only terrain is tested here, not the other object.
                if (SceneContext.TerrainCollisionRegion.Collides(CollisionRegion))
                {
                    oldFpX = tmpFpX;
                    oldFpY = tmpFpY;
                }
                else
                {
                    fpX = tmpFpX;
                    fpY = tmpFpY;
                }
            }

            FixedPointX = fpX;
            FixedPointY = fpY;

            // The settled position replaces the newest history entry.
            if (PositionHistoryList != null && PositionHistoryList.Count > 0)
                PositionHistoryList[0] = new SimplePositionable(X, Y);
        }
    }
}
