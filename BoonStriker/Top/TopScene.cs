/*
 * Runs the whole game as one coroutine: the start screen, then rounds of stage select, main stage
 * and result, ending in a clear or game-over screen before returning to the start. Each sub-scene
 * is stepped once per yielded frame until it is Finished. The scene holds the state that
 * sub-scenes share: difficulty, stage clear map, fonts, a screenshot buffer and run totals.
 * RequireScreenshot only sets a flag; the next AfterStep copies the drawn screen into
 * ScreenshotHandle.
 */
using System;
using System.Collections.Generic;
using Symedor.GameEngine.DxLib.Graphics;
using Symedor.GameEngine.SimpleAction;
using DxLibDLL;
using Symedor.GameEngine.DxLib;
using BoonStriker.Common;
using BoonStriker.StageSelect;
using BoonStriker.Main;
using Symedor.GameEngine.Graphics;
using Symedor.GameEngine.Geometry;
using Symedor.GameEngine.Region;
using BoonStriker.StageResult;
using System.Windows.Forms;
using BoonStriker.Start;
using BoonStriker.Clear;
using BoonStriker.GameOver;
namespace BoonStriker.Top
{
  public class TopScene : SceneBase
  {
    public enum EMode
    {
      NORMAL, DEBUG, DEBUG2
    }

    public EMode Mode
    {
      get;
      set;
    }
    
    /// <summary>
    /// Not set here; it must be set by the time the start screen finishes, because the retry count
    /// is read from it.
    /// </summary>
    public GameConfig GameConfig
    {
      get;
      set;
    }

    /// <summary>
    /// Every StageId is a key. True means cleared, and the run ends in the clear screen once all
    /// values are true.
    /// </summary>
    public IDictionary<StageId, bool> StageClearStateMap
    {
      get;
      private set;
    }

    public int ScreenshotHandle
    {
      get;
      private set;
    }

    public DxFont DefaultFont
    {
      get;
      private set;
    }

    public DxFont EdgeFont
    {
      get;
      private set;
    }
    
    public DxFont SmallEdgeFont
    {
      get;
      private set;
    }

    public int RetryCount
    {
      get;
      private set;
    }

    public int TotalPlayerBulletCount
    {
      get;
      private set;
    }

    public int TotalHitPlayerBulletCount
    {
      get;
      private set;
    }

    public long TotalBossElapsedMilliseconds
    {
      get;
      private set;
    }

    public int DeadCount
    {
      get;
      private set;
    }

    public bool ClipCursor
    {
      get;
      set;
    }

    private bool m_screenshotRequired;

    public void RequireScreenshot()
    {
      m_screenshotRequired = true;
    }
    
