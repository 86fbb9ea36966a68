/*
 * Runs a boss that holds a weight above itself for a while, then throws it roughly toward the
 * player and plays a short throwing animation. Lower life shortens the hold and speeds up the
 * throw.
 */
using System;
using System.Collections.Generic;

using DxLibDLL;

using Symedor.GameEngine.Util;
using Symedor.GameEngine.DxLib.Graphics;
using Symedor.GameEngine.Region;
using Task = System.Collections.Generic.IEnumerator<object>;

namespace BoonStriker.Main {
	public class WeightThrowingEnemy : BossEnemyBase {
		public WeightThrowingEnemy( MainScene scene )
			: base(scene, 64, 400, 100) {
		}

		protected override Task GetWaitEnumerator() {
			while ( true ) {
				this.AddDrawable(this.SceneContext.Image.weight_throwing_enemy[0]);
				this.AddDrawable(this.SceneContext.Image.weight, 16, -48);
				yield return null;
			}
		}

		protected override Task GetMainEnumerator() {
			RectangleRegion bodyRegion = new RectangleRegion(-16, -40, 32, 48);
			bodyRegion.Parent = this;
			this.AttackRegion.Region = bodyRegion;
			this.DamageRegion.Region = bodyRegion;

			while ( true ) {
				// Hold time falls with life. At full life it is 15+3 plus 0 to 5, giving 18 to 23
				// frames; near zero life it is 3 to 8.
				int weightCount = (((this.Life * 15) / (this.MaxLife)) + 3) + DX.GetRand(5);

				for ( int i = 0; i < weightCount; i++ ) {
					this.AddDrawable(this.SceneContext.Image.weight_throwing_enemy[0]);
					this.AddDrawable(this.SceneContext.Image.weight, 16, -48);
					yield return null;
				}
				// Speed in pixels per frame is 8 to 12 at full life and rises by up to 4 as life
				// drops.
				double dl = DX.GetRand(100) / 100.0 * 4 + 8 + 4.0 * (this.MaxLife - this.Life) / (this.MaxLife);
				// The offset (GetRand(200)-50)·π/800 spans -π/16 to 3π/16 radians around the
				// direct angle to the player.
				double theta = Math.Atan2(this.SceneContext.Player.Y - this.Y, this.SceneContext.Player.X - this.X) + (DX.GetRand(200) - 50) * Math.PI / (400 * 2);
				double dx = dl * Math.Cos(theta);
				double dy = dl * Math.Sin(theta);

				// The velocity is scaled into fixed point, and the spawn point matches the held
				// weight's drawing offset.
				new Weight(this.SceneContext, this.X + 16, this.Y - 48, (int) (dx * (1 << this.PositionFractionalBitCount)), (int) (dy * (1 << this.PositionFractionalBitCount)));
				this.SceneContext.Sound.throwing.Play();

				for ( int i = 0; i < 10; i++ ) {
					DxImage image;
					// Frames 1 to 3 each show for one frame, and frame 4 shows for the remaining
					// seven.
					switch ( i ) {
						case 0: image = this.SceneContext.Image.weight_throwing_enemy[1]; break;
						case 1: image = this.SceneContext.Image.weight_throwing_enemy[2]; break;
						case 2: image = this.SceneContext.Image.weight_throwing_enemy[3]; break;
						default: image = this.SceneContext.Image.weight_throwing_enemy[4]; break;
					}

					this.AddDrawable(image);
					yield return null;
				}
			}
		}
	}
}
