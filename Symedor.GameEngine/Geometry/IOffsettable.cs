namespace Symedor.GameEngine.Geometry
{
    /// <summary>
    /// 親からのオフセットを持つオブジェクトです。
    /// </summary>
    public interface IOffsettable
    {
        /// <summary>
        /// 親からのX方向オフセット。
        /// </summary>
        int OffsetX { get; }

        /// <summary>
        /// 親からのY方向オフセット。
        /// </summary>
        int OffsetY { get; }
    }
}
