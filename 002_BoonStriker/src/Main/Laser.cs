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
            // The 10-pixel-per-frame aim at the player is applied after the chained constructor
            // has run, replacing the zero velocity it set.
            GetVector(scene.Player, 10 << PositionFractionalBitCount, out m_fpDX, out m_fpDY);
        }

        /// <summary>初期化系共通部</summary>
        public Laser(MainScene scene, int x, int y, int fpDX, int fpDY, int life)
            : base(scene, 1, 200, -1)
        {
            X = x;
            Y = y;
            // The life passed in replaces the one set by the base constructor.
            Life = life;
            m_fpDX = fpDX;
            m_fpDY = fpDY;
            SceneContext.SceneObjects.Add(this);
            // The last 8 positions are kept.
            PositionHistoryCount = 8;
            MoveFixedPoint = MoveFixedPointNoSlide;
        }

        protected bool Reflected { get; private set; }

        private int m_fpDX;
        private int m_fpDY;
    }
}
