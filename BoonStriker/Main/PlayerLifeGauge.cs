/*
 * Draws the player's life bar each frame as the life frame image plus a filled rectangle sized
 * from current life, both on the text layer.
 */
using System.Collections.Generic;
using BoonStriker.Common;
using Symedor.GameEngine;
using Symedor.GameEngine.SimpleAction;
using Symedor.GameEngine.DxLib.Graphics;
using Symedor.GameEngine.Geometry;
using System.Drawing;

namespace BoonStriker.Main
{
    public class PlayerLifeGauge :MainSceneObjectBase
    {
        public PlayerLifeGauge(MainScene scene)
            : base(scene)
        {
        }

        protected override IEnumerator<object> GetEnumerator()
        {
            DxRectangle lifeGauge = new DxRectangle(4, 4, 0, 12, Color.FromArgb(102, 102, 255));
            lifeGauge.Filled = true;
            while (true)
            {
                // Multiplying before dividing keeps precision: Life 50 of MaxLife 200 gives 32 of
                // 128 pixels.
                lifeGauge.SizeX = SceneContext.Player.Life * 128 / SceneContext.Player.MaxLife;
                AddDrawable(SceneContext.Image.player_life_frame, SceneBase.ZOrder.TEXT, null);
                AddDrawable(lifeGauge, SceneBase.ZOrder.TEXT, null);
                yield return null;
            }
        }
    }
}
