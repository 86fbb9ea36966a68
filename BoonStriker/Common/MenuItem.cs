/*
 * Draws the selection cursor for a menu entry. While Selected is true, each frame the coroutine
 * places four corner images at the corners of SelectRegion, using a subtractive blend whose
 * strength comes from a counter. It then calls the AddExtraDrawable hook, which subclasses use for
 * their own content, whether or not the item is selected. The counter restarts whenever the item
 * goes from unselected to selected, and the coroutine yields once per frame without ever ending.
 */
using System.Collections.Generic;
using Symedor.GameEngine.DxLib.Graphics;
using Symedor.GameEngine.Region;
using Symedor.GameEngine.Util;

namespace BoonStriker.Common
{
    /// <summary>
    /// メニューアイテム
    /// </summary>
    public class MenuItem<TScene> : CommonSceneObjectBase<System.Enum, TScene>, IMenuItem
        where TScene : SceneBase
    {
		/// <summary>
		/// z-order を取得または設定します
		/// </summary>
		public int ZOrder
		{
			get;
			set;
		}

        /// <summary>
        /// 選択されていることを表すフラグを取得または設定します
        /// </summary>
        public bool Selected
        {
            get;
            set;
        }

        /// <summary>
        /// メニューが選択完了となるアイテムであればtrue、そうでなければfalse
        /// </summary>
        public virtual bool Enabled
        {
            get { return true; }
        }

		/// <summary>
		/// 選択状態になる範囲を表す region を取得します
		/// </summary>
		public IRegion SelectRegion
		{
			get;
			private set;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public MenuItem(TScene scene, IRegion region)
			:base(scene)
		{
			SelectRegion = region;
            // The cursor images are added at this layer, so changing ZOrder later moves the cursor
            // as well.
            ZOrder = 1024;
		}

		/// <summary>
		/// 更新処理用の enumerator を返します
		/// </summary>
		protected override IEnumerator<object> GetEnumerator()
		{
            var counter = new LoopCounter(30);
            var drawn = false;
            while (true)
            {
                if (Selected)
                {
                    if (!drawn)
                    {
                        drawn = true;
                        // Restarting only on the unselected-to-selected edge keeps the fade
                        // running without a jump while the item stays selected.
                        counter.Reset();
                    }
                    var drawParameter = new DxDrawParameter();
                    drawParameter.Function = DxDrawParameter.Functions.Blend;
                    drawParameter.BlendMode = DxDrawParameter.EBlendMode.Subtract;
                    // A counter value of 0 gives the full MAX_BLEND_PARAMETER_VALUE and a value
                    // equal to MaxValue gives 0; for a MaxValue of 30 and a value of 15 the result
                    // is half the maximum.
                    drawParameter.BlendParameter = (counter.MaxValue - counter.Value) * DxDrawParameter.MAX_BLEND_PARAMETER_VALUE / counter.MaxValue;

                    //カーソルの描画
                    AddDrawable(SceneContext.Image.menu_cursor[0], SelectRegion.MinX - X, SelectRegion.MinY - Y, ZOrder, drawParameter);

                    // Right-hand corners are pulled left by the image width and bottom corners up
                    // by the image height, so each image sits inside the region; subtracting X and
                    // Y turns region coordinates into offsets from the item.
                    AddDrawable(SceneContext.Image.menu_cursor[1], SelectRegion.MaxX - X - SceneContext.Image.menu_cursor[1].SizeX, SelectRegion.MinY - Y, ZOrder, drawParameter);
                    AddDrawable(SceneContext.Image.menu_cursor[2], SelectRegion.MinX - X, SelectRegion.MaxY - Y - SceneContext.Image.menu_cursor[2].SizeY, ZOrder, drawParameter);

                    AddDrawable(SceneContext.Image.menu_cursor[3], SelectRegion.MaxX - X - SceneContext.Image.menu_cursor[3].SizeX, SelectRegion.MaxY - Y - SceneContext.Image.menu_cursor[3].SizeY, ZOrder, drawParameter);

                    counter.Step();
                }
                else
                {
                    drawn = false;
                }
                AddExtraDrawable();

                yield return null;
            }
        }

        /// <summary>
        /// その他の描画項目を追加します
        /// </summary>
        protected virtual void AddExtraDrawable()
        {
        }
    }
}
