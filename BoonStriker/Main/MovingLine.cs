/*
 * A short additive-blended line that travels from a start point to an end point held in X and Y,
 * then ends; the object adds itself to the scene's objects on construction. Each step advances the
 * segment by the speed along a path stretched by the segment's own length. The result is clamped
 * to the box between the two points, so the front stops at the end while the tail catches up.
 */
using System;
using System.Collections.Generic;

using BoonStriker.Common;
using Symedor.GameEngine.DxLib.Graphics;
using Symedor.GameEngine.Util;
using System.Drawing;

namespace BoonStriker.Main
{
	public class MovingLine : MainSceneObjectBase
	{
		private int m_startX;
		private int m_startY;
		private int m_length;
		private int m_speed;
		private Color m_color;

		public MovingLine(MainScene scene, int startX, int startY, int endX, int endY, int length, int speed, Color color) : base(scene)
		{
			m_startX = startX;
			m_startY = startY;
			X = endX;
			Y = endY;
			m_length = length;
			m_speed = speed;
			m_color = color;

			scene.SceneObjects.Add(this);
		}

		protected override IEnumerator<object> GetEnumerator()
		{
			// Adding the segment length lets the tail, not just the front, reach the end point
			// before the loop stops.
			int fullLength = MathUtil.Distance(m_startX, m_startY, X, Y) + m_length;
			int minX = Math.Min(m_startX, X);
			int minY = Math.Min(m_startY, Y);
			int maxX = Math.Max(m_startX, X);
			int maxY = Math.Max(m_startY, Y);
			DxLineSegment line = new DxLineSegment(0, 0, 0, 0, 2, m_color);

			DxDrawParameter parameter = new DxDrawParameter();
			parameter.Function = DxDrawParameter.Functions.Blend;
			parameter.BlendMode = DxDrawParameter.EBlendMode.Add;
			parameter.BlendParameter = DxDrawParameter.MAX_BLEND_PARAMETER_VALUE;

			for (int i = 0; i < fullLength; i += m_speed)
			{
				// Example: start (0,0), end (100,0), length 20 and speed 10 give fullLength 120;
				// at i=110 the tail is at 91 and the front at 108, clamped to 100.
				line.OffsetX = Math.Max(minX, Math.Min(maxX, (m_startX * (fullLength - i) + this.X * (i            )) / fullLength));
				line.OffsetY = Math.Max(minY, Math.Min(maxY, (m_startY * (fullLength - i) + this.Y * (i            )) / fullLength));
				line.OffsetX2 = Math.Max(minX, Math.Min(maxX, (m_startX * (fullLength - i - m_length) + this.X * (i + m_length)) / fullLength));
				line.OffsetY2 = Math.Max(minY, Math.Min(maxY, (m_startY * (fullLength - i - m_length) + this.Y * (i + m_length)) / fullLength));

				AddDrawable(line, -X, -Y, SceneBase.ZOrder.EFFECT, parameter);
				yield return null;
			}
		}
	}
}
