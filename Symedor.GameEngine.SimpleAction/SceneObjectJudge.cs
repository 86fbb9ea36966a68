/*
 * Runs hit detection among scene objects once for each value of the target enum, treating target
 * types as bit flags. For each value it collects the objects whose attack or damage zone type
 * shares a bit with it. It then tests every attacker against the damage list and, on overlap,
 * calls Attacked on the attacker and Damaged on the target.
 */
using System;
using System.Collections.Generic;

namespace Symedor.GameEngine.SimpleAction
{
    public class SceneObjectJudge
    {
        public void Judge<T, U>(IEnumerable<U> objects)
            where U : ISceneObject<T>
        {
            foreach (T targetType in Enum.GetValues(typeof(T)))
            {
                // A member whose value is 0 matches nothing, since ANDing with 0 always gives 0.
                int targetTypeValue = Convert.ToInt32(targetType);

                List<U> attackList = new List<U>();
                List<U> damageList = new List<U>();

                foreach (U obj in objects)
                {
                    if (obj.AttackRegion != null && (Convert.ToInt32(obj.AttackRegion.TargetType) & targetTypeValue) != 0)
                    {
                        attackList.Add(obj);
                    }

                    if (obj.DamageRegion != null && (Convert.ToInt32(obj.DamageRegion.TargetType) & targetTypeValue) != 0)
                    {
                        damageList.Add(obj);
                    }
                }

                if (attackList.Count != 0 || damageList.Count != 0)
                {
                    foreach (U attacker in attackList)
                    {
                        if (attacker.AttackRegion.Region != null)
                        {
                            foreach (U target in damageList)
                            {
                                // An object never hits itself, even where its own zones overlap.
                                if (!ReferenceEquals(attacker, target)
                                    && target.DamageRegion.Region != null
                                    && attacker.AttackRegion.Region.Collides(target.DamageRegion.Region))
                                {
                                    attacker.Attacked(target);
                                    target.Damaged(attacker);

                                    // Each attacker hits at most one target per enum value: the
                                    // first overlapping one in list order.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
