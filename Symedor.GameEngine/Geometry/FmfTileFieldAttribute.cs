using Symedor.GameEngine.Util;

namespace Symedor.GameEngine.Geometry
{
    /// <summary>
    /// Represents an FMF tile attribute for attributes that can be found and loaded by the FieldLoader.
    /// </summary>
    public class FmfTileFieldAttribute : FieldAttribute
    {
    }
}
