/*
 * Drives real game scenes: the start screen, stage select and individual stages. StartStage builds
 * a MainScene for a chosen stage without going through the menus. EnterArena moves the player to
 * the boss arena and waits until the fight is ready, and most combat tests start from that state.
 * Input goes through the Game helpers or direct DX calls, so mouse and key state set by one step
 * carries over until it is reset.
 */
using System.Linq;
using BoonStriker.Common;
using BoonStriker.Main;
using BoonStriker.StageSelect;
using BoonStriker.Start;
using BoonStriker.Top;
using DxLibDLL;
using Symedor.GameEngine.SimpleAction;
using Xunit;

namespace BoonStriker.Tests
{
    public class GameTests
    {
        /// <summary>
        /// Keyboard codes passed to DX.SetHitKeyState through Game.Press.
        /// </summary>
        private const int LEFT_CONTROL = 29, B = 48;

        internal static MainScene StartStage(TopScene top, StageId stageId)
        {
            // One Step runs the scene's first frame before the caller reads or moves its objects.
            var scene = new MainScene(top) { StageId = stageId };
            scene.Step();
            return scene;
        }

        /// <summary>
        /// Puts the player on the arena's edge and steps until the boss fight starts.
        /// </summary>
        internal static void EnterArena(MainScene scene)
        {
            scene.Player.X = 1230;
            scene.Player.Y = 240;
            // The 200-frame cap makes a trigger that never fires fail the assertion instead of
            // looping forever.
            for (int i = 0; i < 200 && !scene.BossBattleReady; i++) scene.Step();
            Assert.True(scene.BossBattleReady);
        }

        [Fact]
        public void ChoosingDifficultySetsGameConfigAndEndsStartScreen()
        {
            var top = Game.Start();
            var start = new StartScene(top);
            // The first click at (300,100) opens the difficulty menu, and the second picks an item
            // by its height.
            Game.Click(start, 300, 100);
            // ふつう の項目の上にカーソルを置いてクリック
            Game.Click(start, 300, 350);
            Assert.Same(GameConfig.NORMAL, top.GameConfig);
            // After the choice, the screen takes 121 more frames to report Finished.
            Game.Step(start, 121);
            Assert.True(start.Finished);
        }

        [Fact]
        public void LeftCtrlTogglesCursorClip()
        {
            var top = Game.Start();
            // Press holds the key for one frame and releases it for the next, so each call flips
            // ClipCursor exactly once.
            Assert.True(top.ClipCursor);
            Game.Press(top, LEFT_CONTROL);
            Assert.False(top.ClipCursor);
            Game.Press(top, LEFT_CONTROL);
            Assert.True(top.ClipCursor);
        }

        [Fact]
        public void ChoosingStageSetsStageIdAndClearedStageIsRefused()
        {
            var top = Game.Start();
            // Marking the stage cleared makes a click on it still set StageId but play ng and
            // never finish. The uncleared stage plays ok and finishes.
            top.StageClearStateMap[StageId.CHARGE_ENEMY] = true;
            var select = new StageSelectScene(top);
            // 左上は CHARGE_ENEMY (セル 6, 2)、右上は LASER_ENEMY (セル 30, 2)
            Game.Click(select, 100, 40);
            Assert.Equal(StageId.CHARGE_ENEMY, select.StageId);
            Assert.True(top.Sound.ng.Playing);
            Game.Step(select, 121);
            Assert.False(select.Finished);

            Game.Click(select, 490, 40);
            Assert.Equal(StageId.LASER_ENEMY, select.StageId);
            Assert.True(top.Sound.ok.Playing);
            Game.Step(select, 121);
            Assert.True(select.Finished);
        }

        [Fact]
        public void HoldingAttackFiresTowardMouseEveryTwelveFramesAndCountsHits()
        {
            var scene = StartStage(Game.Start(), StageId.CHARGE_ENEMY);
            EnterArena(scene);
            var boss = scene.BossEnemy;
            // 自機をボスの左に置き、カーソルでボスを狙う
            scene.Player.X = boss.X - 80;
            scene.Player.Y = boss.Y;
            scene.Step();
            // The mouse is given in window coordinates, so the boss's stage position is reduced by
            // WindowPosition.
            DX.SetMousePoint(boss.X - scene.WindowPosition.X, boss.Y - scene.WindowPosition.Y);
            DX.SetMouseInput(1);
            // Frame count for the shots: the shot appears on this frame (1) and moves right with
            // an unchanged y on frame 2. Frames 3..12 add no shot, and frame 13 fires the second,
            // so shots come 12 frames apart.
            scene.Step();
            var shot = scene.SceneObjects.OfType<PlayerBullet>().Single();
            int x = shot.X, y = shot.Y;
            scene.Step();
            Assert.True(shot.X > x);
            Assert.Equal(y, shot.Y);
            Game.Step(scene, 10);
            Assert.Equal(1, scene.PlayerBulletCount);
            scene.Step();
            // The button is released so the last shots can fly on for 20 frames and be counted as
            // hits.
            DX.SetMouseInput(0);
            Assert.Equal(2, scene.PlayerBulletCount);
            Game.Step(scene, 20);
            Assert.True(scene.HitPlayerBulletCount > 0);
            Assert.True(boss.Life < boss.MaxLife);
        }

