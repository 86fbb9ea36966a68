/*
 * Reads a binary tile map from a stream and returns one SimpleTile per layer, in file order. The
 * header holds a 32-bit identifier, an unused 32-bit field, two 32-bit cell counts, then four
 * single bytes: cell width, cell height, layer count and bits per cell. After the header, each
 * layer's cells follow in rows. A stream whose first value is not FILE_IDENTIFIER is rejected
 * before anything else is read.
 */
using System.Collections.Generic;
using System.IO;
using Symedor.GameEngine.Util;

namespace Symedor.GameEngine.Geometry
{
    /// <summary>
    /// A FmfTileLoader object loads a FMF file and constructs an array of SimpleTile objects.
    /// </summary>
    public class FmfTileLoader : LoaderBase<IList<ITile<int>>>
    {
        private readonly int FILE_IDENTIFIER = 0x5F464D46;

        /// <summary>
        /// Loads the stream and constructs an array of SimpleTiles.
        /// </summary>
        public override IList<ITile<int>> Load(Stream stream)
        {
            using (BinaryReader reader = new BinaryReader(stream))
            {
                // check the file format
                if (reader.ReadInt32() != FILE_IDENTIFIER)
                {
                    // the specified stream is not a FMF file
                    throw new IOException("illegal file format");
                }
                // Skips a 32-bit header field whose value is not used.
                reader.ReadInt32();
                int xCellCount = reader.ReadInt32();
                int yCellCount = reader.ReadInt32();
                // These four fields are single unsigned bytes, so each ranges from 0 to 255.
                int xCellSize = reader.ReadByte();
                int yCellSize = reader.ReadByte();
                int tileSetCount = reader.ReadByte();
                int bitsPerCell = reader.ReadByte();
                List<ITile<int>> result = new List<ITile<int>>();
                // A layer count of 0 returns an empty list without reading any cell data.
                for (int tileSetIndex = 0; tileSetIndex < tileSetCount; ++tileSetIndex)
                {
                    SimpleTile<int> newTileSet = new SimpleTile<int>(xCellCount, yCellCount);
                    result.Add(newTileSet);
                    newTileSet.CellSizeX = xCellSize;
                    newTileSet.CellSizeY = yCellSize;
                    // Row-major order: all X cells of one row are read before the next row, so a
                    // 3x2 grid at 16 bits takes 12 bytes per layer after the 20-byte header.
                    for (int cellIndexY = 0; cellIndexY < yCellCount; ++cellIndexY)
                    {
                        for (int cellIndexX = 0; cellIndexX < xCellCount; ++cellIndexX)
                        {
                            int tileIndex;
                            // The bit width is checked per cell, so an unsupported value throws
                            // only when the first cell is read; a header with zero cells never
                            // throws here.
                            switch (bitsPerCell)
                            {
                                case 8:
                                    tileIndex = reader.ReadByte();
                                    break;
                                case 16:
                                    // BinaryReader reads little-endian, so the bytes 0x34 0x12
                                    // give 0x1234.
                                    tileIndex = reader.ReadUInt16();
                                    break;
                                default:
                                    throw new IOException("illegal bit count");
                            }
                            newTileSet[cellIndexX, cellIndexY] = tileIndex;
                        }
                    }
                }
                return result;
            }
        }
    }
}
