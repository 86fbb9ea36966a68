using Symedor.GameEngine.Util;

namespace Symedor.GameEngine.Input
{
    /// <summary>
    /// あるキーが現在どの状態かを表します。
    /// </summary>
    public interface IKeyState : ISteppable
    {
        /// <summary>
        /// キーが押されているかどうか。
        /// </summary>
        bool Pressed { get; }

        /// <summary>
        /// 最終更新時にキーが押されたかどうか。
        /// </summary>
        bool TurnedOn { get; }

        /// <summary>
        /// 最終更新時にキーが離されたかどうか。
        /// </summary>
        bool TurnedOff { get; }

        /// <summary>
        /// キーが押され続けている時間。
        /// </summary>
        int Duration { get; }
    }
}
