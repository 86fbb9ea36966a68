/*
 * Creates keyboard and mouse key states and refreshes them together each Step. All keyboard states
 * share one 256-byte buffer filled by a single GetHitKeyStateAll call, and all mouse states get
 * the same GetMouseInput mask, so each Step polls the library at most once per device.
 */
using System.Collections.Generic;
using Symedor.GameEngine.Input;
using Symedor.GameEngine.Util;

namespace Symedor.GameEngine.DxLib.Input
{
    public class DxKeyManager : ISteppable
    {
        /// <summary>
        /// Indexed by the library's key code and shared with every keyboard state this manager
        /// creates.
        /// </summary>
        private readonly byte[] m_keyStateBuffer = new byte[0x100];

        private readonly IList<DxKeyboardKeyState> m_keyboardKeyStateList = new List<DxKeyboardKeyState>();
        private readonly IList<DxMouseKeyState> m_mouseKeyStateList = new List<DxMouseKeyState>();

        public bool Finished
        {
            get
            {
                return false;
            }
        }

        public IKeyState CreateKeyboardKeyState(int keyIndex)
        {
            var keyState = new DxKeyboardKeyState
            {
                KeyIndex = keyIndex,
                KeyStateBuffer = m_keyStateBuffer,
            };

            m_keyboardKeyStateList.Add(keyState);

            return keyState;
        }

        public IKeyState CreateMouseKeyState(int inputMask)
        {
            var keyState = new DxMouseKeyState
            {
                InputMask = inputMask,
            };

            m_mouseKeyStateList.Add(keyState);
            return keyState;
        }

        public void Step()
        {
            // Polling is skipped when no state of that kind exists.
            if (m_keyboardKeyStateList.Count > 0)
            {
                // The buffer must be filled before the states step, since their GetCurrentState
                // reads it.
                DxLibDLL.DX.GetHitKeyStateAll(out m_keyStateBuffer[0]);

                foreach (var keyState in m_keyboardKeyStateList)
                {
                    keyState.Step();
                }
            }

            if (m_mouseKeyStateList.Count > 0)
            {
                var mouseInput = DxLibDLL.DX.GetMouseInput();

                foreach (var keyState in m_mouseKeyStateList)
                {
                    keyState.MouseInput = mouseInput;
                    keyState.Step();
                }
            }
        }
    }
}
