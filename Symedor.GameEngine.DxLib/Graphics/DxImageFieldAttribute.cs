/*
 * Options a field carries for DxImageFieldLoader: transparency, tile grid for list fields, and
 * centring.
 */
using Symedor.GameEngine.Util;

namespace Symedor.GameEngine.DxLib.Graphics
{
    public class DxImageFieldAttribute : FieldAttribute
    {
        public bool UseTransparentKey { get; set; }

        public int CountX { get; set; }
        public int CountY { get; set; }
        public int SizeX { get; set; }
        public int SizeY { get; set; }

        public bool Centered { get; set; }
    }
}
