/*
 * Gathers the game's keyboard key, mouse button and cursor states under one key manager. Each Step
 * call refreshes them, so scenes read the public fields only after stepping.
 */
using Symedor.GameEngine.DxLib.Input;
using Symedor.GameEngine.Input;
using Symedor.GameEngine.Util;

namespace BoonStriker.Common
{
    public class InputHolder : ISteppable
    {
        public readonly IKeyState up, down, left, right, escape, attack;
        public readonly DxCursorState cursor = new DxCursorState();

        private readonly DxKeyManager m_keyManager = new DxKeyManager();

        public readonly IKeyState clipCursor;
        public readonly IKeyState cheatKill;
        public readonly IKeyState cheatBarrier;

        public InputHolder()
        {
            up = m_keyManager.CreateKeyboardKeyState(17);
            down = m_keyManager.CreateKeyboardKeyState(31);
            left = m_keyManager.CreateKeyboardKeyState(30);
            right = m_keyManager.CreateKeyboardKeyState(32);
            escape = m_keyManager.CreateKeyboardKeyState(1);
            attack = m_keyManager.CreateMouseKeyState(1);
            clipCursor = m_keyManager.CreateKeyboardKeyState(29);
            cheatKill = m_keyManager.CreateKeyboardKeyState(37);
            cheatBarrier = m_keyManager.CreateKeyboardKeyState(48);
        }

        /// <summary>
        /// Always false: the holder never reports itself as finished.
        /// </summary>
        public bool Finished
        {
            get { return false; }
        }

        /// <summary>
        /// Steps the key manager, which owns every key state created in the constructor, and then
        /// the cursor state.
        /// </summary>
        public void Step()
        {
            m_keyManager.Step();
            cursor.Step();
        }
    }
}
