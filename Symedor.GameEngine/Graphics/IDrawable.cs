namespace Symedor.GameEngine.Graphics
{
    /// <summary>
    /// 描画します。
    /// </summary>
    public interface IDrawable<T>
    {
        /// <summary>
        /// 描画します。
        /// </summary>
        /// <param name="x">x座標</param>
        /// <param name="y">y座標</param>
        /// <param name="parameter">その他引数</param>
        void Draw(int x, int y, T parameter);
    }
}
