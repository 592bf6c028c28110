/*
 * Tests press the chain, laser and shield skill buttons during a run and check the charge taken
 * from the save and the on-screen count, the damage or protection over the effect's time, the
 * button's cooldown, and the CZLB panel shown when a press finds no charge. Every test starts with
 * StartFight, so hero shots deal no damage and the run's starting armor is off, leaving health
 * changes to the skills and to direct Hit calls. Tests then set StaticData fields such as the
 * damage per skill hit and read enemy health and scene objects after timed waits.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The three skill buttons in a run with enemies on the field (fresh save: chain 5, laser 20, shield 10).</summary>
public class SkillTests
{
    /// <summary>A normal run past the taunt until the first wave is on the field; hero shots deal nothing, so only
    /// the skills hurt the enemies, and the armor the run started with is gone, so the first hit hurts.</summary>
    internal static void StartFight()
    {
        // The taunt is dismissed until its object is gone; then the loop gives the first wave up
        // to 40 × 0.5 s = 20 s to appear before the phase is checked.
        Host.Start();
        Host.Wait(2);
        Host.Send("MenuScreenController", "StartGameNormal");
        Host.Wait(6);
        while (GameObject.Find("TauntScene(Clone)") != null) Host.Send("TauntScene(Clone)", "OnContinueClicked");
        for (int i = 0; i < 40 && GameController.Instance.AliveEnemies.Count == 0; i++) Host.Wait(0.5f);
        Assert.Equal(GamePhase.Playing, GameController.Instance.CurrentGamePhase);
        // Both are set after the run has started, so they act on the running fight rather than
        // being reset by its start.
        StaticData.attackDamage = 0;
        StartGameBuyProps.isShield = false;
    }

    static float[] Healths() { return GameController.Instance.AliveEnemies.Select(e => e.Health).ToArray(); }
    /// <summary>
    /// Orders the alive enemies, minus those in not, by distance from the point; First throws if
    /// none are left.
    /// </summary>
    static EnemyController Nearest(Vector2 from, params EnemyController[] not)
    {
        return GameController.Instance.AliveEnemies.Except(not).OrderBy(e => Vector2.Distance(from, e.transform.position)).First();
    }

    [Fact]
    public void ChainSpendsAChargeAndHitsTheNearestEnemiesInTurnEvery04sFor4s()
    {
        // The hero cannot die during the wait. Worked number: enemies hold 2.5 health, and after 1
        // s three hits of 0.2 have landed (at 0 s, 0.4 s and 0.8 s), leaving 2.5 − 0.6 = 1.9.
        StartFight();
        HeroController.Instance.IsIndestructable = true;
        StaticData.chainSkill = 0.2f;
        Host.Send("Skill_1", "OnClick");
        Assert.Equal("1", Scene.Text("Text_1"));
        Assert.Equal(4, PlayerPrefs.GetInt("chainNumber"));
        Assert.Equal("超级闪电链", Scene.Text("itemName"));
        Host.Wait(1f);
        Assert.All(Healths(), h => Assert.Equal(2.5f - 3 * 0.2f, h, 3));
        Assert.Equal(2f / 3, Scene.Get("Image_1").GetComponent<Image>().fillAmount, 1);
        Assert.False(Scene.Get("Skill_1").GetComponent<Button>().interactable);
        // The first lightning must sit on the enemy nearest the hero and the second on the enemy
        // nearest that first one.
        EnemyController first = Nearest(HeroController.Instance.transform.position);
        EnemyController second = Nearest(first.transform.position, first);
        Assert.True(Vector2.Distance(first.transform.position, Scene.Get("LightningLight0").transform.position) < 0.02f);
        Assert.True(Vector2.Distance(second.transform.position, Scene.Get("LightningLight1").transform.position) < 0.02f);
        // At 3.2 s the button is usable again; at 4.4 s the lightning is off, and one more second
        // leaves every health unchanged.
        Host.Wait(2.2f);
        Assert.True(Scene.Get("Skill_1").GetComponent<Button>().interactable);
        Assert.False(Scene.Active("ItemPickupWindow(Clone)"));
        Host.Wait(1.2f);
        float[] after = Healths();
        Assert.False(Scene.Active("Lightning0_0"));
        Host.Wait(1f);
        Assert.Equal(after, Healths());
    }

    [Fact]
    public void LaserSpendsAChargeSweepsItsLasersAndStopsAfter4s()
    {
        // The laser's damage per hit is set to 0.1. One second after the press the laser has moved
        // 1 unit down and hurt at least one enemy; by 4.2 s it is inactive with its overlay gone,
        // and health stops changing.
        StartFight();
        HeroController.Instance.IsIndestructable = true;
        StaticData.movingSDlSkill = 0.1f;
        Host.Send("Skill_2", "OnClick");
        Assert.Equal("1", Scene.Text("textnum"));
        Assert.Equal(19, PlayerPrefs.GetInt("movingSdlNumber"));
        GameObject laser = Scene.Get("laserPrefab(Clone)");
        float y = laser.transform.position.y;
        Host.Wait(1f);
        Assert.True(laser.activeSelf);
        Assert.Equal(y - 1f, laser.transform.position.y, 1);
        Assert.Contains(Healths(), h => h < 2.5f);
        Host.Wait(3.2f);
        Assert.False(laser.activeSelf);
        Assert.False(Scene.Active("LaserOverlay(Clone)"));
        float[] after = Healths();
        Host.Wait(1f);
        Assert.Equal(after, Healths());
    }

    [Fact]
    public void ShieldSpendsAChargeFollowsTheHeroAndKeepsItUnhurtFor6s()
    {
        // The touch moves the hero and the shield must stay on it. A hit made right away and
        // checked 5.5 s later costs no health; by 6.1 s the shield object is destroyed and the
        // same hit hurts.
        StartFight();
        HeroHealth health = HeroController.Instance.HeroHealth;
        Host.Send("Shield", "OnClick_1");
        Assert.Equal("1", Scene.Text("number"));
        Assert.Equal(9, PlayerPrefs.GetInt("shieldNumber"));
        Host.Touch(500, 300);
        Host.Release();
        Assert.Equal((Vector2)HeroController.Instance.transform.position, (Vector2)Scene.Get("_shield(Clone)").transform.position);
        float before = health.CurrentHealth;
        health.Hit(1f);
        Host.Wait(5.5f);
        Assert.Equal(before, health.CurrentHealth);
        Host.Wait(0.6f);
        Assert.Null(Scene.Get("_shield(Clone)"));
        health.Hit(1f);
        Assert.True(health.CurrentHealth < before);
    }

    [Fact]
    public void AShieldUpWhenTheRunIsLeftIsGoneInTheNextRun()
    {
        // The shield raised before leaving must not carry into the new run; the new run's armor
        // flag is cleared so that the only protection left to test is the old shield.
        StartFight();
        Host.Send("Shield", "OnClick_1");
        Host.Send("GameController", "ExitBtnClicked");
        Host.Wait(1f);
        Host.Send("MenuScreenController", "StartGameNormal");
        Host.Wait(1f);
        StartGameBuyProps.isShield = false;
        HeroHealth health = HeroController.Instance.HeroHealth;
        float before = health.CurrentHealth;
        health.Hit(1f);
        Assert.True(health.CurrentHealth < before);
    }

    [Theory]
    [InlineData("Skill_1", "OnClick", "Text_1", "chainNumber", 3, "Skill_1")]
    [InlineData("Skill_2", "OnClick", "textnum", "movingSdlNumber", 18, "Skill_1")]
    [InlineData("Shield", "OnClick_1", "number", "shieldNumber", 8, "Shield")]
    public void WithNoChargeLeftThePressOpensTheCZLBPanelPausedAndClosingResumes(string button, string press, string count, string key, int floor, string closer)
    {
        // GetField finds the public static StaticData field named like the save key and sets it to
        // floor; a missing field gives null and the SetValue call throws. The press then finds no
        // charge: CZLB opens with time stopped, the label reads 0 and the saved count stays at
        // floor. The laser row closes the panel through Skill_1.
        StartFight();
        typeof(StaticData).GetField(key).SetValue(null, floor);
        Host.Send(button, press);
        Assert.True(Scene.Active("CZLB"));
        Assert.False(Scene.Active("PauseUI"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("0", Scene.Text(count));
        Assert.Equal(floor, PlayerPrefs.GetInt(key));
        Assert.Null(Scene.Get("ItemPickupWindow(Clone)"));
        Host.Send(closer, "CloseShop");
        Assert.False(Scene.Active("CZLB"));
        Assert.True(Scene.Active("PauseUI"));
        Assert.Equal(1f, Time.timeScale);
    }

    /// <summary>A press once the cooldown is over, while the previous use still runs, gets its full time: the stop
    /// of the previous use must not end it.</summary>
    [Theory]
    [InlineData("Skill_1", "OnClick", 3.2f, "Lightning0_0")]
    [InlineData("Skill_2", "OnClick", 3.2f, "laserPrefab(Clone)")]
    [InlineData("Shield", "OnClick_1", 5.2f, "_shield(Clone)")]
    public void ASecondUseAfterTheCooldownLastsItsFullTime(string button, string press, float cooldown, string effect)
    {
        // Worked numbers: the second press at 3.2 s is checked at 5.2 s, past the first chain or
        // laser's end at 4 s; for the shield, 5.2 s + 2 s = 7.2 s, past the first shield's end at
        // 6 s.
        StartFight();
        HeroController.Instance.IsIndestructable = true;
        StaticData.chainSkill = StaticData.movingSDlSkill = 0; // no kill, so no room change stops the skill
        Host.Send(button, press);
        Host.Wait(cooldown);
        Host.Send(button, press);
        Host.Wait(2f);
        Assert.True(Scene.Active(effect));
    }
}
