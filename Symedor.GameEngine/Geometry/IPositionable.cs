namespace Symedor.GameEngine.Geometry
{
    /// <summary>
    /// 二次元の位置を持つオブジェクトです。
    /// </summary>
    public interface IPositionable
    {
        /// <summary>
        /// X座標の取得。
        /// </summary>
        int X { get; }

        /// <summary>
        /// Y座標の取得。
        /// </summary>
        int Y { get; }
    }
}
