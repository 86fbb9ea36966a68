/*
 * Adds a width and height to a fillable shape. The full constructor sets offsets, size and color,
 * leaving Filled false and drawing to subclasses.
 */
using System.Drawing;
using Symedor.GameEngine.Geometry;

namespace Symedor.GameEngine.Graphics
{
    public abstract class RectangleBase<T> : FillableBase<T>
    {
        public RectangleBase()
        {
        }

        public RectangleBase(int offsetX,
            int offsetY,
            int sizeX,
            int sizeY,
            Color color)
        {
            OffsetX = offsetX;
            OffsetY = offsetY;
            SizeX = sizeX;
            SizeY = sizeY;
            Color = color;
        }

        public int SizeX { get; set; }

        public int SizeY { get; set; }
    }
}
