using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A plain enemy shot: flies straight, hurts the hero when it comes within HitDistance and is
/// destroyed on hitting or leaving the screen. A killed boss takes every enemy shot with it.
/// </summary>
public class EnemyBullet : MonoBehaviour {

	public const float HitDistance = 0.15f;

	public Vector3 velocity;
	public float damage = 1f;

	private static List<EnemyBullet> flying = new List<EnemyBullet>();

	public static EnemyBullet Fire(Vector3 position, Vector3 velocity) {
		GameObject bulletGO = new GameObject("EnemyBullet");
		bulletGO.transform.position = position;
		EnemyBullet bullet = bulletGO.AddComponent<EnemyBullet>();
		bullet.velocity = velocity;
		flying.Add(bullet);
		return bullet;
	}

	public static void DestroyAll() {
		for (int i = 0; i < flying.Count; i++) {
			if (flying[i] != null) {
				Destroy(flying[i].gameObject);
			}
		}
		flying.Clear();
	}

	void OnDestroy() {
		flying.Remove(this);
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
