/*
 * Holds a 2D grid of cell values whose position comes from offsets and an optional parent,
 * together with a cell size in pixels. Converts between world coordinates and cell indices.
 */
using System;
using Symedor.GameEngine.Util;

namespace Symedor.GameEngine.Geometry
{
    public class SimpleTile<T> : OffsettablePositionableBase,
        ITile<T>
    {
        private T[,] m_cells;

        public SimpleTile()
            : this(8, 8)
        {
        }

        public SimpleTile(int cellCountX, int cellCountY)
        {
            // New tiles use 16x16 pixel cells until the caller sets another size.
            m_cells = new T[cellCountX, cellCountY];
            CellSizeX = 16;
            CellSizeY = 16;
        }

        /// <summary>
        /// Nothing here assigns this, so out-of-range reads return default(T), which is 0 for int.
        /// </summary>
        private T OutOfBoundsCellState { get; set; }

        public int CellSizeX { get; set; }

        public int CellSizeY { get; set; }

        public int CellCountX
        {
            get
            {
                return m_cells.GetLength(0);
            }
            set
            {
                // Replaces the whole array, which discards every stored cell value rather than
                // resizing.
                m_cells = new T[value, m_cells.GetLength(1)];
            }
        }

        public int CellCountY
        {
            get
            {
                return m_cells.GetLength(1);
            }
            set
            {
                m_cells = new T[m_cells.GetLength(0), value];
            }
        }

        public T this[int indexX, int indexY]
        {
            get
            {
                // Out-of-range reads return the fallback value instead of throwing, but writes to
                // the setter still throw.
                try
                {
                    return m_cells[indexX, indexY];
                }
                catch (IndexOutOfRangeException)
                {
                    return OutOfBoundsCellState;
                }
            }
            set
            {
                m_cells[indexX, indexY] = value;
            }
        }

        public int GetCellIndexX(int x)
        {
            // Div floors, so a point left of the tile gives a negative index: with X 0 and size
            // 16, x = -1 maps to -1, not 0.
            return (x - X).Div(CellSizeX);
        }

        public int GetCellIndexY(int y)
        {
            return (y - Y).Div(CellSizeY);
        }

        public int GetCellX(int indexX)
        {
            // Inverse of GetCellIndexX: returns the left pixel edge of the cell.
            return X + indexX * CellSizeX;
        }

        public int GetCellY(int indexY)
        {
            return Y + indexY * CellSizeY;
        }
    }
}
