/*
 * Reads the mouse position each Step, keeping it in client coordinates and also shifted by a
 * window origin the caller supplies in WindowX and WindowY.
 */
using Symedor.GameEngine.Input;
using Symedor.GameEngine.Util;
using Symedor.GameEngine.Geometry;

namespace Symedor.GameEngine.DxLib.Input
{
    public class DxCursorState : ICursorState, ISteppable, IPositionable
    {
        public bool Finished
        {
            get
            {
                // Never finishes, so it can be stepped for the whole game.
                return false;
            }
        }

        public void Step()
        {
            int mouseX;
            int mouseY;
            DxLibDLL.DX.GetMousePoint(out mouseX, out mouseY);
            ClientX = mouseX;
            ClientY = mouseY;
            // X and Y use the window origin as of this Step; a later change to WindowX shows on
            // the next Step.
            X = mouseX + WindowX;
            Y = mouseY + WindowY;
        }

        public int X { get; private set; }
        public int Y { get; private set; }

        public int ClientX { get; private set; }
        public int ClientY { get; private set; }

        public int WindowX { get; set; }
        public int WindowY { get; set; }
    }
}
