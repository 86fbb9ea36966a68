/*
 * A falling object that registers itself as both a scene object and a terrain object. It moves by
 * its fixed-point velocity, ignoring terrain, gains downward speed every frame and stops after 250
 * frames.
 */
using BoonStriker.Common;
using Symedor.GameEngine.Geometry;
using Symedor.GameEngine.SimpleAction;
using Symedor.GameEngine.Region;
using System.Collections.Generic;
using Symedor.GameEngine.DxLib.Graphics;
using BoonStriker.Main;
using DxLibDLL;

namespace BoonStriker.Main
{
  public class Weight : EnemyBase
  {
    private int m_fpDX, m_fpDY;

    public Weight(MainScene scene, int x, int y, int fpDX, int fpDY) : base(scene, 1, 100, -1)
    {
      scene.SceneObjects.Add(this);
      scene.TerrainObjects.Add(this);
      PositionHistoryCount = 2;
      X = x;
      Y = y;
      m_fpDX = fpDX;
      m_fpDY = fpDY;
      MoveFixedPoint = MoveFixedPointIgnoreTerrain;
    }
    
    protected override IEnumerator<object> GetEnumerator()
    {
      RectangleRegion bodyRegion = new RectangleRegion(-32, -12, 72, 24) {Parent = this};
      DamageRegion.Region = bodyRegion;
      CollisionRegion = bodyRegion;
      RectangleRegion attackRegion = bodyRegion.CreateEnlargedRegion(1, 1);
      AttackRegion.Region = attackRegion;

      for (int i = 0; i < 250; i++)
      {
        // Gravity adds 3 << (bits - 3), which is three eighths of a pixel per frame, so after 8
        // frames the vertical speed has grown by 3 pixels.
        m_fpDY += (3 << (PositionFractionalBitCount - 3));
        MoveFixedPoint(m_fpDX, m_fpDY);
        AddDrawable(SceneContext.Image.weight, SceneBase.ZOrder.CHARACTER);
        yield return null;
      }
    }
  }
}
