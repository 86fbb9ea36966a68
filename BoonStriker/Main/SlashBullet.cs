/*
 * A fast straight shot aimed once at the player, drawn rotated along its path with three additive
 * afterimages. GetVector fixes the velocity at the start as 12 units shifted into fixed point. For
 * up to 100 frames it moves and draws the head and its trail from the position history. Once Life
 * is zero, it drops its regions, plays the small explosion and ends.
 */
using System;
using System.Collections.Generic;
using BoonStriker.Common;
using Symedor.GameEngine;
using Symedor.GameEngine.DxLib.Graphics;
using Symedor.GameEngine.SimpleAction;
using Symedor.GameEngine.Graphics;
using Symedor.GameEngine.Geometry;
using Symedor.GameEngine.Util;

namespace BoonStriker.Main
{
    public class SlashBullet :BulletBase
    {
        public SlashBullet(MainScene scene, int x, int y)
            : base(scene, 32, TargetTypes.Player)
        {
            X = x;
            Y = y;
            AttackRegion.Power = 200;
            SceneContext.SceneObjects.Add(this);
            // Four stored positions cover the afterimages read from history indexes 1 to 3.
            PositionHistoryCount = 4;
        }
        
        protected override IEnumerator<object> GetEnumerator()
        {
            SceneContext.Sound.fast_move.Play();
            int dx, dy;
            GetVector(SceneContext.Player, 12 << PositionFractionalBitCount, out dx, out dy);
            double angle = Math.Atan2(dy, dx);
            DxDrawParameter p = new DxDrawParameter();
            p.Function = DxDrawParameter.Functions.Rotation;
            // The angle is computed once because the direction never changes after the aim.
            p.RotationAngle = angle;

            DxDrawParameter q = new DxDrawParameter();
            q.Function = DxDrawParameter.Functions.Rotation | DxDrawParameter.Functions.Blend;
            q.RotationAngle = angle;
            q.BlendMode = DxDrawParameter.EBlendMode.Add;
            q.BlendParameter = 127;
            
            for (int i = 1; i <= 100; i++)
            {
                if (Life != 0)
                {
                    MoveFixedPoint(dx, dy);
                    AddDrawable(SceneContext.Image.slash_bullet, SceneBase.ZOrder.BULLET, p);
                    // In the first frames the history holds fewer entries, so a read past its end
                    // throws; the catch skips the remaining afterimages for that frame only.
                    try
                    {
                        for (int j = 1; j <= 3; j++)
                        {
                            var pos = PositionHistoryList[j];
                            // One below the bullet layer draws the afterimages just beneath the
                            // head, additively at half strength.
                            AddDrawable(SceneContext.Image.slash_bullet, pos, 0, 0, SceneBase.ZOrder.BULLET - 1, q);
                        }
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                    }
                    yield return null;
                    continue;
                }
                else
                {
                    // Without its attack and collision regions the exploding bullet can no longer
                    // hit the player; the break ends the enumerator once the explosion finishes.
                    AttackRegion = null;
                    CollisionRegion = null;

                    var enumerator = GetSmallExplodeDeathEnumerator();
                    while (enumerator.MoveNext())
                    {
                        yield return null;
                    }

                    break;
                }
            }
        }
    }
}
