/*
 * A circle drawable that draws at the given point plus its offset, with any draw parameter applied
 * only for this call.
 */
using System.Drawing;
using Symedor.GameEngine.Graphics;

namespace Symedor.GameEngine.DxLib.Graphics
{
    public class DxCircle : CircleBase<DxDrawParameter>
    {

        public DxCircle()
        {
        }


        public DxCircle(int offsetX, int offsetY, int radius, Color color)
            : base(offsetX, offsetY, radius, color)
        {
        }


        public override void Draw(int x, int y, DxDrawParameter parameter)
        {
            DxDrawParameter currentValue = null;
            if (parameter != null)
            {
                // Apply returns the prior blend state only when the parameter uses blending;
                // applying it again after drawing keeps this draw's blend mode from reaching later
                // draws.
                currentValue = parameter.Apply();
            }
            DxLibDLL.DX.DrawCircle(x + OffsetX, y + OffsetY, Radius, Color.ToArgb(), Filled ? 1 : 0);
            if (currentValue != null)
            {
                currentValue.Apply();
            }
        }
    }
}
