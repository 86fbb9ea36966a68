/*
 * Binds the generic drawable container to DX draw parameters and adds no members.
 */
using Symedor.GameEngine.Graphics;

namespace Symedor.GameEngine.DxLib.Graphics
{
    public class DxDrawableContainer : DrawableContainer<DxDrawParameter>
    {
    }
}
