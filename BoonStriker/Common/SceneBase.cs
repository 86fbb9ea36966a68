/*
 * Base for game scenes. BeforeStep refreshes input with the current window offset and empties the
 * draw queue. During the step, objects queue drawables through AddDrawable. AfterStep then steps
 * the child steppables and draws the queue shifted by the window offset. A scene built from a
 * parent shares the parent's image, sound and map holders but gets its own input holder.
 */
using Symedor.GameEngine.DxLib.Graphics;
using Symedor.GameEngine.Geometry;
using Symedor.GameEngine.Graphics;
using Symedor.GameEngine.Input;
using Symedor.GameEngine.Region;
using Symedor.GameEngine.SimpleAction;
using Symedor.GameEngine.Util;

namespace BoonStriker.Common
{
    public abstract class SceneBase : EnumeratorSteppableBase, ISceneContext<DxDrawParameter>
    {
        /// <summary>
        /// Draw layers are spaced 256 apart, so an offset such as CHARACTER + 1 stays inside its
        /// layer.
        /// </summary>
        public static class ZOrder
        {
            public const int BACKGROUND = 0;
            public const int BACKGROUND_OBJECT = 256;
            public const int BACKGROUND_EFFECT = 512;
            public const int CHARACTER = 768;
            public const int BULLET = 1024;
            public const int EXPLOSION = 1280;
            public const int TEXT = 1536;
            public const int EFFECT = 1792;
        }

        private readonly DrawableContainer<DxDrawParameter> m_drawableContainer = new DrawableContainer<DxDrawParameter>();

        /// <summary>
        /// When false, AddDrawable discards everything and AfterStep draws nothing.
        /// </summary>
        protected bool DrawEnabled { get; set; }

        public ImageHolder Image { get; set; }
        public SoundHolder Sound { get; set; }
        public MapHolder Map { get; set; }
        public InputHolder Input { get; private set; }

        protected int WindowX { get; set; }
        protected int WindowY { get; set; }
        /// <summary>
        /// Only the parent-scene constructor sets this; a scene built with the parameterless
        /// constructor leaves it null.
        /// </summary>
        public IPositionable WindowPosition { get; private set; }

        protected SteppableContainer<ISteppable> Steppables { get; private set; }

        public SceneBase()
        {
            Input = new InputHolder();
            Steppables = new SteppableContainer<ISteppable>();
            DrawEnabled = true;
        }

        public SceneBase(SceneBase parent) : this()
        {
            Image = parent.Image;
            Sound = parent.Sound;
            Map = parent.Map;
            // The provider reads WindowX and WindowY on every access, so it always reports the
            // current offset.
            WindowPosition = new WindowPositionProvider(this);
        }

        public void AddDrawable(
            IDrawable<DxDrawParameter> drawable, int x = 0, int y = 0, int zOrder = 0, DxDrawParameter parameter = null)
        {
            if (!DrawEnabled) return;
            // A queued drawable lives only until the next BeforeStep clears the container.
            m_drawableContainer.Add(drawable, null, x, y, zOrder, parameter);
        }

        protected override void BeforeStep()
        {
            base.BeforeStep();
            // The cursor receives the window offset before Input.Step steps it.
            Input.cursor.WindowX = WindowX;
            Input.cursor.WindowY = WindowY;
            Input.Step();
            m_drawableContainer.Clear();
        }

        protected override void AfterStep()
        {
            Steppables.Step();
            base.AfterStep();
            // Negating the offset turns world coordinates into screen coordinates; for example,
            // with WindowX 100 an object at x 150 lands at screen x 50.
            if (DrawEnabled) m_drawableContainer.Draw(-WindowX, -WindowY, null);
        }

        public IRegion TerrainCollisionRegion { get; protected set; }

        private class WindowPositionProvider : IPositionable
        {
            private readonly SceneBase m_scene;

            public WindowPositionProvider(SceneBase scene)
            {
                m_scene = scene;
            }

            public int X
            {
                get { return m_scene.WindowX; }
            }

            public int Y
            {
                get { return m_scene.WindowY; }
            }
        }
    }
}
