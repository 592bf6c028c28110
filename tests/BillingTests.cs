/*
 * Drives the menu's paid buttons and the Android bridge through the host, checking which price
 * point each button orders and what a paid, unpaid or cancelled answer leaves in the save and in
 * the static order flags. Pay queues the activity's answer before the click is sent. It then waits
 * so the answer comes back before any assertion. AssertCleared is the shared check after every
 * finished order: all StaticData.All entries false, quanju false and the result string back at
 * STATE_PENDING. The exit dialog and the bridge getters are checked in the last two tests.
 */
using System;
using UnityEngine;
using Xunit;

public class BillingTests
{
    /// <summary>
    /// The answer must be set on the current activity before the click, since the order is answered
    /// when it arrives; the 0.2 s wait gives the answer time to come back before the caller
    /// asserts.
    /// </summary>
    static void Pay(string answer, string objectName, string button)
    {
        AndroidActivity.Current.NextPaymentAnswer = answer;
        Host.Send(objectName, button);
        Host.Wait(0.2f);
    }

    static void AssertCleared()
    {
        // Every entry of StaticData.All is checked, so a flag left set by any order, not only the
        // one just made, fails the test.
        Assert.All(StaticData.All, flag => Assert.False(flag));
        Assert.False(StaticData.quanju);
        // The result field must be back at STATE_PENDING, so the next order starts from a pending
        // state.
        Assert.Equal("STATE_PENDING", AndroidManager.Resulte);
    }

    /// Unpaid (the stand-in's own answer) and cancelled both clear every flag and grant nothing; a second press orders again.
    [Theory]
    [InlineData(AndroidActivity.Unpaid)]
    [InlineData("STATE_COMPLETE_CANCEL")]
    public void APackNotPaidForIsOrderedClearedAndGrantsNothing(string answer)
    {
        Host.Start();
        // The start-game container has to be shown before its pack buttons take clicks.
        Host.Send("MenuScreenController", "ShowStartGameContainer");
        Pay(answer, "startGameContainer", "TwoYuanClick");

        // Orders holds one price-point index per order placed, and TwoYuanClick orders index 0.
        Assert.Equal(new[] { 0 }, AndroidActivity.Current.Orders);
        AssertCleared();
        Assert.Equal(0, Scene.SavedGold);
        Assert.Equal("0", Scene.Text("score"));
        // Pressing again with the same answer must place a second order, so the cleared flags do
        // not block a repeat purchase.
        Pay(answer, "startGameContainer", "TwoYuanClick");
        Assert.Equal(new[] { 0, 0 }, AndroidActivity.Current.Orders);
    }

    /// A fresh save holds gold 0 and chain 5, shield 10, laser 20 charges.
    [Theory]
    [InlineData("TwoYuanClick", 0, 2000, 5, 10, 20)]
    [InlineData("SixYuanClick", 1, 7000, 5, 10, 20)]
    [InlineData("TenYuanClick", 2, 15000, 5, 10, 20)]
    [InlineData("TwentyYuanClick", 3, 33000, 5, 10, 20)]
    [InlineData("ThirtyYuanClick", 4, 55000, 5, 10, 20)]
    [InlineData("Buy10GiftBag", 5, 0, 10, 15, 25)]
    [InlineData("Buy6GiftBag_boss", 6, 0, 10, 10, 20)]
    [InlineData("Buy6GiftBag_HM", 7, 0, 5, 10, 25)]
    [InlineData("Buy4GiftBag", 8, 0, 5, 15, 20)]
    [InlineData("Buy20GiftBag", 9, 20000, 15, 20, 30)]
    public void APaidPackGrantsItsGoldAndCharges(string button, int price, int gold, int chain, int shield, int laser)
    {
        Host.Start();
        Host.Send("MenuScreenController", "ShowStartGameContainer");
        // Only STATE_COMPLETE_OK grants; for example SixYuanClick orders index 1 and adds 7000
        // gold, while Buy10GiftBag orders index 5, adds no gold and raises the charges from 5, 10,
        // 20 to 10, 15, 25.
        Pay("STATE_COMPLETE_OK", "startGameContainer", button);

        Assert.Equal(new[] { price }, AndroidActivity.Current.Orders);
        // Gold and the three charge keys are compared as one array, so a failure shows all four
        // values at once.
        Assert.Equal(new[] { gold, chain, shield, laser }, new[] { Scene.SavedGold, PlayerPrefs.GetInt("chainNumber"), PlayerPrefs.GetInt("shieldNumber"), PlayerPrefs.GetInt("movingSdlNumber") });
        // The score label must show the granted gold as text, for example "2000" after
        // TwoYuanClick.
        Assert.Equal(gold.ToString(), Scene.Text("score"));
        AssertCleared();
    }

