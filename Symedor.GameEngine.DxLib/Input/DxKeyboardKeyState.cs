/*
 * A key state that reads one key's byte from the shared buffer; nonzero means pressed.
 */
using Symedor.GameEngine.Input;

namespace Symedor.GameEngine.DxLib.Input
{
    public class DxKeyboardKeyState : KeyStateBase
    {
        public byte[] KeyStateBuffer { get; set; }
        public int KeyIndex { get; set; }

        protected override bool GetCurrentState()
        {
            return KeyStateBuffer[KeyIndex] != 0;
        }
    }
}
