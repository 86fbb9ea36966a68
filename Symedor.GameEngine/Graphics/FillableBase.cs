/*
 * Base for shapes with a color and a fill flag. Subclasses implement Draw, which receives the
 * position and a caller-defined parameter of type T.
 */
using System.Drawing;
using Symedor.GameEngine.Geometry;

namespace Symedor.GameEngine.Graphics
{
    public abstract class FillableBase<T> : OffsettableBase,
        IDrawable<T>
    {
        public abstract void Draw(int x,
            int y,
            T parameter);

        public Color Color { get; set; }

        public bool Filled { get; set; }
    }
}