    /// The bought VIP gets its bag at once.
    [Fact]
    public void APaidVipIsBoughtWithTodaysBag()
    {
        // Seeds everyDay 1 and today's day of month in dayTime, the same pair MenuTests sets to
        // mark the daily gift as already claimed.
        SaveFile.Start(("everyDay", 1), ("dayTime", DateTime.Now.Day));
        Host.Send("MenuScreenController", "ShowVipGiftContainer");
        Pay("STATE_COMPLETE_OK", "MenuScreenController", "BuyVIPClick");

        // The VIP orders price point 10.
        Assert.Equal(new[] { 10 }, AndroidActivity.Current.Orders);
        Assert.Equal(222, PlayerPrefs.GetInt("BuyVIPnum"));
        Assert.Equal("已购买", Scene.Text("VIPButtonText"));
        // After the purchase the VIP button is left not interactable.
        Assert.False(SaveFile.Interactable("VIPButton"));
        Assert.Equal("尊敬的VIP，您每天可以领取以上道具", Scene.Text("vipTiShi"));
        // Against the fresh-save charges 5, 10 and 20, each charge rises by 3, and 5000 gold is
        // added.
        Assert.Equal(new[] { 5000, 8, 13, 23 }, new[] { Scene.SavedGold, PlayerPrefs.GetInt("chainNumber"), PlayerPrefs.GetInt("shieldNumber"), PlayerPrefs.GetInt("movingSdlNumber") });
        AssertCleared();
    }

    /// The next pack pressed after it is ordered too.
    [Fact]
    public void APaidOneClickMaxSetsEveryStatToLevelFive()
    {
        Host.Start();
        Host.Send("MenuScreenController", "ShowInfoContainer");
        // The info container is given a second before OneClick is pressed.
        Host.Wait(1);
        Pay("STATE_COMPLETE_OK", "infoContainer", "OneClick");

        // OneClick orders price point 12.
        Assert.Equal(new[] { 12 }, AndroidActivity.Current.Orders);
        // Stats 0 to 4 are each expected at level 5, with their upgrade button disabled and its
        // label set to the max-level text.
        for (int i = 0; i < 5; i++)
        {
            Assert.Equal(5, PlayerPrefs.GetInt("indexNum" + i));
            Assert.False(SaveFile.Interactable("button_1_" + i));
            Assert.Equal("满 级", Scene.Text("btnText_" + i));
        }
        // Seven float stat keys are compared in one array; lifeBoold, for instance, goes from the
        // fresh-save 300 to 800.
        Assert.Equal(new[] { 1.5f, 800f, 3f, 3f, 1.5f, 24f, 18f }, new[] { PlayerPrefs.GetFloat("attackDamage"), PlayerPrefs.GetFloat("lifeBoold"),
            PlayerPrefs.GetFloat("allSkillColdTime"), PlayerPrefs.GetFloat("allSkillDamge"), PlayerPrefs.GetFloat("addScore"),
            PlayerPrefs.GetFloat("chainSkill"), PlayerPrefs.GetFloat("movingSDlSkill") });
        Assert.False(SaveFile.Interactable("oneClick"));
        Assert.False(StaticData.YiJianManJi);
        Host.Send("MenuScreenController", "ShowStartGameContainer");
        // An unpaid answer is enough here, because only the placing of the order is checked:
        // Orders becomes 12 then 0.
        Pay(AndroidActivity.Unpaid, "startGameContainer", "TwoYuanClick");
        Assert.Equal(new[] { 12, 0 }, AndroidActivity.Current.Orders);
    }

    /// Escape in a run opens the Android exit dialog (from 2); "no" resumes time.
    [Fact]
    public void EscapeInARunOpensTheExitDialogAndNoResumesTime()
    {
        Host.Start();
        Host.Wait(1);
        Host.Send("MenuScreenController", "StartGameNormal");
        Host.Wait(8);
        while (GameObject.Find("TauntScene(Clone)") != null) Host.Send("TauntScene(Clone)", "OnContinueClicked");
        Host.Wait(4);
        // Escape goes in as a host key command rather than a UI message.
        Host.Execute("key Escape");

        Assert.True(AndroidActivity.Current.ExitDialogOpen);
        // The exit dialog records 2 as the place it was opened from when a run is in progress.
        Assert.Equal(2, AndroidActivity.Current.ExitDialogFrom);
        // Time is stopped while the dialog is open.
        Assert.Equal(0f, Time.timeScale);
        // Answering "no" through the host returns its echo text, and time must be back to 1 within
        // 0.1 s.
        Assert.Equal("exit dialog: no", Host.Execute("no"));
        Host.Wait(0.1f);
        Assert.False(AndroidActivity.Current.ExitDialogOpen);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(EngineHost.QuitRequested);
    }

    /// The activity answers nothing, so the bridge's defaults apply; more games and toasts reach it.
    [Fact]
    public void TheAndroidGettersFallBackOnTheDefaults()
    {
        Host.Start();
        AndroidManager android = Scene.Get("AndroidManager").GetComponent<AndroidManager>();

        // With no answer from the activity, each of the five config getters returns its built-in
        // default.
        Assert.Equal(new[] { "vivo", "prilefen", "25", "5.0.0", "3wang" }, new[] { android.getGameConfigChannel(), android.getGameConfigCompany(),
            android.getGameConfigGameId(), android.getGameConfigVersion(), android.getGameConfigOperate() });
        // The SMS getter falls back to 0 and the network check to true.
        Assert.Equal(0, android.ForceGetCurrentSMSCP());
        Assert.True(android.JudgIsNetWork());
        android.sendSimInfo("start");
        android.ShowToast("hi");
        Host.Send("MenuScreenController", "Moregame");
        // The last three recorded activity calls, in order: sendSimInfo arrives as
        // GetPhoneSimState, ShowToast as showToast and Moregame as MoreGames; GetRange from Count
        // - 3 needs at least three recorded calls.
        Assert.Equal(new[] { "GetPhoneSimState", "showToast", "MoreGames" }, AndroidActivity.Current.Calls.GetRange(AndroidActivity.Current.Calls.Count - 3, 3));
    }
}
