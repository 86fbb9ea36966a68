/*
 * A boss that lines up with the player's height, charges at the player with growing speed until
 * its body leaves the boss area widened by MARGIN, then walks back in from a random side, and
 * repeats. Once a charge ends with Life below half of MaxLife, it switches for good to endless
 * fixed-speed dashes, first left to right and then right to left. One body box serves as both its
 * attack region and its damage region.
 */
using Symedor.GameEngine.Geometry;
using Symedor.GameEngine.SimpleAction;
using Symedor.GameEngine.Region;
using System.Collections.Generic;
using Symedor.GameEngine.DxLib.Graphics;
using DxLibDLL;
using Symedor.GameEngine.Graphics;
using System;
using BoonStriker.Common;

namespace BoonStriker.Main
{
  public class ChargeEnemy : BossEnemyBase
  {
    private const int MARGIN = 40;
    private const int PADDING_X = 120;
    private const int PADDING_Y = 40;
    
    public ChargeEnemy(MainScene scene) : base(scene, 32, 400, 100)
    {
    }
    
    protected override IEnumerator<object> GetWaitEnumerator()
    {      
      RectangleRegion area = SceneContext.Stage.AreaMap[Stage.CellIndex.BOSS_AREA];
      RectangleRegion innerRegion = area.CreateEnlargedRegion(-PADDING_X, -PADDING_Y);
      X = innerRegion.MaxX;
      Y = innerRegion.MaxY;
      while (true)
      {
        AddDrawable(SceneContext.Image.charge_enemy[0], SceneBase.ZOrder.CHARACTER);
        yield return null;
      }
    }
    
    protected override IEnumerator<object> GetMainEnumerator()
    {
      RectangleRegion area = SceneContext.Stage.AreaMap[Stage.CellIndex.BOSS_AREA];
      RectangleRegion stageRegion = area.CreateEnlargedRegion(MARGIN, MARGIN);
      RectangleRegion innerRegion = area.CreateEnlargedRegion(-PADDING_X, -PADDING_Y);
      int direction = -1;
      // Body box of 48 by 24 at offset (-24, -12), parented to this enemy; the loops below test it
      // against the stage and inner regions to decide when a move ends.
      RectangleRegion bodyRegion = new RectangleRegion(-24, -12, 48, 24) {Parent = this};

      X = innerRegion.MaxX;
      Y = innerRegion.MaxY;
      AttackRegion.Region = bodyRegion;
      DamageRegion.Region = bodyRegion;

      DxDrawParameter parameter = new DxDrawParameter();
      while (true)
      {
        // Line-up phase: for up to 100 frames it moves 4 pixels per frame toward the player's Y.
        // It ends early when the player is within 8 pixels vertically or the random roll returns
        // 0.
        for (int i = 0; i < 100; ++ i)
        {
          if (DX.GetRand(31) == 0)
          {
            break;
          }
          if (SceneContext.Player.Y > this.Y + 8)
          {
            Move(0, 4);
          }
          else if (SceneContext.Player.Y < this.Y - 8)
          {
            Move(0, -4);
          }
          else
          {
            break;
          }
          parameter.Mirrored = direction > 0;
          AddDrawable(SceneContext.Image.charge_enemy[0], SceneBase.ZOrder.CHARACTER, parameter);
          yield return null;
        }
        
        SceneContext.Sound.slide.Play();
        int fpDX = 0;
        int fpDY = 0;
        int fpDDX, fpDDY;
        // Per-frame acceleration: a vector toward the player, one pixel long in fixed point.
        GetVector(SceneContext.Player, 1 << PositionFractionalBitCount, out fpDDX, out fpDDY);
        // Shift binds more loosely than minus, so this adds (r - 4) / 32 of a pixel to the
        // vertical acceleration, where r is the roll; r = 8 adds one eighth.
        fpDDY += DX.GetRand(8) - 4 << PositionFractionalBitCount >> 5;
        while (bodyRegion.Collides(stageRegion))
        {
          // Both axes stop accelerating together once horizontal speed reaches 14 pixels per
          // frame.
          if (Math.Abs(fpDX) < (14 << PositionFractionalBitCount))
          {
            fpDX += fpDDX;
            fpDY += fpDDY;
          }
          MoveFixedPoint(fpDX, fpDY);
          parameter.Mirrored = direction > 0;
          AddDrawable(SceneContext.Image.charge_enemy[1], SceneBase.ZOrder.CHARACTER, parameter);
          yield return null;
        }
        
        // The half-life check runs only after a full charge, so damage taken during a charge takes
        // effect when the charge ends.
        if (Life < (MaxLife / 2))
        {
          break;
        }
        
        DamageRegion.Region = bodyRegion;
        
        // Re-entry starts at MinX facing right or at MaxX facing left, at a random Y. It walks 2
        // pixels per frame until the body touches the inner region.
        if (DX.GetRand(1) == 0)
        {
          X = stageRegion.MinX;
          direction = 1;
        }
        else
        {
          X = stageRegion.MaxX;
          direction = -1;
        }
        
        Y = DX.GetRand(innerRegion.SizeY - 1) + MARGIN;
        
        while (!bodyRegion.Collides(innerRegion))
        {
          Move(direction * 2, 0);
          parameter.Mirrored = direction > 0;
          AddDrawable(SceneContext.Image.charge_enemy[0], SceneBase.ZOrder.CHARACTER, parameter);
          yield return null;
        }
      }
        
      while (true)
      {
        // Each pass starts at a random Y and dashes at a fixed 12 pixels per frame. It aims at a
        // random point on the far edge, or at the player when the roll returns 0.
        SimplePositionable target = new SimplePositionable();
        for (int i = 0; i < 2; ++ i)
        {
          if (i == 0)
          {
            direction = 1;
            X = stageRegion.MinX;
            Y = DX.GetRand(479);
            target.X = stageRegion.MaxX;
            target.Y = DX.GetRand(479);
          }
          else
          {
            direction = -1;
            X = stageRegion.MaxX;
            Y = DX.GetRand(479);
            target.X = stageRegion.MinX;
            target.Y = DX.GetRand(479);
          }

          int fpDX, fpDY;
          GetVector(DX.GetRand(3) != 0 ? (IPositionable)target : SceneContext.Player, 12 << PositionFractionalBitCount, out fpDX, out fpDY);
          SceneContext.Sound.slide.Play();
          while (bodyRegion.Collides(stageRegion))
          {
            MoveFixedPoint(fpDX, fpDY);
            parameter.Mirrored = direction > 0;
            AddDrawable(SceneContext.Image.charge_enemy[1], SceneBase.ZOrder.CHARACTER, parameter);
            yield return null;
          }
        }
      }
    }
  }
}
