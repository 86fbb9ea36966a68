using System;
using System.Collections.Generic;
using Symedor.GameEngine.Geometry;
using Symedor.GameEngine.Util;

namespace Symedor.GameEngine.Region
{
    /// <summary>
    /// Represents a logical region.
    /// </summary>
    public abstract class RegionBase : OffsettablePositionableBase, IRegion
    {
        /// <summary>
        /// Gets or sets whether this instance is infinite.
        /// The default value is False.
        /// </summary>
        public virtual bool Infinite { get; protected set; }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public RegionBase()
        {
            Infinite = false;
        }

        /// <summary>
        /// Constructor that initializes the relative location.
        /// </summary>
        /// <param name="offsetX">The relative location x-coordinate in the box to be initialized.</param>
        /// <param name="offsetY">The relative location y-coordinate in the box to be initialized.</param>
        public RegionBase(int offsetX,
            int offsetY)
        {
            OffsetX = offsetX;
            OffsetY = offsetY;
        }

        /// <summary>
        /// Gets whether this instance collides with the other instance.
        /// </summary>
        /// <param name="other">The other instance.</param>
        /// <returns>Whether the two instances collide.</returns>
        public bool Collides(IRegion other)
        {
            // A null region never collides, so callers need no null check.
            if (other == null)
            {
                return false;
            }
            // Asks this side first, then the other, so each pair of shape types needs handling on
            // only one side.
            bool? b = CollidesIfKnownType(other);
            if (b != null)
            {
                return b.Value;
            }
            // check if collide from the other side
            b = other.CollidesIfKnownType(this);
            if (b != null)
            {
                return b.Value;
            }
            // collision of unknown shape pair
            throw new Exception(String.Format("collision of unknown types: {0}, {1}",
                this.GetType(),
                other.GetType()));
        }

        /// <summary>
        /// Computes whether this instance collides with the other instance,
        /// or returns null if the pair of types is unknown.
        /// ASSERTION: other != null
        /// </summary>
        public abstract bool? CollidesIfKnownType(IRegion other);

        /// <summary>
        /// Gets whether this region overlaps the specified point.
        /// The point is inclusive to set boundaries.
        /// </summary>
        /// <param name="x">The x-coordinate of the point.</param>
        /// <param name="y">The y-coordinate of the point.</param>
        /// <returns>Whether this region overlaps the specified point.</returns>
        public virtual bool Includes(int x, int y)
        {
            // Tests a 1 by 1 rectangle at the point, so overlap means the pixel at the point lies
            // inside the region.
            return Collides(new RectangleRegion(x, y, 1, 1));
        }

        public abstract int MinX { get; }

        public abstract int MaxX { get; }

        public abstract int MinY { get; }

        public abstract int MaxY { get; }
    }

    /// <summary>
    /// Represents a logical polygon region.
    /// </summary>
    public abstract class PolygonRegionBase : RegionBase
    {
        /// <summary>
        /// Gets the vertices of this instance.
        /// </summary>
        public abstract IList<Point> Vertices { get; }

        /// <summary>
        /// Default constructor
        /// </summary>
        protected PolygonRegionBase() { }

        /// <summary>
        /// Constructor that initializes the relative location.
        /// </summary>
        /// <param name="offsetX">The relative location x-coordinate in the box to be initialized.</param>
        /// <param name="offsetY">The relative location y-coordinate in the box to be initialized.</param>
        protected PolygonRegionBase(int offsetX, int offsetY)
            : base(offsetX, offsetY)
        {
        }

        /// <summary>
        /// Computes whether this instance collides with the other instance
        /// when the "other" is a polygon.
        /// </summary>
        public override bool? CollidesIfKnownType(IRegion other)
        {
            if (other is PolygonRegionBase)
            {
                return CollidesWithPolygonBase((PolygonRegionBase)other);
            }
            return null;
        }

