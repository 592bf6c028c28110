/*
 * Plays runs as a player starts them from the menu. RunSteps holds shared helpers, also used by
 * ItemTests, that start normal or daily runs, click through the taunt, kill every enemy and step
 * on to a boss fight. Setup callbacks run on the open menu between Host.Start and StartGameNormal,
 * so saved values set there apply to the run. RunTests checks the taunt, daily layouts, scoring,
 * waves, level and difficulty steps, pausing, exiting with score and gold, fire damage and bought
 * props; tests that must outlast long waits pass StrongHero.
 */
using System;
using System.Linq;
using Pixelnest.BulletML;
using UnityEngine;
using Xunit;

/// <summary>A run started from the menu as a player does it.</summary>
static class RunSteps
{
    /// <summary>
    /// Read from GameController.Instance on every access, so it follows the controller of the
    /// current run.
    /// </summary>
    public static GameController Game { get { return GameController.Instance; } }

    /// <summary>A fresh save (one of each prop bought), `setup` on the open menu, then the run's first frame.</summary>
    public static void StartNormal(Action setup = null)
    {
        // A fresh save, then 2 s for the menu to settle before setup runs.
        Host.Start();
        Host.Wait(2);
        setup?.Invoke();
        Host.Send("MenuScreenController", "StartGameNormal");
        // 0.1 s lets the run's first frame happen before the caller asserts.
        Host.Wait(0.1f);
    }

    /// <summary>
    /// menuWait sets how long the menu runs before the daily start, which changes the random state
    /// the run begins from.
    /// </summary>
    public static void StartDaily(float menuWait)
    {
        Host.Start();
        Host.Wait(menuWait);
        StartDailyFromMenu();
    }

    /// <summary>
    /// The daily start asks for a name, and "Bob" is created to get past the dialog.
    /// </summary>
    public static void StartDailyFromMenu()
    {
        Host.Send("MenuScreenController", "StartGameDaily");
        Host.Set("nameInput", "Bob");
        Host.Send("MenuScreenController", "OnCreateManualUserBtnClicked");
        Host.Wait(0.1f);
    }

    /// <summary>The boss comes in while the rooms move, then its three texts are clicked away.</summary>
    public static void ClickThroughTaunt()
    {
        // 5 s for the rooms to move and the boss to arrive, three clicks for its three texts, then
        // 1.5 s for the first wave.
        Host.Wait(5);
        for (int i = 0; i < 3; i++) Host.Send("TauntScene(Clone)", "OnContinueClicked");
        Host.Wait(1.5f);
    }

    public static void KillAll()
    {
        // Each enemy takes 1000 damage; the loop walks a ToArray copy, so it does not depend on
        // AliveEnemies staying unchanged while enemies are hit.
        foreach (EnemyController e in Game.AliveEnemies.ToArray()) e.Hit(1000f, EffectType.Normal);
    }

    public static void ToBossFight()
    {
        // Up to 60 rounds of killing and waiting 1.5 s, at most 90 s, until a boss fight holds a
        // live enemy; after 60 rounds it returns without failing.
        for (int i = 0; i < 60 && !(Game.isBossFight && Game.AliveEnemies.Count > 0); i++) { KillAll(); Host.Wait(1.5f); }
    }

    /// <summary>Enough health to outlast any wait of a test.</summary>
    public static void StrongHero() { StaticData.lifeBoold = 100000; }
}

public class RunTests
{
    static GameController Game { get { return RunSteps.Game; } }

    [Fact]
    public void NormalRunIntroducesTheBossThenSpawnsTheFirstWave()
    {
        RunSteps.StartNormal();
        // 5 s reaches the taunt of level 1's boss.
        Host.Wait(5);
        Assert.Equal(GamePhase.TauntScene, Game.CurrentGamePhase);
        Assert.Equal("Robin", Scene.Text("bossName"));
        Assert.Equal("So you made it this far.", Scene.Text("speechBubbleText"));
        Host.Send("TauntScene(Clone)", "OnContinueClicked");
        Host.Send("TauntScene(Clone)", "OnContinueClicked");
        Assert.Equal("Fight!", Scene.Text("buttonText"));
        // The third text carries "Fight!", and clicking it ends the taunt.
        Host.Send("TauntScene(Clone)", "OnContinueClicked");
        Host.Wait(1);
        Assert.Null(Scene.Get("TauntScene(Clone)"));
        Assert.Equal(GamePhase.Playing, Game.CurrentGamePhase);
        // The first wave brings three enemies, and the hero starts shooting.
        Assert.Equal(3, Game.AliveEnemies.Count);
        Assert.Equal(GameShooting.Start, HeroShoot.shoot);
    }

