/*
 * A homing shot that steers its fixed-point velocity toward the player each frame by no more than
 * a set angle, then moves and draws a rotated two-frame sprite. The constructor stores the
 * starting velocity and its length m_fpDL and registers the object with the scene. The enumerator
 * runs for up to 320 frames or until Life reaches zero, then clears its regions and plays the
 * small explosion.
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
    public class HomingMissile :BulletBase
    {
        private int m_fpDX;
        private int m_fpDY;
        /// <summary>
        /// The speed stays fixed at this length: both the snap and the rotation below keep the
        /// velocity at m_fpDL, apart from integer truncation.
        /// </summary>
        private int m_fpDL;

        /// <summary>
        /// Cosine of the largest turn allowed per frame; 0.998 allows about 3.6 degrees.
        /// </summary>
        protected double MaxDThetaCos
        {
            get;
            set;
        }
        
        public HomingMissile(MainScene scene, int x, int y, int fpDX, int fpDY)
            : base(scene, 4, TargetTypes.Terrain | TargetTypes.Player)
        {
            X = x;
            Y = y;
            DamageRegion = new RegionEx<TargetTypes>(AttackRegion.Region, TargetTypes.Enemy, 100, false, 0);
            m_fpDX = fpDX;
            m_fpDY = fpDY;
            m_fpDL = MathUtil.Abs(fpDX, fpDY);
            MaxDThetaCos = 0.998;
            SceneContext.SceneObjects.Add(this);
        }

        protected override IEnumerator<object> GetEnumerator()
        {
            // A zero starting velocity has no heading to turn from and would make the cosine below
            // undefined, so the missile ends at once.
            if (m_fpDL == 0) yield break;

            SceneContext.Sound.shot.Play();

            DxDrawParameter p = new DxDrawParameter();
            p.Function = DxDrawParameter.Functions.Rotation;

            for (int i = 0; i < 320; i++)
            {
                if (Life == 0)
                {
                    break;
                }

                int dx = SceneContext.Player.FixedPointX - FixedPointX;
                int dy = SceneContext.Player.FixedPointY - FixedPointY;
                int dl = MathUtil.Abs(dx, dy);
                // When the missile sits exactly on the player there is no direction to steer
                // toward, so the velocity is left unchanged.
                if (dl != 0)
                {
                    long os = MathUtil.OuterProduct(dx, dy, m_fpDX, m_fpDY);
                    long @is = MathUtil.InnerProduct(dx, dy, m_fpDX, m_fpDY);
                    // Cosine of the angle between the heading and the line to the player: the
                    // inner product divided by both lengths.
                    double dθcos = (double)@is / m_fpDL / dl;
                    if (dθcos > MaxDThetaCos)
                    {
                        // Within the allowed turn, the heading snaps onto the player's direction
                        // at the missile's speed; for example dx 300, dy 400 with dl 500 and
                        // m_fpDL 1000 gives (600, 800).
                        m_fpDX = (int)((long)dx * m_fpDL / dl);
                        m_fpDY = (int)((long)dy * m_fpDL / dl);
                    }
                    else
                    {
                        // Otherwise the velocity rotates by exactly the maximum angle, and the
                        // sign of the outer product of target and velocity picks the rotation
                        // direction.
                        double sinθ = -Math.Sign(os) * Math.Sqrt(1 - MaxDThetaCos * MaxDThetaCos);
                        int fpDX = (int)(m_fpDX * MaxDThetaCos - m_fpDY * sinθ);
                        int fpDY = (int)(m_fpDX * sinθ + m_fpDY * MaxDThetaCos);
                        m_fpDX = fpDX;
                        m_fpDY = fpDY;
                    }
                }
                MoveFixedPoint(m_fpDX, m_fpDY);
                p.RotationAngle = Math.Atan2(m_fpDY, m_fpDX);
                AddDrawable(SceneContext.Image.splash_bullet[i / 4 % 2], SceneBase.ZOrder.BULLET, p);
                yield return null;
            }

            // Dropping both regions first stops the dying missile from hitting or being hit while
            // its explosion plays.
            AttackRegion = null;
            DamageRegion = null;

            SceneContext.Sound.explode_s.Play();
            var enumerator = GetSmallExplodeDeathEnumerator();
            while (enumerator.MoveNext())
            {
                yield return null;
            }
        }
    }
}