    protected override IEnumerator<object> GetEnumerator()
    {
      ClipCursor = true;
      StageClearStateMap = new Dictionary<StageId, bool>();
      // A screen-sized image made once and reused for every screenshot.
      ScreenshotHandle = DX.MakeGraph(GlobalConstant.WINDOW_WIDTH, GlobalConstant.WINDOW_HEIGHT);

      DefaultFont = new DxFont(null, 32, -1, 2);
      EdgeFont = new DxFont(null, 32, -1, 1);
      SmallEdgeFont = new DxFont(null, 16, -1, 3);

      while (true)
      {
        if (Mode == EMode.DEBUG2)
        {
          // DEBUG2 starts with every stage cleared except CHARGE_ENEMY. Otherwise only NONE starts
          // cleared, so it never holds back the all-cleared check.
          foreach (StageId stageId in Enum.GetValues(typeof(StageId)))
          {
            StageClearStateMap[stageId] = stageId != StageId.CHARGE_ENEMY;
          }
        }
        else
        {
          foreach (StageId stageId in Enum.GetValues(typeof(StageId)))
          {
            StageClearStateMap[stageId] = stageId == StageId.NONE;
          }
        }
        
        // スタート画面
        StartScene startScene = new StartScene(this);
        while (!startScene.Finished)
        {
          startScene.Step();
          yield return null;
        }

        RetryCount = GameConfig.MaxRetryCount;
        DeadCount = 0;
        TotalBossElapsedMilliseconds = 0;
        TotalPlayerBulletCount = 0;
        TotalHitPlayerBulletCount = 0;
        // The maximum value makes the first stage start at MaxLife through the Math.Min below.
        int previousLife = int.MaxValue;      
        
        while (true)
        {
          // ステージ選択画面
          StageSelectScene stageSelectScene = new StageSelectScene(this);
          while (!stageSelectScene.Finished)
          {
            stageSelectScene.Step();
            yield return null;
          }

          // メイン画面
          MainScene mainScene = new MainScene(this);
          mainScene.StageId = stageSelectScene.StageId;
          mainScene.Player.Life = Math.Min(mainScene.Player.MaxLife, previousLife);
          while (!mainScene.Finished)
          {
            mainScene.Step();
            yield return null;
          }

          // Bullet counts add up whatever the result; boss time is added only for cleared stages.
          TotalPlayerBulletCount += mainScene.PlayerBulletCount;
          TotalHitPlayerBulletCount += mainScene.HitPlayerBulletCount;
          
          switch (mainScene.Result)
          {
            case MainScene.EResult.CLEARED:
            {
              // A negative RecoverLife heals fully. Otherwise, Life 10 with RecoverLife 16 carries
              // 26 into the next stage, capped at MaxLife.
              if (GameConfig.RecoverLife < 0)
              {
                previousLife = mainScene.Player.MaxLife;
              }
              else
              {
                previousLife = Math.Min(mainScene.Player.MaxLife, mainScene.Player.Life + GameConfig.RecoverLife);
              }
              StageClearStateMap[mainScene.StageId] = true;
              TotalBossElapsedMilliseconds += mainScene.BossElapsedMilliseconds;
            }
              break;
            // Any result other than CLEARED counts as a death. A retry is spent only when
            // MaxRetryCount is not negative, and the next stage starts at full life.
            default:
            {
              ++ DeadCount;
              if (GameConfig.MaxRetryCount >= 0)
              {
                -- RetryCount;
              }
              previousLife = mainScene.Player.MaxLife;
            }
              break;
          }

          // ステージ結果画面      
          StageResultScene stageResultScene = new StageResultScene(this, mainScene);
          while (!stageResultScene.Finished)
          {
            stageResultScene.Step();
            yield return null;
          }      

          // RetryCount below zero means game over: NORMAL's 3 allows three deaths, and the fourth
          // leaves -1.
          if (RetryCount >= 0)
          {
            bool allCleared = true;
            foreach (bool clearState in StageClearStateMap.Values)
            {
              if (!clearState)
              {              
                allCleared = false;
                break;
              }
            }
            if (!allCleared)
            {
              continue;
            }
            
            // クリア画面
            ClearScene clearScene = new ClearScene(this);
            while (!clearScene.Finished)
            {
              clearScene.Step();
              yield return null;
            }
            
            // Both endings leave the inner loop, so the outer loop resets the clear map and shows
            // the start screen again.
            break;
          }
          else
          {
            // ゲームオーバー画面
            GameOverScene gameOverScene = new GameOverScene(this);
            while (!gameOverScene.Finished)
            {
              gameOverScene.Step();
              yield return null;
            }        

            break;
          }
        }
      }
    }

    protected override void BeforeStep()
    {
    }

    protected override void AfterStep()
    {
      if (m_screenshotRequired)
      {
        // The flag is cleared before the capture, so each request gives exactly one copy.
        m_screenshotRequired = false;
        DX.GetDrawScreenGraph(0, 0, GlobalConstant.WINDOW_WIDTH, GlobalConstant.WINDOW_HEIGHT, ScreenshotHandle);
      }
    }
  }
}
