using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The enemies of one level, built from its Level: a WaveConfig per room, the boss fight and the
/// room design. Minion sets come from Config/Minions/MinionSets.
/// </summary>
public class LevelConfig {

	public const string MinionPrefabName = "Minion";
	public const string BossPrefabName = "Boss";

	/// <summary>
	/// Bosses in turn by level; level 6 of each block of six is the final boss.
	/// </summary>
	public static readonly string[] BossNames = { "BIRobin", "BIKim", "BIChuck" };

	public List<WaveConfig> WaveConfigs = new List<WaveConfig>();

	public WaveConfig BossConfig = new WaveConfig();

	public int TileDesign;

	private static List<int[]> minionSets;

	public static int MinionSetCount {
		get { return GetMinionSets().Count; }
	}

	/// <summary>
	/// The minion sets, each the minion count of its subwaves; loaded once.
	/// </summary>
	public static List<int[]> GetMinionSets() {
		if (minionSets == null) {
			minionSets = new List<int[]>();
			TextAsset asset = Resources.Load("Config/Minions/MinionSets") as TextAsset;
			if (asset != null) {
				string[] lines = asset.text.Split('\n');
				for (int i = 0; i < lines.Length; i++) {
					string line = lines[i].Trim();
					if (line.Length == 0 || line.StartsWith("#")) {
						continue;
					}
					string[] parts = line.Split(new char[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
					int[] counts = new int[parts.Length];
					for (int j = 0; j < parts.Length; j++) {
						counts[j] = int.Parse(parts[j]);
					}
					minionSets.Add(counts);
				}
			}
			if (minionSets.Count == 0) {
				Debug.LogWarning("No minion sets found, using one set of 3 and 2");
				minionSets.Add(new int[] { 3, 2 });
			}
		}
		return minionSets;
	}

	/// <summary>
	/// forceLoadMinionFile &gt; 0 fills every room with that minion set; with testBoss it also
	/// picks the boss of that level number.
	/// </summary>
	public void GenerateLevelConfig(Level level, int levelNo, int difficulty, int forceLoadMinionFile, bool godMode, bool testBoss) {
		WaveConfigs = new List<WaveConfig>();
		for (int i = 0; i < level.waves.Count; i++) {
			int fileNumber = forceLoadMinionFile > 0 ? forceLoadMinionFile : level.waves[i].fileNumber;
			WaveConfigs.Add(BuildWave(fileNumber, levelNo, difficulty, godMode));
		}

		int bossLevel = (testBoss && forceLoadMinionFile > 0) ? forceLoadMinionFile : levelNo;
		BossConfig = BuildBossFight(bossLevel, difficulty, godMode);

		TileDesign = (levelNo - 1) % TileGenerator.DesignCount;
	}

	private WaveConfig BuildWave(int fileNumber, int levelNo, int difficulty, bool godMode) {
		List<int[]> sets = GetMinionSets();
		int[] subwaves = sets[(Mathf.Max(fileNumber, 1) - 1) % sets.Count];
		WaveConfig wave = new WaveConfig();
		for (int s = 1; s <= subwaves.Length; s++) {
			for (int n = 0; n < subwaves[s - 1]; n++) {
				EnemyConfig config = new EnemyConfig();
				config.name = "minion" + fileNumber;
				config.displayName = config.name;
				config.prefabName = MinionPrefabName;
				config.IsBoss = false;
				config.subwave = s;
				config.count4Subwave = s < subwaves.Length ? s + 1 : 0;
				config.health = godMode ? 0.1f : 2f + levelNo * 0.5f + (difficulty - 1) * 2f;
				AddDrops(config);
				wave.EnemyConfigs.Add(config);
			}
		}
		return wave;
	}

	private WaveConfig BuildBossFight(int bossLevel, int difficulty, bool godMode) {
		EnemyConfig boss = new EnemyConfig();
		boss.name = BossNames[(Mathf.Max(bossLevel, 1) - 1) % BossNames.Length];
		boss.displayName = I18N.Instance.Get("boss." + boss.name + ".name");
		boss.prefabName = BossPrefabName;
		boss.IsBoss = true;
		boss.IsFinalBoss = bossLevel % 6 == 0;
		boss.subwave = 1;
		boss.count4Subwave = 0;
		boss.health = 25f + bossLevel * 5f + (difficulty - 1) * 15f;
		if (boss.IsFinalBoss) {
			boss.health *= 1.5f;
		}
		if (godMode) {
			boss.health = 0.1f;
		}
		AddDrops(boss);

		WaveConfig bossFight = new WaveConfig();
		bossFight.EnemyConfigs.Add(boss);
		return bossFight;
	}

	/// <summary>
	/// A boss always drops a passive item and may drop an active one; a minion may drop a passive
	/// item. Either may drop a refill and a card (kept with the items).
	/// </summary>
	private void AddDrops(EnemyConfig config) {
		if (config.IsBoss || Chance(ItemDropChanceConfig.ItemChance)) {
			Keep(config.ItemsToDrop, ItemFactory.Instance.GetPassiveItem("p" + Random.Range(1, 29)));
		}
		if (config.IsBoss && Chance(ItemDropChanceConfig.ItemChance)) {
			Keep(config.ItemsToDrop, ItemFactory.Instance.GetActiveItem("a" + Random.Range(1, 16)));
		}
		if (Chance(ItemDropChanceConfig.RefillChance)) {
			GameObject refill;
			switch (Random.Range(0, 3)) {
				case 0:
					refill = ItemFactory.Instance.GetHeart();
					break;
				case 1:
					refill = ItemFactory.Instance.GetHalfHeart();
					break;
				default:
					refill = ItemFactory.Instance.GetShield();
					break;
			}
			Keep(config.RefillsToDrop, refill);
		}
		if (Chance(ItemDropChanceConfig.CardChance) && CardsService.Instance != null) {
			List<CardView> cards = CardsService.Instance.GetMyCards();
			if (cards.Count > 0) {
				Keep(config.ItemsToDrop, CardsService.Instance.GetDroppableCard(cards[Random.Range(0, cards.Count)].Id));
			}
		}
	}

	/// <summary>
	/// A chance given as a fraction (0.2) or as percent (20).
	/// </summary>
	private static bool Chance(float chance) {
		if (chance > 1f) {
			chance /= 100f;
		}
		return Random.value < chance;
	}

	private static void Keep(List<GameObject> drops, GameObject item) {
		if (item != null) {
			item.SetActive(false);
			drops.Add(item);
		}
	}
}
