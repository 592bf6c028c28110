/*
 * Tests drive the menu's upgrade shop, prop shop, daily gift, VIP bag and run start through the
 * Host and Scene helpers, checking the gold and counts written to PlayerPrefs and the texts shown.
 * SaveFile.Start seeds a save, and several tests restart the game on that same path to check that
 * a purchase or claim survives a restart. Tests that call Host.Start() with no path run on a fresh
 * save, where the gold is 0.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>A save written as input: the first start writes the new save, the given ints go over it, then the game starts on it.</summary>
static class SaveFile
{
    /// <summary>The test's save, in its data folder.</summary>
    public static string Location { get { return Path.Combine(Application.persistentDataPath, "prefs.json"); } }

    /// <summary>
    /// The writes go between two starts: the first start creates the save at the path, the loop
    /// writes each pair over it, and the second start runs the game on the edited file. A string
    /// value goes in through SetString; any other value is unboxed to int, so it must be a boxed
    /// int or the cast throws.
    /// </summary>
    public static string Start(params (string key, object value)[] prefs)
    {
        string path = Location;
        Host.Start(path);
        foreach (var (key, value) in prefs)
            if (value is string text) PlayerPrefs.SetString(key, text); else PlayerPrefs.SetInt(key, (int)value);
        // The 1.5 s wait gives the restarted game time before the caller sends its first message;
        // the path is returned so a test can restart on the same save later.
        Host.Start(path);
        Host.Wait(1.5f);
        return path;
    }

    /// <summary>
    /// Reads the Selectable on the named object, so it covers Button and any other
    /// Selectable-derived control; an object without one makes GetComponent return null and the
    /// property read throw.
    /// </summary>
    public static bool Interactable(string name) { return Scene.Get(name).GetComponent<Selectable>().interactable; }
}

public class ShopTests
{
    [Fact]
    public void EachUpgradeBoughtOnceIsPaidShownAndFoundAfterARestart()
    {
        string save = SaveFile.Start(("gold", 50000));
        Host.Send("MenuScreenController", "ShowInfoContainer");
        Host.Wait(1);
        foreach (string buy in new[] { "WeaponsUpClick", "BloodAddClick", "SkillColdClick", "SkillTackClick", "TheScoreClick" })
            Host.Send("infoContainer", buy);

        // Worked number: 50000 − 1500 − 1500 − 1200 − 2000 − 1000 = 42800, the value the gold
        // label must show once the panel is hidden. The allText labels read after the purchases
        // are the next prices.
        Assert.Equal(50000 - 1500 - 1500 - 1200 - 2000 - 1000, Scene.SavedGold);
        Assert.Equal(new[] { "3000", "3000", "2400", "5000", "2500" }, Array.ConvertAll(new[] { 0, 1, 2, 3, 4 }, i => Scene.Text("allText_" + i)));
        Host.Send("MenuScreenController", "HideInfoContainer");
        Host.Wait(1);
        Assert.Equal("42800", Scene.Text("gold"));

        // Restarting on the same save checks that level 1 of each upgrade is loaded back into
        // StaticData (1.1, 400, 0.5, 1.2, 1.1) and that exactly the first pip of each upgrade is
        // lit.
        Host.Start(save);
        Assert.Equal(new[] { 1.1f, 400f, 0.5f, 1.2f, 1.1f }, new[] { StaticData.attackDamage, StaticData.lifeBoold, StaticData.allSkillColdTime, StaticData.allSkillDamage, StaticData.addScore });
        Host.Send("MenuScreenController", "ShowInfoContainer");
        Host.Wait(1);
        foreach (string pips in new[] { "weaponImage", "bloodImage", "skillImage", "tackImage", "scoreImage" })
        {
            Assert.True(Scene.Active(pips + "_0"));
            Assert.False(Scene.Active(pips + "_1"));
        }
        Assert.Equal("3000", Scene.Text("allText_0"));
    }

    [Fact]
    public void TheFifthLevelMaxesTheStatNowAndAfterARestart()
    {
        // Seeding indexNum0 at 4 means one purchase, for 12000, takes the weapon upgrade to level
        // 5: the level, attackDamage 1.5 and the lower gold are saved, the coin icon hides and the
        // buy button stops being interactable.
        string save = SaveFile.Start(("gold", 50000), ("indexNum0", 4));
        Host.Send("MenuScreenController", "ShowInfoContainer");
        Host.Wait(1);
        Host.Send("infoContainer", "WeaponsUpClick");

        Assert.Equal(50000 - 12000, Scene.SavedGold);
        Assert.Equal(5, PlayerPrefs.GetInt("indexNum0"));
        Assert.Equal(1.5f, PlayerPrefs.GetFloat("attackDamage"));
        Assert.Equal("基础攻击增加到150%", Scene.Text("introduce"));
        Assert.False(Scene.Active("coinImage_0"));
        Assert.False(SaveFile.Interactable("button_1_0"));

        // After the restart the capped state comes back from the save alone, while the second
        // upgrade's button stays interactable, so the cap applies to one upgrade only.
        Host.Start(save);
        Host.Send("MenuScreenController", "ShowInfoContainer");
        Assert.Equal("满 级", Scene.Text("btnText_0"));
        Assert.False(SaveFile.Interactable("button_1_0"));
        Assert.True(SaveFile.Interactable("button_1_1"));
    }

    [Theory]
    [InlineData("infoContainer", "SkillTackClick", "ShowInfoContainer", "HideStartGameCotnainer")]
    [InlineData("actionContainer", "KingOfFightProp", "ShowActionContainer", "HideStartGameCotnainer")]
    public void WantOfGoldShowsTheTipThenTheShopWhichReturnsToThePanel(string panel, string buy, string open, string closeShop)
    {
        // A fresh save holds no gold, so the buy fails: nothing is spent, indexNum3 stays 0 and
        // kingCount keeps its starting 2. The tip shows for about a second, then the panel gives
        // way to the shop, whose score label shows the 0 gold; closing the shop reopens the panel
        // the buy came from, not the start-game container.
        Host.Start();
        Host.Send("MenuScreenController", open);
        Host.Wait(1);
        Host.Send(panel, buy);

        Assert.True(Scene.Active("tips"));
        Assert.Equal(0, Scene.SavedGold);
        Assert.Equal(0, PlayerPrefs.GetInt("indexNum3"));
        Assert.Equal(2, PlayerPrefs.GetInt("kingCount"));
        Host.Wait(1);
        Assert.False(Scene.Active("tips"));
        Assert.False(Scene.Active(panel));
        Assert.Equal("0", Scene.Text("score"));
        Host.Send("MenuScreenController", closeShop);
        Assert.True(Scene.Active(panel));
        Assert.False(Scene.Active("startGameContainer"));
    }

    [Fact]
    public void EachPropBoughtRaisesItsCountAndTheGoldShownFollows()
    {
        // The king label counts kingCount plus the seeded KingOfFrightNum: 2 + 3 = 5. After one
        // purchase kingCount is 6 and KingOfFrightNum 0, so the purchase folds the seeded count
        // into kingCount.
        SaveFile.Start(("gold", 5000), ("KingOfFrightNum", 3));
        Host.Send("MenuScreenController", "ShowActionContainer");
        Host.Wait(1);
        Assert.Equal("5", Scene.Text("kingNum"));
        foreach (string buy in new[] { "ScoreAddProp", "RadomFoodProp", "KingOfFightProp", "BodyArmorProp" })
            Host.Send("actionContainer", buy);

        Assert.Equal(new[] { 3, 3, 6, 3, 0 }, new[] { "scoreCount", "randomCount", "kingCount", "armoredCount", "KingOfFrightNum" }.Select(PlayerPrefs.GetInt));
        Assert.Equal(new[] { "3", "3", "6", "3" }, new[] { Scene.Text("scoreNum"), Scene.Text("randomFoodNum"), Scene.Text("kingNum"), Scene.Text("ArmoredNum") });
        // The four purchases cost 4500 in all (5000 − 4500 = 500), and both the menu gold label
        // and the start-game score label must show that saved value.
        Assert.Equal(500, Scene.SavedGold);
        Host.Send("MenuScreenController", "HideActionContainer");
        Host.Wait(1);
        Assert.Equal("500", Scene.Text("gold"));
        Host.Send("MenuScreenController", "ShowStartGameContainer");
        Host.Wait(1);
        Assert.Equal("500", Scene.Text("score"));
    }

    /// Each day of the cycle adds its own reward; day seven starts the cycle again.
    [Theory]
    [InlineData(0, "gold", 1000)]
    [InlineData(1, "shieldNumber", 12)]
    [InlineData(2, "chainNumber", 7)]
    [InlineData(3, "gold", 2000)]
    [InlineData(4, "movingSdlNumber", 22)]
    [InlineData(5, "KingOfFrightNum", 5)]
    [InlineData(6, "gold", 4000)]
    public void TheDailyGiftPaysThatDaysReward(int day, string key, int value)
    {
        // dayTime 0 never equals DateTime.Now.Day (1 to 31), so the gift is due at start. The
        // claim adds that day's reward, moves everyDay on modulo 7 (day 6 → 0), stores today in
        // dayTime and disables the button. Rewards go onto starting counts: KingOfFrightNum seeded
        // at 2 becomes 5, and shields 10 → 12, chains 5 → 7, lasers 20 → 22.
        SaveFile.Start(("everyDay", day), ("dayTime", 0), ("KingOfFrightNum", 2));
        Assert.True(Scene.Active("everyDayGiftContainer"));
        Host.Send("MenuScreenController", "GetEveryDayGifeClick");

        Assert.Equal(value, PlayerPrefs.GetInt(key));
        Assert.Equal((day + 1) % 7, PlayerPrefs.GetInt("everyDay"));
        Assert.Equal(DateTime.Now.Day, PlayerPrefs.GetInt("dayTime"));
        Assert.Equal("已领取", Scene.Text("getGiftText"));
        Assert.False(Scene.Get("getGift").GetComponent<IconButton>().interactable);
    }

    /// The second start in a day shows no gift and a claim pays nothing, also after day seven closed the cycle.
    [Theory]
    [InlineData(0)]
    [InlineData(6)]
    public void TheDailyGiftIsPaidOnceADay(int day)
    {
        // The first start claims; the restart on the same save finds today's day in dayTime, so no
        // gift panel opens and a second claim leaves the gold unchanged. Day 6 checks that
        // everyDay wrapping to 0 does not reopen the gift.
        string save = SaveFile.Start(("everyDay", day), ("dayTime", 0));
        Host.Send("MenuScreenController", "GetEveryDayGifeClick");
        int gold = Scene.SavedGold;

        Host.Start(save);
        Host.Wait(1.5f);
        Assert.False(Scene.Active("everyDayGiftContainer"));
        Host.Send("MenuScreenController", "GetEveryDayGifeClick");
        Assert.Equal(gold, Scene.SavedGold);
    }

    [Fact]
    public void VipTextsShowNotBoughtThenBoughtAndTheBagIsClaimedOnceADay()
    {
        // The short wait lets the fresh save show the VIP texts for a player who has not bought.
        Host.Start();
        Host.Wait(0.1f);
        Assert.Equal("成为VIP后，您每天可以获得以上道具", Scene.Text("vipTiShi"));
        Assert.Equal("仅售：25.00元", Scene.Text("vipJiaGeTiShi"));

        // The seeded save switches the texts to the member wording. dayTime set to today keeps the
        // daily gift from paying, so the counts come from the bag alone: 5000 gold, and shields 10
        // → 13, chains 5 → 8, lasers 20 → 23.
        string save = SaveFile.Start(("BuyVIPnum", 222), ("GetDayTime", 0), ("everyDay", 1), ("dayTime", DateTime.Now.Day));
        Host.Send("MenuScreenController", "ShowVipGiftContainer");
        Assert.Equal("尊敬的VIP，您每天可以领取以上道具", Scene.Text("vipTiShi"));
        Assert.Equal("", Scene.Text("vipJiaGeTiShi"));
        Assert.Equal("领取", Scene.Text("VIPButtonText"));
        Host.Send("MenuScreenController", "BuyVIPClick");
        Assert.False(StaticData.quanju);
        Assert.Equal("已领取", Scene.Text("VIPButtonText"));
        Assert.False(SaveFile.Interactable("VIPButton"));
        Assert.Equal(new[] { 5000, 13, 8, 23 }, new[] { Scene.SavedGold, PlayerPrefs.GetInt("shieldNumber"), PlayerPrefs.GetInt("chainNumber"), PlayerPrefs.GetInt("movingSdlNumber") });

        // After the restart the bag counts as claimed today: the button stays disabled and a press
        // pays nothing more.
        Host.Start(save);
        Host.Wait(1.5f);
        Host.Send("MenuScreenController", "ShowVipGiftContainer");
        Assert.False(SaveFile.Interactable("VIPButton"));
        Host.Send("MenuScreenController", "BuyVIPClick");
        Host.Wait(0.5f);
        Assert.Equal(5000, Scene.SavedGold);
    }

    [Fact]
    public void ANormalRunSpendsOneOfEachPropIntoItsFlagsAndLoadsTheGame()
    {
        // On a fresh save a normal run takes one of each prop, leaving 1 of each, sets every
        // StartGameBuyProps flag and loads scene 1, all within half a second.
        Host.Start();
        Host.Send("MenuScreenController", "StartGameNormal");
        Host.Wait(0.5f);

        Assert.Equal(1, EngineHost.LoadedScene);
        Assert.Equal(GameMode.NormalRun, ApplicationModel.CurrentGameMode);
        foreach (string count in new[] { "scoreCount", "randomCount", "kingCount", "armoredCount" })
            Assert.Equal(1, PlayerPrefs.GetInt(count));
        Assert.True(StartGameBuyProps.isScore && StartGameBuyProps.isRandom && StartGameBuyProps.isFright && StartGameBuyProps.isShield);
    }

    /// With no props left the flags stay off; the king falls back on the gift's KingOfFrightNum.
    [Fact]
    public void ARunWithoutPropsSetsNoFlagsButTheGiftKing()
    {
        // With all four counts at 0 only the king flag is set, paid from KingOfFrightNum (3 → 2)
        // while kingCount stays 0.
        SaveFile.Start(("scoreCount", 0), ("randomCount", 0), ("kingCount", 0), ("armoredCount", 0), ("KingOfFrightNum", 3));
        Host.Send("MenuScreenController", "StartGameNormal");
        Host.Wait(0.5f);

        Assert.False(StartGameBuyProps.isScore || StartGameBuyProps.isRandom || StartGameBuyProps.isShield);
        Assert.True(StartGameBuyProps.isFright);
        Assert.Equal(2, PlayerPrefs.GetInt("KingOfFrightNum"));
        Assert.Equal(0, PlayerPrefs.GetInt("kingCount"));
    }

    [Fact]
    public void ADailyRunAfterANormalRunIsPlayedWithoutProps()
    {
        // Leaving a normal run and starting a daily run must clear the flags the normal run set,
        // and no p1 object is spawned.
        Host.Start();
        Host.Send("MenuScreenController", "StartGameNormal");
        Host.Wait(0.5f);
        Host.Send("GameController", "ExitBtnClicked");
        Host.Wait(0.5f);
        RunSteps.StartDailyFromMenu();

        Assert.Equal(GameMode.DailyRun, ApplicationModel.CurrentGameMode);
        Assert.False(StartGameBuyProps.isScore || StartGameBuyProps.isRandom || StartGameBuyProps.isFright || StartGameBuyProps.isShield);
        Assert.Null(Scene.Get("p1"));
    }
}
