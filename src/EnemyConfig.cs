using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One enemy of a wave: who it is, when it comes and what it drops.
/// </summary>
public class EnemyConfig {
	/// <summary>
	/// The boss id ("BIRobin", "BIKim", "BIChuck") or the minion's name.
	/// </summary>
	public string name;

	/// <summary>
	/// The shown name; for a boss the language text of "boss.&lt;name&gt;.name".
	/// </summary>
	public string displayName;

	/// <summary>
	/// Name of the prefab in GameController.enemyPrefabs ("Minion" or "Boss").
	/// </summary>
	public string prefabName;

	public bool IsBoss;

	/// <summary>
	/// The last boss of a block of six levels: its death starts GameController.StartFinalBossOutro.
	/// </summary>
	public bool IsFinalBoss;

	/// <summary>
	/// The subwave the enemy is spawned in, from 1.
	/// </summary>
	public int subwave;

	/// <summary>
	/// The subwave its death counts toward: subwave + 1 while a later subwave follows, else 0.
	/// GameController.EnemyGotKilled counts a kill when this equals its current subwave + 1.
	/// </summary>
	public int count4Subwave;

	public float health;

	/// <summary>
	/// Items and refills built with the level and kept inactive until the enemy dies and drops them.
	/// </summary>
	public List<GameObject> ItemsToDrop = new List<GameObject>();
	public List<GameObject> RefillsToDrop = new List<GameObject>();
}
