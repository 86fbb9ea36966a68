/*
 * Runs the title screen. A title image shows until attack is pressed, then a three-item difficulty
 * menu is drawn over a dimmed title, then a 120-frame fade to black plays once a choice is
 * confirmed. Menu selection changes write the chosen GameConfig into the parent TopScene
 * immediately, so the last highlighted item's config is the one in place when the fade ends.
 */
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

using BoonStriker.Common;
using Symedor.GameEngine;
using Symedor.GameEngine.Util;
using Symedor.GameEngine.Graphics;
using Symedor.GameEngine.DxLib.Graphics;
using Symedor.GameEngine.Region;
using Task = System.Collections.Generic.IEnumerator<object>;

using DxLibDLL;

using BoonStriker.Top;

namespace BoonStriker.Start {
	public class StartScene : BoonStriker.Common.SubScene {
		private MenuManager m_menuManager;

		public StartScene( TopScene parent )
			: base(parent) {
		}

		/// <summary>
		/// Handles the menu's SelectionChanged event and casts the newly selected item to
		/// StartMenuItem.
		/// </summary>
		public void MenuSelectionChanged( object source, MenuManagerEventArgs e ) {
			this.TopScene.GameConfig = ((StartMenuItem) e.NewSelectedItem).GameConfig;
			this.Sound.select.Play();
		}

		protected override void AfterStep() {
			// The menu exists only after the title screen is passed, so nothing is drawn before
			// then.
			if (m_menuManager != null) {
				foreach ( StartMenuItem item in m_menuManager.Children ) {
					item.Draw();
				}
			}
			base.AfterStep();
		}

		protected override Task GetEnumerator() {
			while ( !this.Input.attack.TurnedOn ) {
				this.AddDrawable(this.Image.start);

				yield return null;
			}

			m_menuManager = new MenuManager();
			m_menuManager.CursorState = this.Input.cursor;
			m_menuManager.SelectionChanged += MenuSelectionChanged;

			DxDrawableText title = new DxDrawableText("難易度選択", Color.White);
			title.Font = this.TopScene.DefaultFont;
			title.HorizontalTextAlignment = HorizontalTextAlignment.Center;

			m_menuManager.Children.Add(new StartMenuItem(this, 200, 272, GameConfig.EASY));
			m_menuManager.Children.Add(new StartMenuItem(this, 200, 336, GameConfig.NORMAL));
			m_menuManager.Children.Add(new StartMenuItem(this, 200, 400, GameConfig.HARD));

			// The manager and each item are registered as steppables so they run every frame
			// alongside this scene.
			this.Steppables.Add(m_menuManager);
			foreach ( StartMenuItem item in m_menuManager.Children ) {
				this.Steppables.Add(item);
			}

			DxDrawParameter titleDrawParameter = new DxDrawParameter();
			titleDrawParameter.Function = DxDrawParameter.Functions.Blend;
			titleDrawParameter.BlendMode = DxDrawParameter.EBlendMode.Add;
			// An additive blend at 64 draws the title image faintly behind the menu.
			titleDrawParameter.BlendParameter = 64;
			
			while ( true ) {
				// Leaves only on a frame where attack is pressed and some item is selected.
				while ( !this.Input.attack.TurnedOn || !m_menuManager.Children.Any(item => item.Selected) ) {
					this.AddDrawable(this.Image.start, 0, 0, ZOrder.BACKGROUND, titleDrawParameter);
					this.AddDrawable(title, 320, 224, ZOrder.TEXT);

					yield return null;
				}

				// 無効化
				m_menuManager.SelectEnabled = false;
				this.Sound.ok.Play();

				DxRectangle fadeRectangle = new DxRectangle(0, 0, GlobalConstant.WINDOW_WIDTH, GlobalConstant.WINDOW_HEIGHT, Color.Black);
				fadeRectangle.Filled = true;
				DxDrawParameter fadeDrawParameter = new DxDrawParameter();
				fadeDrawParameter.Function = DxDrawParameter.Functions.Blend;
				fadeDrawParameter.BlendMode = DxDrawParameter.EBlendMode.Add;
				for ( int time = 0; time < 120; time++ ) {
					// Rises linearly from 0 to 119/120 of the maximum over 120 frames.
					fadeDrawParameter.BlendParameter = time * DxDrawParameter.MAX_BLEND_PARAMETER_VALUE / 120;
					this.AddDrawable(fadeRectangle, 0, 0, ZOrder.EFFECT, fadeDrawParameter);
					this.AddDrawable(this.Image.start, 0, 0, ZOrder.BACKGROUND, titleDrawParameter);
					this.AddDrawable(title, 320, 224, ZOrder.TEXT);

					yield return null;
				}
				
				// The outer loop runs only once, and breaking here ends the coroutine after the
				// fade.
				break;
			}
		}
	}
}
