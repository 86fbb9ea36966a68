/*
 * Drives one mist cloud. It picks one of eight mist images and uses a 48-pixel square centred on
 * itself for both hitting and being hit. It draws every frame until Life is exactly 0, then drops
 * both regions and fades out over 20 frames with additive blending before its coroutine ends.
 */
using System.Collections.Generic;
using BoonStriker.Common;
using Symedor.GameEngine.DxLib;
using Symedor.GameEngine.DxLib.Graphics;
using Symedor.GameEngine.Geometry;
using Symedor.GameEngine.Region;
using Symedor.GameEngine.SimpleAction;
using Symedor.GameEngine.Util;

namespace BoonStriker.Main
{
    /// <summary>
    /// 霧
    /// </summary>
    public class Mist : EnemyBase
    {

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Mist(MainScene scene)
            : base(scene, 1, 200, 100)
        {
            scene.SceneObjects.Add(this);
        }

        /// <summary>
        /// 更新処理用の enumerator を返します
        /// </summary>
        protected override IEnumerator<object> GetEnumerator()
        {
            // DxLib GetRand(7) returns 0 to 7 inclusive, so the mist image list needs at least
            // eight entries.
            var image = SceneContext.Image.mist[DxLibDLL.DX.GetRand(7)];
            var bodyRegion = new RectangleRegion(-24, -24, 48, 48);
            bodyRegion.Parent = this;
            DamageRegion.Region = bodyRegion;
            AttackRegion.Region = bodyRegion;

            while (true)
            {
                if (Life == 0)
                {
                    break;
                }
                // One layer below the characters puts mists just below the boss sprite.
                AddDrawable(image, SceneBase.ZOrder.CHARACTER - 1);
                yield return null;
            }

            DamageRegion.Region = null;
            AttackRegion.Region = null;
            var parameter = new DxDrawParameter();
            parameter.Function = DxDrawParameter.Functions.Blend;
            parameter.BlendMode = DxDrawParameter.EBlendMode.Add;
            for (int i = 20; i > 0; i--)
            {
                // The blend falls from the full value at i = 20 to one twentieth of it at i = 1.
                parameter.BlendParameter = DxDrawParameter.MAX_BLEND_PARAMETER_VALUE * i / 20;
                AddDrawable(image, SceneBase.ZOrder.CHARACTER - 1, parameter);
                yield return null;
            }
        }
    }
}
