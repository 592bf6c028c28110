using UnityEngine;

/// <summary>
/// One shot of the hero: flies up and hits the first living enemy within its reach, or
/// disappears off-screen.
/// </summary>
public class HeroShot : MonoBehaviour {

	public float Damage;
	public float speed = 6f;
	public float reach = 0.2f;

	void Update() {
		transform.Translate(new Vector2(0, speed * Time.deltaTime));
		if (GameController.IsOutOfScreen(transform.position)) {
			Destroy(gameObject);
			return;
		}
		if (GameController.Instance == null) {
			return;
		}
		foreach (EnemyController enemy in GameController.Instance.AliveEnemies) {
			if (enemy != null && !enemy.IsDead && Vector2.Distance(enemy.transform.position, transform.position) <= reach) {
				Destroy(gameObject);
				enemy.Hit(Damage, EffectType.Normal);
				return;
			}
		}
	}
}
