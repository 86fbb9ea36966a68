/*
 * A slash line that acts as a short-lived enemy and adds itself to the scene's objects. It plays
 * the slash sound and hurts along a 4-pixel-wide segment for 20 frames with falling power, and it
 * can be hit only during its first 5 frames. It then drops both regions and fades out over 60
 * frames.
 */
using System.Collections.Generic;

using BoonStriker.Common;
using Symedor.GameEngine.Util;
using Symedor.GameEngine.Region;
using System.Drawing;
using Symedor.GameEngine.DxLib.Graphics;

namespace BoonStriker.Main
{
	public class SlashTrace : EnemyBase
	{
		public SlashTrace(MainScene scene)
			: base(scene, 1, 400, -1)
		{
			AttackRegion.AfterDamageInvincibleWindow = 4;
			SceneContext.SceneObjects.Add(this);
		}

		public SlashTrace(MainScene scene, int x, int y, int x2, int y2)
			: this(scene)
		{
			// The endpoints are set after the chained constructor has already registered the
			// object.
			X = x;
			Y = y;
			X2 = x2;
			Y2 = y2;
		}

		public int X2 { get; set; }
		public int Y2 { get; set; }

		#region impl

		protected override IEnumerator<object> GetEnumerator()
		{
			SceneContext.Sound.slash.Play();

			var region = new LineSegmentRegion(X, Y, X2, Y2, 4);
			var lineSegment = new DxLineSegment(X, Y, X2, Y2, 2, Color.FromArgb(0xdd3366));

			AttackRegion.Region = region;
			DamageRegion.Region = region;
			for (int i = 20; i > 0; i--)
			{
				// At i == 15, after five frames, the slash stops being hittable but keeps
				// attacking.
				if ((i == 15) && (DamageRegion != null))
				{
					DamageRegion = null;
				}

				// Power falls by 20 per frame, from 400 at i=20 to 20 at i=1.
				AttackRegion.Power = 20 * i;
				AddDrawable(lineSegment, null, 0, 0, SceneBase.ZOrder.BULLET);
				yield return null;
			}
			// Clearing both regions before the fade leaves the fading line harmless.
			AttackRegion = null;
			DamageRegion = null;

			DxDrawParameter parameter = new DxDrawParameter();
			parameter.BlendMode = DxDrawParameter.EBlendMode.AlphaBlend;
			parameter.Function = DxDrawParameter.Functions.Blend;
			for (int i = 60; i > 0; i--)
			{
				parameter.BlendParameter = DxDrawParameter.MAX_BLEND_PARAMETER_VALUE * i / 40;
				AddDrawable(lineSegment, null, 0, 0, SceneBase.ZOrder.BULLET, parameter);
				yield return null;
			}
		}

		#endregion
	}
}
