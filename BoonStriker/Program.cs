/*
 * Starts the game: it turns off DxLib log output, runs the engine in a fixed-size window titled
 * Boon Striker, and releases any cursor clipping on exit, even after an exception. Init makes
 * black the transparent colour, builds the top scene and attaches the image, sound and map holders
 * to it.
 */
using BoonStriker.Common;
using BoonStriker.Main;
using BoonStriker.Top;
using DxLibDLL;
using Symedor.GameEngine.DxLib;
using System;
using System.Drawing;
using System.Windows.Forms;
using BoonStriker.StageSelect;
using BoonStriker.StageResult;
using Symedor.GameEngine.SimpleAction;
using Symedor.GameEngine.Geometry;
using Symedor.GameEngine.Region;
using Symedor.GameEngine.DxLib.Graphics;
using Symedor.GameEngine.Graphics;
using System.Drawing.Imaging;
using BoonStriker.Start;
using BoonStriker.Clear;
using BoonStriker.GameOver;
namespace BoonStriker
{
  internal class Program
  {
    private class MyEngine : DxGameEngine
    {
      public override void Init()
      {
        DX.SetTransColor(0x00, 0x00, 0x00);
        TopScene scene = new TopScene();
        string[] args = Environment.GetCommandLineArgs();
        // Each argument is tried as an EMode name or number; arguments that fail to parse are
        // ignored, and the last valid one wins.
        for (int i = 1; i < args.Length; ++ i)
        {
          try
          {
            scene.Mode = (TopScene.EMode) Enum.Parse(typeof(TopScene.EMode), args[i]);
          }
          catch
          {
          }
        }
        Scene = scene;
        scene.Image = new ImageHolder();
        scene.Sound = new SoundHolder();
        scene.Map = new MapHolder();
      }
    }

    private static void Main(string[] args)
    {
      try
      {
        DX.SetOutApplicationLogValidFlag(DX.FALSE);
        new MyEngine
        {
          FillScreen = false,
          ScreenSizeX = GlobalConstant.WINDOW_WIDTH,
          ScreenSizeY = GlobalConstant.WINDOW_HEIGHT,
          Title = "Boon Striker"
        }.Execute();
      }
      finally
      {
        Cursor.Clip = Rectangle.Empty;
      }
    }
  }
}
