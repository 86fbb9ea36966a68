/*
 * Boss that waits at the boss area's edge, then sweeps across the area on two independent sine
 * paths. It fires a laser at the start of each randomly timed cycle. Lower life shortens the
 * cycles and, below half life, raises the value passed to each laser.
 */
using System;
using System.Collections;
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
    public class LaserEnemy : BossEnemyBase
    {
        public LaserEnemy(MainScene scene) : base(scene, 32, 400, 100)
        {
        }

        /// <summary>
        /// Parks the boss at the right edge of the boss area, vertically centred, until the battle
        /// starts.
        /// </summary>
        protected override IEnumerator<object> GetWaitEnumerator()
        {
            var tmpArea = SceneContext.Stage.AreaMap[Stage.CellIndex.BOSS_AREA];
            X = tmpArea.MaxX;
            Y = tmpArea.MinY + tmpArea.SizeY / 2;

            while (true)
            {
                AddDrawable(SceneContext.Image.laser_enemy[0], SceneBase.ZOrder.CHARACTER, null);
                yield return null;
            }
        }

        protected override IEnumerator<object> GetMainEnumerator()
        {
            var tmpArea = SceneContext.Stage.AreaMap[Stage.CellIndex.BOSS_AREA];
            // A single 48 by 36 body box around the boss position serves as both the attack shape
            // and the damage shape.
            var tmpBodyRegion = new RectangleRegion(-24, -12, 48, 36)
            {
                Parent = this
            };
            AttackRegion.Region = tmpBodyRegion;
            DamageRegion.Region = tmpBodyRegion;

            var tmpT1 = 0;
            var tmpT2 = 0;
            // Different step sizes let X and Y cycle at different rates; both counters wrap at
            // 10000.
            var tmpDt1 = 29;
            var tmpDt2 = 43;
            var tmpImageParameter = new DxDrawParameter();
            while (true)
            {
                // Cycle length shrinks with life; for example, at 32 of 32 life a roll of 10 gives
                // 15*96/32 = 45 steps, and at life 0 the same roll gives 15.
                var tmpInterval = (DX.GetRand(15) + 5) * (MaxLife + Life*2) / MaxLife;
                for (var i = 0; i < tmpInterval; ++i)
                {
                    if (i == 0)
                    {
                        // The laser value is 1 above half life, otherwise 8*(MaxLife/2 -
                        // Life)/MaxLife + 2; for example, life 8 of 32 gives 4.
                        new Laser(SceneContext, X, Y, Life > MaxLife/2 ? 1 : 8 * (MaxLife/2 - Life) / MaxLife + 2);
                    }
                    // Cosine and sine are mapped from -1..1 onto 0..1 of the area's width and
                    // height.
                    X = (int) (tmpArea.X + (Math.Cos(Math.PI * 2 * tmpT1 / 10000) * 0.5 + 0.5) * tmpArea.SizeX);
                    Y = (int) (tmpArea.Y + (Math.Sin(Math.PI*2*tmpT2/10000)*0.5+0.5)*tmpArea.SizeY);
                    tmpT2 = (tmpT2 + tmpDt2) % 10000;
                    tmpT1 = (tmpT1 + tmpDt1) % 10000;
                    tmpImageParameter.Mirrored = SceneContext.Player.X > X;
                    // Frame 1 shows during the first 10 steps of each cycle and frame 0 after; the
                    // image is mirrored when the player is to the right.
                    AddDrawable(SceneContext.Image.laser_enemy[i < 10 ? 1 : 0], SceneBase.ZOrder.CHARACTER,
                        tmpImageParameter);
                    yield return null;
                }
            }
        }

    }
}
