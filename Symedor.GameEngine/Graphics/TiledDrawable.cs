/*
 * Draws a tile map by treating each cell value as an index into DrawableList. Each entry is drawn
 * at its cell's pixel corner, shifted by the draw origin and this object's offsets. When
 * ClipRegion is set, only cells overlapping it are visited.
 */
using System;
using System.Collections.Generic;
using Symedor.GameEngine.Geometry;

namespace Symedor.GameEngine.Graphics
{
    public class TiledDrawable<T> : OffsettableBase,
        IDrawable<T>
    {
        public ITile<int> Tile { get; set; }

        public IList<IDrawable<T>> DrawableList { get; set; }

        public Region.RectangleRegion ClipRegion { get; set; }

        public void Draw(int x,
            int y,
            T parameter)
        {
            // By default every cell is visited; the max bounds are exclusive.
            int minCellIndexX = 0, maxCellIndexX = Tile.CellCountX, minCellIndexY = 0, maxCellIndexY = Tile.CellCountY;
            if (ClipRegion != null)
            {
                // Moves the clip edges into the tile's local space; GetCellIndexX also subtracts
                // the tile's own X.
                minCellIndexX = Math.Max(minCellIndexX, Tile.GetCellIndexX(ClipRegion.MinX - OffsetX - x));
                // MaxX is exclusive, so the last covered pixel is MaxX - 1, and +1 makes the bound
                // exclusive again; with 16-pixel cells and a clip from 0 to 32, cells 0 and 1 are
                // drawn.
                maxCellIndexX = Math.Min(maxCellIndexX, 1 + Tile.GetCellIndexX(ClipRegion.MaxX - OffsetX - x - 1));
                minCellIndexY = Math.Max(minCellIndexY, Tile.GetCellIndexY(ClipRegion.MinY - OffsetY - y));
                maxCellIndexY = Math.Min(maxCellIndexY, 1 + Tile.GetCellIndexY(ClipRegion.MaxY - OffsetY - y - 1));
            }
            for (int cellIndexY = minCellIndexY; cellIndexY < maxCellIndexY; ++cellIndexY)
            {
                for (int cellIndexX = minCellIndexX; cellIndexX < maxCellIndexX; ++cellIndexX)
                {
                    int drawableIndex = Tile[cellIndexX, cellIndexY];
                    // Negative values, values past the list end and null entries are skipped, so
                    // those cells stay empty.
                    if ((drawableIndex >= 0) && (DrawableList.Count > drawableIndex))
                    {
                        IDrawable<T> drawable = DrawableList[drawableIndex];
                        if (drawable != null)
                        {
                            drawable.Draw(x + OffsetX + Tile.GetCellX(cellIndexX),
                                y + OffsetY + Tile.GetCellY(cellIndexY),
                                parameter);
                        }
                    }
                }
            }
        }
    }
}
