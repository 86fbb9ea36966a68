/*
 * Runs one boss stage. A frame coroutine builds the stage and boss from StageId, drives the player
 * from input, and moves the player between areas with a 32-frame slide of player and camera; when
 * the stage ends it computes the result ranks. AfterStep does each frame's upkeep: it steps the
 * objects, kills the player on terrain contact, places the camera and draws the HUD. The two share
 * m_areaIndex, the area the camera is clamped to, and m_autoWindowPosition, through which the
 * coroutine asks AfterStep to recentre the camera.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Symedor.GameEngine.Geometry;
using Symedor.GameEngine.DxLib;
using Symedor.GameEngine.DxLib.Graphics;
using Symedor.GameEngine.SimpleAction;
using Symedor.GameEngine.Region;
using Symedor.GameEngine.Graphics;
using Symedor.GameEngine.Util;
using DxLibDLL;
using System.Diagnostics;
using BoonStriker.Common;
using BoonStriker.Top;

namespace BoonStriker.Main
{
	public class MainScene : SubScene
	{
        /// <summary>
        /// Moving terrain, filled through TerrainObjects. Finished entries are dropped every frame,
        /// and the rest both nudge the player and count as wall in TerrainCollisionRegion.
        /// </summary>
        readonly List<MainSceneObjectBase> m_terrainObjects = new List<MainSceneObjectBase>();
        /// <summary>
        /// Times the boss fight only. It starts once the boss gauge is ready, stops on a win or a
        /// loss, and is read for the time rank.
        /// </summary>
        readonly Stopwatch m_bossStopWatch = new Stopwatch();

        /// <summary>
        /// Set by the coroutine on each ordinary play frame and cleared by AfterStep after one
        /// recentre, so slides and shutter animations keep their own WindowX and WindowY.
        /// </summary>
        bool m_autoWindowPosition = false;
        /// <summary>
        /// Key into Stage.AreaMap for the area the player is held in; the camera is clamped to this
        /// area.
        /// </summary>
        int m_areaIndex = 0;
        PlayerLifeGauge m_playerLifeGauge;
        BossLifeGauge m_bossLifeGauge;
		
		public enum EResult
		{
			CLEARED,
			FAILED,
		}

		public int PlayerBulletCount { get; set; }
		public int HitPlayerBulletCount { get; set; }
		public ResultRank HitRateRank { get; private set; }
		public ResultRank LifeRank { get; private set; }
		public ResultRank TimeRank { get; private set; }
		public Stage Stage { get; private set; }
		public Player Player { get; private set; }
		public BossEnemyBase BossEnemy { get; private set; }
		public long BossElapsedMilliseconds { get { return m_bossStopWatch.ElapsedMilliseconds; } }
		public SteppableContainer<MainSceneObjectBase> SceneObjects { get; private set; }
		public ICollection<MainSceneObjectBase> TerrainObjects { get { return m_terrainObjects; } }

		public StageId StageId { get; set; }
		public EResult Result { get; private set; }
		public bool PlayerEnteredBossArea { get; private set; }
		public bool BossBattleReady { get; private set; }
		
		public MainScene( TopScene parent )
            :base(parent)
        {
			Player = new Player(this);
            SceneObjects = new SteppableContainer<MainSceneObjectBase>();
            m_playerLifeGauge = new PlayerLifeGauge(this);
            m_bossLifeGauge = new BossLifeGauge(this);
        }

        /// <summary>
        /// The order of the steps matters. Objects step first, so terrain checks and drawing use
        /// this frame's positions, and base.AfterStep runs last, after all drawables are queued.
        /// </summary>
        protected override void AfterStep()
        {
            SceneObjects.Step();            
            m_terrainObjects.RemoveAll(x => x.Finished);

            // All three conditions must hold, so the wall death check below also runs only while
            // at least one moving terrain object remains.
            if (Player.Life > 0 && Player.CollisionRegion != null && m_terrainObjects.Count > 0)
            {
                foreach (var o in m_terrainObjects)
                {
                    // This runs before the wall test, so the test sees the player where these
                    // calls left it.
                    Player.AvoidMovingObject(o);
                }

                if (Player.CollisionRegion.Collides(TerrainCollisionRegion))
                {
                    Player.Die();
                }
            }

            if (m_autoWindowPosition)
            {
                m_autoWindowPosition = false;

                int windowX, windowY;
                GetFramePosition(Stage.AreaMap[m_areaIndex], Player.X, Player.Y, out windowX, out windowY);
                WindowX = windowX;
                WindowY = windowY;
            }

            // Gauges live in world coordinates, so adding the window origin pins them to the
            // screen: 24 px from the left, 8 px from the top for the player gauge and 440 px for
            // the boss gauge.
            m_playerLifeGauge.X = WindowX + 24;
            m_playerLifeGauge.Y = WindowY + 8;
            m_bossLifeGauge.X = WindowX + 24;
            m_bossLifeGauge.Y = WindowY + 440;

            foreach (var o in SceneObjects)
            {
                o.Draw();
            }

            // A negative RetryCount shows an infinity sign instead of a number, so 3 shows ×3; the
            // heart sits 20 px to the left of it.
            string roundCountStr = string.Format("×{0}", TopScene.RetryCount >= 0 ? TopScene.RetryCount.ToString() : "∞");
            var lifeCount = new DxDrawableText(roundCountStr, Color.White);
            lifeCount.Font = TopScene.SmallEdgeFont;
            AddDrawable(lifeCount, 200 + WindowX, 8 + WindowY, ZOrder.TEXT);
            AddDrawable(Image.heart, 180 + WindowX, 10 + WindowY, ZOrder.TEXT);

            base.AfterStep();
        }

        /// <summary>
        /// Evenly spaced integer steps that exclude start and end exactly on end. Split(0, 10, 4)
        /// gives 2, 5, 7, 10, and Split(10, 0, 4) gives 8, 5, 3, 0.
        /// </summary>
        private IList<int> Split(int start, int end, int count)
        {
            var result = new int[count];
            for (int i = 0; i < count; ++i)
            {
                result[i] = start + (end - start) * (i + 1) / count;
            }
            return result;
        }

        /// <summary>
        /// Centres the window on the player, then clamps it to the area. The max against the area's
        /// minimum comes before the min against its maximum less the window size. With an area from
        /// 0 to 2000 and a window 640 wide, player X 100 gives 0 and player X 1900 gives 1360.
        /// </summary>
        private void GetFramePosition(IRegion areaRegion, int playerX, int playerY, out int frameX, out int frameY)
        {
            frameX = Math.Min(Math.Max(playerX - GlobalConstant.WINDOW_WIDTH / 2, areaRegion.MinX), areaRegion.MaxX - GlobalConstant.WINDOW_WIDTH);
            frameY = Math.Min(Math.Max(playerY - GlobalConstant.WINDOW_HEIGHT / 2, areaRegion.MinY), areaRegion.MaxY - GlobalConstant.WINDOW_HEIGHT);
        }

        /// <summary>
        /// The scene script, one frame per yield: setup, then the play loop until the boss's life
        /// is zero, the player dies or a debug kill is asked for, then a 200-frame pause and the
        /// ranks.
        /// </summary>
        protected override IEnumerator<object> GetEnumerator()
        {
            {
                // Paces fire while attack is held. A bullet is made on each frame the counter
                // reads zero, and every new press resets the counter.
                var counter = new LoopCounter(12);
                m_areaIndex = Stage.CellIndex.AREA_MIN;
                // Last frame's and this frame's area overlaps, swapped every frame rather than
                // reallocated.
                var prevAreaOverlaps = new Dictionary<int, bool>();
                var areaOverlaps = new Dictionary<int, bool>();
                IList<ITile<int>> map;

                // Picks the boss and the map; some maps serve two stages. An unknown StageId gets
                // no boss, which skips the play loop and goes straight to the cleared result.
                switch (StageId)
                {
                    case StageId.CHARGE_ENEMY:
                        BossEnemy = new ChargeEnemy(this);
                        map = Map.stage1;
                        break;
                    case StageId.SPLASH_ENEMY:
                        BossEnemy = new SplashEnemy(this);
                        map = Map.stage2;
                        break;
                    case StageId.SLASH_ENEMY:
                        BossEnemy = new SlashEnemy(this);
                        map = Map.stage3;
                        break;
                    case StageId.LASER_ENEMY:
                        BossEnemy = new LaserEnemy(this);
                        map = Map.stage4;
                        break;
                    case StageId.MIST_ENEMY:
                        BossEnemy = new MistEnemy(this);
                        map = Map.stage0;
                        break;
                    case StageId.CRAWL_ENEMY:
                        BossEnemy = new CrawlEnemyBearer(this);
                        map = Map.stage0;
                        break;
                    case StageId.WEIGHT_THROWING_ENEMY:
                        BossEnemy = new WeightThrowingEnemy(this);
                        map = Map.stage5;
                        break;
                    case StageId.TORNADO_ENEMY:
                        BossEnemy = new TornadoEnemy(this);
                        map = Map.stage2;
                        break;
                    default:
                        BossEnemy = null;
                        map = Map.stage1;
                        break;
                }
                Stage = new Stage(this, map);
				var backGroundImages = new List<IDrawable<DxDrawParameter>>();
				foreach (var image in Image.background)
				{
					backGroundImages.Add(image);
				}
				Stage.DrawableList = backGroundImages;
                
				Player.X = Stage.PlayerStartPoint.X;
				Player.Y = Stage.PlayerStartPoint.Y;
				SceneObjects.Add(Player);
                // Seeds this frame's overlaps so the starting area is never treated as newly
                // entered. If several areas overlap, the last one enumerated becomes current.
                foreach (var kvp in Stage.AreaMap)
                {
                    bool prevCol = Player.CollisionRegion.Collides(kvp.Value);
                    areaOverlaps[kvp.Key] = prevCol;
                    if (prevCol)
                    {
                        m_areaIndex = kvp.Key;
                    }
                }
                // Wraps the current area and sits in the terrain region; swapping its InnerRegion
                // on an area change updates the terrain without rebuilding it.
                var reverseAreaRegion = new ReverseRegion(Stage.AreaMap[m_areaIndex]);
                SceneObjects.Add(Stage);
                // The clip is the screen, in the coordinates of the point the stage is drawn at
                // (-WindowX, -WindowY), so it stays at (0, 0) while the camera moves.
                Stage.FrameRegion = new RectangleRegion(0, 0, GlobalConstant.WINDOW_WIDTH, GlobalConstant.WINDOW_HEIGHT);
                var terrainCollisionRegion = new CombinedRegion();
                TerrainCollisionRegion = terrainCollisionRegion;
                terrainCollisionRegion.Children.Add(Stage.CollisionRegion);
                terrainCollisionRegion.Children.Add(reverseAreaRegion);
                terrainCollisionRegion.Children.Add(new CombinedCollisionRegion(TerrainObjects));

                // Set only when the player dies, so a boss kill, a debug kill or a missing boss
                // all end as CLEARED.
                bool failed = false;
                if (BossEnemy != null)
                {
                    BossEnemy.X = Stage.BossStartPoint.X;
                    BossEnemy.Y = Stage.BossStartPoint.Y;
                    SceneObjects.Add(BossEnemy);
                    SceneObjects.Add(m_playerLifeGauge);
                    SceneObjects.Add(m_bossLifeGauge);

                    var sceneObjectJudge = new SceneObjectJudge();

                    Sound.battle1.Play();
                    // The shutter the player walked into. It selects the shutter branch of the
                    // transition and is cleared once that shutter closes.
                    VerticalShutter openShutter = null;
                    while (BossEnemy.Life > 0)
                    {
                        // On death the music and the timer stop at once, and 200 more frames play
                        // out before the loop is left.
                        if (Player.Life == 0)
                        {
                            Sound.battle1.Stop();
                            m_bossStopWatch.Stop();
                            Result = EResult.FAILED;
                            for (int i = 0; i < 200; ++i)
                            {
                                yield return null;
                            }
                            failed = true;
                            break;
                        }
                        if (Input.escape.Pressed)
                        {
                            Player.Die();
                        }
                        bool killRequested = false;
                        switch (TopScene.Mode)
                        {
                            default:
                                break;
                            case TopScene.EMode.DEBUG:
                            case TopScene.EMode.DEBUG2:
                                {
                                    if (Input.cheatBarrier.TurnedOn)
                                    {
                                        Player.Barriered = !Player.Barriered;
                                    }
                                    if (Input.cheatKill.Pressed)
                                    {
                                        killRequested = true;
                                    }
                                }
                                break;
                        }
                        // A debug kill leaves the loop with failed still false, so the stage
                        // scores as CLEARED while the boss is alive.
                        if (killRequested)
                        {
                            break;
                        }

                        {
                            // Swap, then refill areaOverlaps, so prevAreaOverlaps holds last
                            // frame's overlaps.
                            var tmpAreaOverlaps = prevAreaOverlaps;
                            prevAreaOverlaps = areaOverlaps;
                            areaOverlaps = tmpAreaOverlaps;
                            foreach (var kvp in Stage.AreaMap)
                            {
                                areaOverlaps[kvp.Key] = Player.CollisionRegion.Collides(kvp.Value);
                            }
                            foreach (var item in prevAreaOverlaps)
                            {
                                // An area counts as entered when the player overlaps it now and
                                // did not last frame. Once inside the boss arena, no further area
                                // change happens.
                                if (m_areaIndex != Stage.CellIndex.BOSS_AREA && areaOverlaps[item.Key] && !item.Value)
                                {
                                    // Only the first newly entered area in enumeration order is
                                    // taken, and the jump skips input and hit judging for this
                                    // frame.
                                    m_areaIndex = item.Key;
                                    reverseAreaRegion.InnerRegion = Stage.AreaMap[m_areaIndex];
                                    goto enterCheckDone;
                                }
                            }
                            // Shutters are checked only when no area was entered this frame; the
                            // first one that reports the player entering is taken.
                            foreach (VerticalShutter item in Stage.VerticalShutters)
                            {
                                if (item.PlayerEntering)
                                {
                                    openShutter = item;
                                    goto enterCheckDone;
                                }
                            }
                        }

                        {
                            // Four pixels per frame on each axis. Opposite keys cancel, and a
                            // diagonal moves 4 on both axes.
                            int moveX = 0, moveY = 0;
                            if (Input.left.Pressed) { moveX -= 4; }
                            if (Input.right.Pressed) { moveX += 4; }
                            if (Input.up.Pressed) { moveY -= 4; }
                            if (Input.down.Pressed) { moveY += 4; }
                            if (Input.attack.TurnedOn)
                            {
                                counter.Reset();
                            }
                            if (Input.attack.Pressed)
                            {
                                if (counter.Value == 0)
                                {
                                    new PlayerBullet(this);
                                }
                                counter.Step();
                            }

                            Player.DX = moveX;
                            Player.DY = moveY;
                            sceneObjectJudge.Judge<TargetTypes, MainSceneObjectBase>(SceneObjects);
                        }
                        m_autoWindowPosition = true;

                        yield return null;
                        continue;
                    
                    enterCheckDone:
                        Player.DX = 0;
                        // Velocities are zeroed because the transition sets positions directly,
                        // frame by frame.
                        Player.DY = 0;

                        {
                            int playerX, playerY;
                            int windowX, windowY;
                            if (openShutter != null)
                            {
                                var openEnumerator = openShutter.GetOpenEnumerator();
                                while (openEnumerator.MoveNext())
                                {
                                    yield return null;
                                }
                                // Puts the left edge of the player's collision region on the
                                // shutter's right edge. With the shutter ending at 500, X at 480
                                // and the region starting at 470, the target X is 510.
                                playerX = (openShutter.BodyRegion.MaxX) + Player.X - Player.CollisionRegion.MinX;
                                playerY = Player.Y;
                                // The camera stays put unless an area holds the target point.
                                // m_areaIndex is not changed here; the next loop pass sees the new
                                // area as entered.
                                windowX = WindowX;
                                windowY = WindowY;
                                foreach (var kvp in Stage.AreaMap)
                                {
                                    if (kvp.Value.Includes(playerX, playerY))
                                    {
                                        GetFramePosition(Stage.AreaMap[kvp.Key], playerX, playerY, out windowX, out windowY);
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                // Probes one body size right, up, left and down, in that order;
                                // the first probe that leaves the current area sets the target one
                                // body size the other way. For example, a player 16 wide overlaps
                                // a new area's left edge by 4 px, and the right and up probes stay
                                // inside. Then the left probe leaves the area, so the target is 16
                                // px to the right. If no probe leaves the area, the player stays
                                // where it is.
                                playerX = Player.X;
                                playerY = Player.Y;
                                int width = Player.CollisionRegion.MaxX - Player.CollisionRegion.MinX;
                                int height = Player.CollisionRegion.MaxY - Player.CollisionRegion.MinY;
                                foreach (var offset in new int[][] {
                                    new int[] { width, 0 },
                                    new int[] { 0, -height },
                                    new int[] { -width, 0 },
                                    new int[] { 0, height },
                                })
                                {
                                    Player.X += offset[0];
                                    Player.Y += offset[1];
                                    bool leftArea = !Player.CollisionRegion.Collides(Stage.AreaMap[m_areaIndex]);
                                    Player.X -= offset[0];
                                    Player.Y -= offset[1];
                                    if (leftArea)
                                    {
                                        playerX = Player.X - offset[0];
                                        playerY = Player.Y - offset[1];
                                        break;
                                    }
                                }
                                GetFramePosition(Stage.AreaMap[m_areaIndex], playerX, playerY, out windowX, out windowY);
                            }

                            // Player and camera slide together over 32 frames and reach both
                            // targets exactly on the last one.
                            var playerXs = Split(Player.X, playerX, 32);
                            var playerYs = Split(Player.Y, playerY, 32);
                            var windowXs = Split(WindowX, windowX, 32);
                            var windowYs = Split(WindowY, windowY, 32);
                            for (int i = 0; i < 32; ++i)
                            {
                                Player.X = playerXs[i];
                                Player.Y = playerYs[i];
                                WindowX = windowXs[i];
                                WindowY = windowYs[i];
                                yield return null;
                            }
                            // After the slide the shutter closes behind the player, and
                            // openShutter is cleared so a later shutter can be taken.
                            if (openShutter != null)
                            {
                                var closeEnumerator = openShutter.GetCloseEnumerator();
                                while (closeEnumerator.MoveNext())
                                {
                                    yield return null;
                                }
                                openShutter = null;
                            }
                        }

                        // Entering the boss area holds the loop until the boss gauge reports
                        // ready, and only then does the fight timer start.
                        if (m_areaIndex == Stage.CellIndex.BOSS_AREA)
                        {
                            PlayerEnteredBossArea = true;
                            while (!m_bossLifeGauge.Ready)
                            {
                                yield return null;
                            }
                            BossBattleReady = true;
                            m_bossStopWatch.Start();
                        }
                    }
                }

                // Reached after the boss's life hits zero, after a debug kill, or when there is no
                // boss. The player is halted before a 200-frame pause.
                if (!failed)
                {
                    Sound.battle1.Stop();
                    m_bossStopWatch.Stop();
                    Player.DX = 0;
                    Player.DY = 0;

                    Result = EResult.CLEARED;
                    for ( var i = 0 ; i < 200 ; i++ )
                    {
                        yield return null;
                    }
                }

                TopScene.RequireScreenshot();

                // With no shots fired the rank is D, which also keeps the division below from
                // dividing by zero.
                if (PlayerBulletCount == 0)
                {
                    HitRateRank = ResultRank.D;
                }
                else
                {
                    // Integer percent with strict thresholds. 13 hits from 20 shots gives 65,
                    // which is not above 65, so the rank is B; 91 or more gives S.
                    int hitRate = HitPlayerBulletCount * 100 / PlayerBulletCount;
                    if (hitRate > 90) HitRateRank = ResultRank.S;
                    else if (hitRate > 65) HitRateRank = ResultRank.A;
                    else if (hitRate > 40) HitRateRank = ResultRank.B;
                    else if (hitRate > 15) HitRateRank = ResultRank.C;
                    else HitRateRank = ResultRank.D;
                }

                // Integer percent, with S only at full life: 9 of 10 gives 90 and A, and 5 of 10
                // gives 50 and C.
                var lifeRate = Player.Life * 100 / Player.MaxLife;
                if (lifeRate == 100) LifeRank = ResultRank.S;
                else if (lifeRate > 80) LifeRank = ResultRank.A;
                else if (lifeRate > 50) LifeRank = ResultRank.B;
                else if (lifeRate > 20) LifeRank = ResultRank.C;
                else LifeRank = ResultRank.D;

                // A failure is always D. Otherwise the time since the boss gauge became ready sets
                // the rank, so 45000 ms gives A; with no boss the timer never ran, so 0 ms gives
                // S.
                if (Result == EResult.FAILED)
                    TimeRank = ResultRank.D;
                else if (BossElapsedMilliseconds < 30000) TimeRank = ResultRank.S;
                else if (BossElapsedMilliseconds < 60000) TimeRank = ResultRank.A;
                else if (BossElapsedMilliseconds < 90000) TimeRank = ResultRank.B;
                else if (BossElapsedMilliseconds < 120000) TimeRank = ResultRank.C;
                else TimeRank = ResultRank.D;
            }
        }


    }
}
