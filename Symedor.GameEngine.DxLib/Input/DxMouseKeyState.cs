/*
 * A key state that counts as pressed when any bit of InputMask is set in the latest mouse input.
 */
using Symedor.GameEngine.Input;

namespace Symedor.GameEngine.DxLib.Input
{
    public class DxMouseKeyState : KeyStateBase
    {
        public int MouseInput { get; set; }
        public int InputMask { get; set; }

        protected override bool GetCurrentState()
        {
            return (MouseInput & InputMask) != 0;
        }
    }
}
