/*
 * A boss that drifts horizontally toward the player. Only its head can be hit, while its tornado
 * body hurts on contact and swallows player bullets. Caught bullets are erased, wrapped as
 * TornadoBullets and then released together after a delay that shortens as life falls. The body is
 * drawn as ten stacked segments whose horizontal positions come from the boss's recent position
 * history, so the lower body trails the head. An animation counter, advanced after each step,
 * picks each segment's frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

using BoonStriker.Common;
using Symedor.GameEngine.DxLib;
using Symedor.GameEngine.Util;
using Symedor.GameEngine.DxLib.Graphics;
using Symedor.GameEngine.Geometry;
using Symedor.GameEngine.Region;

namespace BoonStriker.Main
{
	public class TornadoEnemy : BossEnemyBase
	{
		private const int BODY_DIV_COUNT = 10;

		private LoopCounter m_imagePhaseCounter = new LoopCounter(6);

		public TornadoEnemy(MainScene scene)
			: base(scene, 32, 400, 100)
		{
			PositionHistoryCount = 5;
		}

		#region impl

		protected override void AfterStep()
		{
			m_imagePhaseCounter.Step();

			base.AfterStep();
		}

		private void AddDrawable()
		{
			AddDrawable(SceneContext.Image.tornado_enemy_head, 0, -32, SceneBase.ZOrder.CHARACTER);

			for (int i = 0; i < BODY_DIV_COUNT; i++)
			{
				// Segment i samples the history at i*(PositionHistoryCount-1)/10 entries in fixed
				// point, capped at the last entry. For example, i=3 gives 1.2, which blends 80% of
				// entry 1 with 20% of entry 2. An empty history gives -1 and falls back to X.
				int posFrac = Math.Min((PositionHistoryList.Count << PositionFractionalBitCount) - 1, ((PositionHistoryCount - 1) << PositionFractionalBitCount) * i / BODY_DIV_COUNT);
				int posInt;
				if (posFrac < 0)
				{
					posInt = X;
				}
				else
				{
					posInt = posFrac >> PositionFractionalBitCount;
					if (posInt == PositionHistoryList.Count - 1)
					{
						posInt = PositionHistoryList[posInt].X;
					}
					else
					{
						int fraction = posFrac - (posInt << PositionFractionalBitCount);
						posInt = (PositionHistoryList[posInt].X * ((1 << PositionFractionalBitCount) - fraction) + PositionHistoryList[posInt + 1].X * fraction) / (1 << PositionFractionalBitCount);
					}
				}

				// Each segment uses its own MaxValue-wide block of animation frames, and the
				// offsets put segments 6 pixels apart, from y -21 to 33.
				AddDrawable(SceneContext.Image.tornado_enemy_body[m_imagePhaseCounter.Value + i * m_imagePhaseCounter.MaxValue], posInt - X, -21 + i * 6, SceneBase.ZOrder.CHARACTER);
			}
		}

		protected override IEnumerator<object> GetWaitEnumerator()
		{
			while (true)
			{
				AddDrawable();
				yield return null;
			}
		}

		protected override IEnumerator<object> GetMainEnumerator()
		{
			// 頭が弱点、胴体の竜巻は触れると痛く、プレイヤーの弾を巻き込む
			RectangleRegion headRegion = new RectangleRegion(-8, -32, 16, 8) { Parent = this };
			RectangleRegion bodyRegion = new RectangleRegion(-16, -24, 32, 48) { Parent = this };
			DamageRegion.Region = headRegion;
			AttackRegion.Region = bodyRegion;

			List<TornadoBullet> caughtBullets = new List<TornadoBullet>();
			int releaseCounter = 0;
			while (true)
			{
				// Math.Sign makes the step -2, 0 or 2 pixels, so the boss stays put once its X
				// matches the player's.
				Move(Math.Sign(SceneContext.Player.X - X) * 2, 0);

				// Iterates over a copy, so SceneObjects can change during the loop.
				foreach (PlayerBullet bullet in SceneContext.SceneObjects.OfType<PlayerBullet>().ToList())
				{
					if (!bullet.Erased && bullet.Life > 0 && bullet.AttackRegion != null && bullet.AttackRegion.Region.Collides(bodyRegion))
					{
						bullet.Erased = true;
						caughtBullets.Add(new TornadoBullet(SceneContext, bullet, this));
					}
				}

				// 体力が減るほど早く撃ち返す
				if (++releaseCounter >= 30 + 90 * Life / MaxLife && caughtBullets.Count > 0)
				{
					foreach (TornadoBullet bullet in caughtBullets)
					{
						bullet.Released = true;
					}
					caughtBullets.Clear();
					releaseCounter = 0;
					SceneContext.Sound.flap.Play();
				}

				AddDrawable();
				yield return null;
			}
		}

		#endregion
	}
}
