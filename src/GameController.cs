/*
 * Runs one play session: it builds a seeded set of levels through LevelGenerator, turns the
 * current level into a LevelConfig, and steps through that level's rooms (waves) and then a
 * closing boss fight. Control starts in Start, goes through HandleLevelStart to StartNextWave, and
 * from there either shows the next-level overlay and slides the room tiles (StartMoveRooms, then
 * RoomMoveComplete, then StartWave) or schedules LoadBossFight. Kills reported to EnemyGotKilled
 * spawn further subwaves and, once the room's kill count is reached, call HandleNextRoom, which
 * calls StartNextWave again. The class also keeps the score and combo counters shown on the HUD,
 * the dropped pickups of each room, pause transitions done by tweening Time.timeScale, the boss
 * taunt scene and the final-boss outro. The static screen-edge checks depend on MaximumScreen,
 * which is set in Start.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;
using Pixelnest.BulletML;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.Audio;

/// <summary>
/// Static fields such as MaximumScreen, gold and the food names belong to the type, so they outlive
/// this component; the other state is set up again in Awake and Start.
/// </summary>
public class GameController : MonoBehaviour {
	
	/// <summary>
	/// When above 0, it is passed to GenerateLevelConfig, it replaces every wave's fileNumber in
	/// StartWave, and with testBoss it becomes the level number in StartNextWave. Awake and Start
	/// fill it from DevInput.Room.
	/// </summary>
	public int forceLoadMinionFile;
	/// <summary>
	/// When above 0, StartNextWave starts each wave at this subwave instead of 1.
	/// </summary>
	public int forceSubwave = 0;
    /// <summary>
    /// When true, RegenerateLevels keeps the current level and room numbers instead of setting both
    /// to 1.
    /// </summary>
    public bool overWriteStartLevel = false;

    /// <summary>
    /// Start checks these from Insane down to Easy and only the first true one applies.
    /// RegenerateLevels has already run by then, so they change difficulty and bullet difficulty
    /// but not the seed-plus-difficulty used for that first generation.
    /// </summary>
    public bool testLevelEasy = false;
    public bool testLevelMedium = false;
    public bool testLevelHard = false;
    public bool testLevelInsane = false;
    /// <summary>
    /// Makes StartNextWave skip the rooms and load the boss fight of level forceLoadMinionFile
    /// directly.
    /// </summary>
    public bool testBoss = false;
    public bool godMode = false;
    /// <summary>
    /// When true, RegenerateLevels picks a seed but generates no levels and no level config.
    /// </summary>
    public bool writeLevelGenToFile = false;
    /// <summary>
    /// Start places a fixed set of five passive items and one active item at the world origin.
    /// </summary>
    public bool generateStartItems = false;
    /// <summary>
    /// Start places one random active item and three to five distinct random passive items.
    /// </summary>
    public bool generateRandomStartItems = false;
	
	/// <summary>
	/// Assigned only while it is still null, so a second instance leaves it pointing at the first.
	/// </summary>
	public static GameController Instance { get; private set; }
	
	[Header ("Backgrounds")]
	public Transform bgContainer;
	public Transform bgContainer1;
	public GameObject staticBackground;
	/// <summary>
	/// Set to 1 (or forceSubwave) at each wave start and raised in EnemyGotKilled; it is passed to
	/// SpawnMinions to choose which group of a wave spawns.
	/// </summary>
	private int currentSubwave;
	public Light ambientLight;


	/// <summary>
	/// Usual order is TauntScene or PreTauntScene, then Playing, with Pause, DeathScene and
	/// FinalBossOutro entered from play. RoomMoveComplete starts a wave only in Playing.
	/// </summary>
	public GamePhase CurrentGamePhase { get; set; }
	
	[Header ("For Kim & Robin")]
	public bool spawnEnemies = true;
	
	[Header ("Enemy Prefabs")]
	public GameObject[] enemyPrefabs;
	
	[Header ("Next Level Overlay")]
	public NextLevelOverlay nextLevelOverlay;

    /// <summary>
    /// Counts kills in the current room only; ResetRoomAttributes sets it to 0 and EnemyGotKilled
    /// compares it with enemiesToKill.
    /// </summary>
    public int EnemiesKilled { get; private set; }
	
	public int EnemiesSpawned { get; private set; }
	
	/// <summary>
	/// Taken from SpawnMinions and decremented only for enemies whose count4Subwave is
	/// currentSubwave + 1; at 0 the next subwave spawns.
	/// </summary>
	private int enemiesToKill4NextWave;
	
	[Header ("Action Texts")]
	public GameObject rampageContainer;
	private Text rampageText;
	
	[Header ("Development UI")]
	public InputField itemIdInput;

    public ScreenShake ScreenShake { get; private set; }

	/// <summary>
	/// Never reset here; every multiple of 100 shows the rampage text.
	/// </summary>
	public int TotalEnemiesKilled { get; set; }
	
	/// <summary>
	/// World position of the top-right screen corner. The out-of-screen checks use its negative as
	/// the left and bottom edges, so they treat the view as centred on the world origin.
	/// </summary>
	public static Vector2 MaximumScreen;

    public bool IsRoomMoving { get; private set; }
	
	/// <summary>
	/// Both lists are created in Awake only by the instance that becomes Instance.
	/// </summary>
	public List<EnemyController> AliveEnemies {get; private set;}
	
	public List<EnemyController> DeadEnemies {get; private set;}

	/// <summary>
	/// Raised on each kill; LongestCombo keeps the highest value seen and feeds GetBonusScore.
	/// </summary>
	public int CurrentCombo { get; set; }

	public int LongestCombo { get; set; }

	public int MinionsKilled { get; set; }

	public int BossesKilled { get; set; }

	public int PassiveCollected { get; set; }

	public int ActiveCollected { get; set; }

	/// <summary>
	/// Pickups spawned in rooms; ClearItemsFromInActive and ClearItems destroy them and take them
	/// out of these lists.
	/// </summary>
	public List<GameObject> DroppedItems { get; private set; }

	public List<GameObject> DroppedRefills { get; private set; }

	public List<GameObject> DroppedCards { get; private set; }

	/// <summary>
	/// Set to the static defaults in Awake.
	/// </summary>
	public int MaxCorpses { get; set; }

	public float CorpseStayRate { get; set; }

	public static int DEFAULT_MAX_CORPSES = 20;
	public static float DEFAULT_CORPSE_STAY_RATE = 0.2f;

	/// <summary>
	/// Keyed by sprite name and filled once in Start by createPNGMap.
	/// </summary>
	public Dictionary<string, Sprite> allMinionPngsMap;

	private Vector3 cameraStartPosition;
	
	private Vector2 backgroundMovement;
	
	private SpriteRenderer rendererBG;
	private SpriteRenderer rendererBG1;
	
	/// <summary>
	/// Weights used by GetTotalScore; pointsPerMinion also serves as the 100-kill interval for the
	/// rampage text.
	/// </summary>
	public const int pointsPerMinion = 100;
	public const int pointsPerBoss = 10000;
	public const int pointsPerPassive = 500;
	public const int pointsPerActive = 1000;
	public const int bonusMultiplier = 50;
	
	/// <summary>
	/// Number of enemy configs in the current wave or boss config; the room ends when EnemiesKilled
	/// equals it.
	/// </summary>
	private int enemiesToKill;
	
	/// <summary>
	/// True while the level's boss fight is loaded. StartNextWave reads it as "the boss was just
	/// beaten" and moves on to the next level.
	/// </summary>
	public bool isBossFight;

	public LevelConfig levelConfig = new LevelConfig();
	
	private BulletManagerScript bulletManagerScript;
	
	public bool openPause;
	
	[Header ("Loading UI")]
	public GameObject tauntScenePrefab;
	public GameObject firstBossOverlay;
	private GameObject tauntSceneGO;

    [Header ("Pause UI")]
	public float inactiveTime;
	private float currentInactiveTime;
	public PauseSceneController pauseSceneController;
	public GameObject pauseOverlay;
	public Button pauseBtn;
	public Animator pauseBtnAnim;
	private bool isPausable;
	
	[Header ("HighScore")]
	public Text highScoreTxt;
	public Text comboTxt;
    public Text comboLabelTxt;
	
	[Header ("Unicorn Speechbubble")]
    public GameObject unicornBubbleContainer;
    public GameObject unicornBubble;
    public Text unicornBubbleTxt;
    public Animator unicornBubbleAnim;
    public GameObject lightbeamOverlayPrefab;
    public int enemyShootAudioCounter = 0;
    public float enemyShootAudioCounterTime = 0;
	
	[Header ("Audio")]
	public AudioMixerGroup musicMixerGroup;
	public AudioMixerGroup sfxMixerGroup;
	public BGMusicHandler bgMusicHandler;

	/// <summary>
	/// Levels are generated from seed + difficulty, so the same pair always gives the same levels.
	/// </summary>
	private int seed;
	
	EncryptionUtil encUtil = new EncryptionUtil();
	
	/// <summary>
	/// Localized button captions loaded in Awake; handleTauntSceneText picks one at random.
	/// </summary>
	private List<string> continueTexts;
	/// <summary>
	/// Index into TauntSceneUtil.Instance.Texts of the line now shown in the taunt scene.
	/// </summary>
	private int tauntTextCounter;
	
	private TauntScene tauntScene;
	
	/// <summary>
	/// These flags mark the time-scale tweens around the pause overlay.
	/// </summary>
	private bool isPrePausePhase;
	private bool isPostPausePhase;

    public bool IsPostBossPhase { get; private set; }

    /// <summary>
    /// Makes QuitNormalRun submit the local score at most once per instance.
    /// </summary>
    private bool IsScoreSubmitted { get; set; }

    /// <summary>
    /// Static and recomputed as score / 250 by RefreshHighScoreTxt; ExitBtnClicked hands it to the
    /// save and sets it to 0.
    /// </summary>
    public static int gold;

    public int currentLevelNumber = 1;
    public int currentRoomNumber = 1;
    public int difficulty = 1;

    public int score;

    public GameObject hamburg;

    /// <summary>
    /// RandomFood stores the names of its three items in the first three of these, and
    /// KingOfFrightFood stores its items in foodName_3 to foodName_5.
    /// </summary>
    public static string foodName;
    public static string foodName_1;
    public static string foodName_2;
    public static string foodName_3;
    public static string foodName_4;
    public static string foodName_5;

    public GameObject onceTips;
    public Text tipsText;
    public GameObject guide;
    public GameObject _shop;
    private string levelName;
    /// <summary>
    /// Used only to build the analytics level name "level{group}-{inGroup}".
    /// </summary>
    private int levelGroup = 1;
    private int levelInGroup = 1;


	/// <summary>
	/// Sets up the singleton, applies dev overrides, loads settings and user data once per app
	/// start, and prepares the HUD and lists before any Start runs.
	/// </summary>
	void Awake(){
		Debug.Log ("startgameatnow!!!");

        // Limit frame-rate to 45 frames/secs
        Application.targetFrameRate = 45;

        // singleton creat
        if (Instance == null) {
			Instance = this;
			AliveEnemies = new List<EnemyController>();
			DeadEnemies = new List<EnemyController>();
        }

        // for testing of the play game service.. where you can hardly rest ur achievements
        if (ApplicationModel.DevInput.GenerateMoreRandomLoot) {
			// When the dev flag is set, every Game Center achievement is reset and the result is
			// ignored.
			GameCenterPlatform.ResetAllAchievements(
				(bool resetResult) => {});
		}
		
		// Convert.ToInt16 throws FormatException for non-numeric text and OverflowException for
		// values outside the short range, so a bad dev room or difficulty string stops Awake here.
		if(ApplicationModel.DevInput.Room != null && ApplicationModel.DevInput.Room.Length > 0) {
			forceLoadMinionFile = System.Convert.ToInt16(ApplicationModel.DevInput.Room);			
			if(ApplicationModel.DevInput.Difficulty != null && ApplicationModel.DevInput.Difficulty.Length > 0) {
				difficulty = System.Convert.ToInt16(ApplicationModel.DevInput.Difficulty);
			}
			this.generateRandomStartItems = ApplicationModel.DevInput.GenerateRandomLoot;
			this.testBoss = ApplicationModel.DevInput.IsTestBoss;
		}

        // Load UserInfo.. might not be persistent between sessions
        if (!MenuScreenController.isInitialized)
        {
            // Skipped when the menu scene has already done this setup, so starting this scene
            // directly still gives settings, language, user info and services.
            ApplicationModel.Settings.Load();
            I18N.Instance.SetLanguage(ApplicationModel.Settings.Language);

            ApplicationModel.UserInfo = LoadUserPrefs();

            ItemDropChanceConfig.Init();

            // CardsService is set up only when no instance exists yet.
            if (CardsService.Instance == null) {
                CardsService.Init(ApplicationModel.UserInfo, false);
            }
            AchievementsService.Init(ApplicationModel.UserInfo);
        }
		
		ItemFactory.Instance.Reset();
		
		// The shake keeps the camera's position now as its rest point; LateUpdate refreshes it
		// every frame.
		ScreenShake = new ScreenShake(Camera.main.gameObject.transform.position);
		
		// The container is switched on so that GetComponentInChildren, which skips inactive
		// objects by default, finds the Text. It is then hidden until DisplayActionText shows it.
		rampageContainer.SetActive(true);
		rampageText = rampageContainer.GetComponentInChildren<Text>();
		rampageContainer.SetActive(false);
		
		staticBackground.SetActive(false);
		
		LongestCombo = 0;
		
		//Init Taunt Texts
		TextAsset textAsset = (TextAsset)Resources.Load("Config/TauntScene/TauntTextContinueMessages");
		// Every <text> element holds an I18N key, and the translated string is stored.
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(textAsset.text);
		XmlNodeList texts = doc.GetElementsByTagName("text");
		this.continueTexts = new List<string>();
		for(int i = 0; i < texts.Count; i++) {
			this.continueTexts.Add(I18N.Instance.Get(texts[i].InnerText));
		}

        DroppedItems = new List<GameObject>();
        DroppedRefills = new List<GameObject>();
        DroppedCards = new List<GameObject>();

        firstBossOverlay.SetActive(true);
	
        MaxCorpses = DEFAULT_MAX_CORPSES;
        CorpseStayRate = DEFAULT_CORPSE_STAY_RATE;
        // Keeps the device screen from dimming during play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        comboTxt.text = "0X";
        comboTxt.enabled = false;
        comboLabelTxt.enabled = false;
	}

    /// <summary>
    /// Builds UserInfo from stored PlayerPrefs values, with false as the last argument.
    /// </summary>
    UserInfo LoadUserPrefs()
    {
        return new UserInfo (
            PlayerPrefs.GetInt("UserIDV1"),
            PlayerPrefs.GetString("UserNameV1"),
            UserInfo.LoginMode.GetByString(PlayerPrefs.GetString("LoginMode")),
            PlayerPrefs.GetString("Alias"),
            false);
    }

	/// <summary>
	/// Dictionary.Add throws ArgumentException if two sprites under Minions/characters have the
	/// same name.
	/// </summary>
	void createPNGMap(){
		Sprite[] pngs = Resources.LoadAll<Sprite>("Minions/characters");
		allMinionPngsMap = new Dictionary<string, Sprite>();
		for(int i = 0; i < pngs.Length; i ++) {
			allMinionPngsMap.Add(pngs[i].name, pngs[i]);
		}
	}

    // Use this for initialization
    void Start() {
        // The first analytics level is always level1-1, because levelGroup and levelInGroup start
        // at 1.
        levelName = "level" + levelGroup + "-" + levelInGroup;
		Umeng.GA.StartLevel (levelName);

        // Time.timeScale is global, and the taunt scene and pause leave it at 0, so each run
        // starts at normal speed.
        Time.timeScale = 1;
        CurrentGamePhase = GamePhase.TauntScene;
				
		// A 9:16 screen (aspect 0.5625) gets size 2.125 and a 10:16 screen (0.625) gets 2, so
		// narrower screens show more world height.
		if(Camera.main.aspect < .59) {
            Camera.main.orthographicSize = 2.125f;
		} else {
			Camera.main.orthographicSize = 2f;
        }
		
		// Must follow the orthographic size change, because the corner's world position depends on
		// it.
		MaximumScreen = Camera.main.ScreenToWorldPoint (
			new Vector2 (Screen.width, Screen.height));
		
		bulletManagerScript = this.gameObject.GetComponent<BulletManagerScript> ();
		
		// Must run before TileGenerator.Init and HandleLevelStart, which read the levelConfig it
		// produces.
		RegenerateLevels();

		createPNGMap();
		
		AtlasHolder.Instance.loadAllAtlanten();

        if (testLevelInsane) {
            difficulty = 4;
            BulletManagerScript.Instance.gameDifficulty += 0.45f;
        } else if (testLevelHard) {
            difficulty = 3;
            BulletManagerScript.Instance.gameDifficulty += 0.3f;
        } else if (testLevelMedium) {
            difficulty = 2;
            BulletManagerScript.Instance.gameDifficulty += 0.15f;
		} else if(testLevelEasy) {
            difficulty = 1;
		}
		
		// Uses the tile design of the config that RegenerateLevels just built.
		TileGenerator.Instance.Init(levelConfig.TileDesign);
		
		// With spawning off, the game goes straight to Playing with no wave.
		if(spawnEnemies) {
			this.HandleLevelStart();
		} else {
			this.CurrentGamePhase = GamePhase.Playing;
		}

		RefreshHighScoreTxt();
		System.GC.Collect();
		
		// Recheck dev input.. this can happen in overriding OnStartGameBtnClicked()
		this.generateRandomStartItems = ApplicationModel.DevInput.GenerateRandomLoot;
		// Repeats the DevInput handling from Awake, because those values can change between Awake
		// and Start.
		if(ApplicationModel.DevInput.Room != null && ApplicationModel.DevInput.Room.Length > 0) {
			forceLoadMinionFile = System.Convert.ToInt16(ApplicationModel.DevInput.Room);			
			if(ApplicationModel.DevInput.Difficulty != null && ApplicationModel.DevInput.Difficulty.Length > 0) {
				difficulty = System.Convert.ToInt16(ApplicationModel.DevInput.Difficulty);
			}
			this.generateRandomStartItems = ApplicationModel.DevInput.GenerateRandomLoot;
			this.testBoss = ApplicationModel.DevInput.IsTestBoss;
		}else if(ApplicationModel.DevInput.Difficulty != null && ApplicationModel.DevInput.Difficulty.Length > 0) {
			int diff = System.Convert.ToInt16(ApplicationModel.DevInput.Difficulty);
			isBossFight = true;		
			if(diff == 2){
				for (int i = 0; i < 6*(diff-1); i++) {
					levelConfig.GenerateLevelConfig(LevelGenerator.Instance.levels[i], i+1, diff-1, forceLoadMinionFile, godMode, testBoss);
					// Must follow GenerateLevelConfig, because dropPastItems reads the drops of
					// the levelConfig just built.
					this.dropPastItems(i);
				}
				currentLevelNumber = 6;
			}
			if(diff == 5){
				for (int i = 0; i < 5; i++) {
					levelConfig.GenerateLevelConfig(LevelGenerator.Instance.levels[i], i+1, diff-1, forceLoadMinionFile, godMode, testBoss);
					this.dropPastItems(i);
				}
				currentLevelNumber = 5;
			}
			this.StartNextWave(true);
			this.nextLevelOverlay.gameObject.SetActive (false);
		}
		
		if(generateStartItems){
			GameObject item = ItemFactory.Instance.GetPassiveItem("p11");
			item.transform.position = Vector2.zero;			
			item = ItemFactory.Instance.GetPassiveItem("p12");
			item.transform.position = Vector2.zero;
			item = ItemFactory.Instance.GetPassiveItem("p13");
			item.transform.position = Vector2.zero;
			item = ItemFactory.Instance.GetPassiveItem("p18");
			item.transform.position = Vector2.zero;
			item = ItemFactory.Instance.GetPassiveItem("p16");
			item.transform.position = Vector2.zero;
			
			GameObject aitem = ItemFactory.Instance.GetActiveItem("a14");
			aitem.transform.position = Vector2.zero;
		}
		
		if(generateRandomStartItems){
			Vector2 next_pos =  new Vector2(-1,0);
			// The int overload of Random.Range excludes its maximum, so this gives 1 to
			// ActiveItemCount.
			int aitemp = Random.Range(1,ItemFactory.ActiveItemCount + 1);
			GameObject aitem = ItemFactory.Instance.GetActiveItem("a"+aitemp);
			aitem.transform.position = next_pos;
			
			List<int> items = new List<int>();
			// Shuffling ids 1 to PassiveItemCount and taking the first few ensures no id is picked
			// twice.
			for (int i = 1; i <= ItemFactory.PassiveItemCount; i++) {
				items.Add (i);
			}
			Shuffle<int>(items);
			// Gives 3, 4 or 5; the items sit in a row at y = -1 with x = -1, -0.8, -0.6 and so on.
			int rand = UnityEngine.Random.Range(3,6);
			for (int i = 0; i < rand; i++) {
				GameObject item = ItemFactory.Instance.GetPassiveItem("p" + items[i]);
				next_pos.x = -1+i*0.2f;
				next_pos.y = -1;
				item.transform.position = next_pos;
			}
		}
		
		pauseBtn.gameObject.SetActive(true);
		
		// Both loops end at once for Manual login users; otherwise they report every 15 and every
		// 10 seconds for the whole session.
		StartCoroutine(HandleEnemyKillsAchievement());
		StartCoroutine(HandleEnemyKillStreakAchievement());

        KingOfFrightFood();
        RandomFood();
	}

    /// <summary>
    /// When that start option was bought, places p1, p2 and p3 in a row at y = 0 (x = -0.7, 0, 0.7)
    /// and records their names.
    /// </summary>
    private void KingOfFrightFood() {
        if(StartGameBuyProps.isFright) {
            GameObject item = ItemFactory.Instance.GetPassiveItem("p1");
            item.transform.position = new Vector2(-0.7f,0);
            GameObject item2 = ItemFactory.Instance.GetPassiveItem("p2");
            item2.transform.position = new Vector2(0,0);
            GameObject item3 = ItemFactory.Instance.GetPassiveItem("p3");
            item3.transform.position = new Vector2(0.7f,0);
            foodName_3 = item.name;
            foodName_4 = item2.name;
            foodName_5 = item3.name;
        }
    }

    /// <summary>
    /// Exclusive maximums give one item from p4 to p11, one from p12 to p20 and one from p21 to
    /// p28, placed in a row at y = -0.7.
    /// </summary>
    private void RandomFood() {
        if(StartGameBuyProps.isRandom) {
            GameObject item = ItemFactory.Instance.GetPassiveItem("p" + Random.Range (4,12));
            item.transform.position = new Vector2(-0.7f,-0.7f);
			GameObject item2 = ItemFactory.Instance.GetPassiveItem("p" + Random.Range (12,21));
            item2.transform.position = new Vector2(0,-0.7f);
            GameObject item3 = ItemFactory.Instance.GetPassiveItem("p" + Random.Range (21,29));
            item3.transform.position = new Vector2(0.7f, -0.7f);
            foodName = item.name;
		    foodName_1 = item2.name;
		    foodName_2 = item3.name;
        }
    }

    /// <summary>
    /// In-place Fisher-Yates shuffle: index i swaps with a random index from i to the end, itself
    /// included. For three items, index 0 picks from 0 to 2, index 1 from 1 to 2, and index 2 stays
    /// put.
    /// </summary>
    public void Shuffle<T>(List<T> list) {
        for (int i = 0; i < list.Count; i++){
            T temp = list[i];
            int randomIndex =Random.Range(i,list.Count);
            list[i] = list[randomIndex];
            list[randomIndex] = temp;
        }
    }

	/// <summary>
	/// Endless loop that forces a garbage collection every half second of scaled time.
	/// </summary>
	public IEnumerator Cleanup(){
		while (true) {
			yield return new WaitForSeconds (0.5f);
			System.GC.Collect();
		}
	}
	
	/// <summary>
	/// Resets to level 1, room 1 (unless overWriteStartLevel is set), picks a seed, generates all
	/// levels and builds the config of the current level.
	/// </summary>
	public void RegenerateLevels(){
		if( ! this.overWriteStartLevel) {
			currentLevelNumber = 1;
			currentRoomNumber = 1;
        }

        if (ApplicationModel.CurrentGameMode == GameMode.DailyRun) {
            // Daily runs use this fixed constant, so every player gets the same levels at a given
            // difficulty. Other runs draw from 1 to int.MaxValue - 1.
            seed = int.Parse("44532B60", NumberStyles.HexNumber);
            Debug.Log("REGEN LEVELS !");
        }  else {
            seed = Random.Range(1, int.MaxValue);
        }
		if( ! writeLevelGenToFile) {        
			// In C#'s default unchecked arithmetic, seed + difficulty wraps to a negative number
			// when seed is within difficulty of int.MaxValue.
			LevelGenerator.Instance.GenerateLevels (seed + difficulty);
			
			this.GenerateNextLevel ();
			
			System.GC.Collect();
		}
	}

    /// <summary>
    /// currentLevelNumber is 1-based and must be from 1 to levels.Count, because it indexes levels
    /// with minus one.
    /// </summary>
    private void GenerateNextLevel() {
			levelConfig.GenerateLevelConfig (LevelGenerator.Instance.levels[currentLevelNumber-1], currentLevelNumber, difficulty, forceLoadMinionFile, godMode, testBoss);
    }
	
	/// <summary>
	/// Lays out every drop of a skipped level in one column at x = -1 + levelNo * 0.3 (level index
	/// 2 gives x = -0.4). The column starts at y = 1 and moves down 0.3 per item, with boss drops
	/// first, then a 0.6 gap, then wave drops. levelConfig.WaveConfigs must hold at least as many
	/// entries as level.waves.
	/// </summary>
	private void dropPastItems(int levelNo){
		float yPos = 1;
		Vector2 nextPos = new Vector2(-1+levelNo*0.3f,yPos);
		Level level = LevelGenerator.Instance.levels[levelNo];
		
		//get boss items
		for (int j = 0; j < levelConfig.BossConfig.EnemyConfigs.Count; j++) {
			EnemyConfig ec = levelConfig.BossConfig.EnemyConfigs[j];
			if (ec.ItemsToDrop.Count > 0) {
				for (int k = 0; k < ec.ItemsToDrop.Count; k++) {
					nextPos.y -= 0.3f;
					ec.ItemsToDrop[k].transform.position = nextPos;
				}
			}
			if(ec.RefillsToDrop.Count > 0) {
					for (int m = 0; m < ec.RefillsToDrop.Count; m++) {
					nextPos.y -= 0.3f;
					ec.RefillsToDrop[m].transform.position = nextPos;
				}
			}
	    }
		nextPos.y -= 0.6f;
		//get all items from waves
		for (int i = 0; i < level.waves.Count; i++) {
			Debug.Log("keyi            0");
			WaveConfig wc = levelConfig.WaveConfigs[i];	
			for (int j = 0; j < wc.EnemyConfigs.Count; j++) {
				Debug.Log("keyi       1");
				EnemyConfig ec = wc.EnemyConfigs[j];
				if (ec.ItemsToDrop.Count > 0) {
					for (int k = 0; k < ec.ItemsToDrop.Count; k++) {
						nextPos.y -= 0.3f;
						ec.ItemsToDrop[k].transform.position = nextPos;
						Debug.Log("keyi    2");
					}
				}
				if(ec.RefillsToDrop.Count > 0) {
					for (int m = 0; m < ec.RefillsToDrop.Count; m++) {
						nextPos.y -= 0.3f;
						ec.RefillsToDrop[m].transform.position = nextPos;
						Debug.Log("齤椆齤椆齤椆齤椆齤椆齤椆齤椆齤椆齤椆齤椆齤椆齤椆齤椆齤椆齤椆齤椆齤椆齤椆齤椆齤椆齤椆齤椆齤椆");
					}
				}		        
			}
		}
	}

    private void writeLevelAndDropsToFile(int levelNo){
    }

    public void HandleLevelStart() {
        this.StartNextWave(false);
    }

    /// <summary>
    /// Called at the start of the game, after each cleared room (through HandleNextRoom) and by the
    /// dev jump. It decides whether the next step is a new level, a boss fight or another room.
    /// </summary>
    public void StartNextWave(bool isForTesting) {
        currentSubwave = 1;
		if(forceSubwave > 0) {
			currentSubwave = forceSubwave;
		}
		
		// The test-boss path skips all level and room bookkeeping and loads the boss at once.
		if(testBoss) {		
			CurrentGamePhase = GamePhase.Playing;
			isBossFight = true;
			currentLevelNumber = forceLoadMinionFile;
			LoadBossFight ();
			return;
		}
		
		// Getting here with isBossFight set means the boss was just beaten, so the level number
		// goes up. Difficulty steps up on reaching level 7, 13 and 18, with bullet difficulty
		// +0.15 each time, and past the last generated level everything is regenerated from level
		// 1.
		if (isBossFight) {			
			currentLevelNumber++;
			
			if (currentLevelNumber == 7) {
                difficulty++;
                bulletManagerScript.gameDifficulty += 0.15f;
            } else if (currentLevelNumber == 13) {
                difficulty++;
                bulletManagerScript.gameDifficulty += 0.15f;
            } else if (currentLevelNumber == 18) {
                difficulty++;
                bulletManagerScript.gameDifficulty += 0.15f;
            }
			
			if (currentLevelNumber > LevelGenerator.Instance.levels.Count) {
                currentLevelNumber = 1;
                RegenerateLevels();
            }
			currentRoomNumber = 1;
			isBossFight = false;
			HeroShoot.shoot = GameShooting.Stop;
            Debug.Log("---------------------------------------BOSS被打死啦----------------------------------");

			Umeng.GA.FinishLevel (levelName);

			// The analytics name counts levels in groups: levelInGroup wraps when it reaches a multiple
			// of 6, so names run 1-1 to 1-5 and then 2-1.
			levelInGroup ++;
			if (levelInGroup % 6 == 0) {
                Debug.Log ("BO");
				levelGroup ++;
                levelInGroup = 1;
			}
			levelName = "level" + levelGroup + "-" + levelInGroup;
			Umeng.GA.StartLevel (levelName);

			// Builds the config of the new level before ResetRoomAttributes and the room checks
			// below use it.
			GenerateNextLevel();
		}
		
		ResetRoomAttributes ();
		
		// Going past the last level raises difficulty, regenerates, and starts the wave directly
		// without the overlay.
		if (currentLevelNumber > LevelGenerator.Instance.levels.Count) {
			difficulty++;
			currentLevelNumber = 1;
			RegenerateLevels ();	
			StartCoroutine(StartWave ());		
		} else if (currentRoomNumber > LevelGenerator.Instance.levels [currentLevelNumber - 1].waves.Count){			
			isBossFight = true;

            bgMusicHandler.SwitchToBossTracks();
			
			// Invoke finds the method by its name string, so renaming LoadBossFight breaks this
			// without a compile error.
			Invoke("LoadBossFight", 1f);
		} else {
			isBossFight = false;
			// Only the very first room of a normal start skips the overlay and room slide; every
			// other room goes through ShowNextLevelOverlay.
			if( ! (currentLevelNumber == 1 && currentRoomNumber == 1 && ! isForTesting)) {
				ShowNextLevelOverlay();
			} else {
				StartCoroutine(StartWave());
			}
            Debug.Log("BOSS开始啦？还不一定，显示加BOSS新画面啦！！！-------------------------------");
			HeroShoot.shoot = GameShooting.Stop;
		}
	}

    /// <summary>
    /// The PlayerPrefs key "level" reads as 1 until it is first written. The tips and the looping
    /// guide tween are shown once, and writing 20 makes sure they are never shown again.
    /// </summary>
    void TeachInNextLevel() {        
        //inst Tutorial
        if (PlayerPrefs.GetInt("level", 1) == 1)
        {
            onceTips.SetActive(true);
            guide.SetActive(true);
            if (guide.activeSelf)
            {
                iTween.MoveTo(guide, iTween.Hash(
                    "y", Screen.height / 2,
                "time", 2f,
                "loopType", "loop")
                    );
            }

            PlayerPrefs.SetInt("level", 20);

        }

    }

	/// <summary>
	/// The overlay is put under the active tile container at its local origin, so it moves with
	/// that container; the next room is prepared one frame later.
	/// </summary>
	private void ShowNextLevelOverlay() {
        TeachInNextLevel();
		nextLevelOverlay.gameObject.SetActive (true);
		nextLevelOverlay.transform.SetParent (TileGenerator.Instance.GetActiveContainer());
		nextLevelOverlay.transform.localPosition = new Vector2(0,0);
		StartCoroutine(LoadNextRoom());
	}
	
	/// <summary>
	/// Removes unlooted pickups from the inactive container, then slides the inactive container to
	/// the origin and the active one to the bottom wait position over 3 s. Entering room 1 of any
	/// level after the first also starts the boss introduction.
	/// </summary>
	public void StartMoveRooms(bool bossIntro) {
		this.ClearItemsFromInActive();
		
		if( currentLevelNumber > 1 && currentRoomNumber == 1 && this.CurrentGamePhase != GamePhase.PreTauntScene) {
			this.CurrentGamePhase = GamePhase.PreTauntScene;
			MinionSpawner.Instance.IntroduceBoss(levelConfig.BossConfig);
		}
		
		this.IsRoomMoving = true;
		iTween.MoveTo (TileGenerator.Instance.GetInactiveContainer().gameObject, iTween.Hash (
			"position", Vector3.zero, 
			"time", 3f, 
			"easetype", bossIntro ? iTween.EaseType.linear : iTween.EaseType.easeInOutExpo));
				
		// iTween calls RoomMoveComplete on this object by name once the active container arrives,
		// so the method name must not change.
		iTween.MoveTo (TileGenerator.Instance.GetActiveContainer().gameObject, iTween.Hash (
			"position", TileGenerator.Instance.WaitPositionBottom, 
			"time", 3f, 
			"oncomplete", "RoomMoveComplete", 
			"oncompletetarget", this.gameObject, 
			"easetype", bossIntro ? iTween.EaseType.linear : iTween.EaseType.easeInOutExpo));
	
		iTween.ColorTo (ambientLight.gameObject, TileGenerator.Instance.GetActiveColor(), 3f);
	}
	
	/// <summary>
	/// Waits one frame before the tile generator prepares the next room with the current level's
	/// tile design.
	/// </summary>
	public IEnumerator LoadNextRoom() {
	
		yield return null;

        TileGenerator.Instance.PrepareChangeRoom(levelConfig.TileDesign);
	}
	
	/// <summary>
	/// Ends the room move. Dead enemies are recycled a frame later, and a wave starts only in the
	/// Playing phase, so during a boss introduction the wave waits for the taunt flow.
	/// </summary>
	public void RoomMoveComplete() {
		this.IsRoomMoving = false;
		this.IsPostBossPhase = false;
		
		nextLevelOverlay.gameObject.SetActive (false);
		TileGenerator.Instance.ResetInactiveBackground ();
		this.StartCoroutine(this.ClearDeadEnemies());
		if(this.CurrentGamePhase == GamePhase.Playing) {
			StartCoroutine(StartWave ());
		}
	}
	
	/// <summary>
	/// Each removal steps the index back, so the entry that shifts into its place is checked too.
	/// </summary>
	private void ClearItemsFromInActive(){
		Item itemToBeLooted;
		for (int i = 0; i < DroppedItems.Count; i++) {
			// A destroyed Unity object tests as false, so entries destroyed elsewhere are just
			// dropped from the list.
			if(DroppedItems[i]) {
				itemToBeLooted = DroppedItems[i].GetComponent<Item>();
			
				// Only unlooted items under the inactive container are removed; looted items stay
				// in the list.
				if(itemToBeLooted && DroppedItems[i].transform.parent == TileGenerator.Instance.GetInactiveContainer() && ! itemToBeLooted.IsLooted) {
					if(DroppedItems[i] && DroppedItems[i].GetComponent<Item>() != null) {
						DroppedItems[i].GetComponent<Item>().Clear();
					}
					// Destroy takes effect at the end of the frame; removing the entry from the
					// list right away keeps the index loop in step.
					Destroy (DroppedItems[i]);
					DroppedItems.Remove(DroppedItems[i]);
					i--;
				}
			} else {
				DroppedItems.Remove(DroppedItems[i]);
				i--;
			}
		}
		
		// Refills and cards have no looted state, so any of them under the inactive container is
		// destroyed.
		for (int i = 0; i < DroppedRefills.Count; i++) {
			if(DroppedRefills[i]) {
				if(DroppedRefills[i].transform.parent == TileGenerator.Instance.GetInactiveContainer()) {
					Destroy (DroppedRefills[i]);
					DroppedRefills.Remove(DroppedRefills[i]);
					i--;
				}
			} else {
				DroppedRefills.Remove(DroppedRefills[i]);
				i--;
			}
		}
		
		for (int i = 0; i < DroppedCards.Count; i++) {
			if(DroppedCards[i]) {
				if(DroppedCards[i].transform.parent == TileGenerator.Instance.GetInactiveContainer()) {
					Destroy(DroppedCards[i]);
					this.DroppedCards.Remove(DroppedCards[i]);
					i--;
				}
			} else {
				DroppedCards.Remove(DroppedCards[i]);
				i--;
			}
		}
	}
	
	/// <summary>
	/// Waits one frame, then destroys every unlooted item and every refill and card. Looted items
	/// stay in DroppedItems.
	/// </summary>
	public IEnumerator ClearItems() {
		yield return null;
        for (int i = 0; i < DroppedItems.Count; i++) {
			Item item = DroppedItems[i].GetComponent<Item>();
			if(item && ! item.IsLooted) {
				if(DroppedItems[i] && DroppedItems[i].GetComponent<Item>() != null) {
					DroppedItems[i].GetComponent<Item>().Clear();
				}
				Destroy (DroppedItems[i]);
				DroppedItems.Remove(DroppedItems[i]);
				i--;
			}
		}	

		// Each pass removes index 0 and steps i back to 0, so these loops empty the lists
		// completely.
		for (int i = 0; i < DroppedRefills.Count; i++) {
			Destroy (DroppedRefills[i]);
			DroppedRefills.Remove(DroppedRefills[i]);
			i--;
		}
		
		for (int i = 0; i < DroppedCards.Count; i++) {
			Destroy(DroppedCards[i]);
			DroppedCards.Remove(DroppedCards[i]);
			i--;
		}
	}
		
	/// <summary>
	/// Waits one frame, calls Recycle on each dead enemy's GameObject, then empties the list.
	/// </summary>
	private IEnumerator ClearDeadEnemies() {
		yield return null;
		
		for (int i = 0; i < DeadEnemies.Count; i++) {				
				DeadEnemies[i].gameObject.Recycle();
		}
		
		DeadEnemies.Clear();
	}
	
	/// <summary>
	/// Spawns the boss config's current subwave. The room ends when as many kills as the boss
	/// config has enemy configs are reported.
	/// </summary>
	private void LoadBossFight() {
		isBossFight = true;
		enemiesToKill4NextWave = MinionSpawner.Instance.SpawnMinions (levelConfig.BossConfig, currentSubwave, difficulty);
		enemiesToKill = levelConfig.BossConfig.EnemyConfigs.Count;
	}
	
	public void StartLevelPlaying() {
		print("开始游戏");
		this.CurrentGamePhase = GamePhase.Playing;
		HeroShoot.shoot = GameShooting.Start;

        //added this to re-enable quickfire after tauntscene
        StaticData.isQuik = true;
    }
	
	/// <summary>
	/// Returns the first alive enemy whose sprite changer marks it as a boss, or null if there is
	/// none.
	/// </summary>
	private EnemyController GetBossEnemy() {
		for(int i = 0; i < AliveEnemies.Count; i++) {
			if(AliveEnemies[i].minionSpriteChanger.IsBoss) {
				return AliveEnemies[i];
			}
		}
		return null;
	}
	
	/// <summary>
	/// The argument goes straight to SetActive, so true shows the enemies and false hides them.
	/// </summary>
	private void DisableAllEnemies(bool enable) {
		for(int i = 0; i < AliveEnemies.Count; i++) {
			AliveEnemies[i].gameObject.SetActive(enable);
		}
	}
	
	/// <summary>
	/// Used for the first room of level 1: enters PreTauntScene, introduces the boss, shows the
	/// hero asking the boss's name, and slides the rooms with linear easing.
	/// </summary>
	private void makeBossIntroduction() {
		CurrentGamePhase = GamePhase.PreTauntScene;
		MinionSpawner.Instance.IntroduceBoss(levelConfig.BossConfig);
		
		//Show bosses taunt
		HeroController.Instance.ShowSpeechBubble(levelConfig.BossConfig.EnemyConfigs[0].displayName + "?",0,0,false);
		
		StartCoroutine(LoadNextRoom());
		StartMoveRooms (true);
	}
	
	/// <summary>
	/// Runs one frame later and reads the Wave for the current level and room, with both numbers
	/// 1-based.
	/// </summary>
	private IEnumerator StartWave() {
		yield return null;
		Debug.Log ("xiecheng:                  IEnumerator");
		Wave currentWave = LevelGenerator.Instance.levels [currentLevelNumber - 1].waves [currentRoomNumber - 1];
		
		//Load a test monster file..
		if(forceLoadMinionFile > 0) {
			// This changes the shared Wave object, so the override stays in the generated level.
			currentWave.fileNumber = forceLoadMinionFile;
		}
		
		// The first room of level 1 opens with the boss introduction unless a dev minion file is
		// forced; otherwise the wave spawns at once.
		if ( currentRoomNumber == 1 && currentLevelNumber == 1 && forceLoadMinionFile == 0) {
			this.makeBossIntroduction();
		} else {
			this.StartWaveAfterBossIntroduction();
			this.CurrentGamePhase = GamePhase.Playing;
		}
	}
	
	/// <summary>
	/// Freezes time and opens the taunt scene for the level's boss. GetBossConfig must find a
	/// config flagged IsBoss, because its name is read right away.
	/// </summary>
	public void StartTauntScene() {
		Time.timeScale = 0;
		this.CurrentGamePhase = GamePhase.TauntScene;
		this.ScreenShake.Stop();
		
		this.tauntSceneGO = GameObject.Instantiate(this.tauntScenePrefab);
		this.tauntScene = tauntSceneGO.GetComponent<TauntScene>();
		this.tauntTextCounter = 0;
		
		EnemyConfig bossConfig = this.GetBossConfig();
		this.tauntScene.characterImage.sprite = TauntSceneUtil.Instance.GetTauntSceneImage(bossConfig.name);

        TauntSceneUtil.Instance.SetTauntSceneText(bossConfig.name);

        // Maps the level to its place in a six-level block: level 7 gives 1, and level 12 gives 0,
        // which becomes 6.
        int level = currentLevelNumber % 6; 
		if(level == 0) {
			level = 6;
		}
		
		this.tauntScene.CurrentLevel = level;
		this.tauntScene.bossName.text = levelConfig.BossConfig.EnemyConfigs[0].displayName; 
		this.handleTauntSceneText();
		this.tauntScene.StartAnimations();
	}
	
	/// <summary>
	/// Shows the line at tauntTextCounter. The button gets a random upper-cased continue text,
	/// except on the last line, where it gets the default caption.
	/// </summary>
	private void handleTauntSceneText() {		
		this.tauntScene.speechBubbleText.text = TauntSceneUtil.Instance.Texts[tauntTextCounter];

        if (tauntTextCounter < TauntSceneUtil.Instance.Texts.Count - 1)
        {
            this.tauntScene.buttonText.text = continueTexts[Random.Range(0, continueTexts.Count)].ToUpper();
            print("tauntScene.buttonText.text:"+tauntScene.buttonText.text);
        }
        else
        {
            this.tauntScene.buttonText.text = I18N.Instance.Get("taunscene.continues.default");
            //for handles the rest of BossIntro after TauntScene
           Invoke("setPostTauntScene",0.5f);
            print("tauntScene.buttonText.text:" + tauntScene.buttonText.text);
        }
       
	}

    private void setPostTauntScene()
    {
        CurrentGamePhase = GamePhase.PostTauntScene;
    }

   
	
	/// <summary>
	/// Spawns the current room's wave config (room numbers are 1-based) at the current subwave,
	/// records how many kills end the room, and switches to Playing with shooting on.
	/// </summary>
	public void StartWaveAfterBossIntroduction() {
        print("老板介绍开始下一层");
        //Spawn next wave

        enemiesToKill4NextWave = MinionSpawner.Instance.SpawnMinions (levelConfig.WaveConfigs[currentRoomNumber - 1], currentSubwave, difficulty);
        print("enemiesToKill4NextWave:"+enemiesToKill4NextWave);
        enemiesToKill = levelConfig.WaveConfigs[currentRoomNumber - 1].EnemyConfigs.Count;
        print("enemiesToKill:"+enemiesToKill);
        StartLevelPlaying();

		System.GC.Collect();
	}
	
	/// <summary>
	/// The counter is compared before the text is shown, so the call past the last text closes the
	/// taunt scene and restarts time instead of showing a text.
	/// </summary>
	public void HandleNextTauntSceneText() {
		
		this.tauntTextCounter ++;
		// With 3 texts, StartTauntScene shows text 0, the next two calls show texts 1 and 2, and
		// the third call reaches 3, which closes the scene.
		if(this.tauntTextCounter == TauntSceneUtil.Instance.Texts.Count) {
            print("第一个TauntSceneUtil.Instance.Texts.Count" + TauntSceneUtil.Instance.Texts.Count);
            Debug.Log("tauntTextCounter" + this.tauntTextCounter);
            Destroy(this.tauntSceneGO);
        print("销毁："+ this.tauntSceneGO);
			this.tauntSceneGO = null;
			Time.timeScale = 1;
			return;
		} else {
            print("不等");
        }
		this.handleTauntSceneText();
        print("对话继续");
	}
	
	/// <summary>
	/// Returns the first enemy config of the boss config flagged IsBoss, or null if there is none.
	/// </summary>
	private EnemyConfig GetBossConfig() {
        for (int i = 0; i < levelConfig.BossConfig.EnemyConfigs.Count; i++) {
			if(levelConfig.BossConfig.EnemyConfigs[i].IsBoss) {
				return levelConfig.BossConfig.EnemyConfigs[i];
			}
		}
		return null;
	}

    /// <summary>
    /// The score is StaticData.addScore times the total, times 1.3 with the score bonus, and the
    /// int cast drops the fraction. A total of 12350 with addScore 1 shows "00012350" and gives
    /// gold 49; with the bonus it gives 16055 and gold 64.
    /// </summary>
    public void RefreshHighScoreTxt()
    {
        if (StartGameBuyProps.isScore)
        {
            score = (int)(StaticData.addScore * this.GetTotalScore() * 1.3f);
        }
        else
        {
            score = (int)(StaticData.addScore * this.GetTotalScore());
        }

        gold = score / 250;
        highScoreTxt.text = score.ToString("D8");
    }
	
	/// <summary>
	/// After one scaled second, spawns the next subwave of the current room and replaces the
	/// subwave kill counter.
	/// </summary>
	private IEnumerator delayedWaveSpawner() {
		yield return new WaitForSeconds (1f);
		enemiesToKill4NextWave = MinionSpawner.Instance.SpawnMinions (levelConfig.WaveConfigs[currentRoomNumber - 1], currentSubwave, difficulty);
	}
	
	/// <summary>
	/// Records a kill. Only enemies tagged for the next subwave count toward it: with
	/// currentSubwave 1 and a count of 3, the third such kill moves to subwave 2, which spawns one
	/// second later.
	/// </summary>
	public void EnemyGotKilled(EnemyController enemy, bool addToList) {
		if(enemy.enemyConfig.count4Subwave == currentSubwave + 1) {
			enemiesToKill4NextWave--;
			if(enemiesToKill4NextWave == 0) {
				currentSubwave++;
				StartCoroutine(this.delayedWaveSpawner());
			}
		}
		
		EnemiesKilled += 1;
		TotalEnemiesKilled += 1;
		
		HeroController.Instance.EnemyGotKilled(enemy);
		
		if(enemy.IsBoss) {
			LogBossKillWithFlurry(enemy.enemyConfig.name);
		}
		
		if(enemy.IsBoss) {
			BossesKilled++;
		} else {
			MinionsKilled ++;
		}
		
		CurrentCombo += 1;
		if(CurrentCombo > LongestCombo) {
			LongestCombo = CurrentCombo;
    	}

		comboLabelTxt.enabled = true;
        comboTxt.enabled = true;
        comboTxt.text = CurrentCombo + "X";
		
		if(enemy.IsBoss) {
			StartCoroutine(HandleBossKillAchievement(enemy.enemyConfig.name));
			// The final boss of each six-level block has currentLevelNumber % 6 == 0; the kill count
			// is the number of blocks done.
			if(currentLevelNumber % 6 == 0) {
				StartCoroutine(HandleItemFinalBossAchievement(currentLevelNumber / 6));
			}
			if(enemy.enemyConfig.name == "BIRobin") {
				StartCoroutine(HandleKilledPridalix());
			}
		}	
		
		// addToList is false when the caller recycles the enemy itself, as the final-boss outro
		// does.
		AliveEnemies.Remove(enemy);
		if(addToList) {
			DeadEnemies.Add (enemy);
		}
		
		// The room ends on an exact match. After a boss the music goes back to room tracks, and
		// HandleNextRoom runs one second later through a name-based Invoke.
		if (EnemiesKilled == enemiesToKill) {
			if (isBossFight) {
				bgMusicHandler.SwitchToRoomTracks();
				IsPostBossPhase = true;
			}
			Invoke("HandleNextRoom",1f);
		}
		
		// Fires on every 100th kill of the session, for example the 200th.
		if(this.TotalEnemiesKilled % GameController.pointsPerMinion == 0) {
			this.DisplayActionText("RAMPAGE" + System.Environment.NewLine + " "+TotalEnemiesKilled + " KILLS");
		}

        RefreshHighScoreTxt();
    }
	
	private void LogBossKillWithFlurry(string bossName) {
		Dictionary<string, string> articleParams = new Dictionary<string, string>();
		articleParams.Add("Boss Name", bossName);
	}
	
	private void LogHeroDeathWithFlurry() {
		Dictionary<string, string> articleParams = new Dictionary<string, string>();
		EnemyConfig boss = this.GetBossConfig();
		if(boss != null) {
			articleParams.Add("Boss Name", boss.name);
		}
		articleParams.Add("Difficulty", difficulty.ToString());
	}
	
	/// <summary>
	/// Reports the combined minion and boss kills every 15 seconds of scaled time, so while
	/// timeScale is 0 no report is sent.
	/// </summary>
	private IEnumerator HandleEnemyKillsAchievement() {
		if (ApplicationModel.UserInfo.Mode != UserInfo.LoginMode.Manual) {
			while(true) {
				yield return new WaitForSeconds(15f);
				AchievementsService.Instance.ReportKills(MinionsKilled + BossesKilled);
			}
		}
	}
	
	/// <summary>
	/// Reports the longest combo every 10 seconds of scaled time.
	/// </summary>
	private IEnumerator HandleEnemyKillStreakAchievement() {
		if (ApplicationModel.UserInfo.Mode != UserInfo.LoginMode.Manual) {
			while(true) {
				yield return new WaitForSeconds(10f);
				AchievementsService.Instance.ReportKillStreak(LongestCombo);
			}
		}
	}
	
	/// <summary>
	/// These wrappers wait one frame and then report to AchievementsService, unless the user logged
	/// in manually.
	/// </summary>
	private IEnumerator HandleKilledPridalix() {
		yield return null;
		if (ApplicationModel.UserInfo.Mode != UserInfo.LoginMode.Manual) {
			AchievementsService.Instance.ReportPridalixKill();
		}
	}
	
	private IEnumerator HandleSawPridalix() {
		yield return null;
		
		if (ApplicationModel.UserInfo.Mode != UserInfo.LoginMode.Manual) {
			AchievementsService.Instance.ReportSawPridalix();
		}
	}
	
	public IEnumerator HandleCardFoundAchievement(string cardID) {
		yield return null;
		if (ApplicationModel.UserInfo.Mode != UserInfo.LoginMode.Manual) {
			AchievementsService.Instance.ReportCardFound(cardID);
		}
	}
	
	public IEnumerator HandleItemPickUpAchievement(string itemID) {
		yield return null;
		if (ApplicationModel.UserInfo.Mode != UserInfo.LoginMode.Manual) {
			AchievementsService.Instance.ReportItemPickUp(itemID);
		}
	}
	
	public IEnumerator HandleItemFinalBossAchievement(int kills) {
		yield return null;
		if (ApplicationModel.UserInfo.Mode != UserInfo.LoginMode.Manual) {
			AchievementsService.Instance.ReportFinalBossKills(kills, ApplicationModel.CurrentGameMode);
		}
	}
	
	public IEnumerator HandleBossKillAchievement(string bossID) {
		yield return null;
		if (ApplicationModel.UserInfo.Mode != UserInfo.LoginMode.Manual) {
			AchievementsService.Instance.ReportBossKill(bossID);
		}
	}
	
	/// <summary>
	/// Ignored while the text is already shown, so a second message cannot replace one still on
	/// screen.
	/// </summary>
	public void DisplayActionText(string text) {
		if (!rampageContainer.activeSelf) {
			rampageText.text = text;
			rampageContainer.SetActive(true);
		}
	}
	
	/// <summary>
	/// Switches to the death phase and the game-over music.
	/// </summary>
	public void HeroGotKilled() {	
		LogHeroDeathWithFlurry();
		CurrentGamePhase = GamePhase.DeathScene;
		bgMusicHandler.SwitchToGameOver();
	}
	
	public void HeroRessurects() {
		bgMusicHandler.SwitchToRessurect();
	}
	
	public void HeroRessurected() {
        bgMusicHandler.SwitchBackFromRessurect();
	}
	
	/// <summary>
	/// Called by name through Invoke after a room is cleared; it moves the room on, and
	/// StartNextWave decides whether that room is a wave or the boss.
	/// </summary>
	private void HandleNextRoom() {
		currentRoomNumber++;
        StartNextWave(false);
    }
	
	private void ResetRoomAttributes() {
		EnemiesKilled = 0;
	}
	
	/// <summary>
	/// Dev spawner driven by the input field. Exact ids ("shotModifier", "h", "hh", "hc", "s") are
	/// checked before the "a", "c" and "p" prefixes. The "c" prefix is stripped to get the card id,
	/// and text matching nothing spawns nothing.
	/// </summary>
	public void SpawnItem() {
		string itemId = this.itemIdInput.text;
		if(itemId == "shotModifier") {
			GameObject gO = ItemFactory.Instance.BuildShotModifier(HeroController.Instance.HeroShoot.ShootLevel);
			gO.transform.position = Vector3.zero;
			gO.transform.rotation = Quaternion.identity;			
		} else if (itemId == "h") {
			GameObject item = ItemFactory.Instance.GetHeart();
			item.transform.position = Vector3.zero;
			item.transform.rotation = Quaternion.identity;
		} else if (itemId == "hh") {
			GameObject item = ItemFactory.Instance.GetHalfHeart();
			item.transform.position = Vector3.zero;
			item.transform.rotation = Quaternion.identity;
		} else if (itemId == "hc") {
			GameObject item = ItemFactory.Instance.GetHeartContainer();
			item.transform.position = Vector3.zero;
			item.transform.rotation = Quaternion.identity;
		} else if (itemId == "s") {
			GameObject item = ItemFactory.Instance.GetShield();
			item.transform.position = Vector3.zero;
			item.transform.rotation = Quaternion.identity;
		} else if (itemId.StartsWith("a")) {
			GameObject item = ItemFactory.Instance.GetActiveItem(itemId);
			if(item != null) {
				item.transform.position = Vector3.zero;
				item.transform.rotation = Quaternion.identity;
			}
		} else if (itemId.StartsWith("c")) {
			GameObject item = CardsService.Instance.GetDroppableCard(itemId.Substring(1));
			if(item != null) {
				item.transform.position = Vector3.zero; 
				item.transform.rotation = Quaternion.identity;
			}
		} else if (itemId.StartsWith("p")) {
			GameObject item = ItemFactory.Instance.GetPassiveItem(itemId);
			if(item != null) {
				item.transform.position = Vector3.zero;
				item.transform.rotation = Quaternion.identity;
			}
		}
	}

    // Update is called once per frame
    void Update() {
        // Clears the static death flag after logging, so each death is reported to analytics once.
        if (HeroDie.heroIsDead) {
			levelName = "level" + levelGroup + "-" + levelInGroup;
			Umeng.GA.FailLevel (levelName);
			HeroDie.heroIsDead = false;
		}

		// At the 45 fps target this collects garbage a little over twice per second.
		if (Time.frameCount % 20 == 0) {
            System.GC.Collect();
		}
	}

	/// <summary>
	/// Runs after every Update, so the shake uses the camera position after this frame's movement.
	/// </summary>
	void LateUpdate() {
        ScreenShake.Refresh();
    }

    void OnApplicationPause(bool pauseStatus) {
        if(pauseStatus && ! HeroController.Instance.HeroHealth.IsDead) {
        }
    }
	
	/// <summary>
	/// Hides the button and tweens timeScale from 1 to 0 over 0.1 s. ignoretimescale is needed
	/// because the tween itself drives the time scale to 0.
	/// </summary>
	private void StartPrePausePhase() {
		pauseBtn.gameObject.SetActive(false);
		isPrePausePhase = true;
		iTween.ValueTo(this.gameObject, iTween.Hash(
			"name", "prePause",
			"time", .1f,
			"from", 1f,
			"to", 0f,
			"onupdate", "TimeScaleUpdate", 
			"oncomplete", "OnPrePauseComplete",
			"ignoretimescale", true,
			"easetype", iTween.EaseType.linear
			));
	}
	
	private void TimeScaleUpdate(float value) {
		Time.timeScale = value;
	}
	
	/// <summary>
	/// Once time is fully stopped, switches to Pause and opens the pause overlay.
	/// </summary>
	private void OnPrePauseComplete() {
		this.CurrentGamePhase = GamePhase.Pause;
		Time.timeScale = 0;
        pauseSceneController.PrepareOpen();
		pauseOverlay.SetActive(true);
		this.ScreenShake.Stop();
	}
	
	/// <summary>
	/// Tweens timeScale from 0 back to 1 over one real second, under the same tween name as the
	/// pause-in tween.
	/// </summary>
	private void StartPostPausePhase() {
        iTween.ValueTo(this.gameObject, iTween.Hash(
            "name", "prePause",
            "time", 1f,
            "from", 0f,
            "to", 1f,
            "onupdate", "TimeScaleUpdate",
            "oncomplete", "OnPostPauseComplete",
            "ignoretimescale", true,
            "easetype", iTween.EaseType.linear
            ));
        HeroController.Instance.DoubleTapTimeD = 0f;
    }
	private void OnPostPauseComplete() {
		Time.timeScale = 1;
		isPostPausePhase = false;
	}
	
	public void OnPauseBtnClicked() {
		if(! HeroController.Instance.HeroHealth.IsDead && ! this.IsRoomMoving) {
			StartPrePausePhase();
		}
	}
	
	/// <summary>
	/// Normal runs save the score locally before going back to scene 0; daily runs submit it
	/// online.
	/// </summary>
	public void ExitBtnClicked() {
        StaticData.isQuik = true;
        // The run's gold is added to the save, and handed on only once.
        StaticData.otherGold += gold;
        StrengthenData.Instance.SaveGoldData(StaticData.gold + StaticData.otherGold);
        gold = 0;
        if (ApplicationModel.CurrentGameMode == GameMode.NormalRun) {
            StartCoroutine(QuitNormalRun());
        } else {
            QuitDailyRun();
        }
    }
	
	private bool IsPauseBtnShowable() {
		return this.CurrentGamePhase == GamePhase.Playing
			&& ! Input.GetButton("Fire1")
			&& ! this.isPostPausePhase
			&& ! this.isPrePausePhase;
	}
	
	/// <summary>
	/// The phase is Playing right away while time is still ramping up; isPostPausePhase stays true
	/// until OnPostPauseComplete.
	/// </summary>
	public void ResumeBtnClicked() {
		StartPostPausePhase();
		pauseOverlay.SetActive (false);
		this.CurrentGamePhase = GamePhase.Playing;
		isPrePausePhase = false;
		isPostPausePhase = true;
		currentInactiveTime = 0f;
		
		HeroController.Instance.ResetMovement();
		
		pauseBtn.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// The upload result arrives later through QuitDailyRunCallback, while scene 0 is already
	/// loading.
	/// </summary>
	private void QuitDailyRun() {
		HighScoreService.Instance.AddScore (ApplicationModel.UserInfo.UserID,
            this.GetTotalScore(),
            QuitDailyRunCallback);
		Application.LoadLevelAsync(0);
	}
	
	/// <summary>
	/// Only a failed upload shows a dialog; success shows nothing.
	/// </summary>
	public void QuitDailyRunCallback(bool success) {
		if(!success) {
			DialogManager.Instance.ShowSubmitDialog(
				I18N.Instance.Get("error.title"),
				I18N.Instance.Get("error.no_inet_connection"), 
				result => {});
		}
	}
	
	/// <summary>
	/// Adds the run's total score to the local high scores at most once, then loads scene 0.
	/// </summary>
	private IEnumerator QuitNormalRun () {
		if(! this.IsScoreSubmitted) {
			this.IsScoreSubmitted = true;
			HighScoreService.Instance.AddLocalScore(this.GetTotalScore());
		}
		Application.LoadLevelAsync(0);
		yield return null;
    }
	
	private bool IsBgOutOfScreen (Transform bg, Renderer bgRenderer) {
		if (bg.position.y + bgRenderer.bounds.size.y / 2 < -MaximumScreen.y) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Linear search over the prefab array; returns the first prefab with that exact name, or null.
	/// </summary>
	public GameObject GetEnemyPrefabByName(string name) {
		for (int i = 0; i < this.enemyPrefabs.Length; i++) {
			if(this.enemyPrefabs[i].name == name) {
				return this.enemyPrefabs[i];
			}
		}
		return null;
	}

    /// <summary>
    /// Does nothing while the bubble is already shown. The bubble is sized from the text: 45
    /// characters gives ceil(45/30) = 2 lines, a width of 9*30+30 = 300 and a height of 2*15+30 =
    /// 60. Ten characters give a width of 9*10+30 = 120 and a height of 45. The width is capped at
    /// 66% of the container's width.
    /// </summary>
    public void DisplayUnicornBubble(string text, float duration)
    {
        if (!unicornBubbleContainer.activeSelf)
        {
            unicornBubbleContainer.SetActive(true);
            unicornBubbleAnim.SetTrigger("show");

            float availableWidth = unicornBubbleContainer.GetComponent<RectTransform>().rect.size.x
                * 0.66f;
            float paddingLeftRight = 30f;
            float constPaddingLowerAndText = 30f;
            float letterWidth = 4.5f * 2;
            float lineHeight = 7.5f * 2;
            int maxCharsPerLine = 30;

            int lines = Mathf.CeilToInt((float)text.Length / maxCharsPerLine);

            float tipWidth = 0;
            if (lines > 1)
            {
                // if we need more than one line for the text, let it fill to the max
                tipWidth = letterWidth * maxCharsPerLine + paddingLeftRight;
            }
            else
            {
                // Results into: letterWidth * amount of characters + paddingLeftRight
                tipWidth = letterWidth * text.Length + paddingLeftRight;
            }

            // Fill to maximum if necessary
            if (tipWidth > availableWidth)
            {
                tipWidth = availableWidth;
            }

            // Results into: lineHeight * amount of lines + constPaddingLowerAndText
            float tipHeight = lines * lineHeight + constPaddingLowerAndText;
            unicornBubbleTxt.text = text;
            unicornBubble.GetComponent<RectTransform>().sizeDelta = new Vector2(tipWidth, tipHeight);

            // A duration of 0 or less keeps the bubble until HideUnicornBubble() is called.
            if (duration > 0) {
                StartCoroutine(HideUnicornBubble(duration));
            }
        }
    }
    
    /// <summary>
    /// Only fires the hide animation; the container itself stays active.
    /// </summary>
    private IEnumerator HideUnicornBubble(float duration)
    {
        yield return new WaitForSeconds(duration);

        unicornBubbleAnim.SetTrigger("hide");
    }

    public void HideUnicornBubble()
    {
        if (unicornBubbleContainer.activeSelf)
        {
            unicornBubbleAnim.SetTrigger("hide");
        }
    }

    /// <summary>
    /// Locks the hero in an invulnerable outro, stops a running timed active item, moves hero and
    /// boss to fixed spots over 0.5 s, and starts the scripted conversation.
    /// </summary>
    public void StartFinalBossOutro(EnemyController enemy)
    {
        bgMusicHandler.SwitchToAfterChuckFight();
        this.CurrentGamePhase = GamePhase.FinalBossOutro;
        HeroController.Instance.IsIndestructable = true;
        if (HeroController.Instance.LootedActiveItem != null)
        {
            if (HeroController.Instance.LootedActiveItem is TimedItem)
            {
                ((TimedItem)HeroController.Instance.LootedActiveItem).StopItem();
            }
        }
        iTween.MoveTo(HeroController.Instance.gameObject, iTween.Hash(
            "time", 0.5f,
            "position", new Vector3(0.5f, -1f, 0f),
            "easetype", iTween.EaseType.linear
            ));

        iTween.MoveTo(enemy.gameObject, iTween.Hash(
            "time", 0.5f,
            "position", new Vector3(-0.5f, 0.5f, 0f),
            "easetype", iTween.EaseType.linear,
            "oncompletetarget", this.gameObject,
            "oncomplete", "CharactersMoveComplete"
            ));

        StartCoroutine(HandleFinalBossOutroConversation(enemy));
    }

    /// <summary>
    /// Scripted timeline of speech, the boss's death animation, a light-beam overlay and unicorn
    /// lines typed out one by one. At the end it returns to Playing, counts the boss kill without
    /// adding it to DeadEnemies because the enemy is recycled right here, and ends invulnerability.
    /// </summary>
    private IEnumerator HandleFinalBossOutroConversation(EnemyController enemy)
    {
        yield return new WaitForSeconds(1.5f);

        enemy.ShowSpeechBubble(I18N.Instance.Get("game_finished_alien.1"));
        yield return new WaitForSeconds(3.5f);
        enemy.HideSpeechBubble();
        enemy.EnemyAnimator.SetDie();
        enemy.shadowGO.SetActive(false);

        yield return new WaitForSeconds(1f);

        GameObject lightbeamOverlayGO = Instantiate(lightbeamOverlayPrefab);

        yield return new WaitForSeconds(0.3f);

        unicornBubbleContainer.SetActive(true);
        unicornBubbleAnim.SetTrigger("show");
        yield return StartCoroutine(EnterText(I18N.Instance.Get("game_finished_unicorn.1"), unicornBubbleTxt));
        yield return new WaitForSeconds(2f);
        yield return StartCoroutine(EnterText(I18N.Instance.Get("game_finished_unicorn.2"), unicornBubbleTxt));
        yield return new WaitForSeconds(1.5f);
        yield return StartCoroutine(EnterText(I18N.Instance.Get("game_finished_unicorn.3"), unicornBubbleTxt));
        yield return new WaitForSeconds(2f);
        yield return StartCoroutine(EnterText(I18N.Instance.Get("game_finished_unicorn.4"), unicornBubbleTxt));
        yield return new WaitForSeconds(0.2f);
        HeroController.Instance.ShowSpeechBubble(I18N.Instance.Get("game_finished_tscherno.1"), 0f, 0f, false);
        yield return new WaitForSeconds(2.2f);
        HeroController.Instance.HideSpeechBubble();
        yield return new WaitForSeconds(0.3f);
        yield return StartCoroutine(EnterText(I18N.Instance.Get("game_finished_unicorn.5"), unicornBubbleTxt));
        yield return new WaitForSeconds(1.5f);
        yield return StartCoroutine(EnterText(I18N.Instance.Get("game_finished_unicorn.6"), unicornBubbleTxt));
        yield return new WaitForSeconds(0.2f);
        HeroController.Instance.ShowSpeechBubble(I18N.Instance.Get("game_finished_tscherno.2"), 0f, 0f, false);
        yield return new WaitForSeconds(1.8f);
        HeroController.Instance.HideSpeechBubble();
        unicornBubbleAnim.SetTrigger("hide");
        lightbeamOverlayGO.GetComponent<Animator>().SetTrigger("hide");

        yield return new WaitForSeconds(2f);

        this.CurrentGamePhase = GamePhase.Playing;
        this.EnemyGotKilled(enemy, false);
        enemy.Recycle<EnemyController>();
        HeroController.Instance.IsIndestructable = false;
        unicornBubbleContainer.SetActive(false);

        yield return new WaitForSeconds(2f);
        Destroy(lightbeamOverlayGO);
        bgMusicHandler.SwitchToNextLevelAfterChuckFight();
    }

    /// <summary>
    /// Typewriter effect: one character every 0.04 scaled seconds, so 50 characters take about 2 s.
    /// </summary>
    private IEnumerator EnterText(string text, Text field)
    {
        field.text = string.Empty;

        for (int i = 0; i < text.Length; i++)
        {
            field.text += text[i];
            yield return new WaitForSeconds(0.04f);
        }
    }

    public void OnCameraZoom(float value)
    {
        Camera.main.orthographicSize = value;
    }

    /// <summary>
    /// True when the point is outside the rectangle from -MaximumScreen to +MaximumScreen. With
    /// MaximumScreen (1.2, 2), the point (1.3, 0) is out on the right.
    /// </summary>
    public static bool IsOutOfScreen(Vector3 position) {
		if(IsLeftOutOfScreen(position)
			|| IsRightOutOfScreen(position)
			|| IsTopOutOfScreen(position)
			|| IsBottomOutOfScreen(position)) {
			return true;
		}
		return false;
	}
	
	public static bool IsLeftOutOfScreen(Vector3 position) {
		return position.x < - MaximumScreen.x;
	}
	
	public static bool IsRightOutOfScreen(Vector3 position) {
		return position.x > MaximumScreen.x;
	}
	
	public static bool IsTopOutOfScreen(Vector3 position) {
		return position.y > MaximumScreen.y;
	}
	
	public static bool IsBottomOutOfScreen(Vector3 position) {
		return position.y < - MaximumScreen.y;
	}
	
	/// <summary>
	/// 20 minions, 1 boss, 2 passive items, 1 active item and a longest combo of 15 give 2000 +
	/// 10000 + 1000 + 1000 + 750 = 14750.
	/// </summary>
	public int GetTotalScore() {
		return GetMinionsScore() + GetBossScore()
			+ GetPassiveScore() + GetActiveScore()
			+ GetBonusScore();
	}
	
	public int GetMinionsScore() {
		return this.MinionsKilled * pointsPerMinion;
	}
	
	public int GetBossScore() {
		return this.BossesKilled * pointsPerBoss;
	}
	
	public int GetPassiveScore() {
		return this.PassiveCollected * pointsPerPassive;
	}
	
	public int GetActiveScore() {
		return this.ActiveCollected * pointsPerActive;
	}
	
	/// <summary>
	/// The bonus comes from the longest combo of the session, not the current one.
	/// </summary>
	public int GetBonusScore() {
		return this.LongestCombo * bonusMultiplier;
	}
}
