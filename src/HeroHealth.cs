using UnityEngine;
using System.Collections;

/// <summary>
/// The hero's health in points (StaticData.lifeBoold / 100, so 300 gives 3). A hit costs its
/// damage unless something protects the hero; at 0 the hero dies and, if a revive is left, the
/// revive panel opens.
/// </summary>
public class HeroHealth : MonoBehaviour {

	public float CurrentHealth { get; private set; }
	public float MaxHealth { get; private set; }
	public bool IsDead { get; private set; }
	/// <summary>Hits absorbed by shield items still to come.</summary>
	public int Shields { get; private set; }

	/// <summary>Moved to where the hero died; the revive beam is placed there.</summary>
	public GameObject deathPosition;
	/// <summary>The halo shown after a revive while the hero is invulnerable.</summary>
	public GameObject gloriole;

	/// <summary>Seconds without damage after a hit.</summary>
	public float hitInvulnerability = 1f;
	/// <summary>Seconds of the dying animation before the revive is offered.</summary>
	public float dyingTime = 1f;

	float invulnerableUntil;

	void Awake() {
		MaxHealth = Mathf.Max(1f, StaticData.lifeBoold / 100f);
		CurrentHealth = MaxHealth;
		if (deathPosition == null) {
			deathPosition = new GameObject("deathPosition");
			deathPosition.transform.SetParent(transform);
		}
	}

	/// <summary>
	/// Ignored while dead, just hit, indestructible (final boss outro) or under the shield button's
	/// shield. Otherwise a shield item, then the armor bought for the run
	/// (StartGameBuyProps.isShield), takes the hit instead of health.
	/// </summary>
	public void Hit(float damage) {
		if (IsDead || Time.time < invulnerableUntil || HeroController.Instance.IsIndestructable || ShieldShadySet.isShieldShow) {
			return;
		}
		invulnerableUntil = Time.time + hitInvulnerability;
		if (Shields > 0) {
			Shields--;
			return;
		}
		if (StartGameBuyProps.isShield) {
			// The armor is spent by its first hit.
			StartGameBuyProps.isShield = false;
			return;
		}
		CurrentHealth = Mathf.Max(0f, CurrentHealth - damage);
		if (CurrentHealth <= 0) {
			Die();
		}
	}

	public void Heal(float amount) {
		if (!IsDead) {
			CurrentHealth = Mathf.Min(MaxHealth, CurrentHealth + amount);
		}
	}

	public void AddContainer() {
		MaxHealth += 1f;
	}

	public void AddShield() {
		Shields++;
	}

	void Die() {
		IsDead = true;
		deathPosition.transform.position = transform.position;
		HeroDie.heroIsDead = true;
		HeroShoot.shoot = GameShooting.Stop;
		HeroController.Instance.HeroAnimator.TriggerDeath();
		StartCoroutine(Dying());
		GameController.Instance.HeroGotKilled();
	}

	/// <summary>
	/// After the dying animation the revive panel opens with the game frozen, if a revive is left.
	/// ResurrectPossible spends the revive, so a second death does not offer it.
	/// </summary>
	IEnumerator Dying() {
		yield return new WaitForSeconds(dyingTime);
		ResurrectItem resurrect = HeroController.Instance.ResurrectItem;
		if (IsDead && resurrect != null && resurrect.ResurrectPossible()) {
			((HeroReborn)resurrect).rebron.SetActive(true);
			Time.timeScale = 0;
		}
	}

	/// <summary>
	/// Brings the hero back alive with full health, shooting again, the game playing. health and
	/// maxHealth are the least the hero comes back with (MaxHealth is raised to maxHealth if lower);
	/// invulnerable is seconds without damage, after which the gloriole is hidden.
	/// </summary>
	public void Revive(float health, float maxHealth, float invulnerable) {
		StopCoroutine("HideGloriole");
		MaxHealth = Mathf.Max(MaxHealth, Mathf.Max(maxHealth, health));
		CurrentHealth = MaxHealth;
		IsDead = false;
		HeroShoot.shoot = GameShooting.Start;
		GameController.Instance.CurrentGamePhase = GamePhase.Playing;
		invulnerableUntil = Time.time + invulnerable;
		if (invulnerable > 0) {
			StartCoroutine("HideGloriole", invulnerable);
		}
	}

	IEnumerator HideGloriole(float seconds) {
		yield return new WaitForSeconds(seconds);
		if (gloriole != null) {
			gloriole.SetActive(false);
		}
	}
}
