/*
 * A line drawable whose start is the inherited offset and whose end is stored as a distance from
 * it, so changing the offset moves the whole line.
 */
using System.Drawing;
using Symedor.GameEngine.Graphics;

namespace Symedor.GameEngine.DxLib.Graphics
{
    public class DxLineSegment : FillableBase<DxDrawParameter>
    {
        public int DistanceX { get; set; }
        public int DistanceY { get; set; }

        /// <summary>
        /// Setting the end stores its distance from the current OffsetX: with OffsetX 10, setting
        /// OffsetX2 to 30 stores 20. Set OffsetX first, as the constructor does, or a later offset
        /// change moves the end too.
        /// </summary>
        public int OffsetX2
        {
            get
            {
                return OffsetX + DistanceX;
            }
            set
            {
                DistanceX = value - OffsetX;
            }
        }

        public int OffsetY2
        {
            get
            {
                return OffsetY + DistanceY;
            }
            set
            {
                DistanceY = value - OffsetY;
            }
        }

        public int Width { get; set; }

        public DxLineSegment()
        {
        }

        public DxLineSegment(int offsetX, int offsetY, int offsetX2, int offsetY2, int width, Color color)
        {
            OffsetX = offsetX;
            OffsetY = offsetY;
            OffsetX2 = offsetX2;
            OffsetY2 = offsetY2;
            Width = width;
            Color = color;
        }

        public override void Draw(int x, int y, DxDrawParameter parameter)
        {
            DxDrawParameter currentValue = null;
            if (parameter != null)
            {
                currentValue = parameter.Apply();
            }
            // Width is the line thickness passed to the library; any blend from the parameter
            // holds only for this call.
            DxLibDLL.DX.DrawLine(x + OffsetX, y + OffsetY, x + OffsetX2, y + OffsetY2, Color.ToArgb(), Width);
            if (currentValue != null)
            {
                currentValue.Apply();
            }
        }
    }
}
