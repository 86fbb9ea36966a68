/*
 * A drawable that wraps a DX Library image handle, with its pixel size read once at construction.
 * Draw chooses one library call from the parameter's flags: rotation (which also applies
 * magnification), magnification alone, mirroring alone, or a plain draw, with the parameter's
 * blend applied around it. Load reads one image; LoadTile splits one file into a grid of tile
 * images.
 */
using System.Collections.Generic;
using Symedor.GameEngine.Geometry;
using Symedor.GameEngine.Graphics;

namespace Symedor.GameEngine.DxLib.Graphics
{
    public class DxImage : OffsettableBase, IDrawable<DxDrawParameter>
    {
        public int Handle { get; private set; }

        public int SizeX { get; private set; }

        public int SizeY { get; private set; }

        /// <summary>
        /// Passed as the library's transparency flag to each draw call.
        /// </summary>
        public bool UseTransparentKey { get; set; }

        public DxImage(int handle)
        {
            Handle = handle;
            int sizeX;
            int sizeY;
            DxLibDLL.DX.GetGraphSize(handle, out sizeX, out sizeY);
            SizeX = sizeX;
            SizeY = sizeY;
        }

        public void Draw(int x, int y, DxDrawParameter parameter)
        {
            DxDrawParameter currentValue = null;
            if (parameter != null)
            {
                currentValue = parameter.Apply();
            }
            var function = parameter == null ? DxDrawParameter.Functions.None : parameter.Function;
            if ((function & DxDrawParameter.Functions.Rotation) != 0)
            {
                // Rotation draws about the image centre, so half the size is added to the draw
                // point; scale uses MagnifyRateX only, e.g. rate 150 gives 1.5, and MagnifyRateY
                // is not read on this path.
                DxLibDLL.DX.DrawRotaGraph(OffsetX + x + SizeX / 2, OffsetY + y + SizeY / 2, (function & DxDrawParameter.Functions.Magnify) == 0 ? 1 : parameter.MagnifyRateX / 100.0, parameter.RotationAngle, Handle, UseTransparentKey ? 1 : 0, parameter.Mirrored ? 1 : 0);
            }
            else if ((function & DxDrawParameter.Functions.Magnify) != 0)    // 回転しないなら拡大。回転するなら回転の方で拡大。
            {
                var centerX = OffsetX + x + SizeX / 2;
                var centerY = OffsetY + y + SizeY / 2;
                // Half-extents in pixels: a 64-wide image at rate 150 gives 64*150/200 = 48, so it
                // spans 96 pixels about the same centre as the unscaled image.
                var sizeXHalf = SizeX * parameter.MagnifyRateX / 200;
                var sizeYHalf = SizeY * parameter.MagnifyRateY / 200;
                if (parameter != null && parameter.Mirrored)
                {
                    // Swapping the left and right x makes the library stretch the image flipped
                    // horizontally.
                    DxLibDLL.DX.DrawExtendGraph(centerX + sizeXHalf, centerY - sizeYHalf, centerX - sizeXHalf, centerY + sizeYHalf, Handle, UseTransparentKey ? 1 : 0);
                }
                else
                {
                    DxLibDLL.DX.DrawExtendGraph(centerX - sizeXHalf, centerY - sizeYHalf, centerX + sizeXHalf, centerY + sizeYHalf, Handle, UseTransparentKey ? 1 : 0);
                }
            }
            else if (parameter != null && parameter.Mirrored)
            {
                // Draws the image turned left to right at its normal size.
                DxLibDLL.DX.DrawTurnGraph(OffsetX + x, OffsetY + y, Handle, UseTransparentKey ? 1 : 0);
            }
            else
            {
                DxLibDLL.DX.DrawGraph(OffsetX + x, OffsetY + y, Handle, UseTransparentKey ? 1 : 0);
            }

            if (currentValue != null)
            {
                currentValue.Apply();
            }
        }

        public static DxImage Load(string path)
        {
            return new DxImage(DxLibDLL.DX.LoadGraph(path));
        }

        public static IList<DxImage> LoadTile(string path, int countX, int countY, int sizeX, int sizeY)
        {
            var handles = new int[countX * countY];
            // The library fills the array through a reference to its first element, one handle per
            // tile; a zero count leaves the array empty and handles[0] throws.
            DxLibDLL.DX.LoadDivGraph(path, countX * countY, countX, countY, sizeX, sizeY, out handles[0]);

            IList<DxImage> images = new List<DxImage>(countX * countY);
            foreach (var handle in handles)
            {
                images.Add(new DxImage(handle));
            }

            return images;
        }
    }
}
