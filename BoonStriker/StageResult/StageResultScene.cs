/*
 * Shows the stage evaluation over the saved screenshot, which steadily blurs and turns monochrome
 * while one line of text slides in every 40 frames, until attack is turned on. Each frame rebuilds
 * an off-screen copy from TopScene.ScreenshotHandle and filters it. That graphic is deleted when
 * the loop exits.
 */
using System;
using System.Collections.Generic;
using DxLibDLL;
using Symedor.GameEngine.DxLib;
using Symedor.GameEngine.DxLib.Graphics;
using Symedor.GameEngine.Util;
using BoonStriker.Common;
using BoonStriker.Main;
using BoonStriker.Top;

namespace BoonStriker.StageResult
{
    public class StageResultScene :SubScene
    {
        private readonly MainScene m_mainScene;
        
        public StageResultScene(TopScene parent, MainScene mainScene) : base(parent)
        {
            m_mainScene = mainScene;
        }
        
        protected override IEnumerator<object> GetEnumerator()
        {
            int hScreen = DX.MakeScreen(GlobalConstant.WINDOW_WIDTH, GlobalConstant.WINDOW_HEIGHT, DX.FALSE);
            DxImage image = new DxImage(hScreen);
            // The hit rate divides by at least 1, so a stage with no player bullets shows 0%
            // instead of dividing by zero; boss time is shown in whole seconds.
            string[] text = { "評価結果", string.Format("命中率: {0}% -- {1}", m_mainScene.HitPlayerBulletCount * 100 / Math.Max(m_mainScene.PlayerBulletCount, 1), m_mainScene.HitRateRank), 
                              string.Format("ライフ: {0} -- {1}", m_mainScene.Player.Life, m_mainScene.LifeRank), 
                              string.Format("時間: {0}秒 -- {1}", m_mainScene.BossElapsedMilliseconds / 1000, m_mainScene.TimeRank) };
            List<MovingText> list = new List<MovingText>();
            int i = 0;

            while (!Input.attack.TurnedOn)
            {
                // Copying the untouched screenshot first keeps the filters from compounding, so
                // each frame shows exactly one pass at the strength set by i.
                DX.SetDrawScreen(hScreen);
                DX.DrawGraph(0, 0, TopScene.ScreenshotHandle, DX.FALSE);
                DX.SetDrawScreen(DX.DX_SCREEN_BACK);
                
                // Blur strength rises by 8 per frame and reaches its cap of 1000 at i = 125.
                DX.GraphFilter(hScreen, DX.DX_GRAPH_FILTER_GAUSS, 8, Math.Min(1000, i * 8));
                // Both mono parameters grow linearly and reach -60 and 7 at i = 200, where i stops
                // increasing.
                DX.GraphFilter(hScreen, DX.DX_GRAPH_FILTER_MONO, (-60 * i) / 200, (7 * i) / 200);

                AddDrawable(image, 0, 0, ZOrder.BACKGROUND, null);
                foreach (var item in list)
                {
                    item.Draw();
                }
                // Line c starts every 40 frames, sliding from off screen to x 100 at y (c+1)*80
                // over 75 frames; the four lines begin at i = 0, 40, 80 and 120.
                if (i % 40 == 0)
                {
                    int c = i / 40;
                    if (c < text.Length)
                    {
                        MovingText t = new MovingText(this);
                        t.Text = text[c];
                        t.StartX = -GlobalConstant.WINDOW_WIDTH;
                        t.EndX = 100;
                        t.StartY = t.EndY = (c + 1) * 80;
                        t.Frame = 75;
                        Steppables.Add(t);
                        list.Add(t);
                    }
                }

                if (i < 200)
                {
                    i++;
                }
                yield return null;
            }
            DX.DeleteGraph(hScreen);
        }
    }
}
