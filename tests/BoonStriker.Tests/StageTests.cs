/*
 * Runs whole flows through TopScene the way the game does: difficulty, stage choice, ending a
 * stage, the result screen, retries, game over and the clear screen. It also covers per-boss
 * attacks, damage rules and the shutter. Game.Current reaches the scene the top flow holds at the
 * moment, and EndStage ends a stage by holding Esc or K while the top scene steps. Difficulty y
 * values of 300, 350 and 420 and the stage face positions decide which config and stage each flow
 * uses.
 */
using System.Linq;
using System.Reflection;
using BoonStriker.Clear;
using BoonStriker.Common;
using BoonStriker.GameOver;
using BoonStriker.Main;
using BoonStriker.StageResult;
using BoonStriker.Start;
using BoonStriker.Top;
using Symedor.GameEngine.Region;
using Symedor.GameEngine.SimpleAction;
using Symedor.GameEngine.Util;
using Xunit;

namespace BoonStriker.Tests
{
    public class StageTests
    {
        private const int ESCAPE = 1, K = 37;

        /// <summary>
        /// Holds Esc (fails) or K (clears, in the debug modes) through the running stage's 200
        /// closing frames.
        /// </summary>
        private static MainScene EndStage(TopScene top, int keyCode)
        {
            // The MainScene is captured before stepping so Finished and the ranks are read from
            // the stage that ended. The key is held for 203 frames and then released.
            var main = Game.Current<MainScene>(top);
            Game.Key(keyCode, true);
            Game.Step(top, 203);
            Game.Key(keyCode, false);
            Assert.True(main.Finished);
            return main;
        }

        [Fact]
        public void ClearedStageShowsRanksAndCarriesLifeOver()
        {
            // y 350 picks NORMAL and (100,40) is CHARGE_ENEMY, which starts at 32 life. Ranks: 9
            // of 10 shots is 90%, which gives A, not S. Life 16 of 32 is 50%, which gives C.
            // Clearing at once with K gives time rank S.
            var top = Game.Start(TopScene.EMode.DEBUG);
            Game.ChooseDifficulty(top, 350);
            Game.ChooseStage(top, 100, 40);
            var main = Game.Current<MainScene>(top);
            Assert.Equal(32, main.Player.Life);
            main.Player.Life = 16;
            main.PlayerBulletCount = 10;
            main.HitPlayerBulletCount = 9;
            EndStage(top, K);
            Assert.Equal(MainScene.EResult.CLEARED, main.Result);
            // 90% は S に届かず、ライフ 50% は B に届かない
            Assert.Equal(ResultRank.A, main.HitRateRank);
            Assert.Equal(ResultRank.C, main.LifeRank);
            Assert.Equal(ResultRank.S, main.TimeRank);
            Assert.True(top.StageClearStateMap[StageId.CHARGE_ENEMY]);

            // The result screen waits for a click. After it, (100,380) chooses SPLASH_ENEMY, which
            // starts with the carried 16 life plus NORMAL's RecoverLife, and no retry is spent.
            Assert.False(Game.Current<StageResultScene>(top).Finished);
            Game.Click(top, 300, 300);
            Game.ChooseStage(top, 100, 380);
            Assert.Equal(StageId.SPLASH_ENEMY, Game.Current<MainScene>(top).StageId);
            Assert.Equal(16 + GameConfig.NORMAL.RecoverLife, Game.Current<MainScene>(top).Player.Life);
            Assert.Equal(GameConfig.NORMAL.MaxRetryCount, top.RetryCount);
        }

        [Fact]
        public void FailedStageSpendsRetryAndNextStageStartsAtFullLife()
        {
            var top = Game.Start();
            Game.ChooseDifficulty(top, 350);
            Game.ChooseStage(top, 100, 40);
            // A failed stage ranks time D, ends with RetryCount 2 and DeadCount 1, and does not
            // mark the stage cleared. The next stage starts at the full 32, not the 5 left here.
            Game.Current<MainScene>(top).Player.Life = 5;
            var main = EndStage(top, ESCAPE);
            Assert.Equal(MainScene.EResult.FAILED, main.Result);
            Assert.Equal(ResultRank.D, main.TimeRank);
            Assert.Equal(2, top.RetryCount);
            Assert.Equal(1, top.DeadCount);
            Assert.False(top.StageClearStateMap[StageId.CHARGE_ENEMY]);

            Game.Click(top, 300, 300);
            Game.ChooseStage(top, 100, 40);
            Assert.Equal(32, Game.Current<MainScene>(top).Player.Life);
        }

        [Fact]
        public void HardHasNoRetriesSoOneFailureIsGameOverThenStart()
        {
            var top = Game.Start();
            // y 420 picks HARD. A single failure takes RetryCount to -1, and two frames after the
            // result click the flow holds a GameOverScene. Clicking through it and waiting 121
            // frames returns to a fresh StartScene.
            Game.ChooseDifficulty(top, 420);
            Assert.Same(GameConfig.HARD, top.GameConfig);
            Game.ChooseStage(top, 100, 40);
            EndStage(top, ESCAPE);
            Game.Click(top, 300, 300);
            Assert.Equal(-1, top.RetryCount);
            Game.Step(top, 2);
            var gameOver = Game.Current<GameOverScene>(top);
            Assert.NotNull(gameOver);
            Game.Click(top, 300, 300);
            Game.Step(top, 121);
            Assert.True(gameOver.Finished);
            Assert.False(Game.Current<StartScene>(top).Finished);
        }

