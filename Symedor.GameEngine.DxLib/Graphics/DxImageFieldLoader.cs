/*
 * Loads DX images for fields whose files have the listed image extensions, through the base
 * loader's overrides. A single image takes its options from at most one attribute, while a list
 * splits the file into tiles and needs exactly one attribute for the grid. Each loaded image then
 * gets its transparency and offset from that attribute.
 */
using System.Collections.Generic;
using System;
using Symedor.GameEngine.Util;
using Symedor.GameEngine.Graphics;

namespace Symedor.GameEngine.DxLib.Graphics
{
    public class DxImageFieldLoader : FieldLoaderBase<DxImage, DxImageFieldAttribute>
    {
        public DxImageFieldLoader()
        {
            Extensions.Add(".bmp");
            Extensions.Add(".jpg");
            Extensions.Add(".jpeg");
            Extensions.Add(".png");
            Extensions.Add(".tga");
        }

        protected override DxImage LoadFromFile(string path, IList<DxImageFieldAttribute> attributes)
        {
            DxImage image = DxImage.Load(path);

            // With no attribute the image keeps UseTransparentKey false and its offset untouched.
            switch (attributes.Count)
            {
                case 1:
                    SetImageProperty(image, attributes[0]);
                    break;
                case 0:
                    break;
                default:
                    throw new ArgumentException("Count of attributes != 1");
            }

            return image;
        }

        protected override IList<DxImage> LoadListFromFile(string path, IList<DxImageFieldAttribute> attributes)
        {
            // Without an attribute there is no grid, so zero attributes also throws here.
            switch (attributes.Count)
            {
                case 1:
                    var attribute = attributes[0];
                    var tiles = DxImage.LoadTile(path, attribute.CountX, attribute.CountY, attribute.SizeX, attribute.SizeY);
                    foreach (var tile in tiles)
                    {
                        SetImageProperty(tile, attribute);
                    }
                    return tiles;
                default:
                    throw new ArgumentException("Count of attributes != 1");
            }
        }

        private void SetImageProperty(DxImage image, DxImageFieldAttribute attribute)
        {
            image.UseTransparentKey = attribute.UseTransparentKey;
            // Centring sets the offset to minus half the size, so a 32x32 tile is drawn from
            // (x-16, y-16), centred on the draw point.
            if (attribute.Centered)
            {
                image.OffsetX = -image.SizeX / 2;
                image.OffsetY = -image.SizeY / 2;
            }
            else
            {
                image.OffsetX = 0;
                image.OffsetY = 0;
            }
        }
    }
}
