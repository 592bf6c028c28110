/*
 * Checks items in a normal run: spawning an item by id at the field's origin, looting by walking
 * over items, development inputs that shape a run, the final boss outro, and camera zoom with the
 * unicorn bubble. StartPlaying zeroes kingCount, randomCount and armoredCount and gives the hero
 * large health on the menu, then clicks through the taunt, so no bought food or armor is on the
 * field. Spawn must write the id into itemIdInput before SpawnItem is sent, because that message
 * reads the input.
 */
using UnityEngine;
using Xunit;

public class ItemTests
{
    /// <summary>
    /// Shares the run helpers' controller lookup, so it always reads the current GameController.
    /// </summary>
    static GameController Game { get { return RunSteps.Game; } }

    /// <summary>A run without food or armor, past its taunt.</summary>
    static void StartPlaying()
    {
        // The callback runs on the open menu before StartGameNormal, so the zeroed counts and the
        // health apply to the run that starts next.
        RunSteps.StartNormal(() => { PlayerPrefs.SetInt("kingCount", 0); PlayerPrefs.SetInt("randomCount", 0); PlayerPrefs.SetInt("armoredCount", 0); RunSteps.StrongHero(); });
        RunSteps.ClickThroughTaunt();
    }

    static void Spawn(string id)
    {
        Host.Set("itemIdInput", id);
        Host.Send("GameController", "SpawnItem");
    }

    [Theory]
    [InlineData("h", "heart")]
    [InlineData("hh", "halfHeart")]
    [InlineData("hc", "heartContainer")]
    [InlineData("s", "shield")]
    [InlineData("shotModifier", "shotModifier")]
    [InlineData("a3", "a3")]
    [InlineData("p5", "p5")]
    [InlineData("c2", "card_2")]
    public void SpawnItemPutsTheItemOfTheIdOnTheField(string id, string item)
    {
        StartPlaying();
        Spawn(id);
        // Each id maps to an object name, for example "hh" to halfHeart and "c2" to card_2, and
        // the object is placed at the origin.
        Assert.Equal(Vector3.zero, GameObject.Find(item).transform.position);
    }

    [Fact]
    public void ItemsWalkedOverAreLootedWithTheirEffectAndScore()
    {
        StartPlaying();
        HeroController hero = HeroController.Instance;
        // A 2-point hit leaves room for the heart items to heal.
        hero.HeroHealth.Hit(2);
        float health = hero.HeroHealth.CurrentHealth, max = hero.HeroHealth.MaxHealth;
        // All eight items are spawned at the origin, where the hero stands.
        foreach (string id in new[] { "h", "hh", "hc", "s", "shotModifier", "a3", "p5", "c2" }) Spawn(id);
        // Score and the found count of card 2 are read before looting, so the checks below compare
        // against them.
        int score = Game.GetTotalScore(), cards = CardsService.Instance.GetMyCards().Find(c => c.Id == "2").FoundCount;
        Host.Touch(360, 550);   // the hero stands on (0, 0)
        Host.Release();
        // Health must rise by 1.5 above the value read after the hit, and max health by 1.
        Assert.Equal(health + 1.5f, hero.HeroHealth.CurrentHealth);
        Assert.Equal(max + 1, hero.HeroHealth.MaxHealth);
        Assert.Equal(1, hero.HeroHealth.Shields);
        // ShootLevel is expected at 2 after shotModifier is looted.
        Assert.Equal(2, hero.HeroShoot.ShootLevel);
        Assert.Equal("a3", hero.LootedActiveItem.name);
        // One passive and one active item are counted as collected.
        Assert.Equal(1, Game.PassiveCollected);
        Assert.Equal(1, Game.ActiveCollected);
        Assert.Equal(cards + 1, CardsService.Instance.GetMyCards().Find(c => c.Id == "2").FoundCount);
        // Looting adds 1500 to the total score, counted as 500 plus 1000.
        Assert.Equal(score + 500 + 1000, Game.GetTotalScore());
        Assert.Null(GameObject.Find("p5"));
    }

