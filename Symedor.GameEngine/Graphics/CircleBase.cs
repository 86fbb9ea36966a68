/*
 * Adds a radius to a fillable shape. The full constructor sets offsets, radius and color, leaving
 * Filled false and drawing to subclasses.
 */
using System.Drawing;
using Symedor.GameEngine.Geometry;

namespace Symedor.GameEngine.Graphics
{
    public abstract class CircleBase<T> : FillableBase<T>
    {
        public CircleBase()
        {
        }

        public CircleBase(int offsetX,
            int offsetY,
            int radius,
            Color color)
        {
            OffsetX = offsetX;
            OffsetY = offsetY;
            Radius = radius;
            Color = color;
        }

        public int Radius { get; set; }
    }
}
