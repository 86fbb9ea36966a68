/*
 * Starts at a player bullet's position and orbits a boss, swaying sideways at a fixed height
 * relative to it, until Released is set. It then flies at the player with a random spread for 100
 * frames. At zero life it explodes, and if the boss dies during the orbit it falls away without
 * hit regions.
 */
using System;
using System.Collections.Generic;
using Symedor.GameEngine.SimpleAction;
using Symedor.GameEngine.Region;
using BoonStriker.Common;
using DxLibDLL;


namespace BoonStriker.Main
{
    public class TornadoBullet : BulletBase
    {
        /// <summary>
        /// Shared by all instances and indexed by the phase, 0 to 29.
        /// </summary>
        static readonly int[] m_diffXs;
        static readonly int[] m_zOrders;

        readonly TornadoEnemy m_parent;

        static TornadoBullet()
        {
            m_diffXs = new int[30];
            m_zOrders = new int[30];
            for (int i = 0; i < m_diffXs.Length; ++i)
            {
                // Thirty frames make one swing, sin(i*pi/15) reaching about plus or minus 16 px.
                // The z-order splits the phases into drawing behind the boss for the outer
                // quarters and in front of it for the middle, which fakes depth.
                m_diffXs[i] = -(int)(Math.Sin(i * Math.PI / 15) * 16);
                // With 30 entries, phases 0–6 and 23–29 draw behind the boss and phases 7–22 in
                // front of it.
                m_zOrders[i] = (i < (m_diffXs.Length / 4) || (m_diffXs.Length * 3 / 4) < i ) ? SceneBase.ZOrder.CHARACTER - 1 : SceneBase.ZOrder.BULLET;
            }
        }

        public bool Released { get; set; }

        public TornadoBullet(MainScene scene, PlayerBullet bullet, TornadoEnemy parent)
            : base(scene, 4, TargetTypes.Player)
        {
            m_parent = parent;
            X = bullet.X;
            Y = bullet.Y;
            SceneContext.SceneObjects.Add(this);
        }

        protected override System.Collections.Generic.IEnumerator<object> GetEnumerator()
        {
            // Vertical offset from the boss, taken on the first frame so the bullet rides along as
            // the boss moves.
            var diffY = Y - m_parent.Y;
            int phase = 0;
            while (!Released)
            {
                {
                    if ( Life == 0 )
                    {
                        goto death;
                    }
                    if (m_parent.Life == 0)
                    {
                        goto normalDeath;
                    }
                    // X follows the boss plus the swing alone, so the bullet's own starting X is
                    // dropped; phase 0 puts it on the boss's X.
                    X = m_diffXs[phase] + m_parent.X;
                    Y = diffY + m_parent.Y;
                    AddDrawable(SceneContext.Image.bullet, m_zOrders[phase]);
                    phase++;
                    if (phase >= m_diffXs.Length)
                    {
                        phase = 0;
                    }
                }

                yield return null;
            }

            int fpDX, fpDY;
            GetVector(SceneContext.Player, 20 << PositionFractionalBitCount, out fpDX, out fpDY);
            // DxLib's GetRand(100) gives 0 to 100, so the aim turns by up to pi/12 either way; 75
            // gives 0.5, a turn of pi/24.
            Symedor.GameEngine.Util.MathUtil.Rotate((DX.GetRand(100) / 50d - 1d) * Math.PI / 12, ref fpDX, ref fpDY);
            for (int i = 1; i <= 100; ++i)
            {
                if (Life == 0)
                {
                    goto death;
                }
                MoveFixedPoint(fpDX, fpDY);
                AddDrawable(SceneContext.Image.bullet, SceneBase.ZOrder.BULLET);
                yield return null;
            }
            yield break;
        death:
            AttackRegion = null;
            CollisionRegion = null;
            var deathEnumerator = GetSmallExplodeDeathEnumerator();
            while (deathEnumerator.MoveNext())
            {
                yield return null;
            }
            yield break;

        normalDeath:
            AttackRegion = null;
            CollisionRegion = null;
            // Speed grows by one pixel per frame on every frame, so after 10 frames the bullet has
            // fallen 55 px.
            var fallFpDY = 0;
            for (int i = 1; i <= 100; ++i)
            {
                fallFpDY += 1 << PositionFractionalBitCount;
                MoveFixedPoint(0, fallFpDY);
                AddDrawable(SceneContext.Image.bullet, SceneBase.ZOrder.BULLET);
                yield return null;
            }
        }
    }
}
