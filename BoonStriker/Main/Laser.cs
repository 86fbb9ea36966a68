/*
 * Moves a bouncing laser shot in fixed-point steps, reversing its velocity on terrain contact and
 * spending one Life per bounce. Each frame it draws a cyan trail through its recent positions.
 * When the short constructor is used, the full constructor first registers the object with zero
 * velocity, and then the velocity is replaced by a 10-pixel vector toward the player.
 */
using System.Collections.Generic;
using System.Drawing;
using BoonStriker.Common;
using Symedor.GameEngine.DxLib.Graphics;
using Symedor.GameEngine.Geometry;
using Symedor.GameEngine.Graphics;
using Symedor.GameEngine.Region;
using Symedor.GameEngine.SimpleAction;

namespace BoonStriker.Main
{
    public class Laser : EnemyBase
    {
        /// <summary>コンストラクタ</summary>
        public Laser(MainScene scene, int x, int y, int life)
            : this(scene, x, y, 0, 0, life)
        {
            GetVector(scene.Player, 10 << PositionFractionalBitCount, out m_fpDX, out m_fpDY);
        }

        /// <summary>初期化系共通部</summary>
        public Laser(MainScene scene, int x, int y, int fpDX, int fpDY, int life)
            : base(scene, 1, 200, -1)
        {
            X = x;
            Y = y;
            Life = life;
            m_fpDX = fpDX;
            m_fpDY = fpDY;
            SceneContext.SceneObjects.Add(this);
            PositionHistoryCount = 8;
            // The move result returned through this delegate is what triggers the reflection in
            // GetEnumerator.
            MoveFixedPoint = MoveFixedPointNoSlide;
        }

        protected bool Reflected { get; private set; }

        protected override IEnumerator<object> GetEnumerator()
        {
            var region = new RectangleRegion(-2, -2, 4, 4) { Parent = this };
            CollisionRegion = region;
            AttackRegion.Region = region;
            SceneContext.Sound.laser.Play();
            while (Life > 0)
            {
                if (MoveFixedPoint(m_fpDX, m_fpDY) != MoveResult.OK)
                {
                    // 壁の法線方向の速度成分を反転する。どちらの軸でも当たらなければ角なので両方
                    bool hitX = CollidesAt(m_fpDX, 0);
                    bool hitY = CollidesAt(0, m_fpDY);
                    // Trace: hitX true and hitY false flips only m_fpDX; hitY true and hitX false
                    // flips only m_fpDY; both true, or both false at a corner, flips both.
                    if (hitX || !hitY) m_fpDX = -m_fpDX;
                    if (hitY || !hitX) m_fpDY = -m_fpDY;
                    Reflected = true;
                    SceneContext.Sound.reflect.Play();
                    // The loop exits once Life reaches 0, but that last frame still draws its
                    // trail and yields first.
                    --Life;
                }
                int lastX = X, lastY = Y;
                // Each segment runs from the previous point to the next stored position, starting
                // at the current position, so the line follows the last recorded path.
                foreach (var position in PositionHistoryList)
                {
                    AddDrawable(new DxLineSegment(lastX, lastY, position.X, position.Y, 2, Color.Cyan), null, 0, 0, SceneBase.ZOrder.BULLET);
                    lastX = position.X;
                    lastY = position.Y;
                }
                yield return null;
            }
        }

        /// <summary>
        /// Whether the laser would hit terrain if moved by the given fixed-point distance.
        /// </summary>
        private bool CollidesAt(int fpDX, int fpDY)
        {
            // The shift is undone before returning, so the probe leaves the position as it was;
            // the test relies on CollisionRegion following the object through its Parent link.
            FixedPointX += fpDX;
            FixedPointY += fpDY;
            bool result = SceneContext.TerrainCollisionRegion.Collides(CollisionRegion);
            FixedPointX -= fpDX;
            FixedPointY -= fpDY;
            return result;
        }

        private int m_fpDX;
        private int m_fpDY;
    }
}
