using System.Collections.Generic;
using UnityEngine;
using Pixelnest.BulletML;

/// <summary>
/// A minion or boss in play. While the game is Playing it sways a little, shoots at the hero and
/// hurts the hero on touch. Hits take health; at none left it dies once, drops its loot and is
/// counted as killed, then stays as a corpse until GameController recycles it. The final boss
/// goes through the final boss outro instead.
/// </summary>
public class EnemyController : MonoBehaviour {

	public const float TouchDistance = 0.2f;

	public EnemyConfig enemyConfig;

	public MinionSpriteChanger minionSpriteChanger;

	public EnemyAnimator EnemyAnimator;

	public GameObject shadowGO;

	[Header ("Shooting")]
	public float fireInterval = 2.5f;
	public float bulletSpeed = 1.5f;

	[Header ("Movement")]
	public float swayWidth = 0.15f;
	public float swaySpeed = 1.5f;

	public bool IsBoss { get; private set; }

	public bool IsDead { get; private set; }

	public float Health { get; private set; }

	/// <summary>
	/// Shown by the boss introduction only: it neither fights nor counts.
	/// </summary>
	public bool IsIntroduction { get; set; }

	/// <summary>
	/// Time.time from which the next damage of a damage-over-time item may land.
	/// </summary>
	public float NextDamagePerSecondByItem { get; set; }

	/// <summary>
	/// The speech bubble's text while it is shown, else null.
	/// </summary>
	public string SpeechBubbleText { get; private set; }

	private Vector3 homePosition;
	private float swayTime;
	private float nextShot;
	private float nextTouchDamage;

	void Awake() {
		minionSpriteChanger = GetComponent<MinionSpriteChanger>();
		EnemyAnimator = GetComponent<EnemyAnimator>();
		Transform shadow = transform.Find("shadow");
		if (shadow != null) {
			shadowGO = shadow.gameObject;
		}
	}

	/// <summary>
	/// Readies a (possibly recycled) copy for the given enemy at the given place.
	/// </summary>
	public void Init(EnemyConfig config, Vector3 position) {
		enemyConfig = config;
		IsBoss = config.IsBoss;
		Health = config.health;
		IsDead = false;
		IsIntroduction = false;
		NextDamagePerSecondByItem = 0f;
		HideSpeechBubble();
		if (minionSpriteChanger != null) {
			minionSpriteChanger.IsBoss = config.IsBoss;
		}
		if (shadowGO != null) {
			shadowGO.SetActive(true);
		}
		gameObject.name = config.name;
		transform.position = position;
		homePosition = position;
		swayTime = Random.Range(0f, 6.28f);
		nextShot = Random.Range(0.5f, fireInterval);
		nextTouchDamage = 0f;
	}

	void Update() {
		if (IsDead || IsIntroduction || enemyConfig == null) {
			return;
		}
		GameController game = GameController.Instance;
		if (game == null || game.CurrentGamePhase != GamePhase.Playing) {
			return;
		}

		swayTime += Time.deltaTime;
		transform.position = homePosition + new Vector3(Mathf.Sin(swayTime * swaySpeed) * swayWidth, 0f, 0f);

		HeroController hero = HeroController.Instance;
		if (hero == null || hero.HeroHealth == null || hero.HeroHealth.IsDead) {
			return;
		}

		nextShot -= Time.deltaTime;
		if (nextShot <= 0f) {
			nextShot = fireInterval;
			Shoot(hero.transform.position);
		}

		if (Time.time >= nextTouchDamage
			&& Vector2.Distance(transform.position, hero.transform.position) < TouchDistance) {
			nextTouchDamage = Time.time + 1f;
			hero.HeroHealth.Hit(1f);
		}
	}

	/// <summary>
	/// Aims at the hero, always downward; a boss fires a spread of three. Bullets get faster with
	/// the bullet manager's difficulty.
	/// </summary>
	private void Shoot(Vector3 target) {
		Vector3 direction = target - transform.position;
		if (direction.y > -0.1f) {
			direction.y = -0.1f;
		}
		direction = direction.normalized;
		float speed = bulletSpeed;
		if (BulletManagerScript.Instance != null) {
			speed *= BulletManagerScript.Instance.gameDifficulty;
		}
		EnemyBullet.Fire(transform.position, direction * speed);
		if (IsBoss) {
			EnemyBullet.Fire(transform.position, (direction + new Vector3(0.3f, 0f, 0f)).normalized * speed);
			EnemyBullet.Fire(transform.position, (direction - new Vector3(0.3f, 0f, 0f)).normalized * speed);
		}
	}

	public void Hit(float damage, EffectType type) {
		if (IsDead || IsIntroduction || enemyConfig == null) {
			return;
		}
		Health -= damage;
		if (Health <= 0f) {
			Die();
		}
	}

	private void Die() {
		IsDead = true;
		HideSpeechBubble();
		DropLoot();

		if (IsBoss && enemyConfig.IsFinalBoss) {
			// The outro plays the death, counts the kill and recycles the boss.
			GameController.Instance.StartFinalBossOutro(this);
			return;
		}

		GameController.Instance.EnemyGotKilled(this, true);
		if (EnemyAnimator != null) {
			EnemyAnimator.SetDie();
		}
		if (shadowGO != null) {
			shadowGO.SetActive(false);
		}
		// The corpse scrolls out with the room it died in.
		transform.SetParent(TileGenerator.Instance.GetActiveContainer());
	}

	/// <summary>
	/// The loot goes into the room it dropped in, spread side by side around the enemy. Cards are
	/// kept with the items but listed in DroppedCards.
	/// </summary>
	private void DropLoot() {
		Transform room = TileGenerator.Instance.GetActiveContainer();
		Drop(enemyConfig.ItemsToDrop, GameController.Instance.DroppedItems, room);
		Drop(enemyConfig.RefillsToDrop, GameController.Instance.DroppedRefills, room);
	}

	private void Drop(List<GameObject> loot, List<GameObject> dropped, Transform room) {
		for (int i = 0; i < loot.Count; i++) {
			GameObject item = loot[i];
			if (item == null) {
				continue;
			}
			item.transform.SetParent(room);
			item.transform.position = transform.position + new Vector3((i - (loot.Count - 1) / 2f) * 0.25f, 0f, 0f);
			item.SetActive(true);
			if (item.GetComponent<CardItem>() != null) {
				GameController.Instance.DroppedCards.Add(item);
			} else {
				dropped.Add(item);
			}
		}
		loot.Clear();
	}

	public void ShowSpeechBubble(string text) {
		SpeechBubbleText = text;
	}

	public void HideSpeechBubble() {
		SpeechBubbleText = null;
	}
}
