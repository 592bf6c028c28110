using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A glow that runs along a rainbow laser (SkillControl_2) and hurts every enemy it passes, each
/// at most once per hitInterval. Goes back to its pool off-screen unless IsIndestructible.
/// </summary>
public class RainbowLazerOverlay : MonoBehaviour {

	public bool IsIndestructible;
	/// <summary>Speed in the overlay's own frame, so (0, 5) runs along its laser.</summary>
	public Vector3 MoveSpeed;
	public float Damage;

	public float reach = 0.25f;
	public float hitInterval = 0.4f;

	Dictionary<EnemyController, float> nextHit = new Dictionary<EnemyController, float>();

	public void Reset() {
		IsIndestructible = false;
		MoveSpeed = Vector3.zero;
		Damage = 0;
		nextHit.Clear();
	}

	void Update() {
		transform.Translate(MoveSpeed * Time.deltaTime);
		if (GameController.Instance != null) {
			foreach (EnemyController enemy in new List<EnemyController>(GameController.Instance.AliveEnemies)) {
				float next;
				if (enemy == null || enemy.IsDead || (nextHit.TryGetValue(enemy, out next) && Time.time < next)) {
					continue;
				}
				if (Vector2.Distance(enemy.transform.position, transform.position) <= reach) {
					nextHit[enemy] = Time.time + hitInterval;
					enemy.Hit(Damage, EffectType.Normal);
				}
			}
		}
		if (!IsIndestructible && GameController.IsOutOfScreen(transform.position)) {
			gameObject.Recycle();
		}
	}
}
