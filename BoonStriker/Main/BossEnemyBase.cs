/*
 * Runs a boss through three phases in order. The wait enumerator runs until the scene reports the
 * boss battle ready, the main enumerator runs until life reaches zero, and the death enumerator
 * runs to completion. Subclasses supply the first two phases; death defaults to the large
 * explosion.
 */
using System.Collections;
using System.Collections.Generic;
using BoonStriker.Common;
using Symedor.GameEngine.Geometry;
using Symedor.GameEngine.Graphics;
using Symedor.GameEngine.Region;
using Symedor.GameEngine.SimpleAction;

namespace BoonStriker.Main
{
    public abstract class BossEnemyBase : EnemyBase
    {
        public BossEnemyBase(MainScene scene, int maxLife, int attackPower, int defensePower)
            : base(scene, maxLife, attackPower, defensePower)
        {
        }

        protected sealed override IEnumerator<object> GetEnumerator()
        {
            var tmpEnumerator = GetWaitEnumerator();
            while (tmpEnumerator.MoveNext())
            {
                // The wait frame just produced is not yielded, so the first main frame runs in the
                // same step. If the wait enumerator ends on its own, the main phase starts without
                // the ready flag.
                if (SceneContext.BossBattleReady) break;
                yield return null;
            }

            tmpEnumerator = GetMainEnumerator();
            while (tmpEnumerator.MoveNext())
            {
                if (Life == 0) break;
                yield return null;
            }

            tmpEnumerator = GetDeathEnumerator();
            while (tmpEnumerator.MoveNext()) yield return null;
        }

        protected abstract IEnumerator<object> GetWaitEnumerator();

        protected abstract IEnumerator<object> GetMainEnumerator();

        protected virtual IEnumerator<object> GetDeathEnumerator()
        {
            return GetExplodeDeathEnumerator();
        }
    }
}
