/*
 * Scene services objects use: queuing drawables at a position and z-order, and the terrain region
 * that movement collides with.
 */
using Symedor.GameEngine.Graphics;
using Symedor.GameEngine.Region;

namespace Symedor.GameEngine.SimpleAction
{
    public interface ISceneContext<T>
    {
        void AddDrawable(IDrawable<T> drawable, int x, int y, int zOrder, T parameter);

        IRegion TerrainCollisionRegion { get; }
    }
}