        /// <summary>
        /// For each edge of one polygon, records which side each vertex of the other lies on; a
        /// sign change along both edges means two edges cross.
        /// </summary>
        private bool CollidesWithPolygonBase(PolygonRegionBase other)
        {
            IList<Point> vertices1 = Vertices;
            IList<Point> vertices2 = other.Vertices;
            // result1[i1, i2] is true when vertex i1 of this polygon lies strictly left of the
            // edge ending at vertex i2 of the other; result2 is the mirror.
            bool[,] result1 = new bool[vertices1.Count, vertices2.Count];
            bool[,] result2 = new bool[vertices2.Count, vertices1.Count];
            // check each vertex
            Point prevVertex1 = vertices1[vertices1.Count - 1];
            for (int i1 = 0; i1 < vertices1.Count; ++i1)
            {
                Point vertex1 = vertices1[i1];
                Point prevVertex2 = vertices2[vertices2.Count - 1];
                for (int i2 = 0; i2 < vertices2.Count; ++i2)
                {
                    Point vertex2 = vertices2[i2];
                    // Outer product of the edge vector and the vector to the point; a value of
                    // exactly 0 counts as not left, so touching edges are treated as outside.
                    result1[i1, i2] = MathUtil.OuterProduct(vertex2.X - prevVertex2.X, vertex2.Y - prevVertex2.Y, vertex1.X - prevVertex2.X, vertex1.Y - prevVertex2.Y) > 0;
                    result2[i2, i1] = MathUtil.OuterProduct(vertex1.X - prevVertex1.X, vertex1.Y - prevVertex1.Y, vertex2.X - prevVertex1.X, vertex2.Y - prevVertex1.Y) > 0;
                    prevVertex2 = vertex2;
                }
                prevVertex1 = vertex1;
            }
            for (int index1 = 0; index1 < vertices1.Count; ++index1)
            {
                // Wraps index 0 to the last vertex so the closing edge is tested.
                int prevIndex1 = ((index1 == 0) ? (vertices1.Count) : (index1)) - 1;
                for (int index2 = 0; index2 < vertices2.Count; ++index2)
                {
                    int prevIndex2 = ((index2 == 0) ? (vertices2.Count) : (index2)) - 1;
                    // The edges cross only if each edge's endpoints lie on opposite sides of the
                    // other edge.
                    if ((result1[index1, index2] ^ result1[prevIndex1, index2]) && (result2[index2, index1] ^ result2[prevIndex2, index1]))
                    {
                        return true;
                    }
                }
            }
            // With no crossing edges, the shapes overlap only if one lies fully inside the other,
            // which here means every vertex is on the inner side of every edge of the other
            // polygon, for the vertices of either one.
            bool inside1 = true, inside2 = true;
            foreach (bool b in result1)
            {
                inside1 &= b;
            }
            foreach (bool b in result2)
            {
                inside2 &= b;
            }
            return inside1 || inside2;
        }

        /// <summary>
        /// Returns the extreme vertex coordinate along dimension 0 for x or 1 for y; sign 1 finds
        /// the maximum and -1 the minimum.
        /// </summary>
        private int Accumulate(int dimension,
            int sign)
        {
            // Starts at the opposite extreme so the first vertex always replaces it, but an empty
            // vertex list returns that extreme itself.
            int result1 = (sign > 0) ? (Int32.MinValue) : (Int32.MaxValue), v;
            foreach (Point vertex in Vertices)
            {
                v = vertex[dimension];
                // Compares rather than subtracts, which could overflow against the start value.
                if (v.CompareTo(result1) * sign > 0)
                {
                    result1 = v;
                }
            }
            return result1;
        }

        public override int MinX
        {
            get
            {
                return Accumulate(0, -1);
            }
        }

        public override int MaxX
        {
            get
            {
                return Accumulate(0, 1);
            }
        }

        public override int MinY
        {
            get
            {
                return Accumulate(1, -1);
            }
        }

        public override int MaxY
        {
            get
            {
                return Accumulate(1, 1);
            }
        }
    }

    /// <summary>
    /// Represents a logical rectangle region.
    /// </summary>
    public class RectangleRegion : PolygonRegionBase
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public RectangleRegion() { }

        /// <summary>
        /// Constructor that initializes the relative location and size.
        /// </summary>
        /// <param name="offsetX">The relative location x-coordinate in the box to be initialized.</param>
        /// <param name="offsetY">The relative location y-coordinate in the box to be initialized.</param>
        /// <param name="sizeX">The width of the box.</param>
        /// <param name="sizeY">The height of the box.</param>
        public RectangleRegion(int offsetX,
            int offsetY,
            int sizeX,
            int sizeY)
            : base(offsetX, offsetY)
        {
            SizeX = sizeX;
            SizeY = sizeY;
        }

