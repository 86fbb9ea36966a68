using System.Collections.Generic;
using BoonStriker.Common;
using Symedor.GameEngine.Region;

namespace BoonStriker.Main
{
    public partial class CrawlEnemy
    {
        /// <summary>
        /// Crawls toward the player half a pixel a frame, sliding along terrain, and cycles the ten
        /// crawl frames, each shown for four frames.
        /// </summary>
        private IEnumerator<object> GetMainEnumerator()
        {
            var bodyRegion = new RectangleRegion(-12, -12, 24, 24) { Parent = this };
            AttackRegion.Region = bodyRegion;
            DamageRegion.Region = bodyRegion;
            CollisionRegion = bodyRegion;
            for (int i = 0; ; i = (i + 1) % (SceneContext.Image.crawl_enemy.Count * 4))
            {
                GetVector(SceneContext.Player, 1 << (PositionFractionalBitCount - 1), out var fpDX, out var fpDY);
                MoveFixedPoint(fpDX, fpDY);
                AddDrawable(SceneContext.Image.crawl_enemy[i / 4], SceneBase.ZOrder.CHARACTER);
                yield return null;
            }
        }
    }
}
