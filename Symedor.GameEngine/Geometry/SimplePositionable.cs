/*
 * Stores absolute X and Y directly, with no parent or offset.
 */
namespace Symedor.GameEngine.Geometry
{
    public class SimplePositionable : IPositionable
    {
        public SimplePositionable()
        {
        }

        public SimplePositionable(int x,
            int y)
        {
            X = x;
            Y = y;
        }

        public int X { get; set; }

        public int Y { get; set; }
    }
}
