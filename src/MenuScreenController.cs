/*
 * Runs the main menu scene. On the first load it seeds local data, loads settings and language,
 * sets up item tables and starts the login flow; on later loads it starts from a health check.
 * Login callbacks decide whether the daily-run and high-score buttons are enabled. Each section is
 * a full-screen panel: a Show method places it one panel-size off screen, a MovePanels method
 * slides it and the home panel together, and a completion method, named by string, hides the panel
 * left behind. High scores are paged in as the list scrolls, and cards are synced and then laid
 * out in a grid. A seven-step daily gift, a VIP gift and the start of a normal run read and write
 * PlayerPrefs counters and StaticData totals.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Zalletec.BussinessInstrument;
using Zalletec.Common;

using Umeng;
using System.Text.RegularExpressions;

public class MenuScreenController : SceneController
{

    [Header("Home")]
    public IconButton startGameBtn;
    public TextI18N startGameBtnTxt;
    public IconButton highScoreBtn;
    public Text highScoreBtnTxt;
    public IconButton showAchievementsBtn;
    public IconButton showCardsBtn;
    /// <summary>
    /// Shown by ShowUnicornSpeechBubble with one of eight random lines. Its width is held to at
    /// most 130 units.
    /// </summary>
    public RectTransform unicornSpeechBubble;
    public Text unicornSpeechBubbleTxt;

    [Header("Start Game")]
    public TextI18N startGameHeaderTxt;
    public IconButton startNormalGameBtn;
    public TextI18N startNormalGameBtnTxt;
    public IconButton startDailyGameBtn;
    public TextI18N startDailyGameBtnTxt;
    public TextI18N startNormalGameDescTxt;
    public TextI18N startDailyGameDescTxt;
    /// <summary>
    /// Enabled while login is still pending on a reopen. Every login callback disables it and sets
    /// startDailyGameBtnImage to startDailyGameBtnDoneSprite.
    /// </summary>
    public Animator startDailyGameBtnAnim;
    public Sprite startDailyGameBtnDoneSprite;
    public Image startDailyGameBtnImage;

    [Header("Highscore Game")]
    public TextI18N highscoreHeaderTxt;
    public TextI18N globalBtnTxt;
    public TextI18N dailyBtnTxt;
    public TextI18N localBtnTxt;

    [Header("Settings")]
    public TextI18N settingsHeaderTxt;
    public TextI18N settingsVolumeTxt;
    public TextI18N settingsMusicTxt;
    public TextI18N settingsSFXTxt;
    public TextI18N settingsControlsTxt;
    public TextI18N settingsControlsAbsoluteTxt;
    public TextI18N settingsControlsRelativeTxt;
    public TextI18N settingsVibrateTxt;
    public TextI18N settingsVibrateOnTxt;
    public TextI18N settingsVibrateOffTxt;
    public TextI18N settingsLanguageTxt;
    /// <summary>
    /// The mixers behind these groups expose the MusicVolume and SfxVolume parameters. Start, the
    /// slider handlers and SaveSettings write those values in decibels.
    /// </summary>
    public AudioMixerGroup musicMixerGroup;
    public AudioMixerGroup sfxMixerGroup;
    public TextI18N moreGamesBtnTxt;
    public TextI18N settingsGooglePlaySignInOutTxt;

    [Header("Credits")]
    public TextI18N creditsHeaderTxt;
    public TextI18N creditsBtnTxt;
    public Text namesTxt;

    [Header("Container")]
    public GameObject homeContainer;
    public GameObject highscoreContainer;
    public GameObject startGameContainer;
    public GameObject cardsContainer;
    public GameObject settingsContainer;
    public GameObject creditsContainer;
    public GameObject nameChangeContainer;

    public GameObject levelLoadingContainer;
    public GameObject generalActivityIndicator;
    public GameObject infoContainer;
    public GameObject actionContainer;

    public GameObject vipGiftContainer;//VIP礼包按钮栏;
    public GameObject everyDayGiftContainer;

    /// <summary>
    /// ExitCZLB hides this and shows PUSE. ShowHomerContainerAgain_CZLB swaps it back out for the
    /// home container.
    /// </summary>
    public GameObject CZLB;
    public GameObject PUSE;

    [Header("Moving Panels")]
    public RectTransform homePanel;
    public RectTransform highscorePanel;
    public RectTransform startGamePanel;
    public RectTransform cardsPanel;
    public RectTransform settingsPanel;
    public RectTransform creditsPanel;
    public RectTransform infoPanel;
    public RectTransform actionPanel;

    public RectTransform vipGiftPanel;       //VIP界面
    public GameObject everyDayGiftPanel;


    [Header("Name Change")]
    public bool deleteUserName;
    public InputField nameInput;
    public GameObject nameChangeActivity;

    [Header("HighScore")]
    public GameObject highScoreRowPrefab;
    public GameObject highScoreTableContainer;
    public GameObject highScoreActivity;
    public ScrollRect highScoreScrollRect;

    /// <summary>
    /// Inspector switch read in Awake. When set, the local cards file is deleted before
    /// CardsService is initialised.
    /// </summary>
    public bool deleteCardsFile;
    public GameObject friendsOptions;
    public Text friendsOptionsTxt;
    public RectTransform highScoreTableWrapper;

    [Header("Cards")]
    public RectTransform cardsRelativeDimensions;
    public GameObject cardsTable;
    public GameObject cardsActivityIndicator;
    public Transform cardDetailsPanel;
    public Image cardDetailsPanelImage;
    public TextI18N cardsHeaterTxt;

    [Header("Prefabs")]
    public GameObject cardPrefab;
    public GameObject unknownCardPrefab;
    /// <summary>
    /// HideCardDetails calls HideMe on this without a null check, so it must be assigned before the
    /// details panel can be closed.
    /// </summary>
    public CardDetailsController CurrentCardDetails { get; set; }

    [Header("DevInput")]
    public InputField room;
    public Toggle generateRandomLoot;
    public Toggle isTestBoss;
    public InputField difficulty;
    public Toggle generateMoreRandomLoot;

    [Header("Settings")]
    public Slider musicVolumeSlider;
    public Slider sfxVolumeSlider;
    public Toggle directToggle;
    public Toggle relativeToggle;
    public Text languageTxt;
    public Toggle vibrateOnToggle;
    public Toggle vibrateOffToggle;

    /// <summary>
    /// The order here is the order the language arrows cycle through. Each ID is compared with
    /// ApplicationModel.Settings.Language, and the chosen ID is what SaveSettings stores.
    /// </summary>
    public List<LanguageEntry> languageList = new List<LanguageEntry>(new LanguageEntry[]
    {
        new LanguageEntry("en", "English"),
        new LanguageEntry("de", "Deutsch"),
        new LanguageEntry("fr", "français"),
        new LanguageEntry("es", "español"),
        new LanguageEntry("it", "italiano"),
        new LanguageEntry("ru", "русский"),
        new LanguageEntry("pt", "português")
    });
    /// <summary>
    /// Index into languageList. ShowSettingsContainer sets it from the saved language, the arrow
    /// handlers step it with wrap-around, and SaveSettings reads the ID it points to.
    /// </summary>
    private int currentLanguageIndex = 0;
    /// <summary>
    /// Index into friendsOptionsList: 0 selects "friends" and 1 selects "all". The arrow handlers
    /// wrap it at both ends.
    /// </summary>
    private int currenthighScoreTopOptionIndex = 0;
    /// <summary>
    /// Each entry is both a friendsMode value and the suffix of a "friendsOptions." translation
    /// key, so renaming an entry changes both.
    /// </summary>
    public List<string> friendsOptionsList = new List<string>(new string[] { "friends", "all" });
    /// <summary>
    /// Static, so the result of FriendsLoaded survives reloads of the menu scene.
    /// HighScoreBtnClicked shows the friends filter only when this is true and the friends list is
    /// still non-empty.
    /// </summary>
    private static bool friendsAvailable = false;

    [Header("LoginController")]
    public LoginController loginController;

    [Header("LoadingOverlay")]
    public Text loadingDisclaimer;

    [Header("LandScape")]
    public GameObject landScapeContainer;
    public GameObject landScapeFront;
    public GameObject landScapeMid;
    public GameObject landScapeBack;
    public GameObject landsCapeStars;
    public GameObject ufoMover;

    [Header("Rate App")]
    public GameObject rateAppOverlay;
    /// <summary>
    /// Inspector switch read in Awake. When set, the rate-app state is reset before InitServices
    /// asks whether to show the popup.
    /// </summary>
    public bool resetRateApp;

    /// <summary>
    /// When this is "friends", StartLoadHighScore calls the friends query. Any other value loads
    /// the global list.
    /// </summary>
    private string friendsMode = "all";
    /// <summary>
    /// Distances in UI units from the top of highScoreTableWrapper. The larger one leaves room for
    /// the friends filter row above the table.
    /// </summary>
    private float highScoreWrapperFriends = 120f;
    private float highScoreWrapperNoFriends = 85f;

    /// <summary>
    /// Shared by every panel and landscape tween, so the slides and the parallax layers start and
    /// finish together.
    /// </summary>
    private iTween.EaseType panelEaseType = iTween.EaseType.easeOutCirc;
    private float panelMoveTime = 0.5f;

    /// <summary>
    /// The next page to request, counting from 1. It is advanced only by a successful
    /// LoadHighScoreCallback, so a failed page is requested again.
    /// </summary>
    private int page = 1;
    /// <summary>
    /// The rank written into the next row. It keeps counting across pages and is reset to 1
    /// whenever the table is cleared.
    /// </summary>
    private int currentScoreRow = 1;
    /// <summary>
    /// Static, so the first-initialisation branch in Awake runs once per app process. Later menu
    /// loads take the HandleMenuSceneOpen path.
    /// </summary>
    public static bool isInitialized = false;
    /// <summary>
    /// The unscaled time before which scrolling may not start another page request.
    /// HighScoreScrollbarValueChanged sets it 2 seconds ahead.
    /// </summary>
    private float nextHighScorePage = 0f;
    /// <summary>
    /// Set by SocialRegisterFailed while online. StartGameDaily then opens the name overlay instead
    /// of starting the run.
    /// </summary>
    private bool openManualUserOverlay;
    /// <summary>
    /// Cleared when a page comes back empty, after which StartLoadHighScore stops calling the
    /// service. It is set again when the general or daily list reloads.
    /// </summary>
    private bool moreDataAvailable = true;    

    /// <summary>
    /// Track which section is on screen. Each flag is set when its slide completes or its panel
    /// opens, and cleared when leaving.
    /// </summary>
    private bool homeActive;
    private bool highScoreActive;
    private bool settingsActive;
    private bool startGameActive;
    private bool creditsActive;
    private bool cardsActive;

    /// <summary>
    /// Only the first row that carries the current user's ID is highlighted. This flag and
    /// bestUserScorePosition are reset whenever the general or daily list reloads.
    /// </summary>
    private bool bestUserScoreFound;
    private RectTransform bestUserScorePosition;
    /// <summary>
    /// Guard against overlapping page requests. It is set at the start of StartLoadHighScore and
    /// cleared by the callback or by the no-more-data branch.
    /// </summary>
    private bool highScoreLoading;
    /// <summary>
    /// One of "general", "daily" or "local". Scroll paging skips "local", and the friends arrows
    /// reload "daily" or fall back to "general".
    /// </summary>
    private string mode;

    [Header("EveryDayGift")]
    public GameObject[] haveGfitImage;
    /// <summary>
    /// Indexed by the everyDay counter (0 to 6), as is haveGfitImage, so both arrays need seven
    /// entries.
    /// </summary>
    public GameObject[] todayImage;
    public Button getGift;
    public Text getGiftText;
    /// <summary>
    /// GetEveryDayGife sets at most one of these per launch, matching the stored everyDay value.
    /// GetEveryDayGifeClick grants the reward for whichever is set.
    /// </summary>
    bool isOneDay;
    bool isTwoDay;
    bool isThreeDay;
    bool isFourDay;
    bool isFiveDay;
    bool isSixDay;
    bool isSevenDay;
    /// <summary>
    /// Captured when GetEveryDayGife starts. Its Day, the day of the month, is what gets stored in
    /// dayTime and GetDayTime.
    /// </summary>
    public DateTime time;
    /// <summary>
    /// Cover object that GetEveryDayGife hides one second after Start.
    /// </summary>
    public GameObject BG;

    public GameObject everyday;

    [Header("VIPgift")]
    public Button VIPButton;
    /// <summary>
    /// BuyVIPClick sets this label and disables VIPButton once the daily VIP grant has been paid
    /// out for the day.
    /// </summary>
    public Text VIPButtonText;

    /// <summary>
    /// Awake runs before Start, so settings and language are ready by the time Start reads the
    /// mixer volumes. The inspector reset switches act before the login step reads the state they
    /// clear.
    /// </summary>
    void Awake()
    {
        // Runs ahead of everything else so that StrengthenData holds its values before the menu or
        // the gift code reads StaticData.
        StartCreateData();
        Debug.Log("MenuScreenController -> Awake");
        // The credits names are shown in upper case whatever was typed into the scene.
        namesTxt.text = namesTxt.text.ToUpper();

        // Restores normal time in case an earlier scene left it paused; Update in this class sets
        // it to 0 on Escape.
        Time.timeScale = 1;
        Application.targetFrameRate = 45;

        if (deleteUserName)
        {
            PlayerPrefs.DeleteKey("UserNameV1");
            PlayerPrefs.DeleteKey("UserIDV1");
        }

        if (resetRateApp)
        {
            ApplicationModel.RateApp.Reset();
        }

        if (deleteCardsFile)
        {
            CardsService.DeleteLocalFile();
        }

        //first initialization
        if (!isInitialized)
        {
            // First load only. The saved user comes first, then settings, and the language is set
            // from the loaded settings before config, analytics and item tables are initialised.
            Debug.Log("MenuScreenController -> First");
            ApplicationModel.UserInfo = loginController.LoadUserPrefs();

            isInitialized = true;          

            ApplicationModel.Settings.Load();
            I18N.Instance.SetLanguage(ApplicationModel.Settings.Language);
            GeneralConfig.Init();
            UmengDataManager();

            ItemFactory.Init();
            ItemDropChanceConfig.Init();

            // DoLogin reports its outcome through one of these callbacks, and each of them calls
            // InitServices and sets the button states.
            StartCoroutine(loginController.DoLogin(SocialRegisterFailed, SocialRegisterSuccess, SocialLoginFailed, SocialLoginSuccess, ManualLoginFailed, ManualLoginSuccess, FriendsLoaded));
            
        }
        else
        {
            // The menu is being re-entered after a run, so only the health check and, if needed, a
            // fresh login are done.
            Debug.Log("MenuScreenController -> Reopen");
            HandleMenuSceneOpen();
        }

        Init();

        // Keeps the device screen from dimming while the menu is open.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        StartCoroutine(ShowUnicornSpeechBubble());
        // The home panel is on screen at load, so the flag starts set.
        homeActive = true;
    }

    private void StartCreateData()
    {

        // GetInt returns the default 100 when the key has never been written, so
        // DataInitialization runs once per install. Writing any other value marks it as done,
        // while InitializationStaticData runs on every menu load.
        if (PlayerPrefs.GetInt("index", 100) == 100) //当这个为100的时候，就是游戏第一次运行
        {
            StrengthenData.Instance.DataInitialization();
            PlayerPrefs.SetInt("index", 520);//数据赋值
        }
        StrengthenData.Instance.InitializationStaticData();
    }

    private void UmengDataManager()
    {
        // Starts Umeng analytics with this key and a fixed channel ID. It is called only from the
        // first-initialisation branch of Awake.
        string key = "YOUR_UMENG_APP_KEY";

        Analytics.StartWithAppKeyAndChannelId(key, "电信");
    }

    private void HandleMenuSceneOpen()
    {
        // Re-checks connectivity on a reopen. New or offline users get a fresh DoLogin while the
        // daily button stays disabled with its animation running; online known users get the
        // button enabled at once. The high-score button follows the online flag either way.
        Debug.Log("HandleMenuSceneOpen");
        StartCoroutine(loginController.DoHealthCheck(delegate(bool success)
        {
            ApplicationModel.UserInfo.IsOnline = success;            
            if (UserService.Instance.IsNewUser() || ApplicationModel.UserInfo.IsOnline == false)
            {
                startDailyGameBtn.SetInteractable(false);
                startDailyGameBtnAnim.enabled = true;
                StartCoroutine(loginController.DoLogin(SocialRegisterFailed, SocialRegisterSuccess, SocialLoginFailed, SocialLoginSuccess, ManualLoginFailed, ManualLoginSuccess, FriendsLoaded));
            }
            else
            {
                startDailyGameBtnAnim.enabled = false;
                startDailyGameBtn.SetInteractable(true);
                startDailyGameBtnImage.sprite = startDailyGameBtnDoneSprite;
            }

            if (ApplicationModel.UserInfo.IsOnline)
            {
                highScoreBtn.SetInteractable(true);
            }
            else
            {
                highScoreBtn.SetInteractable(false);
            }
        })
        );
    }

    // Use this for initialization
    void Start()
    {
        // Applies the saved volumes to the mixers before the settings sliders are ever shown.
        musicMixerGroup.audioMixer.SetFloat("MusicVolume", ApplicationModel.Settings.MusicVolume);
        sfxMixerGroup.audioMixer.SetFloat("SfxVolume", ApplicationModel.Settings.SfxVolume);

        // rect.x and rect.y are the corner's offset from the pivot, so with a centred pivot they
        // are minus half the width and height. For a 720×1280 home panel, panelSize is (-360,
        // -640), and panelSize * 2 is minus one full panel size. Every MovePanels and Show method
        // relies on this value, so they must not run before Start.
        panelSize = new Vector2(homePanel.rect.x, homePanel.rect.y);

        // Decides whether today's gift offer is shown, one second after Start.
        StartCoroutine(GetEveryDayGife());

        // The tutorial flag stays "OPEN" until CloseZQZBjiaoxue writes "CLOSE", after which it is
        // never turned back on here.
        if (PlayerPrefs.GetString("ZQZB") != "CLOSE")
            PlayerPrefs.SetString("ZQZB", "OPEN");//教学默认开启
    }

    /// <summary>
    /// Adds panelSize.y * 2 (minus the panel height) to each y. With a 1280-high centred panel,
    /// home moves from y 0 to -1280 while a start-game panel placed at +1280 arrives at 0.
    /// </summary>
    private void MovePanelsDown(string callback)
    {
        // A null callback becomes an empty string, so the oncomplete entry always holds a string.
        if (callback == null)
        {
            callback = string.Empty;
        }
        MoveLandScapeDown();

        // Only the home tween carries oncomplete, so the completion method runs once for the whole
        // slide.
        iTween.ValueTo(gameObject, iTween.Hash(
                "from", homePanel.anchoredPosition,
                "to", new Vector2(homePanel.anchoredPosition.x, homePanel.anchoredPosition.y + panelSize.y * 2),
                "time", panelMoveTime,
                "onupdate", "MoveHomePanelUpdate",
                "oncomplete", callback,
                "easetype", panelEaseType
            ));

        // The start-game and cards panels ride along only while their containers are active; the
        // others stay where they are.
        if (startGameContainer.activeSelf)
        {
            iTween.ValueTo(gameObject, iTween.Hash(
                "from", startGamePanel.anchoredPosition,
                "to", new Vector2(startGamePanel.anchoredPosition.x, startGamePanel.anchoredPosition.y + panelSize.y * 2),
                "time", panelMoveTime,
                "onupdate", "MoveStartGamePanelUpdate",
                "easetype", panelEaseType
            ));
        }

        if (cardsContainer.activeSelf)
        {
            iTween.ValueTo(gameObject, iTween.Hash(
                "from", cardsPanel.anchoredPosition,
                "to", new Vector2(cardsPanel.anchoredPosition.x, cardsPanel.anchoredPosition.y + panelSize.y * 2),
                "time", panelMoveTime,
                "onupdate", "MoveCardsPanelUpdate",
                "easetype", panelEaseType
            ));
        }
    }

    /// <summary>
    /// Mirror of MovePanelsDown: subtracting panelSize.y * 2 moves each panel up by one panel
    /// height. ShowCards places cardsPanel one height below so that it arrives at 0.
    /// </summary>
    private void MovePanelsUp(string callback)
    {
        if (callback == null)
        {
            callback = string.Empty;
        }
        MoveLandScapeUp();

        // The home tween alone carries the callback, as in MovePanelsDown.
        iTween.ValueTo(gameObject, iTween.Hash(
                "from", homePanel.anchoredPosition,
                "to", new Vector2(homePanel.anchoredPosition.x, homePanel.anchoredPosition.y - panelSize.y * 2),
                "time", panelMoveTime,
                "onupdate", "MoveHomePanelUpdate",
                "oncomplete", callback,
                "easetype", panelEaseType
            ));

        if (startGameContainer.activeSelf)
        {
            iTween.ValueTo(gameObject, iTween.Hash(
                "from", startGamePanel.anchoredPosition,
                "to", new Vector2(startGamePanel.anchoredPosition.x, startGamePanel.anchoredPosition.y - panelSize.y * 2),
                "time", panelMoveTime,
                "onupdate", "MoveStartGamePanelUpdate",
                "easetype", panelEaseType
            ));
        }

        if (cardsContainer.activeSelf)
        {
            iTween.ValueTo(gameObject, iTween.Hash(
                "from", cardsPanel.anchoredPosition,
                "to", new Vector2(cardsPanel.anchoredPosition.x, cardsPanel.anchoredPosition.y - panelSize.y * 2),
                "time", panelMoveTime,
                "onupdate", "MoveCardsPanelUpdate",
                "easetype", panelEaseType
            ));
        }
    }

    /// <summary>
    /// Adds panelSize.x * 2 (minus the width) to each x, so everything slides one panel width to
    /// the left. Panels shown from the right start at +width and land at 0.
    /// </summary>
    private void MovePanelsLeft(string callback)
    {
        if (callback == null)
        {
            callback = string.Empty;
        }
        MoveLandScapeLeft();

        // The caller's callback is attached to the home tween only.
        iTween.ValueTo(gameObject, iTween.Hash(
                "from", homePanel.anchoredPosition,
                "to", new Vector2(homePanel.anchoredPosition.x + panelSize.x * 2, homePanel.anchoredPosition.y),
                "time", panelMoveTime,
                "onupdate", "MoveHomePanelUpdate",
                "oncomplete", callback,
                "easetype", panelEaseType
            ));

        // Each side panel moves only while its container is active, so panels not in use keep
        // their off-screen positions.
        if (highscoreContainer.activeSelf)
        {
            iTween.ValueTo(gameObject, iTween.Hash(
                "from", highscorePanel.anchoredPosition,
                "to", new Vector2(highscorePanel.anchoredPosition.x + panelSize.x * 2, highscorePanel.anchoredPosition.y),
                "time", panelMoveTime,
                "onupdate", "MoveHighScorePanelUpdate",
                "easetype", panelEaseType
            ));
        }
        if (settingsContainer.activeSelf)
        {
            iTween.ValueTo(gameObject, iTween.Hash(
                "from", settingsPanel.anchoredPosition,
                "to", new Vector2(settingsPanel.anchoredPosition.x + panelSize.x * 2, settingsPanel.anchoredPosition.y),
                "time", panelMoveTime,
                "onupdate", "MoveSettingsPanelUpdate",
                "easetype", panelEaseType
            ));
        }
        if (creditsContainer.activeSelf)
        {
            iTween.ValueTo(gameObject, iTween.Hash(
                "from", creditsPanel.anchoredPosition,
                "to", new Vector2(creditsPanel.anchoredPosition.x + panelSize.x * 2, creditsPanel.anchoredPosition.y),
                "time", panelMoveTime,
                "onupdate", "MoveCreditsPanelUpdate",
                "easetype", panelEaseType
            ));
        }

        if (infoContainer.activeSelf)
        {
            iTween.ValueTo(gameObject, iTween.Hash(
                "from", infoPanel.anchoredPosition,
                "to", new Vector2(infoPanel.anchoredPosition.x + panelSize.x * 2, infoPanel.anchoredPosition.y),
                "time", panelMoveTime,
                "onupdate", "MoveInfoPanelUpdate",
                "easetype", panelEaseType
            ));
        }//组件点击商店按钮移动

        if (actionContainer.activeSelf)
        {
            iTween.ValueTo(gameObject, iTween.Hash(
                "from", actionPanel.anchoredPosition,
                "to", new Vector2(actionPanel.anchoredPosition.x + panelSize.x * 2, actionPanel.anchoredPosition.y),
                "time", panelMoveTime,
                "onupdate", "MoveActionPanelUpdate",
                "easetype", panelEaseType
            ));
        }//组件点击商店按钮移动
    }

    /// <summary>
    /// Subtracts panelSize.x * 2, moving everything one width to the right; this undoes
    /// MovePanelsLeft and brings in the high-score panel from -width. The high-score panel is
    /// tweened whether or not its container is active, while the other side panels are tweened only
    /// while active.
    /// </summary>
    private void MovePanelsRight(string callback)
    {
        if (callback == null)
        {
            callback = string.Empty;
        }
        MoveLandScapeRight();



        // The caller's callback rides on this home tween.
        iTween.ValueTo(gameObject, iTween.Hash(
                "from", homePanel.anchoredPosition,
                "to", new Vector2(homePanel.anchoredPosition.x - panelSize.x * 2, homePanel.anchoredPosition.y),
                "time", panelMoveTime,
                "onupdate", "MoveHomePanelUpdate",
                "oncomplete", callback,
                "easetype", panelEaseType
            ));

        iTween.ValueTo(gameObject, iTween.Hash(
               "from", highscorePanel.anchoredPosition,
               "to", new Vector2(highscorePanel.anchoredPosition.x - panelSize.x * 2, highscorePanel.anchoredPosition.y),
               "time", panelMoveTime,
               "onupdate", "MoveHighScorePanelUpdate",
               "easetype", panelEaseType
           ));

        if (settingsContainer.activeSelf)
        {
            iTween.ValueTo(gameObject, iTween.Hash(
                "from", settingsPanel.anchoredPosition,
                "to", new Vector2(settingsPanel.anchoredPosition.x - panelSize.x * 2, settingsPanel.anchoredPosition.y),
                "time", panelMoveTime,
                "onupdate", "MoveSettingsPanelUpdate",
                "easetype", panelEaseType
            ));

        }
        if (creditsContainer.activeSelf)
        {
            iTween.ValueTo(gameObject, iTween.Hash(
                "from", creditsPanel.anchoredPosition,
                "to", new Vector2(creditsPanel.anchoredPosition.x - panelSize.x * 2, creditsPanel.anchoredPosition.y),
                "time", panelMoveTime,
                "onupdate", "MoveCreditsPanelUpdate",
                "easetype", panelEaseType
            ));
        }

        //右还原组件商店界面
        if (infoContainer.activeSelf)
        {
            iTween.ValueTo(gameObject, iTween.Hash(
                "from", infoPanel.anchoredPosition,
                "to", new Vector2(infoPanel.anchoredPosition.x - panelSize.x * 2, infoPanel.anchoredPosition.y),
                "time", panelMoveTime,
                "onupdate", "MoveInfoPanelUpdate",
                "easetype", panelEaseType
            ));
        }


        if (actionContainer.activeSelf)
        {
            iTween.ValueTo(gameObject, iTween.Hash(
                "from", actionPanel.anchoredPosition,
                "to", new Vector2(actionPanel.anchoredPosition.x - panelSize.x * 2, actionPanel.anchoredPosition.y),
                "time", panelMoveTime,
                "onupdate", "MoveActionPanelUpdate",
                "easetype", panelEaseType
            ));
        }
    }

    /// <summary>
    /// Up and down slides move the whole landscape 2 world units, in the same direction as the
    /// panels.
    /// </summary>
    private void MoveLandScapeUp()
    {
        iTween.MoveTo(landScapeContainer, iTween.Hash(
                "position", new Vector3(landScapeContainer.transform.position.x, landScapeContainer.transform.position.y + 2f),
                "time", panelMoveTime,
                "easetype", panelEaseType
            ));
    }

    private void MoveLandScapeDown()
    {
        iTween.MoveTo(landScapeContainer, iTween.Hash(
                "position", new Vector3(landScapeContainer.transform.position.x, landScapeContainer.transform.position.y - 2f),
                "time", panelMoveTime,
                "easetype", panelEaseType
            ));
    }

    /// <summary>
    /// Layers shift by different amounts for a parallax effect: front 1, mid 0.5, back and stars
    /// 0.25 world units, in the same direction as the panels.
    /// </summary>
    private void MoveLandScapeLeft()
    {
        iTween.MoveTo(landScapeFront, iTween.Hash(
                "position", new Vector3(landScapeFront.transform.position.x - 1f, landScapeFront.transform.position.y),
                "time", panelMoveTime,
                "easetype", panelEaseType
            ));

        iTween.MoveTo(landScapeMid, iTween.Hash(
                "position", new Vector3(landScapeMid.transform.position.x - 0.5f, landScapeMid.transform.position.y),
                "time", panelMoveTime,
                "easetype", panelEaseType
            ));

        iTween.MoveTo(landScapeBack, iTween.Hash(
                "position", new Vector3(landScapeBack.transform.position.x - 0.25f, landScapeBack.transform.position.y),
                "time", panelMoveTime,
                "easetype", panelEaseType
            ));

        iTween.MoveTo(landsCapeStars, iTween.Hash(
                "position", new Vector3(landsCapeStars.transform.position.x - 0.25f, landsCapeStars.transform.position.y),
                "time", panelMoveTime,
                "easetype", panelEaseType
            ));
    }

    /// <summary>
    /// Exact reverse of MoveLandScapeLeft, so a left slide followed by a right slide returns every
    /// layer to where it was.
    /// </summary>
    private void MoveLandScapeRight()
    {
        iTween.MoveTo(landScapeFront, iTween.Hash(
                "position", new Vector3(landScapeFront.transform.position.x + 1f, landScapeFront.transform.position.y),
                "time", panelMoveTime,
                "easetype", panelEaseType
            ));

        iTween.MoveTo(landScapeMid, iTween.Hash(
                "position", new Vector3(landScapeMid.transform.position.x + 0.5f, landScapeMid.transform.position.y),
                "time", panelMoveTime,
                "easetype", panelEaseType
            ));

        iTween.MoveTo(landScapeBack, iTween.Hash(
                "position", new Vector3(landScapeBack.transform.position.x + 0.25f, landScapeBack.transform.position.y),
                "time", panelMoveTime,
                "easetype", panelEaseType
            ));

        iTween.MoveTo(landsCapeStars, iTween.Hash(
                "position", new Vector3(landsCapeStars.transform.position.x + 0.25f, landsCapeStars.transform.position.y),
                "time", panelMoveTime,
                "easetype", panelEaseType
            ));
    }

    /// <summary>
    /// These setters are called by name from the "onupdate" entries of iTween.ValueTo with the
    /// tweened Vector2. Renaming one means changing the matching string.
    /// </summary>
    private void MoveHomePanelUpdate(Vector2 value)
    {
        homePanel.anchoredPosition = value;
    }

    private void MoveStartGamePanelUpdate(Vector2 value)
    {
        startGamePanel.anchoredPosition = value;
    }

    private void MoveHighScorePanelUpdate(Vector2 value)
    {
        highscorePanel.anchoredPosition = value;
    }

    private void MoveCardsPanelUpdate(Vector2 value)
    {
        cardsPanel.anchoredPosition = value;
    }

    private void MoveSettingsPanelUpdate(Vector2 value)
    {
        settingsPanel.anchoredPosition = value;
    }

    private void MoveCreditsPanelUpdate(Vector2 value)
    {
        creditsPanel.anchoredPosition = value;
    }

    private void MoveInfoPanelUpdate(Vector2 value)
    {
        infoPanel.anchoredPosition = value;
    }

    private void MoveActionPanelUpdate(Vector2 value)
    {
        actionPanel.anchoredPosition = value;
    }

    /// <summary>
    /// Waits 2.5 s, shows a random line for 3 s, then fires the hide animation and deactivates the
    /// bubble a second later. Random.Range with int bounds excludes the upper one, so the keys used
    /// run from 1 to 8.
    /// </summary>
    IEnumerator ShowUnicornSpeechBubble()
    {
        yield return new WaitForSeconds(2.5f);
        unicornSpeechBubble.gameObject.SetActive(true);
        unicornSpeechBubbleTxt.text = I18N.Instance.Get("unicorn.conversation." + UnityEngine.Random.Range(1, 9));
        ContentSizeFitter sizeFitter = unicornSpeechBubble.GetComponent<ContentSizeFitter>();
        // If the bubble grew wider than 130, the fitter stops controlling the width and the width
        // is clamped to 130. Otherwise the fitter keeps sizing it to the text.
        if (unicornSpeechBubble.sizeDelta.x > 130)
        {
            sizeFitter.horizontalFit = ContentSizeFitter.FitMode.Unconstrained;
            unicornSpeechBubble.sizeDelta = new Vector2(130, unicornSpeechBubble.sizeDelta.y);
        }
        else
        {
            sizeFitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
        }
        yield return new WaitForSeconds(3f);
        unicornSpeechBubble.GetComponent<Animator>().SetTrigger("hide");
        yield return new WaitForSeconds(1f);
        unicornSpeechBubble.gameObject.SetActive(false);
    }

    /// <summary>
    /// Copies the developer inputs into ApplicationModel.DevInput. StartGameNormal calls it just
    /// before the level loads, so the run sees the current field values.
    /// </summary>
    void HandleDevInput()
    {
        Debug.Log("HandleDevInput");
        ApplicationModel.DevInput.Room = room.text;
        Debug.Log("room");
        ApplicationModel.DevInput.Difficulty = difficulty.text;
        ApplicationModel.DevInput.GenerateRandomLoot = generateRandomLoot.isOn;
        ApplicationModel.DevInput.GenerateMoreRandomLoot = generateMoreRandomLoot.isOn;
        ApplicationModel.DevInput.IsTestBoss = isTestBoss.isOn;
    }

    public override void InitStaticI18N()
    {
    }

    #region _Login_Register

    /// <summary>
    /// If registration fails while online, the manual name overlay is queued for the next daily
    /// start instead of opening now. Services start either way, so that local cards and
    /// achievements work.
    /// </summary>
    public void SocialRegisterFailed()
    {
        // Online: the daily button is enabled, and the name overlay is queued for the next daily
        // start.
        if (ApplicationModel.UserInfo.IsOnline)
        {
            startDailyGameBtn.SetInteractable(true);
            startDailyGameBtnAnim.enabled = false;
            startDailyGameBtnImage.sprite = startDailyGameBtnDoneSprite;
            openManualUserOverlay = true;
            InitServices();
        }
        else
        {
            // Offline: both online-only buttons end up disabled.
            InitServices();

            startDailyGameBtnAnim.enabled = false;
            startDailyGameBtn.SetInteractable(false);
            startDailyGameBtnImage.sprite = startDailyGameBtnDoneSprite;
            highScoreBtn.SetInteractable(false);
        }
    }

    /// <summary>
    /// Registration through the social login succeeded, so both the high-score and daily buttons
    /// are enabled.
    /// </summary>
    public void SocialRegisterSuccess()
    {
        highScoreBtn.SetInteractable(true);
        InitServices();
        startDailyGameBtnAnim.enabled = false;
        startDailyGameBtn.SetInteractable(true);
        startDailyGameBtnImage.sprite = startDailyGameBtnDoneSprite;
    }

    /// <summary>
    /// The high-score and daily buttons follow the online flag, so an online user keeps both even
    /// though social login failed.
    /// </summary>
    public void SocialLoginFailed()
    {
        InitServices();
        highScoreBtn.SetInteractable(ApplicationModel.UserInfo.IsOnline);
        startDailyGameBtn.SetInteractable(ApplicationModel.UserInfo.IsOnline);
        startDailyGameBtnAnim.enabled = false;
        startDailyGameBtnImage.sprite = startDailyGameBtnDoneSprite;
    }

    /// <summary>
    /// The high-score button is always enabled here, while the daily button still depends on the
    /// online flag.
    /// </summary>
    public void SocialLoginSuccess()
    {
        InitServices();
        startDailyGameBtn.SetInteractable(ApplicationModel.UserInfo.IsOnline);
        startDailyGameBtnAnim.enabled = false;
        startDailyGameBtnImage.sprite = startDailyGameBtnDoneSprite;
        highScoreBtn.SetInteractable(true);
    }

    /// <summary>
    /// After a failed manual login the high-score button is disabled; the daily button follows the
    /// online flag.
    /// </summary>
    public void ManualLoginFailed()
    {
        highScoreBtn.SetInteractable(false);
        InitServices();
        startDailyGameBtn.SetInteractable(ApplicationModel.UserInfo.IsOnline);
        startDailyGameBtnAnim.enabled = false;
        startDailyGameBtnImage.sprite = startDailyGameBtnDoneSprite;
    }

    public void ManualLoginSuccess()
    {
        highScoreBtn.SetInteractable(true);
        InitServices();
        startDailyGameBtn.SetInteractable(ApplicationModel.UserInfo.IsOnline);
        startDailyGameBtnAnim.enabled = false;
        startDailyGameBtnImage.sprite = startDailyGameBtnDoneSprite;
    }

    /// <summary>
    /// Reached from the name overlay's cancel button after ApplicationModel.UserInfo has been
    /// replaced with the anonymous user.
    /// </summary>
    public void ManualRegisterFailed()
    {
        InitServices();
        highScoreBtn.SetInteractable(ApplicationModel.UserInfo.IsOnline);
        startDailyGameBtn.SetInteractable(ApplicationModel.UserInfo.IsOnline);
        startDailyGameBtnAnim.enabled = false;
        startDailyGameBtnImage.sprite = startDailyGameBtnDoneSprite;
    }

    /// <summary>
    /// Reached when CreateManualUser succeeds. It goes straight on to the daily run that the queued
    /// name overlay had been holding back.
    /// </summary>
    public void ManualRegisterSuccess()
    {
        InitServices();
        highScoreBtn.SetInteractable(true);
        startDailyGameBtn.SetInteractable(ApplicationModel.UserInfo.IsOnline);
        startDailyGameBtnAnim.enabled = false;
        startDailyGameBtnImage.sprite = startDailyGameBtnDoneSprite;
        StartGameDailyInternal();
    }

    /// <summary>
    /// Passed to HandleShowAchievements as its failure callback; it changes nothing here.
    /// </summary>
    public void SocialSwitchFailed()
    {

    }

    /// <summary>
    /// Passed to HandleShowAchievements as its success callback. It restarts the services for the
    /// possibly new user and resets the buttons.
    /// </summary>
    public void SocialSwitchSuccess()
    {
        InitServices();
        highScoreBtn.SetInteractable(true);
        startDailyGameBtn.SetInteractable(ApplicationModel.UserInfo.IsOnline);
        startDailyGameBtnAnim.enabled = false;
        startDailyGameBtnImage.sprite = startDailyGameBtnDoneSprite;
    }

    public void FriendsLoaded()
    {
        // Friends mode becomes the default only when the signed-in social user has at least one
        // friend; otherwise the global list is used.
        if (Social.localUser.friends != null && Social.localUser.friends.Length > 0)
        {
            friendsAvailable = true;
            friendsMode = "friends";
        }
        else
        {
            friendsAvailable = false;
            friendsMode = "all";
        }
    }

    /// <summary>
    /// Every login outcome calls this, so the achievements and cards services always start with the
    /// current UserInfo. The rate-app check runs on each call, and the overlay is shown when
    /// AppOpenend returns true.
    /// </summary>
    void InitServices()
    {
        AchievementsService.Init(ApplicationModel.UserInfo);
        CardsService.Init(ApplicationModel.UserInfo, false);
        //rate the app?
        bool rateMePopup = ApplicationModel.RateApp.AppOpenend();

        if (rateMePopup)
        {
            Debug.Log("Rate me popup time!!!");
            rateAppOverlay.SetActive(true);
        }
        else
        {
            Debug.Log("No rate me popup");
        }
    }

    /// <summary>
    /// The int comes from the overlay buttons and is compared with the RateAppReaction enum values.
    /// Any other value records nothing, but the overlay is still closed.
    /// </summary>
    public void RateAppReaction(int reaction)
    {
        switch (reaction)
        {
            case (int)ApplicationModel.RateApp.RateAppReaction.Yes:
                ApplicationModel.RateApp.PopUpReaction(ApplicationModel.RateApp.RateAppReaction.Yes);
                break;
            case (int)ApplicationModel.RateApp.RateAppReaction.AskLater:
                ApplicationModel.RateApp.PopUpReaction(ApplicationModel.RateApp.RateAppReaction.AskLater);
                break;
            case (int)ApplicationModel.RateApp.RateAppReaction.NeverAgain:
                ApplicationModel.RateApp.PopUpReaction(ApplicationModel.RateApp.RateAppReaction.NeverAgain);
                break;
        }
        rateAppOverlay.SetActive(false);
    }

    public void OnCreateManualUserBtnClicked()
    {
        // The pattern is not anchored, so one letter or digit anywhere is enough: "a!!" passes,
        // while "!!" and an empty field show the format error.
        if (Regex.IsMatch(nameInput.text, "[a-zA-Z0-9]+", RegexOptions.IgnoreCase))
        {
            CreateManualUser();
        }
        else
        {
            DialogManager.Instance.ShowSubmitDialog(I18N.Instance.Get("error.title"), I18N.Instance.Get("error.user_name_format"), delegate (bool result) { });
        }
    }

    public void OnCreateManualUserCancelBtnClicked()
    {
        // Builds an anonymous user with ID -1 and no name or mode before reporting the failure.
        ApplicationModel.UserInfo = new UserInfo(-1, null, null, null, true);
        ManualRegisterFailed();
    }

    void CreateManualUser()
    {
        // The activity indicator stays up until the backend answers.
        nameChangeActivity.SetActive(true);
        String userName = nameInput.text;

        UserService.Instance.SaveUserInfo(userName, UserInfo.LoginMode.Manual, userName, delegate (Int32 userID, BackendService.ErrorType error)
        {
            nameChangeActivity.SetActive(false);
            Debug.Log("UserID: " + userID);
            if (error == BackendService.ErrorType.NoError)
            {
                // Writes the same keys that Awake deletes when deleteUserName is set, before the
                // in-memory UserInfo is replaced.
                PlayerPrefs.SetInt("UserIDV1", userID);
                PlayerPrefs.SetString("UserNameV1", userName);
                PlayerPrefs.SetString("LoginMode", UserInfo.LoginMode.Manual.ToString());
                PlayerPrefs.SetString("Alias", userName);



                ApplicationModel.UserInfo = new UserInfo(userID, userName, UserInfo.LoginMode.Manual, userName, true);

                nameChangeContainer.SetActive(false);
                // The overlay is closed before ManualRegisterSuccess starts the daily run.
                ManualRegisterSuccess();
            }
            else if (error == BackendService.ErrorType.UserExists)
            {
                // The name is taken. The overlay stays open so another name can be tried.
                DialogManager.Instance.ShowSubmitDialog(I18N.Instance.Get("error.title"), I18N.Instance.Get("error.user_name_exists"), delegate (bool result) { });
            }
            else
            {
                // Every other error is reported as a connection problem.
                DialogManager.Instance.ShowSubmitDialog(I18N.Instance.Get("error.title"), I18N.Instance.Get("error.no_inet_connection"), delegate (bool result) { });
            }
        });
    }

    #endregion

    #region _Menu_Functions

    /// <summary>
    /// Places the start-game panel one panel height above (-rect.y * 2 is +1280 for a 1280-high
    /// centred panel), then slides everything down so it arrives at y 0.
    /// </summary>
    public void ShowStartGameContainer()
    {
        Debug.Log("开始游戏进入游戏！！");
        homeActive = false;
        startGamePanel.anchoredPosition = new Vector2(0f, -homePanel.rect.y * 2f);
        startGameContainer.SetActive(true);
        MovePanelsDown("ShowStartGameContainerComplete");
    }

    public void ShowStartGameContainerComplete()
    {
        // Runs when the slide finishes; the home container is hidden only after it has left the
        // screen.
        homeContainer.SetActive(false);
        startGameActive = true;
    }

    /// <summary>
    /// Three ways back. While AttributeUP.IsInfoShow is set, the panel returns to the info
    /// container; while StartGameBuyProps.isAction is set, it returns to the action container.
    /// Otherwise it slides back up to home. Each flag is cleared once used.
    /// </summary>
    public void HideStartGameCotnainer()
    {
        if (AttributeUP.IsInfoShow)
        {
            infoContainer.SetActive(true);
            startGameContainer.SetActive(false);
            // Sets the world position from the stored static, unlike the other transitions, which
            // set anchoredPosition.
            startGamePanel.transform.position = AttributeUP.panelSize;
            AttributeUP.IsInfoShow = false;
        }

        else if (StartGameBuyProps.isAction)
        {
            actionContainer.SetActive(true);
            startGameContainer.SetActive(false);
            startGamePanel.transform.position = StartGameBuyProps.shopPanelSize;

            StartGameBuyProps.isAction = false;
        }

        else
        {
            // Home is made active before the slide so that it is visible as it comes down.
            homeContainer.SetActive(true);
            MovePanelsUp("HideStartGameContainerComplete");
            startGameActive = false;
        }
    }

    private void HideStartGameContainerComplete()
    {
        startGameContainer.SetActive(false);
        homeActive = true;
    }

    /// <summary>
    /// Completion method for ShowCards. The grid is rebuilt only after the panel has finished
    /// sliding in.
    /// </summary>
    private void CardsContainerVisible()
    {
        homeContainer.SetActive(false);
        StartCoroutine(LoadMyCards());
        cardsActive = true;
    }

    /// <summary>
    /// Clears the grid, shows the spinner only when a sync is due, and waits for the end of the
    /// frame so the spinner is drawn. It then builds one cell per card from GetMyCards inside the
    /// Sync callback.
    /// </summary>
    public IEnumerator LoadMyCards()
    {
        // Destroy takes effect at the end of the frame, so childCount does not shrink during the
        // loop and every index stays valid.
        for (int i = 0; i < cardsTable.transform.childCount; i++)
        {
            Destroy(cardsTable.transform.GetChild(i).gameObject);
        }

        if (CardsService.Instance.MustSync())
        {
            cardsActivityIndicator.SetActive(true);
        }
        yield return new WaitForEndOfFrame();
        CardsService.Instance.Sync(delegate (bool success)
        {
            List<CardView> cards = CardsService.Instance.GetMyCards();
            GridLayoutGroup grid = cardsTable.GetComponent<GridLayoutGroup>();
            // Each cell is a quarter of the reference rect's width wide, and the height keeps the
            // value set on the grid.
            grid.cellSize = new Vector2(cardsRelativeDimensions.rect.width / 4f, grid.cellSize.y);
            for (int i = 0; i < cards.Count; i++)
            {
                GameObject card;
                // Cards found at least once get the full prefab wired to the details panel; cards
                // never found get the placeholder.
                if (cards[i].FoundCount > 0)
                {
                    card = Instantiate(cardPrefab);
                    CardUIController cardUiController = card.GetComponent<CardUIController>();
                    cardUiController.menuController = this;
                    cardUiController.CardView = cards[i];
                    cardUiController.CardDetailsPanel = cardDetailsPanel;
                }
                else
                {
                    card = Instantiate(unknownCardPrefab);
                }
                // SetParent keeps the world transform by default, so the scale is reset to 1 to
                // match the grid's own scale.
                card.transform.SetParent(cardsTable.transform);
                card.transform.localScale = new Vector2(1f, 1f);
            }
            cardsActivityIndicator.SetActive(false);
        });
    }

    /// <summary>
    /// Sliding down undoes the upward slide used by ShowCards.
    /// </summary>
    public void HideCards()
    {
        homeContainer.SetActive(true);
        MovePanelsDown("HideCardsComplete");
        cardsActive = false;
    }

    private void HideCardsComplete()
    {
        cardsContainer.SetActive(false);
        homeActive = true;
    }

    public void ShowMoreGames()
    {
        NoodleNews.OpenMoreGames();
    }

    public void ShowCards()
    {
        cardsContainer.SetActive(true);
        // Starts one panel height below home (rect.y * 2 is -1280 for a 1280-high centred panel).
        // MovePanelsUp then lifts it to 0.
        cardsPanel.anchoredPosition = new Vector2(0, homePanel.rect.y * 2);
        MovePanelsUp("CardsContainerVisible");
        homeActive = false;
    }

    /// <summary>
    /// Opened from settings, not from home. The credits panel starts one width to the right, and
    /// MovePanelsLeft also slides the active settings panel out.
    /// </summary>
    public void ShowCreditsContainer()
    {
        creditsContainer.SetActive(true);
        creditsPanel.anchoredPosition = new Vector2(-panelSize.x * 2, 0);
        MovePanelsLeft("ShowCreditsContainerComplete");
        settingsActive = false;
    }

    private void ShowCreditsContainerComplete()
    {
        settingsContainer.SetActive(false);
        creditsActive = true;
    }

    /// <summary>
    /// Brings settings back from the left and sends credits off to the right.
    /// </summary>
    public void HideCreditsContainer()
    {
        settingsContainer.SetActive(true);
        MovePanelsRight("HideCreditsContainerComplete");
        creditsActive = false;
    }

    private void HideCreditsContainerComplete()
    {
        creditsContainer.SetActive(false);
        settingsActive = true;
    }

    public void Moregame()
    {
        // Only sets the flag; StaticData.MORE is read outside this class.
        StaticData.MORE = true;
    }

    #region _HighScore

    /// <summary>
    /// The high-score panel starts one width to the left (rect.x * 2) and arrives at 0 as
    /// everything slides right. The list loads in HighScorePanelVisible once the slide ends.
    /// </summary>
    public void HighScoreBtnClicked()
    {
        highscoreContainer.SetActive(true);
        highscorePanel.anchoredPosition = new Vector2(homePanel.rect.x * 2, 0);
        MovePanelsRight("HighScorePanelVisible");
        highScoreActivity.SetActive(true);

        if (friendsAvailable)
        {   
            // The friends list is checked again because friendsAvailable is static and may come
            // from an earlier session in this process.
            if (Social.localUser.friends != null && Social.localUser.friends.Length > 0)
            {
                currenthighScoreTopOptionIndex = 0;
                friendsMode = friendsOptionsList[currenthighScoreTopOptionIndex];
                friendsOptions.SetActive(true);
                friendsOptionsTxt.text = I18N.Instance.Get("friendsOptions." + friendsOptionsList[currenthighScoreTopOptionIndex]);
                // Moves the table's top edge down to make room for the friends filter row.
                highScoreTableWrapper.offsetMax = new Vector2(highScoreTableWrapper.offsetMax.x, -highScoreWrapperFriends);
            }
            else
            {
                // Without friends, the filter row is hidden and the table uses the smaller top
                // offset.
                highScoreTableWrapper.offsetMax = new Vector2(highScoreTableWrapper.offsetMax.x, -highScoreWrapperNoFriends);
                currenthighScoreTopOptionIndex = 1;
                friendsMode = friendsOptionsList[currenthighScoreTopOptionIndex];
                friendsOptions.SetActive(false);
            }
        }
        else
        {
            highScoreTableWrapper.offsetMax = new Vector2(highScoreTableWrapper.offsetMax.x, -highScoreWrapperNoFriends);
            currenthighScoreTopOptionIndex = 1;
            friendsMode = friendsOptionsList[currenthighScoreTopOptionIndex];
            friendsOptions.SetActive(false);
        }

        homeActive = false;
    }

    /// <summary>
    /// Sliding left undoes the right slide used to open the high-score panel.
    /// </summary>
    public void ExitHighScore()
    {
        homeContainer.SetActive(true);
        MovePanelsLeft("ExitHighScoreComplete");
        highScoreActive = false;
    }

    private void ExitHighScoreComplete()
    {
        highscoreContainer.SetActive(false);
        homeActive = true;
    }

    private void HighScorePanelVisible()
    {
        homeContainer.SetActive(false);
        // Whichever list was shown last time, the general list is loaded on each open.
        LoadGeneralHighScore();
        highScoreActive = true;
    }

    /// <summary>
    /// highScoreLoading is set first, so scroll events cannot start a second request while this one
    /// waits two frames. page is advanced in the callback when the page arrives, so a failed page
    /// is asked again on the next scroll.
    /// </summary>
    IEnumerator StartLoadHighScore(string mode)
    {
        highScoreLoading = true;	//进入下载状态;
        yield return null;
        highScoreActivity.SetActive(true);

        yield return new WaitForEndOfFrame();
        bool success = false;
        // When an earlier page came back empty, no request is made, and the loading state is
        // cleared here because no callback will run.
        if (moreDataAvailable)
        {
            if (friendsMode == "friends") {
				// Friends mode sends the user's name, login mode and friends list along with the
				// list mode and page.
				HighScoreService.Instance.GetFriendsHighScore(ApplicationModel.UserInfo.UserName, ApplicationModel.UserInfo.Mode, UnityEngine.Social.localUser.friends , mode ,page, LoadHighScoreCallback);
            }
            else {
				HighScoreService.Instance.GetHighScore(mode, page, LoadHighScoreCallback);
            }
        }
        else
        {
            highScoreLoading = false;
            highScoreActivity.SetActive(false);
        }
    }

    /// <summary>
    /// On success, page moves on and rows are appended with ranks that continue from earlier pages:
    /// a first page of 20 rows fills ranks 1 to 20, and the next page starts at 21. An empty page
    /// marks the end of the data.
    /// </summary>
    public void LoadHighScoreCallback(bool success, List<ScoreData> scores)
    {
        if (success)
        {
            page++;
            if (scores.Count > 0)
            {
                for (int i = 0; i < scores.Count; i++)
                {
                    GameObject scoreRow = Instantiate(highScoreRowPrefab);
                    HighScoreRow highScoreRowController = scoreRow.GetComponent<HighScoreRow>();
                    highScoreRowController.rankTxt.text = currentScoreRow + "";
                    highScoreRowController.aliasTxt.text = scores[i].Alias.ToUpper();
                    highScoreRowController.pointsTxt.text = scores[i].Points + "";
                    scoreRow.transform.SetParent(highScoreTableContainer.transform);
                    scoreRow.transform.localScale = Vector2.one;
                    // Only the first row for the current user is highlighted and kept as
                    // bestUserScorePosition.
                    if (scores[i].UserID == ApplicationModel.UserInfo.UserID && !bestUserScoreFound)
                    {
                        bestUserScorePosition = scoreRow.GetComponent<RectTransform>();
                        bestUserScoreFound = true;
                        highScoreRowController.highlight.SetActive(true);
                    }

                    currentScoreRow++;
                }
            }
            else
            {
                moreDataAvailable = false;
            }

        }
        // Cleared on failure as well, so a later scroll can retry the same page.
        highScoreLoading = false;
        highScoreActivity.SetActive(false);
    }

    /// <summary>
    /// Shows the locally stored scores, best first, all under the current user's alias. Page and
    /// data flags are left alone because scroll paging skips the "local" mode.
    /// </summary>
    public void LoadLocalHighScore()
    {
        for (int i = 0; i < highScoreTableContainer.transform.childCount; i++)
        {
            Destroy(highScoreTableContainer.transform.GetChild(i).gameObject);
        }
        currentScoreRow = 1;

        mode = "local";
        
        List<int> scores = HighScoreService.Instance.GetLocalHighScores();
        // Negating CompareTo sorts in descending order: [120, 450, 300] becomes [450, 300, 120].
        scores.Sort((a, b) => -1 * a.CompareTo(b));
        for (int i = 0; i < scores.Count; i++)
        {
            GameObject scoreRow = Instantiate(highScoreRowPrefab);
            HighScoreRow highScoreRowController = scoreRow.GetComponent<HighScoreRow>();
            highScoreRowController.rankTxt.text = currentScoreRow + "";
            highScoreRowController.aliasTxt.text = ApplicationModel.UserInfo.Alias;
            highScoreRowController.pointsTxt.text = scores[i] + "";
            scoreRow.transform.SetParent(highScoreTableContainer.transform);
            scoreRow.transform.localScale = Vector2.one;

            currentScoreRow++;
        }
    }

    /// <summary>
    /// Clears the table and every piece of paging state before requesting page 1 of the general
    /// list.
    /// </summary>
    public void LoadGeneralHighScore()
    {
        for (int i = 0; i < highScoreTableContainer.transform.childCount; i++)
        {
            Destroy(highScoreTableContainer.transform.GetChild(i).gameObject);
        }
        bestUserScoreFound = false;
        bestUserScorePosition = null;
        page = 1;
        currentScoreRow = 1;
        moreDataAvailable = true;
		mode = "general";//mode 代表三种挑战模式  
        StartCoroutine(StartLoadHighScore(mode));
    }

    /// <summary>
    /// Same reset as LoadGeneralHighScore, but for the daily list.
    /// </summary>
    public void LoadDailyHighScore()
    {
        for (int i = 0; i < highScoreTableContainer.transform.childCount; i++)
        {
            Destroy(highScoreTableContainer.transform.GetChild(i).gameObject);
        }
        bestUserScoreFound = false;
        bestUserScorePosition = null;
        page = 1;
        currentScoreRow = 1;
        moreDataAvailable = true;
        mode = "daily";
        StartCoroutine(StartLoadHighScore(mode));
    }

    /// <summary>
    /// Steps forward with wrap-around: from the last option, back to 0. The list is reloaded in the
    /// same mode, and a "local" table reloads as general.
    /// </summary>
    public void NextFriendOptionClicked()
    {
        if (currenthighScoreTopOptionIndex == friendsOptionsList.Count - 1)
        {
            currenthighScoreTopOptionIndex = 0;
        }
        else
        {
            currenthighScoreTopOptionIndex += 1;
        }
        friendsMode = friendsOptionsList[currenthighScoreTopOptionIndex];
        friendsOptionsTxt.text = I18N.Instance.Get("friendsOptions." + friendsOptionsList[currenthighScoreTopOptionIndex]);
        if (mode == "daily")
        {
            LoadDailyHighScore();
        }
        else
        {
            LoadGeneralHighScore();
        }
    }

    /// <summary>
    /// Steps back with wrap-around: from 0, to the last option. The reload follows the same rule as
    /// NextFriendOptionClicked.
    /// </summary>
    public void PreviousFriendOptionClicked()
    {
        if (currenthighScoreTopOptionIndex == 0)
        {
            currenthighScoreTopOptionIndex = friendsOptionsList.Count - 1;
        }
        else
        {
            currenthighScoreTopOptionIndex -= 1;
        }
        friendsMode = friendsOptionsList[currenthighScoreTopOptionIndex];
        friendsOptionsTxt.text = I18N.Instance.Get("friendsOptions." + friendsOptionsList[currenthighScoreTopOptionIndex]);
        if (mode == "daily")
        {
            LoadDailyHighScore();
        }
        else
        {
            LoadGeneralHighScore();
        }
    }

    /// <summary>
    /// A vertical scrollbar value of 0 is the bottom, so a new page is requested within the last
    /// 20% of the list. The request also needs no load in progress, a non-local list, and 2
    /// unscaled seconds since the last request.
    /// </summary>
    public void HighScoreScrollbarValueChanged()
    {
        //				Make sure not to fire consecutively
        //				All of this is highly dependent on how much free space there is until limit is reached
        if (!highScoreLoading && highScoreScrollRect.verticalScrollbar.value <= 0.2f && mode != "local" && Time.unscaledTime > nextHighScorePage)
        {
            StartCoroutine(StartLoadHighScore(mode));
            nextHighScorePage = Time.unscaledTime + 2.0f;
        }
    }

    IEnumerator ScrollToUserPosition(RectTransform position)
    {
        // The short wait lets the layout settle so that the table height is final.
        yield return new WaitForSeconds(0.1f);
        float tableHeight = highScoreTableContainer.GetComponent<RectTransform>().rect.height;
        // Scrolls from the top to 1 - distance / height. A row at y -300 in a 1500-high table
        // gives 1 - 300 / 1500 = 0.8.
        iTween.ValueTo(gameObject, iTween.Hash("from", 1.0f, "to", 1 - position.localPosition.y * -1 / tableHeight, "onUpdate", "ScrollSmooth", "time", 0.5f));
    }

    void ScrollSmooth(float value)
    {
        // Updating the canvases before and after keeps the scrollbar value and the content
        // position in step during the tween.
        Canvas.ForceUpdateCanvases();
        highScoreScrollRect.verticalScrollbar.value = value;
        Canvas.ForceUpdateCanvases();
    }

    #endregion

    #region StartNormalGame
    public void StartGameNormal()
    {
        Debug.Log("游戏开始");
        // Cleared so that Update ignores Escape during this run.
        StaticData.isQuik = false;

        // Props are claimed before the level loads, so the run starts with the StartGameBuyProps
        // flags already set.
        FrightProAction();

        HandleDevInput();
        Time.timeScale = 1;

        SetRandomLoadingText();
        levelLoadingContainer.SetActive(true);
        print("levelLoadingContainer打开游戏战斗界面");
        
        // With no user, both services start with an anonymous manual user whose ID is -1.
        if (ApplicationModel.UserInfo != null)
        {
            AchievementsService.Init(ApplicationModel.UserInfo);
            CardsService.Init(ApplicationModel.UserInfo, false);

        }
        else
        {
            AchievementsService.Init(new UserInfo(-1, null, UserInfo.LoginMode.Manual, null, false));
            CardsService.Init(new UserInfo(-1, null, UserInfo.LoginMode.Manual, null, false), false);

        }
        ApplicationModel.CurrentGameMode = GameMode.NormalRun;
        // Loads the scene at build index 1 in the background.
        Application.LoadLevelAsync(1);

    }

    void FrightProAction()
    {
        // Adding 15 and testing > 15 is the same as testing a stored count above 0. A stored 3
        // gives 18, then 17 after the decrement, and 2 is written back. A stored 0 gives 15, so
        // the flag is cleared and nothing is written. The other three props follow the same
        // pattern.
        var scoreNumber = PlayerPrefs.GetInt("scoreCount") + 15;
        if (scoreNumber > 15)
        {
            StartGameBuyProps.isScore = true;
            scoreNumber--;
            PlayerPrefs.SetInt("scoreCount", scoreNumber - 15);
        }
        else
            StartGameBuyProps.isScore = false;

        var randomNumber = PlayerPrefs.GetInt("randomCount") + 11;
        if (randomNumber > 11)
        {
            StartGameBuyProps.isRandom = true;
            randomNumber--;
            PlayerPrefs.SetInt("randomCount", randomNumber - 11);
        }
        else
            StartGameBuyProps.isRandom = false;

        // kingCount is used first; KingOfFrightNum is checked only when kingCount is empty, so one
        // run takes at most one use from one of the two.
        var kingNumber = PlayerPrefs.GetInt("kingCount") + 22;//获取当前设备的国王数量;
        var KingOfFrightNum = PlayerPrefs.GetInt("KingOfFrightNum") + 25;
        if (kingNumber > 22)//设备国王数量;
        {
            StartGameBuyProps.isFright = true;
            kingNumber--;
            PlayerPrefs.SetInt("kingCount", kingNumber - 22);
        }
        else if (KingOfFrightNum > 25)
        {
            StartGameBuyProps.isFright = true;
            KingOfFrightNum--;
            PlayerPrefs.SetInt("KingOfFrightNum", KingOfFrightNum - 25);
        }
        else
            StartGameBuyProps.isFright = false;


        var armoredNum = PlayerPrefs.GetInt("armoredCount") + 36;
        if (armoredNum > 36)
        {
            StartGameBuyProps.isShield = true;
            armoredNum--;
            PlayerPrefs.SetInt("armoredCount", armoredNum - 36);
        }
        else
            StartGameBuyProps.isShield = false;
    }
    #endregion

    #region DailyStart
    public void StartGameDaily()
    {
        Debug.Log("每日竞赛！！！");
        // When registration failed online, the name overlay opens first. Its create button leads
        // to ManualRegisterSuccess, which then starts the run.
        if (openManualUserOverlay)
        {
            nameChangeContainer.SetActive(true);
        }
        else
        {
            StartGameDailyInternal();
        }
    }

    private void StartGameDailyInternal()
    {
        Debug.Log("开始竞赛模式");
        ApplicationModel.CurrentGameMode = GameMode.DailyRun;
        // A daily run is played without props.
        StartGameBuyProps.isScore = StartGameBuyProps.isRandom = StartGameBuyProps.isFright = StartGameBuyProps.isShield = false;
        // The scene loads only if a daily seed comes back.
        StartCoroutine(GetDailySeed());
    }

    #endregion

    #region LoadingText


    private void SetRandomLoadingText()
    {
        print("SetRandomLoadingText");
        // Int bounds exclude the upper value, so the keys run from loading_message.1 to
        // loading_message.5.
        loadingDisclaimer.text = I18N.Instance.Get("loading_message." + UnityEngine.Random.Range(1, 6));
    }

    IEnumerator GetDailySeed()
    {
        // The seed is requested synchronously inside the coroutine. A null result hides the
        // loading overlay and reports a connection error instead of loading the scene.
        ApplicationModel.Seed = UserService.Instance.GetDailySeed(ApplicationModel.UserInfo.UserName, ApplicationModel.UserInfo.Mode.ToString());
        if (ApplicationModel.Seed == null)
        {
            levelLoadingContainer.SetActive(false);
            DialogManager.Instance.ShowSubmitDialog(I18N.Instance.Get("error.title"), I18N.Instance.Get("error.no_inet_connection"), delegate (bool result) { });
        }
        else
        {
            Application.LoadLevelAsync(1);
        }
        yield return null;
    }


    #region QuitGame
    public void closegame()
    {
        // Quits the application at once.
        Application.Quit();
    }
    public void onclosegame(string result)
    {
        // Stores the result in the static Result and hides pro. Only "EXIT_GAME" restores normal
        // time.
        Result = result;
        Debug.Log("z水电费高素质的风格");
        pro.SetActive(false);
        if (Result == "EXIT_GAME")
        {
            Debug.Log("主界面已退出");
            Time.timeScale = 1;
        }
    }

    public void ExitCZLB()
    {
        // Swaps CZLB for PUSE and resumes time.
        CZLB.SetActive(false);
        PUSE.SetActive(true);
        Time.timeScale = 1;
    }



    /// <summary>
    /// Starts as "STATE_PENDING" and is overwritten by onclosegame.
    /// </summary>
    public static string Result = "STATE_PENDING";
    public GameObject pro;
    #endregion

    #region HelpAbort

    [Header("HelpAbort")]
    public GameObject help;
    /// <summary>
    /// Exit_help_abort is hidden while help or abort is open and shown again when either closes.
    /// </summary>
    public GameObject Exit_help_abort, abort;

    public void Help()
    {
        help.SetActive(true);
        Exit_help_abort.SetActive(false);
    }
    public void EeitHelp()
    {
        help.SetActive(false);
        Exit_help_abort.SetActive(true);
    }
    public void Abort()
    {
        abort.SetActive(true);
        Exit_help_abort.SetActive(false);
    }
    public void EeitAbort()
    {
        abort.SetActive(false);
        Exit_help_abort.SetActive(true);
    }


    #endregion

    #endregion

    #endregion

    #region Update

    void Update()
    {
        // While StaticData.isQuik is set, Escape sets StaticData.EXTI and pauses time. Awake later
        // sets timeScale back to 1.
        if (StaticData.isQuik)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                StaticData.EXTI = true;
                print("全局变量Boolean：" + StaticData.EXTI);
                Time.timeScale = 0;
            }
        }
    }

    #endregion

    #region Shop

    public GameObject ZQZBjiaoxue;//教学面板;
    /// <summary>
    /// Static; ShowInfoContainer sets it, and nothing in this class clears it.
    /// </summary>
    public static bool isStartShop;
    /// <summary>
    /// Set once in Start from homePanel.rect. It holds minus half the panel size, so its doubled
    /// values are used as one full panel offset.
    /// </summary>
    private Vector2 panelSize;
    /// <summary>
    /// The info panel starts one width to the right and slides left into view; home is hidden once
    /// the slide finishes.
    /// </summary>
    public void ShowInfoContainer()
    {
        infoContainer.SetActive(true);
        infoPanel.anchoredPosition = new Vector2(-panelSize.x * 2, 0);
        MovePanelsLeft("ShowInfoContainerComplete");
        isStartShop = true;
        homeActive = false;
    }

    private void ShowInfoContainerComplete()
    {

        homeContainer.SetActive(false);
    }

    private void HideInfoContainerComplete()
    {
        infoContainer.SetActive(false);
    }
    /// <summary>
    /// Home is activated before the slide right, so it is visible as it comes back.
    /// </summary>
    public void HideInfoContainer()
    {

        homeContainer.SetActive(true);
        MovePanelsRight("HideInfoContainerComplete");
    }



    /// <summary>
    /// Unlike ShowInfoContainer, home is hidden before the slide, so only the action panel is seen
    /// moving in.
    /// </summary>
    public void ShowActionContainer()
    {
        homeContainer.SetActive(false);
        actionContainer.SetActive(true);
        actionPanel.anchoredPosition = new Vector2(-panelSize.x * 2, 0);
        MovePanelsLeft("ShowActionContainerComplete");
        homeActive = false;
    }
    //  ---教学介绍---
    private void ShowZQZBjiaoxue()
    {
        // GameObject.Find only finds active objects, so JXTS must be active under the just-enabled
        // panel. It then bobs to y 150 and back in a ping-pong loop.
        ZQZBjiaoxue.SetActive(true);
        iTween.MoveTo(GameObject.Find("JXTS"), iTween.Hash("y", 150f, "time", 0.5f, "loopType", "pingPong"));
    }
    public void CloseZQZBjiaoxue()
    {
        // Writing "CLOSE" stops Start from re-opening the tutorial flag on later launches.
        ZQZBjiaoxue.SetActive(false);
        PlayerPrefs.SetString("ZQZB", "CLOSE");
    }
    //  ------
    private void ShowActionContainerComplete()
    {
        // Completion for the action slide; home was already hidden when the slide began.
        homeContainer.SetActive(false);
    }

    public void HideActionContainer()
    {
        homeContainer.SetActive(true);
        MovePanelsRight("HideActionContainerComplete");
    }

    private void HideActionContainerComplete()
    {
        actionContainer.SetActive(false);
    } //组件的显示逻辑;
    #endregion

    #region _Settings
    /// <summary>
    /// Slides settings in from the right and loads the widgets from the saved settings. This
    /// includes the sign-in label, control and vibrate toggles, and the language name and index.
    /// </summary>
    public void ShowSettingsContainer()
    {
        settingsContainer.SetActive(true);
        settingsPanel.anchoredPosition = new Vector2(-panelSize.x * 2, 0);
        MovePanelsLeft("ShowSettingsContainerComplete");

        musicVolumeSlider.value = ApplicationModel.Settings.MusicVolume;
        sfxVolumeSlider.value = ApplicationModel.Settings.SfxVolume;
        if (Social.localUser.authenticated)
        {
            settingsGooglePlaySignInOutTxt.text = I18N.Instance.Get("gp_button_logged_in");
        }
        else
        {
            settingsGooglePlaySignInOutTxt.text = I18N.Instance.Get("gp_button_logged_out");
        }

        if (ApplicationModel.Settings.Controls == ApplicationModel.Settings.ControlType.Direct)
        {
            directToggle.isOn = true;
            relativeToggle.isOn = false;
        }
        else
        {
            directToggle.isOn = false;
            relativeToggle.isOn = true;
        }

        if (ApplicationModel.Settings.Vibrate == 1)
        {
            vibrateOnToggle.isOn = true;
            vibrateOffToggle.isOn = false;
        }
        else
        {
            vibrateOnToggle.isOn = false;
            vibrateOffToggle.isOn = true;
        }

        for (int i = 0; i < languageList.Count; i++)
        {
            // If the saved language has no entry in the list, the label and currentLanguageIndex
            // keep their earlier values.
            if (languageList[i].ID == ApplicationModel.Settings.Language)
            {
                languageTxt.text = languageList[i].Name;
                currentLanguageIndex = i;
                break;
            }
        }

        homeActive = false;
    }

    private void ShowSettingsContainerComplete()
    {
        homeContainer.SetActive(false);
        settingsActive = true;
    }

    public void HideSettingsContainer()
    {
        // Saving happens before the slide, so the values are stored even if the slide is
        // interrupted. The unicorn line is picked again to show it in the newly chosen language.
        SaveSettings();
        homeContainer.SetActive(true);
        unicornSpeechBubbleTxt.text = I18N.Instance.Get("unicorn.conversation." + UnityEngine.Random.Range(1, 9));
        MovePanelsRight("HideSettingsContainerComplete");
        settingsActive = false;
    }

    private void HideSettingsContainerComplete()
    {
        settingsContainer.SetActive(false);
        homeActive = true;
    }

    public void ToggleGooglePlaySignIn()
    {
		// When already signed in, only the label changes. Otherwise Authenticate runs, and the
		// label and saved settings change only if it succeeds.
		if (Social.localUser.authenticated)
        {
            settingsGooglePlaySignInOutTxt.text = I18N.Instance.Get("gp_button_logged_out");
            SaveSettings();
        }
        else
        {
			Social.localUser.Authenticate(delegate (bool success)
            {
                if (success)
                {
                    settingsGooglePlaySignInOutTxt.text = I18N.Instance.Get("gp_button_logged_in");
                    SaveSettings();
                }
            });
        }
        // Turning the container off and on again makes Unity re-run OnDisable and OnEnable on its
        // components.
        settingsContainer.SetActive(false);
        settingsContainer.SetActive(true);
        settingsActive = true;
    }

    public void MusicVolumeChanged()
    {
        float value = musicVolumeSlider.value;
        // Values below -28 dB are pushed down to -80, the mixer's floor, so the low end of the
        // slider mutes. A slider at -30 sends -80, while -20 is sent as it is.
        if (value < -28)
        {
            value = -80;
        }
        musicMixerGroup.audioMixer.SetFloat("MusicVolume", value);
    }

    public void SfxVolumeChanged()
    {
        float value = sfxVolumeSlider.value;
        if (value < -28)
        {
            value = -80;
        }
        sfxMixerGroup.audioMixer.SetFloat("SfxVolume", value);
        // Plays this object's AudioSource as a sample of the new level, but never restarts it
        // while it is still playing.
        if (!GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().Play();
        }
    }

    public void OnNextLanguageClicked()
    {
        // The indicator stays on until ChangeLanguage finishes. The index wraps from the last
        // language back to 0.
        generalActivityIndicator.SetActive(true);
        if (currentLanguageIndex == languageList.Count - 1)
        {
            currentLanguageIndex = 0;
        }
        else
        {
            currentLanguageIndex += 1;
        }
        StartCoroutine(ChangeLanguage());
    }

    IEnumerator ChangeLanguage()
    {
        // The short wait gives the indicator a chance to show before the work starts.
        yield return new WaitForSeconds(0.2f);
        languageTxt.text = languageList[currentLanguageIndex].Name;
        I18N.Instance.SetLanguage(languageList[currentLanguageIndex].ID);
        RefreshI18N();
        // Item and droppable card data are rebuilt after the language switch so they pick up the
        // new language.
        ItemFactory.Init(true);
        CardsService.Instance.LoadDroppableCards();
        generalActivityIndicator.SetActive(false);
    }

    public void OnPreviousLanguageClicked()
    {
        generalActivityIndicator.SetActive(true);
        // Wraps from 0 to the last language.
        if (currentLanguageIndex == 0)
        {
            currentLanguageIndex = languageList.Count - 1;
        }
        else
        {
            currentLanguageIndex -= 1;
        }
        StartCoroutine(ChangeLanguage());
    }

    private void SaveSettings()
    {
        // Reads the live widget values and clamps both volumes the same way the slider handlers
        // do. It also records whether the social user is currently authenticated.
        ApplicationModel.Settings.ControlType controls;
        if (directToggle.isOn)
        {
            controls = ApplicationModel.Settings.ControlType.Direct;
        }
        else
        {
            controls = ApplicationModel.Settings.ControlType.Relative;
        }

        int vibrate;

        if (vibrateOnToggle.isOn)
        {
            vibrate = 1;
        }
        else
        {
            vibrate = 0;
        }

        float sfxVol = sfxVolumeSlider.value;
        if (sfxVol < -28)
        {
            sfxVol = -80;
        }
        float musicVol = musicVolumeSlider.value;
        if (musicVol < -28)
        {
            musicVol = -80;
        }

        bool gPlay;
		if (Social.localUser.authenticated)
        {
            gPlay = true;
        }
        else
        {
            gPlay = false;
        }

        ApplicationModel.Settings.Save(musicVol, sfxVol, controls, languageList[currentLanguageIndex].ID, vibrate, gPlay);
    }

    void OnApplicationQuit()
    {
        // Settings are otherwise saved when the panel closes, so a quit is saved only while the
        // panel is open.
        if (settingsContainer.activeSelf)
        {
            SaveSettings();
        }
    }

    /// <summary>
    /// Lists every TextI18N that must change with the language. A new TextI18N field has to be
    /// added here or it keeps the old language until reload.
    /// </summary>
    public void RefreshI18N()
    {
        startGameBtnTxt.Refresh();

        startGameHeaderTxt.Refresh();
        startNormalGameBtnTxt.Refresh();
        startNormalGameDescTxt.Refresh();
        startDailyGameBtnTxt.Refresh();
        startDailyGameDescTxt.Refresh();

        highscoreHeaderTxt.Refresh();
        globalBtnTxt.Refresh();
        dailyBtnTxt.Refresh();
        localBtnTxt.Refresh();

        settingsHeaderTxt.Refresh();
        settingsVolumeTxt.Refresh();
        settingsMusicTxt.Refresh();
        settingsSFXTxt.Refresh();
        settingsControlsTxt.Refresh();
        settingsControlsAbsoluteTxt.Refresh();
        settingsControlsRelativeTxt.Refresh();
        settingsVibrateTxt.Refresh();
        settingsVibrateOnTxt.Refresh();
        settingsVibrateOffTxt.Refresh();
        settingsLanguageTxt.Refresh();
        moreGamesBtnTxt.Refresh();

        creditsHeaderTxt.Refresh();
        creditsBtnTxt.Refresh();

        cardsHeaterTxt.Refresh();
    }

    #endregion

    public void OnShowAchievementsClicked()
    {
        // The account may change while achievements are shown, so the switch callbacks and
        // FriendsLoaded are passed along.
        loginController.HandleShowAchievements(SocialSwitchSuccess, SocialSwitchFailed, FriendsLoaded);
    }

    public void HideCardDetails()
    {
        // HideMe runs on the card first, then the backdrop fades.
        CurrentCardDetails.HideMe();
        FadeOutCardDetails();
    }

    public void FadeOutCardDetails()
    {
        // The backdrop button is disabled during the fade so it cannot be pressed twice. It is
        // enabled again only after a fade-in.
        cardDetailsPanel.GetComponent<Button>().enabled = false;
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", cardDetailsPanelImage.color.a,
            "to", 0f,
            "time", 0.5f,
            "onupdate", "FadeCardDetailsPanel",
            "oncomplete", "FadeOutCardDetailsPanelComplete"));
    }

    public void FadeInCardDetails()
    {
        cardDetailsPanelImage.enabled = true;
        // Fades the backdrop alpha from 0 to 200/255, about 0.78. The image is enabled first so
        // the fade can be seen.
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", 0f,
            "to", 200f / 255f,
            "time", 0.5f,
            "onupdate", "FadeCardDetailsPanel",
            "oncomplete", "FadeInCardDetailsPanelComplete"));
    }

    private void FadeCardDetailsPanel(float value)
    {
        // The colour is always black; only its alpha is tweened.
        cardDetailsPanelImage.color = new Color(0, 0, 0, value);
    }

    public void FadeInCardDetailsPanelComplete()
    {
        cardDetailsPanel.GetComponent<Button>().enabled = true;
    }

    private void FadeOutCardDetailsPanelComplete()
    {
        // Disabling the image after fade-out stops it drawing and catching clicks.
        cardDetailsPanelImage.enabled = false;
    }



    #region EveryDayGift
    /// <summary>
    /// Scales the gift panel in and hides home.
    /// </summary>
    void ShowEveryDayGiftContainer()
    {
        ItweenScale(homeContainer, everyDayGiftContainer);
    }
    IEnumerator GetEveryDayGife()
    {
        time = System.DateTime.Now;//获得当前时间;
        yield return new WaitForSeconds(1f);
        // The claimed-days loop below ticks haveGfitImage entries 0 to everyDay - 1.
        BG.SetActive(false); //遮挡布

        // With everyDay at 0, the offer appears on every launch until it is claimed, but not on the
        // day a day-seven claim has reset the counter to 0. A fresh save has no dayTime (0).
        if (PlayerPrefs.GetInt("everyDay") == 0 && PlayerPrefs.GetInt("dayTime") != time.Day)//第一天;
        {
            isOneDay = true;
            TodayImageActive();
        }
        // Each check re-reads everyDay, so at most one day flag is set. With everyDay 2 and a
        // dayTime different from today, isThreeDay is set, todayImage[2] is shown and the gift
        // panel opens.
        if (PlayerPrefs.GetInt("everyDay") == 1 && PlayerPrefs.GetInt("dayTime") != time.Day)//第二天;
        {
            isTwoDay = true;
            TodayImageActive();
        }

        if (PlayerPrefs.GetInt("everyDay") == 2 && PlayerPrefs.GetInt("dayTime") != time.Day)//第三天;
        {
            isThreeDay = true;
            TodayImageActive();
        }

        if (PlayerPrefs.GetInt("everyDay") == 3 && PlayerPrefs.GetInt("dayTime") != time.Day)//第四天;
        {
            isFourDay = true;
            TodayImageActive();

        }

        if (PlayerPrefs.GetInt("everyDay") == 4 && PlayerPrefs.GetInt("dayTime") != time.Day)//第五天;
        {
            isFiveDay = true;
            TodayImageActive();
        }

        if (PlayerPrefs.GetInt("everyDay") == 5 && PlayerPrefs.GetInt("dayTime") != time.Day)//第六天;
        {
            isSixDay = true;
            TodayImageActive();
        }

        if (PlayerPrefs.GetInt("everyDay") == 6 && PlayerPrefs.GetInt("dayTime") != time.Day)//第七天;
        {
            isSevenDay = true;
            TodayImageActive();
        }
        //显示已领取天数;
        for (int i = 0; i < PlayerPrefs.GetInt("everyDay"); i++)
        {
            // With everyDay 3, entries 0, 1 and 2 are ticked. After a day-seven claim the counter
            // is 0, so none are ticked.
            haveGfitImage[i].SetActive(true);
        }
    }

    public void GetEveryDayGifeClick()
    {
        // The rewards in order: 1000 gold; 2 shields; 2 chains; 2000 otherGold; 2 moving uses; 3
        // KingOfFrightNum uses; 4000 gold. Each branch records today's day and the next counter
        // value.
        if (isOneDay)
        {
            // DayImageChange has to run before everyDay is written, because it indexes the images
            // by the day not yet claimed.
            DayImageChange(isOneDay);
            PlayerPrefs.SetInt("dayTime", time.Day);
            PlayerPrefs.SetInt("everyDay", 1);
            StaticData.gold += 1000;
            // The gold value saved is the sum of gold and otherGold.
            StrengthenData.Instance.SaveGoldData(StaticData.gold + StaticData.otherGold);
        }
        if (isTwoDay)
        {
            DayImageChange(isTwoDay);
            PlayerPrefs.SetInt("dayTime", time.Day);
            PlayerPrefs.SetInt("everyDay", 2);
            StaticData.shieldNumber += 2;
            StrengthenData.Instance.SaveShieldNumData(StaticData.shieldNumber);
        }
        if (isThreeDay)
        {
            DayImageChange(isThreeDay);
            PlayerPrefs.SetInt("dayTime", time.Day);
            PlayerPrefs.SetInt("everyDay", 3);
            StaticData.chainNumber += 2;
            StrengthenData.Instance.SaveChainNumData(StaticData.chainNumber);
        }
        if (isFourDay)
        {
            DayImageChange(isFourDay);
            PlayerPrefs.SetInt("dayTime", time.Day);
            PlayerPrefs.SetInt("everyDay", 4);
            StaticData.otherGold += 2000;
            StrengthenData.Instance.SaveGoldData(StaticData.gold + StaticData.otherGold);
        }
        if (isFiveDay)
        {
            DayImageChange(isFiveDay);
            PlayerPrefs.SetInt("dayTime", time.Day);
            PlayerPrefs.SetInt("everyDay", 5);
            StaticData.movingSdlNumber += 2;
            StrengthenData.Instance.SaveMovingNumData(StaticData.movingSdlNumber);
        }
        if (isSixDay)
        {
            DayImageChange(isSixDay);
            PlayerPrefs.SetInt("dayTime", time.Day);
            PlayerPrefs.SetInt("everyDay", 6);
            // Adds three uses to the stored count; FrightProAction reads KingOfFrightNum with an
            // offset of 25.
            PlayerPrefs.SetInt("KingOfFrightNum", PlayerPrefs.GetInt("KingOfFrightNum") + 3);
        }
        if (isSevenDay)
        {
            DayImageChange(isSevenDay);
            PlayerPrefs.SetInt("dayTime", time.Day);
            // The seventh claim resets the counter to 0, so the next cycle starts again from day
            // one.
            PlayerPrefs.SetInt("everyDay", 0);
            StaticData.gold += 4000;
            StrengthenData.Instance.SaveGoldData(StaticData.gold + StaticData.otherGold);
        }
        // The panel stays visible for 0.6 s before ShowHomerContainerAgain_EveryDay, called by
        // name, swaps back to home.
        Invoke("ShowHomerContainerAgain_EveryDay", 0.6f);
    }
    #endregion

    #region VIP礼包
    public void ShowVipGiftContainer()
    {
        // Opens from whichever of home or the daily gift panel is currently showing.
        if (homeContainer.activeSelf)
        {
            ItweenScale(homeContainer, vipGiftContainer);
        }
        else
        {
            ItweenScale(everyDayGiftContainer, vipGiftContainer);
        }
    }

    public void ShowHomerContainerAgain_EveryDay()
    {
        // Hides the everyday object rather than everyDayGiftContainer, then scales home in.
        ItweenScale(everyday, homeContainer);
    }


    public void ShowHomerContainerAgain()
    {
        ItweenScale(vipGiftContainer, homeContainer);
    }
    public void ShowHomerContainerAgain_CZLB()
    {
        ItweenScale(CZLB, homeContainer);
    }

    //收到开始游戏界面脚本调用;(开始游戏--直接购买礼包)
    public void StartGameBuyGiftBag()
    {

        // Adds 5000 otherGold and 3 each of moving, shield and chain uses, saving each total as
        // soon as it changes.
        StaticData.otherGold += 5000;
        StrengthenData.Instance.SaveGoldData(StaticData.gold + StaticData.otherGold);
        StaticData.movingSdlNumber += 3;
        StrengthenData.Instance.SaveMovingNumData(StaticData.movingSdlNumber);
        StaticData.shieldNumber += 3;
        StrengthenData.Instance.SaveShieldNumData(StaticData.shieldNumber);
        StaticData.chainNumber += 3;
        StrengthenData.Instance.SaveChainNumData(StaticData.chainNumber);
    }

    public void BuyVIPClick()
    {

        // The daily VIP grant runs when BuyVIPnum holds 222 and GetDayTime is not today's day of
        // the month. It records the day, marks the button as claimed and pays out
        // StartGameBuyGiftBag.
        if (PlayerPrefs.GetInt("BuyVIPnum") == 222 && PlayerPrefs.GetInt("GetDayTime") != time.Day)
        {
            PlayerPrefs.SetInt("GetDayTime", time.Day);
            //显示VIP礼包领取状态,已领取;
            VIPButtonText.text = "已领取";
            VIPButton.GetComponent<Button>().interactable = false;
            StartGameBuyGiftBag();
            return;
        }//每天领取;
        // This is reached only when the daily grant did not run, which leaves quanju as it was.
        // All[10] is set only while quanju is true after the flip.
        StaticData.quanju = !StaticData.quanju;//全局激活开关;
        // When the flip leaves quanju true, All[10] is set and stays set even if a later flip
        // clears quanju.
        if (StaticData.quanju) { StaticData.All[10] = true; Debug.Log("viplibao"); }//购买;


    }
    #endregion

    #region  公用方法
    /// <summary>
    /// Swaps panels. The target's current scale is recorded, it is shrunk to zero, and it then
    /// scales back up over one second.
    /// </summary>
    void ItweenScale(GameObject notShow, GameObject show)
    {
        notShow.SetActive(false);
        show.SetActive(true);
        Vector2 localScale = show.GetComponent<RectTransform>().localScale;
        show.GetComponent<RectTransform>().localScale = new Vector2(0f, 0f);
        iTween.ScaleTo(show, localScale, 1f);
    }

    //每日礼包;
    void DayImageChange(bool isDayActive)
    {
        // Marks the current day as claimed: hides its today marker, ticks its image and disables
        // the claim button.
        Debug.Log(PlayerPrefs.GetInt("everyDay"));
        todayImage[PlayerPrefs.GetInt("everyDay")].SetActive(false);
        haveGfitImage[PlayerPrefs.GetInt("everyDay")].SetActive(true);
        getGift.GetComponent<IconButton>().interactable = false;
        getGiftText.text = "已领取";
        isDayActive = false;
    }
    void TodayImageActive()
    {
        // Highlights today's slot, everyDay from 0 to 6, and opens the gift panel.
        todayImage[PlayerPrefs.GetInt("everyDay")].SetActive(true);
        ShowEveryDayGiftContainer();
    }
    #endregion


    /// <summary>
    /// The display name is upper-cased once, when the entry is built. The ID stays as given,
    /// because it is compared with the saved language and stored by SaveSettings.
    /// </summary>
    public class LanguageEntry
    {

        public LanguageEntry(string id, string name)
        {
            Name = name.ToUpper();
            ID = id;
        }

        public string Name { get; set; }

        public string ID { get; set; }
    }
}
