/*
 * Draws the boss life bar. It idles until the player enters the boss area, then plays a 64-step
 * fill animation, sets Ready, and from then on tracks the boss's current life every step. On steps
 * where the scene has no boss, it draws nothing.
 */
using System.Collections.Generic;
using System.Drawing;
using BoonStriker.Common;
using Symedor.GameEngine.DxLib.Graphics;
using Symedor.GameEngine.SimpleAction;
using Math = System.Math;

namespace BoonStriker.Main
{
    public class BossLifeGauge : MainSceneObjectBase
    {
        public bool Ready { get; private set; }

        public BossLifeGauge(MainScene scene) : base(scene)
        {
        }

        protected override IEnumerator<object> GetEnumerator()
        {
            while (true)
            {
                if (SceneContext.PlayerEnteredBossArea) break;
                yield return null;
            }

            var tmpDxRectangle = new DxRectangle(88, 12, 0, 8, Color.FromArgb(255, 34, 51));
            tmpDxRectangle.Filled = true;

            for (var i = 0; i < 64; ++i)
            {
                if (SceneContext.BossEnemy != null)
                {
                    // The bar grows from 0 to 472 pixels over the animation; for example, step 32
                    // gives 32*480/64 = 240.
                    tmpDxRectangle.SizeX = i * 480 / 64;
                    AddDrawable(SceneContext.Image.boss_life_frame, SceneBase.ZOrder.TEXT, null);
                    AddDrawable(tmpDxRectangle, SceneBase.ZOrder.TEXT, null);
                }
                yield return null;
            }

            Ready = true;

            while (true)
            {
                if (SceneContext.BossEnemy != null)
                {
                    // Life scales to a 480-pixel width with integer truncation; for example, 8 of
                    // 32 life gives 120.
                    tmpDxRectangle.SizeX = SceneContext.BossEnemy.Life * 480 / SceneContext.BossEnemy.MaxLife;
                    AddDrawable(SceneContext.Image.boss_life_frame, SceneBase.ZOrder.TEXT, null);
                    AddDrawable(tmpDxRectangle, SceneBase.ZOrder.TEXT, null);
                }
                yield return null;
            }
        }
    }
}
