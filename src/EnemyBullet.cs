using UnityEngine;

/// <summary>
/// A plain enemy shot: flies straight, hurts the hero when it comes within HitDistance and is
/// destroyed on hitting or leaving the screen.
/// </summary>
public class EnemyBullet : MonoBehaviour {

	public const float HitDistance = 0.15f;

	public Vector3 velocity;
	public float damage = 1f;

	public static EnemyBullet Fire(Vector3 position, Vector3 velocity) {
		GameObject bulletGO = new GameObject("EnemyBullet");
		bulletGO.transform.position = position;
		EnemyBullet bullet = bulletGO.AddComponent<EnemyBullet>();
		bullet.velocity = velocity;
		return bullet;
	}

	void Update() {
		transform.position = transform.position + velocity * Time.deltaTime;
		if (GameController.IsOutOfScreen(transform.position)) {
			Destroy(gameObject);
			return;
		}
		HeroController hero = HeroController.Instance;
		if (hero == null || hero.HeroHealth == null || hero.HeroHealth.IsDead) {
			return;
		}
		if (Vector2.Distance(transform.position, hero.transform.position) < HitDistance) {
			hero.HeroHealth.Hit(damage);
			Destroy(gameObject);
		}
	}
}