    /// <summary>
    /// Each level's wave file numbers are joined with commas and the levels with semicolons, so two
    /// levels with waves 3, 7 and 2 give "3,7;2".
    /// </summary>
    static string Layout() { return string.Join(";", LevelGenerator.Instance.levels.Select(l => string.Join(",", l.waves.Select(w => w.fileNumber)))); }

    [Fact]
    public void DailyRunPlaysTheSameLevelsWhateverTheRandomState()
    {
        RunSteps.StartDaily(2);
        string first = Layout();
        // A second daily run after a 7 s menu wait instead of 2 s must give the same layout
        // string.
        RunSteps.StartDaily(7);
        Assert.Equal(GameMode.DailyRun, ApplicationModel.CurrentGameMode);
        Assert.Equal(first, Layout());
    }

    [Theory]
    [InlineData(2, "00000195")]
    [InlineData(0, "00000150")]
    public void AShotKillScoresWithComboTimesTheScoreProp(int scoreProps, string shown)
    {
        // scoreCount is the number of score props bought.
        RunSteps.StartNormal(() => PlayerPrefs.SetInt("scoreCount", scoreProps));
        RunSteps.ClickThroughTaunt();
        // The hero's shots kill the middle minion.
        Assert.Equal(1, Game.TotalEnemiesKilled);
        // The shot kill shows 150 with no props and 195 with two, padded to eight digits.
        Assert.Equal(shown, Scene.Text("highScoreTxt"));
        Assert.Equal("1X", Scene.Text("comboTxt"));
    }

    [Fact]
    public void KillsOfASubwaveBringTheNextAndTheLastKillEndsTheRoom()
    {
        RunSteps.StartNormal(RunSteps.StrongHero);
        RunSteps.ClickThroughTaunt();
        // Killing the first subwave empties the field before the next one arrives.
        RunSteps.KillAll();
        Host.Wait(0.5f);
        Assert.Empty(Game.AliveEnemies);
        Host.Wait(0.6f);
        // Within 1.1 s of the kill the next subwave brings two enemies, still in room 1.
        Assert.Equal(2, Game.AliveEnemies.Count);
        Assert.Equal(1, Game.currentRoomNumber);
        RunSteps.KillAll();
        Host.Wait(1.1f);
        Assert.Equal(2, Game.currentRoomNumber);
        // The last kill of room 1 moves the run to room 2 and resets EnemiesKilled to 0.
        Assert.Equal(0, Game.EnemiesKilled);
        Host.Wait(4.5f);
        Assert.Equal(GamePhase.Playing, Game.CurrentGamePhase);
        // 4.5 s later room 2 is being played with enemies on the field.
        Assert.NotEmpty(Game.AliveEnemies);
    }

    [Fact]
    public void AKilledBossLeadsToTheNextLevelsTaunt()
    {
        RunSteps.StartNormal(RunSteps.StrongHero);
        RunSteps.ClickThroughTaunt();
        // Each enemy of the first subwave drops a heart that nobody picks up.
        foreach (EnemyController e in Game.AliveEnemies) e.enemyConfig.RefillsToDrop.Add(ItemFactory.Instance.GetHeart());
        RunSteps.ToBossFight();
        // Only the boss is alive.
        Assert.Equal("BIRobin", Game.AliveEnemies.Single().enemyConfig.name);
        Host.Wait(3);
        // After 3 s the boss has fired bullets.
        Assert.NotNull(GameObject.Find("EnemyBullet"));
        RunSteps.KillAll();
        // After 7.1 s the run is in level 2, with one boss counted and the next boss's taunt
        // showing.
        Host.Wait(7.1f);
        Assert.Equal(2, Game.currentLevelNumber);
        Assert.Equal(1, Game.BossesKilled);
        Assert.Equal("Kim", Scene.Text("bossName"));
        // The hearts' room scrolled in again for the boss intro and was cleared first.
        Assert.Empty(Game.DroppedRefills);
    }

    /// <summary>The boss of level 1 is killed as if it were the boss of `level`.</summary>
    [Theory]
    [InlineData(6, 7, 2)]
    [InlineData(12, 13, 2)]
    [InlineData(17, 18, 2)]
    [InlineData(7, 8, 1)]
    [InlineData(18, 1, 1)]
    public void DifficultyStepsAtLevels7_13_18AndThePastTheLastLevelWrapsToANewSet(int level, int next, int difficulty)
    {
        RunSteps.StartNormal(RunSteps.StrongHero);
        RunSteps.ClickThroughTaunt();
        RunSteps.ToBossFight();
        // The level list is kept before the kill to see whether it is replaced.
        var levels = LevelGenerator.Instance.levels;
        // The level number is set after reaching level 1's boss, so the kill counts as that
        // level's boss.
        Game.currentLevelNumber = level;
        RunSteps.KillAll();
        Host.Wait(1.1f);
        // For example level 6 goes to 7 at difficulty 2, while 18 wraps to 1 and back to
        // difficulty 1.
        Assert.Equal(next, Game.currentLevelNumber);
        Assert.Equal(difficulty, Game.difficulty);
        // Bullet difficulty is 1 + 0.15 × (difficulty - 1), so 1.15 at difficulty 2 and 1 at
        // difficulty 1, compared to three decimals.
        Assert.Equal(1f + 0.15f * (difficulty - 1), BulletManagerScript.Instance.gameDifficulty, 3);
        // The list object stays the same unless the run wraps to level 1, which builds a new set.
        Assert.Equal(next != 1, ReferenceEquals(levels, LevelGenerator.Instance.levels));
    }

