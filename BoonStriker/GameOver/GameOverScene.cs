/*
 * Shows the game-over image until the attack input. It then fades to black over 120 frames by
 * drawing a filled black rectangle above the image with rising alpha, and the coroutine ends when
 * the fade is done.
 */
using System.Collections.Generic;

using BoonStriker.Common;
using Symedor.GameEngine.DxLib.Graphics;
using DxLibDLL;

namespace BoonStriker.GameOver
{
	public class GameOverScene : SubScene
	{
		public GameOverScene(Top.TopScene parent) : base(parent) { }

		#region impl

		protected override IEnumerator<object> GetEnumerator()
		{
			while (true)
			{
				if (Input.attack.TurnedOn)
				{
					break;
				}
				AddDrawable(Image.game_over, 0, 0, ZOrder.BACKGROUND);
				yield return null;
			}

			DxRectangle drawable = new DxRectangle(0, 0, GlobalConstant.WINDOW_WIDTH, GlobalConstant.WINDOW_HEIGHT, System.Drawing.Color.Black);
			drawable.Filled = true;
			DxDrawParameter parameter = new DxDrawParameter();
			parameter.Function = DxDrawParameter.Functions.Blend;
			parameter.BlendMode = DxDrawParameter.EBlendMode.AlphaBlend;
			for (int i = 0; i < 120; i++)
			{
				// Alpha climbs from 0 to 119/120 of the maximum; the image is added again every
				// frame, as in the waiting loop.
				parameter.BlendParameter = i * DxDrawParameter.MAX_BLEND_PARAMETER_VALUE / 120;
				AddDrawable(drawable, 0, 0, ZOrder.EFFECT, parameter);
				AddDrawable(Image.game_over, 0, 0, ZOrder.BACKGROUND);
				yield return null;
			}
		}

		#endregion
	}
}
