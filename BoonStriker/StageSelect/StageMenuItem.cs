/*
 * A 64 by 64 stage-select entry that draws its stage's picture according to the clear map kept by
 * TopScene.
 */
using Symedor.GameEngine.Region;
using BoonStriker.Common;
using Symedor.GameEngine.DxLib.Graphics;
using DxLibDLL;
namespace BoonStriker.StageSelect
{
  public class StageMenuItem : MenuItem<StageSelectScene>
  {
    public StageId StageId { get; private set; }
    
    private readonly DxImage m_normalImage;
    private readonly DxImage m_deadImage;
    
    /// <summary>
    /// The same x and y set both the region passed to the base and this item's position.
    /// </summary>
    public StageMenuItem(StageSelectScene scene, int x, int y, StageId stageId, DxImage normalImage, DxImage deadImage) : base(scene, new RectangleRegion(x, y, 64, 64))
    {
      this.X = x;
      this.Y = y;
      m_normalImage = normalImage;
      m_deadImage = deadImage;
      StageId = stageId;
    }

    protected override void AddExtraDrawable()
    {
      base.AddExtraDrawable();
      DxImage image;
      // A stage with no map entry draws a null image. A cleared stage (true) draws the dead image
      // with the ribbon one layer above it, and an uncleared one (false) draws the normal image.
      if (!SceneContext.TopScene.StageClearStateMap.ContainsKey(StageId))
      {
        image = null;
      }
      else if (SceneContext.TopScene.StageClearStateMap[StageId])
      {
        image = m_deadImage;
      }
      else
      {
        image = m_normalImage;
      }
      AddDrawable(image, SceneBase.ZOrder.CHARACTER);
      if (image == m_deadImage)
      {        
        AddDrawable(SceneContext.Image.dead_ribbon, SceneBase.ZOrder.CHARACTER + 1);
      }
    }    
  }
}