    [Fact]
    public void PauseEasesTimeToZeroAndResumeBackToOne()
    {
        RunSteps.StartNormal();
        RunSteps.ClickThroughTaunt();
        Host.Send("GameController", "OnPauseBtnClicked");
        Host.Wait(0.2f);
        Assert.Equal(GamePhase.Pause, Game.CurrentGamePhase);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Scene.Active("pauseOverlay"));
        Host.Send("GameController", "ResumeBtnClicked");
        Host.Wait(0.5f);
        // Halfway through resuming, time is still easing, between 0.3 and 0.7, and reaches 1 after
        // 1.1 s.
        Assert.InRange(Time.timeScale, 0.3f, 0.7f);
        Host.Wait(0.6f);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Scene.Active("pauseOverlay"));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ExitReturnsToTheMenuSavingOrSubmittingTheScoreAndAddingTheRunsGold(bool daily)
    {
        // The normal run zeroes scoreCount; the daily run starts from a fresh save.
        if (daily) RunSteps.StartDaily(2); else RunSteps.StartNormal(() => PlayerPrefs.SetInt("scoreCount", 0));
        RunSteps.ClickThroughTaunt();
        RunSteps.KillAll();
        Host.Wait(0.2f);
        // Gold is the score divided by 250 with integer division, so a score of 600 gives 2.
        int total = Game.GetTotalScore(), gold = Game.score / 250;
        Assert.True(gold > 0);
        Host.Send("GameController", "OnPauseBtnClicked");
        Host.Wait(0.2f);
        Host.Send("GameController", "ExitBtnClicked");
        Host.Wait(0.5f);
        Assert.Equal(0, EngineHost.LoadedScene);
        // A normal run keeps its total as a local high score, and a daily run sends it to the
        // server's daily board instead.
        Assert.Equal(daily ? new int[0] : new[] { total }, HighScoreService.Instance.GetLocalHighScores());
        Assert.Equal(daily ? new[] { total } : new int[0], GameServer.GetScores("daily", 1, 10).Select(s => s.Points));
        // The fresh save starts with 0 gold, so the saved and shown gold equal the run's gold.
        Assert.Equal(gold, Scene.SavedGold);
        Assert.Equal(gold.ToString(), Scene.Text("gold"));
    }

    [Fact]
    public void AHeroLeftStandingInTheFireDies()
    {
        RunSteps.StartNormal();
        RunSteps.ClickThroughTaunt();
        // Without a strong hero, 8 s of standing still kills the hero.
        Host.Wait(8);
        Assert.True(HeroController.Instance.HeroHealth.IsDead);
        Assert.Equal(GamePhase.DeathScene, Game.CurrentGamePhase);
        Assert.Equal(BGMusicHandler.GameOverTrack, Game.bgMusicHandler.CurrentTrack);
    }

    [Fact]
    public void BoughtFoodLiesOnTheFieldAndArmorTakesTheFirstHit()
    {
        RunSteps.StartNormal();
        Assert.Equal(new Vector3(-0.7f, 0, 0), Scene.Get("p1").transform.position);
        Assert.Equal(new Vector3(0.7f, 0, 0), Scene.Get("p3").transform.position);
        // The bought food lies at these spots before the taunt.
        Assert.Equal(new Vector3(0.7f, -0.7f, 0), Scene.Get(GameController.foodName_2).transform.position);
        RunSteps.ClickThroughTaunt();
        // Once the taunt is over, p2 lies at the origin.
        Assert.Equal(Vector3.zero, GameObject.Find("p2").transform.position);
        HeroHealth health = HeroController.Instance.HeroHealth;
        // Waits up to 6 s, in 0.1 s steps, for isShield to fall.
        for (int i = 0; i < 60 && StartGameBuyProps.isShield; i++) Host.Wait(0.1f);
        Assert.False(StartGameBuyProps.isShield);
        // Health is still full, because the shield took the hit.
        Assert.Equal(health.MaxHealth, health.CurrentHealth);
    }
}
