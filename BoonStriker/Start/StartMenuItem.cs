using BoonStriker.Common;
using BoonStriker.Top;
using Symedor.GameEngine.DxLib.Graphics;
using Symedor.GameEngine.Graphics;
using Symedor.GameEngine.Region;

namespace BoonStriker.Start
{
    /// <summary>
    /// スタート画面のメニューアイテム
    /// </summary>
    public class StartMenuItem : MenuItem<StartScene>
    {
        public GameConfig GameConfig { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public StartMenuItem(StartScene scene, int x, int y, GameConfig gameConfig)
            : base(scene, new RectangleRegion(x, y, 240, 64))
        {
            X = x;
            Y = y;
            GameConfig = gameConfig;
        }

        /// <summary>
        /// その他の描画項目を追加します
        /// </summary>
        protected override void AddExtraDrawable()
        {
            base.AddExtraDrawable();

            var text = new DxDrawableText(GameConfig.Label, System.Drawing.Color.White);
            text.Font = SceneContext.TopScene.DefaultFont;
            text.HorizontalTextAlignment = HorizontalTextAlignment.Center;

            // The label is centered across the item width, 16 pixels down, and drawn on the text
            // layer, above the cursor.
            AddDrawable(text, (this.SelectRegion.MaxX - this.SelectRegion.MinX) / 2, 16, SceneBase.ZOrder.TEXT, null);
        }
    }
}
