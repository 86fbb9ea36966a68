/*
 * Slides Text, drawn white in the top scene's edge font, in a straight line from (StartX, StartY)
 * to (EndX, EndY) over Frame frames. It then redraws the text at the end point every frame. Text
 * is read only when the enumerator first runs.
 */
using Symedor.GameEngine.Graphics;
using Symedor.GameEngine.DxLib.Graphics;
using System.Collections.Generic;
using System.Drawing;
using Symedor.GameEngine.DxLib;
namespace BoonStriker.Common
{
  public class MovingText : CommonSceneObjectBase<System.Enum, SubScene>
  {
    public string Text { get; set; }
    public int StartX { get; set; }
    public int StartY { get; set; }
    public int EndX { get; set; }
    public int EndY { get; set; }
    public int Frame { get; set; }

    public MovingText(SubScene scene) : base(scene)
    {
    }
    
    protected override IEnumerator<object> GetEnumerator()
    {
      DxDrawableText drawable = new DxDrawableText(Text, Color.White);
      drawable.Font = SceneContext.TopScene.EdgeFont;
      for (int i = 0; i < Frame; ++ i)
      {
        // Multiplying before dividing keeps the integer steps even: StartX 0, EndX 100 and Frame 4
        // give 0, 25, 50 and 75, and the position then snaps to 100.
        X = StartX + (EndX - StartX) * i / Frame;
        Y = StartY + (EndY - StartY) * i / Frame;
        AddDrawable(drawable, 768);
        yield return null;
      }

      X = EndX;
      Y = EndY;
      while (true)
      {
        AddDrawable(drawable, 768);
        yield return null;
      }
    }
  }
}
