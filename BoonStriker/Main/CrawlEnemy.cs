/*
 * An enemy that joins the scene's object list as soon as it is built, runs its main behaviour one
 * frame at a time, then plays a small explosion.
 */
using System.Collections.Generic;
using Symedor.GameEngine.DxLib;
using Symedor.GameEngine.SimpleAction;
using Symedor.GameEngine.Region;
using Symedor.GameEngine.Geometry;

namespace BoonStriker.Main
{
    public partial class CrawlEnemy : EnemyBase
    {
        public CrawlEnemy(MainScene scene) : base(scene, 1, 100, 100)
        {
            scene.SceneObjects.Add(this);
        }

        protected override IEnumerator<object> GetEnumerator()
        {
            var mainEnumerator = GetMainEnumerator();
            while (mainEnumerator.MoveNext())
            {
                // Life is checked after each main step, so dying cuts the behaviour short at once.
                if (Life == 0)
                {
                    break;
                }
                yield return null;
            }

            var deathEnumerator = GetSmallExplodeDeathEnumerator();
            while (deathEnumerator.MoveNext())
            {
                yield return null;
            }
        }
    }
}
