/*
 * Runs the stage select screen as a coroutine that advances one step per frame. It fills the
 * colour and gray face maps for the eight enemy stages, then puts a menu item on each non-empty
 * cell of a three-by-three grid. Each frame it waits for an attack press on a selected stage that
 * is not yet cleared. It ends by drawing a full-window black rectangle over 120 frames with a
 * rising blend parameter.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using BoonStriker.Common;
using Symedor.GameEngine.DxLib.Graphics;
using Symedor.GameEngine.Util;

namespace BoonStriker.StageSelect
{
    public partial class StageSelectScene
    {
        protected override IEnumerator<object> GetEnumerator()
        {
            m_faceImageMap[StageId.CHARGE_ENEMY] = Image.charge_enemy_face;
            m_faceImageMap[StageId.SLASH_ENEMY] = Image.slash_enemy_face;
            m_faceImageMap[StageId.SPLASH_ENEMY] = Image.splash_enemy_face;
            m_faceImageMap[StageId.LASER_ENEMY] = Image.laser_enemy_face;
            m_faceImageMap[StageId.MIST_ENEMY] = Image.mist_enemy_face;
            m_faceImageMap[StageId.CRAWL_ENEMY] = Image.crawl_enemy_face;
            m_faceImageMap[StageId.WEIGHT_THROWING_ENEMY] = Image.weight_throwing_enemy_face;
            m_faceImageMap[StageId.TORNADO_ENEMY] = Image.tornado_enemy_face;
            m_grayFaceImageMap[StageId.CHARGE_ENEMY] = Image.charge_enemy_face_gray;
            m_grayFaceImageMap[StageId.SLASH_ENEMY] = Image.slash_enemy_face_gray;
            m_grayFaceImageMap[StageId.SPLASH_ENEMY] = Image.splash_enemy_face_gray;
            m_grayFaceImageMap[StageId.LASER_ENEMY] = Image.laser_enemy_face_gray;
            m_grayFaceImageMap[StageId.MIST_ENEMY] = Image.mist_enemy_face_gray;
            m_grayFaceImageMap[StageId.CRAWL_ENEMY] = Image.crawl_enemy_face_gray;
            m_grayFaceImageMap[StageId.WEIGHT_THROWING_ENEMY] = Image.weight_throwing_enemy_face_gray;
            m_grayFaceImageMap[StageId.TORNADO_ENEMY] = Image.tornado_enemy_face_gray;

            m_menuManager = new MenuManager();
            m_menuManager.CursorState = Input.cursor;
            m_menuManager.SelectionChanged += MenuSelectionChanged;
            for (int row = 0; row < 3; row++)
            {
                for (int column = 0; column < 3; column++)
                {
                    // 中央のセルはステージではない
                    StageId stageId = SELECTED_STAGE_IDS[row, column];
                    if (stageId == StageId.NONE)
                    {
                        continue;
                    }
                    // Positions come from the tile's cells through CELL_INDEXES_X and
                    // CELL_INDEXES_Y, so row and column pick tile cells, not pixels; each stage
                    // placed here needs entries in both face maps filled above.
                    m_menuManager.Children.Add(new StageMenuItem(this, m_tile.GetCellX(CELL_INDEXES_X[column]), m_tile.GetCellY(CELL_INDEXES_Y[row]),
                        stageId, m_faceImageMap[stageId], m_grayFaceImageMap[stageId]));
                }
            }

            // The scene steps the menu and every item itself, so items update even though the menu
            // also holds them as children.
            Steppables.Add(m_menuManager);
            foreach (StageMenuItem item in m_menuManager.Children)
            {
                Steppables.Add(item);
            }

            // クリア済みのステージは選べない
            while (true)
            {
                // A press counts only while some item is selected; StageId here is the scene's own
                // member, not a loop variable, so it must already name the selected stage when
                // attack is pressed.
                if (Input.attack.TurnedOn && m_menuManager.Children.Any(item => item.Selected))
                {
                    if (!TopScene.StageClearStateMap[StageId])
                    {
                        break;
                    }
                    // A cleared stage plays the ng sound and keeps waiting rather than leaving the
                    // loop.
                    Sound.ng.Play();
                }
                yield return null;
            }

            // 無効化
            m_menuManager.SelectEnabled = false;
            Sound.ok.Play();

            DxRectangle fadeRectangle = new DxRectangle(0, 0, GlobalConstant.WINDOW_WIDTH, GlobalConstant.WINDOW_HEIGHT, Color.Black);
            fadeRectangle.Filled = true;
            DxDrawParameter fadeDrawParameter = new DxDrawParameter();
            fadeDrawParameter.Function = DxDrawParameter.Functions.Blend;
            fadeDrawParameter.BlendMode = DxDrawParameter.EBlendMode.Add;
            for (int time = 0; time < 120; time++)
            {
                // Multiplying before dividing keeps integer division from flooring the value to
                // zero; at time 60 it is half of MAX_BLEND_PARAMETER_VALUE, and it never quite
                // reaches the maximum because the last time is 119.
                fadeDrawParameter.BlendParameter = time * DxDrawParameter.MAX_BLEND_PARAMETER_VALUE / 120;
                // The rectangle is added again on every frame, as drawables are added per frame in
                // this program.
                AddDrawable(fadeRectangle, 0, 0, ZOrder.EFFECT, fadeDrawParameter);
                yield return null;
            }
        }
    }
}
