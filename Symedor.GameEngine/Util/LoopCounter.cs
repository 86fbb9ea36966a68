/*
 * A counter that steps from 0 up to MaxValue - 1 and then wraps to 0, and never reports itself as
 * stopped.
 */
namespace Symedor.GameEngine.Util
{
    /// <summary>
    /// 最大値に達すると0に戻るカウンタです。
    /// </summary>
    public class LoopCounter : CounterBase
    {
        /// <summary>
        /// 常に<code>false</code>です。
        /// </summary>
        public override bool Stopped
        {
            get { return false; }
        }

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="maxValue">最大値</param>
        public LoopCounter(int maxValue)
            : base(maxValue)
        {
        }

        public override void Reset()
        {
            Value = 0;
        }

        public override void Step()
        {
            Value += 1;
            // Starting from 0 with MaxValue 3, Step gives 1, 2, 0, 1 and so on; the >= test also
            // wraps a value already above MaxValue.
            if (Value >= MaxValue)
            {
                Value = 0;
            }
        }
    }
}
