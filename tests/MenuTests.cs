/*
 * Drives the main menu through the host: first and later starts on a kept save, the expiry check,
 * panel slides, settings that survive a restart, language wrapping, manual user creation for the
 * daily run, the rate-app popup, the exit dialog and the gift panel. Tests that restart pass the
 * same SaveFile.Location to Host.Start, so the second start reads what the first one saved.
 * StartMenu marks today's daily gift as claimed before the menu settles, leaving only the test's
 * own messages to move panels. Menu looks the controller up again on each access, so after a
 * restart it reads the new scene's controller.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Resolved through the current scene on every read, with no cached reference carried over
    /// between starts.
    /// </summary>
    static MenuScreenController Menu { get { return Scene.Get("MenuScreenController").GetComponent<MenuScreenController>(); } }

    /// <summary>The menu with today's daily gift already claimed, so only the slides move the panels.</summary>
    static void StartMenu()
    {
        Host.Start();
        PlayerPrefs.SetInt("everyDay", 1);
        // These keys are set after Host.Start but before the 1.5 s wait, so they are in place
        // before the menu's start-up checks the daily gift.
        PlayerPrefs.SetInt("dayTime", DateTime.Now.Day);
        Host.Wait(1.5f);
    }

    [Fact]
    public void FreshSaveOpensTheMenuShowingTheSavedGold()
    {
        Host.Start();
        Host.Wait(1.5f);
        // A fresh save starts with index 520, lifeBoold 300 and 0 gold.
        Assert.Equal(520, PlayerPrefs.GetInt("index"));
        Assert.Equal(300f, PlayerPrefs.GetFloat("lifeBoold"));
        Assert.Equal("0", Scene.Text("gold"));
        // With the daily gift not yet claimed, its container opens on the first start.
        Assert.True(Scene.Active("everyDayGiftContainer"));
        Host.Wait(1.5f);
        Assert.DoesNotContain("unicorn.", Scene.Text("unicornSpeechBubbleTxt"));
        Assert.Equal("Play", Scene.Text("startGameBtnTxt"));
    }

    [Fact]
    public void SecondStartKeepsTheSaveAndLogsTheSavedUserIn()
    {
        // The same save path is used for both starts, so the gold, lifeBoold and user written
        // during the first start are read back by the second.
        string save = SaveFile.Location;
        Host.Start(save);
        PlayerPrefs.SetInt("gold", 2500);
        PlayerPrefs.SetFloat("lifeBoold", 420f);
        Host.Wait(0.5f);
        Host.Send("MenuScreenController", "StartGameDaily");
        Host.Set("nameInput", "Alice");
        // With no saved user, StartGameDaily asks for a name, and creating Alice loads scene 1.
        Host.Send("MenuScreenController", "OnCreateManualUserBtnClicked");
        Host.Wait(0.5f);
        Assert.Equal(1, EngineHost.LoadedScene);

        Host.Start(save);
        Host.Wait(1.5f);
        Assert.Equal("2500", Scene.Text("gold"));
        Assert.Equal(420f, PlayerPrefs.GetFloat("lifeBoold"));
        // The second start logs the saved user in without asking for a name, and the high-score
        // button is enabled.
        Assert.Equal("Alice", ApplicationModel.UserInfo.UserName);
        Assert.True(Menu.highScoreBtn.interactable);
        // Without the server the daily seed can't be had, and the run does not start.
        GameServer.Online = false;
        Host.Send("MenuScreenController", "StartGameDaily");
        Host.Wait(0.2f);
        // Without the server the menu stays on scene 0 and shows the connection error.
        Assert.Equal(0, EngineHost.LoadedScene);
        Assert.Equal("No internet connection.", Scene.Text("dialogMessage"));
        // Online is set back, and the same request then loads the daily run.
        GameServer.Online = true;
        Host.Send("MenuScreenController", "StartGameDaily");
        Host.Wait(0.2f);
        Assert.Equal(1, EngineHost.LoadedScene);
        Assert.Equal(GameMode.DailyRun, ApplicationModel.CurrentGameMode);
    }

    [Fact]
    public void PastDateOnTheExpiryCheckQuits()
    {
        Host.Start();
        Assert.NotNull(Scene.Get("NCProtector").GetComponent<NCProtector>());
        // The menu already holds an NCProtector; a second one is added with its date set in the
        // past.
        var check = new GameObject("NCProtector").AddComponent<NCProtector>();
        check.year = 2000;
        check.month = 1;
        check.day = 1;
        Host.Wait(0.1f);
        // Within 0.1 s the past date leads to a quit request.
        Assert.True(EngineHost.QuitRequested);
    }

    [Theory]
    [InlineData("ShowStartGameContainer", "HideStartGameCotnainer", "startGamePanel", "startGameContainer")]
    [InlineData("HighScoreBtnClicked", "ExitHighScore", "highscorePanel", "highscoreContainer")]
    [InlineData("ShowCards", "HideCards", "cardsPanel", "cardsContainer")]
    [InlineData("ShowSettingsContainer", "HideSettingsContainer", "settingsPanel", "settingsContainer")]
    [InlineData("ShowInfoContainer", "HideInfoContainer", "infoPanel", "infoContainer")]
    [InlineData("ShowActionContainer", "HideActionContainer", "actionPanel", "actionContainer")]
    public void PanelSlidesInAndBack(string show, string hide, string panel, string container)
    {
        StartMenu();
        RectTransform home = Menu.homePanel;
        RectTransform target = (RectTransform)Scene.Get(panel).transform;

        // Right after the show message the target panel is still away from the origin, so the move
        // is animated rather than instant.
        Host.Send("MenuScreenController", show);
        Assert.NotEqual(Vector2.zero, target.anchoredPosition);
        Host.Wait(1f);
        // After 1 s the target has reached the origin and the home panel has left it, with the
        // containers swapped.
        Assert.Equal(Vector2.zero, target.anchoredPosition);
        Assert.NotEqual(Vector2.zero, home.anchoredPosition);
        Assert.True(Scene.Active(container));
        Assert.False(Scene.Active("homeContainer"));

        Host.Send("MenuScreenController", hide);
        Host.Wait(1f);
        // Hiding brings the home panel back to the origin and swaps the containers back.
        Assert.Equal(Vector2.zero, home.anchoredPosition);
        Assert.True(Scene.Active("homeContainer"));
        Assert.False(Scene.Active(container));
    }

    [Fact]
    public void CreditsSlideInFromSettingsAndBack()
    {
        StartMenu();
        Host.Send("MenuScreenController", "ShowSettingsContainer");
        Host.Wait(1f);
        // Credits are opened from the settings panel, not from home.
        Host.Send("MenuScreenController", "ShowCreditsContainer");
        Host.Wait(1f);
        Assert.Equal(Vector2.zero, Menu.creditsPanel.anchoredPosition);
        Assert.False(Scene.Active("settingsContainer"));
        Host.Send("MenuScreenController", "HideCreditsContainer");
        Host.Wait(1f);
        // Hiding credits returns to settings rather than home.
        Assert.Equal(Vector2.zero, Menu.settingsPanel.anchoredPosition);
        Assert.False(Scene.Active("creditsContainer"));
        Assert.True(Scene.Active("settingsContainer"));
    }

    [Fact]
    public void SettingsSavedOnCloseAreFoundOnTheNextStart()
    {
        // One save path for both starts, so the second start reads the settings written on close.
        string save = SaveFile.Location;
        Host.Start(save);
        Host.Wait(1.5f);
        Host.Send("MenuScreenController", "ShowSettingsContainer");
        Host.Set("musicVolumeSlider", "-40");
        // With the music slider at -40, the mixer's MusicVolume is expected at -80, and after the
        // restart the slider itself reads -80.
        Host.Send("MenuScreenController", "MusicVolumeChanged");
        Host.Set("sfxVolumeSlider", "-10");
        Host.Set("directToggle", "off");
        Host.Set("relativeToggle", "on");
        Host.Set("vibrateOnToggle", "off");
        // Relative control and no vibration are chosen by switching each pair of toggles.
        Host.Set("vibrateOffToggle", "on");
        // Next from the default English gives German, so the settings header becomes
        // "Einstellungen".
        Host.Send("MenuScreenController", "OnNextLanguageClicked");
        Host.Wait(0.5f);
        Assert.Equal("Einstellungen", Scene.Text("settingsHeaderTxt"));
        Assert.True(Menu.musicMixerGroup.audioMixer.GetFloat("MusicVolume", out float heard) && heard == -80f);
        // Closing settings saves them; the second start must show German, the same volumes and the
        // same toggles.
        Host.Send("MenuScreenController", "HideSettingsContainer");

        Host.Start(save);
        Host.Wait(1.5f);
        Assert.Equal("Einstellungen", Scene.Text("settingsHeaderTxt"));
        Assert.True(Menu.musicMixerGroup.audioMixer.GetFloat("MusicVolume", out heard) && heard == -80f);
        Host.Send("MenuScreenController", "ShowSettingsContainer");
        Assert.Equal("DEUTSCH", Scene.Text("languageTxt"));
        Assert.Equal(-80f, Menu.musicVolumeSlider.value);
        Assert.Equal(-10f, Menu.sfxVolumeSlider.value);
        Assert.True(Menu.relativeToggle.isOn && !Menu.directToggle.isOn);
        Assert.True(Menu.vibrateOffToggle.isOn && !Menu.vibrateOnToggle.isOn);
    }

    [Fact]
    public void QuittingWithSettingsOpenSavesThem()
    {
        StartMenu();
        Host.Send("MenuScreenController", "ShowSettingsContainer");
        Host.Send("MenuScreenController", "OnPreviousLanguageClicked");
        Host.Wait(0.5f);
        // Quitting while settings are open saves them too, so the language chosen with Previous,
        // Portuguese, is stored as "pt".
        Application.Quit();
        Assert.Equal("pt", ApplicationModel.Settings.Language);
    }

    [Fact]
    public void LanguageWrapsPastBothEnds()
    {
        StartMenu();
        Host.Send("MenuScreenController", "ShowSettingsContainer");
        // Previous from English wraps to Portuguese at the end of the list, and Next from
        // Portuguese wraps back to English.
        Host.Send("MenuScreenController", "OnPreviousLanguageClicked");
        Host.Wait(0.5f);
        Assert.Equal("PORTUGUÊS", Scene.Text("languageTxt"));
        Assert.Equal("Opções", Scene.Text("settingsHeaderTxt"));
        Host.Send("MenuScreenController", "OnNextLanguageClicked");
        Host.Wait(0.5f);
        Assert.Equal("ENGLISH", Scene.Text("languageTxt"));
        Assert.Equal("Settings", Scene.Text("settingsHeaderTxt"));
    }

    [Fact]
    public void NewUserNameStartsTheDailyRunAndTheSameNameAgainIsTaken()
    {
        StartMenu();
        Host.Send("MenuScreenController", "StartGameDaily");
        // Cancelling the name dialog leaves no user, so UserID stays -1.
        Host.Send("MenuScreenController", "OnCreateManualUserCancelBtnClicked");
        Assert.Equal(-1, ApplicationModel.UserInfo.UserID);
        Host.Send("MenuScreenController", "StartGameDaily");
        // The next daily start opens the name dialog again and stays on scene 0.
        Assert.True(Scene.Active("nameChangeContainer"));
        Assert.Equal(0, EngineHost.LoadedScene);
        Host.Set("nameInput", "Alice");
        Host.Send("MenuScreenController", "OnCreateManualUserBtnClicked");
        Host.Wait(0.5f);
        Assert.Equal(1, EngineHost.LoadedScene);
        Assert.Equal(GameMode.DailyRun, ApplicationModel.CurrentGameMode);
        // The created name is saved under UserNameV1 with LoginMode Manual.
        Assert.Equal("Alice", PlayerPrefs.GetString("UserNameV1"));
        Assert.Equal("Manual", PlayerPrefs.GetString("LoginMode"));

        // Back to the menu in the same process, where the same name is sent again.
        Application.LoadLevelAsync(0);
        Host.Wait(0.5f);
        Host.Set("nameInput", "Alice");
        Host.Send("MenuScreenController", "OnCreateManualUserBtnClicked");
        Host.Wait(0.1f);
        // The server already holds Alice, so the dialog reports the name as taken and the menu
        // stays on scene 0.
        Assert.Equal("This name is taken.", Scene.Text("dialogMessage"));
        Assert.Equal(0, EngineHost.LoadedScene);
    }

    [Theory]
    [InlineData("   ", true, "Use at least one letter or digit.")]
    [InlineData("Bob", false, "No internet connection.")]
    public void UserNameErrorKeepsTheNameDialogOpen(string name, bool online, string error)
    {
        StartMenu();
        // Online is set before the click: a blank name fails its letter-or-digit check while
        // online, and "Bob" fails only for lack of a connection.
        GameServer.Online = online;
        Host.Send("MenuScreenController", "StartGameDaily");
        Host.Set("nameInput", name);
        Host.Send("MenuScreenController", "OnCreateManualUserBtnClicked");
        Host.Wait(0.1f);
        Assert.Equal(error, Scene.Text("dialogMessage"));
        Assert.True(Scene.Active("nameChangeContainer"));
        // On either error no name is saved.
        Assert.Equal("", PlayerPrefs.GetString("UserNameV1"));
        // Submitting the dialog closes it while the name dialog stays open.
        Host.Send("Dialog", "Submit");
        Assert.False(Scene.Active("Dialog"));
    }

    /// <summary>Each start is an app open; the fifth shows the popup, whose answer closes it and decides whether it is
    /// shown again five opens later.</summary>
    [Theory]
    [InlineData(ApplicationModel.RateApp.RateAppReaction.AskLater, true)]
    [InlineData(ApplicationModel.RateApp.RateAppReaction.NeverAgain, false)]
    public void TheFifthStartShowsTheRateAppPopupAndTheAnswerDecidesWhetherItIsShownAgain(ApplicationModel.RateApp.RateAppReaction reaction, bool askedAgain)
    {
        // Five starts on one save, where only the fifth shows the popup.
        for (int open = 1; open <= 5; open++)
        {
            Host.Start(SaveFile.Location);
            Host.Wait(0.5f);
            Assert.Equal(open == 5, Scene.Active("rateAppOverlay"));
        }
        // The reaction is sent as its integer value in text form.
        Host.Send("MenuScreenController", "RateAppReaction", ((int)reaction).ToString());
        Assert.False(Scene.Active("rateAppOverlay"));
        for (int open = 1; open <= 5; open++)
        {
            Host.Start(SaveFile.Location);
            Host.Wait(0.5f);
            // After AskLater the popup returns on the fifth of the next five starts; after
            // NeverAgain it never does.
            Assert.Equal(askedAgain && open == 5, Scene.Active("rateAppOverlay"));
        }
    }

    [Fact]
    public void EscapeOpensTheExitDialogWhoseCancelRestoresTime()
    {
        StartMenu();
        Host.Key(KeyCode.Escape);
        Assert.True(AndroidActivity.Current.ExitDialogOpen);
        Assert.Equal(0f, Time.timeScale);
        // Declining the dialog restores time within 0.1 s and does not quit.
        AndroidActivity.Current.AnswerExitDialog(false);
        Host.Wait(0.1f);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(EngineHost.QuitRequested);

        Host.Key(KeyCode.Escape);
        // Accepting quits at once, with no wait needed.
        AndroidActivity.Current.AnswerExitDialog(true);
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void TheGiftPanelClosesAndTimeResumes()
    {
        StartMenu();
        Scene.Get("CZLB").SetActive(true);
        // The gift panel is shown and time is stopped by hand, so ExitCZLB is seen to undo both.
        Time.timeScale = 0;
        Host.Send("MenuScreenController", "ExitCZLB");
        Assert.False(Scene.Active("CZLB"));
        // Closing the gift panel shows PUSE.
        Assert.True(Scene.Active("PUSE"));
        Assert.Equal(1f, Time.timeScale);
    }
}
