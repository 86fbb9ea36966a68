/*
 * Runs a subclass's process one frame at a time by advancing the enumerator from GetEnumerator
 * once per Step, with hooks before and after each advance.
 */
using System.Collections.Generic;

namespace Symedor.GameEngine.Util
{
    /// <summary>
    /// 列挙子を1フレームにつき1つ進めることで処理を行うISteppableです。
    /// </summary>
    public abstract class EnumeratorSteppableBase : ISteppable
    {
        private readonly IEnumerator<object> m_enumerator;

        /// <summary>
        /// 処理を表す列挙子を取得します。
        /// </summary>
        /// <returns>列挙子</returns>
        protected abstract IEnumerator<object> GetEnumerator();

        public bool Finished { get; private set; }

        public EnumeratorSteppableBase()
        {
            // GetEnumerator is called from the base constructor, so it runs before any subclass
            // constructor body.
            m_enumerator = GetEnumerator();
        }

        public void Step()
        {
            BeforeStep();
            bool hasNext = m_enumerator.MoveNext();
            AfterStep();
            // Finished becomes true on the Step where MoveNext returns false, after AfterStep has
            // run; later Steps still call MoveNext and both hooks.
            if (!hasNext)
            {
                Finished = true;
            }
        }

        /// <summary>
        /// 列挙子を進める前に呼び出されます。
        /// </summary>
        protected virtual void BeforeStep()
        {
        }

        /// <summary>
        /// 列挙子を進めた後に呼び出されます。
        /// </summary>
        protected virtual void AfterStep()
        {
        }
    }
}