        [Fact]
        public void ClearingLastStageShowsClearScreenWithFinalRanks()
        {
            // In DEBUG2, clearing the first chosen stage already leads to the clear screen.
            var top = Game.Start(TopScene.EMode.DEBUG2);
            Game.ChooseDifficulty(top, 300);
            Game.ChooseStage(top, 100, 40);
            EndStage(top, K);
            Game.Click(top, 300, 300);
            Game.Step(top, 2);
            var clear = Game.Current<ClearScene>(top);
            Assert.NotNull(clear);
            Game.Click(top, 300, 300);
            Game.Step(top, 200);
            // Steppables is a non-public property declared on SceneBase, so it is read through
            // reflection.
            var steppables = (SteppableContainer<ISteppable>)typeof(SceneBase).GetProperty("Steppables", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(clear);
            var lines = steppables.OfType<MovingText>().Select(t => t.Text).ToList();
            // There are four MovingText lines. With no shots fired the hit-rate line shows 0% and
            // D, with no deaths the death-count line shows S, and the last line also ends in S.
            Assert.Equal(4, lines.Count);
            Assert.Equal("命中率: 0% -- D", lines[1]);
            Assert.Equal("死亡回数: 0 -- S", lines[2]);
            Assert.EndsWith("-- S", lines[3]);
            Game.Click(top, 300, 300);
            Game.Step(top, 2);
            Assert.True(clear.Finished);
            Assert.False(Game.Current<StartScene>(top).Finished);
        }

        [Theory]
        [InlineData(StageId.SPLASH_ENEMY, typeof(HomingMissile))]
        [InlineData(StageId.SLASH_ENEMY, typeof(SlashBullet))]
        [InlineData(StageId.LASER_ENEMY, typeof(Laser))]
        [InlineData(StageId.MIST_ENEMY, typeof(Mist))]
        [InlineData(StageId.CRAWL_ENEMY, typeof(CrawlEnemy))]
        [InlineData(StageId.WEIGHT_THROWING_ENEMY, typeof(Weight))]
        public void BossAttacksAppearInTheScene(StageId stageId, System.Type attackType)
        {
            var scene = GameTests.StartStage(Game.Start(), stageId);
            GameTests.EnterArena(scene);
            // Waits up to 420 frames and stops early once any object of the attack type is
            // present.
            for (int i = 0; i < 420 && !scene.SceneObjects.Any(attackType.IsInstanceOfType); i++) scene.Step();
            Assert.Contains(scene.SceneObjects, attackType.IsInstanceOfType);
        }

        [Fact]
        public void ChargeEnemyChargesAcrossTheArena()
        {
            var scene = GameTests.StartStage(Game.Start(), StageId.CHARGE_ENEMY);
            GameTests.EnterArena(scene);
            int x = scene.BossEnemy.X;
            // After 120 frames of the fight, the boss has moved along x and the slide sound is
            // playing.
            Game.Step(scene, 120);
            Assert.NotEqual(x, scene.BossEnemy.X);
            Assert.True(scene.Sound.slide.Playing);
        }

        [Fact]
        public void DamageRespectsInvincibilityWindowInvincibleAttackAndHealing()
        {
            var scene = GameTests.StartStage(Game.Start(), StageId.CHARGE_ENEMY);
            var player = scene.Player;
            // A SlashBullet hit takes 32 to 30, and an immediate second hit is ignored. After one
            // Step the Weight's damage region is invincible, so it keeps its 1 life.
            var enemyShot = new SlashBullet(scene, 0, 0);
            player.Damaged(enemyShot);
            Assert.Equal(30, player.Life);
            // 無敵時間中はダメージを受けない
            player.Damaged(enemyShot);
            Assert.Equal(30, player.Life);
            var weight = new Weight(scene, 0, 0, 0, 0);
            weight.Step();
            Assert.True(weight.DamageRegion.Invincible);
            weight.Damaged(enemyShot);
            Assert.Equal(1, weight.Life);
            var laser = new Laser(scene, 0, 0, 0, 0, 1);
            laser.Step();
            laser.AttackRegion.Invincible = true;
            // After 4 player frames, a laser whose attack is marked invincible takes the player to
            // 0. The same laser with Power -100 heals, and the result stops at 32.
            Game.Step(player, 4);
            player.Damaged(laser);
            Assert.Equal(0, player.Life);
            laser.AttackRegion.Power = -100;
            player.Damaged(laser);
            Assert.Equal(32, player.Life);
        }

        [Fact]
        public void PressingAgainstShutterOpensItAndSlidesPlayerThrough()
        {
            var scene = GameTests.StartStage(Game.Start(), StageId.CHARGE_ENEMY);
            var shutter = scene.Stage.VerticalShutters.Single();
            Assert.Equal(1120, shutter.X);
            // The player starts 20 pixels left of the shutter at 1120. Key 32 is held for 8
            // frames, and 64 frames later the player is past the shutter's right edge but not yet
            // in the boss area. Moved to x 1210, the player counts as entered within 40 frames and
            // collides with the BOSS_AREA region.
            scene.Player.X = 1100;
            Game.Key(32, true);
            Game.Step(scene, 8);
            Game.Key(32, false);
            Game.Step(scene, 64);
            Assert.True(scene.Player.X > shutter.BodyRegion.MaxX);
            Assert.False(scene.PlayerEnteredBossArea);
            Game.Step(scene, 32);
            scene.Player.X = 1210;
            Game.Step(scene, 40);
            Assert.True(scene.PlayerEnteredBossArea);
            Assert.True(scene.Player.CollisionRegion.Collides(scene.Stage.AreaMap[Stage.CellIndex.BOSS_AREA]));
        }
    }
}
