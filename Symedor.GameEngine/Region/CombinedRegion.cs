/*
 * Treats a set of child regions as their union. It collides when any child collides and is
 * infinite when any child is. Its bounds are the minimum and maximum taken over all children. Each
 * child's own position is used as it stands; this region's offset and parent do not enter in.
 */
using System;
using System.Collections.Generic;

namespace Symedor.GameEngine.Region
{
    /// <summary>
    /// Represents a region that is the sum of multiple regions.
    /// </summary>
    public class CombinedRegion : RegionBase
    {
        /// <summary>
        /// Gets the children.
        /// </summary>
        public ICollection<IRegion> Children { get; private set; }

        /// <summary>
        /// Default constructor that instantiates the children.
        /// </summary>
        public CombinedRegion()
        {
            Children = new List<IRegion>();
        }

        /// <summary>
        /// Never returns null, so RegionBase.Collides does not ask the other side. Each pair of
        /// shape types is resolved through the child's own Collides, and an empty set never
        /// collides.
        /// </summary>
        public override bool? CollidesIfKnownType(IRegion other)
        {
            foreach (IRegion child in Children)
            {
                if (child.Collides(other))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gets whether this instance is infinite.
        /// </summary>
        public override bool Infinite
        {
            get
            {
                bool result = false;
                foreach (IRegion child in Children)
                {
                    // Uses |= rather than returning early, so every child is still visited.
                    result |= child.Infinite;
                }
                return result;
            }
        }

        public override int MinX
        {
            get
            {
                // With no children, MinX stays Int32.MaxValue and MaxX stays Int32.MinValue, so
                // the minimum exceeds the maximum.
                int result = Int32.MaxValue;
                foreach (IRegion child in Children)
                {
                    result = Math.Min(result, child.MinX);
                }
                return result;
            }
        }

        public override int MaxX
        {
            get
            {
                int result = Int32.MinValue;
                foreach (IRegion child in Children)
                {
                    result = Math.Max(result, child.MaxX);
                }
                return result;
            }
        }

        public override int MinY
        {
            get
            {
                int result = Int32.MaxValue;
                foreach (IRegion child in Children)
                {
                    result = Math.Min(result, child.MinY);
                }
                return result;
            }
        }

        public override int MaxY
        {
            get
            {
                int result = Int32.MinValue;
                foreach (IRegion child in Children)
                {
                    result = Math.Max(result, child.MaxY);
                }
                return result;
            }
        }
    }
}
