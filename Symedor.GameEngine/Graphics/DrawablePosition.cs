using System;
using Symedor.GameEngine.Geometry;

namespace Symedor.GameEngine.Graphics
{
    /// <summary>
    /// Represents the location and z-order of a drawable.
    /// </summary>
    public class DrawablePosition : OffsettablePositionableBase,
        IComparable<DrawablePosition>
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public DrawablePosition()
        {
        }

        /// <summary>
        /// Constructor that initializes the specified values.
        /// </summary>
        /// <param name="parent">The object which this drawable is related to.</param>
        /// <param name="offsetX">The relative location x-coordinate.</param>
        /// <param name="offsetY">The relative location y-coordinate.</param>
        /// <param name="zOrder">The Z order.</param>
        public DrawablePosition(IPositionable parent,
            int offsetX,
            int offsetY,
            int zOrder)
        {
            Parent = parent;
            OffsetX = offsetX;
            OffsetY = offsetY;
            ZOrder = zOrder;
        }

        /// <summary>
        /// Gets or sets the Z order for sorting.
        /// </summary>
        public int ZOrder { get; set; }

        /// <summary>
        /// Compares this instance to the other instance.
        /// The order is z-order&lt;y-coordinate&lt;x-coordinate&lt;other.
        /// </summary>
        public int CompareTo(DrawablePosition other)
        {
            int result;
            result = ZOrder.CompareTo(other.ZOrder);
            if (result != 0)
            {
                return result;
            }
            result = Y.CompareTo(other.Y);
            if (result != 0)
            {
                return result;
            }
            result = X.CompareTo(other.X);
            if (result != 0)
            {
                return result;
            }
            // Equal positions are ordered newest first, so a SortedList keeps both and draws the
            // one added later under the other; only an item itself compares as 0.
            return other.m_serial.CompareTo(m_serial);
        }

        private static long s_serialCount;

        /// <summary>
        /// The creation number, which orders positions that are otherwise equal.
        /// </summary>
        private readonly long m_serial = s_serialCount++;
    }
}
