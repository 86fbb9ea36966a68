/*
 * Models a fixed-size shutter whose visible height, m_shutterY, is drawn each frame as a column of
 * shutter tiles from the top down. Callers drive GetOpenEnumerator or GetCloseEnumerator, which
 * change that height by one tile per frame, while the object's own coroutine only idles.
 * PlayerEntering reports whether the player's collision box lies within a strip, as wide as the
 * player, just left of the shutter.
 */
using System.Collections.Generic;

using DxLibDLL;

using BoonStriker.Common;
using Symedor.GameEngine.Util;
using Symedor.GameEngine.DxLib.Graphics;
using Symedor.GameEngine.Region;
using Task = System.Collections.Generic.IEnumerator<object>;

namespace BoonStriker.Main {
	public class VerticalShutter: MainSceneObjectBase {
		public RectangleRegion BodyRegion { get; private set; }

		private RectangleRegion m_entranceRegion;
		private int m_shutterY;

		public bool PlayerEntering {
			get {
				return m_entranceRegion.Includes(this.SceneContext.Player.CollisionRegion);
			}
		}

		public VerticalShutter( MainScene scene, int sizeX, int sizeY )
			: base(scene) {
			this.BodyRegion = new RectangleRegion(0, 0, sizeX, sizeY);
			this.BodyRegion.Parent = this;
			int playerSizeX = scene.Player.CollisionRegion.MaxX - scene.Player.CollisionRegion.MinX;
			m_entranceRegion = new RectangleRegion(-playerSizeX, 0, playerSizeX, sizeY);
			m_entranceRegion.Parent = this;
			this.CollisionRegion = this.BodyRegion;

			m_shutterY = this.BodyRegion.SizeY;
		}

		/// <summary>
		/// For example, a height of 96 with 32-pixel tiles goes 96, 64, 32, 0 over three frames. A
		/// height that is not a multiple of the tile size ends below zero, which the draw loop
		/// treats as empty.
		/// </summary>
		public Task GetOpenEnumerator() {
			while ( m_shutterY > 0 ) {
				for ( int i = 0; i < 1; i++ ) {
					yield return null;
				}

				m_shutterY -= this.SceneContext.Image.vertical_shutter.SizeY;
			}
		}

		public Task GetCloseEnumerator() {
			while ( m_shutterY < this.BodyRegion.SizeY ) {
				for ( int i = 0; i < 1; i++ ) {
					yield return null;
				}

				m_shutterY += this.SceneContext.Image.vertical_shutter.SizeY;
			}
		}

		protected override Task GetEnumerator() {
			while ( true ) yield return null;
		}

		protected override void AfterStep() {
			for ( int y = 0; y < m_shutterY; y += this.SceneContext.Image.vertical_shutter.SizeY ) {
				this.AddDrawable(this.SceneContext.Image.vertical_shutter, 0, y, SceneBase.ZOrder.BACKGROUND_OBJECT);
			}
			base.AfterStep();
		}
	}
}
