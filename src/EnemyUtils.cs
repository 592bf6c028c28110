using System.Collections.Generic;
using UnityEngine;

public static class EnemyUtils {

	/// <summary>
	/// The nearest living, active enemy of GameController.AliveEnemies that is not in exclude, or
	/// null when there is none.
	/// </summary>
	public static EnemyController FindNearestEnemy(Vector3 from, List<EnemyController> exclude) {
		if (GameController.Instance == null || GameController.Instance.AliveEnemies == null) {
			return null;
		}
		List<EnemyController> enemies = GameController.Instance.AliveEnemies;
		EnemyController nearest = null;
		float nearestDistance = float.MaxValue;
		for (int i = 0; i < enemies.Count; i++) {
			EnemyController enemy = enemies[i];
			if (enemy == null || enemy.IsDead || !enemy.gameObject.activeInHierarchy) {
				continue;
			}
			if (exclude != null && exclude.Contains(enemy)) {
				continue;
			}
			float distance = Vector2.Distance(from, enemy.transform.position);
			if (distance < nearestDistance) {
				nearestDistance = distance;
				nearest = enemy;
			}
		}
		return nearest;
	}
}
