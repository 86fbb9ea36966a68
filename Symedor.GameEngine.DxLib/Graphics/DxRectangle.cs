/*
 * A box drawable from its offset corner to offset plus size, filled or outlined, with any blend
 * applied only for the one draw.
 */
using System.Drawing;
using Symedor.GameEngine.Graphics;

namespace Symedor.GameEngine.DxLib.Graphics
{
    public class DxRectangle : RectangleBase<DxDrawParameter>
    {

        public DxRectangle()
        {
        }


        public DxRectangle(int offsetX, int offsetY, int sizeX, int sizeY, Color color)
            : base(offsetX, offsetY, sizeX, sizeY, color)
        {
        }


        public override void Draw(int x, int y, DxDrawParameter parameter)
        {
            DxDrawParameter currentValue = null;
            if (parameter != null)
            {
                currentValue = parameter.Apply();
            }
            // The far corner is offset plus size, e.g. x 0, OffsetX 10 and SizeX 20 pass 10 and
            // 30.
            DxLibDLL.DX.DrawBox(x + OffsetX, y + OffsetY, x + OffsetX + SizeX, y + OffsetY + SizeY, Color.ToArgb(), Filled ? 1 : 0);
            if (currentValue != null)
            {
                currentValue.Apply();
            }
        }
    }
}
