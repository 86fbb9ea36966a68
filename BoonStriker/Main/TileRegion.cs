/*
 * Counts a tile cell as solid region when its stored value is below 64.
 */
using Symedor.GameEngine.Region;

namespace BoonStriker.Main {
	public class TileRegion: TileRegionBase<int> {
		protected override bool CellHasRegion( int cellIndexX, int cellIndexY ) {
			return (this.Tile[cellIndexX, cellIndexY] < 64);
		}
	}
}
