/*
 * Runs the clear screen as a coroutine. It shows the clear image until the attack input, then
 * grades the run from TopScene's totals into three ranks: hit rate, deaths and boss time. In the
 * second phase the clear image is copied each frame into an off-screen buffer and filtered more
 * strongly as a frame counter rises. Meanwhile the rank lines slide in one by one until attack is
 * pressed again, and the buffer is released afterwards.
 */
using System;
using System.Collections.Generic;

using BoonStriker.Common;
using Symedor.GameEngine.DxLib.Graphics;
using DxLibDLL;

namespace BoonStriker.Clear
{
	public class ClearScene : SubScene
	{
		public ClearScene(Top.TopScene parent) : base(parent) { }

		#region impl

		protected override IEnumerator<object> GetEnumerator()
		{
			bool skip = false;
			while (true)
			{
				// The input is read before the yield, so the frame on which attack turns on is
				// still drawn, and the loop ends after it.
				skip = Input.attack.TurnedOn;
				AddDrawable(Image.clear, 0, 0, ZOrder.BACKGROUND);
				yield return null;

				if (skip)
				{
					break;
				}
			}

			ResultRank attackRank;
			if (TopScene.TotalPlayerBulletCount == 0)
			{
				attackRank = ResultRank.D;
			}
			else
			{
				// Integer percent: 45 hits of 50 gives 90, which is rank A because S needs more
				// than 90. The zero-shot case is handled above so this never divides by zero.
				int rate = TopScene.TotalHitPlayerBulletCount * 100 / TopScene.TotalPlayerBulletCount;
				if (rate > 90)
				{
					attackRank = ResultRank.S;
				}
				else if (rate > 65)
				{
					attackRank = ResultRank.A;
				}
				else if (rate > 40)
				{
					attackRank = ResultRank.B;
				}
				else if (rate > 15)
				{
					attackRank = ResultRank.C;
				}
				else
				{
					attackRank = ResultRank.D;
				}
			}

			ResultRank survivalRank;
			if (TopScene.DeadCount == 0)
			{
				survivalRank = ResultRank.S;
			}
			else if (TopScene.DeadCount == 1)
			{
				survivalRank = ResultRank.A;
			}
			else if (TopScene.DeadCount == 2)
			{
				survivalRank = ResultRank.B;
			}
			else if (TopScene.DeadCount == 3)
			{
				survivalRank = ResultRank.C;
			}
			else
			{
				survivalRank = ResultRank.D;
			}

			ResultRank timeRank;
			// Thresholds are in milliseconds: under 240000 is S, and each further 240000 drops one
			// rank.
			if (TopScene.TotalBossElapsedMilliseconds < 240000)
			{
				timeRank = ResultRank.S;
			}
			else if (TopScene.TotalBossElapsedMilliseconds < 480000)
			{
				timeRank = ResultRank.A;
			}
			else if (TopScene.TotalBossElapsedMilliseconds < 720000)
			{
				timeRank = ResultRank.B;
			}
			else if (TopScene.TotalBossElapsedMilliseconds < 960000)
			{
				timeRank = ResultRank.C;
			}
			else
			{
				timeRank = ResultRank.D;
			}

			// A title line and the three rank lines; the shown percentage uses Math.Max, so zero
			// shots prints 0%.
			string[] rankTextList = new[]
			{
				"最終評価結果",
				string.Format("命中率: {0}% -- {1}", TopScene.TotalHitPlayerBulletCount * 100 / Math.Max(TopScene.TotalPlayerBulletCount, 1), attackRank),
				string.Format("死亡回数: {0} -- {1}", TopScene.DeadCount, survivalRank),
				string.Format("時間: {0}秒 -- {1}", TopScene.TotalBossElapsedMilliseconds / 1000, timeRank)
			};

			List<MovingText> rankList = new List<MovingText>();

			#region 画面効果を作る

			int screenHandle = DX.MakeScreen(GlobalConstant.WINDOW_WIDTH, GlobalConstant.WINDOW_HEIGHT, DX.FALSE);
			DxImage screen = new DxImage(screenHandle);

			#endregion

			int count = 0;
			while (!Input.attack.TurnedOn)
			{
				// The unfiltered clear image is copied in every frame, so the filter strength
				// depends only on count and does not build up across frames.
				DX.SetDrawScreen(screenHandle);
				DX.DrawGraph(0, 0, Image.clear.Handle, DX.FALSE);

				DX.SetDrawScreen(DX.DX_SCREEN_BACK);
				// Blur strength grows by 8 per frame and caps at 1000 from count 125. The second
				// filter's value falls by 2 per frame and stops at -255 from count 128.
				DX.GraphFilter(screenHandle, DX.DX_GRAPH_FILTER_GAUSS, 8, Math.Min(1000, count * 8));
				DX.GraphFilter(screenHandle, 4, 0, 0, Math.Max(-255, -count * 2), 0);

				AddDrawable(screen, 0, 0, ZOrder.BACKGROUND);

				foreach (var r in rankList)
				{
					r.Draw();
				}
				// Lines start at counts 0, 40, 80 and 120, each one 80 pixels lower. Once count
				// sticks at 200 this test passes every frame, but index 5 is past the four texts.
				if (count % 40 == 0)
				{
					int index = count / 40;
					if (index < rankTextList.Length)
					{
						MovingText rank = new MovingText(this);
						rank.Text = rankTextList[index];
						rank.StartX = -GlobalConstant.WINDOW_WIDTH;
						rank.EndX = 100;
						rank.StartY = rank.EndY = (index + 1) * 80;
						rank.Frame = 75;
						Steppables.Add(rank);
						rankList.Add(rank);
					}
				}
				// Capping the counter keeps the filter values bounded and stops new lines after
				// the four.
				if (count < 200)
				{
					++count;
				}
				yield return null;
			}

			#region 画面効果を後片付けする

			// Reached only after attack ends the loop above.
			DX.DeleteGraph(screenHandle);

			#endregion
		}

		#endregion
	}
}
