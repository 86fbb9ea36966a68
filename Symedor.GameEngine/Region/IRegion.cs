namespace Symedor.GameEngine.Region
{
    /// <summary>
    /// 二次元空間上の座標を持ち、2つのRegionが交わっているかどうかチェックすることができます。
    /// </summary>
    public interface IRegion
    {
        /// <summary>
        /// 無限に広い領域かどうか。
        /// </summary>
        bool Infinite { get; }
        /// <summary>
        /// x座標下位の値を取得します。
        /// </summary>
        int MinX { get; }
        /// <summary>
        /// x座標上位の値を取得します。
        /// </summary>
        int MaxX { get; }
        /// <summary>
        /// y座標下位の値を取得します。
        /// </summary>
        int MinY { get; }
        /// <summary>
        /// y座標上位の値を取得します。
        /// </summary>
        int MaxY { get; }

        /// <summary>
        /// この領域と指定した領域が重なっているかどうか。
        /// </summary>
        /// <param name="other">もう一方の領域</param>
        /// <returns>重なっているかどうか</returns>
        bool Collides(IRegion other);

        /// <summary>
        /// 判定可能な場合にCollidesを計算します。判定できない場合はnullを返します。
        /// </summary>
        /// <param name="other">もう一方の領域</param>
        /// <returns>重なっているかどうか</returns>
        bool? CollidesIfKnownType(IRegion other);

        /// <summary>
        /// 指定した位置がこのオブジェクトに含まれるかどうか。
        /// </summary>
        /// <param name="x">x座標</param>
        /// <param name="y">y座標</param>
        /// <returns>指定した位置がオブジェクトに含まれるかどうか</returns>
        bool Includes(int x, int y);
    }
}
