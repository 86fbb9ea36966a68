/*
 * Runs a DX Library game: callers set the window properties, then call Execute, which applies
 * them, starts the library, calls the subclass's Init and steps Scene once per frame until the
 * window closes or the scene finishes. The library is always shut down once started.
 */
using System;
using Symedor.GameEngine.Util;

namespace Symedor.GameEngine.DxLib
{
    public abstract class DxGameEngine
    {
        public bool FillScreen { get; set; }
        public int ScreenSizeX { get; set; }
        public int ScreenSizeY { get; set; }
        public int ColorBitCount { get; set; }
        public string Title { get; set; }

        protected ISteppable Scene { get; set; }

        public DxGameEngine()
        {
            ScreenSizeX = 640;
            ScreenSizeY = 480;
            ColorBitCount = 32;
        }

        public void Execute()
        {
            // Windowed mode is the default; FillScreen true asks for full screen.
            DxLibDLL.DX.ChangeWindowMode(FillScreen ? DxLibDLL.DX.FALSE : DxLibDLL.DX.TRUE);
            DxLibDLL.DX.SetWindowText(Title);
            DxLibDLL.DX.SetGraphMode(ScreenSizeX, ScreenSizeY, ColorBitCount);
            // A nonzero result throws before the try, so DxLib_End is not called for a library
            // that never started.
            if (DxLibDLL.DX.DxLib_Init() != 0)
            {
                throw new Exception("DX Library init error");
            }
            try
            {
                // Init must set Scene, since the loop calls Scene.Step with no null check.
                Init();
                while (true)
                {
                    if (DxLibDLL.DX.ProcessMessage() != 0) break;
                    DxLibDLL.DX.SetDrawScreen(DxLibDLL.DX.DX_SCREEN_BACK);
                    DxLibDLL.DX.ClearDrawScreen();
                    Scene.Step();
                    // A scene that reports Finished after its Step ends the loop before that frame
                    // is flipped.
                    if (Scene.Finished) break;
                    DxLibDLL.DX.ScreenFlip();
                }
            }
            finally
            {
                DxLibDLL.DX.DxLib_End();
            }
        }

        public abstract void Init();
    }
}
