/*
 * A boss that spawns CrawlEnemy children at its own position and loses one Life for each child
 * that reaches zero Life; it allows more children as it weakens.
 */
using BoonStriker.Common;
using BoonStriker.Main;
using Symedor.GameEngine.Region;
using Symedor.GameEngine.SimpleAction;
using System;
using System.Collections.Generic;
using System.Linq;
using Symedor.GameEngine.Geometry;
using Symedor.GameEngine.DxLib.Graphics;
using System.Drawing;
using DxLibDLL;

namespace BoonStriker.Main
{
  public class CrawlEnemyBearer : BossEnemyBase
  {
    private readonly List<CrawlEnemy> m_children = new List<CrawlEnemy>();
    
    public CrawlEnemyBearer(MainScene scene) : base(scene, 128, 0, 0)
    {
    }
    
    protected override IEnumerator<object> GetWaitEnumerator()
    {
      while (true)
      {
        AddDrawable(SceneContext.Image.crawl_enemy_bearer, SceneBase.ZOrder.CHARACTER - 1);
        yield return null;
      }
    }
    
    protected override void AfterStep()
    {
      // RemoveAll returns how many dead children it dropped, so each dead child is subtracted
      // exactly once.
      Life -= m_children.RemoveAll(x => x.Life == 0);
      base.AfterStep();
    }

    protected override IEnumerator<object> GetMainEnumerator()
    {
      while (true)
      {
        // The allowed number of children rises as Life falls: with MaxLife 128, full Life gives
        // (192 - 128) * 32 / 128 = 16, and Life 64 gives 32. The second test keeps the child count
        // below the remaining Life.
        int maxChildCount = (MaxLife * 3 / 2 - Life) * 32 / MaxLife;
        if (m_children.Count < maxChildCount && m_children.Count < this.Life)
        {
          CrawlEnemy child = new CrawlEnemy(SceneContext);
          child.X = X;
          child.Y = Y;
          m_children.Add(child);
          for (int i = 0; i < 40; ++ i)
          {
            AddDrawable(SceneContext.Image.crawl_enemy_bearer, SceneBase.ZOrder.CHARACTER - 1);
	          yield return null;
	        }
	      }
	      else
	      {
	        AddDrawable(SceneContext.Image.crawl_enemy_bearer, SceneBase.ZOrder.CHARACTER - 1);
	        yield return null;
	      }
      }
    }
  }
}