        public override IList<Point> Vertices
        {
            get
            {
                // A new array is built on each call, with vertices relative to this region and
                // wound in one direction.
                return new Point[]
                {
                    new Point(0, 0, this),
                    new Point(SizeX, 0, this),
                    new Point(SizeX, SizeY, this),
                    new Point(0, SizeY, this),
                };
            }
        }

        public override int MinX { get { return X; } }

        public override int MaxX { get { return X + SizeX; } }

        public override int MinY { get { return Y; } }

        public override int MaxY { get { return Y + SizeY; } }

        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        public int SizeX { get; set; }

        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        public int SizeY { get; set; }

        /// <summary>
        /// Computes whether this instance collides with the other instance
        /// when the "other" is a polygon.
        /// </summary>
        public override bool? CollidesIfKnownType(IRegion other)
        {
            if (other is RectangleRegion)
            {
                RectangleRegion that = (RectangleRegion)other;
                // Strict comparisons mean rectangles that only share an edge do not collide, e.g.
                // [0,10) and [10,20).
                return (MaxX > that.MinX) && (that.MaxX > MinX) && (MaxY > that.MinY) && (that.MaxY > MinY);
            }
            else
            {
                return base.CollidesIfKnownType(other);
            }
        }

        /// <summary>
        /// Builds four strips of the given thickness touching each side without overlapping this
        /// rectangle; corners are not covered.
        /// </summary>
        public AdjacentRegions CreateAdjacentRegions(int margin = 1)
        {
            AdjacentRegions r = new AdjacentRegions();
            r.Left = new RectangleRegion(OffsetX - margin, OffsetY, margin, SizeY);
            // Each strip shares this rectangle's parent so its offsets stay in the same coordinate
            // frame.
            r.Left.Parent = this.Parent;
            r.Right = new RectangleRegion(OffsetX + SizeX, OffsetY, margin, SizeY);
            r.Right.Parent = this.Parent;
            r.Up = new RectangleRegion(OffsetX, OffsetY - margin, SizeX, margin);
            r.Up.Parent = this.Parent;
            r.Down = new RectangleRegion(OffsetX, OffsetY + SizeY, SizeX, margin);
            r.Down.Parent = this.Parent;
            return r;
        }

        public RectangleRegion CreateEnlargedRegion(int marginX,
            int marginY)
        {
            // Grows by the margin on every side, e.g. size 10 with margin 2 becomes 14 starting 2
            // earlier.
            RectangleRegion r = new RectangleRegion(OffsetX - marginX, OffsetY - marginY, SizeX + (marginX * 2), SizeY + (marginY * 2));
            r.Parent = this.Parent;
            return r;
        }

        /// <summary>
        /// Gets whether this instance includes the other instance.
        /// The instance is inclusive to set boundaries.
        /// </summary>
        /// <param name="other">The other instance.</param>
        /// <returns>Whether this instance includes the other instance.</returns>
        public bool Includes(IRegion other)
        {
            if (other == null)
            {
                return false;
            }
            // The null region is never included, even though its bounds all read 0.
            if (other is NullRegion)
            {
                return false;
            }
            // Infinite regions can never fit inside a finite rectangle, so their bounds are not
            // consulted.
            if (other.Infinite)
            {
                return false;
            }
            // Inclusive on both ends, so a region exactly equal to this rectangle is included.
            return MinX <= other.MinX && other.MaxX <= MaxX
                && MinY <= other.MinY && other.MaxY <= MaxY;
        }

        public override bool Includes(int x,
            int y)
        {
            // The upper bound is exclusive, matching the half-open collision test, so the point at
            // MaxX is outside.
            return MinX <= x && x < MaxX
                && MinY <= y && y < MaxY;
        }

        public class AdjacentRegions
        {
            public RectangleRegion Left { get; internal set; }

            public RectangleRegion Right { get; internal set; }

            public RectangleRegion Up { get; internal set; }

            public RectangleRegion Down { get; internal set; }
        }
    }
}
