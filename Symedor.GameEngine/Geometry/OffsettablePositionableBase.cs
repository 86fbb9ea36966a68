/*
 * Turns offsets into absolute coordinates by adding the parent's X and Y, so a chain of parents
 * accumulates. With no parent, the offset is the absolute coordinate.
 */
namespace Symedor.GameEngine.Geometry
{
    public abstract class OffsettablePositionableBase : OffsettableBase, IPositionable
    {
        public int X
        {
            get
            {
                return OffsetX + ((Parent == null) ? (0) : (Parent.X));
            }
            set
            {
                // Stores the difference from the parent, so if the parent later moves, this object
                // moves with it; with parent X 10, setting X to 15 stores OffsetX 5.
                OffsetX = value - ((Parent == null) ? (0) : (Parent.X));
            }
        }

        public int Y
        {
            get
            {
                return OffsetY + ((Parent == null) ? (0) : (Parent.Y));
            }
            set
            {
                OffsetY = value - ((Parent == null) ? (0) : (Parent.Y));
            }
        }

        public IPositionable Parent { get; set; }
    }
}
