/*
 * Draws a string with the DX Library, in the default or a created font, shifting it left from its
 * measured width to align it around the given x.
 */
using System.Drawing;
using Symedor.GameEngine.Graphics;

namespace Symedor.GameEngine.DxLib.Graphics
{
    public class DxDrawableText : DrawableTextBase<DxDrawParameter>
    {
        /// <summary>
        /// When null, the library's default font is used both to measure and to draw.
        /// </summary>
        public DxFont Font { get; set; }

        public Color EdgeColor { get; set; }

        public DxDrawableText()
        {
            // Only this constructor sets black; the other leaves EdgeColor at default(Color).
            EdgeColor = Color.Black;
        }

        public DxDrawableText(string text, Color color)
            : base(text, color)
        {
        }

        public override void Draw(int x, int y, DxDrawParameter parameter)
        {
            // The library takes the string length in characters, as the string reaches it in
            // UTF-16, not in bytes.
            var length = Text.Length;

            int sizeX = Font == null ? DxLibDLL.DX.GetDrawStringWidth(Text, length) : DxLibDLL.DX.GetDrawStringWidthToHandle(Text, length, Font.Handle);

            var left = OffsetX + x;
            // Left keeps the start as is; Right subtracts the full width and Center half of it,
            // e.g. width 101 centred at x 200 starts at 150 by integer division.
            switch (HorizontalTextAlignment)
            {
                case HorizontalTextAlignment.Right:
                    left -= sizeX;
                    break;
                case HorizontalTextAlignment.Center:
                    left -= sizeX / 2;
                    break;
            }

            DxDrawParameter currentValue = null;
            if (parameter != null)
            {
                currentValue = parameter.Apply();
            }
            if (Font == null)
            {
                DxLibDLL.DX.DrawString(left, OffsetY + y, Text, Color.ToArgb(), EdgeColor.ToArgb());
            }
            else
            {
                DxLibDLL.DX.DrawStringToHandle(left, OffsetY + y, Text, Color.ToArgb(), Font.Handle, EdgeColor.ToArgb());
            }
            if (currentValue != null)
            {
                currentValue.Apply();
            }
        }
    }
}
