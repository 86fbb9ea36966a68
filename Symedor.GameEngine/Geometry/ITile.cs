namespace Symedor.GameEngine.Geometry
{
    /// <summary>
    /// 二次元のタイル上に配置されたオブジェクトです。
    /// このクラスを実装する場合は、例えば以下のようになります。
    /// 
    /// <code>
    /// class Tile2D : ITile&lt;List&lt;int&gt;&gt; {...}
    /// class DummyTile2D : ITile&lt;bool&gt; {...}
    /// </code>
    /// </summary>
    public interface ITile<T> : IOffsettable
    {
        /// <summary>
        /// 1セルの横サイズ。
        /// </summary>
        int CellSizeX { get; }

        /// <summary>
        /// 1セルの縦サイズ。
        /// </summary>
        int CellSizeY { get; }

        /// <summary>
        /// x方向に何セルあるか。
        /// </summary>
        int CellCountX { get; }

        /// <summary>
        /// y方向に何セルあるか。
        /// </summary>
        int CellCountY { get; }

        /// <summary>
        /// 特定のセルに乗っているオブジェクト。
        /// </summary>
        /// <param name="indexX">セルx方向index（0始まり）</param>
        /// <param name="indexY">セルy方向index（0始まり）</param>
        /// <returns>セルのオブジェクト</returns>
        T this[int indexX, int indexY] { get; }

        /// <summary>
        /// 特定のx座標が何番目のセルに存在するか。
        /// </summary>
        /// <param name="x">x座標</param>
        /// <returns>0始まりのindex</returns>
        int GetCellIndexX(int x);

        /// <summary>
        /// 特定のy座標が何番目のセルに存在するか。
        /// </summary>
        /// <param name="y">y座標</param>
        /// <returns>0始まりのindex</returns>
        int GetCellIndexY(int y);

        /// <summary>
        /// セルインデックスから、セルの始まり位置(x位置最小値)を取得します。
        /// </summary>
        /// <param name="indexX">セルインデックス（0始まり）</param>
        /// <returns>x位置最小値</returns>
        int GetCellX(int indexX);

        /// <summary>
        /// セルインデックスから、セルの始まり位置(y位置最小値)を取得します。
        /// </summary>
        /// <param name="indexY">セルインデックス（0始まり）</param>
        /// <returns>y位置最小値</returns>
        int GetCellY(int indexY);
    }
}
