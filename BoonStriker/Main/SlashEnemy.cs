/*
 * Runs a boss that hops around the boss arena, bouncing off walls and the ceiling and firing a
 * slash bullet at the top of each jump. GetMainEnumerator is a per-frame coroutine that moves,
 * bounces, draws and yields; when the enemy touches the floor it may cast, then starts a new
 * random jump. Below half life, a landing triggers one to three casts. Each cast rains slash
 * traces across the arena that avoid one randomly chosen casting region, and the concentration
 * lines show that region's color beforehand.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DxLibDLL;

using BoonStriker.Common;
using Symedor.GameEngine.Util;
using Symedor.GameEngine.DxLib.Graphics;
using Symedor.GameEngine.Region;
using Task = System.Collections.Generic.IEnumerator<object>;

namespace BoonStriker.Main {
	public class SlashEnemy : BossEnemyBase {
		private static class ImageIndex {
			public const int STAND1 = 0;
			public const int STAND2 = 1;
			public const int JUMP1 = 2;
			public const int JUMP2 = 3;
			public const int SLASH1 = 4;
			public const int SLASH2 = 5;
		}

		/// <summary>
		/// Reset at each slash. While its value is within 3 of the maximum the SLASH1 overlay is
		/// drawn, and within 6 the SLASH2 overlay. JUMP1 replaces JUMP2 once the counter has
		/// stopped.
		/// </summary>
		private readonly StepDownCounter m_slashCounter = new StepDownCounter(40);

		public SlashEnemy( MainScene scene )
			: base(scene, 32, 300, 100) {
		}

		protected override Task GetWaitEnumerator() {
			this.Y += 8;
			while ( true ) {
				this.AddDrawable(this.SceneContext.Image.slash_enemy[ImageIndex.STAND1]);

				yield return null;
			}
		}
		
		protected override Task GetMainEnumerator() {
			// The casting regions and the slash field are measured from the boss arena.
			RectangleRegion fieldRegion = this.SceneContext.Stage.AreaMap[Stage.CellIndex.BOSS_AREA];

			// Parenting below makes these positions relative to the boss arena. Entry i pairs with
			// castingLineColorArray[i].
			RectangleRegion[] castingRegionArray = {
				new RectangleRegion(0, 0, 160, 160),
				new RectangleRegion(240, 80, 160, 160),
				new RectangleRegion(480, 0, 160, 160),
			};
			System.Drawing.Color[] castingLineColorArray = {
				System.Drawing.Color.White,
				System.Drawing.Color.Yellow,
				System.Drawing.Color.Blue,
			};
			foreach ( RectangleRegion region in castingRegionArray ) {
				region.Parent = fieldRegion;
			}

			// A 16 by 32 box centred horizontally on the enemy, shared as the attack, damage and
			// collision region. The adjacent regions derived from it probe the terrain on each
			// side.
			RectangleRegion bodyRegion = new RectangleRegion(-8, -16, 16, 32);
			bodyRegion.Parent = this;
			this.AttackRegion.Region = bodyRegion;
			this.DamageRegion.Region = bodyRegion;
			this.CollisionRegion = bodyRegion;
			
			RectangleRegion.AdjacentRegions adjacentRegions = bodyRegion.CreateAdjacentRegions();

			// Speeds are fixed-point. oldSpeedY starts at -1 with speedY at 0, so their product is
			// 0 and a slash fires on the first frame.
			int speedX = 0, speedY = 0, oldSpeedY = -1;

			DxDrawParameter drawParameter = new DxDrawParameter();

			while ( true ) {
				this.MoveFixedPoint(speedX, speedY);
				if ( adjacentRegions.Left.Collides(this.SceneContext.TerrainCollisionRegion) ) speedX = Math.Abs(speedX);
				if ( adjacentRegions.Right.Collides(this.SceneContext.TerrainCollisionRegion) ) speedX = -Math.Abs(speedX);
				if ( adjacentRegions.Up.Collides(this.SceneContext.TerrainCollisionRegion) ) {
					speedY = Math.Abs(speedY);
				} else {
					// Gravity adds 64 fixed-point units per frame unless the ceiling was hit.
					speedY += 64;
				}

				// A product of zero or less means vertical speed reached zero or changed sign,
				// which is the top of the jump. For example, old -32 and new 32 give -1024, which
				// fires a slash.
				if ( (oldSpeedY * speedY) <= 0 ) {
					new SlashBullet(this.SceneContext, this.X, this.Y);
					m_slashCounter.Reset();
				}

				oldSpeedY = speedY;
				drawParameter.Mirrored = (speedX > 0);
				this.AddDrawable(this.SceneContext.Image.slash_enemy[m_slashCounter.Stopped ? ImageIndex.JUMP1 : ImageIndex.JUMP2], drawParameter: drawParameter);
				if ( m_slashCounter.Value > (m_slashCounter.MaxValue - 3) ) {
					this.AddDrawable(this.SceneContext.Image.slash_enemy[ImageIndex.SLASH1], SceneBase.ZOrder.BULLET, drawParameter);
				} else if ( m_slashCounter.Value > (m_slashCounter.MaxValue - 6) ) {
					this.AddDrawable(this.SceneContext.Image.slash_enemy[ImageIndex.SLASH2], SceneBase.ZOrder.BULLET, drawParameter);
				}

				yield return null;

				if ( adjacentRegions.Down.Collides(this.SceneContext.TerrainCollisionRegion) ) {
					drawParameter.Mirrored = (this.SceneContext.Player.X > this.X);

					int castCount;
					// GetRand(2) yields 0 to 2, giving one to three casts below half life and none
					// otherwise.
					if ( this.Life < (this.MaxLife / 2) ) {
						castCount = DX.GetRand(2) + 1;
					} else {
						castCount = 0;
					}
					if ( castCount > 0 ) {
						DxRectangle fadeRectangle = new DxRectangle(fieldRegion.X, fieldRegion.Y, GlobalConstant.WINDOW_WIDTH, GlobalConstant.WINDOW_HEIGHT, System.Drawing.Color.Black);
						fadeRectangle.Filled = true;
						DxDrawParameter fadeDrawParameter = new DxDrawParameter();
						fadeDrawParameter.Function = DxDrawParameter.Functions.Blend;
						fadeDrawParameter.BlendMode = DxDrawParameter.EBlendMode.Add;

						// GetRand(2) yields 0 to 2, so any of the three regions can be the gap the
						// slashes avoid.
						int castingRegionIndex = DX.GetRand(castingRegionArray.Length - 1);

						this.SceneContext.Sound.concentrate.Play();
						for ( int i = 0; i < castCount; i++ ) {
							if ( i == 0 ) {
								for ( int timer = 0; timer < 50; timer++ ) {
									// The fade rises 40 per frame, is capped at 192, and falls
									// over the last frames. Timer 2 gives 80, timer 10 gives 192,
									// and timer 48 gives 80.
									fadeDrawParameter.BlendParameter = Math.Min(192, Math.Min(timer * 40, (50 - timer) * 40));
									this.AddDrawable(fadeRectangle, -this.X, -this.Y, SceneBase.ZOrder.BACKGROUND_EFFECT, fadeDrawParameter);
									if ( (timer % 2) == 0 ) {
										double theta = (DX.GetRand(1023) * (Math.PI * 2)) / 1024;
										int x = (int) (this.X + Math.Cos(theta) * 48);
										int y = (int) (this.Y + Math.Sin(theta) * 48);
										new MovingLine(this.SceneContext, x, y, this.X, this.Y, 12, 8, castingLineColorArray[castingRegionIndex]);
									}
									this.AddDrawable(this.SceneContext.Image.slash_enemy[ImageIndex.STAND1]);
									yield return null;
								}
							}

							for ( int timer = 0; timer < 30; timer++ ) {
								this.AddDrawable(this.SceneContext.Image.slash_enemy[ImageIndex.STAND1]);
								yield return null;
							}

							LineSegmentRegion slashLine = new LineSegmentRegion(0, 0, 0, 0, 1);
							DxDrawParameter slashDrawParameter = new DxDrawParameter();
							for ( int timer = 0; timer < 40; timer++ ) {
								if ( (timer % 4) == 0 ) {
									for ( int j = 0; j < 5; j++ ) {
										// The range 0 to 3*SizeX-1, shifted, puts each endpoint
										// between one arena width left of MinX and two widths
										// right, so lines run slanted from top to bottom.
										int x1 = DX.GetRand(fieldRegion.SizeX * 3 - 1) - fieldRegion.SizeX + fieldRegion.MinX;
										int x2 = DX.GetRand(fieldRegion.SizeX * 3 - 1) - fieldRegion.SizeX + fieldRegion.MinX;
										slashLine.X = x1;
										slashLine.Y = fieldRegion.MinY;
										slashLine.X2 = x2;
										slashLine.Y2 = fieldRegion.MaxY;
										// Up to five candidates are tried per tick. The first one
										// that misses the chosen region becomes a trace; if all
										// five cross it, no trace appears.
										if ( !castingRegionArray[castingRegionIndex].Collides(slashLine) ) {
											new SlashTrace(this.SceneContext, x1, fieldRegion.MinY, x2, fieldRegion.MaxY);
											break;
										}
									}
								}
								this.AddDrawable(this.SceneContext.Image.slash_enemy[ImageIndex.STAND2]);
								// The overlay flips every 8 frames. It shows SLASH1 on frames 0-1
								// and SLASH2 on frames 2-3 of each cycle, and nothing on frames
								// 4-7.
								slashDrawParameter.Mirrored = ((timer / 8) % 2 == 0);
								if ( (timer % 8) < 2 ) {
									this.AddDrawable(this.SceneContext.Image.slash_enemy[ImageIndex.SLASH1], SceneBase.ZOrder.BULLET, slashDrawParameter);
								} else if ( (timer % 8) < 4 ) {
									this.AddDrawable(this.SceneContext.Image.slash_enemy[ImageIndex.SLASH2], SceneBase.ZOrder.BULLET, slashDrawParameter);
								}
								yield return null;
							}
						}
					}
					
					// Subtraction binds tighter than the shift, so horizontal speed is -10 to 10
					// pixels per frame and vertical speed is -4 to -12.
					speedX = DX.GetRand(20) - 10 << this.PositionFractionalBitCount;
					speedY = -4 - DX.GetRand(8) << this.PositionFractionalBitCount;
					// Because the new speedY is always negative, -1 keeps the apex check from
					// firing until the jump peaks.
					oldSpeedY = -1;
				}
			}
		}
		
		protected override void AfterStep() {
			m_slashCounter.Step();
			base.AfterStep();
		}
	}
}
