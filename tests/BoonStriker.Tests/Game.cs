using System;
using System.IO;
using System.Reflection;
using BoonStriker.Common;
using BoonStriker.Top;
using DxLibDLL;
using Symedor.GameEngine.Util;

namespace BoonStriker.Tests
{
    /// <summary>
    /// Joins the holders and the top scene as Program does, and drives input through the stand-in.
    /// </summary>
    internal static class Game
    {
        public static TopScene Start(TopScene.EMode mode = TopScene.EMode.NORMAL)
        {
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            Release();
            var top = new TopScene { Mode = mode };
            top.Image = new ImageHolder();
            top.Sound = new SoundHolder();
            top.Map = new MapHolder();
            top.Step();
            return top;
        }

        public static void Step(ISteppable scene, int count = 1)
        {
            for (int i = 0; i < count; i++) scene.Step();
        }

        /// <summary>
        /// Releases the button for a frame, then presses it for one.
        /// </summary>
        public static void Click(ISteppable scene, int x, int y)
        {
            DX.SetMousePoint(x, y);
            DX.SetMouseInput(0);
            scene.Step();
            DX.SetMouseInput(1);
            scene.Step();
            DX.SetMouseInput(0);
        }

        /// <summary>
        /// The scene of type T that the top scene's flow holds now (its latest one).
        /// </summary>
        public static T Current<T>(TopScene top) where T : class
        {
            var flags = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
            object flow = typeof(EnumeratorSteppableBase).GetField("m_enumerator", flags).GetValue(top);
            foreach (var field in flow.GetType().GetFields(flags))
            {
                if (field.FieldType == typeof(T)) return (T)field.GetValue(flow);
            }
            return null;
        }

        /// <summary>
        /// From the title: opens the difficulty menu, picks the item at height y and waits out the
        /// fade (ゆとり 300, ふつう 350, VIP 420).
        /// </summary>
        public static void ChooseDifficulty(TopScene top, int y)
        {
            Click(top, 300, 100);
            Click(top, 300, y);
            Step(top, 125);
        }

        /// <summary>
        /// Picks the stage face at x, y on the stage select and steps into the stage.
        /// </summary>
        public static void ChooseStage(TopScene top, int x, int y)
        {
            Click(top, x, y);
            Step(top, 125);
        }

        public static void Key(int keyCode, bool held)
        {
            DX.SetHitKeyState(keyCode, held);
        }

        /// <summary>
        /// Holds the key for a frame, then releases it for one.
        /// </summary>
        public static void Press(ISteppable scene, int keyCode)
        {
            Key(keyCode, true);
            scene.Step();
            Key(keyCode, false);
            scene.Step();
        }

        public static void Release()
        {
            DX.SetMouseInput(0);
            for (int i = 0; i < 256; i++) DX.SetHitKeyState(i, false);
        }
    }
}
