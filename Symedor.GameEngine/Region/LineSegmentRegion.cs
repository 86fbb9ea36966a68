/*
 * Models a thick line segment as a four-vertex polygon that PolygonRegionBase's collision works
 * on. The segment starts at the offset, ends at the offset plus the distance, and has Width
 * across.
 */
using System.Collections.Generic;
using Symedor.GameEngine.Util;

namespace Symedor.GameEngine.Region
{
    public class LineSegmentRegion : PolygonRegionBase
    {
        public int DistanceX { get; set; }

        public int DistanceY { get; set; }

        /// <summary>
        /// The end is stored as a distance from the start, so moving the start moves the end too;
        /// set the start before the end, as the constructor does.
        /// </summary>
        public int OffsetX2 { get { return OffsetX + DistanceX; } set { DistanceX = value - OffsetX; } }

        public int OffsetY2 { get { return OffsetY + DistanceY; } set { DistanceY = value - OffsetY; } }

        public int X2 { get { return X + DistanceX; } set { DistanceX = value - X; } }

        public int Y2 { get { return Y + DistanceY; } set { DistanceY = value - Y; } }

        public int Width { get; set; }

        public override IList<Point> Vertices
        {
            get
            {
                int length = MathUtil.Abs(DistanceX, DistanceY);
                // Builds half of the perpendicular (-dy, dx) scaled to Width / 2, with truncating
                // integer math; distance (10, 0) and width 4 give x1 0 and y1 2, so vertices
                // (0,-2), (10,-2), (10,2) and (0,2).
                int x1 = (length == 0) ? (0) : ((-DistanceY * Width) / (length * 2));
                // A zero-length segment collapses all four vertices onto the start point.
                int y1 = (length == 0) ? (0) : ((DistanceX * Width) / (length * 2));
                return new Point[]
                {
                    new Point(- x1, - y1, this),
                    new Point(DistanceX - x1, DistanceY - y1, this),
                    new Point(DistanceX + x1, DistanceY + y1, this),
                    new Point(x1, y1, this),
                };
            }
        }

        public LineSegmentRegion() { }

        public LineSegmentRegion(int offsetX,
            int offsetY,
            int offsetX2,
            int offsetY2,
            int width)
            : base(offsetX, offsetY)
        {
            OffsetX2 = offsetX2;
            OffsetY2 = offsetY2;
            Width = width;
        }
    }
}
