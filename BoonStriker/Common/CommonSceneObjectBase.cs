/*
 * Base for scene objects drawn with DxDrawParameter: it ties each object to its owning scene and
 * starts it with one life point.
 */
using Symedor.GameEngine.DxLib.Graphics;
using Symedor.GameEngine.SimpleAction;

namespace BoonStriker.Common
{
    public abstract class CommonSceneObjectBase<TTarget, TContext> : SceneObjectBase<TTarget, DxDrawParameter, TContext>
        where TContext : SceneBase
    {
        public CommonSceneObjectBase(TContext scene)
        {
            SceneContext = scene;
            MaxLife = Life = 1;
        }
    }
}
