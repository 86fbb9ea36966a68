using System;
using System.IO;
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

        public static void Release()
        {
            DX.SetMouseInput(0);
            for (int i = 0; i < 256; i++) DX.SetHitKeyState(i, false);
        }
    }
}
