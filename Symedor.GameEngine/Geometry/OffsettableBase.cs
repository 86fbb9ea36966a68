/*
 * Holds a mutable pair of integer offsets that the positionable, drawable and region types build
 * on.
 */
namespace Symedor.GameEngine.Geometry
{
    public abstract class OffsettableBase
    {
        public int OffsetX { get; set; }

        public int OffsetY { get; set; }
    }
}
