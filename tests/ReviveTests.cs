using UnityEngine;
using Xunit;

/// <summary>The hero dies in a run and comes back through the revive panel, the light beam or the paid revive.</summary>
public class ReviveTests
{
    static HeroHealth Health { get { return HeroController.Instance.HeroHealth; } }
    static string Music { get { return GameController.Instance.bgMusicHandler.CurrentTrack; } }

    /// <summary>A hit past the hero's health, then the dying animation.</summary>
    static void Die()
    {
        Health.Hit(99f);
        Assert.True(Health.IsDead);
        Assert.Equal(GamePhase.DeathScene, GameController.Instance.CurrentGamePhase);
        Assert.Equal(BGMusicHandler.GameOverTrack, Music);
        Host.Wait(1.2f);
    }

    /// <summary>Rebron raises the light beam over 2 s, waits 1 s, plays the resurrect animation and brings the hero back
    /// at its end; the revive is spent, so a second death offers no panel.</summary>
    [Fact]
    public void DeathOpensTheRevivePanelAndRebronBringsTheHeroBackThroughTheLightBeam()
    {
        SkillTests.StartFight();
        Die();
        Assert.True(Scene.Active("rebron"));
        Assert.Equal(0f, Time.timeScale);
        Host.Send("Reborn", "Rebron");
        Assert.False(Scene.Active("rebron"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(BGMusicHandler.ResurrectTrack, Music);
        Transform beam = Scene.Get("LightBeam(Clone)").transform;
        Host.Wait(1f);
        Assert.InRange(beam.localScale.y, 0.1f, 0.99f);
        Host.Wait(1.1f);
        Assert.Equal(1f, beam.localScale.y);
        Host.Wait(1f);
        Assert.Equal("resurrect", HeroController.Instance.GetComponent<Animator>().LastTrigger);
        Assert.True(Health.IsDead);
        Host.Wait(1.1f);
        Assert.False(Health.IsDead);
        Assert.Null(Scene.Get("LightBeam(Clone)"));
        Assert.Equal(3f, Health.CurrentHealth);
        Assert.Equal(Health.MaxHealth, Health.CurrentHealth);
        Assert.Equal(GamePhase.Playing, GameController.Instance.CurrentGamePhase);
        Assert.Equal(BGMusicHandler.RoomTrack, Music);
        Assert.Equal(GameShooting.Start, HeroShoot.shoot);
        Assert.True(Scene.Active("gloriole"));
        Host.Wait(1.5f);
        Assert.False(Scene.Active("gloriole"));
        Die();
        Assert.False(Scene.Active("rebron"));
        Assert.Equal(1f, Time.timeScale);
    }

    /// <summary>The panel's 2-yuan revive orders price point 11 (AndroidManager DaoJu "2元复活"): only a paid answer brings
    /// the hero back, an unpaid one clears the order's flags.</summary>
    [Theory]
    [InlineData("STATE_COMPLETE_OK", true)]
    [InlineData(AndroidActivity.Unpaid, false)]
    public void ThePaidReviveBringsTheHeroBackOnlyWhenPaid(string answer, bool revived)
    {
        SkillTests.StartFight();
        Die();
        AndroidActivity.Current.NextPaymentAnswer = answer;
        Host.Send("Reborn", "TwoYuanRebronClick");
        Host.Wait(0.2f);
        Assert.Equal(11, AndroidActivity.Current.Orders[^1]);
        Assert.False(StaticData.quanju);
        Assert.False(StaticData.All[12]);
        Assert.Equal(!revived, Health.IsDead);
        Assert.Equal(!revived, Scene.Active("rebron"));
        Assert.Equal(revived ? 1f : 0f, Time.timeScale);
        Assert.Equal(revived ? GamePhase.Playing : GamePhase.DeathScene, GameController.Instance.CurrentGamePhase);
        Assert.Equal(revived ? 3f : 0f, Health.CurrentHealth);
    }
}
