namespace Symedor.GameEngine.Region
{
    /// <summary>
    /// Represents a null region.
    /// </summary>
    public class NullRegion : RegionBase
    {
        /// <summary>
        /// Gets the null object.
        /// </summary>
        public static readonly NullRegion DEFAULT = new NullRegion();

        /// <summary>
        /// Returns False.
        /// </summary>
        /// <returns>False</returns>
        public override bool? CollidesIfKnownType(IRegion other)
        {
            // Collides with nothing, so Collides never reaches the unknown-type exception for this
            // region.
            return false;
        }

        /// <summary>
        /// Bounds are all 0, but RectangleRegion.Includes excludes this region explicitly rather
        /// than relying on them.
        /// </summary>
        public override int MinX
        {
            get { return 0; }
        }

        public override int MaxX
        {
            get { return 0; }
        }

        public override int MinY
        {
            get { return 0; }
        }

        public override int MaxY
        {
            get { return 0; }
        }
    }
}
