namespace Symedor.GameEngine.Sound
{
    /// <summary>
    /// 音楽を再生します。
    /// </summary>
    public interface ISound
    {
        /// <summary>
        /// 音楽を再生しているかどうか。
        /// </summary>
        bool Playing { get; }

        /// <summary>
        /// 音量(%)。
        /// </summary>
        int Volume { get; set; }

        /// <summary>
        /// 音のパン。
        /// -100で左から、0で左右バランスよく、100で右から音が聞こえます。
        /// </summary>
        int Pan { get; set; }

        /// <summary>
        /// 再生します。
        /// </summary>
        void Play();

        /// <summary>
        /// 停止している場合は再開します。
        /// </summary>
        void Resume();

        /// <summary>
        /// 停止します。
        /// </summary>
        void Stop();
    }
}
