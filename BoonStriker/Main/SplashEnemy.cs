/*
 * Runs a boss that loops through two phases inside the boss area shrunk by 48 pixels. First it
 * walks in a random straight line, then it fires a burst of homing missiles aimed near the player
 * while it keeps moving. Damaged starts a short countdown in m_damageFrameCounter and AfterStep
 * steps it each frame; the walk phase reads that countdown to end early once the boss has taken
 * enough damage. The sprite faces the direction of horizontal travel.
 */
using System;
using System.Collections.Generic;
using BoonStriker.Common;
using Symedor.GameEngine.DxLib.Graphics;
using Symedor.GameEngine.Geometry;
using Symedor.GameEngine.Graphics;
using Symedor.GameEngine.Region;
using Symedor.GameEngine.SimpleAction;
using Symedor.GameEngine.Util;

namespace BoonStriker.Main
{
    /// <summary>
    /// スプラッシュ
    /// </summary>
    public class SplashEnemy : BossEnemyBase
    {
        //ダメージを受けてからのフレームカウンタ
        StepDownCounter m_damageFrameCounter = new StepDownCounter(3);

        /// <summary>
		/// コンストラクタ
        /// </summary>
        public SplashEnemy(MainScene scene)
			: base(scene, 32, 300, 100)
        {
        }

		/// <summary>
		/// ゲージ待機時間中処理の enumerator を返します
		/// </summary>
		protected override IEnumerator<object> GetWaitEnumerator()
		{
			var parameter = new DxDrawParameter();
			parameter.Mirrored = true;
            while (true)
            {
                AddDrawable(SceneContext.Image.splash_enemy, SceneBase.ZOrder.CHARACTER, parameter);
                yield return null;
            }
		}

		/// <summary>
		/// メインスレッドの enumerator を返します
		/// </summary>
		protected override IEnumerator<object> GetMainEnumerator()
		{
            var area = SceneContext.Stage.AreaMap[Stage.CellIndex.BOSS_AREA];
            var moveRegion = area.CreateEnlargedRegion(-48, -48);

            var bodyRegion = new RectangleRegion(-8, -16, 16, 32);
            bodyRegion.Parent = this;

            //攻撃判定
            AttackRegion.Region = bodyRegion;
            //ダメージ判定
            DamageRegion.Region = bodyRegion;

            var parameter = new DxDrawParameter();
            parameter.Mirrored = true;

            while (true)
            {
                #region フェーズ１　ランダムに移動

                // GetRand(300) + 100 gives a walk of 100 to 400 frames.
                var walkLength = DxLibDLL.DX.GetRand(300) + 100;

                //移動方向のテーブル
                var dxs = new[] { 2, 3, 2, 0, -2, -3, -2, 0 };
                //ランダムに方向を選ぶ（dy は 2 つずれた位置から取る）
                var dxIndex = DxLibDLL.DX.GetRand(dxs.Length - 1);
                var dx = dxs[dxIndex];
                // Taking dy two entries later yields eight directions: index 0 gives (2, 2), index
                // 1 gives (3, 0) and index 3 gives (0, -3). GetRand(7) covers indexes 0 to 7.
                var dy = dxs[(dxIndex + 2) % dxs.Length];

                for (int i = 0; i < walkLength; i++)
                {
                    Move(dx, dy);
                    // The sprite flips only when dx changes sign; a dx of 0 keeps the last facing.
                    if (parameter.Mirrored)
                    {
                        if (dx > 0)
                        {
                            parameter.Mirrored = false;
                        }
                    }
                    else
                    {
                        if (dx < 0)
                        {
                            parameter.Mirrored = true;
                        }
                    }
                    AddDrawable(SceneContext.Image.splash_enemy, SceneBase.ZOrder.CHARACTER, parameter);
                    //移動範囲内に収める
                    if (X < moveRegion.MinX || moveRegion.MaxX <= X)
                    {
                        // The direction is turned inward rather than clamped, so the boss can poke
                        // a little past the region before it turns back.
                        dx = (X < moveRegion.MinX) ? Math.Abs(dx) : -Math.Abs(dx);
                    }
                    if (Y < moveRegion.MinY || moveRegion.MaxY < Y)
                    {
                        dy = (Y < moveRegion.MinY) ? Math.Abs(dy) : -Math.Abs(dy);
                    }
                    yield return null;
                    // At full life, i never exceeds walkLength, so the walk always completes. At
                    // half life the break becomes possible after half the walk, and only while the
                    // countdown started in Damaged is at 1.
                    if (i > walkLength * Life / MaxLife && m_damageFrameCounter.Value == 1)
                    {
                        //ダメージ中「1」になると攻撃フェーズに移る
                        break;
                    }
                }

                #endregion

                #region フェーズ２　攻撃（ゲージが減っていくほど回数が増える）

                // More missiles are fired as life falls: with a MaxLife of 10 this is 20 at full
                // life and 40 at zero, one per frame.
                for (int i = 0; i < (MaxLife * 2 - Life) * 2; i++)
                {
                    //ネコを狙うミサイル
                    GetVector(SceneContext.Player, 11 << (PositionFractionalBitCount - 1), out var fpDX, out var fpDY);
                    // GetRand(100) / 100.0 spans 0 to 1, so theta spans -π/3 to π/3, scattering
                    // each missile up to 60 degrees off the 5.5-pixel aim vector.
                    var theta = (DxLibDLL.DX.GetRand(100) / 100.0 * 2 - 1) / 3 * Math.PI;
                    MathUtil.Rotate(fpDX, fpDY, theta, out var fpDX2, out var fpDY2);
                    // The missile starts 10 pixels ahead in the horizontal direction of travel
                    // (centred when dx is 0) and 16 pixels further along Y; no reference to it is
                    // kept here.
                    new HomingMissile(SceneContext, X + Math.Sign(dx) * 10, this.Y + 16, fpDX2, fpDY2);

                    Move(dx, dy);
                    if (parameter.Mirrored)
                    {
                        if (dx > 0)
                        {
                            parameter.Mirrored = false;
                        }
                    }
                    else
                    {
                        if (dx < 0)
                        {
                            parameter.Mirrored = true;
                        }
                    }
                    AddDrawable(SceneContext.Image.splash_enemy, SceneBase.ZOrder.CHARACTER, parameter);
                    //移動範囲内に収める
                    if (X < moveRegion.MinX || moveRegion.MaxX <= X)
                    {
                        dx = (X < moveRegion.MinX) ? Math.Abs(dx) : -Math.Abs(dx);
                    }
                    if (Y < moveRegion.MinY || moveRegion.MaxY < Y)
                    {
                        dy = (Y < moveRegion.MinY) ? Math.Abs(dy) : -Math.Abs(dy);
                    }
                    yield return null;
                }
                #endregion
            }
        }

        /// <summary>
        /// 獲物から攻撃を受けた時の処理を行います
        /// </summary>
        public override void Damaged(ISceneObject<TargetTypes> attacker)
        {
            base.Damaged(attacker);

            // Restarting only when the countdown has stopped means repeated hits during it do not
            // extend it.
            if (m_damageFrameCounter.Stopped)
            {
                m_damageFrameCounter.Reset();
            }
        }

        /// <summary>
        /// 各オブジェクトの移動後処理を行います
        /// </summary>
        protected override void AfterStep()
        {
            // Steps the damage countdown once per frame, which paces the Value == 1 check in the
            // walk phase.
            m_damageFrameCounter.Step();
            base.AfterStep();
        }
    }
}
