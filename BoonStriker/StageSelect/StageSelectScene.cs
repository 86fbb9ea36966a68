/*
 * Stage-select screen under the top scene. It builds a tiled background from the first select map
 * and the background images, and records the chosen stage from the menu manager's selection
 * events. Each step, it draws the background and every stage menu item before the base draw. The
 * centre of the 3 by 3 stage grid holds the default StageId.
 */
using System.Collections.Generic;
using BoonStriker.Common;
using BoonStriker.Top;
using Symedor.GameEngine.DxLib.Graphics;
using Symedor.GameEngine.Geometry;
using Symedor.GameEngine.Graphics;
using Symedor.GameEngine.Util;

namespace BoonStriker.StageSelect
{
    public partial class StageSelectScene : SubScene
    {
        private static readonly StageId[,] SELECTED_STAGE_IDS = new StageId[3,3]
        {
            {StageId.CHARGE_ENEMY, StageId.TORNADO_ENEMY, StageId.LASER_ENEMY},
            {StageId.CRAWL_ENEMY, default(StageId), StageId.MIST_ENEMY},
            {StageId.SPLASH_ENEMY, StageId.WEIGHT_THROWING_ENEMY, StageId.SLASH_ENEMY},
        };

        private ITile<int> m_tile;

        public StageId StageId { get; private set; }

        private static readonly int[] CELL_INDEXES_X = new[] {6, 18, 30};
        private static readonly int[] CELL_INDEXES_Y = new[] {2, 12, 22};

        private TiledDrawable<DxDrawParameter> m_tiledDrawable = new TiledDrawable<DxDrawParameter>();
        private MenuManager m_menuManager;
        private readonly LoopCounter m_stageCursorCounter = new LoopCounter(30);

        /// <summary>
        /// When false, AfterStep skips the background and the menu items.
        /// </summary>
        private bool m_normalDraw = true;

        private readonly IDictionary<StageId, DxImage> m_faceImageMap = new Dictionary<StageId, DxImage>();
        private readonly IDictionary<StageId, DxImage> m_grayFaceImageMap = new Dictionary<StageId, DxImage>(); 

        public StageSelectScene(TopScene parent) : base(parent)
        {
            m_tile = Map.select[0];
            m_tiledDrawable.Tile = m_tile;
            // Each background image is converted to the drawable interface that the tiled
            // drawable's list holds.
            m_tiledDrawable.DrawableList = new List<DxImage>(Image.background).ConvertAll(x => (IDrawable<DxDrawParameter>)x);
        }

        protected override void AfterStep()
        {
            if (m_normalDraw)
            {
                AddDrawable(m_tiledDrawable, 0, 0, SceneBase.ZOrder.BACKGROUND, null);
                // The foreach cast throws if the manager holds any child that is not a
                // StageMenuItem.
                foreach (StageMenuItem item in m_menuManager.Children)
                    item.Draw();
            }

            // The base call comes last, so items queued above are drawn in this same step.
            base.AfterStep();
        }

        /// <summary>
        /// Selection-change handler; the new selection must be a StageMenuItem, whose stage is
        /// recorded before the select sound plays.
        /// </summary>
        public void MenuSelectionChanged(object source, MenuManagerEventArgs e)
        {
            StageId = ((StageMenuItem)e.NewSelectedItem).StageId;
            Sound.select.Play();
        }
    }
}
