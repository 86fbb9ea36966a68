using System.Collections.Generic;
using Symedor.GameEngine.Util;

namespace Symedor.GameEngine.Geometry
{
    /// <summary>
    /// Represents a FmfTileFieldLoader object that finds fields with an attribute FmfTileFieldAttribute
    /// and load it to a value of type ITile&lt;int&gt;.
    /// </summary>
    public class FmfTileFieldLoader : FieldLoaderBase<ITile<int>, FmfTileFieldAttribute>
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public FmfTileFieldLoader()
        {
            // Lowercase with a dot to match the lowercased Path.GetExtension comparison.
            Extensions.Add(".fmf");
        }

        /// <summary>
        /// Loads a file with the specified attributes and returns the result.
        /// </summary>
        /// <param name="path">The path of the file to be loaded.</param>
        /// <param name="attributes">The attributes of the field of which value is the file to be loaded.</param>
        /// <returns>The result of loading the file.</returns>
        protected override ITile<int> LoadFromFile(string path,
            IList<FmfTileFieldAttribute> attributes)
        {
            // Takes the first tile set; a file with no tile sets throws here.
            return LoadListFromFile(path, attributes)[0];
        }

        /// <summary>
        /// Loads a file with the specified attributes and returns the result.
        /// </summary>
        /// <param name="path">The path of the file to be loaded.</param>
        /// <param name="attributes">The attributes of the field of which value is the file to be loaded.</param>
        /// <returns>The result of loading the file.</returns>
        protected override IList<ITile<int>> LoadListFromFile(string path,
            IList<FmfTileFieldAttribute> attributes)
        {
            FmfTileLoader loader = new FmfTileLoader();
            return loader.Load(path);
        }
    }
}
