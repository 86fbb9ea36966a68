/*
 * Treats a set of key states as one key that reads as pressed while any child is pressed, and
 * supplies this through the GetCurrentState override of KeyStateBase.
 */
using System.Collections.Generic;

namespace Symedor.GameEngine.Input
{
    /// <summary>
    /// どれかのキーが押されていたらTrueとなるキーステータスを表します。
    /// </summary>
    public class CombinedKeyState : KeyStateBase
    {
        public ICollection<IKeyState> Children { get; private set; }

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="children">内部キーステータス</param>
        public CombinedKeyState(params IKeyState[] children)
        {
            Children = new List<IKeyState>();
            foreach (IKeyState state in children)
            {
                Children.Add(state);
            }
        }
        
        /// <summary>
        /// 現在のキー状態を取得します。
        /// </summary>
        /// <returns>キー状態</returns>
        protected override bool GetCurrentState()
        {
            bool pressed = false;
            foreach (IKeyState state in Children)
            {
                // Reads each child's Pressed as of its last update, without stepping the children
                // here. With no children, the result stays false.
                pressed |= state.Pressed;
            }
            return pressed;
        }
    }
}
