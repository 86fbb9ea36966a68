using Symedor.GameEngine.Region;

namespace Symedor.GameEngine.Util
{
    /// <summary>
    /// メニュー中の項目一つを表現します。
    /// </summary>
    public interface IMenuItem
    {
        /// <summary>
        /// 選択中かどうか。
        /// </summary>
        bool Selected { get; set; }

        /// <summary>
        /// 有効かどうか。
        /// </summary>
        bool Enabled { get; }

        /// <summary>
        /// この項目をメニュー中で選択する際の判定に使用する領域。
        /// </summary>
        IRegion SelectRegion { get; }
    }
}