    [Fact]
    public void DevelopmentInputShapesTheNextRun()
    {
        RunSteps.StartNormal(() =>
        {
            Host.Set("room", "3");
            Host.Set("difficulty", "2");
            // Room 3, difficulty 2 and random loot are set on the menu before the run starts.
            Host.Set("generateRandomLoot", "on");
        });
        Host.Wait(0.5f);
        Assert.Equal(GamePhase.Playing, Game.CurrentGamePhase);
        Assert.Equal(2, Game.difficulty);
        // Every wave of the level config holds four enemy configs.
        Assert.All(Game.levelConfig.WaveConfigs, w => Assert.Equal(4, w.EnemyConfigs.Count));
        // The first alive enemy starts with 4.5 health.
        Assert.Equal(4.5f, Game.AliveEnemies[0].Health);
        // Range(1, 15) gives a1 to a15; an item whose object is missing compares as null and does
        // not match, so at least one active item must lie at (-1, 0, 0).
        Assert.Contains(System.Linq.Enumerable.Range(1, 15), i => GameObject.Find("a" + i)?.transform.position == new Vector3(-1, 0, 0));
    }

    /// <summary>Room 6 with test boss starts at the final boss.</summary>
    [Fact]
    public void TheFinalBossDefeatPlaysTheOutroThenCountsTheKill()
    {
        // Room 6 with isTestBoss on and a strong hero, so the fight can be cleared by KillAll.
        RunSteps.StartNormal(() => { Host.Set("room", "6"); Host.Set("isTestBoss", "on"); RunSteps.StrongHero(); });
        Host.Wait(1.5f);
        EnemyController boss = Game.AliveEnemies[0];
        Assert.Equal("BIChuck", boss.enemyConfig.name);
        RunSteps.KillAll();
        // Killing the final boss moves the run into FinalBossOutro instead of counting the kill at
        // once.
        Assert.Equal(GamePhase.FinalBossOutro, Game.CurrentGamePhase);
        Host.Wait(2);
        Assert.Equal("No... this cannot be!", boss.SpeechBubbleText);
        // The kill is not counted while the outro is still playing.
        Assert.Equal(0, Game.BossesKilled);
        Host.Wait(5);
        Assert.True(Scene.Active("unicornBubbleContainer"));
        Assert.Equal("You did it!", Scene.Text("unicornBubbleTxt"));
        // After 32 s in total from the kill, the kill is counted, the achievement is reported,
        // play resumes and the hero is no longer indestructible.
        Host.Wait(25);
        Assert.Equal(1, Game.BossesKilled);
        Assert.Contains("final_boss_1", AchievementsService.Instance.Reported);
        Assert.Equal(GamePhase.Playing, Game.CurrentGamePhase);
        Assert.False(Scene.Active("unicornBubbleContainer"));
        Assert.False(HeroController.Instance.IsIndestructable);
    }

    [Fact]
    public void CameraZoomAndTheUnicornBubble()
    {
        StartPlaying();
        // OnCameraZoom takes the size as a string, so "3" sets an orthographic size of 3.
        Host.Send("GameController", "OnCameraZoom", "3");
        Assert.Equal(3f, Camera.main.orthographicSize);
        // A 45-character text gives the bubble a 300 by 60 size.
        Game.DisplayUnicornBubble(new string('x', 45), 1f);
        Assert.Equal(new Vector2(300, 60), Game.unicornBubble.GetComponent<RectTransform>().sizeDelta);
        // A second call while the bubble is shown is ignored, so the first text stays.
        Game.DisplayUnicornBubble("ignored while shown", 1f);
        Assert.Equal(new string('x', 45), Scene.Text("unicornBubbleTxt"));
        // Once the 1 s display time has passed, the bubble's animator receives "hide".
        Host.Wait(1.1f);
        Assert.Equal("hide", Game.unicornBubbleAnim.LastTrigger);
    }
}
