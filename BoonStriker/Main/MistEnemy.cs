/*
 * Runs a boss that drifts toward the player at one pixel per frame while keeping a swarm of Mist
 * objects in m_mists. The main coroutine decides how many mists to keep and spawns them near the
 * boss. AfterStep then prunes finished mists and moves the rest by summed forces: a pull or push
 * toward a ring around the boss, a sideways push that makes them circle, and repulsion between
 * close pairs.
 */
using System;
using System.Collections.Generic;
using BoonStriker.Common;
using Symedor.GameEngine.DxLib.Graphics;
using Symedor.GameEngine.Geometry;
using Symedor.GameEngine.Graphics;
using Symedor.GameEngine.Region;
using Symedor.GameEngine.SimpleAction;
using Symedor.GameEngine.Util;

namespace BoonStriker.Main
{
    /// <summary>
    /// 霧
    /// </summary>
    public class MistEnemy : BossEnemyBase
    {
        readonly List<Mist> m_mists = new List<Mist>();

        /// <summary>
        /// Paces spawning: a mist is created only when this counter steps down to 0, after which it
        /// is reset.
        /// </summary>
        readonly StepDownCounter m_mistCounter = new StepDownCounter(8);

        /// <summary>
		/// コンストラクタ
        /// </summary>
        public MistEnemy(MainScene scene)
			: base(scene, 32, 1200, 100)
        {
        }

		/// <summary>
		/// ゲージ待機時間中処理の enumerator を返します
		/// </summary>
		protected override IEnumerator<object> GetWaitEnumerator()
		{
            while (true)
            {
                AddDrawable(SceneContext.Image.mist_enemy, SceneBase.ZOrder.CHARACTER);
                yield return null;
            }
		}

		/// <summary>
		/// メインスレッドの enumerator を返します
		/// </summary>
		protected override IEnumerator<object> GetMainEnumerator()
		{
            var movingRegion = new RectangleRegion(-16, -16, 32, 32);
            movingRegion.Parent = this;
            DamageRegion.Region = movingRegion;
            AttackRegion.Region = movingRegion;

            //前フレーム（ゲージ値）
            var before = base.Life;

            bool spawning = true;
            int mistCount;
            while (true)
            {
                // The target count grows as life drops: 40 at full life, 80 at half life, 120 at
                // zero, with integer truncation in between.
                mistCount = 40 + (MaxLife - Life) * 80 / MaxLife;
                if (Life < before)
                {
                    // Once the target is reached, spawning stops, and only damage since the last
                    // frame turns it back on.
                    spawning = true;
                }

                if (m_mists.Count < mistCount)
                {
                    //霧を生成し、規定数まで出す
                    m_mistCounter.Step();
                    if (spawning && m_mistCounter.Value == 0)
                    {
                        var mist = new Mist(SceneContext);
                        m_mists.Add(mist);
                        if (m_mists.Count >= mistCount)
                        {
                            spawning = false;
                        }
                        // GetRand(32) - 16 gives an offset from -16 to 16 pixels around the boss
                        // on each axis.
                        mist.X = X + DxLibDLL.DX.GetRand(32) - 16;
                        mist.Y = Y + DxLibDLL.DX.GetRand(32) - 16;
                        m_mistCounter.Reset();
                    }
                }

                //自分で動く
                GetVector(SceneContext.Player, 1 << PositionFractionalBitCount, out var fpDX2, out var fpDY2);
                MoveFixedPoint(fpDX2, fpDY2);

                AddDrawable(SceneContext.Image.mist_enemy, SceneBase.ZOrder.CHARACTER);

                yield return null;

                // This is taken after the yield, so the next comparison catches damage dealt
                // between frames.
                before = base.Life;
            }
		}

        /// <summary>
        /// 各オブジェクトの移動後処理を行います
        /// </summary>
        protected override void AfterStep()
        {
            const int fixRange = 60;
            const int nearRange = 80;

            //算出
            var forceXs = new int[m_mists.Count];
            var forceYs = new int[m_mists.Count];
            // The force arrays were sized before this removal, so they are never shorter than the
            // pruned list.
            m_mists.RemoveAll(x => x.Finished);
            for (int i = 0; i < m_mists.Count; i++)
            {
                var a = m_mists[i];

                var fpDist = (MathUtil.Distance(a.X, a.Y, X, Y) << PositionFractionalBitCount);
                int aVX = 0, aVY = 0;
                // Mists beyond 60 pixels get a fixed pull toward the boss. Inside that distance
                // they are pushed out by (60 - distance) / 8; for example, a mist 20 pixels away
                // gets 5 pixels' worth, so the mists settle near a 60-pixel ring. A mist exactly
                // on the boss gets no radial force.
                if (fpDist > (fixRange << PositionFractionalBitCount))
                {
                    //ボスから遠いと近づこうとする
                    GetVector(a, -5 << PositionFractionalBitCount, out aVX, out aVY);
                }
                else if (fpDist > 0)
                {
                    //ボスから近いと離れようとする
                    GetVector(a, ((fixRange << PositionFractionalBitCount) - fpDist) / 8, out aVX, out aVY);
                }
                // Both forces are in fixed point.
                forceXs[i] += aVX;
                forceYs[i] += aVY;

                //ボスの周りを回る
                GetVector(a, 1 << (PositionFractionalBitCount - 2), out aVX, out aVY);
                // Using (aVY, -aVX) turns the quarter-pixel vector from boss to mist by a right
                // angle, giving a tangential push.
                forceXs[i] += aVY;
                forceYs[i] -= aVX;

                //近くの霧同士は離れようとする
                for (int j = 0; j < i; j++)
                {
                    var b = m_mists[j];
                    fpDist = (MathUtil.Distance(a.X, a.Y, b.X, b.Y) << PositionFractionalBitCount);
                    if (fpDist < (nearRange << PositionFractionalBitCount))
                    {
                        // Each pair closer than 80 pixels is visited once (j < i) and gets equal
                        // and opposite pushes of (80 - distance) / 16; for example, mists 40
                        // pixels apart each get 2.5 pixels' worth.
                        b.GetVector(a, ((nearRange << PositionFractionalBitCount) - fpDist) / 16, out aVX, out aVY);
                        forceXs[i] += aVX;
                        forceYs[i] += aVY;
                        forceXs[j] -= aVX;
                        forceYs[j] -= aVY;
                    }
                }
            }
            //反映
            for (int i = 0; i < m_mists.Count; i++)
            {
                var a = m_mists[i];
                // The summed forces are shifted back to whole pixels and capped at 6 pixels per
                // frame on each axis.
                a.X += Math.Max(-6, Math.Min(6, forceXs[i] >> PositionFractionalBitCount));
                a.Y += Math.Max(-6, Math.Min(6, forceYs[i] >> PositionFractionalBitCount));
            }

            base.AfterStep();
        }
    }
}
