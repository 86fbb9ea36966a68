/*
 * Base for scenes owned by the top scene. Before each step, it flips the top scene's cursor-clip
 * flag when the clip key turns on. It then confines the system cursor to the window's client
 * rectangle, or releases it when the flag is off.
 */
using System.Drawing;
using System.Windows.Forms;
using BoonStriker.Top;
using DxLibDLL;

namespace BoonStriker.Common
{
    public abstract class SubScene : SceneBase
    {
        public TopScene TopScene { get; private set; }

        public SubScene(TopScene topScene) : base(topScene)
        {
            TopScene = topScene;
        }

        protected override void BeforeStep()
        {
            base.BeforeStep();

            if (Input.clipCursor.TurnedOn)
            {
                TopScene.ClipCursor = !TopScene.ClipCursor;
            }

            if (TopScene.ClipCursor)
            {
                DX.RECT tmpRect;
                DX.GetWindowCRect(out tmpRect);
                // DX.RECT holds edge coordinates, so width is right minus left and height is
                // bottom minus top.
                Cursor.Clip = new Rectangle(tmpRect.left, tmpRect.top, tmpRect.right - tmpRect.left,
                    tmpRect.bottom - tmpRect.top);
            }
            else
            {
                Cursor.Clip = Rectangle.Empty;
            }
        }
    }
}
