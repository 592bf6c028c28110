using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Puts enemies into play: the subwaves of a room or boss fight, and the boss introduction that
/// leads into the taunt scene. When the taunt scene has ended (PostTauntScene) it starts the room's
/// first wave.
/// </summary>
public class MinionSpawner : MonoBehaviour {

	private static MinionSpawner instance;

	public static MinionSpawner Instance {
		get {
			if (instance == null) {
				instance = new GameObject("MinionSpawner").AddComponent<MinionSpawner>();
			}
			return instance;
		}
	}

	[Header ("Boss Introduction")]
	public float bossIntroSpeed = 1f;

	private EnemyController introducedBoss;

	void Awake() {
		instance = this;
	}

	void OnDestroy() {
		if (instance == this) {
			instance = null;
		}
	}

	void Update() {
		GameController game = GameController.Instance;
		if (game != null && game.CurrentGamePhase == GamePhase.PostTauntScene) {
			// Sets the phase to Playing, so this happens once per taunt scene.
			game.StartWaveAfterBossIntroduction();
			if (introducedBoss != null) {
				StartCoroutine(MoveBossOut(introducedBoss));
				introducedBoss = null;
			}
		}
	}

	/// <summary>
	/// Spawns the enemies of the given subwave at spread places in the top half of the screen and
	/// returns how many of them count toward the next subwave (count4Subwave == subwave + 1), which
	/// is what GameController.EnemyGotKilled counts down.
	/// </summary>
	public int SpawnMinions(WaveConfig config, int subwave, int difficulty) {
		List<EnemyConfig> configs = new List<EnemyConfig>();
		for (int i = 0; i < config.EnemyConfigs.Count; i++) {
			if (config.EnemyConfigs[i].subwave == subwave) {
				configs.Add(config.EnemyConfigs[i]);
			}
		}

		int toKill4NextWave = 0;
		for (int i = 0; i < configs.Count; i++) {
			EnemyController enemy = SpawnEnemy(configs[i], GetSpawnPosition(i, configs.Count, configs[i].IsBoss));
			if (enemy == null) {
				continue;
			}
			GameController.Instance.AliveEnemies.Add(enemy);
			if (configs[i].count4Subwave == subwave + 1) {
				toKill4NextWave++;
			}
		}
		return toKill4NextWave;
	}

	/// <summary>
	/// Evenly across the width, every second enemy a little higher; a boss in the middle.
	/// </summary>
	private Vector3 GetSpawnPosition(int index, int count, bool isBoss) {
		Vector2 max = GameController.MaximumScreen;
		if (isBoss) {
			return new Vector3(0f, max.y * 0.55f, 0f);
		}
		float x = -0.75f * max.x + 1.5f * max.x * (index + 0.5f) / count;
		float y = max.y * (index % 2 == 0 ? 0.45f : 0.65f);
		return new Vector3(x, y, 0f);
	}

	private EnemyController SpawnEnemy(EnemyConfig config, Vector3 position) {
		GameObject prefab = GameController.Instance.GetEnemyPrefabByName(config.prefabName);
		if (prefab == null) {
			Debug.LogError("No enemy prefab named " + config.prefabName);
			return null;
		}
		GameObject enemyGO = prefab.Spawn();
		EnemyController enemy = enemyGO.GetComponent<EnemyController>();
		enemy.Init(config, position);
		return enemy;
	}

	/// <summary>
	/// The boss comes down from above the screen. Once it is in place and the rooms have stopped
	/// moving, the taunt scene starts.
	/// </summary>
	public void IntroduceBoss(WaveConfig config) {
		EnemyConfig bossConfig = null;
		for (int i = 0; i < config.EnemyConfigs.Count && bossConfig == null; i++) {
			if (config.EnemyConfigs[i].IsBoss) {
				bossConfig = config.EnemyConfigs[i];
			}
		}
		if (bossConfig == null) {
			return;
		}
		if (introducedBoss != null) {
			introducedBoss.Recycle<EnemyController>();
		}
		Vector2 max = GameController.MaximumScreen;
		EnemyController boss = SpawnEnemy(bossConfig, new Vector3(0f, max.y + 0.5f, 0f));
		if (boss == null) {
			return;
		}
		boss.IsIntroduction = true;
		introducedBoss = boss;
		StartCoroutine(MoveBossIn(boss, new Vector3(0f, max.y * 0.55f, 0f)));
	}

	private IEnumerator MoveBossIn(EnemyController boss, Vector3 target) {
		while (boss != null && boss.transform.position != target) {
			boss.transform.position = Vector3.MoveTowards(boss.transform.position, target, bossIntroSpeed * Time.deltaTime);
			yield return null;
		}
		GameController game = GameController.Instance;
		while (game.IsRoomMoving || game.CurrentGamePhase == GamePhase.Pause) {
			yield return null;
		}
		// A resume from pause sets the phase to Playing while the introduction still waits here.
		if (game.CurrentGamePhase == GamePhase.PreTauntScene || game.CurrentGamePhase == GamePhase.Playing) {
			// The hero's question at the first introduction ("<boss>?") is answered now.
			HeroController.Instance.HideSpeechBubble();
			game.StartTauntScene();
		}
	}

	private IEnumerator MoveBossOut(EnemyController boss) {
		Vector3 target = new Vector3(boss.transform.position.x, GameController.MaximumScreen.y + 0.5f, 0f);
		while (boss != null && boss.IsIntroduction && boss.transform.position != target) {
			boss.transform.position = Vector3.MoveTowards(boss.transform.position, target, bossIntroSpeed * 2f * Time.deltaTime);
			yield return null;
		}
		if (boss != null && boss.IsIntroduction) {
			boss.Recycle<EnemyController>();
		}
	}
}
