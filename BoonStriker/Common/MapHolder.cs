using System.Collections.Generic;
using Symedor.GameEngine.Geometry;

namespace BoonStriker.Common
{
    /// <summary>
    /// Tile maps loaded from data/map by the field loader, one per marked field.
    /// </summary>
    public class MapHolder
    {
        /// <summary>
        /// Each FmfTileField field is filled by the loader; the field name picks the map file.
        /// </summary>
        [FmfTileField]
        public IList<ITile<int>> select;

        [FmfTileField]
        public IList<ITile<int>> stage0;
        [FmfTileField]
        public IList<ITile<int>> stage1;
        [FmfTileField]
        public IList<ITile<int>> stage2;
        [FmfTileField]
        public IList<ITile<int>> stage3;
        [FmfTileField]
        public IList<ITile<int>> stage4;
        [FmfTileField]
        public IList<ITile<int>> stage5;
        
        public MapHolder()
        {
            // Loading happens in the constructor, so creating a holder reads from disk.
            new FmfTileFieldLoader().Load("data/map", this);
        }
    }
}
