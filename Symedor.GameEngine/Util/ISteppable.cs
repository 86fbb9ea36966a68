namespace Symedor.GameEngine.Util
{
    /// <summary>
    /// １フレームに相当する更新処理を行うクラスです。
    /// <code>
    /// ISteppable steppable = (なんらかのISteppable);
    /// while (!steppable.Finished)
    /// {
    ///     steppable.Step();
    /// }
    /// </code>
    /// などのように利用します。
    /// </summary>
    public interface ISteppable
    {
        /// <summary>
        /// もう終了しており、Step()を呼び出し続けることに意味が無いかどうか。
        /// これがtrueの場合、呼び出し側は<c>Step()</c>を呼び出す必要はありません（呼び出しても意味はない）。
        /// </summary>
        bool Finished { get; }

        /// <summary>
        /// 処理を１フレーム分だけ進めます。
        /// </summary>
        void Step();
    }
}
