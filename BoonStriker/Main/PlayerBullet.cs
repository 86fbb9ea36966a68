/*
 * Fires a shot from the player's position toward the input cursor at 6 pixels per frame for at
 * most 100 frames. Scene counters track each shot fired and each hit on an enemy. The direction is
 * fixed when the coroutine starts. An Erased bullet vanishes at once, while one whose Life reaches
 * 0 stops hitting and plays a small explosion.
 */
using System.Collections.Generic;
using BoonStriker.Common;
using Symedor.GameEngine.DxLib.Graphics;
using Symedor.GameEngine.Geometry;
using Symedor.GameEngine.Region;
using Symedor.GameEngine.SimpleAction;

namespace BoonStriker.Main
{
    public class PlayerBullet : BulletBase
    {
        public bool Erased { get; set; }

        public PlayerBullet(MainScene scene)
            : base(scene, 15, TargetTypes.Terrain | TargetTypes.Enemy)
        {
            X = SceneContext.Player.X;
            Y = SceneContext.Player.Y;
            SceneContext.SceneObjects.Add(this);

            scene.PlayerBulletCount++;
        }

        /// <summary>
        /// 攻撃対象に攻撃を行った時の処理を行います
        /// </summary>
        public override void Attacked(ISceneObject<TargetTypes> target)
        {
            // Only targets whose damage type includes Enemy count as hits; terrain contacts do
            // not.
            if ((target.DamageRegion.TargetType & TargetTypes.Enemy) != 0)
            {
                SceneContext.HitPlayerBulletCount++;
            }
            base.Attacked(target);
        }

        /// <summary>
        /// 更新処理用の enumerator を返します
        /// </summary>
        protected override IEnumerator<object> GetEnumerator()
        {
            SceneContext.Sound.shot.Play();
            GetVector(SceneContext.Input.cursor, 6 << PositionFractionalBitCount, out var fpDX, out var fpDY);
            for (int i = 1; i <= 100; i++)
            {
                if (Erased)
                {
                    yield break;
                }
                if (Life == 0)
                {
                    //終了
                    AttackRegion = null;
                    CollisionRegion = null;

                    //小爆発
                    var enumerator = GetSmallExplodeDeathEnumerator();
                    // Yields once per explosion step, so the explosion runs across frames inside
                    // this coroutine.
                    while (enumerator.MoveNext())
                    {
                        yield return null;
                    }
                    yield break;
                }
                MoveFixedPoint(fpDX, fpDY);
                AddDrawable(SceneContext.Image.bullet, SceneBase.ZOrder.BULLET);
                yield return null;
            }
        }
    }
}
