/*
 * Builds a region from the occupied cells of a tile. Its bounds span the whole grid. Collision is
 * found by scanning only the cells under the other region's bounding box and testing each occupied
 * cell's rectangle against it. Subclasses choose the occupied cells through CellHasRegion, and
 * Infinite decides whether cells outside the grid are scanned too.
 */
using System;
using Symedor.GameEngine.Geometry;

namespace Symedor.GameEngine.Region
{
    /// <summary>
    /// タイル上のセルの集まりで構成される領域です。
    /// </summary>
    public abstract class TileRegionBase<T> : RegionBase
    {
        /// <summary>
        /// 指定したセルが領域を持つかどうか。
        /// </summary>
        /// <param name="cellIndexX">セルx方向index（0始まり）</param>
        /// <param name="cellIndexY">セルy方向index（0始まり）</param>
        /// <returns>領域を持つかどうか</returns>
        protected abstract bool CellHasRegion(int cellIndexX, int cellIndexY);

        /// <summary>
        /// タイルの範囲外にもセルが続いているとみなすかどうか。
        /// </summary>
        public new bool Infinite
        {
            get { return base.Infinite; }
            set { base.Infinite = value; }
        }

        /// <summary>
        /// タイル。
        /// </summary>
        public ITile<T> Tile { get; set; }

        public override int MinX
        {
            get { return Tile.GetCellX(0); }
        }

        public override int MaxX
        {
            // Passing CellCountX as an index gives the start of the cell one past the last, which
            // serves as an exclusive right edge.
            get { return Tile.GetCellX(Tile.CellCountX); }
        }

        public override int MinY
        {
            get { return Tile.GetCellY(0); }
        }

        public override int MaxY
        {
            get { return Tile.GetCellY(Tile.CellCountY); }
        }

        /// <summary>
        /// 指定したセルの領域を取得します。
        /// </summary>
        /// <param name="cellIndexX">セルx方向index（0始まり）</param>
        /// <param name="CellIndexY">セルy方向index（0始まり）</param>
        /// <returns>セルの領域</returns>
        protected IRegion GetCellRegion(int cellIndexX, int CellIndexY)
        {
            return new RectangleRegion(Tile.GetCellX(cellIndexX), Tile.GetCellY(CellIndexY), Tile.CellSizeX, Tile.CellSizeY);
        }

        public override bool? CollidesIfKnownType(IRegion other)
        {
            // An infinite region has no finite bounds to scan, so the answer is left undecided as
            // null.
            if (other.Infinite)
            {
                return null;
            }

            int startIndexX = Tile.GetCellIndexX(other.MinX);
            // MaxX is treated as exclusive: MaxX - 1 is the last covered coordinate, and adding 1
            // makes endIndexX exclusive. If cells are 16 wide from 0, bounds 10 to 40 give indices
            // 0 up to 3, covering cells 0, 1 and 2.
            int endIndexX = Tile.GetCellIndexX(other.MaxX - 1) + 1;
            int startIndexY = Tile.GetCellIndexY(other.MinY);
            int endIndexY = Tile.GetCellIndexY(other.MaxY - 1) + 1;

            // Unless Infinite is set, the range is clamped to the grid so CellHasRegion is asked
            // only about existing cells; otherwise indices may be negative or beyond the counts.
            if (!Infinite)
            {
                startIndexX = Math.Max(startIndexX, 0);
                endIndexX = Math.Min(endIndexX, Tile.CellCountX);
                startIndexY = Math.Max(startIndexY, 0);
                endIndexY = Math.Min(endIndexY, Tile.CellCountY);
            }

            for (int indexX = startIndexX; indexX < endIndexX; indexX++)
            {
                for (int indexY = startIndexY; indexY < endIndexY; indexY++)
                {
                    if (CellHasRegion(indexX, indexY) && other.Collides(GetCellRegion(indexX, indexY)))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