        [Fact]
        public void JudgeHitsTheOverlappingTargetNotTheAttackerItself()
        {
            var scene = StartStage(Game.Start(), StageId.CHARGE_ENEMY);
            var missile = new HomingMissile(scene, scene.Player.X, scene.Player.Y, 256, 0);
            // 攻撃と被弾が同じ対象の物体
            missile.DamageRegion.TargetType = TargetTypes.Player;
            new SceneObjectJudge().Judge<TargetTypes, MainSceneObjectBase>(new MainSceneObjectBase[] { missile, scene.Player });
            Assert.True(scene.Player.Life < scene.Player.MaxLife);
        }

        [Theory]
        [InlineData(TopScene.EMode.DEBUG, true)]
        [InlineData(TopScene.EMode.NORMAL, false)]
        public void BKeyTogglesBarrierOnlyInDebugModes(TopScene.EMode mode, bool toggles)
        {
            var scene = StartStage(Game.Start(mode), StageId.CHARGE_ENEMY);
            // In DEBUG the first press raises the barrier and the second drops it. In NORMAL it is
            // never raised.
            Game.Press(scene, B);
            Assert.Equal(toggles, scene.Player.Barriered);
            Game.Press(scene, B);
            Assert.False(scene.Player.Barriered);
        }

        [Fact]
        public void LaserReflectsOffWallsAndEndsWhenLifeRunsOut()
        {
            var scene = StartStage(Game.Start(), StageId.LASER_ENEMY);
            // 壁ブロックはセル (20, 8) から 2x2、x = 320
            var bouncing = new Laser(scene, 300, 136, 10 << 8, 0, 2);
            var ending = new Laser(scene, 300, 152, 10 << 8, 0, 1);
            Game.Step(scene, 4);
            Assert.Equal(1, bouncing.Life);
            Assert.True(bouncing.X < 320);
            int x = bouncing.X;
            scene.Step();
            Assert.True(bouncing.X < x);
            Assert.True(scene.Sound.reflect.Playing);
            Assert.True(ending.Finished);
            Assert.DoesNotContain(ending, scene.SceneObjects);
        }

        [Fact]
        public void TornadoEnemyCatchesShotsAndThrowsThemBack()
        {
            var scene = StartStage(Game.Start(), StageId.TORNADO_ENEMY);
            EnterArena(scene);
            var boss = (TornadoEnemy)scene.BossEnemy;
            var shot = new PlayerBullet(scene);
            // The extra Step lets the new bullet take part in the scene before it is placed on the
            // boss. On the next frame the boss erases it and holds exactly one unreleased
            // TornadoBullet. The bullet is thrown within 130 frames.
            scene.Step();
            shot.X = boss.X;
            shot.Y = boss.Y;
            scene.Step();
            Assert.True(shot.Erased);
            var caught = scene.SceneObjects.OfType<TornadoBullet>().Single();
            Assert.False(caught.Released);
            for (int i = 0; i < 130 && !caught.Released; i++) scene.Step();
            Assert.True(caught.Released);
            Assert.True(scene.Sound.flap.Playing);
        }

        [Fact]
        public void CrawlEnemyBearerLosesOneLifePerChildKilled()
        {
            var scene = StartStage(Game.Start(), StageId.CRAWL_ENEMY);
            EnterArena(scene);
            // One frame after the fight starts, exactly one crawler child exists. A shot placed on
            // it kills it within 2 frames, and the boss loses exactly 1 life.
            scene.Step();
            var child = scene.SceneObjects.OfType<CrawlEnemy>().Single();
            var shot = new PlayerBullet(scene);
            scene.Step();
            shot.X = child.X;
            shot.Y = child.Y;
            Game.Step(scene, 2);
            Assert.Equal(0, child.Life);
            Assert.Equal(scene.BossEnemy.MaxLife - 1, scene.BossEnemy.Life);
        }
    }
}
