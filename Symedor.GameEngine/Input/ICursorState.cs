using Symedor.GameEngine.Geometry;
using Symedor.GameEngine.Util;

namespace Symedor.GameEngine.Input
{
    /// <summary>
    /// 現在のカーソル位置を表します。
    /// </summary>
    public interface ICursorState : ISteppable, IPositionable
    {
        /// <summary>
        /// 画面左端からのカーソルx座標（最終更新時）。
        /// </summary>
        int ClientX { get; }
        /// <summary>
        /// 画面上端からのカーソルy座標（最終更新時）。
        /// </summary>
        int ClientY { get; }
    }
}
